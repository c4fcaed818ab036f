// Stand-in for DevExpress (not served by any registry): an appearance a designer writes out (of a button state).
namespace DevExpress.Utils
{
    public class SerializableAppearanceObject : AppearanceObject
    {
    }
}
