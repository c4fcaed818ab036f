/*
 * A persistent room with a Guid and a name. It flags a name change made outside loading until the
 * next save clears the flag, and it finds its scheduler resource through LCDBMinister by its Oid.
 */
using DevExpress.Xpo;
using System;

namespace drametro.scheduler.desktop
{
	internal class LCRoom : XPObject
	{
		Guid _Guid;
		string _Name;
		bool _IsDirty;

		public LCRoom(UnitOfWork session) : base(session) { }

		public Guid Guid
		{
			get { return _Guid; }
			set { SetPropertyValue("Guid", ref _Guid, value); }
		}
		public string Name
		{
			get { return _Name; }
			set 
			{
				_IsDirty |= !IsLoading && _Name != value;
				SetPropertyValue("Name", ref _Name, value);
			}
		}

		public bool IsDirty { get { return !IsDeleted && _IsDirty; } }

		protected override void OnSaved()
		{
			_IsDirty = false;
			base.OnSaved();
		}
		public LCResource Resource
		{
			get { return LCDBMinister.LCResources.GetLCRoomResource(Oid); }
		}
		public override string ToString()
		{
			return _Name;
		}
	}
}
