namespace cyrivo.xpo
{
	/// <summary>
	/// Ein anderer hat das Objekt inzwischen gespeichert: die eigenen Änderungen werden verworfen und
	/// der gespeicherte Stand neu geladen.
	/// </summary>
	internal static class ConcurrencyConflictController
	{
		internal static void Resolve(CYRIVOObject staleObject)
		{
			staleObject.Reload();
		}
	}
}
