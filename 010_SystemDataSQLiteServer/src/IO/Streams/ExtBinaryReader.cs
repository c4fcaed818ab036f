/*
 * Reads numbers from a stream in a chosen byte order, and reads strings that end in a NUL encoded
 * with the reader's encoding. Each numeric read takes raw bytes and flips them when the chosen
 * order differs from the machine's, then lets BitConverter interpret them. ReadString scans ahead
 * for the terminator and seeks back, so the base stream must be seekable. The base stream is left
 * open when the reader is disposed.
 */
namespace System.Data.SQLiteServer.IO.Streams
{
  using System.IO;
  using System.Text;

  internal class ExtBinaryReader : BinaryReader
  {
    private ByteOrder _byteOrder;
    private Encoding _encoding = System.Text.Encoding.UTF8; // NOTE: Partially duplicated from the base class.

    /// <summary>
    /// ReadBytes can return fewer than count bytes at end of stream, and BitConverter then throws
    /// on the short array. Example: with BigEndian on a little-endian machine, bytes 00 01 become
    /// 01 00, and ToInt16 gives 1.
    /// </summary>
    private byte[] ReadBytesInNativeOrder(int count)
    {
      var bytes = ReadBytes(count);

      if (BitConverter.IsLittleEndian != (_byteOrder == ByteOrder.LittleEndian))
      {
        Array.Reverse(bytes);
      }

      return bytes;
    }

    public ExtBinaryReader(Stream input)
      : this(input, ByteOrder.LittleEndian, System.Text.Encoding.UTF8)
    {
    }

    public ExtBinaryReader(Stream input, ByteOrder byteOrder)
      : this(input, byteOrder, System.Text.Encoding.UTF8)
    {
    }

    public ExtBinaryReader(Stream input, ByteOrder byteOrder, Encoding encoding)
      : base(input, encoding, true)
    {
      _byteOrder = byteOrder;
      _encoding = encoding;
    }

    public ByteOrder ByteOrder { get { return _byteOrder; } set { _byteOrder = value; } }
    /// <summary>
    /// This hides the base property, and only this class's string methods use it. The base reader
    /// keeps the encoding it was built with, so changing this value later does not affect inherited
    /// char reads.
    /// </summary>
    public new Encoding Encoding { get { return _encoding; } set { _encoding = value; } }

    public override Int16 ReadInt16()
    {
      return BitConverter.ToInt16(ReadBytesInNativeOrder(2), 0);
    }

    public override UInt16 ReadUInt16()
    {
      return BitConverter.ToUInt16(ReadBytesInNativeOrder(2), 0);
    }

    public override Int32 ReadInt32()
    {
      return BitConverter.ToInt32(ReadBytesInNativeOrder(4), 0);
    }

    public override UInt32 ReadUInt32()
    {
      return BitConverter.ToUInt32(ReadBytesInNativeOrder(4), 0);
    }

    public override Int64 ReadInt64()
    {
      return BitConverter.ToInt64(ReadBytesInNativeOrder(8), 0);
    }

    public override UInt64 ReadUInt64()
    {
      return BitConverter.ToUInt64(ReadBytesInNativeOrder(8), 0);
    }

    public override Single ReadSingle()
    {
      return BitConverter.ToSingle(ReadBytesInNativeOrder(4), 0);
    }

    public override Double ReadDouble()
    {
      return BitConverter.ToDouble(ReadBytesInNativeOrder(8), 0);
    }

    public override String ReadString()
    {
      return ReadTerminatedString();
    }

    /// <summary>
    /// Finds a run of zero bytes as long as the encoded NUL (1 byte for UTF-8), then seeks back,
    /// decodes the bytes before the run, and leaves the position just past it. Example in UTF-8:
    /// "ab\0" at offset 10 stops the scan at 13, so size = 13 - 10 - 1 = 2. If no terminator
    /// appears, ReadByte throws EndOfStreamException at end of stream.
    /// </summary>
    public String ReadTerminatedString()
    {
      var bytes = _encoding.GetBytes(new char[] { '\0' });
      var byteCount = bytes.Length;
      var offset = BaseStream.Position;

      // Find position of terminator byte sequence
      var terminatorPosition = 0;
      while (terminatorPosition < byteCount)
      {
        if (ReadByte() == 0)
        {
          // Next position of terminator character
          terminatorPosition++;
        }
        else
        {
          // Reset position of terminator character
          terminatorPosition = 0;
        }
      }

      // Get string length in bytes (including terminator)
      var size = (int)(BaseStream.Position - offset - byteCount);

      // Go back and read the string
      BaseStream.Seek(offset, SeekOrigin.Begin);
      var str = ReadFixedSizeString(size);
      // Steps past the terminator so the next read starts after the string.
      BaseStream.Seek(byteCount, SeekOrigin.Current);

      return str;

    }

    public String ReadFixedSizeString(int size)
    {
      return _encoding.GetString(ReadBytes(size));
    }
  }
}
