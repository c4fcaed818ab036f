using System.Collections.ObjectModel;

namespace drametro.scheduler
{
	/// <summary>
	/// Weekly work times of a resource: a stored WorkTimeModel or the DefaultWorkTimeModel.
	/// </summary>
	public interface IWorkTimeModel
	{
		ReadOnlyCollection<WorkTime> WorkTimes { get; }
		bool IsDefaultModel { get; }
	}
}
