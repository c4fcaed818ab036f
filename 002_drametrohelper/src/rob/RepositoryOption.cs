using System.Linq;
using System.Xml.Linq;

namespace drametro.helper.rob
{
    /// <summary>
    /// The options of one owner, kept in the owner's settings text (RepositoryData) as
    /// &lt;Options&gt;&lt;Section Name=".."&gt;&lt;Setting Name=".."&gt;value&lt;/Setting&gt;&lt;/Section&gt;&lt;/Options&gt;.
    /// The option bags plugged in through OptionBagMinister read and write single settings; the
    /// text is read anew each time, so changes the owner loads are seen at once.
    /// </summary>
    public class RepositoryOption
    {
        private readonly IRepositoryOptionProvider _Provider;

        public RepositoryOption(IRepositoryOptionProvider provider)
        {
            _Provider = provider;
            OptionBagMinister = new OptionBagMinister(this);
        }

        public OptionBagMinister OptionBagMinister { get; }

        /// <summary>
        /// Raised after a bag wrote or deleted a setting; the sender is the bag.
        /// </summary>
        public event RepositoryOptionBagChanged OptionBagChanged;

        /// <summary>
        /// The setting's element, or null when it is not stored.
        /// </summary>
        internal XElement GetSetting(string section, string setting)
        {
            return pFindSetting(pLoad(), section, setting);
        }

        /// <summary>
        /// content is the text or the Item elements of the setting; null deletes it, and a section
        /// left empty goes with it.
        /// </summary>
        internal void SetSetting(object sender, string section, string setting, object content)
        {
            XElement root = pLoad();
            XElement element = pFindSetting(root, section, setting);
            if (content == null)
            {
                if (element == null) return;
                XElement sectionElement = element.Parent;
                element.Remove();
                if (!sectionElement.HasElements) sectionElement.Remove();
            }
            else
            {
                if (element == null)
                {
                    XElement sectionElement = root.Elements("Section").FirstOrDefault(s => (string)s.Attribute("Name") == section);
                    if (sectionElement == null) root.Add(sectionElement = new XElement("Section", new XAttribute("Name", section)));
                    sectionElement.Add(element = new XElement("Setting", new XAttribute("Name", setting)));
                }
                element.ReplaceNodes(content);
            }
            _Provider.RepositoryData = root.ToString(SaveOptions.DisableFormatting);
            OptionBagChanged?.Invoke(sender, new RepositoryOptionBagChangedEventArgs(section, setting));
        }

        private XElement pLoad()
        {
            string data = _Provider.RepositoryData;
            return string.IsNullOrWhiteSpace(data) ? new XElement("Options") : XElement.Parse(data);
        }

        private static XElement pFindSetting(XElement root, string section, string setting)
        {
            return root.Elements("Section").Where(s => (string)s.Attribute("Name") == section)
                .Elements("Setting").FirstOrDefault(s => (string)s.Attribute("Name") == setting);
        }
    }
}
