// Part of the stand-in for DevExpress XPO (not served by any registry): collections of persistent objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.Metadata;

namespace DevExpress.Xpo
{
    /// <summary>
    /// Collections of persistent objects that load from their session on first use, keep
    /// association lists in step with references, and apply Filter and Sorting in memory to the
    /// loaded objects.
    /// </summary>
    public enum XPCollectionChangedType { BeforeAdd, AfterAdd, BeforeRemove, AfterRemove }

    public delegate void XPCollectionChangedEventHandler(object sender, XPCollectionChangedEventArgs e);

    public class XPCollectionChangedEventArgs : EventArgs
    {
        public XPCollectionChangedEventArgs(XPCollectionChangedType collectionChangedType, object changedObject, int newIndex)
        {
            CollectionChangedType = collectionChangedType; ChangedObject = changedObject; NewIndex = newIndex;
        }
        public XPCollectionChangedType CollectionChangedType { get; }
        public object ChangedObject { get; }
        public int NewIndex { get; }
    }

    public class SortProperty
    {
        public SortProperty(string propertyName, SortingDirection direction) : this(new OperandProperty(propertyName), direction) { }
        public SortProperty(CriteriaOperator property, SortingDirection direction) { Property = property; Direction = direction; }
        public CriteriaOperator Property { get; set; }
        public SortingDirection Direction { get; set; }
    }

    /// <summary>Sort order of a collection; changing it re-sorts the collection.</summary>
    public class SortingCollection : Collection<SortProperty>
    {
        internal Action Changed;

        public SortingCollection() { }
        public SortingCollection(params SortProperty[] sortProperties) { foreach (SortProperty p in sortProperties) Add(p); }

        protected override void InsertItem(int index, SortProperty item) { base.InsertItem(index, item); Changed?.Invoke(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Changed?.Invoke(); }
        protected override void SetItem(int index, SortProperty item) { base.SetItem(index, item); Changed?.Invoke(); }
        protected override void ClearItems() { base.ClearItems(); Changed?.Invoke(); }
    }

    /// <summary>
    /// Objects of a class loaded on first use: those matching Criteria, or the list of an association
    /// end (adding and removing then sets the reference or the many-to-many pair). Filter and Sorting
    /// apply in memory; deleted objects drop out.
    /// </summary>
    public abstract class XPBaseCollection : IBindingList, ITypedList, IDisposable
    {
        readonly List<XPBaseObject> _Objects = new List<XPBaseObject>();
        readonly XPBaseObject _Owner;
        readonly XPMemberInfo _Member;
        List<XPBaseObject> _View;
        readonly CriteriaOperator _Criteria;
        CriteriaOperator _Filter;
        SortingCollection _Sorting;
        string _DisplayableProperties;
        bool _Loaded;

        protected XPBaseCollection(Session session, XPClassInfo classInfo, CriteriaOperator criteria, SortProperty[] sortProperties)
        {
            // With no session given, each collection creates its own new Session, so collections
            // built this way share no objects. XPO collections built without a session use
            // XpoDefault.Session instead.
            Session = session ?? new Session();
            ObjectClassInfo = classInfo;
            _Criteria = criteria;
            Sorting = new SortingCollection(sortProperties ?? new SortProperty[0]);
        }

        protected XPBaseCollection(Session session, XPBaseObject theOwner, XPMemberInfo refProperty)
            : this(session, refProperty.CollectionElementType, null, null)
        {
            _Owner = theOwner;
            _Member = refProperty;
        }

        /// <summary>The objects of the original collection that fit the filter.</summary>
        protected XPBaseCollection(XPClassInfo classInfo, XPBaseCollection originalCollection, CriteriaOperator copyFilter)
            : this(originalCollection.Session, classInfo, null, null)
        {
            _Objects.AddRange(originalCollection.Objects.Where(o => classInfo.ClassType.IsInstanceOfType(o) && pFit(copyFilter, o)));
            _Loaded = true;
        }

        public Session Session { get; }
        internal XPClassInfo ObjectClassInfo { get; }
        public bool DeleteObjectOnRemove { get; set; }
        public int TopReturnedObjects { get; set; }
        public bool LoadingEnabled { get; set; } = true;
        public bool IsLoaded { get { return _Loaded; } }

