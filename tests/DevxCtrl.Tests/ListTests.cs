/*
 * Drives three list editors through their real WinForms handles: an up/down list box, its checked
 * variant, and a toggle helper on a plain checked list box. Each test shows the control with
 * Ui.Show and finds private toolbar buttons and the inner list box by field name with Ui.Field. It
 * then raises protected key handlers with Ui.Call, so every assertion follows the same path a
 * user's click or key press takes.
 */
using System.Windows.Forms;
using cyrivo.repository;
using DevExpress.XtraBars;
using devx.ctrl;
using WinFormsTests;
using Xunit;

namespace DevxCtrl.Tests
{
    public class ListTests
    {
        /// <summary>
        /// A minimal list item whose EditValue is its name; ToString returns that name, so the list
        /// shows it and the assertions compare it.
        /// </summary>
        class Room : IUpDownListBoxItem
        {
            public Room(string name) { EditValue = name; }
            public string EditValue { get; set; }
            public override string ToString() { return EditValue; }
        }

        /// <summary>
        /// Looks up a toolbar button by its private field name, so renaming the _BarButtonUp,
        /// _BarButtonAdd or _BarButtonDown fields breaks these tests.
        /// </summary>
        static BarButtonItem pButton(Control list, string name) { return Ui.Field<BarButtonItem>(list, name); }

        [Fact]
        public void UpDownListMovesAddsAndLetsTheOwnerVetoASelectionChange()
        {
            // With one protected item, row 0 ("A") stays pinned; the assertion after the move
            // expects Up to be disabled on row 1, since moving from there would pass the protected
            // row.
            var list = new UCUpDownListBox { ProtectedItemsCount = 1 };
            list.ItemsRange = new[] { "A", "B", "C", "D" };
            // Add asks the owner for the new item through ButtonAction; only the Add button gets
            // one here.
            list.ButtonAction += (s, e) => { if (e.Button == UpDownListBoxButton.Add) e.NewItem = new Room("E"); };
            using (Ui.Show(list))
            {
                // Row 2 holds "C"; Up swaps it with "B", giving A, C, B, D with "C" now selected
                // on row 1.
                list.SelectRow(2);
                pButton(list, "_BarButtonUp").PerformClick();
                Assert.Equal(new[] { "A", "C", "B", "D" }, list.ItemsRange);
                // row 1 sits below the protected row 0
                Assert.False(pButton(list, "_BarButtonUp").Enabled);

                // The new "E" is appended and selected, which puts the selection at index 4 of
                // five items.
                pButton(list, "_BarButtonAdd").PerformClick();
                Assert.Equal("E", list.SelectedItem.EditValue);

                // This handler cancels every selection change, so the Up key below must leave
                // index 4 selected instead of moving to 3.
                list.SelectedIndexChanging += (s, e) => e.Cancel = true;
                Ui.Call(Ui.Field<CYRIVOListBox>(list, "_UpDownListBoxControl"), typeof(Control), "OnKeyDown", new KeyEventArgs(Keys.Up));
                Assert.Equal(4, list.SelectedIndex);
            }
        }

        [Fact]
        public void CheckedListSetsAndReadsChecksKeepsThemWhenMovingAndLetsTheUserCheck()
        {
            var list = new UCUpDownCheckedListBox();
            list.ItemsObjectRange = new IUpDownListBoxItem[] { new Room("A"), new Room("B"), new Room("C") };
            int checks = 0;
            list.ItemCheck += (s, e) => checks++;
            using (Ui.Show(list))
            {
                // No MaxItemsCount is set yet, and with three items Add is disabled; raising the
                // limit to 5 enables it.
                Assert.False(pButton(list, "_BarButtonAdd").Enabled);
                list.MaxItemsCount = 5;
                Assert.True(pButton(list, "_BarButtonAdd").Enabled);
                // "X" matches no item and is skipped; the result comes back in list order (A, C),
                // not in the given order, and ItemCheck fires once per item actually checked.
                list.CheckedItems = new[] { "C", "X", "A" };
                Assert.Equal(new[] { "A", "C" }, list.CheckedItems);
                Assert.Equal(2, checks);
                Assert.Equal("B", list.ItemsObjectRange[1].EditValue);

                var box = Ui.Field<CYRIVOCheckedListBoxControl>(list, "_UpDownListBoxControl");
                box.SelectedIndex = 0;
                // Moving "A" down carries its check with it: the checks follow the items, not the
                // rows.
                pButton(list, "_BarButtonDown").PerformClick();
                Assert.Equal(new[] { "B", "A", "C" }, list.ItemsRange);
                Assert.Equal(new[] { "A", "C" }, list.CheckedItems);

                // the user checks B with the space key
                box.SelectedIndex = 0;
                // The space key toggles the selected row "B", and this user check also raises
                // ItemCheck, bringing the count to 3.
                Ui.Call(box, typeof(Control), "OnKeyPress", new KeyPressEventArgs(' '));
                Assert.Equal(3, list.CheckedItemsCount);
                Assert.Equal(3, checks);
            }
        }

        [Fact]
        public void ToggleKeepsOneItemChecked()
        {
            var box = new DevExpress.XtraEditors.CheckedListBoxControl();
            box.Items.AddRange(new object[] { "Mo", "Di", "Mi" });
            using (Ui.Show(box))
            using (var toggle = new CheckedListBoxToggle(box) { OneItemMustBeChecked = true })
            {
                // With OneItemMustBeChecked, checking index 2 must clear index 0, and unchecking
                // index 2, the last checked item, must be undone, so only index 2 stays checked.
                box.SetItemChecked(0, true);
                box.SetItemChecked(2, true);
                box.SetItemChecked(2, false);
                Assert.Equal(new[] { 2 }, new System.Collections.Generic.List<int>(System.Linq.Enumerable.Cast<int>(box.CheckedIndices)).ToArray());
            }
        }
    }
}
