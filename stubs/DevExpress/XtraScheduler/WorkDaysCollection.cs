// Stand-in for DevExpress (not served by any registry): the work days of a scheduler: days of the week, and
// holidays that are no work days.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.Schedule;

namespace DevExpress.XtraScheduler
{
    /// <summary>The days of the week set are work days.</summary>
    public class WeekDaysWorkDay : WorkDay
    {
        public WeekDaysWorkDay(WeekDays weekDays)
        {
            WeekDays = weekDays;
        }

        public WeekDays WeekDays { get; }

        public override bool IsWorkDay(DateTime date) => (WeekDays & (WeekDays)(1 << (int)date.DayOfWeek)) != 0;
    }

    public class WorkDaysCollection : Collection<WorkDay>
    {
        int _Update;

        public WorkDaysCollection()
        {
            Add(new WeekDaysWorkDay(WeekDays.WorkDays));
        }

        internal event EventHandler Changed;

        public void AddRange(IEnumerable<WorkDay> days)
        {
            BeginUpdate();
            try { foreach (WorkDay day in days) Add(day); }
            finally { EndUpdate(); }
        }

        public void BeginUpdate() => _Update++;

        public void EndUpdate()
        {
            if (--_Update == 0) Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>A day of a work week day that is no holiday.</summary>
        public bool IsWorkDay(DateTime date)
        {
            return this.OfType<WeekDaysWorkDay>().Any(w => w.IsWorkDay(date)) && !this.OfType<Holiday>().Any(h => h.Date == date.Date);
        }

        /// <summary>The days of the week that are work days.</summary>
        public WeekDays GetWorkDays() => this.OfType<WeekDaysWorkDay>().Aggregate((WeekDays)0, (all, w) => all | w.WeekDays);

        protected override void InsertItem(int index, WorkDay item) { base.InsertItem(index, item); pChanged(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); pChanged(); }
        protected override void ClearItems() { base.ClearItems(); pChanged(); }

        void pChanged()
        {
            if (_Update == 0) Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}
