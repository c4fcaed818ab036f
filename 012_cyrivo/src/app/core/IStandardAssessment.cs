/*
 * A marker interface that adds nothing to IWWWInterface.
 */
namespace cyrivo.app.core
{
	public interface IStandardAssessment : cyrivo.xpo.IWWWInterface
	{
	}
}
