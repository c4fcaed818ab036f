// Stand-in for DevExpress (not served by any registry): loads a bitmap embedded in an assembly.
using System.Drawing;
using System.IO;
using System.Reflection;

namespace DevExpress.Utils
{
    public static class ResourceImageHelperCore
    {
        /// <summary> Null when the assembly holds no resource of that name. </summary>
        public static Image CreateImageFromResourcesEx(string name, Assembly asm)
        {
            using (Stream stream = asm.GetManifestResourceStream(name))
            {
                if (stream == null) return null;
                using (Image image = Image.FromStream(stream))
                    return new Bitmap(image);
            }
        }
    }
}
