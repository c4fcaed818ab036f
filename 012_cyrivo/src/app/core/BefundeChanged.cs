/*
 * Kinds of change to findings, plus the delegate that reports them.
 */
namespace cyrivo.app.core
{
	public enum BefundeChanged
	{
		Added,
		Deleted,
		DatumChanged,
		ItemChanged
	}

	public delegate void BefundeChangedEventHandler(BefundeChangedEventArgs e);
}
