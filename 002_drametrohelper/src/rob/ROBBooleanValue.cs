/*
 * Boolean option bag: the setting holds bool.ToString text, and text bool.TryParse rejects, or
 * none, reads as defaultValue.
 */
namespace drametro.helper.rob
{
    public abstract class ROBBooleanValue : RepositoryOptionBagBase
    {
        public virtual bool GetValue(bool defaultValue = false)
        {
            bool value;
            return bool.TryParse(GetSetting(), out value) ? value : defaultValue;
        }

        public virtual void SetValue(bool value)
        {
            SetSetting(value.ToString());
        }
    }
}
