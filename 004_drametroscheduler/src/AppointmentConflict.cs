/*
 * Describes one conflict found by Appointment: its type, the appointment it was found on and, for
 * pair conflicts, the other appointment. It also decides whether the conflict blocks saving and
 * turns the type into a German message for the user.
 */
using System;

namespace drametro.scheduler {
    public class AppointmentConflict {
        public AppointmentConflictType Type { get; private set; }

        /// <summary>
        /// Only work-time mismatches and holidays are warnings; every other type, IsAllDay
        /// included, blocks CheckHasNoBlockingConflicts.
        /// </summary>
        public bool IsBlocking {
            get {
                return (Type != AppointmentConflictType.TherapistWorkTimeMismatch) &&
                        (Type != AppointmentConflictType.RoomWorkTimeMismatch) &&
                        (Type != AppointmentConflictType.IsHoliday);
            }
        }

        public Appointment Appointment { get; private set; }

        public Appointment ConflictsWith { get; private set; }

        /// <summary>
        /// True for conflicts built with the two-argument constructor, as GetStandaloneConflicts
        /// does.
        /// </summary>
        public bool IsStandalone => ConflictsWith == null;

        public AppointmentConflict(AppointmentConflictType type, Appointment appointment) {
            Type = type;
            Appointment = appointment;
        }

        public AppointmentConflict(AppointmentConflictType type, Appointment appointment, Appointment conflictsWith) {
            Type = type;
            Appointment = appointment;
            ConflictsWith = conflictsWith;
        }

        public override string ToString() {
            switch (Type) {
                case AppointmentConflictType.TherapistIsBusy:
                    return "Die Therapeutin hat bereits einen anderen Patienten-Termin zu dieser Zeit.";
                case AppointmentConflictType.TherapistIsBlocked:
                    // Blocked conflicts always carry the other appointment. If that one is the
                    // Blocker, the resource is unavailable; otherwise this appointment is the
                    // Blocker and the other is a patient appointment, so the wording changes.
                    if (ConflictsWith.AppointmentType == AppointmentType.Blocker) {
                        return "Die Therapeutin ist zu dieser Zeit nicht für Termine verfügbar.";
                    } else {
                        return "Die Therapeutin hat bereits einen Patienten-Termin zu dieser Zeit.";
                    }
                case AppointmentConflictType.TherapistWorkTimeMismatch:
                    return "Der Termin liegt außerhalb der Arbeitszeit der Therapeutin.";
                case AppointmentConflictType.RoomIsBusy:
                    return "Der Raum ist bereits mit einem anderen Patienten-Termin zu dieser Zeit belegt.";
                case AppointmentConflictType.RoomIsBlocked:
                    if (ConflictsWith.AppointmentType == AppointmentType.Blocker) {
                        return "Der Raum ist zu dieser Zeit nicht für Termine verfügbar.";
                    } else {
                        return "Der Raum ist bereits mit einem Patienten-Termin zu dieser Zeit belegt.";
                    }
                case AppointmentConflictType.RoomWorkTimeMismatch:
                    return "Der Termin liegt außerhalb der Nutzungszeit des Raumes.";
                case AppointmentConflictType.PatientIsBusy:
                    return "Der Patient hat bereits einen anderen Termin zu dieser Zeit.";
                case AppointmentConflictType.IsHoliday:
                    return "Dieser Tag ist ein Feiertag.";
                case AppointmentConflictType.IsAllDay:
                    return "Ein Patienten-Termin kann kein Ganztages-Termin sein. Es ist eine Beginn- und Ende-Uhrzeit erforderlich.";
                default:
                    // Unknown types fall back to object.ToString.
                    return base.ToString();
            }
        }
    }
}
