using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;

namespace devx.ctrl
{
    /// <summary>
    /// Fragt nach dem Editor einer Zelle: RepositoryItem kommt mit dem bisherigen Editor (oder null) und wird vom
    /// Empfänger ersetzt.
    /// </summary>
    public class CustomCellRepositoryArg
    {
        public readonly int RowHandle;
        public readonly GridColumn Column;
        public RepositoryItem RepositoryItem;

        public CustomCellRepositoryArg(int rowHandle, GridColumn column, RepositoryItem repositoryItem)
        {
            RowHandle = rowHandle;
            Column = column;
            RepositoryItem = repositoryItem;
        }
    }
}
