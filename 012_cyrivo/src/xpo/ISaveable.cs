namespace cyrivo.xpo
{
	/// <summary>
	/// Speicherbares Objekt (CYRIVOObject, User).
	/// </summary>
	public interface ISaveable
	{
		bool IsDeleted { get; }
		bool IsDirty { get; }
		bool IsValid { get; }
		bool IsEmpty { get; }
		bool IsStorable { get; }
		bool Persistable { get; }
		void Save();
	}
}
