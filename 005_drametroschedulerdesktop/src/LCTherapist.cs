/*
 * A persistent therapist record that owns aggregated LCPermission entries, each granting another
 * user's Guid a permission type on this therapist's calendar. The effective permission is
 * ReadWrite for the user who is this therapist, the stored entry for other users, and BlockedTimes
 * when no entry exists. IsPermissionTypeGranted compares that effective type against a requested
 * one. GetGrantingTherapistGuids runs the check across all therapists to collect the calendars
 * this therapist's user may access. SetPermissionType updates or adds an entry and commits
 * immediately.
 */
using drametro.ctrl;
using drametro.helper.list;
using DevExpress.Xpo;
using System;

namespace drametro.scheduler.desktop
{
	internal class LCTherapist : XPObject
	{
		Guid _Guid;
		Guid _UserGuid;
		int _MemberId;
		string _FirstName;
		string _LastName;
		string _Phone;
		string _Email;
		bool _IsDirty;

		public LCTherapist(UnitOfWork session) : base(session) { }

		[Association("LCTherapist_LCPermission"), Aggregated]
		public XPCollection<LCPermission> Coll_LCPermissions { get { return GetCollection<LCPermission>("Coll_LCPermissions"); } }
		public System.Guid Guid
		{
			get { return _Guid; }
			set
			{
				// Writes take effect only while loading or before the object has an Oid of 1 or
				// more, and any later write is ignored without an error.
				if (IsLoading || Oid < 1) SetPropertyValue("Guid", ref _Guid, value);
			}
		}
		public virtual System.Guid UserGuid
		{
			get { return _UserGuid; }
			set
			{
				// Eine Guid kann wegen UI nicht nachträglich geändert werden.
				if (IsLoading || Oid < 1) SetPropertyValue("UserGuid", ref _UserGuid, value);
			}
		}
		public int MemberId
		{
			get { return _MemberId; }
			set { SetPropertyValue("MemberId", ref _MemberId, value); }
		}

		/// <summary>
		/// Vorname
		/// </summary>
		public string FirstName
		{
			get { return _FirstName; }
			set { SetPropertyValue("FirstName", ref _FirstName, value); }
		}
		public string LastName
		{
			get { return _LastName; }
			set { SetPropertyValue("LastName", ref _LastName, value); }
		}
		public string Phone
		{
			get { return _Phone; }
			set { SetPropertyValue("Phone", ref _Phone, value); }
		}
		public string Email
		{
			get { return _Email; }
			set { SetPropertyValue("Email", ref _Email, value); }
		}

        /// <summary>
        /// Find the specified user in existing therapists
        /// </summary>
        /// <param name="userGuid"></param>
        /// <returns></returns>
		internal static LCTherapist SelectTherapistByUserGuid(Guid userGuid)
        {
			// Matches on UserGuid, not on the therapist's own Guid.
			return LCDBMinister.LCResources.LCTherapists.Find(myThp => myThp.UserGuid.Equals(userGuid));
        }

		public LCPermission GetPermissionGrantedToUserGuid(Guid grantedToUserGuid)
		{
			// Returns the first entry for that user, or null when there is none.
			foreach (var pr in Coll_LCPermissions)
			{
				if (pr.GrantedToUserGuid.Equals(grantedToUserGuid))
					return pr;
			}
			return null;
		}

        /// <summary>
        /// Returns the own guid and the guids of all therapists that grant this therapist's user the specified permission.
        /// </summary>
        /// <param name="grantedPermission"></param>
        /// <returns></returns>
		public JoinList<Guid> GetGrantingTherapistGuids(PermissionType grantedPermission)
		{
			var tguids = new JoinList<Guid>();
            // The therapist's own Guid always comes first and is skipped in the loop, so it
            // appears only once.
            tguids.Add(Guid);
			foreach (var thp in LCDBMinister.LCResources.LCTherapists)
			{
				if (thp.Guid.Equals(Guid)) continue;
				if (thp.IsPermissionTypeGranted(UserGuid, grantedPermission)) 
					tguids.Add(thp.Guid);
			}
			return tguids;
		}

        /// <summary>
        /// Returns the highest level of permissions for a user.
        /// </summary>
        /// <param name="grantedToUserGuid"></param>
        /// <returns></returns>
		public PermissionType GetPermissionType(Guid grantedToUserGuid)
		{
			// The user who is this therapist always gets ReadWrite, whatever entries are stored.
			if (Guid.Equals(SelectTherapistByUserGuid(grantedToUserGuid)?.Guid)) return PermissionType.ReadWrite;
			else
				return GetPermissionGrantedToUserGuid(grantedToUserGuid)?.PermissionType ?? PermissionType.BlockedTimes;
		}

		public bool IsPermissionTypeGranted(Guid grantedToUserGuid, PermissionType permissionType)
		{
			// Granted when the requested type is a subset of the effective type, as decided by
			// Permission.IsPermissionTypeSubsetOf.
			return Permission.IsPermissionTypeSubsetOf(permissionType, GetPermissionType(grantedToUserGuid));
		}

		public void SetPermissionType(Guid grantedToUserGuid, PermissionType permissionType)
		{
			if (Guid.Equals(SelectTherapistByUserGuid(grantedToUserGuid)?.Guid))
				return; // Rechte des eigenen Kalenders können nicht geändert werden
			var pr = GetPermissionGrantedToUserGuid(grantedToUserGuid);
			// An existing entry is changed in place, so each user keeps at most one entry per
			// therapist through this path.
			if (pr != null) { pr.PermissionType = permissionType; }
			else { pAddPermission(grantedToUserGuid, permissionType); }
			LCDBMinister.CommitChanges();
		}

		private void pAddPermission(Guid grantedToUserGuid, PermissionType permission)
		{
			// The new permission is created in this therapist's own unit of work so that the
			// commit that follows saves it together with the therapist.
			var pr = new LCPermission((UnitOfWork)Session)
			{
				GrantedToUserGuid = grantedToUserGuid,
				PermissionType = permission
			};
			Coll_LCPermissions.Add(pr);
		}

		public bool IsDirty { get { return !IsDeleted && _IsDirty; } }

		protected override void OnSaved()
		{
			_IsDirty = false;
			base.OnSaved();
		}

        /// <summary>
        /// Returns the resource that represents this therapist.
        /// </summary>
		public LCResource Resource
		{
			get { return LCDBMinister.LCResources.GetLCTherapistResource(Oid); }
		}
		public override string ToString()
		{
			return LastName;
		}
	}
}
