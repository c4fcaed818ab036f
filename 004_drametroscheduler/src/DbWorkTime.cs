/*
 * Maps rows of the worktime table: one interval on one weekday, keyed by the long ID from
 * NonRevisionBase. The weekday and both times are stored as integers and converted by the
 * properties.
 */
using System;
using System.Collections.Generic;

namespace drametro.scheduler
{
	public class DbWorkTime : NonRevisionBase
	{
		public const string WorktimeModelIdField = "worktime_model_id";
		public const string DayOfWeekField = "day_of_week";
		public const string StartTimeField = "start_time";
		public const string EndTimeField = "end_time";

		protected override string TableName { get { return "worktime"; } }
		protected override IEnumerable<DataField> FieldList
		{
			get
			{
				return new DataField[]
					{
						new DataField(WorktimeModelIdField, typeof(long)),
						new DataField(DayOfWeekField, typeof(long)),
						new DataField(StartTimeField, typeof(long)),
						new DataField(EndTimeField, typeof(long)),
					};
			}
		}

		public virtual long WorktimeModelID
		{
			get { return GetPropertyValue<long>(WorktimeModelIdField); }
			set { SetPropertyValue(WorktimeModelIdField, value); }
		}

		/// <summary>
		/// Read as the DayOfWeek enum from an integer column, where 0 is Sunday and 6 is Saturday.
		/// </summary>
		public virtual DayOfWeek DayOfWeek
		{
			get { return GetPropertyValue<DayOfWeek>(DayOfWeekField); }
			set { SetPropertyValue(DayOfWeekField, value); }
		}

		public virtual TimeSpan StartTime
		{
			get { return TimeSpan.FromSeconds(GetPropertyValue<long>(StartTimeField)); }
			// Stored as whole seconds of the TimeSpan, so 08:30:00 becomes 30600. The cast drops
			// fractions, so 1.9 seconds is saved as 1.
			set { SetPropertyValue(StartTimeField, (long)value.TotalSeconds); }
		}

		public virtual TimeSpan EndTime
		{
			get { return TimeSpan.FromSeconds(GetPropertyValue<long>(EndTimeField)); }
			set { SetPropertyValue(EndTimeField, (long)value.TotalSeconds); }
		}

		public override string ToString()
		{
			return $"{base.ToString()}: {this.DayOfWeek} {this.StartTime} - {this.EndTime}";
		}
	}
}
