// Stand-in for DevExpress (not served by any registry): a click on a link (<href=..>) in HTML text.
using System;

namespace DevExpress.Utils
{
    public delegate void HyperlinkClickEventHandler(object sender, HyperlinkClickEventArgs e);

    public class HyperlinkClickEventArgs : EventArgs
    {
        public string Link { get; set; }

        public string Text { get; set; }
    }
}
