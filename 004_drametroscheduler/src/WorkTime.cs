/*
 * Represents weekly work intervals, each a weekday with a start and end time of day. The list
 * helpers merge or cut intervals within one weekday, changing the list in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace drametro.scheduler
{
	public class WorkTime : DbWorkTime
	{
		#region Constructors

		public WorkTime()
		{
		}

		public WorkTime(DayOfWeek dayOfWeek, TimeSpan startTime, TimeSpan endTime)
		{
			DayOfWeek = dayOfWeek;
			StartTime = startTime;
			EndTime = endTime;
		}

		#endregion

		public static void MergeWorkTime(List<WorkTime> existingWorkTimes, WorkTime workTimeToMerge)
		{
			existingWorkTimes.Add(workTimeToMerge);
			WorkTime previousWorkTime = null;
			// OrderBy buffers the same-day entries before the loop, so removing from the list
			// inside it is allowed. Each entry that overlaps the previous one absorbs it: 8:00 to
			// 12:00 and 11:00 to 14:00 become one 8:00 to 14:00. 8:00 to 12:00 and 12:00 to 14:00
			// only touch, so they stay separate.
			foreach (WorkTime workTime in existingWorkTimes.Where(workTime => workTime.DayOfWeek == workTimeToMerge.DayOfWeek).OrderBy(workTime => workTime.StartTime))
			{
				if ((previousWorkTime != null) && (previousWorkTime.StartTime < workTime.EndTime) && (previousWorkTime.EndTime > workTime.StartTime))
				{
					workTime.StartTime = new TimeSpan[] { workTime.StartTime, previousWorkTime.StartTime }.Min();
					workTime.EndTime = new TimeSpan[] { workTime.EndTime, previousWorkTime.EndTime }.Max();
					existingWorkTimes.Remove(previousWorkTime);
				}
				previousWorkTime = workTime;
			}
		}

		public static void RemoveWorkTime(List<WorkTime> existingWorkTimes, WorkTime workTimeToRemove)
		{
			// ToList copies the matches because the cases below add to and remove from the list.
			foreach (WorkTime workTime in existingWorkTimes.Where(workTime => workTime.DayOfWeek == workTimeToRemove.DayOfWeek).ToList())
			{
				// Entries with no overlap match none of the four cases and stay unchanged.
				if (workTimeToRemove.StartTime <= workTime.StartTime && workTimeToRemove.EndTime >= workTime.EndTime)
				{
					existingWorkTimes.Remove(workTime);
				}
				else if (workTimeToRemove.StartTime > workTime.StartTime && workTimeToRemove.EndTime < workTime.EndTime)
				{
					// A removal strictly inside an entry splits it: 8:00 to 16:00 minus 12:00 to
					// 13:00 leaves 8:00 to 12:00 plus a new 13:00 to 16:00.
					existingWorkTimes.Add(new WorkTime(workTimeToRemove.DayOfWeek, workTimeToRemove.EndTime, workTime.EndTime));
					workTime.EndTime = workTimeToRemove.StartTime;
				}
				else if (workTimeToRemove.StartTime <= workTime.StartTime && workTimeToRemove.EndTime >= workTime.StartTime && workTimeToRemove.EndTime < workTime.EndTime)
				{
					workTime.StartTime = workTimeToRemove.EndTime;
				}
				else if (workTimeToRemove.StartTime > workTime.StartTime && workTimeToRemove.StartTime <= workTime.EndTime && workTimeToRemove.EndTime >= workTime.EndTime)
				{
					workTime.EndTime = workTimeToRemove.StartTime;
				}
			}
		}
	}
}
