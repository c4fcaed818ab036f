// Stand-in for DevExpress (not served by any registry): the panel a PopupContainerEdit shows as its popup.
namespace DevExpress.XtraEditors
{
    public class PopupContainerControl : PanelControl
    {
        /// <summary> The editor whose popup shows this panel (set when it opens). </summary>
        public PopupContainerEdit OwnerEdit { get; internal set; }
    }
}
