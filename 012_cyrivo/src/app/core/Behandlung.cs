/*
 * Behandlung is a treatment record under a Serie, and its Datum is checked by five validators:
 * uniqueness within the Serie, billed services, obsolete service items, the prescription date and
 * the insurer contract. Its documentation items fill the BefundungBase item collection. Its
 * Leistung collection is created as a LeistungProvider, which answers the billing and prescription
 * questions. Trips (EAFahrt) are looked up and deleted through the Anwender's FahrtProvider, and a
 * record with billed services cannot be deleted.
 */
using System;
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;

using cyrivo.xpo;
using cyrivo.xpo.validation;
using cyrivo.fso;
using cyrivo.xpo.fso;
using cyrivo.repository.assessmentCatalogue.assessment.schema;
using cyrivo.app.core.validation;

namespace cyrivo.app.core
{
    /// <summary>
    /// Behandlung des Patienten an einem bestimmten Tag
    /// </summary>
    [Indices("Serie", "Datum")]
    public class Behandlung : BefundungBase
    {
        #region CTOR

        protected Behandlung(Session session)
            : base(session)
        {
            // The uniqueness and billing validators receive this record directly, while the other
            // three find it at validation time through ParentPO.Parent.
            this["Datum"].AddValidation(typeof(VOIsUniqueBehDatum).Name, this);
            this["Datum"].AddValidation(typeof(VOLeistungHasFakturaAndChangedDatum).Name,this);
            this["Datum"].AddValidation(typeof(VOLeistungIsNotObsolet).Name);
            this["Datum"].AddValidation(typeof(VOAllLeistungenLaterThanVODatum).Name);
            this["Datum"].AddValidation(typeof(VOAllLeistungenWithinContract).Name);
        }
        #endregion

        /// <summary>
        /// Das Ende einer Behandlung
        /// </summary>
        public DateTime? Ende
        {
            get
            {
                return GetValue<DateTime?,Ende>();
            }
            set
            {
                SetValue<Ende>(value);
            }
        }
        #region Beziehungen

        /// <summary>
        /// Die Serie, zu der die Behandlung gehört
        /// </summary>
        [Association, Persistent("FK_Serie")]
        public Serie Serie
        {
            get
            {
                return GetParent<Serie>();
            }

            private set
            {
                SetParent<Serie>(value);
            }
        }

        protected override CYRIVOObject Parent
        { 
            get
            {
                return Serie;
            }
        }

        public override Anwender Anwender
        {
            get
            {
                // There is no caching here: the Anwender is read from the Serie on every access.
                return Serie.Anwender;
            }
        }
        #endregion

        #region Kollektionen

        /// <summary>
        /// Doku-Attribute der Behandlung (auch BehandlungsItems genannt)
        /// </summary>
        [Association(typeof(Dokumentation)), Aggregated]
        protected CYRIVOCollection Coll_Dokumentation
        {
            get
            {
                return GetChildren(typeof(Dokumentation));
            }
        }

        protected override CYRIVOCollection BefundItemColl
        {
            get
            {
                return Coll_Dokumentation;
            }
        }
        #endregion

        protected override XPCollection CreateCollection(XPMemberInfo property)
        {
            // XPO asks for the collection behind each association, and returning a
            // LeistungProvider for Coll_Leistung is what lets the cast in the LeistungProvider
            // property succeed.
            if (property.Name.Equals("Coll_Leistung"))
            {
                return new LeistungProvider(Session, this, property);
            }
            else
            {
                return base.CreateCollection(property);
            }
        }

        /// <summary>
        /// Alle Leistungen des Anwenders, die mit der Behandlung verknüpft sind.
        /// </summary>
        [Association(typeof(Leistung)), Aggregated]
        private CYRIVOCollection Coll_Leistung
        {
            get
            {
                return GetChildren(typeof(Leistung));
            }
        }

        public LeistungProvider LeistungProvider
        {
            get
            {
                return (LeistungProvider)Coll_Leistung;
            }
        }

        protected override BefundItemBase CreateBefundItemBase()
        {
            // Documentation items are created in the collection's session, and BefundungBase then
            // links and adds them.
            return Factory.XPO.NewEO<Dokumentation>(Coll_Dokumentation.Session);
        }

        public bool IsVP
        {
            get
            {
                return LeistungProvider.IsVP;
            }
        }

        public bool IsHB
        {
            get
            {
                // Whether a trip exists for this treatment is decided by the Anwender's
                // FahrtProvider, not by a field of this record.
                return Anwender.FahrtProvider.Contains(this);
            }
        }

        public EAFahrt HBFahrt
        {
            get
            {
                return Anwender.FahrtProvider.GetFahrt(this);
            }
        }

        public override bool IsDeletable
        {
            get
            {
                // Deletion is refused once any linked service has been billed. While loading or
                // after deletion HasFaktura is false, so the record then counts as deletable.
                return !HasFaktura;
            }
        }

        protected override void OnDeleting()
        {
            // The linked trip is removed first, and then the base deletion runs.
            Anwender.FahrtProvider.DeleteFahrt(this);
            base.OnDeleting();
        }

        public bool HasFaktura
        {
            get
            {
                // Billing status is only requested from the provider for live records, and during
                // loading or after deletion the answer is false.
                return IsLoading == false
                    && IsDeleted == false
                    && LeistungProvider.HasFaktura;
            }
        }

        public override bool IsEmpty
        {
            get
            {
                if (IsDeleted || IsLoading)
                {
                    return true;
                }

                // A treatment is empty when deleted, while loading, or when any Datum validation
                // fails, so an invalid date alone makes it count as empty.
                return this["Datum"].IsValid == false;
            }
        }
        #region Methoden