        /// <summary>The properties bound lists show, ';'-separated; by default all of them.</summary>
        public string DisplayableProperties
        {
            get { return _DisplayableProperties ?? string.Join(";", pAllProperties().Select(p => p.Name)); }
            set { _DisplayableProperties = value; }
        }

        public event XPCollectionChangedEventHandler CollectionChanged;
        public event ListChangedEventHandler ListChanged;

        public CriteriaOperator Filter
        {
            get { return _Filter; }
            set { _Filter = value; pReset(); }
        }

        public SortingCollection Sorting
        {
            get { return _Sorting; }
            set
            {
                if (_Sorting != null) _Sorting.Changed = null;
                _Sorting = value ?? new SortingCollection();
                _Sorting.Changed = pReset;
                pReset();
            }
        }

        public int Count { get { return Objects.Count; } }

        /// <summary>The visible objects: loaded on first use, deleted ones and those outside Filter left out, sorted.</summary>
        internal List<XPBaseObject> Objects
        {
            get
            {
                if (!_Loaded && LoadingEnabled) Load();
                if (_View == null)
                {
                    IEnumerable<XPBaseObject> view = _Objects.Where(o => !o.IsDeleted && pFit(_Filter, o));
                    IOrderedEnumerable<XPBaseObject> sorted = null;
                    foreach (SortProperty sort in _Sorting)
                    {
                        Func<XPBaseObject, object> key = o => CriteriaEvaluator.Normalize(sort.Property.Evaluate(p => CriteriaEvaluator.GetPathValue(o, p), false));
                        bool down = sort.Direction == SortingDirection.Descending;
                        sorted = sorted == null ? (down ? view.OrderByDescending(key, ValueComparer.Instance) : view.OrderBy(key, ValueComparer.Instance))
                            : (down ? sorted.ThenByDescending(key, ValueComparer.Instance) : sorted.ThenBy(key, ValueComparer.Instance));
                    }
                    _View = (sorted ?? view).ToList();
                }
                return _View;
            }
        }

        static bool pFit(CriteriaOperator criteria, XPBaseObject obj)
        {
            return ReferenceEquals(criteria, null) || criteria.Fit(p => CriteriaEvaluator.GetPathValue(obj, p), false);
        }

        void pReset() { _View = null; }

        public void Load()
        {
            if (_Loaded) return;
            _Loaded = true;
            _Objects.Clear();
            _Objects.AddRange(pLoadObjects());
            pReset();
        }

        public void Reload()
        {
            _Loaded = false;
            Load();
            InvokeListChanged(ListChangedType.Reset, -1);
        }

        List<XPBaseObject> pLoadObjects()
        {
            if (_Member == null) return Session.LoadObjects(ObjectClassInfo, _Criteria, null, null, TopReturnedObjects);
            if (_Owner.IsNewObject) return new List<XPBaseObject>();
            XPMemberInfo other = _Member.GetAssociatedMember();
            if (other == null) throw new InvalidOperationException("The '" + _Member.Name + "' association of " + _Member.Owner.FullName + " has no other end.");
            if (other.IsAssociationList)
                return Session.LoadObjects(ObjectClassInfo, _Criteria, Session.LinkCondition(_Member), _Owner.KeyValue, TopReturnedObjects);
            // Objects changed in the session but not yet stored count with the reference they have now.
            List<XPBaseObject> list = Session.LoadObjects(ObjectClassInfo, _Criteria, "[" + other.MappingField + "] = @p0", _Owner.KeyValue, TopReturnedObjects);
            list.RemoveAll(o => other.GetValue(o) != _Owner);
            list.AddRange(Session.PendingObjects.Where(o => ObjectClassInfo.ClassType.IsInstanceOfType(o) && other.GetValue(o) == _Owner && !list.Contains(o)));
            return list;
        }

        /// <summary>The object with this key, from the loaded objects.</summary>
        public object Lookup(object key)
        {
            return Objects.FirstOrDefault(o => CriteriaEvaluator.AreEqual(o.KeyValue, key, true));
        }

        internal int BaseIndexOf(object value) { return Objects.IndexOf(value as XPBaseObject); }

