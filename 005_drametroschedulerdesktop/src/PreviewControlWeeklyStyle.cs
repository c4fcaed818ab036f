using System;
using DevExpress.XtraEditors;
using DevExpress.XtraReports.UI;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Reporting;
using drametro.helper;

namespace drametro.scheduler.desktop
{
    /// <summary>
    /// Print preview in a week agenda format: the calendar week that holds the report module's
    /// selected interval, one page with the appointments of all therapists and rooms. Shown again,
    /// it follows the interval another preview has chosen meanwhile.
    /// </summary>
    public class PreviewControlWeeklyStyle : ReportPreviewControlBase
    {
        LabelControl _LabelCaption;
        TimeInterval _PrintInterval = TimeInterval.Empty;

        public PreviewControlWeeklyStyle()
        {
            _LabelCaption = new LabelControl { Location = new System.Drawing.Point(12, 8), Size = new System.Drawing.Size(400, 24), Text = "Kalenderdruck im Wochenformat" };
            _LabelCaption.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            pnlCaption.Height = 43;
            pnlCaption.Controls.Add(_LabelCaption);
        }

        protected override XtraSchedulerReport CreateReportInstance() => new ReportWeeklyStyle();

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
            CalendarWeek week = DateTimeHelper.CalendarWeekEU(ReportModule.GetSelectedInterval().Start);
            _PrintInterval = new TimeInterval(week.StartDate, week.EndDate.AddDays(1));
        }

        protected override void UpdateReportProperties(XtraSchedulerReport report)
        {
            ((SchedulerPrintAdapter)StoragePrintAdapter).TimeInterval = _PrintInterval;
            base.UpdateReportProperties(report);
        }

        /// <summary>
        /// A page per week with all therapists and rooms, the days in two columns.
        /// </summary>
        class ReportWeeklyStyle : ReportBaseStyle
        {
            public ReportWeeklyStyle()
            {
                var view = new ReportWeekView { VisibleResourceCount = 0 };
                var week = new FullWeek { View = view, ColumnCount = 2, Width = 750 };
                week.CustomDrawAppointment += RaiseCustomDrawAppointment;
                var detail = new DetailBand();
                detail.Controls.Add(week);
                Bands.Add(detail);
                Views.Add(view);
            }
        }
    }
}
