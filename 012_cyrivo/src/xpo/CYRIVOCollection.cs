using System.Collections;
using System.Collections.Generic;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;

namespace cyrivo.xpo
{
	/// <summary>
	/// Die Children eines CYRIVOObject (eine Assoziation) und Basis aller Provider: dirty und gültig,
	/// wenn es eines ihrer Objekte ist; Save speichert die Session des Parents.
	/// </summary>
	public class CYRIVOCollection : XPCollection
	{
		private readonly CYRIVOObject _Parent;

		public CYRIVOCollection(Session session, CYRIVOObject theOwner, XPMemberInfo refProperty) : base(session, theOwner, refProperty)
		{
			_Parent = theOwner;
		}

		/// <summary>
		/// Die Objekte einer anderen Collection (gefiltert geladen), dem Owner zugeordnet.
		/// </summary>
		public CYRIVOCollection(XPCollection originalCollection, CYRIVOObject theOwner) : base(originalCollection, null)
		{
			_Parent = theOwner;
		}

		public CYRIVOObject Parent
		{
			get { return _Parent; }
		}

		/// <summary>
		/// Das erste Objekt der Collection, bei 1:1-Zuordnungen das einzige.
		/// </summary>
		public object Object
		{
			get { return Count > 0 ? this[0] : null; }
		}

		public IList Objects
		{
			get { return CYRIVOObjects; }
		}

		public IList CYRIVOObjects
		{
			get
			{
				List<CYRIVOObject> result = new List<CYRIVOObject>();
				foreach (object o in this)
				{
					if (o is CYRIVOObject)
						result.Add((CYRIVOObject)o);
				}
				return result;
			}
		}

		/// <summary>
		/// Nur eine geladene Collection kann Änderungen haben.
		/// </summary>
		public bool IsDirty
		{
			get
			{
				if (!IsLoaded)
					return false;
				foreach (CYRIVOObject eo in CYRIVOObjects)
				{
					if (eo.IsDirty)
						return true;
				}
				return false;
			}
		}

		public bool IsValid
		{
			get
			{
				if (!IsLoaded)
					return true;
				foreach (CYRIVOObject eo in CYRIVOObjects)
				{
					if (!eo.IsValid)
						return false;
				}
				return true;
			}
		}

		public void AddRange(ICollection objects)
		{
			foreach (object o in objects)
			{
				Add(o);
			}
		}

		/// <summary>
		/// Nimmt alle Objekte aus der Collection (ohne sie zu löschen).
		/// </summary>
		public void Clear()
		{
			foreach (object o in this)
			{
				Remove(o);
			}
		}

		public void Save()
		{
			(Session as CYRIVOSession).Save();
		}

		/// <summary>
		/// Löscht alle Objekte der Collection.
		/// </summary>
		public void Delete()
		{
			foreach (CYRIVOObject eo in CYRIVOObjects)
			{
				eo.Delete();
			}
		}
	}
}
