/*
 * Exposes only an integer Oid that identifies the implementing object.
 */
namespace cyrivo.app.core
{
	public interface IAssessmentViewer
	{
		int Oid { get; }
	}
}
