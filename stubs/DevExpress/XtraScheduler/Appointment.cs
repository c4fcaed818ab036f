// Stand-in for DevExpress (not served by any registry): an appointment of the scheduler storage.
using System;

namespace DevExpress.XtraScheduler
{
    public interface Appointment
    {
        object LabelKey { get; set; }
        object StatusKey { get; set; }
        bool IsDisposed { get; }
        string Subject { get; set; }
        DateTime Start { get; set; }
        DateTime End { get; set; }
        TimeSpan Duration { get; set; }
        bool AllDay { get; set; }
        bool SameDay { get; }
        string Description { get; set; }

        /// <summary>
        /// The first resource id; ResourceIds holds all of them.
        /// </summary>
        object ResourceId { get; set; }
        ResourceIdCollection ResourceIds { get; }
        CustomFieldCollection CustomFields { get; }

        /// <summary>
        /// The data object the appointment was loaded from.
        /// </summary>
        object GetSourceObject(ISchedulerStorageBase storage);

        /// <summary>
        /// Removes the appointment from its storage.
        /// </summary>
        void Delete();
    }
}
