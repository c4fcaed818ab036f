/*
 * Manages the Leistung items of a Behandlung and decides which items may join or leave the
 * collection. A CollectionChanged handler rejects disallowed adds and removes by throwing, marks
 * the collection changed and writes fiscal journal entries. Removals are journaled at once, new
 * items after their own save, and price changes of stored items during the session's Saving event.
 * After the session's Saved event, one AppMsgLeistungChanged is sent if anything changed. Helper
 * methods create items from a Schein or by cloning, and SortedLeistung orders items by position
 * name and sums their prices.
 */
using System;
using System.Collections.Generic;
using cyrivo.helper.list;
using cyrivo.helper.validation;
using cyrivo.repository.condition;
using cyrivo.repository.obj;
using cyrivo.repository.session;
using cyrivo.xpo;
using cyrivo.xpo.validation;
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;

namespace cyrivo.app.core
{
	public class LeistungProvider: CYRIVOCollection
	{
		/// <summary>
		/// Collects changes between session saves and is reset after each Saved event.
		/// </summary>
		private bool _Disposed;
		private bool _Dirty;

		/// <summary>
		/// New items whose journal entry waits for their own save.
		/// </summary>
		private List<Leistung> _NewLeistungenToAdd= new List<Leistung>();

		internal LeistungProvider( Session session, CYRIVOObject theOwner, XPMemberInfo refProperty): base( session, theOwner, refProperty)
		{
			// The session handlers attached below are removed again in Dispose.
			pDelegateCollectionChanged();

			((CYRIVOSession) theOwner.Session).Saving+= pSaving;
			((CYRIVOSession) theOwner.Session).Saved+= pSaved;
		}

		protected override void Dispose( bool disposing)
		{
			try
			{
				if( !_Disposed)
				{
					// The flag is set first so repeated Dispose calls skip the detach; the session
					// is only touched while the owner is still alive.
					_Disposed= true;
					if( Parent!=null && !Parent.Disposed)
					{
						( (CYRIVOSession) Parent.Session).Saving-= pSaving;
						( (CYRIVOSession) Parent.Session).Saved-= pSaved;
					}
				}
			}
			finally
			{
				base.Dispose( disposing);
			}
		}

		public Behandlung Behandlung
		{
			get { return Parent as Behandlung;}
		}

		private void pDelegateCollectionChanged()
		{
			this.CollectionChanged+= delegate( object s, XPCollectionChangedEventArgs e)
			{
				Behandlung behandlung= Behandlung;

				// Changes made while the Behandlung is missing, loading, deleted or disposed skip
				// every check and journal entry.
				if( behandlung==null || behandlung.IsLoading || behandlung.IsDeleted || behandlung.Disposed) return;

				if( e.CollectionChangedType==XPCollectionChangedType.BeforeAdd)
				{
					// Throwing here rejects the item being added.
					if( !CanAddThisLeistung( (Leistung) e.ChangedObject))
					{
						throw new Exception( "Leistung nicht hinzufügbar!");
					}
					_Dirty= true;
					// New items are only queued here; their journal entry is written after they
					// are saved.
					pAddNewLeistungenDEPCandidate( (Leistung) e.ChangedObject);
				}
				else if( e.CollectionChangedType==XPCollectionChangedType.BeforeRemove)
				{
					if( !CanDeleteLeistung( ((Leistung)e.ChangedObject).Oid))
					{
						throw new Exception( "Leistung nicht löschbar!");
					}
					_Dirty= true;
					// A removal is journaled at once, before the session is saved.
					pWriteLeistungJournal( (Leistung) e.ChangedObject, KRLSessionWatchlist.Vorgang.Deleted);
				}
			};
		}

		private void pSaving( object sender, EventArgs e)
		{
			foreach( object o in ( (SessionSavingEventArgs) e).ObjectsToSave)
			{
				Leistung leistung= o as Leistung;

				// Only stored items of this collection with a non-zero price difference are
				// journaled as changed.
				if( leistung!=null && !leistung.IsNew && this.Lookup( leistung.Oid)!=null)
				{
					if( leistung.Differenzbetrag!=0m)
					{
						pWriteLeistungJournal( leistung, KRLSessionWatchlist.Vorgang.Changed);
					}
				}
			}
			// Also counts changes the handler did not see, so pSaved can send a message for them.
			_Dirty|= IsDirty;
		}

