// Stand-in for DevExpress (not served by any registry): a click on a header button of an XtraTabControl.
using DevExpress.XtraTab.Buttons;

namespace DevExpress.XtraTab.ViewInfo
{
    public delegate void CustomHeaderButtonEventHandler(object sender, CustomHeaderButtonEventArgs e);

    public class CustomHeaderButtonEventArgs : System.EventArgs
    {
        public CustomHeaderButtonEventArgs(CustomHeaderButton button, XtraTabPage activePage)
        {
            Button = button;
            ActivePage = activePage;
        }

        public CustomHeaderButton Button { get; }
        public XtraTabPage ActivePage { get; }
    }
}
