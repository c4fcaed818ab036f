/*
 * Base for entities keyed by a database-assigned integer id. It builds the SELECT text from the
 * subclass's TableName and FieldList and writes rows with positional parameters. After an insert
 * it takes the new id from last_insert_rowid. Instances are cached in the session under a
 * table[id] key, which Select checks before querying.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Diagnostics;

namespace drametro.scheduler
{
	public abstract class NonRevisionBase : PersistencyBase
	{
		#region Properties
		/// <summary>
		/// For ID 42 in table worktime this gives worktime[42]; an unsaved object has no key and
		/// throws.
		/// </summary>
		protected override string KeyIdentifier
		{
			get
			{
				if (!ID.HasValue)
				{
					throw new InvalidOperationException("This object has no valid key identifier.");
				}
				return $"{TableName}[{ID}]";
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private long? _ID = null;

		public long? ID
		{
			get { return _ID; }
			private set { _ID = value; }
		}
		#endregion

		protected NonRevisionBase() : base() { }

		#region Initialization
		protected override void Initialize(IDataReader reader)
		{
			base.Initialize(reader);

			this.ID = reader.GetInt64(reader.GetOrdinal("id"));
		}
		#endregion

		#region Select
		protected override string SelectStatement
		{
			get
			{
				var columnListEnumerable = from field in FieldList
					                         select field.Name;
				var columnList = String.Join(", ", columnListEnumerable);
				// With fields a and b this gives SELECT id, a, b FROM worktime AS t WHERE TRUE;
				// with no fields only id is selected. Select's condition t.id = ? relies on the
				// alias t.
				return $"SELECT id" + (columnListEnumerable.Count() > 0 ? $", {columnList} " : " ") + $"FROM {TableName} AS t WHERE TRUE";
			}
		}
		#endregion

		#region Database operations
		protected override void ExecuteDatabaseOperation(DatabaseOperation operation)
		{
			if ((operation == DatabaseOperation.Insert) || (operation == DatabaseOperation.Update))
			{
				using (IDbCommand dbCommand = Database.CreateCommand())
				{
					var columnList = new List<string>();

					foreach (var property in this.Properties)
					{
						columnList.Add(property.Key);
						var parameter = dbCommand.CreateParameter();
						parameter.Value = property.Value;
						dbCommand.Parameters.Add(parameter);
					}

					if (operation == DatabaseOperation.Insert)
					{
						dbCommand.CommandText = $"INSERT INTO {TableName} ({String.Join(", ", columnList)}) VALUES ({String.Join(", ", Enumerable.Repeat("?", columnList.Count))});";
					}
					else if (operation == DatabaseOperation.Update)
					{
						// The id parameter goes after all column parameters so it binds to the
						// last ?, the one in WHERE id = ?. Columns and values share the Properties
						// order.
						var parameter = dbCommand.CreateParameter();
						parameter.Value = this.ID;
						dbCommand.Parameters.Add(parameter);
						dbCommand.CommandText = $"UPDATE {TableName} SET {String.Join(" = ?, ", columnList) + " = ?"} WHERE id = ?;";
					}

					dbCommand.ExecuteNonQuery();
				}
			}
			else if (operation == DatabaseOperation.Delete)
			{
				Database.ExecuteNonQuery($"DELETE FROM {TableName} WHERE id = ?;", this.ID);
			}

			if (operation == DatabaseOperation.Insert)
			{
				// Read right after the insert on the same session connection, before any other
				// statement can change it.
				this.ID = Database.LastInsertRowId;
			}
			this.Status = operation == DatabaseOperation.Delete ? ObjectStatus.Deleted : ObjectStatus.InSync;
		}
		#endregion

		#region Select methods
		public static T Select<T>(long id, bool forceUpdate = false) where T : NonRevisionBase, new()
		{
			var objectCache = Session.CurrentSession.ObjectCache;
			// This throwaway instance only supplies the cache key from TableName. forceUpdate
			// bypasses the cache, and an id with no row yields null.
			var entity = new T();
			entity.ID = id;
			var identifier = entity.KeyIdentifier;
			if (!forceUpdate && objectCache.ContainsKey(identifier))
            {
				return (T)objectCache[identifier];
            }
			else
            {
				return PersistencyBase.Select<T>("t.id = ?", id).FirstOrDefault();
			}
		}
		#endregion

		public override string ToString()
		{
			return $"{this.TableName}[{this.ID?.ToString() ?? "unsaved"}]";
		}
	}
}
