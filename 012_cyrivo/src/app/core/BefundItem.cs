/*
 * Models one result value within a finding. BefundItem links to its parent Befund, while the
 * shared base stores the value as text and keeps the key of the assessment item it answers. It
 * reads that item's label, order, numeric kind and value table through the item. Because the item
 * is found through Parent.Assessment by its key, these reads depend on the parent being set.
 * Changing the value notifies the parent unless the object is loading or has no parent.
 * CYRIVOMsgBefundItemChanged carries the changed item and uses the parent's Oid as its signature.
 */
using DevExpress.Xpo;
using System;
using cyrivo.helper;
using cyrivo.xpo;
using String = cyrivo.helper.String;


namespace cyrivo.app.core
{
    /// <summary>
    /// Ein Einzelnes Assessment-Item
    /// </summary>
    public class BefundItem : BefundItemBase
    {
        protected BefundItem(Session session) : base(session) { }

        #region Associations

        [Association, Persistent("FK_Befund")]
        protected Befund Befund
        {
            get
            {
                return GetParent<Befund>();
            }
            set
            {
                // The parent is set first because AssessmentItem is resolved through
                // Parent.Assessment; the item category's Nullable setting is then copied onto the
                // entry for ItemValue.
                SetParent(value);
                if (!IsDeleted && value != null)
                {
                    this[nameof(ItemValue)].Nullable = AssessmentItem.AssessmentItemKtg.Nullable;
                }
            }
        }
        
        #endregion

        protected override BefundungBase Parent => Befund;
    }

    [NonPersistent, DeferredDeletion(false)]
    public abstract class BefundItemBase : CYRIVOObject
    {
        protected abstract BefundungBase Parent { get; }

        #region Fields

        /// <summary>
        /// -1 means that no assessment item has been assigned yet.
        /// </summary>
        private int _FK_AssessmentItem = -1;

        #endregion

        protected BefundItemBase(Session session) : base(session) { }

        #region Properties

        /// <summary>
        /// String-Representation des Werts des Einzelitems
        /// </summary>
        [Size(SizeAttribute.Unlimited)]
        public string ItemValue
        {
            get { return GetValue<string, ItemValue>(); }
            set
            {
                // The old value is kept so that the parent hears only of real changes; nothing is
                // raised while loading or without a parent.
                string oldValue = ItemValue;
                SetValue<ItemValue>(value);
                if (IsLoading || Parent == null) return;
                if (oldValue != ItemValue)
                {
                    oldValue = ItemValue;
                    Parent.RaiseOnItemChanged();
                }
            }
        }

        /// <summary>
        /// Verweis auf einen AssessmentItem-Typ - nur von der Assessmentklasse setzbar
        /// </summary>
        [NonPersistent]
        internal AssessmentItem AssessmentItem
        {

            get
            {
                // Keys below 1, including the initial -1, yield null without touching the parent.
                if (_FK_AssessmentItem < 1) return null;
                return Parent.Assessment.GetAssessmentItemByKey(_FK_AssessmentItem);
            }
            set
            {
                // Only the item's Oid is stored; the object is looked up again on every read.
                SetPropertyValue(nameof(FK_AssessmentItem), ref _FK_AssessmentItem, value.Oid);
            }
        }

        [Persistent]
        protected int FK_AssessmentItem
        {
            get { return _FK_AssessmentItem; }
            private set
            {
                SetPropertyValue(nameof(FK_AssessmentItem), ref _FK_AssessmentItem, value);
            }
        }

        [NonPersistent]
        public string Bezeichnung
        {
            get { return AssessmentItem.Bezeichnung; }
        }

        /// <summary>
        /// Liefert die Reihenfolge innerhalb des Assessments
        /// </summary>
        [NonPersistent]
        public int Order
        {
            get { return AssessmentItem.Order.Value; }
        }

        /// <summary>
        /// Zeigt an ob Befund und Item Numerisch oder Qualitativ sind
        /// </summary>
        [NonPersistent]
        public bool IsNumeric
        {
            get => AssessmentItem.IsNumeric;
        }


        [NonPersistent]
        public IAssmItemValueRange ValueRange
        {
            get { return AssessmentItem.ValueRange; }
        }

        public override bool IsEmpty
        {
            get { return String.IfNull(ItemValue).Trim() == ""; }
        }

        #endregion

        protected override bool OnValidating(CYRIVOValidationList validationList)
        {
            // The base checks run only when a parent exists and the key is no longer the initial
            // -1.
            return Parent != null && _FK_AssessmentItem > -1 && base.OnValidating(validationList);
        }
    }

    public class ItemValue : PropertyBaseMemo
    {
        protected ItemValue() : base() { }
    }

    /// <summary>
    /// Message bei Änderungen an einem Item des Befunds sendet.
    /// Wird vom Eltern-Befund des MessageBus empfangen.
    /// </summary>
    internal class CYRIVOMsgBefundItemChanged : CYRIVOMsgBase
    {   
        public readonly BefundItemBase BefundItemBase;
        private int _Signation;

        public override object Signation => _Signation;

        internal CYRIVOMsgBefundItemChanged(BefundItemBase befundItem, BefundungBase parent)
        {
            this.BefundItemBase = befundItem;
            // The parent's Oid serves as the message's signature.
            _Signation = parent.Oid;
        }
    }
}
