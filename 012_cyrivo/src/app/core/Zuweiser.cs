/*
 * Each row points to an Anwender and to either an Arzt or a KrankenAnstalt. The display members
 * read through whichever of the two is set.
 */
using DevExpress.Xpo;
using cyrivo.xpo;

namespace cyrivo.app.core
{
	/// <summary>
	/// Ein Zuweiser eines Anwenders: ein Arzt oder eine Krankenanstalt, deren Angaben er weitergibt.
	/// </summary>
	public class Zuweiser : CYRIVOObject
	{
		protected Zuweiser(Session session) : base(session) { }

		[Association, Persistent("FK_Anwender")]
		public Anwender Anwender
		{
			get { return GetParent<Anwender>(); }
			set { SetParent<Anwender>(value); }
		}

		[Association, Persistent("FK_Arzt")]
		public Arzt Arzt
		{
			get { return GetParent<Arzt>(); }
			set { SetParent<Arzt>(value); }
		}

		[Association, Persistent("FK_KrankenAnstalt")]
		public KrankenAnstalt KrankenAnstalt
		{
			get { return GetParent<KrankenAnstalt>(); }
			set { SetParent<KrankenAnstalt>(value); }
		}

		private IZuweiser pZuweiser
		{
			// Arzt takes precedence when both are set; with neither set, the result is null.
			get { return (IZuweiser)Arzt ?? KrankenAnstalt; }
		}

		/// <summary>
		/// Without a referrer, the text members fall back to an empty string, while VPNr and FACH
		/// return null.
		/// </summary>
		public string FullName => pZuweiser?.FullName ?? "";
		public string Adresse => pZuweiser?.Adresse ?? "";
		public string Telefon => pZuweiser?.Telefon ?? "";
		public string VPNr => pZuweiser?.VPNr;
		public FACH FACH => pZuweiser?.FACH;

		public override string ToString()
		{
			return FullName;
		}
	}
}
