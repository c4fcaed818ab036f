using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Text;
using System.Data.SQLiteServer.DataTypes;
using System.Data.SQLiteServer.IO.DataBlocks;
using System.Data.SQLiteServer.IO.Streams;

namespace System.Data.SQLiteServer {
    /// <summary>
    /// Forward-only reader over the result block the command already holds. Each "command" child
    /// block is one result, with its column schema and a packed "data" buffer of rows, and reading
    /// only walks this block.
    /// </summary>
    public class SQLiteServerDataReader : IDataReader {
        /// <summary>
        /// Rebuilds the column list from the current result's "schema/column" blocks, in the order
        /// they appear. That order defines the column ordinals used by every accessor.
        /// </summary>
        private void DecodeColumns() {
            CheckDisposed();
            CheckClosed();

            List<DataBlock> columns = ((DataBlock)_commandBlockIterator.Current).GetBlockList("schema/column");

            if (_columns == null) {
                _columns = new List<Column>();
            } else {
                _columns.Clear();
            }

            foreach (DataBlock block in columns) {
                string name = block.GetString("name", string.Empty);
                string typename = block.GetString("typename", string.Empty);
                // A missing type defaults to -1. The cast does not check that the number is a
                // defined affinity, and GetFieldType returns object for any value it has no case
                // for.
                int type = block.GetInt32("type", -1);

                SQLiteTypeAffinity affinity = (SQLiteTypeAffinity)type;

                _columns.Add(new Column(name, typename, affinity));
            }
        }

        /// <summary>
        /// Reads exactly one value per column, in column order, from the current position of the
        /// row stream. A row is the next FieldCount values, so the column list must be decoded
        /// before any row.
        /// </summary>
        private void DecodeRowValues() {
            CheckDisposed();
            CheckClosed();

            if (_rowValues == null) {
                _rowValues = new List<SQLiteValue>();
            } else {
                _rowValues.Clear();
            }

            for (int i = 0; i < _columns.Count; i++) {
                _rowValues.Add(SQLiteValue.Decode(_rowDataReader));
            }
        }

        /// <summary>
        /// Type of the value actually stored in this row, which can differ from the column's
        /// declared affinity.
        /// </summary>
        private SQLiteType DataType(int i) {
            CheckDisposed();
            CheckClosed();
            CheckValidRow();

            if (i < 0 || i >= _rowValues.Count) {
                throw new IndexOutOfRangeException(string.Format(
                    "Failed to get data type of field {0}. Index is out of range.", i
                ));
            }

            return _rowValues[i].Type;
        }

        /// <summary>Checks if the data reader has been disposed.</summary>
        private void CheckDisposed() {
            if (_isDisposed) {
                throw new ObjectDisposedException(GetType().FullName);
            }
        }

        /// <summary>Checks if the data reader is closed.</summary>
        private void CheckClosed() {
            if (IsClosed) {
                throw new InvalidOperationException("Failed to verify data reader status. The data reader has been closed already.");
            }
        }

        /// <summary>Checks if the data reader is positioned on a valid row.</summary>
        private void CheckValidRow() {
            if (_rowValues == null) {
                throw new InvalidOperationException("Failed to verify data reader status. The data reader isn't currently positioned on any row.");
            }
        }

        /// <summary>Checks that the underlying value is of the requested type.</summary>
        /// <param name="i">Column index.</param>
        /// <param name="type">Requested data type.</param>
        private void CheckCast(int i, DbType type) {
            // Allowed conversions per storage type. Any storage type without a case here falls
            // through to the throw, whatever type is requested.
            switch (DataType(i)) {
            // Integers may be read as any numeric type, boolean or date time. Narrowing happens
            // later in Convert and throws OverflowException when the number does not fit.
            case SQLiteType.Integer:
                if (type == DbType.Int64
                    || type == DbType.Int32
                    || type == DbType.Int16
                    || type == DbType.Byte
                    || type == DbType.SByte
                    || type == DbType.Boolean
                    || type == DbType.DateTime
                    || type == DbType.Double
                    || type == DbType.Single
                    || type == DbType.Decimal) return;
                break;
            case SQLiteType.Float:
                if (type == DbType.Double
                    || type == DbType.Single
                    || type == DbType.Decimal
                    || type == DbType.DateTime) return;
                break;
            case SQLiteType.String:
                if (type == DbType.String
                    || type == DbType.Guid
                    || type == DbType.DateTime
                    || type == DbType.Decimal) return;
                break;
            // Blobs may be read as bytes, or reinterpreted as a GUID or as UTF-8 text by GetGuid
            // and GetString.
            case SQLiteType.Blob:
                if (type == DbType.Guid
                    || type == DbType.Binary
                    || type == DbType.String) return;
                break;
            }

            throw new InvalidCastException(string.Format(
                "Failed to cast column {0} to type {1}.", i, type.ToString()
            ));
        }

