// Stand-in for DevExpress (not served by any registry): side of the target where a guide's flyout appears.
namespace DevExpress.Utils.VisualEffects
{
    public enum GuideFlyoutLocation { Default, Left, Top, Right, Bottom }
}
