using System;
using System.Linq;
using drametro.scheduler;
using DevExpress.Xpo;

namespace drametro.scheduler.desktop
{
    /// <summary>
    /// Verwaltet alle Behandlungen (Appointments) eines Person-Patienten und sorgt für die chronologische Reihenfolge
    /// innerhalb einer Behandlungsserie (mehrere Typ_Behandlung-Apppointments mit demselben Therapeuten, die untereinander zu keinem anderen
    /// Typ_Behandlung-Apppointment dieses Patienten mit demselben Therapeuten überlappen).
    /// </summary>
    internal class AppointmentSequencer
    {
        /// <summary>
        /// Konstruktor.
        /// Nimmt die gesamte Kollektion von Apppointments vom Person-Patienten entgegen.
        /// </summary>
        internal AppointmentSequencer(LCPatient person)
        {
            Person = person;
            Appointments = person.LCAppointments;
        }

        /// <summary>
        /// Patient-Apppointments
        /// </summary>
        protected XPCollection<LCAppointment> Appointments { get; private set; }

        /// <summary>
        /// Patient, dem diese Apppointments gehören
        /// </summary>
        public LCPatient Person { get; private set; }

        /// <summary>
        /// Liefert die Position (1,2 oder 3) des Apppointment innerhalb der dazugehörigen Behandlungsserie.
        /// Ist der übergebene Apppointment der erste der Serie wobei auch nachfolgende Apppointments vorhanden sind,
        /// wird die Zahl 1 geliefert. Liegt der Apppointment mitten in einer Serie, werden je nach dem seine Position innherhalb
        /// der Serie geliefert, beispielsweise 2 bei einem 3er-Termin. 0 wird geliefert, wenn der übergebene Apppointment weit außerhalb
        /// des sonst genormten Termins liegt. Dies bedeutet in den meisten Fällen, dass der Termin auf einen Wochentag verschoben wurde,
        /// auf dem der zugeordnete therapeut keine Arbeitszeit hat oder auf einen Feiertag.
        /// </summary>
        /// <param name="appmt">Apppointment, der auf seine Reihenfolge hinterfragt wird</param>
        public int GetOrder(LCAppointment appmt)
        {
            if (appmt == null || appmt.Oid < 1 || appmt.IsDeleted || appmt.Disposed)
                return 0;

            if (appmt.IsCancelled)
                return 0;

            if (appmt.IsStart)
                return 1;

            int order = 1;

            // The walk relies on Appointments being ordered so that a series sits in consecutive
            // positions; IndexOf returns -1 for a foreign appointment, so i starts at -2 and the
            // loop is skipped, giving 1.
            int i = Appointments.IndexOf(appmt) - 1;
            while (i >= 0)
            {
                LCAppointment appmtPrevious = Appointments[i];

                // A change of therapist ends the series even without an IsStart marker.
                if (appmtPrevious.TherapistOid != appmt.TherapistOid)
                    break;

                // Cancelled predecessors stay part of the series walk but do not add to the
                // position, e.g. start, cancelled, this one gives 2.
                if (!appmtPrevious.IsCancelled)
                    order++;

                // The start appointment is counted before stopping, so the series head is position
                // 1.
                if (appmtPrevious.IsStart)
                    break;

                i--;
            }

            return order;
        }

        /// <summary>
        /// Liefert die Serie von Behandlungen (Appointments) hin zu einem Person-Patienten. Die Liste ist wie folgt aufgebaut:
        /// - der Appointment selber ist immer das letzte Element in der Sequenz
        /// - sind dem Appointment weitere Termine des Therapeuten vorausgehend, werden als erstes Element der Sequenz Appointment
        ///   vom Typ_Behandlung IsStart=true geliefert.
        /// - alle dazwischen liegenden Termine (Appointments) vom Typ_Behandlung ergänzen die Sequenz.
        /// Schlussfolgernd enthält die Liste immer mindestens 1 Element (den Appointment). Sie enthält mehr Elemente wenn dem
        /// Appointment Vorgänger Appointments vorausgehen oder nachfolgen.
        /// Person-Typ_Behandlung Appointments werden in diesem Zusammenhang nicht inkludiert!
        /// </summary>
        /// <param name="appmt">Der Appointment, von dem die sequentielle Serie geliefert werden soll</param>
        public AppointmentSeries GetAppointmentSeries(LCAppointment appmt)
        {
            AppointmentSeries list = new AppointmentSeries();

            if (appmt == null || appmt.IsDeleted || appmt.Disposed)
                return list;

            // If appmt is not in the patient's collection, i is -1, the backward walk is skipped
            // and the forward walk begins at index 0.
            int i = Appointments.IndexOf(appmt);
            int j = i - 1;

            // A start appointment has no predecessors in its series, so only the following ones
            // are collected.
            if (!appmt.IsStart)
            {
                while (j >= 0)
                {
                    LCAppointment appmtBefore = Appointments[j];

                    if (appmtBefore.TherapistOid != appmt.TherapistOid)
                        break;

                    if (appmtBefore.IsStart)
                    {
                        list.Add(appmtBefore);
                        break;
                    }

                    list.Add(appmtBefore);

                    j--;
                }
            }

            j = i + 1;
            while (j < Appointments.Count)
            {
                LCAppointment appmtFollowing = Appointments[j];

                // The next IsStart begins a new series and is excluded, unlike the backward walk,
                // which includes the start it stops on.
                if (appmtFollowing.TherapistOid != appmt.TherapistOid
                    || appmtFollowing.IsStart)
                    break;

                list.Add(appmtFollowing);

                j++;
            }

            // AppointmentSeries is sorted by its comparer, so insertion order here does not decide
            // the final order.
            list.Add(appmt);

            return list;
        }

        /// <summary>
        /// Returns only the direct neighbour in the collection, and only if it shares the
        /// therapist; a start appointment never has a previous one.
        /// </summary>
        public LCAppointment GetPrevious(LCAppointment appmt)
        {
            if (appmt == null || appmt.IsDeleted || appmt.IsStart || Appointments.Count == 0)
                return null;

            int idx = Appointments.IndexOf(appmt);
            // Covers both the first element and an appointment not found (-1).
            if (idx < 1)
                return null;

            LCAppointment appmtBefore = Appointments[idx - 1];
            if (appmtBefore.TherapistOid != appmt.TherapistOid)
                return null;

            return appmtBefore;
        }

        public LCAppointment GetNext(LCAppointment appmt)
        {
            if (appmt == null || appmt.IsDeleted || Appointments.Count == 0)
                return null;

            int idx = Appointments.IndexOf(appmt);
            // An appointment not found gives -1, so index 0 is checked as its next one.
            if (idx == Appointments.Count - 1)
                return null;

            LCAppointment appmtFollowing = Appointments[idx + 1];
            if (appmtFollowing.TherapistOid != appmt.TherapistOid)
                return null;

            // A following start belongs to another series.
            if (appmtFollowing.IsStart)
                return null;

            return appmtFollowing;
        }

    }
}