		private void pSaved( object s, EventArgs e)
		{
			try
			{
				// The flag is cleared even if sending throws, so the message is not repeated on
				// the next save.
				if( _Dirty) pSendLeistungChangedMsg();
			}
			finally
			{
				_Dirty= false;
			}
		}

		private void pSendLeistungChangedMsg()
		{
			AppMsgDirektor.App.DistributeThisMsg( new AppMsgLeistungChanged( Behandlung));
		}

		private void pAddNewLeistungenDEPCandidate( Leistung l)
		{
			// Stored items and duplicates are ignored, so each new item gets one Saved handler.
			if( l.IsNew && !_NewLeistungenToAdd.Contains( l))
			{
				_NewLeistungenToAdd.Add( l);
				l.Saved+= pSaveNewLeistungToDEP;
			}
		}

		private void pSaveNewLeistungToDEP( object sender, EventArgs e)
		{
			Leistung l= sender as Leistung;

			if( l!=null)
			{
				// The handler removes itself, so each item gets one New journal entry.
				l.Saved-= pSaveNewLeistungToDEP;
				_NewLeistungenToAdd.Remove( l);
				pWriteLeistungJournal( l, KRLSessionWatchlist.Vorgang.New);
			}
		}

		public void AddLeistung( Schein schein)
		{
			Leistung l;
			
			foreach( Verordnung v in schein.Coll_Verordnung)
			{
				// One item per Verordnung whose PLPos is not obsolete on the Behandlung date,
				// priced from that date's tariff.
				if( !v.PLPos.IsObsoletAtThisDate( Behandlung.Datum.Value))
				{
					l= Factory.XPO.NewEO<Leistung>( Session);
					l.ScheinEditValue= new ScheinEditValue( schein);
					l.LPosEditValue= v.LPosEditValue;

					if( v.IsVP)
					{
						int anzahl= schein.AnzahlOffen( v.LPosEditValue);
						// For VP positions the count is capped at 1 by the open count: 3 open
						// gives 1, 0 open gives 0.
						l.Anzahl= anzahl>=1? 1: anzahl;
					}
					else
					{
						l.Anzahl= 1;
					}
					l.Preis= v.PLPos.TarifChain.GetTarif( Behandlung.Datum.Value);

					// Add runs the CollectionChanged checks, which can throw and reject the item.
					Add( l);
				}
			}
		}

		public Leistung AddLeistungClone( Leistung template)
		{
			// Templates whose position IsKm are cloned only through AddKmLeistungClone; null means
			// nothing was added.
			if( template.LPosEditValue.IsKm || !CanAddLeistungClone( template)) return null;

			int anzahl= 0;
			Leistung l= Factory.XPO.NewEO<Leistung>( Session);
			if( template.Schein!=null)
			{
				l.ScheinEditValue= template.ScheinEditValue;
				anzahl= template.Schein.AnzahlOffen( template.LPosEditValue);
			}
			
			l.LPosEditValue= template.LPosEditValue;

			if( template.IsVP)
			{
				// The smaller of template count and open count, e.g. template 3 with 2 open gives
				// 2; without a Schein the open count stays 0. The price is read again from the
				// tariff.
				l.Anzahl= anzahl>=template.Anzahl? template.Anzahl: anzahl;
				l.Preis= template.PLPos.TarifChain.GetTarif( Behandlung.Datum.Value);
			}
			else
			{
				l.Anzahl= template.Anzahl;
				// Other positions copy count and price unchanged.
				l.Preis= template.Preis;
			}

			Add( l);
			return l;
		}

