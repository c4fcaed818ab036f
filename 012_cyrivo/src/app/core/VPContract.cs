using System;
using System.Collections.Generic;
using cyrivo.xpo;
using cyrivo.xpo.factory;
using cyrivo.helper;
using cyrivo.repository;

namespace cyrivo.app.core
{
	/// <summary>
	/// Vertrag, der mit einem Profession ausübend ist, 
	/// Der Vertrag ist die Voraussetzung zur Erbringung von Leistungen
	/// </summary>
	public class VPContract:CYRIVOObject
	{
		/// <summary>
		/// Guards Dispose so base.Dispose runs at most once, even if Dispose is called again.
		/// </summary>
		bool _Disposed;
		VPVSTRList _VPVSTRList;
		/// <summary>
		/// Set in OnBeforeSave when the VPVSTRL list was saved with this contract, so OnAfterSave
		/// knows to reload it.
		/// </summary>
		bool _VPVSTRListWasDirty;

        protected VPContract(DevExpress.Xpo.Session session) : base(session)
		{
			this.AddValidation("VPNr", "ValidationStringNotEmpty").ErrorText = "Die Vertragspartner-Nr muss angegeben werden";
		}

		protected override void Dispose(bool disposing)
		{
			if (!this._Disposed) 
			{
				try 
				{
				} 
				finally 
				{
					this._Disposed = true;
					base.Dispose(disposing);
				}
			}
		}

		#region Association

		/// <summary>
		/// <para>Der Anwender, dem der Vertrag gehört.</para>
		/// </summary>
		[DevExpress.Xpo.Association]
		[DevExpress.Xpo.Persistent("FK_Anwender")]
		public Anwender Anwender
		{
			get
			{
				return base.GetParent<Anwender>();
			}
			private set
			{
				base.SetParent<Anwender>(value);
			}
		}

		/// <summary>
		/// Makes Coll_PLPos a PLPosProvider, which the PLPosProvider property then casts to; every
		/// other collection uses the base behaviour.
		/// </summary>
		protected override DevExpress.Xpo.XPCollection CreateCollection(DevExpress.Xpo.Metadata.XPMemberInfo property)
		{
			if (property.Name.Equals("Coll_PLPos"))
				return new PLPosProvider(base.Session, this, property);
			return base.CreateCollection(property);
		}

		/// <summary>
		/// <para>Collection der VertragTeilnahmegebührenRegelungen.</para>
		/// </summary>
		[DevExpress.Xpo.Association(typeof(VPVSTRL))]
		[DevExpress.Xpo.Aggregated]
		internal CYRIVOCollection Coll_VPVSTRL
		{
			get
			{
				CYRIVOCollection collection = this.GetChildren(typeof(VPVSTRL));
				// Sorting is only set when none exists, so a sort order chosen by a caller is kept
				// on later reads.
				if (collection.Sorting.Count == 0)
				{
					collection.Sorting = new DevExpress.Xpo.SortingCollection(new DevExpress.Xpo.SortProperty[]{new DevExpress.Xpo.SortProperty("SVTID", DevExpress.Xpo.DB.SortingDirection.Ascending)});
				}
				return collection;
			}
		}

		/// <summary>
		/// <para>Collection von Leistungpositionen im VP-Context.</para>
		/// </summary>
		[DevExpress.Xpo.Association(typeof(PLPos))]
		[DevExpress.Xpo.Aggregated]
		CYRIVOCollection Coll_PLPos => this.GetChildren(typeof(PLPos));

		/// <summary>
		/// The cast holds only because CreateCollection builds Coll_PLPos as a PLPosProvider.
		/// </summary>
		public PLPosProvider PLPosProvider => (PLPosProvider)this.Coll_PLPos;

		/// <summary>
		/// <para>Collection von Leistungpositionen im VP-Context.</para>
		/// </summary>
		[DevExpress.Xpo.Association(typeof(PLPosKtg))]
		[DevExpress.Xpo.Aggregated]
		public CYRIVOCollection Coll_PLPosKtg
		{
			get
			{
				CYRIVOCollection collection = this.GetChildren(typeof(PLPosKtg));
				if (collection.Sorting.Count == 0)
				{
					collection.Sorting = new DevExpress.Xpo.SortingCollection(new DevExpress.Xpo.SortProperty[]{new DevExpress.Xpo.SortProperty("Order", DevExpress.Xpo.DB.SortingDirection.Ascending)});
				}
				return collection;
			}
		}
		/// <summary>
		/// <para>Collection von Leistungen im Abrechnung-Context.</para>
		/// </summary>
		[DevExpress.Xpo.Association(typeof(Leistung))]
		CYRIVOCollection Coll_Leistung => this.GetChildren(typeof(Leistung));

