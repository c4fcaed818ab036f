using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.IO;
using System.Text.RegularExpressions;

namespace drametro.scheduler
{
	/// <summary>
	/// Static helpers that run every statement on the current session's connection.
	/// </summary>
	public static class Database
	{
		private static IDbConnection DbConnection
		{
			get
			{
				return Session.CurrentSession.DbConnection;
			}
		}

		public static Int64 LastInsertRowId
		{
			// Only meaningful right after an INSERT on the same connection.
			get { return (Int64)Database.ExecuteScalar("SELECT last_insert_rowid();"); }
		}

		#region Schema version management
		public static void CreateOrUpdateSchema()
		{
			// Read current database schema version
			var userVersion = (Int64)Database.ExecuteScalar("PRAGMA user_version;");

			// Read manifest resource names
			var assembly = Assembly.GetExecutingAssembly();
			// Sorted by version so scripts apply in numeric order, with 10 after 9 rather than
			// after 1.
			var resourceNames = new SortedDictionary<Int64, String>();
			var regex = new Regex(@"(\d+)_SchemaDefinition\.sql$");
			foreach (var resourceName in assembly.GetManifestResourceNames())
			{
				var match = regex.Match(resourceName);
				if (match.Success)
				{
					var version = Int64.Parse(match.Groups[1].Value);
					// Two resources with the same version number make Add throw.
					resourceNames.Add(version, resourceName);
				}
			}
			// Update database schema if needed
			foreach (var resourceName in resourceNames)
			{
				// This method never raises user_version itself, so each script has to set it, or
				// it runs again on the next start.
				if (resourceName.Key > userVersion)
				{
					using (Stream st = assembly.GetManifestResourceStream(resourceName.Value))
					using (StreamReader sr = new StreamReader(st))
					{
						Database.ExecuteNonQuery(sr.ReadToEnd());
					}
				}
			}
		}
		#endregion

		#region Command execution convenience methods
		public static IDbCommand CreateCommand()
		{
			return CreateCommand(String.Empty);
		}

		public static IDbCommand CreateCommand(String commandText)
		{
			return CreateCommand(commandText, new Object[0]);
		}

		/// <summary>
		///  May throw an exception if the database doesn't support the data type.
		/// </summary>
		public static IDbCommand CreateCommand(String commandText, params Object[] commandParameters)
		{
			var sqlCommand = DbConnection.CreateCommand();
			sqlCommand.CommandText = commandText;

			// Collections passed as one argument are expanded into separate positional parameters.
			foreach (var item in UnwrapCommandParameters(commandParameters))
			{
				var parameter = sqlCommand.CreateParameter();
				parameter.Value = item;
				sqlCommand.Parameters.Add(parameter);
			}

			return sqlCommand;
		}

		private static List<Object> UnwrapCommandParameters(params Object[] commandParameters)
		{
			List<Object> commandParametersList = new List<Object>();
			foreach (var item in commandParameters)
			{
				// Strings are enumerable but count as a single value.
				if (item is IEnumerable && !(item is String))
				{
					foreach (var nestedItem in (IEnumerable)item)
					{
						var nestedItemType = nestedItem.GetType();
						var isKeyValuePair = nestedItemType.IsGenericType && (nestedItemType.GetGenericTypeDefinition() == typeof(KeyValuePair<,>));
						// For dictionaries only the values become parameters, in the dictionary's
						// enumeration order.
						if (isKeyValuePair)
						{
							commandParametersList.Add(nestedItemType.GetProperty("Value").GetValue(nestedItem));
						}
						else
						{
							commandParametersList.Add(nestedItem);
						}
					}
				}
				else
				{
					commandParametersList.Add(item);
				}
			}
			return commandParametersList;
		}

		/// <summary>
		///  May throw an exception if the database doesn't support the data type.
		/// </summary>
		public static Int32 ExecuteNonQuery(String commandText)
		{
			return ExecuteNonQuery(commandText, new Object[0]);
		}

		/// <summary>
		///  May throw an exception if the database doesn't support the data type.
		/// </summary>
		public static Int32 ExecuteNonQuery(String commandText, params Object[] commandParameters)
		{
			using (var sqlCommand = CreateCommand(commandText, commandParameters))
			{
				return sqlCommand.ExecuteNonQuery();
			}
		}

		/// <summary>
		///  May throw an exception if the database doesn't support the data type.
		/// </summary>
		public static IDataReader ExecuteReader(String commandText)
		{
			return ExecuteReader(commandText, CommandBehavior.Default, new Object[0]);
		}

		/// <summary>
		///  May throw an exception if the database doesn't support the data type.
		/// </summary>
		public static IDataReader ExecuteReader(String commandText, params Object[] commandParameters)
		{
			return ExecuteReader(commandText, CommandBehavior.Default, commandParameters);
		}

		/// <summary>
		///  May throw an exception if the database doesn't support the data type.
		/// </summary>
		public static IDataReader ExecuteReader(String commandText, CommandBehavior behavior)
		{
			return ExecuteReader(commandText, behavior, new Object[0]);
		}

		/// <summary>
		///  May throw an exception if the database doesn't support the data type.
		/// </summary>
		public static IDataReader ExecuteReader(String commandText, CommandBehavior behavior, params Object[] commandParameters)
		{
			// The command is disposed once the reader exists, so the reader has to stay valid
			// after its command is disposed.
			using (var sqlCommand = CreateCommand(commandText, commandParameters))
			{
				return sqlCommand.ExecuteReader(behavior);
			}
		}

		/// <summary>
		///  May throw an exception if the database doesn't support the data type.
		/// </summary>
		public static Object ExecuteScalar(String commandText)
		{
			return Database.ExecuteScalar(commandText, new Object[0]);
		}

		/// <summary>
		///  May throw an exception if the database doesn't support the data type.
		/// </summary>
		public static Object ExecuteScalar(String commandText, params Object[] commandParameters)
		{
			using (var sqlCommand = CreateCommand(commandText, commandParameters))
			{
				return sqlCommand.ExecuteScalar();
			}
		}
		#endregion

		#region Miscellaneous helpers
		/// <summary>
		/// Makes sure, a value of something " " or "" is handled as null value in database queries.
		/// </summary>
		public static object ConvertEmptyToDbNull(object value)
		{
			// Whitespace-only strings and Guid.Empty are also stored as NULL.
			if (value == null || (value is String && String.IsNullOrWhiteSpace((String)value)) || (value is Guid && (Guid)value == Guid.Empty))
			{
				return DBNull.Value;
			}
			return value;
		}
		#endregion
	}
}