        /// <summary>
        /// Close runs before _isDisposed is set, because Close checks for disposal and would throw
        /// afterwards. A finalizer call (disposing false) does not close, so no other managed
        /// object is touched then.
        /// </summary>
        private void Dispose(bool disposing) {
            if (_isDisposed) {
                return;
            }

            if (disposing) {
                Close();
            }

            _isDisposed = true;
        }

        /// <summary>
        /// Closes the stream before the reader, then drops the reference so Read reports no rows
        /// until NextResult opens a new buffer.
        /// </summary>
        private void CloseRowDataReader() {
            if (_rowDataReader != null) {
                _rowDataReader.BaseStream.Close();
                _rowDataReader.Close();
                _rowDataReader = null;
            }
        }

        internal SQLiteServerDataReader(SQLiteServerCommand command, CommandBehavior behavior) {
            if (command == null || command.Result == null) {
                throw new InvalidOperationException("Failed to construct data reader. The given command is invalid.");
            }

            // Key information is rejected outright rather than silently ignored.
            if ((behavior & CommandBehavior.KeyInfo) != 0) {
                throw new NotImplementedException(
                    "Failed to construct data reader. CommandBehavior.KeyInfo is not implemented by this data provider."
                );
            }

            // Each Read decodes the whole row at once, so sequential access brings nothing and the
            // flag is dropped.
            if ((behavior & CommandBehavior.SequentialAccess) != 0) {
                behavior &= ~CommandBehavior.SequentialAccess;
            }

            this._connection = command.Connection;
            this._behavior = behavior;
            // The count is copied once here, so later changes on the command do not show in
            // RecordsAffected.
            this._rowsAffected = command.RecordsAffected;

            DataBlock result = command.Result.ResultBlock;
            _commandBlockIterator = result.GetBlockList("command").GetEnumerator();

            // Positions on the first result. With no results the reader stays open but has no
            // columns, so FieldCount and GetName throw.
            NextResult();
        }

        /// <summary>
        /// The finalizer only marks the reader disposed. The connection is not closed from here,
        /// even with CloseConnection.
        /// </summary>
        ~SQLiteServerDataReader() {
            Dispose(false);
        }


        #region IDataReader members
        #region IDisposable members

        // Dispose(bool) and IDisposable() implemented above.
        public void Dispose() {
            Dispose(true);
        }

        #endregion

        // Close() implemented below.

        /// <summary>Unsupported feature. Returns zero.</summary>
        /// <returns>
        /// A value of 0 is returned if the requested result is positioned on a valid result. Otherwise, an
        /// exception will be thrown.
        /// </returns>
        /// <exception cref="InvalidOperationException">The reader is closed or disposed.</exception>
        /// <remarks>(IDataReader.Depth).</remarks>
        public int Depth {
            get {
                CheckDisposed();
                CheckClosed();
                return 0;
            }
        }

        /// <summary>Gets a value indicating whether the data reader is closed.</summary>
        /// <returns>true if the data reader is closed; otherwise, false.</returns>
        /// <exception cref="ObjectDisposedException">The reader is disposed.</exception>
        /// <remarks>(IDataReader.IsClosed).</remarks>
        public bool IsClosed {
            get {
                CheckDisposed();
                // Closed means Close released the result iterator. Because CheckDisposed runs
                // first, asking this after Dispose throws instead of returning true.
                return (_commandBlockIterator == null);
            }
        }

        // NextResult() implemented below.
        // Read() implemented below.

        /// <summary>Gets the number of affected rows.</summary>
        /// <returns>
        /// A positive number is the number of affected rows. On INSERT statements, a value of 1 is returned. On
        /// SELECT statements the value is always -1. Otherwise, -1 is returned.
        /// </returns>
        /// <exception cref="ObjectDisposedException">The reader is disposed.</exception>
        /// <remarks>(IDataReader.RecordsAffected).</remarks>
        public int RecordsAffected {
            get {
                CheckDisposed();
                return _rowsAffected;
            }
        }

        /// <summary>Closes the reader.</summary>
        /// <exception cref="ObjectDisposedException">The reader is disposed.</exception>
        /// <remarks>(IDataReader.Close).</remarks>
        public void Close() {
            CheckDisposed();

            // Closing twice is allowed and does nothing the second time.
            if (IsClosed) {
                return;
            }

            // With CloseConnection the reader owns the connection and closes it along with itself.
            if ((_behavior & CommandBehavior.CloseConnection) != 0) {
                _connection.Close();
            }

            CloseRowDataReader();
            // Nulling the iterator is what makes IsClosed true, and every other member checks
            // that.
            _commandBlockIterator = null;
        }

