/*
 * Kinds of treatment change; unlike findings, there is no item-level change.
 */
namespace cyrivo.app.core
{
	public enum BehandlungChanged
	{
		Added,
		Deleted,
		DatumChanged
	}
}
