using System;

namespace cyrivo.xpo
{
	/// <summary>
	/// Ein Wert, dessen Gültigkeit von einem anderen abhängt: er wird mit diesem neu validiert.
	/// </summary>
	public interface IConjugable : IDisposable
	{
		string Name { get; }
		void InValidate();
	}
}