		/// <summary>
		/// <para>Collection von Abrechnungen im Abrechnung-Context.</para>
		/// </summary>
		[DevExpress.Xpo.Association(typeof(VPAbrechnung))]
		CYRIVOCollection Coll_VPAbrechnung => this.GetChildren(typeof(VPAbrechnung));

		#endregion Association
		#region Persistent properties

		/// <summary>
		/// <para>SVT-ID</para>
		/// </summary>
		[DevExpress.Xpo.Persistent]
		public int? SVTID 
		{ 
			get 
			{ 
				return this.GetValue<int?>(nameof(SVTID)); 
			}
			private set 
			{
                // Skips the follow-up steps when the value is unchanged, but always runs them
                // while loading.
                if (!IsLoading && value == this.SVTID)
                    return;

				this.SetValue(nameof(SVTID), value);
				// Fills in a default Bezeichnung once both SVTA and FACH are known, then reloads
				// the VPVSTRL list of a new contract for the new SVT.
				this.pSetNeueBezeichnung();
				this.pCheckVSTRL();
			}
		}

		/// <summary>
		/// <para>FACH-ID</para>
		/// </summary>
		[DevExpress.Xpo.Persistent]
		public int? FACHID 
		{ 
			get 
			{ 
				return this.GetValue<int?>(nameof(FACHID)); 
			} 
			private set 
			{ 
				this.SetValue(nameof(FACHID), value);
				this.pSetNeueBezeichnung();
			}
		}

		/// <summary>
		/// <para>Bundesland Fachrichtung</para>
		/// <para>Enthält die Nummer des Bundeslandes, das für die finanziellen Regelungen der Fachrichtung diese Vertrages verantwortlich ist.</para>
		/// </summary>
		public int? BLNDL
		{ 
			get 
			{ 
				return base.GetValue<int?>(nameof(BLNDL)); 
			}
			set 
			{
				base.SetValue(nameof(BLNDL), value);
			}
		}

		/// <summary>
		/// <para>Bundesland der Abrechnung</para>
		/// </summary>
		public int? BLNDA
		{ 
			get 
			{ 
				return base.GetValue<int?>(nameof(BLNDA)); 
			}
			set 
			{
				base.SetValue(nameof(BLNDA), value);
			}
		}

		/// <summary>
		/// <para>Abrechnungszeitraum</para>
		/// <para>0: Quartal; 1: Monat</para>
		/// </summary>
		public int? ABZR
		{ 
			get 
			{ 
				return base.GetValue<int?>(nameof(ABZR)); 
			}
			set 
			{
				base.SetValue(nameof(ABZR), value);
			}
		}

		/// <summary>
		/// <para>Abrechnungsart-ID</para>
		/// <para>Der Leistungen sind bereits Abrechnungsarten zugeordnet.</para>
		/// </summary>
		public int? ABRArt
		{ 
			get 
			{ 
				return base.GetValue<int?>(nameof(ABRArt)); 
			}
			set 
			{
				base.SetValue(nameof(ABRArt), value);
			}
		}

		/// <summary>
		/// <para>Vertragsbeginn</para>
		/// </summary>
		public DateTime? Beginn
		{ 
			get 
			{ 
				return base.GetValue<DateTime?>(nameof(Beginn)); 
			}
			set 
			{
				base.SetValue(nameof(Beginn), value);
			}
		}

		/// <summary>
		/// <para>Vertragsende</para>
		/// </summary>
		[DevExpress.Xpo.Persistent]
		public DateTime? Ende
		{ 
			get 
			{ 
				return base.GetValue<DateTime?>(nameof(Ende)); 
			}
			private set 
			{
				base.SetValue(nameof(Ende), value);
			}
		}

		/// <summary>
		/// Bezeichnung des Vertrages
		/// </summary>
		public string Bezeichnung
		{
			get 
			{ 
				return base.GetValue<string>(nameof(Bezeichnung)); 
			}
			set 
			{
				base.SetValue(nameof(Bezeichnung), value); 
			}
		}

		/// <summary>
		/// <para>Setzt eine standartisierte Bezeichnung auf die Eigenschaft, wenn noch keine Bezeichnung festgelegt wurde.</para>
		/// </summary>
		private void pSetNeueBezeichnung()
		{
            // The default name is only set for new objects outside loading, and never replaces an
            // existing Bezeichnung.
            if (this.IsLoading || !this.IsNew || this.Bezeichnung != null)
                return;
            if (this.SVTA == null || this.FACH == null)
                return;

            // Example: SVT short name "ABC" and FACH "Ergotherapie" give "ABC-Ergotherapie".
            Bezeichnung = string.Format("{0}-{1}", SVTA.ShortName, FACH.Bezeichnung);
        }


