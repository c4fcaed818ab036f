// Stand-in for DevExpress (not served by any registry): the border of a list box control. The parts set it both as
// a DevExpress border style and as a WinForms one, so this value takes either (NoBorder is None, any other a line).
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public struct ListBoxBorderStyle
    {
        readonly System.Windows.Forms.BorderStyle _Style;

        ListBoxBorderStyle(System.Windows.Forms.BorderStyle style)
        {
            _Style = style;
        }

        public static implicit operator ListBoxBorderStyle(System.Windows.Forms.BorderStyle style) => new ListBoxBorderStyle(style);

        public static implicit operator ListBoxBorderStyle(BorderStyles style) =>
            new ListBoxBorderStyle(style == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle);

        public static implicit operator System.Windows.Forms.BorderStyle(ListBoxBorderStyle style) => style._Style;
    }
}
