// Stand-in for DevExpress (not served by any registry): a control that lays out its controls by the items of its
// root group: each item's control stands at the item's location, beside or below the item's caption, which the
// layout control draws; label items draw their text.
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace DevExpress.XtraLayout
{
    public class LayoutControl : Control, ISupportInitialize, IStyleController
    {
        LayoutControlGroup _Root;

        public LayoutControl()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public LayoutControlGroup Root
        {
            get { return _Root; }
            set { _Root = value; PerformLayout(); }
        }

        public OptionsCustomizationForm OptionsCustomizationForm { get; } = new OptionsCustomizationForm();

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (_Root == null) return;
            foreach (LayoutControlItem item in _Root.Items.OfType<LayoutControlItem>())
                if (item.Control != null) item.Control.Bounds = item.pControlBounds;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_Root == null) return;
            foreach (BaseLayoutItem item in _Root.Items)
            {
                if (!item.TextVisible || string.IsNullOrEmpty(item.Text) || item is EmptySpaceItem) continue;
                Rectangle text = item is LayoutControlItem withControl && withControl.Control != null ? withControl.pTextBounds : item.pBounds;
                TextRenderer.DrawText(e.Graphics, item.Text, Font, text, ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            PerformLayout();
        }
    }

    public class OptionsCustomizationForm
    {
        public Rectangle DesignTimeCustomizationFormPositionAndSize { get; set; }
    }
}
