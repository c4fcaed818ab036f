// Stand-in for DevExpress (not served by any registry): a label that acts as a link (its Click).
using System.Drawing;

namespace DevExpress.XtraEditors
{
    public class HyperlinkLabelControl : LabelControl
    {
        public HyperlinkLabelControl()
        {
            ForeColor = Color.Blue;
        }
    }
}
