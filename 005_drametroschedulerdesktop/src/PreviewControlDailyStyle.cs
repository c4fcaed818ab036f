/*
 * Shows a print preview of a daily-style scheduler report whose settings are edited through ribbon
 * controls. On first load, PreviewControlDailyStyle creates the nested MenuMinister. MenuMinister
 * adds four ribbon page groups to the owner's report ribbon page and wires each editor's change
 * event to a callback delegate. Each owner callback stores the new value in a field and calls
 * UpdateActiveReport. UpdateReportProperties then copies those fields onto the report and the
 * print adapter, and OnValidateResources reduces the resource list to the chosen resource. The
 * ribbon groups are shown or hidden along with the control's visibility.
 */
using drametro.ctrl;
using drametro.helper;

using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Native;
using DevExpress.XtraScheduler.Reporting;
using DevExpress.XtraScheduler.UI;

using System;
using System.ComponentModel;

using _Color = System.Drawing.Color;
using _DateTime = System.DateTime;
using _EventArgs = System.EventArgs;
using _Font = System.Drawing.Font;
using _IContainer = System.ComponentModel.IContainer;
using _Label = DevExpress.XtraEditors.LabelControl;
using _TimeSpan = System.TimeSpan;

namespace drametro.scheduler.desktop
    {
    /// <summary>
    /// The fields below hold the chosen settings between an editor change and the next report
    /// rebuild, and CreateReportInstance decides the concrete report type that the Report property
    /// casts to.
    /// </summary>
    public class PreviewControlDailyStyle : ReportPreviewControlBase
        {
        #region § Member Felder

        #region § Felder MenuMinister

        /// <summary>
        /// Created in OnFirstLoad, so it is null until the first load; OnVisibleChanged checks for
        /// that before toggling ribbon groups.
        /// </summary>
        MenuMinister   _MenuMinister;

        #endregion § Felder MenuMinister

        #region § Felder PreviewControlDailyStyle

        /// <summary>
        /// Caption label that InitializeComponent places on the inherited caption panel.
        /// </summary>
        _Label _LabelCaption;

        /// <summary>
        /// Oid of the single resource to print, used by OnValidateResources. It is replaced from
        /// the resource combo in pInitializeControlValues, where 0 means the combo holds no
        /// resource.
        /// </summary>
        int                    _VisibleResourceOid = 1;
        /// <summary>
        /// Date range handed to the print adapter; its end is exclusive, in the same way as
        /// MenuMinister.EndDate.
        /// </summary>
        TimeInterval           _PrintInterval = TimeInterval.Empty;
        /// <summary>
        /// Time-of-day window printed for each day; it stays the whole day until
        /// pInitializeControlValues loads the report's own value.
        /// </summary>
        TimeOfDayInterval      _VisibleTime = TimeOfDayInterval.Day;
        int                    _VisibleDayCount = 1;
        /// <summary>
        /// Zero until pInitializeControlValues copies the report's time scale.
        /// </summary>
        _TimeSpan              _TimeScale = _TimeSpan.Zero;
        bool                   _PrintAllAppointments = false;

        #endregion § Felder PreviewControlDailyStyle

        #endregion § Member Felder

        #region § Konstruktoren

        public PreviewControlDailyStyle()
            {
            InitializeComponent();
            }
        #endregion § Konstruktoren

        #region § Event-Behandlungsroutinen

        /// <summary>
        /// Order matters here: MenuMinister must exist before pInitializeControlValues, which both
        /// reads from and writes to its editors.
        /// </summary>
        protected override void OnFirstLoad()
            {
            base.OnFirstLoad();

            pInitializeMenuMinister();

            // Control mit den Standardwerten des Reports belegen
            //
            pInitializeControlValues();

            // Vorschauseiten erst nach Minister-Auswahlwerten belegen
            //
            if  ( !PrintControl.ThumbnailsVisible )
                PrintControl.SetThumbnailsVisibility(true);
            // Lays the preview out as a 2 by 1 page view after thumbnails have been switched on.
            PrintControl.SetPageView(2, 1);
            }

        protected override void OnVisibleChanged(_EventArgs e)
            {
            base.OnVisibleChanged(e);

            // Visibility can change before OnFirstLoad has built the ribbon groups, and then there
            // is nothing to toggle.
            if  ( _MenuMinister == null )
                return;

            // Keeps the daily-style ribbon groups visible only while this preview is visible.
            if  ( Visible )
                  _MenuMinister.ShowPageGroups();
            else
                _MenuMinister.HidePageGroups();
            }
        #endregion § Event-Behandlungsroutinen

        #region § Methoden

        void pInitializeMenuMinister()
            {
            // The callbacks are set by the object initializer, which runs after the constructor
            // returns, so they are still null while the constructor builds the editors.
            _MenuMinister = new MenuMinister(this)
                                     {
                                     TimeIntervalChanged = pTimeIntervalChanged,
                                     VisibleTimeChanged = pVisibleTimeChanged,
                                     DayCountChanged = pDayCountChanged,
                                     TimeScaleChanged = pTimeScaleChanged,
                                     PrintAllAppointmentsChanged = pPrintAllAppointmentsChanged,
                                     ResourceChanged = pResourceChanged
                                     };
            }

        /// <summary>
        /// The cast in the Report property below relies on the report being created here as a
        /// ReportDailyStyle.
        /// </summary>
        protected override XtraSchedulerReport CreateReportInstance() => new ReportDailyStyle();
        public    new ReportDailyStyle Report => ( ReportDailyStyle ) base.Report;

        void pInitializeControlValues()
            {
            try
                {
                // PreventUpdate stays set for the whole load, and the finally block clears it
                // again even if a lookup throws.
                PreventUpdate = true;

                // Reads the resource that MenuMinister's constructor preselected in the combo.
                _VisibleResourceOid = _MenuMinister.GetVisibleResourceOid();

                _VisibleTime = Report.VisibleTime;
                // The time editors hold DateTime values, so the TimeSpan ticks become a time on
                // the first day of year 1. A 24:00 end becomes midnight of the next day, whose
                // TimeOfDay is zero, and pCheckVisibleTime later turns that back into 24:00.
                _MenuMinister.FromTime = new _DateTime(_VisibleTime.Start.Ticks);
                _MenuMinister.ToTime = new _DateTime(_VisibleTime.End.Ticks);

                // The print range starts at the StartDate of the calendar week that contains the
                // module's selected start, and it spans five days with an exclusive end. For week
                // start D the interval is [D, D+5), and through EndDate's setter the 'Datum bis'
                // editor shows D+4.
                CalendarWeek _StartWeek = drametro.helper.DateTimeHelper.CalendarWeekEU(ReportModule.GetSelectedInterval().Start);
                _PrintInterval = new TimeInterval(_StartWeek.StartDate, _StartWeek.StartDate.AddDays(5));
                _MenuMinister.StartDate = _PrintInterval.Start;
                _MenuMinister.EndDate = _PrintInterval.End;

                // Chained assignments put each report default into both the field and the matching
                // editor.
                _MenuMinister.DayCount = _VisibleDayCount = Report.VisibleDayCount;
                _MenuMinister.TimeScale = _TimeScale = Report.TimeScale;
                _MenuMinister.PrintAllAppointments = _PrintAllAppointments = Report.PrintAllAppointments;
                }
            finally
                {
                PreventUpdate = false;
                }
            }

        /// <summary>
        /// Sets the print adapter's time interval before the base implementation runs, then copies
        /// the stored fields onto the report.
        /// </summary>
        protected override void UpdateReportProperties(XtraSchedulerReport report)
            {
            (( SchedulerPrintAdapter ) StoragePrintAdapter).TimeInterval = _PrintInterval;

            base.UpdateReportProperties(report);

            // One resource column, which matches OnValidateResources leaving a single resource.
            Report.VisibleResourceCount = 1;
            Report.VisibleTime = _VisibleTime;
            Report.TimeScale = _TimeScale;
            Report.VisibleDayCount = _VisibleDayCount;
            Report.PrintAllAppointments = _PrintAllAppointments;
            }

        /// <summary>
        /// Raised by the resource combo; the rebuild lets OnValidateResources filter with the new
        /// oid.
        /// </summary>
        void pResourceChanged(int resourceOid)
            {
            _VisibleResourceOid = resourceOid;
            UpdateActiveReport();
            }

        /// <summary>
        /// Removes every resource whose Id differs from the selected oid, but never the last one
        /// left. Walking backwards keeps the indexes valid after Remove. Example: with A, B, C and
        /// B selected, C is removed, B is kept, then A is removed because two remain. If nothing
        /// matches, C and B go and A stays.
        /// </summary>
        protected override void OnValidateResources(ResourceBaseCollection resources)
            {
            for ( int i = resources.Count - 1; i >= 0; i-- )
                {
                Resource resource = resources[i];
                // Expects each resource Id to be a boxed int; any other Id type makes this cast
                // throw.
                int          oid = ( int ) resource.Id;
                bool         _HideResource = oid != _VisibleResourceOid && resources.Count > 1;

                if  ( _HideResource )
                    resources.Remove(resource);
                }
            }

        void pTimeIntervalChanged(TimeInterval interval)
            {
            _PrintInterval = interval;
            // Writes the range back to ReportModule, the same source that pInitializeControlValues
            // reads its start week from.
            ReportModule.SetSelectedInterval(interval);
            UpdateActiveReport();
            }

        /// <summary>
        /// Receives the interval already adjusted by pCheckVisibleTime, so its end lies after its
        /// start.
        /// </summary>
        void pVisibleTimeChanged(TimeOfDayInterval interval)
            {
            _VisibleTime = interval;
            UpdateActiveReport();
            }

        /// <summary>
        /// The count comes from the spin editor, which only allows whole numbers from 1 to 7.
        /// </summary>
        void pDayCountChanged(int count)
            {
            _VisibleDayCount = count;
            UpdateActiveReport();
            }

        /// <summary>
        /// The value comes from the time scale combo, whose list holds six durations and whose text
        /// entry is disabled.
        /// </summary>
        void pTimeScaleChanged(_TimeSpan duration)
            {
            _TimeScale = duration;
            UpdateActiveReport();
            }

        void pPrintAllAppointmentsChanged(bool value)
            {
            _PrintAllAppointments = value;
            UpdateActiveReport();
            }
        #endregion § Methoden
        #region § Designer-Felder/-Methoden

        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private _IContainer components = null;
    
        /// <summary>
        /// Disposes the designer components only on an explicit Dispose, then lets the base class
        /// release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
            {
            if  ( disposing )
                {
                if  ( components != null )
                    {
                    components.Dispose();
                    }
                }
            base.Dispose(disposing);
            }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Designer layout: puts the caption label on the inherited caption panel and places
        /// PrintControl directly below the panel's 43-pixel height.
        /// </summary>
        private void InitializeComponent()
            {
            this._LabelCaption = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.pnlCaption)).BeginInit();
            this.pnlCaption.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlCaption
            // 
            this.pnlCaption.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlCaption.Controls.Add(this._LabelCaption);
            this.pnlCaption.Size = new System.Drawing.Size(1127, 43);
            // 
            // PrintControl
            // 
            this.PrintControl.Location = new System.Drawing.Point(0, 43);
            this.PrintControl.Size = new System.Drawing.Size(1127, 643);
            // 
            // _LabelCaption
            // 
            this._LabelCaption.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this._LabelCaption.Location = new System.Drawing.Point(12, 8);
            this._LabelCaption.Name = "labelControl1";
            this._LabelCaption.Size = new System.Drawing.Size(313, 24);
            this._LabelCaption.TabIndex = 0;
            this._LabelCaption.Text = "Kalenderdruck im Tagesformat";
            // 
            // PreviewControlDailyStyle
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.Name = "PreviewControlDailyStyle";
            this.Size = new System.Drawing.Size(1127, 686);
            ((System.ComponentModel.ISupportInitialize)(this.pnlCaption)).EndInit();
            this.pnlCaption.ResumeLayout(false);
            this.pnlCaption.PerformLayout();
            this.ResumeLayout(false);

            }

        #endregion Vom Komponenten-Designer generierter Code
        #endregion § Designer-Felder/-Methoden
        #region § PreviewControlPrintRibbonBase
        /// <summary>
        /// Builds and owns the ribbon editors for this report and turns their changes into the
        /// owner's callback delegates. It reads the owner's RibbonControl and ReportRibbonPage, so
        /// both must be available when OnFirstLoad constructs it.
        /// </summary>
        class MenuMinister
            {
            readonly   PreviewControlDailyStyle _Owner;
            /// <summary>
            /// The editor handlers invoke these delegates without null checks, and the owner
            /// assigns all six.
            /// </summary>
            internal Action<int>               ResourceChanged;
            internal Action<TimeInterval>      TimeIntervalChanged;
            internal Action<TimeOfDayInterval> VisibleTimeChanged;
            internal Action<int>               DayCountChanged;
            internal Action<_TimeSpan>         TimeScaleChanged;
            internal Action<bool>              PrintAllAppointmentsChanged;

            #region § Member Felder

            #region § RibbonPage Felder

            /// <summary>
            /// The four groups created on the owner's report ribbon page; ShowPageGroups and
            /// HidePageGroups toggle them together.
            /// </summary>
            RibbonPageGroup   _RibbonPageGroupDate;
            RibbonPageGroup   _RibbonPageGroupTime;
            RibbonPageGroup   _RibbonPageGroupResource;
            RibbonPageGroup   _RibbonPageGroupOption;

            #endregion § RibbonPage Felder

            #region § Repository Felder

            /// <summary>
            /// Each repository item carries the editor settings and change events, while its
            /// BarEditItem holds the current value that the properties below read and write.
            /// </summary>
            RepositoryItemDateEdit          _DateVon;
            BarEditItem                     _BarEditItemDateVon;
            RepositoryItemDateEdit          _DateBis;
            BarEditItem                     _BarEditItemDateBis;

            RepositoryItemTimeEdit          _TimeFrom;
            BarEditItem                     _BarEditItemTimeFrom;
            RepositoryItemTimeEdit          _TimeTo;
            BarEditItem                     _BarEditItemTimeTo;

            RepositoryItemDuration          _ComboTimeScale;
            BarEditItem                     _BarEditItemComboTimeScale;
            RepositoryItemSpinEdit          _SpinDayCount;
            BarEditItem                     _BarEditItemDayCount;
            RepositoryItemCheckEdit         _CheckAllAppmt;
            BarEditItem                     _BarEditCheckAllAppmt;
            RepositoryItemImageComboBox     _ComboResourcen;
            BarEditItem                     _BarEditComboResourcen;

            #endregion § Repository Felder

            /// <summary>
            /// Guards the two date handlers against each other. While one of them adjusts the other
            /// editor, the second returns at once, so a correction cannot bounce back or report the
            /// interval twice.
            /// </summary>
            bool                            _TimeIntervalChanging;

            #endregion § Member Felder
            #region § Konstruktoren

            public MenuMinister(PreviewControlDailyStyle owner)
                {
                _Owner = owner;

                // The groups and repository items must exist before pDelegateEditors attaches
                // handlers to them.
                pCreateRibbonPageGroups();
                pDelegateEditors();
                }
            #endregion § Konstruktoren
            #region § Eigenschaften

            public MainRibbon Ribbon => _Owner.RibbonControl;
            #endregion § Eigenschaften
            #region § Methoden

            #region § Allgemeine Methoden

            internal void ShowPageGroups()
                {
                _RibbonPageGroupDate.Visible = _RibbonPageGroupTime.Visible = 
                _RibbonPageGroupResource.Visible = _RibbonPageGroupOption.Visible = true;
                }

            internal void HidePageGroups()
                {
                _RibbonPageGroupDate.Visible = _RibbonPageGroupTime.Visible = 
                _RibbonPageGroupResource.Visible = _RibbonPageGroupOption.Visible = false;
                }

            void pCreateRibbonPageGroups()
                {
                // BeginInit batches the ribbon changes, and the finally block makes sure EndInit
                // runs even if building a group throws.
                Ribbon.BeginInit();

                try
                    {
                    // RibbonPage - RibbonPageGroups: Date
                    //
                    _RibbonPageGroupDate = Ribbon.AddRibbonPageGroup(_Owner.ReportRibbonPage, "Zu druckender Zeitabschnitt");

                    // The Plus and Minus buttons step one day through pDateButtonClick; week
                    // numbers follow the first-full-week rule.
                    _DateVon = new RepositoryItemDateEdit
                        {
                        AllowMouseWheel = false,
                        Buttons = 
                            {
                            new EditorButton(ButtonPredefines.Plus, "Nächster Tag"),
                            new EditorButton(ButtonPredefines.Minus, "Voriger Tag"),
                            },
                        CalendarTimeProperties = { Buttons = { new EditorButton(ButtonPredefines.OK) } },
                        DisplayFormat = { FormatType = FormatType.DateTime, FormatString = "ddd, dd.MM.yyyy" },
                        ShowWeekNumbers = true,
                        ValidateOnEnterKey = true,
                        WeekNumberRule = WeekNumberRule.FirstFullWeek,
                        };
                    _BarEditItemDateVon = new BarEditItem
                        {
                        AutoHideEdit = false,
                        Caption = "Datum von: ",
                        Edit = _DateVon,
                        EditWidth = 190,
                        EditHeight = 22,
                        Name = "DateVon",
                        Hint = "Termine ab diesem Datum drucken",
                        };
                    Ribbon.AddBarItemToRibbonPageGroup(_RibbonPageGroupDate, _BarEditItemDateVon);

                    _DateBis = new RepositoryItemDateEdit
                        {
                        AllowMouseWheel = false,
                        Buttons = 
                            {
                            new EditorButton(ButtonPredefines.Plus, "Nächster Tag"),
                            new EditorButton(ButtonPredefines.Minus, "Voriger Tag"),
                            },
                        CalendarTimeProperties = { Buttons = { new EditorButton(ButtonPredefines.OK) } },
                        DisplayFormat = { FormatType = FormatType.DateTime, FormatString = "ddd, dd.MM.yyyy" },
                        ShowWeekNumbers = true,
                        ValidateOnEnterKey = true,
                        WeekNumberRule = WeekNumberRule.FirstFullWeek,
                        };
                    _BarEditItemDateBis = new BarEditItem
                        {
                        AutoHideEdit = false,
                        Caption = " Datum bis: ",
                        Edit = _DateBis,
                        EditWidth = 190,
                        EditHeight = 22,
                        Name = "DateBis",
                        Hint = "Termine bis zu diesem Datum drucken",
                        };
                    Ribbon.AddBarItemToRibbonPageGroup(_RibbonPageGroupDate, _BarEditItemDateBis);

                    // RibbonPage - RibbonPageGroups: Time
                    //
                    _RibbonPageGroupTime = Ribbon.AddRibbonPageGroup(_Owner.ReportRibbonPage, "Zu druckende Tageszeit");

                    // Plain time editors whose DateTime values the handlers reduce to their
                    // TimeOfDay.
                    _TimeFrom = new RepositoryItemTimeEdit();
                    _BarEditItemTimeFrom = new BarEditItem
                        {
                        Caption = "Zeit von: ",
                        Edit = _TimeFrom,
                        EditWidth = 95,
                        EditHeight = 22,
                        Name = "TimeFrom",
                        Hint = "Termine ab dieser Tageszeit drucken",
                        };
                    Ribbon.AddBarItemToRibbonPageGroup(_RibbonPageGroupTime, _BarEditItemTimeFrom);

                    _TimeTo = new RepositoryItemTimeEdit();
                    _BarEditItemTimeTo = new BarEditItem
                        {
                        Caption = " Zeit bis: ",
                        Edit = _TimeTo,
                        EditWidth = 95,
                        EditHeight = 22,
                        Name = "TimeTo",
                        Hint = "Termine bis zu dieser Tageszeit drucken",
                        };
                    Ribbon.AddBarItemToRibbonPageGroup(_RibbonPageGroupTime, _BarEditItemTimeTo);

                    // RibbonPage - RibbonPageGroups: Resources
                    //
                    _RibbonPageGroupResource = Ribbon.AddRibbonPageGroup(_Owner.ReportRibbonPage, "Therapeuten und Räume");

                    _ComboResourcen = new RepositoryItemImageComboBox
                        {
                        AllowFocused = false,
                        AllowMouseWheel = false,
                        DropDownRows = 12,
                        };
                    _BarEditComboResourcen = new BarEditItem
                        {
                        Caption = "Thp / Raum: ",
                        Edit = _ComboResourcen,
                        EditWidth = 150,
                        EditHeight = 22,
                        Name = "ComboResource",
                        Hint = "Auswahl, für welchen Therapeut oder Raum gedruckt werden soll",
                        };
                    ResourceComboBoxInitializer.LoadAllResources(_ComboResourcen);

                    // Preselects the first therapist resource; indexing an empty collection would
                    // throw here.
                    _BarEditComboResourcen.EditValue = LCDBMinister.LCResources.LCTherapistResources[0];
                    Ribbon.AddBarItemToRibbonPageGroup(_RibbonPageGroupResource, _BarEditComboResourcen);

                    // This check box sits in the resource group, although its hint concerns
                    // appointments outside the chosen time of day.
                    _CheckAllAppmt = new RepositoryItemCheckEdit
                        {
                        AllowFocused = false,
                        AutoWidth = true,
                        GlyphAlignment = DevExpress.Utils.HorzAlignment.Near,
                        Caption = " Alle Termine drucken",
                        };
                    _BarEditCheckAllAppmt = new BarEditItem
                        {
                        Caption = "",
                        Edit = _CheckAllAppmt,
                        EditWidth = 150,
                        EditHeight = 22,
                        Name = "CheckAllAppmt",
                        Hint = "Termine ausserhalb der festgelegten Tageszeit ebenfalls drucken",
                        };
                    Ribbon.AddBarItemToRibbonPageGroup(_RibbonPageGroupResource, _BarEditCheckAllAppmt);

                    // RibbonPage - RibbonPageGroups: Options
                    //
                    _RibbonPageGroupOption = Ribbon.AddRibbonPageGroup(_Owner.ReportRibbonPage, "Druck-Optionen");

                    _ComboTimeScale = new RepositoryItemDuration
                        {
                        AllowFocused = false,
                        AllowMouseWheel = false,
                        DisabledStateText = null,
                        ShowEmptyItem = false,
                        TextEditStyle = TextEditStyles.DisableTextEditor,
                        };
                    // The default duration list is cleared so that only the six values below can
                    // be picked.
                    _ComboTimeScale.Items.Clear();
                    _ComboTimeScale.Items.AddRange(new object[] 
                        {
                        _TimeSpan.Parse("00:05:00"), //5 minutes
                        _TimeSpan.Parse("00:10:00"), //10 minutes
                        _TimeSpan.Parse("00:15:00"), //15 minutes
                        _TimeSpan.Parse("00:30:00"), //30 minutes
                        _TimeSpan.Parse("01:00:00"), //1 hour
                        _TimeSpan.Parse("02:00:00"), //2 hour
                        });
                    _BarEditItemComboTimeScale = new BarEditItem
                        {
                        Caption = "     Zeitskala: ",
                        Edit = _ComboTimeScale,
                        EditWidth = 85,
                        EditHeight = 22,
                        Name = "Zeitskala",
                        Hint = "Unterteilung der Zeitskala",
                        };
                    Ribbon.AddBarItemToRibbonPageGroup(_RibbonPageGroupOption, _BarEditItemComboTimeScale);

                    // Whole numbers from 1 to 7, read as days per printed page.
                    _SpinDayCount = new RepositoryItemSpinEdit
                        {
                        AllowFocused = false,
                        AllowMouseWheel = false,
                        IsFloatValue = false,
                        Mask = { EditMask = "N00" },
                        MaxValue = 7,
                        MinValue = 1,
                        };
                    _BarEditItemDayCount = new BarEditItem
                        {
                        Caption = "Anzahl Tage: ",
                        Edit = _SpinDayCount,
                        EditWidth = 85,
                        EditHeight = 22,
                        Name = "SpinDayCount",
                        Hint = "Anzahl Tage je Druckseite",
                        };
                    Ribbon.AddBarItemToRibbonPageGroup(_RibbonPageGroupOption, _BarEditItemDayCount);
                    }
                finally
                    {
                    Ribbon.EndInit();
                    }
                }

            void pDelegateEditors()
                {
                // Both date editors share the day-step handler.
                _DateVon.ButtonClick += pDateButtonClick;
                _DateBis.ButtonClick += pDateButtonClick;

                _DateVon.EditValueChanged +=
                (sender, e) =>
                    {
                    if  ( _TimeIntervalChanging ) return; try

                        {
                        _TimeIntervalChanging = true;

                        _DateTime _StartTime = (( DateEdit ) sender).DateTime;
                        // EndDate is already exclusive, so a start equal to the shown end day
                        // still passes; a start on or after the exclusive end moves the end editor
                        // to the start day.
                        if  ( !pIsValidInterval(_StartTime, EndDate) )
                            _BarEditItemDateBis.EditValue = _StartTime;
                        // EndDate is read again after the possible correction. Example: Bis shows
                        // day 10, so EndDate is day 11. Picking Von day 12 fails the check, Bis is
                        // set to day 12, EndDate then reads day 13, and the reported interval is
                        // [12, 13).
                        TimeIntervalChanged(new TimeInterval(_StartTime, EndDate));
                        }
                    finally
                        {
                        _TimeIntervalChanging = false;
                        }
                    };

                _DateBis.EditValueChanged +=
                (sender, e) =>
                    {
                    if  ( _TimeIntervalChanging ) return; try

                        {
                        _TimeIntervalChanging = true;

                        // Adding one day turns the shown last day into the exclusive end.
                        _DateTime finishTime = (( DateEdit ) sender).DateTime.AddDays(1);
                        // Example: Von shows day 12 and Bis is set to day 10. finishTime is day
                        // 11, the check fails, and Von moves to day 10. StartDate is then read
                        // again, so the reported interval is [10, 11).
                        if  ( !pIsValidInterval(StartDate, finishTime) )
                            _BarEditItemDateVon.EditValue = finishTime.AddDays(-1);
                        TimeIntervalChanged(new TimeInterval(StartDate, finishTime));
                        }
                    finally
                        {
                        _TimeIntervalChanging = false;
                        }
                    };

                _TimeFrom.EditValueChanged +=
                (sender, e) =>
                    {
                    // Only the time of day counts; the date part of the editor value is dropped.
                    _TimeSpan startTime = (( TimeEdit ) sender).Time.TimeOfDay;
                    // A cleared "Zeit bis" editor turns into a full day (24:00), so the difference
                    // to the start is positive and the midnight rule in pCheckVisibleTime does not
                    // apply.
                    _TimeSpan endTime = _BarEditItemTimeTo.EditValue == null ? _TimeSpan.FromDays(1) : ( ( _DateTime ) _BarEditItemTimeTo.EditValue ).TimeOfDay;
                    pCheckVisibleTime(startTime, endTime);
                    };

                 _TimeTo.EditValueChanged +=
                (sender, e) =>
                    {
                    // An empty 'Zeit von' counts as midnight.
                    _TimeSpan startTime = _BarEditItemTimeFrom.EditValue == null ? _TimeSpan.Zero : ( ( _DateTime ) _BarEditItemTimeFrom.EditValue ).TimeOfDay;
                    _TimeSpan endTime = ( ( TimeEdit ) sender ).Time.TimeOfDay;
                    pCheckVisibleTime(startTime, endTime);
                    };

                _ComboResourcen.EditValueChanged +=
                (sender, e) =>
                    {
                    // An entry whose Value is not an LCResource is not reported; the selection
                    // moves on to the next entry instead. A resource entry reports its Oid to the
                    // owner.
                    ImageComboBoxItem _ImageComboBoxItem = ( ( ImageComboBoxEdit ) sender ).SelectedItem as ImageComboBoxItem;
                    if  ( _ImageComboBoxItem != null )
                        {
                        LCResource _LCResource = ( _ImageComboBoxItem ).Value as LCResource;
                        if  ( _LCResource == null )
                            ( ( ImageComboBoxEdit ) sender ).SelectedIndex++;
                        else ResourceChanged(_LCResource.Oid);
                        }
                    };

                // SpinEdit.Value is a decimal; the editor allows whole numbers only, so the cast
                // to int drops nothing.
                _SpinDayCount.EditValueChanged +=
                (sender, e) =>
                    DayCountChanged(( int ) ( ( SpinEdit ) sender ).Value);

                _ComboTimeScale.EditValueChanged +=
                (sender, e) =>
                    TimeScaleChanged(( ( DurationEdit ) sender ).Duration);

                _CheckAllAppmt.EditValueChanged +=
                (sender, e) =>
                    PrintAllAppointmentsChanged(( ( CheckEdit ) sender ).Checked);

                }

            /// <summary>
            /// Returns 0 when the combo value is empty or is not an LCResource.
            /// </summary>
            internal int GetVisibleResourceOid()
                {
                LCResource  _LCResource = _BarEditComboResourcen.EditValue as LCResource;

                return _LCResource == null ? 0 : _LCResource.Oid;
                }

            /// <summary>
            /// The end is exclusive, so equal start and end make an empty interval.
            /// </summary>
            bool pIsValidInterval(_DateTime start, _DateTime end) => start < end;

            internal _DateTime StartDate
                {
                // An empty editor reads as DateTime.MinValue.
                get { return _BarEditItemDateVon.EditValue == null ? _DateTime.MinValue : ( _DateTime ) _BarEditItemDateVon.EditValue; }
                set { _BarEditItemDateVon.EditValue = value; }
                }

            internal _DateTime EndDate
                {
                // Exclusive end: the shown 'Datum bis' day plus one. The setter subtracts that day
                // again, so setting day 15 shows day 14.
                get { return ( _BarEditItemDateBis.EditValue == null ? _DateTime.MinValue : ( _DateTime ) _BarEditItemDateBis.EditValue ).AddDays(1); }
                set { _BarEditItemDateBis.EditValue = value.AddDays(-1); }
                }

            void pCheckVisibleTime(_TimeSpan startTime, _TimeSpan endTime)
                {
                // Moves the end past the start by adding a day whenever it is not already later.
                // 08:00 to 00:00 becomes 08:00 to 24:00, 22:00 to 06:00 becomes 22:00 to 30:00,
                // and equal times such as 08:00 to 08:00 become a full 24 hours.
                if  ( ( endTime - startTime ).Ticks <= 0 )
                    endTime += _TimeSpan.FromDays(1);

                VisibleTimeChanged(new TimeOfDayInterval(startTime, endTime));
                }

            /// <summary>
            /// Write-only setters the owner uses to load report defaults into the editors; the time
            /// setters take DateTime because the time editors hold DateTime values.
            /// </summary>
            internal _DateTime FromTime { set { _BarEditItemTimeFrom.EditValue = value; } }
            internal _DateTime ToTime   { set { _BarEditItemTimeTo.EditValue = value; } }
            internal    int    DayCount { set { _BarEditItemDayCount.EditValue = value; } }
            internal _TimeSpan TimeScale { set { _BarEditItemComboTimeScale.EditValue = value; } }

            internal bool PrintAllAppointments { set { _BarEditCheckAllAppmt.EditValue = value; } }


            /// <summary>
            /// Plus and Minus step the date by one day, and an empty editor jumps to today. The new
            /// DateTime changes the edit value, so the date handlers above then check and report
            /// the interval.
            /// </summary>
            void pDateButtonClick(object sender, ButtonPressedEventArgs e)
                {
                var dateEdit = sender as DateEdit;

                if (e.Button.Kind == ButtonPredefines.Plus)
                    dateEdit.DateTime = dateEdit.EditValue == null ? _DateTime.Today : ( dateEdit.DateTime.AddDays(1) );
                else if (e.Button.Kind == ButtonPredefines.Minus)
                    dateEdit.DateTime = dateEdit.EditValue == null ? _DateTime.Today : ( dateEdit.DateTime.AddDays(-1) );
                }
            #endregion § Allgemeine Methoden
            #endregion § Methoden
            }
        #endregion § Menu-Minister
        }
    }
