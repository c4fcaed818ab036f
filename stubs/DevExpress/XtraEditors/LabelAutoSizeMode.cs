// Stand-in for DevExpress (not served by any registry): how a label sizes itself to its text.
namespace DevExpress.XtraEditors
{
    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }
}
