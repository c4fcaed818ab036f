/*
 * Pairs a comparable Value with a settable Beschriftung and offers a Changed event.
 */
using System;

namespace cyrivo.app.core
{
	public interface IAssmItemValueRangePair
	{
		IComparable Value { get; }
		string Beschriftung { get; set; }
		event EventHandler Changed;
	}
}
