/*
 * Holds a string payload. DataBlock writes it as its UTF-8 bytes with no terminator and uses the
 * size field as its length. A null value is written as zero bytes.
 */
using System;

namespace System.Data.SQLiteServer.IO.DataBlocks
{
    internal class StringDataBlock : DataBlock
    {
        private string _stringValue;

        public StringDataBlock(string identifier)
            : base(identifier, DataBlockType.String)
        {
        }

        public StringDataBlock(string identifier, string stringValue)
            : base(identifier, DataBlockType.String)
        {
            _stringValue = stringValue;
        }

        public string StringValue
        {
            get { return _stringValue; }
            set { _stringValue = value; }
        }
    }
}
