/*
 * Represents a persisted XPO object linked to Patient, Serie, Zuweiser, VPContract and AndereKK,
 * and holds Verordnung and EKVK child collections plus a Leistung collection. The slip counts as
 * VP whenever VPContract is set, and once any of its Verordnung has Faktura a VP slip is neither
 * editable nor deletable, which gates most setters. Edit-value properties turn UI selections into
 * parent references, and the VP-related ones also delete the slip's Leistung and Verordnung when
 * the contract changes. OnUnDoStackCreated attaches a date validator and a Verordnung collection
 * handler, and Dispose releases the validator. The counting methods compare each Verordnung's
 * prescribed Anzahl with the Leistung booked and invoiced for the same position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpo;
using cyrivo.xpo;
using cyrivo.helper.list;
using System.ComponentModel;
using System.Collections;

namespace cyrivo.app.core
{
    /// <summary>
    /// Each string in this XPO attribute defines its own index, so the three associations and SVTID
    /// are indexed separately.
    /// </summary>
    [Indices(new string[] { "Patient", "Serie", "Zuweiser", "SVTID" })]
    public class Schein :CYRIVOObject
    {

       // Orders Schein objects by AbgabeDatum for pGetDefaultAnzahl; a null object sorts after any
       // Schein.
       class ScheinComparer : IComparer
        {
            public int Compare(object x, object y)
            {
                if (x == null && y == null) return 0;

                if (x == null) return 1;
                else if( y == null) return -1;

                // The runtime types must be identical: two different Schein subclasses throw here
                // too, as does a Schein compared with another type.
                if (x.GetType() != y.GetType()) throw new ArgumentException("Ungültiger Vergleich");

                // A slip without AbgabeDatum takes the default DateTime value on either side, so
                // it sorts as the earliest.
                return ((Schein)x).AbgabeDatum.GetValueOrDefault().CompareTo(((Schein)y).AbgabeDatum.GetValueOrDefault());
            }

        }

        // Created in OnUnDoStackCreated and released and nulled in Dispose(true).
        ScheinDatumValidator _ScheinDatumValidator;

        // Guards Dispose(bool) so the validator release and base.Dispose run only once;
        // pCollVerordnungChanged checks it alongside the base Disposed flag.
        bool _Disposed = false;
        // Keeps BewilligungDatum and AbgabeDatum on a VP slip from falling before VerordnungDatum
        // by reacting to the owner's PropertyChanged events.
        class ScheinDatumValidator:IDisposable
        {
            Schein _Schein = null;
            public ScheinDatumValidator(Schein schein)
            {
                _Schein = schein;
                // The subscription lasts until Dispose detaches it; the validator holds the only
                // reference back to its Schein.
                _Schein.PropertyChanged += pPropertyChanged;
            }
            public void Dispose()
            {
                // The null check makes a second Dispose call a no-op.
                if(_Schein != null)
                {
                    _Schein.PropertyChanged -= pPropertyChanged;
                    _Schein = null;
                }
            }

            /// <summary>
            /// Re-entrancy guard: assigning a date inside the handler raises PropertyChanged again,
            /// and the nested call returns at once because this flag is set.
            /// </summary>
            bool _IsValidating = false;
            private void pPropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                // The dates are not adjusted while loading from the database, when VerordnungDatum
                // is unset, or for a slip without VPContract.
                if (_IsValidating || _Schein.IsLoading || _Schein["VerordnungDatum"] == null || _Schein.IsVP == false) return;

                try
                {
                    _IsValidating = true;

                    if (e.PropertyName == "VerordnungDatum" || e.PropertyName == "BewilligungDatum" || e.PropertyName == "AbgabeDatum")
                    {
                        // The lifted < operator yields false when either side is null, so a
                        // missing date is left null. Example: VerordnungDatum D and
                        // BewilligungDatum two days before D gives BewilligungDatum D; a null
                        // AbgabeDatum stays null.
                        if (_Schein.BewilligungDatum < _Schein.VerordnungDatum) _Schein.BewilligungDatum = _Schein.VerordnungDatum;
                        if (_Schein.AbgabeDatum < _Schein.VerordnungDatum) _Schein.AbgabeDatum = _Schein.VerordnungDatum;
                    }
                }
                finally
                {
                    // Resetting in finally keeps the validator from staying muted if a setter
                    // throws.
                    _IsValidating = false;
                }
            }
        }

        protected Schein(Session session) : base(session) { }

        // Runs the base setup first, then attaches the date validator and the Verordnung
        // collection handler that the editing rules depend on.
        protected override void OnUnDoStackCreated()
        {
            base.OnUnDoStackCreated();
            _ScheinDatumValidator = new ScheinDatumValidator(this);
            Coll_Verordnung.CollectionChanged += pCollVerordnungChanged;
        }



        // Only the first call does any work; base.Dispose sits in finally so base cleanup still
        // runs if releasing the validator throws, and the validator is released only when
        // disposing is true.
        protected override void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                try
                {
                    if (disposing)
                    {
                        if (_ScheinDatumValidator != null)
                        {
                            _ScheinDatumValidator.Dispose();
                            _ScheinDatumValidator = null;
                        }
                    }
                }
                finally
                {
                    _Disposed = true;
                    base.Dispose(disposing);
                }
            }
        }



        #region Persistente Properties

        // Only the Serie setter assigns this, copying Serie.Patient.
        [Association, Persistent("FK_Patient")]
        public Patient Patient
        {
            get { return GetParent<Patient>(); }
            private set {  SetParent<Patient>(value); }
        }

        [Association, Persistent("FK_Serie")]
        public Serie Serie
        {
            get { return GetParent<Serie>(); }
            internal set
            {
                // Outside loading, a non-editable slip ignores the assignment silently instead of
                // throwing.
                if (!IsLoading && !IsEditable) return;

                SetParent<Serie>(value);
                // Runs on every assignment, but pSetDefaultBSART only acts for new objects, so a
                // new slip gets its BSART defaults from the Serie's Anwender.
                pSetDefaultBSART();

                // While loading, Patient comes from its own column; otherwise it follows the
                // Serie: assigning Serie S sets Patient to S.Patient, and a null Serie clears
                // Patient.
                if (IsLoading) return;
                if (value == null)
                    Patient = null;
                else
                    Patient = value.Patient;
            }
        }

        [Association, Persistent("FK_Zuweiser")]
        public Zuweiser Zuweiser
        {
            get { return GetParent<Zuweiser>(); }
            // Same rule as Serie: ignored unless loading or editable.
            private set { if (!IsLoading && !IsEditable) return;
                          SetParent<Zuweiser>(value); }
        }

        [Association, Persistent("FK_VPContract")]
        public VPContract VPContract
        {
            get { return GetParent<VPContract>(); }
            private set { if (!IsLoading && !IsEditable) return;
                          SetParent<VPContract>(value); }
        }

        [Association, Persistent("FK_AndereKK")]
        public AndereKK AndereKK
        {
            get { return GetParent<AndereKK>(); }
            private set { if (!IsLoading && !IsEditable) return;
                          SetParent<AndereKK>(value); }
        }

        // As an Aggregated association, XPO treats these Verordnung as parts of the slip and
        // deletes them with it.
        [Association(typeof(Verordnung)), Aggregated]
        public CYRIVOCollection Coll_Verordnung
        {
            get { return GetChildren(typeof(Verordnung)); }
        }

        // Not aggregated; the VP-related setters clear these Leistung explicitly through
        // Coll_Leistung.Delete.
        [Association(typeof(Leistung))]
        public CYRIVOCollection Coll_Leistung
        {
            get { return GetChildren(typeof(Leistung)); }
        }

        // Read through the EKVK property, which treats the first element as the slip's only EKVK.
        [Association(typeof(EKVK)), Aggregated]
        internal CYRIVOCollection Coll_EKVK
        {
            get { return GetChildren(typeof(EKVK)); }
        }

        // Changed only through the VSTREditValue, SVTL and VPContractEditValue setters.
        [Persistent]
        public Nullable<int> SVTID
        {
            get { return GetValue<Nullable<int> , SVTID>(); }
            private set { SetValue<SVTID>(value); }
        }

        [Persistent]
        public Nullable<int> KATID
        {
            get { return GetValue<Nullable<int> , KATID>(); }
            private set { SetValue<KATID>(value); }
        }

        [Size(254)]
        public string Diagnose
        {
            get { return GetValue<string , Diagnose>(); }
            set { SetValue<Diagnose>(value); }
        }


        // The validator uses this as the lower bound for BewilligungDatum and AbgabeDatum on VP
        // slips, and contract lookups pass it as the reference date.
        public Nullable<DateTime> VerordnungDatum
        {
            get { return GetValue<Nullable<DateTime> , VerordnungDatum>(); }
            set { SetValue<VerordnungDatum>(value); }
        }

        public Nullable<DateTime> BewilligungDatum
        {
            get { return GetValue<Nullable<DateTime> , BewilligungDatum>(); }
            set { SetValue<BewilligungDatum>( value); }
        }

        // Approves every Verordnung except voExclude, but only when none of them is approved yet;
        // voExclude is ignored in both the check and the update, and a null voExclude excludes
        // nothing. Example: three unapproved Verordnung all become approved; if one is already
        // approved, nothing changes.
        internal void BewilligeAlle(Verordnung voExclude = null)
        {

            bool isSomeBewilligt = false;
            foreach (Verordnung vo in Coll_Verordnung)
            {
                if (!vo.Equals(voExclude))
                    isSomeBewilligt |= vo.Bewilligt;
            }

            if (!isSomeBewilligt)
            {
                foreach (Verordnung vo in Coll_Verordnung)
                {
                    if (!vo.Equals(voExclude))
                        vo.Bewilligt = true;
                }
            }

        }

        // With no approved Verordnung, including an empty collection, BewilligungDatum is cleared.
        internal void CheckCancelBewilligung()
        {
            bool isSomeBewilligt = false;
            foreach (Verordnung vo in Coll_Verordnung)
            {
                isSomeBewilligt |= vo.Bewilligt;
            }

            if (!isSomeBewilligt)
            {
                BewilligungDatum = null;
            }
        }




        [Persistent]
        public Nullable<DateTime> BSYSD
        {
            get { return GetValue<Nullable<DateTime> , BSYSD>(); }
            internal set { SetValue<BSYSD>(value); }
        }



        public Nullable<DateTime> AbgabeDatum
        {
            get { return GetValue<Nullable<DateTime> , AbgabeDatum>(); }
            set { SetValue<AbgabeDatum>(value); }
        }

        [Size(19)]
        public string BEWNR
        {
            get { return GetValue<string , BEWNR>(); }
            set { SetValue<BEWNR>(value); }
        }

        public Nullable<int> DIAKZ
        {
            get { return GetValue<Nullable<int> , DIAKZ>(); }
            set { SetValue<DIAKZ>(value); }
        }

        // BSART and GRUVU are always set together through BSARTEditValue.
        [Persistent]
        public Nullable<int> BSART
        {
            get { return GetValue<Nullable<int> , BSART>(); }
            private set { SetValue<BSART>(value); }
        }

        [Persistent]
        public Nullable<int> GRUVU
        {
            get { return GetValue<Nullable<int> , GRUVU>(); }
            private set { SetValue<GRUVU>(value); }
        }

	    #endregion

        #region INeedAuthorisation Members

        // Authorisation follows the Serie; a slip without a Serie is never authorised.
        public override bool UserIsAuthorised
        {
            get
            {
                return Serie != null && Serie.UserIsAuthorised;
            }
        }

        #endregion

        // Returns null without a Serie; pSetDefaultBSART relies on that check.
        public Anwender Anwender
        {
            get
            {
                if (Serie == null) return null;
                else return Serie.Anwender;
            }
        }

        // Both this and Nachfolgeschein are answered by the Serie's ScheinProvider, so a Serie
        // must be set.
        public Nullable<DateTime> GueltigBisDatum
        {
            get { return Serie.ScheinProvider.GueltigBisDatum(this); }
        }

        public Schein Nachfolgeschein
        {
            get { return Serie.ScheinProvider.Nachfolgeschein(this); }
        }

        // Builds one entry per Verordnung as Anzahl, open count clamped at 0 with Math.Max, and
        // ShortName, then removes each "(0)". Example: Anzahl 10 with 4 open gives "10(4)x A";
        // Anzahl 6 fully consumed gives "6x B". The delivery state and, if present, the approval
        // date follow, joined with two spaces.
        public string Summary
        {
            get
            {
                JoinList<string> posNames = new JoinList<string>();
                foreach (Verordnung vo in Coll_Verordnung)
                {
                    LPosEditValue lpos = vo.LPosEditValue;

                    posNames.Add(string.Format("{0}({1})x {2}", vo.Anzahl, Math.Max(0, vo.AnzahlOffen), lpos.ShortName));
                }

                JoinList<string> result = new JoinList<string>();
                result.Add(posNames.Join(", ").Replace("(0)", ""));
                if (AbgabeDatum.HasValue == false)
                    result.Add("Kein Behandlungschein abgegeben!");
                else
                    result.Add("Abgegeben: " + AbgabeDatum.Value.ToShortDateString());

                if (BewilligungDatum.HasValue) result.Add("Bewilligung: " + BewilligungDatum.Value.ToShortDateString());

                return result.Join("  ");
            }

        }

        #region VO Interface

        // Records changes to HV outside loading; IsDirty ORs it in and OnSaved clears it.
        bool _IsDirty = false;

        // Stored as FK_HV through a backing field and SetPropertyValue rather than GetParent, with
        // no association.
        [Persistent("FK_HV")]
        public Patient HV
        {
            get { return _HV; }
            private set
            {
                if (!IsLoading && !IsEditable) return;
                _IsDirty = !IsLoading;
                SetPropertyValue<Patient>("HV", ref _HV, value);
            }
        }

        Patient _HV;


        // The getter builds a new wrapper on each read and returns Empty after disposal.
        [NonPersistent]
        public PersonEditValue HVEditValue
        {
            get
            {
                if (Disposed) return PersonEditValue.Empty;
                return new PersonEditValue(HV);
            }
            set
            {

                // Null and Empty both clear HV; the event is raised only on the lookup path below.
                if (value == null || PersonEditValue.Empty.Equals(value))
                {
                    HV = null;
                    return;
                }
                // An equal Oid means the call has no effect: no lookup and no event.
                if (this.HV != null && this.HV.Oid == value.Oid)
                    return;

                // Resolves the Patient for the selected person in this object's Session; HV's own
                // setter may still ignore it when the slip is not editable.
                this.HV = Patient.GetPatientByPerson(Session, value.Oid);
                RaisePropertyChangedEvent("HVEditValue");
            }
        }

        // Same pattern as HVEditValue, but the Zuweiser is fetched directly by key in this
        // Session.
        [NonPersistent]
        public ZuweiserEditValue ZuweiserEditValue
        {
            get
            {
                if (Disposed) return ZuweiserEditValue.Empty;
                return new ZuweiserEditValue(Zuweiser);
            }
            set
            {

                if (value == null || ZuweiserEditValue.Empty.Equals(value))
                {
                    Zuweiser = null;
                    return;
                }
                if (this.Zuweiser != null && this.Zuweiser.Oid == value.Oid)
                    return;

                this.Zuweiser = Factory.XPO.GetEOByKey<Zuweiser>(Session, value.Oid);
                RaisePropertyChangedEvent("ZuweiserEditValue");
            }
        }

        // The getter returns a fresh VSTREditValue built from this slip, or null after disposal.
        [NonPersistent]
        public VSTREditValue VSTREditValue
        {
            get
            {
                if (Disposed) return null;
                return new VSTREditValue(this);
            }
            set
            {
                // Clearing the selection on a VP slip requires CanEditContract and deletes every
                // Leistung and Verordnung; a non-VP slip keeps both and only loses AndereKK, SVTID
                // and VPContract.
                if (value == null)
                {
                    if (IsVP)
                    {
                        if (!CanEditContract) return;
                        this.Coll_Leistung.Delete();
                        DeleteVerordnung();
                    }
                    AndereKK = null;
                    SVTID = null;
                    VPContract = null;

                    RaisePropertyChangedEvent("VOEditValue");
                    RaisePropertyChangedEvent("VSTREditValue");
                    return;
                }


                // Re-fetched by Oid so the reference belongs to this object's Session.
                if (value.AndereKK != null)
                    AndereKK = Factory.XPO.GetEOByKey<AndereKK>(Session, value.AndereKK.Oid);
                else
                    AndereKK = null;

                VPContract otherContract = null;

                if (value.SVT != null)
                {
                    // The contract is looked up for the chosen SVT at VerordnungDatum. If one
                    // exists and the contract cannot be edited, the setter returns here with
                    // AndereKK already reassigned.
                    otherContract = Anwender.VPContractProvider.GetSVTAContract(value.SVT.ID, VerordnungDatum);

                    if(otherContract != null)
                    {
                        if (!this.CanEditContract) return;
                    }

                    SVTID = value.SVT.ID;
                    
                }
                else
                {
                    SVTID = null;
                }

                // IsVP still reflects the old contract here, so leaving a VP slip deletes all
                // Leistung and Verordnung, while a non-VP slip keeps them even if it gains a
                // contract.
                if (IsVP)
                {
                    this.Coll_Leistung.Delete();
                    DeleteVerordnung();
                }

                // A chosen SVT with an SVTA contract makes the slip VP; one without a contract, or
                // no SVT, makes it non-VP.
                this.VPContract = otherContract;

                // Both events are raised so bindings to either edit value read the new state.
                RaisePropertyChangedEvent("VOEditValue");
                RaisePropertyChangedEvent("VSTREditValue");
            }
        }

        [NonPersistent]
        public SVT SVTL
        {
            get
            {
                if (Disposed) return null;

                // The lifted > comparison is false for a null SVTID, so null and values of 0 or
                // less yield no SVT.
                if (SVTID > 0)
                    return SVTList.GetSVT(SVTID.Value);
                return null;
            }
            set
            {
               
                    // Every change requires CanEditSVT, and AndereKK is cleared before any other
                    // step.
                    if (!CanEditSVT) return;
                    AndereKK = null;

                    if (value == null)
                    {

                        // On a VP slip, clearing goes through VPContractEditValue, which deletes
                        // Leistung and Verordnung and drops the contract but leaves SVTID set.
                        if (IsVP)
                        {
                            VPContractEditValue = null;
                        }
                        else
                            SVTID = null;
                        return;
                    }

                    var vpcNewSVTL = Anwender.VPContractProvider.GetSVTAContract(value.ID,VerordnungDatum);

                    // A VP slip keeps its contract only if the new SVT's SVTA contract is the
                    // current one (same Oid); otherwise the contract and its Verordnung and
                    // Leistung are dropped and the slip becomes non-VP with the new SVTID.
                    if(IsVP)
                    {
                        if(vpcNewSVTL != null && vpcNewSVTL.Oid == VPContract.Oid)
                        {
                            SVTID = value.ID;
                        }
                        else
                        {
                            
                            VPContractEditValue = null;
                            SVTID = value.ID;
                        }
                    }
                    else
                    {
                        // On a non-VP slip both branches only set SVTID; no contract is attached
                        // here, even when one exists.
                        if(vpcNewSVTL != null)
                        {
                            SVTID = value.ID;   //...  von SGB auf SGB VP

                        }
                        else
                        {
                            SVTID = value.ID;
                        }
                    }

            }
        }

        // Both edit checks mirror IsDeletable: true for a non-VP slip, false after disposal or for
        // a VP slip with Faktura.
        public bool CanEditSVT
        {
            get { return this.IsDeletable; }
        }

        // Comes from the contract, so it is null for a non-VP slip.
        public SVT SVTA
        {
            get
            {
                if (Disposed)  return null;

                if(IsVP)
                    return VPContract.SVTA;

                return null;
            }
        }

        [NonPersistent]
        public VPContractEditValue VPContractEditValue
        {
            get
            {
                if (Disposed) return VPContractEditValue.Empty;
                return new VPContractEditValue(VPContract);
            }
            set
            {
                // Every change requires CanEditContract; clearing a non-VP slip has no effect.
                if (!this.CanEditContract) return;

                if (value == null && IsVP == false) return;

                // Dropping the contract deletes all Leistung and Verordnung first, then makes the
                // slip non-VP.
                if (value == null && IsVP)
                {
                    this.Coll_Leistung.Delete();
                    DeleteVerordnung();

                    this.VPContract = null;

                    RaisePropertyChangedEvent("VOEditValue");
                    RaisePropertyChangedEvent("VSTREditValue");
                    return;
                }

                // A different contract also clears all Leistung and Verordnung. SVTID then follows
                // the new contract: if the old contract's SVTID differs, the new one is copied
                // (old 5, new 7 gives 7); if they match, the current SVTID is kept only when its
                // SVTA contract at VerordnungDatum has the new contract's Oid, and cleared
                // otherwise.
                if (VPContractEditValue.Equals(value) == false)
                {
                    this.Coll_Leistung.Delete();
                    DeleteVerordnung();

                    if (VPContract == null || VPContract.SVTID != value.VPContract.SVTID)
                    {
                        SVTID = value.VPContract.SVTID;
                    }
                    else if (SVTID != null)
                    {
                        // The cast cannot fail because this branch requires a non-null SVTID.
                        var vpcByConSVTID = Anwender.VPContractProvider.GetSVTAContract((int)SVTID, VerordnungDatum);
                        if (vpcByConSVTID == null || vpcByConSVTID.Oid != value.VPContract.Oid)
                            SVTID = null;
                    }

                    this.VPContract = value.VPContract;
             

                    RaisePropertyChangedEvent("VOEditValue");
                    RaisePropertyChangedEvent("VSTREditValue");
                    return;
                }


                // Reached only when the value equals the current edit value; for a non-VP slip
                // with a contract in the value, each VP Verordnung and its Leistung are deleted
                // before the contract is attached.
                if (IsVP == false && value.VPContract != null)
                {
                    // Iterating from the end keeps the remaining indexes valid if Delete drops
                    // items from the collection.
                    for (int i = Coll_Verordnung.Count - 1; i >= 0; i--)
                    {
                        Verordnung vo = (Verordnung)Coll_Verordnung[i];
                        if (vo.IsVP == false) continue;

                        // For an HB position, Km Leistung are deleted as well as those with the
                        // Verordnung's own position.
                        bool hbHandling = vo.LPosEditValue.IsHB;

                        for (int j = this.Coll_Leistung.Count - 1; j >= 0; j--)
                        {
                            Leistung l = (Leistung)Coll_Leistung[j];

                            if (l.LPosEditValue.Equals(vo.LPosEditValue))
                                l.Delete();
                            else if (hbHandling && l.LPosEditValue.IsKm)
                                l.Delete();//nachladen KM
                        }
                        vo.Delete();

                    }

                    // An existing SVTID survives only if an SVTA contract exists for it at
                    // VerordnungDatum; otherwise, or when it is null, the contract's SVTID is
                    // taken.
                    if (SVTID != null)
                    {
                        var vpcByConSVTID = Anwender.VPContractProvider.GetSVTAContract((int)SVTID, VerordnungDatum);
                        if (vpcByConSVTID == null)
                            SVTID = value.VPContract.SVTID;
                    }
                    else
                        SVTID = value.VPContract.SVTID;

                    this.VPContract = value.VPContract;


                    RaisePropertyChangedEvent("VOEditValue");
                    RaisePropertyChangedEvent("VSTREditValue");
                }

            }
        }

        // Drives the edit rules: editability, the date validator and the contract setters all
        // branch on it.
        public bool IsVP
        {
            get { return this.VPContract != null; }
        }


        void pSetContractIfDistinct(int svtID)
        {
        }

        void pSetContract()
        {
        }


        public bool CanEditContract
        {
            get { return this.IsDeletable; }
        }

       

        [NonPersistent]
        public ScheinEditValue VOEditValue
        {
            get
            {
                // The setters above raise this name so bindings rebuild the wrapper, which is null
                // after disposal.
                if (Disposed) return null;

                return new ScheinEditValue(this);
            }
            set
            {
            }
        }


        // Skipped during loading and after disposal; only BeforeRemove is handled, so added
        // Verordnung pass through unchanged.
        void pCollVerordnungChanged(object sender, XPCollectionChangedEventArgs e)
        {
            if (Disposed || _Disposed || IsLoading) return;

            if (e.CollectionChangedType == DevExpress.Xpo.XPCollectionChangedType.BeforeRemove)
            {
                Verordnung vo = (Verordnung)e.ChangedObject;

                // Removing a non-deletable Verordnung throws before anything is purged, so the
                // removal is aborted.
                if(vo.IsDeletable == false)
                {
                    throw new Exception("TODO: Das gehört in CYRIVOCollection!");
                }

                // Uses OldLPosEditValue rather than the current position to find the matching
                // Leistung.
                PurgeNakedLeistung(vo.OldLPosEditValue);
            }
        }

        // Handles Leistung whose position equals lpos: VP ones are deleted, others are detached
        // from this slip by clearing their ScheinEditValue. It does nothing for a null or empty
        // position, and runs backwards because both actions can shrink Coll_Leistung.
        internal void PurgeNakedLeistung(LPosEditValue lpos)
        {
            if (lpos == null || lpos.IsEmpty) return;

            for (int i = Coll_Leistung.Count - 1; i >= 0; i--)
            {
                Leistung l = (Leistung)this.Coll_Leistung[i];
                if (l.LPosEditValue.Equals(lpos))
                {
                    if (lpos.IsVP)
                        l.Delete();
                    else
                        l.ScheinEditValue = null;
                }
            }
        }

        // Runs from OnSaving; only Verordnung that are still new are passed to the Serie's
        // BehandlungProvider, which requires a Serie.
        private void pCheckNakedLeistung()
        {
            foreach (Verordnung vo in Coll_Verordnung)
            {
                if (vo.IsNew)
                    this.Serie.BehandlungProvider.MapNakedLeistungenToVO(vo);
            }
        }








        // An existing position is updated and saved. anzahl 0 keeps its count. A new prescription
        // gets the count given, with 0 from pGetDefaultAnzahl, and is saved immediately.
        public Verordnung AddOrActualizeVerordnung(LPosEditValue lPos, int anzahl = 0, bool bewilligt = false)
        {
            // Stops at the first Verordnung with this position. Before that match, any Verordnung
            // whose VP flag differs from lPos throws, so VP and non-VP positions never share a
            // slip: with one non-VP Verordnung present, adding a VP position throws.
            foreach (Verordnung vo in Coll_Verordnung)
            {
                if (vo.LPosEditValue.Equals(lPos))
                {
                    if (anzahl > 0)
                    {
                        vo.Anzahl = anzahl;
                    }

                    // The approval flag is always overwritten, so the default false revokes an
                    // existing approval.
                    vo.Bewilligt = bewilligt;

                    vo.Save();
                    return vo;
                }
                else if (vo.IsVP != lPos.IsVP)
                {
                    throw new Exception("Keine vermischten VO möglich!");
                }
            }

            // The new Verordnung is created in the collection's session, its PLPos is fetched by
            // Oid, and the collection is saved at once.
            Verordnung voNew= Factory.XPO.NewEO<Verordnung>(Coll_Verordnung.Session);
            voNew.PLPos = Factory.XPO.GetEOByKey<PLPos>(Session, lPos.PLPos.Oid);
            voNew.Anzahl = anzahl > 0 ? anzahl : this.pGetDefaultAnzahl(lPos);
            voNew.Bewilligt = bewilligt;
            Coll_Verordnung.Add(voNew);
            Coll_Verordnung.Save();

            // Reports the count to LPosAnzahl.Watcher, the same helper pGetDefaultAnzahl queries
            // through RecentAnzahl; Anzahl was just assigned, so .Value cannot throw.
            LPosAnzahl.Watcher.ActualizeAnzahl(voNew.LPosEditValue, this.VSTREditValue, voNew.Anzahl.Value);

            return voNew;
        }

        // Picks a count in three steps: another Schein of the Serie with an equal VSTREditValue
        // that already has this position, then the Watcher's recent count when above 0, else 6.
        // Requires a Serie.
        private int pGetDefaultAnzahl(LPosEditValue lPos)
        {
            if (this.Serie.ScheinProvider.Count > 1)
            {
                System.Collections.ArrayList list = new ArrayList(this.Serie.ScheinProvider);
                // The comparer sorts ascending by AbgabeDatum, so scanning from the end checks the
                // latest delivery first. Example: matching slips delivered on day 1 with Anzahl 8
                // and day 5 with Anzahl 10 yield 10.
                list.Sort(new ScheinComparer());

                for (int i = list.Count - 1; i >= 0; i--)
                {
                    Schein s = list[i] as Schein;
                    if (this.Equals(s) == false && this.VSTREditValue.Equals(s.VSTREditValue))
                    {
                        foreach (Verordnung vo in s.Coll_Verordnung)
                        {
                            if (vo.LPosEditValue.Equals(lPos))
                            {
                                // A null Anzahl on the matching Verordnung yields 0, which is
                                // returned as is.
                                return vo.Anzahl.GetValueOrDefault();
                            }
                        }
                    }
                }
            }

            int recentAnzahl = LPosAnzahl.Watcher.RecentAnzahl(lPos, this.VSTREditValue);

            if (recentAnzahl > 0) return recentAnzahl;          

            return 6;
        }

        // Matches by Oid, so a Verordnung from another session can be passed. Only a deletable
        // match is deleted, and then the whole session is saved; otherwise nothing happens.
        public void RemoveVerordnung(Verordnung vo)
        {
            Verordnung voFound = null;

            foreach (Verordnung vox in Coll_Verordnung)
            {
                if (vox.Oid == vo.Oid)
                {
                    if (vox.IsDeletable)
                    {
                        voFound = vox;
                        break;
                    }
                }
            }

            if (voFound != null)
            {
                voFound.Delete();
                ((CYRIVOSession)voFound.Session).Save();
            }


        }

        // Deletes all Verordnung without saving, but only while the slip is deletable.
        public void DeleteVerordnung()
        {
            if (IsDeletable == false) return;
            Coll_Verordnung.Delete();
        }

        public bool ContainsVerordnung(LPosEditValue lPos)
        {
            return GetVerordnung(lPos) != null;
        }

        #endregion

        #region KAT Interface

        // An existing EKVK is removed and deleted unless the new value's KtgKAT is "EKVK"; then
        // KATID takes the value's ID, or null for a null or empty value.
        [NonPersistent]
        public KATEditValue KATEditValue
        {
            get
            {
                if (Disposed) return null;

                return new KATEditValue(this);
            }
            set
            {

                EKVK ekvk = this.EKVK;
                if (ekvk != null)
                {
                    if (value == null || value.KtgKAT != "EKVK")
                    {
                        this.Coll_EKVK.Remove(ekvk);
                        ekvk.Delete();
                    }
                }

                if (value != null && value.IsEmpty == false)
                    KATID = value.ID;
                else
                    KATID = null;
            }
        }

        // Treats the first element of Coll_EKVK as the slip's only EKVK.
        [NonPersistent]
        public EKVK EKVK
        {
            get
            {
                if (Disposed) return null;

                if (Coll_EKVK.Count > 0)
                    return ((EKVK)Coll_EKVK[0]);
                else
                    return null;
            }
            set
            {
                // Clearing delegates to KATEditValue, which deletes the EKVK and clears KATID.
                if (value == null)
                {
                    KATEditValue = null;
                    return;
                }

                // Assigning the current EKVK has no effect; a different one replaces it. The
                // previous EKVK is only removed from the collection here, while KATEditValue also
                // deletes it.
                if (Coll_EKVK.Count > 0)
                {
                    if (value.Equals(Coll_EKVK[0]))
                        return;
                    else
                        Coll_EKVK.Remove(Coll_EKVK[0]);
                }

                Coll_EKVK.Add(value);

            }
        }

        #endregion

        #region BSART Interface

        [NonPersistent]
        public BSARTEditValue BSARTEditValue
        {
            get
            {
                if (Disposed) return null;
                return new BSARTEditValue(this);
            }
            set
            {

                // Null and empty values both clear BSART and GRUVU.
                if (value == null || value.IsEmpty)
                {
                    this.BSART = null;
                    this.GRUVU = null;
                }
                else
                {
                    this.BSART = value.BSART;
                    this.GRUVU = value.GRUVU;
                }
            }
        }

        private void pSetDefaultBSART()
        {
            // Acts only on new objects whose Serie supplies an Anwender; the Anwender's BLND, when
            // set, selects the BSARTList default for that value.
            if (IsNew == false || this.Anwender == null) return;

            if (Anwender.BLND.HasValue)
                this.BSARTEditValue = BSARTEditValue.GetEditValue(BSARTList.Default((DVPBLND)Anwender.BLND.Value));
            else
                this.BSARTEditValue = BSARTEditValue.GetEditValue(BSARTList.Default());

        }

        #endregion


        // On a VP slip with Faktura this returns true for every property except Diagnose; it
        // returns false in all other cases.
        protected override bool CancelPropertyChanging(string propertyName, object newValue)
        {
            //Wenn VP abgerechnet ist, muss Schein vorerst geschützt bleiben.
            if (IsVP && HasFaktura)
            {
                if (propertyName == "Diagnose") return false;

                return true;
            }

            return false;
        }


            


        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
        }


        // The Serie, Zuweiser, VPContract, AndereKK and HV setters check this, so outside loading
        // a VP slip with Faktura ignores them silently.
        public override bool IsEditable
        {
            get
            {
                return this.IsDeletable;
            }
        }

        public override bool IsDeletable
        {
            get
            {
                if (Disposed) return false; //important! Dispose während Parent Aktion

                if (this.IsVP == false) return true;//DefaultSchein

                return !this.HasFaktura;
            }
        }

        protected override void OnDeleting()
        {
            base.OnDeleting();
        }

        protected override void OnSaving()
        {
            // Maps Leistung to new Verordnung before the base save logic runs.
            pCheckNakedLeistung();
            base.OnSaving();
        }


            


        public override bool IsDirty
        {
            get
            {
                // Combines the HV change flag with XPO's own tracking.
                return _IsDirty || base.IsDirty;
            }
        }

        protected override void OnSaved()
        {
            _IsDirty = false;
            base.OnSaved();
        }

        // Positions without VP are always within the contract. VP ones also need a Leistung that
        // belongs to this slip by Oid, has a Behandlung, and has a date the contract covers.
        public bool IsWithinContract(Leistung l)
        {
            if (l.LPosEditValue.IsVP == false) return true;
            if (l.Schein == null || l.Schein.Oid != this.Oid) return false;
            if (l.Behandlung == null) return false;
            if (this.VPContract == null || this.VPContract.IsWithinContract(l.Behandlung.Datum) == false) return false;

            return true;
        }

        // Same contract check, but without checking which slip the Leistung belongs to.
        public bool IsWithinContract(LPosEditValue lpos, DateTime behDatum)
        {
            if (lpos.IsVP)
            {
                if (this.VPContract == null || this.VPContract.IsWithinContract(behDatum) == false) return false;
            }

            return true;
        }

        // A new slip never has Faktura; otherwise the result is true when any Verordnung has it,
        // and an empty collection gives false.
        public bool HasFaktura
        {
            get
            {
                if (Disposed) return false;
                if (IsNew) return false;

                foreach (Verordnung o in this.Coll_Verordnung)
                    if (o.HasFaktura) return true;

                return false;
            }
        }

        public bool InvoiceIsClear
        {
            get { return false; }
        }



        // An empty collection gives false here but true for IsAllesOffen.
        public bool IsOffen
        {
            get
            {
                foreach (Verordnung vo in this.Coll_Verordnung)
                    if (vo.IsOffen) return true;

                return false;
            }
        }
        public bool IsAllesOffen
        {
            get
            {
                foreach (Verordnung vo in this.Coll_Verordnung)
                    if (vo.IsOffen == false) return false;

                return true;
            }

        }


        public bool IsHBOffen
        {
            get
            {
                foreach (Verordnung vo in Coll_Verordnung)
                    if (vo.IsHB && vo.IsOffen) return true;


                return false;
            }
        }

        public bool IsHB
        {
            get
            {
                foreach (Verordnung vo in Coll_Verordnung)
                    if (vo.IsHB) return true;


                return false;
            }
        }

        // Returns the first matching Verordnung's Anzahl, or 0 when none matches; a null Anzahl
        // throws InvalidOperationException.
        public int AnzahlVerordnung(LPosEditValue lposEditValue)
        {
            foreach (Verordnung vo in Coll_Verordnung)
            {
                if (vo.LPosEditValue.Equals(lposEditValue)) return vo.Anzahl.Value;
            }

            return 0;
        }

        public int AnzahlOffen(LPosEditValue lposEditValue)
        {
            Verordnung vo = GetVerordnung(lposEditValue);
            if (vo == null) return 0;

            // Can go negative: Anzahl 10 with Leistung 3 and 4 gives 3, while 10 with 12 booked
            // gives -2, which Summary clamps to 0.
            return vo.Anzahl.Value - AnzahlKonsumiert(lposEditValue);
        }

        public int AnzahlOffen(Verordnung vo)
        {
            // A null or empty position gives 0 before any lookup.
            if (vo == null || vo.LPosEditValue == null || vo.LPosEditValue.IsEmpty) return 0;

            return AnzahlOffen(vo.LPosEditValue);
        }

        public Verordnung GetVerordnung(LPosEditValue lposEditValue)
        {
            foreach (Verordnung vo in Coll_Verordnung)
            {
                if (vo.LPosEditValue.Equals(lposEditValue)) return vo;
            }

            return null;
        }

        public int AnzahlKonsumiert(LPosEditValue lposEditValue)
        {
            // Without a Verordnung for the position the result is 0, even if matching Leistung
            // exist; deleted Leistung are skipped.
            if (GetVerordnung(lposEditValue) == null) return 0;

            int anzahl = 0;
            foreach (Leistung l in Coll_Leistung)
            {
                if (l.IsDeleted) continue;
                if (l.LPosEditValue.Equals(lposEditValue))
                    anzahl += l.Anzahl.Value;
            }

            return anzahl;
        }

        // Counts matching Leistung that have an EARechnung; unlike AnzahlKonsumiert it requires no
        // Verordnung.
        public int AnzahlFakturiert(LPosEditValue lposEditValue)
        {
            int anzahl = 0;
            foreach (Leistung l in Coll_Leistung)
            {
                if (l.LPosEditValue.Equals(lposEditValue) == false) continue;
                if (l.EARechnung == null) continue;

                anzahl += l.Anzahl.Value;
            }

            return anzahl;
        }

        public int AnzahlNichtFakturiert(LPosEditValue lposEditValue)
        {
            // With no Verordnung for the position the first term is 0, so the result is minus the
            // invoiced count.
            return AnzahlKonsumiert(lposEditValue) - AnzahlFakturiert(lposEditValue);
        }


        // Covers every position and builds a new list on each read.
        public List<Leistung> NichtFakturierteLeistungen
        {
            get
            {
                List<Leistung> result = new List<Leistung>();
                foreach (Leistung l in Coll_Leistung)
                {
                    if (l.EARechnung == null) result.Add(l);
                }
                return result;
            }
        }

        internal System.DateTime GetBehandlungsbeginn()
        {
            // With no Leistung the result is DateTime.MinValue; if none has a dated Behandlung,
            // the starting value from the next line is returned.
            if (this.Coll_Leistung.Count == 0) return DateTime.MinValue;


            DateTime result = new DateTime(2500, 12, 12);
            foreach (Leistung l in Coll_Leistung)
            {
                if (l.Behandlung != null && l.Behandlung.Datum != null && l.Behandlung.Datum < result) result = l.Behandlung.Datum.Value;
            }



            return result;
        }

        public override string ToString()
        {
            // After disposal VSTREditValue is null, which string.Format renders as an empty
            // segment.
            return string.Format("{0}|{1}|{2}", Oid, VerordnungDatum, VSTREditValue);
        }
    }


}
