// Part of the stand-in for DevExpress XPO (not served by any registry): sessions, units of work and the object store.
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using DevExpress.Data.Filtering;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.DB.Exceptions;
using DevExpress.Xpo.Metadata;

namespace DevExpress.Xpo
{
    /// <summary>
    /// Keeps an identity map of loaded objects keyed by table and key, reads rows through the
    /// SQLite store of SimpleDataLayer and turns them into objects, and collects new, changed and
    /// deleted objects plus many-to-many link changes in pending lists that pFlush writes in one
    /// store transaction. A plain Session flushes on each Save, Delete or link change, a UnitOfWork
    /// stays in a transaction until CommitChanges, and an ExplicitUnitOfWork keeps the database
    /// transaction open across FlushChanges calls until it commits or is disposed.
    /// </summary>
    public delegate void SessionOperationFailEventHandler(object sender, SessionOperationFailEventArgs e);

    public class SessionOperationFailEventArgs : EventArgs
    {
        public SessionOperationFailEventArgs(Exception exception) { Exception = exception; }
        public Exception Exception { get; }
        public bool Handled { get; set; }
    }

    /// <summary>
    /// Loads objects (one instance per key: the identity map) and writes them. A plain Session writes
    /// on Save/Delete; inside a transaction (always in a UnitOfWork) new, changed and deleted objects
    /// are collected and written together on commit.
    /// </summary>
    public class Session : IDisposable
    {
        IDataLayer _DataLayer;
        readonly Dictionary<string, XPBaseObject> _IdentityMap = new Dictionary<string, XPBaseObject>();
        readonly List<XPBaseObject> _Pending = new List<XPBaseObject>();
        readonly HashSet<XPBaseObject> _PendingSet = new HashSet<XPBaseObject>(RefComparer.Instance);
        readonly List<LinkChange> _LinkChanges = new List<LinkChange>();
        int _Loading;
        bool _InTransaction;
        bool _Flushing;

        public Session() { }
        public Session(IDataLayer layer) { _DataLayer = layer; }

        /// <summary>The layer given, else XpoDefault.DataLayer at first use.</summary>
        public IDataLayer DataLayer
        {
            get
            {
                if (_DataLayer == null) _DataLayer = XpoDefault.DataLayer;
                if (_DataLayer == null) throw new InvalidOperationException("No data layer: set XpoDefault.DataLayer or pass one to the session.");
                return _DataLayer;
            }
        }

        internal SimpleDataLayer Store { get { return (SimpleDataLayer)DataLayer; } }
        public XPDictionary Dictionary { get { return ReflectionDictionary.Default; } }
        internal bool IsConnected { get { return _DataLayer != null; } }
        internal bool IsObjectsLoading { get { return _Loading > 0; } }
        internal IEnumerable<XPBaseObject> PendingObjects { get { return _Pending; } }

        /// <summary>The objects the next commit writes (new and changed), and those it deletes.</summary>
        public System.Collections.ICollection GetObjectsToSave() { return _Pending.Where(o => !o.IsDeleted).ToList(); }
        public System.Collections.ICollection GetObjectsToDelete() { return _Pending.Where(o => o.IsDeleted).ToList(); }

        public event SessionOperationFailEventHandler FailedCommitTransaction;

        public XPClassInfo GetClassInfo(Type classType) { return Dictionary.GetClassInfo(classType); }
        public XPClassInfo GetClassInfo<T>() { return Dictionary.GetClassInfo(typeof(T)); }

        #region reading
        public T FindObject<T>(CriteriaOperator criteria) { return (T)FindObject(typeof(T), criteria); }

        public object FindObject(Type classType, CriteriaOperator criteria)
        {
            return LoadObjects(GetClassInfo(classType), criteria, null, null, 1).FirstOrDefault();
        }

        public T GetObjectByKey<T>(object id) { return (T)GetObjectByKey(typeof(T), id, false); }
        public T GetObjectByKey<T>(object id, bool alwaysGetFromDb) { return (T)GetObjectByKey(typeof(T), id, alwaysGetFromDb); }
        public object GetObjectByKey(Type classType, object id) { return GetObjectByKey(classType, id, false); }

