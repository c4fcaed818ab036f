using System;
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;
using cyrivo.xpo;

namespace cyrivo.app.core
{
	/// <summary>
	/// Die Scheine einer Serie oder eines Patienten. Ein Schein gilt bis zum Tag vor der Verordnung seines
	/// Nachfolgers, des nächsten Scheins derselben Serie und Kasse.
	/// </summary>
	public abstract class ScheinProvider : CYRIVOCollection
	{
		protected ScheinProvider(Session session, CYRIVOObject theOwner, XPMemberInfo refProperty) : base(session, theOwner, refProperty) { }

		/// <summary>
		/// Ein neuer Schein der Serie (und damit ihres Patienten) mit seinem Verordnungsdatum, gespeichert.
		/// </summary>
		internal Schein AddNewSchein(DateTime verordnungDatum)
		{
			Schein schein = Factory.XPO.NewEO<Schein>(Session);
			schein.Serie = (Serie)Parent;
			schein.VerordnungDatum = verordnungDatum;
			Add(schein);
			schein.Save();
			return schein;
		}

		public Schein Nachfolgeschein(Schein schein)
		{
			Schein result = null;
			if (!schein.VerordnungDatum.HasValue)
				return null;
			foreach (Schein s in this)
			{
				if (s.Oid == schein.Oid || s.Serie != schein.Serie || !s.VerordnungDatum.HasValue || !Equals(s.VSTREditValue, schein.VSTREditValue))
					continue;
				if (s.VerordnungDatum > schein.VerordnungDatum && (result == null || s.VerordnungDatum < result.VerordnungDatum))
					result = s;
			}
			return result;
		}

		/// <summary>
		/// Ohne Nachfolger unbefristet (null).
		/// </summary>
		public DateTime? GueltigBisDatum(Schein schein)
		{
			Schein nachfolger = Nachfolgeschein(schein);
			return nachfolger == null ? (DateTime?)null : nachfolger.VerordnungDatum.Value.AddDays(-1);
		}
	}

	sealed class AnwenderScheinProvider : ScheinProvider
	{
		internal AnwenderScheinProvider(Session session, CYRIVOObject theOwner, XPMemberInfo refProperty) : base(session, theOwner, refProperty) { }
	}

	sealed class OfficeScheinProvider : ScheinProvider
	{
		internal OfficeScheinProvider(Session session, CYRIVOObject theOwner, XPMemberInfo refProperty) : base(session, theOwner, refProperty) { }
	}
}