		/// <summary>
		/// <para>Vertrags-/Vertragspartnernummer.</para>
		/// </summary>
		[DevExpress.Xpo.Size(6)]
		public string VPNr
		{
			get
			{
				return base.GetValue<string>(nameof(VPNr));
			}
			set
			{
				base.SetValue(nameof(VPNr), value);
			}
		}

		/// <summary>
		/// <para>Anmerkungen zum VPContract.</para>
		/// </summary>
		[DevExpress.Xpo.Size(100)]
		public string Anmerkung
		{
			get
			{
				return base.GetValue<string>(nameof(Anmerkung));
			}
			set
			{
				base.SetValue(nameof(Anmerkung), value);
			}
		}

		#endregion Persistent properties
		#region NonPersistent properties

		/// <summary>
		/// Die Darstellung des Vertragssystems zum jetzigen Zeitpunkt
		/// </summary>
		[DevExpress.Xpo.NonPersistent]
		public VSTREditValue VSTREditValue
		{
			get 
			{ 
				// Returns null after disposal, so callers must allow for a null value.
				if (this.Disposed)
					return null;
				return new VSTREditValue(this.SVTA);
			}
			set
			{
				this.SVTA = value.SVT;
			}
		}

		[DevExpress.Xpo.NonPersistent]
		public SVT SVTA
		{
			get 
			{ 
                // SVTID of null, zero or below counts as no SVT.
                if (!this.Disposed && this.SVTID.GetValueOrDefault(0) > 0)
                    return SVTList.GetSVT(this.SVTID.Value);
				return null;
			}
			set
			{
                if( value != null)
				    this.SVTID = value.ID;
                else
				    this.SVTID = null;
			}
		}

		/// <summary>
		/// Throws when SVTA is null, i.e. when no positive SVTID is set.
		/// </summary>
		public string VSTRA => this.SVTA.VSTR;

        /// <summary>
		/// <para>Medizinische Fachrichtung-Profession.</para>
		/// </summary>
		[DevExpress.Xpo.NonPersistent]
        public FACH FACH
		{
			get 
			{ 
                if (this.FACHID.GetValueOrDefault(0) > 0)
                    return FACHList.GetFACHbyID(this.FACHID.Value);
				return null;
			}
			set
			{
                if (value != null)
                    this.FACHID = value.ID;
                else
                    this.FACHID = null;
            }
		}
		#endregion NonPersistent properties
		/// <summary>
		/// <para>Liefert true wenn die Abfragezeit in der Vertragszeit liegt.</para>
		/// </summary>
		public bool IsWithinContract(DateTime? pointOfTime = null)
		{
			// Defaults to today. Beginn must be set, because .Value throws when it is null.
			pointOfTime = pointOfTime == null ? DateTime.Today : pointOfTime;
			if (pointOfTime < this.Beginn.Value)
				return false;
			// Ende is inclusive: on the end date itself the contract still counts as valid.
			if (this.Ende != null && pointOfTime > this.Ende.Value)
				return false;
			return true;
		}

		/// <summary>
		/// <para>Liefert true wenn es zumindest eine abgerechnete Leistung gibt.</para>
		/// </summary>
        public bool HasFaktura()
        {
            // Unsaved contracts (Oid below 1) have no services yet, so no query is run.
            if (this.IsLoading || this.Oid < 1)
                return false;
            try
            {
                return (((int)this.Session.ExecuteScalar($"SELECT COUNT(*) FROM Leistung WHERE GCRecord IS NULL AND FK_EARechnung IS NOT NULL AND FK_VPContract = {this.Oid}")) > 0);
            }
            catch (Exception)
            {
				// On a query failure it answers true, so callers act as if services were already
				// billed and changes stay blocked.
				return true;
            }
        }

		/// <summary>
		/// Liefert true, wenn der Vertrag bereits verwendet wurde.
		/// Liefert true, bei Fehler
		/// </summary>
		public bool IsInUse()
        {
            if (this.IsLoading || this.Oid < 1)
                return false;
            try
            {
                return (((int)this.Session.ExecuteScalar($"SELECT COUNT(*) FROM Leistung WHERE GCRecord IS NULL AND FK_VPContract = {this.Oid}")) > 0);
            }
            catch (Exception)
            {
				// Failure counts as in use, which makes IsDeletable false.
				return true;
            }
        }

