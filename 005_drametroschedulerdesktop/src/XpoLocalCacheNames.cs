/*
 * Association names for XPO relations between the persistent classes, kept as constants so both
 * ends of each relation can use one identical string.
 */
namespace drametro.scheduler.desktop
{
    static class XpoLocalCacheNames
    {
        public const string ASSOCIATION_Patient_Appointment = "LCPatient_LCAppointment";
        public const string ASSOCIATION_Resource_TimeTable = "LCResource_LCTimeTable";
        public const string ASSOCIATION_TimeTable_WorkTime = "LCTimeTable_LCWorkTime";
        public const string ASSOCIATION_Therapist_Permission = "LCTherapist_LCPermission";
    }
}
