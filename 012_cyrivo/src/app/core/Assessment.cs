/*
 * Models an assessment: a named list of AssessmentItem children, sorted by Order, that belongs to
 * an Anwender and is persisted through DevExpress XPO. An assessment is either individual or
 * standard. A standard one is marked by TypeName or by a subclass and tied to an entry from
 * AssessmentMinister; that entry's texts replace the stored ones and its text setters ignore
 * writes. Items can be added or removed only while the assessment is customizable, meaning
 * individual and not referenced by any live Befund row. A collection handler, hooked in
 * OnUnDoStackCreated, shifts the Order values of sibling items on every add and remove to keep the
 * orders contiguous, and CYRIVOValidationCollAssessmentItem checks this when the object is
 * validated.
 */
using System;
using System.Collections.Generic;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using cyrivo.helper;
using cyrivo.xpo;
using String = cyrivo.helper.String;

namespace cyrivo.app.core
{
    public class Assessment : CYRIVOObject, IAssessmentViewer, ICloneable
    {
        /// <summary>
        /// Owner object, kept in step with _FK_Anwender by both setters.
        /// </summary>
        private Anwender _Anwender;
        /// <summary>
        /// Created on first request by GetRepository and reused afterwards.
        /// </summary>
        private RepositoryAssessment _Repository;
        /// <summary>
        /// -1 means no owner has been assigned; OnValidating fails while it stays there.
        /// </summary>
        private int _FK_Anwender = -1;


        protected Assessment(Session session) : base(session){}

        /// <summary>
        /// Hooks the Order bookkeeping to the add and remove events of the item collection.
        /// </summary>
        protected override void OnUnDoStackCreated()
        {
            pDelegateAssmItemCollectionChanged();
        }

        [Size(75)]
        public virtual string Bezeichnung
        {
            get { return GetValue<string, Bezeichnung>(); }
            // Writes are dropped silently for standard assessments, whose texts come from the
            // standard entry.
            set { if (!Standard) SetValue<Bezeichnung>(value); }
        }

        [Size(250)]
        public virtual string Beschreibung
        {
            get
            {
                // Standard assessments return the entry's text. Individual ones fall back to a
                // fixed German label when nothing is stored.
                if (Standard) return StandardAssessment.GetBeschreibung();
                string beschreibung = String.IfNull(GetValue<string, Beschreibung>());
                return (beschreibung == "") ? "Individuelles Assessment" : beschreibung;
            }
            set { if (!Standard) SetValue<Beschreibung>(value); }
        }

        [Persistent, Size(SizeAttribute.Unlimited)]
        public virtual string Instruktion
        {
            // Standard assessments read the instruction from their standard entry and ignore
            // writes.
            get { return (Standard) ? StandardAssessment.GetInstruktion() : GetValue<string, Instruktion>(); }
            set { if (!Standard) SetValue<Instruktion>(value); }
        }

        [Persistent]
        public bool Default
        {
            get { return GetValue<bool, Default>(); }
            internal set
            {
                // Only plain Assessment instances may change this flag; subclass prototypes throw.
                if (GetType() != typeof(Assessment)) throw new AssessmentMinisterException("Prototyp kann nicht bearbeitet werden!");
                SetValue<Default>(value);
            }
        }

        [Persistent]
        public bool Offered
        {
            get { return GetValue<bool, Offered>(); } 
            internal set
            {
                // Same guard as Default: a subclass instance throws instead of storing the flag.
                if (GetType() != typeof(Assessment)) throw new AssessmentMinisterException("Prototyp kann nicht bearbeitet werden!");
                SetValue<Offered>(value);
            }
        }

        [Persistent, Size(50)]
        public string TypeName
        {
            get { return GetValue<string, TypeName>(); }
            internal set
            {
                // TypeName is write-once: once it holds a non-empty value, later assignments are
                // silently ignored.
                if (String.IfNull(TypeName) != "") return;
                SetValue<TypeName>(value);
            }
        }

        #region NonPersistent

        [NonPersistent]
        public virtual string AssessmGroup => "Individuelle Assessments";

        public bool Standard
        {
            get
            {
                // While loading, every assessment counts as individual, so loaded values pass the
                // setters' guards.
                if (IsLoading) return false;
                // Examples: TypeName "Assessment" gives false, and the name of a standard type
                // gives true. An empty TypeName falls back to the runtime type, so a subclass
                // instance is standard even before TypeName is set.
                return (String.IfNull(TypeName) != "") ? TypeName != typeof(Assessment).Name : GetType() != typeof(Assessment);
            }

        }

