// Stand-in for DevExpress (not served by any registry): the items a list box shows now, with their bounds.
using System.Collections.Generic;
using System.Drawing;

namespace DevExpress.XtraEditors.ViewInfo
{
    public class BaseListBoxViewInfo
    {
        public List<ItemInfo> VisibleItems { get; } = new List<ItemInfo>();

        public class ItemInfo
        {
            public ItemInfo(int index, Rectangle bounds)
            {
                Index = index;
                Bounds = bounds;
            }

            public int Index { get; }
            public Rectangle Bounds { get; }
        }
    }
}
