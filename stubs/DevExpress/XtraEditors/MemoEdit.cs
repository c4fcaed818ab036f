// Stand-in for DevExpress (not served by any registry): a multi-line text editor.
using System;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class MemoEdit : TextEdit
    {
        public MemoEdit()
        {
            Multiline = true;
            ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        }

        public override string EditorTypeName { get { return "MemoEdit"; } }

        public new RepositoryItemMemoEdit Properties { get { return (RepositoryItemMemoEdit)pProperties; } }

        internal override Type pDefaultPropertiesType { get { return typeof(RepositoryItemMemoEdit); } }
    }
}
