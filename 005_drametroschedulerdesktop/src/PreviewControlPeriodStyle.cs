using System;
using DevExpress.XtraEditors;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Reporting;

namespace drametro.scheduler.desktop
{
    /// <summary>
    /// Common part of the weekly and the monthly print preview: a caption and one period (the week or the month
    /// that holds the report module's selected interval) with the appointments of all therapists and rooms.
    /// Shown again, it follows the interval another preview has chosen meanwhile.
    /// </summary>
    public abstract class PreviewControlPeriodStyle : ReportPreviewControlBase
    {
        LabelControl _LabelCaption;
        TimeInterval _PrintInterval = TimeInterval.Empty;

        protected PreviewControlPeriodStyle(string caption)
        {
            _LabelCaption = new LabelControl { Location = new System.Drawing.Point(12, 8), Size = new System.Drawing.Size(400, 24), Text = caption };
            _LabelCaption.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            pnlCaption.Height = 43;
            pnlCaption.Controls.Add(_LabelCaption);
        }

        /// <summary>The period to print for the report module's selected start.</summary>
        protected abstract TimeInterval GetPrintInterval(DateTime selectedStart);

        protected override void OnFirstLoad()
        {
            base.OnFirstLoad();
            pTakeSelectedInterval();
            PrintControl.SetPageView(1, 1);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Before the first load there is no interval yet; OnFirstLoad takes it.
            if (!Visible || TimeInterval.Empty.Equals(_PrintInterval))
                return;
            TimeInterval shown = _PrintInterval;
            pTakeSelectedInterval();
            if (!shown.Equals(_PrintInterval))
                UpdateActiveReport();
        }

        void pTakeSelectedInterval()
        {
            _PrintInterval = GetPrintInterval(ReportModule.GetSelectedInterval().Start);
        }

        protected override void UpdateReportProperties(XtraSchedulerReport report)
        {
            ((SchedulerPrintAdapter)StoragePrintAdapter).TimeInterval = _PrintInterval;
            base.UpdateReportProperties(report);
        }
    }
}
