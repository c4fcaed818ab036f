// Stand-in for DevExpress (not served by any registry): a bar item with a checked state; a click toggles it before
// the click's handlers run. A change of Checked raises CheckedChanged and shows on its buttons; a large item shows its
// caption below its image.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;

namespace DevExpress.XtraBars
{
    public class BarCheckItem : BarItem
    {
        readonly List<ToolStripButton> _Buttons = new List<ToolStripButton>();
        bool _Checked;

        public BarCheckItem()
        {
            ItemClick += (s, e) => Checked = !Checked;
        }

        public bool Checked
        {
            get { return _Checked; }
            set
            {
                if (_Checked == value) return;
                _Checked = value;
                foreach (ToolStripButton button in _Buttons) button.Checked = value;
                CheckedChanged?.Invoke(this, new ItemClickEventArgs(this, null));
            }
        }

        public event ItemClickEventHandler CheckedChanged;

        public Image Glyph { get { return ImageOptions.Image; } set { ImageOptions.Image = value; } }

        public RibbonItemStyles RibbonStyle { get; set; }

        internal override ToolStripItem pCreateToolStripItem()
        {
            var button = (ToolStripButton)base.pCreateToolStripItem();
            button.Checked = _Checked;
            if (RibbonStyle == RibbonItemStyles.Large) { button.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText; button.TextImageRelation = TextImageRelation.ImageAboveText; }
            _Buttons.Add(button);
            return button;
        }
    }
}
