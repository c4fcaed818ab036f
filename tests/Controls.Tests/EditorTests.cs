/*
 * Checks three editors. The bottom slider and the bottom tracker take their value from the x of a
 * mouse press, and the tracker paints a colour band. The GAS edit hosts a tracker in its popup and
 * takes that tracker's value when the popup closes.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using drametro.ctrl;
using WinFormsTests;
using Xunit;

namespace Controls.Tests
{
    public class EditorTests
    {
        [Fact]
        public void SliderAndTrackerTakeTheValueUnderThePointer()
        {
            // Both editors are 220 pixels wide. The asserts fix the mapping: slider x = 110 gives
            // 5, tracker x = 10 gives -2, tracker x = 165 gives 1.
            var slider = new BottomSlider { Width = 220 };
            var tracker = new BottomTracker { Width = 220 };
            Assert.IsType<RepositoryItemTracker>(tracker.Properties);
            Ui.MouseDown(slider, 110, 10);
            Assert.Equal(5, slider.Value);
            Ui.MouseDown(tracker, 10, 10);
            Assert.Equal(-2, tracker.Value);
            Ui.MouseDown(tracker, 165, 10);
            Assert.Equal(1, tracker.Value);
            // left of the scale: the range keeps the value at its minimum
            Ui.MouseDown(slider, 0, 10);
            Assert.Equal(0, slider.Value);
        }

        [Fact]
        public void TrackerDrawsItsColourBand()
        {
            var tracker = new BottomTracker { Width = 220, Height = 60 };
            using (Ui.Show(tracker))
            using (var bmp = new Bitmap(220, 60))
            {
                tracker.DrawToBitmap(bmp, new Rectangle(0, 0, 220, 60));
                // One sample near each end of the band: the left must be reddish (R over 200, G
                // under 80) and the right greenish.
                Color left = bmp.GetPixel(14, 20), right = bmp.GetPixel(200, 20);
                Assert.True(left.R > 200 && left.G < 80, left.ToString());
                Assert.True(right.G > 90 && right.R < 80, right.ToString());
            }
        }

        [Fact]
        public void GasEditTakesTheTrackerValueOfItsPopup_EachTimeItOpens()
        {
            var gas = new GASEdit { Width = 220 };
            using (Ui.Show(gas))
            {
                // The tracker found in the popup starts at the edit's value 1.
                gas.EditValue = 1;
                gas.ShowPopup();
                Assert.True(gas.IsPopupOpen);
                var tracker = (BottomTracker)gas.Properties.PopupControl.Controls[0];
                Assert.Equal(1, tracker.Value);
                // A press near the right end sets the tracker to 2, which the edit takes when the
                // popup closes.
                Ui.MouseDown(tracker, tracker.Width - 10, 10);
                gas.ClosePopup();
                Assert.False(gas.IsPopupOpen);
                Assert.Equal(2, gas.EditValue);

                // a second time: the same tracker, still in use
                Assert.False(tracker.IsDisposed);
                // The second opening reuses the same tracker; a press at its left end gives -2,
                // which closing hands to the edit.
                gas.ShowPopup();
                Ui.MouseDown(tracker, 10, 10);
                gas.ClosePopup();
                Assert.Equal(-2, gas.EditValue);
            }
        }
    }
}
