/*
 * Groups appointments into series per patient and therapist pair and answers position questions
 * about them. CreateAppointmentSeries must run first: it reloads all appointments of the patients
 * found in its input and rebuilds the shared dictionary, which the other methods only read. Every
 * lookup goes through GetSeriesKey, so an appointment whose key is empty never matches a series.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace drametro.scheduler
{
    public class AppointmentSeriesHandler
    {
        /// <summary>
        /// Maps a series key to that pair's series in load order; each inner list gets an
        /// appointment as soon as it is created, which GetIsFirstSeriesStart relies on.
        /// </summary>
        private Dictionary<string, List<List<Appointment>>> _appointmentSeries = new Dictionary<string, List<List<Appointment>>>();

        /// <summary>
        /// Builds "patient.therapist" keys only for patient appointments with both GUIDs set;
        /// cancelled ones get no key unless handleCancelledAppointments is true, and the empty
        /// string means no key.
        /// </summary>
        private static string GetSeriesKey(Appointment appointment, bool handleCancelledAppointments = false)
        {
            if (appointment.AppointmentType == AppointmentType.Patient && (handleCancelledAppointments || appointment.AppointmentStatus != AppointmentStatus.Cancelled) && appointment.PatientGuid.HasValue && appointment.TherapistGuid.HasValue)
            {
                return $"{appointment.PatientGuid}.{appointment.TherapistGuid}";
            }
            return string.Empty;
        }

        public void CreateAppointmentSeries(IEnumerable<Appointment> appointments)
        {
            var patientGuids = new HashSet<Guid>();
            foreach (var appointment in appointments)
            {
                var seriesKey = GetSeriesKey(appointment);
                if (seriesKey != string.Empty)
                {
                    patientGuids.Add(appointment.PatientGuid.Value);
                }
            }
            // One placeholder per GUID, so three patients give IN (?, ?, ?).
            var conditions = $"t.{DbAppointment.PatientGuidField} IN ({string.Join(", ", Enumerable.Repeat("?", patientGuids.Count))})";
            var patientSeries = Appointment.Select<Appointment>(DbAppointment.StartDateField, conditions, patientGuids);
            _appointmentSeries.Clear();
            foreach (var appointment in patientSeries)
            {
                var seriesKey = GetSeriesKey(appointment);
                if (seriesKey != string.Empty)
                {
                    if (!_appointmentSeries.ContainsKey(seriesKey))
                    {
                        _appointmentSeries.Add(seriesKey, new List<List<Appointment>>());
                    }
                    // A new series begins at a pair's first appointment or wherever IsSeriesStart
                    // is set, so the split depends on the order in which the loaded rows arrive.
                    if (!_appointmentSeries[seriesKey].Any() || appointment.IsSeriesStart)
                    {
                        _appointmentSeries[seriesKey].Add(new List<Appointment>());
                    }
                    _appointmentSeries[seriesKey].Last().Add(appointment);
                }
            }
        }

        public bool IsPartOfSeries(Appointment appointment)
        {
            return GetAppointmentSeries(appointment) != null;
        }

        public int GetSeriesNumber(Appointment appointment)
        {
            // One-based position; a null series carries null through the addition to the ?? and
            // yields 0.
            return GetAppointmentSeries(appointment)?.IndexOf(appointment) + 1 ?? 0;
        }

        public bool GetIsFirstSeriesStart(Appointment appointment)
        {
            var seriesKey = GetSeriesKey(appointment);
            return _appointmentSeries.ContainsKey(seriesKey) && _appointmentSeries[seriesKey].First().First() == appointment;
        }

        public List<Appointment> GetAppointmentSeries(Appointment appointment)
        {
            var seriesKey = GetSeriesKey(appointment);
            return _appointmentSeries.ContainsKey(seriesKey) ? _appointmentSeries[seriesKey].FirstOrDefault(series => series.Contains(appointment)) : null;
        }

        public Appointment GetNextAppointmentInSameSeries(Appointment appointment)
        {
            return GetAppointmentInSameSeriesByOffset(appointment, 1);
        }

        public Appointment GetPreviousAppointmentInSameSeries(Appointment appointment)
        {
            return GetAppointmentInSameSeriesByOffset(appointment, -1);
        }

        public Appointment GetAppointmentInSameSeriesByOffset(Appointment appointment, int offset)
        {
            var series = GetAppointmentSeries(appointment);
            var appointmentIndex = series?.IndexOf(appointment) ?? -1;
            // Returns null when the appointment is in no series or the offset leaves the series
            // bounds.
            return appointmentIndex != -1 && appointmentIndex + offset >= 0 && appointmentIndex + offset < series.Count ? series[appointmentIndex + offset] : null;
        }
            
        public Appointment GetNextAppointment(Appointment appointment)
        {
            return GetAppointmentByOffset(appointment, 1);
        }

        public Appointment GetPreviousAppointment(Appointment appointment)
        {
            return GetAppointmentByOffset(appointment, -1);
        }

        /// <summary>
        /// Treats all series of a pair as one flat list; the cancelled-inclusive key lets a
        /// cancelled appointment, which is never stored, still reach its pair's list.
        /// </summary>
        public Appointment GetAppointmentByOffset(Appointment appointment, int offset)
        {
            var allAppointments = new List<Appointment>();
            var seriesKey = GetSeriesKey(appointment, true);
            if (_appointmentSeries.ContainsKey(seriesKey))
            {
                _appointmentSeries[seriesKey].ForEach(series => allAppointments.AddRange(series));
            }
            var appointmentIndex = allAppointments.IndexOf(appointment);
            // An absent appointment is replaced by the first later-starting one, which already is
            // the next, so a positive offset drops by one. Example: stored 9:00, 10:00, 11:00 and
            // an absent 9:30 give index 1, so +1 returns 10:00 and -1 returns 9:00; with no later
            // appointment the result is null.
            if (appointmentIndex == -1 && offset != 0)
            {
                appointmentIndex = allAppointments.FindIndex(seriesAppointment => seriesAppointment.StartDate > appointment.StartDate);
                offset -= offset > 0 ? 1 : 0;
            }
            return appointmentIndex != -1 && appointmentIndex + offset >= 0 && appointmentIndex + offset < allAppointments.Count ? allAppointments[appointmentIndex + offset] : null;
        }
    }
}
