using System;

namespace cyrivo.fso
{
	public delegate void CopyMoveItemHandler(object sender, CopyMoveItemEventArgs e);
	public delegate void CopyMoveReplaceHandler(object sender, CopyMoveReplaceEventArgs e);
	public delegate void CopyMoveCompleteHandler(object sender, CopyMoveCompleteEventArgs e);
	public delegate void CopyMoveCancelHandler(object sender, CopyMoveCancelEventArgs e);
	public delegate void CopyMoveErrorHandler(object sender, CopyMoveErrorEventArgs e);

	/// <summary>
	/// Raised before an item is copied; Skip = true leaves it (a folder with its subtree) out.
	/// </summary>
	public class CopyMoveItemEventArgs : CopyMoveEventArgs
	{
		public bool Skip;

		internal CopyMoveItemEventArgs(string path, string pathdest, string name, long size, int index, enFileFolderItemType filefolderitemtype, bool skip)
			: base(path, pathdest, name, size, index, filefolderitemtype)
		{
			Skip = skip;
		}
	}

	/// <summary>
	/// Raised when the target exists; the handler answers with ReplaceMode, YesToAll keeps the answer for the rest of the copy.
	/// </summary>
	public class CopyMoveReplaceEventArgs : CopyMoveEventArgs
	{
		public enFileFolderReplaceMode ReplaceMode = enFileFolderReplaceMode.All;
		public bool YesToAll;

		internal CopyMoveReplaceEventArgs(string path, string pathdest, string name, long size, int index, enFileFolderItemType filefolderitemtype)
			: base(path, pathdest, name, size, index, filefolderitemtype) { }
	}

	public class CopyMoveCompleteEventArgs : CopyMoveEventArgs
	{
		private enFileFolderCopyMoveResult _FileFolderCopyMoveResult;

		internal CopyMoveCompleteEventArgs(string path, string pathdest, string name, long size, int index, enFileFolderItemType filefolderitemtype, enFileFolderCopyMoveResult ffcmresult)
			: base(path, pathdest, name, size, index, filefolderitemtype)
		{
			_FileFolderCopyMoveResult = ffcmresult;
		}

		public enFileFolderCopyMoveResult FileFolderCopyMoveResult { get { return _FileFolderCopyMoveResult; } }
	}

	public class CopyMoveErrorEventArgs : CopyMoveEventArgs
	{
		private enFileFolderOperationSucceed _FileFolderOperationSucceed;

		internal CopyMoveErrorEventArgs(string path, string pathdest, string name, long size, int index, enFileFolderOperationSucceed ffos, enFileFolderItemType filefolderitemtype)
			: base(path, pathdest, name, size, index, filefolderitemtype)
		{
			_FileFolderOperationSucceed = ffos;
		}

		public enFileFolderOperationSucceed FileFolderOperationSucceed { get { return _FileFolderOperationSucceed; } }
	}

	/// <summary>
	/// Asked after each copied item; Cancel = true stops the copy.
	/// </summary>
	public class CopyMoveCancelEventArgs : EventArgs
	{
		public bool Cancel;

		public CopyMoveCancelEventArgs(bool cancel) { Cancel = cancel; }
	}
}
