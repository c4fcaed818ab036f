/*
 * Maps database rows to objects that keep their column values in a name-keyed dictionary and track
 * a New, Modified, Saved or Deleted status. Reads go through Select, which extends the subclass's
 * select statement, fills a fresh instance per row and returns the instance already held in the
 * session object cache under the same key, so one row maps to one object per session. Property
 * setters convert values to the declared field type and move a Saved object to Modified only when
 * the value differs. Save and Delete dispatch on status to the subclass's ExecuteDatabaseOperation
 * between before and after hooks. RevisionBase writes every change as a new revision row plus a
 * data row, then marks older current revisions of the same guid obsolete.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;

namespace drametro.scheduler
{
    /// <summary>
    /// Base class for persisty objects.
    /// </summary>
    public abstract class PersistencyBase
    {
        /// <summary>
        /// Column values keyed by field name; a missing key means the field was never set or was
        /// NULL in the database, and both read back as default values.
        /// </summary>
        protected Dictionary<string, object> Properties { get; set; } = new Dictionary<string, object>();
        /// <summary>
        /// Key under which the object lives in the session object cache; RevisionBase builds it
        /// from table name and guid.
        /// </summary>
        protected abstract string KeyIdentifier { get; }

        /// <summary>
        /// Select appends " AND (constraint)" to this text, so it must already end in a WHERE
        /// clause.
        /// </summary>
        protected abstract string SelectStatement { get; }
        protected abstract string TableName { get; }
        protected abstract IEnumerable<DataField> FieldList { get; }

        public bool IsNewObject => Status == ObjectStatus.New;
        public ObjectStatus Status { get; protected set; } = ObjectStatus.New;
        public virtual string Name => string.Empty;

        protected PersistencyBase()
        { }

        protected virtual void Initialize(IDataReader reader)
        {
            // Every declared field must exist as a column in the reader, since GetOrdinal is
            // called for each one.
            foreach (var field in FieldList)
            {
                var fieldIndex = reader.GetOrdinal(field.Name);

                // NULL fields are left untouched
                if (reader.IsDBNull(fieldIndex))
                    continue;

                // Nullable field types are read as their underlying type, so a long? field is read
                // like a long.
                var type = Nullable.GetUnderlyingType(field.Type) ?? field.Type;
                // All integer widths are read with GetInt64 and converted to the declared type by
                // SetPropertyValue, e.g. an Int32 field holding 7 is read as 7L and stored as int
                // 7.
                if (type == typeof(string))
                    SetPropertyValue(field.Name, reader.GetString(fieldIndex));
                else if (type == typeof(Int16) || type == typeof(Int32) || type == typeof(Int64))
                    SetPropertyValue(field.Name, reader.GetInt64(fieldIndex));
                else if (type == typeof(bool))
                    SetPropertyValue(field.Name, reader.GetBoolean(fieldIndex));
                else if (type == typeof(Guid))
                    SetPropertyValue(field.Name, reader.GetGuid(fieldIndex));
                else if (type == typeof(DateTime))
                    SetPropertyValue(field.Name, reader.GetDateTime(fieldIndex));
                else
                    throw new NotSupportedException("Unsupported database field type encountered. Check field definitions.");
            }

            // Set only after every field is copied; the SetPropertyValue calls during loading
            // leave a New object New because MarkAsChanged acts only on Saved objects.
            Status = ObjectStatus.Saved;
        }

        protected bool HasProperty(string name) => Properties.ContainsKey(name);

        protected object GetPropertyValue(string name)
        {
            // Deleted objects read as null for every property, whatever the dictionary still
            // holds.
            if (Status == ObjectStatus.Deleted)
                return null;

            return HasProperty(name) ? Properties[name] : null;
        }

        protected T GetPropertyValue<T>(string name)
        {
            if (Status == ObjectStatus.Deleted || !HasProperty(name))
            {
                // Missing or deleted values come back as an empty string for string properties and
                // as default(T) otherwise, e.g. 0 for long and false for bool.
                return typeof(T) == typeof(string) ? ConvertTo<T>(string.Empty) : default(T);
            }

            return ConvertTo<T>(Properties[name]);
        }

        private static T ConvertTo<T>(object obj)
        {
            var type = typeof(T);
            var instanceType = Nullable.GetUnderlyingType(type);

            // Enums are parsed from the value's text, so a stored long 2 becomes the member with
            // value 2.
            if (type.IsEnum)
                return (T)Enum.Parse(type, obj.ToString());

            // For Nullable<X>, null stays null and anything else is converted to X, e.g. a long 5
            // requested as int? becomes 5.
            if (instanceType != null)
                return obj != null ? (T)Convert.ChangeType(obj, instanceType) : default(T);

            return (T)Convert.ChangeType(obj, type);
        }

        protected void SetPropertyValue(string name, object value)
        {
            if (Status == ObjectStatus.Deleted)
                return;

            // Only names in FieldList can be set; the check runs before conversion, so an unknown
            // name never reaches the dictionary.
            if (FieldList.All(field => field.Name != name))
            {
                throw new NotSupportedException("Unknown property " + name);
            }

            var fieldType = FieldList.First(field => field.Name == name).Type;
            // ConvertTo is generic and the field type is known only at run time, so it is called
            // through reflection with the declared type as type argument; conversion errors
            // therefore surface wrapped in a TargetInvocationException.
            var convertToMethod = typeof(PersistencyBase).GetMethod("ConvertTo",
                BindingFlags.Static | BindingFlags.NonPublic);
            value = convertToMethod.MakeGenericMethod(fieldType).Invoke(null, new[] { value });

            // Did the property change?
            if ((!HasProperty(name))
                || (this.Properties[name] != null ? (!Properties[name].Equals(value)) : (value != null)))
            {
                // Reached only for a real change: Equals runs on the converted value, so setting
                // 7L on an int field holding 7 stores nothing and leaves the status alone.
                this.Properties[name] = value;
                MarkAsChanged();
            }
        }

        /// <summary>
        /// Executes code required before saving the object to the database for the first time.
        /// </summary>
        protected virtual void BeforeInsert()
        { }

        protected virtual void AfterInsert()
        { }

        /// <summary>
        /// Updates run the insert hooks unless overridden, so a subclass that overrides only
        /// BeforeInsert gets the same preparation before every update.
        /// </summary>
        protected virtual void BeforeUpdate() => BeforeInsert();

        /// <summary>
        /// Likewise the after-insert hook runs after each update unless this is overridden.
        /// </summary>
        protected virtual void AfterUpdate() => AfterInsert();

        protected virtual void BeforeDelete()
        { }

        protected virtual void AfterDelete()
        { }

        public static T Select<T>(long id, bool forceUpdate = false) where T : NonRevisionBase, new()
        {
            return NonRevisionBase.Select<T>(id, forceUpdate);
        }

        public static T Select<T>(Guid guid, bool forceUpdate = false) where T : RevisionBase, new()
        {
            return RevisionBase.Select<T>(guid, forceUpdate);
        }

        /// <summary>
        /// A null constraint adds no AND clause, so the subclass's base select runs with only its
        /// own filter.
        /// </summary>
        public static List<T> SelectAll<T>() where T : PersistencyBase, new()
        {
            return Select<T>(null);
        }

        public static List<T> Select<T>(string constraint) where T : PersistencyBase, new()
        {
            return Select<T>(constraint, new object[0]);
        }

        public static List<T> Select<T>(string constraint, params object[] constraintParameters) where T : PersistencyBase, new()
        {
            return Select<T>(null, null, constraint, constraintParameters);
        }

        public static List<T> Select<T>(string orderBy, string constraint, params object[] constraintParameters) where T : PersistencyBase, new()
        {
            return Select<T>(null, orderBy, constraint, constraintParameters);
        }

        /// <summary>
        /// The constraint is inserted verbatim inside parentheses and constraintParameters go to
        /// Database.ExecuteReader with the SQL; e.g. limit 1, orderBy "t.text" and constraint
        /// "r.guid = ?" give "&lt;select&gt; AND (r.guid = ?) ORDER BY t.text LIMIT (1);".
        /// </summary>
        public static List<T> Select<T>(int? limit, string orderBy, string constraint, params object[] constraintParameters) where T : PersistencyBase, new()
        {
            var sql = GetSelectStatement<T>();

            sql += string.IsNullOrWhiteSpace(constraint) ? "" : $" AND ({constraint})";
            sql += string.IsNullOrWhiteSpace(orderBy) ? "" : " ORDER BY " + orderBy;
            sql += !limit.HasValue ? "" : $" LIMIT ({limit})";
            sql += ";";

            var objectCache = Session.CurrentSession.ObjectCache;
            var resultList = new List<T>();
            using (var reader = Database.ExecuteReader(sql, constraintParameters))
            {
                while (reader.Read())
                {
                    // Each row is first read into a throwaway instance so its cache key can be
                    // computed.
                    var element = new T();
                    element.Initialize(reader);

                    // For RevisionBase the key needs the guid set by Initialize, which is why
                    // initialization comes before the cache lookup.
                    var key = element.KeyIdentifier;
                    if (objectCache.ContainsKey(key))
                    {
                        var elementInCache = (T)objectCache[key];
                        // don't update modified entities with outdated information
                        if (elementInCache.Status == ObjectStatus.Saved)
                        {
                            // update properties
                            elementInCache.Properties = element.Properties;
                        }
                        
                        // A cached object with unsaved changes is returned as is, so the list can
                        // hold values that differ from the database rows.
                        resultList.Add(elementInCache);
                    }
                    else
                    {
                        // First sighting of this key: the new instance becomes the shared one for
                        // the rest of the session.
                        objectCache.Add(key, element);
                        resultList.Add(element);
                    }
                }
            }

            return resultList;
        }

        public static string GetSelectStatement<T>() where T : PersistencyBase, new()
        {
            // Runs T's parameterless constructor on each call just to read an instance-level
            // value.
            return new T().SelectStatement;
        }

        public static string GetTableName<T>() where T : PersistencyBase, new()
        {
            return new T().TableName;
        }

        public static IEnumerable<DataField> GetFieldList<T>() where T : PersistencyBase, new()
        {
            return new T().FieldList;
        }

        /// <summary>
        /// Marks an instance as modified.
        /// </summary>
        /// <remarks>
        /// Needs to be called whenever the state of an object has changed.
        /// </remarks>
        public void MarkAsChanged()
        {
            // New and Deleted objects keep their status, so a change made before the first save
            // still leads Save to insert.
            if (Status == ObjectStatus.Saved)
            {
                Status = ObjectStatus.Modified;
            }
        }

        /// <summary>
        /// A Saved object matches no branch, so Save does nothing for it.
        /// </summary>
        public void Save()
        {
            if (Status == ObjectStatus.New)
            {
                BeforeInsert();
                ExecuteDatabaseOperation(DatabaseOperation.Insert);
                // Cached only after the insert, because RevisionBase assigns the guid that forms
                // the key inside ExecuteDatabaseOperation.
                Session.CurrentSession.ObjectCache.Add(KeyIdentifier, this);
                AfterInsert();
            }
            else if (Status == ObjectStatus.Modified)
            {
                BeforeUpdate();
                ExecuteDatabaseOperation(DatabaseOperation.Update);
                AfterUpdate();
            }
            else if (Status == ObjectStatus.Deleted)
            {
                throw new InvalidOperationException($"Can't save already deleted object {this}");
            }
        }

        protected abstract void ExecuteDatabaseOperation(DatabaseOperation operation);

        public void Delete()
        {
            if (Status == ObjectStatus.New)
            {
                // A never-saved object is only flagged Deleted; nothing touches the database or
                // the cache.
                Status = ObjectStatus.Deleted;
            }
            else if (Status == ObjectStatus.Modified || Status == ObjectStatus.Saved)
            {
                BeforeDelete();
                Session.CurrentSession.ObjectCache.Remove(KeyIdentifier);
                // For RevisionBase the Deleted status is set inside ExecuteDatabaseOperation once
                // the revision rows are written.
                ExecuteDatabaseOperation(DatabaseOperation.Delete);
                AfterDelete();
            }
            else if (Status == ObjectStatus.Deleted)
            {
                throw new InvalidOperationException($"Can't delete already deleted object {this}");
            }
        }

        public virtual void CopyPropertiesFrom(PersistencyBase other)
        {
            // Clearing first drops values the other object lacks; only fields this type declares
            // are copied, each converted to this type's field type.
            Properties.Clear();

            foreach (KeyValuePair<string, object> property in other.Properties)
            {
                if (FieldList.Any(field => field.Name == property.Key))
                {
                    SetPropertyValue(property.Key, property.Value);
                }
            }

            // Clearing can drop fields without any setter call, so the object is marked here
            // regardless of differences; a New object still stays New.
            MarkAsChanged();
        }

        public enum ObjectStatus
        {
            New,
            Modified,
            Saved,
            Deleted,
            /// <summary>
            /// InSync is another name for Saved with the same value, not a fifth state, so
            /// comparisons treat both alike.
            /// </summary>
            InSync = Saved
        }

        protected enum DatabaseOperation
        {
            Insert,
            Update,
            Delete
        }
    }

    /// <summary>
    /// Base class for persistent data which needs to be revision controlled.
    /// </summary>
    ///	<remarks>
    /// This class implements the database representation and logic of the
    /// revision concept. Child tables have to contain a reference field with
    /// the name "revision_id" pointing to the revision table, and they have
    /// to contain all properties the child object operates on.
    /// Only the latest version of objects are used. To make it possible to
    /// address a specific version of an object, it's ID may change
    /// throughout its life time. Because of that, the unchangable guid is used.
    /// To limit the amount of old objects actually affecting performance, there
    /// should exist a routine either executed on application start or automatically
    /// by the database which delets very old objects.
    /// </remarks>
    public abstract class RevisionBase : PersistencyBase
    {

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Nullable<long> _RevisionID = default(Nullable<long>);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Nullable<Guid> _Guid = default(Nullable<Guid>);

        public Nullable<long> RevisionID
        {
            get => _RevisionID;
            private set => _RevisionID = value;
        }

        public Nullable<Guid> Guid
        {
            get => _Guid;
            private set => _Guid = value;
        }
		
		internal enum RevisionStatus
        {
            Current,
            Obsolete,
            Deleted,
        }
        
        /// <summary>
        /// One cached object per guid and table across all its revisions; an unsaved object has no
        /// guid and throws here.
        /// </summary>
        protected override string KeyIdentifier
        {
            get
            {
                if (!Guid.HasValue)
                {
                    throw new InvalidOperationException("This object has no valid key identifier.");
                }
                return $"{TableName}[{Guid}]";
            }
        }
        
        /// <summary>
        /// Selects revision id and guid first, then each declared field prefixed with t., limited
        /// to Current revisions; e.g. fields a and b on table x give "SELECT r.id, r.guid, t.a, t.b
        /// FROM x AS t JOIN revision AS r ON (t.revision_id = r.id) WHERE r.status = 0", and the
        /// count check avoids a dangling comma for a table without fields.
        /// </summary>
        protected override string SelectStatement
        {
            get
            {
                var revFields = from field in FieldList select field.Name;

                var fieldSelection = "t." + string.Join(", t.", revFields);

                return string.Format(
                    "SELECT r.id, r.guid" + (revFields.Count() > 0 ? $", {fieldSelection} " : " ")
                    + "FROM {0} AS t JOIN revision AS r ON (t.revision_id = r.id) WHERE r.status = {1}",
                    TableName, (int)RevisionStatus.Current);
            }
        }
        
        protected RevisionBase()
        { }

        protected override void Initialize(IDataReader reader)
        {
            base.Initialize(reader);

            // RevisionID and Guid come from the joined revision row, not from FieldList, so they
            // are set directly; SetPropertyValue would reject them as unknown properties.
            _RevisionID = reader.GetInt64(reader.GetOrdinal("id"));
            _Guid = reader.GetGuid(reader.GetOrdinal("guid"));
        }
        
        protected override void ExecuteDatabaseOperation(DatabaseOperation operation)
        {
            // Only an insert creates a guid; updates and deletes reuse the object's guid so all
            // revisions of one object share it.
            Guid? newGuid = operation == DatabaseOperation.Insert ? System.Guid.NewGuid() : Guid;

            // Save revision
            RevisionStatus status = operation == DatabaseOperation.Delete ? RevisionStatus.Deleted : RevisionStatus.Current;
            // Every operation, delete included, writes a new revision row; a delete stores the
            // Deleted status, so SelectStatement's Current filter hides the object afterwards.
            Database.ExecuteNonQuery(
                "INSERT INTO revision (guid, status, editing_user_guid) VALUES (?, ?, ?);",
                newGuid, (int)status, Session.CurrentSession.UserGuid);
            long newRevisionID = Database.LastInsertRowId;

            // Save revisioned data
            using (var command = Database.CreateCommand())
            {
                var fieldNames = new List<string>();

                // The data row points to the new revision; each column name gets a positional ? in
                // the same order, e.g. "INSERT INTO x (revision_id, a, b) VALUES (?, ?, ?);".
                fieldNames.Add("revision_id");
                var revisionParam = command.CreateParameter();
                revisionParam.Value = newRevisionID;
                command.Parameters.Add(revisionParam);

                // Add all properties
                foreach (KeyValuePair<string, object> p in Properties)
                {
                    // Only properties present in the dictionary are written, so fields never set
                    // or loaded as NULL are left out of the column list.
                    fieldNames.Add(p.Key);

                    var param = command.CreateParameter();
                    param.Value = p.Value;

                    command.Parameters.Add(param);
                }

                command.CommandText = string.Format(
                    "INSERT INTO {0} ({1}) VALUES ({2});",
                    TableName, string.Join(", ", fieldNames), string.Join(", ", Enumerable.Repeat("?", fieldNames.Count))
                );

                command.ExecuteNonQuery();
            }

			// Mark old revision as obsolete
            if (operation != DatabaseOperation.Insert)
            {
                // The old current revision is marked obsolete only once the new revision and its
                // data row exist, so the object stays selectable if writing them fails.
                Database.ExecuteNonQuery(
                    "UPDATE revision SET status = ? WHERE guid = ? AND status = ? AND id <> ?;",
                    (int)RevisionStatus.Obsolete, newGuid, (int)RevisionStatus.Current, newRevisionID);
            }

            // Save after all is done to prevent inconsistent object state on failure
            RevisionID = newRevisionID;
            Guid = newGuid;
            // After a delete the object reads as null or default values, and Save and Delete both
            // throw.
            Status = operation == DatabaseOperation.Delete ? ObjectStatus.Deleted : ObjectStatus.Saved;
        }

        public static T Select<T>(Guid guid, bool forceUpdate = false) where T : RevisionBase, new()
        {
            var objectCache = Session.CurrentSession.ObjectCache;
            // A temporary instance with only the guid set yields the cache key without touching
            // the database; with forceUpdate the query still refreshes and returns a cached Saved
            // instance.
            T requestedObject = new T { Guid = guid };
            string key = requestedObject.KeyIdentifier;
            if ((!forceUpdate) && objectCache.ContainsKey(key))
            {
                return (T)objectCache[key];
            }

            // Returns null when no current revision with that guid exists, e.g. after a delete.
            return Select<T>("r.guid = ?", guid).FirstOrDefault();
        }

        public override string ToString()
        {
            return $"{TableName}[{Guid?.ToString() ?? "unsaved" }]";
        }
    }
}
