// Stand-in for DevExpress (not served by any registry): a button of an editor.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>
    /// A button of an editor: its kind, caption, states, tool tip, tag and image options.
    /// </summary>
    public class EditorButton
    {
        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
        }

        public EditorButton(ButtonPredefines kind, string toolTip) : this(kind)
        {
            ToolTip = toolTip;
        }

        /// <summary>
        /// Width, isLeft, shortcut, the four appearances, superTip and toolTipAnchor are dropped
        /// here, unlike DevExpress, whose button keeps them.
        /// </summary>
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft,
            EditorButtonImageOptions imageOptions, KeyShortcut shortcut, AppearanceObject appearance, AppearanceObject appearanceHovered,
            AppearanceObject appearancePressed, AppearanceObject appearanceDisabled, string toolTip, object tag, SuperToolTip superTip,
            ToolTipAnchor toolTipAnchor) : this(kind)
        {
            Caption = caption;
            Enabled = enabled;
            Visible = visible;
            ImageOptions = imageOptions ?? new EditorButtonImageOptions();
            ToolTip = toolTip;
            Tag = tag;
        }

        public ButtonPredefines Kind { get; set; }
        public string Caption { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public string ToolTip { get; set; }
        public object Tag { get; set; }
        public EditorButtonImageOptions ImageOptions { get; } = new EditorButtonImageOptions();
    }

    public class EditorButtonImageOptions
    {
        public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; }
        public System.Drawing.Size SvgImageSize { get; set; }
        public System.Drawing.Image Image { get; set; }

        /// <summary> Where the image stands beside the caption, and in the button (kept; the image is centred). </summary>
        public ImageAlignToText ImageToTextAlignment { get; set; }
        public ImageLocation Location { get; set; }
    }

    public class EditorButtonCollection : Collection<EditorButton>
    {
        public void AddRange(IEnumerable<EditorButton> buttons)
        {
            foreach (EditorButton button in buttons) Add(button);
        }
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    public class ButtonPressedEventArgs : System.EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button)
        {
            Button = button;
        }

        public EditorButton Button { get; }
    }
}
