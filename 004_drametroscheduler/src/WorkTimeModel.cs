/*
 * Represents a dated work-time model for one resource and the queries on it. Its WorkTime rows are
 * loaded lazily from the database and are replaced as a whole by SetWorkTimes. Models themselves
 * are found in the session's WorkTimeModelCache by resource and date. The static IsWorkTime
 * methods test a single moment or a whole span against any IWorkTimeModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace drametro.scheduler
{
	public class WorkTimeModel : DbWorkTimeModel, IWorkTimeModel
	{
		private List<WorkTime> _workTimes = null;

		#region Properties

		public System.Collections.ObjectModel.ReadOnlyCollection<WorkTime> WorkTimes
		{
			get
			{
				// Lazy loading of the work times.
				if ((_workTimes == null) && !IsNewObject)
				{
					_workTimes = Select<WorkTime>($"t.{DbWorkTime.WorktimeModelIdField} = ?", ID);
				}

				// An unsaved model gives an empty collection and caches nothing.
				return new System.Collections.ObjectModel.ReadOnlyCollection<WorkTime>(_workTimes ?? new List<WorkTime>());
			}
		}

		public bool IsDefaultModel => false;

		#endregion
		#region Constructors

		public WorkTimeModel()
		{
		}

		public WorkTimeModel(Guid creatorTherapistGuid, Guid resourceGuid, string displayName, DateTime startDate)
		{
			CreatorTherapistGuid = creatorTherapistGuid;
			ResourceGuid = resourceGuid;
			DisplayName = displayName;
			StartDate = startDate;
		}

		public WorkTimeModel(Therapist creatorTherapist, IResource resource, string displayName, DateTime startDate) : this(creatorTherapist.Guid.Value, resource.Guid.Value, displayName, startDate)
		{
		}

		#endregion
		#region Work time methods

		public void SetWorkTimes(IEnumerable<WorkTime> workTimes)
		{
			if (IsNewObject)
			{
				throw new InvalidOperationException("This object hasn't been saved yet.");
			}
			foreach (WorkTime workTime in workTimes)
			{
				// All entries are checked before anything is deleted, so a foreign work time
				// leaves the stored set untouched.
				if (!workTime.IsNewObject && (workTime.WorktimeModelID != ID))
				{
					throw new InvalidOperationException("The given work times already belong to a different work time model.");
				}
			}
			// Clears the cache so that the next WorkTimes read reloads the saved set.
			_workTimes = null;
			List<WorkTime> workTimesToDelete = Select<WorkTime>($"t.{DbWorkTime.WorktimeModelIdField} = ?", ID);
			// Stored rows absent from the new set, judged by equality, are deleted; the rest are
			// re-linked to this model and saved.
			workTimesToDelete.FindAll(workTime => !workTimes.Contains(workTime)).ForEach(workTime => workTime.Delete());
			foreach (WorkTime workTime in workTimes)
			{
				workTime.WorktimeModelID = ID.Value;
				workTime.Save();
			}
		}

		#endregion
		#region Select methods

		public static List<WorkTimeModel> SelectByResourceGuid(Guid resourceGuid)
		{
			return Session.CurrentSession.WorkTimeModelCache.Where(model => model.ResourceGuid == resourceGuid).ToList();
		}

		public static WorkTimeModel SelectByResourceGuidAndDate(Guid resourceGuid, DateTime date)
		{
			// Keeps models that have started by the date and have either no end or an end on or
			// after it; among these, the one with the latest StartDate wins.
			return Session.CurrentSession.WorkTimeModelCache.Where(model => ((model.ResourceGuid == resourceGuid) && (model.StartDate <= date) && ((model.EndDate != null) ? (model.EndDate >= date) : true))).OrderBy(model => model.StartDate).LastOrDefault();
		}

		#endregion
		#region Static methods

		public static bool IsWorkTime(IWorkTimeModel workTimeModel, DayOfWeek dayOfWeek, TimeSpan time)
		{
			// Work time runs from StartTime inclusive to EndTime exclusive.
			return workTimeModel.WorkTimes.ToList().Exists(workTime => ((workTime.DayOfWeek == dayOfWeek) && (workTime.StartTime <= time) && (workTime.EndTime > time)));
		}

		public static bool IsWorkTime(IWorkTimeModel workTimeModel, DateTime startTime, DateTime endTime)
		{
			TimeSpan consideredWorkTimeTotal = new TimeSpan();
			for (DateTime date = startTime.Date; date <= endTime.Date; date = date.AddDays(1))
			{
				// Each day is cut to the part inside the span: from the start time on the first
				// day, up to 24:00 on every day but the last, and up to the end time on the last
				// day.
				TimeSpan startTimeOfDay = ((date == startTime.Date) ? startTime.TimeOfDay : TimeSpan.FromHours(0));
				TimeSpan endTimeOfDay = ((date == endTime.Date) ? endTime.TimeOfDay : TimeSpan.FromHours(24));
				foreach (WorkTime workTime in workTimeModel.WorkTimes.Where(workTime => workTime.DayOfWeek == date.DayOfWeek))
				{
					TimeSpan consideredWorkTime = new TimeSpan[] { workTime.EndTime, endTimeOfDay }.Min() - new TimeSpan[] { workTime.StartTime, startTimeOfDay }.Max();
					if (consideredWorkTime.Ticks > 0)
					{
						consideredWorkTimeTotal += consideredWorkTime;
					}
				}
			}
			// The span counts as work time only if the summed overlaps equal its length. For
			// example, Monday 9:00 to 11:00 against entries 8:00 to 10:00 and 10:00 to 12:00 gives
			// 1h + 1h = 2h, so the result is true. Entries are summed as given, and an empty span
			// always returns true.
			return consideredWorkTimeTotal == (endTime - startTime);
		}

		#endregion
		#region Overridden methods

		public override string ToString()
		{
			return $"{base.ToString()}: {DisplayName}";
		}

		#endregion
	}
}
