/*
 * Declares two single-value item categories: Messwert, a decimal measurement edited with a spin
 * editor, and CheckedValue, a yes/no checkbox. Neither overrides IsRange, so the value-table
 * validators see whatever KtgAssmItemBase reports.
 */
using DevExpress.Xpo;
using System;
using cyrivo.helper;
using cyrivo.xpo;

namespace cyrivo.app.core
{
    /// <summary>
    /// Ein Messwert
    /// </summary>
    public class Messwert : KtgAssmItemBase
    {
        internal Messwert() : base() { }
        
        public override System.Type ValueType { get { return typeof(decimal); } }

        public override AssmItemEditorType EditorType { get { return AssmItemEditorType.SpinEdit; } }

        public override string DisplayText { get { return "Messwert"; } }
        public override string ShortDescription { get { return "Quantitative Bewertung mit Hilfe einer Messung (Dezimalzahlen)"; } }
    }

    /// <summary>
    /// Ein einzelnes Ja/Nein-CheckFeld
    /// </summary>
    public class CheckedValue : KtgAssmItemBase
    {
        internal CheckedValue() : base() { }

        public override AssmItemEditorType EditorType { get { return AssmItemEditorType.CheckBox; } }
        public override string DefaultValue { get { return "1"; } }
        /// <summary>
        /// With Nullable true, an item of this category may be left without a value.
        /// </summary>
        public override bool Nullable { get { return true; } }
        public override string DisplayText { get { return "Check: Ja / Nein"; } }
        public override string ShortDescription { get { return "Quantitative Bewertung mit Hilfe einer Ja/Nein - Entscheidung"; } }
    }
}
