/*
 * Encodes and decodes a tree of named, typed blocks in a big-endian binary form, and finds values
 * in it by a slash-separated path. Each block is stored as its identifier, a type byte, a 4-byte
 * payload size and the payload. A container's payload is the full encodings of its children.
 * Decode(byte[]) reads a run of top-level blocks into an unnamed root container. Every typed
 * getter goes through GetBlockList, keeps only the matches of its type, and the single-value forms
 * take the first of these.
 */
using System.IO;
using System.Data.SQLiteServer.IO.Streams;
using System.Text;
using System.Collections.Generic;

namespace System.Data.SQLiteServer.IO.DataBlocks
{
    internal class DataBlock
    {
        /// <summary>
        /// Path segments are compared to this with ordinal ==, so lookups are case-sensitive.
        /// </summary>
        private string _identifier;
        /// <summary>
        /// Encode casts this block to the subclass that matches this value, so it must agree with
        /// the block's actual class.
        /// </summary>
        private DataBlockType _type;

        /// <summary>
        /// Reads one block at the stream's position and leaves the stream just past its payload.
        /// Containers recurse through this method for each child.
        /// </summary>
        private static DataBlock Decode(Stream stream)
        {
            using (ExtBinaryReader reader = new ExtBinaryReader(stream, ByteOrder.BigEndian, Encoding.UTF8))
            {
                string identifier = reader.ReadTerminatedString();
                DataBlockType type = (DataBlockType)reader.ReadByte();
                // Counts payload bytes only, not the identifier, type byte or size field.
                Int32 size = reader.ReadInt32();

                // A negative size, or one larger than what is left in the whole stream, is
                // rejected before anything is read. A child that runs past its parent's end is
                // caught later by the parent's own end check.
                if (size < 0 || size > stream.Length - stream.Position)
                    throw new IOException(string.Format("Failed to decode data block. Size of block \"{0}\" ({1} bytes) exceeds the remaining data.", identifier, size));

                // Absolute offset where this block's payload must end.
                Int64 position = stream.Position + size;
                DataBlock block;

                switch (type)
                {
                    case DataBlockType.Container:
                        {
                            ContainerDataBlock containerBlock = new ContainerDataBlock(identifier);

                            // Children are decoded until the payload end is reached, so a size of
                            // 0 gives an empty container.
                            while (stream.Position < position)
                                containerBlock.ChildBlocks.Add(Decode(stream));

                            block = containerBlock;
                            break;
                        }
                    case DataBlockType.String:
                        {
                            string stringValue = reader.ReadFixedSizeString(size);
                            block = new StringDataBlock(identifier, stringValue);
                            break;
                        }
                    case DataBlockType.Int32:
                        {
                            // Reads four bytes whatever the declared size. A wrong size is caught
                            // by the check below.
                            Int32 int32Value = reader.ReadInt32();
                            block = new Int32DataBlock(identifier, int32Value);
                            break;
                        }
                    case DataBlockType.Int64:
                        {
                            Int64 int64Value = reader.ReadInt64();
                            block = new Int64DataBlock(identifier, int64Value);
                            break;
                        }
                    case DataBlockType.Binary:
                        {
                            byte[] binaryData = reader.ReadBytes(size);
                            block = new BinaryDataBlock(identifier, binaryData);
                            break;
                        }
                    default:
                        {
                            throw new IOException(string.Format("Failed to decode data block. Unknown block type \"{0}\".", type.ToString()));
                        }
                }

                // Rejects any block whose reader consumed a different byte count than declared.
                // For example, an Int32 block declaring 8 bytes stops 4 bytes short, and the
                // message reports 8 + (p+4) − (p+8) = 4.
                if (stream.Position != position)
                    throw new IOException(string.Format("Failed to decode data block. Size of block \"{0}\" is expected to be {1} bytes, but is actually {2} bytes.", identifier, size, size + stream.Position - position));

                return block;
            }
        }

