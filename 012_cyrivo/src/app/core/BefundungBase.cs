/*
 * BefundungBase holds what every assessment record shares: the assessment reference kept as an
 * Oid, a Datum, and an indexer that finds or creates the item for a given order number in the
 * subclass's item collection. Date changes are tracked from CancelPropertyChanging to OnSaved.
 * After a save that changed Datum, local handlers run and a message carrying the Oid is sent out.
 * A record subscribes to that message after its first save, and when one arrives outside its own
 * save it reloads and raises OnDatumChanged. Validation fails whenever the subclass reports no
 * Parent.
 */
using System;
using DevExpress.Xpo;

using cyrivo.xpo;
using cyrivo.xpo.validation;
using cyrivo.repository.assessmentCatalogue.assessment.schema;

using cyrivo.app.core.validation;

namespace cyrivo.app.core
{
    /// <summary>
    /// Dies ist der Bestandteil aller Befundung, den eine Behandlung und eine Befund gemeinsam haben.
    /// </summary>
    [NonPersistent]
    public abstract class BefundungBase : CYRIVOObject
    {
        #region fields and properties

        /// <summary>
        /// FK des Assessments
        /// </summary>
        private int _FK_Assessment = -1;
        /// <summary>
        /// Setzt das Assessment anhand eines Objekts:
        /// Bei Änderung wird auch das Attribut <see cref="FK_Assessment"/> geändert.
        /// </summary>
        [NonPersistent]
        public Assessment Assessment
        {
            get
            {
                // Oids start at 1, so any value below that, including the initial -1, means no
                // assessment. Otherwise the object is looked up through the Anwender's applicable
                // assessments on every read.
                if (_FK_Assessment < 1)
                {
                    return null;
                }

                return Anwender.AssessmentMinister.ApplicableAssessments.GetAssessmentByKey(_FK_Assessment);
            }

            internal set
            {
                // This writes the field and raises the change for FK_Assessment without the guard
                // that the FK_Assessment setter applies.
                SetPropertyValue("FK_Assessment", ref _FK_Assessment, value.Oid);
            }
        }
        /// <summary>
        /// FK (Oid) des Assessments.
        /// Ist es bereits gesetzt, kann es nicht mehr geändert werden.
        /// <para>Eigenschaft ist zwingend für XPO vorauszusetzen.</para>
        /// </summary>
        [Persistent]
        public int FK_Assessment
        {
            get { return _FK_Assessment; }

            private set
            {
                // While Assessment resolves to an object, further assignments are ignored, as are
                // all values below 1.
                if (Assessment == null
                    && value >= 1)
                {
                    SetPropertyValue("FK_Assessment", ref _FK_Assessment, value);
                }
            }
        }


        public DateTime? Datum
        {
            get
            {
                return GetValue<DateTime?,Datum>();
            }
            set
            {
                SetValue<Datum>(value);
            }
        }

        protected abstract CYRIVOCollection BefundItemColl { get; }

        public abstract Anwender Anwender { get; }

        #endregion

        /// <summary>
        /// Hol (und erzeugt) das Behandlungsattribut mit der übergebenen Ordnungsnummer.
        /// </summary>
        /// <param name="order">ordnungsnummer des Attributes</param>
        /// <returns>Gibt NULL zurück, wenn das Objekt freigegeben oder gelöscht ist.</returns>
        public BefundItemBase this[int order]
        {
            get
            {
                // Disposed or deleted records get null instead of having items created on them.
                if (Disposed
                    || IsDeleted)
                {
                    return null;
                }

                BefundItemBase befundItem = pGetBefundItemFromCYRIVOColl(order);

                if (befundItem != null)
                {
                    return befundItem;
                }

                // A missing order number is not an error: an item is created on first access, so
                // reading any order number adds an item to the collection.
                return pCreateAndAddBefundItem(order);
            }
        }

        private BefundItemBase pGetBefundItemFromCYRIVOColl(int order)
        {
            // This is a linear scan, and if several items share an order number, the first one
            // found is returned.
            foreach (BefundItemBase item in BefundItemColl)
            {
                if (item.Order == order)
                {
                    return item;
                }
            }

            return null;
        }
        private BefundItemBase pCreateAndAddBefundItem(int order)
        {
            BefundItemBase befundItem = CreateBefundItemBase();

            // The item is bound to the assessment's entry for the same order number before it is
            // added to the collection.
            befundItem.AssessmentItem = Assessment[order];

            BefundItemColl.Add(befundItem);

            return befundItem;
        }

        #region abstrakte Methoden und Eigenschaften

