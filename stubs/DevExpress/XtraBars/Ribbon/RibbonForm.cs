// Stand-in for DevExpress (not served by any registry): the form of a ribbon window, a plain form like XtraForm,
// with its ribbon and status bar.
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonForm : XtraForm
    {
        public RibbonControl Ribbon { get; set; }

        public RibbonStatusBar StatusBar { get; set; }

        public DefaultBoolean AllowFormGlass { get; set; }
    }
}
