// Stand-in for DevExpress (not served by any registry): painter of an editor with buttons.
namespace DevExpress.XtraEditors.Drawing
{
    public class ButtonEditPainter : BaseEditPainter
    {
    }
}