        /// <summary>The object of the key, from the identity map unless alwaysGetFromDb (then its values are reread).</summary>
        public object GetObjectByKey(Type classType, object id, bool alwaysGetFromDb)
        {
            XPClassInfo ci = GetClassInfo(classType);
            XPBaseObject obj = GetLoadedObjectByKey(ci, id);
            if (obj != null && !alwaysGetFromDb) return obj;
            if (obj != null && obj.IsNewObject) return obj;
            Dictionary<string, object> row = pSelect(ci, "[" + ci.KeyProperty.MappingField + "] = @p0", pKey(ci, id)).FirstOrDefault();
            if (row == null) return null;
            obj = obj != null ? pFill(obj, row) : pMaterialize(ci, row);
            return ci.ClassType.IsInstanceOfType(obj) ? obj : null;
        }

        public T GetLoadedObjectByKey<T>(object id) { return (T)(object)GetLoadedObjectByKey(GetClassInfo(typeof(T)), id); }

        internal XPBaseObject GetLoadedObjectByKey(XPClassInfo ci, object id)
        {
            XPBaseObject obj;
            return _IdentityMap.TryGetValue(pMapKey(ci, pKey(ci, id)), out obj) && ci.ClassType.IsInstanceOfType(obj) ? obj : null;
        }

        public void Reload(object theObject)
        {
            XPBaseObject obj = (XPBaseObject)theObject;
            if (!obj.IsNewObject) GetObjectByKey(obj.GetType(), obj.KeyValue, true);
        }

        /// <summary>
        /// Objects of the class from the database, optionally only those whose column equals a value
        /// (one-to-many lists) or those linked to an owner (many-to-many lists), filtered by the criteria
        /// (evaluated on the rows), deleted ones left out.
        /// </summary>
        internal List<XPBaseObject> LoadObjects(XPClassInfo ci, CriteriaOperator criteria, string where, object value, int top)
        {
            List<XPBaseObject> result = new List<XPBaseObject>();
            if (ci.TableName == null || ci.KeyProperty == null) return result;   // nothing stored for such classes
            List<object> values = new List<object>();
            List<string> conditions = new List<string>();
            if (where != null) { conditions.Add(where); values.Add(value); }
            // Equalities on whole-number columns at the top of the criteria go to SQL, which compares them exactly.
            IEnumerable<CriteriaOperator> parts = criteria is GroupOperator g && g.OperatorType == GroupOperatorType.And ? g.Operands
                : ReferenceEquals(criteria, null) ? Enumerable.Empty<CriteriaOperator>() : new[] { criteria };
            foreach (BinaryOperator equal in parts.OfType<BinaryOperator>().Where(b => b.OperatorType == BinaryOperatorType.Equal))
            {
                XPMemberInfo m = equal.LeftOperand is OperandProperty p ? ci.FindMember(p.PropertyName) ?? ci.FindMemberByColumn(p.PropertyName) : null;
                object v = (equal.RightOperand as OperandValue)?.Value;
                if (m == null || !m.IsPersistent || !(v is int || v is long) || !(m.ReferenceType != null || m.MemberType == typeof(int) || m.MemberType == typeof(long)))
                    continue;
                conditions.Add("[" + m.MappingField + "] = @p" + values.Count);
                values.Add(v);
            }
            foreach (Dictionary<string, object> row in pSelect(ci, conditions.Count == 0 ? null : string.Join(" AND ", conditions), values.ToArray()))
            {
                // Criteria are evaluated in memory on each selected row, apart from the
                // whole-number equalities already sent as SQL; XPO translates criteria into SQL
                // for the database instead.
                if (!ReferenceEquals(criteria, null) && !criteria.Fit(p => pRowValue(ci, row, p), false)) continue;
                XPBaseObject obj = pMaterialize(ci, row);
                if (obj.IsDeleted || !ci.ClassType.IsInstanceOfType(obj)) continue;
                result.Add(obj);
                if (top > 0 && result.Count == top) break;
            }
            return result;
        }

        List<Dictionary<string, object>> pSelect(XPClassInfo ci, string where, params object[] values)
        {
            Store.EnsureTable(ci);
            string sql = "SELECT * FROM [" + ci.TableName + "] WHERE " + (ci.DeferredDeletion ? "[GCRecord] IS NULL" : "1 = 1");
            return Store.Select(where == null ? sql : sql + " AND " + where, values);
        }

