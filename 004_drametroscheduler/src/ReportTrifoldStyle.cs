using DevExpress.XtraReports.UI;
using DevExpress.XtraScheduler.Reporting;

namespace drametro.scheduler {
	/// <summary>
	/// Calendar print in three parts: a landscape page in three columns that list the days of the week with their
	/// appointments, for one therapist or room; the week fills ColumnCount pages.
	/// </summary>
	public class ReportTrifoldStyle : ReportBaseStyle {
		#region Fields.
		ReportWeekView _WeekView;
		FullWeek _Week;
		#endregion

		#region Construction.
		public ReportTrifoldStyle() {
			InitializeComponent();
		}
		#endregion

		/// <summary>
		/// The pages one week is printed on (1 or 2).
		/// </summary>
		public int ColumnCount {
			get { return _WeekView.WeekPageCount; }
			set { _WeekView.WeekPageCount = value; }
		}

		void InitializeComponent() {
			Landscape = true;
			_WeekView = new ReportWeekView { WeekPageCount = 1, VisibleResourceCount = 1 };
			_Week = new FullWeek { View = _WeekView, ColumnCount = 3, Width = 1080 };
			_Week.CustomDrawAppointment += RaiseCustomDrawAppointment;

			DetailBand detail = new DetailBand();
			detail.Controls.Add(_Week);
			Bands.Add(detail);
			Views.Add(_WeekView);
		}
	}
}
