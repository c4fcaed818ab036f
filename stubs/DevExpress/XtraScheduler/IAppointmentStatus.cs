// Stand-in for DevExpress (not served by any registry): an appointment status (drawn as a coloured bar).
using System.Drawing;

namespace DevExpress.XtraScheduler
{
    public interface IAppointmentStatus
    {
        void SetBrush(Brush brush);
        Brush GetBrush();
    }
}
