/*
 * Binds a scheduler's resources to the application's resource list and keeps their visibility,
 * order and working hours in step with the stored per-resource settings. SchedulerResourceMinister
 * sets the field mappings before assigning the data source. It then reacts to storage, scheduler
 * and setting events: resource edits are committed, loads and saved settings reapply visibility
 * and sorting, and view or date changes recompute the visible work time. Dispose detaches the
 * storage and scheduler handlers and drops its references. ResourceRepository is one lazily
 * created instance that caches per-resource images and a colour schema built from the current
 * user's settings.
 */
namespace drametro.scheduler.desktop {
using System;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.XtraScheduler;
using System.ComponentModel;

internal sealed class SchedulerResourceMinister : IDisposable {

	SchedulerStorage _Storage;
	SchedulerControl _Scheduler;

	public SchedulerResourceMinister(SchedulerControl scheduler) {
		_Scheduler = scheduler;
		_Storage = scheduler.Storage;
		// Mappings must exist before the data source is assigned below, so that loaded rows are
		// read by the right field names.
		PerformMapping(_Storage);
		pSubscribeStorageEvents();
		pSubscribeSchedulerEvents();

		// Setting the source to null first forces a reload even when the same list was assigned
		// before. The reload raises ResourceCollectionLoaded and with it the first visibility and
		// sort pass.
		_Storage.Resources.DataSource = null; 
		_Storage.Resources.DataSource = LCDBMinister.LCResources;

		pSubscribeResourceSettingUserEvents();
	}

	public static void PerformMapping(SchedulerStorage storage) {
		storage.Resources.Mappings.Id = nameof(LCResource.Oid);
		storage.Resources.Mappings.Caption = nameof(LCResource.Name);
		// The custom mapping is added only when none exists, so repeated calls on the same storage
		// don't add it twice.
		if(storage.Resources.CustomFieldMappings.Count == 0) // DevExpress.XtraScheduler.MappingCollection<DevExpress.XtraScheduler.ResourceCustomFieldMapping>
			storage.Resources.CustomFieldMappings.Add(new ResourceCustomFieldMapping(nameof(LCResource.ResourceType), nameof(LCResource.ResourceType), DevExpress.XtraScheduler.FieldValueType.Object));
	}

	void pSubscribeStorageEvents() {
		_Storage.ResourcesChanged += pOnResourcesChanged;
		_Storage.ResourcesInserted += pOnResourcesChanged;
		_Storage.ResourcesDeleted += pOnResourcesChanged;
		_Storage.ResourceCollectionLoaded += pResourceCollectionLoaded;
	}

	void pUnSubscribeStorageEvents() {
		_Storage.ResourcesChanged -= pOnResourcesChanged;
		_Storage.ResourcesInserted -= pOnResourcesChanged;
		_Storage.ResourcesDeleted -= pOnResourcesChanged;
		_Storage.ResourceCollectionLoaded -= pResourceCollectionLoaded;
	}

	void pSubscribeSchedulerEvents() {
		_Scheduler.QueryWorkTime += pQueryWorkTime;
		_Scheduler.ActiveViewChanged += pActiveViewChanged;
		// A change of visible dates also recomputes the work time, because WorkTimeWorkWeek is
		// read for the scheduler's start date.
		_Scheduler.VisibleIntervalChanged += pActiveViewChanged; 
	}

	void pUnSubscribeSchedulerEvents() {
		_Scheduler.QueryWorkTime -= pQueryWorkTime;
		_Scheduler.ActiveViewChanged -= pActiveViewChanged;
		_Scheduler.VisibleIntervalChanged -= pActiveViewChanged; 
	}

	public void Dispose() {
		// Guarded by _Storage, so a second call does nothing.
		if (_Storage != null) {
			pUnSubscribeStorageEvents();
			pUnSubscribeSchedulerEvents();
			_Storage = null;
			_Scheduler = null;
		}
	}
  
	void pOnResourcesChanged(object sender, PersistentObjectsEventArgs e) {
		// Inserts, edits and deletes of resources are all committed straight away.
		LCDBMinister.CommitChanges();
	}

