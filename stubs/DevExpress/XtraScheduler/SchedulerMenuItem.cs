// Stand-in for DevExpress (not served by any registry): the context menus of the scheduler, their items and ids.
using System;
using System.Linq;
using DevExpress.Utils.Menu;

namespace DevExpress.XtraScheduler
{
    public enum SchedulerMenuItemId
    {
        Custom, DefaultMenu, AppointmentMenu, RulerMenu, NewAppointment, NewAllDayEvent, NewRecurringAppointment, NewRecurringEvent,
        GotoToday, GotoDate, OpenAppointment, DeleteAppointment, DeleteOccurence, EditSeries, EditSeriesSubMenu, StatusSubMenu,
        LabelSubMenu, OpenInNewTab, EditStatuses,
    }

    public class SchedulerMenuItem : DXMenuItem
    {
        public SchedulerMenuItem() { }

        public SchedulerMenuItem(string caption) : base(caption) { }

        public SchedulerMenuItem(string caption, EventHandler click) : base(caption, click) { }

        public SchedulerMenuItemId Id { get; set; } = SchedulerMenuItemId.Custom;
    }

    public class SchedulerPopupMenu : DXPopupMenu
    {
        public SchedulerPopupMenu() { }

        public SchedulerPopupMenu(SchedulerMenuItemId id)
        {
            Id = id;
        }

        public SchedulerMenuItemId Id { get; set; }

        /// <summary>The item with this id in this menu or its sub menus; null if none.</summary>
        public SchedulerMenuItem GetMenuItemById(SchedulerMenuItemId id)
        {
            foreach (DXMenuItem item in Items)
            {
                if (item is SchedulerMenuItem mi && mi.Id == id) return mi;
                if (item is SchedulerPopupMenu sub && sub.GetMenuItemById(id) is SchedulerMenuItem found) return found;
            }
            return null;
        }

        /// <summary>This menu or a sub menu with this id; null if none.</summary>
        public SchedulerPopupMenu GetPopupMenuById(SchedulerMenuItemId id)
        {
            if (Id == id) return this;
            return Items.OfType<SchedulerPopupMenu>().Select(sub => sub.GetPopupMenuById(id)).FirstOrDefault(m => m != null);
        }
    }
}
