/*
 * Customizes the resource headers of a DesktopScheduler. It subscribes to the color-schema and
 * header-draw events, fixes the header height at 28, and switches caption fonts between a 32-point
 * face for Day and Timeline views and a 7.8-point face for other views. Each header is filled with
 * a gradient from white to the resource's color. In Day and Timeline views grouped by resource, a
 * line in that color is added below it, and when headers run horizontally the caption is drawn
 * rotated. Dispose removes all three handlers and clears the scheduler reference, so a second call
 * returns at once.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using DevExpress.Utils;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Drawing;

namespace drametro.scheduler.desktop
{
    internal class SchedulerResourceHeaderPainter : IDisposable
    {
        private DesktopScheduler _Scheduler = null;
        /// <summary>
        /// Kept so Dispose can unsubscribe the lambda, which could not be removed without a
        /// reference to it.
        /// </summary>
        private ActiveViewChangingEventHandler _ActiveViewChangingHandler = null;
        private readonly Font _HeaderFontWeekView = new Font("Tahoma", 7.8f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        private readonly Font _HeaderFontDayView = new Font("Tahoma", 32f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));


        /// <summary>
        /// Konstruktor
        /// </summary>
        public SchedulerResourceHeaderPainter(DesktopScheduler scheduler)
        {
            _Scheduler = scheduler;

            _Scheduler.QueryResourceColorSchema += pQueryResourceColorSchema;
            _Scheduler.CustomDrawResourceHeader += pCustomDrawResourceHeader;

            pCustomizeHeader();
        }

        public void Dispose()
        {
            // After disposal the null reference also makes a pending font timer do nothing.
            if (_Scheduler == null)
                return;
            _Scheduler.QueryResourceColorSchema -= pQueryResourceColorSchema;
            _Scheduler.CustomDrawResourceHeader -= pCustomDrawResourceHeader;
            if (_ActiveViewChangingHandler != null)
                _Scheduler.ActiveViewChanging -= _ActiveViewChangingHandler;
            _ActiveViewChangingHandler = null;

            _Scheduler = null;
        }

        void pCustomizeHeader()
        {
            _Scheduler.OptionsView.ResourceHeaders.Height = 28;

            _ActiveViewChangingHandler = (s, e) =>
            {
                if (e.NewView.Type == SchedulerViewType.Day || e.NewView.Type == SchedulerViewType.Timeline)
                {
                    // Switches only when the current caption font is under 30 points. The
                    // assignment is deferred through a OneTickTimer, and its null check skips it
                    // if the painter was disposed in the meantime.
                    if (_Scheduler.Appearance.HeaderCaption.Font.Size < 30f)
                        new drametro.ctrl.OneTickTimer(10, () =>
                        {
                            if (_Scheduler != null)
                                _Scheduler.Appearance.HeaderCaption.Font = _Scheduler.Appearance.AlternateHeaderCaption.Font = _HeaderFontDayView;
                        });
                }
                else
                {
                    _Scheduler.Appearance.HeaderCaption.Font = _Scheduler.Appearance.AlternateHeaderCaption.Font = _HeaderFontWeekView;
                }
            };
            _Scheduler.ActiveViewChanging += _ActiveViewChangingHandler;
            // Applies the same rule to the view already active at construction, but without the
            // delay.
            if (_Scheduler.ActiveView.Type == SchedulerViewType.Day || _Scheduler.ActiveView.Type == SchedulerViewType.Timeline)
            {
                if (_Scheduler.Appearance.HeaderCaption.Font.Size < 30f)
                    _Scheduler.Appearance.HeaderCaption.Font = _Scheduler.Appearance.AlternateHeaderCaption.Font = _HeaderFontDayView;
            }
            else
                _Scheduler.Appearance.HeaderCaption.Font = _Scheduler.Appearance.AlternateHeaderCaption.Font = _HeaderFontWeekView;
        }

        private void pQueryResourceColorSchema(object sender, QueryResourceColorSchemaEventArgs e)
        {
            // Every resource receives the repository's shared color schema.
            e.ResourceColorSchema = ResourceRepository.Repository.ResourceColorSchema();
        }

        private void pCustomDrawResourceHeader(object sender, CustomDrawObjectEventArgs e)
        {
            // Headers that are too narrow, that have no real resource, or whose resource is
            // unknown to LCResources return without setting Handled, so the default drawing
            // remains.
            if (e.Bounds.Width < 2)
                return;

            SchedulerHeader header = e.ObjectInfo as SchedulerHeader;
            if (header == null)
                return;
            Resource res = header.Resource;
            if (res == null || res.Id == EmptyResourceId.Id)
                return;

            LCResource lcRes = LCDBMinister.LCResources.GetLCResource((int)res.Id);
            if (lcRes == null)
                return;

            SchedulerGroupType type = _Scheduler.ActiveView.GroupType;

            // Headers run horizontally in Week view grouped by date and in Timeline view with any
            // grouping. In that case the gradient runs horizontally and the caption is rotated.
            bool isHorizontal = (_Scheduler.ActiveView is WeekView && type == SchedulerGroupType.Date) || _Scheduler.ActiveView is TimelineView && type != SchedulerGroupType.None;
            LinearGradientMode mode = isHorizontal ? LinearGradientMode.Horizontal : LinearGradientMode.Vertical;
            // lcRes.Color holds an ARGB integer.
            Color clr = Color.FromArgb(lcRes.Color);

            // Vertical headers fill only the configured header height of 28 rather than the full
            // bounds.
            Rectangle bounds;
            if (isHorizontal)
                bounds = e.Bounds;
            else
                bounds = new Rectangle(e.Bounds.Left, e.Bounds.Top, e.Bounds.Width, _Scheduler.OptionsView.ResourceHeaders.Height);

            // Fill the area of the header with calculated colors
            e.Cache.FillRectangle(new LinearGradientBrush(bounds, Color.White, clr, mode), bounds);


            if (_Scheduler.ActiveView.Type == SchedulerViewType.Day || _Scheduler.ActiveView.Type == SchedulerViewType.Timeline)
            {
                // Draws a 2-pixel line in the resource color, 4 pixels below the day header that
                // follows the resource header.
                if (!isHorizontal && type == SchedulerGroupType.Resource)
                {
                    // unten einen schmalen Streifen in der Ressourcenfarbe zeichnen
                    e.Cache.DrawLine(bounds.Left, bounds.Bottom + SchedulerDayHeaderPainter.DayHeaderHeight + 4, bounds.Right, bounds.Bottom + SchedulerDayHeaderPainter.DayHeaderHeight + 4, clr, 2);
                }
            }

            AppearanceObject captionAppearance = header.Appearance.HeaderCaption;
            var sf = captionAppearance.TextOptions.GetStringFormat(DevExpress.Utils.TextOptions.DefaultOptionsCenteredWithEllipsis);
            // Captions use the appearance's font family at a fixed 9 points, inset 2 pixels on
            // each side, centered with an ellipsis.
            var f = new Font(captionAppearance.Font.Name, 9f);
            var r = Rectangle.Inflate(e.Bounds, -2, -2);
            // Horizontal headers get the caption rotated by 270 degrees; vertical headers get it
            // drawn normally.
            if (isHorizontal)
            {
                // Draw the header caption
                e.Cache.DrawVString(header.Caption, f, captionAppearance.GetForeBrush(e.Cache), r, sf, 270);
            }
            else
            {
                e.Cache.DrawString(header.Caption, f, captionAppearance.GetForeBrush(e.Cache), r, sf);
            }

            // Setting Handled suppresses the scheduler's default header drawing.
            e.Handled = true;
        }
    }
}
