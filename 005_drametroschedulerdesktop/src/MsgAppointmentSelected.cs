using DevExpress.XtraScheduler;
using System.Windows.Forms;

namespace drametro.scheduler.desktop
{
    using Appointment = DevExpress.XtraScheduler.Appointment;
    /* Diese Message dient dazu, dass wenn aus einer anderen Maske heraus
     * auf einen (bereits angezeigten) Termin gezielt werden soll, dies auch
     * geschieht. D.h. aus dem Anliegenmodul soll gezielt auf z.B. einen Termin
     * einer Behandlung zugegriffen / gesprungen werden können
     */
    class MsgAppointmentSelected : MsgModule
    {
        /// <summary>
        /// Set by the sender; the receiving scheduler selects and scrolls to this appointment.
        /// </summary>
        public Appointment AppointmentToSelect;

        /// <summary>
        /// The control serves both as sender and as signation.
        /// </summary>
        public MsgAppointmentSelected(Control signation)
          : this(signation, signation)
        { }

        public MsgAppointmentSelected(object sender, Control signation)
          : base(sender, signation)
        { }
    }
}
