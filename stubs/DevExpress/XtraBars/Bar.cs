// Stand-in for DevExpress (not served by any registry): a tool bar: its item links, shown in a standalone dock control.
using System.Collections.ObjectModel;
using System.Drawing;

namespace DevExpress.XtraBars
{
    public class Bar
    {
        StandaloneBarDockControl _StandaloneBarDockControl;

        /// <summary> The control the bar shows in; made by its manager's ForceInitialize. </summary>
        internal Controls.CustomBarControl barControl;

        public BarManager Manager { get; set; }

        public int BarItemVertIndent { get; set; }
        public string BarName { get; set; }
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; }
        public BarCanDockStyle CanDockStyle { get; set; } = BarCanDockStyle.All;
        public DevExpress.Utils.AppearanceObject Appearance { get; } = new DevExpress.Utils.AppearanceObject();
        public Point FloatLocation { get; set; }
        public LinksInfo LinksPersistInfo { get; } = new LinksInfo();
        public BarOptions OptionsBar { get; } = new BarOptions();
        public string Text { get; set; }

        /// <summary> The dock control shows the bar's links as buttons. </summary>
        public StandaloneBarDockControl StandaloneBarDockControl
        {
            get { return _StandaloneBarDockControl; }
            set
            {
                _StandaloneBarDockControl = value;
                value?.pShow(this);
            }
        }
    }

    public class LinksInfo : Collection<LinkPersistInfo>
    {
        public void AddRange(LinkPersistInfo[] links)
        {
            foreach (LinkPersistInfo link in links) Add(link);
        }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item)
        {
            Item = item;
        }

        /// <summary> beginGroup: a separator stands before the item. </summary>
        public LinkPersistInfo(BarItem item, bool beginGroup) : this(item)
        {
            BeginGroup = beginGroup;
        }

        public bool BeginGroup { get; }

        public BarItem Item { get; }
    }

    public class BarOptions
    {
        public bool AllowQuickCustomization { get; set; } = true;
        public bool DisableCustomization { get; set; }
        public bool DisableClose { get; set; }
        public bool DrawBorder { get; set; } = true;
        public bool DrawDragBorder { get; set; } = true;
        public bool UseWholeRow { get; set; }
    }

    public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }

    [System.Flags]
    public enum BarCanDockStyle { None = 0, Floating = 1, Left = 2, Top = 4, Right = 8, Bottom = 16, Standalone = 32, All = 63 }
}
