/*
 * Serves the program's bitmaps from the embedded resources named
 * cyrivo.winform.Properties.Resources. The first use of ResourceManager builds one manager from
 * this class's assembly and keeps it. Each image property then looks its image up by name in that
 * manager and casts the result to Bitmap.
 */
using System.Drawing;
using System.Resources;

namespace cyrivo.winform.Properties
{
    /// <summary>
    /// Die Bilder des Programms aus Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager _ResourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (_ResourceManager == null)
                    _ResourceManager = new ResourceManager("cyrivo.winform.Properties.Resources", typeof(Resources).Assembly);
                return _ResourceManager;
            }
        }

        internal static Bitmap GALVEFEN
        {
            // GetObject returns null for a name that is not in the resources, so the property is
            // then null rather than throwing.
            get { return (Bitmap)ResourceManager.GetObject("GALVEFEN"); }
        }

        internal static Bitmap Support_32x32
        {
            get { return (Bitmap)ResourceManager.GetObject("Support_32x32"); }
        }

        internal static Bitmap PowerOff_32x32
        {
            get { return (Bitmap)ResourceManager.GetObject("PowerOff_32x32"); }
        }
    }
}
