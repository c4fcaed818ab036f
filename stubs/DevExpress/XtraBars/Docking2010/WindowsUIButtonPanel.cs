// Stand-in for DevExpress (not served by any registry): a row of buttons; check buttons of one group index
// exclude each other, and checking one raises ButtonChecked.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars.Docking2010
{
    public class WindowsUIButtonPanel : Panel
    {
        public WindowsUIButtonPanel()
        {
            Buttons = new WindowsUIButtonCollection(this);
        }

        public WindowsUIButtonCollection Buttons { get; }

        /// <summary>
        /// The Normal, Hovered and Pressed appearances are kept but never applied to the buttons in
        /// this stub, unlike DevExpress, which paints the buttons with them.
        /// </summary>
        public ButtonsPanelAppearance AppearanceButton { get; } = new ButtonsPanelAppearance();

        public int ButtonInterval { get; set; }

        public bool UseButtonBackgroundImages { get; set; } = true;

        /// <summary>
        /// Only checking a button raises an event here; buttons unchecked by their group raise
        /// nothing, whereas DevExpress also has ButtonUnchecked for that.
        /// </summary>
        public event ButtonEventHandler ButtonChecked;

        internal void pChecked(WindowsUIButton button)
        {
            foreach (WindowsUIButton other in Buttons)
                if (other != button && other.Style == ButtonStyle.CheckButton && other.GroupIndex == button.GroupIndex)
                    other.Properties.Checked = false;
            ButtonChecked?.Invoke(this, new ButtonEventArgs(button));
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            int x = 0;
            foreach (WindowsUIButton button in Buttons)
            {
                button.pBox.Location = new Point(x, 0);
                x += button.pBox.Width + ButtonInterval;
            }
        }
    }

    public class WindowsUIButtonCollection : Collection<WindowsUIButton>
    {
        readonly WindowsUIButtonPanel _Panel;

        internal WindowsUIButtonCollection(WindowsUIButtonPanel panel)
        {
            _Panel = panel;
        }

        protected override void InsertItem(int index, WindowsUIButton item)
        {
            base.InsertItem(index, item);
            item.pPanel = _Panel;
            _Panel.Controls.Add(item.pBox);
            _Panel.PerformLayout();
        }
    }

    public class ButtonsPanelAppearance
    {
        public AppearanceObject Normal { get; } = new AppearanceObject();
        public AppearanceObject Hovered { get; } = new AppearanceObject();
        public AppearanceObject Pressed { get; } = new AppearanceObject();
    }

    public delegate void ButtonEventHandler(object sender, ButtonEventArgs e);

    public class ButtonEventArgs : EventArgs
    {
        public ButtonEventArgs(WindowsUIButton button)
        {
            Button = button;
        }

        public WindowsUIButton Button { get; }
    }

    public enum ButtonStyle { PushButton, CheckButton }
}
