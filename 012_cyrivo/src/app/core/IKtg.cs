/*
 * Base of the Ktg interfaces: a Name and a Default flag, added to IWWWInterface.
 */
namespace cyrivo.app.core
{
	public interface IKtg : cyrivo.xpo.IWWWInterface
	{
		string Name { get; }
		bool Default { get; }
	}
}
