// Stand-in for DevExpress (not served by any registry): an element an AdornerUIManager draws over the UI.
namespace DevExpress.Utils.VisualEffects
{
    public class AdornerElement
    {
        /// <summary> Set when the element is added to a manager. </summary>
        public AdornerUIManager Manager { get; internal set; }
    }
}
