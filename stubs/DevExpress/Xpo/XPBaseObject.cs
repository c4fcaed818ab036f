// Part of the stand-in for DevExpress XPO (not served by any registry): the persistent object bases.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.Xpo.Metadata;

namespace DevExpress.Xpo
{
    /// <summary>
    /// Persistent object bases that hold property values either in subclass fields or in a
    /// per-object dictionary, and that report each change made after loading to their session, to
    /// the other end of an association, and to Changed and PropertyChanged handlers.
    /// </summary>
    public delegate void ObjectChangeEventHandler(object sender, ObjectChangeEventArgs e);

    public class ObjectChangeEventArgs : EventArgs
    {
        public ObjectChangeEventArgs(string propertyName) { PropertyName = propertyName; }
        public string PropertyName { get; }
    }

    /// <summary>
    /// A persistent object of a session. Values live in the subclass's fields (SetPropertyValue with
    /// ref) or in the value store (GetPropertyValue/SetPropertyValue by name). Changes are reported to
    /// the session, which writes them on Save (Session) or CommitChanges (UnitOfWork).
    /// </summary>
    [NonPersistent]
    public abstract class XPBaseObject : INotifyPropertyChanged, IEditableObject
    {
        readonly XPClassInfo _ClassInfo;
        readonly Dictionary<string, object> _Values = new Dictionary<string, object>();
        readonly Dictionary<string, XPBaseCollection> _Collections = new Dictionary<string, XPBaseCollection>();
        readonly Session _Session;
        bool _IsLoading;

        public static bool AutoSaveOnEndEdit { get; set; } = true;

        /// <summary>
        /// Here an object built with no session has a null Session, so Save, Delete and Reload
        /// throw NullReferenceException. In XPO, this constructor places the object in
        /// XpoDefault.Session.
        /// </summary>
        protected XPBaseObject() : this(null, null) { }
        protected XPBaseObject(Session session) : this(session, null) { }
        protected XPBaseObject(Session session, XPClassInfo classInfo)
        {
            _Session = session;
            _ClassInfo = classInfo ?? (session != null ? session.Dictionary : ReflectionDictionary.Default).GetClassInfo(GetType());
            IsNewObject = true;
            _IsLoading = session != null && session.IsObjectsLoading;
            if (session != null && !_IsLoading) session.RegisterNew(this);
        }

        [Browsable(false)] public Session Session { get { return _Session; } }
        [Browsable(false)] public XPClassInfo ClassInfo { get { return _ClassInfo; } }
        [Browsable(false)] public bool IsLoading { get { return _IsLoading; } }
        [Browsable(false)] public bool IsDeleted { get; internal set; }
        [Browsable(false)] public bool IsInvalidated { get; internal set; }

        /// <summary>Not yet written to the database.</summary>
        internal bool IsNewObject { get; set; }
        internal bool InsertedNow { get; set; }
        internal object KeyValue { get { return _ClassInfo.KeyProperty?.GetValue(this); } }

        public event ObjectChangeEventHandler Changed;
        public event PropertyChangedEventHandler PropertyChanged;

        #region values
        /// <summary>The value of a member by name (also members added at run time).</summary>
        public object this[string memberName]
        {
            get { return GetMemberValue(memberName); }
            set { SetMemberValue(memberName, value); }
        }

        public object GetMemberValue(string propertyName)
        {
            return _ClassInfo.GetMember(propertyName).GetValue(this);
        }

        public void SetMemberValue(string propertyName, object newValue)
        {
            _ClassInfo.GetMember(propertyName).SetValue(this, newValue);
        }

        internal void SetStoredValue(string propertyName, object value) { _Values[propertyName] = value; }
        internal void SetStoredMember(string propertyName, object value) { SetPropertyValue(propertyName, value); }

        internal object GetStoredValue(string propertyName)
        {
            object value;
            return _Values.TryGetValue(propertyName, out value) ? value : null;
        }

        protected object GetPropertyValue(string propertyName)
        {
            return GetStoredValue(propertyName);
        }

        protected T GetPropertyValue<T>(string propertyName)
        {
            object value = GetStoredValue(propertyName);
            return value == null ? default(T) : (T)value;
        }

        protected bool SetPropertyValue(string propertyName, object newValue)
        {
            object oldValue = GetStoredValue(propertyName);
            if (Equals(oldValue, newValue)) return false;
            _Values[propertyName] = newValue;
            pChanged(propertyName, oldValue, newValue);
            return true;
        }

        protected bool SetPropertyValue<T>(string propertyName, T newValue) { return SetPropertyValue(propertyName, (object)newValue); }

