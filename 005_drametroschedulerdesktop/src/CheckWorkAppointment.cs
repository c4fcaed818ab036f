/*
 * Checks a candidate time interval against the appointments that fall inside it, for one
 * therapist, one patient and one room, and returns every conflict it finds as flags. Treatments
 * mark the matching therapist, room or patient as busy. Blockers close the requested room or send
 * the requested therapist on holiday; when no room or therapist is requested, they do so only once
 * every room or every therapist is blocked. After that, the interval is tested against Austrian
 * public holidays and against the work times of the requested therapist and room.
 */
using System;
using System.Globalization;
using drametro.helper;
using DevExpress.XtraScheduler;
using DevExpress.Xpo;
using drametro.scheduler;

namespace drametro.scheduler.desktop
{
    /// <summary>
    /// Diese Klasse wird im Zusammenhang mit einem bestimmten Therapeuten und einem bestimmten Patienten erzeugt.
    /// Anschließend soll sie gegen die Zeitblöcke anderer Apppointments geprüft werden, um festzustellen
    /// ob neue Intervarlle für einen Apppointment zulüssig sind.
    /// </summary>
    internal class CheckWorkAppointment
    {
        /// <summary>
        /// klärt den therapeuten
        /// </summary>
        private readonly int _TherapistOid = -1;
        /// <summary>
        /// klärt den patienten
        /// </summary>
        private readonly Guid _NaturalPersonGuid = Guid.Empty;
        /// <summary>
        /// klärt das Behandlungszimmer
        /// </summary>
        private readonly int _RoomOid = -1;
        /// <summary>
        /// Termin, der explizit ignoriert werden soll
        /// (gebraucht bei Änderungsprozeduren)
        /// </summary>
        private readonly int _IgnoreOid = -1;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="therapistOid">Therapeut OID</param>
        /// <param name="naturalPersonGuid">Patient GUID</param>
        /// <param name="roomOid">Zimmer OID</param>
        /// <param name="ignoreOid">Appointment OID</param>
        public CheckWorkAppointment(
            int therapistOid = -1,
            Guid? naturalPersonGuid = null,
            int roomOid = -1,
            int ignoreOid = -1
            )
        {
            _TherapistOid = therapistOid;
            // A missing patient becomes Guid.Empty, which ContainsThisPatient never matches, so
            // the patient check is then switched off.
            _NaturalPersonGuid = naturalPersonGuid ?? Guid.Empty;
            _RoomOid = roomOid;
            _IgnoreOid = ignoreOid;
        }

