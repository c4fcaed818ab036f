using System;

namespace drametro.helper.rob
{
    /// <summary>
    /// Names the setting an option bag has just written or deleted.
    /// </summary>
    public class RepositoryOptionBagChangedEventArgs : EventArgs
    {
        public RepositoryOptionBagChangedEventArgs(string configSection, string configSetting)
        {
            ConfigSection = configSection;
            ConfigSetting = configSetting;
        }

        public string ConfigSection { get; }
        public string ConfigSetting { get; }
    }
}
