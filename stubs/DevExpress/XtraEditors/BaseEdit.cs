// Stand-in for DevExpress (not served by any registry): base of the editors: a text box with an edit value.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public abstract class BaseEdit : TextBox
    {
        public abstract object EditValue { get; set; }
    }
}
