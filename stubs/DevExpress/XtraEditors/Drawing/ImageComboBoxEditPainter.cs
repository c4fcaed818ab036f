// Stand-in for DevExpress (not served by any registry): painter of an image combo box.
namespace DevExpress.XtraEditors.Drawing
{
    public class ImageComboBoxEditPainter : ButtonEditPainter
    {
    }
}
