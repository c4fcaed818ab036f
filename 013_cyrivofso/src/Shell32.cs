namespace cyrivo.fso
{
	/// <summary>
	/// Shell calls of this library; the Windows shell itself is WindowsShell.Shell32 (stand-in in stubs/Windows),
	/// here its answers become this library's types.
	/// </summary>
	internal class Shell32 : WindowsShell.Shell32
	{
		internal static bool SHGetExeType(string path, out ExecutableType type)
		{
			int value = GetExeTypeValue(path);
			switch (value & 0xFFFF)
			{
				case 0x5A4D: type = ExecutableType.DOS; break;
				case 0x454E: type = ExecutableType.Windows16; break;
				case 0x4550: type = (value >> 16) == 0 ? ExecutableType.Console32 : ExecutableType.Windows32; break;
				default: type = ExecutableType.Unknown; break;
			}
			return type != ExecutableType.Unknown;
		}

		internal static enFileFolderOperationSucceed ShowProperties(string path)
		{
			return ShowPropertiesWindow(path) ? enFileFolderOperationSucceed.Succeeded : enFileFolderOperationSucceed.FileOrDirNotFound;
		}
	}
}
