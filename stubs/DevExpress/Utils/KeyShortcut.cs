// Stand-in for DevExpress (not served by any registry): a keyboard shortcut of a command.
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public class KeyShortcut
    {
        public KeyShortcut(Keys key)
        {
            Key = key;
        }

        public Keys Key { get; }
    }

    public enum ToolTipAnchor { Default, Object, Cursor }
}
