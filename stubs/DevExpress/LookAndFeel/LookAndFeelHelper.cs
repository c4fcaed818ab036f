// Stand-in for DevExpress (not served by any registry): colours of a look and feel (skins are not drawn here: the
// system colour itself), and telling the controls that the default look and feel changed.
using System.Drawing;

namespace DevExpress.LookAndFeel
{
    public static class LookAndFeelHelper
    {
        public static Color GetSystemColor(UserLookAndFeel lookAndFeel, Color color)
        {
            return color;
        }

        /// <summary> Raises the default look and feel's StyleChanged, which controls that follow it listen to. </summary>
        public static void ForceDefaultLookAndFeelChanged()
        {
            UserLookAndFeel.Default.pRaiseStyleChanged();
        }
    }
}
