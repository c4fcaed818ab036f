/*
 * Kind of an IResource; implicit values make Therapist 0 and Room 1.
 */
namespace drametro.scheduler
{
	public enum ResourceType
	{
		Therapist,
		Room,
	}
}