        public StandardAssessmentBase StandardAssessment
        {
            // Looked up by TypeName in AssessmentMinister's standard list; null for individual
            // assessments.
            get { return (Standard) ? AssessmentMinister.StandardAssessmentList.GetAssessmentByType(TypeName) : null; }
        }

        public bool Customizable
        {
            // Standard assessments are never customizable; individual ones are customizable only
            // until a live Befund refers to them.
            get { return (Standard) ? false : !IsInUse; }
        }

        public bool IsInUse
        {
            // Counts Befund rows that reference this Oid and whose GCRecord is null, i.e. not
            // marked deleted by XPO. An unsaved object (Oid below 1) or one that is still loading
            // counts as not in use. Each read runs a database query.
            get { return (IsLoading || Oid < 1) ? false : ((int) Session.ExecuteScalar($"SELECT COUNT(*) FROM Befund WHERE GCRecord IS NULL AND FK_Assessment = {Oid}")) > 0; }
        }

        #endregion

        #region Associations


        [Association(typeof(AssessmentItem)), Aggregated]
        public CYRIVOCollection Coll_AssessmentItem
        {
            get
            {
                // A sort is set only when none exists, so a sort supplied by a caller survives.
                // Ascending Order makes positional access follow the item order.
                CYRIVOCollection children = GetChildren(typeof (AssessmentItem));
                if (children.Sorting.Count == 0)
                    children.Sorting = new SortingCollection(new SortProperty("Order", SortingDirection.Ascending));
                return children;
            }
        }

        public override bool IsEmpty
        {
            get {return Coll_AssessmentItem.Count == 0;}
        }

        protected override bool OnValidating(CYRIVOValidationList validationList)
        {
            validationList.AddCYRIVOValidation(new CYRIVOValidationCollAssessmentItem(this));
            // The collection check is queued first. Because of short-circuit evaluation, the base
            // validation runs only once an owner key is set; otherwise the result is false at
            // once.
            return _FK_Anwender > -1 && base.OnValidating(validationList);
        }
        #endregion


        #region Anwender

        [NonPersistent]
        public Anwender Anwender
        {
            get { return _Anwender; }
            internal set
            {
                _Anwender = value;
                // value must not be null, because its Oid is read. Once the object is stored here,
                // the guard in FK_Anwender ignores later key writes.
                SetPropertyValue<int>("FK_Anwender", ref this._FK_Anwender, value.Oid);
            }
        }

        [Persistent]
        public int FK_Anwender
        {
            get { return _FK_Anwender; }
            private set
            {
                // Ignored once an Anwender object is attached, and for keys below 1. Otherwise it
                // stores the key and loads the matching Anwender from the global session.
                if (Anwender != null || value < 1) return;
                SetPropertyValue<int>("FK_Anwender", ref this._FK_Anwender, value);
                _Anwender = Factory.XPO.GetEOByKey<Anwender>(Factory.XPO.GlobalSession, value);
            }
        }

        #endregion

        #region AssessmentItem

        /// <summary>
        /// Indexes by position in the Order-sorted collection, not by the Order value itself; the
        /// two agree only while the orders run contiguously from 0.
        /// </summary>
        public AssessmentItem this[int order] => (AssessmentItem)Coll_AssessmentItem[order];

        public AssessmentItem GetAssessmentItemByKey(int oid)
        {
            return (AssessmentItem)Coll_AssessmentItem.Lookup(oid);
        }

        public AssessmentItem AddNewAssessmentItem()
        {
            // Without a kind, the item gets the "FreierText" kind and is appended after the
            // current items.
            return AddNewAssessmentItem((IKtgAssmItem) null, Coll_AssessmentItem.Count);
        }

        public AssessmentItem AddNewAssessmentItem(int order)
        {
            return AddNewAssessmentItem((IKtgAssmItem)null, order);
        }

        public AssessmentItem AddNewAssessmentItem(IKtgAssmItem ktgAssmItem)
        {
            return AddNewAssessmentItem(ktgAssmItem, Coll_AssessmentItem.Count);
        }

        public AssessmentItem AddNewAssessmentItem(IKtgAssmItem ktgAssmItem, string bezeichnung)
        {
            // The label is set after creation and overrides the kind's DisplayText that the core
            // overload assigned.
            AssessmentItem assmItem = AddNewAssessmentItem(ktgAssmItem, Coll_AssessmentItem.Count);
            assmItem.Bezeichnung = bezeichnung;
            return assmItem;
        }

