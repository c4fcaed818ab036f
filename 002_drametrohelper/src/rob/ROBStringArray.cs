using System.Linq;
using System.Xml.Linq;

namespace drametro.helper.rob
{
    /// <summary>
    /// Each string is one Item of the setting; a null entry is stored as an empty Item and comes
    /// back as null.
    /// </summary>
    public abstract class ROBStringArray : RepositoryOptionBagBase
    {
        /// <summary>
        /// Never null: nothing stored gives an empty array. Setting null or an empty array deletes
        /// the setting.
        /// </summary>
        public string[] StringArray
        {
            get
            {
                XElement setting = GetSettingElement();
                return setting == null ? new string[0] : setting.Elements("Item").Select(i => i.IsEmpty ? null : i.Value).ToArray();
            }
            set
            {
                pWrite(value == null || value.Length == 0 ? null : value.Select(s => new XElement("Item", s)).ToArray());
            }
        }
    }
}
