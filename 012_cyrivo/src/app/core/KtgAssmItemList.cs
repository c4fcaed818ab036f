/*
 * Holds the item categories found at runtime and allows at most one of them to report Default.
 * AddKtgAssmItem throws AppConfigurationException when a second default arrives, and
 * DefaultKtgAssmItem throws one when none is present, so serving a default needs exactly one
 * default category.
 */
using cyrivo.helper;
using cyrivo.helper.list;

namespace cyrivo.app.core
{
    /// <summary>
    /// Eine Liste der eingespeicherten AssessmentItemKategorien
    /// </summary>
    public sealed class KtgAssmItemList : JoinList<IKtgAssmItem>, IDevXListEditorDataSource
    {
        internal KtgAssmItemList() : base() { }

        internal void AddKtgAssmItem(IKtgAssmItem ktgAssmItem)
        {
            // Non-default categories are added without any check.
            if (ktgAssmItem.Default)
            {
                for (int i = 0; i < Count; i++)
                {
                    if (this[i].Default)
                    {
                        throw new AppConfigurationException("Nur eine Assessmentitem-Kategorie kann der Standardwert sein.");
                    }
                }
            }
            Add(ktgAssmItem);
        }

        /// <summary>
        /// Ausweisen der Standard-Item-Kategorie
        /// </summary>
        /// <exception cref="AppConfigurationException">Kein Standard vorhanden</exception>
        public IKtgAssmItem DefaultKtgAssmItem
        {
            get
            {

                for (int i = 0; i < Count; i++)
                {
                    if (this[i].Default) return this[i];
                }
                throw new AppConfigurationException("Kein Standard definiert!");
            }
        }

        #region IDevXListEditorDataSource

        /// <summary>
        /// Editors show each category by its DisplayText.
        /// </summary>
        public string DisplayMember { get { return nameof(IKtgAssmItem.DisplayText); } }

        #endregion
    }

}
