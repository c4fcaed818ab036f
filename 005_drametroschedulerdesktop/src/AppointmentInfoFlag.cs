/*
 * Draws a flag above the appointment being dragged or resized on a scheduler, listing the messages
 * of the latest appointment check. The caller sets DraggedOrSizedAppointment, which discards any
 * earlier check info, and then passes the check results to SetInformation. On every PaintEx of the
 * scheduler, the handler finds the on-screen piece of that appointment nearest the mouse and hands
 * its bounds to PaintAppointmentCheckInfo. Nothing is drawn until both an appointment and check
 * info are present.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Drawing;

namespace drametro.scheduler.desktop {
	using Appointment = DevExpress.XtraScheduler.Appointment;

	internal class AppointmentInfoFlag {

		SchedulerControl _Scheduler;
		// The appointment that is currently dragged
		Appointment _DraggedOrSizedAppointment;
		AppointmentCheckInfo _AppointmentCheckInfo;

		// ctor
		public AppointmentInfoFlag(SchedulerControl scheduler) {
			_Scheduler = scheduler;
			// The handler stays attached for the life of this object; no code here detaches it.
			_Scheduler.PaintEx += pSchedulerPaint;
		}

		/// <summary> // Set dragged appointment
		/// </summary>
		public Appointment DraggedOrSizedAppointment {
			get { return _DraggedOrSizedAppointment; }
			set {
				_DraggedOrSizedAppointment = value;
				// Clearing the check info hides the flag until SetInformation is called for the
				// new appointment, so the setter must run first and SetInformation second.
				_AppointmentCheckInfo = null;
			}
		}

		public void SetInformation(AppointmentCheckResults checkResult) {
			// Pairs the results with whichever appointment is current at the time of the call.
			_AppointmentCheckInfo = new AppointmentCheckInfo(checkResult, _DraggedOrSizedAppointment);
		}

		/// <summary> // Paint onto scheduler using flag
		/// </summary>
		void pSchedulerPaint(object sender, SchedulerControlPaintEventArgs e) {
			if (DraggedOrSizedAppointment == null || _AppointmentCheckInfo == null) return;

			try {
				Rectangle selRect = Rectangle.Empty;
				// Starting with the full control width lets any piece whose centre lies nearer
				// than that win.
				int minHorizDist = _Scheduler.Width;
				Point cursorPos = _Scheduler.PointToClient(Cursor.Position); // in prinzip die Maus. Dessen Position bei Druck auf die Printer-Option umgesetzt wird.

				// Paint onto current dragged or sized appointment
				IEnumerable<AppointmentViewInfo> appointmentViewInfos = _Scheduler.ActiveView.ViewInfo.GetAllAppointmentViewInfos();

				// An appointment spanning several days or resources has several view infos. A
				// piece under the mouse wins at once; otherwise the piece whose horizontal centre
				// is nearest the mouse wins. With the mouse at x=300 and pieces centred at 250 and
				// 420, the distances are 50 and 120, so the first is chosen.
				foreach (AppointmentViewInfo info in appointmentViewInfos) {
					if (info.Appointment.Equals(DraggedOrSizedAppointment)) {
						Rectangle apptBounds = info.GetVisualBounds();

						// Test for being inhert the appointment's bounds
						if (apptBounds.Contains(cursorPos)) {
							selRect = apptBounds;
							break;
						}

						// Test for to be the closest appointment
						int dist = Math.Abs(cursorPos.X - (apptBounds.Left + apptBounds.Width / 2));

						if (dist < minHorizDist) {
							minHorizDist = dist;
							selRect = apptBounds;
						}
					}
				}
				if (!selRect.Equals(Rectangle.Empty))
					PaintAppointmentCheckInfo(e, _Scheduler, _AppointmentCheckInfo, selRect);
			} catch (Exception ex) {
				// Errors only go to the debug output, so a failing flag never stops the scheduler
				// from painting.
				Debug.Print(ex.Message);
			}
		}

		public static void PaintAppointmentCheckInfo(SchedulerControlPaintEventArgs e, SchedulerControl scheduler, AppointmentCheckInfo checkInfo, Rectangle selRect) {
			// The width is the widest message but at least 140, plus 20 padding. Each line gets
			// the height of "X" plus 2, so three lines of height 13 give 45 pixels.
			int totalWidth = 140;
			foreach (string msg in checkInfo) {
				var s = e.Cache.CalcTextSize(msg, scheduler.Font);
				int width = (int)s.Width;
				if (width > totalWidth) totalWidth = width;
			}
			totalWidth += 20;
			int height = checkInfo.Count * ((int)e.Cache.CalcTextSize("X", scheduler.Font).Height + 2);
			int arrowHeight = 10; // Let flag apear 10 pixel above appointment

			Point arrowPoint = new Point(selRect.Left + selRect.Width / 2, selRect.Top);

			// The flag is centred on the appointment's top edge and raised by its own height plus
			// 10, so its bottom sits 10 pixels above the appointment.
			var rect = new Rectangle(arrowPoint.X - totalWidth / 2, arrowPoint.Y - arrowHeight - height, totalWidth, height);

			// Paint background black - as border
			e.Cache.FillRectangle(Brushes.Black, rect);
			// Shrinking by one pixel after the black fill leaves a one-pixel black border.
			rect.Inflate(-1, -1);
			// Paint flag
			if (checkInfo.Severity == ValidationSeverity.InValid || checkInfo.Severity == ValidationSeverity.Warning)
				e.Cache.FillRectangle(Brushes.Red, rect);
			else
				e.Cache.FillRectangle(Brushes.LightYellow, rect);

			StringFormat format = new StringFormat(StringFormat.GenericTypographic) { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
			// Put information into flag
			e.Cache.DrawString(checkInfo.Join(Environment.NewLine), scheduler.Font, Brushes.Black, rect, format);
		}

		public override string ToString() {
			return helper.String.IfNull(_AppointmentCheckInfo);
		}
	}
}
