/*
 * Provides one shared checker that picks a conflict check by appointment type, runs it against an
 * AppointmentCheckInterval and returns the resulting flags. Work appointments go to
 * CheckWorkAppointment, and blockers go to a therapist or a room blocker check. Feast days and
 * cancelled work appointments return OK without any check. The private constructor and the nested
 * holder class make TK the only instance, created on first access.
 */
using System;

namespace drametro.scheduler.desktop
{
    internal class AppointmentCheckPoint
    {
        private AppointmentCheckPoint()
        {
        }

        /// <summary>
        /// Callers reach the single instance through this property; Nested creates it the first
        /// time it is touched.
        /// </summary>
        public static AppointmentCheckPoint TK
        {
            get
            {
                return Nested.instance;
            }
        }

        /// <summary>
        /// Prüft mit allen dem AppointmentCheckPoint zugewiesenen Checkern
        /// ob für den übergebene Termin zum existierenden Terminkollektiv
        /// eine zeitliche Schnittstelle besteht. 
        /// Beispiel: Für einen der neue Termin zugewiesenen Therapeuten oder Raum
        /// befindet sich exakt zum Neuterminzeitpunkt ein Termin! In diesem Falle
        /// wird die entsprechende Flag in AppointmentCheckResult gesetzt.
        /// </summary>
        /// <param name="otherAppmtColl">Collection der Termine zum Gegenprüfen.</param>
        public AppointmentCheckResults CheckThis( AppointmentCheckInterval otherAppmtColl,
                                                AppointmentType appointmentTyp,
                                                AppointmentCheckType checkType = AppointmentCheckType.New,
                                                int therapistOid =-1, 
                                                int roomOid = -1, 
                                                Guid? naturalPersonGuid = null,
                                                int ignoreOid = -1,
                                                AppointmentStatus status = AppointmentStatus.Free)
        {
            // For copies and new appointments, any ignoreOid passed by the caller is discarded, so
            // every appointment in the interval counts as a possible conflict. Only the other
            // check types can exclude one appointment by Oid.
            if (checkType == AppointmentCheckType.Copy ||
                checkType == AppointmentCheckType.New)
            {
                ignoreOid = -1;
            }

            AppointmentCheckResults result = AppointmentCheckResults.OK;
            switch (appointmentTyp)
            {
                case AppointmentType.Work:
                    {
                        // Cancelled appointments, with or without a fee, leave result at OK and
                        // run no checker.
                        if (status == AppointmentStatus.Canceled ||
                            status == AppointmentStatus.CanceledWithFee)
                            break;

                        // A patient is passed to the checker only for a non-null, non-empty Guid;
                        // otherwise the checker is built with null in its place.
                        if (naturalPersonGuid != null && !naturalPersonGuid.Equals(Guid.Empty))
                        {
                            CheckWorkAppointment check = new CheckWorkAppointment(therapistOid, naturalPersonGuid, roomOid, ignoreOid);
                            result |= check.CheckThis(otherAppmtColl);
                        }
                        else
                        {
                            CheckWorkAppointment check = new CheckWorkAppointment(therapistOid, null, roomOid, ignoreOid);
                            result = check.CheckThis(otherAppmtColl);
                        }
                    }
                    break;

                case AppointmentType.Feast:
                    break;

                case AppointmentType.Blocker:

                    // A blocker is checked for the therapist when therapistOid is positive, and
                    // this takes precedence over the room. When neither id is positive (both
                    // default to -1), the call throws InvalidOperationException.
                    if (therapistOid > 0)
                    {
                        CheckTherapistBlockerAppointment blockerCheckTherapist = new CheckTherapistBlockerAppointment(therapistOid, ignoreOid);
                        result = blockerCheckTherapist.CheckThis(otherAppmtColl);
                    }
                    else
                        if (roomOid > 0)
                    {
                        CheckRoomBlockerAppointment blockerCheckRoom = new CheckRoomBlockerAppointment(roomOid, ignoreOid);
                        result = blockerCheckRoom.CheckThis(otherAppmtColl);                        
                    }
                    else
                        
                        throw new InvalidOperationException();
                    break;
            }
            return result;
        }

        /// <summary>
        /// The empty static constructor keeps the runtime from initialising instance before Nested
        /// is first used.
        /// </summary>
        private class Nested
        {
            static Nested()
            {
            }
            internal static readonly AppointmentCheckPoint instance = new AppointmentCheckPoint();
        }
    }
}
