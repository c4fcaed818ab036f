/*
 * Takes over how appointments look in a DesktopScheduler. The constructor hooks two scheduler
 * events and Dispose unhooks them. The display-text handler blanks the caption and hides the start
 * and end times, so the default painter adds no text of its own. The custom-draw handler then
 * paints, in this order: a status strip, a selection frame, a resource icon, the patient name,
 * time and subject lines, and a location label. Patient names come from the LCAppointment source
 * object when there is one, otherwise from a message lookup keyed by a custom field.
 */
using drametro.ctrl;
using drametro.helper;
using DevExpress.Utils;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Drawing;
using DevExpress.XtraScheduler.Native;
using System;
using System.Drawing;

namespace drametro.scheduler.desktop {
    using Appointment = DevExpress.XtraScheduler.Appointment;

    // ************************************************************************

    internal class SchedulerAppointmentPainter : IDisposable {

        /// <summary>
        /// Set to null in Dispose, so a second Dispose call returns early and does nothing.
        /// </summary>
        private DesktopScheduler _Scheduler;

        // ************************************************************************

        public SchedulerAppointmentPainter(DesktopScheduler scheduler) {
            _Scheduler = scheduler;
            _Scheduler.CustomDrawAppointment += pCustomDrawAppointment;
            _Scheduler.InitAppointmentDisplayText += pInitAppointmentDisplayText;
        }

        public void Dispose() {
            if(_Scheduler == null) return;
            _Scheduler.CustomDrawAppointment -= pCustomDrawAppointment;
            _Scheduler.InitAppointmentDisplayText -= pInitAppointmentDisplayText;
            _Scheduler = null;
        }

        // ************************************************************************

        private void pInitAppointmentDisplayText(object sender, AppointmentDisplayTextEventArgs e) {
            // Left blank because pDrawNameTimeSubject draws all the text. Default text would
            // overlap it.
            e.Text = "";
            e.Description = "";
            if (e.ViewInfo != null && e.ViewInfo.Options != null) {
                e.ViewInfo.Options.ShowStartTime = false;
                e.ViewInfo.Options.ShowEndTime = false;
            }
        }

        private void pCustomDrawAppointment(object sender, CustomDrawObjectEventArgs e) {
            var vi = e.ObjectInfo as AppointmentViewInfo;
            // Anything that is not a live appointment view is left to default drawing.
            if(vi == null || vi.Appointment == null || vi.Appointment.IsDisposed) return;
            // This is null when the source object is not an LCAppointment. The helpers below check
            // for that and fall back.
            var appmt = vi.Appointment.GetSourceObject(_Scheduler.Storage) as LCAppointment;
            // Any exception is swallowed. Because e.Handled is set only after all steps succeed, a
            // failed draw leaves the default painter to draw the appointment.
            try {
                if((AppointmentType)vi.Appointment.LabelKey == AppointmentType.Termin) { // Statusanzeige nur für Termine
                    if((int)vi.Appointment.StatusKey != 0) { // es gibt einen Status:
                        // The strip sits below the 17 px name line. Example: bounds at (10,20)
                        // sized 100×80 give a strip at (11,37) that is 7 wide and 62 high.
                        Rectangle r = e.Bounds; //                                               Statusanzeige in Spalte links zeichnen
                        r.X += 1;
                        r.Y += 17;
                        r.Width = 7;
                        r.Height = r.Height - 18;
                        Brush statusBrush = vi.Status.GetBrush();
                        e.Cache.FillRectangle(statusBrush, r);
                    }
                }
                // The 2 px frame is drawn over the full bounds, not the inner bounds.
                if(vi.Selected) {
                    using(Pen pen = new Pen(GridCellBorderDrawHelper.DefaultCellBorderColor, 2)) {
                        var r = vi.Bounds;
                        e.Cache.DrawRectangle(pen, r);
                    }
                }
                // Icon first, then text, then the location label last, so the label is drawn on
                // top of the text.
                pDrawResourceIcon(vi, e);
                pDrawNameTimeSubject(vi, e, appmt);
                pDrawTerminIndex(vi, e, appmt);
                e.Handled = true;
            } catch(Exception) {
            }
        }

