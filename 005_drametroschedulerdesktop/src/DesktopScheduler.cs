/*
 * A DevExpress scheduler control set up for the desktop app. Both constructors apply fixed view
 * and behaviour options, except at design time. Custom painters for appointments, work time, day
 * headers and resource headers exist only after InitializeCustomDraw is called, and the holiday
 * adjustment depends on that call. A drag entering from outside a scheduler raises BeforeDragEnter
 * and brings the form forward, and disposal releases the painters the control holds. HolidayAUT
 * turns a SpecialDay into a DevExpress Holiday.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.Utils.Design;
using DevExpress.Schedule;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Internal;
using DevExpress.XtraScheduler.Drawing;
using drametro.helper;

namespace drametro.scheduler.desktop
{
    internal class DesktopScheduler : SchedulerControl
    {
        public DesktopScheduler()
        {
            // At design time the control keeps its default options.
            if (DesignTimeTools.IsDesignMode) return;
            pCustomizeScheduler();
        }

        public DesktopScheduler(ISchedulerStorage storage)
            : base(storage)
        {
            if (DesignTimeTools.IsDesignMode) return;
            pCustomizeScheduler();
        }

        void pCustomizeScheduler()
        {
            OptionsCustomization.AllowAppointmentMultiSelect = false;
            // The flags value is masked with ~ExceptionOccurrence, so in-place editing works on
            // every appointment type except exception occurrences of a recurring series.
            OptionsCustomization.AllowInplaceEditor = UsedAppointmentType.All & ~UsedAppointmentType.ExceptionOccurrence;
            // A right click selects the appointment under the cursor before any context action
            // runs on it.
            OptionsBehavior.SelectOnRightClick = true;
            Views.GanttView.Enabled = false;
            pCustomizeDayView();
            pCustomizeWorkWeekView();
            pCustomizeWeekView();
            pCustomizeMonthView();
            pCustomizeTimelineView();
        }

        void pCustomizeDayView()
        {
            // The day view shows two days side by side.
            Views.DayView.DayCount = 2;
            Views.DayView.NavigationButtonVisibility = NavigationButtonVisibility.Never;
            Views.DayView.AppointmentDisplayOptions.StatusDisplayType = AppointmentStatusDisplayType.Never;
            Views.DayView.StatusLineWidth = 1;
            Views.DayView.GroupSeparatorWidth = 2;
        }

        void pCustomizeWorkWeekView()
        {
            Views.WorkWeekView.NavigationButtonVisibility = NavigationButtonVisibility.Never;
            Views.WorkWeekView.AppointmentDisplayOptions.StatusDisplayType = AppointmentStatusDisplayType.Never;
            Views.WorkWeekView.StatusLineWidth = 1;
            Views.WorkWeekView.GroupSeparatorWidth = 2;
        }

        void pCustomizeWeekView()
        {
            // The week, month and timeline views get identical settings: appointments show no
            // start or end time and no reminder icon.
            WeekView.AppointmentDisplayOptions.StartTimeVisibility = AppointmentTimeVisibility.Never;
            WeekView.AppointmentDisplayOptions.EndTimeVisibility = AppointmentTimeVisibility.Never;
            WeekView.AppointmentDisplayOptions.ShowReminder = false;
        }

        void pCustomizeTimelineView()
        {
            TimelineView.AppointmentDisplayOptions.StartTimeVisibility = AppointmentTimeVisibility.Never;
            TimelineView.AppointmentDisplayOptions.EndTimeVisibility = AppointmentTimeVisibility.Never;
            TimelineView.AppointmentDisplayOptions.ShowReminder = false;
        }

        void pCustomizeMonthView()
        {
            MonthView.AppointmentDisplayOptions.StartTimeVisibility = AppointmentTimeVisibility.Never;
            MonthView.AppointmentDisplayOptions.EndTimeVisibility = AppointmentTimeVisibility.Never;
            MonthView.AppointmentDisplayOptions.ShowReminder = false;
        }

        #region init optics
        /// <summary>
        /// These painter fields stay null until InitializeCustomDraw fills them, which is why
        /// Dispose and AdjustAustrianHolidays check for null.
        /// </summary>
        private SchedulerAppointmentPainter _SchedulerAppointmentPainter;
        private SchedulerWorkTimePainter _SchedulerWorkTimePainter;
        private SchedulerResourceHeaderPainter _SchedulerResourceHeaderPainter;
        private SchedulerDayHeaderPainter _HolidayPainter;

        public Color DayHeaderBackColor
        {
            // Fixed white, whatever the active skin.
            get { return Color.White; }
        }

        public Color DayHeaderForeColor
        {
            // Read on each access from the day view's header caption appearance, so it follows
            // changes to that appearance.
            get { return DayView.Appearance.HeaderCaption.ForeColor; }
        }
        
        #endregion

        private SchedulerBeforeDragEnterEvent _SchedulerBeforeDragEnter;

        private bool _Disposing = false;
        private bool _Disposed = false;

        #region Dispose
        public void Dispose()
        {
            Dispose(true);
        }
          
        /// <summary>
        /// The _Disposed guard turns repeated calls into no-ops, including the base call. Painters
        /// are released only when disposing is true. base.Dispose runs in finally, so the control
        /// is disposed even if a painter's Dispose throws, although _Disposed then stays false.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(!_Disposed)
            {
                try
                {
                    if(disposing)
                    {
                        if (_HolidayPainter != null)
                        {
                            _HolidayPainter.Dispose();
                            _HolidayPainter = null;
                        }

                        if (_SchedulerResourceHeaderPainter != null)
                        {
                            _SchedulerResourceHeaderPainter.Dispose();
                            _SchedulerResourceHeaderPainter = null;
                        }

                        if (_SchedulerWorkTimePainter != null)
                        {
                            _SchedulerWorkTimePainter.Dispose();
                            _SchedulerWorkTimePainter = null;
                        }
                    }
                    _Disposed = true;
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
        }

        private bool IsDisposing { get { return _Disposing || _Disposed; } }
        #endregion

        protected override void OnDragEnter(DragEventArgs e)
        {
            if (DesignTimeTools.IsDesignMode) return;
            // Any exception from the handlers, from FindForm (null when the control is not on a
            // form) or from activation is swallowed, so base.OnDragEnter below is still reached.
            try
            {
                // Drags that already carry scheduler drag data skip the event, activation and
                // focus.
                if (!SchedulerDragData.GetPresent(e.Data))
                {
                    // Subscribers run before the form is activated and the control takes focus.
                    pRaiseSchedulerBeforeDragEnter(e);
                    FindForm().Activate();
                    Focus();
                }
            }
            catch (Exception)
            {
            }
            base.OnDragEnter(e);
        }

        /// <summary>
        /// Handlers are kept in the _SchedulerBeforeDragEnter field, which
        /// pRaiseSchedulerBeforeDragEnter invokes only when at least one subscriber exists.
        /// </summary>
        [Category("Events")]
        public event SchedulerBeforeDragEnterEvent BeforeDragEnter
        {
            add { _SchedulerBeforeDragEnter += value; }
            remove { _SchedulerBeforeDragEnter -= value; }
        }

        void pRaiseSchedulerBeforeDragEnter(DragEventArgs e)
        {
            if (_SchedulerBeforeDragEnter != null) _SchedulerBeforeDragEnter(e);
        }


        #region init optics
        /// <summary>
        /// Each read builds a new SchedulerSkinColors for this control.
        /// </summary>
        public SchedulerSkinColors SchedulerSkinColors => new SchedulerSkinColors(this);

        /// <summary>
        /// The constructors do not call this, so the caller must invoke it before any custom
        /// painting or holiday adjustment. Each painter is given this control, and the day header
        /// painter also receives a skin color object.
        /// </summary>
        public void InitializeCustomDraw()
        {
            pInitializeAppointmentPainter();
            pInitializeWorktimePainter();
            pInitializeDayHeaderPainter();
            pInitializeResourceHeaderPainter();
        }

        void pInitializeAppointmentPainter()
        {
            _SchedulerAppointmentPainter = new SchedulerAppointmentPainter(this);
        }

        void pInitializeWorktimePainter()
        {
            _SchedulerWorkTimePainter = new SchedulerWorkTimePainter(this);
        }

        void pInitializeResourceHeaderPainter()
        {
            _SchedulerResourceHeaderPainter = new SchedulerResourceHeaderPainter(this);
        }

        void pInitializeDayHeaderPainter()
        {
            _HolidayPainter = new SchedulerDayHeaderPainter(this, SchedulerSkinColors);
        }

        public void AdjustAustrianHolidays()
        {
            // Before InitializeCustomDraw has run, _HolidayPainter is null and this call does
            // nothing.
            _HolidayPainter?.AdjustAustrianHolidays();
        }
        #endregion
    }

    public class HolidayAUT : Holiday
    {
        /// <summary>
        /// Copies the SpecialDay's date and name into the Holiday base.
        /// </summary>
        public HolidayAUT(SpecialDay holiday) : base(holiday.Date, holiday.Name) { }
    }
}
