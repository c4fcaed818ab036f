// Stand-in for DevExpress (not served by any registry): the labels of a scheduler storage.
namespace DevExpress.XtraScheduler
{
    public interface IAppointmentLabelStorage
    {
        IAppointmentLabel CreateNewLabel(object id, string displayName, string menuCaption);
    }
}
