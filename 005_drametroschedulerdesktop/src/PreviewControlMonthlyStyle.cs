using System;
using DevExpress.XtraEditors;
using DevExpress.XtraReports.UI;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Reporting;

namespace drametro.scheduler.desktop
{
    /// <summary>
    /// Print preview in a month format: the month that holds the report module's selected
    /// interval, one landscape page with the appointments of all therapists and rooms. Shown again,
    /// it follows the interval another preview has chosen meanwhile.
    /// </summary>
    public class PreviewControlMonthlyStyle : ReportPreviewControlBase
    {
        LabelControl _LabelCaption;
        TimeInterval _PrintInterval = TimeInterval.Empty;

        public PreviewControlMonthlyStyle()
        {
            _LabelCaption = new LabelControl { Location = new System.Drawing.Point(12, 8), Size = new System.Drawing.Size(400, 24), Text = "Kalenderdruck im Monatsformat" };
            _LabelCaption.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            pnlCaption.Height = 43;
            pnlCaption.Controls.Add(_LabelCaption);
        }

        protected override XtraSchedulerReport CreateReportInstance() => new ReportMonthlyStyle();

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
            DateTime start = ReportModule.GetSelectedInterval().Start;
            DateTime month = new DateTime(start.Year, start.Month, 1);
            _PrintInterval = new TimeInterval(month, month.AddMonths(1));
        }

        protected override void UpdateReportProperties(XtraSchedulerReport report)
        {
            ((SchedulerPrintAdapter)StoragePrintAdapter).TimeInterval = _PrintInterval;
            base.UpdateReportProperties(report);
        }

        /// <summary>
        /// A landscape page per month with all therapists and rooms, a row per week.
        /// </summary>
        class ReportMonthlyStyle : ReportBaseStyle
        {
            public ReportMonthlyStyle()
            {
                Landscape = true;
                var view = new ReportMonthView { VisibleResourceCount = 0 };
                var month = new HorizontalWeek { View = view, Width = 1080 };
                month.CustomDrawAppointment += RaiseCustomDrawAppointment;
                var detail = new DetailBand();
                detail.Controls.Add(month);
                Bands.Add(detail);
                Views.Add(view);
            }
        }
    }
}
