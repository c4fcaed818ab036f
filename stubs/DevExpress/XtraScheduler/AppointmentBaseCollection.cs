// Stand-in for DevExpress (not served by any registry): a list of appointments of a storage.
using System.Collections.ObjectModel;

namespace DevExpress.XtraScheduler
{
    public class AppointmentBaseCollection : Collection<Appointment>
    {
    }
}
