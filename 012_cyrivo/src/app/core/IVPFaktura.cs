/*
 * Validates a list of VPScheinEditValue entries and exposes the result as ValidatedScheine.
 */
using System.Collections.Generic;

namespace cyrivo.app.core
{
	public interface IVPFaktura
	{
		void ValidateScheine(List<VPScheinEditValue> scheine);
		List<VPScheinEditValue> ValidatedScheine { get; }
	}
}
