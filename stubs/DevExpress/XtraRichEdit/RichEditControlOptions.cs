// Stand-in for DevExpress (not served by any registry): the option groups of a rich text editor and their values
// (kept as set).
namespace DevExpress.XtraRichEdit
{
    public enum DocumentCapability { Default, Disabled, Enabled, Hidden }
    public enum RichEditBaseValueSource { Auto, Document, Control }
    public enum RichEditCommentVisibility { Auto, Visible, Hidden }
    public enum RichEditFormattingMarkVisibility { Auto, Visible, Hidden }
    public enum RichEditRulerVisibility { Auto, Visible, Hidden }
    public enum RichEditScrollbarVisibility { Auto, Visible, Hidden }

    /// <summary>
    /// Setting, for example, VerticalScrollbar.Visibility to Hidden or Behavior.Zooming to Disabled
    /// leaves the underlying RichTextBox unchanged in this stub, unlike DevExpress, where these
    /// options take effect on the editor.
    /// </summary>
    public class RichEditControlOptions
    {
        public RichEditBehaviorOptions Behavior { get; } = new RichEditBehaviorOptions();
        public RichEditCommentOptions Comments { get; } = new RichEditCommentOptions();
        public RichEditDocumentCapabilitiesOptions DocumentCapabilities { get; } = new RichEditDocumentCapabilitiesOptions();
        public RichEditFieldOptions Fields { get; } = new RichEditFieldOptions();
        public RichEditFormattingMarkVisibilityOptions FormattingMarkVisibility { get; } = new RichEditFormattingMarkVisibilityOptions();
        public RichEditRulerOptions HorizontalRuler { get; } = new RichEditRulerOptions();
        public RichEditRulerOptions VerticalRuler { get; } = new RichEditRulerOptions();
        public RichEditScrollbarOptions HorizontalScrollbar { get; } = new RichEditScrollbarOptions();
        public RichEditScrollbarOptions VerticalScrollbar { get; } = new RichEditScrollbarOptions();
    }

    public class RichEditBehaviorOptions
    {
        public DocumentCapability CreateNew { get; set; }
        public DocumentCapability Drag { get; set; }
        public DocumentCapability Drop { get; set; }
        public DocumentCapability OfficeScrolling { get; set; }
        public DocumentCapability Open { get; set; }
        public DocumentCapability Save { get; set; }
        public DocumentCapability SaveAs { get; set; }
        public DocumentCapability Zooming { get; set; }
        public RichEditBaseValueSource FontSource { get; set; }
    }

    public class RichEditCommentOptions
    {
        public RichEditCommentVisibility Visibility { get; set; }
    }

    public class RichEditDocumentCapabilitiesOptions
    {
        public DocumentCapability Bookmarks { get; set; }
        public DocumentCapability Comments { get; set; }
        public DocumentCapability EndNotes { get; set; }
        public DocumentCapability Fields { get; set; }
        public DocumentCapability FloatingObjects { get; set; }
        public DocumentCapability HeadersFooters { get; set; }
        public DocumentCapability InlinePictures { get; set; }
        public DocumentCapability Sections { get; set; }
    }

    public class RichEditFieldOptions
    {
        public bool UseCurrentCultureDateTimeFormat { get; set; }
    }

    public class RichEditFormattingMarkVisibilityOptions
    {
        public RichEditFormattingMarkVisibility ParagraphMark { get; set; }
        public RichEditFormattingMarkVisibility Space { get; set; }
        public RichEditFormattingMarkVisibility TabCharacter { get; set; }
    }

    public class RichEditRulerOptions
    {
        public RichEditRulerVisibility Visibility { get; set; }
    }

    public class RichEditScrollbarOptions
    {
        public RichEditScrollbarVisibility Visibility { get; set; }
    }
}
