// Stand-in for DevExpress.XtraEditors.XtraForm: a plain WinForms form (no skins).
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form
    {
    }
}
