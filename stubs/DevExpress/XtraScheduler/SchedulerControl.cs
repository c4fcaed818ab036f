// Stand-in for DevExpress (not served by any registry): the scheduler control. It shows the storage's appointments
// in its active view (day, work week, week, month, timeline; grouped by date or resource), keeps the selection,
// and raises the events of the view, custom drawing, drag, resize, context menu and in-place editing. Drawing is
// plain: cells, headers and appointments as filled rectangles with text, unless a custom-draw handler draws them.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraScheduler.Drawing;
using DevExpress.XtraScheduler.Printing;

namespace DevExpress.XtraScheduler
{
    public partial class SchedulerControl : Control, ISupportInitialize
    {
        SchedulerStorage _Storage;
        SchedulerViewType _ActiveViewType = SchedulerViewType.Day;
        SchedulerGroupType _GroupType = SchedulerGroupType.None;
        DateTime _Start = DateTime.Today;
        int _Update;
        TimeInterval _LastVisible;
        SchedulerViewInfoBase _ViewInfo;
        System.Drawing.Font _ViewInfoFont;
        readonly VScrollBar _ScrollBar = new VScrollBar { Dock = DockStyle.Right, Visible = false };

        public SchedulerControl()
        {
            Views = new SchedulerViewRepository(this);
            WorkDays.Changed += (s, e) => pLayoutChanged();
            SelectedAppointments.CollectionChanged += (s, e) => pLayoutChanged();
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            BackColor = Color.White;
            AllowDrop = true;
            _ScrollBar.ValueChanged += (s, e) => { pTopRow = _ScrollBar.Value; pLayoutChanged(); };
            Controls.Add(_ScrollBar);
        }

        public SchedulerControl(ISchedulerStorage storage) : this()
        {
            Storage = storage as SchedulerStorage;
        }

        #region properties

        public SchedulerStorage Storage
        {
            get { return _Storage; }
            set
            {
                if (_Storage != null) _Storage.DataChanged -= pStorageChanged;
                _Storage = value;
                if (_Storage != null) _Storage.DataChanged += pStorageChanged;
                pLayoutChanged();
            }
        }

        /// <summary> The storage as the base interface; setting it sets Storage. </summary>
        public ISchedulerStorageBase DataStorage
        {
            get { return _Storage; }
            set { Storage = value as SchedulerStorage; }
        }

        public SchedulerOptionsRangeControl OptionsRangeControl { get; } = new SchedulerOptionsRangeControl();

        public SchedulerViewRepository Views { get; }
        public DayView DayView => Views.DayView;
        public WorkWeekView WorkWeekView => Views.WorkWeekView;
        public WeekView WeekView => Views.WeekView;
        public MonthView MonthView => Views.MonthView;
        public TimelineView TimelineView => Views.TimelineView;

        public SchedulerViewBase ActiveView => Views[_ActiveViewType];