        private void pDrawNameTimeSubject(AppointmentViewInfo vi, CustomDrawObjectEventArgs e, LCAppointment appmt) {
            var appt = vi.Appointment;
            var appvi = e.ObjectInfo as AppointmentViewInfo;
            var appType = (AppointmentType)appvi.Appointment.LabelKey;
            bool readableByCurrentUser = true;
            string patName = string.Empty;
            // Three pixels come off the top and 12 off the left, which keeps the text clear of the
            // status strip at X+1 to X+8.
            var r = RectUtils.CutFromTop(vi.Bounds, 3);
            r = RectUtils.CutFromLeft(r, 12);
            if(appmt != null) {
                readableByCurrentUser = appmt.IsReadableByCurrentUser;
                // Only Termin-type appointments show a patient name, taken from
                // Patient.ToString().
                patName = appmt.AppointmentType == AppointmentType.Termin ? appmt.Patient.ToString() : string.Empty;
            } else {
                patName = pGetPatientName(appt);
            }
            // A user who may not read the appointment sees neither name nor subject, but the time
            // line is still drawn.
            string name = readableByCurrentUser ? patName : string.Empty;
            if(name != string.Empty) vi.Appearance.DrawString(e.Cache, name, r, new TextOptions(HorzAlignment.Center, VertAlignment.Top, WordWrap.NoWrap, Trimming.Character).GetStringFormat());
            // Each drawn single line uses 18 px of the rectangle, and the next line starts below
            // it.
            if(name != string.Empty) r = RectUtils.CutFromTop(r, 18);
            if(appType == AppointmentType.Termin) {
                vi.Appearance.DrawString(e.Cache, $"{appt.Start:H:mm} - {appt.End:H:mm}", r, new TextOptions(HorzAlignment.Center, VertAlignment.Top, WordWrap.NoWrap, Trimming.Character).GetStringFormat());
                r = RectUtils.CutFromTop(r, 18);
            } else if(appType == AppointmentType.Urlaub) { // Urlaub/Krankenstand
                // End minus one second makes an appointment ending at midnight show its last
                // covered day. Example: 03.06 00:00 to 06.06 00:00 shows "03.06 - 05.06".
                if(appt.Duration.Days >= 1)
                    vi.Appearance.DrawString(e.Cache, $"{appt.Start.ToString("dd.MM")} - {appt.End.AddSeconds(-1).ToString("dd.MM")}", r, new TextOptions(HorzAlignment.Center, VertAlignment.Top, WordWrap.NoWrap, Trimming.Character).GetStringFormat());
                else
                    vi.Appearance.DrawString(e.Cache, $"{appt.Start:H:mm} - {appt.End:H:mm}", r, new TextOptions(HorzAlignment.Center, VertAlignment.Top, WordWrap.NoWrap, Trimming.Character).GetStringFormat());
                r = RectUtils.CutFromTop(r, 18);
            }
            // The subject word-wraps in whatever height is left after the name and time lines.
            if(readableByCurrentUser) vi.Appearance.DrawString(e.Cache, appt.Subject, r, new TextOptions(HorzAlignment.Near, VertAlignment.Top, WordWrap.Wrap, Trimming.Character).GetStringFormat());
        }

        private void pDrawTerminIndex(AppointmentViewInfo vi, CustomDrawObjectEventArgs e, LCAppointment appmt) {
            // Inner bounds narrower than 32 px get no label.
            if(vi.InnerBounds.Width < 32) return; //                   Immer rechts unten zeichnen
            // Only non-cancelled Termin appointments with a non-empty Location get a label.
            if(appmt == null || appmt.AppointmentType != AppointmentType.Termin || appmt.IsCancelled) return; // (vor allem) nur für Termine
            var label = appmt.Location;
            if(string.IsNullOrEmpty(label)) return;
            var r = RectUtils.CutFromLeft(vi.Bounds, 1);
            // The label is drawn in bold red, one point larger than the appearance font.
            e.Cache.DrawString(label, new Font(vi.Appearance.Font.Name, vi.Appearance.Font.Size + 1, FontStyle.Bold), new SolidBrush(Color.Red), r, StringFormat.GenericDefault);
        }

        private void pDrawResourceIcon(AppointmentViewInfo vi, CustomDrawObjectEventArgs e) {
            var appmt = vi.Appointment;
            // The icon is drawn only for Termin appointments at least 60 px wide. It sits 13 px
            // left of the right edge and 2 px below the top.
            if(!appmt.LabelKey.Equals((int)AppointmentType.Termin) || vi.InnerBounds.Width < 60) return;
            e.Cache.DrawImage(pGetResourceIcon(vi, appmt), new Point(vi.InnerBounds.Right - 13, vi.InnerBounds.Top + 2));
        }

        private Image pGetResourceIcon(AppointmentViewInfo vi, Appointment appmt) {
            // Hit-tests the appointment's top-left corner to find which resource column it is
            // drawn in.
            var hitInfo = _Scheduler.ActiveView.ViewInfo.CalcHitInfo(vi.InnerBounds.Location, false);
            var res = hitInfo.ViewInfo.Resource;
            if(ResourceEmpty.Id == res.Id) return Grafics.ColoredBitmap(10, 16, Color.Transparent);
            int resId = (int)res.Id;
            // Returns the image of the first assigned resource id that differs from the column's
            // resource. If every id matches, or there are none, a transparent 10×16 bitmap is
            // returned.
            foreach(int id in appmt.ResourceIds) if(resId != id) return ResourceRepository.Repository.GetImage(id);
            return Grafics.ColoredBitmap(10, 16, Color.Transparent);
        }

        private void pDrawTaskIcon(AppointmentViewInfo vi, CustomDrawObjectEventArgs e) {
            var appmt = vi.Appointment;
            if(!appmt.LabelKey.Equals((int)AppointmentType.Termin)) return;
            // The bell image sits 14 px left of the right edge and 18 px above the bottom, for
            // Termin appointments only.
            e.Cache.DrawImage(ResourceRepository.Repository.Belling, new Point(vi.InnerBounds.Right - 14, vi.InnerBounds.Bottom - 18));
        }

        private string pGetPatientName(Appointment appmt) {
            try {
                if(!appmt.LabelKey.Equals((int)AppointmentType.Termin)) return string.Empty;
                // The field must hold a single integer. A missing, null or non-numeric value
                // throws, and the catch turns that into an empty name.
                int personId = int.Parse(appmt.CustomFields["PersonenIds"].ToString());
                var msg = new MsgGetPatientName(personId);
                // PatientName is read back from the same message object after it has been
                // distributed.
                MsgDirector.Msg.Distribute(msg);
                return msg.PatientName;
            } catch(Exception) {
                return string.Empty;
            }
        }
    }

}
