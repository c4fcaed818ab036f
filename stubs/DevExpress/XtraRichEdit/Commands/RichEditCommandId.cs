// Stand-in for DevExpress (not served by any registry): the rich text commands (here the character formats).
namespace DevExpress.XtraRichEdit.Commands
{
    public enum RichEditCommandId { ToggleFontBold, ToggleFontItalic, ToggleFontUnderline }
}
