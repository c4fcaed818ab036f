/*
 * Base for objects that stand in for a Person. The personal fields, the address and contact
 * providers and the full name are forwarded to the IPerson that the derived class returns. When
 * that IPerson is null, getters return defaults and setters do nothing, so a decorator without a
 * linked person can still be shown and edited.
 */
using System;
using cyrivo.xpo;
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;
using cyrivo.helper.list;
using cyrivo.helper;

namespace cyrivo.app.core
{
	#region dekorierer
	[NonPersistent]
	public abstract class PersonDekorierer : CYRIVOObject, IPerson, IAdressProvider, IKontaktProvider
	{
		#region constructor
		protected PersonDekorierer(Session session)
			: base(session)
		{
		}
		#endregion

		#region properties

		#region IPerson Members

		/// <summary>
		/// Null fallbacks differ by type: strings give an empty string, Geburtsdatum gives null,
		/// Geschlecht gives 0, and the two providers give null.
		/// </summary>
		[NonPersistent]
		public string Nachname { get { if (IPerson == null) return ""; return IPerson.Nachname; } set { if (IPerson == null) return; IPerson.Nachname = value; } }
		[NonPersistent]
		public string Vorname { get { if (IPerson == null) return ""; return IPerson.Vorname; } set { if (IPerson == null) return; IPerson.Vorname = value; } }
		[NonPersistent]
		public string TitelVorDemNamen { get { if (IPerson == null) return ""; return IPerson.TitelVorDemNamen; } set { if (IPerson == null) return; IPerson.TitelVorDemNamen = value; } }
		[NonPersistent]
		public string TitelNachDemNamen { get { if (IPerson == null) return ""; return IPerson.TitelNachDemNamen; } set { if (IPerson == null) return; IPerson.TitelNachDemNamen = value; } }
		[NonPersistent]
		public DateTime? Geburtsdatum { get { if (IPerson == null) return null; return IPerson.Geburtsdatum; } set { if (IPerson == null) return; IPerson.Geburtsdatum = value; } }
		[NonPersistent]
		public int? Geschlecht { get { if (IPerson == null) return 0; return IPerson.Geschlecht; } set { if (IPerson == null) return; IPerson.Geschlecht = value; } }
		[NonPersistent]
		public string Anrede { get { if (IPerson == null) return ""; return IPerson.Anrede; } set { if (IPerson == null) return; IPerson.Anrede = value; } }
		[NonPersistent]
		public string Beruf { get { if (IPerson == null) return ""; return IPerson.Beruf; } set { if (IPerson == null) return; IPerson.Beruf = value; } }
		[NonPersistent]
		public string Sport { get { if (IPerson == null) return ""; return IPerson.Sport; } set { if (IPerson == null) return; IPerson.Sport = value; } }
		[NonPersistent]
		public string Anmerkung { get { if (IPerson == null) return ""; return IPerson.Anmerkung; } set { if (IPerson == null) return; IPerson.Anmerkung = value; } }
		/// <summary>
		/// Reads FullName from the concrete Person, so it needs IPerson to be a Person instance.
		/// </summary>
		public string FullName { get { if (IPerson == null) return ""; return (IPerson as Person).FullName; } }

		#endregion
		#region IAdressProvider Members

		public AdressProvider AdressProvider { get { if (IPerson == null) return null; return IPerson.AdressProvider; } }

		#endregion
		#region IKontaktProvider Members

		public KontaktProvider KontaktProvider { get { if (IPerson == null) return null; return IPerson.KontaktProvider; } }

		#endregion

		/// <summary>
		/// Derived classes supply the wrapped person, as Arzt does with its Person association. It
		/// is read on every forwarded access and never stored here.
		/// </summary>
		protected abstract IPerson IPerson { get; }

		#endregion

		#region overrides

		/// <summary>
		/// Shows the forwarded full name, or an empty string when no person is linked.
		/// </summary>
		public override string ToString()
		{
			return FullName;
		}
		#endregion
	}
	#endregion
}
