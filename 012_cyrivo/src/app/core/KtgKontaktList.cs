/*
 * Builds lists of contact categories, either from type discovery in KtgKontakts or from the fixed
 * set Telefon, Fax and Email in DefaultKtgKontaktList. Both paths add entries through
 * AddKtgKontakt, which rejects a second entry whose Default is true. DefaultKtgKontakt returns the
 * first such entry.
 */
using System;
using cyrivo.xpo;

namespace cyrivo.app.core
{
    /// <summary>
    /// Liste der verfügbaren Kontakt-Kategorien.
    /// </summary>
    public sealed class KtgKontaktList : cyrivo.helper.list.JoinList<IKtgKontakt>, IDevXListEditorDataSource
    {
        internal KtgKontaktList()
        {
        }

        public static KtgKontaktList KtgKontakts
        {
            get
            {
                // Nothing is cached: each read repeats discovery and returns a new list holding
                // new instances.
                var ktgKontaktTypes = Factory.XPO.FilterCYRIVOInterface(typeof(IKtgKontakt).Name);
                var ktgkontaktList = new KtgKontaktList();
                foreach (var ktgKontaktType in ktgKontaktTypes)
                {
                    // Passing true lets reflection call the internal constructors.
                    var interface1 = (IKtgKontakt)Activator.CreateInstance(ktgKontaktType, true);
                    if (interface1 != null)
                    {
                        ktgkontaktList.AddKtgKontakt(interface1);
                    }
                }
                return ktgkontaktList;
            }
        }

        public static KtgKontaktList DefaultKtgKontaktList
        {
            get
            {
                var ktgkontaktList = new KtgKontaktList();
                // Telefon overrides Default to return true, so DefaultKtgKontakt on this list
                // returns this Telefon instance.
                ktgkontaktList.AddKtgKontakt(new Telefon());
                ktgkontaktList.AddKtgKontakt(new Fax());
                ktgkontaktList.AddKtgKontakt(new Email());
                return ktgkontaktList;
            }
        }

        internal void AddKtgKontakt(IKtgKontakt ktgKontakt)
        {
            if (ktgKontakt.Default)
            {
                for (int i = 0; i < this.Count; ++i)
                    if (this[i].Default)
                        throw new AppConfigurationException("Nur eine Kontakt-Kategorie kann der Standardwert sein.");
            }

            this.Add(ktgKontakt);
        }

        public IKtgKontakt DefaultKtgKontakt
        {
            get 
            {
                for (int i = 0; i < this.Count; i++)
                {
                    if (this[i].Default)
                        return this[i];
                }
                // Thrown for an empty list or for one where no entry has Default true.
                throw new AppConfigurationException("Kein Standard definiert!"); 
            }
        }

        public string DisplayMember => "Name";
    }
}
