// Stand-in for DevExpress (not served by any registry): an editor whose popup shows Properties.PopupControl;
// QueryResultValue gives the value when the popup closes.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class PopupContainerEdit : PopupBaseEdit
    {
        public override string EditorTypeName { get { return "PopupContainerEdit"; } }

        public new RepositoryItemPopupContainerEdit Properties { get { return (RepositoryItemPopupContainerEdit)pProperties; } }

        internal override Type pDefaultPropertiesType { get { return typeof(RepositoryItemPopupContainerEdit); } }

        /// <summary> A click on the editor (its button) opens the popup. </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            ShowPopup();
        }

        protected override Control GetPopupContent()
        {
            if (Properties.PopupControl != null) Properties.PopupControl.OwnerEdit = this;
            return Properties.PopupControl;
        }

        protected override object GetPopupResult()
        {
            return Properties.pQueryResultValue(EditValue);
        }
    }
}
