// Stand-in for DevExpress (not served by any registry): settings of a number editor with spin buttons; a grid
// cell with them is laid out in a BaseSpinEditViewInfo.
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemSpinEdit : RepositoryItemTextEdit
    {
        public override string EditorTypeName { get { return "SpinEdit"; } }

        /// <summary> False: whole numbers only. </summary>
        public bool IsFloatValue { get; set; } = true;

        public decimal MinValue { get; set; }

        public decimal MaxValue { get; set; }

        /// <summary> False: a click does not focus the editor (kept). </summary>
        public bool AllowFocused { get; set; } = true;

        /// <summary> The input mask (kept; typed numbers are taken as they parse). </summary>
        public Mask.MaskProperties Mask { get; } = new Mask.MaskProperties();

        protected internal override BaseEditViewInfo CreateViewInfo()
        {
            return new BaseSpinEditViewInfo(this);
        }
    }
}
