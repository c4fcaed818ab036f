/*
 * Shows a print preview of the calendar in one of four report styles and lets the user switch
 * between them and pick a print colour scheme from the ribbon. On first show, pInitializeXO builds
 * a PrintMenuMinister, which creates the ribbon group. It hooks the minister's style-activation
 * event and colour-scheme callback, then calls ActivateFirst. That checks the item for the stored
 * style, and the item's CheckedChanged handler raises ReportActivated. pActivateReport creates
 * each preview control lazily, caches it per style, shows only that one and stores the choice in
 * the user setting. A static selected interval, shared by all instances, is taken from the
 * calendar scheduler by message on first request.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using drametro.ctrl;
using drametro.scheduler.desktop.Properties;
using DevExpress.Utils;
using DevExpress.Utils.Design;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Reporting;
using drametro.helper;

namespace drametro.scheduler.desktop
{
    public class ReportModule : BaseModule
    {
        /// <summary>
        /// Filled on the first read of ReportRibbonPage, so the page is added to the main ribbon
        /// only once.
        /// </summary>
        private RibbonPage _ReportRibbonPage = null;
        private PrintMenuMinister _PrintMenuMinister;
        /// <summary>
        /// Static, so one interval serves every ReportModule instance; Empty means it has not yet
        /// been taken from the scheduler.
        /// </summary>
        private static TimeInterval _SelectedInterval = TimeInterval.Empty;
        /// <summary>
        /// One preview control per style, filled by pActivateReport; controls stay in Controls and
        /// are only hidden when another style becomes active.
        /// </summary>
        private Dictionary<ReportStyles, Control> _ReportXOList = new Dictionary<ReportStyles, Control>();
        /// <summary>
        /// The preview currently shown; null until the first activation, which
        /// pPrintColorSchemaChanged checks before refreshing.
        /// </summary>
        private ReportPreviewControlBase _ActiveReport;


        /// <summary>
        /// Glyphs for the ribbon items; PrintMenuMinister looks them up by the keys set in
        /// InitializeComponent, so those keys must match.
        /// </summary>
        internal ImageCollection ImageCollection32x32;
        private IContainer components = null;

        public ReportModule()
        {
            InitializeComponent();
            BorderStyle = BorderStyle.None;
        }
        /// <summary>
        /// Lazily creates this module's page on MainRibbon with the caption from the resources and
        /// caches it in _ReportRibbonPage.
        /// </summary>
        public RibbonPage ReportRibbonPage
        {
            get
            {
                if (_ReportRibbonPage == null)
                    _ReportRibbonPage = MainRibbon.AddRibbonPage(Resources.ReportModule, this);
                return _ReportRibbonPage;
            }
        }
        /// <summary>
        /// The minister and its ribbon items are built only on the first show; later shows just
        /// re-display the ribbon pages the minister registered for this module.
        /// </summary>
        internal override void ShowModule(bool firstShow)
        {
            if (firstShow)
            {
                pInitializeXO();
            }
            _PrintMenuMinister.ShowRibbonPages();
            base.ShowModule(firstShow);
        }
        /// <summary>
        /// Hides this module's ribbon pages before the base class hides the module itself.
        /// </summary>
        public override void HideModule()
        {
            _PrintMenuMinister.HideRibbonPages();
            base.HideModule();
        }
        /// <summary>
        /// Order matters: the minister builds its ribbon items in its constructor, and the handlers
        /// are attached before ActivateFirst, whose check change raises ReportActivated; attaching
        /// later would leave no preview shown.
        /// </summary>
        private void pInitializeXO()
        {
            if (DesignTimeTools.IsDesignMode)
                return;

            _PrintMenuMinister = new PrintMenuMinister(this);
            _PrintMenuMinister.ReportActivated += new PrintMenuMinister.ActivateReportEvent(pActivateReport);
            // PrintColorSchemaChanged is a plain delegate field, so assignment replaces any
            // earlier handler rather than adding one.
            _PrintMenuMinister.PrintColorSchemaChanged = pPrintColorSchemaChanged;
            _PrintMenuMinister.ShowRibbonPages();

            _PrintMenuMinister.ActivateFirst();
        }
        /// <summary>
        /// Shows the preview for the requested style, creating and caching it on first request, and
        /// records the style in the user setting.
        /// </summary>
        private void pActivateReport(PrintMenuMinister.ActivateReportEventArgs e)
        {
            Control report;
            // When the style is not cached yet, TryGetValue leaves report null, which triggers
            // creation below.
            _ReportXOList.TryGetValue(e.ReportStyle, out report);
            if (report == null)
            {
                report = pCreateReportView(e.ReportStyle);
                _ReportXOList.Add(e.ReportStyle, report);
            }
            // Hides every cached view, including one just created, so that after the next lines
            // only the chosen view is visible.
            foreach (var xo in _ReportXOList)
            {
                xo.Value.Visible = false;
            }
            // Kept as ReportPreviewControlBase so a later colour-scheme change can refresh this
            // view.
            _ActiveReport = (ReportPreviewControlBase)report;
            report.Visible = true;

            // Storing the style lets ActivateFirst restore the same style on the next first show.
            LCSession.CurrentSession.UserSetting.ReportStyle = e.ReportStyle;
        }
        /// <summary>
        /// Maps a style to its preview control type, creates it, docks it to fill the module and
        /// adds it to Controls; any exception inside the try is caught and whatever reportview
        /// holds at that point is returned.
        /// </summary>
        private Control pCreateReportView(ReportStyles style)
        {
            object report = null;
            Control reportview = null;
            try
            {
                // For a style other than these four, report stays null.
                if (style == ReportStyles.Daily)
                    report = Activator.CreateInstance(typeof(PreviewControlDailyStyle));
                else if (style == ReportStyles.Weekly)
                    report = Activator.CreateInstance(typeof(PreviewControlWeeklyStyle));
                else if (style == ReportStyles.Monthly)
                    report = Activator.CreateInstance(typeof(PreviewControlMonthlyStyle));
                else if (style == ReportStyles.Trifold)
                    report = Activator.CreateInstance(typeof(PreviewControlTrifoldStyle));

                reportview = report as Control;
                reportview.Dock = DockStyle.Fill;

                Controls.Add(reportview);
            }
            catch (Exception)
            {
            }
            return reportview;
        }
        /// <summary>
        /// Returns the cached interval, asking the main scheduler for its selection only while the
        /// cache is Empty.
        /// </summary>
        public static TimeInterval GetSelectedInterval()
        {
            if (TimeInterval.Empty.Equals(_SelectedInterval))
            {
                // The message is distributed through MsgDirector; a recipient may fill in its
                // Scheduler property, otherwise it stays null.
                MsgSharedMainScheduler mss = new MsgSharedMainScheduler();
                MsgDirector.Msg.Distribute(mss);

                // Without the calendar module nobody answers: then today is taken, uncached, so the
                // scheduler is asked again next time.
                if (mss.Scheduler == null)
                    return new TimeInterval(DateTime.Today, DateTime.Today.AddDays(1));
                // From here on the cached value is returned and the scheduler is not asked again
                // until SetSelectedInterval replaces it.
                _SelectedInterval = mss.Scheduler.SelectedInterval;
            }
            return _SelectedInterval;
        }
        /// <summary>
        /// Empty intervals are ignored, so this method never clears the cache; once set, the
        /// scheduler is no longer queried.
        /// </summary>
        public static void SetSelectedInterval(TimeInterval selectedInterval)
        {
            if (!TimeInterval.Empty.Equals(selectedInterval))
            {
                _SelectedInterval = selectedInterval;
            }
        }
        /// <summary>
        /// The schema has already been stored in the user setting by pClickPrintColorSchema; this
        /// only asks the visible preview to rebuild itself.
        /// </summary>
        private void pPrintColorSchemaChanged(PrintColorSchema obj)
        {
            if (_ActiveReport != null)
                _ActiveReport.UpdateActiveReport();
        }
        /// <summary>
        /// components owns ImageCollection32x32, so the images are disposed with the module.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Registers the image keys that PrintMenuMinister uses to look up glyphs for the style and
        /// colour items.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportModule));
            this.ImageCollection32x32 = new DevExpress.Utils.ImageCollection(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ImageCollection32x32)).BeginInit();
            this.SuspendLayout();
            // 
            // ImageCollection32x32
            // 
            this.ImageCollection32x32.ImageSize = new System.Drawing.Size(32, 32);
            this.ImageCollection32x32.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("ImageCollection32x32.ImageStream")));
            this.ImageCollection32x32.Images.SetKeyName(0, "PrintColorSchemas");
            this.ImageCollection32x32.Images.SetKeyName(1, "ReportDayOnePage");
            this.ImageCollection32x32.Images.SetKeyName(2, "ReportWeekOnePage");
            this.ImageCollection32x32.Images.SetKeyName(3, "ReportMonthOnePage");
            this.ImageCollection32x32.Images.SetKeyName(4, "ReportTrifold");
            // 
            // XOPrintScheduler
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "XOPrintScheduler";
            this.Size = new System.Drawing.Size(842, 543);
            ((System.ComponentModel.ISupportInitialize)(this.ImageCollection32x32)).EndInit();
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Builds and owns the ribbon items for report styles and print colours, keeps the four
        /// style items mutually exclusive, reports style choices through ReportActivated and colour
        /// choices through PrintColorSchemaChanged.
        /// </summary>
        private class PrintMenuMinister : IDisposable
        {
            #region Ctors and Dtor
            /// <summary>
            /// The ribbon group is built right away, so the owner's MainRibbon and
            /// ImageCollection32x32 must already exist, as they do once the ReportModule
            /// constructor has run InitializeComponent.
            /// </summary>
            public PrintMenuMinister(ReportModule owner)
            {
                _Owner = owner;
                _Ribbon = owner.MainRibbon;
                pCreateRibbonPageGroups();
            }
            #endregion
            #region Fields and Props
            private MainRibbon _Ribbon;
            private ReportModule _Owner;
            private BarCheckItem _SwitchToDayStyleItem;
            private BarCheckItem _SwitchToWeekStyleItem;
            private BarCheckItem _SwitchToMonthStyleItem;
            private BarCheckItem _SwitchToTrifoldStyleItem;

            /// <summary>
            /// Reentrancy guard: unchecking the other items inside the handler raises
            /// CheckedChanged again, and this flag makes those nested calls return at once.
            /// </summary>
            private bool _ReportStyleChecking;
            #endregion

            internal void ShowRibbonPages()
            {
                _Ribbon.ShowMyRibbonPages(_Owner);
            }

            internal void HideRibbonPages()
            {
                _Ribbon.HideMyRibbonPages(_Owner);
            }

            #region Dispose
            /// <summary>
            /// Only drops the references to the ribbon and owner; the created items and their
            /// handlers stay on the ribbon.
            /// </summary>
            public void Dispose()
            {
                _Ribbon = null;
                _Owner = null;
            }
            #endregion
            #region Ribbon Menu Group
            /// <summary>
            /// BeginInit and EndInit bracket all item creation, with EndInit in finally so the
            /// ribbon leaves init mode even if creation throws.
            /// </summary>
            private void pCreateRibbonPageGroups()
            {
                _Ribbon.BeginInit();
                try
                {
                    // Reading ReportRibbonPage creates the owner's page if it does not exist yet.
                    RibbonPageGroup reportStyleGroup = _Ribbon.AddRibbonPageGroup(_Owner.ReportRibbonPage, "Druckstile");

                    _SwitchToDayStyleItem = new BarCheckItem()
                    {
                        Caption = "Tages\nformat",
                        Glyph = _Owner.ImageCollection32x32.Images["ReportDayOnePage"],
                        RibbonStyle = RibbonItemStyles.Large,
                        Hint = "Ausdruck des Kalenders in einem Tageskalenderformat",
                    };
                    _SwitchToDayStyleItem.CheckedChanged += new ItemClickEventHandler(pReportStyleCheckedChanged);


                    _SwitchToWeekStyleItem = new BarCheckItem()
                    {
                        Caption = "Wochen\nformat",
                        Glyph = _Owner.ImageCollection32x32.Images["ReportWeekOnePage"],
                        RibbonStyle = RibbonItemStyles.Large,
                        Hint = "Ausdruck des Kalenders in einem Wochenagendaformat",
                    };
                    _SwitchToWeekStyleItem.CheckedChanged += new ItemClickEventHandler(pReportStyleCheckedChanged);


                    _SwitchToMonthStyleItem = new BarCheckItem()
                    {
                        Caption = "Monat\nformat",
                        Glyph = _Owner.ImageCollection32x32.Images["ReportMonthOnePage"],
                        RibbonStyle = RibbonItemStyles.Large,
                        Hint = "Ausdruck des Kalenders in einem Monatsformat",
                    };
                    _SwitchToMonthStyleItem.CheckedChanged += new ItemClickEventHandler(pReportStyleCheckedChanged);

                    _SwitchToTrifoldStyleItem = new BarCheckItem()
                    {
                        Caption = "Drei\nteilung",
                        Glyph = _Owner.ImageCollection32x32.Images["ReportTrifold"],
                        RibbonStyle = RibbonItemStyles.Large,
                        Hint = "Ausdruck des Kalenders in einem Kombi-Format",
                    };
                    _SwitchToTrifoldStyleItem.CheckedChanged += new ItemClickEventHandler(pReportStyleCheckedChanged);

                    _Ribbon.AddBarItemToRibbonPageGroup(reportStyleGroup, _SwitchToDayStyleItem);
                    _Ribbon.AddBarItemToRibbonPageGroup(reportStyleGroup, _SwitchToWeekStyleItem);
                    _Ribbon.AddBarItemToRibbonPageGroup(reportStyleGroup, _SwitchToMonthStyleItem);
                    _Ribbon.AddBarItemToRibbonPageGroup(reportStyleGroup, _SwitchToTrifoldStyleItem);

                    BarSubItem subitem = new BarSubItem()
                    {
                        Caption = "Druck\nfarbe",
                        RibbonStyle = RibbonItemStyles.Large,
                        Glyph = _Owner.ImageCollection32x32.Images["PrintColorSchemas"],
                        Hint = "Drucken mit und ohne Farbe",
                    };
                    // Each time the colour menu opens, every colour item is re-checked from the
                    // stored setting, so exactly the item matching the saved schema shows as
                    // checked.
                    subitem.Popup += new EventHandler((s, e) =>
                    {
                        BarSubItem bar = s as BarSubItem;
                        if (bar == null)
                            return;

                        foreach (BarItemLink item in bar.ItemLinks)
                        {
                            CheckBarItemWithPrintColorSchema cbar = item.Item as CheckBarItemWithPrintColorSchema;
                            if (cbar != null)
                                cbar.Checked = (int)cbar.PrintColorSchema == LCSession.CurrentSession.UserSetting.ReportPrintColorSchema;
                        }
                    });

                    var childItemColor = new CheckBarItemWithPrintColorSchema(PrintColorSchema.FullColor)
                    {
                        Caption = "Farbig"
                    };
                    childItemColor.ItemClick += new ItemClickEventHandler(pClickPrintColorSchema);
                    subitem.ItemLinks.Add(childItemColor);

                    var childItemMono = new CheckBarItemWithPrintColorSchema(PrintColorSchema.GrayScale)
                    {
                        Caption = "Graustufen"
                    };
                    childItemMono.ItemClick += new ItemClickEventHandler(pClickPrintColorSchema);
                    subitem.ItemLinks.Add(childItemMono);

                    var childItemBW = new CheckBarItemWithPrintColorSchema(PrintColorSchema.BlackAndWhite)
                    {
                        Caption = "Schwarz/weiß"
                    };
                    childItemBW.ItemClick += new ItemClickEventHandler(pClickPrintColorSchema);
                    subitem.ItemLinks.Add(childItemBW);

                    _Ribbon.AddBarItemToRibbonPageGroup(reportStyleGroup, subitem);
                }
                finally
                {
                    _Ribbon.EndInit();
                }
            }

            #endregion
            #region Inintializing
            /// <summary>
            /// Checking the item for the saved style fires its CheckedChanged handler, which raises
            /// ReportActivated and shows that preview; a style outside the four throws
            /// InvalidOperationException naming the value.
            /// </summary>
            internal void ActivateFirst()
            {
                switch (LCSession.CurrentSession.UserSetting.ReportStyle)
                {
                    case ReportStyles.Daily:
                        _SwitchToDayStyleItem.Checked = true;
                        break;
                    case ReportStyles.Weekly:
                        _SwitchToWeekStyleItem.Checked = true;
                        break;
                    case ReportStyles.Monthly:
                        _SwitchToMonthStyleItem.Checked = true;
                        break;
                    case ReportStyles.Trifold:
                        _SwitchToTrifoldStyleItem.Checked = true;
                        break;
                    default:
                        throw new InvalidOperationException(LCSession.CurrentSession.UserSetting.ReportStyle.ToString());
                }
            }

            #endregion
            #region Events
            /// <summary>
            /// Keeps exactly one style item checked and raises ReportActivated for the newly
            /// checked one. Example: clicking the already checked Weekly unchecks it, so the
            /// handler re-checks it and returns without raising. Clicking Daily checks it, clears
            /// the other three, whose nested events return because of the guard, and raises Daily.
            /// </summary>
            private void pReportStyleCheckedChanged(object sender, ItemClickEventArgs e)
            {
                if (_ReportStyleChecking)
                    return;
                try
                {
                    _ReportStyleChecking = true;

                    BarCheckItem bar = sender as BarCheckItem;
                    // Re-checking the clicked item keeps one style always selected; the guard
                    // stops this change from re-entering the handler.
                    if (!bar.Checked)
                    {
                        bar.Checked = true;
                        return;
                    }
                    if (_SwitchToDayStyleItem.Equals(bar))
                    {
                        _SwitchToWeekStyleItem.Checked = false;
                        _SwitchToMonthStyleItem.Checked = false;
                        _SwitchToTrifoldStyleItem.Checked = false;

                        pRaiseActivateReportEvent(new ActivateReportEventArgs(ReportStyles.Daily));
                    }
                    else if (_SwitchToWeekStyleItem.Equals(bar))
                    {
                        _SwitchToDayStyleItem.Checked = false;
                        _SwitchToMonthStyleItem.Checked = false;
                        _SwitchToTrifoldStyleItem.Checked = false;

                        pRaiseActivateReportEvent(new ActivateReportEventArgs(ReportStyles.Weekly));
                    }
                    else if (_SwitchToMonthStyleItem.Equals(bar))
                    {
                        _SwitchToDayStyleItem.Checked = false;
                        _SwitchToWeekStyleItem.Checked = false;
                        _SwitchToTrifoldStyleItem.Checked = false;

                        pRaiseActivateReportEvent(new ActivateReportEventArgs(ReportStyles.Monthly));
                    }
                    else if (_SwitchToTrifoldStyleItem.Equals(bar))
                    {
                        _SwitchToDayStyleItem.Checked = false;
                        _SwitchToWeekStyleItem.Checked = false;
                        _SwitchToMonthStyleItem.Checked = false;

                        pRaiseActivateReportEvent(new ActivateReportEventArgs(ReportStyles.Trifold));
                    }
                }
                finally
                {
                    _ReportStyleChecking = false;
                }
            }
            /// <summary>
            /// Raises only when at least one subscriber is attached.
            /// </summary>
            private void pRaiseActivateReportEvent(ActivateReportEventArgs e)
            {
                if (_ActivateReportEvent != null)
                    _ActivateReportEvent(e);
            }
            internal delegate void ActivateReportEvent(ActivateReportEventArgs e);
            /// <summary>
            /// Carries the style whose preview should be shown; the field is readonly and set once
            /// in the constructor.
            /// </summary>
            internal sealed class ActivateReportEventArgs : EventArgs
            {
                public readonly ReportStyles ReportStyle;
                internal ActivateReportEventArgs(ReportStyles style)
                {
                    ReportStyle = style;
                }
            }
            /// <summary>
            /// A check item that remembers which colour schema it selects, read by the popup
            /// handler and by pClickPrintColorSchema.
            /// </summary>
            private class CheckBarItemWithPrintColorSchema : BarCheckItem
            {
                public CheckBarItemWithPrintColorSchema(PrintColorSchema printColorSchema)
                {
                    this.PrintColorSchema = printColorSchema;
                }
                public PrintColorSchema PrintColorSchema { get; private set; }
            }
            /// <summary>
            /// Stores the clicked item's schema in the user setting as an int, then passes the
            /// schema to the owner through PrintColorSchemaChanged.
            /// </summary>
            private void pClickPrintColorSchema(object sender, ItemClickEventArgs e)
            {
                CheckBarItemWithPrintColorSchema myitem = (CheckBarItemWithPrintColorSchema)e.Item;
                LCSession.CurrentSession.UserSetting.ReportPrintColorSchema = (int)myitem.PrintColorSchema;
                PrintColorSchemaChanged(myitem.PrintColorSchema);
            }
            #endregion
            #region Event Subscription
            /// <summary>
            /// Backing delegate for ReportActivated; the explicit add and remove accessors combine
            /// handlers into it, and pRaiseActivateReportEvent invokes it.
            /// </summary>
            private ActivateReportEvent _ActivateReportEvent;
            internal event ActivateReportEvent ReportActivated
            {
                add { _ActivateReportEvent += value; }
                remove { _ActivateReportEvent -= value; }
            }
            #endregion
            /// <summary>
            /// Assigned by the owner in pInitializeXO and called on each colour click.
            /// </summary>
            internal Action<PrintColorSchema> PrintColorSchemaChanged;
        }
    }
}