        /// <summary>
        /// Gets a mapping of column metadata for the current result into a
        /// <see cref="System.Data.DataTable"/>.
        /// </summary>
        /// <returns>A <see cref="System.Data.DataTable"/> containing one row for each column of the result.</returns>
        /// <exception cref="InvalidOperationException">The reader is either closed or not positioned on any result.</exception>
        /// <exception cref="ObjectDisposedException">The reader is disposed.</exception>
        /// <remarks>(IDataReader.GetSchemaTable).</remarks>
        public DataTable GetSchemaTable() {
            CheckDisposed();
            CheckClosed();

            // One row per column of the current result. Types come from declared affinity, not
            // from row values, so this works before Read.
            DataTable schemaTable = new DataTable("SchemaTable");
            schemaTable.Locale = CultureInfo.InvariantCulture;

            schemaTable.Columns.Add(SchemaTableColumn.ColumnName, typeof(string));
            schemaTable.Columns.Add(SchemaTableColumn.ColumnOrdinal, typeof(int));
            schemaTable.Columns.Add(SchemaTableColumn.ColumnSize, typeof(int));
            schemaTable.Columns.Add(SchemaTableColumn.DataType, typeof(Type));
            schemaTable.Columns.Add(SchemaTableColumn.ProviderType, typeof(Type));
            schemaTable.Columns.Add(SchemaTableColumn.BaseColumnName, typeof(string));

            // Load mode suspends notifications and index upkeep while rows are added, and
            // EndLoadData must follow.
            schemaTable.BeginLoadData();

            for (int i = 0; i < _columns.Count; i++) {
                DataRow schemaRow = schemaTable.NewRow();
                schemaRow.BeginEdit();

                schemaRow[SchemaTableColumn.ColumnName] = GetName(i);
                schemaRow[SchemaTableColumn.ColumnOrdinal] = i;
                /* NOTE: For now, we just pretend that we don't know anything about the column size. */
                schemaRow[SchemaTableColumn.ColumnSize] = -1;
                schemaRow[SchemaTableColumn.DataType] = GetFieldType(i);
                schemaRow[SchemaTableColumn.ProviderType] = typeof(object);
                schemaRow[SchemaTableColumn.BaseColumnName] = GetName(i);

                schemaRow.EndEdit();
                schemaTable.Rows.Add(schemaRow);
            }

            // Marks the rows unchanged so the returned table carries no pending edits.
            schemaTable.AcceptChanges();
            schemaTable.EndLoadData();

            return schemaTable;
        }

        /// <summary>
        /// Advances the current position to the next result. The presence of additional results can be
        /// determined by a successive return value of true.
        /// </summary>
        /// <returns>true if there are more results; otherwise, false.</returns>
        /// <exception cref="InvalidOperationException">The reader is closed.</exception>
        /// <exception cref="ObjectDisposedException">The reader is disposed.</exception>
        /// <remarks>(IDataReader.NextResult).</remarks>
        public bool NextResult() {
            CheckDisposed();
            CheckClosed();
            // Leaving the previous row first means no stale values survive a move, even when no
            // result follows.
            _rowValues = null;

            if (_commandBlockIterator.MoveNext()) {
                // Columns are decoded from the new current block before the old row stream is
                // closed. Both steps need the iterator already moved.
                DecodeColumns();
                CloseRowDataReader();

                // Without "data" the row reader stays null, so Read returns false at once for a
                // result that has columns but no rows.
                byte[] data = ((DataBlock)_commandBlockIterator.Current).GetBinaryData("data", null);

                if (data != null) {
                    MemoryStream dataStream = new MemoryStream(data);
                    // The decoder reads multi-byte numbers big-endian and text as UTF-8, which
                    // must match how the rows were packed.
                    _rowDataReader = new ExtBinaryReader(dataStream, ByteOrder.BigEndian, System.Text.Encoding.UTF8);
                }

                return true;
            } else {
                // Past the last result there are no columns, so FieldCount, GetName and GetOrdinal
                // throw instead of reporting zero.
                _columns = null;
                CloseRowDataReader();
            }

            return false;
        }

        /// <summary>Advance the current position to the next row, returns true if there are more rows.</summary>
        /// <returns>Returns true if there are more rows otherwise false.</returns>
        /// <exception cref="InvalidOperationException">The reader is closed.</exception>
        /// <exception cref="ObjectDisposedException">The reader is disposed.</exception>
        /// <remarks>(IDataReader.Read).</remarks>
        public bool Read() {
            CheckDisposed();
            CheckClosed();

            // Rows are not counted. A row is available while unread bytes remain in the buffer.
            if (_rowDataReader != null && _rowDataReader.BaseStream.Position < _rowDataReader.BaseStream.Length) {
                DecodeRowValues();
                return true;
            }

            // Past the last row the reader is not on a row, so value accessors throw from here on.
            _rowValues = null;
            return false;
        }
        #endregion

        #region IDataRecord methods