        internal int BaseAdd(object newObject)
        {
            XPBaseObject obj = (XPBaseObject)newObject;
            int index = BaseIndexOf(obj);
            if (index >= 0) return index;
            // The reference of an association end is set first, so BeforeAdd handlers see the object as it will
            // be (not yet in the list); a veto puts the old reference back.
            XPMemberInfo other = _Member?.GetAssociatedMember();
            object old = other != null && !other.IsAssociationList ? other.GetValue(obj) : _Owner;
            if (old != _Owner) pSetReference(obj, other, _Owner);
            try { pRaiseChanged(XPCollectionChangedType.BeforeAdd, obj, Count); }
            catch
            {
                if (old != _Owner) pSetReference(obj, other, old);
                throw;
            }
            if (!_Objects.Contains(obj)) _Objects.Add(obj);
            pReset();
            pLink(obj, true);
            index = BaseIndexOf(obj);
            pRaiseChanged(XPCollectionChangedType.AfterAdd, obj, index);
            InvokeListChanged(ListChangedType.ItemAdded, index);
            return index;
        }

        internal bool BaseRemove(object theObject)
        {
            XPBaseObject obj = theObject as XPBaseObject;
            int index = BaseIndexOf(obj);
            if (index < 0) return false;
            pRaiseChanged(XPCollectionChangedType.BeforeRemove, obj, index);
            _Objects.Remove(obj);
            pReset();
            pLink(obj, false);
            if (DeleteObjectOnRemove) obj.Delete();
            pRaiseChanged(XPCollectionChangedType.AfterRemove, obj, index);
            InvokeListChanged(ListChangedType.ItemDeleted, index);
            return true;
        }

        /// <summary>Keeps the other end of the association in step with an add or remove.</summary>
        void pLink(XPBaseObject obj, bool add)
        {
            XPMemberInfo other = _Member?.GetAssociatedMember();
            if (other == null) return;
            if (other.IsAssociationList)
            {
                Session.AddLinkChange(_Member, _Owner, obj, add);
                XPBaseCollection back = obj.FindLoadedCollection(other.Name);
                if (back != null) back.pRawChange(_Owner, add);
                return;
            }
            if (add ? other.GetValue(obj) == _Owner : other.GetValue(obj) != _Owner) return;
            other.SetValue(obj, add ? _Owner : null);
            obj.Session?.MarkChanged(obj);
        }

        XPBaseObject _Adding;

        void pSetReference(XPBaseObject obj, XPMemberInfo reference, object owner)
        {
            _Adding = obj;
            try { reference.SetValue(obj, owner); }
            finally { _Adding = null; }
            obj.Session?.MarkChanged(obj);
        }

        void pRawChange(XPBaseObject obj, bool add)
        {
            if (add && obj == _Adding) return;
            if (add == _Objects.Contains(obj)) return;
            if (add) _Objects.Add(obj); else _Objects.Remove(obj);
            pReset();
            InvokeListChanged(ListChangedType.Reset, -1);
        }

        /// <summary>A reference of an association changed: the loaded lists of the old and new owner follow.</summary>
        internal static void SyncReference(XPBaseObject child, XPMemberInfo reference, XPBaseObject oldOwner, XPBaseObject newOwner)
        {
            XPMemberInfo list = reference.GetAssociatedMember();
            if (list == null || !list.IsAssociationList) return;
            oldOwner?.FindLoadedCollection(list.Name)?.pRawChange(child, false);
            newOwner?.FindLoadedCollection(list.Name)?.pRawChange(child, true);
        }

        /// <summary>The loaded lists of the owners (non-aggregated references) that hold the object.</summary>
        internal static List<XPBaseCollection> LoadedOwnerLists(XPBaseObject obj)
        {
            List<XPBaseCollection> lists = new List<XPBaseCollection>();
            foreach (XPMemberInfo m in obj.ClassInfo.Members.Where(m => m.IsAssociation && !m.IsAssociationList && !m.IsAggregated))
            {
                XPMemberInfo list = m.GetAssociatedMember();
                XPBaseCollection loaded = list != null && list.IsAssociationList ? (m.GetValue(obj) as XPBaseObject)?.FindLoadedCollection(list.Name) : null;
                if (loaded != null && loaded._Objects.Contains(obj)) lists.Add(loaded);
            }
            return lists;
        }

