// Stand-in for DevExpress (not served by any registry): a splitter between docked controls.
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public class SplitterControl : Splitter
    {
        /// <summary> Whether the grip is drawn (kept; the splitter is drawn plainly). </summary>
        public DefaultBoolean ShowSplitGlyph { get; set; }
    }
}
