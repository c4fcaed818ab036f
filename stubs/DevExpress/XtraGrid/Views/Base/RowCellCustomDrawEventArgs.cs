// Stand-in for DevExpress (not served by any registry): a grid cell is to be drawn; DefaultDraw draws it the
// grid's way at once, Handled keeps the grid from drawing it afterwards.
using System;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);

    public class RowCellCustomDrawEventArgs : EventArgs
    {
        readonly Action<RowCellCustomDrawEventArgs> _DefaultDraw;

        public RowCellCustomDrawEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, int rowHandle, GridColumn column, object cell, Action<RowCellCustomDrawEventArgs> defaultDraw)
        {
            Cache = cache;
            Bounds = bounds;
            Appearance = appearance;
            RowHandle = rowHandle;
            Column = column;
            Cell = cell;
            _DefaultDraw = defaultDraw;
        }

        public GraphicsCache Cache { get; }
        public Graphics Graphics { get { return Cache.Graphics; } }
        public Rectangle Bounds { get; }
        public AppearanceObject Appearance { get; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object Cell { get; }
        public string DisplayText
        {
            get { return (Cell as DevExpress.XtraGrid.Views.Grid.ViewInfo.GridCellInfo)?.ViewInfo.DisplayText; }
            set { if (Cell is DevExpress.XtraGrid.Views.Grid.ViewInfo.GridCellInfo cell) cell.ViewInfo.DisplayText = value; }
        }

        /// <summary> The cell's value. </summary>
        public object CellValue { get { return (Cell as DevExpress.XtraGrid.Views.Grid.ViewInfo.GridCellInfo)?.ViewInfo.EditValue; } }
        public bool Handled { get; set; }
        internal bool pDefaultDrawn { get; private set; }

        public void DefaultDraw()
        {
            _DefaultDraw?.Invoke(this);
            pDefaultDrawn = true;
        }
    }
}