        /// <summary>Gets the value of the column as an object.</summary>
        /// <param name="name">Column name.</param>
        /// <returns>The value of the given column as an object.</returns>
        /// <exception cref="IndexOutOfRangeException">The column name is invalid.</exception>
        /// <exception cref="InvalidOperationException">The reader is either closed or not positioned on any row.</exception>
        /// <exception cref="ObjectDisposedException">The reader is disposed.</exception>
        public object this[string name] {
            get {
                CheckDisposed();
                CheckClosed();

                // An unknown name gives -1 from GetOrdinal, which the index check of the integer
                // indexer turns into IndexOutOfRangeException.
                return this[GetOrdinal(name)];
            }
        }

        /// <summary>Gets the value of the column as an object.</summary>
        /// <param name="i">Column index.</param>
        /// <returns>The value of the given column as an object.</returns>
        /// <exception cref="IndexOutOfRangeException">The column index is invalid.</exception>
        /// <exception cref="InvalidOperationException">The reader is either closed or not positioned on any row.</exception>
        /// <exception cref="ObjectDisposedException">The reader is disposed.</exception>
        public object this[int i] {
            get {
                CheckDisposed();
                CheckClosed();
                CheckValidRow();

                if (i < 0 || i >= _rowValues.Count) {
                    throw new IndexOutOfRangeException(string.Format(
                        "Failed to get value of field {0}. Index is out of range.", i
                    ));
                }

                return _rowValues[i].Value;
            }
        }

        /// <summary>Gets the number of columns in the current result.</summary>
        /// <returns>The number of columns in the current result.</returns>
        /// <exception cref="InvalidOperationException">The reader is either closed or not positioned on any result.</exception>
        /// <exception cref="ObjectDisposedException">The reader is disposed.</exception>
        /// <remarks>(IDataRecord.FieldCount).</remarks>
        public int FieldCount {
            get {
                CheckDisposed();
                CheckClosed();

                if (_columns == null) {
                    throw new InvalidOperationException(
                        "Failed to get field count. The data reader isn't currently positioned on any result."
                    );
                }

                return _columns.Count;
            }
        }

        /// <summary>Gets the value of the column as a boolean.</summary>
        /// <param name="i">Column index.</param>
        /// <returns>The value of the given column as a boolean.</returns>
        /// <exception cref="InvalidCastException">The underlying type of the value is not integer.</exception>
        /// <exception cref="IndexOutOfRangeException">The column index is invalid.</exception>
        /// <exception cref="InvalidOperationException">The reader is either closed or not positioned on any row.</exception>
        /// <exception cref="ObjectDisposedException">The reader is disposed.</exception>
        /// <remarks>(IDataRecord.GetBoolean).</remarks>
        public bool GetBoolean(int i) {
            // Only integer values pass, and Convert gives true for any nonzero number.
            CheckCast(i, DbType.Boolean);
            return Convert.ToBoolean(this[i], CultureInfo.CurrentCulture);
        }

        /// <summary>Gets the value of the column as a byte.</summary>
        /// <param name="i">Column index.</param>
        /// <returns>The value of the given column as a byte.</returns>
        /// <exception cref="InvalidCastException">The underlying type of the value is not integer.</exception>
        /// <exception cref="IndexOutOfRangeException">The column index is invalid.</exception>
        /// <exception cref="InvalidOperationException">The reader is either closed or not positioned on any row.</exception>
        /// <exception cref="ObjectDisposedException">The reader is disposed.</exception>
        /// <remarks>(IDataRecord.GetByte).</remarks>
        public byte GetByte(int i) {
            CheckCast(i, DbType.Byte);
            return Convert.ToByte(this[i], CultureInfo.CurrentCulture);
        }

        /// <summary>Gets the value of the column as a set of bytes.</summary>
        /// <param name="i">Column index, starting on zero.</param>
        /// <param name="fieldOffset">Start asking bytes at this index on the column set, starting on zero.</param>
        /// <param name="buffer">Pointer to a destination bytes array, if null the size is returned.</param>
        /// <param name="bufferOffset">Start writing the returned bytes at this index on the buffer, starting on zero.</param>
        /// <param name="length">Maximum number of bytes to return.</param>
        /// <returns>The number of bytes returned.</returns>
        /// <exception cref="InvalidCastException">The underlying type of the value is not blob.</exception>
        /// <exception cref="IndexOutOfRangeException">The column index is invalid.</exception>
        /// <exception cref="InvalidOperationException">The reader is either closed or not positioned on any row.</exception>
        /// <exception cref="ObjectDisposedException">The reader is disposed.</exception>
        /// <remarks>(IDataRecord.GetBytes).</remarks>
        public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferOffset, int length) {
            // Only blob values pass; integer or text values throw InvalidCastException.
            CheckCast(i, DbType.Binary);

            byte[] value = (byte[])this[i];

            // A null buffer asks for the total length and ignores fieldOffset and length.
            if (buffer == null) return value.Length;

            // Clamps first to what is left of the value, then to the room left in buffer. For a
            // 10-byte value with fieldOffset 8, length 5 and a 4-byte buffer at offset 3, length
            // becomes 2, then 1.
            if (fieldOffset + length > value.Length) length = value.Length - (int)fieldOffset;
            if (bufferOffset + length > buffer.Length) length = buffer.Length - bufferOffset;

            // An offset at or past the end makes length zero or negative, which returns 0 without
            // copying.
            if (length > 0) {
                Array.Copy(value, fieldOffset, buffer, bufferOffset, length);
                return length;
            }

            return 0;
        }

