/*
 * Maps one row of the appointment table. FieldList names each column with its declared type, and
 * each property reads or writes its column through GetPropertyValue and SetPropertyValue, using
 * the same name constant. The two enum properties cast through Int32, so the column keeps the
 * plain number. ToString adds the start and end to the base text.
 */
using System;
using System.Collections.Generic;

namespace drametro.scheduler
{
	/// <summary>
	/// Appointment row, revisioned through RevisionBase.
	/// </summary>
	public class DbAppointment : RevisionBase
	{
		#region Constants
		/// <summary>
		/// Each name is used both in FieldList and in its property, so renaming one here changes
		/// both places at once.
		/// </summary>
		public const String TherapistGuidField = "therapist_guid";
		public const String RoomGuidField = "room_guid";
		public const String PatientGuidField = "patient_guid";
		public const String StartDateField = "start_date";
		public const String EndDateField = "end_date";
		public const String AppointmentTypeField = "appmt_type";
		public const String AppointmentStatusField = "appmt_status";
		public const String AllDayField = "all_day";
		public const String IsSeriesStartField = "is_series_start";
		public const String DescriptionField = "description";
		public const String RecurrenceInfoField = "recurrence_info";
		public const String ReminderInfoField = "reminder_info";
		#endregion

		protected override String TableName { get { return "appointment"; } }
		protected override IEnumerable<DataField> FieldList
		{
			get
			{
				// The three resource links are Nullable<Guid>, so an appointment can have no
				// therapist, room or patient. The two enum columns are declared Int64, while their
				// properties work in Int32.
				return new DataField[] {
						new DataField(TherapistGuidField, typeof(Nullable<Guid>)),
						new DataField(RoomGuidField, typeof(Nullable<Guid>)),
						new DataField(PatientGuidField, typeof(Nullable<Guid>)),
						new DataField(StartDateField, typeof(DateTime)),
						new DataField(EndDateField, typeof(DateTime)),
						new DataField(AppointmentTypeField, typeof(Int64)),
						new DataField(AppointmentStatusField, typeof(Int64)),
						new DataField(AllDayField, typeof(Boolean)),
						new DataField(IsSeriesStartField, typeof(Boolean)),
						new DataField(DescriptionField, typeof(String)),
						new DataField(RecurrenceInfoField, typeof(String)),
						new DataField(ReminderInfoField, typeof(String)),
					};
			}
		}


		#region Properties
		public virtual Nullable<Guid> TherapistGuid
		{
			get { return GetPropertyValue<Nullable<Guid>>(TherapistGuidField); }
			set { SetPropertyValue(TherapistGuidField, value); }
		}

		public virtual Nullable<Guid> RoomGuid
		{
			get { return GetPropertyValue<Nullable<Guid>>(RoomGuidField); }
			set { SetPropertyValue(RoomGuidField, value); }
		}

		public virtual Nullable<Guid> PatientGuid
		{
			get { return GetPropertyValue<Nullable<Guid>>(PatientGuidField); }
			set { SetPropertyValue(PatientGuidField, value); }
		}

		/// <summary>
		/// Start and end are separate columns, and nothing in this class checks that EndDate comes
		/// after StartDate.
		/// </summary>
		public virtual DateTime StartDate
		{
			get { return GetPropertyValue<DateTime>(StartDateField); }
			set { SetPropertyValue(StartDateField, value); }
		}

		public virtual DateTime EndDate
		{
			get { return GetPropertyValue<DateTime>(EndDateField); }
			set { SetPropertyValue(EndDateField, value); }
		}

		/// <summary>
		/// Stored as its integer enum value, like the scheduler's label key.
		/// </summary>
		public virtual AppointmentType AppointmentType
		{
			// Aliases share one value: setting Blocker, Sperrung or Urlaub stores 2, and reading 2
			// back gives a value equal to all three.
			get { return (AppointmentType)GetPropertyValue<Int32>(AppointmentTypeField); }
			set { SetPropertyValue(AppointmentTypeField, (Int32)value); }
		}

		public virtual AppointmentStatus AppointmentStatus
		{
			// Aliases behave the same way here: CanceledWithFee and OutOfOffice both store 2 and
			// read back equal to UnauthorizedAbsent.
			get { return (AppointmentStatus)GetPropertyValue<Int32>(AppointmentStatusField); }
			set { SetPropertyValue(AppointmentStatusField, (Int32)value); }
		}

		public virtual Boolean AllDay
		{
			get { return GetPropertyValue<Boolean>(AllDayField); }
			set { SetPropertyValue(AllDayField, value); }
		}

		public virtual Boolean IsSeriesStart
		{
			get { return GetPropertyValue<Boolean>(IsSeriesStartField); }
			set { SetPropertyValue(IsSeriesStartField, value); }
		}

		public virtual String Description
		{
			get { return GetPropertyValue<String>(DescriptionField); }
			set { SetPropertyValue(DescriptionField, value); }
		}

		public virtual String RecurrenceInfo
		{
			get { return GetPropertyValue<String>(RecurrenceInfoField); }
			set { SetPropertyValue(RecurrenceInfoField, value); }
		}

		public virtual String ReminderInfo
		{
			get { return GetPropertyValue<String>(ReminderInfoField); }
			set { SetPropertyValue(ReminderInfoField, value); }
		}
		#endregion

		public override string ToString()
		{
			// The g format gives the short date and short time of the current culture for both
			// ends.
			return $"{ base.ToString() }: {StartDate:g} - {EndDate:g}";
		}
	}
}
