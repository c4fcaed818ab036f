// Stand-in for DevExpress (not served by any registry): an appointment label (the colour of a kind of appointment).
using System.Drawing;

namespace DevExpress.XtraScheduler
{
    public interface IAppointmentLabel
    {
        void SetColor(Color color);
    }
}