        /// <summary>Gets the value of the column as a char.</summary>
        /// <param name="i">Column index.</param>
        /// <returns>The value of the given column as a char.</returns>
        /// <exception cref="InvalidCastException">The underlying type of the value is not integer.</exception>
        /// <exception cref="IndexOutOfRangeException">The column index is invalid.</exception>
        /// <exception cref="InvalidOperationException">The reader is either closed or not positioned on any row.</exception>
        /// <exception cref="ObjectDisposedException">The reader is disposed.</exception>
        /// <remarks>(IDataRecord.GetChar).</remarks>
        public char GetChar(int i) {
            // Checks the value as SByte, so only integer values pass. The number is taken as a
            // character code, and codes above the char range throw OverflowException.
            CheckCast(i, DbType.SByte);
            return Convert.ToChar(this[i], CultureInfo.CurrentCulture);
        }

        /// <summary>Gets the value of the column as a set of chars.</summary>
        /// <param name="i">Column index, starting on zero.</param>
        /// <param name="fieldoffset">Start asking chars at this index on the column set, starting on zero.</param>
        /// <param name="buffer">Pointer to a destination chars array, if null the size is returned.</param>
        /// <param name="bufferoffset">Start writing the returned chars at this index on the buffer, starting on zero.</param>
        /// <param name="length">Maximum number of chars to return.</param>
        /// <returns>The number of chars returned.</returns>
        /// <exception cref="InvalidCastException">The underlying is not text.</exception>
        /// <exception cref="IndexOutOfRangeException">The column index is invalid.</exception>
        /// <exception cref="InvalidOperationException">The reader is either closed or not positioned on any row.</exception>
        /// <exception cref="ObjectDisposedException">The reader is disposed.</exception>
        /// <remarks>(IDataRecord.GetChars).</remarks>
        public long GetChars(int i, long fieldOffset, char[] buffer, int bufferOffset, int length) {
            // Goes through GetString, so offsets and lengths count UTF-16 characters, including
            // for blobs decoded as UTF-8.
            string value = GetString(i);

            if (buffer == null) return value.Length;

            // Same clamping as GetBytes, applied to characters.
            if (fieldOffset + length > value.Length) length = value.Length - (int)fieldOffset;
            if (bufferOffset + length > buffer.Length) length = buffer.Length - bufferOffset;

            if (length > 0) {
                value.CopyTo((int)fieldOffset, buffer, bufferOffset, length);
                return length;
            }

            return 0;
        }

        /// <summary>Unsupported feature. Throws exception.</summary>
        /// <param name="i">Column index.</param>
        /// <returns>Nothing, always throws an exception.</returns>
        /// <exception cref="IndexOutOfRangeException">The index passed was outside the range of 0 to FieldCount - 1.</exception>
        /// <remarks>(IDataRecord.GetData).</remarks>
        public IDataReader GetData(int i) {
            throw new NotImplementedException(
                "Failed to get nested reader. Nested readers are not implemented by this data provider."
            );
        }

        /// <summary>Gets the SQLite data type name of the column, if not known returns an empty string.</summary>
        /// <param name="i">Column index, starting at zero.</param>
        /// <returns>The SQLite data type name of the column.</returns>
        /// <exception cref="IndexOutOfRangeException">The index passed was outside the range of 0 to FieldCount - 1.</exception>
        /// <exception cref="InvalidOperationException">The reader is either closed or not positioned on any result.</exception>
        /// <exception cref="ObjectDisposedException">The reader is disposed.</exception>
        /// <remarks>(IDataRecord.GetDataTypeName).</remarks>
        public string GetDataTypeName(int i) {
            CheckDisposed();
            CheckClosed();

            if (i < 0 || i >= _columns.Count) {
                throw new IndexOutOfRangeException(string.Format(
                    "Failed to get data type name of field {0}. Index is out of range.", i
                ));
            }

            // The declared type name from the schema, or an empty string when the column block had
            // no "typename".
            return _columns[i].typename;
        }

