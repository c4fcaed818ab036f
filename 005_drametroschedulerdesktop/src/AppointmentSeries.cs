using System;
using System.Collections.Generic;
using drametro.helper.list;
using drametro.scheduler;

namespace drametro.scheduler.desktop
{
    /// <summary>
    /// Liste von Person-Appointments, die fortlaufend eine Serie bilden (z.B. 3 Termine in einer Behandlungsserie).
    /// </summary>
    internal class AppointmentSeries : SortedList<LCAppointment>
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        public AppointmentSeries() : base(new AppointmentComparer())
        {
        }

        /// <summary>
        /// Ein Appointment ist hinzugefügt worden.
        /// In dieser Überschreibung wird auf die Änderung der Datum-block des Appointment reagiert.
        /// </summary>
        /// <param name="item">Appointment</param>
        /// <param name="index">Sortierung</param>
        protected override void OnAdded(LCAppointment item, int index)
        {
            // altes Ereignishandling im Sicherheitsnetz entfernen
            item.Changed -= new DevExpress.Xpo.ObjectChangeEventHandler(pAppointmentStartChanged);
            // Removing first keeps a handler from being attached twice when the same appointment
            // is added again.
            item.Changed += new DevExpress.Xpo.ObjectChangeEventHandler(pAppointmentStartChanged);
        }

        /// <summary>
        /// Ein Appointment ist entfernt worden.
        /// In dieser Überschreibung wird das Handling der Appointmentdatumsänderung beendet.
        /// </summary>
        /// <param name="item">Appointment</param>
        /// <param name="index">Sortierung</param>
        protected override void OnRemoved(LCAppointment item, int index)
        {
            // Ereignishandling freigeben
            item.Changed -= new DevExpress.Xpo.ObjectChangeEventHandler(pAppointmentStartChanged);
        }

        /// <summary>
        /// In einem Appointment hat sich etwas geändert.
        /// Appo Datum Start wurde geändert. In diesem Fall die interne Liste neu sortieren.
        /// </summary>
        /// <param name="sender">Sender des Ereignisses</param>
        /// <param name="e">Änderungs-ereigniss</param>
        void pAppointmentStartChanged(object sender, DevExpress.Xpo.ObjectChangeEventArgs e)
        {
            // Only a changed Start re-sorts, so Start and End of the series stay the first and
            // last appointment by start time.
            if (e.PropertyName == "Start")
                // Änderung wird nur dann gesichtet,wenn der Anfang (Start) sich verändert.
                base.Sort();
        }
        
        /// <summary>
        /// Beginn des frühesten Termins der Serie
        /// </summary>
        public DateTime Start
        {
            get
            {
                if (base.Count == 0)
                    return DateTime.MinValue;

                // Relies on the list being kept sorted by start.
                return base[0].Start;
            }
        }
        /// <summary>
        /// Beginn des spätesten Termins der Serie
        /// </summary>
        public DateTime End
        {
            get
            {
                if (base.Count == 0)
                    return DateTime.MinValue;

                // This is the start of the last appointment, not its end time.
                return base[base.Count - 1].Start;
            }
        }
        /// <summary>
        /// Person, der die Terminserie gehört
        /// </summary>
        public LCPatient Person
        {
            get
            {
                if (base.Count == 0)
                    return null;

                // Patient is null for non-treatment appointments, so Person can be null even when
                // the series is not empty.
                return base[0].Patient as LCPatient;
            }
        }
        /// <summary>
        /// Leere Serie
        /// </summary>
        public static AppointmentSeries Empty
        {
            // A new instance each time, so callers may add to it without affecting others.
            get { return new AppointmentSeries(); }
        }
    }
}
