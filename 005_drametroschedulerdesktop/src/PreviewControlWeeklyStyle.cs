using System;
using DevExpress.XtraReports.UI;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Reporting;
using drametro.helper;

namespace drametro.scheduler.desktop
{
    /// <summary>
    /// Print preview in a week agenda format: the calendar week that holds the report module's
    /// selected interval, one page with the appointments of all therapists and rooms.
    /// </summary>
    public class PreviewControlWeeklyStyle : PreviewControlPeriodStyle
    {
        public PreviewControlWeeklyStyle() : base("Kalenderdruck im Wochenformat")
        {
        }

        protected override XtraSchedulerReport CreateReportInstance() => new ReportWeeklyStyle();

        protected override TimeInterval GetPrintInterval(DateTime selectedStart)
        {
            CalendarWeek week = DateTimeHelper.CalendarWeekEU(selectedStart);
            return new TimeInterval(week.StartDate, week.EndDate.AddDays(1));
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