        /// <summary>Gets the value of the column as a date time.</summary>
        /// <param name="i">Column index.</param>
        /// <returns>The value of the given column as a date time.</returns>
        /// <exception cref="InvalidCastException">The underlying type of the value is not one of the supported types.</exception>
        /// <exception cref="IndexOutOfRangeException">The column index is invalid.</exception>
        /// <exception cref="InvalidOperationException">The reader is either closed or not positioned on any row.</exception>
        /// <exception cref="ObjectDisposedException">The reader is disposed.</exception>
        /// <remarks>(IDataRecord.GetDateTime).</remarks>
        public DateTime GetDateTime(int i) {
            // The value is formatted with invariant culture and must match one of
            // SQLiteValue.DATE_TIME_FORMATS exactly, or ParseExact throws FormatException. An
            // integer or float passes the cast check but parses only if its text fits a format.
            CheckCast(i, DbType.DateTime);
            // The kind is always Unspecified, so no time zone is assumed.
            return DateTime.SpecifyKind(DateTime.ParseExact(
                Convert.ToString(this[i], CultureInfo.InvariantCulture),
                SQLiteValue.DATE_TIME_FORMATS,
                DateTimeFormatInfo.InvariantInfo,
                DateTimeStyles.None
            ), DateTimeKind.Unspecified);
        }

        /// <summary>Gets the value of the column as a decimal.</summary>
        /// <param name="i">Column index.</param>
        /// <returns>The value of the given column as a decimal.</returns>
        /// <exception cref="InvalidCastException">The underlying type of the value is not decimal compatible.</exception>
        /// <exception cref="IndexOutOfRangeException">The column index is invalid.</exception>
        /// <exception cref="InvalidOperationException">The reader is either closed or not positioned on any row.</exception>
        /// <exception cref="ObjectDisposedException">The reader is disposed.</exception>
        /// <remarks>(IDataRecord.GetDecimal).</remarks>
        public decimal GetDecimal(int i) {
            // Parsed from invariant text rather than converted, so a float turns into its printed
            // digits. Only sign, decimal point and exponent are allowed, so "1.5E3" gives 1500.
            // Values outside the decimal range throw OverflowException.
            CheckCast(i, DbType.Decimal);
            return decimal.Parse(
                Convert.ToString(this[i], CultureInfo.InvariantCulture),
                NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent,
                CultureInfo.InvariantCulture
            );
        }

        /// <summary>Gets the value of the column as a double.</summary>
        /// <param name="i">Column index.</param>
        /// <returns>The value of the given column as a double.</returns>
        /// <exception cref="InvalidCastException">The underlying type of the value is not numeric.</exception>
        /// <exception cref="IndexOutOfRangeException">The column index is invalid.</exception>
        /// <exception cref="InvalidOperationException">The reader is either closed or not positioned on any row.</exception>
        /// <exception cref="ObjectDisposedException">The reader is disposed.</exception>
        /// <remarks>(IDataRecord.GetDouble).</remarks>
        public double GetDouble(int i) {
            CheckCast(i, DbType.Double);
            return Convert.ToDouble(this[i], CultureInfo.CurrentCulture);
        }

        /// <summary>Gets the .NET type that better adjusts to the column affinity.</summary>
        /// <param name="i">Column index.</param>
        /// <returns>
        /// A <see cref="System.Type"/> that identifies the .NET type that better adjusts to the column affinity.
        /// If there is no value available System.Object is returned.
        /// </returns>
        /// <exception cref="InvalidOperationException">The reader is either closed or not positioned on any result.</exception>
        /// <exception cref="ObjectDisposedException">The reader is disposed.</exception>
        /// <remarks>(IDataRecord.GetFieldType).</remarks>
        public Type GetFieldType(int i) {
            CheckDisposed();
            CheckClosed();

            if (i < 0 || i >= _columns.Count) {
                throw new IndexOutOfRangeException(string.Format(
                    "Failed to get field type of field {0}. Index is out of range.", i
                ));
            }

            // Based on the column's declared affinity, not on the stored value, so GetValue can
            // return a different type for some rows.
            switch (_columns[i].affinity) {
            case SQLiteTypeAffinity.Blob: return typeof(byte[]);
            case SQLiteTypeAffinity.Text: return typeof(string);
            case SQLiteTypeAffinity.Numeric: return typeof(decimal);
            case SQLiteTypeAffinity.Integer: return typeof(long);
            case SQLiteTypeAffinity.Real: return typeof(double);
            default: return typeof(object);
            }
        }

        /// <summary>Gets the value of the column as a float.</summary>
        /// <param name="i">Column index.</param>
        /// <returns>The value of the given column as a float.</returns>
        /// <exception cref="InvalidCastException">The underlying type of the value is not numeric.</exception>
        /// <exception cref="IndexOutOfRangeException">The column index is invalid.</exception>
        /// <exception cref="InvalidOperationException">The reader is either closed or not positioned on any row.</exception>
        /// <exception cref="ObjectDisposedException">The reader is disposed.</exception>
        /// <remarks>(IDataRecord.GetFloat).</remarks>
        public float GetFloat(int i) {
            CheckCast(i, DbType.Single);
            return Convert.ToSingle(this[i], CultureInfo.CurrentCulture);
        }

