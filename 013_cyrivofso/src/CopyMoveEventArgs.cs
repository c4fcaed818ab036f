/*
 * Holds read-only details of one file or folder item: source and destination directories, the item
 * name, its size, its index and its item type, with full paths built by joining a directory and
 * the name.
 */
#region

using System;

#endregion

namespace cyrivo.fso {
    public abstract class CopyMoveEventArgs : EventArgs {
        private string _name;
        private string _path;
        private string _pathdest;

        private long _Size;
        private int _Index;
        private enFileFolderItemType _FileFolderItemType;

        /// <summary>
        /// Because the constructor is internal, only types in this assembly can derive from this
        /// abstract class; each field is set here once and only read afterwards.
        /// </summary>
        internal CopyMoveEventArgs(string path, string pathdest, string name, long size, int index, enFileFolderItemType filefolderitemtype) {
            _name = name;
            _path = path;
            _pathdest = pathdest;
            _FileFolderItemType = filefolderitemtype;
            _Index = index;
            _Size = size;
        }

        public string Path {
            get { return _path; }
        }
        public string PathDest {
            get { return _pathdest; }
        }
        public string Name {
            get { return _name; }
        }
        public string FullPath {
            // For example, Path "C:\a" and Name "b.txt" give "C:\a\b.txt" on Windows.
            get { return _path + System.IO.Path.DirectorySeparatorChar + _name; }
        }
        public string FullPathDest {
            // Joins the destination directory with the same item name, in the same way as
            // FullPath.
            get { return _pathdest + System.IO.Path.DirectorySeparatorChar + _name; }
        }
        public enFileFolderItemType FileFolderItemType {
            get { return _FileFolderItemType; }
        }

        public long Size {
            get { return _Size; }
        }

        public int Index {
            get { return _Index; }
        }
    }
}
