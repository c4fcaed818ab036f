// Stand-in for DevExpress (not served by any registry): the controller of an appointment edit form: the form edits a
// copy of the appointment; ApplyChanges writes the copy into the appointment and adds a new one to the storage.
using DevExpress.XtraScheduler.Internal.Implementations;

namespace DevExpress.XtraScheduler.UI
{
    public class AppointmentFormController
    {
        public AppointmentFormController(SchedulerControl control, Appointment apt)
        {
            Control = control;
            SourceAppointment = apt;
            EditedAppointmentCopy = ((AppointmentInstance)apt).Copy();
        }

        public SchedulerControl Control { get; }

        public Appointment SourceAppointment { get; }

        public Appointment EditedAppointmentCopy { get; }

        public string Subject
        {
            get { return EditedAppointmentCopy.Subject; }
            set { EditedAppointmentCopy.Subject = value; }
        }

        public ResourceIdCollection ResourceIds { get { return EditedAppointmentCopy.ResourceIds; } }

        public void ApplyChanges()
        {
            ((AppointmentInstance)SourceAppointment).Assign(EditedAppointmentCopy);
            if (!Control.Storage.Appointments.Contains(SourceAppointment)) Control.Storage.Appointments.Add(SourceAppointment);
        }
    }
}
