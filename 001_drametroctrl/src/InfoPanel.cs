/*
 * Paints a hint strip inside the Padding-inset client area: the SVG returned by Image is rendered
 * at 16×16 in the top-left corner, the text area is shifted right past it, and the text is drawn
 * word-wrapped in Appearance.ForeColor. Changes to the text, the alignment and the colour each
 * invalidate the panel so it repaints.
 */
namespace drametro.ctrl
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.Utils.Svg;
    using DevExpress.XtraEditors;
    using drametro.repository;

    /// <summary>
    /// Hinweis-Leiste: Symbol am linken Rand, daneben der umbrochene Text in Appearance.ForeColor (innerhalb von Padding).
    /// </summary>
    [ToolboxItem(true)]
    public class InfoPanel : PanelControl
    {
        public InfoPanel()
        {
            // ResizeRedraw repaints on every resize, so the text wraps again to the new width.
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            Appearance.ForeColor = Repository.Shared.Color[DefaultAppColors.Information];
        }

        /// <summary> Symbol links; null: kein Symbol </summary>
        public virtual SvgImage Image
        {
            // Read from the shared repository on every paint; subclasses override it to change the
            // symbol, and a null result leaves the full width to the text.
            get { return Repository.Shared.Svg["help_information"]; }
        }

        [Browsable(true)]
        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                Invalidate();
            }
        }

        private DevExpress.Utils.HorzAlignment _TextAlignment = DevExpress.Utils.HorzAlignment.Near;

        /// <summary> Ausrichtung des Textes: Near links, Center mittig, Far rechts </summary>
        public void ChangeTextAlignment(DevExpress.Utils.HorzAlignment alignment)
        {
            _TextAlignment = alignment;
            Invalidate();
        }

        public void ChangeForeColor(Color color)
        {
            Appearance.ForeColor = color;
            Appearance.Options.UseForeColor = true;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle r = new Rectangle(Padding.Left, Padding.Top, ClientSize.Width - Padding.Horizontal, ClientSize.Height - Padding.Vertical);
            SvgImage image = Image;
            if (image != null)
            {
                using (Image bmp = image.Render(new Size(16, 16), null))
                    e.Graphics.DrawImage(bmp, r.Left, r.Top);
                // The icon takes 16 px plus an 8 px gap. Example: with ClientSize width 300 and
                // Padding 4, the text starts at x 28 and is 268 px wide.
                r.X += 24;
                r.Width -= 24;
            }
            // Near and any other value map to Left, Center to HorizontalCenter, and Far to Right.
            TextFormatFlags alignment = _TextAlignment == DevExpress.Utils.HorzAlignment.Center ? TextFormatFlags.HorizontalCenter
                                      : _TextAlignment == DevExpress.Utils.HorzAlignment.Far ? TextFormatFlags.Right : TextFormatFlags.Left;
            TextRenderer.DrawText(e.Graphics, Text, Font, r, Appearance.ForeColor, TextFormatFlags.WordBreak | alignment | TextFormatFlags.Top);
        }
    }
}
