/*
 * Defines the invoice property types. These cover the posting area and document assignment as
 * enum-checked non-null integers, the invoice number and year, the formatted number, the display
 * switches and the payment deadline. A date validator tied to the owning invoice is also declared.
 * Rules are attached in constructors through AddValidation, by validator type name plus the
 * argument that validator needs.
 */
using DevExpress.Xpo;
using System;
using cyrivo.fso.file.legal;
using cyrivo.xpo;
using cyrivo.xpo.validation;

namespace cyrivo.app.core
{
    public class Buchungskreis : PropertyBaseInt
    {
        protected Buchungskreis()
        {
            // The integer is checked against the Zahlart enum, so only its defined values fit;
            // Nullable = false forbids an empty value. Belegerteilung does the same with Belegart.
            AddValidation(typeof(ValidationEnum).Name, typeof(Zahlart));
            Nullable = false;
        }
    }
    public class Belegerteilung : PropertyBaseInt
    {
        protected Belegerteilung()
        {
            AddValidation(typeof(ValidationEnum).Name, typeof(Belegart));
            Nullable = false;
        }
    }
    public class RechnungNr : OrderBase1
    {
        public RechnungNr()
        {
        }
    }
    public class RechnungJahr : PropertyBaseInt
    {
        protected RechnungJahr()
        {
            // Sets 1990 as the minimum year.
            AddValidation(typeof(ValidationIntMin).Name, 1990);
        }
    }
    public class FormatedRechnNr : PropertyBaseStringNotEmpty
    {
        public FormatedRechnNr()
        {
        }
    }
    public class Storniert : PropertyBaseBool
    {
        public Storniert()
        {
        }
    }
    public class ShowBezeichnung : PropertyBaseBool
    {
        public ShowBezeichnung()
        {
        }
    }
    public class ShowCode : PropertyBaseBool
    {
        public ShowCode()
        {
        }
    }
    public class ShowDauer : PropertyBaseBool
    {
        public ShowDauer()
        {
        }
    }
    public class Zahlungsfrist : PropertyBaseDateTime
    {
        protected Zahlungsfrist()
        {
            AddValidation(typeof(ValidationDateTimeMin).Name);
            // A missing deadline is reported only at Warning severity, with a text stating that no
            // legal payment default occurs without one.
            var validationDateTimeNotEmtpy = AddValidation(typeof(ValidationDateTimeNotEmpty).Name);
            validationDateTimeNotEmtpy.ErrorText = "Ohne Setzen einer Zahlungsfrist tritt rechtlich kein Zahlungsverzug ein.";
            validationDateTimeNotEmtpy.Severity = ValidationSeverity.Warning;
        }
        /// <summary>
        /// The deadline can be edited only while the owning invoice is unsaved.
        /// </summary>
        protected override bool IsEditable { get { return Parent.IsNew; } }
    }
    internal class ValidationRechnDatumMin : ValidationBase
    {
        private string _ErrorText = "Das Rechnungsdatum ist früher als die maximal erlaubte Rückdatierung.";
        /// <summary>
        /// A null date passes. Otherwise the date must not be earlier than RechnungsdatumMin of the
        /// EARechnung reached through ParentPO.Parent.
        /// </summary>
        public override bool Validate(DateTime? value)
        {
            if (value.HasValue == false || value.HasValue == false) 
            {
                return true;
            }
            var rechnung = ParentPO.Parent as EARechnung;
            return value.Value >= rechnung.RechnungsdatumMin; 
        }
        public override string ErrorText
        {
            get { return _ErrorText; }
            set { _ErrorText = value; }
        }
        public override Type ValueType
        {
            get
            {
                return typeof(DateTime);
            }
        }
    }
}
