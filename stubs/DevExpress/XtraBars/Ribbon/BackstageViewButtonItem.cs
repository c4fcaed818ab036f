// Stand-in for DevExpress (not served by any registry): a command of the backstage view; clicking it raises ItemClick.
namespace DevExpress.XtraBars.Ribbon
{
    public class BackstageViewButtonItem : BackstageViewItem
    {
        public event BackstageViewItemEventHandler ItemClick;

        protected override void OnClick()
        {
            ItemClick?.Invoke(this, new BackstageViewItemEventArgs(this));
        }
    }
}
