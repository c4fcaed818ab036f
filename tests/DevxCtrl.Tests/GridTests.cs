/*
 * Tests grid helpers from devx.ctrl against a small two-row GridView. GridHeaderButton draws a
 * clickable button in column headers unless a subclass cancels it. GridSpinEdit shows spin buttons
 * only in the hovered cell. GridCellBorderDrawHelper frames a cell. HookPopUpLocation moves popups
 * down. ForBackwardButton fires by which half is clicked. Clicks and hovers are sent through the
 * protected mouse handlers, and the results are checked by reading back screen pixels.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using devx.ctrl;
using WinFormsTests;
using Xunit;

namespace DevxCtrl.Tests
{
    public class GridTests
    {
        /// <summary>
        /// The grid has two columns and two rows of anonymous objects: Anna with 1 and Ben with 2.
        /// </summary>
        static GridView pGrid(out GridColumn name, out GridColumn count)
        {
            var grid = new GridControl { Width = 300, Height = 120 };
            var view = new GridView(grid);
            name = view.Columns.AddField("Name");
            count = view.Columns.AddField("Count");
            grid.DataSource = new[] { new { Name = "Anna", Count = 1 }, new { Name = "Ben", Count = 2 } };
            return view;
        }

        class FilterButton : GridHeaderButton
        {
            public readonly List<string> Clicks = new List<string>();
            public FilterButton(GridView view) : base(view) { }
            /// <summary>
            /// Cancelling for "Count" means only the Name header gets a button.
            /// </summary>
            protected override void OnShowColumnButton(OnShowColumnButtonArgs arg) { arg.Cancel = arg.Column.FieldName == "Count"; }
            protected override void OnMouseUp(GridColumn column) { Clicks.Add(column.FieldName); }
        }

        [Fact]
        public void HeaderButtonIsDrawnAndClickedOnlyWhereItIsShown()
        {
            GridView view = pGrid(out GridColumn name, out GridColumn count);
            using (Ui.Show(view.GridControl))
            using (var button = new FilterButton(view))
            {
                button.AddCustomButton();
                Rectangle a = view.GetViewInfo().ColumnsInfo[name].Bounds, b = view.GetViewInfo().ColumnsInfo[count].Bounds;
                // the 14x14 button ends 2 px before the header's right edge
                Point pa = new Point(a.Right - 9, a.Height / 2), pb = new Point(b.Right - 9, b.Height / 2);
                // Three clicks are sent: one on Name's button, one where Count's button would be,
                // and one near the left edge of the Name header. Only the first should reach
                // OnMouseUp.
                foreach (Point p in new[] { pa, pb, new Point(a.Left + 5, pa.Y) })
                {
                    Ui.Mouse(view.GridControl, "OnMouseDown", p.X, p.Y);
                    Ui.Mouse(view.GridControl, "OnMouseUp", p.X, p.Y);
                }
                Assert.Equal(new[] { "Name" }, button.Clicks);
                // The point (Right-16, centre-7) is the button's top-left corner. It should differ
                // between the header with a button and the one without.
                Assert.NotEqual(Ui.Pixel(view.GridControl, a.Right - 16, pa.Y - 7), Ui.Pixel(view.GridControl, b.Right - 16, pb.Y - 7));
            }
        }

        [Fact]
        public void SpinCellShowsItsButtonsOnlyWhileHovered()
        {
            GridView view = pGrid(out GridColumn name, out GridColumn count);
            var spin = new RepositoryItemSpinEdit();
            count.ColumnEdit = spin;
            using (Ui.Show(view.GridControl))
            using (new GridSpinEdit(view, spin))
            {
                Rectangle first = view.GetViewInfo().GetGridCellInfo(0, count).Bounds, second = view.GetViewInfo().GetGridCellInfo(1, count).Bounds;
                // The second row is never hovered, so its spin area gives the plain colour to
                // compare against.
                Color plain = Ui.Pixel(view.GridControl, second.Right - 8, second.Top + 5);
                Ui.Mouse(view.GridControl, "OnMouseMove", first.Left + 5, first.Top + 5, MouseButtons.None);
                Assert.NotEqual(plain, Ui.Pixel(view.GridControl, first.Right - 8, first.Top + 5));
                Assert.Equal(plain, Ui.Pixel(view.GridControl, second.Right - 8, second.Top + 5));
            }
        }

        [Fact]
        public void SearchHitBorderFramesTheCellOutsideOnTheNamedSide()
        {
            using (var bmp = new Bitmap(40, 30))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                // The cell spans x 10 to 29 and y 10 to 19, so the border pixels are checked one
                // pixel outside it.
                var e = new RowCellCustomDrawEventArgs(new GraphicsCache(g), new Rectangle(10, 10, 20, 10), new AppearanceObject(), 0, new GridColumn(), null, null);
                GridCellBorderDrawHelper.DrawCellBorder(e, CellPosition.Left);
                int hit = GridCellBorderDrawHelper.SearchColor.ToArgb();
                // With CellPosition.Left, the frame is drawn left of the cell (9,15), above it
                // (15,9) and below it (15,20), but not on the right (30,15), which stays white.
                Assert.Equal(new[] { hit, hit, hit, Color.White.ToArgb() },
                    new[] { bmp.GetPixel(9, 15).ToArgb(), bmp.GetPixel(15, 9).ToArgb(), bmp.GetPixel(15, 20).ToArgb(), bmp.GetPixel(30, 15).ToArgb() });
            }
        }

        [Fact]
        public void PopupsOpenTwoPixelsLower()
        {
            var edit = new LookUpEdit();
            edit.Properties.DataSource = new[] { "A", "B" };
            using (Ui.Show(edit))
            {
                edit.ShowPopup();
                // The popup's Y is first measured without the hook. Disposing the hook afterwards
                // keeps the change limited to the using block.
                int y = edit.PopupWindow.Location.Y;
                edit.ClosePopup();
                using (new HookPopUpLocation(edit.Properties))
                {
                    edit.ShowPopup();
                    Assert.Equal(y + 2, edit.PopupWindow.Location.Y);
                    edit.ClosePopup();
                }
            }
        }

        [Fact]
        public void BackForwardButtonFiresByHalfAndRepeatsWhileHeld()
        {
            var button = new ForBackwardButton { Width = 200 };
            int back = 0, forward = 0;
            button.Backward += () => back++;
            button.Forward += () => forward++;
            using (Ui.Show(button))
            {
                // On a 200 px button, x=150 is in the right half and fires Forward. x=20 is in the
                // left half and fires Backward.
                Ui.Mouse(button, "OnMouseDown", 150, 10);
                Ui.Mouse(button, "OnMouseUp", 150, 10);
                Assert.Equal(1, forward);
                Ui.Mouse(button, "OnMouseDown", 20, 10);
                // While the button is held, Backward repeats. Pump waits up to 2 s for at least
                // three firings.
                Assert.True(Ui.Pump(2000, () => back >= 3));
                Ui.Mouse(button, "OnMouseUp", 20, 10);
                int held = back;
                // Once the button is released, no more Backward events arrive within 600 ms.
                Ui.Pump(600);
                Assert.Equal(held, back);
                Assert.Equal(1, forward);
            }
        }
    }
}
