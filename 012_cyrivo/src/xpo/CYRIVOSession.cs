using System;
using System.Collections;
using DevExpress.Xpo;
using cyrivo.xpo.validation;

namespace cyrivo.xpo
{
	/// <summary>
	/// Die Session der Anwendung: sammelt die Änderungen und schreibt sie mit Save in einem Zug.
	/// Saving meldet vorher, was geschrieben und gelöscht wird, Saved danach.
	/// </summary>
	public class CYRIVOSession : UnitOfWork
	{
		public CYRIVOSession() { }

		public CYRIVOSession(IDataLayer dataLayer) : base(dataLayer) { }

		public event EventHandler Saving;
		public event EventHandler Saved;

		public void Save()
		{
			pRemoveNotPersistable();
			Saving?.Invoke(this, new SessionSavingEventArgs(GetObjectsToSave(), GetObjectsToDelete()));
			CommitChanges();
			Saved?.Invoke(this, EventArgs.Empty);
		}

		public override void CommitChanges()
		{
			pRemoveNotPersistable();
			base.CommitChanges();
		}

		/// <summary>
		/// Neue Objekte, die nicht speicherbar sind (Prototypen, verworfene Entwürfe), schreibt die Session nie.
		/// </summary>
		private void pRemoveNotPersistable()
		{
			foreach (object o in GetObjectsToSave())
			{
				CYRIVOObject eo = o as CYRIVOObject;
				if (eo != null && eo.IsNew && !eo.Persistable)
					RemoveFromSaveList(eo);
			}
		}

		/// <summary>
		/// Ein Objekt, das über die Session gespeichert wird (z.B. der User), wird gleich geschrieben,
		/// mit allem, was die Session sonst zu speichern hat.
		/// </summary>
		public override void Save(object theObject)
		{
			base.Save(theObject);
			Save();
		}

		/// <summary>
		/// Alle zu speichernden Geschäftsobjekte sind gültig.
		/// </summary>
		public bool IsValid
		{
			get
			{
				foreach (object o in GetObjectsToSave())
				{
					CYRIVOObject eo = o as CYRIVOObject;
					if (eo != null && !eo.IsValid)
						return false;
				}
				return true;
			}
		}

		public ValidationErrorInfoList ErrorInfoList
		{
			get
			{
				ValidationErrorInfoList result = new ValidationErrorInfoList();
				foreach (object o in GetObjectsToSave())
				{
					CYRIVOObject eo = o as CYRIVOObject;
					if (eo != null)
						result.Merge(eo.ErrorInfoList);
				}
				return result;
			}
		}
	}

	/// <summary>
	/// Die Objekte, die CYRIVOSession.Save gleich schreibt und löscht.
	/// </summary>
	public class SessionSavingEventArgs : EventArgs
	{
		public SessionSavingEventArgs(ICollection objectsToSave, ICollection objectsToDelete)
		{
			ObjectsToSave = objectsToSave;
			ObjectsToDelete = objectsToDelete;
		}

		public ICollection ObjectsToSave { get; }
		public ICollection ObjectsToDelete { get; }
	}
}
