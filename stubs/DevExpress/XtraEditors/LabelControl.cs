// Stand-in for DevExpress (not served by any registry): a label with an appearance; AutoSizeMode Vertical keeps
// the width and grows the height to the wrapped text.
using System;
using System.Drawing;
using System.Text.RegularExpressions;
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

        /// <summary> The control whose look the label follows (kept). </summary>
        public IStyleController StyleController { get; set; }

        /// <summary> The ImageCollection the &lt;image=name&gt; tags of the HTML text name (kept; the text is not rendered as HTML). </summary>
        public object HtmlImages { get; set; }

        public new BorderStyles BorderStyle { get; set; }

        public LabelLineOrientation LineOrientation { get; set; }

        /// <summary> A line drawn across the label at LineLocation (top, bottom, else the middle). </summary>
        public bool LineVisible { get; set; }

        public LineLocation LineLocation { get; set; }

        public bool ShowLineShadow { get; set; } = true;

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            if (!LineVisible) return;
            int y = LineLocation == LineLocation.Top ? 0 : LineLocation == LineLocation.Bottom ? Height - 1 : Height / 2;
            e.Graphics.DrawLine(SystemPens.ControlDark, 0, y, Width, y);
        }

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

        public LabelControlImageOptions ImageOptions { get; } = new LabelControlImageOptions();

        public int IndentBetweenImageAndText { get; set; }

        /// <summary> Raised by a click on a label whose HTML text holds a link (&lt;href=..&gt;text&lt;/href&gt;). </summary>
        public event HyperlinkClickEventHandler HyperlinkClick;

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            Match link = Regex.Match(Text ?? "", "<href=([^>]*)>([^<]*)");
            if (AllowHtmlString && link.Success)
                HyperlinkClick?.Invoke(this, new HyperlinkClickEventArgs { Link = link.Groups[1].Value, Text = link.Groups[2].Value });
        }

        /// <summary> Draws with the appearance's text colour and image; with ImageAlignToText the image stands beside
        /// the text. </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (Appearance.Options.UseForeColor && ForeColor != Appearance.ForeColor) ForeColor = Appearance.ForeColor;
            Image image = Appearance.GetImage() ?? ImageOptions.Image;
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

    /// <summary> The label's image: an SVG drawn at SvgImageSize (its own size when empty). </summary>
    public class LabelControlImageOptions
    {
        DevExpress.Utils.Svg.SvgImage _SvgImage;
        Size _SvgImageSize;

        public ContentAlignment Alignment { get; set; }
        public DevExpress.Utils.Svg.SvgImage SvgImage { get { return _SvgImage; } set { _SvgImage = value; Image = null; } }
        public Size SvgImageSize { get { return _SvgImageSize; } set { _SvgImageSize = value; Image = null; } }

        Image _Image;

        public Image Image
        {
            get { return _Image ?? (_Image = _SvgImage?.Render(_SvgImageSize.IsEmpty ? (Size?)null : _SvgImageSize, null)); }
            set { _Image = value; }
        }
    }
}
