// Stand-in for DevExpress (not served by any registry): the command that opens the in-place editor of an appointment.
using DevExpress.Utils.Commands;

namespace DevExpress.XtraScheduler.Commands
{
    public class EditAppointmentViaInplaceEditorCommand
    {
        readonly SchedulerControl _Control;

        public EditAppointmentViaInplaceEditorCommand(SchedulerControl control)
        {
            _Control = control;
        }

        public CommandSourceType CommandSourceType { get; set; }

        /// <summary>Opens the editor over the appointment (if the control's AllowInplaceEditor allows it).</summary>
        public void Execute(Appointment appointment)
        {
            _Control.pShowInplaceEditor(appointment);
        }
    }
}
