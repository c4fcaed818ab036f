// Stand-in for DevExpress (not served by any registry): what lies under a point of an XtraTabControl.
namespace DevExpress.XtraTab.ViewInfo
{
    public class XtraTabHitInfo
    {
        /// <summary> The page whose header is under the point; null if none. </summary>
        public XtraTabPage Page { get; internal set; }
    }
}
