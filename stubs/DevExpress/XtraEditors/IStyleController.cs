// Stand-in for DevExpress (not served by any registry): a control whose look other controls follow (a layout control).
namespace DevExpress.XtraEditors
{
    public interface IStyleController
    {
    }
}
