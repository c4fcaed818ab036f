// Stand-in for DevExpress (not served by any registry): a scheduler storage (appointments and resources).
using System;

namespace DevExpress.XtraScheduler
{
    public interface ISchedulerStorageBase
    {
        IResourceStorageBase Resources { get; }

        /// <summary>
        /// The appointments that overlap the span from start to end.
        /// </summary>
        AppointmentBaseCollection GetAppointments(DateTime start, DateTime end);
    }
}
