/*
 * Holds the Befunde of a Serie, or of a Patient in overview mode. For each Assessment it caches a
 * date-sorted SortedBefunde list and one XPCollBefundInfo built over that list. Adding or removing
 * a Befund saves the collection and broadcasts CYRIVOMsgBefundeChanged through
 * CYRIVOMsgDirektor.XPO. A provider of the other kind (serie versus overview) for the same patient
 * receives the message and reloads or removes the item, then updates its caches. For a Serie,
 * every cached assessment group is kept non-empty by creating a new Befund whenever the group
 * becomes empty.
 */
using System;
using System.Collections.Generic;
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;
using cyrivo.xpo;
using cyrivo.helper.list;

namespace cyrivo.app.core
{
    /// <summary>
    /// Eine Befundkollektion für eine Serie
    /// </summary>
    public class BefundProvider : CYRIVOCollection, IWWWMsgListener, IMsgListener
    {
        /// <summary>
        /// Lets Dispose unsubscribe and detach handlers only once.
        /// </summary>
        private bool _Disposed;
        /// <summary>
        /// Is true while this provider saves and broadcasts its own change, so pMsgForYou ignores
        /// messages arriving during that time.
        /// </summary>
        private bool _Busy;
        /// <summary>
        /// Holds one XPCollBefundInfo per assessment, created lazily by GetOrderedBefunde and
        /// reused afterwards.
        /// </summary>
        private readonly Dictionary<Assessment, XPCollBefundInfo> _GroupedBefunde;
        /// <summary>
        /// Holds the sorted lists per assessment, built on first request; add and remove helpers
        /// update only lists already present here.
        /// </summary>
        private readonly Dictionary<Assessment, SortedBefunde> _OrderedBefunde;


        internal BefundProvider(Session session, CYRIVOObject theOwner, XPMemberInfo refProperty) : base(session, theOwner, refProperty)
        {
            _GroupedBefunde = new Dictionary<Assessment, XPCollBefundInfo>();
            _OrderedBefunde = new Dictionary<Assessment, SortedBefunde>();
            // Both dictionaries exist before pInitialize subscribes, so handlers that run
            // afterwards always find them.
            pInitialize();
        }

        internal BefundProvider(XPCollection originalCollection, Patient theOwner) : base(originalCollection, theOwner)
        {
            _GroupedBefunde = new Dictionary<Assessment, XPCollBefundInfo>();
            _OrderedBefunde = new Dictionary<Assessment, SortedBefunde>();
            pInitialize();
        }

