/*
 * Wraps a FolderBrowserDialog: ShowDialog copies Caption and the start folder into it just before
 * showing it, and Folder reads the selected path afterwards.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace cyrivo.fso
{
	/// <summary>
	/// Ordnerauswahl: beginnt bei InitialFolder, sonst bei DefaultFolder; Folder ist der gewählte Ordner.
	/// </summary>
	public class OpenFolderDialog : IDisposable
	{
		private FolderBrowserDialog _Dialog = new FolderBrowserDialog();

		public string Caption = string.Empty;
		public string InitialFolder = string.Empty;
		public string DefaultFolder = string.Empty;

		public string Folder => _Dialog.SelectedPath;

		public DialogResult ShowDialog(IWin32Window owner)
		{
			_Dialog.Description = Caption;
			// InitialFolder is used only if it exists on disk; DefaultFolder is taken as is,
			// without a check.
			_Dialog.SelectedPath = Directory.Exists(InitialFolder) ? InitialFolder : DefaultFolder;
			return _Dialog.ShowDialog(owner);
		}

		public void Dispose()
		{
			_Dialog.Dispose();
		}
	}
}