        [NonPersistent]
        protected abstract CYRIVOObject Parent { get; }

        #endregion
        protected abstract BefundItemBase CreateBefundItemBase();
        
        #region CTOR

        protected BefundungBase(Session session)
            : base(session)
        {
        }
        #endregion

        #region Behandlung der Datumsänderung.
        private bool _DatumChanged = false;
        /// <summary>
        /// Dieses Event wird gerufen, wenn das Datum geändert wurde.
        /// </summary>
        public Action<BefundungBase> OnDatumChanged;

        protected override bool CancelPropertyChanging(string propertyName, object newValue)
        {
            // Only a real change sets the flag, so assigning the current date again sends no
            // message after saving.
            if (propertyName == "Datum"
                && !Object.Equals(Datum, newValue))
            {
                _DatumChanged = true;
            }

            return base.CancelPropertyChanging(propertyName, newValue);
        }

        #endregion

        #region validation: Ist eine Serie gesetzt?

        protected override bool OnValidating(CYRIVOValidationList validationList)
        {
            // A record without a parent is invalid in every case, and the base validation is then
            // not run at all.
            return Parent != null && base.OnValidating(validationList);
        }
        #endregion
        private bool _IsFirstTimeSaved = false;

        protected override void OnSaving()
        {
            // IsNew is captured before the base save runs, and OnSaved uses the captured value to
            // subscribe after the first save.
            _IsFirstTimeSaved = IsNew;
            
            base.OnSaving();
        }

        private bool _Busy = false;

        protected override void OnSaved()
        {
            try
            {
                base.OnSaved();

                // While busy, pMsgForYou ignores incoming date messages, so a message arriving
                // during this save does not make the record reload. The finally block clears the
                // flag even if a handler throws.
                _Busy = true;

                if (_IsFirstTimeSaved)
                {
                    _IsFirstTimeSaved = false;
                    // Subscription waits for the first save because MsgSubscription returns no
                    // abonnement for new records.
                    SubscribeThisCYRIVOMsg();
                }

                if (_DatumChanged
                    && OnDatumChanged != null)
                {
                    OnDatumChanged(this);
                }

                if (_DatumChanged)
                {
                    _DatumChanged = false;
                    // The flag is cleared before the message goes out, and the local
                    // OnDatumChanged handlers have already run above.
                    DistributeThisCYRIVOMsg(new CYRIVOMsgBefundungBaseDatumChanged(this));
                }
            }
            finally
            {
                _Busy = false;
            }
        }

        public override Abonnements MsgSubscription
        {
            get
            {
                // The abonnement carries this record's Oid, the same value the date message
                // returns as Signation. New or deleted records get an empty set.
                Abonnements abos = new Abonnements();

                if (IsNew == false
                    && IsDeleted == false)
                {
                    abos.AddAbonnement(new Abonnement(
                        Oid
                        , typeof(CYRIVOMsgBefundungBaseDatumChanged)
                        , new CYRIVOMsgForYou<CYRIVOMsgBefundungBaseDatumChanged>(pMsgForYou)
                        )
                        );
                }

                return abos;
            }
        }

        private void pMsgForYou(CYRIVOMsgBefundungBaseDatumChanged msg)
        {
            if (_Busy)
            {
                return;
            }

            // A date message for this Oid that arrives outside a save first reloads the record and
            // then tells the local handlers.
            Reload();

            if (OnDatumChanged != null)
            {
                OnDatumChanged(this);
            }
        }
        /// <summary>
        /// Damit alle Objekte auch zu diesem speziellen Event Bescheid wissen :-)
        /// Wir müssen uns zwar immer noch kümmern, daß wir es nicht mehrmals rufen ;-)
        /// Die Anwendungsseitigen Implementierungen könnten sonst doppelt laufen...
        /// </summary>
        public Action<BefundungBase> ItemChanged;

        internal void RaiseOnItemChanged()
        {
            // The overridable hook runs before the ItemChanged delegate, so subclass state is
            // updated before outside handlers see the change.
            OnItemChanged();

            if (ItemChanged != null)
            {
                ItemChanged(this);
            }
        }

        protected virtual void OnItemChanged()
        {

        }
    }

    
    internal class CYRIVOMsgBefundungBaseDatumChanged : CYRIVOMsgBase
    {
        public readonly CYRIVOObject BefundungBase;

        internal CYRIVOMsgBefundungBaseDatumChanged(CYRIVOObject befundBase)
        {
            BefundungBase = befundBase;
        }

        public override object Signation
        {
            get
            {
                return BefundungBase.Oid;
            }
        }
    }
}
