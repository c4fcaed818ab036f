/*
 * Exercises the up-down list box through its inner bar buttons, text editor and list, which the Ui
 * helper reads from private fields by name, and checks the item order, selection, button states
 * and events that result. Each test builds a list with pList and shows it inside a using block, so
 * the window lives only for that test. Settings such as ProtectedItemsCount, MaxItemsCount,
 * Editable and SelectionMode are changed before or while the list is shown. The tests then check
 * that the button enablement and the inner list follow each change.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using devx.ctrl;
using drametro.ctrl;
using WinFormsTests;
using Xunit;

namespace Controls.Tests
{
    public class UpDownListBoxTests
    {
        /// <summary>
        /// Minimal item type: EditValue is the text the inline editor reads and writes, and
        /// ToString returns it, so an item added through the Add button shows up as "E" in
        /// ItemsRange.
        /// </summary>
        class Room : IUpDownListBoxItem
        {
            public string EditValue { get; set; }
            public override string ToString() { return EditValue; }
        }

        /// <summary>
        /// Builds the list from plain strings through ItemsRange, without showing it; each test
        /// shows it through Ui.Show.
        /// </summary>
        static GALVEFENUpDownListBox pList(params string[] items)
        {
            var list = new GALVEFENUpDownListBox();
            list.ItemsRange = items;
            return list;
        }

        /// <summary>
        /// Reads the inner bar button stored in the named private field, so a test can check its
        /// Enabled state and click it as the toolbar would.
        /// </summary>
        static BarButtonItem pButton(GALVEFENUpDownListBox list, string name) { return Ui.Field<BarButtonItem>(list, name); }

        [Fact]
        public void MovesAddsAndRemovesBelowTheProtectedRows()
        {
            GALVEFENUpDownListBox list = pList("A", "B", "C", "D");
            using (Ui.Show(list))
            {
                // With one protected row, row 0 ("A") can't be moved, removed or selected, and
                // nothing can move above it; rows from index 1 on stay free.
                list.ProtectedItemsCount = 1;
                var actions = new List<UpDownListBoxButton>();
                // Records every button in the order pressed; for Add the handler hands the new
                // item back through e.NewItem, and that item is what the list appends.
                list.ButtonAction += (s, e) => { actions.Add(e.Button); if (e.Button == UpDownListBoxButton.Add) e.NewItem = new Room { EditValue = "E" }; };

                // "C" at index 2 moves up past "B" to index 1, and the selection follows it there.
                list.SelectRow(2);
                pButton(list, "_BarButtonUp").PerformClick();
                Assert.Equal(new[] { "A", "C", "B", "D" }, list.ItemsRange);
                Assert.Equal(1, list.SelectedIndex);
                // row 0 is protected: no further up, no removing it, no selecting it
                Assert.False(pButton(list, "_BarButtonUp").Enabled);
                // The Up button is disabled, so this click changes nothing and adds no entry to
                // actions.
                pButton(list, "_BarButtonUp").PerformClick();
                Assert.Equal(new[] { "A", "C", "B", "D" }, list.ItemsRange);
                // Selecting the protected row is refused, so the selection stays on index 1.
                list.SelectRow(0);
                Assert.Equal(1, list.SelectedIndex);

                // Down moves "C" from index 1 back to 2, which restores the starting order.
                pButton(list, "_BarButtonDown").PerformClick();
                Assert.Equal(new[] { "A", "B", "C", "D" }, list.ItemsRange);

                // With four items and a maximum of five, Add appends "E" at index 4 and selects
                // it, then disables itself because Count now equals MaxItemsCount.
                list.MaxItemsCount = 5;
                pButton(list, "_BarButtonAdd").PerformClick();
                Assert.Equal("E", list.ItemsRange[4]);
                Assert.Equal("E", list.SelectedItem.EditValue);
                Assert.False(pButton(list, "_BarButtonAdd").Enabled);
                // AddItem from code is held to the same limit: Count stays at 5 and "F" is not
                // added.
                list.AddItem("F");
                Assert.Equal(5, list.Count);

                // Remove deletes the selected "E", and Count drops to 4, which enables Add again
                // until MaxItemsCount is lowered to 4.
                pButton(list, "_BarButtonDel").PerformClick();
                Assert.Equal(new[] { "A", "B", "C", "D" }, list.ItemsRange);
                Assert.True(pButton(list, "_BarButtonAdd").Enabled);
                list.MaxItemsCount = 4;
                Assert.False(pButton(list, "_BarButtonAdd").Enabled);
                // One event for each of Up, Down, Add and Remove; the click on the disabled Up
                // button raised none.
                Assert.Equal(new[] { UpDownListBoxButton.Up, UpDownListBoxButton.Down, UpDownListBoxButton.Add, UpDownListBoxButton.Remove }, actions.ToArray());
            }
        }

        [Fact]
        public void ButtonsStartEnabledAsTheirDefaultSays()
        {
            GALVEFENUpDownListBox list = pList("A", "B", "C");
            using (Ui.Show(list))
            {
                // The middle row is selected so that Up and Down both have room to move; all three
                // switches start out true.
                list.SelectRow(1);
                Assert.True(list.EnableButtonUpDown && list.EnableButtonAdd && list.EnableButtonRemove);
                Assert.True(pButton(list, "_BarButtonUp").Enabled);
                Assert.True(pButton(list, "_BarButtonDown").Enabled);
                Assert.True(pButton(list, "_BarButtonDel").Enabled);
                // Switching EnableButtonUpDown off disables Up even though the selected row could
                // still move.
                list.EnableButtonUpDown = false;
                Assert.False(pButton(list, "_BarButtonUp").Enabled);
            }
        }

        [Fact]
        public void InlineEditorWritesTrimmedTextIntoTheItem()
        {
            var room = new Room { EditValue = "Raum 1" };
            // Editable brings up an inline TextEdit for the selected row; the first item is
            // protected and so is never put in the editor.
            var list = new GALVEFENUpDownListBox { Editable = true, ProtectedItemsCount = 1 };
            list.ItemsObjectRange = new IUpDownListBoxItem[] { new Room { EditValue = "fix" }, room };
            using (Ui.Show(list))
            {
                var editor = Ui.Field<TextEdit>(list, "_TextEdit");
                string changed = null;
                // ItemChanged carries the new text in e.Value.
                list.ItemChanged += (s, e) => changed = (string)e.Value;

                // Selecting the editable row shows the editor, filled with the item's EditValue.
                list.SelectRow(1);
                Assert.True(editor.Visible);
                Assert.Equal("Raum 1", editor.Text);
                // Setting the text is enough: the trimmed value goes straight into the Room and
                // into ItemChanged, with no separate commit step.
                editor.Text = " Raum 2 ";
                Assert.Equal("Raum 2", room.EditValue);
                Assert.Equal("Raum 2", changed);

                // a protected row is never edited
                Ui.Field<GALVEFENListBox>(list, "_UpDownListBoxControl").SelectedIndex = 0;
                Assert.False(editor.Visible);
            }
        }

        [Fact]
        public void SelectionChangeByClickCanBeCancelled()
        {
            GALVEFENUpDownListBox list = pList("A", "B", "C");
            using (Ui.Show(list))
            {
                // Mouse and key input is sent to the inner list, where the user's clicks and keys
                // actually land.
                var inner = Ui.Field<GALVEFENListBox>(list, "_UpDownListBoxControl");
                list.SelectRow(0);
                bool cancel = true;
                int asked = 0;
                // e.Index holds the current index (0) on every request, not the target row; cancel
                // decides the outcome, and asked counts the requests.
                list.SelectedIndexChanging += (s, e) => { asked++; Assert.Equal(0, e.Index); e.Cancel = cancel; };
                Rectangle row2 = inner.GetItemRectangle(2);

                // A point 5 px right and 2 px down inside row 2 asks to change the selection, and
                // the veto keeps it on 0; the Down key below is vetoed the same way.
                Ui.MouseDown(inner, row2.X + 5, row2.Y + 2);
                Assert.Equal(0, list.SelectedIndex);
                Ui.KeyDown(inner, Keys.Down);
                Assert.Equal(0, list.SelectedIndex);

                // With the veto lifted, the same click reaches row 2; that makes three requests in
                // all, two clicks and one key.
                cancel = false;
                Ui.MouseDown(inner, row2.X + 5, row2.Y + 2);
                Assert.Equal(2, list.SelectedIndex);
                Assert.Equal(3, asked);
            }
        }

        [Fact]
        public void SelectionModeReachesTheList()
        {
            GALVEFENUpDownListBox list = pList("A", "B", "C");
            using (Ui.Show(list))
            {
                var inner = Ui.Field<GALVEFENListBox>(list, "_UpDownListBoxControl");
                // The outer SelectionMode is passed on to the inner list unchanged.
                list.SelectionMode = SelectionMode.MultiSimple;
                Assert.Equal(SelectionMode.MultiSimple, inner.SelectionMode);

                // None: clicks select nothing, code still can
                list.SelectionMode = SelectionMode.None;
                // SelectRow(0) still works under None, while a click on row 1 leaves the selection
                // on row 0.
                list.SelectRow(0);
                Rectangle row1 = inner.GetItemRectangle(1);
                Ui.MouseDown(inner, row1.X + 5, row1.Y + 2);
                Assert.Equal(0, list.SelectedIndex);

                // Switching Editable on forces single selection on the inner list and overrides
                // None.
                list.Editable = true;
                Assert.Equal(SelectionMode.One, inner.SelectionMode);
            }
        }
    }
}
