// Stand-in for DevExpress (not served by any registry): a button command of a bar.
namespace DevExpress.XtraBars
{
    public class BarButtonItem : BarItem
    {
    }
}
