/*
 * Lets callers reach an object's RelationshipProvider through one shared interface.
 */
namespace cyrivo.app.core
{
	public interface IRelationshipProvider
	{
		RelationshipProvider RelationshipProvider { get; }
	}
}
