// Stand-in for DevExpress (not served by any registry): a tool tip of several text items (title and body lines).
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Utils
{
    public class SuperToolTip
    {
        public List<ToolTipItem> Items { get; } = new List<ToolTipItem>();

        /// <summary> True: the items' texts may hold HTML tags (kept; shown as written). </summary>
        public DefaultBoolean AllowHtmlText { get; set; } = DefaultBoolean.Default;

        /// <summary> The items' texts, one line each. </summary>
        public override string ToString()
        {
            return string.Join("\n", Items.Select(i => i.Text));
        }
    }

    public class ToolTipItem
    {
        public string Text { get; set; }
        public int LeftIndent { get; set; }
    }

    public class ToolTipTitleItem : ToolTipItem
    {
    }
}
