/*
 * Paints the scheduler's day headers and registers holidays with it. The constructor loads the
 * holidays of the years the active view shows into WorkDays, adds every Sunday of those years, and
 * then hooks header drawing. Loaded years are remembered, so reloading a year adds nothing twice.
 * In Day and Timeline views the header is drawn entirely here, with the day number, weekday,
 * holiday name and a frame for today. Other views only get a recoloured and renamed caption and
 * keep default drawing.
 */
using drametro.ctrl;
using drametro.helper;
using DevExpress.Schedule;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Drawing;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace drametro.scheduler.desktop {
    // ************************************************************************

    internal class SchedulerDayHeaderPainter : IDisposable {

        private DesktopScheduler _Scheduler;
        private SchedulerSkinColors _SchedulerSkinColors;
        /// <summary>
        /// Years whose holidays and Sundays are already in WorkDays. It stops repeated calls from
        /// adding duplicate entries.
        /// </summary>
        private List<int> _LoadedHolidayYears = new List<int>();

        // ************************************************************************

        public SchedulerDayHeaderPainter(DesktopScheduler scheduler, SchedulerSkinColors schedulerSkinColors) {
            _Scheduler = scheduler;
            _SchedulerSkinColors = schedulerSkinColors;
            AdjustAustrianHolidays();
            _Scheduler.CustomDrawDayHeader += pCustomDrawDayHeader;
        }

        public void Dispose() {
            if(_Scheduler == null) return;
            _Scheduler.CustomDrawDayHeader -= pCustomDrawDayHeader;
            _Scheduler = null;
            _SchedulerSkinColors = null;
        }

        /// <summary>
        /// Only the years of the visible interval's start and end are loaded, so a range spanning a
        /// middle year does not load that year.
        /// </summary>
        public void AdjustAustrianHolidays() {
            var tis = _Scheduler.ActiveView.GetVisibleIntervals();

            pAddHolidaysForThisYear(tis.Start.Year);
            pAddHolidaysForThisYear(tis.End.Year);
        }

        private void pAddHolidaysForThisYear(int year) {
            if(_LoadedHolidayYears.Contains(year)) return;
            try {
                var specialDays = DateTimeHelper.GetSpecialDaysOfYear(year, null);
                var list = new HolidayBaseCollection();
                // The batch of additions is wrapped in BeginUpdate, with EndUpdate in finally, so
                // the scheduler refreshes once.
                _Scheduler.BeginUpdate();
                foreach(var pair in specialDays) {
                    // Only entries flagged IsHoliday are added. Other special days stay regular
                    // work days.
                    if(pair.Value.IsHoliday) list.Add(new HolidayAUT(pair.Value));
                }
                _Scheduler.WorkDays.AddRange(list);
                _Scheduler.WorkDays.AddRange(pGetWeekEndDayAsHolidaysForThisYear(year));
                // The year is recorded only after both ranges were added. If either throws, the
                // year stays unrecorded and a later call retries it.
                _LoadedHolidayYears.Add(year);
            } finally {
                _Scheduler.EndUpdate();
            }
        }

        private HolidayBaseCollection pGetWeekEndDayAsHolidaysForThisYear(int year) {
            var list = new HolidayBaseCollection();
            int dayOfWeek = DateTimeHelper.DayOfWeekEU(new DateTime(year, 1, 1));
            // Example: a helper value of 2 gives 6−2=4, then 5, so the loop starts on January 5. A
            // result below zero becomes 6, then 7.
            dayOfWeek = 6 - dayOfWeek;
            if(dayOfWeek < 0) dayOfWeek = 6;
            dayOfWeek++;
            for(DateTime date = new DateTime(year, 1, dayOfWeek);
                date.Year == year;
                date = date.AddDays(7)) {
                // The holiday falls on the day after each loop date. When the last loop date is
                // December 31, this lands on January 1 of the next year.
                list.Add(new Holiday(date.AddDays(1), "Sonntag"));
            }
            return list;
        }

        // ************************************************************************

        public static readonly Color SpecialDayHeaderForeColor = Color.IndianRed;
        public static readonly int DayNumberHeight = 27;
        public static readonly int DayNameHeight = 18;
        public static readonly int DaySpecialDayHeight = 28;
        /// <summary>
        /// 27 + 18 + 28 = 73 px, the three stacked bands of a custom-drawn header.
        /// </summary>
        public static readonly int DayHeaderHeight = DayNumberHeight + DayNameHeight + DaySpecialDayHeight;

        private void pCustomDrawDayHeader(object sender, CustomDrawObjectEventArgs e) {
            var hdr = e.ObjectInfo as SchedulerHeader;
            if(hdr == null) return;
            var date = hdr.Interval.Start.Date;
            var resource = hdr.Resource;

            string dayName = null;
            // Special days are looked up again for every header drawn.
            var specialDay = DateTimeHelper.GetSpecialDaysOfYear(date.Year, null).GetSpecialDay(date);
            // Only nationwide holidays give a name. Regional ones draw as normal days.
            if(specialDay != null && specialDay.IsNationwide && specialDay.IsHoliday) dayName = specialDay.Name;
            // In other views the caption is only restyled. Sundays and holidays turn IndianRed,
            // and holidays read like "Name 6. Jan". e.Handled stays false, so the default painter
            // still draws the header.
            if(_Scheduler.ActiveViewType != SchedulerViewType.Day && _Scheduler.ActiveViewType != SchedulerViewType.Timeline) {
                if(date.DayOfWeek == DayOfWeek.Sunday || dayName != null) hdr.CaptionAppearance.ForeColor = SpecialDayHeaderForeColor;
                if(dayName != null) hdr.Caption = string.Format("{0} {1}", dayName, date.ToString("d. MMM"));
            } else {
                // Only a brush created here is disposed. The foreground brush taken from the cache
                // is not.
                bool disposeBrush = false;
                var app = hdr.Appearance;
                var holBrush = app.HeaderCaption;
                Brush brush;
                if(date.DayOfWeek == DayOfWeek.Sunday || dayName != null) {
                    brush = new SolidBrush(SpecialDayHeaderForeColor);
                    disposeBrush = true;
                } else {
                    brush = holBrush.GetForeBrush(e.Cache);
                }
                // The fill stops one pixel short of the bottom, so the separator line drawn at
                // Bounds.Bottom stays visible.
                using(var backBrush = new SolidBrush(_SchedulerSkinColors.BackColorRuler)) e.Cache.FillRectangle(backBrush, new Rectangle(e.Bounds.Left, e.Bounds.Top, e.Bounds.Width, e.Bounds.Height - 1)); //                       Hintergrund Ruler
                var hourLineColor = _SchedulerSkinColors.HourLineColor;
                // A white hour-line colour becomes Gainsboro, so the separator still shows against
                // a light background.
                if(Color.White.ToArgb().Equals(hourLineColor.ToArgb())) hourLineColor = Color.Gainsboro;
                using(Pen linePen = new Pen(hourLineColor)) {
                    e.Cache.DrawLine(linePen, new Point(e.Bounds.Left, e.Bounds.Bottom), new Point(e.Bounds.Right, e.Bounds.Bottom));
                }
                var sf = new StringFormat() { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Near, Trimming = StringTrimming.EllipsisWord };
                var font = new Font("Tahoma", 14.8f, FontStyle.Regular);
                // Example with Top=0: the number band covers 2–29, the weekday band 29–47 and the
                // holiday band 47–75.
                var rct = new Rectangle(e.Bounds.Left, e.Bounds.Top + 2, e.Bounds.Width, DayNumberHeight);
                e.Cache.DrawString(date.Day.ToString(), font, brush, rct, sf);
                // Headers wider than 72 px get the full weekday name, narrower ones the
                // abbreviation, both in the current culture.
                var dayNameString = (e.Bounds.Width > 72) ? date.ToString("dddd") : date.ToString("ddd");
                font.Dispose();
                font = new Font("Tahoma", 8.5f, FontStyle.Regular);
                rct = new Rectangle(e.Bounds.Left, rct.Bottom, e.Bounds.Width, DayNameHeight);

                e.Cache.DrawString(dayNameString, font, brush, rct, sf);
                rct = new Rectangle(e.Bounds.Left, rct.Bottom, e.Bounds.Width, DaySpecialDayHeight);
                if(dayName != null) e.Cache.DrawString(dayName, font, brush, rct, sf);
                if(disposeBrush) brush.Dispose();
                font.Dispose();
                sf.Dispose();
                if(date.Date == DateTime.Today) {
                    using(Pen pen = new Pen(SpecialDayHeaderForeColor, 2)) {
                        // The frame for today is DayHeaderHeight + 2 = 75 px tall, enclosing all
                        // three bands.
                        e.Cache.DrawRectangle(pen, new Rectangle(e.Bounds.Left + 1, e.Bounds.Top + 1, e.Bounds.Width - 1, DayHeaderHeight + 2));
                    }
                }
                // Marked handled so the default header is not painted over the custom one.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Styles a caption like a special day: IndianRed and bold. The bold font is built from the
        /// caption's current font.
        /// </summary>
        public static void FormatDayHeaderCaption(SchedulerHeader header) {
            header.CaptionAppearance.ForeColor = SpecialDayHeaderForeColor;
            header.CaptionAppearance.Font = new Font(header.CaptionAppearance.Font, FontStyle.Bold);
        }
    }
}
