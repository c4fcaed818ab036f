// Stand-in for DevExpress (not served by any registry): switches skinned form borders on and off.
namespace DevExpress.Skins
{
    public static class SkinManager
    {
        public static bool AllowFormSkins { get; private set; }

        public static void EnableFormSkins()
        {
            AllowFormSkins = true;
        }

        public static void DisableFormSkins()
        {
            AllowFormSkins = false;
        }
    }
}
