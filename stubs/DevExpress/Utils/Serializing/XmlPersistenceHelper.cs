// Stand-in for DevExpress (not served by any registry): base of the helpers that write an object as XML text.
namespace DevExpress.Utils.Serializing
{
    public abstract class XmlPersistenceHelper
    {
        public abstract string ToXml();
    }
}
