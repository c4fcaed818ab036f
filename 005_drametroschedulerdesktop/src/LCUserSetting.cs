/*
 * Persists one user's scheduler preferences: colours as ARGB integers, time scales, the active
 * view and week layout, window geometry, splitter positions, the navigator date range, search
 * filters and report options. Several getters repair stored values as they read them. They reset
 * dates older than two years to today, keep the end not before the start, fill unset colours from
 * CollAppointmentType, and enforce minimum window sizes. Defaults come from field initializers
 * plus pInitializeDefaults, which the constructor calls by assigning fields directly.
 */
using System;
using DevExpress.XtraScheduler;
using drametro.helper;
using drametro.scheduler;
using drametro.repository;
using DevExpress.Xpo;
using System.Drawing;
using System.Windows.Forms;

namespace drametro.scheduler.desktop
{
public class LCUserSetting: XPObject
{
   private int _ID;
   public int ID
   {
      get { return _ID; }
      set { SetPropertyValue("ID", ref _ID, value); }
   }
   private Guid _UserGuid;
   public Guid UserGuid
   {
      get { return _UserGuid; }
      set { SetPropertyValue("UserGuid", ref _UserGuid, value); }
   }
   
   /// <summary>
   /// Colours are kept as ARGB integers so they persist as a plain number.
   /// </summary>
   private int _ColorFreeTime = System.Drawing.Color.FromArgb(197, 214, 239).ToArgb();
	public int ColorFreeTime 
	{
		get { return _ColorFreeTime; }
		set { SetPropertyValue("ColorFreeTime", ref _ColorFreeTime, value); }
	}
	
   private int _ColorWorkTime = System.Drawing.Color.White.ToArgb();
	public int ColorWorkTime 
	{
		get { return _ColorWorkTime; }
		set { SetPropertyValue("ColorWorkTime", ref _ColorWorkTime, value); }
	}
	private DateTime _StartTime;
	private DateTime _EndTime;
	public DateTime StartTime 
	{
      get 
      {
         // A start more than two years in the past is replaced by today on read; the correction
         // bypasses SetPropertyValue, so it is not recorded as a change.
         if (_StartTime < DateTime.Today.AddYears(-2))
            _StartTime = DateTime.Today;
         return _StartTime;
      }
		set { SetPropertyValue("StartTime", ref _StartTime, value); }
	}
	public DateTime EndTime 
	{
      get 
      {
         // The end is pulled up to the corrected start, so with both stored three years back, both
         // read as today.
         if (_EndTime < StartTime)
            _EndTime = StartTime;
         return _EndTime;
      }
		set { SetPropertyValue("EndTime", ref _EndTime, value); }
	}

   private int _ColorTreatment;
	public int ColorTreatment 
	{
		get 
		{
			// A stored 0 counts as unset, and the appointment-type default is used instead; the
			// same rule applies to ColorBlocker and ColorNote.
			if (_ColorTreatment == 0)
         	_ColorTreatment = CollAppointmentType.AppointmentLabelColorArgb(AppointmentType.Pattern);
			return _ColorTreatment; 
		}
		set { SetPropertyValue("ColorTreatment", ref _ColorTreatment, value); }
	}
	
	private int _ColorBlocker;
	public int ColorBlocker 
	{
		get 
		{ 
			if (_ColorBlocker == 0)
         	_ColorBlocker = CollAppointmentType.AppointmentLabelColorArgb(AppointmentType.Blocker);
			return _ColorBlocker; 
		}
		set { SetPropertyValue("ColorBlocker", ref _ColorBlocker, value); }
	}
	
	private int _ColorNote;
	public int ColorNote 
	{
		get 
		{
			if (_ColorNote == 0)
         	_ColorNote = CollAppointmentType.AppointmentLabelColorArgb(AppointmentType.Note);
			return _ColorNote;		
		}
		set { SetPropertyValue("ColorNote", ref _ColorNote, value); }
	}

	public int GetAppointmentLabelColorArgb(AppointmentType type)
	{
		// Only the three listed types have configurable colours; every other type gets the fixed
		// default below.
		switch (type)
		{
		case AppointmentType.Pattern:
			return ColorTreatment;
		
		case AppointmentType.Note:
			return ColorNote;
		
		case AppointmentType.Blocker:
			return ColorBlocker;
		
		default:
			return 0xFFFFFF;
		}
	}
	
	private bool _GroupByDate;
	public bool GroupByDate 
	{
		get { return _GroupByDate; }
		set { SetPropertyValue("GroupByDate", ref _GroupByDate, value); }
	}
	
