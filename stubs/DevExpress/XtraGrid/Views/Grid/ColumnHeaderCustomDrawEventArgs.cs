// Stand-in for DevExpress (not served by any registry): a column header is to be drawn; Painter.DrawObject(Info) draws it the grid's way, Handled keeps
// the grid from drawing it afterwards.
using System;
using System.Drawing;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Drawing;

namespace DevExpress.XtraGrid.Views.Grid
{
    public delegate void ColumnHeaderCustomDrawEventHandler(object sender, ColumnHeaderCustomDrawEventArgs e);

    public class ColumnHeaderCustomDrawEventArgs : EventArgs
    {
        public ColumnHeaderCustomDrawEventArgs(GraphicsCache cache, GridColumnInfoArgs info, ObjectPainter painter)
        {
            Cache = cache;
            Info = info;
            Painter = painter;
        }

        public GraphicsCache Cache { get; }
        public Graphics Graphics { get { return Cache.Graphics; } }
        public GridColumnInfoArgs Info { get; }
        public GridColumn Column { get { return Info.Column; } }
        public Rectangle Bounds { get { return Info.Bounds; } }
        public ObjectPainter Painter { get; }
        public DevExpress.Utils.AppearanceObject Appearance { get { return Info.Appearance; } }
        public bool Handled { get; set; }
    }
}
