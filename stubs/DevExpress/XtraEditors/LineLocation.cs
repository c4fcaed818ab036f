// Stand-in for DevExpress (not served by any registry): where a label draws its line.
namespace DevExpress.XtraEditors
{
    public enum LineLocation { Default, Top, Bottom, Center }
}
