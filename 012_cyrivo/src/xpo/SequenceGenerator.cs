using System;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.DB.Exceptions;
using DevExpress.Xpo.Metadata;

namespace cyrivo.xpo
{
	/// <summary>
	/// Generiert eine gewünschte Anzahl von Sequenznummern. (Z.B.: für Objekt-ID, Lfd-Nr- oder Barcode-Generierung)
	/// Da die Sequenz-Nummern über Sessions-Grenzen hinweg gelten,
	/// kann zu unterschiedlichen Zeitpunkten immer wieder neu
	/// angefordert werden.
	/// </summary>
	/// <example>
	/// using(SequenceGenerator<Benutzer> generator = new SequenceGenerator<Benutzer>(session.DataLayer))	
	/// {
	///		long generatorID = generator.GetNextId();
	/// } 
	/// </example>
	public class SequenceGenerator<T>: IDisposable
	{
		public SequenceGenerator(IDataLayer dataLayer)
		{
			euow = new ExplicitUnitOfWork(dataLayer);
			classInfo = euow.GetClassInfo<T>();
		}

		ExplicitUnitOfWork euow;
		XPClassInfo classInfo;
		Sequence seq;

		public void Accept()
		{
			euow.CommitChanges();
		}

		//Get the next number to use
		public long GetNextId()
		{
			// On a locking conflict the cached row is dropped and reread, then the increment is
			// retried until it succeeds.
			while(true)
			{
				try
				{
					if(seq == null)
					{
						// The row key is the full class name, so each type has a single counter
						// shared by all generators.
						seq = (Sequence)euow.GetObjectByKey<Sequence>(classInfo.FullName, true);
						if(seq == null)
						{
							seq = new Sequence(euow);
							seq.TypeName = classInfo.FullName;
							// A type with no row yet starts at 1.
							seq.NextId = 1;
						}
					}
					long result = seq.NextId;
					seq.NextId++;
					// Flushing writes the increment immediately; it only becomes permanent after
					// Accept commits.
					euow.FlushChanges();// Saves changes to the in-memory store and DataBase
					return result;
				}
				catch(LockingException)
				{
					seq = null;
				}
			}
		}

		public void Close()
		{
			if(euow != null)
			{
				euow.Dispose();
			}
		}

		void IDisposable.Dispose()
		{
			Close();
		}
	}

	//One row in the Sequence table.
	internal class Sequence: XPBaseObject
	{
		public Sequence(Session session) : base(session) { }

		//The name of the sequence (should be set to the name of the class) 
		//Automatically makes the string field the primary key
		string typeName;
		[Key]
		public string TypeName
		{
			get { return typeName; }
			set { SetPropertyValue("TypeName", ref typeName, value); }
		}

		//Nummurs generated so far
		long nextId;
		public long NextId
		{
			get { return nextId; }
			set { SetPropertyValue("NextId", ref nextId, value); }
		}
	}
}
