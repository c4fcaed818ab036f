using System;

namespace cyrivo.xpo
{
	/// <summary>
	/// Property-Objekt (PO) eines Feldes eines CYRIVOObject.
	/// </summary>
	public interface IProperty
	{
		string PropertyName { get; }
		Type ValueType { get; }
		bool HasValue { get; }
		bool IsDirty { get; }
		bool IsValid { get; }
	}
}
