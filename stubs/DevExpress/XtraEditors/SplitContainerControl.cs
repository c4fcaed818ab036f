// Stand-in for DevExpress (not served by any registry): two panels with a movable splitter between them, side by side
// (Horizontal) or one above the other; SplitterPosition is the size of the first panel.
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public class SplitContainerControl : Control, ISupportInitialize
    {
        readonly Splitter _Splitter = new Splitter();
        bool _Horizontal = true;

        public SplitContainerControl()
        {
            Panel1 = new SplitGroupPanel { Width = 100, Height = 100 };
            Panel2 = new SplitGroupPanel { Dock = DockStyle.Fill };
            Controls.Add(Panel2);
            Controls.Add(_Splitter);
            Controls.Add(Panel1);
            pDock();
        }

        public SplitGroupPanel Panel1 { get; }
        public SplitGroupPanel Panel2 { get; }
        public DefaultBoolean ShowSplitGlyph { get; set; }

        public bool Horizontal
        {
            get { return _Horizontal; }
            set { _Horizontal = value; pDock(); }
        }

        public int SplitterPosition
        {
            get { return _Horizontal ? Panel1.Width : Panel1.Height; }
            set { if (_Horizontal) Panel1.Width = value; else Panel1.Height = value; }
        }

        void pDock()
        {
            Panel1.Dock = _Splitter.Dock = _Horizontal ? DockStyle.Left : DockStyle.Top;
        }

        public void BeginInit() { }

        public void EndInit() { }
    }

    public class SplitGroupPanel : PanelControl
    {
        public SplitGroupPanel()
        {
            BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
        }

        /// <summary>The smallest size the splitter leaves it.</summary>
        public int MinSize { get; set; }
    }
}
