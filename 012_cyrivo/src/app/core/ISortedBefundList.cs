using cyrivo.helper.list;

namespace cyrivo.app.core
{
	/// <summary>
	/// Die Befunde eines Assessments, nach Datum sortiert.
	/// </summary>
	public interface ISortedBefundList
	{
		int Count { get; }
		Befund this[int index] { get; }
		event SortedListChangedEventHandler SortedListChanged;
	}
}
