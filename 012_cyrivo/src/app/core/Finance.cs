/*
 * Writes a fiscal journal entry for a business transaction and numbers it per Anwender.
 * FiskalJournalWriter's constructor validates the transaction, fills a new EAFiskalJournal in a
 * fresh session and draws the next journal number from KRLNrGenerator. Accept commits the journal
 * first and the number sequence second, and Dispose marks an unsaved journal non-persistable.
 * KRLNrGenerator keeps one EAKRLNrSequence row per Anwender in a separate explicit unit of work,
 * increments it under a lock and retries after locking conflicts.
 */
using System;
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;
using cyrivo.xpo;
using cyrivo.fso;

namespace cyrivo.app.core
{
    /// <summary>
    /// Call order: construct, optionally Accept to save, then Dispose.
    /// </summary>
    internal sealed class FiskalJournalWriter : IDisposable
    {
        private EAFiskalJournal _Journal;
        private KRLNrGenerator _KRLNrGenerator;

        #region Constructor

        public FiskalJournalWriter(IEABusiness business)
        {
            _Journal = Factory.XPO.NewEO<EAFiskalJournal>(new CYRIVOSession());

            #region Anwender

            _Journal.Anwender = business.Anwender;
            // First letter of the last name followed by first letter of the first name; for
            // example, a Nachname starting with B and a Vorname with A give "BA". An empty name
            // makes Substring throw.
            _Journal.ShortName = business.Anwender.Person.Nachname.Substring(0, 1) +
                                  business.Anwender.Person.Vorname.Substring(0, 1);

            #endregion

            #region Datum/Vorgang
            // Null and DateTime.MinValue both count as missing; this check runs after the Anwender
            // data is already on the new journal.
            if (business.Datum == null || business.Datum == DateTime.MinValue)
                throw new InvalidOperationException("Datum darf nicht leer sein!");

            _Journal.Datum = business.Datum;
            // Whitespace-only values count as empty.
            if (cyrivo.helper.String.IfNull(business.Vorgang).Trim() == "" ||
                cyrivo.helper.String.IfNull(business.Beleg).Trim() == "")
                throw new InvalidOperationException("Vorgang oder Beleg ist leer!");

            _Journal.Vorgang = business.Vorgang;
            _Journal.Beleg = business.Beleg;
            #endregion

            #region Personalien

            _Journal.PatientNr = business.PatientNr;
            _Journal.FormatedRechnNr = business.FormatedRechnNr;
            _Journal.Belegerteilung = business.Belegerteilung;
            _Journal.Buchungskreis = business.Buchungskreis;
            _Journal.BuchungNr = business.BuchungNr;
            #endregion

            // A null total leaves the journal's own default untouched.
            if (business.GesamtBetrag != null)
                _Journal.GesamtBetrag = business.GesamtBetrag;

            // The generator shares the journal session's data layer but works in its own unit of
            // work, so the number and the journal are committed separately.
            _KRLNrGenerator =
                new KRLNrGenerator(_Journal.Session.DataLayer, business.Anwender.Oid);
            // The number is drawn here, before Accept.
            _Journal.JournalNr = _KRLNrGenerator.GetNextId();
        }
        #endregion

        #region IDisposable

        /// <summary>
        /// A journal never committed is marked not persistable, and the generator is disposed in
        /// either case.
        /// </summary>
        public void Dispose()
        {
            if (_Journal != null)
            {
                if (_Journal.IsNew)
                {
                    _Journal.Persistable = false;
                }
                _Journal = null;
            }

            if (_KRLNrGenerator != null)
            {
                ((IDisposable)_KRLNrGenerator).Dispose();
            }
            _KRLNrGenerator = null;
        }

        #endregion

        #region Accept

        /// <summary>
        /// If the journal commit throws, the sequence increment is not committed. The handler is
        /// detached in finally, so repeated calls do not stack subscriptions.
        /// </summary>
        public void Accept()
        {
            var uow = (CYRIVOSession)_Journal.Session;
            try
            {
                uow.FailedCommitTransaction += pSessionFailedCommitTransaction;
                uow.CommitChanges();
                _KRLNrGenerator.Accept();
            }
            finally
            {
                uow.FailedCommitTransaction -= pSessionFailedCommitTransaction;
            }
        }

