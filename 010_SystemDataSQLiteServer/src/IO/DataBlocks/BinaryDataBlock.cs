/*
 * Holds a raw byte array as the payload of a Binary block. DataBlock writes the array's bytes as
 * the payload, or none when the array is null, and on decode reads exactly the declared size back
 * into it.
 */
namespace System.Data.SQLiteServer.IO.DataBlocks
{
    internal class BinaryDataBlock : DataBlock
    {
        private byte[] _binaryData;

        public BinaryDataBlock(string identifier)
            : base(identifier, DataBlockType.Binary)
        {
        }

        public BinaryDataBlock(string identifier, byte[] binaryData)
            : base(identifier, DataBlockType.Binary)
        {
            _binaryData = binaryData;
        }

        public byte[] BinaryData
        {
            get { return _binaryData; }
            set { _binaryData = value; }
        }
    }
}
