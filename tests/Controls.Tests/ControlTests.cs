/*
 * Exercises the custom controls of the drametro.ctrl library through the WinFormsTests.Ui helpers,
 * which show a control, pump the message loop, send mouse and key input and call protected
 * members. Where drawing or input needs a handle, the test shows its control first. It then
 * asserts on visible state: which ribbon pages an owner object shows, how often the step button
 * raises its events while held, the caption label's fixed size, how the image combo reacts to the
 * wheel and to clearing keys, and which list items stay checked under the toggle.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using drametro.ctrl;
using WinFormsTests;
using Xunit;

namespace Controls.Tests
{
    public class ControlTests
    {
        [Fact]
        public void RibbonShowsAndHidesThePagesOfAnOwner()
        {
            var ribbon = new MainRibbon();
            using (Ui.Show(ribbon))
            {
                // Two owners: a plain object, which can only match itself, and a string, which a
                // second, equal instance must also match.
                object calendar = new object(), list = "Liste";
                RibbonPage start = ribbon.AddRibbonPage("Start", calendar);
                RibbonPage view = ribbon.AddRibbonPage("Ansicht", calendar);
                RibbonPage search = ribbon.AddRibbonPage("Suche", list);
                RibbonPageGroup group = ribbon.AddRibbonPageGroup(start, "Termine");
                var first = new BarButtonItem { Caption = "Neu" };
                var second = new BarButtonItem { Caption = "Löschen" };
                ribbon.AddBarItemToRibbonPageGroup(group, first);
                ribbon.AddBarItemToRibbonPageGroup(group, second);
                // Items added to a group are given distinct Ids.
                Assert.NotEqual(first.Id, second.Id);
                // Added pages stay hidden until an owner shows them, so the ribbon starts with no
                // tab pages.
                Assert.Empty(ribbon.TabPages);

                // Showing the calendar's pages brings up both of them in the order they were
                // added.
                ribbon.ShowMyRibbonPages(calendar);
                Assert.Equal(new[] { "Start", "Ansicht" }, ribbon.TabPages.Cast<TabPage>().Select(p => p.Text).ToArray());
                // owners match by Equals
                ribbon.ShowMyRibbonPages(new string("Liste".ToCharArray()));
                Assert.True(search.Visible);
                // Hiding one owner's pages leaves the other owner's page shown and makes the
                // hidden pages' Visible false.
                ribbon.HideMyRibbonPages(calendar);
                Assert.Equal(new[] { "Suche" }, ribbon.TabPages.Cast<TabPage>().Select(p => p.Text).ToArray());
                Assert.False(view.Visible);

                // shown again, the selected page shows its items
                ribbon.ShowMyRibbonPages(calendar);
                ribbon.HideMyRibbonPages(list);
                Assert.Equal("Start", ribbon.SelectedTab.Text);
                // Only the first of the two remaining tab pages is visible: it is the selected
                // Start page.
                Assert.Equal(new[] { true, false }, ribbon.TabPages.Cast<TabPage>().Select(p => p.Visible).ToArray());
            }
        }

        [Fact]
        public void ForBackwardButtonRaisesItsEventsAndRepeatsWhileHeld()
        {
            // The button is 600 pixels wide; the test expects x = 100 to step backward and x =
            // 300, the midpoint, to step forward.
            var button = new ForBackwardButton { Width = 600, Height = 60, Caption = "KW 12" };
            using (Ui.Show(button, 700, 200))
            {
                int back = 0, forward = 0;
                button.Backward += () => back++;
                button.Forward += () => forward++;

                // The press alone raises Backward once, before any message is pumped.
                Ui.MouseDown(button, 100, 30);
                Assert.Equal(1, back);
                Ui.Pump(1000);
                Ui.MouseUp(button, 100, 30);
                // Held for about a second, the repeat adds one to three further steps; a range is
                // asserted because timer ticks vary.
                Assert.InRange(back, 2, 4);
                int held = back;
                Ui.Pump(500);
                // After release, no further repeats arrive even while the loop keeps running.
                Assert.Equal(held, back);

                Ui.MouseDown(button, 300, 30);
                Ui.MouseUp(button, 300, 30);
                // A quick press and release raises Forward exactly once.
                Assert.Equal(1, forward);
            }
        }

        [Fact]
        public void CaptionLabelKeepsItsSizeAndPadsTheText()
        {
            // Text ending in a space and a tab reads back ending in two spaces.
            var label = new CaptionLabel { Text = "Allgemein \t" };
            Assert.Equal("Allgemein  ", label.Text);
            // The size stays at 300 by 34, whatever text is set.
            Assert.Equal(new Size(300, 34), label.Size);
        }

        [Fact]
        public void ImageComboClearsOnDeleteAndKeepsItsValueOnTheWheel()
        {
            var combo = new GALVEFENImageComboBoxEdit();
            combo.Properties.Items.Add(new ImageComboBoxItem("Rot", 1, 0));
            combo.Properties.Items.Add(new ImageComboBoxItem("Grün", 2, 1));
            using (Ui.Show(combo))
            {
                combo.EditValue = 2;
                Assert.Equal("Grün", combo.Text);
                // One wheel notch down (delta -120) goes through the protected OnMouseWheel; the
                // value must not move to the other item.
                Ui.Call(combo, typeof(Control), "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 5, 5, -120));
                Assert.Equal(2, combo.EditValue);
                // Delete clears the value to null, and Backspace does the same below.
                Ui.KeyDown(combo, Keys.Delete);
                Assert.Null(combo.EditValue);
                combo.EditValue = 1;
                Ui.KeyDown(combo, Keys.Back);
                Assert.Null(combo.EditValue);
            }
        }

        [Fact]
        public void ToggleLeavesOneItemChecked()
        {
            var box = new CheckedListBoxControl();
            box.Items.AddRange(new object[] { "Mo", "Di", "Mi" });
            using (Ui.Show(box))
            using (var toggle = new CheckedListBoxToggle(box))
            {
                // Without OneItemMustBeChecked, checking item 2 unchecks item 0, and the last
                // checked item can still be unchecked.
                box.SetItemChecked(0, true);
                box.SetItemChecked(2, true);
                Assert.Equal(new[] { 2 }, box.CheckedIndices.Cast<int>().ToArray());
                box.SetItemChecked(2, false);
                Assert.Empty(box.CheckedIndices);

                // With the flag set, unchecking the only checked item is refused, so index 1 stays
                // checked.
                toggle.OneItemMustBeChecked = true;
                box.SetItemChecked(1, true);
                box.SetItemChecked(1, false);
                Assert.Equal(new[] { 1 }, box.CheckedIndices.Cast<int>().ToArray());
            }
        }
    }
}
