// Stand-in for DevExpress (not served by any registry): a row-wide element (a group row) is to be drawn; its info
// (the group's text) may be changed, Handled keeps the grid from drawing it.
using System;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraGrid.Views.Base
{
    public delegate void RowObjectCustomDrawEventHandler(object sender, RowObjectCustomDrawEventArgs e);

    public class RowObjectCustomDrawEventArgs : EventArgs
    {
        public RowObjectCustomDrawEventArgs(GraphicsCache cache, int rowHandle, ObjectInfoArgs info, AppearanceObject appearance)
        {
            Cache = cache;
            RowHandle = rowHandle;
            Info = info;
            Appearance = appearance;
        }

        public GraphicsCache Cache { get; }
        public int RowHandle { get; }
        public ObjectInfoArgs Info { get; }
        public AppearanceObject Appearance { get; }
        public Rectangle Bounds { get { return Info.Bounds; } }
        public bool Handled { get; set; }
    }
}
