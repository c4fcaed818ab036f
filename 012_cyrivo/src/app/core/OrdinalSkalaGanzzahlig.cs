/*
 * Declares the value-table item categories. OrdinalSkalaGanzzahlig and OrdinalSkalaDezimalzahl set
 * IsRange, which turns on the value-table validators for items of these categories; the decimal
 * category also sets decimal as its value type. SkalaVAS and SkalaGAS derive from the whole-number
 * category, keeping its range behaviour and value type, and change only the editor and the shown
 * texts.
 */
using DevExpress.Xpo;
using System;
using cyrivo.helper;

namespace cyrivo.app.core
{
    public class OrdinalSkalaGanzzahlig : KtgAssmItemBase
    {
        internal OrdinalSkalaGanzzahlig() : base() { }

        /// <summary>
        /// ValueType is not overridden here, so it comes from KtgAssmItemBase, and both subclasses
        /// below inherit it.
        /// </summary>
        public override bool IsRange { get { return true; } }
        public override string DisplayText { get { return "Wertetabelle: Ganze Zahlen"; } }
        public override string ShortDescription { get { return "Quantitative Bewertung mit Hilfe einer ganzzahligen Wertetabelle"; } }
    }

    /// <summary>
    /// Eine ItemKategorie mit einer dezimalzahligen Wertetabelle
    /// </summary>
    public class OrdinalSkalaDezimalzahl : KtgAssmItemBase
    {
        internal OrdinalSkalaDezimalzahl() : base() { }

        public override bool IsRange { get { return true; } }
        public override System.Type ValueType { get { return typeof(decimal); } }
        public override string DisplayText { get { return "Wertetabelle: Dezimalzahlen"; } }
        public override string ShortDescription { get { return "Quantitative Bewertung mit Hilfe einer dezimalzahligen Wertetabelle"; } }
    }

    /// <summary>
    /// Eine ItemKategorie mit einer Vas-Skala
    /// </summary>
    public class SkalaVAS : OrdinalSkalaGanzzahlig
    {
        internal SkalaVAS() : base() { }

        /// <summary>
        /// IsRange is inherited, so a VAS item also needs a non-empty value table with distinct
        /// values.
        /// </summary>
        public override AssmItemEditorType EditorType { get { return AssmItemEditorType.VAS; } }
        public override string DisplayText { get { return "VAS: Visuelle Analogskala"; } }
        public override string ShortDescription { get { return "Eine Visuelle Analogskala dient zur Messung subjektiver Empfindungen (zB: Schmerzintensität)."; } }
    }

    /// <summary>
    /// Eine ItemKategorie mit einer GAS-Skala
    /// </summary>
    public class SkalaGAS : OrdinalSkalaGanzzahlig
    {
        internal SkalaGAS() : base() { }

        public override AssmItemEditorType EditorType { get { return AssmItemEditorType.GAS; } }
        public override string DisplayText { get { return "GAS: Goal Attainment Scaling"; } }
        public override string ShortDescription { get { return "Ein GAS dient zur Formulierung und Messung individueller, patientenbezogener Therapieziele."; } }

    }
}
