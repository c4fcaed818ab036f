// Stand-in for DevExpress (not served by any registry): the view info of one drawn appointment.
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraScheduler.Drawing
{
    public class AppointmentViewInfo : SelectableIntervalViewInfo
    {
        public AppointmentViewInfo(Appointment appointment)
        {
            Appointment = appointment;
            Interval = new TimeInterval(appointment.Start, appointment.End);
        }

        public Appointment Appointment { get; }
        public IAppointmentStatus Status { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppointmentViewInfoOptions Options { get; } = new AppointmentViewInfoOptions();

        /// <summary>The bounds less a border of one pixel.</summary>
        public Rectangle InnerBounds => Rectangle.Inflate(Bounds, -1, -1);

        public Rectangle GetVisualBounds() => Bounds;
    }

    public class AppointmentViewInfoOptions
    {
        public bool ShowStartTime { get; set; } = true;
        public bool ShowEndTime { get; set; } = true;
    }
}
