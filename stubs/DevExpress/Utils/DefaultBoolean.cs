// Stand-in for DevExpress (not served by any registry): a three-way switch (the default follows the owner).
namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }
}
