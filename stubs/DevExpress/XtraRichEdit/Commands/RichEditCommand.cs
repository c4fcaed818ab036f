// Stand-in for DevExpress (not served by any registry): one command on a rich text editor: Execute toggles the
// font style of the selection; UpdateUIState shows whether it can run and whether the selection has the style.
using System.Drawing;
using DevExpress.Utils.Commands;

namespace DevExpress.XtraRichEdit.Commands
{
    public class RichEditCommand
    {
        readonly RichEditControl _Control;
        readonly RichEditCommandId _Id;

        public RichEditCommand(RichEditControl control, RichEditCommandId id)
        {
            _Control = control;
            _Id = id;
        }

        FontStyle pStyle
        {
            get
            {
                switch (_Id)
                {
                    case RichEditCommandId.ToggleFontItalic: return FontStyle.Italic;
                    case RichEditCommandId.ToggleFontUnderline: return FontStyle.Underline;
                    default: return FontStyle.Bold;
                }
            }
        }

        public void Execute()
        {
            if (_Control.ReadOnly) return;
            Font font = _Control.SelectionFont ?? _Control.Font;
            _Control.SelectionFont = new Font(font, font.Style ^ pStyle);
        }

        public void UpdateUIState(ICommandUIState state)
        {
            state.Enabled = !_Control.ReadOnly;
            Font font = _Control.SelectionFont;
            state.Checked = font != null && (font.Style & pStyle) != 0;
        }
    }
}
