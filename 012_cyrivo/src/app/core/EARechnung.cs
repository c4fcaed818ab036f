/*
 * Models persisted invoices on top of DevExpress XPO. The abstract base turns a set of open
 * Leistung records into grouped EAFaktura lines, totals them, and ties the result to an Anwender,
 * a Serie, one EAEinnahme and an optional EAStorno. The EAHonorar subclass also credits
 * EATZRechnung records and tracks EAMahnung dunnings. On a new invoice, SetFaktura fills
 * ListeOffenerLeistungen, RefreshOffeneFaktura rebuilds OffeneFaktura through GetOffeneFaktura,
 * and pReCalculateOffeneFaktura sums the shown lines into GesamtBetrag before OnChargeBetrag lets
 * the subclass derive Betrag. OnSaving then fixes RechnungJahr and FormatedRechnNr and links the
 * invoiced Leistungen, and OnSaved drops the cached line lists. Most setters write only while
 * loading or while the object is new, and once the Einnahme is booked CancelPropertyChanging
 * blocks every change except Storniert.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;
using cyrivo.helper;
using cyrivo.repository;
using cyrivo.xpo;
using cyrivo.xpo.validation;

namespace cyrivo.app.core {
    /// <summary>
    /// Base for the invoice kinds: subclasses supply the printed number through
    /// OnGetFormatedRechnNr and may hook OnChargeBetrag, Reverse and GetCanReverse, while the base
    /// owns line building, totals, saving and reversal.
    /// </summary>
    [Indices("Anwender", "Datum")]
    public abstract class EARechnung : CYRIVOObject, IFakturaInfo, IEARechnNrSequence  {

        /// <summary>
        /// Registers the three Datum checks by type name; of these, only ValidationRechnDatumMax is
        /// defined in this class, and it rejects dates after today.
        /// </summary>
        protected EARechnung(Session session) : base(session) {
            AddValidation("Datum", typeof(ValidationDateTimeNotEmpty).Name);
            AddValidation("Datum", typeof(ValidationRechnDatumMax).Name);
            AddValidation("Datum", typeof(ValidationRechnDatumMin).Name);
        }

        /// <summary>
        /// New objects start with Belegerteilung set to Belegart.Ja; loaded objects keep their
        /// stored value.
        /// </summary>
        protected override void OnUnDoStackCreated() {
            base.OnUnDoStackCreated();
            if( IsNew )Belegerteilung = (int)Belegart.Ja;
        }

        /// <summary>
        /// Releases the cached open line list before the base disposal and nulls it, so a later
        /// read of OffeneFaktura would build a fresh one.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if( _OffeneFaktura != null ) {
                _OffeneFaktura.Dispose();
                _OffeneFaktura = null;
            }
            base.Dispose(disposing);
        }

        #region abstract

        /// <summary>
        /// Called by the FormatedRechnNr getter and again in OnSaving, so the result must be
        /// computable from the invoice's current Anwender, RechnungNr and RechnungJahr.
        /// </summary>
        protected abstract string OnGetFormatedRechnNr();

        #endregion

        [Association, Persistent("FK_Anwender")]
        public Anwender Anwender {
            get { return GetParent<Anwender>(); }
            private set {
                // On a new, live object the assigned Anwender is fetched again by its Oid through
                // Factory.XPO in this object's Session before it becomes the parent, so the parent
                // is read from the invoice's own session.
                if( !IsLoading && !IsDeleted && value != null && IsNew ) {
                    value = Factory.XPO.GetEOByKey<Anwender>(Session, value.Oid);
                }
                SetParent<Anwender>(value);
            }
        }

        /// <summary>
        /// Das kan nur über dieses Child-Part anders als NOTHING (überschreibbar) zugewiesen werden
        /// </summary>
        protected void SetAnwender(Anwender anwender) {
            // Assigns only once: a loading object, a saved one, or one that already has an
            // Anwender ignores the call. The Serie setter uses the private setter directly and is
            // not bound by this rule.
            if( IsLoading || ( !IsNew ) || (this.Anwender != null) )return;
            Anwender = anwender;
        }

        [Association, Persistent("FK_Serie")]
        public Serie Serie {
            get {
                return GetParent<Serie>();
            }
            protected set {
                // The parent link changes only while loading or on a new object; on a new, live
                // object the Serie's Anwender also becomes this invoice's Anwender, so SetFaktura
                // sets both in one step.
                if( IsLoading || IsNew ) {
                    SetParent<Serie>(value);
                }
                if( !IsLoading && !IsDeleted && IsNew ) {
                    Anwender = value.Anwender;
                }
            }
        }

        /// <summary>
        /// Leistungen billed by this invoice; pSaveLeistung fills it from the shown open lines, and
        /// ReverseIt empties it.
        /// </summary>
        [Association(typeof(Leistung))]
        internal CYRIVOCollection Coll_Leistung {
            get { return GetChildren(typeof(Leistung)); }
        }

        /// <summary>
        /// Aggregated line items: on new invoices OffeneFaktura and pReCalculateOffeneFaktura add
        /// and remove entries so that the collection follows the shown lines.
        /// </summary>
        [Association(typeof(EAFaktura)), Aggregated]
        CYRIVOCollection Coll_EAFaktura {
            get { return this.GetChildren(typeof(EAFaktura)); }
        }

        [Association(typeof(EAEinnahme)), Aggregated]
        CYRIVOCollection Coll_EAEinnahme {
            get { return this.GetChildren(typeof(EAEinnahme)); }
        }

        public EAEinnahme Einnahme {
            get {
                // Returns null while loading or deleted; otherwise it returns the first EAEinnahme
                // child, creating and attaching one when there is none, so every read on a live
                // object, saved or new, yields a child. Betrag and Buchungskreis write through
                // this property.
                if( IsLoading || IsDeleted )return null;
                if( Coll_EAEinnahme.Count == 0 ) {
                    var ean = Factory.XPO.NewEO<EAEinnahme>(Coll_EAEinnahme.Session);
                    Coll_EAEinnahme.Add(ean);
                }
                return (EAEinnahme)Coll_EAEinnahme[0];
            }
        }

        [Association(typeof(EAStorno))]
        CYRIVOCollection Coll_EAStorno {
            get { return this.GetChildren(typeof(EAStorno)); }
        }

        public EAStorno Storno {
            get {
                // Unlike Einnahme, no child is created here: the result stays null unless
                // ReverseIt has added an EAStorno.
                if( IsLoading || IsDeleted || Coll_EAStorno.Count == 0 )return null;
                return (EAStorno)Coll_EAStorno[0];
            }
        }

        #region Welcher Beleg?

        [Persistent]
        public int? RechnungNr {
            get {
                var nr = GetValue<int?, RechnungNr>();
                // Reading has a side effect: a missing or non-positive stored number is replaced
                // by the NextId from OnGenerateTransitionalRechnNr and stored, so the first read
                // on a fresh invoice already yields a number.
                if( (nr ?? 0) < 1 ) {
                    nr = OnGenerateTransitionalRechnNr();
                    SetValue<RechnungNr>(nr);
                }
                return nr;
            }
            internal set { SetValue<RechnungNr>(value); }
        }
        /// <summary>
        /// Asks EARechnNrGenerator for a number, passing this invoice with null and false;
        /// subclasses may override how the temporary number is found.
        /// </summary>
        protected internal virtual int OnGenerateTransitionalRechnNr() {
            //EARechnNrGenerator erzeugt ÜBERGANGSWEISE temporäre RnNr
            return EARechnNrGenerator.GenerateRechnNr(this, null, false).NextId;
        }

        /// <summary>
        /// DefaultValue aus Belegdatum
        /// </summary>
        [Persistent]
        public int? RechnungJahr {
            get {
                var year = GetValue<int?, RechnungJahr>() ?? 0;
                // A missing or non-positive stored year is not stored here but replaced by the
                // year of Belegdatum; OnSaving writes that year for new invoices.
                if( year < 1 ) {
                    return Belegdatum.Year;
                }
                return year;
            }
            private set { SetValue<RechnungJahr>(value); }
        }

        [Persistent]
        public string FormatedRechnNr {
            get {
                // On a new, live object, the first read with nothing stored computes the number
                // and stores it; OnSaving computes it again from the final inputs and overwrites
                // this value.
                if( !IsLoading && IsNew && GetValue<string, FormatedRechnNr>() == null ) {
                    var frn = OnGetFormatedRechnNr();
                    SetValue<FormatedRechnNr>(frn);
                    return frn;
                }
                return GetValue<string, FormatedRechnNr>();
            }
            protected set { SetValue<FormatedRechnNr>(value); }
        }

        #endregion

        public virtual string Bezeichnung {
            get { return GetValue<string, Bezeichnung>(); }
            set { SetValue<Bezeichnung>(value);}
        }
        
        public DateTime? Datum {
            get {
                return GetValue<DateTime?, Datum>();
            }
            set {
                // Writes are ignored on saved objects except while loading, so the date can only
                // be chosen before the first save.
                if( !IsLoading && !IsNew )return;
                SetValue<Datum>(value);
            }
        }
        /// <summary>
        /// Written only by pReCalculateOffeneFaktura as the sum of the shown lines, before any
        /// charges or discounts are taken off.
        /// </summary>
        [Persistent]
        public decimal? GesamtBetrag {
            get { return GetValue<decimal?, GesamtBetrag>(); }
            private set { SetValue<GesamtBetrag>(value); }
        }
        
        [Persistent]
        public decimal? Betrag {
            get {
                return GetValue<decimal?, Betrag>();
            }
            protected set {
                // Stores only while loading or on a new object; on a new, live object the amount
                // is also copied to Einnahme.Betrag, creating the Einnahme if needed.
                if( IsLoading || IsNew ) {
                    SetValue<Betrag>(value);
                }
                if( !IsLoading && IsNew ) {
                    Einnahme.Betrag = value;
                }
            }
        }

        /// <summary>
        /// Set while Rabatt writes Rabattsatz, so the Rabattsatz setter's write back to Rabatt
        /// returns at once instead of recursing.
        /// </summary>
        private bool _IsRabattWriting = false;
        public decimal? Rabatt {
            get {
                return GetValue<decimal?, Rabatt>();
            }
            set {
                if( _IsRabattWriting )return;
                // Clamps the discount into the range zero to Betrag: minus 5 becomes 0, and 120 on
                // a Betrag of 80 becomes 80. With Betrag null the upper comparison is false, so
                // only the lower bound applies.
                if( value.HasValue ) {
                    if( value < decimal.Zero ) {
                        value = decimal.Zero;
                    }
                    if( value > this.Betrag ) {
                        value = this.Betrag;
                    }
                }
                try {
                    // Stored only while loading or on a new object; saved objects return right
                    // after this without touching Rabattsatz.
                    if( IsLoading || IsNew ) {
                        SetValue<Rabatt>(value);
                    }
                    if( !IsNew )return;
                    _IsRabattWriting = true;
                    // A zero or missing discount, or a zero or missing Betrag, clears Rabattsatz
                    // instead of dividing.
                    if( (value ?? 0) == decimal.Zero || (Betrag ?? 0) == decimal.Zero ) {
                        Rabattsatz = null;
                    } else {
                        // The rate is derived from the amount, e.g. Rabatt 20 on Betrag 80 gives
                        // 20 / 80 * 100 = 25. Without a Betrag no rate is derived.
                        Rabattsatz = decimal.Divide(value ?? 0, Betrag ?? 0) * 100;
                    }
                }
                finally {
                    // Reset in finally so that an exception from the Rabattsatz setter cannot
                    // leave Rabatt locked.
                    _IsRabattWriting = false;
                }
            }
        }

        /// <summary>
        /// Mirror of _IsRabattWriting for the direction from Rabattsatz to Rabatt.
        /// </summary>
        private bool _IsRabattSatzWriting = false;
        public decimal? Rabattsatz {
            get {
                return GetValue<decimal?, Rabattsatz>();
            }
            set {
                if( _IsRabattSatzWriting )return;
                // Clamps the rate into 0 to 100 percent; null passes through unchanged.
                if( value is decimal satz ) {
                    if( satz < decimal.Zero ) {
                        value = decimal.Zero;
                    } else if( satz > 100 ) {
                        value = 100;
                    }
                }
                try {
                    if( IsLoading || IsNew ) {
                        SetValue<Rabattsatz>(value);
                    }
                    if( !IsNew )return;
                    _IsRabattSatzWriting = true;
                    // A zero or missing rate clears Rabatt; otherwise Rabatt is Betrag times rate
                    // over 100, e.g. Betrag 80 and rate 25 give 80 * 25 / 100 = 20. The Rabatt
                    // setter then clamps the result again, and its attempt to write Rabattsatz
                    // back is stopped by this guard.
                    if( (value ?? 0) == decimal.Zero ) {
                        Rabatt = null;
                    } else {
                        Rabatt = decimal.Divide((Betrag ?? 0) * (value ?? 0), 100);
                    }
                }
                finally {
                    _IsRabattSatzWriting = false;
                }
            }
        }

        public virtual int? Buchungskreis {
            get {
                return GetValue<int?, Buchungskreis>();
            }
            set {
                // The own value changes only while loading or on a new object, but outside loading
                // the value is always passed on to Einnahme, saved invoices included.
                if( IsLoading || IsNew ) {
                    SetValue<Buchungskreis>(value);
                }
                if( !IsLoading ) {
                    Einnahme.Buchungskreis = value;
                }
            }
        }

        public virtual int? Belegerteilung {
            get {
                return GetValue<int?, Belegerteilung>();
            }
            set {
                // Changes after the first save are ignored outside loading.
                if( IsLoading || IsNew ) {
                    SetValue<Belegerteilung>(value);
                }
            }
        }

        public bool ShowCode {
            get {
                return GetValue<bool, ShowCode>();
            }
            set {
                SetValue<ShowCode>(value);
            }
        }

        public bool ShowBezeichnung {
            get {
                return GetValue<bool, ShowBezeichnung>();
            }
            set {
                SetValue<ShowBezeichnung>(value);
            }
        }
        public bool ShowDauer {
            get {
                return GetValue<bool, ShowDauer>();
            }
            set {
                SetValue<ShowDauer>(value);
            }
        }

        [Persistent]
        public bool Storniert {
            get {
                return GetValue<bool, Storniert>();
            }
            private set {
                // While loading, any stored value is accepted; otherwise new objects ignore the
                // call and a saved one can only go from false to true, so a reversal cannot be
                // undone through this setter.
                if( IsLoading ) {
                    SetValue<Storniert>(value);
                    return;
                }
                if( IsNew )return;
                if( Storniert )return;
                if( !value )return;
                SetValue<Storniert>(true);
            }
        }

        /// <summary>
        /// Date part of CreatedOn; it drives the fallback of RechnungJahr and RechnungsdatumMin.
        /// </summary>
        public DateTime Belegdatum {
            get {
                return CreatedOn.Date;
            }
        }

        /// <summary>
        /// Earliest allowed invoice date: Belegdatum moved back by the number of months
        /// FinanzMinister returns for the Anwender, e.g. 3 gives three months before the creation
        /// date.
        /// </summary>
        public virtual DateTime RechnungsdatumMin {
            get {
                return Belegdatum.AddMonths(-1 * FinanzMinister.Finanz.GetBackMonthsInvoice(this.Anwender));
            }
        }

        /// <summary>
        /// Exact type test, so a subclass of EAStorno would not count as a storno.
        /// </summary>
        public bool IsStorno {
            get {
                return (this.GetType().Equals(typeof(EAStorno)));                
            }
        }

        /// <summary>
        /// New invoices report the Behandlungen of the open lines. Saved ones collect each
        /// Behandlung of the linked Leistungen once and sort them by Datum ascending, with a
        /// missing Datum counting as DateTime.MinValue and so coming first.
        /// </summary>
        public IList Behandlungen {
            get {
                if( IsNew ) {
                    return OffeneFaktura.Behandlungen;
                } else {
                    BehandlungList bl = new BehandlungList();
                    foreach( Leistung l in Coll_Leistung ) {
                        if( !bl.Contains(l.Behandlung) )
                            bl.Add(l.Behandlung);
                    }
                    //ASC bitte!
                    bl.Sort((beh1, beh2) => beh1.Datum.GetValueOrDefault().CompareTo(beh2.Datum.GetValueOrDefault()));
                    return bl;
                }
            }
        }

        /// <summary>
        /// Ignored on saved invoices. Builds a fresh open list from the given Leistungen, dropping
        /// duplicates by Oid, already invoiced ones and IsVP ones. The Serie of the first kept
        /// Leistung's Behandlung becomes this invoice's Serie, which also sets the Anwender.
        /// </summary>
        protected void SetFaktura(IList leistungen) {
            if( !IsNew )return;
            Boolean pChanged = false;
            ListeOffenerLeistungen = new OffeneLeistungen();
            if( leistungen != null ) {
                foreach( Leistung l in leistungen ) {
                    pChanged |= ListeOffenerLeistungen.AddIfNotContains(l);
                }
            }
            if( ListeOffenerLeistungen.Count > 0 ) {
                Serie = ListeOffenerLeistungen[0].Behandlung.Serie;
            } else {
                // A null or empty input, or one where every Leistung is filtered out, ends in this
                // exception before any lines are built.
                throw new Exception("Keine Leistungen");
            }
            if( pChanged )RefreshOffeneFaktura();
        }

        /// <summary>
        /// Working set of Leistungen for a new invoice; GetOffeneFaktura groups it into lines, and
        /// EAHonorar adds or removes entries as EATZRechnung records are shown or hidden.
        /// </summary>
        protected OffeneLeistungen ListeOffenerLeistungen;

        #region SortedDictionary via Propertybag -> performant? <-

        /// <summary>
        /// Dictionary key under which Leistungen with equal Preis and equal LPosEditValue collide,
        /// so they end up in one LeistungList and hence in one line.
        /// </summary>
        private class LeistungKey {
            public readonly Leistung Leistung;
            public LeistungKey(Leistung l) => this.Leistung = l;

            public override bool Equals(object obj) {
                return Equals(obj as LeistungKey);
            }

            public bool Equals(LeistungKey obj) {
                if( obj == null )return false;
                return
                    Leistung.Preis == obj.Leistung.Preis &&
                    Leistung.LPosEditValue.Equals(obj.Leistung.LPosEditValue);
            }

            /// <summary>
            /// Hash built from the same two fields as Equals, so equal keys always land in the same
            /// bucket.
            /// </summary>
            public override int GetHashCode() {
                return
                    (17 * 29 + Leistung.LPosEditValue.GetHashCode()) * 29
                    + Leistung.Preis.GetHashCode();
            }

            public override string ToString() {
                return Leistung.ToString();
            }

        }

        private class SortedFaktura : List<EAFaktura> {
            /// <summary>
            /// Numbers the lines in their current order: after sorting, the first gets OrderBase1
            /// 1, the second 2 and so on.
            /// </summary>
            public void GiveNumber() {
                for( Int32 i = 0; i < Count; i++ ) {
                    this[i].OrderBase1 = i + 1;
                }
            }
        }

        /// <summary>
        /// Orders lines by Bezeichnung using string.CompareTo, which compares by the current
        /// culture.
        /// </summary>
        private class SortedFakturaComparer : IComparer<EAFaktura> {
            public int Compare(EAFaktura x, EAFaktura y) {
                return x.Bezeichnung.CompareTo(y.Bezeichnung);
            }
        }
        #endregion

        /// <summary>
        /// Built once per cache lifetime. For a new invoice, the lines from GetOffeneFaktura are
        /// also added to Coll_EAFaktura after loading it, and the ShowFakturaChanged event
        /// recalculates the totals. For saved invoices the list stays empty; Faktura holds their
        /// lines.
        /// </summary>
        public OrderedFaktura OffeneFaktura {
            get {
                if( _OffeneFaktura == null ) {
                    _OffeneFaktura = new OrderedFaktura();
                    if( IsNew ) {
                        _OffeneFaktura.Add(GetOffeneFaktura());
                        Coll_EAFaktura.Load();
                        Coll_EAFaktura.AddRange(_OffeneFaktura);
                        _OffeneFaktura.ShowFakturaChanged += pReCalculateOffeneFaktura;
                    }
                }
                return _OffeneFaktura;
            }
        }

        protected void RefreshOffeneFaktura() {
            if( !IsNew )return;
            if( _OffeneFaktura == null ) {
                // Read only to trigger the lazy build, which already fills the list and subscribes
                // the recalculation.
                var oF = OffeneFaktura;
            } else {
                // An existing list is refilled in place, so the ShowFakturaChanged subscription
                // made on the first build stays attached.
                _OffeneFaktura.Clear();
                _OffeneFaktura.Add(GetOffeneFaktura());
            }
            // Totals are recomputed after every rebuild, so GesamtBetrag and Betrag follow the new
            // lines.
            pReCalculateOffeneFaktura();
        }

        protected virtual IList GetOffeneFaktura() {
            //sorted by bezeichnung ascending
            SortedFaktura slf = new SortedFaktura();
            // Saved or non-persistable invoices get an empty list.
            if( !IsNew )return slf;
            if( !Persistable )return slf;
            var dicLeistung = new Dictionary<LeistungKey, LeistungList>();
            if( ListeOffenerLeistungen != null ) {
                pParseCollLeistung(ListeOffenerLeistungen, dicLeistung);
            }
            // Read once so that every line built below gets the same value.
            Boolean allowShowFakturaChanging = AllowShowFakturaChanging; //vor der Schleife
            foreach( var key in dicLeistung ) {
                LeistungList ll = key.Value;
                // Groups whose Betrag is zero or negative produce no line.
                if( ll.Betrag > decimal.Zero ) {
                    var eaF = Factory.XPO.NewEO<EAFaktura>(Session);

                    eaF.Leistungen = ll;
                    eaF.Code = ll.Code;
                    eaF.Bezeichnung = ll.Bezeichnung;
                    eaF.Anzahl = ll.Anzahl;
                    eaF.Betrag = ll.Betrag;
                    eaF.Dauer = ll.Dauer;
                    eaF.AllowShowFakturaChanging = allowShowFakturaChanging;
                    // Every new line starts shown, with its duration shown too.
                    eaF.ShowDauer = eaF.ShowFaktura = true;
                    slf.Add(eaF);
                }
            }
            slf.Sort(new SortedFakturaComparer());
            slf.GiveNumber();
            return slf;
        }

        /// <summary>
        /// Adds each Leistung to the list of its LeistungKey, creating the list for the first
        /// Leistung with a given Preis and LPosEditValue; e.g. three Leistungen of which two share
        /// price and position yield two lists, of sizes 2 and 1.
        /// </summary>
        private void pParseCollLeistung(IList coll, Dictionary<LeistungKey, LeistungList> dic) {
            foreach( Leistung l in coll ) {
                LeistungList ll;
                LeistungKey key = new LeistungKey(l);
                if( !dic.ContainsKey(key) ) {
                    ll = new LeistungList();
                    dic.Add(key, ll);
                } else {
                    dic.TryGetValue(key, out ll);
                }
                ll.Add(l);
            }
        }

        /// <summary>
        /// Base invoices never let lines be toggled; EAHonorar overrides this.
        /// </summary>
        public virtual bool AllowShowFakturaChanging { get { return false; } }

        private OrderedFaktura _OffeneFaktura;


        /// <summary>
        /// Saved lines, built lazily from Coll_EAFaktura and kept until OnSaved clears the cache
        /// after a save of an invoice that had open lines.
        /// </summary>
        private OrderedFaktura _Faktura;
        public OrderedFaktura Faktura {
            get {
                if( _Faktura == null ) {
                    _Faktura = new OrderedFaktura();
                    _Faktura.Add(Coll_EAFaktura);
                }
                return _Faktura;
            }
        }

        /// <summary>
        /// ohne TZBetrag
        /// </summary>
        public decimal RechnungBetrag {
            get { return this.Betrag ?? 0; }
        }

        /// <summary>
        /// Walks the open lines. A shown line adds its GesamtBetrag, counting a missing value as 0,
        /// and is put into Coll_EAFaktura if no entry there has the same Leistungen; a hidden
        /// line's matching entry is removed. E.g. shown lines of 50 and 30 plus a hidden one of 20
        /// give GesamtBetrag 80, from which OnChargeBetrag then derives Betrag.
        /// </summary>
        void pReCalculateOffeneFaktura() {
            decimal gesBetrag = decimal.Zero;
            foreach( var fak in OffeneFaktura ) {
                if( fak.ShowFaktura ) {
                    gesBetrag += fak.GesamtBetrag ?? 0;
                    if( pGetEAFakturaByEAFaktura(fak) == null ) {
                        Coll_EAFaktura.Add(fak);
                    }
                } else {
                    var xpf = pGetEAFakturaByEAFaktura(fak);
                    if( xpf != null ) {
                        Coll_EAFaktura.Remove(xpf);
                    }
                }
            }
            GesamtBetrag = gesBetrag;
            OnChargeBetrag();
        }
        /// <summary>
        /// Matches by content, not identity: an entry counts as the same line when
        /// Numeric.UnorderedEqual holds for the two Leistungen lists. Returns null when nothing
        /// matches.
        /// </summary>
        EAFaktura pGetEAFakturaByEAFaktura(EAFaktura faktura) {
            for( Int32 i = 0; i < Coll_EAFaktura.Count; i++ ) {
                EAFaktura eafak1 = (EAFaktura)Coll_EAFaktura[i];
                if( Numeric.UnorderedEqual<Leistung>(eafak1.Leistungen, faktura.Leistungen) )return eafak1;
            }
            return null;
        }

        /// <summary>
        /// Hook run after each total recalculation; the base does nothing, so Betrag is left as set
        /// elsewhere.
        /// </summary>
        protected virtual void OnChargeBetrag() { }

        public string OffeneFakturaList {
            get {
                return this.OffeneFaktura.ToString();
            }
        }

        /// <summary>
        /// New invoices and already reversed ones can never be reversed; otherwise the subclass
        /// decides through GetCanReverse.
        /// </summary>
        internal bool CanReverse {
            get {
                if( IsNew || this.Storniert ) {
                    return false;
                 }
                return GetCanReverse();
            }
        }
        protected virtual bool GetCanReverse() { return true; } // TZ entspr überschreiben


        /// <summary>
        /// Reversal sequence: stornos themselves are refused, Storniert goes to true, and a booked
        /// Einnahme gets an EAStorno filled from this invoice. Then the subclass Reverse runs, and
        /// finally the Leistungen are released and the Serie link is cut with SetParent, since the
        /// Serie setter would ignore the change on a saved object.
        /// </summary>
        internal void ReverseIt(int stornoNr) {
            if( IsStorno ) {
                throw new InvalidOperationException("Stornos können nicht storniert werden");
            }
            this.Storniert = true;
            if( Einnahme.Gebucht ) {
                var storno = Factory.XPO.NewEO<EAStorno>(Session);
                Coll_EAStorno.Add(storno);
                storno.SetFaktura(this);
            }
            Reverse(stornoNr);
            Coll_Leistung.Clear();
            this.SetParent<Serie>(null);
        }
        protected virtual void Reverse(int stornoNr) { }
        /// <summary>
        /// An invoice that cannot be persisted counts as empty.
        /// </summary>
        public override bool IsEmpty { get { return !Persistable; } }

        /// <summary>
        /// Once the invoice is saved with a booked Einnahme, every property change is cancelled
        /// except Storniert, which ReverseIt must still be able to set; before that, nothing is
        /// cancelled here.
        /// </summary>
        protected override bool CancelPropertyChanging(string propertyName, object newValue) {
            if( !IsNew && Einnahme.Gebucht ) {
                //Storniert-setter muß können!
                if( propertyName == "Storniert" )return false;
                return true;
            } else {
                return false;
            }
        }

        /// <summary>
        /// Runs at save time on new invoices only: it rebuilds Coll_Leistung from the shown open
        /// lines, skipping Leistungen that already have an invoice.
        /// </summary>
        void pSaveLeistung() {
            if( !IsNew )return;
            Coll_Leistung.Clear();
            foreach( var fak in OffeneFaktura ) {
                if( !fak.ShowFaktura ) continue;
                foreach( Leistung l in fak.Leistungen ) {
                    if( l.HasFaktura )continue;
                    Coll_Leistung.Add(l);
                }
            }
        }

        private class ValidationRechnDatumMax : ValidationBase {
            /// <summary>
            /// A null date passes; otherwise the date part must not be after today.
            /// </summary>
            public override bool Validate(DateTime? value) {
                if( value == null || !value.HasValue ) return true;
                return value.Value.Date <= DateTime.Today;
            }
            public override string ErrorText {
                get { return "Ein Rechnungsdatum in der Zukunft ist nicht erlaubt."; }
                set { }
            }
            public override Type ValueType { get { return typeof(DateTime); } }
        }

        #region Save

        /// <summary>
        /// Order matters. RechnungJahr is stored first because EAHonorar's number format reads it,
        /// then the final FormatedRechnNr replaces any value the getter stored earlier, and only
        /// then are the Leistungen linked, all before the base save runs.
        /// </summary>
        protected override void OnSaving() {
            if( IsNew ) {
                RechnungJahr = Belegdatum.Year;
                FormatedRechnNr = OnGetFormatedRechnNr();
                pSaveLeistung();
            }
            base.OnSaving();
        }

        /// <summary>
        /// After a save, the open lines of a new invoice are in Coll_EAFaktura, so the Faktura
        /// cache is dropped and read back from the collection. The open cache is always dropped;
        /// since the object is no longer new, it rebuilds empty.
        /// </summary>
        protected override void OnSaved() {
            base.OnSaved();
            if( _OffeneFaktura != null ) {
                _Faktura = null;//wird dann neu geladen und nicht neu erstellt
            }
            _OffeneFaktura = null;
        }
        #endregion

        /// <summary>
        /// Created on first use by GetRepository and then kept for the object's lifetime.
        /// </summary>
        private RepositoryRechnung _Repository = null;

        protected internal class OffeneLeistungen : List<Leistung> {
            /// <summary>
            /// Refuses duplicates by Oid, Leistungen that already have an invoice and IsVP ones;
            /// returns whether the Leistung was added.
            /// </summary>
            public bool AddIfNotContains(Leistung leistung) {
                if( Contains(leistung) || leistung.HasFaktura || leistung.IsVP )
                    return false;
                this.Add(leistung);
                return true;
            }
            /// <summary>
            /// Returns true if at least one of the given Leistungen was added.
            /// </summary>
            public bool AddIfNotContains(IList leistungen) {
                bool changed = false;
                foreach( Leistung l in leistungen ) {
                    changed |= AddIfNotContains(l);
                }
                return changed;
            }
            /// <summary>
            /// Removes every entry whose Oid matches one of the given Leistungen; scanning
            /// backwards keeps the indices still to be visited valid after each removal.
            /// </summary>
            public void Remove(IList leistungen) {
                foreach( Leistung l in leistungen ) {
                    for( Int32 i = Count - 1; i >= 0; i-- ) {
                        if( l.Oid == this[i].Oid ) {
                            Remove(this[i]);
                        }
                    }
                }
            }
            /// <summary>
            /// Compares by Oid instead of by reference, so two objects for the same record count as
            /// one.
            /// </summary>
            public Boolean Contains(Leistung leistung) {
                for( Int32 i = 0; i < Count; i++ ) {
                    if( this[i].Oid == leistung.Oid ) return true;
                }
                return false;
            }
        }
        protected override CYRIVORepository GetRepository() {
            if( _Repository == null ) {
                _Repository = new RepositoryRechnung(this);
            }
            return _Repository;
        }
    }


    /// <summary>
    /// Invoice kind stored in the parent EARechnung table. Besides open Leistungen, it credits
    /// earlier EATZRechnung records through TZBetrag and a Rabatt against the total, and it keeps
    /// EAMahnung dunnings, which it reverses together with itself.
    /// </summary>
    [MapInheritance(MapInheritanceType.ParentTable)]
    public class EAHonorar : EARechnung {

        /// <summary>
        /// Links Datum and Zahlungsfrist both ways, so whichever field is edited, a Datum after the
        /// Zahlungsfrist is reported with the same text.
        /// </summary>
        protected EAHonorar(Session session) : base(session) {
            this["Datum"].AddValidation(typeof(ValidationDateTimeMax).Name, this["Zahlungsfrist"]).ErrorText = "Das Rechnungsdatum kann nicht später als die Zahlungsfrist sein.";
            this["Zahlungsfrist"].AddValidation(typeof(ValidationDateTimeMin).Name, this["Datum"]).ErrorText = "Das Rechnungsdatum kann nicht später als die Zahlungsfrist sein.";
        }

        #region ctor
        /// <summary>
        /// Coll_EAMahnung is created as a MahnungProvider, which the MahnungProvider property
        /// relies on when it casts the collection; all other collections come from the base.
        /// </summary>
        protected override XPCollection CreateCollection(XPMemberInfo property) {
            if( property.Name.Equals("Coll_EAMahnung") ) {
                return new MahnungProvider(Session, this, property);
            }
            return base.CreateCollection(property);
        }

        #endregion

        [Association(typeof(EATZRechnung))]
        CYRIVOCollection Coll_EATZRechnung {
            get {
                return GetChildren(typeof(EATZRechnung));
            }
        }
        
        [Association(typeof(EAMahnung))]
        CYRIVOCollection Coll_EAMahnung {
            get { return GetChildren(typeof(EAMahnung)); }
        }

        public MahnungProvider MahnungProvider {
            get {
                return (MahnungProvider)Coll_EAMahnung;
            }
        }

        public DateTime? Zahlungsfrist {
            get {
                return GetValue<DateTime?, Zahlungsfrist>();
            }
            set {
                SetValue<Zahlungsfrist>(value);
            }
        }

        /// <summary>
        /// E.g. Anwender Oid 5 and RechnungNr 12 give "HN-50012" followed by the year digits;
        /// reading RechnungNr here may generate and store a transitional number.
        /// </summary>
        protected override string OnGetFormatedRechnNr() {
            return string.Format("HN-{0}00{1}{2}", this.Anwender.Oid, this.RechnungNr, this.RechnungJahr);
        }

        //TZBetrag
        public decimal TZBetrag {
            // Taken from TZRCharge: for saved invoices it covers the linked EATZRechnung records,
            // for new ones the list assembled by SetFaktura.
            get { return TZRCharge.TZBetrag; }
        }


        /// <summary>
        /// New invoices return the list kept in _TZRechnungen, which SetFaktura fills. Saved
        /// invoices get a new list wrapping each linked EATZRechnung on every read, so changes made
        /// to that list are not kept.
        /// </summary>
        public TZRechnungen TZRCharge {
            get {
                if( IsNew )return _TZRechnungen;
                TZRechnungen tzr = new TZRechnungen();
                foreach( EATZRechnung tz in Coll_EATZRechnung ) {
                    tzr.Add(new TZRInfo(tz));
                }
                return tzr;
            }
        }
        /// <summary>
        /// Handler for a TZRInfo's ShowTZRChanged: showing or hiding the record passes its
        /// Leistungen to the open list's add or remove and rebuilds the lines.
        /// </summary>
        void pShowTZRChanged(TZRInfo tzri) {
            if( tzri.ShowTZR ) {
                pShowTZRechnung(tzri.TZRechnung);
            } else {
                pHideTZRechnung(tzri.TZRechnung);
            }
        }
        /// <summary>
        /// Acts only on new invoices and only for an EATZRechnung not yet attached to an EAHonorar.
        /// </summary>
        void pShowTZRechnung(EATZRechnung tz) {
            if( !IsNew || tz == null || tz.EAHonorar != null )return;
            ListeOffenerLeistungen.AddIfNotContains(tz.Coll_Leistung);
            RefreshOffeneFaktura();
        }
        void pHideTZRechnung(EATZRechnung tz) {
            if( tz == null || !IsNew )return;
            ListeOffenerLeistungen.Remove(tz.Coll_Leistung);
            RefreshOffeneFaktura();
        }
        /// <summary>
        /// Run from OnSaving: each EATZRechnung whose TZRInfo is shown is linked to this invoice,
        /// while hidden ones stay unattached.
        /// </summary>
        void pSaveTZRechnung() {
            if( !IsNew )return;
            foreach( TZRInfo tzri in TZRCharge ) {
                if( tzri.ShowTZR ) {
                    Coll_EATZRechnung.Add(tzri.TZRechnung);
                }
            }
        }

        /// <summary>
        /// Betrag is the line total less TZBetrag and Rabatt, e.g. 200 - 50 - 20 = 130; the Betrag
        /// setter then copies the result to the Einnahme.
        /// </summary>
        protected override void OnChargeBetrag() {
            this.Betrag = (this.GesamtBetrag ?? 0) - TZBetrag - (Rabatt ?? 0);
        }


        /// <summary>
        /// Prepares a new invoice for a whole Serie: it sets Serie and thereby Anwender, names the
        /// invoice after the patient, clears the open list and TZRCharge, then walks each Leistung
        /// of each Behandlung.
        /// </summary>
        internal void SetFaktura(Serie serie) {
            if( !IsNew )return;
            Serie = serie;
            Bezeichnung = "Honorarnote: " + serie.Patient.FullName;
            Boolean changed = false;
            ListeOffenerLeistungen = new OffeneLeistungen();
            TZRCharge.Clear();
            foreach( Behandlung beh in serie.BehandlungProvider ) {
                foreach( Leistung l in beh.LeistungProvider ) {
                    //nur nicht-VORSCHLAG
                    if( l.IsVP )continue;
                    // An invoiced Leistung is considered only when its invoice is an EATZRechnung
                    // not yet attached to an EAHonorar; that EATZRechnung is registered once in
                    // TZRCharge, with the show handler attached.
                    if( l.HasFaktura ) { //Wenn Honorar wird TZ angerechnet, wenn vorhanden.
                        EATZRechnung tz = l.EARechnung as EATZRechnung;
                        if( tz != null && tz.EAHonorar == null ) {
                            ListeOffenerLeistungen.AddIfNotContains(l);
                            if( !TZRCharge.Contains(tz) ) {
                                var tzr = new TZRInfo(tz);
                                tzr.ShowTZRChanged += pShowTZRChanged;
                                TZRCharge.Add(tzr);
                            }
                            changed = true;
                        }
                    } else {
                        ListeOffenerLeistungen.AddIfNotContains(l);
                        changed = true;
                    }
                }
            }
            // Lines are rebuilt only if at least one Leistung qualified.
            if( changed )RefreshOffeneFaktura();
        }

        /// <summary>
        /// Lines may be toggled only on a new invoice that has no EATZRechnung to credit.
        /// </summary>
        public override bool AllowShowFakturaChanging {
            get {
                return IsNew && _TZRechnungen != null && _TZRechnungen.Count == 0;
            }
        }

        /// <summary>
        /// Starts as an empty list, is refilled by SetFaktura and is replaced after each save.
        /// </summary>
        private TZRechnungen _TZRechnungen = new TZRechnungen();

        /// <summary>
        /// Reverses the dunnings with the same storno number and detaches every credited
        /// EATZRechnung from this invoice.
        /// </summary>
        protected override void Reverse(int stornoNr) {
            this.MahnungProvider.ReverseIt(stornoNr);
            Coll_EATZRechnung.Clear();
        }

        [NonPersistent]
        public DateTime? DatumDerLetztenMahnung {
            get {
                // Returns the date of the last dunning, in collection order, that is neither
                // disposed, new nor reversed; null when there is none.
                for( var i = Coll_EAMahnung.Count - 1; i >= 0; i-- ) {
                    EAMahnung eaM = (EAMahnung)Coll_EAMahnung[i];
                    if( eaM.Disposed || eaM.IsNew || eaM.Storniert )continue;
                    return eaM.Datum;
                }
                return null;
            }
        }

        /// <summary>
        /// Counts the dunnings that are neither disposed, new nor reversed, e.g. three dunnings of
        /// which one is reversed give level 2.
        /// </summary>
        internal Int32 GetMahnstufe() {
            var stufe = 0;
            for( int i = Coll_EAMahnung.Count - 1; i >= 0; i-- ) {
                EAMahnung eaM = (EAMahnung)Coll_EAMahnung[i];
                if( eaM.Disposed || eaM.IsNew || eaM.Storniert )continue;
                stufe++;
            }
            return stufe;
        }

        /// <summary>
        /// Adds the check that a new invoice charges or credits something, then runs the base
        /// validations.
        /// </summary>
        protected override bool OnValidating(cyrivo.xpo.CYRIVOValidationList vl) {
            vl.AddCYRIVOValidation(new CYRIVOValidationHNisNotEmpty(this));
            return base.OnValidating(vl);
        }

        /// <summary>
        /// Links the shown EATZRechnung records before the base OnSaving fixes the number and the
        /// Leistungen.
        /// </summary>
        protected override void OnSaving() {
            pSaveTZRechnung();
            base.OnSaving();
        }

        /// <summary>
        /// A fresh empty list, so the saved invoice no longer holds the TZRInfo objects from its
        /// creation.
        /// </summary>
        protected override void OnSaved() {
            base.OnSaved();
            _TZRechnungen = new TZRechnungen();
        }

        /// <summary>
        /// When a new invoice becomes non-persistable, its open Leistungen and linked EATZRechnung
        /// records are dropped.
        /// </summary>
        protected override void OnPersistenceChanged() {
            if( !Persistable && IsNew ) {
                ListeOffenerLeistungen = null;
                Coll_EATZRechnung.Clear();
            }
        }
        private class CYRIVOValidationHNisNotEmpty : CYRIVOValidationBase {
            public CYRIVOValidationHNisNotEmpty(CYRIVOObject validable) : base(validable) {
                ErrorText = "Es gibt weder Leistungen zu verrechnen noch Teilrechnungen anzurechnen.";
                Severity = cyrivo.xpo.validation.ValidationSeverity.InValid;
            }
            /// <summary>
            /// Saved invoices always pass. A new one needs a positive Betrag or a positive
            /// TZBetrag, and a null Betrag fails the first test.
            /// </summary>
            public override bool Validate() {
                if( Validable == null )return true;
                var hon = (EAHonorar)Validable;
                if( !hon.IsNew )return true;
                return hon.Betrag > decimal.Zero || hon.TZBetrag > decimal.Zero;
            }
            public override cyrivo.xpo.validation.ValidationErrorInfo ValidationErrorInfo {
                get { return new cyrivo.xpo.validation.ValidationErrorInfo(ErrorText, Severity); }
            }
        }
    }
}
