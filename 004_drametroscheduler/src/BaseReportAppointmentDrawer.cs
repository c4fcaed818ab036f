/*
 * Takes over appointment drawing in a printed scheduler report. The constructor hooks the report's
 * CustomDrawAppointment event; the handler paints a status bar for Work appointments whose status
 * is not Normal, draws the header and subject text through pDrawNameTimeSubject, and then marks
 * the event handled so the default drawing is skipped.
 */
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Drawing;
using DevExpress.XtraScheduler.Native;
using System;
using System.Drawing;

namespace drametro.scheduler
{
    public class BaseReportAppointmentDrawer
    {
        private ReportBaseStyle _Report;

        public BaseReportAppointmentDrawer(ReportBaseStyle report)
        {
            _Report = report;
            _Report.CustomDrawAppointment += (s, e) =>
            {
                var vi = (AppointmentViewInfo)e.ObjectInfo;
                if (vi == null || vi.Appointment == null || vi.Appointment.IsDisposed)
                    return;

                // Exceptions are swallowed; because Handled is set only after drawing succeeds, a
                // failure leaves the default drawing to run.
                try
                {

                    if ((AppointmentType)vi.Appointment.LabelKey == AppointmentType.Work && (int)vi.Appointment.StatusKey != (int)AppointmentStatus.Normal)
                    {
                        // A 7-pixel strip filled with the status's brush, 1 pixel in from the left
                        // and starting 17 pixels below the top of the bounds.
                        e.Graphics.FillRectangle(vi.Status.GetBrush(), new Rectangle(e.Bounds.X + 1, e.Bounds.Y + 17, 7, e.Bounds.Height - 18));
                    }

                    pDrawNameTimeSubject(vi, e);

                    e.Handled = true;

                }
                catch (Exception)
                {
                }
            };
        }

        private void pDrawNameTimeSubject(AppointmentViewInfo vi, CustomDrawObjectEventArgs e)
        {
            var apt = vi.Appointment;

            // Text starts 3 pixels down and 12 pixels in from the left of the appointment bounds.
            var insideBounds = RectUtils.CutFromTop(vi.Bounds, 3);
            insideBounds = RectUtils.CutFromLeft(insideBounds, 12);

            var type = (AppointmentType)vi.Appointment.LabelKey;
            if (type == AppointmentType.Work)
            {
                // A Work appointment with an IPrintableAppointment source shows the upper-cased
                // last name, the first name and the times, with the order number in brackets only
                // when it is positive; without such a source it shows only centered times and the
                // type.
                var printable = apt.GetSourceObject(_Report.Storage) as IPrintableAppointment;
                if (printable != null)
                {
                    var order = printable.GetOrder();
                    if (order > 0)
                    {
                        vi.Appearance.DrawString(e.Cache, $"{printable.Patient.LastName.ToUpper()} {printable.Patient.FirstName} ({order}) {apt.Start:H:mm}-{apt.End:H:mm}",
                            insideBounds, new TextOptions(HorzAlignment.Near, VertAlignment.Top, WordWrap.Wrap, Trimming.Character).GetStringFormat());
                    }
                    else
                    {
                        vi.Appearance.DrawString(e.Cache, $"{printable.Patient.LastName.ToUpper()} {printable.Patient.FirstName} {apt.Start:H:mm}-{apt.End:H:mm}",
                            insideBounds, new TextOptions(HorzAlignment.Near, VertAlignment.Top, WordWrap.Wrap, Trimming.Character).GetStringFormat());
                    }

                }
                else
                {
                    vi.Appearance.DrawString(e.Cache, $"{apt.Start:H:mm}-{apt.End:H:mm} ({type})", insideBounds,
                        new TextOptions(HorzAlignment.Center, VertAlignment.Top, WordWrap.NoWrap, Trimming.Character).GetStringFormat());
                }
            }
            else if (type == AppointmentType.Blocker)
            {
                if (apt.Duration.Days >= 1)
                {
                    // For blockers of a day or more, one second is taken off the end, so an end at
                    // midnight shows the last blocked day rather than the following one.
                    vi.Appearance.DrawString(e.Cache, $"{apt.Start.ToString("dd.MM")}-{apt.End.AddSeconds(-1).ToString("dd.MM")} ({type})", insideBounds,
                               new TextOptions(HorzAlignment.Center, VertAlignment.Top, WordWrap.NoWrap, Trimming.Character).GetStringFormat());
                }
                else
                {
                    vi.Appearance.DrawString(e.Cache, $"{apt.Start:H:mm}-{apt.End:H:mm} ({type})", insideBounds,
                        new TextOptions(HorzAlignment.Center, VertAlignment.Top, WordWrap.NoWrap, Trimming.Character).GetStringFormat());
                }
            }



            // The subject goes 18 pixels below the header line and wraps; types with no header,
            // such as notes, still get the 18-pixel gap.
            if (!string.IsNullOrEmpty(apt.Subject))
            {
                insideBounds = RectUtils.CutFromTop(insideBounds, 18);
                vi.Appearance.DrawString(e.Cache, apt.Subject, insideBounds, new TextOptions(HorzAlignment.Near, VertAlignment.Top, WordWrap.Wrap, Trimming.Character).GetStringFormat());
            }
        }
    }
}
