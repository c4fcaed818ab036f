/*
 * Checks the shared Repository: lookup of SVG icons by name with a fallback for unknown keys,
 * rendering at a requested size, the tinted human symbol, and the app colours, including
 * Transparent for an enum value without a name.
 */
using System.Drawing;
using drametro.repository;
using Xunit;

namespace Controls.Tests
{
    public class RepositoryTests
    {
        [Fact]
        public void NamedIconsHumanSymbolAndAppColours()
        {
            Repository.SvgCollection svg = Repository.Shared.Svg;
            Assert.NotSame(svg["placeholder"], svg["coll_up"]);
            // an unknown key gets the first image; GetImage gives none
            Assert.Same(svg["placeholder"], svg["gibt_es_nicht"]);
            Assert.Null(svg.GetImage("gibt_es_nicht"));
            using (Image img = svg.GetImage("coll_checked", new Size(24, 24)))
                Assert.Equal(new Size(24, 24), img.Size);

            // The human symbol is drawn in the given colour; its centre pixel at (8, 8) must match
            // it exactly.
            using (var human = (Bitmap)svg.GetHumanImage(Color.FromArgb(0, 128, 0), new Size(16, 16)))
                Assert.Equal(Color.FromArgb(0, 128, 0).ToArgb(), human.GetPixel(8, 8).ToArgb());

            Assert.Equal(Color.FromArgb(197, 214, 239), Repository.Shared.Color[DefaultAppColors.AppEmptyColor]);
            Assert.Equal(Color.FromArgb(204, 0, 0), Repository.Shared.Color[DefaultAppColors.WarningColor]);
            Assert.Equal(Color.Black, Repository.Shared.Color[DefaultAppColors.FontColor]);
            // A value cast from an int with no named enum member gives Transparent rather than an
            // exception.
            Assert.Equal(Color.Transparent, Repository.Shared.Color[(DefaultAppColors)99]);
            Assert.NotNull(ButtonImages.NavigationButton_10x10);
            Assert.NotNull(ErrorIcons.ExclamationIcon);
        }
    }
}