        public AssessmentItem AddNewAssessmentItem(IKtgAssmItem ktgAssmItem, int order)
        {
            // Core overload that all the other overloads delegate to; it throws for standard or
            // in-use assessments.
            if (!Customizable) throw new CYRIVOObjectException("Dieses Obj ist nicht änderbar!");
            if (ktgAssmItem == null) ktgAssmItem = AssessmentItem.GetKtgAssessmentItem("FreierText");

            AssessmentItem newAssmItem = Factory.XPO.NewEO<AssessmentItem>(Coll_AssessmentItem.Session);
            // Numeric.Capture receives the requested order together with the bounds 0 and Count,
            // the positions a new item can take.
            Numeric.Capture(ref order, 0, Coll_AssessmentItem.Count);
            newAssmItem.Order = order;
            newAssmItem.AssessmentItemKtg = ktgAssmItem;
            newAssmItem.Bezeichnung = ktgAssmItem.DisplayText;
            // Adding raises CollectionChanged; while the handler is attached, it shifts siblings
            // at or after this Order up by one.
            Coll_AssessmentItem.Add(newAssmItem);
            return newAssmItem;
        }

        public void RemoveAssessmentItem(AssessmentItem item)
        {
            if (!Customizable) throw new CYRIVOObjectException("Dieses Obj ist nicht änderbar!");
            // Removal raises CollectionChanged, and the handler closes the gap in the Order
            // values.
            Coll_AssessmentItem.Remove(item);
        }

        #endregion

        private void pDelegateAssmItemCollectionChanged()
        {
            Coll_AssessmentItem.CollectionChanged += Coll_AssessmentItem_CollectionChanged;
        }

        protected override CYRIVORepository GetRepository()
        {
            return _Repository ?? (_Repository = new RepositoryAssessment(this));
        }


        #region ICloneable

        public virtual object Clone()
        {
            Assessment clone = Factory.XPO.NewEO<Assessment>(Session);
            // The clone is a plain Assessment whose TypeName is fixed to its own class name, so it
            // counts as individual and editable even when copied from a standard assessment. Its
            // description receives this object's effective Beschreibung, whether that is the
            // standard text or the stored one.
            clone.Bezeichnung = Bezeichnung+"-Kopie";
            clone.TypeName = typeof (Assessment).Name;
            clone.Beschreibung = Beschreibung;
            // Each item is cloned with its kind, Order, texts and scale text, then added to the
            // clone's collection.
            pCloneAssessmentItems(clone.Coll_AssessmentItem);

            return clone;
        }

        private void pCloneAssessmentItems(CYRIVOCollection collClone)
        {
            foreach (AssessmentItem item in Coll_AssessmentItem)
                collClone.Add(item.Clone());
        }

        #endregion


        public override string ToString()
        {
            return string.Format("{0} ({1})", Bezeichnung, Oid);
        }

        /// <summary>
        /// Explicit interface member that passes the persistent Oid to IAssessmentViewer callers.
        /// </summary>
        int IAssessmentViewer.Oid => Oid;

        private void Coll_AssessmentItem_CollectionChanged(object sender, XPCollectionChangedEventArgs e)
        {
            // Order bookkeeping is skipped while loading from the database and after deletion.
            if (IsLoading || IsDeleted) return;

            if (e.CollectionChangedType == XPCollectionChangedType.AfterAdd)
            {
                // Example: with orders 0,1,2 and a new item with Order 1, the old 1 and 2 become 2
                // and 3, leaving 0..3. Items whose Order is null are never shifted, because lifted
                // comparisons with null are false.
                AssessmentItem assmItem = (AssessmentItem)Coll_AssessmentItem[e.NewIndex];
                foreach (AssessmentItem item in Coll_AssessmentItem)
                    if (item != assmItem && item.Order >= assmItem.Order)
                        item.Order = item.Order + 1;

                return;
            }

            if (e.CollectionChangedType == XPCollectionChangedType.AfterRemove)
                foreach (AssessmentItem item in Coll_AssessmentItem)
                {
                    // Example: removing the item with Order 1 from 0,1,2,3 turns 2 and 3 into 1
                    // and 2.
                    var eo = (AssessmentItem)e.ChangedObject;
                    if (item.Order > eo.Order)
                        item.Order = item.Order - 1;
                }
        }

    }
}
