// Stand-in for DevExpress (not served by any registry): the control a bar is shown in: as wide as its links'
// buttons side by side.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Controls
{
    public class CustomBarControl : Control
    {
        const int Button = 24, Border = 4;

        internal CustomBarControl(Bar bar)
        {
            Size = new Size(Border * 2 + Button * bar.LinksPersistInfo.Count, Border * 2 + Button);
        }
    }
}