        /// <summary>
        /// Diese Routine klärt, ob die Appointments, die innerhalb der gegebenen Parameter liegen, einen Konflikt
        /// mit den mitgegebenen Informationen (therapist, patient, room) haben.
        /// </summary>
        /// <param name="otherAppmtColl">Die Appointments</param>
        internal AppointmentCheckResults CheckThis(AppointmentCheckInterval otherAppmtColl)
        {
            AppointmentCheckResults result = AppointmentCheckResults.OK;

            int cntRoom = 0;
            int cntTherapist = 0;

            // The ignored appointment and cancelled appointments take no part in any of the checks
            // below.
            foreach (LCAppointment otherAppmt in otherAppmtColl)
            {
                // bestimmten, teilweise zu ignorierender Termin herausfiltern
                if (otherAppmt.Oid == _IgnoreOid || otherAppmt.AppointmentStatus == AppointmentStatus.Cancelled)
                    continue;

                if (otherAppmt.AppointmentType == AppointmentType.Behandlung)
                {
                    if (_TherapistOid == otherAppmt.TherapistOid)
                        result |= AppointmentCheckResults.TherapistBusy;

                    if (otherAppmt.RoomOid == _RoomOid)
                        result |= AppointmentCheckResults.RoomBusy;

                    if (otherAppmt.ContainsThisPatient(_NaturalPersonGuid))
                        result |= AppointmentCheckResults.PatientBusy;
                }
                else if (otherAppmt.AppointmentType == AppointmentType.Sperrung)
                {
                    // A blocker that has a room counts as a room blocker even if it also names a
                    // therapist. When no room is requested, RoomIsClosed is set only once the
                    // count reaches the number of rooms. For example, with 3 rooms, the third room
                    // blocker found in the interval sets the flag.
                    if (otherAppmt.RoomOid > 0)
                    {
                        if (_RoomOid < 1)
                        {
                            cntRoom++;
                            if (LCDBMinister.LCResources.LCRoomResources.Count == cntRoom)
                                result |= AppointmentCheckResults.RoomIsClosed;
                        }
                        else
                        {
                            if (otherAppmt.RoomOid == _RoomOid)
                                result |= AppointmentCheckResults.RoomIsClosed;
                        }
                    }
                    else if (otherAppmt.TherapistOid > 0)
                    {
                        // The same counting is applied to therapist blockers, measured against the
                        // number of therapist resources.
                        if (_TherapistOid < 1)
                        {
                            cntTherapist++;
                            if (LCDBMinister.LCResources.LCTherapistResources.Count == cntTherapist)
                                result |= AppointmentCheckResults.TherapistOnHoliday;
                        }
                        else
                        {
                            if (otherAppmt.TherapistOid == _TherapistOid)
                                result |= AppointmentCheckResults.TherapistOnHoliday;
                        }
                    }
                }
            }

            // The holiday, therapist schedule and room schedule checks run after the loop and do
            // not depend on the other appointments.
            if (pIsFeastDay(otherAppmtColl))
                result |= AppointmentCheckResults.IsFeastDay;

            // check therapist
            if (_TherapistOid > 0)
                if (pCheckResourceSchedule(otherAppmtColl, LCDBMinister.LCResources.GetLCTherapistResource(_TherapistOid)))
                    result |= AppointmentCheckResults.OutOfTherapistSchedule;

            // check room
            if (_RoomOid > 0)
                if (pCheckResourceSchedule(otherAppmtColl, LCDBMinister.LCResources.GetLCRoomResource(_RoomOid)))
                    result |= AppointmentCheckResults.OutOfRoomSchedule;

            return result;
        }

        /// <summary>
        /// Returns true when the interval lies outside every work-time window of its start day. For
        /// example, with windows 08:00-12:00 and 13:00-17:00, the interval 09:00-10:00 gives false
        /// and 11:30-12:30 gives true. If the interval spans midnight, the windows of the end day
        /// are also tried, using the same time-of-day test on start and end.
        /// </summary>
        private bool pCheckResourceSchedule(AppointmentCheckInterval otherAppmtColl, LCResource res)
        {
            foreach (var timeOfDayInterval in res.WorkTimes(otherAppmtColl.Start))
                if (otherAppmtColl.Start.TimeOfDay >= timeOfDayInterval.Start && otherAppmtColl.End.TimeOfDay <= timeOfDayInterval.End)
                    return false;

            if (!otherAppmtColl.SameDay)
                foreach (var timeOfDayInterval in res.WorkTimes(otherAppmtColl.End))
                    if (otherAppmtColl.Start.TimeOfDay >= timeOfDayInterval.Start && otherAppmtColl.End.TimeOfDay <= timeOfDayInterval.End)
                        return false;

            return true;
        }

        /// <summary>
        /// Uses the Austrian holiday calendar for the year of the start. If the interval ends on
        /// another day, the end is also checked against the calendar of its own year, so an
        /// interval from 31 December to 1 January is tested against both years.
        /// </summary>
        private bool pIsFeastDay(AppointmentCheckInterval otherAppmtColl)
        {
            if (DateTimeHelper.GetSpecialDaysOfYear(otherAppmtColl.Start.Year, new RegionInfo("AT")).IsHoliday(otherAppmtColl.Start))
                return true;

            if (!otherAppmtColl.SameDay)
                return (DateTimeHelper.GetSpecialDaysOfYear(otherAppmtColl.End.Year, new RegionInfo("AT")).IsHoliday(otherAppmtColl.End));

            return false;
        }
    }

}
