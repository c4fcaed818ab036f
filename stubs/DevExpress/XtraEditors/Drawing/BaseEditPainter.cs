// Stand-in for DevExpress (not served by any registry): painter of an editor.
namespace DevExpress.XtraEditors.Drawing
{
    public class BaseEditPainter : BaseControlPainter
    {
    }
}
