// Stand-in for MSjogren.ShellLink.ShellShortcut (COM IShellLink/IPersistFile, Windows only): the shortcut's fields kept as "Name=Wert" lines in a text file at the link path.
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace MSjogren.ShellLink
{
	public class ShellShortcut : IDisposable
	{
		private readonly string _LinkPath;

		public string Path { get; set; } = string.Empty;
		public string Arguments { get; set; } = string.Empty;
		public string Description { get; set; } = string.Empty;
		public string WorkingDirectory { get; set; } = string.Empty;
		public string IconPath { get; set; } = string.Empty;
		public int IconIndex { get; set; }
		public ProcessWindowStyle WindowStyle { get; set; } = ProcessWindowStyle.Normal;
		public Keys Hotkey { get; set; }

		/// <summary>
		/// Opens the shortcut at linkPath; an existing one is read.
		/// </summary>
		public ShellShortcut(string linkPath)
		{
			_LinkPath = linkPath;
			if (!File.Exists(linkPath)) return;
			foreach (string line in File.ReadAllLines(linkPath, Encoding.UTF8))
			{
				int eq = line.IndexOf('=');
				if (eq < 0) continue;
				string value = line.Substring(eq + 1);
				switch (line.Substring(0, eq))
				{
					case "Path": Path = value; break;
					case "Arguments": Arguments = value; break;
					case "Description": Description = value; break;
					case "WorkingDirectory": WorkingDirectory = value; break;
					case "IconPath": IconPath = value; break;
					case "IconIndex": IconIndex = int.Parse(value); break;
					case "WindowStyle": WindowStyle = (ProcessWindowStyle)Enum.Parse(typeof(ProcessWindowStyle), value); break;
					case "Hotkey": Hotkey = (Keys)Enum.Parse(typeof(Keys), value); break;
				}
			}
		}

		/// <summary>
		/// The icon of IconPath, else of the target; null when neither exists.
		/// </summary>
		public Icon Icon
		{
			get
			{
				string file = File.Exists(IconPath) ? IconPath : Path;
				try { return File.Exists(file) ? Icon.ExtractAssociatedIcon(file) : null; }
				catch (Exception) { return null; }
			}
		}

		public void Save()
		{
			File.WriteAllLines(_LinkPath, new[] { "[Shortcut]", "Path=" + Path, "Arguments=" + Arguments, "Description=" + Description,
				"WorkingDirectory=" + WorkingDirectory, "IconPath=" + IconPath, "IconIndex=" + IconIndex,
				"WindowStyle=" + WindowStyle, "Hotkey=" + Hotkey }, Encoding.UTF8);
		}

		public void Dispose() { }
	}
}
