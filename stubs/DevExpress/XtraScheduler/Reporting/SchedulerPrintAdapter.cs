// Stand-in for DevExpress (not served by any registry): the source of a scheduler report's data: the time interval
// printed, its resources (which ValidateResources may cut down) and their appointments.
using System.Collections.Generic;

namespace DevExpress.XtraScheduler.Reporting
{
    public abstract class SchedulerPrintAdapter
    {
        public TimeInterval TimeInterval { get; set; } = TimeInterval.Empty;

        public event ResourcesValidationEventHandler ValidateResources;

        /// <summary>The resources to print, in their order, after ValidateResources.</summary>
        internal ResourceBaseCollection pGetResources()
        {
            var resources = new ResourceBaseCollection(pAllResources());
            ValidateResources?.Invoke(this, new ResourcesValidationEventArgs(resources));
            return resources;
        }

        internal abstract IEnumerable<Resource> pAllResources();

        /// <summary>The appointments that overlap the interval.</summary>
        internal abstract IEnumerable<Appointment> pGetAppointments(TimeInterval interval);

        /// <summary>The label (colour) and status of an appointment; null where the source has none.</summary>
        internal abstract (AppointmentLabel Label, AppointmentStatus Status) pGetLook(Appointment appointment);
    }
}