	private TimeSpan _TimeScaleDay = TimeSpan.FromMinutes(15);
	public TimeSpan TimeScaleDay 
	{
		get { return _TimeScaleDay; }
		set { SetPropertyValue("TimeScaleDay", ref _TimeScaleDay, value); }
	}
	
	private TimeSpan _TimeScaleWeek = TimeSpan.FromMinutes(15);
	public TimeSpan TimeScaleWeek 
	{
		get { return _TimeScaleWeek; }
		set { SetPropertyValue("TimeScaleWeek", ref _TimeScaleWeek, value); }
	}
	
	private SchedulerViewType _ActiveViewType = SchedulerViewType.Day;
	public SchedulerViewType ActiveViewType 
	{
		get { return _ActiveViewType; }
		set { SetPropertyValue("ActiveViewType", ref _ActiveViewType, value); }
	}
	
	private bool _ShowDayWorkTimeOnly = true;
	public bool ShowDayWorkTimeOnly 
	{
		get { return _ShowDayWorkTimeOnly; }
		set { SetPropertyValue("ShowDayWorkTimeOnly", ref _ShowDayWorkTimeOnly, value); }
	}
	
	private bool _ShowWeekWorkTimeOnly = true;
	public bool ShowWeekWorkTimeOnly 
	{
		get { return _ShowWeekWorkTimeOnly; }
		set { SetPropertyValue("ShowWeekWorkTimeOnly", ref _ShowWeekWorkTimeOnly, value); }
	}
	
	private bool _ConfirmChanges = true;
	public bool ConfirmChanges 
	{
		get { return _ConfirmChanges; }
		set { SetPropertyValue("ConfirmChanges", ref _ConfirmChanges, value); }
	}
	
	private int _WeekLength = 5;
	public int WeekLength 
	{
		get { return _WeekLength; }
		set { SetPropertyValue("WeekLength", ref _WeekLength, value); }
	}
	
	private WeekDays _WeekDays = WeekDays.WorkDays;
	public WeekDays WeekDays 
	{
		get { return _WeekDays; }
		set { SetPropertyValue("WeekDays", ref _WeekDays, value); }
	}
	
	private int _TimeOut = 600;
	public int TimeOut 
	{
		get { return _TimeOut; }
		set { SetPropertyValue("TimeOut", ref _TimeOut, value); }
	}
	
	private string _ThemeName;
	public string ThemeName 
	{
		get { return _ThemeName; }
		set { SetPropertyValue("ThemeName", ref _ThemeName, value); }
	}

   private FormWindowState _WindowState;
   public FormWindowState WindowState
   {
      get { return _WindowState; }
      set
      {
         // A minimized state is never stored; it is saved as Normal instead.
         if (value == FormWindowState.Minimized)
            value = FormWindowState.Normal;
         SetPropertyValue("WindowState", ref _WindowState, value);
      }
   }
	
	private int _WindowHeight;
	public int WindowHeight 
	{
		// A read never returns less than 600 (and WindowWidth never less than 800), whatever is
		// stored; a stored 0 reads as 600.
		get { return Math.Max(_WindowHeight, 600); }
		set { SetPropertyValue("WindowHeight", ref _WindowHeight, value); }
	}
	
	private int _WindowWidth;
	public int WindowWidth 
	{
		get { return Math.Max(_WindowWidth, 800); }
		set { SetPropertyValue("WindowWidth", ref _WindowWidth, value); }
	}
	

	
	private int _SplitterPositionXO;
	public int SplitterPositionXO 
	{
		get { return _SplitterPositionXO; }
		set { SetPropertyValue("SplitterPositionXO", ref _SplitterPositionXO, value); }
	}
	
	private int _SplitterPositionSideBar;
	public int SplitterPositionSideBar 
	{
		get { return _SplitterPositionSideBar; }
		set { SetPropertyValue("SplitterPositionSideBar", ref _SplitterPositionSideBar, value); }
	}
	
	private int _SplitterPositionVertical;
	public int SplitterPositionVertical 
	{
		get { return _SplitterPositionVertical; }
		set { SetPropertyValue("SplitterPositionVertical", ref _SplitterPositionVertical, value); }
	}
	
	private double _SplitterPositionHorizontal;
	public double SplitterPositionHorizontal 
	{
		get { return _SplitterPositionHorizontal; }
		set { SetPropertyValue("SplitterPositionHorizontal", ref _SplitterPositionHorizontal, value); }
	}
	
	private int _SplitterPositionAppmtList;
	public int SplitterPositionAppmtList 
	{
		get { return _SplitterPositionAppmtList; }
		set { SetPropertyValue("SplitterPositionAppmtList", ref _SplitterPositionAppmtList, value); }
	}
	