        /// <summary>Gets the value of the column as a GUID.</summary>
        /// <param name="i">Column index.</param>
        /// <returns>The value of the given column as a GUID.</returns>
        /// <exception cref="FormatException">The underlying type of the column cannot be interpreted as a GUID.</exception>
        /// <exception cref="IndexOutOfRangeException">The column index is invalid.</exception>
        /// <exception cref="InvalidOperationException">The reader is either closed or not positioned on any row.</exception>
        /// <exception cref="ObjectDisposedException">The reader is disposed.</exception>
        /// <remarks>(IDataRecord.GetGuid).</remarks>
        public Guid GetGuid(int i) {
            CheckCast(i, DbType.Guid);

            if (DataType(i) == SQLiteType.Blob) {
                byte[] raw = (byte[])this[i];

                // Fewer than 16 bytes throws FormatException. Longer blobs use only their first 16
                // bytes.
                if (raw.Length < 16) {
                    throw new FormatException("Failed to create GUID. The byte array contains less than 16 bytes.");
                }

                byte[] bytes = new byte[16];
                Array.Copy(raw, bytes, Math.Min(raw.Length, bytes.Length));

                return new Guid(bytes);
            }

            // Text must be in a form the Guid string constructor accepts, otherwise it throws
            // FormatException.
            return new Guid(Convert.ToString(this[i], CultureInfo.InvariantCulture));
        }

        /// <summary>Gets the value of the column as a short.</summary>
        /// <param name="i">Column index.</param>
        /// <returns>The value of the given column as a short.</returns>
        /// <exception cref="InvalidCastException">The underlying type of the value is not integer.</exception>
        /// <exception cref="IndexOutOfRangeException">The column index is invalid.</exception>
        /// <exception cref="InvalidOperationException">The reader is either closed or not positioned on any row.</exception>
        /// <exception cref="ObjectDisposedException">The reader is disposed.</exception>
        /// <remarks>(IDataRecord.GetInt16).</remarks>
        public short GetInt16(int i) {
            CheckCast(i, DbType.Int16);
            return Convert.ToInt16(this[i], CultureInfo.CurrentCulture);
        }

        /// <summary>Gets the value of the column as an integer.</summary>
        /// <param name="i">Column index.</param>
        /// <returns>The value of the given column as an integer.</returns>
        /// <exception cref="InvalidCastException">The underlying type of the value is not integer.</exception>
        /// <exception cref="IndexOutOfRangeException">The column index is invalid.</exception>
        /// <exception cref="InvalidOperationException">The reader is either closed or not positioned on any row.</exception>
        /// <exception cref="ObjectDisposedException">The reader is disposed.</exception>
        /// <remarks>(IDataRecord.GetInt32).</remarks>
        public int GetInt32(int i) {
            CheckCast(i, DbType.Int32);
            return Convert.ToInt32(this[i], CultureInfo.CurrentCulture);
        }

        /// <summary>Gets the value of the column as a long.</summary>
        /// <param name="i">Column index, starting at zero.</param>
        /// <returns>The value of the given column as a long.</returns>
        /// <exception cref="InvalidCastException">The underlying type of the value is not integer.</exception>
        /// <exception cref="IndexOutOfRangeException">The column index is invalid.</exception>
        /// <exception cref="InvalidOperationException">The reader is either closed or not positioned on any row.</exception>
        /// <exception cref="ObjectDisposedException">The reader is disposed.</exception>
        /// <remarks>(IDataRecord.GetInt64).</remarks>
        public long GetInt64(int i) {
            CheckCast(i, DbType.Int64);
            return Convert.ToInt64(this[i], CultureInfo.CurrentCulture);
        }

        /// <summary>Gets the name for the field to find.</summary>
        /// <param name="i">Column index, starting at zero.</param>
        /// <returns>The name of the field or an empty string if there is no value to return.</returns>
        /// <exception cref="IndexOutOfRangeException">The index passed was outside the range of 0 to FieldCount - 1.</exception>
        /// <exception cref="InvalidOperationException">The reader is either closed or not positioned on any result.</exception>
        /// <exception cref="ObjectDisposedException">The reader is disposed.</exception>
        /// <remarks>(IDataRecord.GetName).</remarks>
        public string GetName(int i) {
            CheckDisposed();
            CheckClosed();

            if (_columns == null) {
                throw new InvalidOperationException("Failed to get field name. The data reader isn't currently positioned on any result.");
            }

            if (i < 0 || i >= _columns.Count) {
                throw new IndexOutOfRangeException(string.Format("Failed to get field name of field {0}. Index is out of range.", i));
            }

            return _columns[i].name;
        }

