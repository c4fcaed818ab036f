// Stand-in for DevExpress (not served by any registry): the colour palette an SVG is drawn with for a look and feel and state.
using System.Drawing;
using DevExpress.LookAndFeel;
using DevExpress.Utils.Design;
using DevExpress.Utils.Drawing;

namespace DevExpress.Utils.Svg
{
    public static class SvgPaletteHelper
    {
        /// <summary> Disabled pictures are drawn in grey; every other state keeps the picture's colours. </summary>
        public static ISvgPaletteProvider GetSvgPalette(UserLookAndFeel lookAndFeel, ObjectState state)
        {
            return new StatePalette((state & ObjectState.Disabled) != 0);
        }

        class StatePalette : ISvgPaletteProvider
        {
            readonly bool _Disabled;

            public StatePalette(bool disabled)
            {
                _Disabled = disabled;
            }

            public Color GetColor(Color color)
            {
                if (!_Disabled) return color;
                int grey = (color.R * 30 + color.G * 59 + color.B * 11) / 100;
                return Color.FromArgb(color.A, grey, grey, grey);
            }
        }
    }
}
