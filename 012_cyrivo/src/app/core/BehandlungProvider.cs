/*
 * Manages the treatments of one Serie as a child collection and keeps the rest of the application
 * informed. Its own CollectionChanged handler blocks a second treatment on the same date and the
 * removal of undeletable ones. After each add or remove it saves the Serie, then reports the
 * change to the cached documentation collection and through AppMsgDirektor. Once subscribed, it
 * answers the add, can-add, delete, can-delete and documentation messages keyed by its Serie's
 * Oid; for a new Serie, subscribing waits for the first save. The documentation assessment comes
 * from the option bags of the Serie, Patient and user, with a standard set by each subclass as the
 * last fallback.
 */
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;
using System;
using System.Collections.Generic;
using System.Linq;
using cyrivo.helper;
using cyrivo.repository;
using cyrivo.xpo;
using cyrivo.security;
using cyrivo.fso;

namespace cyrivo.app.core
{
    public abstract class BehandlungProvider : CYRIVOCollection, IAppMsgListener
    {
        /// <summary>
        /// Created on first request. Once it has rows, it also decides which assessment new
        /// treatments get.
        /// </summary>
        private XPCollBehInfo _CollBehDokInfo;
        /// <summary>
        /// Keeps Dispose from unsubscribing and disposing the cache a second time.
        /// </summary>
        private bool _Disposed = false;

        // CTORS
        //
        internal BehandlungProvider(Session session, CYRIVOObject theOwner, XPMemberInfo refProperty)
            : base(session, theOwner, refProperty)
        {
            pDelegateCollectionChanged();

            // das Abonnement kann nicht bei einer Behandlung einer neuen Serie vorgenommen werden!
            // Daher muss wir "umständlich" auf <Saved> der Serie gewartet werden!
            if (theOwner.IsNew)
            {
                // MsgSubscription throws for a new Serie, so subscribing has to wait until the
                // Serie has been saved once.
                theOwner.Saved += pSubscribeMsgDirektor;
            }
            else
            {
                AppMsgDirektor.App.SubscribeThis(this);
            }
        }

        private void pSubscribeMsgDirektor(object s, EventArgs e)
        {
            // Detaches first so that later saves don't subscribe again.
            Serie.Saved -= pSubscribeMsgDirektor;

            AppMsgDirektor.App.SubscribeThis(this);
        }

