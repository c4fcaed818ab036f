/*
 * Recolors an SVG by cloning it and setting each cloned element's Fill style to one color,
 * optionally rendering the result as a bitmap of a given size with the default look-and-feel
 * palette.
 */
using System.Drawing;
using drametro.helper;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Svg;
using DevExpress.XtraEditors;

namespace drametro.repository
{
    internal static class HumanSymbol
    {

        /// <summary>
        /// Carries the requested color into pUpdateStyle, whose callback signature has no color
        /// parameter, so it must be set before Clone runs.
        /// </summary>
        private static Color _NextColor;

        internal static SvgImage GetSvgImage(SvgImage svgHuman, Color color)
        {
            _NextColor = color;
            return svgHuman.Clone(pUpdateStyle);
        }

        private static void pUpdateStyle(SvgElement element, System.Collections.Hashtable hashtable)
        {
            hashtable["Fill"] = Grafics.HexColor(_NextColor);
        }

        public static Image GetImage(SvgImage svgHuman, Color color, Size size)
        {
            return GetSvgImage(svgHuman, color).Render(size, SvgPaletteHelper.GetSvgPalette(WindowsFormsSettings.DefaultLookAndFeel, ObjectState.Normal));
        }

    }


}