        protected bool SetPropertyValue<T>(string propertyName, ref T propertyValueHolder, T newValue)
        {
            if (EqualityComparer<T>.Default.Equals(propertyValueHolder, newValue)) return false;
            T oldValue = propertyValueHolder;
            propertyValueHolder = newValue;
            pChanged(propertyName, oldValue, newValue);
            return true;
        }

        /// <summary>Loading only fills values; afterwards a change marks the object for saving,
        /// keeps the other end of an association in step and raises the change events.</summary>
        void pChanged(string propertyName, object oldValue, object newValue)
        {
            if (_IsLoading) return;
            XPMemberInfo member = _ClassInfo.FindMember(propertyName);
            if (_Session != null && (member != null && member.IsPersistent || XpoDefault.IsObjectModifiedOnNonPersistentPropertyChange))
                _Session.MarkChanged(this);
            if (member != null && member.IsAssociation)
                XPBaseCollection.SyncReference(this, member, oldValue as XPBaseObject, newValue as XPBaseObject);
            OnChanged(propertyName, oldValue, newValue);
        }

        protected virtual void OnChanged(string propertyName, object oldValue, object newValue)
        {
            Changed?.Invoke(this, new ObjectChangeEventArgs(propertyName));
            RaisePropertyChangedEvent(propertyName);
        }

        protected void RaisePropertyChangedEvent(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region collections
        protected XPCollection GetCollection(string propertyName)
        {
            return (XPCollection)pGetCollection(propertyName, m => CreateCollection(m));
        }

        protected XPCollection<T> GetCollection<T>(string propertyName)
        {
            return (XPCollection<T>)pGetCollection(propertyName, m => new XPCollection<T>(_Session, this, m));
        }

        XPBaseCollection pGetCollection(string propertyName, Func<XPMemberInfo, XPBaseCollection> create)
        {
            XPBaseCollection collection;
            if (!_Collections.TryGetValue(propertyName, out collection))
            {
                collection = create(_ClassInfo.GetMember(propertyName));
                _Collections.Add(propertyName, collection);
            }
            return collection;
        }

        /// <summary>The association list for the member; override to hand out a subclass.</summary>
        protected virtual XPCollection CreateCollection(XPMemberInfo property)
        {
            return new XPCollection(_Session, this, property);
        }

        /// <summary>The association list of the member if it was created and loaded.</summary>
        internal XPBaseCollection FindLoadedCollection(string propertyName)
        {
            XPBaseCollection collection;
            return _Collections.TryGetValue(propertyName, out collection) && collection.IsLoaded ? collection : null;
        }
        #endregion

        #region life cycle
        public virtual void Save() { _Session.Save(this); }
        public virtual void Delete() { _Session.Delete(this); }
        public virtual void Reload() { _Session.Reload(this); }

        internal void BeginLoading() { _IsLoading = true; }

        internal void EndLoading()
        {
            _IsLoading = false;
            OnLoaded();
        }

        internal void Invalidate() { IsInvalidated = true; }

        protected virtual void OnLoaded() { }
        protected virtual void OnSaving() { }
        protected virtual void OnSaved() { }
        protected virtual void OnDeleting() { }

        internal void RaiseSaving() { OnSaving(); }
        internal void RaiseSaved() { OnSaved(); }
        internal void RaiseDeleting() { OnDeleting(); }

        protected virtual void BeginEdit() { }
        protected virtual void EndEdit() { if (AutoSaveOnEndEdit) Save(); }
        protected virtual void CancelEdit() { }

        void IEditableObject.BeginEdit() { BeginEdit(); }
        void IEditableObject.EndEdit() { EndEdit(); }
        void IEditableObject.CancelEdit() { CancelEdit(); }
        #endregion
    }

    /// <summary>Without deferred deletion and optimistic locking; the key is a [Key] member.</summary>
    [NonPersistent]
    public abstract class XPLiteObject : XPBaseObject
    {
        protected XPLiteObject() { }
        protected XPLiteObject(Session session) : base(session) { }
        protected XPLiteObject(Session session, XPClassInfo classInfo) : base(session, classInfo) { }
    }

    /// <summary>
    /// Keyed by an auto-incremented integer Oid, which is -1 until the object is first saved; with
    /// deferred deletion (GCRecord) and optimistic locking (OptimisticLockField).
    /// </summary>
    [NonPersistent]
    public abstract class XPObject : XPBaseObject
    {
        protected XPObject() { }
        protected XPObject(Session session) : base(session) { }

        public int Oid { get; set; } = -1;
    }
}
