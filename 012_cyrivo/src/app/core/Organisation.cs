/*
 * Organisation is the shared base for organisation kinds such as Praxis and KrankenAnstalt. It
 * stores name, seat, DVR, BLNDA and a liquidation date, and it requires a non-empty seat. It
 * replaces the collection classes of its address and contact associations with AdressProvider and
 * KontaktProvider, which lets the typed provider properties cast them. During validation, every
 * address in the provider adds a ValidIfNotEmpty validation.
 */
using System;

using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;

using cyrivo.fso;
using cyrivo.xpo;

using cyrivo.helper;

namespace  cyrivo.app.core
{
    #region // Class::Organisation
    public class Organisation : CYRIVOObject, IAdressProvider, IKontaktProvider
    {
        #region // Konstruktion

        protected Organisation(Session session) : base(session)
        {
            pAddValidation();
        }
          
        private void pAddValidation() 
        {
            // The seat must have at least one character. The name gets no rule here.
            AddValidation(typeof(OrganisationSitz).Name, "ValidationStringMin", 1);
        }

        #endregion

        #region // Zuweisungen

        #region // Single:Values

        [Size(50)]
        public virtual string OrganisationName
        {
            get { return GetValue<string,OrganisationName>(); }
            set { SetValue<OrganisationName>(value); }
        }

        [Size(50)]
        public string OrganisationSitz
        {
            get { return GetValue<string,OrganisationSitz>(); }
            set { SetValue<OrganisationSitz>(value); }
        }

        [Size(6)]
        public string DVR
        {
            get { return GetValue<string, DVR>(); }
            set { SetValue<DVR>(value); }
        }

        public int? BLNDA
        {
            get { return GetValue<int?,BLNDA>(); }
            set { SetValue<BLNDA>(value); }
        }

        public DateTime? Liquidated
        {
            get { return GetValue<DateTime?, Liquidated>(); }
            set { SetValue<Liquidated>(value); }
        }

        #endregion

        #region // Single:Multi

        /// <summary>
        /// XPO calls this when it builds the collection for an association property. Matching on
        /// the property name makes Coll_Adresse and Coll_Kontakt instances of the provider classes.
        /// If either property were renamed, the string checks would miss and the casts in
        /// AdressProvider and KontaktProvider would fail.
        /// </summary>
        protected override XPCollection CreateCollection(XPMemberInfo property)
        {
            if(property.Name.Equals("Coll_Adresse"))
                return new AdressProvider(Session, this, property);
            if(property.Name.Equals("Coll_Kontakt"))
                return new KontaktProvider(Session, this, property);

            return base.CreateCollection(property);
        }

        /// <summary>
        /// Aggregated makes the addresses part of the organisation, so they are deleted with it.
        /// Contacts are not aggregated.
        /// </summary>
        [Association(typeof(Adresse)), Aggregated]
        private CYRIVOCollection Coll_Adresse
        {
            get { return GetChildren(typeof(Adresse)); }
        }

        [Association(typeof(Kontakt))]
        private CYRIVOCollection Coll_Kontakt
        {
            get { return GetChildren(typeof(Kontakt)); }
        }

        #endregion   
        #endregion   
 
        #region // Business-Logic

        public string FullName
        {
            get
            {
                // FullName is just the organisation name, unlike Person, which builds its FullName
                // from two names.
                return OrganisationName;
            }
        }
         
        public AdressProvider AdressProvider
        {
            get { return (AdressProvider)Coll_Adresse; }
        }

        public Adresse Anschrift
        {
            // Returns the address of kind "Anschrift" through GetAdresseOrNew. Praxis validates
            // this address, and KrankenAnstalt formats it.
            get { return AdressProvider.GetAdresseOrNew(typeof(Anschrift).Name); }
        }

        public KontaktProvider KontaktProvider
        {
            get { return (KontaktProvider)Coll_Kontakt; }
        }
        #endregion

        protected override bool OnValidating(CYRIVOValidationList validationList)
        {
            // The loop covers every address currently held by the provider. It runs before the
            // base rules are evaluated.
            foreach(Adresse adresse in AdressProvider)
            {
                validationList.AddCYRIVOValidation(new CYRIVOValidationValidIfNotEmpty(adresse));
            }
            return base.OnValidating(validationList);
        }
    }

    #endregion

    #region // Property::Liquidated

    /// <summary>
    /// This property class for the liquidation date attaches ValidationDateTimeMax in its
    /// constructor.
    /// </summary>
    public class Liquidated : PropertyBaseDateTime
    {
        protected Liquidated()
        {
            AddValidation("ValidationDateTimeMax");
        }
    }
    #endregion
}
