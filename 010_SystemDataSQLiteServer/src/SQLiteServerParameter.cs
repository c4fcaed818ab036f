/*
 * Holds one input-only command parameter: a name, a value and an optional explicit DbType. When no
 * DbType has been set, the type is worked out from the current value on every read of DbType, so
 * changing Value later also changes the reported type. Precision, Scale, Size, Direction,
 * SourceColumn and SourceVersion only accept their fixed default values and throw
 * NotSupportedException for any other value.
 */
using System;
using System.Data;
using System.Data.SQLiteServer.DataTypes;

namespace System.Data.SQLiteServer {
    public class SQLiteServerParameter : IDbDataParameter {
        /// <summary>
        /// Sentinel meaning "no explicit type". DbType's named members start at 0, so -1 cannot
        /// clash with a type chosen from the enum.
        /// </summary>
        private const DbType DEFAULT_DB_TYPE = (DbType)(-1);

        private object _value;
        /// <summary>
        /// Starts empty rather than null, but the named constructors and the setter store whatever
        /// they are given, including null.
        /// </summary>
        private string _name = string.Empty;
        private DbType _dbType = DEFAULT_DB_TYPE;

        /// <summary>
        /// Constructors that take no DbType leave _dbType at the sentinel, so the type is inferred
        /// from the value. Constructors that take no value leave _value null.
        /// </summary>
        public SQLiteServerParameter() {
        }

        public SQLiteServerParameter(object value) {
            _value = value;
        }

        public SQLiteServerParameter(DbType dbType) {
            _dbType = dbType;
        }

        public SQLiteServerParameter(string name, object value) {
            _name = name;
            _value = value;
        }

        public SQLiteServerParameter(string name, DbType dbType) {
            _name = name;
            _dbType = dbType;
        }

        public SQLiteServerParameter(object value, DbType dbType) {
            _value = value;
            _dbType = dbType;
        }

        public SQLiteServerParameter(string name, object value, DbType dbType) {
            _name = name;
            _value = value;
            _dbType = dbType;
        }

        #region IDbDataParameter members

        public byte Precision {
            get { return 0; }
            // Assigning 0 is a no-op, so writing back the value the getter returns never throws.
            // Scale and Size below follow the same pattern.
            set {
                if (value != 0) {
                    throw new NotSupportedException(
                        "Failed to set parameter precision. Setting a precision is not supported by this data provider."
                    );
                }
            }
        }

        public byte Scale {
            get { return 0; }
            set {
                if (value != 0) {
                    throw new NotSupportedException(
                        "Failed to set parameter scale. Setting a scale is not supported by this data provider."
                    );
                }
            }
        }

        public int Size {
            get { return 0; }
            set {
                if (value != 0) {
                    throw new NotSupportedException(
                        "Failed to set maximum parameter size. Setting a maximum size is not supported by this data provider."
                    );
                }
            }
        }
        #endregion

        #region IDataParameter members

        public DbType DbType {
            get {
                // The type is recomputed from _value on each call and is never cached. For
                // example, a parameter built with new SQLiteServerParameter("a", 5) reports
                // whatever DbTypeForValue gives for 5, until Value is replaced.
                if (_dbType == DEFAULT_DB_TYPE) {
                    return SQLiteValue.DbTypeForValue(_value);
                } else {
                    return _dbType;
                }
            }
            // Any value is stored unchecked. Assigning (DbType)(-1) turns inference back on.
            set { _dbType = value; }
        }

        public ParameterDirection Direction {
            get { return ParameterDirection.Input; }
            set {
                if (value != ParameterDirection.Input) {
                    throw new NotSupportedException(
                        "Failed to set parameter direction. ParameterDirection.Input is the only supported parameter direction."
                    );
                }
            }
        }

        public bool IsNullable {
            get { return true; }
        }

        public string ParameterName {
            get { return _name; }
            set { _name = value; }
        }

        public string SourceColumn {
            get { return string.Empty; }
            set {
                // Both null and the empty string are accepted as "no source column"; the getter
                // always returns the empty string.
                if (value != null && value != string.Empty) {
                    throw new NotSupportedException(
                        "Failed to set parameter source column. Setting a source column is not supported by this data provider."
                    );
                }
            }
        }

        public DataRowVersion SourceVersion {
            get { return DataRowVersion.Current; }
            set {
                if (value != DataRowVersion.Current) {
                    throw new NotSupportedException(
                        "Failed to set parameter source version. DataRowVersion.Current is the only supported data row version."
                    );
                }
            }
        }

        public object Value {
            get { return _value; }
            // Setting Value does not touch _dbType, so an explicit DbType set earlier stays in
            // force.
            set { _value = value; }
        }
        #endregion
    }
}
