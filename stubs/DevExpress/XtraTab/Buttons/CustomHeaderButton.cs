// Stand-in for DevExpress (not served by any registry): a button in the header of an XtraTabControl.
using System.Collections.ObjectModel;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraTab.Buttons
{
    public class CustomHeaderButton
    {
        public CustomHeaderButton(ButtonPredefines kind)
        {
            Kind = kind;
        }

        public ButtonPredefines Kind { get; }
    }

    public class CustomHeaderButtonCollection : Collection<CustomHeaderButton>
    {
    }
}
