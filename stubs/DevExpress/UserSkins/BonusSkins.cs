// Stand-in for DevExpress (not served by any registry): registration of the bonus skins (skins are not drawn here;
// their names stand in the bar localizer's skin gallery).
namespace DevExpress.UserSkins
{
    public static class BonusSkins
    {
        public static void Register()
        {
        }
    }
}
