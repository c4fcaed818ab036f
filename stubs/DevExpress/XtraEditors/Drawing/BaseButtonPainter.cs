// Stand-in for DevExpress (not served by any registry): painter of a button.
namespace DevExpress.XtraEditors.Drawing
{
    public class BaseButtonPainter : BaseControlPainter
    {
    }
}