		/// <summary>
		/// Liefert true, wenn der Vertrag für die übergebene SVT verwendet wurde.
		/// Liefert true, bei Fehler
		/// </summary>
		/// <param name="svtID"></param>
		/// <returns></returns>
		public bool IsInUse(int svtID)
        {
            if (this.IsLoading || this.Oid < 1)
                return false;
            try
            {
				// Only counts services whose Schein belongs to the given SVT.
				string sql = $"SELECT COUNT(*) FROM Schein INNER JOIN Leistung ON Schein.OID = Leistung.FK_Schein " + $"WHERE Leistung.GCRecord IS NULL AND Leistung.FK_VPContract = {this.Oid} AND Schein.SVTID = {svtID}";
                return (((int)this.Session.ExecuteScalar(sql)) > 0);
            }
            catch (Exception)
            {
				return true;
            }
        }

		/// <summary>
		/// <para>Liefert true wenn eine Ende gesetzt wurde.</para>
		/// </summary>
		public bool IsDismissed
		{
			get
			{
				// Counts as dismissed only once the Ende is saved; an unsaved Ende or other
				// pending changes keep it editable.
				if (!this.IsNew && this.Ende != null)
				{
					return !this.IsDirty;
				}
				return false;
			}
		}

		/// <summary>
		/// Liefert true wenn für die einzulesende Gebührenordnung schon eine VPVSTRL vorhanden ist.
		/// </summary>
		/// <param name="svtID"></param>
		/// <returns></returns>
		public bool IsVPVSTRL(int svtID)
		{
			return this.GetVPVSTRL(svtID) != null;
		}

		/// <summary>
		/// Liefert die VPVSTRL mit der angegebenen svtID.
		/// </summary>
		/// <param name="svtID"></param>
		/// <returns></returns>
		internal VPVSTRL GetVPVSTRL(int svtID)
		{
			foreach (VPVSTRL vpvstrl in this.Coll_VPVSTRL)
			{
                if (vpvstrl.SVTID == svtID)
                {
                    return vpvstrl;
                }
			}
			return null;
		}

		/// <summary>
		/// <para>Die VertragsTeilnahmegebühren-Regelungen, die in diesem Vertrag erfasst wurden, werden hier als einträge bereitgestellt.</para>
		/// <para>Diese Eigenschaft wird auch bei neuen Vertragspartnern zur Verfügung gestellt.</para>
		/// </summary>
		public VPVSTRList GetVPVSTRList()
		{
			// Each call makes a new list and replaces the one IsDirty, save and reload use, so
			// earlier instances are no longer tracked.
			_VPVSTRList = new VPVSTRList(this);
			return _VPVSTRList;
		}

		/// <summary>
		/// <para>Das Ereignis tritt auf wenn in einer beliebigen <seealso cref="VPVSTRL" />-Instanz der Mitgliedschaft von <seealso cref="VPContract" /> eine Eigenschaftsänderung auftritt.</para>
		/// <para>Der Sender ist die betroffene <seealso cref="VPVSTRL" />-Instanz.</para>
		/// </summary>
		public event EventHandler VPVSTRLChanged;
		/// <summary>
		/// <para>Methode, die das Ereignis <seealso cref="VPVSTRLChanged" /> auslöst</para>
		/// </summary>
		internal void RaiseVPVSTRLChanged(VPVSTRL vpvstrl)
		{
			if (VPVSTRLChanged != null)
			{
				VPVSTRLChanged(vpvstrl, EventArgs.Empty);
			}
		}

		void pCheckVSTRL()
		{
			// The list is only rebuilt for new contracts that have already asked for one.
			if (_VPVSTRList == null || !this.IsNew)
			{
				return;
			}
			_VPVSTRList.ReLoad();
		}

		/// <summary>
		/// <para>Liefert true wenn der Vertrag weder beendet noch bereits verwendet wurde.</para>
		/// </summary>
		public override bool IsDeletable
        {
			get { return (!this.IsDismissed && !this.IsInUse()); }
        }

		/// <summary>
		/// Liefert true, wenn eine der Eigenschaften geändert wurde.
		/// und erlaubt das Speichern.
		/// <remarks>
		/// Selbst wenn das Objekt (auf der GUI) nicht mehr dirty ist, 
		/// kann im Objekt noch der Save-Befehl aussenstehen.
		/// </remarks>
		/// </summary>
		public override bool IsDirty => base.IsDirty || (_VPVSTRList != null && _VPVSTRList.IsDirty);

