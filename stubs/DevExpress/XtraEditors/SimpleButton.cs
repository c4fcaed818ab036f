// Stand-in for DevExpress (not served by any registry): a button with image options, an appearance for its text
// alignment and a tool tip shown through its ToolTipController.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Drawing;

namespace DevExpress.XtraEditors
{
    public class SimpleButton : Button
    {
        string _ToolTip;

        public SimpleButton()
        {
            ImageOptions = new SimpleButtonImageOptions(this);
        }

        public SimpleButtonImageOptions ImageOptions { get; }

        public AppearanceObject Appearance { get; } = new AppearanceObject();

        public ToolTipController ToolTipController { get; set; }

        /// <summary> False: the button should take no focus when clicked (kept as set). </summary>
        public bool AllowFocus { get; set; } = true;

        public DefaultBoolean ShowFocusRectangle { get; set; }

        public DefaultBoolean AllowHtmlDraw { get; set; }

        public DevExpress.XtraEditors.Controls.BorderStyles ButtonStyle { get; set; }

        SuperToolTip _SuperTip;

        /// <summary> Shown as the tool tip through ToolTipController. </summary>
        public SuperToolTip SuperTip
        {
            get { return _SuperTip; }
            set { _SuperTip = value; ToolTipController?.SetToolTip(this, value?.ToString()); }
        }

        public string ToolTip
        {
            get { return _ToolTip; }
            set
            {
                _ToolTip = value;
                ToolTipController?.SetToolTip(this, value);
            }
        }

        protected virtual BaseControlPainter CreatePainter()
        {
            return new BaseButtonPainter();
        }

        /// <summary> Takes over the text alignment of Appearance.TextOptions. </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            pApplyAppearance();
            base.OnPaint(e);
        }

        void pApplyAppearance()
        {
            switch (Appearance.TextOptions.HAlignment)
            {
                case HorzAlignment.Near: TextAlign = ContentAlignment.MiddleLeft; break;
                case HorzAlignment.Far: TextAlign = ContentAlignment.MiddleRight; break;
                default: TextAlign = ContentAlignment.MiddleCenter; break;
            }
        }
    }

    public class SimpleButtonImageOptions
    {
        readonly SimpleButton _Button;
        ImageLocation _Location;

        internal SimpleButtonImageOptions(SimpleButton button)
        {
            _Button = button;
        }

        public Image Image
        {
            get { return _Button.Image; }
            set { _Button.Image = value; }
        }

        DevExpress.Utils.Svg.SvgImage _SvgImage;
        Size _SvgImageSize;

        /// <summary> Drawn at SvgImageSize (its own size when empty) as the button's image. </summary>
        public DevExpress.Utils.Svg.SvgImage SvgImage { get { return _SvgImage; } set { _SvgImage = value; pRenderSvg(); } }
        public Size SvgImageSize { get { return _SvgImageSize; } set { _SvgImageSize = value; pRenderSvg(); } }

        void pRenderSvg()
        {
            if (_SvgImage != null) _Button.Image = _SvgImage.Render(_SvgImageSize.IsEmpty ? (Size?)null : _SvgImageSize, null);
        }

        public ImageLocation Location
        {
            get { return _Location; }
            set
            {
                _Location = value;
                string name = value.ToString();
                _Button.TextImageRelation = name.StartsWith("Top") ? TextImageRelation.ImageAboveText
                    : name.StartsWith("Bottom") ? TextImageRelation.TextAboveImage
                    : name.EndsWith("Right") ? TextImageRelation.TextBeforeImage
                    : value == ImageLocation.MiddleCenter ? TextImageRelation.Overlay : TextImageRelation.ImageBeforeText;
            }
        }
    }
}
