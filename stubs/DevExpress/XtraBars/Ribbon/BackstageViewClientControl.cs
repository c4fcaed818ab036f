// Stand-in for DevExpress (not served by any registry): the content area of a backstage page.
using System.Windows.Forms;

namespace DevExpress.XtraBars.Ribbon
{
    public class BackstageViewClientControl : Panel
    {
    }
}
