/*
 * Keeps settings in memory as dictionaries of sections and settings, and converts them to and from
 * XML text through the Xml property. Build it with a File and call LoadFile before reading;
 * SaveFile writes the current content back, creating the folder first. Each Setting keeps its own
 * XElement, so any extra attributes on an element read from text survive a save. The root
 * element's name is taken from loaded text and reused on output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace cyrivo.fso.xml
{
	/// <summary>
	/// Einstellungen nach Abschnitt und Name, als XML in einer Datei oder im Text eines Repositorys:
	/// &lt;Configuration&gt;&lt;Section Name="..."&gt;&lt;Setting Name="..."&gt;Wert&lt;/Setting&gt;...
	/// </summary>
	public class XMLConfiguration
	{
		private readonly File _File;
		/// <summary>
		/// Replaced by the root name of any parsed text, so a load and save keep that root name.
		/// </summary>
		private string _RootName = "Configuration";

		public XMLConfiguration(File file)
		{
			// Set only here; the text constructor leaves it unset.
			_File = file;
		}

		internal XMLConfiguration(string xml)
		{
			// Parses at once, so invalid text throws XMLConfigurationException from this
			// constructor.
			Xml = xml;
		}

		/// <summary>
		/// True after any assignment to Xml, even of empty text, which also covers a missing file.
		/// </summary>
		public bool IsLoaded { get; private set; }

		public Sections Sections { get; } = new Sections();

		/// <summary>
		/// Eine fehlende Datei gibt eine leere Konfiguration.
		/// </summary>
		public void LoadFile()
		{
			try
			{
				// A missing file sets Xml to null, which clears Sections and marks the
				// configuration as loaded.
				Xml = _File.Exists ? System.IO.File.ReadAllText(_File.FullPath) : null;
			}
			catch (Exception ex)
			{
				// A parse failure thrown by the Xml setter is also caught here, so it surfaces
				// wrapped inside this read exception.
				throw new XMLConfigurationException("Die Konfigurationsdatei kann nicht gelesen werden: " + _File.FullPath, ex);
			}
		}

		public void SaveFile()
		{
			try
			{
				// The folder is created before writing, so the first save to a new location also
				// works.
				_File.Folder.Create();
				System.IO.File.WriteAllText(_File.FullPath, Xml);
			}
			catch (Exception ex)
			{
				throw new XMLConfigurationException("Die Konfigurationsdatei kann nicht geschrieben werden: " + _File.FullPath, ex);
			}
		}

		public string GetSetting(string section, string setting, string defaultValue)
		{
			Setting found = pFindSetting(section, setting);
			// The default is returned when either the section or the setting is missing.
			return found == null ? defaultValue : found.Value;
		}

		/// <summary>
		/// null entfernt die Einstellung (und den leer gewordenen Abschnitt).
		/// </summary>
		public void SetSetting(string section, string setting, string value)
		{
			Setting found = pFindSetting(section, setting);
			if (value == null)
			{
				if (found == null)
					return;
				// Removing the last setting also removes its section, so this call leaves no empty
				// Section behind.
				Sections[section].Settings.Remove(setting);
				if (Sections[section].Settings.Count == 0)
					Sections.Remove(section);
				return;
			}
			if (found != null)
			{
				// Updates the stored element in place, which keeps its other attributes.
				found.Value = value;
				return;
			}
			// Example: SetSetting("DB", "Port", "3050") on an empty configuration adds the section
			// DB holding one setting, Port.
			if (!Sections.ContainsKey(section))
				Sections.Add(section);
			Sections[section].Settings.Add(setting, value);
		}

		private Setting pFindSetting(string section, string setting)
		{
			Section s;
			Setting found;
			// Short-circuits, so the setting lookup runs only when the section exists.
			if (!Sections.TryGetValue(section, out s) || !s.Settings.TryGetValue(setting, out found))
				return null;
			return found;
		}

		/// <summary>
		/// Der Inhalt als XML-Text.
		/// </summary>
		internal string Xml
		{
			get
			{
				// Builds fresh elements on each read, so the text always reflects the current
				// dictionaries.
				XElement root = new XElement(_RootName);
				foreach (Section section in Sections.Values)
				{
					// Adds copies of the stored Setting elements, so the stored ones stay
					// unattached to this root.
					root.Add(new XElement("Section", new XAttribute("Name", section.Name), section.Settings.Values.Select(s => new XElement(s.Element))));
				}
				// DisableFormatting writes the XML on one line, without indentation.
				return root.ToString(SaveOptions.DisableFormatting);
			}
			set
			{
				// Clearing first means assigned text replaces the whole content instead of merging
				// into it.
				Sections.Clear();
				IsLoaded = true;
				// Null, empty or whitespace text leaves an empty configuration, and the root name
				// keeps its previous value.
				if (string.IsNullOrWhiteSpace(value))
					return;
				XElement root;
				try
				{
					root = XElement.Parse(value);
				}
				catch (System.Xml.XmlException ex)
				{
					// Only XmlException is translated here; Sections has already been cleared and
					// IsLoaded is already true.
					throw new XMLConfigurationException("Die Konfiguration ist kein gültiges XML.", ex);
				}
				// LocalName drops any namespace, so the root is written back without one.
				_RootName = root.Name.LocalName;
				foreach (XElement sectionElement in root.Elements("Section"))
				{
					// Sections.Add throws on a duplicate section name, or on a Section without a
					// Name attribute because its key is null.
					Section section = Sections.Add((string)sectionElement.Attribute("Name"));
					foreach (XElement settingElement in sectionElement.Elements("Setting"))
					{
						// The indexer lets a later Setting with the same Name overwrite an earlier
						// one; a Setting without a Name throws on its null key.
						section.Settings[(string)settingElement.Attribute("Name")] = new Setting(new XElement(settingElement));
					}
				}
			}
		}
	}

	/// <summary>
	/// Sections keyed by name; Add creates the new Section, stores it and returns it.
	/// </summary>
	public sealed class Sections : Dictionary<string, Section>
	{
		/// <summary>
		/// Throws as Dictionary.Add does when the name is already present.
		/// </summary>
		public Section Add(string name)
		{
			Section section = new Section(name);
			Add(name, section);
			return section;
		}
	}

	public sealed class Section
	{
		internal Section(string name)
		{
			Name = name;
		}

		public string Name { get; }

		/// <summary>
		/// Each section owns its own Settings dictionary, keyed by setting name.
		/// </summary>
		public Settings Settings { get; } = new Settings();
	}

	public sealed class Settings : Dictionary<string, Setting>
	{
		/// <summary>
		/// Example: Add("Port", "3050") stores a Setting element with the Name attribute Port and
		/// the text 3050 under the key Port.
		/// </summary>
		public Setting Add(string name, string value)
		{
			Setting setting = new Setting(new XElement("Setting", new XAttribute("Name", name), value));
			Add(name, setting);
			return setting;
		}
	}

	public sealed class Setting
	{
		internal Setting(XElement element)
		{
			Element = element;
		}

		internal XElement Element { get; }

		public string Value
		{
			// Reads and writes the element's text; setting it replaces any child content of the
			// element.
			get { return Element.Value; }
			set { Element.Value = value; }
		}
	}
}
