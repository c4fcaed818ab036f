/*
 * Defines person and organisation property types and the validators behind them. These cover name
 * and title fields, a note that flattens control characters, a birth date that reports the age,
 * and checks for partner and social insurance numbers. The insurance number is checked against the
 * birth date or, when one is set, a fictitious date. Each of the three cross validators keeps a
 * reference object, calls InValidate on it, and re-reads the other field's current value from it
 * on every Validate call. Alter splits the time from a birth date to today into years, months and
 * days and formats them as German text.
 */
using DevExpress.Xpo;
using System;
using cyrivo.helper;
using cyrivo.xpo;
using cyrivo.xpo.validation;

namespace cyrivo.app.core
{
    public class Vorname : PropertyBaseStringHumanName
    {
        protected Vorname()
        {
            // At least one character is required, and input is trimmed; Nachname below is set up
            // the same way.
            AddValidation("ValidationStringMin", 1); 
            AlwaysTrimInputString = true;
        }
    }
    public class Nachname : PropertyBaseStringHumanName
    {
        protected Nachname()
        {
            AddValidation("ValidationStringMin", 1);
            AlwaysTrimInputString = true;
        }
    }
    public class TitelVorDemNamen : PropertyBaseCamelCaseString
    {
        public TitelVorDemNamen() { }
    }
    public class TitelNachDemNamen : PropertyBaseCamelCaseString
    {
        public TitelNachDemNamen() { }
    }
    public class Anrede : PropertyBaseCamelCaseString
    {
        public Anrede() { }
    }
    public class Beruf : PropertyBaseCamelCaseString
    {
        public Beruf() { }
    }
    public class Sport : PropertyBaseString
    {
        public Sport() { }
    }
    public class Anmerkung : PropertyBaseString
    {
        public override string Value
        {
            get { return base.Value; }
            // Tabs, form feeds and Environment.NewLine sequences become single spaces; null and
            // empty values are stored as they are.
            set { base.Value = string.IsNullOrEmpty(value) ? value : value.Replace("\t", " ").Replace(Environment.NewLine, " ").Replace("\f", " "); }
        }
        public Anmerkung() { }
    }
    public class Geburtsdatum : PropertyBaseDateTime
    {
        protected Geburtsdatum()
        {
            AddValidation("ValidationDateTimeMax");
            AddValidation("ValidationDateTimeGeburtstag"); 
        }
        /// <summary>
        /// Age text relative to today, or an empty string when no date is set or the date lies in
        /// the future.
        /// </summary>
        public string Alter
        {
            get
            {
                return new Alter(Value).ToString();
            }
        }
    }
    /// <summary>
    /// Holds a birth date and splits the time up to DateTime.Today into whole years, months and
    /// days. The differences are recomputed by each Calculate call, which both ToString and
    /// IsGeburtsTag run first.
    /// </summary>
    public class Alter
    {
        private readonly DateTime? _GebDatum;
        private int _YearDiff;
        private int _MonthDiff;
        private int _DayDiff;
        public Alter(DateTime? gebDatum)
        {
            _GebDatum = gebDatum;
        }
        public bool Calculate()
        {
            var heute = DateTime.Today;
            _YearDiff = _MonthDiff = _DayDiff = 0;
            // A missing or future date leaves all three differences at 0 and reports failure.
            if (_GebDatum.HasValue == false || _GebDatum.Value > heute)
            {
                return false;
            }
            var geb = _GebDatum.Value;

            // Counts calendar years, minus one while this year's birthday is still ahead. E.g.
            // born on day 20 of month 3 and today is day 10 of month 3, so the plain year
            // difference is reduced by one.
            _YearDiff = heute.Year - geb.Year;
            if (geb > heute.AddYears(-_YearDiff))
            {
                _YearDiff--;
            }

            // Months since the last monthly anniversary. In a later month it is the plain
            // difference, less one if the birth day-of-month isn't reached yet. In an earlier or
            // equal month the year wraps with +12 (the same month with the day reached gives 12,
            // reset to 0) or +11 when the day isn't reached. E.g. birth month 8 day 15, today
            // month 3 day 10: 3 - 8 + 11 = 6.
            if (heute.Month > geb.Month)
            {
                _MonthDiff = heute.Month - geb.Month;
                if (heute.Day < geb.Day)
                {
                    _MonthDiff--;
                }
            }
            else if (heute.Day >= geb.Day)
            {
                _MonthDiff = heute.Month - geb.Month + 12;
                if (_MonthDiff == 12)
                {
                    _MonthDiff = 0;
                }
            }
            else
            {
                _MonthDiff = heute.Month - geb.Month + 11;
            }

            // Days since the last monthly anniversary. When today's day is smaller, the days left
            // in the birth month are added to today's day, e.g. birth day 20 in a 31-day month and
            // today day 10: 31 - 20 + 10 = 21.
            if (heute.Day >= geb.Day)
            {
                _DayDiff = heute.Day - geb.Day;
            }
            else
            {
                int jahr = geb.Year;
                int monat = geb.Month + 1;
                if (monat == 13)
                {
                    monat = 1;
                    jahr++;
                }
                // Day 1 of the following month minus one day gives the last day of the birth
                // month; month 13 is rolled into January of the next year.
                var letzterTag = new DateTime(jahr, monat, 1).AddDays(-1);
                _DayDiff = letzterTag.Day - geb.Day + heute.Day;
            }
            return true;
        }
        public bool IsGeburtsTag
        {
            get
            {
                if (Calculate() == false)
                {
                    return false;
                }
                // True within three days after a birthday (month 0, days 0 to 3, from the first
                // birthday on) or shortly before one (month 11, more than 26 days).
                if ((_MonthDiff == 0 && _DayDiff < 4 && _YearDiff > 0) || (_MonthDiff == 11 && _DayDiff > 26))
                {
                    return true;
                }
                return false;
            }
        }
        private string pAnzahlMitEinheit(int anzahl, string einheit)
        {
            // Zero yields an empty part. Other counts get the unit with "e" appended unless the
            // count is 1, e.g. 2 and "Tag" give "2 Tage".
            if (anzahl == 0)
            {
                return "";
            }
            return anzahl + " " + einheit + (anzahl == 1 ? "" : "e");
        }
        public override string ToString()
        {
            if (Calculate() == false)
            {
                return "";
            }
            // Near a birthday a greeting replaces the age; before the birthday it names the coming
            // age, YearDiff + 1.
            if (_MonthDiff == 0 && _DayDiff < 4 && _YearDiff > 0)
            {
                return string.Format("Alles Gute zum {0}. Geburtstag!", _YearDiff);
            }
            if (_MonthDiff == 11 && _DayDiff > 26)
            {
                return string.Format("Alles Gute zum {0}. Geburtstag!", _YearDiff + 1);
            }
            // Under one year the text shows months and days, from one to five years it shows years
            // and months, and from six years on only years. Trim drops the trailing space when the
            // second part is empty.
            switch (_YearDiff)
            {
                case 0:
                    if (_MonthDiff == 0)
                    {
                        return _DayDiff + " Tage";
                    }
                    if (_MonthDiff == 1)
                    {
                        return ("1 Monat " + pAnzahlMitEinheit(_DayDiff, "Tag")).Trim();
                    }
                    return (_MonthDiff + " Monate " + pAnzahlMitEinheit(_DayDiff, "Tag")).Trim();
                case 1:
                    return ("1 Jahr " + pAnzahlMitEinheit(_MonthDiff, "Monat")).Trim();
                case 2:
                case 3:
                case 4:
                case 5:
                    return (_YearDiff + " Jahre " + pAnzahlMitEinheit(_MonthDiff, "Monat")).Trim();
                default:
                    return _YearDiff + " Jahre";
            }
        }
    }
    public sealed class ValidationDateTimeGeburtstag : ValidationBase
    {
        public ValidationDateTimeGeburtstag()
        {
            Severity = cyrivo.xpo.validation.ValidationSeverity.Information;
        }
        /// <summary>
        /// Returns false near a birthday so the greeting from Alter.ToString appears as ErrorText
        /// at Information severity; all other dates, including null, pass.
        /// </summary>
        public override bool Validate(System.DateTime? value)
        {
            var alter = new Alter(value);
            if (alter.IsGeburtsTag)
            {
                ErrorText = alter.ToString();
                return false; 
            }
            return true;
        }
        public override Type ValueType
        {
            get
            {
                return typeof(System.DateTime); 
            }
        }
    }
    public class SozVersNr : PropertyBaseStringNumeric
    {
        public SozVersNr() { }
    }
    public sealed class ValidationVPNr : ValidationBase
    {
        public ValidationVPNr() { ErrorText = "Die eingegebene Vertragspartner-Nummer ist formal ungültig."; }
        public override bool Validate(string Value)
        {
            return CheckVPNr(Value);
        }
        /// <summary>
        /// Empty input passes; otherwise exactly six numeric characters are required. Digits 1 to 5
        /// are weighted 3, 7, 5, 1, 6 and summed modulo 11, and remainder 10 is invalid. The sixth
        /// digit must equal the remainder or (remainder + 5) mod 10. E.g. "123450": 3+14+15+4+30 =
        /// 66, 66 % 11 = 0, which matches the last digit.
        /// </summary>
        public static bool CheckVPNr(string vpNr)
        {
            int Modulo;

            if (string.IsNullOrEmpty(vpNr))
                return true;

            if (vpNr.Length != 6)
                return false;

            char[] digits = vpNr.ToCharArray();

            foreach (char Zeichen in digits)
            {
                if (!Char.IsNumber(Zeichen))
                    return false;
            }

            Modulo = (Convert.ToInt32(digits[0].ToString()) * 3 +
                       Convert.ToInt32(digits[1].ToString()) * 7 +
                       Convert.ToInt32(digits[2].ToString()) * 5 +
                       Convert.ToInt32(digits[3].ToString()) +
                       Convert.ToInt32(digits[4].ToString()) * 6) % 11;

            //Wenn Modulo 10 ist, ist die Nummer nicht gültig.
            if (Modulo == 10)
                return false;

            //Entspricht der Rest der Prüfziffer gibt es die Versichertennummer.
            if (Modulo.Equals(Convert.ToInt32(digits[5].ToString())))
                return true;

            //Ermitteln des Differenzmoduls (Rest – 5 + 10).
            Modulo += 5;
            if (Modulo >= 10)
                Modulo -= 10;

            return Modulo.Equals(Convert.ToInt32(digits[5].ToString()));
        }
        public override Type ValueType
        {
            get
            {
                return typeof(string); 
            }
        }
    }
    public sealed class ValidationSozVersNrForGebDat : ValidationBase
    {
        private string _Date_ddMMyy;
        private object _ReferenzArgObject;
        public ValidationSozVersNrForGebDat(object arg) : base(arg) { _ReferenzArgObject = arg; pGetValidationValueFromObject(arg); ErrorText = "Die SozVersNr und das Geburtsdatum stimmen nicht überein."; }
        private void pGetValidationValueFromObject(object arg) { _Date_ddMMyy = cyrivo.helper.String.IfNull(arg); }
        protected override void Dispose(bool disposing) { _ReferenzArgObject = null; base.Dispose(disposing); }
        /// <summary>
        /// Calls InValidate on the reference object first, then lets empty numbers pass. It
        /// re-reads the date text from the reference so the current value is used, passes when no
        /// date is known, and otherwise checks number plus date as one string.
        /// </summary>
        public override bool Validate(string value)
        {
            var obj = _ReferenzArgObject as IConjugable;
            if ( obj != null) { obj.InValidate(); }
            if (string.IsNullOrEmpty(value)) { return true; }
            if (_ReferenzArgObject != null)
                pGetValidationValueFromObject(_ReferenzArgObject);
            if (string.IsNullOrEmpty(_Date_ddMMyy)) { return true; }
            return CheckSozVersNr(value + _Date_ddMMyy);
        }
        /// <summary>
        /// Hyphens and spaces are removed, then exactly ten numeric characters are required. Digits
        /// 1 to 3 and 5 to 10 are weighted 3, 7, 9, 5, 8, 4, 2, 1, 6 and summed modulo 11. The
        /// fourth digit must equal the remainder, so remainder 10 always fails. E.g. "1237010180":
        /// 3+14+27+0+8+0+2+8+0 = 62, 62 % 11 = 7, which matches the fourth digit.
        /// </summary>
        public static bool CheckSozVersNr(string sozVersNr)
        {
            int Modulo;

            if (string.IsNullOrEmpty(sozVersNr)) { return true; }

            sozVersNr = sozVersNr.Replace("-", ""); sozVersNr = sozVersNr.Replace(" ", "");

            if (sozVersNr.Length != 10)
                return false;

            char[] digits = sozVersNr.ToCharArray();

            foreach (char Zeichen in digits)
            {
                if (!char.IsNumber(Zeichen))
                    return false;
            }

            Modulo =
                (Convert.ToInt32(digits[0].ToString()) * 3 +
                Convert.ToInt32(digits[1].ToString()) * 7 +
                Convert.ToInt32(digits[2].ToString()) * 9 +
                Convert.ToInt32(digits[4].ToString()) * 5 +
                Convert.ToInt32(digits[5].ToString()) * 8 +
                Convert.ToInt32(digits[6].ToString()) * 4 +
                Convert.ToInt32(digits[7].ToString()) * 2 +
                Convert.ToInt32(digits[8].ToString()) +
                Convert.ToInt32(digits[9].ToString()) * 6) % 11;

            return Modulo.Equals(Convert.ToInt32(digits[3].ToString()));
        }
        public override Type ValueType { get { return typeof(string); } }
    }
    public sealed class ValidationGebDatForSozVersNr : ValidationBase
    {
        private ValidationGebDatForSozVersNrArg _ReferenzArgObject;
        private string _arg = "";
        public ValidationGebDatForSozVersNr(ValidationGebDatForSozVersNrArg arg) : base(arg) { _ReferenzArgObject = arg; pGetValidationValueFromObject(arg); ErrorText = "Die SozVersNr und das Geburtsdatum stimmen nicht überein."; }
        private void pGetValidationValueFromObject(ValidationGebDatForSozVersNrArg arg) { _arg = cyrivo.helper.String.IfNull(arg.SozVersNr); }
        protected override void Dispose(bool disposing) { _ReferenzArgObject = null; base.Dispose(disposing); }
        /// <summary>
        /// Here the date is the validated value and the number comes from the reference. Unset or
        /// MinValue dates pass, and when a fictitious date is present the birth date is not
        /// compared at all.
        /// </summary>
        public override bool Validate(DateTime? value)
        {
            if (value.HasValue == false || value.Value == DateTime.MinValue) { return true; }
            if (_ReferenzArgObject != null)
            {
                pGetValidationValueFromObject(_ReferenzArgObject);
                _ReferenzArgObject.InValidate();
            }
            if (string.IsNullOrEmpty(_arg)) { return true; }
            if (string.IsNullOrEmpty(_ReferenzArgObject.FingiertesDtm) == false) { return true; }
            // The number comes first and the date follows in ddMMyy form, the layout
            // CheckSozVersNr weighs.
            return CheckSozVersNr(_arg + value.Value.ToString("ddMMyy"));
        }
        public static bool CheckSozVersNr(string sozVersNr)
        {
            return ValidationSozVersNrForGebDat.CheckSozVersNr(sozVersNr);  
        }
        public override Type ValueType { get { return typeof(DateTime); } }
    }
    public sealed class ValidationFingDtmForSozVersNr : ValidationBase
    {
        private object _ReferenzArgObject;
        private string _arg = "";
        public ValidationFingDtmForSozVersNr(object arg) : base(arg) { _ReferenzArgObject = arg; pGetValidationValueFromObject(arg); ErrorText = "Die SozVersNr und das fingierte Datum stimmen nicht überein."; }
        private void pGetValidationValueFromObject(object arg) { _arg = cyrivo.helper.String.IfNull(arg); }
        protected override void Dispose(bool disposing) { _ReferenzArgObject = null; base.Dispose(disposing); }
        /// <summary>
        /// Here the validated value is the fictitious date text and the number comes from the
        /// reference; the text is appended unchanged after the number.
        /// </summary>
        public override bool Validate(string value)
        {
            var obj = _ReferenzArgObject as IConjugable;
            if (obj != null) { obj.InValidate(); }
            if (string.IsNullOrEmpty(value)) { return true; }
            if (_ReferenzArgObject != null)
                pGetValidationValueFromObject(_ReferenzArgObject);
            if (string.IsNullOrEmpty(_arg)) { return true; }
            return CheckSozVersNr(_arg + value);
        }
        public static bool CheckSozVersNr(string sozVersNr)
        {
            return ValidationSozVersNrForGebDat.CheckSozVersNr(sozVersNr);
        }
        public override Type ValueType { get { return typeof(string); } }
    }
    /// <summary>
    /// Wraps the birth-date and fictitious-date sources; its ToString returns the date the
    /// insurance number is checked against.
    /// </summary>
    public class ValidationSozVersNrForGebDatArg : IConjugable, IDisposable
    {
        private object _GebDatum;
        private object _FingiertesDtm; 
        public ValidationSozVersNrForGebDatArg(object gebDatum, object fingiertesDtm) { _GebDatum = gebDatum; _FingiertesDtm = fingiertesDtm; }
        public void Dispose()
        {
            _GebDatum = null;
            _FingiertesDtm = null;
        }
        public string GebDatum
        {
            // Parses the birth date text with the current culture and formats it as ddMMyy. Text
            // that doesn't parse leaves DateTime's default value, which formats as "010101".
            get {
                DateTime value;
                DateTime.TryParse(cyrivo.helper.String.IfNull(_GebDatum).Trim(), out value);
                return value.ToString("ddMMyy"); }
        }
        public string FingiertesDtm
        {
            get { return cyrivo.helper.String.IfNull(_FingiertesDtm).Trim(); }
        }
        public string GetSozVersDatum()
        { 
            // A non-empty fictitious date takes precedence over the birth date.
            if (FingiertesDtm == "")
            {
                return GebDatum; 
            }
            return FingiertesDtm; 
        }
        /// <summary>
        /// Forwards InValidate to whichever referenced object implements IConjugable.
        /// </summary>
        public void InValidate()
        {
            var obj = _GebDatum as IConjugable;
            if (obj != null) { obj.InValidate(); }
            obj = _FingiertesDtm as IConjugable;
            if (obj != null) { obj.InValidate(); }
        }
        public string Name { get { return GetType().Name; } }
        public override string ToString() { return GetSozVersDatum(); }
    }
    /// <summary>
    /// Counterpart for ValidationGebDatForSozVersNr: it exposes the raw number source and the
    /// trimmed fictitious date, and forwards InValidate only to the fictitious-date source.
    /// </summary>
    public class ValidationGebDatForSozVersNrArg : IConjugable, IDisposable
    {
        private object  _VersNr;
        private object _FingiertesDtm;
        public ValidationGebDatForSozVersNrArg(object sozVersNr, object fingiertesDtm) { _VersNr = sozVersNr; _FingiertesDtm = fingiertesDtm; }
        public void Dispose()
        {
            _VersNr = null;
            _FingiertesDtm = null;
        }
        public object SozVersNr
        {
            get { return _VersNr; }
        }
        public string FingiertesDtm
        {
            get { return cyrivo.helper.String.IfNull(_FingiertesDtm).Trim(); }
        }
        public void InValidate()
        {
            var obj = _FingiertesDtm as IConjugable;
            if (obj != null) { obj.InValidate(); }
        }
        public string Name { get { return GetType().Name; } }
        public override string ToString() { return FingiertesDtm; }

    }
    public class FingiertesGebDatum : PropertyBaseStringNumeric
    {
        protected FingiertesGebDatum()
        {
            // Replaces the error text of the numeric check and requires at least six characters.
            Validation("ValidationStringNumeric").ErrorText = "Die Eingabe ist nicht vollständig.\nHinweis: Es sind insgesamt 6 Zahlen einzugeben.";
            AddValidation("ValidationStringMin", 6); 
        }
    }
    public class OrganisationName : PropertyBaseStringNotEmpty
    {
        protected OrganisationName()
        {
            // At least two characters are required.
            AddValidation("ValidationStringMin", 2);
        }
    }
    public class OrganisationSitz : PropertyBaseCamelCaseString
    {
        public OrganisationSitz() { }
    }
    public class DVR : PropertyBaseStringNumeric
    {
        protected DVR() { }
    }
    public sealed class ValidationDVR : ValidationBase
    {
        public ValidationDVR() { ErrorText = "Die eingegebene DVR-Nummer ist formal ungültig."; }
        public override bool Validate(string Value)
        {
            return true;
        }
        public override Type ValueType
        {
            get
            {
                return typeof(string); 
            }
        }
    }
    public class ZVR : PropertyBaseStringNumeric
    {
        protected ZVR() { }
    }
    public sealed class ValidationZVR : ValidationBase
    {
        public ValidationZVR() { ErrorText = "Die eingegebene ZVR-Nummer ist formal ungültig."; }
        public override bool Validate(string Value)
        {
            return true;
        }
        public override Type ValueType
        {
            get
            {
                return typeof(string); 
            }
        }
    }
}
