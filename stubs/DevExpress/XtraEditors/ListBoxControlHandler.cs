// Stand-in for DevExpress (not served by any registry): input handler of a list box; asked before a click or a
// key reaches the list, true swallows it (the selection stays).
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class ListBoxControlHandler
    {
        public ListBoxControlHandler(BaseListBoxControl control)
        {
            OwnerControl = control;
        }

        public BaseListBoxControl OwnerControl { get; }

        public virtual bool MouseDown(MouseEventArgs e)
        {
            return false;
        }

        public virtual bool KeyDown(KeyEventArgs e)
        {
            return false;
        }
    }
}
