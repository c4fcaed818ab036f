/*
 * A persistent scheduler resource that stands for either a therapist or a room. FK_LCResourceObj
 * and Guid link it to the matching LCTherapist or LCRoom, which it looks up through
 * LCDBMinister.LCResources. It owns a collection of LCTimeTable objects sorted by start. WorkTimes
 * uses the latest table that starts on or before a date and otherwise falls back to
 * LCTimeTable.DefaultWorkTimes, and WorkTimeDay, WorkTimeWorkWeek and IsWorkTime are built on
 * WorkTimes. Permission checks always pass for rooms and go to the current session's calendar user
 * for therapists. Equality and hashing switch to the Guid once the foreign key is set.
 */
using drametro.ctrl;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.XtraScheduler;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace drametro.scheduler.desktop
{
	internal class LCResource : XPObject
	{
        public static Int32 DefaultColor = System.Drawing.Color.Green.ToArgb();
        private int _FK_LCResourceObj;
		private Guid _Guid;
		ResourceType _ResourceType;
		bool _Aktiv = true;
		int _DefaultLCResource;
        Guid _DefaultResourceGuid = Guid.Empty;
        AppointmentType _DefaultAppointmentType = AppointmentType.Normal;
		private int _DefaultTerminDuration;
		private Int32 _Color;
		bool _AllowDoubleOccupancy;

		public LCResource(UnitOfWork session) : base(session) { }

		[Association("LCResource_LCTimeTable")]
		public XPCollection<LCTimeTable> Coll_LCTimeTable
		{
			get
			{
				XPCollection<LCTimeTable> result = GetCollection<LCTimeTable>("Coll_LCTimeTable");
				// Removing a table from this collection also deletes the table.
				result.DeleteObjectOnRemove = true;
				// Ascending sorting by Start is applied only when no sorting exists, and
				// pFindTimeTableByDate relies on this order.
				if (result.Sorting.Count == 0)
					result.Sorting = new SortingCollection(new SortProperty[] { new SortProperty("Start", DevExpress.Xpo.DB.SortingDirection.Ascending) });
				return result;
			}
		}

		/// <summary>
		/// Oid of the linked LCTherapist or LCRoom, read according to ResourceType; values below 1
		/// make Equals and GetHashCode fall back to the base object identity.
		/// </summary>
		[Persistent]
		public int FK_LCResourceObj
		{
			get { return _FK_LCResourceObj; } private set { SetPropertyValue("FK_LCResourceObj", ref _FK_LCResourceObj, value); }
		}

        /// <summary>
        /// Number that uniquely identifies a resource.
        /// </summary>
        [Persistent]
		public Guid Guid
		{
			get { return _Guid; } private set { SetPropertyValue("Guid", ref _Guid, value); }
		}

        /// <summary>
        /// Type of the represented resource in bound storage.
        /// </summary>
        [Persistent]
		public ResourceType ResourceType
		{
			get { return _ResourceType; } private set { SetPropertyValue("ResourceType", ref _ResourceType, value); }
		}

        public bool Aktiv
		{
			get { return _Aktiv; }
			set
			{
				// Outside loading, a therapist cannot be set inactive; rooms can be set inactive and
				// active again.
				if (!IsLoading && ((IsTherapist && !value))) return; // Therapeuten können nicht de-aktiviert werden
				SetPropertyValue("Aktiv", ref _Aktiv, value);
			}
		}

		public Int32 DefaultLCResource
		{
			get { return _DefaultLCResource; }
			set { SetPropertyValue("DefaultLCResource", ref _DefaultLCResource, value); }
		}

        public Guid DefaultResourceGuid
        {
            get { return _DefaultResourceGuid; }
            set { SetPropertyValue("DefaultResourceGuid", ref _DefaultResourceGuid, value); }
        }

        public AppointmentType DefaultAppointmentType
        {
            get { return _DefaultAppointmentType; }
            set { SetPropertyValue("DefaultAppointmentType", ref _DefaultAppointmentType, value); }
        }

        public Int32 DefaultAppointmentDuration
		{
			// A stored value of zero or less reads as 30, so an unset duration of 0 yields 30
			// minutes.
			get { return _DefaultTerminDuration > 0 ? _DefaultTerminDuration : 30; }
			set { SetPropertyValue("DefaultAppointmentDuration", ref _DefaultTerminDuration, value); }
		}

		public Int32 Color
		{
			get { return _Color; }
			set { SetPropertyValue("Color", ref _Color, value); }
		}

        /// <summary>
        /// Termin Doppelbelegung ist im Soll
        /// </summary>
        public bool AllowDoubleOccupancy
		{
			get { return _AllowDoubleOccupancy; }
			set { SetPropertyValue("AllowDoubleOccupancy", ref _AllowDoubleOccupancy, value); }
		}

		public LCTherapist LCTherapist
		{
			// Looks the therapist up by FK_LCResourceObj and yields null for rooms; the LCRoom
			// property below does the same for rooms.
			get { return IsTherapist ? LCDBMinister.LCResources.GetLCTherapist(FK_LCResourceObj) : null; }
		}

		public LCRoom LCRoom
		{
			get { return IsRoom ? LCDBMinister.LCResources.GetLCRoom(FK_LCResourceObj) : null; }
		}

		[NonPersistent]
		public int LCTherapistOid => ResourceType == ResourceType.Therapist ? FK_LCResourceObj : -1;

		[NonPersistent]
		public int LCRoomOid => ResourceType == ResourceType.Room ? FK_LCResourceObj : -1;

		public bool IsTherapist
		{
			get { return _ResourceType == ResourceType.Therapist; }
		}

		public bool IsRoom
		{
			get { return _ResourceType == ResourceType.Room; }
		}

		[NonPersistent]
		public string Name
		{
			// Therapist resources show the therapist's last name. The setter ignores therapists
			// and renames only the linked room, cutting a 120-character name down to its first
			// 100.
			get { return IsTherapist ? LCTherapist.LastName : LCRoom.Name; }

			set
			{
				if (IsTherapist) return;
				if (value != null && (value.Length > 100))
					value = value.Substring(0, 100);
				LCRoom.Name = value;
			}
		}

		/// <summary>
		/// Therapist resources are never deletable; a room is deletable only while no appointment
		/// refers to it.
		/// </summary>
		public bool IsDeletable => IsTherapist ? false : !IsUsed;

		/// <summary>
		/// Returns a value indicating whether the represented resource is used in the bound storage.
		/// </summary>
		public bool IsUsed
		{
			get
			{
				CriteriaOperator criteria;
				// Searches GlobalSession for any appointment whose RoomOid or TherapistOid equals
				// the linked object's Oid, and a single match is enough.
				if (IsRoom) criteria = new BinaryOperator("RoomOid", LCRoom.Oid);
				else criteria = new BinaryOperator("TherapistOid", LCTherapist.Oid);
				return LCDBConnection.GlobalSession.FindObject<LCAppointment>(criteria) != null;
			}
		}

		/// <summary>Aus technischen Gründen (Rechte), werden alle Raumresourcen als changeable ausgewiesen.</summary>
		public bool IsReadableByCurrentUser => pIsPermissionTypeGrantedToCurrentUser(PermissionType.Read);
		public bool IsWritableByCurrentUser => pIsPermissionTypeGrantedToCurrentUser(PermissionType.ReadWrite);

		private bool pIsPermissionTypeGrantedToCurrentUser(PermissionType permissionType)
		{
			// For therapists the check uses this resource's Guid against the current calendar
			// user's granted permissions.
			if (IsRoom) return true; // Wird vom Server immer gewährt
			return LCSession.CurrentSession.CalendarUser.IsPermissionTypeGranted(Guid, permissionType);
		}

        
		protected override void OnDeleting()
		{
			// Runs before the linked room and the base deletion, so deleting a therapist, or a
			// room that has appointments, throws and nothing is deleted.
			if (!IsDeletable) throw new Exception("Nicht löschbar");
			LCRoom.Delete();
			base.OnDeleting();
		}

		protected override void OnSaved()
		{
		}

		public static LCResource CreateNewResource(LCRoom raum, UnitOfWork session)
		{
			// pSetResource fills in the type, default color, key, Guid and name.
			var newResource = new LCResource(session);
            newResource.pSetResource(raum);
			return newResource;
		}

		public static LCResource CreateNewResource(LCTherapist anwender, UnitOfWork session)
		{
			var newResource = new LCResource(session);
            newResource.pSetResource(anwender);
			return newResource;
		}

        /// <summary>
        /// Create a resource from the specified therapist.
        /// </summary>
        /// <param name="anwender"></param>
        private void pSetResource(LCTherapist anwender)
		{
			// The type is set first because the Name setter checks IsTherapist, and IsTherapist
			// reads this field.
			_ResourceType = ResourceType.Therapist;
            Color = LCResource.DefaultColor;
			FK_LCResourceObj = anwender.Oid;
			Guid = anwender.Guid;
			Name = anwender.LastName;
		}

        /// <summary>
        /// Create a resource from the specified room.
        /// </summary>
        /// <param name="raum"></param>
        private void pSetResource(LCRoom raum)
		{
			// The type is set first because the Name setter then writes through the LCRoom lookup,
			// which needs IsRoom to be true.
			_ResourceType = ResourceType.Room;
			Color = LCResource.DefaultColor;
			FK_LCResourceObj = raum.Oid;
			Guid = raum.Guid;
			Name = raum.Name;
		}

		public List<TimeOfDayInterval> WorkTimes(DateTime date)
		{
			var timeTable = pFindTimeTableByDate(date);
			// Falls back to the built-in weekday defaults when no table starts on or before the
			// date.
			if (timeTable == null) return LCTimeTable.DefaultWorkTimes(date);
			return timeTable.WorkTimes(date);
		}

		private LCTimeTable pFindTimeTableByDate(DateTime date)
		{
			// The collection is sorted by Start, so the first match from the end is the latest
			// table already in force: with tables starting at S1 < S2, a date between them gets
			// the S1 table.
			for (int i = Coll_LCTimeTable.Count - 1; i >= 0; i--)
				if (Coll_LCTimeTable[i].Start <= date) return Coll_LCTimeTable[i];
			return null;
		}

		public LCTimeTable AddTimeTable(DateTime startDate)
		{
			foreach (var element in Coll_LCTimeTable)
				if (element.Start.Date == startDate.Date) throw new InvalidOperationException("Für dieses Datum ist bereits ein Stundenplan vorhanden.");
			var timeTable = new LCTimeTable((UnitOfWork)Coll_LCTimeTable.Session);
			timeTable.CreatorTherapist = LCSession.CurrentSession.CalendarUser.TherapistGuid;
			timeTable.Start = startDate;
			Coll_LCTimeTable.Add(timeTable);
			// Commits right away through LCDBMinister instead of leaving the commit to the caller.
			LCDBMinister.CommitChanges();
			return timeTable;
		}

		public TimeOfDayInterval WorkTimeDay(DateTime date)
		{
			return pAdjustTimeOfDayIntervalToWorkTime(date, TimeOfDayInterval.Empty);
		}

		public TimeOfDayInterval WorkTimeWorkWeek(DateTime monday)
		{
			// Folds Monday and the six days after it into one interval that runs from the earliest
			// start to the latest end over the week.
			TimeOfDayInterval worktime = pAdjustTimeOfDayIntervalToWorkTime(monday, TimeOfDayInterval.Empty);
			for (int i = 1; i <= 6; i++)
				worktime = pAdjustTimeOfDayIntervalToWorkTime(monday.AddDays(i), worktime);
			return worktime;
		}

		private TimeOfDayInterval pAdjustTimeOfDayIntervalToWorkTime(DateTime date, TimeOfDayInterval tdi)
		{
			List<TimeOfDayInterval> tois = WorkTimes(date);
			foreach (TimeOfDayInterval toi in tois)
			{
				// The start only ever moves earlier and the end only later, and intervals that
				// start within hour 0 never move the start. For a default weekday of 8–12 and
				// 14–18, an earlier incoming end becomes 18.
				if (toi.Start.Hours > 0 && toi.Start < tdi.Start) tdi.Start = toi.Start;
				if (toi.End > tdi.End) tdi.End = toi.End;
			}
			return tdi;
		}

		public bool IsWorkTime(TimeInterval interval)
		{
			// Rejects all-day intervals, intervals longer than a day and intervals crossing
			// midnight, because after this check only the time of day is compared.
			if (!(!interval.AllDay && !interval.LongerThanADay) || !interval.SameDay) throw new InvalidOperationException("Ungültiges Intervall");
			var day = new TimeOfDayInterval(interval.Start.TimeOfDay, interval.End.TimeOfDay);
			List<TimeOfDayInterval> times = WorkTimes(interval.Start);
			foreach (TimeOfDayInterval toi in times)
				if (toi.IntersectsWithExcludingBounds(day)) return true;
			return false;  
		}

		public override string ToString()
		{
			return Name;
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as LCResource);
		}

		public bool Equals(LCResource obj)
		{
			// Once the foreign key is set, two resources are equal when their Guids match, and
			// GetHashCode follows the same switch so hashed collections stay consistent.
			if (_FK_LCResourceObj >= 1 && obj != null)
			{
				return obj.Guid == this.Guid;
			}
			else
				return base.Equals(obj);
		}

		public override int GetHashCode()
		{
			if (_FK_LCResourceObj < 1) return base.GetHashCode();
			return Guid.GetHashCode();
		}
	}
}
