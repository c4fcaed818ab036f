// Stand-in for DevExpress (not served by any registry): direction of a label's line.
namespace DevExpress.XtraEditors
{
    public enum LabelLineOrientation { Default, Horizontal, Vertical }
}
