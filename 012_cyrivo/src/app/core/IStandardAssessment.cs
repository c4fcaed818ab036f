namespace cyrivo.app.core
{
	public interface IStandardAssessment
	{
	}
}
