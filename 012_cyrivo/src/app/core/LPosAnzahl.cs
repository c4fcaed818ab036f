using System.Collections.Generic;

namespace cyrivo.app.core
{
	/// <summary>
	/// Merkt sich, wie oft eine Position bei einer Kasse zuletzt verordnet wurde, als Vorschlag für den
	/// nächsten Schein (solange das Programm läuft).
	/// </summary>
	public sealed class LPosAnzahl
	{
		private readonly Dictionary<string, int> _Anzahl = new Dictionary<string, int>();

		private LPosAnzahl() { }

		public static LPosAnzahl Watcher { get; } = new LPosAnzahl();

		public void ActualizeAnzahl(LPosEditValue lpos, VSTREditValue vstr, int anzahl)
		{
			lock (_Anzahl) _Anzahl[pKey(lpos, vstr)] = anzahl;
		}

		/// <summary>
		/// 0, wenn die Position bei dieser Kasse noch nicht verordnet wurde.
		/// </summary>
		public int RecentAnzahl(LPosEditValue lpos, VSTREditValue vstr)
		{
			int anzahl;
			lock (_Anzahl) return _Anzahl.TryGetValue(pKey(lpos, vstr), out anzahl) ? anzahl : 0;
		}

		private static string pKey(LPosEditValue lpos, VSTREditValue vstr)
		{
			return lpos.GetHashCode() + "|" + (vstr == null ? 0 : vstr.GetHashCode());
		}
	}
}
