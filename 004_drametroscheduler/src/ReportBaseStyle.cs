/*
 * Base class for scheduler reports. It names each report after its concrete type, exposes the
 * storage behind the print adapter, and carries a CustomDrawAppointment event that subclasses
 * raise.
 */
using System.ComponentModel;
using DevExpress.XtraReports.UI;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Reporting;

namespace drametro.scheduler {
	public abstract class ReportBaseStyle : XtraSchedulerReport {
		#region Fields.
		BaseReportAppointmentDrawer _BaseReportAppointmentDrawer;
		#endregion

		#region Construction.
		protected ReportBaseStyle() {
			this.Name = GetType().Name;

			this._BaseReportAppointmentDrawer = new BaseReportAppointmentDrawer(this);
		}
		#endregion

		public ISchedulerStorageBase Storage {
			// Fails if SchedulerAdapter is unset or is not a SchedulerStoragePrintAdapter.
			get { return ((SchedulerStoragePrintAdapter)SchedulerAdapter).SchedulerStorage; }
		}

		#region CustomDrawAppointment event
		CustomDrawObjectEventHandler _CustomDrawAppointment;

		[Category("Events")]
		public event CustomDrawObjectEventHandler CustomDrawAppointment {
			add { _CustomDrawAppointment += value; }
			remove { _CustomDrawAppointment -= value; }
		}
		protected void RaiseCustomDrawAppointment(object sender, CustomDrawObjectEventArgs e) {
			// Does nothing when no handler is attached.
			if (_CustomDrawAppointment != null)
				_CustomDrawAppointment(sender, e);
		}
		#endregion
	}
}
