using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Calendar;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Native;
using drametro.helper;
using drametro.repository;
using DevExpress.XtraScheduler.Drawing;
using DevExpress.Utils.Design;

namespace drametro.scheduler.desktop
{
	/// <summary>
	/// Zeigt ein interaktiven Kalender an. An Calendar kann ein Schedulerinstanz gebunden werden, die automatisch synchronisiert wird.
	/// </summary>
	public partial class Calendar : DevExpress.XtraEditors.XtraUserControl
	{

        /// <summary>
        /// Last selection reported through SelectionChanged; pRaiseSelectionChanged compares
        /// against these so the event fires only when the start or end day really changes.
        /// </summary>
        private DateTime _SelectionStart;
        private DateTime _SelectionEnd;
        /// <summary>
        /// Set while SetSelection moves the navigator, so the intermediate SelectionChanged calls
        /// from the control are swallowed and one event is raised at the end.
        /// </summary>
        private bool _InhibitSelectionChangedEvent = false;
        /// <summary>
        /// Erstellt eine neue Instanz.
        /// </summary>
        public Calendar()
        {
            InitializeComponent();

            // At design time no style subscription or custom drawing is wired, so the designer
            // never runs handlers that touch the scheduler or the appointment data.
            if (DesignTimeTools.IsDesignMode) return;

            ((DevExpress.LookAndFeel.UserLookAndFeel)this.LookAndFeel).ActiveLookAndFeel.StyleChanged += pStyleChanged;

            // Unsubscribes from the shared look-and-feel object, which would otherwise keep a
            // reference to this control after it is disposed.
            this.Disposed += (sender, e) =>
            {
                if (!DevExpress.Utils.Design.DesignTimeTools.IsDesignMode)
                {
                    if (this.LookAndFeel != null && ((DevExpress.LookAndFeel.UserLookAndFeel)this.LookAndFeel).ActiveLookAndFeel != null)
                        ((DevExpress.LookAndFeel.UserLookAndFeel)this.LookAndFeel).ActiveLookAndFeel.StyleChanged -= pStyleChanged;
                }
            };

            // Both delegates are hooked after InitializeComponent, so the navigator exists before
            // handlers are attached to it.
            pDelegateCustomDrawDayNumberCell();
            pDelegateEditDateModified();
        }

        /// <summary>
        /// Event wird bei geladenem Control ausgelöst.
        /// </summary>
        /// <param name="e">Zusatzparameter.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (DesignTimeTools.IsDesignMode) return;

            // Copies the control's back color once it is loaded and again on every skin change,
            // because the navigator does not inherit it on its own.
            pLookAndFeelStyleChanged();
        }

        private void pStyleChanged(object sender, EventArgs e)
        {
            pLookAndFeelStyleChanged();
        }

        private void pLookAndFeelStyleChanged()
        {
            _DateNavigator.Appearance.BackColor = this.BackColor;
            _DateNavigator.Appearance.Options.UseBackColor = true;
        }

        /// <summary>
        /// Liefert bzw. legt die Schedulerinstanz fest, mit welchem der Kalender synchronisiert wird.
        /// </summary>
        public DevExpress.XtraScheduler.SchedulerControl Scheduler
        {
            get
            {
                return _DateNavigator.SchedulerControl;
            }
            set
            {
                _DateNavigator.SchedulerControl = value;
            }
        }

        /// <summary>
        /// Liefert bzw. legt fest, ob der Button zum Zurück setzen auf den aktuellen Tag gezeigt wird.
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        public bool ShowTodayButton
        {
            get
            {
                return _DateNavigator.ShowTodayButton;
            }
            set
            {
                _DateNavigator.ShowTodayButton = value;
            }
        }

        /// <summary>
        /// Legt fest, ob eine Mehrfachauswahl für die Datumsfelder möglich ist.
        /// </summary>
        [System.ComponentModel.DefaultValue(true)]
        public bool Multiselect
        {
            get
            {
                return _DateNavigator.Multiselect;
            }
            set
            {
                _DateNavigator.Multiselect = value;
            }
        }

        /// <summary>
        /// Legt den Start und das Ende der Auswahl im Datumsfeld fest.
        /// </summary>
        /// <param name="newSelection"></param>
        public void SetSelection(DayIntervalCollection newSelection)
        {
            try
            {
                // The flag is cleared in finally, so an exception from the navigator cannot leave
                // SelectionChanged permanently suppressed.
                _InhibitSelectionChangedEvent = true;
                // Setting DateTime first scrolls the navigator to the month of the new start
                // before the range is selected.
                _DateNavigator.DateTime = newSelection.Start;
                _DateNavigator.SetSelection(newSelection.Start, newSelection.End);
            }
            finally
            {
                _InhibitSelectionChangedEvent = false;

                // Raised after the flag is cleared; it still fires only if the start or end day
                // differs from the last reported one.
                pRaiseSelectionChanged();
            }
        }

        /// <summary>
        /// Liefert das Start und das Ende der Auswahl im Datumsfeld.
        /// </summary>
        /// <returns></returns>
        public DayIntervalCollection GetSelection()
        {
            DayIntervalCollection result = new DayIntervalCollection();
            // Always exactly one interval, even with no selection, where it runs from
            // DateTime.MinValue to DateTime.MinValue.
            result.Add(new TimeInterval(this.SelectionStart, this.SelectionEnd));
            return result;
        }

