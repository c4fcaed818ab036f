// Stand-in for DevExpress (not served by any registry): how much of an editor a cell draws (Full: with buttons).
namespace DevExpress.XtraEditors.Controls
{
    public enum DetailLevel { Minimum, Full }
}
