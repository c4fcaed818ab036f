/*
 * Represents a room as a schedulable resource, with its defaults set at construction and its
 * work-time models looked up by its Guid.
 */
using System;
using System.Collections.Generic;

namespace drametro.scheduler
{
	public class Room : DbRoom, IResource
	{
		public ResourceType ResourceType => ResourceType.Room;
		/// <summary>
		/// Unsaved rooms skip the lookup by Guid.Value and get an empty list.
		/// </summary>
		public List<WorkTimeModel> WorkTimeModels => IsNewObject ? new List<WorkTimeModel>() : WorkTimeModel.SelectByResourceGuid(Guid.Value);
		public override string Name => DisplayName;
		public Guid? DefaultResourceGuid => DefaultTherapistGuid;

		public Room()
		{
			Color = 0;
			DefaultAppointmentType = AppointmentType.Work;
			DefaultAppointmentDuration = 30;
			IsActive = true;
			AllowDoubleOccupancy = false;
		}

		public Room(string displayName) : this()
		{
			DisplayName = displayName;
		}

		public IWorkTimeModel GetWorkTimeModelByDate(DateTime date)
		{
			IWorkTimeModel workTimeModel = IsNewObject ? null : WorkTimeModel.SelectByResourceGuidAndDate(Guid.Value, date);
			// Falls back to DefaultWorkTimeModel.Instance when the room is unsaved or when no
			// model covers the date.
			return workTimeModel ?? DefaultWorkTimeModel.Instance;
		}
	}
}
