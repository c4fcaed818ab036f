// Stand-in for DevExpress.XtraEditors.XtraForm: a plain WinForms form (no skins).
using System.Windows.Forms;
using DevExpress.LookAndFeel;

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form
    {
        /// <summary> The window icon as an SVG picture (not drawn: the form keeps its icon). </summary>
        public FormIconOptions IconOptions { get; } = new FormIconOptions();

        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
    }

    public class FormIconOptions
    {
        public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; }

        /// <summary> False hides the window icon. </summary>
        public bool ShowIcon { get; set; } = true;
    }
}
