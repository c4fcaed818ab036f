// Stand-in for DevExpress (not served by any registry): settings of a duration editor: the durations to pick from.
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraScheduler.UI
{
    public class RepositoryItemDuration : RepositoryItemComboBox
    {
        public override string EditorTypeName { get { return "DurationEdit"; } }

        /// <summary> Whether a "none" entry is offered (kept; the items are those added). </summary>
        public bool ShowEmptyItem { get; set; } = true;

        /// <summary> The text shown while disabled (kept). </summary>
        public string DisabledStateText { get; set; }
    }
}
