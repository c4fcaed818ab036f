/*
 * A single parameterless Export method for the implementing exporter.
 */
namespace cyrivo.app.core
{
	public interface IVPExporter
	{
		void Export();
	}
}
