using System;
using DevExpress.XtraReports.UI;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Reporting;

namespace drametro.scheduler {
	/// <summary>
	/// Calendar print in a daily format: the days as columns of time cells for VisibleResourceCount therapists or
	/// rooms, VisibleDayCount days a page; the appointments are drawn by the BaseReportAppointmentDrawer.
	/// </summary>
	public class ReportDailyStyle : ReportBaseStyle {
		#region Fields.
		ReportDayView _DayView;
		DayViewTimeCells _TimeCells;
		#endregion

		#region Construction.
		public ReportDailyStyle() {
			InitializeComponent();
		}
		#endregion

		#region Properties.
		public TimeOfDayInterval VisibleTime {
			get { return _TimeCells.VisibleTime; }
			set { _TimeCells.VisibleTime = value; }
		}

		public TimeSpan TimeScale {
			get { return _TimeCells.TimeScale; }
			set { _TimeCells.TimeScale = value; }
		}

		public int VisibleDayCount {
			get { return _DayView.VisibleDayCount; }
			set { _DayView.VisibleDayCount = value; }
		}

		public int VisibleResourceCount {
			get { return _DayView.VisibleResourceCount; }
			set { _DayView.VisibleResourceCount = value; }
		}

		/// <summary>
		/// Appointments outside VisibleTime are printed too, in the cells below the day columns.
		/// </summary>
		public bool PrintAllAppointments {
			get { return _TimeCells.ExtraCells.Visible; }
			set { _TimeCells.ExtraCells.Visible = value; }
		}
		#endregion

		void InitializeComponent() {
			_DayView = new ReportDayView { VisibleDayCount = 1, VisibleResourceCount = 1 };
			_TimeCells = new DayViewTimeCells {
				View = _DayView,
				VisibleTime = new TimeOfDayInterval(TimeSpan.FromHours(7), TimeSpan.FromHours(19)),
				TimeScale = TimeSpan.FromMinutes(30),
				Width = 750
			};
			_TimeCells.CustomDrawAppointment += RaiseCustomDrawAppointment;

			DetailBand detail = new DetailBand();
			detail.Controls.Add(_TimeCells);
			Bands.Add(detail);
			Views.Add(_DayView);
		}
	}
}
