// Stand-in for DevExpress (not served by any registry): an item of an image combo box.
namespace DevExpress.XtraEditors.Controls
{
    public class ImageComboBoxItem : ComboBoxItem
    {
        /// <summary> An item whose description is also its value. </summary>
        public ImageComboBoxItem(string description) : this(description, description, -1)
        {
        }

        public ImageComboBoxItem(string description, object value, int imageIndex)
        {
            Description = description;
            Value = value;
            ImageIndex = imageIndex;
        }

        public string Description { get; set; }
        public int ImageIndex { get; set; }

        public override string ToString()
        {
            return Description;
        }
    }
}
