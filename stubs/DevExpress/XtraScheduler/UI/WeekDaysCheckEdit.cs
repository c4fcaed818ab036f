// Stand-in for DevExpress (not served by any registry): a check box per day of the week, in the order of
// FirstDayOfWeek, captioned with the culture's day names; WeekDays holds the ticked days, a change raises
// WeekDaysChanged.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace DevExpress.XtraScheduler.UI
{
    public class WeekDaysCheckEdit : XtraUserControl, ISupportInitialize
    {
        readonly CheckBox[] _Boxes = new CheckBox[7];
        FirstDayOfWeek _FirstDayOfWeek = FirstDayOfWeek.Sunday;
        bool _Setting;

        public WeekDaysCheckEdit()
        {
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill };
            for (int day = 0; day < 7; day++)
            {
                _Boxes[day] = new CheckBox { AutoSize = true, Tag = (DayOfWeek)day, Text = CultureInfo.CurrentCulture.DateTimeFormat.DayNames[day] };
                _Boxes[day].CheckedChanged += (s, e) => { if (!_Setting) WeekDaysChanged?.Invoke(this, EventArgs.Empty); };
            }
            Controls.Add(panel);
            pArrange();
        }

        public FirstDayOfWeek FirstDayOfWeek
        {
            get { return _FirstDayOfWeek; }
            set { _FirstDayOfWeek = value; pArrange(); }
        }

        /// <summary> The ticked days; setting it ticks exactly these days and raises WeekDaysChanged once. </summary>
        public WeekDays WeekDays
        {
            get
            {
                WeekDays days = 0;
                for (int day = 0; day < 7; day++)
                    if (_Boxes[day].Checked) days |= (WeekDays)(1 << day);
                return days;
            }
            set
            {
                if (value == WeekDays) return;
                _Setting = true;
                try { for (int day = 0; day < 7; day++) _Boxes[day].Checked = (value & (WeekDays)(1 << day)) != 0; }
                finally { _Setting = false; }
                WeekDaysChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler WeekDaysChanged;

        void pArrange()
        {
            Control panel = Controls[0];
            panel.Controls.Clear();
            int first = _FirstDayOfWeek == FirstDayOfWeek.System ? (int)CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek : (int)_FirstDayOfWeek - 1;
            for (int i = 0; i < 7; i++) panel.Controls.Add(_Boxes[(first + i) % 7]);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