	void pSubscribeResourceSettingUserEvents() {
		// These anonymous handlers are never detached, so each one checks _Storage and does
		// nothing once Dispose has cleared it.
		LCDBMinister.CollLCResourceSetting.Saved += delegate(object s) {
			if (_Storage == null) return;
			pApplyResVisible(s as LCResourceSetting);
			ApplySorting();
		};
		LCDBMinister.CollLCResourceSetting.CollectionChanged += delegate (object s, DevExpress.Xpo.XPCollectionChangedEventArgs e) {
			if (_Storage == null) return;
			ApplySorting();
		};
	}

	void pResourceCollectionLoaded(object sender, EventArgs e) {
		pApplyResCollVisible();
		ApplySorting();
	}

	void pApplyResCollVisible() {
		foreach (var resSetting in LCDBMinister.CollLCResourceSetting) pApplyResVisible(resSetting);
	}

	void pApplyResVisible(LCResourceSetting resSetting) {
		if (resSetting == null) return;
		var res = _Storage.Resources.Items.GetResourceById(resSetting.ResourceOid);
		// A resource is shown only when its setting is visible and the current user may read it.
		// Resources without a setting keep their current visibility.
		if (res != null) res.Visible = resSetting.Visible && resSetting.IsReadableByCurrentUser;
	}

	// Sortiert die Ressourcen anhand der in der ResourceSetting gesetzten Sortierreihenfolge
	public void ApplySorting() {
		_Storage.Resources.Items.Sort(new ResourceOrderComparer(_Storage));
		// LayoutChanged makes the view redraw in the new order.
		_Scheduler.ActiveView.LayoutChanged();
	}

	void pQueryWorkTime(object sender, DevExpress.XtraScheduler.QueryWorkTimeEventArgs e) {
		// Work times are added only for resources the storage holds; the resource's own hours for
		// the day of the interval start are appended to the event's list.
		if (_Storage.Resources == null || _Storage.Resources.Items.IndexOf(e.Resource) < 0) return;
		var res = e.Resource.GetSourceObject(_Storage) as LCResource;
		if (res != null) {
			List<TimeOfDayInterval> l = res.WorkTimes(e.Interval.Start);
			e.WorkTimes.AddRange(l);
		}
	}

	void pActiveViewChanged(object sender, EventArgs e) {
		ApplyVisibleWorkTime();
	}

	public void ApplyVisibleWorkTime() {
		// Only the day and work week views get their work time range adjusted.
		if (_Scheduler.ActiveViewType != SchedulerViewType.Day && _Scheduler.ActiveViewType != SchedulerViewType.WorkWeek) return;
		// 23:00 and 0:00 are starting values; the loop keeps the earliest start and the latest
		// end. Resources working 07:30–16:00 and 09:00–19:00 give 07:30–19:00. If no resource
		// moved a value, 8:00 and 18:00 are used.
		TimeSpan start = TimeSpan.FromHours(23);
		TimeSpan end = TimeSpan.FromHours(0);
		foreach (var res in _Scheduler.ActiveView.GetResources()) {
			var lcres = res.GetSourceObject(_Storage) as LCResource;
			if (lcres == null) continue;
			TimeOfDayInterval workTimeWorkWeek = lcres.WorkTimeWorkWeek(_Scheduler.Start);
			// Starts whose hour is 0 are ignored, so they never pull the range back to midnight.
			if (workTimeWorkWeek.Start.Hours > 0 && workTimeWorkWeek.Start < start) start = workTimeWorkWeek.Start;
			if (workTimeWorkWeek.End > end) end = workTimeWorkWeek.End;
		}
		if (start.Hours == 23) start = TimeSpan.FromHours(8);
		if (end.Hours == 0) end = TimeSpan.FromHours(18);

		if (_Scheduler.ActiveViewType == SchedulerViewType.Day) _Scheduler.DayView.WorkTime = new TimeOfDayInterval(start, end);
		else _Scheduler.WorkWeekView.WorkTime = new TimeOfDayInterval(start, end);
	}
}

public sealed class ResourceRepository {
	public delegate void SchedulerColorSchemaHandler();
	public event SchedulerColorSchemaHandler SchedulerColorSchemaChanged;

	DevExpress.Utils.ImageCollection _ImageCollection16x16;
	SchedulerColorSchema _ResourceColorSchema = null;
	readonly Dictionary<int, Image> _ResourceImages = new Dictionary<int, Image>();

