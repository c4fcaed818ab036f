/*
 * Defines numeric and boolean property types: counts and order numbers with lower bounds, an
 * enum-checked gender code, and decimal prices, amounts and discounts. Each one sets its decimal
 * places and range in its constructor.
 */
using DevExpress.Xpo;
using cyrivo.xpo;
using cyrivo.xpo.validation;

namespace cyrivo.app.core
{
    public class Anzahl : PropertyBaseInt
    {
        /// <summary>
        /// Counts start at 0; Distanz, Dauer and Order inherit this lower bound.
        /// </summary>
        protected Anzahl() { AddValidation(typeof(ValidationIntMin).Name, 0); }
    }
    public class Distanz : Anzahl
    {
        public Distanz() { }
    }
    public class Dauer : Anzahl
    {
        public Dauer() { }
    }
    public class Order : Anzahl
    {
        protected Order() { Nullable = false; }
    }
    public class OrderBase1 : PropertyBaseInt
    {
        /// <summary>
        /// Starts at 1 and must not be empty; RechnungNr builds on this type.
        /// </summary>
        protected OrderBase1() { AddValidation(typeof(ValidationIntMin).Name, 1); Nullable = false; }
    }
    public class Geschlecht : PropertyBaseInt
    {
        protected Geschlecht() { AddValidation("ValidationEnum", typeof(Sex)); }
    }
    public class Default : PropertyBaseBool
    {
        public Default() { }
    }
    public class Aktiv : PropertyBaseBool
    {
        public Aktiv() { }
    }
    public class Privat : PropertyBaseBool
    {
        public Privat() { }
    }
    public class Preis : PropertyBaseDecimal
    {
        protected Preis() { AddValidation(typeof(ValidationDecimalMin).Name, 0m); DecimalPlaces = 2; }
    }
    public class Betrag : PropertyBaseDecimal
    {
        protected Betrag()
        {
            // Amounts must be set and keep three decimal places; no minimum is added here.
            Nullable = false;
            DecimalPlaces = 3;
        }
    }
    public class GesamtBetrag : Betrag
    {
        public GesamtBetrag() { }
    }
    public class Rabatt : PropertyBaseDecimal
    {
        protected Rabatt() { AddValidation(typeof(ValidationDecimalMin).Name, 0m); DecimalPlaces = 3; }
    }
    public class Rabattsatz : PropertyBaseDecimal
    {
        /// <summary>
        /// A rate between 0 and 100 with two decimal places.
        /// </summary>
        protected Rabattsatz() { AddValidation(typeof(ValidationDecimalMin).Name, 0m); AddValidation(typeof(ValidationDecimalMax).Name, 100m); DecimalPlaces = 2; }
    }
}
