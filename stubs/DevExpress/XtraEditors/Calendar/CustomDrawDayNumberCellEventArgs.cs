// Stand-in for DevExpress (not served by any registry): custom drawing of a day cell of a calendar: the handler may
// change the style (colour, font) the day is drawn with, or draw it (Handled).
using System;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraEditors.Calendar
{
    public delegate void CustomDrawDayNumberCellEventHandler(object sender, CustomDrawDayNumberCellEventArgs e);

    public class CustomDrawDayNumberCellEventArgs : EventArgs
    {
        public CustomDrawDayNumberCellEventArgs(GraphicsCache cache, DateTime date, Rectangle bounds, AppearanceObject style)
        {
            Cache = cache;
            Date = date;
            Bounds = bounds;
            Style = style;
        }

        public GraphicsCache Cache { get; }
        public Graphics Graphics => Cache.Graphics;
        public DateTime Date { get; }
        public Rectangle Bounds { get; }
        public AppearanceObject Style { get; }
        public bool Selected { get; internal set; }
        public bool Handled { get; set; }
    }
}