		public bool CanAddLeistungClone( Leistung template)
		{ 	
			// Rejects counts below 1, negative prices, a position already present and one obsolete
			// on the treatment date; VP clones also need a treatment date not in the future, a
			// Schein dated on or before it, open units and a matching contract.
			if( template.Anzahl<1 ||
				template.Preis<0 || Contains( template.PLPos) || template.LPosEditValue.IsObsoletAtThisDate( Behandlung.Datum.Value))
			{
				return false;
			}
			// beide als VP  sind nicht kombinierbar
			else if ( template.IsVP)
			{
				// VP-NICHT-EINLESE-GRUND anstelle VODatum
				// Es gibt nur die Frist, aber nicht den letzten Tag
				// für eine neue Verordnung
				// Deshalb bitter beachten:
				// Der Übertrag darf (!) am Tag nach dem VODatum beginnen.
				// Leistungen am VODatum sind aber noch zulässig!
				return 	Behandlung.Datum.HasValue && Behandlung.Datum.Value<=DateTime.Today &&
						IsLaterThanVODatum( template) &&
						template.Schein.AnzahlOffen( template.LPosEditValue)>0 &&
						template.Schein.IsWithinContract( template.LPosEditValue, Behandlung.Datum.Value);
			}
			return true;
		}

		public Leistung AddKmLeistungClone( Leistung template)
		{
			// Added only for a km template when the collection already has an HB position and no
			// km position yet.
			if( !template.LPosEditValue.IsKm || !IsHB || IsKm) return null;

			Leistung l= Factory.XPO.NewEO<Leistung>( Session);

			l.Anzahl= template.Anzahl;
			l.ScheinEditValue= template.ScheinEditValue;
			l.LPosEditValue= template.LPosEditValue;
			l.Preis= template.Preis;

			Add( l);
			return l;
		}

		public bool CanAddThisLeistung( Leistung addThis)
		{
			// Same rules as CanAddLeistungClone, but with the item's own validation instead of the
			// count and price checks, and for VP without the open-count check.
			if( !addThis.IsValid || Contains( addThis.PLPos) || addThis.LPosEditValue.IsObsoletAtThisDate( Behandlung.Datum.Value))
			{
				return false;
			}
			// beide als VP  sind nicht kombinierbar
			else if ( addThis.IsVP)
			{
				return 	Behandlung.Datum.HasValue && Behandlung.Datum.Value<=DateTime.Today &&
						IsLaterThanVODatum( addThis) &&
						IsWithinContract( addThis);
			}
			return true;
		}

		public bool Contains( PLPos pLPos)
		{
			if( pLPos==null) return false;

			foreach( Leistung l in this)
			{
				// Matches by PLPos Oid, so two objects for the same stored position count as
				// equal; items without a position are skipped.
				if( l.PLPos!=null && pLPos.Oid==l.PLPos.Oid)
				{
					return true;
				}
			}
			return false;
		}

		public bool IsHB
		{
			get
			{
				foreach( Leistung l in this)
				{
					if( l.LPosEditValue.IsHB) return true;
				}
				return false;
			}
		}

		public bool IsKm
		{
			get
			{
				foreach( Leistung l in this)
				{
					if( l.LPosEditValue.IsKm) return true;
				}
				return false;
			}
		}

		public bool IsVP
		{
			get
			{
				foreach( Leistung l in this)
				{
					if( l.LPosEditValue.IsVP) return true;
				}
				return false;
			}
		}

		public bool AllLeistungenLaterThanVODatum
		{
			get
			{
				foreach( Leistung l in this)
				{
					if( l.LPosEditValue.IsVP)
					{
						// A VP item without a Schein or with a prescription date after the
						// treatment date fails; a null date on either side makes the comparison
						// false, so it passes.
						if( l.Schein==null || l.Schein.VerordnungDatum>Behandlung.Datum) return false;
					}
				}
				return true;
			}
		}