        /// <summary>Switching raises ActiveViewChanging (which may cancel), then ActiveViewChanged.</summary>
        public SchedulerViewType ActiveViewType
        {
            get { return _ActiveViewType; }
            set
            {
                if (_ActiveViewType == value) return;
                var e = new ActiveViewChangingEventArgs(ActiveView, Views[value]);
                ActiveViewChanging?.Invoke(this, e);
                if (e.Cancel) return;
                pBatch(() =>
                {
                    _ActiveViewType = value;
                    pLayoutChanged();
                });
                ActiveViewChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>The first day the active view shows (a work week starts on its first day of the week).</summary>
        public DateTime Start
        {
            get { return ActiveView.pFirstDay(_Start); }
            set
            {
                _Start = value.Date;
                pLayoutChanged();
            }
        }

        public SchedulerGroupType GroupType
        {
            get { return _GroupType; }
            set { _GroupType = value; pLayoutChanged(); }
        }

        public WorkDaysCollection WorkDays { get; } = new WorkDaysCollection();
        public AppointmentBaseCollection SelectedAppointments { get; } = new AppointmentBaseCollection();
        TimeInterval _SelectedInterval = TimeInterval.Empty;

        /// <summary>The cells picked; until one is, the moment the shown days start at (an interval without cells).</summary>
        public TimeInterval SelectedInterval
        {
            get { return _SelectedInterval.Equals(TimeInterval.Empty) ? new TimeInterval(Start, TimeSpan.Zero) : _SelectedInterval; }
            private set { _SelectedInterval = value; }
        }
        public Resource SelectedResource { get; private set; } = ResourceEmpty.Resource;
        public SchedulerOptionsBehavior OptionsBehavior { get; } = new SchedulerOptionsBehavior();
        public SchedulerOptionsCustomization OptionsCustomization { get; } = new SchedulerOptionsCustomization();
        public SchedulerOptionsView OptionsView { get; } = new SchedulerOptionsView();
        public ResourceNavigator ResourceNavigator { get; } = new ResourceNavigator();
        public DateNavigationBar DateNavigationBar { get; } = new DateNavigationBar();
        public SchedulerAppearance Appearance { get; } = new SchedulerAppearance();
        public SchedulerColorSchemaCollection ResourceColorSchemas { get; } = new SchedulerColorSchemaCollection();
        /// <summary>
        /// The stub only keeps this controller and never shows a tooltip through it, unlike
        /// DevExpress, which shows appointment tooltips with it.
        /// </summary>
        public ToolTipController ToolTipController { get; set; }

        /// <summary>The bar manager or ribbon whose look the control's menus take.</summary>
        public object MenuManager { get; set; }

        /// <summary>
        /// The stub keeps this object but paints the same whatever it holds, while the DevExpress
        /// control paints its cells, headers and appointments with the chosen skin.
        /// </summary>
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        /// <summary>
        /// Nothing in this stub reads the value, so no border is drawn, unlike DevExpress, which
        /// draws the border style it is set to.
        /// </summary>
        public BorderStyles BorderStyle { get; set; }
        public SchedulerPrintStyle ActivePrintStyle { get; set; } = new DailyPrintStyle();

        internal int pTopRow { get; set; }

        internal DayOfWeek pFirstDayOfWeek => OptionsView.FirstDayOfWeek == FirstDayOfWeek.System
            ? System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek : (DayOfWeek)((int)OptionsView.FirstDayOfWeek - 1);

        #endregion

        #region events

        public event ActiveViewChangingEventHandler ActiveViewChanging;
        public event EventHandler ActiveViewChanged;
        public event EventHandler VisibleIntervalChanged;
        public event DateNavigatorQueryActiveViewTypeHandler DateNavigatorQueryActiveViewType;
        public event AppointmentOperationEventHandler AllowInplaceEditor;
        public event InplaceEditorEventHandler InplaceEditorShowing;
        public event AppointmentEventHandler InitNewAppointment;
        public event AppointmentFormEventHandler EditAppointmentFormShowing;
        public event AppointmentResizeEventHandler AppointmentResizing;
        public event AppointmentResizeEventHandler AppointmentResized;
        public event AppointmentDragEventHandler AppointmentDrag;
        public event AppointmentDragEventHandler AppointmentDrop;
        public event PopupMenuShowingEventHandler PopupMenuShowing;
        public event SchedulerControlPaintEventHandler PaintEx;
        public event CustomDrawObjectEventHandler CustomDrawAppointment;
        public event CustomDrawObjectEventHandler CustomDrawTimeCell;
        public event CustomDrawObjectEventHandler CustomDrawDayHeader;
        public event CustomDrawObjectEventHandler CustomDrawResourceHeader;
        public event AppointmentDisplayTextEventHandler InitAppointmentDisplayText;
        public event QueryWorkTimeEventHandler QueryWorkTime;
        public event QueryResourceColorSchemaEventHandler QueryResourceColorSchema;

        #endregion

        #region updates

        public void BeginUpdate() => _Update++;

        /// <summary>Applies what changed in between: VisibleIntervalChanged if the days shown changed, then a redraw.</summary>
        public void EndUpdate()
        {
            if (_Update > 0) _Update--;
            if (_Update == 0) pLayoutChanged();
        }

        public void BeginInit() => BeginUpdate();

        public void EndInit() => EndUpdate();

        internal void pBatch(Action changes)
        {
            BeginUpdate();
            try { changes(); }
            finally { EndUpdate(); }
        }

        /// <summary>Something shown changed: the layout is made again and, outside an update, drawn.</summary>
        internal void pLayoutChanged()
        {
            if (Views == null) return;
            _ViewInfo = null;
            if (_Update > 0) return;
            TimeInterval visible = ActiveView.GetVisibleIntervals().Interval;
            if (!visible.Equals(_LastVisible))
            {
                _LastVisible = visible;
                VisibleIntervalChanged?.Invoke(this, EventArgs.Empty);
            }
            Invalidate();
        }

        void pStorageChanged(object sender, EventArgs e)
        {
            foreach (Appointment gone in SelectedAppointments.Where(a => a.IsDisposed).ToList()) SelectedAppointments.Remove(gone);
            pLayoutChanged();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            _ViewInfo = null;
        }

        #endregion

        #region layout

        internal SchedulerViewInfoBase pGetViewInfo(SchedulerViewBase view)
        {
            if (view != ActiveView) return new SchedulerViewInfoBase(this, view, pViewBounds);
            // the header height follows the header font, which handlers may change at any time
            if (_ViewInfo == null || _ViewInfoFont != Appearance.HeaderCaption.Font)
            {
                _ViewInfoFont = Appearance.HeaderCaption.Font;
                _ViewInfo = new SchedulerViewInfoBase(this, view, pViewBounds);
                bool scroll = _ViewInfo.HiddenRows > 0;
                if (scroll != _ScrollBar.Visible || scroll && _ScrollBar.Maximum != _ViewInfo.HiddenRows)
                {
                    _ScrollBar.Maximum = Math.Max(0, _ViewInfo.HiddenRows);
                    _ScrollBar.LargeChange = 1;
                    _ScrollBar.Visible = scroll;
                    _ViewInfo = new SchedulerViewInfoBase(this, view, pViewBounds);
                }
            }
            return _ViewInfo;
        }

        Rectangle pViewBounds => new Rectangle(0, 0, Math.Max(1, ClientSize.Width - (_ScrollBar.Visible ? _ScrollBar.Width : 0)), Math.Max(1, ClientSize.Height));

        /// <summary>The visible resources of the storage in their order.</summary>
        internal IEnumerable<Resource> pVisibleResources()
        {
            return _Storage == null ? Enumerable.Empty<Resource>() : _Storage.Resources.Items.Where(r => r.Visible).ToList();
        }

        /// <summary>The work times of a resource on a day: none on days off; else asked by QueryWorkTime, or the view's work time.</summary>
        internal List<TimeOfDayInterval> pWorkTimes(Resource resource, DateTime day)
        {
            if (!WorkDays.IsWorkDay(day)) return null;
            if (resource != ResourceEmpty.Resource && QueryWorkTime != null)
            {
                var e = new QueryWorkTimeEventArgs(new TimeInterval(day, day.AddDays(1)), resource);
                QueryWorkTime(this, e);
                return e.WorkTimes.ToList();
            }
            return new List<TimeOfDayInterval> { (ActiveView as DayView ?? DayView).WorkTime };
        }

        /// <summary>The appointments a cell container shows: those of its resource (all for the empty resource), with a drag or resize in progress shown at its new place.</summary>
        internal IEnumerable<Appointment> pShownAppointments(TimeInterval interval, Resource resource)
        {
            if (_Storage == null) yield break;
            var shown = _Storage.Appointments.GetAppointments(interval.Start, interval.End).ToList();
            if (_DragEdited != null && _DragSource != null)
            {
                if (!_DragCopy) shown.Remove(_DragSource);
                if (_DragEdited.Start < interval.End && interval.Start < _DragEdited.End) shown.Add(_DragEdited);
            }
            foreach (Appointment a in shown)
                if (resource == ResourceEmpty.Resource || a.ResourceIds.Count == 0 || a.ResourceIds.Any(id => Equals(id, resource.Id))) yield return a;
        }

        internal bool pIsSelected(TimeCell cell)
        {
            return !SelectedInterval.Equals(TimeInterval.Empty) && SelectedInterval.Contains(cell.Interval) && Equals(cell.Resource.Id, SelectedResource.Id);
        }

        internal void pSelectAppointment(Appointment appointment)
        {
            // This stub keeps at most one selected appointment. DevExpress lets Ctrl+click add
            // appointments to the selection when multi-select is allowed, which it is by default.
            if (SelectedAppointments.Count == 1 && SelectedAppointments[0] == appointment) return;
            SelectedAppointments.Clear();
            if (appointment != null) SelectedAppointments.Add(appointment);
        }

        internal void pSelectCell(TimeCell cell)
        {
            SelectedInterval = cell.Interval.Clone();
            SelectedResource = cell.Resource;
            pLayoutChanged();
        }

        #endregion

        #region date navigator

        /// <summary>Days picked in a date navigator: the view that fits them (which DateNavigatorQueryActiveViewType may change) shows them.</summary>
        internal void pShowDays(DayIntervalCollection days)
        {
            int count = (int)(days.End - days.Start).TotalDays;
            SchedulerViewType type = count == 7 && days.Start.DayOfWeek == pFirstDayOfWeek && ActiveViewType != SchedulerViewType.WorkWeek ? SchedulerViewType.Week
                : count > 7 ? SchedulerViewType.Month : ActiveViewType == SchedulerViewType.WorkWeek && count == 7 ? SchedulerViewType.WorkWeek : SchedulerViewType.Day;
            var perDay = new DayIntervalCollection();
            for (DateTime day = days.Start; day < days.End; day = day.AddDays(1)) perDay.Add(new TimeInterval(day, day.AddDays(1)));
            var e = new DateNavigatorQueryActiveViewTypeEventArgs(ActiveViewType, type, perDay);
            DateNavigatorQueryActiveViewType?.Invoke(this, e);
            pBatch(() =>
            {
                ActiveViewType = e.NewViewType;
                var intervals = new TimeIntervalCollection();
                intervals.Add(new TimeInterval(days.Start, days.End));
                ActiveView.SetVisibleIntervals(intervals);
            });
        }

        #endregion

        #region drawing

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            _ViewInfo = null;
            SchedulerViewInfoBase vi = pGetViewInfo(ActiveView);
            var cache = new GraphicsCache(e.Graphics);
            foreach (TimeCell cell in vi.Cells) pDrawCell(cache, cell);
            foreach (SchedulerHeader header in vi.Headers) pDrawHeader(cache, header);
            using (var brush = new SolidBrush(ForeColor))
                foreach (var mark in vi.RulerMarks)
                    e.Graphics.DrawString(mark.Text, Font, brush, mark.Bounds, new StringFormat { Alignment = StringAlignment.Far });
            foreach (AppointmentViewInfo appointment in vi.AppointmentViewInfos) pDrawAppointment(cache, appointment);
            PaintEx?.Invoke(this, new SchedulerControlPaintEventArgs(cache, e.ClipRectangle));
        }

        void pDrawCell(GraphicsCache cache, TimeCell cell)
        {
            SchedulerColorSchema schema = pColorSchema(cell.Resource);
            cell.Appearance.BackColor = cell.IsWorkTime ? schema.CellLight : schema.Cell;
            cell.SelectionAppearance.BackColor = SystemColors.Highlight;
            var e = new CustomDrawObjectEventArgs(cache, cell, cell.Bounds);
            CustomDrawTimeCell?.Invoke(this, e);
            if (e.Handled) return;
            using (var brush = new SolidBrush(cell.Selected ? cell.SelectionAppearance.BackColor : cell.Appearance.BackColor))
                cache.Graphics.FillRectangle(brush, cell.Bounds);
            cache.Graphics.DrawRectangle(Pens.Gainsboro, cell.Bounds);
        }

        SchedulerColorSchema pColorSchema(Resource resource)
        {
            int index = resource == ResourceEmpty.Resource ? 0 : Math.Max(0, pVisibleResources().ToList().IndexOf(resource));
            SchedulerColorSchema schema = ResourceColorSchemas.Count > 0 ? ResourceColorSchemas[index % ResourceColorSchemas.Count]
                : new SchedulerColorSchema(Color.LightSteelBlue) { CellLight = Color.White };
            var e = new QueryResourceColorSchemaEventArgs(resource, schema);
            QueryResourceColorSchema?.Invoke(this, e);
            return e.ResourceColorSchema ?? schema;
        }

        void pDrawHeader(GraphicsCache cache, SchedulerHeader header)
        {
            var e = new CustomDrawObjectEventArgs(cache, header, header.Bounds);
            (header.IsResourceHeader ? CustomDrawResourceHeader : CustomDrawDayHeader)?.Invoke(this, e);
            if (e.Handled) return;
            cache.Graphics.FillRectangle(SystemBrushes.Control, header.Bounds);
            cache.Graphics.DrawRectangle(SystemPens.ControlDark, header.Bounds);
            using (var brush = new SolidBrush(header.CaptionAppearance.ForeColor))
            using (var font = new Font(Font.FontFamily, 9f))
                cache.Graphics.DrawString(header.Caption, font, brush, header.Bounds,
                    new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter });
        }

