// Stand-in for DevExpress (not served by any registry): the way a page change goes.
namespace DevExpress.XtraWizard
{
    public enum Direction
    {
        Backward,
        Forward
    }
}
