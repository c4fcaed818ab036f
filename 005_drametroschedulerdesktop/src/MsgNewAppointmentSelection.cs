/*
 * Defines a message module that carries one scheduler appointment, created from a single control.
 */
using DevExpress.XtraScheduler;

using System.Windows.Forms;

namespace drametro.scheduler.desktop
{
    using Appointment = DevExpress.XtraScheduler.Appointment;
    class MsgNewAppointmentSelection : MsgModule
    {
        /// <summary>
        /// The newly selected appointment.
        /// </summary>
        public Appointment NewAppointment;

        /// <summary>
        /// The same control is passed as both base arguments; NewAppointment stays null until the
        /// sender assigns it.
        /// </summary>
        public MsgNewAppointmentSelection(Control signation)
            : base(signation, signation)
        { }
    }
}