        /// <summary>Return the index of the named field.</summary>
        /// <param name="name">The name of the field.</param>
        /// <returns>The index of the named field.</returns>
        /// <exception cref="InvalidOperationException">The reader is either closed or not positioned on any result.</exception>
        /// <exception cref="ObjectDisposedException">The reader is disposed.</exception>
        /// <remarks>(IDataRecord.GetOrdinal).</remarks>
        public int GetOrdinal(string name) {
            CheckDisposed();
            CheckClosed();

            if (_columns == null) {
                throw new InvalidOperationException("Failed to get field ordinal. The data reader isn't currently positioned on any result.");
            }

            // Exact, case-sensitive match. With duplicate names the first column wins, and an
            // unknown name returns -1 rather than throwing.
            for (int i = 0; i < _columns.Count; i++) {
                if (_columns[i].name == name) return i;
            }

            return -1;
        }

        /// <summary>Gets the value of the column as a string.</summary>
        /// <param name="i">Column index.</param>
        /// <returns>The value of the given column as a string.</returns>
        /// <exception cref="InvalidCastException">The underlying type of the value is not text or blob.</exception>
        /// <exception cref="IndexOutOfRangeException">The column index is invalid.</exception>
        /// <exception cref="InvalidOperationException">The reader is either closed or not positioned on any row.</exception>
        /// <exception cref="ObjectDisposedException">The reader is disposed.</exception>
        /// <remarks>(IDataRecord.GetString).</remarks>
        public string GetString(int i) {
            // Text or blob only. An integer or float value throws InvalidCastException rather than
            // being formatted.
            CheckCast(i, DbType.String);

            if (DataType(i) == SQLiteType.Blob) {
                // Blob bytes are decoded as UTF-8, and invalid sequences are replaced rather than
                // rejected.
                return System.Text.Encoding.UTF8.GetString((byte[])this[i]);
            }

            return Convert.ToString(this[i], CultureInfo.CurrentCulture);
        }

        /// <summary>Gets the value of the column as an object.</summary>
        /// <param name="i">Column index.</param>
        /// <returns>The value of the given column as an object.</returns>
        /// <exception cref="IndexOutOfRangeException">The column index is invalid.</exception>
        /// <exception cref="InvalidOperationException">The reader is either closed or not positioned on any row.</exception>
        /// <exception cref="ObjectDisposedException">The reader is disposed.</exception>
        /// <remarks>(IDataRecord.GetValue).</remarks>
        public object GetValue(int i) {
            return this[i];
        }

        /// <summary>Gets all the column values for the current position.</summary>
        /// <param name="values">Container for the column values of the current row.</param>
        /// <returns>Number of values copied.</returns>
        /// <exception cref="InvalidOperationException">The reader is either closed or not positioned on any row.</exception>
        /// <exception cref="ObjectDisposedException">The reader is disposed.</exception>
        /// <remarks>(IDataRecord.GetValues).</remarks>
        public int GetValues(object[] values) {
            CheckDisposed();
            CheckClosed();
            CheckValidRow();

            // Copies as many values as both sides hold. With 5 columns and a 3-slot array, 3
            // values are copied and 3 is returned.
            int visibleFields = Math.Min(FieldCount, values.Length);

            for (int i = 0; i < visibleFields; i++) {
                values[i] = this[i];
            }

            return visibleFields;
        }

        /// <summary>Return whether a field is NULL.</summary>
        /// <param name="i">Column index.</param>
        /// <returns>true if the field is null otherwise false.</returns>
        /// <exception cref="IndexOutOfRangeException">The column index is invalid.</exception>
        /// <exception cref="InvalidOperationException">The reader is either closed or not positioned on any row.</exception>
        /// <exception cref="ObjectDisposedException">The reader is disposed.</exception>
        /// <remarks>(IDataRecord.IsDbNull).</remarks>
        public bool IsDBNull(int i) {
            // Reference comparison against the DBNull singleton.
            return (this[i] == DBNull.Value);
        }

        #endregion
        /// <summary>
        /// Column schema for the current result. Positions in the list are the column ordinals.
        /// </summary>
        private struct Column {
            public string name;
            public string typename;
            public SQLiteTypeAffinity affinity;

            public Column(string name, string typename, SQLiteTypeAffinity affinity) {
                this.name = name;
                this.typename = typename;
                this.affinity = affinity;
            }
        }

        private bool _isDisposed;
        private IDbConnection _connection;
        private CommandBehavior _behavior;
        private IEnumerator _commandBlockIterator;
        private List<Column> _columns;
        private ExtBinaryReader _rowDataReader;
        private List<SQLiteValue> _rowValues;
        /// <summary>
        /// Replaced in the constructor with the command's count.
        /// </summary>
        private int _rowsAffected = -1;
    }
}
