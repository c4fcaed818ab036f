// Stand-in for DevExpress (not served by any registry): settings of a date editor: its buttons, the display format
// of the date, the calendar's settings.
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemDateEdit : RepositoryItemButtonEdit
    {
        public override string EditorTypeName { get { return "DateEdit"; } }

        public FormatInfo DisplayFormat { get; } = new FormatInfo { FormatString = "d", FormatType = FormatType.DateTime };

        public bool ShowWeekNumbers { get; set; }

        public WeekNumberRule WeekNumberRule { get; set; }

        public bool ValidateOnEnterKey { get; set; }

        /// <summary> Settings of the time part of the drop-down calendar. </summary>
        public RepositoryItemButtonEdit CalendarTimeProperties { get; } = new RepositoryItemButtonEdit();
    }
}
