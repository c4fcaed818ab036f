// Stand-in for DevExpress (not served by any registry): a dock control placed freely; shows a bar's items as a tool strip.
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class StandaloneBarDockControl : BarDockControl
    {
        readonly ToolStrip _Strip = new ToolStrip { Dock = DockStyle.Fill, GripStyle = ToolStripGripStyle.Hidden };
        bool _IsVertical;

        public StandaloneBarDockControl()
        {
            Controls.Add(_Strip);
        }

        public DevExpress.Utils.AppearanceObject Appearance { get; } = new DevExpress.Utils.AppearanceObject();

        public bool IsVertical
        {
            get { return _IsVertical; }
            set
            {
                _IsVertical = value;
                _Strip.LayoutStyle = value ? ToolStripLayoutStyle.VerticalStackWithOverflow : ToolStripLayoutStyle.HorizontalStackWithOverflow;
            }
        }

        internal void pShow(Bar bar)
        {
            _Strip.Items.Clear();
            foreach (LinkPersistInfo link in bar.LinksPersistInfo)
            {
                if (link.BeginGroup && _Strip.Items.Count > 0) _Strip.Items.Add(new ToolStripSeparator());
                _Strip.Items.Add(link.Item.pCreateToolStripItem());
            }
        }
    }
}
