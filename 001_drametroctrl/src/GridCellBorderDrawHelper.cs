using System.Drawing;
using System.Reflection;
using drametro.repository;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Container;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.Drawing;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace drametro.ctrl
{
    /// <summary>
    /// Standardmethoden der Grids im System
    /// Zwei Frabvarianten für die Darstellung der Zellenunrahmung 
    /// Default Zeichnung der aktuellen Zelle 
    /// </summary>
    public static class GridCellBorderDrawHelper
    {
        // Randfarbe steht standardmauß fest 
        public static Color DefaultCellBorderColor { get; set; } = Repository.Shared.Color[DefaultAppColors.DarkBlue];

        /// <summary>
        /// Zeichnung der Zellenumrandung mit Farbe Defaultwert 
        /// </summary>
        /// <param name="e"></param>
        /// <param name="pos"> welche Umrandung soll gezeichnet werden Top/Bottom immer - Left/Right optional </param>
        public static void DrawCellBorder(RowCellCustomDrawEventArgs e, CellPosition pos)
        {
            // DefaultCellBorderColor is read on every call, so changing it affects all later draws
            // through this overload.
            DrawCellBorder(e, pos, DefaultCellBorderColor);
        }

        /// <summary>
        /// Zeichnung der Zellenumrandung mit übergebener Farbe
        /// </summary>
        /// <param name="e"></param>
        /// <param name="pos"> </param>
        /// <param name="color"></param>
        public static void DrawCellBorder(RowCellCustomDrawEventArgs e, CellPosition pos, Color color)
        {
            // Randfarbe erst kreiren
            using (Brush b = new SolidBrush(color))
            {

                // Each side is a 1 px band, partly outside Bounds. For Bounds (10, 20, 50, 18):
                // left at x 9, right at x 59, top at y 19, bottom at y 38; the vertical bands
                // cover y 19 to 38.
                if (pos == CellPosition.Left)
                    e.Cache.FillRectangle(b, new Rectangle(e.Bounds.X - 1,
                                             e.Bounds.Y - 1,
                                             1,
                                              e.Bounds.Height + 2));
                // The right band lies on the last pixel column inside the cell, whereas the left
                // band lies just outside it.
                if (pos == CellPosition.Right)
                    e.Cache.FillRectangle(b, new Rectangle(e.Bounds.Right - 1,
                                              e.Bounds.Y - 1,
                                              1,
                                              e.Bounds.Height + 2));
                // Top und Bottom immer 
                e.Cache.FillRectangle(b, new Rectangle(e.Bounds.X - 1,
                                          e.Bounds.Y - 1,
                                          e.Bounds.Width + 1,
                                          1));
                // Bottom is the first row below the cell. Any pos other than Left or Right gets
                // only the top and bottom bands.
                e.Cache.FillRectangle(b, new Rectangle(e.Bounds.X - 1,
                                          e.Bounds.Bottom,
                                          e.Bounds.Width + 1,
                                          1));
            }
        }


        /// <summary>
        /// Same four bands as above, all drawn regardless of cell position.
        /// </summary>
        public static void DrawCellBorder(RowCellCustomDrawEventArgs e, Color color)
        {

            // Randfarbe erst kreiren
            using (Brush b = new SolidBrush(color))
            {

                e.Cache.FillRectangle(b, new Rectangle(e.Bounds.X - 1,
                                         e.Bounds.Y - 1,
                                         1,
                                          e.Bounds.Height + 2));
                e.Cache.FillRectangle(b, new Rectangle(e.Bounds.Right - 1,
                                          e.Bounds.Y - 1,
                                          1,
                                          e.Bounds.Height + 2));
                e.Cache.FillRectangle(b, new Rectangle(e.Bounds.X - 1,
                                          e.Bounds.Y - 1,
                                          e.Bounds.Width + 1,
                                          1));
                e.Cache.FillRectangle(b, new Rectangle(e.Bounds.X - 1,
                                          e.Bounds.Bottom,
                                          e.Bounds.Width + 1,
                                          1));
            }
        }

        /// <summary>
        /// Anzeige der aktuellen Zelle und Zeichnung der Eingabe/Editorzelle 
        /// </summary>
        /// <param name="view"></param>
        /// <param name="e"></param>
        public static void DoDefaultDrawCell(GridView view, RowCellCustomDrawEventArgs e)
        {
            GridViewInfo info = view.GetViewInfo() as GridViewInfo;

            GridCellInfo cellInfo = e.Cell as GridCellInfo;

            GridControl ctrl = view.GridControl;


            // EditorHelper is not public on GridControl, hence the reflection. The lookup uses
            // GridControl itself, so controls derived from it find the property as well.
            PropertyInfo prop = typeof(GridControl).GetProperty("EditorHelper",
                    BindingFlags.NonPublic | BindingFlags.Instance |
                     BindingFlags.DeclaredOnly);

            GridEditorContainerHelper editorHelper =
                prop.GetValue(ctrl, null) as GridEditorContainerHelper;

            // Hintergrund färben 
            GridViewDrawArgs gvargs = new GridViewDrawArgs(e.Cache, info,
                                                           e.Bounds);

            // The background is filled first and the editor is drawn over it at the value
            // rectangle's origin; the reverse order would cover the editor.
            e.Appearance.FillRectangle(e.Cache, e.Bounds);
            editorHelper.DrawCellEdit(gvargs, cellInfo.Editor, cellInfo.ViewInfo,
                e.Appearance, cellInfo.CellValueRect.Location);
        }
    }
}
