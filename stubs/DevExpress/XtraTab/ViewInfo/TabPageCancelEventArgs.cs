// Stand-in for DevExpress (not served by any registry): a page change of an XtraTabControl that may be cancelled.
using System.ComponentModel;

namespace DevExpress.XtraTab.ViewInfo
{
    public delegate void TabPageCancelEventHandler(object sender, TabPageCancelEventArgs e);

    public class TabPageCancelEventArgs : CancelEventArgs
    {
        public TabPageCancelEventArgs(XtraTabPage page, bool cancel) : base(cancel)
        {
            Page = page;
        }

        public XtraTabPage Page { get; }
    }
}
