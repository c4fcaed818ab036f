using System;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.DB.Exceptions;
using cyrivo.xpo;

namespace cyrivo.app.core
{
	/// <summary>
	/// Generiert eine EAID (BuchungsNr.) anhand einer in der Datenbank abgespeicherten Sequenz.
	/// 
	/// Es wird für jede Instanz eine Verbindung zur Datenbank aufgebaut. 
	/// Die Hochzählen bei parallelen Zugriffen ist in sich Transaktions-gesichert. 
	/// Bei Long-Lasting-Loads dürfen nur einzelne kurzlebige Instanzen hiervon angelegt werden!
	/// 
	/// Bei Multi-User-Zugriffen bleiben die Nummern innerhalb des aktuellen Ladestands stabil.
	/// Da aber kein Connection-Management vorgesehen ist - sollten die Belegnummern 
	/// i.d.R. nur einzeln abgerufen werden.
	/// </summary>
	class EABuchungNrGenerator : IDisposable
	{
		readonly ExplicitUnitOfWork _EUOW; 
		EABuchungNrSequence _Sequence;
		int _AnwenderOid;

		public EABuchungNrGenerator(IDataLayer dataLayer, int anwenderOid)
		{
			// Each generator opens its own unit of work, so its counter changes commit apart from
			// the caller's session.
			_EUOW = new ExplicitUnitOfWork(dataLayer); 
			_AnwenderOid = anwenderOid;
		}

		void IDisposable.Dispose()
		{
			Close();
		}

		public int GetNextId()
		{
			int id;
			while (true)
			{
				try
				{
					if (_Sequence == null)
						_Sequence = pGenerateBuchungNr(_AnwenderOid, _EUOW);
				
					// The counter is read and raised, then flushed at once so the row locks
					// against parallel users.
					id = _Sequence.NextId;
					_Sequence.NextId++;

					_EUOW.FlushChanges();
				}
				catch (LockingException)
				{
					_Sequence = null;
					continue;
				}
				break;
			}
			return id;
		}

		public void Accept()
		{
			// Numbers handed out stay reserved only once Accept commits; Close without it discards
			// them.
			_EUOW.CommitChanges();
		}

		public void Close()
		{
			if (_EUOW != null)
				_EUOW.Dispose();
			_Sequence = null;
		}

		static EABuchungNrSequence pGenerateBuchungNr(int anwenderOid, Session session)
		{
			// The user's Oid is the row key, so each user has one counter. A missing row starts at
			// 1.
			var oid = session.GetObjectByKey<EABuchungNrSequence>(anwenderOid, true);
			if (oid == null)
				oid = new EABuchungNrSequence(session){AnwenderOid = anwenderOid, NextId=1};

			return oid;
		}

	}

	[Indices("AnwenderOid")]
	class EABuchungNrSequence : XPBaseObject
	{
		public EABuchungNrSequence(Session session)
			: base(session)
		{ }

		[Key]
		public int AnwenderOid 
		{
			get { return _AnwenderOid; }
			set { SetPropertyValue("AnwenderOid", ref _AnwenderOid, value); }
		}
		int _AnwenderOid;

		public int NextId
		{
			get { return _NextId; }
			set { SetPropertyValue("NextId", ref _NextId, value); }
		}
		int _NextId;
	}
}
