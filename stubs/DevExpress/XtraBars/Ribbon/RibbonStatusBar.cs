// Stand-in for DevExpress (not served by any registry): the status bar under a ribbon form.
using System.Windows.Forms;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonStatusBar : StatusStrip
    {
        public RibbonControl Ribbon { get; set; }
    }
}