	private ResourceRepository() {
	}
	/// <summary>
	/// Singleton-Pattern thread-sicher und schnell ab .Net 4.0
	/// </summary>
	public static ResourceRepository Repository {
		// The nested class's static field delays creation until Repository is first read, and the
		// runtime creates it only once.
		get { return Nested.instance; }
	}

	class Nested {
		static Nested() { }
		internal static readonly ResourceRepository instance = new ResourceRepository();
	}

	public void Initialize() {
		pInitializeImageCollection();
	}

	/// <summary>
	/// nach dem Ressourcen-automatisch-einlesen muss der Singleton neu geladen werden weil das Frabschema gesetzt ist und immer die gleichen Farben benutzt werden.
	/// </summary>
	public void ReLoad()
	{
		// Clearing the cached schema and images forces both to be rebuilt from current settings,
		// which also raises SchedulerColorSchemaChanged again.
		_ResourceColorSchema = null;
		_ImageCollection16x16 = null;
		_ResourceImages.Clear();
		pInitializeImageCollection();
		pGetResourceColorSchema();
	}

	SchedulerColorSchema pGetResourceColorSchema() {
		if (_ResourceColorSchema == null) {
			// Built once and reused: CellLight takes the user's work-time colour and Cell the
			// free-time colour.
			_ResourceColorSchema = new SchedulerColorSchema(Color.FromArgb(0)) {
				CellLight = Color.FromArgb(LCSession.CurrentSession.UserSetting.ColorWorkTime),
				Cell = Color.FromArgb(LCSession.CurrentSession.UserSetting.ColorFreeTime),
			};
			if (SchedulerColorSchemaChanged != null) SchedulerColorSchemaChanged();
		}
		return _ResourceColorSchema;
	}

	public SchedulerColorSchema ResourceColorSchema() {
		Initialize();
		return pGetResourceColorSchema();
	}

	void pInitializeImageCollection() {
		if (_ImageCollection16x16 != null) return; // DevExpress.Utils.ImageCollection
		// Removing before adding keeps the handler attached only once, however often this runs.
		LCDBMinister.LCResources.LCRoomResources.ListChanged -= pRaumResourcenListChanged;
		LCDBMinister.LCResources.LCRoomResources.ListChanged += pRaumResourcenListChanged;
	}
  
	/// <summary> Gibt das (wichtigste) Bild zurück </summary>
	public Image GetImage(int resOid) {
		Initialize();
		Image myImage;
		// Images are cached by resource Oid until the room resource list changes and clears the
		// cache.
		_ResourceImages.TryGetValue(resOid, out myImage);
		if (myImage == null) {
			// Any exception leaves the cache unchanged and returns whatever image was built so
			// far, which may be null.
			try {
			LCResource lcr = LCDBMinister.LCResources.GetLCResource(resOid); 
				// Therapists get a 16x16 figure in the resource colour only when the current user
				// holds the therapist permission. Other resources get a 10x16 bar in their colour,
				// and a transparent bar is the fallback.
				if (lcr.IsTherapist) {
					if (LCSession.CurrentSession.CalendarUser.IsPermissionTypeGranted(lcr.LCTherapist.Guid, PermissionType.LCTherapistPermission))
					{
						myImage = repository.Repository.Shared.Svg.GetHumanImage(Color.FromArgb(lcr.Color), new Size(16,16)); // Bitmap aus svg file erstellen
					}
				} else {
					myImage = helper.Grafics.ColoredBitmap(10, 16, Color.FromArgb(lcr.Color));
				}
				if (myImage == null) myImage = helper.Grafics.ColoredBitmap(10, 16, Color.Transparent);
				_ResourceImages.Add(resOid, myImage);
			} catch (Exception) {
			}
		}
		return myImage;
	}

	void pRaumResourcenListChanged(object sender, ListChangedEventArgs e) {
		_ResourceImages.Clear();
	}

	public Image Bell {
		get {
			pInitializeImageCollection();
			return _ImageCollection16x16.Images["Bell"];
		}
	}

	public Image Belling {
		get {
			pInitializeImageCollection();
			return _ImageCollection16x16.Images["Belling"];
		}
	}

	public Image Attachment {
		get {
			pInitializeImageCollection();
			return _ImageCollection16x16.Images["Attachment"];
		}
	}
}

}
