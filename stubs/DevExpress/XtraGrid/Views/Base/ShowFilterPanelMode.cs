// Stand-in for DevExpress (not served by any registry): when a view shows its filter panel (kept; none is drawn).
namespace DevExpress.XtraGrid.Views.Base
{
    public enum ShowFilterPanelMode { Default, ShowAlways, Never }
}
