// Stand-in for DevExpress (not served by any registry): the layout of a scheduler view in the control: headers,
// time cells (grouped by resource or date), appointments; hit testing on it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace DevExpress.XtraScheduler.Drawing
{
    public class SchedulerViewInfoBase
    {
        internal const int RulerWidth = 56, RowHeight = 20, BarHeight = 18, EdgeSize = 4;

        readonly SchedulerControl _Control;
        readonly SchedulerViewBase _View;

        internal SchedulerViewInfoBase(SchedulerControl control, SchedulerViewBase view, Rectangle bounds)
        {
            _Control = control;
            _View = view;
            Bounds = bounds;
            if (view is DayView day) pLayoutDays(day);
            else if (view is TimelineView) pLayoutTimeline();
            else pLayoutWeeks((WeekView)view);
        }

        public Rectangle Bounds { get; }

        public List<SchedulerViewCellContainer> CellContainers { get; } = new List<SchedulerViewCellContainer>();

        internal List<SchedulerHeader> Headers { get; } = new List<SchedulerHeader>();

        internal List<AppointmentViewInfo> AppointmentViewInfos { get; } = new List<AppointmentViewInfo>();

        /// <summary>The ruler's hour marks (day views): the text and where it is drawn.</summary>
        internal List<(string Text, Rectangle Bounds)> RulerMarks { get; } = new List<(string, Rectangle)>();

        /// <summary>Time rows that do not fit (day views): the scroll range.</summary>
        internal int HiddenRows { get; private set; }

        internal IEnumerable<TimeCell> Cells => CellContainers.SelectMany(c => c.Cells).Cast<TimeCell>();

        public IEnumerable<AppointmentViewInfo> GetAllAppointmentViewInfos() => AppointmentViewInfos;

        /// <summary>What lies at the point: an appointment (or its edge) above its cell, a cell, a header, or None.</summary>
        public SchedulerHitInfo CalcHitInfo(Point pt, bool layoutOnly)
        {
            // The layoutOnly argument is ignored in this stub, so appointments are always tested
            // and win over the cell below them; in DevExpress, passing true limits the test to
            // layout elements such as cells and headers.
            TimeCell cell = Cells.FirstOrDefault(c => c.Bounds.Contains(pt));
            SchedulerHitInfo cellHit = cell == null ? null : new SchedulerHitInfo(cell, SchedulerHitTest.Cell, null);
            for (int i = AppointmentViewInfos.Count - 1; i >= 0; i--)
            {
                AppointmentViewInfo a = AppointmentViewInfos[i];
                if (!a.Bounds.Contains(pt)) continue;
                SchedulerHitTest test = SchedulerHitTest.AppointmentContent;
                if (_View is DayView && a.Bounds.Height > 3 * EdgeSize)
                {
                    if (pt.Y < a.Bounds.Top + EdgeSize) test = SchedulerHitTest.AppointmentResizingTopEdge;
                    else if (pt.Y >= a.Bounds.Bottom - EdgeSize) test = SchedulerHitTest.AppointmentResizingBottomEdge;
                }
                else if (_View is TimelineView && a.Bounds.Width > 3 * EdgeSize)
                {
                    if (pt.X < a.Bounds.Left + EdgeSize) test = SchedulerHitTest.AppointmentResizingLeftEdge;
                    else if (pt.X >= a.Bounds.Right - EdgeSize) test = SchedulerHitTest.AppointmentResizingRightEdge;
                }
                return new SchedulerHitInfo(a, test, cellHit);
            }
            if (cellHit != null) return cellHit;
            SchedulerHeader header = Headers.FirstOrDefault(h => h.Bounds.Contains(pt));
            if (header != null) return new SchedulerHitInfo(header, header.IsResourceHeader ? SchedulerHitTest.ResourceHeader : SchedulerHitTest.DayHeader, null);
            return SchedulerHitInfo.None;
        }

        /// <summary>The cell at the point, or the nearest one of its column or row when the point lies beside the cells.</summary>
        internal TimeCell CellNear(Point pt)
        {
            TimeCell cell = Cells.FirstOrDefault(c => c.Bounds.Contains(pt));
            if (cell != null) return cell;
            var container = CellContainers.FirstOrDefault(c => _View is TimelineView ? c.Bounds.Top <= pt.Y && pt.Y < c.Bounds.Bottom
                                                                                     : c.Bounds.Left <= pt.X && pt.X < c.Bounds.Right);
            return container?.Cells.Cast<TimeCell>().OrderBy(c => Math.Abs(c.Bounds.Top + c.Bounds.Height / 2 - pt.Y) + Math.Abs(c.Bounds.Left + c.Bounds.Width / 2 - pt.X)).FirstOrDefault();
        }

        List<Resource> pResources(bool grouped)
        {
            var resources = grouped ? _Control.pVisibleResources().ToList() : new List<Resource>();
            if (resources.Count == 0) resources.Add(ResourceEmpty.Resource);
            return resources;
        }

        SchedulerHeader pHeader(string caption, TimeInterval interval, Resource resource, Rectangle bounds, bool resourceHeader)
        {
            var header = new SchedulerHeader { Caption = caption, Interval = interval, Resource = resource, Bounds = bounds, IsResourceHeader = resourceHeader };
            header.Appearance.HeaderCaption.Font = _Control.Appearance.HeaderCaption.Font;
            header.CaptionAppearance.Font = _Control.Appearance.HeaderCaption.Font;
            Headers.Add(header);
            return header;
        }

        int pHeaderHeight(Font font) => Math.Max(24, font.Height + 12);

        /// <summary>Columns of days (per resource, or resources per day); rows of TimeScale within the shown time of day.</summary>
        void pLayoutDays(DayView view)
        {
            var days = view.pDays(view.pFirstDay(_Control.Start)).ToList();
            bool grouped = _Control.GroupType != SchedulerGroupType.None;
            var resources = pResources(grouped);
            bool byDate = _Control.GroupType == SchedulerGroupType.Date;
            var columns = byDate ? days.SelectMany(d => resources.Select(r => (Day: d, Resource: r))).ToList()
                                 : resources.SelectMany(r => days.Select(d => (Day: d, Resource: r))).ToList();

            int resourceHeaderHeight = grouped ? Math.Max(_Control.OptionsView.ResourceHeaders.Height, 20) : 0;
            int dayHeaderHeight = pHeaderHeight(_Control.Appearance.HeaderCaption.Font);
            int top = Bounds.Top + resourceHeaderHeight + dayHeaderHeight;
            int left = Bounds.Left + RulerWidth;
            float width = Math.Max(1, Bounds.Right - left) / (float)columns.Count;

            TimeSpan scale = view.TimeScale > TimeSpan.Zero ? view.TimeScale : TimeSpan.FromMinutes(30);
            TimeSpan from = view.ShowWorkTimeOnly ? view.WorkTime.Start : TimeSpan.Zero;
            TimeSpan to = view.ShowWorkTimeOnly ? view.WorkTime.End : TimeSpan.FromDays(1);
            if (to <= from) to = from + scale;
            int rows = (int)Math.Ceiling((to - from).Ticks / (double)scale.Ticks);
            int fitting = Math.Max(1, (Bounds.Bottom - top) / RowHeight);
            HiddenRows = Math.Max(0, rows - fitting);
            int firstRow = Math.Min(_Control.pTopRow, HiddenRows);

            // headers: the outer group spans its inner columns
            int inner = byDate ? resources.Count : days.Count;
            for (int g = 0; g * inner < columns.Count; g++)
            {
                var c = columns[g * inner];
                var span = new Rectangle((int)(left + g * inner * width), Bounds.Top, (int)(inner * width), byDate ? dayHeaderHeight : resourceHeaderHeight);
                // Day captions use one fixed pattern in this stub, whatever the width of the
                // header; DevExpress picks a caption format that fits the space available.
                if (byDate) pHeader(c.Day.ToString("d. MMMM"), new TimeInterval(c.Day, c.Day.AddDays(1)), ResourceEmpty.Resource, span, false);
                else if (grouped) pHeader(c.Resource.Caption, new TimeInterval(days.First(), days.Last().AddDays(1)), c.Resource, span, true);
            }
            for (int i = 0; i < columns.Count; i++)
            {
                var c = columns[i];
                int x = (int)(left + i * width), w = (int)(left + (i + 1) * width) - x;
                int headerTop = Bounds.Top + (byDate ? dayHeaderHeight : resourceHeaderHeight);
                if (byDate) { if (grouped) pHeader(c.Resource.Caption, new TimeInterval(c.Day, c.Day.AddDays(1)), c.Resource, new Rectangle(x, headerTop, w, resourceHeaderHeight), true); }
                else pHeader(c.Day.ToString("d. MMMM"), new TimeInterval(c.Day, c.Day.AddDays(1)), c.Resource, new Rectangle(x, headerTop, w, dayHeaderHeight), false);

                var container = new SchedulerViewCellContainer { Resource = c.Resource, Interval = new TimeInterval(c.Day, c.Day.AddDays(1)),
                                                                  Bounds = new Rectangle(x, top, w, Bounds.Bottom - top) };
                var work = _Control.pWorkTimes(c.Resource, c.Day);
                for (int r = firstRow; r < rows && top + (r - firstRow) * RowHeight < Bounds.Bottom; r++)
                {
                    DateTime start = c.Day + from + TimeSpan.FromTicks(scale.Ticks * r);
                    var interval = new TimeInterval(start, start + scale);
                    container.Cells.Add(pCell(interval, c.Resource, new Rectangle(x, top + (r - firstRow) * RowHeight, w, RowHeight), work));
                }
                CellContainers.Add(container);
                pPlaceInColumn(container, from + TimeSpan.FromTicks(scale.Ticks * firstRow), scale);
            }
            for (int r = firstRow; r < rows; r++)
            {
                TimeSpan time = from + TimeSpan.FromTicks(scale.Ticks * r);
                if (time.Minutes == 0 || r == firstRow)
                    RulerMarks.Add((time.ToString("hh\\:mm"), new Rectangle(Bounds.Left, top + (r - firstRow) * RowHeight, RulerWidth - 4, RowHeight)));
            }
        }

        TimeCell pCell(TimeInterval interval, Resource resource, Rectangle bounds, List<TimeOfDayInterval> workTimes)
        {
            var cell = new TimeCell { Interval = interval, Resource = resource, Bounds = bounds };
            TimeSpan dayStart = interval.Start - interval.Start.Date, dayEnd = dayStart + interval.Duration;
            cell.IsWorkTime = workTimes != null && workTimes.Any(w => w.Start <= dayStart && dayEnd <= w.End);
            cell.Selected = _Control.pIsSelected(cell);
            return cell;
        }

        /// <summary>The appointments of a day column, side by side where they overlap.</summary>
        void pPlaceInColumn(SchedulerViewCellContainer column, TimeSpan firstTime, TimeSpan scale)
        {
            var items = _Control.pShownAppointments(column.Interval, column.Resource).OrderBy(a => a.Start).ThenByDescending(a => a.Duration).ToList();
            var lanes = new List<DateTime>();
            var placed = new List<(Appointment Appointment, int Lane)>();
            foreach (Appointment a in items)
            {
                int lane = lanes.FindIndex(end => end <= a.Start);
                if (lane < 0) { lanes.Add(a.End); lane = lanes.Count - 1; } else lanes[lane] = a.End;
                placed.Add((a, lane));
            }
            if (lanes.Count == 0) return;
            float laneWidth = (column.Bounds.Width - 6) / (float)lanes.Count;
            DateTime origin = column.Interval.Start + firstTime;
            Func<DateTime, int> y = t => column.Bounds.Top + (int)Math.Round((t - origin).Ticks / (double)scale.Ticks * RowHeight);
            foreach (var p in placed)
            {
                int y1 = Math.Max(y(p.Appointment.Start), column.Bounds.Top), y2 = Math.Min(y(p.Appointment.End), column.Bounds.Bottom);
                if (y2 <= column.Bounds.Top || y1 >= column.Bounds.Bottom) continue;
                pAppointment(p.Appointment, column.Resource, new Rectangle((int)(column.Bounds.Left + 2 + p.Lane * laneWidth), y1, (int)laneWidth - 1, Math.Max(y2 - y1, 6)));
            }
        }

        void pAppointment(Appointment appointment, Resource resource, Rectangle bounds)
        {
            var vi = new AppointmentViewInfo(appointment) { Resource = resource, Bounds = bounds, Selected = _Control.SelectedAppointments.Contains(appointment) };
            SchedulerStorage storage = _Control.Storage;
            vi.Status = storage?.Appointments.Statuses.GetById(appointment.StatusKey);
            vi.Appearance.BackColor = storage?.Appointments.Labels.GetById(appointment.LabelKey)?.Color ?? Color.White;
            vi.Appearance.Font = _Control.Font;
            AppointmentViewInfos.Add(vi);
        }

        /// <summary>A cell per day (weeks as rows); the appointments of a day as bars below its header.</summary>
        void pLayoutWeeks(WeekView view)
        {
            var days = view.pDays(view.pFirstDay(_Control.Start)).ToList();
            int weeks = days.Count / 7, headerHeight = pHeaderHeight(_Control.Appearance.HeaderCaption.Font);
            float width = Bounds.Width / 7f, height = Bounds.Height / (float)weeks;
            for (int i = 0; i < days.Count; i++)
            {
                DateTime day = days[i];
                var box = new Rectangle((int)(Bounds.Left + i % 7 * width), (int)(Bounds.Top + i / 7 * height), (int)width, (int)height);
                var interval = new TimeInterval(day, day.AddDays(1));
                pHeader(day.ToString(i < 7 ? "ddd, d. MMM" : "d. MMM"), interval, ResourceEmpty.Resource, new Rectangle(box.X, box.Y, box.Width, headerHeight), false);
                var container = new SchedulerViewCellContainer { Resource = ResourceEmpty.Resource, Interval = interval, Bounds = box };
                container.Cells.Add(pCell(interval, ResourceEmpty.Resource, new Rectangle(box.X, box.Y + headerHeight, box.Width, box.Height - headerHeight),
                                          _Control.pWorkTimes(ResourceEmpty.Resource, day)));
                CellContainers.Add(container);
                int y = box.Y + headerHeight + 2;
                foreach (Appointment a in _Control.pShownAppointments(interval, ResourceEmpty.Resource).OrderBy(a => a.Start))
                {
                    // Bars that no longer fit in the day's box are dropped here with no sign that
                    // anything is hidden; DevExpress shows a "more" button in the cell for the
                    // appointments it cannot draw.
                    if (y + BarHeight > box.Bottom) break;
                    pAppointment(a, ResourceEmpty.Resource, new Rectangle(box.X + 2, y, box.Width - 4, BarHeight));
                    y += BarHeight + 2;
                }
            }
        }

        /// <summary>A row per resource, a column per day; appointments as bars along the time axis.</summary>
        void pLayoutTimeline()
        {
            var days = _View.pDays(_View.pFirstDay(_Control.Start)).ToList();
            var resources = pResources(_Control.GroupType != SchedulerGroupType.None);
            int headerHeight = pHeaderHeight(_Control.Appearance.HeaderCaption.Font), left = Bounds.Left + 100, top = Bounds.Top + headerHeight;
            float width = Math.Max(1, Bounds.Right - left) / (float)days.Count;
            int rowHeight = Math.Max(2 * BarHeight + 8, (Bounds.Bottom - top) / resources.Count);
            for (int d = 0; d < days.Count; d++)
                pHeader(days[d].ToString("ddd d.M."), new TimeInterval(days[d], days[d].AddDays(1)), ResourceEmpty.Resource,
                        new Rectangle((int)(left + d * width), Bounds.Top, (int)width, headerHeight), false);
            for (int r = 0; r < resources.Count; r++)
            {
                var row = new Rectangle(left, top + r * rowHeight, Bounds.Right - left, rowHeight);
                if (resources[r] != ResourceEmpty.Resource)
                    pHeader(resources[r].Caption, new TimeInterval(days.First(), days.Last().AddDays(1)), resources[r], new Rectangle(Bounds.Left, row.Top, 100, rowHeight), true);
                var container = new SchedulerViewCellContainer { Resource = resources[r], Interval = new TimeInterval(days.First(), days.Last().AddDays(1)), Bounds = row };
                for (int d = 0; d < days.Count; d++)
                    container.Cells.Add(pCell(new TimeInterval(days[d], days[d].AddDays(1)), resources[r],
                                              new Rectangle((int)(left + d * width), row.Top, (int)width, rowHeight), _Control.pWorkTimes(resources[r], days[d])));
                CellContainers.Add(container);
                var lanes = new List<DateTime>();
                foreach (Appointment a in _Control.pShownAppointments(container.Interval, resources[r]).OrderBy(a => a.Start))
                {
                    int lane = lanes.FindIndex(end => end <= a.Start);
                    if (lane < 0) { lanes.Add(a.End); lane = lanes.Count - 1; } else lanes[lane] = a.End;
                    Func<DateTime, int> x = t => left + (int)((t - days.First()).TotalDays * width);
                    int x1 = Math.Max(x(a.Start), left), x2 = Math.Min(x(a.End), Bounds.Right);
                    if (row.Top + 2 + (lane + 1) * (BarHeight + 2) <= row.Bottom)
                        pAppointment(a, resources[r], new Rectangle(x1, row.Top + 2 + lane * (BarHeight + 2), Math.Max(x2 - x1, 6), BarHeight));
                }
            }
        }
    }
}
