// Stand-in for DevExpress (not served by any registry): the time scales a day view offers, and its time rulers.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DevExpress.XtraScheduler
{
    public class TimeSlot
    {
        public TimeSlot(TimeSpan value, string displayName, string menuCaption)
        {
            Value = value;
            DisplayName = displayName;
            MenuCaption = menuCaption;
        }

        public TimeSpan Value { get; }
        public string DisplayName { get; }
        public string MenuCaption { get; }
    }

    public class TimeSlotCollection : Collection<TimeSlot>
    {
        public void AddRange(IEnumerable<TimeSlot> slots)
        {
            foreach (TimeSlot slot in slots) Add(slot);
        }
    }

    public class TimeRuler
    {
        public CurrentTimeVisibility ShowCurrentTime { get; set; }
        public bool ShowMinutes { get; set; }

        /// <summary> Whether the ruler marks the current time (kept; no marker is drawn). </summary>
        public TimeMarkerVisibility TimeMarkerVisibility { get; set; }
    }

    public class TimeRulerCollection : Collection<TimeRuler>
    {
    }
}