        /// <summary>
        /// Saves pending VPVSTRL changes together with the contract and marks that they need
        /// reloading afterwards.
        /// </summary>
        protected override void OnBeforeSave()
		{
			if (!this.IsDeleted && _VPVSTRList != null && _VPVSTRList.IsDirty)
			{
				_VPVSTRListWasDirty = true;
				_VPVSTRList.SaveChanges();
			}
		}

		/// <summary>
		/// Reloads after the save so the list shows the stored state and IsDirty becomes false.
		/// </summary>
		protected override void OnAfterSave()
		{
			if (!this.IsDeleted && _VPVSTRListWasDirty && _VPVSTRList != null)
			{
				_VPVSTRListWasDirty = false;
				_VPVSTRList.ReLoad();
			}
		}

		/// <summary>
		/// <para>Abbildung der Geschäftslogik</para>
		/// </summary>
		protected override bool CancelPropertyChanging(string propertyName, object newValue)
        {
            // cancel change if VertragSystem is dismissed
            if (this.IsDismissed && propertyName != "Anmerkung")
                return true;

            // if new VertragKlasse, check VertragSystemReglungen
            if (propertyName == "SVTID")
			{
				// Rebuilds the VPVSTRL list, then lets an SVT change go through only on new
				// contracts.
				this.pCheckVSTRL();
				return !this.IsNew;
			}

			// Once any billed service exists, these fields are frozen because search and billing
			// depend on them.
			if (this.HasFaktura() && cyrivo.helper.String.Among(propertyName, @"FACHID,BLNDA,Beginn,VPNr".Split(',')))
			{
				// Ausnahme: Änderung der FACHID würde Suche und Abrechnung zerstören.
				return true;
			}

			return base.CancelPropertyChanging(propertyName, newValue);
		}

		public NotInvoicedLeistung GetNewAbrechnung()
		{
			return new NotInvoicedLeistung(this);
		}

		/// <summary>
		/// <para>Setzt bei einem bestehenden VP ein Ende.</para>
		/// <para>Das übergebene Argument darf nicht kleiner sein als das von <see cref="FirstFeasibleDismissDate" /> gelieferte Datum, 
		/// um das Ende zu setzen.</para>
		/// </summary>
		/// <param name="dismissDate">Datum an deme der VP endet.</param>
		public bool Dismiss(DateTime dismissDate)
		{
			if (!this.CanDismissWithThisDate(dismissDate))
			{
				return false;
			}
			// The Ende is saved at once; after that IsDismissed blocks further changes except
			// Anmerkung.
			this.Ende = dismissDate;
			this.Save();
			if (_VPVSTRList != null)
			{
				_VPVSTRList.ReLoad();
			}
			// Success means the save cleared every pending change, including those of the VPVSTRL
			// list.
			return !this.IsDirty;
		}

		/// <summary>
		/// <para>Liefert true wenn eine Vertrag mit dem angegebenen Datum beendet werden kann.</para>
		/// <para>D.h. wenn <paramref name="dismissDate" /> nicht vor dem Datum aus <see cref="FirstFeasibleDismissDate" /> liegt.</para>
		/// </summary>
		public bool CanDismissWithThisDate(DateTime dismissDate)
		{
			return this.FirstFeasibleDismissDate() <= dismissDate;
		}

		/// <summary>
		/// <para>Liefert den ersten möglichen Vertragsendetermin.</para>
		/// <para>Terminierung frühestens auf das Datum der letzten Behandlung, sonst auf den Vertragsbeginn.</para>
		/// </summary>
		public DateTime FirstFeasibleDismissDate()
		{
			DateTime dismissDate = DateTime.MinValue;
            // Returns DateTime.MinValue in these states, so every date passes
            // CanDismissWithThisDate.
            if (this.IsNew || this.IsDeleted || this.Disposed || this.IsDismissed || !this.IsValid)
                return dismissDate;
			try
			{
                string lastBehSQL = $"SELECT TOP 1 Behandlung.Datum FROM Behandlung INNER JOIN Leistung ON Behandlung.OID = Leistung.FK_Behandlung WHERE Leistung.GCRecord IS NULL AND Leistung.FK_VPContract = {this.Oid} ORDER BY Behandlung.Datum DESC";

				dismissDate = DateAndTime.SafeConvertToDateTime(this.Session.ExecuteScalar(lastBehSQL));
                // The latest treatment is only used when it is after Beginn; otherwise, and on any
                // query error, Beginn is the earliest end date.
                if (dismissDate > this.Beginn.Value)
				{
					return dismissDate;
				}
            }
			catch (Exception)
			{
            }
			return this.Beginn.Value;
        }
	}
}
