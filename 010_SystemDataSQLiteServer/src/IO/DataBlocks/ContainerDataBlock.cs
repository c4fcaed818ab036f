/*
 * Groups child blocks under one identifier. DataBlock encodes the children in list order as this
 * block's payload, and path lookups search this list by identifier.
 */
using System.Collections.Generic;

namespace System.Data.SQLiteServer.IO.DataBlocks
{
    internal class ContainerDataBlock : DataBlock
    {
        private List<DataBlock> _childBlocks = new List<DataBlock>();

        public ContainerDataBlock(string identifier)
            : base(identifier, DataBlockType.Container)
        {
 
        }

        public List<DataBlock> ChildBlocks
        {
            get { return _childBlocks; }
        }
    }
}
