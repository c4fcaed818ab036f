using System;

namespace drametro.helper.rob
{
    /// <summary>
    /// One option, stored under ConfigSection/ConfigSetting in the settings text of the
    /// RepositoryOption it is plugged into (OptionBagMinister.PlugIn).
    /// </summary>
    public abstract class RepositoryOptionBagBase : IDisposable
    {
        internal RepositoryOption _Repository;

        protected virtual string ConfigSection { get { return "Options"; } }

        protected abstract string ConfigSetting { get; }

        /// <summary>
        /// The text that need not be stored: writing it deletes the setting, so reading falls back
        /// to the default again.
        /// </summary>
        protected virtual string Empty { get { return ""; } }

        internal string Key { get { return GetType().FullName + "|" + ConfigSection + "|" + ConfigSetting; } }

        /// <summary>
        /// The stored text, or null when the setting is not stored.
        /// </summary>
        protected string GetSetting()
        {
            return (string)_Repository.GetSetting(ConfigSection, ConfigSetting);
        }

        protected void SetSetting(string value)
        {
            pWrite(value == null || value == Empty ? null : value);
        }

        protected void DeleteSetting()
        {
            pWrite(null);
        }

        internal System.Xml.Linq.XElement GetSettingElement()
        {
            return _Repository.GetSetting(ConfigSection, ConfigSetting);
        }

        internal void pWrite(object content)
        {
            _Repository.SetSetting(this, ConfigSection, ConfigSetting, content);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        public virtual void Dispose(bool disposing)
        {
            _Repository = null;
        }
    }
}
