// Stand-in for DevExpress (not served by any registry): the kind of a storage appointment (single or part of a series).
namespace DevExpress.XtraScheduler
{
    public enum AppointmentType { Normal, Pattern, Occurrence, ChangedOccurrence, DeletedOccurrence }
}
