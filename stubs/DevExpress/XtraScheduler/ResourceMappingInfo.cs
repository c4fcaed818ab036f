// Stand-in for DevExpress (not served by any registry): which data source member holds which resource value.
using System.Collections.ObjectModel;

namespace DevExpress.XtraScheduler
{
    public class ResourceMappingInfo
    {
        public string Id { get; set; }
        public string Caption { get; set; }
    }

    public class ResourceCustomFieldMapping
    {
        public ResourceCustomFieldMapping(string name, string member, FieldValueType valueType)
        {
            Name = name;
            Member = member;
            ValueType = valueType;
        }

        public string Name { get; }
        public string Member { get; }
        public FieldValueType ValueType { get; }
    }

    public class ResourceCustomFieldMappingCollection : Collection<ResourceCustomFieldMapping>
    {
    }
}