        /// <summary>The value of a criteria path on a row: columns directly, references by key, paths through the objects.</summary>
        object pRowValue(XPClassInfo ci, Dictionary<string, object> row, string path)
        {
            int dot = path.IndexOf('.');
            string first = dot < 0 ? path : path.Substring(0, dot);
            XPMemberInfo m = ci.FindMember(first) ?? ci.FindMemberByColumn(first);
            object raw;
            if (m == null && row.TryGetValue(first, out raw)) return raw;
            if (m == null || !m.IsPersistent || !row.TryGetValue(m.MappingField, out raw))
                return CriteriaEvaluator.GetPathValue(pMaterialize(ci, row), path);
            XPClassInfo reference = m.ReferenceType;
            if (reference == null) return SimpleDataLayer.FromDb(raw, m.MemberType);
            object key = raw == null ? null : SimpleDataLayer.FromDb(raw, reference.KeyProperty.MemberType);
            if (dot < 0) return key;
            return key == null ? null : CriteriaEvaluator.GetPathValue(GetObjectByKey(reference.ClassType, key), path.Substring(dot + 1));
        }

        /// <summary>The object of the row: the loaded one, else a new instance of the class the ObjectType column names.</summary>
        XPBaseObject pMaterialize(XPClassInfo ci, Dictionary<string, object> row)
        {
            object key = SimpleDataLayer.FromDb(row[ci.KeyProperty.MappingField], ci.KeyProperty.MemberType);
            XPBaseObject obj;
            if (_IdentityMap.TryGetValue(pMapKey(ci, key), out obj)) return obj;
            object typeName;
            Type type = row.TryGetValue("ObjectType", out typeName) && typeName != null ? pResolveType((string)typeName) ?? ci.ClassType : ci.ClassType;
            _Loading++;
            try { obj = GetClassInfo(type).CreateObject(this); }
            finally { _Loading--; }
            obj.IsNewObject = false;
            _IdentityMap[pMapKey(ci, key)] = obj;
            return pFill(obj, row);
        }

        XPBaseObject pFill(XPBaseObject obj, Dictionary<string, object> row)
        {
            obj.BeginLoading();
            foreach (XPMemberInfo m in obj.ClassInfo.PersistentProperties)
            {
                object raw;
                if (!row.TryGetValue(m.MappingField, out raw)) continue;
                XPClassInfo reference = m.ReferenceType;
                object value = reference == null ? SimpleDataLayer.FromDb(raw, m.MemberType)
                    : raw == null ? null : GetObjectByKey(reference.ClassType, SimpleDataLayer.FromDb(raw, reference.KeyProperty.MemberType));
                m.SetValue(obj, value);
            }
            obj.EndLoading();
            return obj;
        }

        static readonly Dictionary<string, Type> _Types = new Dictionary<string, Type>();

        static Type pResolveType(string fullName)
        {
            lock (_Types)
            {
                Type type;
                if (!_Types.TryGetValue(fullName, out type))
                {
                    type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(fullName, false)).FirstOrDefault(t => t != null);
                    if (type != null) _Types[fullName] = type;
                }
                return type;
            }
        }

        static object pKey(XPClassInfo ci, object id)
        {
            if (ci.KeyProperty == null) throw new InvalidOperationException("The '" + ci.FullName + "' class has no key.");
            return id is XPBaseObject obj ? obj.KeyValue : SimpleDataLayer.FromDb(id, ci.KeyProperty.MemberType);
        }

        static string pMapKey(XPClassInfo ci, object key)
        {
            return ci.TableName + "\u0001" + Convert.ToString(key, CultureInfo.InvariantCulture);
        }

        /// <summary>Hands the SQL to SQLite. It may name tables of classes not used yet: on an SQLite
        /// error the tables of the persistent classes it names are created or completed, and it runs again.</summary>
        public SelectedData ExecuteQuery(string sql)
        {
            // Creating the tables the SQL names and running it again is behaviour of this stub;
            // XPO's ExecuteQuery runs the statement without creating tables.
            try { return Store.Query(sql); }
            catch (SQLiteException) when (pEnsureTablesNamedIn(sql)) { return Store.Query(sql); }
        }

        public object ExecuteScalar(string sql)
        {
            SelectStatementResultRow row = ExecuteQuery(sql).ResultSet[0].Rows.FirstOrDefault();
            return row == null || row.Values.Length == 0 ? null : row.Values[0];
        }

