/*
 * Gives the application one shared place to get SVG images and a fixed set of colours.
 * Repository.Shared returns a single instance that the nested class's static initializer creates,
 * and its Svg and Color properties build their helper objects on first read. SvgCollection reads
 * from the SvgImageCollection held by an SvgCollectionContainer. On a missing key or an exception,
 * the indexer returns the first image and the GetImage methods return null. DefaultColors turns
 * DefaultAppColors values into fixed colours.
 */
using System.Drawing;
using DevExpress.Utils;
using DevExpress.Utils.Svg;
using DevExpress.XtraEditors.Controls;

namespace drametro.repository
{
    public class Repository
    {
        Repository.SvgCollection _SvgCollection = null;
        Repository.DefaultColors _DefaultColors = null;

        private Repository()
        {

        }
        public static Repository Shared
        {
            get
            {
                return Nested._Instance;
            }
        }
        class Nested
        {
            /// <summary>
            /// The explicit static constructor stops the type from being marked beforefieldinit, so
            /// _Instance is built when Shared first reads it rather than at an earlier point the
            /// runtime chooses.
            /// </summary>
            static Nested()
            {
            }

            static internal readonly Repository _Instance = new Repository();
        }

        public Repository.SvgCollection Svg
        {
            get
            {
                if (this._SvgCollection == null)
                {
                    this._SvgCollection = new Repository.SvgCollection();
                }
                return this._SvgCollection;
            }
        }
        public Repository.DefaultColors Color
        {
            get
            {
                if (this._DefaultColors == null)
                {
                    this._DefaultColors = new Repository.DefaultColors();
                }
                return this._DefaultColors;
            }
        }

        public class SvgCollection
        {
            private readonly SvgCollectionContainer _SvgCollectionContainer;

            internal SvgCollection()
            {
                this._SvgCollectionContainer = new SvgCollectionContainer();
            }

            /// <summary>
            /// A missing key, or any exception during lookup, returns the image at index 0 instead
            /// of failing, so callers always get some image back from this path.
            /// </summary>
            public SvgImage this[string key]
            {
                get
                {
                    SvgImage getImage;
                    try
                    {
                        if (this.SvgImageCollection.ContainsKey(key))
                            getImage = this.SvgImageCollection[key];
                        else
                            getImage = this.SvgImageCollection[0];
                    }
                    catch
                    {
                        getImage = this.SvgImageCollection[0];
                    }
                    return getImage;
                }
            }

            /// <summary>
            /// Returns null when the key is absent, and also when the library call throws, because
            /// the exception is swallowed. A null size is passed through for the collection to
            /// choose.
            /// </summary>
            public Image GetImage(string key, System.Drawing.Size? size = default)
            {
                Image getimg = default;
                try
                {
                    if (SvgImageCollection.ContainsKey(key))
                        getimg = SvgImageCollection.GetImage(key, size);
                }
                catch
                {
                    
                }
                return getimg;
            }
            /// <summary>
            /// Same as the overload above, but the palette recolours the image; absent keys and
            /// exceptions still give null.
            /// </summary>
            public Image GetImage(string key, DevExpress.Utils.Design.ISvgPaletteProvider palette, System.Drawing.Size? size = default)
            {
                Image getimg = default;

                try
                {
                    if (SvgImageCollection.ContainsKey(key))
                        getimg = this.SvgImageCollection.GetImage(key, palette, size);
                }
                catch
                {
                    
                }
                return getimg;
            }
            /// <summary>
            /// Only size.Width sets the icon size, while the full size renders the image. Null from
            /// GetImage gives a null icon.
            /// </summary>
            public System.Drawing.Icon GetIcon(string key, System.Drawing.Size size)
            {
                var _image = GetImage(key, size);
                if (_image != null)
                    return drametro.helper.Grafics.PngIconFromImage(_image, size.Width);
                return null;
            }

            internal SvgImageCollection SvgImageCollection {  get { return _SvgCollectionContainer.SvgImageCollection; } }


            //My Symbols
            public SvgImage GetHumanSymbol(System.Drawing.Color color)
            {
                // Goes through the indexer, so if "symbol_human" is missing, the first image in
                // the collection is recoloured instead.
                return HumanSymbol.GetSvgImage(this["symbol_human"], color);
            }
            public Image GetHumanImage(System.Drawing.Color color, System.Drawing.Size size)
            {
                return HumanSymbol.GetImage(this["symbol_human"], color, size);
            }
        }

        public class DefaultColors
        {
            /// <summary>
            /// Each known value maps to a fixed colour, for example Warning gives ARGB (255, 204,
            /// 0, 0); any value not listed gives Transparent.
            /// </summary>
            public System.Drawing.Color this[DefaultAppColors key]
            {
                get
                {
                    switch (key)
                    {
                        case DefaultAppColors.AppEmptyColor:
                            return System.Drawing.Color.FromArgb(197, 214, 239);
                        case DefaultAppColors.Information:
                            return System.Drawing.Color.Black;
                        case DefaultAppColors.Warning:
                            return System.Drawing.Color.FromArgb(204, 0, 0);
                        case DefaultAppColors.SelectedBorder:
                            return System.Drawing.Color.FromArgb(0, 0, 192);
                        default:
                            return System.Drawing.Color.Transparent;
                    }
                }
            }
        }
    }

    public enum DefaultAppColors
    {
        AppEmptyColor,
        Information,
        Warning,
        SelectedBorder,
        // names the callers also read: the same colours
        DarkBlue = SelectedBorder,
        WarningColor = Warning,
        FontColor = Information
    }
}
