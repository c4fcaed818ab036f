// Stand-in for DevExpress (not served by any registry): a time editor: the edit value is a DateTime whose time of day
// counts, shown as HH:mm; typing a time sets it (on the date it had).
using System;
using System.Globalization;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class TimeEdit : ButtonEdit
    {
        public override string EditorTypeName { get { return "TimeEdit"; } }

        public new RepositoryItemTimeEdit Properties { get { return (RepositoryItemTimeEdit)pProperties; } }

        internal override Type pDefaultPropertiesType { get { return typeof(RepositoryItemTimeEdit); } }

        /// <summary> The time; DateTime.MinValue while the edit value is empty. </summary>
        public DateTime Time
        {
            get { return EditValue is DateTime time ? time : DateTime.MinValue; }
            set { EditValue = value; }
        }

        protected override string GetDisplayText(object value)
        {
            return value is DateTime time ? time.ToString("HH:mm") : "";
        }

        protected override void OnTextChanged(EventArgs e)
        {
            if (TimeSpan.TryParseExact(Text, "h\\:mm", CultureInfo.InvariantCulture, out TimeSpan time) && time < TimeSpan.FromDays(1) && Time.TimeOfDay != time)
                Time = Time.Date + time;
        }
    }
}
