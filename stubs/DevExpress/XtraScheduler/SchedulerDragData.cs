// Stand-in for DevExpress (not served by any registry): appointments dragged onto a scheduler (drag-and-drop data).
using System.Windows.Forms;

namespace DevExpress.XtraScheduler
{
    public class SchedulerDragData
    {
        public SchedulerDragData(AppointmentBaseCollection appointments, int primaryAppointmentIndex)
        {
            Appointments = appointments;
            PrimaryAppointment = appointments.Count > primaryAppointmentIndex ? appointments[primaryAppointmentIndex] : null;
        }

        public AppointmentBaseCollection Appointments { get; }
        public Appointment PrimaryAppointment { get; }

        /// <summary>The drag data holds scheduler appointments.</summary>
        public static bool GetPresent(IDataObject data) => data != null && data.GetDataPresent(typeof(SchedulerDragData));
    }
}
