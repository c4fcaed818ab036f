// Stand-in for DevExpress (not served by any registry): a colour editor: it shows its colour; its popup offers the
// basic colours and the custom colours of its settings; a change of the colour raises ColorChanged and
// EditValueChanged.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// Shows its Color as back colour; a click opens a popup of swatches, and the one picked
    /// becomes the popup's result.
    /// </summary>
    public class ColorEdit : PopupBaseEdit
    {
        static readonly Color[] _BasicColors = { Color.White, Color.LightGray, Color.Gray, Color.Black, Color.Red, Color.Orange, Color.Yellow, Color.LightGreen,
                                                 Color.Green, Color.LightBlue, Color.Blue, Color.MediumBlue, Color.Purple, Color.Pink, Color.Brown, Color.Beige };
        Color _Picked;

        public ColorEdit()
        {
            ReadOnly = true;
            EditValueChanged += (s, e) =>
            {
                BackColor = Color.IsEmpty ? SystemColors.Window : Color.FromArgb(255, Color);
                ColorChanged?.Invoke(this, EventArgs.Empty);
            };
        }

        public override string EditorTypeName { get { return "ColorEdit"; } }

        public new RepositoryItemColorEdit Properties { get { return (RepositoryItemColorEdit)pProperties; } }

        internal override Type pDefaultPropertiesType { get { return typeof(RepositoryItemColorEdit); } }

        public Color Color
        {
            get { return EditValue is Color color ? color : Color.Empty; }
            set { EditValue = value; }
        }

        public event EventHandler ColorChanged;

        protected override string GetDisplayText(object value)
        {
            return "";
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            ShowPopup();
        }

        protected override Control GetPopupContent()
        {
            _Picked = Color;
            var panel = new FlowLayoutPanel { Size = new Size(8 * 22 + 4, 4 * 22 + 4), Padding = new Padding(2) };
            // Up to 32 swatches, basic then non-empty custom colours; the DevExpress popup also
            // offers web and system colours.
            foreach (Color color in _BasicColors.Concat(Properties.CustomColors.Where(c => !c.IsEmpty)).Take(32))
            {
                var swatch = new Button { BackColor = color, Size = new Size(20, 20), Margin = new Padding(1), FlatStyle = FlatStyle.Flat };
                swatch.Click += (s, a) => { _Picked = color; ClosePopup(); };
                panel.Controls.Add(swatch);
            }
            return panel;
        }

        protected override object GetPopupResult()
        {
            return _Picked;
        }
    }
}
