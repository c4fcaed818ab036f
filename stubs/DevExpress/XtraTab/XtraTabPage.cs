// Stand-in for DevExpress (not served by any registry): a page of an XtraTabControl; its Tooltip shows over the
// header. PageVisible is kept (a WinForms tab page can't be hidden).
using DevExpress.Utils;

namespace DevExpress.XtraTab
{
    public class XtraTabPage : System.Windows.Forms.TabPage
    {
        public string Tooltip
        {
            get { return ToolTipText; }
            set { ToolTipText = value; }
        }

        public bool PageVisible { get; set; } = true;

        public bool AlwaysScrollActiveControlIntoView { get; set; }

        public PageAppearance Appearance { get; } = new PageAppearance();
    }

    public class PageAppearance
    {
        public AppearanceObject Header { get; } = new AppearanceObject();
        public AppearanceObject HeaderActive { get; } = new AppearanceObject();
        public AppearanceObject HeaderHotTracked { get; } = new AppearanceObject();
    }
}
