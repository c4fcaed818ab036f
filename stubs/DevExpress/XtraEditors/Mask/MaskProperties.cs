// Stand-in for DevExpress (not served by any registry): the input mask of an editor (kept, not applied).
namespace DevExpress.XtraEditors.Mask
{
    public class MaskProperties
    {
        public string EditMask { get; set; }
    }
}
