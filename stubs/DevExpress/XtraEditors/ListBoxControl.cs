// Stand-in for DevExpress (not served by any registry): list box control (see BaseListBoxControl).
namespace DevExpress.XtraEditors
{
    public class ListBoxControl : BaseListBoxControl
    {
    }
}
