/*
 * Hosts the main appointment scheduler together with a sidebar calendar, an appointment editor, a
 * series viewer, a navigation bar, a search box and a patient list. The scheduler and its helpers
 * are built lazily by pInitializeSchedulerModule, either on the first ShowModule or when another
 * module asks for the shared scheduler or its visible interval by message. User settings restore
 * view type, time scales, work days, splitter positions and the visible range on setup, and
 * HideModule writes them back to the session. Drag, drop and resize of appointments, and drops of
 * patients from the patient list, are checked through AppointmentCheckPoint, and the results are
 * shown on _PanelAppointmentFlag. Appointment selection is mirrored to other modules in both
 * directions by messages, with two flags stopping a message from echoing back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraScheduler;
using drametro.ctrl;
using drametro.scheduler;
using drametro.helper;
using drametro.helper.list;
using DevExpress.Xpo;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraScheduler.Drawing;
using DevExpress.XtraScheduler.UI;
using DevExpress.XtraScheduler.Reporting;
using drametro.repository;

namespace drametro.scheduler.desktop
{
    using Appointment = DevExpress.XtraScheduler.Appointment;
    public partial class SchedulerModule : BaseModule
    {
        /// <summary>
        /// Builds the designer controls first, because the border settings below act on _Scheduler,
        /// which InitializeComponent creates.
        /// </summary>
        public SchedulerModule()
        {
            InitializeComponent();

            BorderStyle = System.Windows.Forms.BorderStyle.None;
            _Scheduler.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
        }

        /// <summary>
        /// Created only on the first ShowModule. ShowModule and HideModule call it without a null
        /// check, so the first ShowModule must pass firstShow as true.
        /// </summary>
        private SchedulerMenuMinister _SchedulerMenuMinister;
        /// <summary>
        /// Created together with the storage assignment, and only when the scheduler had no storage
        /// before.
        /// </summary>
        private SchedulerResourceMinister _ResourceMinister;
        /// <summary>
        /// Shows the check results while an appointment is dragged or resized. Each handler that
        /// ends or leaves such an operation sets its DraggedOrSizedAppointment back to null.
        /// </summary>
        private AppointmentInfoFlag _PanelAppointmentFlag;
        private SchedulerContextMenuHelper _SchedulerContextMenuHelper;
        /// <summary>
        /// Produces the new appointment for a selected cell. The context-menu helper and the
        /// NewAppointmentSelection message also read it.
        /// </summary>
        private NewAppointmentCellSelector _NewTerminCellSelector;
        /// <summary>
        /// The patient Oids taken from a drag that comes from the patient list. While it is
        /// non-null, appointment drag events take the patient path instead of the move path.
        /// Mouse-up and a handled drop reset it.
        /// </summary>
        private JoinList<int> _DraggedPatients;
        /// <summary>
        /// The patient looked up for the first Oid in _DraggedPatients, kept so the lookup runs
        /// once per drag.
        /// </summary>
        private LCPatient _DraggedPatient = null;
        /// <summary>
        /// The printable character that opened the in-place editor, waiting to be inserted once the
        /// editor text box has focus.
        /// </summary>
        private string _InplaceEditorFirstInput = "";
        /// <summary>
        /// Set while this module sends a selection message, so its own message handler does not
        /// select the appointment again.
        /// </summary>
        private bool _IsMsgSelectAppmtSending = false;
        /// <summary>
        /// Set while a received selection message is applied, so the resulting selection change is
        /// not sent out again.
        /// </summary>
        private bool _IsMsgSelectAppmtReceiving = false;

        #region Scheduler

        /// <summary>
        /// Releases the designer components first, then the module-specific teardown in pDispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            pDispose(disposing);
        }
        private bool _Disposing = false;
        private bool _Disposed = false;

        /// <summary>
        /// Runs its body only once per instance. The managed teardown happens only when disposing
        /// is true, and base.Dispose runs in the finally block so the control is released even if a
        /// step above throws.
        /// </summary>
        private void pDispose(bool disposing)
        {
            if (!_Disposed)
            {
                try
                {
                    if (disposing)
                    {
                        // Detaches the calendar before the scheduler it points to is disposed.
                        _Calendar.Scheduler = null;
                        _Scheduler.Dispose();

                        // The ministers are checked for null because a module that was never shown
                        // has not created them.
                        if (_SchedulerMenuMinister != null) _SchedulerMenuMinister.Dispose();
                        if (_ResourceMinister != null) _ResourceMinister.Dispose();
                        pUnSubscribeSchedulerEvents();
                    }
                    _Disposed = true;
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
        }
        /// <summary>
        /// The handlers check this to skip work once teardown has begun or finished.
        /// </summary>
        private bool IsDisposing
        {
            get { return _Disposing || _Disposed; }
        }

        #endregion Scheduler

        #region Events

        #region Scheduler Module

        /// <summary>
        /// Runs the base initialization before this module registers itself.
        /// </summary>
        internal override void InitializeModule()
        {
            base.InitializeModule();
            SubscribeThis();
        }

        /// <summary>
        /// PreShow
        /// </summary>
        /// <param name="firstShow"></param>
        internal override void ShowModule(bool firstShow)
        {
            // The first show builds the scheduler and the menu minister. Later shows only bring
            // the ribbon pages back.
            if (firstShow)
            {
                pInitializeSchedulerModule();
                pInitializeSchedulerMenuMinister();
            }
            _SchedulerMenuMinister.ShowRibbonPages();
            base.ShowModule(firstShow);
        }

        /// <summary>
        /// Settings are captured while the controls still hold the user's current layout, then the
        /// ribbon pages are hidden.
        /// </summary>
        public override void HideModule()
        {
            pUpdateSettings();
            _SchedulerMenuMinister.HideRibbonPages();
            base.HideModule();
        }

        /// <summary>
        /// Binds the scheduler's bar commands to the main ribbon.
        /// </summary>
        private void pInitializeSchedulerMenuMinister()
        {
            _SchedulerMenuMinister = new SchedulerMenuMinister(_SchedulerBarController, MainRibbon);
        }

        /// <summary>
        /// Instanz _ResourceMinister muss nach Storage Zuweisung durchlaufen werden
        /// </summary>
        private void pInitializeStorageAndResourceMinister()
        {
            // Nesting the minister creation inside the null check means a repeated call neither
            // replaces the storage nor creates a second minister.
            if (_Scheduler.Storage == null)
            {
                _Scheduler.Storage = SchedulerMinister.TK.Storage;
                _ResourceMinister = new SchedulerResourceMinister(_Scheduler);
            }
        }

        /// <summary>
        /// The entry point for lazy setup, reached from ShowModule and from the shared-scheduler
        /// and visible-interval messages. It is idempotent through the storage check. All steps run
        /// inside BeginUpdate/EndUpdate, and EndUpdate sits in a finally block, so the scheduler is
        /// never left locked.
        /// </summary>
        private void pInitializeSchedulerModule()
        {
            // A non-null storage means setup has already run.
            if (_Scheduler.Storage != null) return;
            try
            {
                _Scheduler.BeginUpdate();

                // User settings are applied before the storage is assigned and before any event
                // handler is attached. The view type and interval set from settings therefore
                // reach no module handler, which is why the navigator and caption updates are
                // called directly.
                pInitializeUserSettings();
                pInitializeStorageAndResourceMinister();

                // Uses the owner form's tooltip controller, so OwnerForm must be set before the
                // first show.
                _Scheduler.ToolTipController = OwnerForm.ToolTipController;
                _Scheduler.OptionsCustomization.AllowDisplayAppointmentFlyout = false;

                _Calendar.Scheduler = _Scheduler;
                _AppointmentEditor.InitializeEditor(_Scheduler);
                _AppointmentSerienViewer.Owner = _Scheduler;

                pInitializeResourceColorSchemas();
                // Re-applies the color schemes whenever the repository reports a change. The
                // update batch collapses the clear and the twelve adds into one repaint.
                ResourceRepository.Repository.SchedulerColorSchemaChanged += () =>
                {
                    try
                    {
                        _Scheduler.BeginUpdate();
                        pInitializeResourceColorSchemas();
                    }
                    finally { _Scheduler.EndUpdate(); }
                };

                // The flag and the context-menu helper must exist before the drag and resize
                // handlers are attached further down, because those handlers use them without null
                // checks.
                pInitializePanelAppointmentFlag();
                pInitializeSchedulerContextMenuHelper();

                // Safe here because _ResourceMinister was just created: this method only gets this
                // far when the storage was null.
                _ResourceMinister.ApplyVisibleWorkTime();
                pCustomizeForBackwardButton();
                // Called explicitly because VisibleIntervalChanged, which normally refreshes the
                // caption, is not subscribed until later in this method.
                pRefreshForBackwardButton();
                pDelegateForBackwardButton();

                pInitializeTodayBtn();
                pDelegateTodayBtn();

                pDelegateSearchTextBox();

                pInstallNewTerminCellSelector();
                // Handlers are attached only now, after all settings and helpers are in place.
                pSubscribeSchedulerEvents();
                _Scheduler.InitializeCustomDraw();

                // Runs last, so the patient list's drag permission reflects the view type restored
                // from settings.
                pInitializePatientList();
            }
            finally
            {
                _Scheduler.EndUpdate();
            }
        }

        /// <summary>
        /// Attaches every scheduler event handler the module uses. pUnSubscribeSchedulerEvents is
        /// its counterpart during disposal.
        /// </summary>
        private void pSubscribeSchedulerEvents()
        {
            _Scheduler.SelectedAppointments.CollectionChanged += pSelectedAppointmentsCollectionChanged;
            _Scheduler.ActiveViewChanging += new ActiveViewChangingEventHandler(pSchedulerActiveViewChangingResourceNavigatorVisibility);
            _Scheduler.VisibleIntervalChanged += new EventHandler(pVisibleIntervalChanged);
            _Scheduler.DateNavigatorQueryActiveViewType += new DateNavigatorQueryActiveViewTypeHandler(pDateNavigatorQueryActiveViewType);
            _Scheduler.AllowInplaceEditor += new AppointmentOperationEventHandler(pAllowInplaceEditor);
            _Scheduler.InplaceEditorShowing += new InplaceEditorEventHandler(pInplaceEditorShowing);
            _Scheduler.KeyPress += pSchedulerKeyPress;

            _Scheduler.InitNewAppointment += new AppointmentEventHandler(pSchedulerInitNewAppointment);
            _Scheduler.EditAppointmentFormShowing += new AppointmentFormEventHandler(pEditAppointmentFormShowing);

            _Scheduler.AppointmentResizing += new AppointmentResizeEventHandler(pSchedulerAppointmentResizing);
            _Scheduler.AppointmentResized += new AppointmentResizeEventHandler(pSchedulerAppointmentResized);

            // Keeps the patient list's AllowDrag in step with the active view type.
            pDelegateSchedulerActiveViewChangedDragDrop();
            _Scheduler.AppointmentDrag += pSchedulerAppointmentDrag;
            _Scheduler.AppointmentDrop += pSchedulerAppointmentDrop;
            _Scheduler.MouseUp += pSchedulerMouseUp;
            _Scheduler.BeforeDragEnter += pSchedulerBeforeDragEnter;
            _Scheduler.DragLeave += pSchedulerDragLeave;
        }

        /// <summary>
        /// The handlers are removed with newly built delegates. This works because delegates that
        /// have the same target and method compare equal.
        /// </summary>
        private void pUnSubscribeSchedulerEvents()
        {
            _Scheduler.SelectedAppointments.CollectionChanged -= pSelectedAppointmentsCollectionChanged;
            _Scheduler.ActiveViewChanging -= new ActiveViewChangingEventHandler(pSchedulerActiveViewChangingResourceNavigatorVisibility);
            _Scheduler.VisibleIntervalChanged -= new EventHandler(pVisibleIntervalChanged);
            _Scheduler.DateNavigatorQueryActiveViewType -= new DateNavigatorQueryActiveViewTypeHandler(pDateNavigatorQueryActiveViewType);
            _Scheduler.AllowInplaceEditor -= new AppointmentOperationEventHandler(pAllowInplaceEditor);
            _Scheduler.InplaceEditorShowing -= new InplaceEditorEventHandler(pInplaceEditorShowing);
            _Scheduler.KeyPress -= pSchedulerKeyPress;

            _Scheduler.InitNewAppointment -= new AppointmentEventHandler(pSchedulerInitNewAppointment);
            _Scheduler.EditAppointmentFormShowing -= new AppointmentFormEventHandler(pEditAppointmentFormShowing);

            _Scheduler.AppointmentResizing -= new AppointmentResizeEventHandler(pSchedulerAppointmentResizing);
            _Scheduler.AppointmentResized -= new AppointmentResizeEventHandler(pSchedulerAppointmentResized);

            pDelegateSchedulerActiveViewChangedDragDrop();
            _Scheduler.AppointmentDrag -= pSchedulerAppointmentDrag;
            _Scheduler.AppointmentDrop -= pSchedulerAppointmentDrop;
            _Scheduler.MouseUp -= pSchedulerMouseUp;
            _Scheduler.BeforeDragEnter -= pSchedulerBeforeDragEnter;
            _Scheduler.DragLeave -= pSchedulerDragLeave;
        }

        /// <summary>
        /// Clears first so repeated calls, such as from the color-schema event, do not add up. The
        /// loop runs for i = 0 through 11 and adds the same schema twelve times.
        /// </summary>
        private void pInitializeResourceColorSchemas()
        {
            _Scheduler.ResourceColorSchemas.Clear();

            SchedulerColorSchema cs = ResourceRepository.Repository.ResourceColorSchema();
            for (int i = 0; i <= 11; i++)
                _Scheduler.ResourceColorSchemas.Add(cs);
        }

        /// <summary>
        /// Binds the flag to this scheduler. The drag and resize handlers feed it results.
        /// </summary>
        private void pInitializePanelAppointmentFlag()
        {
            _PanelAppointmentFlag = new AppointmentInfoFlag(_Scheduler);
        }

        /// <summary>
        /// The helper is created only once. When its NewAppointmentType event fires, the resource
        /// and appointment type chosen in the context menu are passed to the cell selector. The
        /// lambda reads _NewTerminCellSelector only when the event fires, so the selector, which is
        /// installed later in setup, exists by then.
        /// </summary>
        private void pInitializeSchedulerContextMenuHelper()
        {
            if (_SchedulerContextMenuHelper == null) _SchedulerContextMenuHelper = new SchedulerContextMenuHelper(_Scheduler);
            _SchedulerContextMenuHelper.NewAppointmentType += () =>
             {
                 _NewTerminCellSelector.SetTerminTyp(_SchedulerContextMenuHelper.Resource, _SchedulerContextMenuHelper.AppointmentType);
             };
        }

        private void pInitializeTodayBtn()
        {
            // With the designer values (height 36, top margin 2), size is 36 − 6·2 = 24, so both
            // buttons get a 24×24 SVG icon.
            var size = _BtnHeute.Height - 6 * _BtnHeute.Margin.Top;
            _BtnThisWeek.ImageOptions.SvgImageSize = _BtnHeute.ImageOptions.SvgImageSize = new Size(size, size);
            _BtnThisWeek.ImageOptions.SvgImage = _BtnHeute.ImageOptions.SvgImage = drametro.repository.Repository.Shared.Svg["scheduler_today"];
        }

        /// <summary>
        /// Restores the scheduler from the current session's user setting. pUpdateSettings writes
        /// the same fields back.
        /// </summary>
        private void pInitializeUserSettings()
        {
            var mySetting = LCSession.CurrentSession.UserSetting;

            pSetSplitterPositions(mySetting);

            // Replaces the work days in one update, with a single entry built from the stored week
            // days.
            var ws = _Scheduler.WorkDays;
            ws.BeginUpdate();
            ws.Clear();
            ws.Add(new WeekDaysWorkDay(mySetting.WeekDays));
            ws.EndUpdate();

            // WorkWeekView + DayView
            _Scheduler.DayView.TimeScale = mySetting.TimeScaleDay;
            _Scheduler.WorkWeekView.TimeScale = mySetting.TimeScaleWeek;

            _Scheduler.Views.DayView.ShowWorkTimeOnly = mySetting.ShowDayWorkTimeOnly;
            _Scheduler.Views.WorkWeekView.ShowWorkTimeOnly = mySetting.ShowWeekWorkTimeOnly;
            // Groups by date or by resource, as stored.
            _Scheduler.GroupType = mySetting.GroupByDate ?
                SchedulerGroupType.Date : SchedulerGroupType.Resource;
            // Setting the view type here fires no module handler yet, which is why the navigator
            // handler is called directly below.
            _Scheduler.ActiveViewType = mySetting.ActiveViewType;
            // vor SetVisibleIntervals() aufrufen 
            pSchedulerActiveViewChangingResourceNavigatorVisibility(null, null);

            // Restores the stored start and end as the single visible interval of the active view.
            var tis = new TimeIntervalCollection();
            tis.Add(new TimeInterval(mySetting.StartTime, mySetting.EndTime));
            _Scheduler.ActiveView.SetVisibleIntervals(tis);
            // A stored range shorter than seven days sets the Day view day count; for example, a
            // stored range of 3 days sets DayCount to 3, and an empty range (fresh settings) 1.
            // Longer ranges keep the current count.
            if (_Scheduler.ActiveView.Type == SchedulerViewType.Day
                && tis.Duration.Days < 7)
            {
                _Scheduler.DayView.DayCount = Math.Max(1, tis.Duration.Days);
            }
        }

        /// <summary>
        /// Each stored splitter value is passed by reference to Numeric.Capture with a lower and an
        /// upper bound before it is applied. The bounds for the vertical splitter depend on the
        /// owner form's height: a height of 1000 gives 400 and 800, while a height of 400 gives 300
        /// for both.
        /// </summary>
        private void pSetSplitterPositions(LCUserSetting mySetting)
        {
            int spo = mySetting.SplitterPositionXO;
            Numeric.Capture(ref spo, 280, 600);
            _SplitContainerXO.SplitterPosition = spo;
            spo = mySetting.SplitterPositionSideBar;
            Numeric.Capture(ref spo, 298, 600);
            _SplitContainerSideBar.SplitterPosition = spo;
            spo = mySetting.SplitterPositionVertical;
            Numeric.Capture(ref spo, Math.Max(OwnerForm.Height - 600, 300), Math.Max(OwnerForm.Height - 200, 300));
            _SplitContainerVertical.SplitterPosition = spo;
            // The horizontal splitter is stored as a fraction of its container width, and this
            // callback computes the pixel position from the width at the time it runs. For
            // example, 0.67 of 969 pixels gives 649.23, which Convert.ToInt32 rounds to 649.
            new OneTickTimer(() =>
            {
                _SplitContainerHorizontal.SplitterPosition = Convert.ToInt32(_SplitContainerHorizontal.Size.Width * mySetting.SplitterPositionHorizontal);
            });
        }

        /// <summary>
        /// Writes the current view and layout back into the session's user setting.
        /// pInitializeUserSettings restores these same fields.
        /// </summary>
        private void pUpdateSettings()
        {
            var s = LCSession.CurrentSession.UserSetting;

            s.TimeScaleDay = _Scheduler.DayView.TimeScale;
            s.TimeScaleWeek = _Scheduler.WorkWeekView.TimeScale;
            s.ShowDayWorkTimeOnly = _Scheduler.Views.DayView.ShowWorkTimeOnly;
            s.ShowWeekWorkTimeOnly = _Scheduler.Views.WorkWeekView.ShowWorkTimeOnly;
            s.ActiveViewType = _Scheduler.ActiveViewType;

            s.SplitterPositionXO = _SplitContainerXO.SplitterPosition;
            s.SplitterPositionSideBar = _SplitContainerSideBar.SplitterPosition;
            s.SplitterPositionVertical = _SplitContainerVertical.SplitterPosition;
            // Storing the horizontal splitter as a fraction lets it scale with the module width.
            // For example, 650 of 969 pixels is stored as about 0.671.
            s.SplitterPositionHorizontal = pCalcFraction(_SplitContainerHorizontal.SplitterPosition,
                _SplitContainerHorizontal.Size, true);

            s.GroupByDate = _Scheduler.GroupType == SchedulerGroupType.Date;
            TimeIntervalCollection tic = _Scheduler.ActiveView.GetVisibleIntervals();
            // The visible start and end are stored so the next setup shows the same range.
            s.StartTime = tic.Start;
            s.EndTime = tic.End;
        }
        /// <summary>
        /// Divides the splitter position by the container width or height, depending on
        /// isHorizontal.
        /// </summary>
        private static double pCalcFraction(int splitterPosition, System.Drawing.Size containerSize, bool isHorizontal)
        {
            if (isHorizontal)
                return Convert.ToDouble(splitterPosition) / Convert.ToDouble(containerSize.Width);
            else
                return Convert.ToDouble(splitterPosition) / Convert.ToDouble(containerSize.Height);
        }

        /// <summary>
        /// Customizes the forward and backwards the calendar.<br />
        /// </summary>
        private void pCustomizeForBackwardButton()
        {
            // Sets the caption color and a light background gradient for the navigation caption.
            _ForBackwardButton.AppearanceCaption.ForeColor = Color.DimGray;
            _ForBackwardButton.Appearance.BackColor = _PanelSearchBox.Appearance.BackColor;
            _ForBackwardButton.Appearance.BackColor2 = Color.WhiteSmoke;

            DevExpress.LookAndFeel.UserLookAndFeel.Default.StyleChanged += (object _s, EventArgs _e) =>
            {
            };
        }

        /// <summary>
        /// The interval end is exclusive, so End.AddDays(-1) is the last visible day. For example,
        /// start 14 Oct and end 19 Oct show "14 - 18. Oct 2013" with the month name taken from the
        /// current culture.
        /// </summary>
        private void pRefreshForBackwardButton()
        {
            TimeIntervalCollection ic = _Scheduler.ActiveView.GetVisibleIntervals();
            string caption;
            // A single visible day shows as a full date.
            if (ic.Start.Date == ic.End.AddDays(-1).Date)
                caption = ic.Start.ToString("d. MMM yyyy");
            else if (ic.End.AddDays(-40) > ic.Start)
            {
                // Ranges of more than 40 days show months only. The year is repeated when the
                // range crosses a year, and the month when it crosses a month.
                if (ic.Start.Year != ic.End.AddDays(-1).Year)
                    caption = ic.Start.ToString("MMM yyyy") + " - " + ic.End.AddDays(-1).ToString("MMM yyyy");
                else if (ic.Start.Month != ic.End.AddDays(-1).Month)
                    caption = ic.Start.ToString("MMM") + " - " + ic.End.AddDays(-1).ToString("MMM yyyy");
                else
                    caption = ic.Start.ToString("MMM yyyy");
            }
            else
            {
                // Shorter ranges show days. The first part of the caption drops the year, the
                // month, or both, when they match the last day.
                if (ic.Start.Year != ic.End.AddDays(-1).Year)
                    caption = ic.Start.ToString("d. MMM yyyy") + " - " + ic.End.AddDays(-1).ToString("d. MMM yyyy");
                else if (ic.Start.Month != ic.End.AddDays(-1).Month)
                    caption = ic.Start.ToString("d. MMM") + " - " + ic.End.AddDays(-1).ToString("d. MMM yyyy");
                else
                    caption = ic.Start.Day.ToString() + " - " + ic.End.AddDays(-1).ToString("d. MMM yyyy");
            }

            // Week views add the calendar week number of the first visible day.
            if (_Scheduler.ActiveView.Type == SchedulerViewType.WorkWeek
                || _Scheduler.ActiveView.Type == SchedulerViewType.Week)
            {
                caption += ", KW " + DateTimeHelper.CalendarWeekEU(ic.Start).Week.ToString();
            }

            _ForBackwardButton.Caption = caption;
        }

        /// <summary>
        /// In week views, Forward moves Start by seven days. In other views it jumps to the
        /// exclusive end of the visible range, so a five-day Day view starting on Monday moves to
        /// Saturday. Backward always steps back by the visible duration.
        /// </summary>
        private void pDelegateForBackwardButton()
        {
            _ForBackwardButton.Forward += delegate
            {
                if (_Scheduler.ActiveView.Type == SchedulerViewType.WorkWeek
                    || _Scheduler.ActiveView.Type == SchedulerViewType.Week)
                    _Scheduler.Start = _Scheduler.Start.AddDays(7);
                else
                    _Scheduler.Start = _Scheduler.ActiveView.GetVisibleIntervals().End;
            };
            _ForBackwardButton.Backward += delegate
            {
                _Scheduler.Start = _Scheduler.Start.Subtract(_Scheduler.ActiveView.GetVisibleIntervals().Interval.Duration);
            };
        }

        /// <summary>
        /// "Heute" only moves the start date and keeps the view type. "Diese Woche" also switches
        /// to the work-week view, and the update batch makes both changes appear at once.
        /// </summary>
        private void pDelegateTodayBtn()
        {
            _BtnHeute.Click += (object s, EventArgs e) =>
            {
                _Scheduler.Start = DateTime.Today;
            };
            // Changing the view type and the start date within one update avoids a repaint of the
            // intermediate state.
            _BtnThisWeek.Click += (object s, EventArgs e) =>
            {
                try
                {
                    _Scheduler.BeginUpdate();
                    _Scheduler.ActiveViewType = SchedulerViewType.WorkWeek;
                    _Scheduler.Start = DateTime.Today;
                }
                finally
                {
                    _Scheduler.EndUpdate();
                }
            };
        }

        /// <summary>
        /// Builds a fresh subscription list on each read. The new-appointment and
        /// appointment-selected entries are also given _Scheduler.
        /// </summary>
        public override Abonnements MsgSubscription
        {
            get
            {
                Abonnements my = new Abonnements();
                my.AddAbonnement(new Abonnement(typeof(MsgSharedMainScheduler), new MsgForYou<MsgSharedMainScheduler>(pMsgForMe)));
                my.AddAbonnement(new Abonnement(typeof(MsgMainSchedulerVisibleInterval), new MsgForYou<MsgMainSchedulerVisibleInterval>(pMsgForMe)));
                my.AddAbonnement(new Abonnement(_Scheduler, typeof(MsgNewAppointmentSelection), new MsgForYou<MsgNewAppointmentSelection>(pMsgForMe)));
                my.AddAbonnement(new Abonnement(_Scheduler, typeof(MsgAppointmentSelected), new MsgForYou<MsgAppointmentSelected>(pMsgForMe)));
                my.AddAbonnement(new Abonnement(typeof(MsgMainSchedulerSetSearchFocused), new MsgForYou<MsgMainSchedulerSetSearchFocused>(pMsgForMe)));
                return my;
            }
        }

        /// <summary>
        /// Runs lazy setup first, so a requester always receives an initialized scheduler, even if
        /// this module has never been shown.
        /// </summary>
        private void pMsgForMe(MsgSharedMainScheduler msg)
        {
            if (_Scheduler.Storage == null) pInitializeSchedulerModule();
            msg.Scheduler = _Scheduler;
        }

        /// <summary>
        /// Focus moves to the search box only when setup is done, the module is alive and visible,
        /// and the box does not already hold focus.
        /// </summary>
        private void pMsgForMe(MsgMainSchedulerSetSearchFocused msg)
        {
            if (_Scheduler.Storage == null || IsDisposing || IsDisposed || !Visible) return;
            if (!_TextSearchTermin.EditorContainsFocus && _TextSearchTermin.CanFocus) _TextSearchTermin.Focus();
        }

        /// <summary>
        /// Lazy setup runs first, because the active view's intervals are only meaningful after
        /// settings are applied. The interval is handed out as a new TimeInterval built from its
        /// start and end.
        /// </summary>
        private void pMsgForMe(MsgMainSchedulerVisibleInterval msg)
        {
            if (_Scheduler.Storage == null) pInitializeSchedulerModule();
            var val = _Scheduler.ActiveView.GetVisibleIntervals();
            msg.VisibleInterval = new TimeInterval(val.Start, val.End);
        }

        #endregion Scheduler Module

        #region Scheduler

        /// <summary>
        /// The optional parameters allow a direct call with nulls during settings restore, where
        /// the current ActiveView is checked. When called as an event handler, the incoming NewView
        /// is checked instead.
        /// </summary>
        private void pSchedulerActiveViewChangingResourceNavigatorVisibility(object sender = null, ActiveViewChangingEventArgs e = null)
        {
            SchedulerViewBase v = e == null ? _Scheduler.ActiveView : e.NewView;
            if (v.GetType().Equals(typeof(DevExpress.XtraScheduler.DayView))
                || v.GetType().Equals(typeof(DevExpress.XtraScheduler.WorkWeekView)))
                _Scheduler.ResourceNavigator.Visibility = ResourceNavigatorVisibility.Always;
            else if (LCDBMinister.LCResources.Count > _Scheduler.Views.WorkWeekView.ResourcesPerPage)
                _Scheduler.ResourceNavigator.Visibility = ResourceNavigatorVisibility.Always;
            else _Scheduler.ResourceNavigator.Visibility = ResourceNavigatorVisibility.Always;
        }

        /// <summary>
        /// Every change of the visible range refreshes the holidays and the navigation caption.
        /// </summary>
        private void pVisibleIntervalChanged(object sender, EventArgs e)
        {
            _Scheduler.AdjustAustrianHolidays();
            pRefreshForBackwardButton();
        }

        /// <summary>
        /// When one day is picked in the date navigator while the Month or Week view is active, the
        /// switch to the Day view is replaced by the old view type. Selecting several days still
        /// switches to the Day view.
        /// </summary>
        private void pDateNavigatorQueryActiveViewType(object sender, DateNavigatorQueryActiveViewTypeEventArgs e)
        {
            if (e.OldViewType == SchedulerViewType.Month &&
                e.NewViewType == SchedulerViewType.Day)
                if (e.SelectedDays.Count == 1) e.NewViewType = SchedulerViewType.Month;
            if (e.OldViewType == SchedulerViewType.Week &&
                e.NewViewType == SchedulerViewType.Day)
                if (e.SelectedDays.Count == 1) e.NewViewType = SchedulerViewType.Week;
        }

        /// <summary>
        /// Does nothing while a received selection message is being applied. Otherwise it sends the
        /// first selected appointment, or null when the selection is empty, with the sending flag
        /// set for the duration.
        /// </summary>
        private void pSelectedAppointmentsCollectionChanged(object sender, DevExpress.Utils.CollectionChangedEventArgs<DevExpress.XtraScheduler.Appointment> e)
        {
            if (_IsMsgSelectAppmtReceiving) return;
            try
            {
                _IsMsgSelectAppmtSending = true;

                var col = sender as AppointmentBaseCollection;
                if (col != null && col.Count > 0)
                {
                    pDistributeMsgSelectAppointment(col[0]);
                }
                else
                {
                    pDistributeMsgSelectAppointment(null);
                }
            }
            finally
            {
                _IsMsgSelectAppmtSending = false;
            }
        }

        /// <summary>
        /// Nothing is sent once disposal has started.
        /// </summary>
        private void pDistributeMsgSelectAppointment(DevExpress.XtraScheduler.Appointment appmt)
        {
            if (IsDisposing) return;
            DistributeMsg(new MsgAppointmentSelected(_Scheduler) { AppointmentToSelect = appmt });
        }

        /// <summary>
        /// The receiving flag stays set during the selection, so the collection-changed handler
        /// does not send it back. A message this module sent itself, or one carrying null, selects
        /// nothing.
        /// </summary>
        private void pMsgForMe(MsgAppointmentSelected msg)
        {
            try
            {
                _IsMsgSelectAppmtReceiving = true;
                if (!_IsMsgSelectAppmtSending && msg.AppointmentToSelect != null)
                    pSelectAppointment(msg.AppointmentToSelect);
            }
            finally
            {
                _IsMsgSelectAppmtReceiving = false;
            }
        }

        private void pSelectAppointment(DevExpress.XtraScheduler.Appointment appmt)
        {
            _Scheduler.ActiveView.SelectAppointment(appmt);
        }

        /// <summary>
        /// Every new appointment starts with NotEnterd status and the DraftTermin label.
        /// </summary>
        private void pSchedulerInitNewAppointment(object sender, AppointmentEventArgs e)
        {
            e.Appointment.StatusKey = (int)AppointmentStatus.NotEnterd;
            e.Appointment.LabelKey = (int)AppointmentLabel.DraftTermin;
        }

        /// <summary>
        /// Marking the event handled stops the scheduler's built-in edit form from appearing.
        /// </summary>
        private void pEditAppointmentFormShowing(object sender, AppointmentFormEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Creates the cell selector and handles its NewTermin event. A missing resource fails the
        /// "== true" test the same way as a read-only one, so both show the message. Work
        /// appointments open a dialog, and other appointments are added to storage and selected.
        /// Afterwards SetTerminTyp is called with only the resource.
        /// </summary>
        private void pInstallNewTerminCellSelector()
        {
            _NewTerminCellSelector = new NewAppointmentCellSelector(_Scheduler);

            _NewTerminCellSelector.NewTermin += () =>
            {
                if (_NewTerminCellSelector.LCResource?.IsWritableByCurrentUser != true)
                {
                    MsgBox.ShowInformation("Dieser Therapeut erlaubt nicht das Hinzufügen neuer Termine.");
                    return;
                }
                if (_NewTerminCellSelector.AppointmentType == AppointmentType.WorkAppointment)
                {
                    new FRMAddWorkAppointment().ShowDialog(this);
                }
                else
                {
                    _Scheduler.Storage.Appointments.Add(_NewTerminCellSelector.NewAppointment);
                    pSelectAppointment(_NewTerminCellSelector.NewAppointment);
                }
                _NewTerminCellSelector.SetTerminTyp(_NewTerminCellSelector.LCResource);
            };
        }

        /// <summary>
        /// Answers with the selector's current new appointment.
        /// </summary>
        private void pMsgForMe(MsgNewAppointmentSelection msg)
        {
            msg.NewAppointment = _NewTerminCellSelector.NewAppointment;
        }

        /// <summary>
        /// Refuses the resize when the appointment is read-only for the current user. Otherwise it
        /// checks the new interval as a Resize against the appointment's therapist, room, person,
        /// Oid and status, shows the result on the flag, and allows the resize unless the severity
        /// is InValid.
        /// </summary>
        private void pSchedulerAppointmentResizing(object sender, AppointmentResizeEventArgs e)
        {
            if (IsDisposing) return;

            var editedAppointment = e.EditedAppointment;
            LCAppointment draggedAppointment = editedAppointment.GetSourceObject(_Scheduler.Storage) as LCAppointment;
            if (!draggedAppointment.IsWritableByCurrentUser)
            {
                e.Allow = false;
                e.Handled = true;
                return;
            }
            _PanelAppointmentFlag.DraggedOrSizedAppointment = editedAppointment;

            AppointmentCheckResults results = AppointmentCheckPoint.TK.CheckThis(
                new AppointmentCheckInterval(_Scheduler.Storage, editedAppointment),
                draggedAppointment.AppointmentType,
                AppointmentCheckType.Resize,
                draggedAppointment.TherapistOid,
                draggedAppointment.RoomOid,
                draggedAppointment.NaturalPersonGuid,
                draggedAppointment.Oid,
                draggedAppointment.AppointmentStatus);

            _PanelAppointmentFlag.SetInformation(results);
            e.Allow = AppointmentCheckInfo.GetSeverity(results) != ValidationSeverity.InValid;
            e.Handled = true;
        }

        /// <summary>
        /// The resize has ended, so the flag stops tracking it.
        /// </summary>
        private void pSchedulerAppointmentResized(object sender, AppointmentResizeEventArgs e)
        {
            _PanelAppointmentFlag.DraggedOrSizedAppointment = null;
        }

        /// <summary>
        /// AllowDrag is re-evaluated after every view change, because only some views permit
        /// dragging.
        /// </summary>
        private void pDelegateSchedulerActiveViewChangedDragDrop()
        {
            _Scheduler.ActiveViewChanged += (object s, EventArgs e) =>
            {
                _PatientList.AllowDrag = pAllowDragDrop();
            };
        }

        /// <summary>
        /// Only the Day and WorkWeek views accept drag and drop. During teardown it returns false.
        /// </summary>
        private bool pAllowDragDrop()
        {
            if (IsDisposing) return false;
            return _Scheduler.ActiveViewType == SchedulerViewType.Day ||
                    _Scheduler.ActiveViewType == SchedulerViewType.WorkWeek;
        }

        /// <summary>
        /// Decides during a drag whether the current position is allowed. The checks run in this
        /// order: the view, then a patient drag, then an empty resource row, then a substitute slot
        /// moved to another resource, then write rights on the source and the target, then
        /// therapist-to-therapist permission, and finally the appointment check.
        /// </summary>
        private void pSchedulerAppointmentDrag(object sender, AppointmentDragEventArgs e)
        {
            if (!pAllowDragDrop()) { e.Allow = false; return; }

            var srcAppmt = e.SourceAppointment;
            var editAppmt = e.EditedAppointment;
            _PanelAppointmentFlag.DraggedOrSizedAppointment = editAppmt;

            // A drag that started in the patient list is judged entirely by pHandleDragPerson.
            if (_DraggedPatients != null)
            {
                e.Allow = pHandleDragPerson(editAppmt);
                return;
            }
            // The empty resource row can never receive an appointment.
            if (editAppmt.ResourceId.Equals(ResourceEmpty.Id)) { e.Allow = false; return; }
            // Substitute slots may move in time but not to another resource.
            if (srcAppmt.LabelKey.Equals((int)AppointmentLabel.SubstiSpace)
                && srcAppmt.ResourceId != editAppmt.ResourceId)
            { e.Allow = false; return; }

            LCAppointment draggedAppointment = (LCAppointment)srcAppmt.GetSourceObject(_Scheduler.Storage);
            //if no rights on source appointment
            if (draggedAppointment?.IsWritableByCurrentUser == false)
            { e.Allow = false; return; }
            // A null target resource passes the rights test. Only an explicit false blocks the
            // drag.
            LCResource targetResource = LCDBMinister.LCResources.GetLCResource((int)editAppmt.ResourceId);
            // if no rights on target resource
            if (targetResource?.IsWritableByCurrentUser == false) { e.Allow = false; return; }

            // When the target is a therapist, the appointment's therapist must grant that
            // therapist update-or-delete permission.
            if (draggedAppointment.LCTherapist != null && targetResource != null)
            {
                if (targetResource.IsTherapist)
                {
                    if (!draggedAppointment.LCTherapist.IsPermissionTypeGranted(targetResource.LCTherapist.UserGuid, PermissionType.UpdateOrDelete))
                    {
                        e.Allow = false;
                        return;
                    }
                }
            }

            AppointmentCheckInterval cai = new AppointmentCheckInterval(_Scheduler.Storage, editAppmt);
            // When a therapist slot moves to another resource, the resource it was dropped on
            // replaces one side of the pair, and the other side is copied from the source. For
            // example, source {therapist 3, room 7} dropped on therapist 5 becomes {5, 7}. It is
            // then checked with the target therapist and the original room.
            if (srcAppmt.LabelKey.Equals((int)AppointmentLabel.TherapistSpace))
            {
                if (!Numeric.UnorderedEqual<object>(srcAppmt.ResourceIds, editAppmt.ResourceIds))
                {
                    int tOid, rOid;
                    if (targetResource.IsTherapist)
                    {
                        tOid = targetResource.LCTherapistOid;
                        rOid = draggedAppointment.RoomOid;
                        foreach (int oid in srcAppmt.ResourceIds)
                            if (LCDBMinister.LCResources.GetLCResource(oid).IsRoom)
                            { editAppmt.ResourceIds.Add(oid); break; }
                    }
                    else
                    {
                        tOid = draggedAppointment.TherapistOid;
                        rOid = targetResource.LCRoomOid;
                        foreach (int oid in srcAppmt.ResourceIds)
                            if (LCDBMinister.LCResources.GetLCResource(oid).IsTherapist)
                            { editAppmt.ResourceIds.Add(oid); break; }
                    }

                    // Holding only Ctrl checks a copy instead of a move. Any duration of one day
                    // or more adds AllDayNotAllowed.
                    AppointmentCheckResults results = AppointmentCheckPoint.TK.CheckThis(
                        cai, AppointmentType.WorkAppointment,
                        ModifierKeys == Keys.Control ? AppointmentCheckType.CopyDrag : AppointmentCheckType.Drag,
                        tOid, rOid,
                        draggedAppointment.NaturalPersonGuid,
                        draggedAppointment.Oid,
                        draggedAppointment.AppointmentStatus);
                    if (editAppmt.Duration.Days >= 1) results |= AppointmentCheckResults.AllDayNotAllowed;
                    e.Allow = AppointmentCheckInfo.GetSeverity(results) != ValidationSeverity.InValid;
                    _PanelAppointmentFlag.SetInformation(results);
                    return;
                }
            }

            // The general path, with unchanged resources or a label other than TherapistSpace,
            // checks against the appointment's own therapist and room.
            var checkResult = AppointmentCheckPoint.TK.CheckThis(
                cai, draggedAppointment.AppointmentType,
                ModifierKeys == Keys.Control ? AppointmentCheckType.CopyDrag : AppointmentCheckType.Drag,
                draggedAppointment.TherapistOid,
                draggedAppointment.RoomOid,
                draggedAppointment.NaturalPersonGuid,
                draggedAppointment.Oid,
                draggedAppointment.AppointmentStatus);
            // Only therapist slots are barred from spanning whole days.
            if (srcAppmt.LabelKey.Equals((int)AppointmentLabel.TherapistSpace) && editAppmt.Duration.Days >= 1)
                checkResult |= AppointmentCheckResults.AllDayNotAllowed;
            e.Allow = AppointmentCheckInfo.GetSeverity(checkResult) != ValidationSeverity.InValid;
            _PanelAppointmentFlag.SetInformation(checkResult);
        }

        /// <summary>
        /// Applies the drop. A drop that changes neither the resources nor the start nor the end is
        /// rejected, so nothing is saved.
        /// </summary>
        private void pSchedulerAppointmentDrop(object sender, AppointmentDragEventArgs e)
        {
            if (!pAllowDragDrop()) { e.Allow = false; return; }

            var srcAppmt = e.SourceAppointment;
            var editAppmt = e.EditedAppointment;

            if (Numeric.UnorderedEqual<object>(srcAppmt.ResourceIds, editAppmt.ResourceIds)
                && srcAppmt.Start == editAppmt.Start
                && srcAppmt.End == editAppmt.End)
            {
                e.Allow = false;
                return;
            }
            _PanelAppointmentFlag.DraggedOrSizedAppointment = editAppmt;

            // Only therapist slots get further handling here. A patient drop is completed by
            // pHandleDropPerson, and the handler returns.
            if (srcAppmt.LabelKey.Equals((int)AppointmentLabel.TherapistSpace))
            {
                if (pHandleDropPerson(editAppmt)) return;

                // Holding Ctrl copies: a copy of a cancelled appointment gets NotEnterd status
                // again. Without Ctrl the move is confirmed first, and a true answer from
                // AskCancelMoveAppointment cancels the drop.
                if (ModifierKeys == Keys.Control)
                {
                    if (srcAppmt.StatusKey.Equals((int)AppointmentStatus.CancelledClient) ||
                        srcAppmt.StatusKey.Equals((int)AppointmentStatus.CancelledTherapist))
                        editAppmt.StatusKey = (int)AppointmentStatus.NotEnterd;
                }
                else if (SchedulerMinister.TK.AskCancelMoveAppointment())
                {
                    e.Allow = false;
                    return;
                }
                // Completes the resource pair the same way the drag check did: a room is kept when
                // the target is a therapist, and a therapist is kept otherwise.
                if (!Numeric.UnorderedEqual<object>(srcAppmt.ResourceIds, editAppmt.ResourceIds))
                {
                    LCResource r = LCDBMinister.LCResources.GetLCResource((int)editAppmt.ResourceId);
                    if (r.IsTherapist)
                    {
                        foreach (int id in srcAppmt.ResourceIds)
                            if (LCDBMinister.LCResources.GetLCResource(id).IsRoom)
                            {
                                editAppmt.ResourceIds.Add(id);
                                break;
                            }
                    }
                    else
                    {
                        foreach (int id in srcAppmt.ResourceIds)
                            if (LCDBMinister.LCResources.GetLCResource(id).IsTherapist)
                            {
                                editAppmt.ResourceIds.Add(id);
                                break;
                            }
                    }
                }
                // For a copy, a new appointment is built from the edited values plus the source's
                // PersonenIds, then added to storage. e.Allow is set to false, so the scheduler
                // does not also apply the drop to the source appointment. Selection is deferred
                // through OneTickTimer.
                if (e.CopyEffect)
                {
                    var myAppmt = _Scheduler.Storage.CreateAppointment(DevExpress.XtraScheduler.AppointmentType.Normal);
                    myAppmt.LabelKey = editAppmt.LabelKey;
                    myAppmt.StatusKey = editAppmt.StatusKey;
                    myAppmt.CustomFields["PersonenIds"] = srcAppmt.CustomFields["PersonenIds"];
                    myAppmt.Subject = editAppmt.Subject;
                    myAppmt.Start = editAppmt.Start;
                    myAppmt.End = editAppmt.End;
                    myAppmt.ResourceIds.AddRange(editAppmt.ResourceIds);
                    _Scheduler.Storage.Appointments.Add(myAppmt);
                    new OneTickTimer(15, () => pSelectAppointment(myAppmt));
                    e.Allow = false;
                }
            }
        }

        /// <summary>
        /// Ends the patient-drag state. Clearing _DraggedPatient forces a fresh lookup on the next
        /// drag.
        /// </summary>
        private void pResetDraggingInfo()
        {
            _DraggedPatients = null;
            _DraggedPatient = null;
        }

        /// <summary>
        /// Leaving the scheduler hides the drag information.
        /// </summary>
        private void pSchedulerDragLeave(object sender, EventArgs e)
        {
            _PanelAppointmentFlag.DraggedOrSizedAppointment = null;
        }

        /// <summary>
        /// Mouse-up ends any drag, including a patient drag that was never dropped, so both the
        /// flag and the patient state are cleared.
        /// </summary>
        private void pSchedulerMouseUp(object sender, MouseEventArgs e)
        {
            _PanelAppointmentFlag.DraggedOrSizedAppointment = null;
            pResetDraggingInfo();
        }

        #endregion Scheduler

        #region Patient List

        /// <summary>
        /// Sets drag permission from the current view, then loads the list.
        /// </summary>
        private void pInitializePatientList()
        {
            _PatientList.AllowDrag = pAllowDragDrop();
            _PatientList.LoadAndRefreshDataView(null);
        }

        /// <summary>
        /// Returns null when no patients are being dragged. Otherwise it looks up the patient for
        /// the first Oid once and reuses it for every later drag event until the drag state is
        /// reset.
        /// </summary>
        private Guid? pGetDraggedInNaturalPersonGuid()
        {
            if (_DraggedPatients == null || _DraggedPatients.Count == 0) return null;
            if (_DraggedPatient == null)
            {
                _DraggedPatient = LCDBConnection.GlobalSession.FindObject<LCPatient>(new BinaryOperator("Oid",
                                                                                    _DraggedPatients[0],
                                                                                    BinaryOperatorType.Equal));
                // _DraggedPatient kann null sein wenn Datensatz zwischenzeitlich gelöscht wurde.
            }
            return _DraggedPatient?.NaturalPersonGuid;
        }

        #endregion Patient List

        #region Drag & Drop Patient

        /// <summary>
        /// A drag from the patient list carries a JoinList&lt;int&gt; of Oids. It is replaced with
        /// scheduler drag data holding one placeholder appointment with NotEnterd status, whose
        /// PersonenIds custom field holds the list's Join(",") result. This lets the scheduler
        /// treat the drag like an appointment drag.
        /// </summary>
        private void pSchedulerBeforeDragEnter(DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(JoinList<int>)))
            {
                // sicherstellen, dass diese gelöscht sind
                pResetDraggingInfo();
                _DraggedPatients = (JoinList<int>)e.Data.GetData(typeof(JoinList<int>));
                if (_DraggedPatients == null) return;

                var appmts = new AppointmentBaseCollection();
                var appmt = _Scheduler.Storage.CreateAppointment(DevExpress.XtraScheduler.AppointmentType.Normal);
                appmt.StatusKey = (int)AppointmentStatus.NotEnterd;
                appmt.CustomFields["PersonenIds"] = _DraggedPatients.Join(",");
                appmts.Add(appmt);
                e.Data.SetData(new SchedulerDragData(appmts, 0));
                e.Effect = DragDropEffects.Move;
            }
        }

        /// <summary>
        /// Judges a patient drag over a cell. The appointment takes the resource's default duration
        /// in minutes, and DefaultOrAvailableResource must find a second resource, or its own
        /// results are shown and the drag is refused. When the patient has no record with the
        /// target therapist, the creating therapist must grant that therapist update-or-delete
        /// permission. The position is then checked as a New work appointment with Oid -1.
        /// </summary>
        private bool pHandleDragPerson(Appointment edition)
        {
            if (edition.ResourceId.Equals(ResourceEmpty.Id)) return false;
            if (_DraggedPatients == null || _DraggedPatients.Count == 0) return false;
            LCResource resource = LCDBMinister.LCResources.GetLCResource((int)edition.ResourceId);
            if (!resource.IsWritableByCurrentUser) return false;
            edition.Duration = TimeSpan.FromMinutes(resource.DefaultAppointmentDuration);
            DefaultOrAvailableResource dor = new DefaultOrAvailableResource(resource, edition, _Scheduler.Storage);
            if (dor.SecondResource == null)
            {
                _PanelAppointmentFlag.SetInformation(dor.TerminCheckResults);
                return false;
            }
            // Adds the found partner resource, so the check covers both therapist and room.
            edition.ResourceIds.Add(dor.SecondResource.Oid);
            var naturalPersonGuid = pGetDraggedInNaturalPersonGuid();
            AppointmentCheckResults results;
            if (_DraggedPatient != null)
            {
                LCTherapist creatorTherapist = LCDBMinister.LCResources.GetLCTherapist(_DraggedPatient.CreatorTherapistGuid);
                LCTherapist targetTherapist = LCDBMinister.LCResources.GetLCTherapist(dor.TherapistOid);
                // naturalPersonGuid is non-null here, because _DraggedPatient was found and its guid
                // was returned.
                var targetPatient = LCPatient.SelectByTherapistGuidAndNaturalPersonGuid(targetTherapist.Guid, naturalPersonGuid.Value);
                if (targetPatient == null)
                {
                    if (!creatorTherapist.IsPermissionTypeGranted(targetTherapist.UserGuid, PermissionType.UpdateOrDelete))
                    {
                        return false;
                    }
                }
            }
            results = AppointmentCheckPoint.TK.CheckThis(new AppointmentCheckInterval(_Scheduler.Storage, edition),
                            AppointmentType.WorkAppointment, AppointmentCheckType.New,
                            dor.TherapistOid,
                            dor.RoomOid,
                            naturalPersonGuid, -1,
                            AppointmentStatus.NotEnterd);
            if (edition.Duration.Days >= 1) results |= AppointmentCheckResults.AllDayNotAllowed;
            _PanelAppointmentFlag.SetInformation(results);
            return AppointmentCheckInfo.GetSeverity(results) != ValidationSeverity.InValid;
        }

        /// <summary>
        /// Completes a patient drop: it sets the default duration, adds an available second
        /// resource when one exists, stores the patient Oids, and clears the drag state. A true
        /// result tells the drop handler to stop. When no patient drag is active it returns false
        /// and changes nothing.
        /// </summary>
        private bool pHandleDropPerson(Appointment edition)
        {
            if (_DraggedPatients == null) return false;
            if (!edition.ResourceId.Equals(ResourceEmpty.Id))
            {
                LCResource r = LCDBMinister.LCResources.GetLCResource((int)edition.ResourceId);
                edition.Duration = TimeSpan.FromMinutes(r.DefaultAppointmentDuration);
                DefaultOrAvailableResource dor = new DefaultOrAvailableResource(r, edition, _Scheduler.Storage);
                if (dor.SecondResource != null)
                    edition.ResourceIds.Add(dor.SecondResource.Oid);
            }
            edition.CustomFields["PersonenIds"] = _DraggedPatients.Join(",");
            pResetDraggingInfo();
            return true;
        }

        #endregion Drag & Drop Patient

        #region Inplace Editor von Fa. DevExpress

        /// <summary>
        /// Only text-box editors are handled. The follow-up runs through OneTickTimer, after the
        /// editor has become the active control.
        /// </summary>
        private void pInplaceEditorShowing(object sender, InplaceEditorEventArgs e)
        {
            TextBox mtb = e.InplaceEditor as TextBox;
            if (mtb == null) return;
            new OneTickTimer(pInplaceEditorGotFocus);
        }

        /// <summary>
        /// Inserts the key that opened the editor. Into an empty text box it goes alone; otherwise
        /// it is appended after a space, so "Meier" with a typed "M" becomes "Meier M". The caret
        /// is placed at the end, and the stored key is cleared so it is used only once.
        /// </summary>
        private void pInplaceEditorGotFocus()
        {
            TextBox tb = ActiveControl as TextBox;
            if (tb == null) return;
            tb.Width += 2;
            if (_InplaceEditorFirstInput.Length > 0)
                if (tb.TextLength == 0) tb.Text = _InplaceEditorFirstInput;
                else tb.Text = tb.Text + " " + _InplaceEditorFirstInput;
            if (tb.TextLength > 0)
            {
                tb.SelectionLength = 0;
                tb.SelectionStart = tb.TextLength;
            }
            _InplaceEditorFirstInput = "";
        }

        /// <summary>
        /// Typing a printable key, without Ctrl or Alt, while an appointment is selected opens the
        /// in-place editor on the first selected appointment. Enter and space only open it. Any
        /// other key is kept for pInplaceEditorGotFocus, which runs later through OneTickTimer, so
        /// the value is set by the time it is read.
        /// </summary>
        private void pSchedulerKeyPress(object sender, KeyPressEventArgs e)
        {
            if (_Scheduler.SelectedAppointments.Count == 0) return;
            if (ModifierKeys.HasFlag(Keys.Control) || ModifierKeys.HasFlag(Keys.Alt)) return;

            // CommandKeys are non-printable characters
            if (drametro.helper.String.CharIsPrintable(e.KeyChar))
            {
                var cmd = new DevExpress.XtraScheduler.Commands.EditAppointmentViaInplaceEditorCommand(_Scheduler);
                cmd.CommandSourceType = DevExpress.Utils.Commands.CommandSourceType.Keyboard;
                cmd.Execute(_Scheduler.SelectedAppointments[0]);
                e.Handled = true;
                if (e.KeyChar == '\r' || e.KeyChar == ' ') return;
                _InplaceEditorFirstInput = e.KeyChar.ToString();
            }
        }

        /// <summary>
        /// In-place editing needs a selection, and the first selected appointment's source object
        /// must be writable. A missing source object counts as not writable.
        /// </summary>
        private void pAllowInplaceEditor(object sender, AppointmentOperationEventArgs e)
        {
            e.Allow = _Scheduler.SelectedAppointments.Count > 0;
            if (e.Allow)
            {
                LCAppointment la =
                    _Scheduler.SelectedAppointments[0].GetSourceObject(_Scheduler.DataStorage) as LCAppointment;
                e.Allow = la?.IsWritableByCurrentUser == true;
            }
        }
        #endregion

        #endregion Events

        #region TerminSuchen

        /// <summary>
        /// Turns the search box's button into a find glyph and sets the prompt and tooltip texts.
        /// Both a button click and Enter start the search, and focusing the box selects its text
        /// for quick replacement.
        /// </summary>
        private void pDelegateSearchTextBox()
        {
            _TextSearchTermin.Properties.Buttons[0].ToolTip = _TextSearchTermin.Properties.NullValuePrompt = "Termin suchen [Strg + F]";
            _TextSearchTermin.ToolTip = "Gib hier den Patientennamen ein - dann drücke 'Enter'";
            _TextSearchTermin.Properties.Buttons[0].Kind = DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph;
            _TextSearchTermin.Properties.Buttons[0].ImageOptions.SvgImageSize = new Size(16, 16);
            _TextSearchTermin.Properties.Buttons[0].ImageOptions.SvgImage = drametro.repository.Repository.Shared.Svg["action_find"];

            _TextSearchTermin.ButtonClick += (object s, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e) =>
            {
                pPerformTerminSuche();
            };
            _TextSearchTermin.KeyDown += (object s, KeyEventArgs e) =>
            {
                if (e.KeyCode == Keys.Return) pPerformTerminSuche();
            };
            _TextSearchTermin.GotFocus += (object s, EventArgs e) =>
            {
                _TextSearchTermin.SelectAll();
            };
        }

        /// <summary>
        /// Turns the edit value into a string and searches only when it has at least two
        /// characters, so "M" is ignored and "Me" is searched.
        /// </summary>
        private void pPerformTerminSuche()
        {
            string sp = drametro.helper.String.IfNull(_TextSearchTermin.EditValue, true);
            if (sp.Length > 1)
            {
                AppointmentSearchHelper.SearchPatient(sp);
            }
        }

        #endregion TerminSuchen
    }
}
