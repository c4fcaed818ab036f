/*
 * Holds one 32-bit integer payload. DataBlock writes it as four big-endian bytes, so a decoded
 * block of this type must declare a size of exactly 4.
 */
using System;

namespace System.Data.SQLiteServer.IO.DataBlocks
{
    internal class Int32DataBlock : DataBlock
    {
        private Int32 _int32Value;

        public Int32DataBlock(string identifier)
            : base(identifier, DataBlockType.Int32)
        {
        }

        public Int32DataBlock(string identifier, Int32 int32Value)
            : base(identifier, DataBlockType.Int32)
        {
            _int32Value = int32Value;
        }

        public Int32 Int32Value
        {
            get { return _int32Value; }
            set { _int32Value = value; }
        }
    }
}
