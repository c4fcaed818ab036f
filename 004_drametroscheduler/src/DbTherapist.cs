/*
 * Maps one row of the therapist table. FieldList lists each column with its declared type, and
 * each property reads or writes its column through GetPropertyValue and SetPropertyValue, using
 * the same name constant. Three Int64 columns are exposed as Int32, and the default appointment
 * type is cast through Int32 to AppointmentType. ToString appends DisplayName to the base text.
 */
using System;
using System.Collections.Generic;

namespace drametro.scheduler
{
	/// <summary>
	/// Therapist row, revisioned through RevisionBase.
	/// </summary>
	public class DbTherapist : RevisionBase
	{
		#region Constants
		/// <summary>
		/// UserGuid is a plain Guid while DefaultRoomGuid is nullable, so only the default room can
		/// hold null.
		/// </summary>
		public const String UserGuidField = "user_guid";
		public const String FirstnameField = "firstname";
		public const String LastnameField = "lastname";
		public const String DisplayNameField = "display_name";
		public const String EmailField = "email";
		public const String PhoneField = "phone";
		public const String ColorField = "color";
		public const String DefaultRoomGuidField = "default_room_guid";
		public const String DefaultAppointmentTypeField = "default_appmt_type";
		public const String DefaultAppointmentDurationField = "default_appmt_duration";
		public const String IsActiveField = "is_active";
		public const String AllowDoubleOccupancyField = "allow_double_occupancy";
		#endregion

		protected override String TableName { get { return "therapist"; } }
		protected override IEnumerable<DataField> FieldList
		{
			get
			{
				return new DataField[] {
						new DataField(UserGuidField, typeof(Guid)),
						new DataField(FirstnameField, typeof(String)),
						new DataField(LastnameField, typeof(String)),
						new DataField(DisplayNameField, typeof(String)),
						new DataField(EmailField, typeof(String)),
						new DataField(PhoneField, typeof(String)),
						new DataField(ColorField, typeof(Int64)),
						new DataField(DefaultRoomGuidField, typeof(Nullable<Guid>)),
						new DataField(DefaultAppointmentTypeField, typeof(Int64)),
						new DataField(DefaultAppointmentDurationField, typeof(Int64)),
						new DataField(IsActiveField, typeof(Boolean)),
						new DataField(AllowDoubleOccupancyField, typeof(Boolean)),
					};
			}
		}


		#region Properties
		public virtual Guid UserGuid
		{
			get { return GetPropertyValue<Guid>(UserGuidField); }
			set { SetPropertyValue(UserGuidField, value); }
		}

		public virtual String FirstName
		{
			get { return GetPropertyValue<String>(FirstnameField); }
			set { SetPropertyValue(FirstnameField, value); }
		}

		public virtual String LastName
		{
			get { return GetPropertyValue<String>(LastnameField); }
			set { SetPropertyValue(LastnameField, value); }
		}

		public virtual String DisplayName
		{
			get { return GetPropertyValue<String>(DisplayNameField); }
			set { SetPropertyValue(DisplayNameField, value); }
		}

		public virtual String Email
		{
			get { return GetPropertyValue<String>(EmailField); }
			set { SetPropertyValue(EmailField, value); }
		}

		public virtual String Phone
		{
			get { return GetPropertyValue<String>(PhoneField); }
			set { SetPropertyValue(PhoneField, value); }
		}

		/// <summary>
		/// ARGB value, stored as Int64 per FieldList but exposed as Int32.
		/// </summary>
		public virtual Int32 Color
		{
			// As an ARGB Int32, any colour with an alpha of 128 or more is negative; for example,
			// opaque red 0xFFFF0000 is -65536.
			get { return GetPropertyValue<Int32>(ColorField); }
			set { SetPropertyValue(ColorField, value); }
		}

		public virtual Nullable<Guid> DefaultRoomGuid
		{
			get { return GetPropertyValue<Nullable<Guid>>(DefaultRoomGuidField); }
			set { SetPropertyValue(DefaultRoomGuidField, value); }
		}

		public virtual AppointmentType DefaultAppointmentType
		{
			// Uses the same values as DbAppointment.AppointmentType: Normal stores 5 and Default
			// stores 6, while Patient stores 0 like Work.
			get { return (AppointmentType)GetPropertyValue<Int32>(DefaultAppointmentTypeField); }
			set { SetPropertyValue(DefaultAppointmentTypeField, (Int32)value); }
		}

		public virtual Int32 DefaultAppointmentDuration
		{
			// Exposed as Int32 over an Int64 column, as Color is; this class does not fix the unit
			// of the duration.
			get { return GetPropertyValue<Int32>(DefaultAppointmentDurationField); }
			set { SetPropertyValue(DefaultAppointmentDurationField, value); }
		}

		public virtual Boolean IsActive
		{
			get { return GetPropertyValue<Boolean>(IsActiveField); }
			set { SetPropertyValue(IsActiveField, value); }
		}

		public virtual Boolean AllowDoubleOccupancy
		{
			get { return GetPropertyValue<Boolean>(AllowDoubleOccupancyField); }
			set { SetPropertyValue(AllowDoubleOccupancyField, value); }
		}
		#endregion

		public override string ToString()
		{
			// Only DisplayName is shown, so a therapist without one prints the base text followed
			// by just a colon and a space.
			return $"{ base.ToString() }: {DisplayName}";
		}
	}
}
