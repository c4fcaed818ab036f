namespace cyrivo.app.core
{
	public interface IKtg
	{
		string Name { get; }
		bool Default { get; }
	}
}
