/*
 * Represents one line of an assessment. It holds its kind (a name looked up in
 * AssessmentMinister.KtgAssmItemList), its position Order, a label, an instruction and, for range
 * kinds, a scale of value/label pairs. The scale is persisted as the pipe-separated text
 * PunkteWerte and exposed as a live IAssmItemValueRange cached in _ValueRange, while _PunkteWerte
 * remembers the text that cache matches. PunkteWerteParser converts between the two forms. Events
 * from the range and its pairs rewrite PunkteWerte on each change, and the getter rebuilds the
 * cache whenever the stored text differs. Switching the kind can install a default scale.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.Xpo;
using cyrivo.helper;
using cyrivo.xpo;

namespace cyrivo.app.core
{
    public class AssessmentItem : CYRIVOObject, ICloneable
    {
        /// <summary>
        /// The stored text the cached range was last built from or written to. A mismatch with
        /// PunkteWerte makes the ValueRange getter rebuild the cache.
        /// </summary>
        private string _PunkteWerte;
        /// <summary>
        /// Live scale; null until first read, and it stays null for non-range kinds.
        /// </summary>
        private IAssmItemValueRange _ValueRange;


        protected AssessmentItem(Session session) : base(session)
        {
            // Registers the "ValidationIntMin" validation on the Order property.
            this["Order"].AddValidation("ValidationIntMin");
        }

        #region Properties

        [Size(50)]
        public string KtgAssessmentItem
        {
            get {return GetValue<string,KtgAssessmentItem>();}
            set
            {
                // The previous kind is captured before the write so that a switch can be detected;
                // while loading, no comparison is made.
                IKtgAssmItem oldAssmItem = null;
                if (!IsLoading) oldAssmItem = AssessmentItemKtg;
                SetValue<KtgAssessmentItem>(value);
                if (IsLoading) return;

                IKtgAssmItem newAssmItem = AssessmentItemKtg;
                // Nothing happens for an unchanged kind, a first assignment with no previous kind,
                // an unknown name, or a non-range target kind.
                if (newAssmItem == oldAssmItem || oldAssmItem == null || newAssmItem == null || !newAssmItem.IsRange) return;

                // Switching from a non-range kind to a range kind installs a default scale.
                if (!oldAssmItem.IsRange)
                {
                    pAddDefaultValueRange(newAssmItem);
                    return;
                }

                // Between two range kinds the existing scale is kept unless SkalaVAS is on either
                // side. For example, switching a SkalaVAS item to an int range kind resets the
                // scale to a single pair 0 "Beschriftung".
                if (oldAssmItem.GetType().Equals(typeof (SkalaVAS)) || newAssmItem.GetType().Equals(typeof (SkalaVAS)))
                {
                    pAddDefaultValueRange(newAssmItem);
                }
            }
        }

        [Persistent, Size(SizeAttribute.Unlimited)]
        internal string PunkteWerte
        {
            get { return GetValue<string, PunkteWerte>(); }
            set { SetValue<PunkteWerte>(value); }
        }

        public int? Order
        {
            get { return GetValue<int?, Order>(); }
            set { SetValue<Order>(value); }
        }

        [Size(75)]
        public string Bezeichnung
        {
            get { return GetValue<string, Bezeichnung>(); }
            set { SetValue<Bezeichnung>(value); }
        }

        [Size(SizeAttribute.Unlimited)]
        public string Instruktion
        {
            get { return GetValue<string, Instruktion>(); }
            set { SetValue<Instruktion>(value); }
        }
        #endregion

        #region Associations

        [Association, Persistent("FK_Assessment")]
        public Assessment Assessment
        {
            get { return GetParent<Assessment>(); }
            private set { SetParent(value); }
        }
        #endregion

        #region NonPersistent

        [NonPersistent]
        public IKtgAssmItem AssessmentItemKtg
        {
            get
            {
                string ktgAssmItem = KtgAssessmentItem;
                return (string.IsNullOrEmpty(ktgAssmItem)) ? null : GetKtgAssessmentItem(ktgAssmItem);
            }
            // Stores only the kind's Name; the getter looks the kind up again on every read.
            set { KtgAssessmentItem = (value == null) ? null : value.Name; }
        }

        public static IKtgAssmItem GetKtgAssessmentItem(string ktgAssessmentItem)
        {
            // Linear search by exact Name in AssessmentMinister.KtgAssmItemList, repeated on each
            // access.
            return AssessmentMinister.KtgAssmItemList.Find(item => item.Name == ktgAssessmentItem);
        }

        [NonPersistent]
        public IAssmItemValueRange ValueRange
        {
            get
            {
                // Requires a resolvable kind; non-range kinds never have a scale.
                if (!AssessmentItemKtg.IsRange) return null;
                // The cache is rebuilt when none exists, when PunkteWerte was changed outside the
                // cache, or when the kind's value type no longer matches the cache, e.g. after a
                // switch from an int kind to a decimal kind.
                if (_ValueRange == null || _PunkteWerte != PunkteWerte || !AssessmentItemKtg.ValueType.Equals(_ValueRange.ValueType))
                {
                    _PunkteWerte = PunkteWerte;
                    pRegisterValueRange();
                }
                return _ValueRange;
            }
            set
            {
                if (!AssessmentItemKtg.IsRange) return;
                // null clears both the cache and the stored text, detaching from the old range's
                // events first.
                if (value == null)
                {
                    if (_ValueRange != null) pUnRegisterValueRangeEvents();
                    _ValueRange = null;
                    PunkteWerte = null;
                    return;
                }
                // An equal range is not written again.
                if (value.Equals(_ValueRange)) return;
                // The object initializer writes the text of value into PunkteWerte. The second
                // parser then re-reads that text, so the cache holds freshly parsed pairs already
                // hooked to ValueRangeChanged instead of the passed object.
                var parser = new PunkteWerteParser(this) {ValueRange = value};
                parser = new PunkteWerteParser(this);
                _ValueRange = parser.ValueRange;
                _PunkteWerte = PunkteWerte;
            }
        }

        private void pRegisterValueRange()
        {
            // Detaches from the old range first, so a discarded range can no longer write into
            // this item.
            pUnRegisterValueRangeEvents();
            _ValueRange = new PunkteWerteParser(this).ValueRange;
            pRegisterValueRangeEvents();
        }

        private void pRegisterValueRangeEvents()
        {
            // Only int and decimal ranges are told apart; anything that is not an int range is
            // treated as decimal.
            var intEvented = _ValueRange as IEvented<AssmItemValueRangePair<int>>;
            if (intEvented != null)
            {
                intEvented.Added += pValueRangeAdded;
                intEvented.Removed += pValueRangeRemoved;
            }
            else 
            {
                var decEvented = _ValueRange as IEvented<AssmItemValueRangePair<decimal>>;
                decEvented.Added += pValueRangeAdded;
                decEvented.Removed += pValueRangeRemoved;
            }
        }

        private void pUnRegisterValueRangeEvents()
        {
            if (_ValueRange == null) return;
            var intEvented = _ValueRange as IEvented<AssmItemValueRangePair<int>>;
            if (intEvented != null)
            {
                intEvented.Added -= pValueRangeAdded;
                intEvented.Removed -= pValueRangeRemoved;
                return;
            }
            var decEvented = _ValueRange as IEvented<AssmItemValueRangePair<decimal>>;
            decEvented.Added -= pValueRangeAdded;
            decEvented.Removed -= pValueRangeRemoved;
        }

        /// <summary>
        /// New pairs get their Changed event hooked, then the text is rewritten to include them.
        /// </summary>
        private void pValueRangeAdded(object sender, EventArgs<IEnumerable<AssmItemValueRangePair<int>>> e)
        {
            foreach (AssmItemValueRangePair<int> item in e.Data)
                item.Changed += ValueRangeChanged;

            pWritePunkteWerte();
        }

        /// <summary>
        /// Removed pairs are unhooked, then the text is rewritten without them.
        /// </summary>
        private void pValueRangeRemoved(object sender, EventArgs<IEnumerable<AssmItemValueRangePair<int>>> e)
        {
            foreach (AssmItemValueRangePair<int> item in e.Data)
                item.Changed -= ValueRangeChanged;

            pWritePunkteWerte();
        }

        /// <summary>
        /// Decimal counterparts of the int handlers above, working the same way.
        /// </summary>
        private void pValueRangeAdded(object sender, EventArgs<IEnumerable<AssmItemValueRangePair<decimal>>> e)
        {
            foreach (AssmItemValueRangePair<decimal> item in e.Data)
                item.Changed += ValueRangeChanged;

            pWritePunkteWerte();
        }

        private void pValueRangeRemoved(object sender, EventArgs<IEnumerable<AssmItemValueRangePair<decimal>>> e)
        {
            foreach (AssmItemValueRangePair<decimal> item in e.Data)
                item.Changed -= ValueRangeChanged;

            pWritePunkteWerte();
        }

        /// <summary>
        /// Called by every hooked pair when its value or label changes.
        /// </summary>
        internal void ValueRangeChanged(object sender, EventArgs e)
        {
            pWritePunkteWerte();
        }

        private void pWritePunkteWerte()
        {
            // Deleted items are left alone. Otherwise the cached range is serialized into
            // PunkteWerte, and _PunkteWerte is synced so the next ValueRange read keeps this cache
            // instead of parsing again.
            if (IsDeleted)return;
            new PunkteWerteParser(this) {ValueRange = _ValueRange};
            _PunkteWerte = PunkteWerte;
        }

        private void pAddDefaultValueRange(IKtgAssmItem newKtg)
        {
            if (newKtg == null || !newKtg.IsRange) return;

            // A SkalaVAS kind gets the pairs 0 "Minimum" and 10 "Maximum". Other int kinds get one
            // pair 0 "Beschriftung", and any other value type gets a decimal pair 0 with the same
            // label.
            if (newKtg.GetType().Equals(typeof(SkalaVAS)))
            {
                var vasRange = new AssmItemValueRange<int>();
                vasRange.AddNextValue(0, "Minimum");
                vasRange.AddNextValue(10, "Maximum");
                // Assigning through ValueRange writes the text and rebuilds the cache from it.
                ValueRange = vasRange;
                return;
            }

            if (newKtg.ValueType.Equals(typeof (int)))
            {
                var intRange = new AssmItemValueRange<int>();
                intRange.AddNextValue(0, "Beschriftung");
                ValueRange = intRange;
                return;
            }

            var decRange = new AssmItemValueRange<decimal>();
            decRange.AddNextValue(decimal.Zero, "Beschriftung");
            ValueRange = decRange;
        }
        #endregion

        #region Standardtypen
        [NonPersistent]
        public bool IsNumeric
        {
            // Requires a resolvable kind, since it reads a member of AssessmentItemKtg directly.
            get { return AssessmentItemKtg.IsNumeric; }
        }

        #endregion

        protected override bool OnValidating(CYRIVOValidationList validationList)
        {
            // Three checks named for the scale, its labels and its distinct values are queued
            // before the base validations.
            validationList.AddCYRIVOValidation(new CYRIVOValidationAssmItemValueRange(this));
            validationList.AddCYRIVOValidation(new CYRIVOValidationAssmItemValueRangeBeschriftung(this));
            validationList.AddCYRIVOValidation(new CYRIVOValidationAssmItemValueRangeDistinctValue(this));
            return base.OnValidating(validationList);
        }


        protected override void OnSaving()
        {
            if (!IsDeleted)
            {
                // Non-range kinds never persist range text. Range kinds rewrite it from the cache
                // before saving, when a cache has been built.
                if (!AssessmentItemKtg.IsRange)
                    PunkteWerte = _PunkteWerte = null;
                else if (_ValueRange != null)
                    pWritePunkteWerte();
            }
            base.OnSaving();
        }


        #region ICloneable
        public object Clone()
        {
            var clone = Factory.XPO.NewEO<AssessmentItem>(Session);
            // The kind is copied first. On a fresh clone the previous kind is null, so no default
            // scale is installed, and the PunkteWerte text copied afterwards stays as it is.
            clone.KtgAssessmentItem = KtgAssessmentItem;
            clone.Order = Order;
            clone.Bezeichnung = Bezeichnung;
            clone.Instruktion = Instruktion;
            clone.PunkteWerte = PunkteWerte;

            return clone;
        }
        #endregion
    }
}