        /// <summary>The events of a Remove for an object being deleted: BeforeRemove before, AfterRemove after.</summary>
        internal void RaiseRemoving(XPBaseObject obj, bool before)
        {
            int index = Math.Max(0, _Objects.IndexOf(obj));
            pRaiseChanged(before ? XPCollectionChangedType.BeforeRemove : XPCollectionChangedType.AfterRemove, obj, index);
            if (!before) InvokeListChanged(ListChangedType.ItemDeleted, index);
        }

        void pRaiseChanged(XPCollectionChangedType type, XPBaseObject obj, int index)
        {
            CollectionChanged?.Invoke(this, new XPCollectionChangedEventArgs(type, obj, index));
        }

        protected void InvokeListChanged(ListChangedType changeType, int index)
        {
            ListChanged?.Invoke(this, new ListChangedEventArgs(changeType, index));
        }

        public IEnumerator GetEnumerator() { return Objects.ToList().GetEnumerator(); }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing) { }

        #region IBindingList
        /// <summary>A new object of the class in the collection's session, added to the collection (as a bound list adds rows).</summary>
        object IBindingList.AddNew()
        {
            object obj = Activator.CreateInstance(ObjectClassInfo.ClassType, Session);
            BaseAdd(obj);
            return obj;
        }
        bool IBindingList.AllowNew { get { return true; } }
        bool IBindingList.AllowEdit { get { return true; } }
        bool IBindingList.AllowRemove { get { return true; } }
        bool IBindingList.SupportsChangeNotification { get { return true; } }
        bool IBindingList.SupportsSearching { get { return false; } }
        bool IBindingList.SupportsSorting { get { return false; } }
        bool IBindingList.IsSorted { get { return false; } }
        PropertyDescriptor IBindingList.SortProperty { get { return null; } }
        ListSortDirection IBindingList.SortDirection { get { return ListSortDirection.Ascending; } }
        void IBindingList.AddIndex(PropertyDescriptor property) { }
        void IBindingList.ApplySort(PropertyDescriptor property, ListSortDirection direction) { throw new NotSupportedException(); }
        int IBindingList.Find(PropertyDescriptor property, object key) { throw new NotSupportedException(); }
        void IBindingList.RemoveIndex(PropertyDescriptor property) { }
        void IBindingList.RemoveSort() { throw new NotSupportedException(); }
        #endregion

        #region IList, ITypedList
        object IList.this[int index] { get { return Objects[index]; } set { throw new NotSupportedException(); } }
        int IList.Add(object value) { return BaseAdd(value); }
        void IList.Remove(object value) { BaseRemove(value); }
        void IList.RemoveAt(int index) { BaseRemove(Objects[index]); }
        void IList.Clear() { foreach (XPBaseObject o in Objects.ToList()) BaseRemove(o); }
        bool IList.Contains(object value) { return BaseIndexOf(value) >= 0; }
        int IList.IndexOf(object value) { return BaseIndexOf(value); }
        void IList.Insert(int index, object value) { BaseAdd(value); }
        bool IList.IsReadOnly { get { return false; } }
        bool IList.IsFixedSize { get { return false; } }
        void ICollection.CopyTo(Array array, int index) { ((ICollection)Objects).CopyTo(array, index); }
        bool ICollection.IsSynchronized { get { return false; } }
        object ICollection.SyncRoot { get { return this; } }

        /// <summary>The public properties of the class and the members added at run time.</summary>
        List<PropertyDescriptor> pAllProperties()
        {
            List<PropertyDescriptor> list = TypeDescriptor.GetProperties(ObjectClassInfo.ClassType).Cast<PropertyDescriptor>().Where(p => p.IsBrowsable).ToList();
            foreach (XPMemberInfo m in ObjectClassInfo.Members)
                if (m.IsRuntime && list.All(p => p.Name != m.Name)) list.Add(new MemberDescriptor(m));
            return list;
        }

        PropertyDescriptorCollection ITypedList.GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            List<PropertyDescriptor> all = pAllProperties();
            IEnumerable<PropertyDescriptor> shown = _DisplayableProperties == null ? all
                : _DisplayableProperties.Split(';').Select(n => all.FirstOrDefault(p => p.Name == n)).Where(p => p != null);
            return new PropertyDescriptorCollection(shown.ToArray());
        }

