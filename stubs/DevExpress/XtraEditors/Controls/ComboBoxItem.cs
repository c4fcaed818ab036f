// Stand-in for DevExpress (not served by any registry): an item of a combo box, holding its value.
namespace DevExpress.XtraEditors.Controls
{
    public class ComboBoxItem
    {
        public object Value { get; set; }
    }
}
