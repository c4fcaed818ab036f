// Stand-in for DevExpress (not served by any registry): the client area of a dock panel that holds its controls.
using System.Windows.Forms;

namespace DevExpress.XtraBars.Docking
{
    public class ControlContainer : Panel
    {
    }
}
