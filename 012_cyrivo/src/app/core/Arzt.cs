/*
 * Wraps a Person as a doctor record. PersonDekorierer forwards the personal fields to the linked
 * Person, and the doctor adds a VPNr string and a FACHID that resolves through FACHList. Address
 * and phone are read from the Person's providers, and Zuweiser rows point back to the doctor
 * through an association.
 */
using System;
using DevExpress.Xpo;
using cyrivo.xpo;

namespace cyrivo.app.core
{
	public class Arzt : PersonDekorierer, IZuweiser, IAdressProvider, IKontaktProvider
	{
		protected Arzt(Session session)
			: base(session)
		{
		}

		#region properties

		/// <summary>
		/// The column holds six characters, the length of both strings GetDefaultVPNr returns.
		/// </summary>
		[Size(6)]
		public string VPNr
		{
			get { return GetValue<string, VPNr>(); }
			set { SetValue<VPNr>(value); }
		}

		public int? FACHID
		{
			get { return GetValue<int?, FACHID>(); }
			set { SetValue<FACHID>(value); }
		}

		#region IAdressProvider Members

		[NonPersistent]
		public string Adresse
		{
			// A non-empty Praxisadresse wins; otherwise the Person's WohnAdresse is used. Without
			// a Person the result is an empty string.
			get
			{
				if (Person == null) return "";
				Adresse myAdresse = Person.AdressProvider.GetAdresseOrNew(typeof(Praxisadresse).Name);
				if (myAdresse.IsEmpty == false) return myAdresse.FullAdresse;
				return Person.WohnAdresse.FullAdresse;
			}
		}

		#endregion



		#region IKontaktProvider Members

		[NonPersistent]
		public string Telefon
		{
			get
			{
				if (Person == null) return "";
				return helper.String.IfNull(Person.KontaktProvider.GetKontaktOrNew(typeof(Telefon).Name));
			}
		}
		#endregion

		[NonPersistent]
		public FACH FACH
		{
			// A null FACHID fails the lifted comparison, so null or anything below 1 yields null.
			// For example, FACHID 7 returns the cached FACH with ID 7, or null if there is none.
			get
			{
				if (FACHID > 0)
				{
					return FACHList.GetFACHbyID((int)FACHID);
				}
				else
				{
					return null;
				}
			}
			set
			{
				if (value != null)
				{
					FACHID = value.ID;
				}
				else
				{
					FACHID = null;
				}
			}
		}

		protected override IPerson IPerson { get { return Person; } }
		#endregion

		#region associations

		#region IZuweiser Members

		int IZuweiser.Oid { get { return Oid; } }

		#endregion

		/// <summary>
		/// Outside loading, assigning while a Person is already linked throws, so the parent can be
		/// set only once.
		/// </summary>
		[Association, Persistent("FK_Person")]
		public Person Person { get { return GetParent<Person>(); } set { if (IsLoading == false && Person != null) throw new CYRIVOObjectException("Bereits zugeordnet!"); SetParent<Person>(value); } }
		[Association(typeof(Zuweiser))]
		private CYRIVOCollection Coll_Zuweiser { get { return GetChildren(typeof(Zuweiser)); } }

		#endregion associations
	}


	public class VPNr : PropertyBaseStringNumeric
	{
		protected VPNr()
		{
			AddValidation(typeof(ValidationVPNr).Name);
		}

		/// <summary>
		/// Maps each known DefaultVPNr to its fixed number string; any other enum value throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public static string GetDefaultVPNr(DefaultVPNr defaultVPNr)
		{
			switch (defaultVPNr)
			{
				case DefaultVPNr.WahlarztOhneVPNr:
					return "401988";
				case DefaultVPNr.UnbekannteVPNr:
					return "402000";
				default:
					throw new ArgumentOutOfRangeException("defaultVPNr");
			}
		}
	}

	public class FACHID : PropertyBaseInt
	{
		public FACHID()
		{
		}
	}
}
