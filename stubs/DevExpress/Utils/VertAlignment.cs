// Stand-in for DevExpress (not served by any registry): vertical text alignment.
namespace DevExpress.Utils
{
    public enum VertAlignment { Default, Top, Center, Bottom }
}
