/*
 * Turns an AppointmentCheckResults flag set into German reason messages and one ValidationSeverity
 * for an appointment. The constructor adds one message for each recognised flag and sets Severity
 * from those flags. It then always appends two lines describing the appointment's date and time
 * span, so Count is never zero after construction. The static GetSeverity classifies a flag set on
 * its own, without building any messages.
 */
using drametro.helper.list;

namespace drametro.scheduler.desktop
{
    internal class AppointmentCheckInfo : JoinList<string>
    {
        public AppointmentCheckInfo(AppointmentCheckResults checkResult, DevExpress.XtraScheduler.Appointment appmt)
        {
            // An all-day result is reported alone: none of the other flags is examined, so only
            // one reason message comes before the date lines.
            if ((checkResult & AppointmentCheckResults.AllDayNotAllowed) != 0)
            {
                Add("Ganztagestermin nicht möglich");
                Severity = ValidationSeverity.InValid;
            }
            else
            {
                if ((checkResult & AppointmentCheckResults.TherapistBusy) != 0)
                    Add("Therapeut nicht verfügbar");

                if ((checkResult & AppointmentCheckResults.RoomBusy) != 0)
                    Add("Raum nicht verfügbar");

                if ((checkResult & AppointmentCheckResults.PatientBusy) != 0)
                    Add("Patient nicht verfügbar");

                if ((checkResult & AppointmentCheckResults.TherapistOnHoliday) != 0)
                    Add("Therapeut auf Urlaub");

                if ((checkResult & AppointmentCheckResults.RoomIsClosed) != 0)
                    Add("Raum ist geschlossen");

                // Severity becomes InValid here, before the schedule and feast-day messages are
                // added, so those three flags alone never make an appointment invalid. For
                // example, RoomBusy|IsFeastDay gives two messages and InValid, while IsFeastDay
                // alone gives Warning through the check below.
                if (Count > 0)
                    Severity = ValidationSeverity.InValid;

                if ((checkResult & AppointmentCheckResults.OutOfTherapistSchedule) != 0)
                    Add("Außerhalb der Arbeitszeit");

                if ((checkResult & AppointmentCheckResults.OutOfRoomSchedule) != 0)
                    Add("Außerhalb der Öffnungszeit");

                if ((checkResult & AppointmentCheckResults.IsFeastDay) != 0)
                    Add("Feiertag");
            }

            // This runs before the date lines are appended, so Count covers only reason messages;
            // with no recognised flag, Severity stays None.
            if (Count > 0 & Severity == ValidationSeverity.None)
                Severity = ValidationSeverity.Warning;

            // An appointment spanning more than one calendar day shows only its start date and a
            // whole-day range instead of its real times.
            if (appmt.SameDay)
            {
                Add(appmt.Start.ToString("ddd, d. MMM yyyy"));
                Add(appmt.Start.ToShortTimeString() + " - " + appmt.End.ToShortTimeString());
            }
            else
            {
                Add(appmt.Start.ToString("ddd, d. MMM yyyy"));
                Add("00:00 - 24:00");
            }
        }

        /// <summary>
        /// The checks run in order: exactly OK gives None, and any blocking flag, including
        /// AllDayNotAllowed, gives InValid. Any other non-OK combination, such as OutOfRoomSchedule
        /// alone, gives Warning.
        /// </summary>
        public static ValidationSeverity GetSeverity(AppointmentCheckResults checkResult)
        {
            if (checkResult == AppointmentCheckResults.OK)
                return ValidationSeverity.None;
            if ((checkResult & AppointmentCheckResults.TherapistBusy) != 0 ||
               (checkResult & AppointmentCheckResults.RoomBusy) != 0 ||
               (checkResult & AppointmentCheckResults.PatientBusy) != 0 ||
               (checkResult & AppointmentCheckResults.TherapistOnHoliday) != 0 ||
               (checkResult & AppointmentCheckResults.RoomIsClosed) != 0 ||
               (checkResult & AppointmentCheckResults.AllDayNotAllowed) != 0)
                return ValidationSeverity.InValid;
            return ValidationSeverity.Warning;
        }
        public ValidationSeverity Severity { get; } = ValidationSeverity.None;

        /// <summary>
        /// Returns the severity name; the messages themselves are the list's items.
        /// </summary>
        public override string ToString()
        {
            return Severity.ToString();
        }
    }
}
