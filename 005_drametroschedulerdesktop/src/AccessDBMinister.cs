/*
 * Table names that every SQL statement in AccessUser is built from, so each statement reads the
 * name from here instead of spelling it out. The fields are static readonly rather than const, so
 * their values are read at run time.
 */
namespace drametro.scheduler.desktop
{
    static class AccessDBMinister
    {
        public static readonly string TABLE_MAIN_THERAPIST = "Therapeuten";
        public static readonly string TABLE_MAIN_ROOM = "Räume";
        public static readonly string TABLE_MAIN_PATIENT = "Patienten";
        public static readonly string TABLE_MAIN_TREATMENT = "Behandlungen";
        public static readonly string TABLE_MAIN_ADDRESS = "Adressen";
        public static readonly string TABLE_MAIN_APPOINTMENT = "Termine";
        public static readonly string TABLE_MAIN_WORKTIME_MODEL = "Zeitpläne";
        public static readonly string TABLE_MAIN_WORKTIME = "ZeitplanEinträge";
        public static readonly string TABLE_MAIN_THV_OFFICE = " vw_office";
        public static readonly string TABLE_DRAMETRO_USER = "Therapeuten_drametro_user";
        public static readonly string TABLE_ONLINE_CALENDAR_USER = "online_calendar_user";
        public static readonly string TABLE_ONLINE_CALENDAR = "online_calendar";
    }
}
