// Stand-in for DevExpress (not served by any registry): sides of an element.
namespace DevExpress.Utils
{
    public enum Locations { Default, Top, Bottom, Left, Right }
}
