/*
 * Builds a check list for one contract from every SVT except the contract's own. Each member
 * remembers its existing VPVSTRL, is checked exactly when one exists, and may be locked with a
 * remark. Toggling a member raises Changed and notifies the contract. SaveChanges turns the
 * difference between check state and existing record into deletions or new VPVSTRL objects.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;
using cyrivo.xpo;

namespace cyrivo.app.core
{
	public class VPVSTRListMember
	{
		bool _Checked;
		/// <summary>
		/// Set by the owning list; raised only when the value really changes.
		/// </summary>
		internal Action<VPVSTRListMember> CheckedChanged;
		SVT _SVT;
		VPVSTRL _VPVSTRL;
		string _Bemerkung;

		internal enum VPVSTRLNotAllowed
		{
			IsChangeable,
			IsVSTRA,
			IsInUse,
			IsLiquidated,
			IsDismissed,
			IsVSTRL
		}
		internal VPVSTRListMember(SVT svt, VPVSTRL vSTRL = null, VPVSTRLNotAllowed allowed = VPVSTRLNotAllowed.IsChangeable)
		{
			_SVT = svt;
			_VPVSTRL = vSTRL;
			_Checked = (vSTRL != null);
			pSetChangeable(allowed);
		}

		public bool Checked
		{
			get { return _Checked; }
			set
			{
				// Locked members drop writes without any error.
				if (!Changeable)
					return;

				if (_Checked != value)
				{
					_Checked = value;
					if (CheckedChanged != null)
						CheckedChanged(this);
				}
			}
		}

		public bool IsDirty
		{
			get 
			{
				if (!Changeable)
					return false;
				
				// Checked without a record means added, unchecked with a record means removed, and
				// locked members report neither.
				return IsAdded || IsRemoved; 
			}
		}

		public bool IsAdded
		{
			get
			{
				if (!Changeable)
					return false;

				return Checked && VPVSTRL == null;
			}
		}

		public bool IsRemoved
		{
			get
			{
				if (!Changeable)
					return false;

				return !Checked && VPVSTRL != null;
			}
		}

		public SVT SVT
		{
			get { return _SVT; }
			set { }
		}

		public string SVTKtg
		{
			get { return _SVT.KtgSVT; }
			set { }
		}

		public VPVSTRL VPVSTRL
		{
			get 
			{
				return _VPVSTRL; 
			}
			set
			{ 
			}
		}

		void pSetChangeable(VPVSTRLNotAllowed allowed)
		{
			// Any reason other than IsChangeable locks the member and sets a remark; IsChangeable
			// leaves the remark null.
			Changeable = false;
			switch (allowed)
			{
				case VPVSTRLNotAllowed.IsVSTRA:
					_Bemerkung = "Eigener Vertrag eingerichtet";
					break;
				case VPVSTRLNotAllowed.IsInUse:
					_Bemerkung = "Ist bereits in Verwendung";
					break;
				case VPVSTRLNotAllowed.IsLiquidated:
					_Bemerkung = "Historische SVT";
					break;
				case VPVSTRLNotAllowed.IsDismissed:
					_Bemerkung = "Vertrag gekündigt!";
					break;
				case VPVSTRLNotAllowed.IsVSTRL:
					_Bemerkung = "Wird bereits über einen anderen SVT abgerechnet";
					break;
				default:
					Changeable = true;
					break;
			}
		}

		public bool Changeable 
		{ 
			get; 
			private set;
		}
		public string Bemerkung
		{
			get { return _Bemerkung; }
			set { }
		}
		
	}

	/// <summary>
	/// Liste der VSTRL´s zum Vertrag.
	/// Enhält alle verfügbaren SVT´s.
	/// Enthält zunächst alle bereits eingerichteten VSTRL als Checked=true.
	/// Es können beliebig viele SVT´s checked werden.
	/// SaveChanges() kann VSTRL´s hinzufügen oder löschen.
	/// </summary>
	public class VPVSTRList : BindingList<VPVSTRListMember>
	{
		VPContract _Contract;

		/// <summary>
		/// Eine Checked-Changed in einem Member
		/// </summary>
		public event EventHandler Changed;

		internal VPVSTRList(VPContract contract)
		{
			_Contract = contract;
			pFillUpList();
		}

		public void ReLoad()
		{
			foreach (VPVSTRListMember member in this)
			{
				// Unsubscribing before Clear keeps old members from raising events into this list.
				member.CheckedChanged -= pCheckedChanged;
			}
			Clear();
			pFillUpList();
		}

		void pFillUpList()
		{
			foreach (SVT svt in SVTList.SVTs)
			{
				// Eigene nicht hinzufügen!
				if (_Contract.SVTA.Equals(svt))
					continue;

				VPVSTRListMember.VPVSTRLNotAllowed notAllowed
					= VPVSTRListMember.VPVSTRLNotAllowed.IsChangeable;
				var vSTRL = _Contract.GetVPVSTRL(svt.ID);
				// A dismissed contract locks every member; otherwise an existing record locks only
				// when in use, and an SVT without a record locks when liquidated today.
				if (_Contract.IsDismissed)
					notAllowed = VPVSTRListMember.VPVSTRLNotAllowed.IsDismissed;
				else if (vSTRL != null)
				{
					if (vSTRL.IsInUse)	// Ist in Verwendung!
						notAllowed = VPVSTRListMember.VPVSTRLNotAllowed.IsInUse;
				}
				else if (svt.IsLiquidated(DateTime.Today))
					notAllowed = VPVSTRListMember.VPVSTRLNotAllowed.IsLiquidated;

				var member = new VPVSTRListMember(svt, vSTRL, notAllowed);
				member.CheckedChanged += pCheckedChanged;
				Add(member);
			}
		}

		void pCheckedChanged(VPVSTRListMember member)
		{
			if (Changed != null)
				Changed(member, EventArgs.Empty);
			// The contract receives the member's existing record, which is null for a member not
			// yet saved.
			_Contract.RaiseVPVSTRLChanged(member.VPVSTRL);
		}

		public bool IsDirty
		{
			get
			{
				foreach (VPVSTRListMember item in this)
					if (item.IsDirty)
						return true;

				return false;
			}
		}

		public void SaveChanges()
		{
			foreach (VPVSTRListMember member in this)
			{
				// Only deletes or creates objects, with new records created in the contract
				// collection's session; no save is issued here.
				if (member.IsRemoved)
					member.VPVSTRL.Delete();
				else if (member.IsAdded)
				{
					// Neu einfügen
					var vSTRL = Factory.XPO.NewEO<VPVSTRL>(_Contract.Coll_VPVSTRL.Session);
					vSTRL.SVT = member.SVT;
					_Contract.Coll_VPVSTRL.Add(vSTRL);
				}
			}
		}

	}
}
