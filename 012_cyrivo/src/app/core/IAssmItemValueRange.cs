/*
 * An IList that also names a value Type through its ValueType property.
 */
using System;
using System.Collections;

namespace cyrivo.app.core
{
	public interface IAssmItemValueRange : IList
	{
		Type ValueType { get; }
	}
}
