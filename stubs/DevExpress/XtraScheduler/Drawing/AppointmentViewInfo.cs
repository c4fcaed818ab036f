// Stand-in for DevExpress (not served by any registry): the view info of one drawn appointment.
using DevExpress.Utils;
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraScheduler.Drawing
{
    public class AppointmentViewInfo : ObjectInfoArgs
    {
        public AppointmentViewInfo(Appointment appointment)
        {
            Appointment = appointment;
        }

        public Appointment Appointment { get; }
        public IAppointmentStatus Status { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }
}
