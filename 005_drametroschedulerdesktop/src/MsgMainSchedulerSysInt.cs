using DevExpress.XtraScheduler;
using drametro.helper;

namespace drametro.scheduler.desktop
{
    /// <summary>
    /// Die Message wird vom Mainscheduler versendet.
    /// Mitgeliefert wird der Scheduler selbst.
    /// </summary>
    internal class MsgSharedMainScheduler : MsgBase
    {
        public SchedulerControl Scheduler = null;
    }

    /// <summary>
    /// In anderen Modulen ist es sinnvoll, dass die Termine vorgenommen werden, die der
    /// Mainscheduler zeigt
    /// </summary>
    internal class MsgMainSchedulerVisibleInterval : MsgBase
    {
        /// <summary>
        /// Lets other modules load the same appointment range the main scheduler shows.
        /// </summary>
        public TimeInterval VisibleInterval;
    }


    /// <summary>
    /// set the focus into the search text box
    /// </summary>
    internal class MsgMainSchedulerSetSearchFocused : MsgBase
    {
        public MsgMainSchedulerSetSearchFocused()
            : base()
        { }
    }


    /// <summary>
    /// neuer Patient wurde - probehalber - bereits im internen Schedulersystem angelegt
    /// </summary>
    internal class MsgNewPatientCreated : MsgBase
    {
        /// <summary>
        /// -1 when not set.
        /// </summary>
        public readonly int PatientOid = -1;
        public MsgNewPatientCreated(object sender
                                  , int patientOid)
            : base(sender)
        {
            this.PatientOid = patientOid;
        }
    }

    /// <summary>
    /// in den Patientenstammdaten raussuchen
    /// </summary>
    internal class MsgGetPatientName : MsgBase
    {
        /// <summary>
        /// Answer field filled by the receiver; null means no name was found.
        /// </summary>
        public string PatientName = null;
        public readonly int PatientOid = -1;
        public MsgGetPatientName(int patientOid)
        {
            this.PatientOid = patientOid;
        }
    }

    /// <summary>
    /// Im SearchControl den übergebenen Filter setzen. System sollte in der Lage sein, das filter
    /// auch per eingabe des Namens in der search-box aufzunehmen
    /// </summary>
    internal class MsgSearchPatientInAppointmentList : MsgBase
    {
        /// <summary>
        /// Each constructor sets only its own field; the others stay null.
        /// </summary>
        public readonly string SearchName = null;
        public readonly LCPatient Patient = null;
        public readonly LCAppointment Appointment = null;
        public MsgSearchPatientInAppointmentList(string searchName)
            : base()
        {
            this.SearchName = searchName;
        }
        public MsgSearchPatientInAppointmentList(LCPatient patient)
           : base()
        {
            this.Patient = patient;
        }
        public MsgSearchPatientInAppointmentList(LCAppointment appmt)
           : base()
        {
            this.Appointment = appmt;
            // Requires the appointment to have at least one patient; the first one is used.
            this.Patient = appmt.Patients[0];
        }
    }

    /// <summary>
    /// Diese nachricht wird verwendet, wenn ein anderes Modul von aussen angestossen werden soll;
    /// ohne die Zugehörigkeit einer Aktion/Nachricht. Bsp: Patientenstammdaten per focus
    /// </summary>
    internal class MsgActivateThisModule : MsgBase
    {
        /// <summary>
        /// Type of the module the receiver should activate.
        /// </summary>
        public System.Type TypeOfModule = null;
        public MsgActivateThisModule(System.Type typeOfModule)
            : base()
        {
            this.TypeOfModule = typeOfModule;
        }
    }

}
