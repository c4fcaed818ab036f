/*
 * Models the positions of an EARechnung, keeps them in a sorted collection, and builds the text
 * summaries and treatment lists used for invoicing. EAFaktura holds Anzahl, Betrag and a derived
 * GesamtBetrag. While a position is new and not loading, setting Anzahl or Betrag recomputes that
 * total, and changes to Betrag and ShowFaktura are reported through two internal callbacks.
 * OrderedFaktura orders positions by OrderBase1, subscribes to each added item's
 * ShowFakturaChanged and forwards it as its own event until disposed. GiveOrderNumber assigns
 * OrderBase1 and re-sorts, because the comparer looks only at that number. LeistungList sums up
 * the services behind a new position, and BehandlungList collects their distinct treatments.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.Xpo;
using cyrivo.helper;
using cyrivo.helper.list;
using cyrivo.xpo;
using String = System.String;

namespace cyrivo.app.core
{
    /// <summary>
    /// A single invoice position belonging to one EARechnung; most setters are internal, so only
    /// code in this assembly fills in its values.
    /// </summary>
    [Indices("EARechnung")]
    public class EAFaktura : CYRIVOObject
    {
        /// <summary>
        /// Invoked from the Betrag setter with the position and the new amount, only for new
        /// positions outside loading and only when the value actually changed.
        /// </summary>
        internal Action<EAFaktura, decimal> BetragChanged;
        /// <summary>
        /// Invoked after ShowFaktura was accepted; OrderedFaktura attaches to it for every item it
        /// holds.
        /// </summary>
        internal Action ShowFakturaChanged;

        private LeistungList _Leistungen;
        /// <summary>
        /// Defaults to true, so a new position is shown on the invoice unless ShowFaktura is
        /// changed.
        /// </summary>
        private bool _ShowFaktura = true;

        #region Constructor

        /// <summary>
        /// Protected, so code outside this class and its subclasses cannot construct a position
        /// directly.
        /// </summary>
        protected EAFaktura(Session session)
            : base(session)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Sort key read by OrderedFakturaComparer. Writes are silently dropped unless the object
        /// is new or currently loading, so an existing position keeps its current number.
        /// </summary>
        public int? OrderBase1
        {
            get {
                return GetValue<int?, OrderBase1>();
            }
            set {
                if (this.IsLoading || this.IsNew)
                    SetValue<OrderBase1>(value);
            }
        }

        [Persistent]
        public string Code
        {
            get { return GetValue<String, Code>(); }
            internal set { SetValue<Code>(value); }
        }

        [Persistent]
        public string Bezeichnung
        {
            get { return GetValue<String, Bezeichnung>(); }
            internal set { SetValue<Bezeichnung>(value); }
        }

        [Persistent]
        public int? Anzahl
        {
            get { return GetValue<int?, Anzahl>(); }
            // Stores the count and then recomputes GesamtBetrag; the recomputation itself does
            // nothing for loaded or existing positions.
            internal set {
                SetValue<Anzahl>(value);
                pCalculateGesamtBetrag();
            }
        }

        [Persistent]
        public decimal? Betrag
        {
            get { return GetValue<decimal?, Betrag>(); }
            // During loading the value is taken over without side effects. After that, only new
            // positions accept a change, and an unchanged value returns before recalculation or
            // notification.
            internal set {
                if (IsLoading)
                {
                    SetValue<Betrag>(value);
                    return;
                }
                // On an existing position the assignment is ignored without an error.
                if (!this.IsNew)
                    return;

                var oldValue = this.Betrag;
                if (oldValue == value)
                    return;

                this.SetValue<Betrag>(value);
                this.pCalculateGesamtBetrag();//setzt den GesamtBetrag

                // A Betrag set to null on a new position is reported as 0.
                if (this.BetragChanged != null)
                    this.BetragChanged(this, value.GetValueOrDefault());
            }
        }
        /// <summary>
        /// GesamtBetrag is Anzahl times Betrag, with null treated as 0. For example, Anzahl 3 and
        /// Betrag 12.50 give 37.50, and Anzahl null gives 0. Loaded or existing positions keep
        /// their stored total.
        /// </summary>
        private void pCalculateGesamtBetrag()
        {
            if (IsLoading || !IsNew)
                return;

            this.GesamtBetrag =
                    (this.Anzahl.GetValueOrDefault() *
                    this.Betrag.GetValueOrDefault());
        }

        /// <summary>
        /// Because the setter is private, only this class writes the total, in practice through
        /// pCalculateGesamtBetrag.
        /// </summary>
        [Persistent]
        public decimal? GesamtBetrag
        {
            get { return GetValue<decimal?, GesamtBetrag>(); }
            private set { SetValue<GesamtBetrag>(value); }
        }

        [Persistent]
        public int? Dauer
        {
            get { return GetValue<int?, Dauer>(); }
            internal set { SetValue<Dauer>(value); }
        }

        /// <summary>
        /// Returns false whenever Dauer is null or below 1, whatever flag was stored; for example,
        /// Dauer 0 with a stored true still yields false.
        /// </summary>
        public bool ShowDauer
        {
            get {
                if (Dauer.GetValueOrDefault(0) < 1) return false;
                return GetValue<Boolean, ShowDauer>();
            }
            set { SetValue<ShowDauer>(value); }
        }

        /// <summary>
        /// Gibt an, ob die Faktura-Position auf der Leistungsfaktura angezeigt werden soll
        /// </summary>
        [NonPersistent]
        public bool ShowFaktura
        {
            get { return _ShowFaktura; }
            // Ignored for existing positions and while AllowShowFakturaChanging is false, and in
            // those cases ShowFakturaChanged is not raised. Every accepted assignment raises it,
            // even if the value is unchanged.
            set {
                if (!IsNew)
                    return;

                if (AllowShowFakturaChanging)
                    _ShowFaktura = value;
                else
                    return;

                if (ShowFakturaChanged != null)
                    ShowFakturaChanged();
            }
        }

        /// <summary>
        /// Defaults to false, so ShowFaktura stays fixed until code in this assembly enables it.
        /// </summary>
        [NonPersistent]
        public bool AllowShowFakturaChanging { get; internal set; }

        [NonPersistent]
        internal LeistungList Leistungen {
            // When no list was assigned, each read returns a fresh empty list. Callers never get
            // null, but items added to that returned list are not kept.
            get {
                //nur bei neuen Fakturen interessant, denn
                //im Fall eines bestehenden Einzelhonorar,
                //ist keine direkte Leistung verfügbar.
                return _Leistungen ?? new LeistungList();
            }
            set { _Leistungen = value; }
        }

        /// <summary>
        /// The parent reference is stored in column FK_EARechnung; the private setter means only
        /// this class assigns it directly.
        /// </summary>
        [Association, Persistent("FK_EARechnung")]
        public EARechnung EARechnung
        {
            get { return GetParent<EARechnung>(); }
            private set { SetParent<EARechnung>(value); }
        }
        #endregion

        #region Override

        /// <summary>
        /// A position counts as empty exactly when it is not persistable.
        /// </summary>
        public override bool IsEmpty
        {
            get { return !this.Persistable; }
        }

        #endregion
    }


    /// <summary>
    /// Sorted list of positions that forwards each item's ShowFaktura change to its own
    /// ShowFakturaChanged field.
    /// </summary>
    public sealed class OrderedFaktura : SortedList<EAFaktura>, IDisposable
    {
        public Action ShowFakturaChanged;

        private bool _Disposed;

        #region Constructor

        internal OrderedFaktura()
            : base(new OrderedFakturaComparer())
        {
            // The handler attaches and detaches per-item subscriptions as items enter or leave the
            // list.
            this.SortedListChanged += new SortedListChangedEventHandler(pSortedListChanged);
        }

        #endregion

        #region OnItemChanged

        /// <summary>
        /// Subscribes on add and unsubscribes on delete, so removed items stop notifying this list.
        /// The cast assumes the base list passes typed args for EAFaktura.
        /// </summary>
        private void pSortedListChanged(EventArgs e)
        {
            var args = ((SortedListChangedEventArgs<EAFaktura>)e);
            if (args.ChangedType == SortedListChangedType.ItemAdded)
            {
                args.Item.ShowFakturaChanged += pShowFakturaChanged;
            }
            else if (args.ChangedType == SortedListChangedType.ItemDeleted)
            {
                args.Item.ShowFakturaChanged -= pShowFakturaChanged;
            }
        }

        private void pShowFakturaChanged()
        {
            // After Dispose, notifications are swallowed even if an item still holds this handler.
            if (_Disposed) return;

            if (ShowFakturaChanged != null)
                ShowFakturaChanged();
        }

        #endregion

        #region internal

        /// <summary>
        /// The flag is set first, then the list detaches from every item and from its own list
        /// event before clearing, so Clear no longer runs through pSortedListChanged.
        /// </summary>
        public void Dispose()
        {
            this._Disposed = true;

            foreach (var item in this)
            {
                item.ShowFakturaChanged -= pShowFakturaChanged;
            }
            this.SortedListChanged -= new SortedListChangedEventHandler(pSortedListChanged);

            this.Clear();
        }

        public void MoveToOrder(EAFaktura faktura, int order)
        {
        }

        /// <summary>
        /// Visible positions get 1, 2, 3, … in current list order, and hidden ones get 1000 plus
        /// their index; then the list is re-sorted. Example: visible, hidden, visible at indices 0,
        /// 1, 2 become 1, 1001, 2, so the hidden one moves to the end. The numbers only take effect
        /// on new or loading positions, because of the OrderBase1 setter.
        /// </summary>
        internal void GiveOrderNumber()
        {
            var i = 1;
            for (int x = 0; x < Count; x++)
            {
                if (this[x].ShowFaktura)
                {
                    this[x].OrderBase1 = i;
                    i++;
                }
                //hinzugefügte Faktur-Objekte, die nicht sichtbar sind, wie
                //Einzelhonorar werden in den unteren Bereich gereiht
                else
                    this[x].OrderBase1 = 1000 + x;
            }
            base.Sort();
        }

        /// <summary>
        /// Gathers the treatments behind the services of new, visible positions, each treatment
        /// once, with a missing Datum sorting as the earliest.
        /// </summary>
        internal IList Behandlungen
        {
            get {
                var fakturen = new BehandlungList();

                foreach (var sortedItem in this)
                {
                    if (sortedItem.IsNew == false
                        || sortedItem.ShowFaktura == false
                        || sortedItem.Leistungen == null) continue;

                    foreach (var leistung in sortedItem.Leistungen)
                    {
                        // This Contains is BehandlungList's comparison by Oid, so a treatment
                        // reached through several services is added only once.
                        if (!fakturen.Contains(leistung.Behandlung))
                            fakturen.Add(leistung.Behandlung);
                    }
                }

                //am letzten Schritt, nach den Datum sortieren
                fakturen.Sort((beh1, beh2) => beh1.Datum.GetValueOrDefault().CompareTo(beh2.Datum.GetValueOrDefault()));
                return fakturen;
            }
        }

        #endregion

        #region IComparer

        /// <summary>
        /// Compares only OrderBase1, with null counting as 0, so unnumbered positions sort before
        /// all positively numbered ones.
        /// </summary>
        private class OrderedFakturaComparer : IComparer<EAFaktura>
        {
            public int Compare(EAFaktura x, EAFaktura y)
            {
                int i1 = x.OrderBase1 ?? 0;
                int i2 = y.OrderBase1 ?? 0;
                return i1.CompareTo(i2);
            }
        }

        #endregion

        //erledigt die Ausgabe der Faktur-Positionen, wenn Modul auf die Ausgabe
        //erfordert, am original gespeicherten XPO-Objektliste zurückriegen soll
        public override string ToString()
        {
            // If the first position is already persisted, every position is printed from its own
            // stored Anzahl, Bezeichnung and GesamtBetrag. Otherwise, only new visible positions
            // are printed, each through its LeistungList summary. Entries have the form "Anzahl x
            // Bezeichnung (amount)" and are joined by " | ".
            var build = new JoinList<string>();
            if (Count > 0 && !this[0].IsNew)
            {
                foreach (var faktura in this)
                {
                    build.Add(string.Format("{0} x {1} ({2})",
                        faktura.Anzahl,
                        faktura.Bezeichnung,
                        Numeric.FormatDecimalAT(faktura.GesamtBetrag.Value)));
                }
            }
            else
            {
                foreach (var faktura in this)
                {
                    if (faktura.IsNew && faktura.ShowFaktura && faktura.Leistungen != null)
                    {
                        build.Add(faktura.Leistungen.ToString());
                    }
                }
            }
            return build.Join(" | ");
        }
    }

    /// <summary>
    /// Aggregates the services of one position. Code, Bezeichnung, unit price and Dauer come from
    /// the first service, while Anzahl and GesamtBetrag are summed over all services; an empty list
    /// yields null texts and zeros.
    /// </summary>
    internal class LeistungList : List<Leistung>
    {
        #region Properties

        public string Code
        {
            get {
                if (Count == 0) return null;

                return this[0].LPosEditValue.PosCode;
            }
        }

        public string Bezeichnung
        {
            get {
                if (Count == 0) return null;

                return this[0].LPosEditValue.Bezeichnung;
            }
        }

        /// <summary>
        /// Null counts add nothing; for example, services with Anzahl 2, null and 3 give 5.
        /// </summary>
        public int Anzahl
        {
            get {
                int i = 0;

                foreach (var item in this)
                {
                    i += item.Anzahl.GetValueOrDefault();
                }

                return i;
            }
        }

        /// <summary>
        /// Only the first service's price is used; the prices of later services do not affect it.
        /// </summary>
        public decimal Betrag
        {
            get {
                if (Count == 0) return 0;

                return this[0].Preis.GetValueOrDefault();
            }
        }

        /// <summary>
        /// Summed over every service, 0 for an empty list, unlike Betrag, which reads only the
        /// first service.
        /// </summary>
        public decimal GesamtBetrag
        {
            get {
                decimal i = 0;

                foreach (var item in this)
                {
                    // Each service counts with its Anzahl times its Preis.
                    i += item.GesamtBetrag;
                }

                return i;
            }
        }


        public int Dauer
        {
            get {
                if (Count == 0) return 0;

                return this[0].LPosEditValue.Dauer;
            }
        }

        #endregion

        #region Override

        /// <summary>
        /// Same shape as the entries OrderedFaktura.ToString builds for persisted positions, but
        /// using the summed values.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} x {1} ({2})",
                        this.Anzahl,
                        this.Bezeichnung,
                        Numeric.FormatDecimalAT(GesamtBetrag));
        }

        #endregion
    }

    /// <summary>
    /// Its Contains hides List.Contains and compares by Oid instead of the default equality, so two
    /// instances of one treatment count as the same.
    /// </summary>
    internal class BehandlungList : System.Collections.Generic.List<Behandlung>
    {
        public bool Contains(Behandlung beh)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i].Oid == beh.Oid)
                    return true;
            }
            return false;
        }
    }
}
