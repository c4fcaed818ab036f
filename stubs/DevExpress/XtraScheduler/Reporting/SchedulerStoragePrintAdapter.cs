// Stand-in for DevExpress (not served by any registry): a scheduler report's data taken from a storage.
using System.Collections.Generic;

namespace DevExpress.XtraScheduler.Reporting
{
    public class SchedulerStoragePrintAdapter : SchedulerPrintAdapter
    {
        public SchedulerStoragePrintAdapter(ISchedulerStorageBase storage)
        {
            SchedulerStorage = storage;
        }

        public ISchedulerStorageBase SchedulerStorage { get; set; }

        internal override IEnumerable<Resource> pAllResources() => SchedulerStorage.Resources.Items;

        internal override IEnumerable<Appointment> pGetAppointments(TimeInterval interval) => SchedulerStorage.GetAppointments(interval.Start, interval.End);

        internal override (AppointmentLabel Label, AppointmentStatus Status) pGetLook(Appointment appointment)
        {
            var storage = SchedulerStorage as SchedulerStorage;
            return (storage?.Appointments.Labels.GetById(appointment.LabelKey), storage?.Appointments.Statuses.GetById(appointment.StatusKey));
        }
    }
}
