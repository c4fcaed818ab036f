// Stand-in for DevExpress (not served by any registry): a menu item with items of its own (a sub menu, or the popup
// menu itself).
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Utils.Menu
{
    public class DXSubMenuItem : DXMenuItem
    {
        public DXSubMenuItem() { }

        public DXSubMenuItem(string caption) : base(caption) { }

        public DXMenuItemCollection Items { get; } = new DXMenuItemCollection();

        internal override ToolStripItem pCreateItem()
        {
            var item = (ToolStripMenuItem)base.pCreateItem();
            pFill(item.DropDownItems);
            return item;
        }

        /// <summary>The visible items, a separator before those that begin a group.</summary>
        internal void pFill(ToolStripItemCollection target)
        {
            foreach (DXMenuItem item in Items.Where(i => i.Visible))
            {
                if (item.BeginGroup && target.Count > 0) target.Add(new ToolStripSeparator());
                target.Add(item.pCreateItem());
            }
        }
    }

    public class DXPopupMenu : DXSubMenuItem
    {
        /// <summary>The menu as a context menu strip.</summary>
        internal ContextMenuStrip pCreateStrip()
        {
            var strip = new ContextMenuStrip();
            pFill(strip.Items);
            return strip;
        }
    }

    public class DXMenuItemCollection : Collection<DXMenuItem>
    {
    }
}
