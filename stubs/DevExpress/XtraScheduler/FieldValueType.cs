// Stand-in for DevExpress (not served by any registry): the type of a mapped custom field.
namespace DevExpress.XtraScheduler
{
    public enum FieldValueType { None, Object, Integer, String, DateTime, Decimal, Boolean, Guid }
}
