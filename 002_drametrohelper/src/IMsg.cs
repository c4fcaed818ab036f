/*
 * Describes a message by its name, its Signation object and its sender.
 */
namespace drametro.helper
{
	public interface IMsg
	{
		string Name{get;}
		object Signation{get;}
		object Sender{get;}
	}
}
