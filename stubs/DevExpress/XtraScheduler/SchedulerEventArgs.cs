// Stand-in for DevExpress (not served by any registry): the events of the scheduler control and their arguments.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;
using DevExpress.XtraScheduler.Drawing;

namespace DevExpress.XtraScheduler
{
    public delegate void ActiveViewChangingEventHandler(object sender, ActiveViewChangingEventArgs e);
    public delegate void AppointmentEventHandler(object sender, AppointmentEventArgs e);
    public delegate void AppointmentFormEventHandler(object sender, AppointmentFormEventArgs e);
    public delegate void AppointmentOperationEventHandler(object sender, AppointmentOperationEventArgs e);
    public delegate void InplaceEditorEventHandler(object sender, InplaceEditorEventArgs e);
    public delegate void AppointmentResizeEventHandler(object sender, AppointmentResizeEventArgs e);
    public delegate void AppointmentDragEventHandler(object sender, AppointmentDragEventArgs e);
    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);
    public delegate void SchedulerControlPaintEventHandler(object sender, SchedulerControlPaintEventArgs e);
    public delegate void AppointmentDisplayTextEventHandler(object sender, AppointmentDisplayTextEventArgs e);
    public delegate void QueryResourceColorSchemaEventHandler(object sender, QueryResourceColorSchemaEventArgs e);
    public delegate void DateNavigatorQueryActiveViewTypeHandler(object sender, DateNavigatorQueryActiveViewTypeEventArgs e);

    public class ActiveViewChangingEventArgs : CancelEventArgs
    {
        public ActiveViewChangingEventArgs(SchedulerViewBase oldView, SchedulerViewBase newView)
        {
            OldView = oldView;
            NewView = newView;
        }

        public SchedulerViewBase OldView { get; }
        public SchedulerViewBase NewView { get; }
    }

    public class AppointmentEventArgs : EventArgs
    {
        public AppointmentEventArgs(Appointment appointment)
        {
            Appointment = appointment;
        }

        public Appointment Appointment { get; }
    }

    /// <summary>Handled: the handler shows its own form (or none).</summary>
    public class AppointmentFormEventArgs : AppointmentEventArgs
    {
        public AppointmentFormEventArgs(Appointment appointment) : base(appointment) { }

        public bool Handled { get; set; }
    }

    public class AppointmentOperationEventArgs : AppointmentEventArgs
    {
        public AppointmentOperationEventArgs(Appointment appointment) : base(appointment) { }

        public bool Allow { get; set; } = true;
    }

    public class InplaceEditorEventArgs : AppointmentEventArgs
    {
        public InplaceEditorEventArgs(Appointment appointment, Control inplaceEditor) : base(appointment)
        {
            InplaceEditor = inplaceEditor;
        }

        public Control InplaceEditor { get; set; }
    }

    public enum ResizedSide { AtStartTime, AtEndTime }

    /// <summary>A resize in progress: EditedAppointment has the new times; Allow (with Handled) decides.</summary>
    public class AppointmentResizeEventArgs : EventArgs
    {
        public AppointmentResizeEventArgs(Appointment source, Appointment edited, ResizedSide side)
        {
            SourceAppointment = source;
            EditedAppointment = edited;
            ResizedSide = side;
        }

        public Appointment SourceAppointment { get; }
        public Appointment EditedAppointment { get; }
        public ResizedSide ResizedSide { get; }
        public bool Allow { get; set; } = true;
        public bool Handled { get; set; }
    }

    /// <summary>A drag in progress or its drop: EditedAppointment has the new times and resources.</summary>
    public class AppointmentDragEventArgs : EventArgs
    {
        public AppointmentDragEventArgs(Appointment source, Appointment edited, bool copyEffect)
        {
            SourceAppointment = source;
            EditedAppointment = edited;
            CopyEffect = copyEffect;
        }

        public Appointment SourceAppointment { get; }
        public Appointment EditedAppointment { get; }
        public bool CopyEffect { get; }
        public bool Allow { get; set; } = true;
    }

    public class PopupMenuShowingEventArgs : EventArgs
    {
        public PopupMenuShowingEventArgs(SchedulerPopupMenu menu)
        {
            Menu = menu;
        }

        public SchedulerPopupMenu Menu { get; set; }
    }

    public class SchedulerControlPaintEventArgs : EventArgs
    {
        public SchedulerControlPaintEventArgs(GraphicsCache cache, System.Drawing.Rectangle clipRectangle)
        {
            Cache = cache;
            ClipRectangle = clipRectangle;
        }

        public GraphicsCache Cache { get; }
        public System.Drawing.Graphics Graphics => Cache.Graphics;
        public System.Drawing.Rectangle ClipRectangle { get; }
    }

    public class AppointmentDisplayTextEventArgs : EventArgs
    {
        public AppointmentDisplayTextEventArgs(AppointmentViewInfo viewInfo, string text, string description)
        {
            ViewInfo = viewInfo;
            Text = text;
            Description = description;
        }

        public AppointmentViewInfo ViewInfo { get; }
        public Appointment Appointment => ViewInfo.Appointment;
        public string Text { get; set; }
        public string Description { get; set; }
    }

    public class QueryResourceColorSchemaEventArgs : EventArgs
    {
        public QueryResourceColorSchemaEventArgs(Resource resource, SchedulerColorSchema schema)
        {
            Resource = resource;
            ResourceColorSchema = schema;
        }

        public Resource Resource { get; }
        public SchedulerColorSchema ResourceColorSchema { get; set; }
    }

    /// <summary>Days picked in a date navigator: the view the scheduler switches to (NewViewType may be changed).</summary>
    public class DateNavigatorQueryActiveViewTypeEventArgs : EventArgs
    {
        public DateNavigatorQueryActiveViewTypeEventArgs(SchedulerViewType oldViewType, SchedulerViewType newViewType, DayIntervalCollection selectedDays)
        {
            OldViewType = oldViewType;
            NewViewType = newViewType;
            SelectedDays = selectedDays;
        }

        public SchedulerViewType OldViewType { get; }
        public SchedulerViewType NewViewType { get; set; }

        /// <summary>One interval per picked day.</summary>
        public DayIntervalCollection SelectedDays { get; }
    }
}