        /// <summary>
        /// Writes this block, header included, at the stream's position. The stream must support
        /// seeking, because the size field is patched after the payload is written.
        /// </summary>
        private void Encode(Stream stream)
        {
            using (ExtBinaryWriter writer = new ExtBinaryWriter(stream, ByteOrder.BigEndian, Encoding.UTF8))
            {
                writer.WriteTerminatedString(_identifier);
                writer.Write((byte)_type);
                writer.Write((Int32)0);     // blank block size, will fill in later
                var pos1 = stream.Position; // position where the actual data starts

                switch (_type)
                {
                    case DataBlockType.Container:
                        {
                            // Each child writes its own header and patches its own size, and all
                            // of those bytes count toward this container's size.
                            foreach (var childBlock in ((ContainerDataBlock)this).ChildBlocks)
                                childBlock.Encode(stream);

                            break;
                        }
                    case DataBlockType.String:
                        {
                            string stringValue = ((StringDataBlock)this).StringValue;

                            // A null string writes no bytes, so its block gets a size of 0.
                            if (stringValue != null)
                                writer.Write(Encoding.UTF8.GetBytes(stringValue));

                            break;
                        }
                    case DataBlockType.Int32:
                        {
                            writer.Write(((Int32DataBlock)this).Int32Value);
                            break;
                        }
                    case DataBlockType.Int64:
                        {
                            writer.Write(((Int64DataBlock)this).Int64Value);
                            break;
                        }
                    case DataBlockType.Binary:
                        {
                            byte[] binaryData = ((BinaryDataBlock)this).BinaryData;

                            if (binaryData != null)
                                writer.Write(binaryData);

                            break;
                        }
                    default:
                        {
                            throw new IOException(string.Format("Failed to encode data block. Unknown block type \"{0}\".", _type.ToString()));
                        }
                }

                // update the data size to include all child blocks etc
                var pos2 = stream.Position;
                // The placeholder is the 4 bytes just before pos1. For an Int64 block, pos2 − pos1
                // = 8 is written there. Seeking back to pos2 lets a parent container go on writing
                // after this block.
                stream.Seek(pos1 - 4, SeekOrigin.Begin);
                writer.Write((Int32)(pos2 - pos1));
                stream.Seek(pos2, SeekOrigin.Begin);
            }
        }

        /// <summary>
        /// Appends to result every block reached by following path from this block. Matching
        /// children are visited in list order.
        /// </summary>
        private void GetBlockList(string path, ref List<DataBlock> result)
        {
            // An empty path selects this block itself, which is how the recursion ends.
            if (string.IsNullOrEmpty(path))
            {
                result.Add(this);
                return;
            }

            string blockIdentifier;
            string remainingPath;
            int slashPos = path.IndexOf('/');

            if (slashPos != -1)
            {
                blockIdentifier = path.Substring(0, slashPos);
                remainingPath = path.Substring(slashPos + 1);
            }
            else
            {
                blockIdentifier = path;
                remainingPath = string.Empty;
            }

            // A "." segment stays on the current block. Any other segment can only match children
            // of a container, so a leaf with path left over yields nothing.
            if (blockIdentifier == ".")
                GetBlockList(remainingPath, ref result);
            else if (_type == DataBlockType.Container)
            {
                // check for index in square brackets
                int index = -1;
                int openBracket = blockIdentifier.LastIndexOf('[');
                int closeBracket = blockIdentifier.LastIndexOf(']');

                // A segment ending in [n] picks the n-th matching child, counted from zero. For
                // "interval[1]", openBracket is 8, the text "1" is parsed, and the identifier
                // becomes "interval". If the text fails to parse, the index falls back to -1, and
                // every child with the bare identifier matches.
                if (openBracket != -1 && closeBracket == blockIdentifier.Length - 1)
                {
                    if (!Int32.TryParse(blockIdentifier.Substring(openBracket + 1, blockIdentifier.Length - openBracket - 2), out index))
                        index = -1;

                    blockIdentifier = blockIdentifier.Substring(0, openBracket);
                }

                int currentIndex = 0;
                foreach (var childBlock in ((ContainerDataBlock)this).ChildBlocks)
                {
                    if (childBlock._identifier == blockIdentifier)
                    {
                        // With index -1, every match is followed. Otherwise only the match whose
                        // count equals index is followed, and the loop stops right after it.
                        if (index == -1 || currentIndex == index)
                            childBlock.GetBlockList(remainingPath, ref result);

                        if (index == currentIndex)
                            break;

                        currentIndex++;
                    }
                }
            }
        }

