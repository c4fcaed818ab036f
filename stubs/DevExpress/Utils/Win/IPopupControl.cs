// Stand-in for DevExpress (not served by any registry): an editor with a popup window.
using System.Windows.Forms;

namespace DevExpress.Utils.Win
{
    public interface IPopupControl
    {
        /// <summary> The open popup; null while it is closed. </summary>
        Control PopupWindow { get; }
    }
}
