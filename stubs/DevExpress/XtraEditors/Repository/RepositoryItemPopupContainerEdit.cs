// Stand-in for DevExpress (not served by any registry): settings of an editor whose popup shows a given control.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemPopupContainerEdit : RepositoryItemPopupBase
    {
        public override string EditorTypeName { get { return "PopupContainerEdit"; } }

        public PopupContainerControl PopupControl { get; set; }

        public bool PopupSizeable { get; set; } = true;

        public bool ShowPopupCloseButton { get; set; } = true;

        /// <summary> Asked for the editor's new value when the popup closes. </summary>
        public event QueryResultValueEventHandler QueryResultValue;

        internal object pQueryResultValue(object value)
        {
            var e = new QueryResultValueEventArgs(value);
            QueryResultValue?.Invoke(this, e);
            return e.Value;
        }
    }
}
