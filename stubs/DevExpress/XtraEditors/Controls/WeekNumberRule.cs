// Stand-in for DevExpress (not served by any registry): how a calendar counts the weeks of the year.
namespace DevExpress.XtraEditors.Controls
{
    public enum WeekNumberRule { Default, FirstDay, FirstFourDayWeek, FirstFullWeek }
}
