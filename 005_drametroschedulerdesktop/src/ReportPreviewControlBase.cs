using System;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraPrinting.Control;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Reporting;
using drametro.ctrl;

namespace drametro.scheduler.desktop
{
    /// <summary>
    /// Base of the print previews of the ReportModule: a caption panel above the preview of the
    /// report the subclass creates. The report prints the appointments of the calendar's storage;
    /// UpdateActiveReport hands it the subclass's settings and the user's print colours and builds
    /// its pages anew. The first build runs once the subclass has set its values in OnFirstLoad.
    /// </summary>
    public abstract class ReportPreviewControlBase : XtraUserControl
    {
        protected PanelControl pnlCaption;
        protected PrintControl PrintControl;

        private XtraSchedulerReport _Report;
        private SchedulerStoragePrintAdapter _StoragePrintAdapter;
        private bool _Loaded;

        protected ReportPreviewControlBase()
        {
            pnlCaption = new PanelControl { Dock = DockStyle.Top, Name = "pnlCaption" };
            PrintControl = new PrintControl { Dock = DockStyle.Fill, Name = "PrintControl" };
            Controls.Add(PrintControl);
            Controls.Add(pnlCaption);
        }

        /// <summary>
        /// While set, UpdateActiveReport does nothing (the subclass fills several values at once).
        /// </summary>
        protected bool PreventUpdate { get; set; }

        protected abstract XtraSchedulerReport CreateReportInstance();

        /// <summary>
        /// Created on first use; the preview shows its pages.
        /// </summary>
        public XtraSchedulerReport Report
        {
            get
            {
                if (_Report == null)
                {
                    _Report = CreateReportInstance();
                    PrintControl.PrintingSystem = _Report.PrintingSystem;
                }
                return _Report;
            }
        }

        /// <summary>
        /// The report's data: the appointments of SchedulerMinister's storage in the interval the
        /// subclass sets; OnValidateResources picks the resources printed.
        /// </summary>
        protected SchedulerPrintAdapter StoragePrintAdapter
        {
            get
            {
                if (_StoragePrintAdapter == null)
                {
                    _StoragePrintAdapter = new SchedulerStoragePrintAdapter(SchedulerMinister.TK.Storage);
                    _StoragePrintAdapter.ValidateResources += (s, e) => OnValidateResources(e.Resources);
                }
                return _StoragePrintAdapter;
            }
        }

        /// <summary>
        /// The ribbon of the main window and the page of the ReportModule this preview lies on.
        /// </summary>
        internal MainRibbon RibbonControl => (FindForm() as MainForm)?.Ribbon;

        public RibbonPage ReportRibbonPage => ((ReportModule)Parent).ReportRibbonPage;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (_Loaded)
                return;
            _Loaded = true;
            UpdateActiveReport();
        }

        public void UpdateActiveReport()
        {
            if (PreventUpdate)
                return;
            XtraSchedulerReport report = Report;
            UpdateReportProperties(report);
            report.PrintColorSchema = (PrintColorSchema)LCSession.CurrentSession.UserSetting.ReportPrintColorSchema;
            report.CreateDocument();
        }

        protected virtual void UpdateReportProperties(XtraSchedulerReport report)
        {
            report.SchedulerAdapter = StoragePrintAdapter;
        }

        /// <summary>
        /// The resources about to be printed; a subclass removes those it does not print.
        /// </summary>
        protected virtual void OnValidateResources(ResourceBaseCollection resources)
        {
        }
    }
}
