using System;

namespace cyrivo.xpo
{
	/// <summary>
	/// Wer hat das Objekt wann angelegt und zuletzt geändert.
	/// </summary>
	public interface ISupportsChangedOn
	{
		int CreatedBy { get; }
		int ChangedBy { get; }
		DateTime CreatedOn { get; }
		DateTime ChangedOn { get; }
	}
}
