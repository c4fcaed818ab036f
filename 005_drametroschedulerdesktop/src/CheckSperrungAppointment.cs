/*
 * Two checkers scan the appointments of an interval for conflicts with one therapist or with one
 * room, and combine their findings as flags in one AppointmentCheckResults value. Each skips the
 * appointment given as ignoreOid and every cancelled one. A treatment on the same resource sets a
 * busy flag, and a Sperrung on it sets a blocked flag.
 */
using DevExpress.Xpo;
using drametro.scheduler;

namespace drametro.scheduler.desktop
{
    internal class CheckTherapistBlockerAppointment
    {
        /// <summary>
        /// ignoreOid excludes a single appointment, for example the one being moved, so that it is
        /// not reported as conflicting with itself.
        /// </summary>
        public CheckTherapistBlockerAppointment(int therapistOid = -1, int ignoreOid = -1)
        {
            _TherapistOid = therapistOid;
            _IgnoreOid = ignoreOid;
        }

        private readonly int _TherapistOid;
        private readonly int _IgnoreOid;

        public AppointmentCheckResults CheckThis(AppointmentCheckInterval otherAppmtColl)
        {
            // The result starts at OK and only gains flags through bitwise or, so several
            // conflicts can be reported at once.
            AppointmentCheckResults result = AppointmentCheckResults.OK;

            foreach (LCAppointment otherAppmt in otherAppmtColl)
            {
                // bestimmten, teilweise zu ignorierender Termin herausfiltern
                if (otherAppmt.Oid == _IgnoreOid || otherAppmt.AppointmentStatus == AppointmentStatus.Cancelled)
                    continue;

                if (otherAppmt.TherapistOid == _TherapistOid)
                {
                    // Appointments of any other type leave the result unchanged.
                    if (otherAppmt.AppointmentType == AppointmentType.Behandlung)
                    {
                        result |= AppointmentCheckResults.TherapistBusy;
                    }
                    else if (otherAppmt.AppointmentType == AppointmentType.Sperrung)
                    {
                        result |= AppointmentCheckResults.TherapistOnHoliday;
                    }
                }
            }

            return result;
        }
    }

    internal class CheckRoomBlockerAppointment
    {
        public CheckRoomBlockerAppointment(int roomOid = -1, int ignoreOid = -1)
        {
            _RoomOid = roomOid;
            _IgnoreOid = ignoreOid;
        }

        private readonly int _RoomOid = -1;
        private readonly int _IgnoreOid;

        public AppointmentCheckResults CheckThis(AppointmentCheckInterval otherAppmtColl)
        {
            AppointmentCheckResults result = AppointmentCheckResults.OK;

            foreach (LCAppointment otherAppmt in otherAppmtColl)
            {
                // bestimmten, teilweise zu ignorierender Termin herausfiltern
                if (otherAppmt.Oid == _IgnoreOid || otherAppmt.AppointmentStatus == AppointmentStatus.Cancelled)
                    continue;

                // Same rule as the therapist check, keyed on RoomOid: a treatment sets RoomBusy
                // and a Sperrung sets RoomIsClosed.
                if (otherAppmt.RoomOid == _RoomOid)
                {
                    if (otherAppmt.AppointmentType == AppointmentType.Behandlung)
                        result |= AppointmentCheckResults.RoomBusy;
                    else if (otherAppmt.AppointmentType == AppointmentType.Sperrung)
                    {
                        result |= AppointmentCheckResults.RoomIsClosed;
                    }
                }
            }

            return result;
        }
    }
}