        /// <summary>
        /// Dispose reverses both of these registrations.
        /// </summary>
        private void pInitialize()
        {
            CYRIVOMsgDirektor.XPO.SubscribeThis(this);
            CollectionChanged += pCollectionChanged;
        }
        protected override void Dispose(bool disposing)
        {
            try
            {
                // Because of the flag, repeated Dispose calls unsubscribe only once. Base disposal
                // in finally still runs if unsubscribing throws.
                if (!_Disposed)
                {
                    CYRIVOMsgDirektor.XPO.UnSubscribeThis(this);
                    CollectionChanged -= pCollectionChanged;
                    _Disposed = true;
                    _OrderedBefunde.Clear();
                    _GroupedBefunde.Clear();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
        /// <summary>
        /// Die zugehörige Serie
        /// </summary>
        protected Serie Serie { get { return Parent as Serie; } }
        /// <summary>
        /// Ist Patientenbefund nicht Serienbefund
        /// </summary>
        protected Patient Patient { get { return Parent as Patient; } }
        /// <summary>
        /// Gibt an ob Patientenbefund nicht Serienbefund
        /// </summary>
        public bool IsOverView { get { return Patient != null; } }

        /// <summary>
        /// AfterAdd saves and broadcasts an Added message. BeforeRemove first updates the local
        /// caches, then broadcasts and saves, and finally refills an emptied Serie group.
        /// </summary>
        private void pCollectionChanged(object sender, XPCollectionChangedEventArgs e)
        {
            try
            {
                // Save and distribution may deliver messages back to this instance; the flag makes
                // pMsgForYou drop them.
                _Busy = true;
                if (e.CollectionChangedType == XPCollectionChangedType.AfterAdd)
                {
                    var newbefund = (Befund)this[e.NewIndex];
                    Save();
                    CYRIVOMsgDirektor.XPO.DistributeThisMsg(new CYRIVOMsgBefundeChanged(newbefund, Serie, BefundeChanged.Added, IsOverView));
                }
                else if (e.CollectionChangedType == XPCollectionChangedType.BeforeRemove)
                {
                    var deleted = (Befund) e.ChangedObject;
                    // The assessment is read before removal and saving, because
                    // pEnsureOrderedBefundeExists needs it once the Befund is gone.
                    Assessment assessment = deleted.Assessment;
                    pRemoveBefund(deleted);
                    CYRIVOMsgDirektor.XPO.DistributeThisMsg(new CYRIVOMsgBefundeChanged(deleted, Serie, BefundeChanged.Deleted, IsOverView));
                    Save();
                    pEnsureOrderedBefundeExists(assessment);
                }
            }
            finally
            {
                // Resets the flag even when Save or distribution throws, so later messages are not
                // ignored.
                _Busy = false;
            }
        }

        /// <summary>
        /// Erstellt einen neuen Serienbefund
        /// </summary>
        /// <param name="assessment"></param>
        /// <returns></returns>
        public Befund AddNewBefund(Assessment assessment)
        {
            // Only a Serie parent can create Befunde; an overview provider throws
            // InvalidOperationException here.
            if (!(Parent is Serie))
            {
                throw new InvalidOperationException("Keine Serie angegeben!");
            }
            var newbefund = Factory.XPO.NewEO<Befund>(Session);
            newbefund.Datum = DateTime.Now;
            newbefund.Assessment = assessment;
            // Add raises AfterAdd, so the Befund is saved and broadcast before the sorted list and
            // group learn of it.
            Add(newbefund);
            Serie.Save();
            // This is a no-op when no sorted list exists yet for the assessment.
            pAddNewBefundToSortedList(newbefund);
            var groupedBefund = pTryGetBefundInfo(assessment);
            // A group exists only if GetOrderedBefunde was already called for this assessment.
            if (groupedBefund != null)
                groupedBefund.OnChanged(newbefund, BefundeChanged.Added);
            return newbefund;
        }
        /// <summary>
        /// Löscht den Befund
        /// </summary>
        /// <param name="befund">Der zu löschender Befund</param>
        public void DeleteBefund(Befund befund)
        {
            // Cache updates and the Deleted broadcast run from pCollectionChanged when the removal
            // reaches this collection.
            befund.Delete();
        }

        private void pRemoveBefund(Befund befund)
        {
            pRemoveBefundFromSortedList(befund);
            pRefreshBefundInfo(befund, BefundeChanged.Deleted);
        }

        /// <summary>
        /// Gibt eine geordnete Kollektion von Befunden zurück welche alle den gleichen Assessment haben
        /// </summary>
        /// <param name="assessment"></param>
        /// <returns></returns>
        public XPCollBefundInfo GetOrderedBefunde(Assessment assessment)
        {
            // On the first call for an assessment, the list is built by matching FK_Assessment to
            // the assessment's Oid across the whole collection, then cached.
            SortedBefunde tmpSortedList;
            _OrderedBefunde.TryGetValue(assessment, out tmpSortedList);
            if (tmpSortedList == null)
            {
                tmpSortedList = new SortedBefunde(new SortedBefundeComparer());
                for (int i = 0; i < Count; i++)
                {
                    var befund = (Befund)this[i];
                    if (befund.FK_Assessment == assessment.Oid)
                    {
                        tmpSortedList.Add(befund);
                    }
                }
                if (tmpSortedList.Count == 0 && Parent is Serie)
                    tmpSortedList.Add(AddNewBefund(assessment));
                _OrderedBefunde.Add(assessment, tmpSortedList);
            }
            // Returns the existing group for the assessment, or creates one over this sorted list.
            return pGetBefundInfoFromGroupedBefunde(tmpSortedList, assessment);
        }

        private XPCollBefundInfo pGetBefundInfoFromGroupedBefunde(SortedBefunde sortedBefunde, Assessment assessment)
        {
            // Creates the XPCollBefundInfo only once per assessment; later calls return the same
            // instance.
            XPCollBefundInfo retVal = pTryGetBefundInfo(assessment);
            if (retVal == null)
            {
                retVal = new XPCollBefundInfo(sortedBefunde);
                _GroupedBefunde.Add(assessment, retVal);
            }
            return retVal;
        }

        /// <summary>
        /// Returns null when no group was built for the assessment.
        /// </summary>
        private XPCollBefundInfo pTryGetBefundInfo(Assessment assessment)
        {
            XPCollBefundInfo retVal;
            _GroupedBefunde.TryGetValue(assessment, out retVal);
            return retVal;
        }
        private void pAddNewBefundToSortedList(Befund newBefund)
        {
            SortedBefunde tmpSortedBefunde;
            _OrderedBefunde.TryGetValue(newBefund.Assessment, out tmpSortedBefunde);
            // The Contains check stops a duplicate when the same Befund arrives both through
            // AddNewBefund and through a message.
            if (tmpSortedBefunde != null && !tmpSortedBefunde.Contains(newBefund))
            {
                tmpSortedBefunde.Add(newBefund);
            }
        }

        private void pRemoveBefundFromSortedList(Befund deletedBefund)
        {
            SortedBefunde tmpSortedBefunde;
            _OrderedBefunde.TryGetValue(deletedBefund.Assessment, out tmpSortedBefunde);
            if (tmpSortedBefunde != null)
            {
                for (int i = 0; i < tmpSortedBefunde.Count; i++)
                {
                    // Matching is by Oid rather than by reference, so a Befund object taken from
                    // another provider's message also matches. Only the first match is removed.
                    if (deletedBefund.Oid == tmpSortedBefunde[i].Oid)
                    {
                        tmpSortedBefunde.RemoveAt(i);
                        return;
                    }
                }
            }
        }

        private void pEnsureOrderedBefundeExists(Assessment assessment)
        {
            SortedBefunde tmpSortedBefunde;
            _OrderedBefunde.TryGetValue(assessment, out tmpSortedBefunde);
            // Only a group that is already cached, empty, and owned by a Serie gets a replacement
            // Befund.
            if (tmpSortedBefunde != null && tmpSortedBefunde.Count == 0 && Parent is Serie)
                AddNewBefund(assessment);
        }

        Abonnements IMsgListener.MsgSubscription
        {
            get
            {
                var retVal = new Abonnements();
                int id;
                // The subscription key is a patient Oid, the same value CYRIVOMsgBefundeChanged
                // returns as Signation. An overview uses its Patient parent's Oid; a serie uses
                // its Serie's patient.
                if (IsOverView)
                {
                    id = Parent.Oid;

                }
                else
                {
                    id = Serie.Patient.Oid;
                }
                retVal.AddAbonnement(new Abonnement(id, typeof(CYRIVOMsgBefundeChanged), new CYRIVOMsgForYou<CYRIVOMsgBefundeChanged>(pMsgForYou)));
                return retVal;
            }
        }
        private void pMsgForYou(CYRIVOMsgBefundeChanged msg)
        {
            // Messages sent by a provider of the same kind are skipped, so a serie provider reacts
            // only to overview providers and the other way round.
            if (_Busy || msg.IsOverView == IsOverView) return;
            Befund befund = Lookup(msg.Befund.Oid) as Befund;
            switch (msg.BefundeChanged)
            {
                case BefundeChanged.Added:
                    // If the Befund is already loaded, nothing changes. Otherwise the collection
                    // is reloaded, and the handler stops if the Befund still cannot be found.
                    if (befund != null) return;
                    LoadingEnabled = true;
                    Reload();
                    befund = (Befund)Lookup(msg.Befund.Oid);
                    if (befund == null) return;
                    pAddNewBefundToSortedList(befund);
                    pRefreshBefundInfo(befund, msg.BefundeChanged);
                    break;
                case BefundeChanged.Deleted:
                    // Remove raises BeforeRemove, which also updates the caches. The next two
                    // calls cover a Befund that was not in this collection.
                    if (befund != null)
                        Remove(befund);
                    pRemoveBefundFromSortedList(msg.Befund);
                    pRefreshBefundInfo(msg.Befund, msg.BefundeChanged);
                    break;
                default:
                    // Other change kinds are only forwarded to the group; a null befund is ignored
                    // by pRefreshBefundInfo.
                    pRefreshBefundInfo(befund, msg.BefundeChanged);
                    break;
            }
        }

        private void pRefreshBefundInfo(Befund befund, BefundeChanged changed)
        {
            // Does nothing when the befund is null or its assessment has no group yet.
            if (befund == null) return;
            XPCollBefundInfo groupedBefunde;
            _GroupedBefunde.TryGetValue(befund.Assessment, out groupedBefunde);
            if (groupedBefunde == null) return;
            groupedBefunde.OnChanged(befund, changed);
        }
    }
    /// <summary>
    /// Die Message
    /// </summary>
    public class CYRIVOMsgBefundeChanged : CYRIVOMsgBase
    {
        /// <summary>
        /// Der geänderte Befund
        /// </summary>
        public readonly Befund Befund;
        /// <summary>
        /// Die Serie
        /// </summary>
        public readonly Serie Serie;
        /// <summary>
        /// Der Messagetype
        /// </summary>
        public readonly BefundeChanged BefundeChanged;
        /// <summary>
        /// Ob es sich um den Übersichtsbefund handelt
        /// </summary>
        public readonly bool IsOverView;
        /// <summary>
        /// The serie is null when an overview provider sends the message.
        /// </summary>
        internal CYRIVOMsgBefundeChanged(Befund befund, Serie serie, BefundeChanged changed, bool isOverView)
        {
            Befund = befund;
            Serie = serie;
            BefundeChanged = changed;
            IsOverView = isOverView;
        }

        /// <summary>
        /// Die Signatur
        /// </summary>
        public override object Signation
        {
            // This key is what BefundProvider compares with its subscription id, the patient Oid.
            get { return Befund.Patient.Oid; }
        }
    }
}
