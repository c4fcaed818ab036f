// Stand-in for DevExpress (not served by any registry): ids of the grid's texts; the items of its menus carry them as tags.
namespace DevExpress.XtraGrid.Localization
{
    public enum GridStringId
    {
        MenuColumnSortAscending, MenuColumnSortDescending, MenuColumnClearSorting, MenuColumnAutoFilter, MenuColumnFilterEditor,
        MenuColumnAutoFilterCondition, FilterEditorCreateCondition, MenuFooterSumAlign, MenuColumnColumnCustomization
    }
}