        /// <summary>
        /// Subclass constructors pass their matching type, which keeps the casts in Encode valid.
        /// </summary>
        protected DataBlock(string identifier, DataBlockType type)
        {
            _identifier = identifier;
            _type = type;
        }

        public string Identifier
        {
            get { return _identifier; }
        }

        public DataBlockType Type
        {
            get { return _type; }
        }

        /// <summary>
        /// Returns an unnamed root container holding each top-level block in the data, in order. An
        /// empty array gives an empty container, and malformed data throws IOException. Decoding
        /// the output of Encode() gives a root whose single child is the encoded block.
        /// </summary>
        public static ContainerDataBlock Decode(byte[] data)
        {
            ContainerDataBlock containerBlock = new ContainerDataBlock(string.Empty);

            using (MemoryStream stream = new MemoryStream(data))
            {
                while (stream.Position < stream.Length)
                    containerBlock.ChildBlocks.Add(Decode(stream));
            }

            return containerBlock;
        }

        /// <summary>
        /// Encodes this block itself, with its own identifier and header, not just its children.
        /// </summary>
        public byte[] Encode()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                Encode(stream);
                return stream.ToArray();
            }
        }

        public List<DataBlock> GetBlockList(string path)
        {
            List<DataBlock> result = new List<DataBlock>();
            GetBlockList(path, ref result);
            return result;
        }

        /// <summary>
        /// Returns the first block reached by path, or null when nothing matches.
        /// </summary>
        public DataBlock GetBlock(string path)
        {
            foreach (var block in GetBlockList(path))
                return block;

            return null;
        }

        /// <summary>
        /// Blocks of other types at the path are skipped rather than treated as errors.
        /// </summary>
        public List<string> GetStringList(string path)
        {
            List<string> result = new List<string>();

            foreach (var block in GetBlockList(path))
            {
                if (block.Type == DataBlockType.String)
                    result.Add(((StringDataBlock)block).StringValue);
            }

            return result;
        }

        /// <summary>
        /// The default applies only when no String block matches. A matching block whose value is
        /// null returns null.
        /// </summary>
        public string GetString(string path, string defaultValue = null)
        {
            foreach (var block in GetStringList(path))
                return block;

            return defaultValue;
        }

        public List<Int32> GetInt32List(string path)
        {
            List<Int32> result = new List<Int32>();

            foreach (var block in GetBlockList(path))
            {
                if (block.Type == DataBlockType.Int32)
                    result.Add(((Int32DataBlock)block).Int32Value);
            }

            return result;
        }

        /// <summary>
        /// Returns the first Int32 match, or defaultValue (-1 unless given) when none exists. A
        /// block of another type, even Int64, does not count.
        /// </summary>
        public Int32 GetInt32(string path, Int32 defaultValue = -1)
        {
            foreach (var block in GetInt32List(path))
                return block;

            return defaultValue;
        }

        public List<Int64> GetInt64List(string path)
        {
            List<Int64> result = new List<Int64>();

            foreach (var block in GetBlockList(path))
            {
                if (block.Type == DataBlockType.Int64)
                    result.Add(((Int64DataBlock)block).Int64Value);
            }

            return result;
        }

        /// <summary>
        /// Returns the first Int64 match, or defaultValue (-1 unless given). Int32 blocks at the
        /// same path are ignored.
        /// </summary>
        public Int64 GetInt64(string path, Int64 defaultValue = -1)
        {
            foreach (var block in GetInt64List(path))
                return block;

            return defaultValue;
        }

        public List<byte[]> GetBinaryDataList(string path)
        {
            List<byte[]> result = new List<byte[]>();

            foreach (var block in GetBlockList(path))
            {
                if (block.Type == DataBlockType.Binary)
                    result.Add(((BinaryDataBlock)block).BinaryData);
            }

            return result;
        }

        /// <summary>
        /// Returns the first Binary block's array, which may be null if that block holds none.
        /// defaultValue applies only when no Binary block matches.
        /// </summary>
        public byte[] GetBinaryData(string path, byte[] defaultValue = null)
        {
            foreach (var block in GetBinaryDataList(path))
                return block;

            return defaultValue;
        }
    }
}
