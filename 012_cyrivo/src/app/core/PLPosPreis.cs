/*
 * Stores one dated price for a PLPos, with validation that requires at least 0.01. Whether it is
 * obsolete or current is decided by the owning PLPos, and ToString shows the price, with null
 * shown as 0.
 */
using System;
using System.Collections.Generic;
using cyrivo.repository;
using cyrivo.repository.session;
using cyrivo.helper.localize;
using cyrivo.xpo;
using DevExpress.Xpo;
using cyrivo.xpo.validation;

namespace cyrivo.app.core
{
	public class PLPosPreis : CYRIVOObject
	{
		protected PLPosPreis( Session session) : base(session)
		{
			// Registered directly on the property entry, with a custom message when no positive
			// price is set.
			this["Preis"].AddValidation( typeof(ValidationDecimalMin).Name, 0.01m).ErrorText= "Die Leistungsposition muss einen Preis haben";
		}

		[Association]
		[Persistent("FK_PLPos")]
		public PLPos PLPos
		{
			get { return GetParent<PLPos>(); }
			set { SetParent<PLPos>( value); }
		}

		public DateTime? Beginn
		{
			get { return GetValue<DateTime?, Beginn>(); }
			set { SetValue<Beginn>( value); }
		}

		public decimal? Preis
		{
			get { return GetValue<decimal?, Preis>(); }
			set { SetValue<Preis>( value); }
		}

		public bool Obsolet
		{
			get { return PLPos.PreisIsObsolet( this);}
		}

		public bool Aktuell
		{
			get { return PLPos.PreisIsAktuell( this);}
		}

		public override string ToString()
		{
			return Preis.GetValueOrDefault().ToString();
		}
	}
}
