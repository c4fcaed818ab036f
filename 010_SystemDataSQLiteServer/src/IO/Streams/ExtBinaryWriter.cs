/*
 * Writes numbers in a chosen byte order and writes strings followed by an encoded NUL, which is
 * the layout ExtBinaryReader reads back. BitConverter produces each number's bytes in machine
 * order, and they are flipped if needed before being written as a raw array. The base stream stays
 * open when the writer is disposed.
 */
namespace System.Data.SQLiteServer.IO.Streams
{
  using System.IO;
  using System.Text;

  internal class ExtBinaryWriter : BinaryWriter
  {
    private ByteOrder _byteOrder;
    private Encoding _encoding = System.Text.Encoding.UTF8; // NOTE: Partially duplicated from the base class.

    /// <summary>
    /// Reverses the array in place, which is fine because GetBytes always returns a new one. The
    /// byte-array Write overload is not overridden, so the bytes pass through unchanged.
    /// </summary>
    private void WriteNativeOrderBytes(byte[] bytes)
    {
      if (BitConverter.IsLittleEndian != (_byteOrder == ByteOrder.LittleEndian))
      {
        Array.Reverse(bytes);
      }

      Write(bytes);
    }

    public ExtBinaryWriter(Stream output)
      : this(output, ByteOrder.LittleEndian, System.Text.Encoding.UTF8)
    {
    }

    public ExtBinaryWriter(Stream output, ByteOrder byteOrder)
      : this(output, byteOrder, System.Text.Encoding.UTF8)
    {
    }

    public ExtBinaryWriter(Stream output, ByteOrder byteOrder, Encoding encoding)
      : base(output, encoding, true)
    {
      _byteOrder = byteOrder;
      _encoding = encoding;
    }

    public ByteOrder ByteOrder { get { return _byteOrder; } set { _byteOrder = value; } }
    public new Encoding Encoding { get { return _encoding; } set { _encoding = value; } }

    public override void Write(Int16 value)
    {
      WriteNativeOrderBytes(System.BitConverter.GetBytes(value));
    }

    public override void Write(UInt16 value)
    {
      WriteNativeOrderBytes(System.BitConverter.GetBytes(value));
    }

    public override void Write(Int32 value)
    {
      WriteNativeOrderBytes(System.BitConverter.GetBytes(value));
    }

    public override void Write(UInt32 value)
    {
      WriteNativeOrderBytes(System.BitConverter.GetBytes(value));
    }

    public override void Write(Int64 value)
    {
      WriteNativeOrderBytes(System.BitConverter.GetBytes(value));
    }

    public override void Write(UInt64 value)
    {
      WriteNativeOrderBytes(System.BitConverter.GetBytes(value));
    }

    public override void Write(Single value)
    {
      WriteNativeOrderBytes(System.BitConverter.GetBytes(value));
    }

    public override void Write(Double value)
    {
      WriteNativeOrderBytes(System.BitConverter.GetBytes(value));
    }

    public override void Write(String value)
    {
      WriteTerminatedString(value);
    }

    /// <summary>
    /// The NUL is appended before encoding, so the terminator has the width that
    /// ReadTerminatedString scans for. A null value becomes "\0" and reads back as an empty string.
    /// A NUL inside value ends the string early when it is read.
    /// </summary>
    public void WriteTerminatedString(String value)
    {
      value += '\0';
      Write(_encoding.GetBytes(value));
    }
  }
}
