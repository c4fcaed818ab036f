/*
 * Supplies one shared work-time model with a fixed weekly schedule of two blocks per weekday. The
 * schedule is built once in the private constructor, and callers reach it only through Instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace drametro.scheduler
{
    public class DefaultWorkTimeModel : IWorkTimeModel
    {
        private static DefaultWorkTimeModel _instance;
        public static DefaultWorkTimeModel Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new DefaultWorkTimeModel();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Each read wraps the same internal list, so callers cannot add or remove entries.
        /// </summary>
        public ReadOnlyCollection<WorkTime> WorkTimes => new ReadOnlyCollection<WorkTime>(_workTimes);

        public bool IsDefaultModel => true;

        private List<WorkTime> _workTimes = new List<WorkTime>();

        private DefaultWorkTimeModel()
        {
            // DayOfWeek runs from Sunday (0) to Saturday (6), so Monday (1) through Friday (5)
            // covers five days and yields ten entries.
            for (DayOfWeek dow = DayOfWeek.Monday; dow <= DayOfWeek.Friday; dow++)
            {
                _workTimes.Add(new WorkTime(dow, TimeSpan.FromHours(8), TimeSpan.FromHours(12)));
                // Starting at 14:00 leaves a two-hour break after the morning block ends at 12:00.
                _workTimes.Add(new WorkTime(dow, TimeSpan.FromHours(14), TimeSpan.FromHours(18)));
            }
        }
    }
}
