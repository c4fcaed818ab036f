// Stand-in for DevExpress (not served by any registry): the selection modes a list box handler works in.
namespace DevExpress.XtraEditors.Handler
{
    public enum HandlerState { SingleSelect, MultiSimpleSelect, MultiExtendedSelect }
}
