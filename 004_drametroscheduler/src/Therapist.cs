/*
 * Models a therapist as a schedulable resource and adds the access checks around it. Read and
 * write checks go through IsPermissionTypeGrantedToCurrentUser, which accepts the therapist's own
 * user before it consults Permission grants for the session's logged-in user. SelectAllReadable
 * and SelectAllWritable gather the current user's own therapist record plus each therapist whose
 * grant to that user reaches the required level. The linked user Guid is fixed once the therapist
 * has been saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace drametro.scheduler
{
	public class Therapist : DbTherapist, IResource
	{
		#region Properties

		/// <summary>
		/// Indicates whether the therapist is readable by the current user.
		/// </summary>
		public bool IsReadableByCurrentUser => IsPermissionTypeGrantedToCurrentUser(PermissionType.ReadOnly);

		/// <summary>
		/// Indicates whether the therapist is writable by the current user.
		/// </summary>
		public bool IsWritableByCurrentUser => IsPermissionTypeGrantedToCurrentUser(PermissionType.ReadWrite);

		#endregion
		#region User GUIDs

		public override Guid UserGuid
		{
			get
			{
				return base.UserGuid;
			}

			set
			{
				// Assigning the current value is allowed even after saving; only a real change on
				// a saved therapist throws.
				if (UserGuid != value)
				{
					if (!IsNewObject)
					{
						throw new InvalidOperationException("The user GUID can't be changed after the object has already been saved.");
					}

					base.UserGuid = value;
				}
			}
		}

		#endregion
		#region IResource implementation

		public ResourceType ResourceType => ResourceType.Therapist;
		public List<WorkTimeModel> WorkTimeModels => IsNewObject ? new List<WorkTimeModel>() : WorkTimeModel.SelectByResourceGuid(Guid.Value);
		public override string Name => DisplayName;
		public Guid? DefaultResourceGuid => DefaultRoomGuid;

		#endregion
		#region Constructors

		public Therapist()
		{
			Color = 0;
			DefaultAppointmentType = AppointmentType.Work;
			DefaultAppointmentDuration = 30;
			IsActive = true;
			AllowDoubleOccupancy = false;
		}

		public Therapist(Guid userGuid, string firstName, string lastName, string displayName) : this()
		{
			// Runs after this(), while the object is still new, so the UserGuid setter accepts the
			// value.
			UserGuid = userGuid;
			FirstName = firstName;
			LastName = lastName;
			DisplayName = displayName;
		}

		public Therapist(CalendarUser user, string firstName, string lastName, string displayName) : this(user.UserGuid, firstName, lastName, displayName)
		{
		}

		#endregion
		#region Permission methods

		public void CheckIsReadableByCurrentUser()
		{
			if (!IsReadableByCurrentUser)
			{
				throw new PermissionException(this, PermissionType.ReadOnly);
			}
		}

		public void CheckIsWritableByCurrentUser()
		{
			if (!IsWritableByCurrentUser)
			{
				throw new PermissionException(this, PermissionType.ReadWrite);
			}
		}

		internal bool IsPermissionTypeGrantedToCurrentUser(PermissionType permissionType)
		{
			// Order matters: None is always granted, and the therapist's own user is granted even
			// before the first save. An unsaved therapist has no Guid that grants could match.
			// Only after these checks is a logged-in user's stored grant consulted.
			if (permissionType == PermissionType.None) return true;
			if (UserGuid == Session.CurrentSession.UserGuid) return true;
			if (IsNewObject) return false;
			return (Session.CurrentSession.IsUserLoggedIn && Permission.IsPermissionTypeGranted(Guid.Value, Session.CurrentSession.UserGuid.Value, permissionType));
		}

		#endregion
		#region Select methods

		public static Therapist SelectByUserGuid(Guid userGuid)
		{
			return Select<Therapist>($"t.{UserGuidField} = ?", userGuid).FirstOrDefault();
		}

		public static List<Therapist> SelectAllReadable()
		{
			return SelectByUserGuidAndPermissionType(Session.CurrentSession.UserGuid, PermissionType.ReadOnly);
		}

		public static List<Therapist> SelectAllWritable()
		{
			return SelectByUserGuidAndPermissionType(Session.CurrentSession.UserGuid, PermissionType.ReadWrite);
		}

		private static List<Therapist> SelectByUserGuidAndPermissionType(Guid? userGuid, PermissionType requiredPermissionType)
		{
			// The HashSet drops duplicates by Therapist equality, so the user's own record is not
			// listed twice. The result order is not defined, and a null user Guid gives an empty
			// list.
			HashSet<Therapist> therapists = new HashSet<Therapist>();
			if (userGuid.HasValue)
			{
				Therapist therapist = SelectByUserGuid(userGuid.Value);
				if (therapist != null)
				{
					therapists.Add(therapist);
				}
				foreach (Permission permission in Permission.SelectByGrantedToUserGuid(userGuid.Value))
				{
					// Keeps grantors whose grant is at least the required level in PermissionType
					// order.
					if (Permission.IsPermissionTypeSubsetOf(requiredPermissionType, permission.PermissionType))
					{
						therapists.Add(Select<Therapist>(permission.GrantedByTherapistGuid));
					}
				}
			}
			return therapists.ToList();
		}

		#endregion
		#region IResource implementation

		public IWorkTimeModel GetWorkTimeModelByDate(DateTime date)
		{
			IWorkTimeModel workTimeModel = IsNewObject ? null : WorkTimeModel.SelectByResourceGuidAndDate(Guid.Value, date);
			return workTimeModel ?? DefaultWorkTimeModel.Instance;
		}

		#endregion
	}
}
