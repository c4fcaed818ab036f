// Stand-in for DevExpress (not served by any registry): a label with an appearance; AutoSizeMode Vertical keeps
// the width and grows the height to the wrapped text.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public class LabelControl : Label
    {
        LabelAutoSizeMode _AutoSizeMode = LabelAutoSizeMode.Default;

        public LabelControl()
        {
            Appearance.Changed += (s, e) => { if (Appearance.Options.UseBackColor) BackColor = Appearance.BackColor; };
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();

        public bool AllowHtmlString { get; set; }

        public new BorderStyles BorderStyle { get; set; }

        public LabelLineOrientation LineOrientation { get; set; }

        public LabelAutoSizeMode AutoSizeMode
        {
            get { return _AutoSizeMode; }
            set
            {
                _AutoSizeMode = value;
                AutoSize = value == LabelAutoSizeMode.Default || value == LabelAutoSizeMode.Horizontal;
                pFitHeight();
            }
        }

        public ImageAlignToText ImageAlignToText { get; set; }

        /// <summary> Draws with the appearance's text colour and image; with ImageAlignToText the image stands beside
        /// the text. </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (Appearance.Options.UseForeColor && ForeColor != Appearance.ForeColor) ForeColor = Appearance.ForeColor;
            Image image = Appearance.GetImage();
            if (Image != image) Image = image;
            if (ImageAlign != Appearance.ImageAlign) ImageAlign = Appearance.ImageAlign;
            if (ImageAlignToText.ToString().StartsWith("Left") && Image != null && Padding.Left < Image.Width + 4)
                Padding = new Padding(Image.Width + 4, Padding.Top, Padding.Right, Padding.Bottom);
            base.OnPaint(e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            pFitHeight();
        }

        void pFitHeight()
        {
            if (_AutoSizeMode == LabelAutoSizeMode.Vertical)
                Height = GetPreferredSize(new Size(Width, 0)).Height;
        }
    }
}