        string ITypedList.GetListName(PropertyDescriptor[] listAccessors) { return ObjectClassInfo.ClassType.Name; }

        class MemberDescriptor : PropertyDescriptor
        {
            readonly XPMemberInfo _Member;
            internal MemberDescriptor(XPMemberInfo member) : base(member.Name, null) { _Member = member; }
            public override Type ComponentType { get { return _Member.Owner.ClassType; } }
            public override bool IsReadOnly { get { return false; } }
            public override Type PropertyType { get { return _Member.MemberType; } }
            public override bool CanResetValue(object component) { return false; }
            public override object GetValue(object component) { return _Member.GetValue(component); }
            public override void ResetValue(object component) { }
            public override void SetValue(object component, object value) { _Member.SetValue(component, value); }
            public override bool ShouldSerializeValue(object component) { return false; }
        }
        #endregion
    }

    /// <summary>Orders values as the criteria compare them; nulls first.</summary>
    internal sealed class ValueComparer : IComparer<object>
    {
        internal static readonly ValueComparer Instance = new ValueComparer();
        public int Compare(object x, object y)
        {
            if (x == null || y == null) return x == null ? (y == null ? 0 : -1) : 1;
            return CriteriaEvaluator.Compare(x, y, false) ?? 0;
        }
    }

    public class XPCollection : XPBaseCollection
    {
        public XPCollection(Session session, Type objType) : this(session, objType, null) { }
        public XPCollection(Session session, Type objType, CriteriaOperator theCriteria, params SortProperty[] sortProperties)
            : base(session, session.GetClassInfo(objType), theCriteria, sortProperties) { }
        public XPCollection(Type objType, CriteriaOperator theCriteria, params SortProperty[] sortProperties)
            : base(null, ReflectionDictionary.Default.GetClassInfo(objType), theCriteria, sortProperties) { }
        public XPCollection(Session session, XPClassInfo objInfo) : base(session, objInfo, null, null) { }
        public XPCollection(Session session, object theOwner, XPMemberInfo refProperty) : base(session, (XPBaseObject)theOwner, refProperty) { }
        /// <summary>The objects of the original collection that fit the filter.</summary>
        public XPCollection(XPBaseCollection originalCollection, CriteriaOperator copyFilter) : base(originalCollection.ObjectClassInfo, originalCollection, copyFilter) { }

        public object this[int index] { get { return Objects[index]; } }
        public int Add(object newObject) { return BaseAdd(newObject); }
        public bool Remove(object theObject) { return BaseRemove(theObject); }
    }

    public class XPCollection<T> : XPBaseCollection, IEnumerable<T>
    {
        public XPCollection() : this((Session)null) { }
        public XPCollection(Session session) : this(session, (CriteriaOperator)null) { }
        public XPCollection(Session session, CriteriaOperator theCriteria, params SortProperty[] sortProperties)
            : base(session, ReflectionDictionary.Default.GetClassInfo(typeof(T)), theCriteria, sortProperties) { }
        public XPCollection(CriteriaOperator theCriteria, params SortProperty[] sortProperties) : this(null, theCriteria, sortProperties) { }
        public XPCollection(Session session, object theOwner, XPMemberInfo refProperty) : base(session, (XPBaseObject)theOwner, refProperty) { }
        public XPCollection(XPBaseCollection originalCollection, CriteriaOperator copyFilter)
            : base(ReflectionDictionary.Default.GetClassInfo(typeof(T)), originalCollection, copyFilter) { }

        public T this[int index] { get { return (T)(object)Objects[index]; } }
        public new T Lookup(object key) { return (T)base.Lookup(key); }
        public void Add(T newObject) { BaseAdd(newObject); }
        public void AddRange(IEnumerable<T> newObjects) { foreach (T o in newObjects.ToList()) BaseAdd(o); }
        public bool Remove(T theObject) { return BaseRemove(theObject); }
        public int IndexOf(T theObject) { return BaseIndexOf(theObject); }
        public new IEnumerator<T> GetEnumerator() { return Objects.Cast<T>().ToList().GetEnumerator(); }
    }
}
