/*
 * Sets up a DevExpress label with a bold 9.75-point Segoe UI font, width-only auto-sizing and a
 * visible, shadowless line drawn along its bottom edge.
 */
using System.Drawing;
using DevExpress.XtraEditors;

namespace cyrivo.winform
{
    using DevExpress.XtraEditors.Controls;

    public class BackstageViewLabel : LabelControl
    {
        public BackstageViewLabel()
        {
            Appearance.Font = new Font("Segoe UI", 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)204);
            Appearance.Options.UseFont = true;
            AutoSizeMode = LabelAutoSizeMode.Horizontal;
            LineLocation = LineLocation.Bottom;
            LineVisible = true;
            ShowLineShadow = false;
        }
    }
}
