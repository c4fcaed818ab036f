using System;
using DevExpress.XtraReports.UI;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Reporting;

namespace drametro.scheduler.desktop
{
    /// <summary>
    /// Print preview in a month format: the month that holds the report module's selected
    /// interval, one landscape page with the appointments of all therapists and rooms.
    /// </summary>
    public class PreviewControlMonthlyStyle : PreviewControlPeriodStyle
    {
        public PreviewControlMonthlyStyle() : base("Kalenderdruck im Monatsformat")
        {
        }

        protected override XtraSchedulerReport CreateReportInstance() => new ReportMonthlyStyle();

        protected override TimeInterval GetPrintInterval(DateTime selectedStart)
        {
            DateTime month = new DateTime(selectedStart.Year, selectedStart.Month, 1);
            return new TimeInterval(month, month.AddMonths(1));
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
