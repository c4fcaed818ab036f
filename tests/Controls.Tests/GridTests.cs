/*
 * Tests the border drawing of GridCellBorderDrawHelper and the focus border of
 * GridCellFocusRectangle. pBorder paints one cell's border into a 40 by 30 bitmap and samples one
 * pixel per side, so the sides drawn for each CellPosition can be compared. pPixel renders a whole
 * shown grid, so a test can read the colour at a cell's edge. The grid tests check two things: the
 * focus border appears only once the grid is entered and only on an editable column, and default
 * drawing followed by a border leaves the cell's text visible.
 */
using System.Drawing;
using System.Linq;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using drametro.ctrl;
using drametro.repository;
using WinFormsTests;
using Xunit;

namespace Controls.Tests
{
    public class GridTests
    {
        /// <summary>
        /// Returns the left, right, top and bottom samples in that order, red where a border was
        /// drawn and white elsewhere.
        /// </summary>
        static Color[] pBorder(CellPosition pos)
        {
            using (var bmp = new Bitmap(40, 30))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                // The cell covers x 10 to 29 and y 10 to 19, so x = 29 is its last column and y =
                // 20 the row just below it.
                var e = new RowCellCustomDrawEventArgs(new GraphicsCache(g), new Rectangle(10, 10, 20, 10), new AppearanceObject(), 0, new GridColumn(), null, null);
                GridCellBorderDrawHelper.DrawCellBorder(e, pos, Color.Red);
                // left outside, right inside, top and bottom outside the cell
                return new[] { bmp.GetPixel(9, 15), bmp.GetPixel(29, 15), bmp.GetPixel(15, 9), bmp.GetPixel(15, 20) };
            }
        }

        [Fact]
        public void CellBordersGoOnTheSidesAsked()
        {
            // Built with FromArgb because Color equality also compares known-colour names, and
            // GetPixel returns unnamed colours that would not equal Color.Red or Color.White.
            Color red = Color.FromArgb(255, 0, 0), white = Color.FromArgb(255, 255, 255);
            // First draws left, top and bottom; Middle draws only top and bottom; Last draws
            // right, top and bottom.
            Assert.Equal(new[] { red, white, red, red }, pBorder(CellPosition.First));
            Assert.Equal(new[] { white, white, red, red }, pBorder(CellPosition.Middle));
            Assert.Equal(new[] { white, red, red, red }, pBorder(CellPosition.Last));
            // Without an explicit colour, the border takes the shared repository's SelectedBorder
            // colour.
            Assert.Equal(Repository.Shared.Color[DefaultAppColors.SelectedBorder], GridCellBorderDrawHelper.DefaultCellBorderColor);
        }

        [Fact]
        public void FocusedEditableCellGetsABorderWhileTheGridHasFocus()
        {
            var grid = new GridControl { Width = 300, Height = 120 };
            var view = new GridView(grid);
            GridColumn city = view.Columns.AddField("City"), name = view.Columns.AddField("Name");
            // City is read-only, so focusing it must not draw the focus border.
            city.OptionsColumn.AllowEdit = false;
            grid.DataSource = new[] { new { Name = "Anna", City = "Graz" }, new { Name = "Ben", City = "Linz" } };
            using (Ui.Show(grid))
            using (var rect = new GridCellFocusRectangle(view))
            {
                view.FocusedRowHandle = 1;
                view.FocusedColumn = name;
                Rectangle cell = view.GetViewInfo().GetGridCellInfo(1, name).Bounds;
                Color border = GridCellBorderDrawHelper.DefaultCellBorderColor;
                // Before the grid is entered, the pixel just left of the focused cell is not the
                // border colour.
                Assert.NotEqual(border, pPixel(grid, cell.Left - 1, cell.Top + 5));

                // Ui.Call invokes the protected OnEnter declared on Control, which marks the grid
                // as entered without needing real window focus.
                Ui.Call(grid, typeof(System.Windows.Forms.Control), "OnEnter", System.EventArgs.Empty);
                // ToArgb compares channel values only, so the named default colour can match an
                // unnamed pixel.
                Assert.Equal(border.ToArgb(), pPixel(grid, cell.Left - 1, cell.Top + 5).ToArgb());
                Assert.Equal(border.ToArgb(), pPixel(grid, cell.Right - 1, cell.Top + 5).ToArgb());

                view.FocusedColumn = city;
                Rectangle other = view.GetViewInfo().GetGridCellInfo(1, city).Bounds;
                // With the read-only column focused, that cell's right edge is drawn without the
                // border.
                Assert.NotEqual(border.ToArgb(), pPixel(grid, other.Right - 1, other.Top + 5).ToArgb());
            }
        }

        [Fact]
        public void DefaultDrawnCellShowsItsTextInsideTheBorder()
        {
            var grid = new GridControl { Width = 300, Height = 120 };
            var view = new GridView(grid);
            GridColumn name = view.Columns.AddField("Name");
            // A row of wide letters, so the cell's value rectangle holds dark text pixels to find.
            grid.DataSource = new[] { new { Name = "WWWWWWWW" } };
            view.CustomDrawCell += (s, e) =>
            {
                // The handler draws the default cell first, then the border on top, and sets
                // Handled so the grid draws nothing more for the cell.
                GridCellBorderDrawHelper.DoDefaultDrawCell(view, e);
                GridCellBorderDrawHelper.DrawCellBorder(e, CellPosition.First);
                e.Handled = true;
            };
            using (Ui.Show(grid))
            {
                Rectangle cell = view.GetViewInfo().GetGridCellInfo(0, name).CellValueRect;
                using (var bmp = new Bitmap(grid.Width, grid.Height))
                {
                    grid.DrawToBitmap(bmp, new Rectangle(0, 0, grid.Width, grid.Height));
                    // Searches the value rectangle, shrunk by one pixel on each side to skip the
                    // border, for any pixel darker than half brightness.
                    Assert.Contains(Enumerable.Range(cell.Left + 1, cell.Width - 2).SelectMany(x => Enumerable.Range(cell.Top + 1, cell.Height - 2).Select(y => bmp.GetPixel(x, y))), c => c.GetBrightness() < 0.5f);
                }
            }
        }

        /// <summary>
        /// Renders the grid afresh on each call, so every sample reflects the current focus state.
        /// </summary>
        static Color pPixel(GridControl grid, int x, int y)
        {
            using (var bmp = new Bitmap(grid.Width, grid.Height))
            {
                grid.DrawToBitmap(bmp, new Rectangle(0, 0, grid.Width, grid.Height));
                return bmp.GetPixel(x, y);
            }
        }
    }
}
