// Stand-in for DevExpress (not served by any registry): when an editor reports a changed value.
namespace DevExpress.XtraEditors.Controls
{
    public enum EditValueChangedFiringMode { Default, Buffered }
}
