// Stand-in for DevExpress (not served by any registry): a dock panel: a panel with a caption, docked at a side of
// the manager's form. A leaf holds a ControlContainer, a branch holds further dock panels. Set to AutoHide, a root
// panel moves into the auto-hide container of its side; set Visible again, it comes back as a root panel.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Docking
{
    public class DockPanel : Panel
    {
        const int Caption = 20;
        DockingStyle _Dock = DockingStyle.Float;
        DockVisibility _Visibility = DockVisibility.Visible;

        public DockPanel()
        {
            Padding = new Padding(0, Caption, 0, 0);
            BorderStyle = BorderStyle.FixedSingle;
        }

        internal DockManager pManager { get; set; }

        public Guid ID { get; set; } = Guid.NewGuid();

        public string Hint { get; set; }

        public int ImageIndex { get; set; } = -1;

        public bool FloatVertical { get; set; }

        public bool Tabbed { get; set; }

        public bool TabsScroll { get; set; }

        public DockPanel ActiveChild { get; set; }

        public Point FloatLocation { get; set; }

        public Size FloatSize { get; set; }

        public Size OriginalSize { get; set; }

        public DockingStyle SavedDock { get; set; }

        public int SavedIndex { get; set; }

        public DockPanel SavedParent { get; set; }

        public DockPanelOptions Options { get; } = new DockPanelOptions();

        /// <summary> Float stands free (not docked); the other styles dock the panel at that side of its parent. </summary>
        public new DockingStyle Dock
        {
            get { return _Dock; }
            set
            {
                _Dock = value;
                if (Parent is AutoHideContainer) return;
                switch (value)
                {
                    case DockingStyle.Top: base.Dock = DockStyle.Top; break;
                    case DockingStyle.Bottom: base.Dock = DockStyle.Bottom; break;
                    case DockingStyle.Left: base.Dock = DockStyle.Left; break;
                    case DockingStyle.Right: base.Dock = DockStyle.Right; break;
                    case DockingStyle.Fill: base.Dock = DockStyle.Fill; break;
                    default: base.Dock = DockStyle.None; break;
                }
            }
        }

        public DockVisibility Visibility
        {
            get { return _Visibility; }
            set
            {
                if (_Visibility == value) return;
                _Visibility = value;
                if (pManager != null)
                {
                    if (value == DockVisibility.AutoHide && !(Parent is AutoHideContainer)) pManager.pAutoHide(this);
                    else if (value != DockVisibility.AutoHide && Parent is AutoHideContainer) pManager.pDockBack(this);
                }
                if (!(Parent is AutoHideContainer)) Visible = value == DockVisibility.Visible;
                VisibilityChanged?.Invoke(this, new VisibilityChangedEventArgs(this, value));
            }
        }

        public event VisibilityChangedEventHandler VisibilityChanged;

        /// <summary> The dock panels inside this one (a branch has some, a leaf none). </summary>
        public int Count
        {
            get { return Controls.OfType<DockPanel>().Count(); }
        }

        /// <summary> The client area of a leaf panel. </summary>
        public ControlContainer ControlContainer
        {
            get { return Controls.OfType<ControlContainer>().FirstOrDefault(); }
        }

        /// <summary> An auto-hidden panel that is slid out slides back in at once. </summary>
        public void HideImmediately()
        {
            (Parent as AutoHideContainer)?.pSlide(false);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
            Parent?.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.FillRectangle(SystemBrushes.ActiveCaption, 0, 0, Width, Caption);
            e.Graphics.DrawString(Text ?? "", Font, SystemBrushes.ActiveCaptionText, 3, 3);
        }
    }

    public class DockPanelOptions
    {
        public bool AllowDockFill { get; set; } = true;
        public bool FloatOnDblClick { get; set; } = true;
        public bool ShowCloseButton { get; set; } = true;
    }

    public delegate void VisibilityChangedEventHandler(object sender, VisibilityChangedEventArgs e);

    public class VisibilityChangedEventArgs : EventArgs
    {
        public VisibilityChangedEventArgs(DockPanel panel, DockVisibility visibility)
        {
            Panel = panel;
            Visibility = visibility;
        }

        public DockPanel Panel { get; }
        public DockVisibility Visibility { get; }
    }
}
