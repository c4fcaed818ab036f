// Stand-in for DevExpress (not served by any registry): the form of a ribbon window, a plain form like XtraForm.
using DevExpress.XtraEditors;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonForm : XtraForm
    {
    }
}
