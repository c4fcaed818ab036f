using System;
using System.Collections.Generic;
using DevExpress.Xpo;
using cyrivo.xpo;

namespace cyrivo.app.core
{
	/// <summary>
	/// Hängt sich in den Save-Vorgang bei der angegebenen XPSession und prüft alle zu speichernden Objecte, ob sie ein bestimmter Typ sind.
	/// Wenn ja, dann ruft er den Journalhandler mit dem Vorgang auf.
	/// Wird benutzt, um Leistungsbuchungen im Journal aufzunehmen.
	/// </summary>
	class KRLSessionWatchlist
	{
		public enum Vorgang
		{
			New,
			Changed,
			Deleted
		}

		Type _WatchedType;
		Action<Tuple<CYRIVOObject, Vorgang>> _JournalWriter;
		List<Tuple<CYRIVOObject, Vorgang>> _ObjectsToChange;  // Zwischenspeicher der zu schreibenden Objecte und ihrem Vorgang

		public KRLSessionWatchlist(CYRIVOSession session, Type watchedType, Action<Tuple<CYRIVOObject, Vorgang>> journalWriter)
		{
			_WatchedType = watchedType;
			_JournalWriter = journalWriter;
			session.Saving += pSessionSaving;
			session.Saved += pSessionSaved;
		}

		void pSessionSaving(object sender, EventArgs e)
		{
			var se = (SessionSavingEventArgs)e;
			// The list is rebuilt on every save, so only objects from this save are journaled.
			_ObjectsToChange = new List<Tuple<CYRIVOObject, Vorgang>>();
			foreach(var o in se.ObjectsToSave)
			{
				var po = o as CYRIVOObject;
				// Only the exact watched type matches; subclasses are ignored.
				if(po != null && _WatchedType.Equals(po.GetType()))
				{
					if (po.IsNew)
						_ObjectsToChange.Add(new Tuple<CYRIVOObject,Vorgang>(po,Vorgang.New));
					else if (po.IsDeleted)
						_ObjectsToChange.Add(new Tuple<CYRIVOObject, Vorgang>(po, Vorgang.Deleted));
					else
						_ObjectsToChange.Add(new Tuple<CYRIVOObject, Vorgang>(po, Vorgang.Changed));
				}
			}
			foreach (CYRIVOObject po in se.ObjectsToDelete)
			{
				if (_WatchedType.Equals(po.GetType()))
					if (!po.IsNew)
						_ObjectsToChange.Add(new Tuple<CYRIVOObject, Vorgang>(po, Vorgang.Deleted));
			}
		}

		/// <summary>
		/// Prüft nach erfolgtem Speichern für alle vorher erkannten Objecte, ob der Vorgang bereits erfolgt ist.
		/// Wenn ja, dann wird der JournalHandler aufgerufen.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void pSessionSaved(object sender, EventArgs e)
		{
			if (_ObjectsToChange != null)
			{
				foreach (var o in _ObjectsToChange)
				{
					switch (o.Item2)
					{
						case Vorgang.New:
							// Each action is journaled only if the save actually took effect: the
							// object is no longer new, no longer dirty, or now deleted.
							if (!o.Item1.IsNew)
								_JournalWriter(o);
							break;
						case Vorgang.Changed:
							if (!o.Item1.IsDirty)
								_JournalWriter(o);
							break;
						case Vorgang.Deleted:
							if (o.Item1.IsDeleted)
								_JournalWriter(o);
							break;
					}
				}
			}
			// The list is cleared even when nothing was recorded, so a later save never reuses
			// stale entries.
			_ObjectsToChange = null;
		}

	}
}
