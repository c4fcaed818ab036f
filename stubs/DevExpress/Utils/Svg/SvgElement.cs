// Stand-in for DevExpress (not served by any registry): one element of an SvgImage, handed to a restyling callback.
using System.Xml.Linq;

namespace DevExpress.Utils.Svg
{
    public class SvgElement
    {
        internal SvgElement(XElement element)
        {
            Name = element.Name.LocalName;
        }

        public string Name { get; }
    }
}
