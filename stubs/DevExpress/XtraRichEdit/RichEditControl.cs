// Stand-in for DevExpress (not served by any registry): a rich text editor on the WinForms RichTextBox; RtfText is
// its document as RTF, Text as plain text. Views, rulers and scroll options are kept, not drawn.
using System.Windows.Forms;
using DevExpress.Portable;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraRichEdit.Commands;

namespace DevExpress.XtraRichEdit
{
    public enum RichEditViewType { Simple, Draft, PrintLayout }

    public class RichEditControl : RichTextBox
    {
        BorderStyles _BorderStyle = BorderStyles.Default;

        public RichEditViewType ActiveViewType { get; set; } = RichEditViewType.PrintLayout;

        public new BorderStyles BorderStyle
        {
            get { return _BorderStyle; }
            set
            {
                _BorderStyle = value;
                base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        public RichEditControlOptions Options { get; } = new RichEditControlOptions();

        public RichEditViews Views { get; } = new RichEditViews();

        public string RtfText
        {
            get { return Rtf; }
            set { Rtf = value; }
        }

        /// <summary> The scroll position the view is asked for (kept; the text box scrolls by itself). </summary>
        public long VerticalScrollValue { get; set; }

        public RichEditCommand CreateCommand(RichEditCommandId id)
        {
            return new RichEditCommand(this, id);
        }
    }

    public class RichEditViews
    {
        public SimpleView SimpleView { get; } = new SimpleView();
    }

    public class SimpleView
    {
        public PortablePadding Padding { get; set; }
    }
}
