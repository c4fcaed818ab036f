/*
 * Supplies the DisplayMember string for a DevExpress list editor data source.
 */
namespace cyrivo.app.core
{
	public interface IDevXListEditorDataSource
	{
		string DisplayMember { get; }
	}
}
