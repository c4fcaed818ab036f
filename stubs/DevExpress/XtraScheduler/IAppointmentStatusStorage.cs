// Stand-in for DevExpress (not served by any registry): the statuses of a scheduler storage.
namespace DevExpress.XtraScheduler
{
    public interface IAppointmentStatusStorage
    {
        IAppointmentStatus CreateNewStatus(object id, string displayName, string menuCaption);
    }
}
