// Stand-in for DevExpress (not served by any registry): the scheduler commands of bar items: switching the view,
// grouping, the time scale and the work-time-only display of the controller's scheduler.
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;

namespace DevExpress.XtraScheduler.UI
{
    public abstract class SchedulerCommandBarItem : BarButtonItem
    {
        protected SchedulerCommandBarItem(string caption)
        {
            Caption = caption;
            ItemClick += (s, e) => { if (Controller?.Control != null) Execute(Controller.Control); };
        }

        internal SchedulerBarController Controller { get; set; }

        /// <summary>The command applies to the scheduler now (the item shows as pressed).</summary>
        public bool Checked => Controller?.Control != null && IsChecked(Controller.Control);

        protected abstract void Execute(SchedulerControl control);

        protected virtual bool IsChecked(SchedulerControl control) => false;
    }

    public abstract class SwitchViewItemBase : SchedulerCommandBarItem
    {
        readonly SchedulerViewType _Type;

        protected SwitchViewItemBase(SchedulerViewType type, string caption) : base(caption)
        {
            _Type = type;
        }

        protected override void Execute(SchedulerControl control) => control.ActiveViewType = _Type;

        protected override bool IsChecked(SchedulerControl control) => control.ActiveViewType == _Type;
    }

    /// <summary>
    /// Captions here are fixed German text, whereas DevExpress takes these captions from its
    /// localizer.
    /// </summary>
    public class SwitchToDayViewItem : SwitchViewItemBase { public SwitchToDayViewItem() : base(SchedulerViewType.Day, "Tag") { } }

    public class SwitchToWorkWeekViewItem : SwitchViewItemBase { public SwitchToWorkWeekViewItem() : base(SchedulerViewType.WorkWeek, "Arbeitswoche") { } }

    public class SwitchToWeekViewItem : SwitchViewItemBase { public SwitchToWeekViewItem() : base(SchedulerViewType.Week, "Woche") { } }

    public class SwitchToMonthViewItem : SwitchViewItemBase { public SwitchToMonthViewItem() : base(SchedulerViewType.Month, "Monat") { } }

    public class SwitchToTimelineViewItem : SwitchViewItemBase { public SwitchToTimelineViewItem() : base(SchedulerViewType.Timeline, "Zeitachse") { } }

    /// <summary>Groups by this type, or ends the grouping when it is grouped so already.</summary>
    public abstract class GroupByItemBase : SchedulerCommandBarItem
    {
        readonly SchedulerGroupType _Type;

        protected GroupByItemBase(SchedulerGroupType type, string caption) : base(caption)
        {
            _Type = type;
        }

        protected override void Execute(SchedulerControl control) => control.GroupType = control.GroupType == _Type ? SchedulerGroupType.None : _Type;

        protected override bool IsChecked(SchedulerControl control) => control.GroupType == _Type;
    }

    public class GroupByDateItem : GroupByItemBase { public GroupByDateItem() : base(SchedulerGroupType.Date, "Nach Datum") { } }

    public class GroupByResourceItem : GroupByItemBase { public GroupByResourceItem() : base(SchedulerGroupType.Resource, "Nach Ressource") { } }

    /// <summary>Lists the time slots of the day view shown; the one picked becomes its time scale.</summary>
    public class SwitchTimeScalesItem : SchedulerCommandBarItem
    {
        public SwitchTimeScalesItem() : base("Zeitskala") { }

        protected override void Execute(SchedulerControl control)
        {
            var view = control.ActiveView as DayView;
            if (view == null) return;
            var strip = new ContextMenuStrip();
            foreach (TimeSlot slot in view.TimeSlots)
                strip.Items.Add(new ToolStripMenuItem(slot.DisplayName, null, (s, e) => view.TimeScale = slot.Value) { Checked = view.TimeScale == slot.Value });
            strip.Closed += (s, e) => strip.BeginInvoke((Action)strip.Dispose);
            strip.Show(Control.MousePosition);
        }
    }

    /// <summary>Switches the work-time-only display of the day view shown.</summary>
    public class SwitchShowWorkTimeOnlyItem : SchedulerCommandBarItem
    {
        public SwitchShowWorkTimeOnlyItem() : base("Arbeitszeit") { }

        protected override void Execute(SchedulerControl control)
        {
            if (control.ActiveView is DayView view) view.ShowWorkTimeOnly = !view.ShowWorkTimeOnly;
        }

        protected override bool IsChecked(SchedulerControl control) => (control.ActiveView as DayView)?.ShowWorkTimeOnly == true;
    }
}
