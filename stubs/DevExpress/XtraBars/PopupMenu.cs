// Stand-in for DevExpress (not served by any registry): a popup menu of bar item links with an optional caption;
// CloseUp tells that it closed.
using System;
using System.ComponentModel;
using DevExpress.Utils;

namespace DevExpress.XtraBars
{
    public class PopupMenu : Component
    {
        public BarManager Manager { get; set; }

        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();

        public string MenuCaption { get; set; }

        public bool ShowCaption { get; set; }

        public PopupMenuAppearance MenuAppearance { get; } = new PopupMenuAppearance();

        public event EventHandler CloseUp;
    }

    public class PopupMenuAppearance
    {
        public AppearanceObject MenuCaption { get; } = new AppearanceObject();
    }
}