        private void pSessionFailedCommitTransaction(object sender, SessionOperationFailEventArgs e)
        {
        }

        #endregion
    }

    internal class KRLNrGenerator : IDisposable
    {
        private readonly ExplicitUnitOfWork _EUOW;
        private int _AnwenderOid;
        private EAKRLNrSequence _Sequence;

        #region Constructor
        public KRLNrGenerator(IDataLayer dataLayer, int anwenderOid)
        {
            _EUOW = new ExplicitUnitOfWork(dataLayer);
            _AnwenderOid = anwenderOid;
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// Explicit interface implementation, so callers dispose it through an IDisposable cast, as
        /// FiskalJournalWriter does.
        /// </summary>
        void IDisposable.Dispose()
        {
            this.Close();
        }
        #endregion

        #region GetNextID
        /// <summary>
        /// Gibt die nächste ID zurück.
        /// </summary>
        public int GetNextId()
        {
            int id;

            // Repeats until one read, increment and flush succeeds. The current NextId is returned
            // and the incremented value flushed, and on a LockingException the cached row is
            // dropped and reloaded. Example: a new Anwender gets 1 and leaves NextId at 2.
            while (true)
            {
                try
                {
                    if (_Sequence == null)
                    {
                        _Sequence = pGenerateBuchungNr(_AnwenderOid, _EUOW);
                    }
                    id = _Sequence.NextId;
                    _Sequence.NextId++;

                    //Lock. Dieser muss noch im ExplicitUOW bestätigt werden.
                    _EUOW.FlushChanges();
                }
                catch (DevExpress.Xpo.DB.Exceptions.LockingException)
                {
                    //Sollte es mehrere Prozesse geben, die gleichzeitig zugreifen werden sie
                    //auch mit eine Exception abgelehnt.
                    _Sequence = null;

                    //Wird als Datenbank-Fehler (Lock) gemeldet, und wird wiederholt berechnet
                    continue;
                }

                break;
            }
            return id;
        }

        #endregion

        #region Accept

        /// <summary>
        /// Commits the flushed increment; until then it exists only in the explicit unit of work.
        /// </summary>
        public void Accept()
        {
            _EUOW.CommitChanges();
        }

        #endregion

        #region Close

        /// <summary>
        /// Drops the cached row as well, so it is not reused after closing.
        /// </summary>
        public void Close()
        {
            if (_EUOW != null)
                _EUOW.Dispose();
            _Sequence = null;
        }

        #endregion

        /// <summary>
        /// Loads the row keyed by the Anwender Oid directly from the database, bypassing the
        /// session cache, and creates one starting at 1 when none exists.
        /// </summary>
        private static EAKRLNrSequence pGenerateBuchungNr(int anwenderOid, Session session)
        {
            var obj = session.GetObjectByKey<EAKRLNrSequence>(anwenderOid, true);
            if (obj == null)
            {
                obj = new EAKRLNrSequence(session) { AnwenderOid = anwenderOid, NextId = 1, };
            }
            return obj;
        }
    }

    /// <summary>
    /// One row per Anwender: AnwenderOid is the key and NextId the next number to hand out.
    /// </summary>
    [Indices("AnwenderOid")]
    internal class EAKRLNrSequence : XPBaseObject
    {
        private int _AnwenderOid;
        private int _NextId;

        public EAKRLNrSequence(Session session) : base(session) 
        { 
        }

        #region Properties

        [Key]
        public int AnwenderOid
        {
            get { return _AnwenderOid; }
            set { SetPropertyValue("AnwenderOid", ref _AnwenderOid, value); }
        }

        public int NextId
        {
            get { return _NextId; }
            set { SetPropertyValue("NextId", ref _NextId, value); }
        }

        #endregion
    }

}
