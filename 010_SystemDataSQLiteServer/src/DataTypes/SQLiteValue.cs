/*
 * Converts single SQLite values between three forms: the type/value pair held in memory, the byte
 * layout that Decode reads and Encode writes, and ADO.NET parameters mapped by FromParameter.
 * DbTypeForValue gives the DbType that a plain CLR value implies. FromParameter then uses the
 * parameter's DbType to pick one of five storage classes. Null is carried as DBNull and has no
 * payload bytes.
 */
using System.Data.SQLiteServer.IO.Streams;
using System.Globalization;
using System.IO;
using System.Text;

namespace System.Data.SQLiteServer.DataTypes
{
    /// <summary>
    /// One typed SQLite value as it travels in parameters and result rows: a type byte
    /// (SQLiteType), then Int64, Double, Int32 length plus UTF-8 text, Int32 length plus bytes,
    /// or nothing for Null; all big-endian.
    /// </summary>
    internal class SQLiteValue
    {
        /// <summary>
        /// Text forms read by GetDateTime; the first one is written for DateTime parameters.
        /// </summary>
        public static readonly string[] DATE_TIME_FORMATS =
        {
            "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm",
            "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm",
            "yyyy-MM-dd", "yyyyMMddHHmmss", "yyyyMMdd", "HH:mm:ss.FFFFFFF", "HH:mm:ss", "HH:mm"
        };

        private SQLiteType _type;
        private object _value;

        public SQLiteValue(SQLiteType type, object value)
        {
            _type = type;
            // Any value passed with a Null type is dropped, so Value is DBNull for every Null.
            _value = (type == SQLiteType.Null) ? DBNull.Value : value;
        }

        public SQLiteType Type
        {
            get { return _type; }
        }

        public object Value
        {
            get { return _value; }
        }

        public static SQLiteValue Decode(ExtBinaryReader reader)
        {
            // Reads exactly one value and leaves the reader after its last byte, so several values
            // can be decoded one after another.
            SQLiteType type = (SQLiteType)reader.ReadByte();

            switch (type)
            {
                case SQLiteType.Integer: return new SQLiteValue(type, reader.ReadInt64());
                case SQLiteType.Float: return new SQLiteValue(type, reader.ReadDouble());
                // Text is length-prefixed raw UTF-8; a length of 0 gives an empty string.
                case SQLiteType.String: return new SQLiteValue(type, Encoding.UTF8.GetString(reader.ReadBytes(reader.ReadInt32())));
                case SQLiteType.Blob: return new SQLiteValue(type, reader.ReadBytes(reader.ReadInt32()));
                case SQLiteType.Null: return new SQLiteValue(type, null);
                // A type byte outside the five known classes throws, because the size of what
                // follows cannot be known.
                default: throw new IOException(string.Format("Failed to decode value. Unknown value type \"{0}\".", type));
            }
        }

        public byte[] Encode()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (ExtBinaryWriter writer = new ExtBinaryWriter(stream, ByteOrder.BigEndian, Encoding.UTF8))
                {
                    writer.Write((byte)_type);

                    // Null has no case here, so it encodes as the single type byte.
                    switch (_type)
                    {
                        // The casts expect exactly Int64, Double, string or byte[], which are the
                        // types Decode and FromParameter create.
                        case SQLiteType.Integer: writer.Write((Int64)_value); break;
                        case SQLiteType.Float: writer.Write((Double)_value); break;
                        case SQLiteType.String: pWriteBytes(writer, Encoding.UTF8.GetBytes((string)_value)); break;
                        case SQLiteType.Blob: pWriteBytes(writer, (byte[])_value); break;
                    }
                }

                // Runs after the writer's block has ended; MemoryStream.ToArray still works once
                // the stream is closed.
                return stream.ToArray();
            }
        }

        private static void pWriteBytes(ExtBinaryWriter writer, byte[] bytes)
        {
            // Example: the text "ab" writes length 2 as the big-endian bytes 00 00 00 02, followed
            // by the bytes 61 62.
            writer.Write(bytes.Length);
            writer.Write(bytes);
        }

        /// <summary>
        /// The parameter's DbType (its own, or the one of its value) picks the storage class.
        /// </summary>
        public static SQLiteValue FromParameter(SQLiteServerParameter parameter)
        {
            object value = parameter.Value;

            // null and DBNull both become Null before the DbType is looked at.
            if (value == null || value is DBNull)
                return new SQLiteValue(SQLiteType.Null, null);

            CultureInfo inv = CultureInfo.InvariantCulture;

            switch (parameter.DbType)
            {
                case DbType.Boolean: case DbType.Byte: case DbType.SByte: case DbType.Int16: case DbType.Int32:
                case DbType.Int64: case DbType.UInt16: case DbType.UInt32: case DbType.UInt64:
                    // Booleans become 0 or 1. A UInt64 above Int64.MaxValue makes Convert.ToInt64
                    // throw OverflowException.
                    return new SQLiteValue(SQLiteType.Integer, Convert.ToInt64(value, inv));
                case DbType.Double: case DbType.Single:
                    return new SQLiteValue(SQLiteType.Float, Convert.ToDouble(value, inv));
                case DbType.Date: case DbType.DateTime: case DbType.DateTime2:
                    // Dates are sent as invariant text in the first format. FFFFFFF writes up to
                    // seven fraction digits and drops trailing zeros.
                    return new SQLiteValue(SQLiteType.String, Convert.ToDateTime(value, inv).ToString(DATE_TIME_FORMATS[0], inv));
                case DbType.Guid:
                    // A Guid object is sent as its 16 bytes; any other value with DbType Guid is
                    // sent as its text.
                    return value is Guid ? new SQLiteValue(SQLiteType.Blob, ((Guid)value).ToByteArray()) : new SQLiteValue(SQLiteType.String, Convert.ToString(value, inv));
                case DbType.Binary: case DbType.Object:
                    if (value is byte[])
                        return new SQLiteValue(SQLiteType.Blob, value);
                    // Binary or Object with a value that is not byte[] falls through to the text
                    // conversion below.
                    break;
            }

            // Every other DbType, including Decimal, String and Time, is sent as invariant text.
            return new SQLiteValue(SQLiteType.String, Convert.ToString(value, inv));
        }

        public static DbType DbTypeForValue(object value)
        {
            // byte[], Guid and TimeSpan report TypeCode.Object, so they are checked before the
            // switch.
            if (value is byte[]) return DbType.Binary;
            if (value is Guid) return DbType.Guid;
            if (value is TimeSpan) return DbType.Time;

            switch (Convert.GetTypeCode(value))
            {
                case TypeCode.Boolean: return DbType.Boolean;
                case TypeCode.Byte: return DbType.Byte;
                case TypeCode.SByte: return DbType.SByte;
                case TypeCode.Int16: return DbType.Int16;
                case TypeCode.Int32: return DbType.Int32;
                case TypeCode.Int64: return DbType.Int64;
                case TypeCode.UInt16: return DbType.UInt16;
                case TypeCode.UInt32: return DbType.UInt32;
                case TypeCode.UInt64: return DbType.UInt64;
                case TypeCode.Single: return DbType.Single;
                case TypeCode.Double: return DbType.Double;
                case TypeCode.Decimal: return DbType.Decimal;
                case TypeCode.DateTime: return DbType.DateTime;
                case TypeCode.Char: case TypeCode.String: return DbType.String;
                // null (TypeCode.Empty), DBNull and any other type map to Object.
                default: return DbType.Object;
            }
        }
    }
}
