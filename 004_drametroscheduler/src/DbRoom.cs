/*
 * Maps rows of the room table in the same way as the other Db classes: column constants, a
 * FieldList pairing each column with a CLR type, and typed properties that read and write through
 * the base class by column name. Two properties differ from a plain read or write. The default
 * appointment type is kept as an integer and cast to and from the AppointmentType enum, and the
 * default therapist may be absent.
 */
using System;
using System.Collections.Generic;

namespace drametro.scheduler
{
	public class DbRoom : RevisionBase
	{
		#region Constants
		public const String DisplayNameField = "display_name";
		public const String DefaultTherapistGuidField = "default_therapist_guid";
		public const String ColorField = "color";
		public const String DefaultAppointmentTypeField = "default_appmt_type";
		public const String DefaultAppointmentDurationField = "default_appmt_duration";
		public const String IsActiveField = "is_active";
		public const String AllowDoubleOccupancyField = "allow_double_occupancy";
		#endregion

		protected override String TableName { get { return "room"; } }
		protected override IEnumerable<DataField> FieldList
		{
			get
			{
				return new DataField[] {
						new DataField(DisplayNameField, typeof(String)),
						new DataField(DefaultTherapistGuidField, typeof(Nullable<Guid>)),
						new DataField(ColorField, typeof(Int64)),
						new DataField(DefaultAppointmentTypeField, typeof(Int64)),
						new DataField(DefaultAppointmentDurationField, typeof(Int64)),
						new DataField(IsActiveField, typeof(Boolean)),
						new DataField(AllowDoubleOccupancyField, typeof(Boolean)),
					};
			}
		}


		#region Properties
		public virtual String DisplayName
		{
			get { return GetPropertyValue<String>(DisplayNameField); }
			set { SetPropertyValue(DisplayNameField, value); }
		}

		/// <summary>
		/// Nullable, matching the Nullable&lt;Guid&gt; entry in FieldList, so a room can be stored
		/// without a default therapist.
		/// </summary>
		public virtual Nullable<Guid> DefaultTherapistGuid
		{
			get { return GetPropertyValue<Nullable<Guid>>(DefaultTherapistGuidField); }
			set { SetPropertyValue(DefaultTherapistGuidField, value); }
		}

		public virtual Int32 Color
		{
			get { return GetPropertyValue<Int32>(ColorField); }
			set { SetPropertyValue(ColorField, value); }
		}

		public virtual AppointmentType DefaultAppointmentType
		{
			// The stored integer is the enum's underlying value, so renumbering or reordering
			// AppointmentType members changes what existing rows mean.
			get { return (AppointmentType)GetPropertyValue<Int32>(DefaultAppointmentTypeField); }
			set { SetPropertyValue(DefaultAppointmentTypeField, (Int32)value); }
		}

		public virtual Int32 DefaultAppointmentDuration
		{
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
			// Identifies the room by the base text followed by its display name.
			return $"{ base.ToString() }: {DisplayName}";
		}
	}
}
