/*
 * Frames a byte payload for the TCP link in the layout listed below, with integers in big-endian
 * order. WriteTo and ReadFrom are inverses. ReadFrom throws IOException on a wrong pattern, an
 * unknown header version or an oversized length. The ID is what lets TcpApiConnection pair each
 * response with its request.
 */
namespace System.Data.SQLiteServer.IO.Tcp
{
  using System.Data.SQLiteServer.IO.Streams;
  using System.IO;
  using System.Linq;

  internal class TcpMessage
  {
    // * Capture pattern: 4 byte array
    // * Header version: 2 byte unsigned integer
    // * Message ID: 4 byte unsigned integer
    // * Data size: 4 byte unsigned integer
    // * Data: any byte array
    // * Trailing pattern: 4 byte array
    private static readonly byte[] CAPTURE_PATTERN = { 0xE7, 0xCA, 0xA3, 0xF4 };
    private static readonly byte[] TRAILING_PATTERN = { 0x0D, 0xAB, 0xC8, 0xE9 };

    private const int HEADER_VERSION = 0;
    /// <summary>
    /// Checked before the payload is read, so a bad length never causes a huge allocation, and
    /// checked again before writing.
    /// </summary>
    private const int MAX_DATA_SIZE = (1024 * 1024 * 1024); // 1 GB

    private byte[] _data;
    private uint _id;

    private TcpMessage()
    {
    }

    public static TcpMessage ReadFrom(Stream stream)
    {
      // The reader leaves the stream open, so one connection stream can serve many frames; each
      // call consumes exactly one frame.
      using (var reader = new ExtBinaryReader(stream, Streams.ByteOrder.BigEndian))
      {
        var message = new TcpMessage();
        uint dataSize = 0;

        // * Capture pattern
        if (!reader.ReadBytes(CAPTURE_PATTERN.Length).SequenceEqual(CAPTURE_PATTERN))
        {
          throw new IOException("Failed to read TCP message. Failed to verify the capture pattern.");
        }

        // * Header version
        int headerVersion = reader.ReadUInt16();

        if (headerVersion == HEADER_VERSION)
        {
          // * Message ID
          message._id = reader.ReadUInt32();

          // * Data size
          dataSize = reader.ReadUInt32();
        }
        else
        {
          throw new IOException(string.Format(
            "Failed to read TCP message. Unknown message header version {0}.", headerVersion));
        }

        // Validate size
        if (dataSize > MAX_DATA_SIZE)
        {
          throw new IOException(string.Format(
            "Failed to read TCP message. The message size {0} is out of bounds.", dataSize));
        }

        // * Data
        message._data = reader.ReadBytes((int)dataSize);

        // * Trailing pattern
        if (!reader.ReadBytes(TRAILING_PATTERN.Length).SequenceEqual(TRAILING_PATTERN))
        {
          throw new IOException("Failed to read TCP message. Failed to verify the trailing pattern.");
        }

        return message;
      }
    }

    public TcpMessage(byte[] data)
    {
      _data = data;
      // The ID is DateTime.Now.Ticks cut down to 32 bits, so two messages built in the same tick
      // share an ID.
      _id = (uint)DateTime.Now.Ticks;
    }

    public TcpMessage(byte[] data, uint id)
    {
      _data = data;
      _id = id;
    }

    public byte[] Data { get { return _data; } }

    public int Size { get { return _data.Length; } }

    public uint Id { get { return _id; } }

    /// <summary>
    /// Checks only the payload size, using the same limit that WriteTo enforces.
    /// </summary>
    public bool IsValid()
    {
      return (_data.Length <= MAX_DATA_SIZE);
    }

    public void WriteTo(Stream stream)
    {
      // Validate size
      if (_data.Length > MAX_DATA_SIZE)
      {
        throw new IOException(string.Format(
          "Failed to write TCP message. The message size {0} is out of bounds.", _data.Length));
      }

      // The writer leaves the stream open. Integers are turned into big-endian bytes, and byte
      // arrays are written unchanged.
      using (var writer = new ExtBinaryWriter(stream, Streams.ByteOrder.BigEndian))
      {
        // * Capture pattern
        writer.Write(CAPTURE_PATTERN);

        // * Header version
        writer.Write((ushort)HEADER_VERSION);

        // * Message ID
        writer.Write(_id);

        // * Data size
        writer.Write((uint)_data.Length);

        // * Data
        writer.Write(_data);

        // * Trailing pattern
        writer.Write(TRAILING_PATTERN);
      }
    }
  }
}
