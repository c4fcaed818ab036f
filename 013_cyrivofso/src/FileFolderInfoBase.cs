/*
 * Abstract base for a file or folder entry: index, item type, name, parent path, size, last write
 * time and an operation result that starts as Succeeded. Only this assembly can create and fill
 * entries, through the internal constructor and fields, while public properties expose them
 * read-only. Equals and GetHashCode both use FullPath, so they stay consistent.
 */
using System;
using System.IO;

namespace cyrivo.fso
{
    public abstract class FileFolderInfoBase
    {

        internal int _Index;

        internal enFileFolderItemType _Type;

        internal string _Name;

        internal string _Path;

        internal long _Size;

        internal DateTime _LastWriteTime;

        public int Index => _Index;

        public enFileFolderItemType Type => _Type;

        public string Name => _Name;

        public string Path => _Path;

        public long Size => _Size;

        public DateTime LastWriteTime => _LastWriteTime;

        public enFileFolderOperationSucceed FileFolderOperationSucceed => _FileFolderOperationSucceed;

        /// <summary>
        /// Joins Path and Name with the platform separator, e.g. Path "C:\data" and Name "a.txt"
        /// give "C:\data\a.txt".
        /// </summary>
        public string FullPath => Path + System.IO.Path.DirectorySeparatorChar + Name;

        internal enFileFolderOperationSucceed _FileFolderOperationSucceed = enFileFolderOperationSucceed.Succeeded;

        internal FileFolderInfoBase()
        {
        }

        public override string ToString()
        {
            return FullPath;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            var xObject = obj as FileFolderInfoBase;
            if (xObject == null)
                return false;
            // String == compares ordinally and case-sensitively, so paths differing only in letter
            // case are unequal.
            return xObject.FullPath == FullPath;
        }

        public override int GetHashCode()
        {
            return FullPath.GetHashCode();
        }

    }
}
