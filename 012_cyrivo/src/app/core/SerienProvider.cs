using System.Collections.Generic;
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;
using cyrivo.security;
using cyrivo.xpo;

namespace cyrivo.app.core
{
	/// <summary>
	/// Die Serien eines Patienten, in der Reihenfolge ihrer Anlage.
	/// </summary>
	public abstract class SerienProvider : CYRIVOCollection
	{
		protected SerienProvider(Session session, CYRIVOObject theOwner, XPMemberInfo refProperty) : base(session, theOwner, refProperty) { }

		/// <summary>
		/// Eine neue Serie des Patienten für den angemeldeten Anwender, gespeichert.
		/// </summary>
		public Serie AddNewSerie()
		{
			Serie serie = Factory.XPO.NewEO<Serie>(Session);
			serie.Anwender = UserMinister.CurrentAnwender;
			Add(serie);
			serie.Save();
			return serie;
		}

		public SerienOrderInfo GetSerienInfo(Serie serie)
		{
			List<Serie> serien = new List<Serie>();
			foreach (Serie s in this)
				serien.Add(s);
			serien.Sort((a, b) => a.CreatedOn.CompareTo(b.CreatedOn));
			return new SerienOrderInfo(serie, serien.IndexOf(serie) + 1, serien.Count);
		}
	}

	sealed class AnwenderSerienProvider : SerienProvider
	{
		internal AnwenderSerienProvider(Session session, CYRIVOObject theOwner, XPMemberInfo refProperty) : base(session, theOwner, refProperty) { }
	}

	sealed class OfficeSerienProvider : SerienProvider
	{
		internal OfficeSerienProvider(Session session, CYRIVOObject theOwner, XPMemberInfo refProperty) : base(session, theOwner, refProperty) { }
	}

	/// <summary>
	/// Die wievielte Serie des Patienten eine Serie ist, z.B. "Serie 2 von 3".
	/// </summary>
	public sealed class SerienOrderInfo
	{
		internal SerienOrderInfo(Serie serie, int nummer, int anzahl)
		{
			Serie = serie;
			Nummer = nummer;
			Anzahl = anzahl;
		}

		public Serie Serie { get; }
		public int Nummer { get; }
		public int Anzahl { get; }

		public override string ToString()
		{
			return string.Format("Serie {0} von {1}", Nummer, Anzahl);
		}
	}
}
