/*
 * Paints one-pixel borders around a grid cell during a RowCellCustomDraw event by filling thin
 * rectangles just outside e.Bounds. The left and right strips are one pixel wide and the top and
 * bottom strips one pixel high. The side strips extend one pixel past the cell above and below it.
 */
using System.Drawing;
using DevExpress.XtraGrid.Views.Base;

namespace devx.ctrl
{
  public static class GridCellBorderDrawHelper
  {
    /// <summary>
    /// The fixed color used by the overload that takes no color argument.
    /// </summary>
    public static Color SearchColor
    {
      get
      {
        return Color.FromArgb(0xF7, 0xBE, 0x57);
      }
    }

    public static void DrawCellBorder(RowCellCustomDrawEventArgs e, CellPosition pos)
    {
      DrawCellBorder(e, pos, SearchColor);
    }

    /// <summary>
    /// Always draws the top and bottom strips. It adds the left strip only for CellPosition.Left
    /// and the right strip only for CellPosition.Right, so a run of adjacent cells can be framed as
    /// a single box.
    /// </summary>
    public static void DrawCellBorder(RowCellCustomDrawEventArgs e, CellPosition pos, Color color)
    {
      using (var br = new SolidBrush(color))
      {
        if (pos == CellPosition.Left) // left border
          e.Graphics.FillRectangle(br, new Rectangle(e.Bounds.X - 1, e.Bounds.Y - 1, 1, e.Bounds.Height + 2));
        if (pos == CellPosition.Right) // right border
          e.Graphics.FillRectangle(br, new Rectangle(e.Bounds.Right, e.Bounds.Y - 1, 1, e.Bounds.Height + 2));
        e.Graphics.FillRectangle(br, new Rectangle(e.Bounds.X - 1, e.Bounds.Y - 1, e.Bounds.Width + 1, 1)); // top border
        // Bottom border. With bounds X=10, Y=20, W=50, H=16, the top strip spans x 9..59 at y 19
        // and this strip spans the same x range at y 36 (Bounds.Bottom).
        e.Graphics.FillRectangle(br, new Rectangle(e.Bounds.X - 1, e.Bounds.Bottom, e.Bounds.Width + 1, 1));
      }

    }

    /// <summary>
    /// Draws all four sides. With the same example bounds, the left strip is at x 9 and the right
    /// strip at x 60 (Bounds.Right), both covering y 19..36.
    /// </summary>
    public static void DrawCellBorder(RowCellCustomDrawEventArgs e, Color color)
    {
      using (var br = new SolidBrush(color))
      {
        e.Graphics.FillRectangle(br, new Rectangle(e.Bounds.X - 1, e.Bounds.Y - 1, 1, e.Bounds.Height + 2)); // left
        e.Graphics.FillRectangle(br, new Rectangle(e.Bounds.Right, e.Bounds.Y - 1, 1, e.Bounds.Height + 2)); // right
        e.Graphics.FillRectangle(br, new Rectangle(e.Bounds.X - 1, e.Bounds.Y - 1, e.Bounds.Width + 1, 1)); // top
        e.Graphics.FillRectangle(br, new Rectangle(e.Bounds.X - 1, e.Bounds.Bottom, e.Bounds.Width + 1, 1)); // bottom
      }
    }
  }
}
