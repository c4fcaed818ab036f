/*
 * Names the two byte orders, little-endian and big-endian, for internal use.
 */
namespace System.Data.SQLiteServer.IO.Streams
{
    internal enum ByteOrder
    {
        /// <summary>
        /// Being zero, this is the value of any uninitialized ByteOrder field.
        /// </summary>
        LittleEndian = 0,
        BigEndian = 1
    }
}