        bool pEnsureTablesNamedIn(string sql)
        {
            bool any = false;
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
            {
                Type[] types;
                try { types = assembly.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (Type type in types.Where(t => typeof(XPBaseObject).IsAssignableFrom(t) && !t.ContainsGenericParameters))
                {
                    XPClassInfo ci = GetClassInfo(type);
                    if (ci.TableName != null && ci.KeyProperty != null && Regex.IsMatch(sql, @"\b" + Regex.Escape(ci.TableName) + @"\b", RegexOptions.IgnoreCase))
                        any |= Store.EnsureTable(ci);
                }
            }
            return any;
        }

        #endregion

        #region change tracking
        /// <summary>A new object: collected for the commit inside a transaction, and while a save writes (objects made or
        /// changed by OnSaving go with it); otherwise a plain session waits for Save.</summary>
        internal void RegisterNew(XPBaseObject obj) { if (_InTransaction || _Flushing) pEnlist(obj); }
        internal void MarkChanged(XPBaseObject obj) { if (_InTransaction || _Flushing) pEnlist(obj); }

        void pEnlist(XPBaseObject obj)
        {
            if (_PendingSet.Add(obj)) _Pending.Add(obj);
        }

        /// <summary>The object leaves the objects the next commit writes (until it changes again).</summary>
        public void RemoveFromSaveList(object theObject)
        {
            XPBaseObject obj = (XPBaseObject)theObject;
            if (_PendingSet.Remove(obj)) _Pending.Remove(obj);
        }

        public virtual void Save(object theObject)
        {
            pEnlist((XPBaseObject)theObject);
            if (!_InTransaction) pFlush();
        }

        /// <summary>Marks the object deleted: aggregated objects go with it, other list members lose the reference.</summary>
        public virtual void Delete(object theObject)
        {
            pMarkDeleted((XPBaseObject)theObject);
            if (!_InTransaction) pFlush();
        }

        void pMarkDeleted(XPBaseObject obj)
        {
            if (obj.IsDeleted) return;
            obj.RaiseDeleting();
            // The loaded lists of its owners lose it as by Remove: BeforeRemove (a handler may veto by throwing), AfterRemove once deleted.
            List<XPBaseCollection> owners = XPBaseCollection.LoadedOwnerLists(obj);
            foreach (XPBaseCollection list in owners) list.RaiseRemoving(obj, true);
            obj.IsDeleted = true;
            pEnlist(obj);
            foreach (XPMemberInfo m in obj.ClassInfo.Members.ToList())
            {
                if (m.IsAssociationList)
                {
                    XPBaseCollection list = m.GetValue(obj) as XPBaseCollection;
                    XPMemberInfo other = m.GetAssociatedMember();
                    foreach (XPBaseObject item in list == null ? new List<XPBaseObject>() : list.Objects.ToList())
                    {
                        if (m.IsAggregated) pMarkDeleted(item);
                        else if (m.IsManyToMany) list.BaseRemove(item);
                        else if (other != null) { other.SetValue(item, null); pEnlist(item); }
                    }
                }
                else if (m.IsAssociation && m.GetValue(obj) is XPBaseObject parent)
                {
                    if (m.IsAggregated) pMarkDeleted(parent);
                    else XPBaseCollection.SyncReference(obj, m, parent, null);
                }
            }
            foreach (XPBaseCollection list in owners) list.RaiseRemoving(obj, false);
        }

        internal void AddLinkChange(XPMemberInfo member, XPBaseObject owner, XPBaseObject item, bool add)
        {
            _LinkChanges.Add(new LinkChange { Member = member, Owner = owner, Item = item, Add = add });
            if (!_InTransaction) pFlush();
        }

        /// <summary>
        /// BeginTransaction, CommitTransaction and RollbackTransaction are internal in this stub,
        /// while XPO's Session exposes them as public methods.
        /// </summary>
        internal void BeginTransaction() { _InTransaction = true; }

        internal void CommitTransaction()
        {
            pFlush();
            _InTransaction = this is UnitOfWork;
        }

        internal void RollbackTransaction()
        {
            _Pending.Clear();
            _PendingSet.Clear();
            _LinkChanges.Clear();
            _InTransaction = this is UnitOfWork;
        }

        /// <summary>
        /// Writes the collected objects in one transaction: OnSaving for each (also for deleted ones),
        /// new objects they reference first, then the many-to-many pairs, then OnSaved.
        /// </summary>
        internal void pFlush()
        {
            if (_Flushing) return;
            List<XPBaseObject> written = new List<XPBaseObject>();
            _Flushing = true;
            try
            {
                Store.InTransaction(() =>
                {
                    HashSet<XPBaseObject> saving = new HashSet<XPBaseObject>(RefComparer.Instance);
                    for (int i = 0; i < _Pending.Count; i++)
                        if (saving.Add(_Pending[i])) _Pending[i].RaiseSaving();
                    HashSet<XPBaseObject> done = new HashSet<XPBaseObject>(RefComparer.Instance);
                    for (int i = 0; i < _Pending.Count; i++) pWrite(_Pending[i], done, saving, written);
                    pWriteLinks();
                });
            }
            catch (Exception e)
            {
                foreach (XPBaseObject obj in written.Where(o => o.InsertedNow))
                {
                    _IdentityMap.Remove(pMapKey(obj.ClassInfo, obj.KeyValue));
                    obj.IsNewObject = true;
                    if (obj.ClassInfo.KeyProperty.IsAutoGenerate) obj.ClassInfo.KeyProperty.SetValue(obj, -1);
                }
                SessionOperationFailEventArgs args = new SessionOperationFailEventArgs(e);
                FailedCommitTransaction?.Invoke(this, args);
                if (!args.Handled) throw;
                return;
            }
            finally { _Flushing = false; }
            _Pending.Clear();
            _PendingSet.Clear();
            foreach (XPBaseObject obj in written)
            {
                if (obj.ClassInfo.OptimisticLocking && !obj.IsDeleted)
                    obj.SetStoredValue("OptimisticLockField", obj.InsertedNow ? 0 : Convert.ToInt32(obj.GetStoredValue("OptimisticLockField") ?? 0) + 1);
                obj.InsertedNow = false;
                obj.RaiseSaved();
            }
        }

        void pWrite(XPBaseObject obj, HashSet<XPBaseObject> done, HashSet<XPBaseObject> saving, List<XPBaseObject> written)
        {
            if (!done.Add(obj)) return;
            XPClassInfo ci = obj.ClassInfo;
            if (obj.IsDeleted)
            {
                if (!obj.IsNewObject) pDeleteRow(obj);
                _IdentityMap.Remove(pMapKey(ci, obj.KeyValue));
                written.Add(obj);
                return;
            }
            List<XPMemberInfo> members = ci.PersistentProperties.ToList();
            foreach (XPMemberInfo m in members.Where(m => m.ReferenceType != null))
                if (m.GetValue(obj) is XPBaseObject other && other.IsNewObject && !other.IsDeleted && other.Session == this)
                {
                    if (saving.Add(other)) other.RaiseSaving();
                    pWrite(other, done, saving, written);
                }
            Store.EnsureTable(ci);
            XPMemberInfo key = ci.KeyProperty;
            // The lock counter read with the row goes up by one with each update; the new value is kept after the commit.
            int lockCounter = Convert.ToInt32(obj.GetStoredValue("OptimisticLockField") ?? 0);
            // The ObjectType column holds the full type name in this stub, whereas XPO stores a
            // reference to a row of its XPObjectType table.
            obj.SetStoredValue("ObjectType", obj.GetType().FullName);
            List<XPMemberInfo> columns = members.Where(m => !(m.IsAutoGenerate && m.IsKey) && m.Name != "GCRecord").ToList();
            Func<XPMemberInfo, object> value = m => m.Name == "OptimisticLockField" ? (obj.IsNewObject ? 0 : lockCounter + 1) : m.GetValue(obj);
            List<object> values = columns.Select(value).ToList();
            string table = "[" + ci.TableName + "]";
            if (obj.IsNewObject)
            {
                Store.Execute("INSERT INTO " + table + " (" + string.Join(", ", columns.Select(m => "[" + m.MappingField + "]")) + ") VALUES ("
                    + string.Join(", ", columns.Select((m, i) => "@p" + i)) + ")", values.ToArray());
                if (key.IsAutoGenerate) key.SetValue(obj, Convert.ChangeType(Store.LastInsertId, key.MemberType, CultureInfo.InvariantCulture));
                obj.IsNewObject = false;
                obj.InsertedNow = true;
                _IdentityMap[pMapKey(ci, obj.KeyValue)] = obj;
            }
            else
            {
                List<XPMemberInfo> set = columns.Where(m => m != key).ToList();
                values = set.Select(value).ToList();
                string sql = "UPDATE " + table + " SET " + string.Join(", ", set.Select((m, i) => "[" + m.MappingField + "] = @p" + i))
                    + " WHERE [" + key.MappingField + "] = @p" + values.Count;
                values.Add(obj.KeyValue);
                if (ci.OptimisticLocking)
                {
                    sql += " AND ([OptimisticLockField] IS NULL OR [OptimisticLockField] = @p" + values.Count + ")";
                    values.Add(lockCounter);
                }
                if (Store.Execute(sql, values.ToArray()) == 0) throw new LockingException();
            }
            written.Add(obj);
        }

        void pDeleteRow(XPBaseObject obj)
        {
            XPClassInfo ci = obj.ClassInfo;
            string where = " WHERE [" + ci.KeyProperty.MappingField + "] = @p0";
            if (ci.DeferredDeletion)
                Store.Execute("UPDATE [" + ci.TableName + "] SET [GCRecord] = @p1" + where, obj.KeyValue, new Random().Next(1, int.MaxValue));
            else
                Store.Execute("DELETE FROM [" + ci.TableName + "]" + where, obj.KeyValue);
            foreach (XPMemberInfo m in ci.AssociationListProperties.Where(m => m.IsManyToMany))
            {
                pEnsureLinkTable(m);
                Store.Execute("DELETE FROM [" + m.AssociationName + "] WHERE [" + m.GetAssociatedMember().Name + "] = @p0", obj.KeyValue);
            }
        }

        void pEnsureLinkTable(XPMemberInfo member)
        {
            Store.EnsureLinkTable(member.AssociationName, member.Name, member.GetAssociatedMember().Name);
        }

        /// <summary>Pairs whose ends are both stored; the others wait for a later commit.</summary>
        void pWriteLinks()
        {
            foreach (LinkChange change in _LinkChanges.ToList())
            {
                if (change.Owner.IsNewObject || change.Item.IsNewObject) continue;
                _LinkChanges.Remove(change);
                if (change.Owner.IsDeleted || change.Item.IsDeleted) continue;
                pEnsureLinkTable(change.Member);
                string ownerColumn = change.Member.GetAssociatedMember().Name, itemColumn = change.Member.Name;
                if (change.Add)
                    Store.Execute("INSERT INTO [" + change.Member.AssociationName + "] ([" + itemColumn + "], [" + ownerColumn + "]) VALUES (@p0, @p1)",
                        change.Item.KeyValue, change.Owner.KeyValue);
                else
                    Store.Execute("DELETE FROM [" + change.Member.AssociationName + "] WHERE [" + itemColumn + "] = @p0 AND [" + ownerColumn + "] = @p1",
                        change.Item.KeyValue, change.Owner.KeyValue);
            }
        }

        /// <summary>The keys of the objects linked to the owner through a many-to-many list, as an SQL condition.</summary>
        internal string LinkCondition(XPMemberInfo member)
        {
            pEnsureLinkTable(member);
            return "[" + member.CollectionElementType.KeyProperty.MappingField + "] IN (SELECT [" + member.Name + "] FROM [" + member.AssociationName
                + "] WHERE [" + member.GetAssociatedMember().Name + "] = @p0)";
        }
        #endregion

        public void DropIdentityMap() { _IdentityMap.Clear(); }
        public void Disconnect() { _DataLayer = null; }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            foreach (XPBaseObject obj in _IdentityMap.Values.Concat(_Pending)) obj.Invalidate();
            _IdentityMap.Clear();
            RollbackTransaction();
        }

