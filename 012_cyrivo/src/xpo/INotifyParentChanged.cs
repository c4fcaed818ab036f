using System;

namespace cyrivo.xpo
{
	public delegate void ParentChangedEventHandler(object sender, ParentChangedEventArgs e);

	public sealed class ParentChangedEventArgs : EventArgs
	{
		public ParentChangedEventArgs(CYRIVOObject newParent)
		{
			NewParent = newParent;
		}

		public CYRIVOObject NewParent { get; }
	}

	/// <summary>
	/// Meldet, wenn einem Objekt ein neues Parent zugewiesen wurde.
	/// </summary>
	public interface INotifyParentChanged
	{
		event ParentChangedEventHandler ParentChanged;
	}
}
