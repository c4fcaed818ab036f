// Stand-in for DevExpress (not served by any registry): text wrapping.
namespace DevExpress.Utils
{
    public enum WordWrap { Default, Wrap, NoWrap }
}
