/*
 * Shows a print preview of a scheduler report in a trifold layout and adds ribbon controls for
 * choosing the date range, the therapist or room, and one or two pages per week. The nested
 * MenuMinister builds these ribbon groups on the owner's ribbon and reports each user edit through
 * three delegates. The outer control stores each value in a field, then calls UpdateActiveReport.
 * UpdateReportProperties and OnValidateResources read those fields back to set the report's
 * interval, column count and resource filter. MenuMinister must exist before
 * pInitializeControlValues runs, which is why OnFirstLoad creates it first. The ribbon's "Datum
 * bis" is inclusive while every TimeInterval here ends one day later, and MenuMinister converts
 * between the two.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Reporting;
using DevExpress.XtraScheduler.Drawing;
using DevExpress.XtraPrintingLinks;
using DevExpress.XtraReports.UI;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;

using drametro.ctrl;
using drametro.helper;


namespace drametro.scheduler.desktop
{
    public class PreviewControlTrifoldStyle : ReportPreviewControlBase
    {
       
        #region const & med
        DevExpress.XtraEditors.LabelControl _LabelCaption;
        MenuMinister _MenuMinister;
        /// <summary>
        /// Starts at 1 and is replaced in pInitializeControlValues by the Oid of the ribbon's
        /// selected resource, or 0 when none is selected.
        /// </summary>
        int _VisibleResourceOid = 1;
        /// <summary>
        /// Its End is exclusive: it lies one day after the last printed day.
        /// </summary>
        TimeInterval _PrintInterval = TimeInterval.Empty;
        /// <summary>
        /// Holds 1 or 2, taken from the pages-per-week combo index plus one, and copied to
        /// Report.ColumnCount on every update.
        /// </summary>
        int _PagesPerWeekCount = 1;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region constructor
        public PreviewControlTrifoldStyle()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The menu must be built before pInitializeControlValues, because that method reads and
        /// writes the ribbon editors through _MenuMinister. Afterwards the preview shows thumbnails
        /// and one column of pages.
        /// </summary>
        protected override void OnFirstLoad()
        {
            base.OnFirstLoad();

            pInitializeMenuMinister();
            pInitializeControlValues();

            if (!PrintControl.ThumbnailsVisible)
                PrintControl.SetThumbnailsVisibility(true);
            PrintControl.SetPageView(DevExpress.XtraPrinting.PageViewModes.Columns, 1);
        }

        /// <summary>
        /// This can fire before OnFirstLoad has created the menu, hence the null check. The extra
        /// ribbon groups are shown only while this preview is visible.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            if (_MenuMinister == null)
                return;

            if (Visible)
                _MenuMinister.ShowPageGroups();
            else
                _MenuMinister.HidePageGroups();
        }

        /// <summary>
        /// MenuMinister invokes these delegates without null checks, so they are assigned right
        /// after construction, before any user edit can reach them.
        /// </summary>
        private void pInitializeMenuMinister()
        {
            _MenuMinister = new MenuMinister(this);
            _MenuMinister.TimeIntervalChanged = pTimeIntervalChanged;
            _MenuMinister.PageCountChanged = pPageCountChanged;
            _MenuMinister.ResourceChanged = pResourceChanged;
        }
        #endregion

        #region imp ReportPreviewControlBase
        /// <summary>
        /// The Report property below casts to ReportTrifoldStyle, so this factory must keep
        /// returning that type.
        /// </summary>
        protected override XtraSchedulerReport CreateReportInstance()
        {
            return new ReportTrifoldStyle();
        }

        public ReportTrifoldStyle Report
        {
            get { return (ReportTrifoldStyle)base.Report; }
        }
        #endregion

        #region private
        /// <summary>
        /// Copies the current selection into the fields and the ribbon. PreventUpdate is reset in
        /// finally, so a throwing step cannot leave it raised.
        /// </summary>
        private void pInitializeControlValues()
        {
            try
            {
                PreventUpdate = true;

                this._VisibleResourceOid = _MenuMinister.GetVisibleResourceOid();

                // The interval spans the calendar week that contains the module's selected start.
                // If cw runs from the 6th through the 12th, _PrintInterval is 6th 00:00 to 13th
                // 00:00. The EndDate setter subtracts a day, so "Datum bis" shows the 12th.
                CalendarWeek cw = DateTimeHelper.CalendarWeekEU(ReportModule.GetSelectedInterval().Start);
                _PrintInterval = new TimeInterval(cw.StartDate, cw.EndDate.AddDays(1));
                _MenuMinister.StartDate = _PrintInterval.Start;
                _MenuMinister.EndDate = _PrintInterval.End;
                // The chained assignment stores the report's current column count in the field and
                // shows it in the combo. Any value other than 1 displays "2 Seiten/Woche".
                _MenuMinister.ColumnCount = this._PagesPerWeekCount = Report.ColumnCount;
            }
            finally
            {
                PreventUpdate = false;
            }
        }

        /// <summary>
        /// The interval is set on the print adapter before the base update runs, and the column
        /// count is applied to the report after it.
        /// </summary>
        protected override void UpdateReportProperties(XtraSchedulerReport report)
        {
            ((SchedulerPrintAdapter)StoragePrintAdapter).TimeInterval = _PrintInterval;
            base.UpdateReportProperties(report);

            Report.ColumnCount = _PagesPerWeekCount;
        }

        private void pResourceChanged(int resourceOid)
        {
            _VisibleResourceOid = resourceOid;
            UpdateActiveReport();
        }

        /// <summary>
        /// Iterates backwards so that removals do not shift entries that have not yet been visited.
        /// Only the resource whose Id equals _VisibleResourceOid is kept, but the Count &gt; 1 test
        /// never removes the last one. Ids 3,5,7 with visible 5: 7 is removed, 5 is kept, 3 is
        /// removed. With visible 9: 7 and 5 are removed and 3 survives.
        /// </summary>
        protected override void OnValidateResources(ResourceBaseCollection resources)
        {
            for (int i = resources.Count - 1; i >= 0; i--)
            {
                Resource res = resources[i];
                if ((int)res.Id != _VisibleResourceOid && resources.Count > 1)
                    resources.Remove(res);
            }
        }

        /// <summary>
        /// Also writes the interval back to ReportModule, so the module's selected interval follows
        /// the ribbon.
        /// </summary>
        private void pTimeIntervalChanged(TimeInterval interval)
        {
            _PrintInterval = interval;
            ReportModule.SetSelectedInterval(interval);
            UpdateActiveReport();
        }

        /// <summary>
        /// count is the combo's SelectedIndex plus one, so 1 or 2.
        /// </summary>
        private void pPageCountChanged(int count)
        {
            _PagesPerWeekCount = count;
            UpdateActiveReport();
        }

        #endregion

        #region Protected methods
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Places the bold caption label in pnlCaption and positions PrintControl directly below
        /// the 43-pixel caption panel.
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
            this.pnlCaption.Controls.Add(this._LabelCaption);
            this.pnlCaption.Size = new System.Drawing.Size(700, 43);
            // 
            // printControl1
            // 
            this.PrintControl.Location = new System.Drawing.Point(0, 43);
            this.PrintControl.Size = new System.Drawing.Size(700, 353);
            // 
            // _LabelCaption
            // 
            this._LabelCaption.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this._LabelCaption.Location = new System.Drawing.Point(12, 8);
            this._LabelCaption.Name = "_LabelCaption";
            this._LabelCaption.Size = new System.Drawing.Size(336, 24);
            this._LabelCaption.TabIndex = 1;
            this._LabelCaption.Text = "Kalenderdruck in einem dreiteiligen Format";
            // 
            // PreviewControlTrifoldStyle
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.Name = "PreviewControlTrifoldStyle";
            ((System.ComponentModel.ISupportInitialize)(this.pnlCaption)).EndInit();
            this.pnlCaption.ResumeLayout(false);
            this.pnlCaption.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        #region class MenuMinister
        /// <summary>
        /// Owns the ribbon groups and editors for date range, resource and page count. It exposes
        /// their values to the owner and forwards user edits through the three delegates.
        /// </summary>
        class MenuMinister
        {
            PreviewControlTrifoldStyle _Owner;
            RibbonPageGroup _RibbonPageGroupDate;
            RibbonPageGroup _RibbonPageGroupResource;

            RepositoryItemDateEdit _DateVon;
            BarEditItem _BarEditItemDateVon;
            RepositoryItemDateEdit _DateBis;
            BarEditItem _BarEditItemDateBis;

            RepositoryItemImageComboBox _ComboResourcen;
            BarEditItem _BarEditComboResourcen;
            RepositoryItemComboBox _PagesPerWeek;
            BarEditItem _BarEditItemPagesPerWeek;

            /// <summary>
            /// Set while a date handler runs. When the handler writes to the other date item, a
            /// nested EditValueChanged returns early instead of firing TimeIntervalChanged a second
            /// time.
            /// </summary>
            bool _TimeIntervalChanging;

            internal Action<int> ResourceChanged;
            internal Action<TimeInterval> TimeIntervalChanged;
            internal Action<int> PageCountChanged;

            /// <summary>
            /// Every group and item is added to the owner's ribbon, on the owner's
            /// ReportRibbonPage.
            /// </summary>
            public MainRibbon Ribbon
            {
                get { return _Owner.RibbonControl; }
            }

            public MenuMinister(PreviewControlTrifoldStyle owner)
            {
                _Owner = owner;

                pCreateRibbonPageGroups();
                pDelegateEditors();
            }

            internal void ShowPageGroups()
            {
                _RibbonPageGroupDate.Visible = _RibbonPageGroupResource.Visible = true;
            }

            internal void HidePageGroups()
            {
                _RibbonPageGroupDate.Visible = _RibbonPageGroupResource.Visible = false;
            }

            private void pCreateRibbonPageGroups()
            {
                ((System.ComponentModel.ISupportInitialize)(Ribbon)).BeginInit();
                try
                {
                    #region groupDate
                    // The whole build is bracketed by the ribbon's BeginInit and EndInit, and the
                    // finally block ends initialization even when a step throws.
                    _RibbonPageGroupDate = Ribbon.AddRibbonPageGroup(_Owner.ReportRibbonPage, "Zu druckender Zeitabschnitt");

                    _DateVon = new RepositoryItemDateEdit();
                    _DateVon.AllowMouseWheel = false;
                    // The Plus and Minus buttons step the date by one day in pDateButtonClick.
                    _DateVon.Buttons.AddRange(
                        new DevExpress.XtraEditors.Controls.EditorButton[]
                        {
						new EditorButton(ButtonPredefines.Plus, "Nächster Tag"),
						new EditorButton(ButtonPredefines.Minus, "Voriger Tag")
                         });
                    _DateVon.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
					    new EditorButton(ButtonPredefines.Close)});
                    _DateVon.DisplayFormat.FormatString = "ddd, dd.MM.yyyy";
                    _DateVon.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                    _DateVon.ShowWeekNumbers = true;
                    _DateVon.ValidateOnEnterKey = true;
                    _DateVon.WeekNumberRule = DevExpress.XtraEditors.Controls.WeekNumberRule.FirstFullWeek;

                    _DateBis = new RepositoryItemDateEdit();
                    _DateBis.AllowMouseWheel = false;
                    _DateBis.Buttons.AddRange(
                        new DevExpress.XtraEditors.Controls.EditorButton[]
                        {
						new EditorButton(ButtonPredefines.Plus, "Nächster Tag"),
						new EditorButton(ButtonPredefines.Minus, "Voriger Tag")
                         });
                    _DateBis.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
					    new EditorButton(ButtonPredefines.Close)});
                    _DateBis.DisplayFormat.FormatString = "ddd, dd.MM.yyyy";
                    _DateBis.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                    _DateBis.ShowWeekNumbers = true;
                    _DateBis.ValidateOnEnterKey = true;
                    _DateBis.WeekNumberRule = DevExpress.XtraEditors.Controls.WeekNumberRule.FirstFullWeek;

                    _BarEditItemDateVon = new BarEditItem()
                    {
                        AutoHideEdit = false,
                        Caption = "Datum von: ",
                        Edit = _DateVon,
                        EditWidth = 190,
                        EditHeight = 22,
                        Name = "DateVon",
                        Hint = "Termine ab diesem Datum drucken"
                    };
                    Ribbon.AddBarItemToRibbonPageGroup(_RibbonPageGroupDate, _BarEditItemDateVon);

                    _BarEditItemDateBis = new BarEditItem()
                    {
                        AutoHideEdit = false,
                        Caption = " Datum bis: ",
                        Edit = _DateBis,
                        EditWidth = 190,
                        EditHeight = 22,
                        Name = "DateBis",
                        Hint = "Termine bis zu diesem Datum drucken"
                    };
                    Ribbon.AddBarItemToRibbonPageGroup(_RibbonPageGroupDate, _BarEditItemDateBis);
                    #endregion

                    #region groupResources
                    _RibbonPageGroupResource = Ribbon.AddRibbonPageGroup(_Owner.ReportRibbonPage, "Therapeuten und Räume");

                    _ComboResourcen = new RepositoryItemImageComboBox();
                    _ComboResourcen.AllowFocused = false;
                    _ComboResourcen.AllowMouseWheel = false;
                    _ComboResourcen.DropDownRows = 12;

                    _BarEditComboResourcen = new BarEditItem()
                    {
                        Caption = "  Thp / Raum: ",
                        Edit = _ComboResourcen,
                        EditWidth = 150,
                        EditHeight = 22,
                        Name = "ComboResource",
                        Hint = "Auswahl, für welchen Therapeut oder Raum gedruckt werden soll",
                    };
                    // Preselects the first therapist resource. pDelegateEditors runs after this
                    // method, so this assignment reaches no change handler.
                    ResourceComboBoxInitializer.LoadAllResources(_ComboResourcen);
                    _BarEditComboResourcen.EditValue = LCDBMinister.LCResources.LCTherapistResources[0];
                    Ribbon.AddBarItemToRibbonPageGroup(_RibbonPageGroupResource, _BarEditComboResourcen);

                    _PagesPerWeek = new RepositoryItemComboBox();
                    _PagesPerWeek.AllowFocused = false;
                    _PagesPerWeek.AllowMouseWheel = false;
                    _PagesPerWeek.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
                    // Item order matters: index 0 maps to one page and index 1 to two pages,
                    // through SelectedIndex + 1 below.
                    _PagesPerWeek.Items.AddRange(new[] { "1 Seite/Woche", "2 Seiten/Woche" });

                    _BarEditItemPagesPerWeek = new BarEditItem()
                    {
                        Caption = "Anzahl Seiten: ",
                        Edit = _PagesPerWeek,
                        EditWidth = 150,
                        EditHeight = 22,
                        Name = "PagesPerWeek",
                        Hint = "Die Woche auf 1 oder 2 Seiten drucken"
                    };
                    Ribbon.AddBarItemToRibbonPageGroup(_RibbonPageGroupResource, _BarEditItemPagesPerWeek);
                    #endregion
                }
                finally
                {
                    ((System.ComponentModel.ISupportInitialize)(Ribbon)).EndInit();
                }
            }

            private void pDelegateEditors()
            {
                _DateVon.ButtonClick += pDateButtonClick;
                _DateBis.ButtonClick += pDateButtonClick;

                // If the new start is not before EndDate, "Datum bis" is moved to the start date.
                // EndDate is read again after that write. With "bis" showing the 12th and a new
                // start of the 15th, 15th < 13th fails, "bis" becomes the 15th and the interval is
                // 15th to 16th.
                _DateVon.EditValueChanged += delegate(object sender, EventArgs e)
                    {
                        if (_TimeIntervalChanging)
                            return;
                        try
                        {
                            _TimeIntervalChanging = true;

                            DateTime startDate = ((DateEdit)sender).DateTime;
                            if (!pIsValidInterval(startDate, EndDate))
                                _BarEditItemDateBis.EditValue = startDate;

                            TimeIntervalChanged(new TimeInterval(startDate, EndDate));
                        }
                        finally
                        {
                            _TimeIntervalChanging = false;
                        }
                    };
                // The picked end date plus one day gives the exclusive end. With start 10th and a
                // new end of the 8th, endDate is the 9th; 10th < 9th fails, so "von" becomes the
                // 8th and the interval is 8th to 9th.
                _DateBis.EditValueChanged += delegate(object sender, EventArgs e)
                    {
                        if (_TimeIntervalChanging)
                            return;
                        try
                        {
                            _TimeIntervalChanging = true;

                            DateTime endDate = ((DateEdit)sender).DateTime.AddDays(1);
                            if (!pIsValidInterval(StartDate, endDate))
                                _BarEditItemDateVon.EditValue = endDate.AddDays(-1);

                            TimeIntervalChanged(new TimeInterval(StartDate, endDate));
                        }
                        finally
                        {
                            _TimeIntervalChanging = false;
                        }
                    };

                // An entry whose value is not an LCResource is skipped by advancing SelectedIndex,
                // which raises this handler again for the next entry.
                _ComboResourcen.EditValueChanged += delegate(object sender, EventArgs e)
                    {
                        ImageComboBoxItem item = ((ImageComboBoxEdit)sender).SelectedItem as ImageComboBoxItem;
                        if (item != null)
                        {
                            LCResource tcres = item.Value as LCResource;
                            if (tcres == null)
                                ((ImageComboBoxEdit)sender).SelectedIndex++;
                            else
                                ResourceChanged(tcres.Oid);
                        }
                    };

                // Index 0 reports 1 page and index 1 reports 2 pages.
                _PagesPerWeek.SelectedIndexChanged += (sender, e) => PageCountChanged(((DevExpress.XtraEditors.ComboBoxEdit)sender).SelectedIndex + 1);
            }


            /// <summary>
            /// Returns 0 when no LCResource is selected.
            /// </summary>
            internal int GetVisibleResourceOid()
            { 
                LCResource selItem = _BarEditComboResourcen.EditValue as LCResource;
                if (selItem == null)
                    return 0;
                else
                    return selItem.Oid;
            }


            bool pIsValidInterval(DateTime start, DateTime end)
            {
                return (start < end);
            }
            internal DateTime StartDate
            {
                // An empty editor reads as DateTime.MinValue.
                get { return _BarEditItemDateVon.EditValue == null ? DateTime.MinValue : ((DateTime)_BarEditItemDateVon.EditValue); }
                set { _BarEditItemDateVon.EditValue = value; }
            }

            internal DateTime EndDate
            {
                // Returns the displayed inclusive date plus one day, and the setter subtracts that
                // day again. An empty editor yields MinValue plus one day.
                get { return (_BarEditItemDateBis.EditValue == null ? DateTime.MinValue : ((DateTime)_BarEditItemDateBis.EditValue)).AddDays(1); }
                set { _BarEditItemDateBis.EditValue = value.AddDays(-1); }
            }

            /// <summary>
            /// Write-only property: a value of 1 selects the one-page entry and any other value the
            /// two-page entry.
            /// </summary>
            internal int ColumnCount
            {
                set { 
                        if (value == 1)
                            _BarEditItemPagesPerWeek.EditValue = "1 Seite/Woche";
                        else
                            _BarEditItemPagesPerWeek.EditValue = "2 Seiten/Woche";
                }
            }

            /// <summary>
            /// Plus and Minus move the date by one day, and an empty editor jumps to today instead.
            /// Setting DateTime changes the editor value, which passes through the EditValueChanged
            /// handlers above and so updates the print interval.
            /// </summary>
            private void pDateButtonClick(object sender, ButtonPressedEventArgs e)
			{
                DateEdit pickupTime = sender as DateEdit;
                if (e.Button.Kind == ButtonPredefines.Plus)
                {
                    if (pickupTime.EditValue == null)
                        pickupTime.DateTime = DateTime.Today;
                    else
                        pickupTime.DateTime = pickupTime.DateTime.AddDays(1);
                }
                else if (e.Button.Kind == ButtonPredefines.Minus)
                {
                    if (pickupTime.EditValue == null)
                        pickupTime.DateTime = DateTime.Today;
                    else
                        pickupTime.DateTime = pickupTime.DateTime.AddDays(-1);
                }
            }
        }
        #endregion
    }
}
