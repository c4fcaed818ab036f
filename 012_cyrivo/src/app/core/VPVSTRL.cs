/*
 * Links a contract to one SVT, stored only by its ID. SVT resolves that ID through SVTList, the
 * edit-value properties wrap SVT objects for editing, and SVTA comes from the contract.
 */
using System;
using System.Collections.Generic;
using DevExpress.Xpo;
using cyrivo.xpo;

namespace cyrivo.app.core
{
	/// <summary>
	/// VorParameter für Stammdaten- und Leistungs-Template beim KH-Muster
	/// </summary>
	public class VPVSTRL : CYRIVOObject
	{
		protected VPVSTRL(Session session)
			: base(session)
		{
		}

		[Association, Persistent("FK_VPContract")]
		public VPContract VPContract
		{
			get { return GetParent<VPContract>(); }
			private set { SetParent<VPContract>(value); }
		}

		[Persistent]
		public Int32? SVTID
		{
			get { return GetValue<Int32?, SVTID>(); }
			private set { SetValue<SVTID>(value); }
		}

		public bool IsInUse
		{
			get
			{
				// Asks the contract with the stored ID, or 0 when none is set.
				return VPContract.IsInUse(SVTID.GetValueOrDefault());
			}
		}

		[NonPersistent]
		public VSTREditValue VSTREditValue
		{
			get
			{
				if (Disposed)
					return null;

				return new VSTREditValue(SVT);
			}
			internal set
			{
				SVT = value.SVT;
			}
		}

		[NonPersistent]
		public SVT SVT
		{
			get
			{
				// No lookup after disposal, and an ID of null or 0 yields no SVT.
				if (!Disposed)
					if (SVTID.GetValueOrDefault(0) > 0)
						return SVTList.GetSVT(SVTID.Value);
				return null;
			}
			internal set
			{
				// Assigning null clears the stored ID.
				if (value != null)
					SVTID = value.ID;
				else
					SVTID = null;
			}
		}

		[NonPersistent]
		public VSTREditValue VSTRAEditValue
		{
			get
			{
				if (Disposed)
					return null;

				return new VSTREditValue(SVTA);
			}
		}

		[NonPersistent]
		public SVT SVTA
		{
			get
			{
				if (Disposed)
					return null;

				return VPContract.SVTA;
			}
		}
	}
}
