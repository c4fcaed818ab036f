/*
 * Models a health insurer as an Organisation stored in the parent's table, identified by an SVTID
 * that resolves through SVTList. The organisation name is copied from the SVT when a new record is
 * saved.
 */
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using cyrivo.helper;
using cyrivo.xpo;
using cyrivo.xpo.validation;

namespace cyrivo.app.core
{
	[MapInheritance(MapInheritanceType.ParentTable)]
	public class KrankenKasse : Organisation
	{
		protected KrankenKasse(Session session)
			: base(session)
		{
			pAddValidation();
		}

		private void pAddValidation()
		{
		}

		public override string OrganisationName
		{
			// Outside loading, assignments are ignored, so the name comes only from the database
			// or from OnSaving.
			set
			{
				if (IsLoading)
				{
					base.OrganisationName = value;
				}
			}
		}

		#region properties
		public int? SVTID
		{
			get { return GetValue<int?, SVTID>(); }
			internal set
			{
				// The insurer can be set only on a new object or while loading; later changes
				// throw.
				if (!IsLoading && !IsNew) throw new PrimeMinisterException("Die KK ist nicht änderbar");
				SetValue<SVTID>(value);
			}
		}

		/// <summary>
		/// A null SVTID becomes 0, which GetSVT answers with null.
		/// </summary>
		public SVT SVT { get { return SVTList.GetSVT(SVTID ?? 0); } }

		#endregion

		protected override void OnSaving()
		{
			if (IsNew)
			{
				base.OrganisationName = SVT.Name;
			}
			base.OnSaving();
		}
	}

	public class KtgKT : PropertyBaseString
	{
		protected KtgKT()
		{
		}
	}

	public class SVTID : PropertyBaseInt
	{
		protected SVTID()
		{
			AddValidation(typeof(ValidationIntMin).Name, 1);
		}
	}
}