		// VP-NICHT-EINLESE-GRUND anstelle VODatum
		// Es gibt nur die Frist, aber nicht den letzten Tag
		// für eine neue!!! Verordnung
		// Deshalb bitter beachten:
		// Der Übertrag darf (!) am Tag nach dem VODatum beginnen.
		// Leistungen am VODatum sind aber noch zulässig!
		public bool IsLaterThanVODatum( Leistung l)
		{
			if( l.Schein!=null)
			{
				DateTime? vodatum= l.Schein.VerordnungDatum;
				DateTime? behDatum= Behandlung.Datum;
				// Missing dates count as not later; equal dates are allowed, so a prescription and
				// a treatment on the same day give true.
				if( !vodatum.HasValue || !behDatum.HasValue) return false;
				return vodatum.Value<=behDatum.Value;
			}
			return false;
		}

		public bool AllLeistungenWithinContract
		{
			get
			{
				foreach( Leistung l in this)
				{
					if( !IsWithinContract( l)) return false;
				}
				return true;
			}
		}

		public static bool IsWithinContract( Leistung l)
		{
			if( l.LPosEditValue.IsVP)
			{
				// Only VP items are checked; they need a Schein whose contract covers them.
				if( l.Schein==null || !l.Schein.IsWithinContract( l)) return false;
			}
			return true;
		}

		public bool DeleteLeistung( int leistungOid)
		{
			// An unknown Oid throws; a known item that is not deletable stays, and false is
			// returned.
			Leistung l= (Leistung) Lookup( leistungOid);
			
			if( l==null)
			{
				throw new CYRIVOObjectException("Falscher Key!");
			}
			if( l.IsDeletable) l.Delete();
			return l.IsDeleted;
		}

		public bool CanDeleteLeistung( int leistungOid)
		{
			// Unlike DeleteLeistung, an unknown Oid returns false; the BeforeRemove handler relies
			// on this check.
			Leistung l= (Leistung) Lookup( leistungOid);
			
			if( l==null)
			{
				return false;
			}
			return l.IsDeletable;
		}

		public bool HasFaktura
		{
			get
			{
				try
				{
					foreach( Leistung l in this)
					{
						if( l.HasFaktura) return true;
					}
				}
				catch( InvalidOperationException)
				{
					// eine Fakturierung ist aktiviert
					// und die Liste wurde während der 
					// Abfrage verändert
					return true;
				}
				return false;
			}
		}

		public SortedLeistung NichtFakturierteLeistungen
		{
			get
			{
				// Builds a new list on each call, sorted by position name.
				SortedLeistung fehlende= new SortedLeistung();

				foreach( Leistung l in this)
				{
					if( !l.HasFaktura) fehlende.Add( l);
				}
				return fehlende;
			}
		}

		private void pWriteLeistungJournal( Leistung leistung, KRLSessionWatchlist.Vorgang vorgang)
		{
			// Each call builds a LeistungJournal for this Behandlung and Vorgang and accepts it
			// through a writer disposed right afterwards.
			using( FiskalJournalWriter journal= new FiskalJournalWriter( new LeistungJournal( leistung, Behandlung, vorgang)))
			{
				journal.Accept();
			}
		}
	}

	public sealed class SortedLeistung : SortedList<Leistung>
	{
		public SortedLeistung(): base(new OrderedLeistungComparer())
		{
			//Nothing to do
		}

		public decimal Betrag
		{
			get
			{
				decimal summe= default( decimal);

				foreach( Leistung l in this)
				{
					// Null prices count as zero.
					summe+= l.Preis.GetValueOrDefault();
				}
				return summe;
			}
		}

		private class OrderedLeistungComparer: System.Collections.Generic.IComparer<Leistung>
		{
			public int Compare( Leistung x, Leistung y)
			{
				// Orders by position name using the culture-sensitive string CompareTo.
				return x.LPosEditValue.Bezeichnung.CompareTo( y.LPosEditValue.Bezeichnung);
			}
		}
	}


	public class AppMsgLeistungChanged: AppMsgBase
	{
		public readonly Behandlung Behandlung;

		public AppMsgLeistungChanged( Behandlung behandlung)
		{
			this.Behandlung= behandlung;
		}

		public override object Signation
		{
			get
			{
				// The signature is the Oid of the Behandlung's Serie.
				return Behandlung.Serie.Oid;
			}
		}
	}
}