        void pDrawAppointment(GraphicsCache cache, AppointmentViewInfo vi)
        {
            var text = new AppointmentDisplayTextEventArgs(vi, vi.Appointment.Subject, vi.Appointment.Description);
            InitAppointmentDisplayText?.Invoke(this, text);
            using (var brush = new SolidBrush(vi.Appearance.BackColor))
                cache.Graphics.FillRectangle(brush, vi.Bounds);
            var e = new CustomDrawObjectEventArgs(cache, vi, vi.Bounds);
            CustomDrawAppointment?.Invoke(this, e);
            if (!e.Handled)
            {
                if (vi.Status != null) cache.Graphics.FillRectangle(vi.Status.GetBrush(), new Rectangle(vi.Bounds.X, vi.Bounds.Y, 5, vi.Bounds.Height));
                using (var brush = new SolidBrush(vi.Appearance.ForeColor))
                    cache.Graphics.DrawString(text.Text, vi.Appearance.Font, brush, Rectangle.Inflate(vi.Bounds, -6, -2));
            }
            cache.Graphics.DrawRectangle(vi.Selected ? Pens.Black : Pens.Gray, vi.Bounds);
        }

        #endregion

        #region printing

        /// <summary>Prints what the control shows, after the print preview: its "Drucken" spools the page through a
        /// printing system (no printer here).</summary>
        public void ShowPrintOptionsForm()
        {
            // DevExpress opens its Print Options dialog here, where a print style is picked first.
            // The stub skips that dialog and goes straight to the preview of the control.
            using (var link = new DevExpress.XtraPrinting.PrintableComponentLink(new DevExpress.XtraPrinting.PrintingSystem()) { Component = this })
            {
                link.CreateDocument();
                link.ShowRibbonPreviewDialog(LookAndFeel);
            }
        }

        #endregion
    }
}
