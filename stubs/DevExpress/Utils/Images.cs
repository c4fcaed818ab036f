// Stand-in for DevExpress (not served by any registry): the bitmaps of an ImageCollection with their names.
using System.Collections.Generic;
using System.Drawing;

namespace DevExpress.Utils
{
    public class Images
    {
        readonly List<Image> _List = new List<Image>();

        public List<string> Keys { get; } = new List<string>();

        public int Count { get { return _List.Count; } }

        public Image this[int index] { get { return _List[index]; } }

        public Image this[string key]
        {
            get
            {
                int index = Keys.IndexOf(key);
                return index < 0 ? null : _List[index];
            }
        }

        /// <summary> The index of the image with that name; -1 if none. </summary>
        public int IndexOf(string key)
        {
            return Keys.IndexOf(key);
        }

        public void SetKeyName(int index, string key)
        {
            Keys[index] = key;
        }

        public void Clear()
        {
            _List.Clear();
            Keys.Clear();
        }

        public void Add(Image image, string key)
        {
            _List.Add(image);
            Keys.Add(key);
        }
    }
}
