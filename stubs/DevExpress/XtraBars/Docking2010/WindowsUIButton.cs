// Stand-in for DevExpress (not served by any registry): a button of a WindowsUIButtonPanel, shown as a small toggle.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace DevExpress.XtraBars.Docking2010
{
    public class WindowsUIButton
    {
        internal readonly CheckBox pBox = new CheckBox { Appearance = Appearance.Button, Size = new Size(14, 14), FlatStyle = FlatStyle.Flat };
        internal WindowsUIButtonPanel pPanel;

        /// <summary>
        /// The toolTip, superTip, imageLocation, imageIndex, imageUri, visibleIndex, isLeft and
        /// isSeparator arguments are ignored in this stub, whereas DevExpress applies them to the
        /// button it draws.
        /// </summary>
        public WindowsUIButton(string caption, Image image, int imageIndex, ImageLocation imageLocation, ButtonStyle style, string toolTip,
            bool useCaption, int groupIndex, bool visible, SuperToolTip superTip, bool useImage, bool isChecked, bool enabled,
            object tag, object imageUri, int visibleIndex, bool isLeft, bool isSeparator)
        {
            Caption = caption;
            Style = style;
            GroupIndex = groupIndex;
            Tag = tag;
            Properties = new WindowsUIButtonProperties(this);
            if (useImage) pBox.Image = image;
            if (useCaption) pBox.Text = caption;
            pBox.Visible = visible;
            pBox.Enabled = enabled;
            pBox.Checked = isChecked;
            pBox.AutoCheck = false;
            pBox.Click += (s, e) => Properties.Checked = style != ButtonStyle.CheckButton || !Properties.Checked;
        }

        public string Caption { get; }
        public ButtonStyle Style { get; }
        public int GroupIndex { get; }
        public object Tag { get; }
        public WindowsUIButtonProperties Properties { get; }
    }

    public class WindowsUIButtonProperties
    {
        readonly WindowsUIButton _Button;

        internal WindowsUIButtonProperties(WindowsUIButton button)
        {
            _Button = button;
        }

        /// <summary> Becoming checked tells the panel, which unchecks the others of the group and raises ButtonChecked. </summary>
        public bool Checked
        {
            get { return _Button.pBox.Checked; }
            set
            {
                if (_Button.pBox.Checked == value) return;
                _Button.pBox.Checked = value;
                if (value) _Button.pPanel?.pChecked(_Button);
            }
        }
    }
}
