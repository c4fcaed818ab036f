/*
 * Exposes a settable BelegNr, an optional BezahltAm date and the Gebucht, IsAbgeschlossen and
 * Storniert flags.
 */
using System;

namespace cyrivo.app.core
{
	public interface IBelegOrder
	{
		string BelegNr { get; set; }
		DateTime? BezahltAm { get; }
		bool Gebucht { get; }
		bool IsAbgeschlossen { get; }
		bool Storniert { get; }
	}
}
