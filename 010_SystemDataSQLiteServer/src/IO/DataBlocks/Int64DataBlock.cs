/*
 * Holds one 64-bit integer payload. DataBlock writes it as eight big-endian bytes, so a decoded
 * block of this type must declare a size of exactly 8.
 */
using System;

namespace System.Data.SQLiteServer.IO.DataBlocks
{
    internal class Int64DataBlock : DataBlock
    {
        private Int64 _int64Value;

        public Int64DataBlock(string identifier)
            : base(identifier, DataBlockType.Int64)
        {
        }

        public Int64DataBlock(string identifier, Int64 int64Value)
            : base(identifier, DataBlockType.Int64)
        {
            _int64Value = int64Value;
        }

        public Int64 Int64Value
        {
            get { return _int64Value; }
            set { _int64Value = value; }
        }
    }
}
