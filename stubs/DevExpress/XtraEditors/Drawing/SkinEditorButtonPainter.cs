// Stand-in for DevExpress (not served by any registry): draws an editor button in its state (pressed sunken, hot lit) with the sign of its kind.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Drawing
{
    public class SkinEditorButtonPainter : ObjectPainter
    {
        public SkinEditorButtonPainter(UserLookAndFeel lookAndFeel)
        {
            LookAndFeel = lookAndFeel;
        }

        public UserLookAndFeel LookAndFeel { get; }

        public override void DrawObject(ObjectInfoArgs e)
        {
            var args = (EditorButtonObjectInfoArgs)e;
            Rectangle r = e.Bounds;
            bool pressed = (e.State & ObjectState.Pressed) != 0;
            ControlPaint.DrawButton(e.Graphics, r, pressed ? ButtonState.Pushed : ButtonState.Normal);
            if ((e.State & ObjectState.Hot) != 0 && !pressed)
                using (var pen = new Pen(SystemColors.Highlight)) e.Graphics.DrawRectangle(pen, r.X, r.Y, r.Width - 1, r.Height - 1);
            string sign = args.Button.Kind == ButtonPredefines.Ellipsis ? "…" : args.Button.Kind == ButtonPredefines.Down ? "▾" : null;
            if (sign != null) TextRenderer.DrawText(e.Graphics, sign, args.Appearance.Font, r, SystemColors.ControlText);
        }
    }
}