        class LinkChange
        {
            public XPMemberInfo Member;
            public XPBaseObject Owner, Item;
            public bool Add;
        }
    }

    /// <summary>Collects every change and writes them all on CommitChanges.</summary>
    public class UnitOfWork : Session
    {
        public UnitOfWork() { BeginTransaction(); }
        public UnitOfWork(IDataLayer layer) : base(layer) { BeginTransaction(); }

        public virtual void CommitChanges() { CommitTransaction(); }
    }

    /// <summary>
    /// FlushChanges writes at once inside a database transaction that stays open (other sessions of the
    /// layer write into it too) until CommitChanges; disposing without it rolls the writes back.
    /// </summary>
    public class ExplicitUnitOfWork : UnitOfWork
    {
        public ExplicitUnitOfWork(IDataLayer layer) : base(layer) { }

        public void FlushChanges()
        {
            Store.BeginExplicit(this);
            pFlush();
        }

        public override void CommitChanges()
        {
            FlushChanges();
            Store.EndExplicit(this, true);
        }

        protected override void Dispose(bool disposing)
        {
            if (IsConnected) Store.EndExplicit(this, false);
            base.Dispose(disposing);
        }
    }

    internal sealed class RefComparer : IEqualityComparer<object>
    {
        internal static readonly RefComparer Instance = new RefComparer();
        public new bool Equals(object x, object y) { return ReferenceEquals(x, y); }
        public int GetHashCode(object obj) { return RuntimeHelpers.GetHashCode(obj); }
    }
}
