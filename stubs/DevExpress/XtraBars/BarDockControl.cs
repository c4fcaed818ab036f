// Stand-in for DevExpress (not served by any registry): a form edge where bars dock.
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class BarDockControl : Control
    {
        public BarManager Manager { get; set; }
    }
}
