/*
 * An IKtg that adds display text, range, numeric, decimal and nullable flags, and a value Type.
 */
using System;

namespace cyrivo.app.core
{
	public interface IKtgAssmItem : IKtg
	{
		string DisplayText { get; }
		bool IsRange { get; }
		bool IsNumeric { get; }
		bool IsDecimal { get; }
		bool Nullable { get; }
		Type ValueType { get; }
	}
}
