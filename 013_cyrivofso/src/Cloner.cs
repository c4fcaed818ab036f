using System.Reflection;

namespace cyrivo.fso
{
	/// <summary>
	/// Flache Kopie eines Objekts desselben (abgeleiteten) Typs.
	/// </summary>
	internal static class Cloner
	{
		private static readonly MethodInfo _MemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		internal static object Clone(object source)
		{
			return source == null ? null : _MemberwiseClone.Invoke(source, null);
		}
	}
}