        public bool IsUnique
        {
            get
            {
                // Only the uniqueness validator runs against the current Datum, without the other
                // four checks.
                return this["Datum"]["VOIsUniqueBehDatum"].Validate(Datum);
            }
        }

        private class VOIsUniqueBehDatum : ValidationBase
        {
            private Behandlung _Behandlung;
            public VOIsUniqueBehDatum(Behandlung beh)
            {
                _Behandlung = beh;
                ErrorText = "Das Datum ist nicht eindeutig.";
            }

            protected override void Dispose(bool disposing)
            {
                _Behandlung = null;
                base.Dispose(disposing);
            }

            public override bool Validate(DateTime? value)
            {
                // A missing date never counts as unique. Otherwise the Serie's BehandlungProvider
                // decides, and it receives this record's Oid along with the date.
                if (value == null)
                {
                    return false;
                }

				return _Behandlung.Serie.BehandlungProvider.IsUniqueBehandlung(
                    _Behandlung.Oid, ((DateTime?)value).Value);
            }

            public override Type ValueType
            {
                get { return typeof(DateTime); }
            }
        }

        private class VOLeistungIsNotObsolet : ValidationBase
        {
            protected Behandlung Behandlung
            {
                get
                {
                    return ParentPO.Parent as Behandlung;
                }
            }
            
            public override bool Validate(DateTime? Value)
            {
                // A missing owning record, or one still loading, passes. The check uses the
                // record's stored Datum, with null treated as DateTime.MinValue, and fails at the
                // first Leistung whose item is obsolete on that date.
                if (Behandlung == null
                    || Behandlung.IsLoading)
                {
                    return true;
                }

                foreach (Leistung leistung in Behandlung.Coll_Leistung)
                {
                    if(leistung.LPosEditValue.IsObsoletAtThisDate(Behandlung.Datum??DateTime.MinValue))
                    {
                        return false;
                    }
                }

                return true;
            }

            /// <summary>
            /// The setter is empty, so the message stays fixed whatever is assigned.
            /// </summary>
            public override string ErrorText
            {
                get
                {
                    return "Die Behandlung darf keine obsoleten Leistungen enthalten.";
                }
                set
                {
                }
            }

            public override Type ValueType
            {
                get
                {
                    return typeof(DateTime);
                }
            }
        }

        private class VOLeistungHasFakturaAndChangedDatum : ValidationBase
        {
            private Behandlung _Behandlung;
            public VOLeistungHasFakturaAndChangedDatum(Behandlung beh)
            {
                _Behandlung = beh;
                ErrorText = "Das Datum ist nicht mehr änderbar. Es wurden bereits Leistungen für diesem Tag abgerechnet.";
            }

            protected override void Dispose(bool disposing)
            {
                _Behandlung = null;
                base.Dispose(disposing);
            }

            public override bool Validate(DateTime? value)
            {
                // Without billed services, or during loading, any date passes. Once services are
                // billed, only a value equal to the property's OriginalValue passes, so moving the
                // date fails while setting it back to that value passes.
                if (_Behandlung.IsLoading
                    || _Behandlung.HasFaktura == false)
                {
                    return true;
                }

                // OriginalValue muss Null beachten.
                return ((PropertyBaseDateTime)ParentPO).OriginalValue == value;
            }

            public override Type ValueType
            {
                get
                {
                    return typeof(DateTime);
                }
            }
        }


        /// <summary>
        /// Überprüft das Behandlungsdatum auf Zulässigkeit basierend auf evtl. vorhandene Verordnung
        /// Wenn Behandlung Therapie ist:
        /// - steht kein Datum bei der Verordnung, darf die Behandlung im Nachhinein editiert werden
        /// - ist das Beginndatum bei der Verordnung eingetragen, dürfen Therapiebehandlungen nur nach diesem Datum sein
        /// </summary>
        private class VOAllLeistungenLaterThanVODatum : ValidationBase
        {
            protected Behandlung Behandlung
            {
                get
                {
                    return ParentPO.Parent as Behandlung;
                }
            }

            public override bool Validate(DateTime? value)
            {
                // A null date or a missing record passes. Otherwise the result comes from the
                // provider's flag, not from the value passed in.
                if (value == null
                    || Behandlung == null)
                {
                    return true;
                }

                return Behandlung.LeistungProvider.AllLeistungenLaterThanVODatum;
            }

            public override string ErrorText
            {
                get
                {
                    // The message is built on each read from the record's current Datum.
                    return string.Format("Das Datum der Behandlung {0} darf bei VP-Leistungen nicht vor jenem der Verordnung liegen.", Behandlung.Datum);
                }
                set { }
            }

            public override Type ValueType
            {
                get { return typeof(DateTime); }
            }
        }


        /// <summary>
        /// Überprüft, ob das Behandlungsdatum mit dem Vertragsdatum des Kasseneintrages kollidiert.
        /// </summary>
        private class VOAllLeistungenWithinContract : ValidationBase
        {
            protected Behandlung Behandlung
            {
                get
                {
                    return ParentPO.Parent as Behandlung;
                }
            }

            public override bool Validate(DateTime? value)
            {
                // As in the prescription check, a null date or a missing record passes, and
                // otherwise the LeistungProvider's AllLeistungenWithinContract flag decides.
                if (value == null
                    || Behandlung == null)
                {
                    return true;
                }

                return Behandlung.LeistungProvider.AllLeistungenWithinContract;
            }

            public override string ErrorText
            {
                get
                {
                    return string.Format("Das Datum der Behandlung {0} liegt außerhalb des Kassenvertrages."
                        , Behandlung.Datum);
                }
                set { }
            }

            public override Type ValueType
            {
                get { return typeof(DateTime); }
            }
        }
        #endregion
    }
}
