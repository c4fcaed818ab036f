// Stand-in for DevExpress (not served by any registry): the scheduler part of a skin and its element names (skins are
// not drawn here: the elements have no images).
using DevExpress.LookAndFeel;

namespace DevExpress.Skins
{
    public static class SchedulerSkins
    {
        public const string SkinRuler = "Ruler";
        public const string SkinRulerHourLine = "RulerHourLine";

        static readonly Skin _Skin = new Skin();

        /// <summary>The scheduler skin of the look and feel.</summary>
        public static Skin GetSkin(UserLookAndFeel lookAndFeel) => _Skin;
    }
}
