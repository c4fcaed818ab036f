/*
 * Maps rows of the worktime_model table, keyed by the long ID from NonRevisionBase. Each row holds
 * two Guid references, a display name and a date range whose end is optional. Each property reads
 * and writes its column through the base class by the constant name.
 */
using System;
using System.Collections.Generic;

namespace drametro.scheduler
{
	public class DbWorkTimeModel : NonRevisionBase
	{
		public const string CreatorTherapistGuidField = "creator_therapist_guid";
		public const string ResourceGuidField = "resource_guid";
		public const string DisplayNameField = "display_name";
		public const string StartDateField = "start_date";
		public const string EndDateField = "end_date";

		protected override string TableName { get { return "worktime_model"; } }
		protected override IEnumerable<DataField> FieldList
		{
			get
			{
				return new DataField[]
					{
						new DataField(CreatorTherapistGuidField, typeof(Guid)),
						new DataField(ResourceGuidField, typeof(Guid)),
						new DataField(DisplayNameField, typeof(String)),
						new DataField(StartDateField, typeof(DateTime)),
						new DataField(EndDateField, typeof(DateTime?)),
					};
			}
		}

		public virtual Guid CreatorTherapistGuid
		{
			get { return GetPropertyValue<Guid>(CreatorTherapistGuidField); }
			set { SetPropertyValue(CreatorTherapistGuidField, value); }
		}

		public virtual Guid ResourceGuid
		{
			get { return GetPropertyValue<Guid>(ResourceGuidField); }
			set { SetPropertyValue(ResourceGuidField, value); }
		}

		public virtual string DisplayName
		{
			get { return GetPropertyValue<String>(DisplayNameField); }
			set { SetPropertyValue(DisplayNameField, value); }
		}

		public virtual DateTime StartDate
		{
			get { return GetPropertyValue<DateTime>(StartDateField); }
			set { SetPropertyValue(StartDateField, value); }
		}

		/// <summary>
		/// Nullable, matching the DateTime? entry in FieldList, so a model can be saved with no end
		/// date, while StartDate always yields a value.
		/// </summary>
		public virtual DateTime? EndDate
		{
			get { return GetPropertyValue<DateTime?>(EndDateField); }
			set { SetPropertyValue(EndDateField, value); }
		}

		public override string ToString()
		{
			// Shows the base text, such as worktime_model[3], followed by the display name.
			return $"{base.ToString()}: {DisplayName}";
		}
	}
}
