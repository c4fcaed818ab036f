/*
 * Answers the scheduler's work-time query: for a resource held in the storage whose id parses as a
 * guid, it loads the therapist or room with that guid and adds each of its work times for the
 * queried weekday as an interval.
 */
using DevExpress.XtraScheduler;
using System;

namespace drametro.scheduler
{
    public class QueryWorkTimeHandler
    {
        public QueryWorkTimeHandler(ISchedulerStorageBase storage)
        {
            Storage = storage;
        }

        public ISchedulerStorageBase Storage { get; private set; }

        public void QueryWorkTime(object sender, QueryWorkTimeEventArgs e)
        {
            if (Storage.Resources != null && Storage.Resources.Items.IndexOf(e.Resource) >= 0)
            {
                Guid resourceGuid;
                // An id that doesn't parse leaves the guid empty, so non-guid resources are
                // skipped.
                Guid.TryParse(e.Resource.Id.ToString(), out resourceGuid);
                if (resourceGuid == Guid.Empty)
                    return;

                IResource resource = PersistencyBase.Select<Therapist>(resourceGuid) ?? (IResource)PersistencyBase.Select<Room>(resourceGuid);
                if (resource != null)
                {
                    // The model is chosen by the interval's start date, and only entries for that
                    // date's weekday are added.
                    foreach (var workTime in resource.GetWorkTimeModelByDate(e.Interval.Start).WorkTimes)
                    {
                        if (workTime.DayOfWeek == e.Interval.Start.DayOfWeek)
                        {
                            e.WorkTimes.Add(new TimeOfDayInterval(workTime.StartTime, workTime.EndTime));
                        }
                    }
                }
            }
        }
    }
}
