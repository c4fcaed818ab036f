// Stand-in for DevExpress (not served by any registry): application-wide control settings.
using DevExpress.LookAndFeel;

namespace DevExpress.XtraEditors
{
    public static class WindowsFormsSettings
    {
        public static UserLookAndFeel DefaultLookAndFeel { get { return UserLookAndFeel.Default; } }
    }
}
