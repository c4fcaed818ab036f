// Stand-in for DevExpress (not served by any registry): layout of a number editor with spin buttons: at the detail
// level Full the two buttons take the right edge, the text the rest; drawn by its Painter.
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.ViewInfo
{
    public class BaseSpinEditViewInfo : BaseEditViewInfo
    {
        public BaseSpinEditViewInfo(RepositoryItem item) : base(item)
        {
        }

        public DetailLevel DetailLevel { get; set; } = DetailLevel.Minimum;

        public AppearanceObject Appearance { get; private set; } = new AppearanceObject();

        public AppearanceObject PaintAppearance { get; private set; } = new AppearanceObject();

        /// <summary> Where the spin buttons go (empty below Full), set by CalcViewInfo. </summary>
        public Rectangle ButtonsBounds { get; private set; }

        /// <summary> Where the text goes, set by CalcViewInfo. </summary>
        public Rectangle ContentRect { get; private set; }

        public BaseControlPainter Painter { get; } = new SpinEditPainter();

        public BaseSpinEditViewInfo Clone()
        {
            var copy = (BaseSpinEditViewInfo)MemberwiseClone();
            copy.Appearance = pCopy(Appearance);
            copy.PaintAppearance = pCopy(PaintAppearance);
            return copy;
        }

        static AppearanceObject pCopy(AppearanceObject source)
        {
            var copy = new AppearanceObject { Font = source.Font, ForeColor = source.ForeColor };
            if (source.Options.UseBackColor) copy.BackColor = source.BackColor;
            copy.TextOptions.HAlignment = source.TextOptions.HAlignment;
            copy.TextOptions.VAlignment = source.TextOptions.VAlignment;
            return copy;
        }

        public void Offset(Point point)
        {
            Rectangle r = Bounds;
            r.Offset(point);
            Bounds = r;
        }

        public void SetDisplayText(string text)
        {
            DisplayText = text;
        }

        public void CalcViewInfo(Graphics g)
        {
            int buttons = DetailLevel == DetailLevel.Full ? System.Math.Min(16, Bounds.Width) : 0;
            ButtonsBounds = new Rectangle(Bounds.Right - buttons, Bounds.Y, buttons, Bounds.Height);
            ContentRect = new Rectangle(Bounds.X, Bounds.Y, Bounds.Width - buttons, Bounds.Height);
        }

        /// <summary> Takes the colours Appearance sets into PaintAppearance; its text options stay. </summary>
        public void UpdatePaintAppearance()
        {
            if (Appearance.Options.UseBackColor) PaintAppearance.BackColor = Appearance.BackColor;
            PaintAppearance.ForeColor = Appearance.ForeColor;
            PaintAppearance.Font = Appearance.Font;
        }
    }
}