	private DateTime _NavStartDateSelection;
	/// <summary>
	/// The two private persistent dates are exposed only through NavDateSelection; both getter and
	/// setter replace dates older than two years with today.
	/// </summary>
	[Persistent]
	private DateTime NavStartDateSelection
	{
		get { 
			if (_NavStartDateSelection < DateTime.Today.AddYears(-2))
				_NavStartDateSelection = DateTime.Today;
			return _NavStartDateSelection; 
		}
		set { 
			if (value < DateTime.Today.AddYears(-2))
				value = DateTime.Today;
			SetPropertyValue("NavStartDateSelection", ref _NavStartDateSelection, value); }
	}
	
	private DateTime _NavEndDateSelection;
	[Persistent]
	private DateTime NavEndDateSelection
	{
		get { 
			if (_NavEndDateSelection < DateTime.Today.AddYears(-2))
				_NavEndDateSelection = DateTime.Today;
			return _NavEndDateSelection; }
		set { 
			if (value < DateTime.Today.AddYears(-2))
				value = DateTime.Today;
			SetPropertyValue("NavEndDateSelection", ref _NavEndDateSelection, value); }
	}
	
	[NonPersistent()]
	public DayIntervalCollection NavDateSelection
	{
		get {
			// A new single-interval collection is built on every read, so changing the returned
			// collection does not change the stored dates.
			DayIntervalCollection range = new DayIntervalCollection();
			range.Add(new TimeInterval(NavStartDateSelection, NavEndDateSelection));
			return range;
		}
		set
		{
			// Only the start and end of the assigned collection are stored.
			NavStartDateSelection = value.Start;
			NavEndDateSelection = value.End;
		}
	}
	
	private DateTime? _SearchStartDate;
	public DateTime? SearchStartDate 
	{
		get { return _SearchStartDate; }
		set { SetPropertyValue("SearchStartDate", ref _SearchStartDate, value); }
	}
	
	private DateTime? _SearchEndDate;
	public DateTime? SearchEndDate 
	{
		get { return _SearchEndDate; }
		set { SetPropertyValue("SearchEndDate", ref _SearchEndDate, value); }
	}
	
	/// <summary>
	/// -1 is the initial value of both search selections, and pInitializeDefaults sets it again.
	/// </summary>
	private int _SearchAnwender = -1;
	public int SearchAnwender 
	{
		get { return _SearchAnwender; }
		set { SetPropertyValue("SearchAnwender", ref _SearchAnwender, value); }
	}
	
	private int _SearchRaum = -1;
	public int SearchRaum 
	{
		get { return _SearchRaum; }
		set { SetPropertyValue("SearchRaum", ref _SearchRaum, value); }
	}
	
	private string _SearchName;
	public string SearchName 
	{
		get { return _SearchName; }
		set { SetPropertyValue("SearchName", ref _SearchName, value); }
	}

	private string _SearchBetreff;
	public string SearchBetreff 
	{
		get { return _SearchBetreff; }
		set { SetPropertyValue("SearchBetreff", ref _SearchBetreff, value); }
	}

	private ReportStyles _ReportStyle;
	public ReportStyles ReportStyle 
	{
		get { return _ReportStyle; }
		set { SetPropertyValue("ReportStyle", ref _ReportStyle, value); }
	}
	
	private int _ReportPrintColorSchema = 1;
	public int ReportPrintColorSchema
	{
		// Reads are never below 1, even if a smaller number was stored.
		get { return Math.Max( _ReportPrintColorSchema, 1 ); }
		set { SetPropertyValue("ReportPrintColorSchema", ref _ReportPrintColorSchema, value); }
	}
	
	internal LCUserSetting(UnitOfWork session)
      : base(session)
   {
      // Defaults are assigned to fields directly, so a new settings object does not start with
      // pending property changes from them.
      this.pInitializeDefaults();
   }

   private void pInitializeDefaults()
   {

      _WindowHeight = 800;
      _WindowWidth = 1000;
      _WindowState = FormWindowState.Maximized;
      _NavStartDateSelection = _NavEndDateSelection = DateTime.Today;
      _SplitterPositionXO = 260;
      _SplitterPositionSideBar = 238;
      _SplitterPositionVertical = 228;
      _SearchAnwender = _SearchRaum = -1;
      _ReportPrintColorSchema = 1;
   }

   public override string ToString()
   {
   	// Shows the owning user's guid.
   	return _UserGuid.ToString();
   }
	
}
}
