// Stand-in for DevExpress (not served by any registry): a group of layout items (the root of a layout control).
using System.Collections.Generic;
using DevExpress.Utils;

namespace DevExpress.XtraLayout
{
    public class LayoutControlGroup : BaseLayoutItem
    {
        public LayoutItemCollection Items { get; } = new LayoutItemCollection();

        public DefaultBoolean EnableIndentsWithoutBorders { get; set; }

        public bool GroupBordersVisible { get; set; } = true;
    }

    public class LayoutItemCollection : List<BaseLayoutItem>
    {
    }
}
