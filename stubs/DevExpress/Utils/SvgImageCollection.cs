// Stand-in for DevExpress (not served by any registry): named SVG pictures, drawn to bitmaps on request.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Utils.Design;
using DevExpress.Utils.Svg;

namespace DevExpress.Utils
{
    public class SvgImageCollection : Component, ISupportInitialize
    {
        readonly List<string> _Keys = new List<string>();
        readonly List<SvgImage> _Images = new List<SvgImage>();

        public SvgImageCollection()
        {
        }

        public SvgImageCollection(IContainer container)
        {
            container?.Add(this);
        }

        public Size ImageSize { get; set; } = new Size(16, 16);

        public int Count { get { return _Images.Count; } }

        public IList<string> Keys { get { return _Keys.AsReadOnly(); } }

        public void Add(string key, SvgImage image)
        {
            _Keys.Add(key);
            _Images.Add(image);
        }

        /// <summary> An unnamed picture gets the name "image" + its position. </summary>
        public void Add(SvgImage image)
        {
            Add("image" + _Images.Count, image);
        }

        public bool ContainsKey(string key)
        {
            return _Keys.Contains(key);
        }

        public SvgImage this[int index] { get { return _Images[index]; } }

        public SvgImage this[string key]
        {
            get
            {
                int index = _Keys.IndexOf(key);
                return index < 0 ? null : _Images[index];
            }
        }

        public Image GetImage(string key, Size? size = null)
        {
            return GetImage(key, null, size);
        }

        /// <summary> Null for an unknown key; without a size the collection's ImageSize is used. </summary>
        public Image GetImage(string key, ISvgPaletteProvider palette, Size? size = null)
        {
            SvgImage image = this[key];
            return image == null ? null : image.Render(size ?? ImageSize, palette);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