        // DISPOSE
        //
        protected override void Dispose(bool disposing)
        {
            // base.Dispose runs even if unsubscribing or disposing the cache throws.
            try
            {
                if (!_Disposed)
                {
                    AppMsgDirektor.App.UnSubscribeThis(this);

                    if (_CollBehDokInfo != null)
                    {
                        _CollBehDokInfo.Dispose();
                        _CollBehDokInfo = null;
                    }

                    _Disposed = true;
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        protected Serie Serie
        {
            // Null when the owner is not a Serie.
            get { return this.Parent as Serie; }
        }

        private void pDelegateCollectionChanged()
        {
            this.CollectionChanged += pOnCollectionChanged;
        }

        private void pOnBehandlungDatumChanged(BefundungBase behandlung)
        {
            pSendBehandlungChangedMsg(behandlung.Oid, BehandlungChanged.DatumChanged);
        }

        /// <summary>
        /// Updates the local documentation collection first, then the other listeners. Both get
        /// only the Oid, so this also works for a treatment that has been removed.
        /// </summary>
        private void pSendBehandlungChangedMsg(int behandlungOid, BehandlungChanged behandlungChangedType)
        {
            // Internes Handling
            //
            if (_CollBehDokInfo != null) { _CollBehDokInfo.OnChanged(behandlungOid, behandlungChangedType); }

            // Externes Handling
            //
            AppMsgDirektor.App.DistributeThisMsg(new AppMsgBehandlungChanged(Serie, behandlungOid, behandlungChangedType));
        }

        private void pAddNewBehandlung(AppMsgBehandlungAddNew msg)
        {
            msg.NewBehandlung = AddNewBehandlung(msg.BehandlungTag);
        }

        /// <summary>
        /// The Add runs through pOnCollectionChanged, which throws if the date is already taken and
        /// saves the Serie afterwards.
        /// </summary>
        public virtual Behandlung AddNewBehandlung(DateTime datumBehandlung)
        {
            Behandlung beh = Factory.XPO.NewEO<Behandlung>(Session);

            beh.Datum = datumBehandlung;
            beh.Assessment = pGetAssessmentOrDefault();

            Add(beh);

            return beh;
        }

        public virtual Behandlung AddFirstBehandlung(Schein schein)
        {
            Behandlung beh = Factory.XPO.NewEO<Behandlung>(Session);

            // AbgabeDatum must have a value; .Value throws otherwise.
            beh.Datum = schein.AbgabeDatum.Value;           
            beh.LeistungProvider.AddLeistung(schein);
            beh.Assessment = pGetAssessmentOrDefault();

            Add(beh);

            return beh;
        }

        public Behandlung AddNewBehandlungWithClonedLeistung(DateTime behandlungTag)
        {
            // Returns null when a treatment already exists at that DateTime. When no earlier
            // treatment exists, the newly added one stays in the collection without cloned
            // services, and null is returned.
            if (!CanAddBehandlung(behandlungTag))
            {
                return null;
            }

            Behandlung neueBeh = AddNewBehandlung(behandlungTag);
            Behandlung vorherigeBeh = GetBehandlungZuvor(neueBeh);

            if (vorherigeBeh == null) { return null; }

            CloneLeistungen(vorherigeBeh, neueBeh);
            vorherigeBeh.Anwender.FahrtProvider.CloneFahrt(neueBeh, vorherigeBeh.HBFahrt);

            // Saves once, after both services and trip have been cloned.
            neueBeh.Save();

            return neueBeh;
        }

        /// <summary>
        /// Copies each service of the source. The last kilometre service found is also passed to
        /// AddKmLeistungClone. A null source does nothing.
        /// </summary>
        public static void CloneLeistungen(Behandlung cloneFrom, Behandlung cloneTo)
        {
            if (cloneFrom != null)
            {
                Leistung kmLeistung = null;

                // Alle Leistungen werden in die Ziel-Behandlung geklont
                //
                foreach (Leistung leistung in cloneFrom.LeistungProvider)
                {
                    cloneTo.LeistungProvider.AddLeistungClone(leistung);

                    if (leistung.LPosEditValue.IsKm) { kmLeistung = leistung; }
                }

                if (kmLeistung != null)
                {
                    cloneTo.LeistungProvider.AddKmLeistungClone(kmLeistung);
                }
            }
        }

        public Behandlung GetBehandlungZuvor(Behandlung beh)
        {
            Behandlung vorher = null;
            // Starts at MinValue so that any earlier date can win. With treatments on the 3rd, 5th
            // and 9th and beh on the 8th, the 5th is returned. On equal dates the first one met is
            // kept. Treatments without a date compare false and are skipped.
            DateTime vorherAgg = DateTime.MinValue;

            foreach (Behandlung b in this)
            {
                if (b.Oid != beh.Oid)
                {
                    if (b.Datum < beh.Datum && b.Datum > vorherAgg)
                    {
                        vorherAgg = b.Datum.Value;
                        vorher = b;
                    }
                }
            }

            return vorher;
        }

        private void pCanAddBehandlung(AppMsgBehandlungCanAdd msg)
        {
            msg.AddingAllowed = CanAddBehandlung(msg.BehandlungTagToAdd);
        }

        public bool CanAddBehandlung(DateTime datumDerBehandlung)
        {
            // -1 is passed as the Oid to skip, so no saved treatment is exempt from the date
            // check.
            return IsUniqueBehandlung(-1, datumDerBehandlung);
        }

        /// <summary>
        /// The comparison includes the time of day. A treatment whose Datum is null never matches.
        /// </summary>
        public bool IsUniqueBehandlung(int behandlungOid, DateTime behTag)
        {
            foreach (Behandlung beh in this)
            {
                if (beh.Oid != behandlungOid)
                {
                    if (beh.Datum == behTag)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        public void AlleWieDiese(Behandlung template)
        {
            // Nothing to copy.
            if (template.LeistungProvider.Count == 0) { return; }

            Schein zugehoerigerSchein = null;

            // Check if this behandlung belongs to one Schein only!
            //
            foreach (Leistung l in template.LeistungProvider)
            {
                // A service with a Schein other than the one found first stops the method.
                if (l.Schein != null && zugehoerigerSchein != null && l.Schein != zugehoerigerSchein)
                {
                    // Services tied to two different Scheine make the template ambiguous, so no
                    // treatment is changed.
                    return;
                }
                else
                    if (zugehoerigerSchein == null && l.Schein != null)
                {
                    zugehoerigerSchein = l.Schein;
                }
            }

            // Without any Schein the window covers all dates, so every other treatment without
            // Faktura is overwritten.
            DateTime gueltigAb = DateTime.MinValue;
            DateTime? gueltigBis = DateTime.MaxValue;

            if (zugehoerigerSchein != null)
            {
                // VerordnungDatum must have a value; .Value throws otherwise.
                gueltigAb = zugehoerigerSchein.VerordnungDatum.Value;
                gueltigBis = zugehoerigerSchein.GueltigBisDatum;

                if (!gueltigBis.HasValue)
                {
                    gueltigBis = DateTime.MaxValue; // den perpetuierenden Stichtag des Vertrages sozusagen!
                }
            }

            SortedBehandlungen sBeh = new SortedBehandlungen(Serie.BehandlungProvider);

            for (int b = 0; b < sBeh.Count; b++)
            {
                Behandlung ziel = sBeh[b];

                // The template and any treatment with Faktura are left as they are. With a Schein
                // valid from the 1st to the 31st, a treatment on the 15th gets the template's
                // services and trip; one on the 2nd of the next month does not.
                if (ziel.Oid != template.Oid && !ziel.HasFaktura)
                {
                    if (ziel.Datum.Value.IsBetween(gueltigAb, gueltigBis.Value))
                    {
                        // Existing services are deleted first, so the template's services replace
                        // them rather than add to them.
                        ziel.LeistungProvider.Delete();

                        CloneLeistungen(template, ziel);
                        template.Anwender.FahrtProvider.CloneFahrt(ziel, template.HBFahrt);
                    }
                }
            }

            // Commit
            ((CYRIVOSession)Serie.Session).Save();
        }

        /// <summary>
        /// Transfers any LEistung (Treatment) to a Verordnung, which can be placed in a Schein.
        /// This behaviour is restricted to Leistungen (Treatments) without a Schein reference and
        /// no Faktura reference.
        /// </summary>
        /// <param name="vo">The Verordnung, that starts the "Treatment search".</param>
        internal void MapNakedLeistungenToVO(Verordnung vo)
        {
            if (vo.IsVP) { return; }

            DateTime beginDate;
            DateTime? endDate;

            // VerordnungDatum must have a value. A null GueltigBisDatum leaves the range open at
            // the end.
            beginDate = vo.Schein.VerordnungDatum.Value;
            endDate = vo.Schein.GueltigBisDatum;

            SortedBehandlungen ssBeh = new SortedBehandlungen(this);

            // In date order the loop can skip early treatments and stop at the first one after the
            // end date.
            for (int b = 0; b < ssBeh.Count; b++)
            {
                Behandlung ziel = ssBeh[b];

                if (ziel.Datum < beginDate) { continue; }
                if (endDate.HasValue && ziel.Datum > endDate.Value) { break; }

                foreach (Leistung l in ziel.LeistungProvider)
                {
                    // Only services with the same position, no Faktura and no Schein are assigned.
                    if (l.LPosEditValue.Equals(vo.LPosEditValue) && !l.HasFaktura && l.Schein == null)
                    {
                        // AnzahlOffen is read again before each assignment and ends the whole
                        // method at zero. Because treatments are visited in date order, earlier
                        // services are assigned first.
                        if (vo.Schein.AnzahlOffen(vo) == 0)
                        {
                            return;
                        }

                        l.ScheinEditValue = new ScheinEditValue(vo);
                    }
                }
            }
        }

        private void pDeleteBehandlung(AppMsgBehandlungDelete msg)
        {
            msg.DeletionSuccessful = DeleteBehandlung(msg.BehandlungToDelete);
        }

        public bool DeleteBehandlung(int behandlungOid)
        {
            // An unknown Oid throws instead of returning false.
            Behandlung beh = (Behandlung)Lookup(behandlungOid);

            if (beh == null)
            {
                throw new CYRIVOObjectException("Falscher Key!");
            }

            if (beh.IsDeletable)
            {
                var n = beh.LeistungProvider.Count;

                // Deletes backwards by index, so removing an item cannot shift the items that are
                // still to be deleted.
                for (int l = n - 1; l >= 0; l--)
                {
                    ((Leistung)beh.LeistungProvider[l]).Delete();
                }

                beh.Delete();
            }

            // The result reflects the object's state, so an undeletable treatment gives false.
            return beh.IsDeleted;
        }

        private void pCanDeleteBehandlung(AppMsgBehandlungCanDelete msg)
        {
            msg.DeletionAllowed = CanDeleteBehandlung(msg.BehandlungToDelete);
        }

        public virtual bool CanDeleteBehandlung(int behandlungOid)
        {
            // Unlike DeleteBehandlung, an unknown Oid gives false instead of throwing.
            Behandlung beh = (Behandlung)Lookup(behandlungOid);

            return beh != null
                ? beh.IsDeletable
                : false;
        }
        /// <summary>
        /// Exact DateTime match; the first match wins.
        /// </summary>
        public Behandlung GetBehandlung(DateTime behandlungTag)
        {
            foreach (Behandlung beh in this)
            {
                if (beh.Datum == behandlungTag)
                {
                    return beh;
                }
            }

            return null;
        }

        /// <summary>
        /// DateTime.Today is midnight, so this finds only treatments stored with a zero time of
        /// day.
        /// </summary>
        public Behandlung GetBehandlungHeute()
        {
            return GetBehandlung(DateTime.Today);
        }

        public Abonnements MsgSubscription
        {
            get
            {
                if (this.Serie.IsNew)
                {
                    throw new InvalidOperationException("Neue Serie!"); // interne General Error
                }

                // Every subscription is keyed by Serie.Oid, which is also the Signation of
                // AppMsgBehandlungBase, so only messages for this Serie reach these handlers.
                Abonnements abosFuerUns = new Abonnements();

                abosFuerUns.AddAbonnement(new Abonnement(Serie.Oid, typeof(AppMsgBehandlungAddNew), new AppMsgForYou<AppMsgBehandlungAddNew>(pAddNewBehandlung)));
                abosFuerUns.AddAbonnement(new Abonnement(Serie.Oid, typeof(AppMsgBehandlungCanAdd), new AppMsgForYou<AppMsgBehandlungCanAdd>(pCanAddBehandlung)));
                abosFuerUns.AddAbonnement(new Abonnement(Serie.Oid, typeof(AppMsgBehandlungDelete), new AppMsgForYou<AppMsgBehandlungDelete>(pDeleteBehandlung)));
                abosFuerUns.AddAbonnement(new Abonnement(Serie.Oid, typeof(AppMsgBehandlungCanDelete), new AppMsgForYou<AppMsgBehandlungCanDelete>(pCanDeleteBehandlung)));

                abosFuerUns.AddAbonnement(new Abonnement(Serie.Oid, typeof(AppMsgBehandlungGetBehDokuInfo), new AppMsgForYou<AppMsgBehandlungGetBehDokuInfo>(pGetCollBehDokuInfo)));

                return abosFuerUns;
            }
        }

        private void pGetCollBehDokuInfo(AppMsgBehandlungGetBehDokuInfo msg)
        {
            msg.CollBehDokuInfo = GetCollBehDokuInfo();
        }

        protected virtual XPCollBehInfo GetCollBehDokuInfo()
        {
            // The collection is built on first request.
            if (_CollBehDokInfo == null)
            {
                _CollBehDokInfo = new XPCollBehInfo(Serie, pGetAssessmentOrDefault());
                return _CollBehDokInfo;
            }

            // While the collection has no rows, it is rebuilt if the preferred assessment has
            // changed. Once it has rows, its assessment is kept.
            if (_CollBehDokInfo.Count == 0)
            {
                var newAssessment = pGetAssessmentOrDefault();

                if (_CollBehDokInfo.Assessment.Oid != newAssessment.Oid)
                {
                    _CollBehDokInfo = new XPCollBehInfo(Serie, newAssessment);
                }
            }

            return _CollBehDokInfo;
        }

        protected abstract Assessment GetDefaultAssessment();

        /// <summary>
        /// Check in order of importance to put the defaultAssessment:
        ///  1. <see cref="BehInfo"/>
        ///  2. <see cref="Serie"/>
        ///  3. <see cref="Patient"/>
        ///  4. <see cref="User"/> in this order.
        /// </summary>
        private Assessment pGetAssessmentOrDefault()
        {
            // Once documentation rows exist, their assessment wins, so new treatments match the
            // existing columns.
            if (_CollBehDokInfo != null && _CollBehDokInfo.Count > 0)
            {
                return _CollBehDokInfo.Assessment;
            }

            Assessment assessment;

            // Each level plugs in a new option bag for the Serie's user and reads its stored Oid,
            // or -1 if none is set. pGetDokuAssessmentByOid turns non-positive or unknown Oids
            // into null, so the next level is tried.
            var defAssessm = (ROBDefaultDokuAssessm)Serie.Repository.OptionBagMinister.PlugIn(new ROBDefaultDokuAssessm(Serie.Anwender.UserID));

            // Serie
            assessment = pGetDokuAssessmentByOid(defAssessm.GetValue(-1));

            if (assessment != null) return assessment;

            // Patient
            defAssessm = (ROBDefaultDokuAssessm)Serie.Patient.Repository.OptionBagMinister.PlugIn(new ROBDefaultDokuAssessm(Serie.Anwender.UserID));
            assessment = pGetDokuAssessmentByOid(defAssessm.GetValue(-1));

            if (assessment != null) return assessment;

            // User
            defAssessm = (ROBDefaultDokuAssessm)Serie.Anwender.Repository.OptionBagMinister.PlugIn(new ROBDefaultDokuAssessm(Serie.Anwender.UserID));
            assessment = pGetDokuAssessmentByOid(defAssessm.GetValue(-1));

            if (assessment != null) return assessment;

            // User hat keinen Default => den Standard ziehen!
            return GetDefaultAssessment();
        }

        private Assessment pGetDokuAssessmentByOid(int oid)
        {
            // Non-positive Oids, including the -1 default, are not looked up.
            if (oid > 0)
            {
                Assessment assessment = Serie.Anwender.AssessmentMinister.ApplicableAssessments.GetAssessmentByKey(oid);

                if (assessment != null)
                {
                    return assessment;
                }
            }

            // Note: Nichts zu finden soll Null ausgeben!!
            //
            return null;
        }

        // CollectionChangedEventHandler

        private void pOnCollectionChanged(object s, XPCollectionChangedEventArgs e)
        {
            Serie serie = this.Serie;

            // Changes are ignored while the Serie is loading, deleted or disposed, so they trigger
            // no saves or messages.
            if (serie == null || serie.IsLoading || serie.IsDeleted || serie.Disposed)
            {
                return;
            }

            // Throwing in BeforeAdd stops the add. A treatment without Datum throws from .Value
            // instead.
            if (e.CollectionChangedType == XPCollectionChangedType.BeforeAdd)
            {
                if (!CanAddBehandlung(((Behandlung)e.ChangedObject).Datum.Value))
                {
                    throw new Exception("Behandlung nicht hinzufügbar!");
                }
            }
            else
                if (e.CollectionChangedType == XPCollectionChangedType.AfterAdd)
            {
                // The Serie is saved first. A treatment whose Oid is still below 1 after that gets
                // no date hook and no message.
                serie.Save();

                Behandlung hinzugefuegteBeh = (Behandlung)this[e.NewIndex];

                if (hinzugefuegteBeh.Oid < 1) { return;}

                // From now on, date changes of this treatment are reported as DatumChanged.
                hinzugefuegteBeh.OnDatumChanged = pOnBehandlungDatumChanged;

                pSendBehandlungChangedMsg(hinzugefuegteBeh.Oid, BehandlungChanged.Added);
            }
            else
                    if (e.CollectionChangedType == XPCollectionChangedType.BeforeRemove)
                    {
                        // Throwing in BeforeRemove stops removing a treatment that
                        // CanDeleteBehandlung refuses.
                        if (!CanDeleteBehandlung(((Behandlung)e.ChangedObject).Oid))
                        {
                            throw new Exception("Behandlung nicht löschbar!");
                        }
                    }
                    else
                        if (e.CollectionChangedType == XPCollectionChangedType.AfterRemove)
                    {
                        // The Oid is read before the Serie is saved, which records the removal.
                        int tempOid = ((Behandlung)e.ChangedObject).Oid;

                        serie.Save();

                        pSendBehandlungChangedMsg(tempOid, BehandlungChanged.Deleted);
                    }
        }
    }
    /// <summary>
    /// Falls back to the standard documentation assessment of the current Anwender from
    /// UserMinister, not the Serie's Anwender.
    /// </summary>
    sealed class AnwenderBehandlungProvider : BehandlungProvider
    {
        // CTORS
        //
        internal AnwenderBehandlungProvider(Session session, CYRIVOObject theOwner, XPMemberInfo refProperty)
            : base(session, theOwner, refProperty)
        { }

        protected override Assessment GetDefaultAssessment()
        {
            return UserMinister.CurrentAnwender.AssessmentMinister.ApplicableAssessments.GetStandardDokuAssessment();
        }
    }
    /// <summary>
    /// Falls back to the assessment with key 54 of the Serie's Anwender and hides the item columns
    /// from the documentation collection.
    /// </summary>
    sealed class OfficeBehandlungProvider : BehandlungProvider
    {
        // CTORS
        //
        internal OfficeBehandlungProvider(Session session, CYRIVOObject theOwner, XPMemberInfo refProperty)
            : base(session, theOwner, refProperty)
        { }

        protected override Assessment GetDefaultAssessment()
        {
            return Serie.Anwender.AssessmentMinister.ApplicableAssessments.GetAssessmentByKey(54); // Privat
        }

        protected override XPCollBehInfo GetCollBehDokuInfo()
        {
            XPCollBehInfo collBehInfo = base.GetCollBehDokuInfo();

            string displayableProperties = collBehInfo.DisplayableProperties;
            int countItems = collBehInfo.Assessment.Coll_AssessmentItem.Count;

            for (int i = 0; i < countItems; i++)
            {
                // Removes ";" plus each item's property name for orders 0 to count-1. With 2
                // items, the names for orders 0 and 1 are removed. The change is made on the
                // cached instance itself.
                displayableProperties = displayableProperties.Replace(";" + BehInfo.GetPropertyNameFromOrder(i), "");
            }

            collBehInfo.DisplayableProperties = displayableProperties;
            return collBehInfo;
        }
    }

    /// <summary>
    /// A snapshot of a provider's treatments, sorted by Datum in ascending order. Every treatment
    /// must have a Datum, or .Value throws while sorting. Later changes to the provider do not
    /// affect the list.
    /// </summary>
    class SortedBehandlungen : List<Behandlung>
    {
        public SortedBehandlungen(BehandlungProvider behProv)
        {
            foreach (Behandlung b in behProv)
            {
                this.Add(b);
            }

            this.Sort((beh1, beh2) => beh1.Datum.Value.CompareTo(beh2.Datum));
        }
    }
}
