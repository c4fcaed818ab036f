/*
 * Holds the address categories found by type discovery, built into one static instance on the
 * first read of KtgAdresses. Each discovered type is created by reflection and passed through
 * AddKtgAdresse, which allows at most one entry whose Default is true. DefaultKtgAdresse then
 * returns that entry.
 */
using System;

using cyrivo.xpo;

namespace cyrivo.app.core
{
    /// <summary>
    /// Liste der verfügbaren Adress-Kategorien.
    /// </summary>
    public sealed class KtgAdresseList : cyrivo.helper.list.JoinList<IKtgAdresse>, IDevXListEditorDataSource
    {
        static KtgAdresseList _KtgAdresses;

        internal KtgAdresseList()
        {
        }

        public static KtgAdresseList KtgAdresses
        {
            get
            {
                // Discovery and instantiation run only on the first read; every later read returns
                // the same cached list and instances.
                if (_KtgAdresses == null)
                {
                    var KtgAdresseTypes = Factory.XPO.FilterCYRIVOInterface(typeof(IKtgAdresse).Name);
                    _KtgAdresses = new KtgAdresseList();
                    foreach (var ktgAdressenType in KtgAdresseTypes)
                    {
                        // Passing true is needed because the categories have internal
                        // constructors.
                        var interface1 = (IKtgAdresse)Activator.CreateInstance(ktgAdressenType, true);
                        if (interface1 != null)
                        {
                            _KtgAdresses.AddKtgAdresse(interface1);
                        }
                    }
                }
                return _KtgAdresses;
            }
        }

        internal void AddKtgAdresse(IKtgAdresse ktgAdresse)
        {
            if (ktgAdresse.Default)
            {
                // Only an entry whose Default is true triggers the scan. For example, adding
                // Anschrift to a list that already holds a default entry throws. Entries that are
                // not default are never checked, even when they are duplicates.
                for (int i = 0; i < this.Count; ++i)
                    if (this[i].Default)
                        throw new AppConfigurationException("Nur eine Adress-Kategorie kann der Standardwert sein.");
            }

            this.Add(ktgAdresse);
        }

        public IKtgAdresse DefaultKtgAdresse
        {
            get 
            {
                for (int i = 0; i < this.Count; i++)
                {
                    if (this[i].Default)
                        return this[i];
                }
                // Reached on an empty list or on one without any Default entry.
                throw new AppConfigurationException("Kein Standard definiert!"); 
            }
        }

        public string DisplayMember => "Name";
    }
}
