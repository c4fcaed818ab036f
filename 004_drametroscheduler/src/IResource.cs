using System;
using System.Collections.Generic;

namespace drametro.scheduler
{
	/// <summary>
	/// A bookable resource: a therapist or a room.
	/// </summary>
	public interface IResource
	{
		Guid? Guid { get; }
		ResourceType ResourceType { get; }
		List<WorkTimeModel> WorkTimeModels { get; }
		string Name { get; }
		Guid? DefaultResourceGuid { get; }
		IWorkTimeModel GetWorkTimeModelByDate(DateTime date);
	}
}
