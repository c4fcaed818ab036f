// Stand-in for DevExpress (not served by any registry): resource ids of an appointment as the XML text stored in a field.
using System;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using DevExpress.Utils.Serializing;

namespace DevExpress.XtraScheduler.Xml
{
    /// <summary>
    /// Writes and reads &lt;ResourceIds&gt;&lt;ResourceId Type="System.Int32" Value="3" /&gt;...&lt;/ResourceIds&gt;:
    /// each id with its type name and its invariant text.
    /// </summary>
    public class AppointmentResourceIdCollectionXmlPersistenceHelper : XmlPersistenceHelper
    {
        readonly ResourceIdCollection _ResourceIds;

        public AppointmentResourceIdCollectionXmlPersistenceHelper(ResourceIdCollection resourceIds)
        {
            _ResourceIds = resourceIds;
        }

        public override string ToXml()
        {
            return new XElement("ResourceIds", _ResourceIds.Select(id => new XElement("ResourceId",
                new XAttribute("Type", id.GetType().FullName),
                new XAttribute("Value", Convert.ToString(id, CultureInfo.InvariantCulture))))).ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>Adds the ids of the XML to the collection and returns it.</summary>
        public static ResourceIdCollection ObjectFromXml(ResourceIdCollection objects, string xml)
        {
            foreach (XElement e in XElement.Parse(xml).Elements("ResourceId"))
            {
                Type type = Type.GetType((string)e.Attribute("Type") ?? "System.String") ?? typeof(string);
                string value = (string)e.Attribute("Value");
                objects.Add(type == typeof(Guid) ? new Guid(value) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture));
            }
            return objects;
        }
    }
}
