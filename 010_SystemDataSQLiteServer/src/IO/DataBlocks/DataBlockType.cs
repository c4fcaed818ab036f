namespace System.Data.SQLiteServer.IO.DataBlocks
{
    /// <summary>
    /// Indicates the class of object representing the actual, low-level data block.
    /// </summary>
    internal enum DataBlockType
    {
        /// <summary>
        /// Indicates that the object is a DataBlocks.ContainerDataBlock instance.
        /// </summary>
        Container = 0,

        /// <summary>
        /// Indicates that the object is a DataBlocks.StringDataBlock instance.
        /// </summary>
        String = 1,

        /// <summary>
        /// Indicates that the object is a DataBlocks.Int32DataBlock instance.
        /// </summary>
        Int32 = 2,

        /// <summary>
        /// Indicates that the object is a DataBlocks.Int64DataBlock instance.
        /// </summary>
        Int64 = 3,

        /// <summary>
        /// Indicates that the object is a DataBlocks.BinaryDataBlock instance.
        /// </summary>
        Binary = 4
    }
}
