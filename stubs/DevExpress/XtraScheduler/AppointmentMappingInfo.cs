// Stand-in for DevExpress (not served by any registry): which data source member holds which appointment value.
using System.Collections.ObjectModel;

namespace DevExpress.XtraScheduler
{
    public class AppointmentMappingInfo
    {
        public string AllDay { get; set; }
        public string Description { get; set; }
        public string End { get; set; }
        public string Label { get; set; }
        public string Location { get; set; }
        public string RecurrenceInfo { get; set; }
        public string ReminderInfo { get; set; }
        public string ResourceId { get; set; }
        public string Start { get; set; }
        public string Status { get; set; }
        public string Subject { get; set; }
        public string Type { get; set; }
    }

    /// <summary>An extra appointment value: its name in CustomFields and the data source member.</summary>
    public class AppointmentCustomFieldMapping
    {
        public AppointmentCustomFieldMapping(string name, string member, FieldValueType valueType)
        {
            Name = name;
            Member = member;
            ValueType = valueType;
        }

        public string Name { get; }
        public string Member { get; }
        public FieldValueType ValueType { get; }
    }

    public class AppointmentCustomFieldMappingCollection : Collection<AppointmentCustomFieldMapping>
    {
    }
}
