using System;
using DevExpress.Xpo;
using DevExpress.Xpo.DB.Exceptions;

namespace cyrivo.app.core
{
	/// <summary>
	/// Rechnungs- und Stornonummern, je Anwender und Jahr fortlaufend und ohne Lücken: wie der
	/// EABuchungNrGenerator in einer eigenen ExplicitUnitOfWork gezogen und erst mit Accept vergeben.
	/// </summary>
	class EARechnNrGenerator : IDisposable
	{
		readonly ExplicitUnitOfWork _EUOW;
		readonly IEARechnNrSequence _Owner;
		readonly bool _Storno;
		EARechnNrSequence _Sequence;

		public EARechnNrGenerator(IDataLayer dataLayer, IEARechnNrSequence owner, bool storno = false)
		{
			_EUOW = new ExplicitUnitOfWork(dataLayer);
			_Owner = owner;
			_Storno = storno;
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
						_Sequence = GenerateRechnNr(_Owner, _EUOW, _Storno);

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
			_EUOW.CommitChanges();
		}

		public void Close()
		{
			if (_EUOW != null)
				_EUOW.Dispose();
			_Sequence = null;
		}

		/// <summary>
		/// Die Zeile des Nummernkreises; ihre NextId ist die Nummer, die als nächste vergeben wird. Ohne
		/// Session wird nur nachgesehen (eine neue Zeile beginnt bei 1).
		/// </summary>
		internal static EARechnNrSequence GenerateRechnNr(IEARechnNrSequence owner, Session session, bool storno)
		{
			if (session == null)
				session = new Session();
			string key = string.Format("{0}|{1}|{2}", owner.Anwender.Oid, DateTime.Today.Year, storno ? "Storno" : "Rechnung");
			var sequence = session.GetObjectByKey<EARechnNrSequence>(key, true);
			if (sequence == null)
				sequence = new EARechnNrSequence(session) { Nummernkreis = key, NextId = 1 };
			return sequence;
		}
	}

	class EARechnNrSequence : XPBaseObject
	{
		public EARechnNrSequence(Session session)
			: base(session)
		{ }

		[Key, Size(50)]
		public string Nummernkreis
		{
			get { return _Nummernkreis; }
			set { SetPropertyValue("Nummernkreis", ref _Nummernkreis, value); }
		}
		string _Nummernkreis;

		public int NextId
		{
			get { return _NextId; }
			set { SetPropertyValue("NextId", ref _NextId, value); }
		}
		int _NextId;
	}
}
