using DevExpress.XtraScheduler;
using drametro.helper;
namespace drametro.scheduler.desktop
{
    using Appointment = DevExpress.XtraScheduler.Appointment;
    /// <summary>
    /// MsgTerminChange
    /// Es gibt zwei Möglichkeiten: ein LCTermin als auch ein Xpo-Appointment wird
    /// in der Nachricht erwartet. Ist das System eingeschaltet mit Xpo als DB-Basis,
    /// dann wird das Appointment als Parameter genutzt.
    /// Ansosnsten ist die Voraussetzung das die Termine als LCTermin übergeben werden
    /// </summary>
    internal class MsgAppointmentChanged : MsgBase
    {
        /// <summary>
        /// Only one of the two fields is expected to be set, depending on whether the database
        /// basis is Xpo or LCAppointment.
        /// </summary>
        public Appointment ChangedAppointment = null;
        public LCAppointment ChangedLCAppointment = null;
        public MsgAppointmentChanged(object sender)
            : base(sender)
        { }
    }
}
