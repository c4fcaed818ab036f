/*
 * Supplies only the LinkCaption text of a task link.
 */
namespace cyrivo.app.core
{
	public interface ITaskLink
	{
		string LinkCaption { get; }
	}
}
