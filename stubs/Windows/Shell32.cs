// Stand-in for the Windows shell calls (shell32.dll: SHFileOperation, SHGetFileInfo, the "properties" verb); no Windows shell here.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace WindowsShell
{
	public class Shell32
	{
		protected Shell32() { }

		public static class FileOperation
		{
			/// <summary>
			/// Moves a file or folder into the user's trash (freedesktop layout Trash/files + Trash/info); without
			/// allowundo it is deleted. With confirmation the user is asked first; "Nein" leaves the item and still
			/// reports true, as the shell does.
			/// </summary>
			public static bool MoveToRecycleBin(string path, bool allowundo, bool confirmation)
			{
				if (confirmation && MessageBox.Show("Soll \"" + path + "\" " + (allowundo ? "in den Papierkorb verschoben" : "endgültig gelöscht") + " werden?",
					"Löschen", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return true;
				try
				{
					bool isfolder = Directory.Exists(path);
					if (!allowundo)
					{
						if (isfolder) Directory.Delete(path, true); else File.Delete(path);
						return true;
					}
					string trash = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Trash");
					string target = Path.Combine(trash, "files", Path.GetFileName(path));
					for (int i = 2; File.Exists(target) || Directory.Exists(target); i++)
						target = Path.Combine(trash, "files", Path.GetFileName(path) + "." + i);
					Directory.CreateDirectory(Path.Combine(trash, "files"));
					Directory.CreateDirectory(Path.Combine(trash, "info"));
					if (isfolder) Directory.Move(path, target); else File.Move(path, target);
					File.WriteAllText(Path.Combine(trash, "info", Path.GetFileName(target) + ".trashinfo"),
						"[Trash Info]\nPath=" + path + "\nDeletionDate=" + DateTime.Now.ToString("s") + "\n");
					return true;
				}
				catch (Exception) { return false; }
			}
		}

		/// <summary>
		/// Type name as the German shell gives it for unknown types ("TXT-Datei", "Dateiordner") and the icon
		/// associated with the file.
		/// </summary>
		public static void SHGetFileInformation(string path, ref string type, ref Icon icon)
		{
			if (Directory.Exists(path)) { type = "Dateiordner"; return; }
			if (!File.Exists(path)) return;
			string ext = Path.GetExtension(path).TrimStart('.');
			type = ext.Length == 0 ? "Datei" : ext.ToUpperInvariant() + "-Datei";
			try { icon = Icon.ExtractAssociatedIcon(path); } catch (Exception) { icon = null; }
		}

		/// <summary>
		/// Value of SHGetFileInfo(SHGFI_EXETYPE) read from the file header: 0 for no program, low word "MZ"
		/// (DOS), "NE" (16 bit) or "PE" with the Windows version in the high word, 0 for console programs.
		/// </summary>
		protected static int GetExeTypeValue(string path)
		{
			try
			{
				using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
				{
					Stream stream = reader.BaseStream;
					if (stream.Length < 0x40 || reader.ReadUInt16() != 0x5A4D) return 0;
					stream.Position = 0x3C;
					int header = reader.ReadInt32();
					if (header <= 0 || header + 0x5E > stream.Length) return 0x5A4D;
					stream.Position = header;
					ushort signature = reader.ReadUInt16();
					if (signature == 0x454E) return 0x454E | (0x0300 << 16);
					if (signature != 0x4550) return 0x5A4D;
					stream.Position = header + 0x5C; // PE signature (4) + file header (20) + subsystem offset (68)
					return reader.ReadUInt16() == 3 ? 0x4550 : 0x4550 | (0x0400 << 16);
				}
			}
			catch (Exception) { return 0; }
		}

		/// <summary>
		/// Shows the item's properties in a window of its own and returns at once, as the shell's dialog does.
		/// </summary>
		protected static bool ShowPropertiesWindow(string path)
		{
			FileSystemInfo fsi = Directory.Exists(path) ? (FileSystemInfo)new DirectoryInfo(path) : new FileInfo(path);
			if (!fsi.Exists) return false;
			string type = string.Empty; Icon icon = null;
			SHGetFileInformation(path, ref type, ref icon);
			Form form = new Form { Text = "Eigenschaften von " + fsi.Name, Width = 420, Height = 220 };
			form.Controls.Add(new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill,
				Text = string.Join(Environment.NewLine, "Name: " + fsi.Name, "Typ: " + type, "Ort: " + Path.GetDirectoryName(fsi.FullName),
					"Größe: " + (fsi is FileInfo ? ((FileInfo)fsi).Length + " Bytes" : string.Empty),
					"Erstellt: " + fsi.CreationTime, "Geändert: " + fsi.LastWriteTime, "Attribute: " + fsi.Attributes) });
			form.Show();
			return true;
		}
	}
}
