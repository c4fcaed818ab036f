// Stand-in for DevExpress (not served by any registry): where an item's glyph stands beside its caption.
namespace DevExpress.Utils.Drawing
{
    public enum ItemLocation { Default, Left, Top, Right, Bottom }

    public enum ItemHorizontalAlignment { Default, Left, Center, Right, Stretch }

    public enum ItemVerticalAlignment { Default, Top, Center, Bottom, Stretch }
}
