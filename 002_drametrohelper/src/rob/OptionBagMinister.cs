using System.Collections.Generic;

namespace drametro.helper.rob
{
    /// <summary>
    /// Connects option bags to their RepositoryOption.
    /// </summary>
    public sealed class OptionBagMinister
    {
        private readonly RepositoryOption _Repository;
        private readonly Dictionary<string, RepositoryOptionBagBase> _OptionBags = new Dictionary<string, RepositoryOptionBagBase>();

        internal OptionBagMinister(RepositoryOption repository)
        {
            _Repository = repository;
        }

        /// <summary>
        /// Returns the bag, connected to the repository. If a bag of the same class for the same
        /// setting was plugged in before, that one is returned and the new one is disposed.
        /// </summary>
        public RepositoryOptionBagBase PlugIn(RepositoryOptionBagBase optionBag)
        {
            lock (_OptionBags)
            {
                RepositoryOptionBagBase plugged;
                if (_OptionBags.TryGetValue(optionBag.Key, out plugged))
                {
                    if (plugged != optionBag) optionBag.Dispose();
                    return plugged;
                }
                optionBag._Repository = _Repository;
                _OptionBags.Add(optionBag.Key, optionBag);
                return optionBag;
            }
        }
    }
}
