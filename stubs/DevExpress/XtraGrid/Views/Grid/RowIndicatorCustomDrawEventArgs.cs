// Stand-in for DevExpress (not served by any registry): the indicator cell left of a row is to be drawn (its image
// index may be changed; -1: none).
using System;
using System.Drawing;
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraGrid.Views.Grid
{
    public delegate void RowIndicatorCustomDrawEventHandler(object sender, RowIndicatorCustomDrawEventArgs e);

    public class RowIndicatorCustomDrawEventArgs : EventArgs
    {
        public RowIndicatorCustomDrawEventArgs(GraphicsCache cache, int rowHandle, Rectangle bounds)
        {
            Cache = cache;
            RowHandle = rowHandle;
            Info = new IndicatorObjectInfoArgs { Bounds = bounds };
        }

        public GraphicsCache Cache { get; }
        public int RowHandle { get; }
        public IndicatorObjectInfoArgs Info { get; }
        public Rectangle Bounds { get { return Info.Bounds; } }
        public bool Handled { get; set; }
    }

    public class IndicatorObjectInfoArgs : ObjectInfoArgs
    {
        public int ImageIndex { get; set; } = -1;
    }
}
