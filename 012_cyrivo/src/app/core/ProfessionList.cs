using System;
using System.Collections.Generic;
using cyrivo.xpo;

namespace cyrivo.app.core
{
	/// <summary>
	/// Alle Berufe, die die Factory in den Programmbibliotheken findet (ProfessionBase-Typen).
	/// </summary>
	public static class ProfessionList
	{
		private static List<IProfession> _Professions;

		public static List<IProfession> Professions
		{
			get
			{
				if (_Professions == null)
				{
					List<IProfession> professions = new List<IProfession>();
					foreach (Type type in Factory.XPO.FilterCYRIVOInterface(nameof(IProfession)))
						professions.Add((IProfession)Activator.CreateInstance(type, true));
					_Professions = professions;
				}
				return _Professions;
			}
		}

		/// <summary>
		/// Das Fachgebiet (FACH-Liste) des Berufs, über seinen FACHCode.
		/// </summary>
		public static FACH GetFACHbyProfession(IProfession profession)
		{
			ProfessionBase pb = profession as ProfessionBase;
			return pb == null ? null : FACHList.GetFACHbyCode(pb.FACHCode);
		}
	}
}
