/*
 * Immutable request describing which business objects to fetch: a type name, an Oid, a filter
 * criteria and a session, any of which may be absent. All the short constructors pass into the
 * four-argument one, with 0 and null as defaults.
 */
using System;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;

namespace cyrivo.xpo
{
	/// <summary>
	/// Was Factory.GetEOByCtorXPO liefern soll: ein Objekt nach Oid (Oid &gt; 0), ein neues
	/// (Oid = CYRIVOObject.NewCYRIVOOid), sonst die Objekte des Typs, gefiltert nach Criteria.
	/// </summary>
	public sealed class CtorXPO : ICloneable
	{
		public CtorXPO() : this(null, 0, null, null) { }
		public CtorXPO(int oid) : this(null, oid, null, null) { }
		public CtorXPO(Session session) : this(null, 0, null, session) { }
		public CtorXPO(int oid, Session session) : this(null, oid, null, session) { }
		public CtorXPO(CriteriaOperator criteria) : this(null, 0, criteria, null) { }
		public CtorXPO(string eoTypeName, int oid) : this(eoTypeName, oid, null, null) { }
		public CtorXPO(string eoTypeName, CriteriaOperator criteria) : this(eoTypeName, 0, criteria, null) { }
		public CtorXPO(string eoTypeName, int oid, CriteriaOperator criteria) : this(eoTypeName, oid, criteria, null) { }
		public CtorXPO(string eoTypeName, int oid, Session session) : this(eoTypeName, oid, null, session) { }
		/// <summary>
		/// Takes the Oid, criteria and session from the given request but replaces its type name; a
		/// null ctorXPO throws.
		/// </summary>
		public CtorXPO(string eoTypeName, CtorXPO ctorXPO) : this(eoTypeName, ctorXPO.OID, ctorXPO.Criteria, ctorXPO.Session) { }

		public CtorXPO(string eoTypeName, int oid, CriteriaOperator criteria, Session session)
		{
			EOTypeName = eoTypeName;
			OID = oid;
			Criteria = criteria;
			Session = session;
		}

		public string EOTypeName { get; }
		public int OID { get; }
		public CriteriaOperator Criteria { get; }
		public Session Session { get; }

		/// <summary>
		/// Makes a shallow copy, so the clone shares the same criteria and session references.
		/// </summary>
		public object Clone()
		{
			return new CtorXPO(EOTypeName, OID, Criteria, Session);
		}

		public override bool Equals(object obj)
		{
			CtorXPO other = obj as CtorXPO;
			if (other == null)
				return false;
			// Criteria are compared with object.Equals, which allows nulls; sessions must be the
			// same instance.
			return other.EOTypeName == EOTypeName && other.OID == OID && Equals(other.Criteria, Criteria) && other.Session == Session;
		}

		public override int GetHashCode()
		{
			// Hashes only the type name and OID, so requests that are equal under Equals still
			// hash alike. Requests that differ only in criteria or session simply collide.
			int hash = 17;
			hash = hash * 29 + cyrivo.helper.String.IfNull(EOTypeName).GetHashCode();
			hash = hash * 29 + OID;
			return hash;
		}

		public override string ToString()
		{
			return string.Format("{0}({1}) {2}", EOTypeName, OID, cyrivo.helper.String.IfNull(Criteria));
		}
	}
}
