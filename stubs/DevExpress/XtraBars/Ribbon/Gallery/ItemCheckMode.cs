// Stand-in for DevExpress (not served by any registry): how the items of a gallery are checked and show it.
namespace DevExpress.XtraBars.Ribbon.Gallery
{
    public enum ItemCheckMode { None, Single, SingleCheck, SingleRadio, Multiple, SingleInGroup, SingleRadioInGroup }

    public enum CheckDrawMode { Default, ImageAndText, OnlyImage, OnlyText }
}
