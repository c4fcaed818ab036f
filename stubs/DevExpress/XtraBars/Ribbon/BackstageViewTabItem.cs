// Stand-in for DevExpress (not served by any registry): a page of the backstage view; clicking it shows its content.
using System.Windows.Forms;

namespace DevExpress.XtraBars.Ribbon
{
    public class BackstageViewTabItem : BackstageViewItem
    {
        Control _ContentControl;

        public Control ContentControl
        {
            get { return _ContentControl; }
            set
            {
                _ContentControl = value;
                pOwner?.pShowSelected();
            }
        }

        public bool Selected
        {
            get { return pOwner != null && pOwner.SelectedTab == this; }
            set { if (value && pOwner != null) pOwner.SelectedTab = this; }
        }

        protected override void OnClick()
        {
            Selected = true;
        }
    }
}