        /// <summary>
        /// Liefert den Anfang der Datumsselektion des Control.
        /// </summary>
        public DateTime SelectionStart
        {
            get
            {
                if (_DateNavigator.SelectedRanges.Count == 0)
                    return DateTime.MinValue;
                return _DateNavigator.SelectedRanges.Start;
            }
        }

        /// <summary>
        /// Liefert das Ende der Datumsselektion des Control.
        /// </summary>
        public DateTime SelectionEnd
        {
            get
            {
                if (_DateNavigator.SelectedRanges.Count == 0)
                    return DateTime.MinValue;
                // The navigator's End is exclusive (midnight of the following day); one second is
                // subtracted so the value stays on the last selected day, e.g. a range ending
                // 2024-03-06 00:00 yields 2024-03-05 23:59:59.
                return _DateNavigator.SelectedRanges.End.AddSeconds(-1);
            }
        }

        private void pDelegateEditDateModified()
        {
            _DateNavigator.SelectionChanged += (s, e) => pRaiseSelectionChanged();
        }

        private void pRaiseSelectionChanged()
        {
            if (_InhibitSelectionChangedEvent)
                return;
            if (this.Disposing || this.IsDisposed)
                return;
            // Only the date parts are compared, so a change of time of day alone is not reported.
            if (SelectionStart.Date != _SelectionStart.Date || SelectionEnd.Date != _SelectionEnd.Date)
            {
                _SelectionStart = SelectionStart;
                _SelectionEnd = SelectionEnd;
                if (SelectionChanged != null)
                    SelectionChanged(_DateNavigator, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Event wird ausgelöst, wenn eine neue Auswahl im Datumsfeld getroffen wurde.
        /// </summary>
        public event EventHandler SelectionChanged;

        /// <summary>
        /// XPData Terminkalender Datentabellen sind ab Version 3 getrennt geführt. Diese Instanz
        /// stellt die Termintage für ein Kalendermonat-Jahr zur Verfügung.
        /// </summary>
        private XPDataViewAppointmentDays _TermineOfTheseDays = new XPDataViewAppointmentDays();

        private void pDelegateCustomDrawDayNumberCell()
        {
            _DateNavigator.CustomDrawDayNumberCell += (s, e) =>
            {
                // Runs for every cell drawn, so the appointment-day range follows the month
                // currently shown by the navigator.
                pActualizeTerminRecordSet();

                // Cells before 1900 get no styling; holiday lookup is not attempted for those
                // years.
                if (e.Date.Year < 1900)
                    return;

                // Weekends are colored without a holiday lookup; on weekdays only nationwide
                // holidays get the same color, regional ones keep the normal color.
                if (e.Date.DayOfWeek == DayOfWeek.Saturday || e.Date.DayOfWeek == DayOfWeek.Sunday)
                    e.Style.ForeColor = SchedulerDayHeaderPainter.SpecialDayHeaderForeColor;
                else
                {
                    var _SpecialDay = DateTimeHelper.GetSpecialDaysOfYear(e.Date.Year, null).GetSpecialDay(e.Date);
                    if (_SpecialDay != null)
                    {
                        if (_SpecialDay.IsHoliday && _SpecialDay.IsNationwide) // An einem Feiertag keine eigene Kundenangelegenheit zu erwarten
                            e.Style.ForeColor = SchedulerDayHeaderPainter.SpecialDayHeaderForeColor;
                    }
                }
                // The set is null whenever a scheduler is bound, so bolding from it applies only
                // to a navigator without a SchedulerControl.
                if (this._TermineOfTheseDays != null)
                    if (this._TermineOfTheseDays.Contains(e.Date))
                        e.Style.Font = new Font(e.Style.Font, FontStyle.Bold);

                if (e.Date.Date == DateTime.Today)
                {
                    Pen pen = e.Cache.GetPen(SchedulerDayHeaderPainter.SpecialDayHeaderForeColor);
                    Rectangle bounds = e.Bounds;
                    // The rectangle is widened by one pixel on each side so the today frame sits
                    // around the cell rather than over its text.
                    bounds.Inflate(1, 1);
                    e.Cache.DrawRectangle(pen, bounds);
                }
            };
        }

        private void pActualizeTerminRecordSet()
        {
            // With a scheduler bound, the navigator takes its data from that scheduler and the
            // separate appointment-day set is dropped.
            if (_DateNavigator.SchedulerControl != null)
            {
                this._TermineOfTheseDays = null;
            }
            else
            {
                if (this._TermineOfTheseDays == null)
                    this._TermineOfTheseDays = new XPDataViewAppointmentDays();

                // The range is the first to last date visible in the navigator, which can include
                // days of the neighboring months.
                this._TermineOfTheseDays.StartDate = ((IDateNavigatorControllerOwner)_DateNavigator).StartDate;
                this._TermineOfTheseDays.EndDate = ((IDateNavigatorControllerOwner)_DateNavigator).EndDate;
            }
        }

    }
}
