using DevExpress.Xpo;
using System;
using System.Collections.Generic;
using cyrivo.fso.common;
using cyrivo.helper;
using cyrivo.xpo;

namespace cyrivo.app.core
{
    /// <summary>
    /// Persistent record of one billing run for a contract partner, holding its sums and the data
    /// flow receipt.
    /// </summary>
    public class VPAbrechnung : CYRIVOObject
    {
        protected VPAbrechnung(Session session) : base(session) { }

        /// <summary>
        /// The parent contract is stored in column FK_VPContract and can only be set inside this
        /// class.
        /// </summary>
        [Association, Persistent("FK_VPContract")]
        public VPContract VPContract
        {
            get
            {
                return GetParent<VPContract>();
            }
            private set
            {
                SetParent<VPContract>(value);
            }
        }


        /// <summary>
        /// Der Zeitpunkt wann die Abrechnungseinheit erstellt wurde
        /// </summary>
        public DateTime? SystemDatum
        {
            get
            {
                return GetValue<DateTime?, SystemDatum>();
            }
            set
            {
                SetValue<SystemDatum>(value);
            }
        }

        /// <summary>
        /// Das Datum, wann die Abrechnug an die beraufsvertretung gesendet wurde
        /// </summary>
        public DateTime? SendeDatum
        {
            get
            {
                return GetValue<DateTime?, SendeDatum>();
            }
            set
            {
                SetValue<SendeDatum>(value);
            }
        }

        /// <summary>
        /// Der Zeitraum der Abrechnung
        /// </summary>
        public Int32? ABZR
        {
            get
            {
                // Read through the ABZR property type, so its enum rule applies to this value.
                return GetValue<int?, ABZR>();
            }
            set
            {
                SetValue<ABZR>(value);
            }
        }

        /// <summary>
        /// Art der Abrechnung -> Ersterstellung oder Korrektur
        /// </summary>
        public Int32? ABRArt
        {
            get
            {
                // Read through the ABRArt property type, so its enum rule applies to this value.
                return GetValue<int?, ABRArt>();
            }
            set
            {
                SetValue<ABRArt>(value);
            }
        }

        /// <summary>
        /// Die Network Summe 81
        /// </summary>
        public Decimal? NSUM81
        {
            get
            {
                return GetValue<decimal?, NSUM81>();
            }
            set
            {
                SetValue<NSUM81>(value);
            }
        }

        /// <summary>
        /// Die Basis Summe 81
        /// </summary>
        public Decimal? BSUM81
        {
            get
            {
                return GetValue<decimal?, BSUM81>();
            }
            set
            {
                SetValue<BSUM81>(value);
            }
        }

        /// <summary>
        /// Die Dtaflow Summe 80 mit Selbstbehalt
        /// </summary>
        public Decimal? DSUM80SB
        {
            get
            {
                return GetValue<decimal?, DSUM80SB>();
            }
            set
            {
                SetValue<DSUM80SB>(value);
            }
        }

        /// <summary>
        /// Die Dtaflow Summe 80 ohne Selbstbehalt
        /// </summary>
        public Decimal? DSUM80Z
        {
            get
            {
                return GetValue<decimal?, DSUM80Z>();
            }
            set
            {
                SetValue<DSUM80Z>(value);
            }
        }

        /// <summary>
        /// Der Ausgleichssatz der Befugnissumme im Verhältnis zu der Honorarsumme
        /// </summary>
        public Decimal? AusgleichSatz
        {
            get
            {
                return GetValue<decimal?, AusgleichSatz>();
            }
            set
            {
                SetValue<AusgleichSatz>(value);
            }
        }

        /// <summary>
        /// Der Wortlaut der Datenfluss-Eingangsbenachrichtigung
        /// </summary>
        [Size(-1)]
        public string ELDAConfirmation
        {
            get
            {
                // Size(-1) gives the receipt text unlimited length.
                return GetValue<string, ELDAConfirmation>();
            }
            set
            {
                SetValue<ELDAConfirmation>(value);
            }
        }

        /// <summary>
        /// Anmerkungen zur Abrechnung
        /// </summary>
        [Size(100)]
        public string Anmerkung
        {
            get
            {
                // Remarks are limited to 100 characters.
                return GetValue<string, Anmerkung>();
            }
            set
            {
                SetValue<Anmerkung>(value);
            }
        }

        public static VPAbrechnung CommitAbrechnung(List<VPScheinEditValue> valideScheine)
        {
            return null;
        }
    }

    /// <summary>
    /// Property type for the send date, taking its behaviour from Datum.
    /// </summary>
    public class SendeDatum : Datum
    {
        public SendeDatum()
        {

        }

    }

    public class NSUM81 : PropertyBaseDecimal
    {
        protected NSUM81()
        {
            // Kept to two decimal places, e.g. 1234.50.
            DecimalPlaces = 2;
        }
    }

    /// <summary>
    /// Die Basis Summe 81
    /// </summary>
    public class BSUM81 : PropertyBaseDecimal
    {
        protected BSUM81()
        {
            // Kept to two decimal places, e.g. 1234.50.
            DecimalPlaces = 2;
        }
    }

    /// <summary>
    /// Die Dtaflow Summe 80 mit Selbstbehalt
    /// </summary>
    public class DSUM80SB : PropertyBaseDecimal
    {
        protected DSUM80SB()
        {
            // Kept to two decimal places, e.g. 1234.50.
            DecimalPlaces = 2;
        }
    }

    /// <summary>
    /// Die Dtaflow Summe 80 ohne Selbstbehalt
    /// </summary>
    public class DSUM80Z : PropertyBaseDecimal
    {
        protected DSUM80Z()
        {
            // Kept to two decimal places, e.g. 1234.50.
            DecimalPlaces = 2;
        }
    }

    /// <summary>
    /// Der Ausgleichssatz der Befugnissumme im Verhältnis zu der Honorarsumme
    /// </summary>
    public class AusgleichSatz : PropertyBaseDecimal
    {
        protected AusgleichSatz()
        {
            // Kept to two decimal places, e.g. 0.85.
            DecimalPlaces = 2;
        }
    }

    /// <summary>
    /// Der Wortlaut der Datenfluss-Eingangsbenachrichtigung
    /// </summary>
    public class ELDAConfirmation : PropertyBaseMemo
    {
        public ELDAConfirmation()
        {

        }
    }
}
