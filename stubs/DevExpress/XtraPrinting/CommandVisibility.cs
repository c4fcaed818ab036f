// Stand-in for DevExpress (not served by any registry): whether a preview command shows.
namespace DevExpress.XtraPrinting
{
    public enum CommandVisibility
    {
        None,
        Toolbar,
        Menu,
        All
    }
}
