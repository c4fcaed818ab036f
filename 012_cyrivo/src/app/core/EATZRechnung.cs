/*
 * Models a partial-payment invoice that is stored in its base invoice's table, filled only while
 * new and booked as cash. Such an invoice may later be linked to an EAHonorar. SetFaktura fills
 * the invoice first and then its income entry, and the validation added in OnValidating keeps new
 * partial invoices unlinked. TZRechnungen keeps these invoices as TZRInfo entries sorted by issue
 * date and sums their amounts. TZRInfo exposes each invoice for display, with a visibility switch
 * that notifies a callback.
 */
using DevExpress.Xpo;
using System.Collections;
using System.Collections.Generic;
using cyrivo.xpo;
using cyrivo.xpo.validation;

namespace cyrivo.app.core
{
    /// <summary>
    /// ParentTable mapping stores these objects in the table of EARechnung rather than in a
    /// separate one.
    /// </summary>
    [MapInheritance(MapInheritanceType.ParentTable)]
    public class EATZRechnung : EARechnung
    {
        protected EATZRechnung(Session session) : base(session)
        {
            // A partial invoice whose amount is zero fails validation.
            AddValidation("Betrag", typeof(ValidationDecimalNotZero).Name);
        }
        [Association, Persistent("FK_EAHonorar")]
        public EAHonorar  EAHonorar
        {
            get 
            {
                // While loading or after deletion the link is not resolved and null is returned.
                if (IsLoading || IsDeleted)
                {
                    return null;
                }
                return GetParent<EAHonorar>(); 
            }
            private set { SetParent<EAHonorar>(value); }
        }
        /// <summary>
        /// Only the loader stores an arbitrary posting area. Any other assignment on a new object
        /// forces Zahlart.Bar whatever value is given, and on a saved object it is ignored.
        /// </summary>
        public override int? Buchungskreis
        {
            get { return base.Buchungskreis; }
            set 
            {
                if (IsLoading)
                {
                    SetValue<Buchungskreis>(value);
                    return;
                }
                if (IsNew)
                {
                    SetValue<Buchungskreis>((int)Zahlart.Bar); 
                }
            }
        }
        protected override string OnGetFormatedRechnNr()
        {
            // Concatenates without separators, e.g. Anwender.Oid 3, number 12 and year 2023 give
            // "TZ-300122023".
            return string.Format("TZ-{0}00{1}{2}", Anwender.Oid, RechnungNr, RechnungJahr);
        }
        /// <summary>
        /// Only a new invoice is filled. sl[0] must exist because its Behandlung supplies the
        /// patient for the label.
        /// </summary>
        internal void SetFaktura(SortedLeistung sl)
        {
            if (IsNew == false)
            {
                return;
            }
            // pInitializeEinnahme runs after the base call, so it copies GesamtBetrag as it stands
            // once the services are assigned.
            base.SetFaktura(sl);
            pInitializeEinnahme(sl[0].Behandlung);
        }
        internal void SetFaktura(Behandlung beh)
        {
            if (IsNew == false)
            {
                return;
            }
            base.SetFaktura(beh.LeistungProvider);
            pInitializeEinnahme(beh);
        }
        /// <summary>
        /// Sets cash as the posting area on both the income entry and this invoice and copies the
        /// total as the income amount. It uses the document date as both the planned payment date
        /// and the booking date, and labels the invoice with the patient's full name.
        /// </summary>
        private void pInitializeEinnahme(Behandlung beh)
        {
            var einnahme = Einnahme;
            einnahme.Buchungskreis = Buchungskreis = (int)Zahlart.Bar;
            einnahme.Betrag = GesamtBetrag;
            einnahme.BezahltdatumPlan = Belegdatum;
            einnahme.GebuchtAm = Belegdatum;
            Bezeichnung = "Teilrechnung: " + beh.Serie.Patient.FullName;
        }
        protected override void OnChargeBetrag()
        {
            // A missing total is charged as 0.
            Betrag = GesamtBetrag.GetValueOrDefault();
        }
        public override bool AllowShowFakturaChanging { get { return false; } }
        protected override bool GetCanReverse()
        {
            // Reversal is possible only while the invoice is not linked to an EAHonorar.
            return EAHonorar == null;
        }
        protected override bool OnValidating(CYRIVOValidationList validationList)
        {
            validationList.AddCYRIVOValidation(new CYRIVOValidationHNisNullIfNew(this));
            return base.OnValidating(validationList);
        }
        private class CYRIVOValidationHNisNullIfNew : CYRIVOValidationBase
        {
            public CYRIVOValidationHNisNullIfNew(CYRIVOObject validable) : base(validable)
            {
                ErrorText = "Bei einer neuen Teilzahlung muss HN null sein.";
                Severity = cyrivo.xpo.validation.ValidationSeverity.InValid;
            }
            /// <summary>
            /// Passes for a null or saved object; a new one passes only while EAHonorar is null.
            /// </summary>
            public override bool Validate()
            {
                if (Validable == null) return true; 
                if (((EATZRechnung)Validable).IsNew == false) return true;
                return ((EATZRechnung)Validable).EAHonorar == null;
            }
            public override ValidationErrorInfo ValidationErrorInfo
            {
                get { return new ValidationErrorInfo(ErrorText, Severity); }
            }
        }
    }
    public sealed class TZRechnungen : cyrivo.helper.list.SortedList<TZRInfo>, System.IDisposable
    {
        /// <summary>
        /// Entries are ordered by issue date through TZRechnungComparer.
        /// </summary>
        internal TZRechnungen() : base(new TZRechnungComparer()) { }
        /// <summary>
        /// Sets Persistable to false on every listed invoice that is still new; saved invoices are
        /// left as they are.
        /// </summary>
        public void Dispose()
        {
            using (var enu = GetEnumerator())
            {
                while (enu.MoveNext())
                {
                    var info = enu.Current;
                    if (info.TZRechnung.IsNew)
                    {
                        info.TZRechnung.Persistable = false; 
                    }
                }
            }
        }
        private class TZRechnungComparer : IComparer<TZRInfo>
        {
            public int Compare(TZRInfo x, TZRInfo y)
            {
                return x.Ausstellungsdatum.CompareTo(y.Ausstellungsdatum); 
            }
        }
        /// <summary>
        /// Matches by Oid rather than by reference, so another instance of the same stored invoice
        /// is found too.
        /// </summary>
        internal bool Contains(EATZRechnung tzr)
        {
            using (var enu = GetEnumerator())
            {
                while (enu.MoveNext())
                {
                    if (enu.Current.TZRechnung.Oid == tzr.Oid)
                    {
                        return true; 
                    }
                }
            }
            return false; 
        }
        /// <summary>
        /// Only entries with ShowTZR true are summed; hidden entries don't count.
        /// </summary>
        public decimal TZBetrag
        {
            get
            {
                decimal ergebnis = 0;
                using (var enu = GetEnumerator())
                {
                    while (enu.MoveNext())
                    {
                        var tz = enu.Current;
                        if (tz.ShowTZR)
                        {
                            ergebnis += tz.Betrag; 
                        }
                    }
                }
                return ergebnis; 
            }
        }
        /// <summary>
        /// Sums all entries not yet linked to an EAHonorar, whether shown or hidden.
        /// </summary>
        public decimal TZBetragNichtAngerechnet
        {
            get
            {
                decimal ergebnis = 0;
                using (var enu = GetEnumerator())
                {
                    while (enu.MoveNext())
                    {
                        var tz = enu.Current;
                        if (tz.TZRechnung.EAHonorar == null)
                        {
                            ergebnis += tz.Betrag;
                        }
                    }
                }
                return ergebnis;
            }
        }
    }
    public sealed class TZRInfo
    {
        public TZRInfo(EATZRechnung tzr)
        {
            TZRechnung = tzr; 
        }
        public readonly EATZRechnung TZRechnung;
        /// <summary>
        /// Invoked with the entry only when ShowTZR actually changes; setting the same value fires
        /// nothing.
        /// </summary>
        internal System.Action<TZRInfo> ShowTZRChanged;
        private bool _ShowTZR = true; 
        public bool ShowTZR
        {
            get { return _ShowTZR; }
            set
            {
                if (_ShowTZR == value)
                {
                    return; 
                }
                _ShowTZR = value;
                if (ShowTZRChanged != null)
                {
                    ShowTZRChanged(this); 
                }
            }
        }
        public int RechnungNr
        {
            // Throws InvalidOperationException when the invoice has no number.
            get { return TZRechnung.RechnungNr.Value; } 
        }
        public System.DateTime Ausstellungsdatum
        {
            get { return TZRechnung.Belegdatum; }
        }
        public decimal Betrag
        { 
            get { return TZRechnung.Betrag.GetValueOrDefault(); }
        }
        public bool Bezahlt
        {
            get { return TZRechnung.Einnahme.Bezahlt; }
        }
        public string Beschreibung
        {
            get { return string.Format("{0} vom {1} (Nr: {2})", TZRechnung.Bezeichnung, Ausstellungsdatum.ToShortDateString(), TZRechnung.FormatedRechnNr); }
        }
        /// <summary>
        /// Equality rests on the Beschreibung text (label, date, formatted number). A non-TZRInfo
        /// argument is compared with that text directly, so a string with the same text also counts
        /// as equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as TZRInfo;
            if (other != null)
            {
                return Beschreibung.Equals(other.Beschreibung);
            }
            return Beschreibung.Equals(obj);
        }
        /// <summary>
        /// Hashes the same text that Equals compares, keeping the two consistent.
        /// </summary>
        public override int GetHashCode()
        {
            return Beschreibung.GetHashCode(); 
        }
        public override string ToString()
        {
            if (TZRechnung == null)
            {
                return "";
            }
            return Beschreibung; 
        }
    }
}
