// Stand-in for DevExpress (not served by any registry): the context menu of a grid view is to show; handlers may
// change or drop (null) it. The kinds of grid menus, and the menu itself.
using System;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum GridMenuType { User, Summary, Column, Group, Row }

    public class GridViewMenu : DXPopupMenu
    {
        public GridViewMenu(GridView view)
        {
            View = view;
        }

        public GridView View { get; }
    }

    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

    public class PopupMenuShowingEventArgs : EventArgs
    {
        public PopupMenuShowingEventArgs(GridMenuType menuType, GridViewMenu menu, GridColumn column)
        {
            MenuType = menuType;
            Menu = menu;
            Column = column;
        }

        public GridMenuType MenuType { get; }
        public GridViewMenu Menu { get; set; }
        public GridColumn Column { get; }
    }
}
