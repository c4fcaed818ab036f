/*
 * Message that uses an LCAppointment as a lookup key. The readonly key is set at construction, and
 * the Appointment field starts null for a receiver to fill.
 */
using DevExpress.XtraScheduler;
using drametro.helper;

namespace drametro.scheduler.desktop
{
    using Appointment = DevExpress.XtraScheduler.Appointment;
    internal class MsgAppointmentGetByLCAppointment : MsgBase
    {
        public readonly LCAppointment LCAppointment;
        public Appointment Appointment = null;
        public MsgAppointmentGetByLCAppointment(object sender, LCAppointment appmt)
            : base(sender)
        {
            LCAppointment = appmt;
        }
    }
}
