// Stand-in for DevExpress (not served by any registry): a combo box of durations (TimeSpan items).
using System;
using DevExpress.XtraEditors;

namespace DevExpress.XtraScheduler.UI
{
    public class DurationEdit : ComboBoxEdit
    {
        public override string EditorTypeName { get { return "DurationEdit"; } }

        public new RepositoryItemDuration Properties { get { return (RepositoryItemDuration)pProperties; } }

        internal override Type pDefaultPropertiesType { get { return typeof(RepositoryItemDuration); } }

        /// <summary> The duration picked; zero while none is. </summary>
        public TimeSpan Duration
        {
            get { return EditValue is TimeSpan duration ? duration : TimeSpan.Zero; }
            set { EditValue = value; }
        }
    }
}
