/*
 * Defines the free-text item category, with nullable, non-numeric string values edited in a
 * rich-text editor. It reports Default, and KtgAssmItemList allows that for one category only and
 * returns it as DefaultKtgAssmItem.
 */
using DevExpress.Xpo;
using cyrivo.xpo;

namespace cyrivo.app.core
{
    /// <summary>
    /// Eine ItemKategorie mit freiem Text Feld
    /// </summary>
    public class FreierText : KtgAssmItemBase
    {
        internal FreierText() : base() { }

        public override bool Default { get { return true; } }
        public override bool Nullable { get { return true; } }
        public override bool IsNumeric { get { return false; } }
        public override AssmItemEditorType EditorType { get { return AssmItemEditorType.RichTextEdit; } }
        public override System.Type ValueType { get { return typeof(string); } }
        public override string DisplayText { get { return "Freier Text"; } }
        public override string ShortDescription { get { return "Qualitative Bewertung mit Hilfe frei formatierbaren Textes"; } }

    }
}
