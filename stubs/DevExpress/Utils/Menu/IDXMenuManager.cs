// Stand-in for DevExpress (not served by any registry): the menu manager (a ribbon or bar manager) editors take
// their context menus from.
namespace DevExpress.Utils.Menu
{
    public interface IDXMenuManager
    {
    }
}
