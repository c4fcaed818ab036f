/*
 * Stores per-device settings in a config section named after the current session's device ID, e.g.
 * "device_3" for device 3, so each device keeps its own values under shared setting keys. Week
 * length and time scale accept only values from fixed lists, ignoring other writes and falling
 * back to the caller's default on reads. The active view is stored as its integer enum value, and
 * resource order and visibility are guid arrays kept as strings.
 */
using drametro.helper.rob;
using DevExpress.XtraScheduler;
using System;
using System.Linq;

namespace drametro.scheduler
{
    public abstract class ROBDeviceSettingInteger : ROBIntegerValue
    {
        protected override string ConfigSection
        {
            // Evaluated on each access, so the section follows the session's device at the time of
            // each read or write.
            get { return "device_" + Session.CurrentSession.Device.ID.ToString(); }
        }
    }

    public abstract class ROBDeviceSettingBoolean : ROBBooleanValue
    {
        protected override string ConfigSection
        {
            get { return "device_" + Session.CurrentSession.Device.ID.ToString(); }
        }
    }

    public abstract class ROBDeviceSettingStringArray : ROBStringArray
    {
        protected override string ConfigSection
        {
            get { return "device_" + Session.CurrentSession.Device.ID.ToString(); }
        }
    }

    public abstract class ROBDeviceSettingIntArray : ROBIntArray
    {
        protected override string ConfigSection
        {
            get { return "device_" + Session.CurrentSession.Device.ID.ToString(); }
        }
    }

    public class ROBWeekLength : ROBDeviceSettingInteger
    {
        /// <summary>
        /// Allowed day counts; SetValue ignores anything else, e.g. 4 is dropped and the stored
        /// value is kept.
        /// </summary>
        public static int[] WeekLength = new int[] { 5, 6, 7 };

        protected override string ConfigSetting => "week_length";

        public override void SetValue(int value)
        {
            if (!WeekLength.Contains(value))
                return;

            base.SetValue(value);
        }

        public override int GetValue(int defaultValue = 5)
        {
            int value = base.GetValue(defaultValue);

            // A stored value outside the list, e.g. 4, returns the caller's default rather than
            // the stored number.
            if (!WeekLength.Contains(value))
                return defaultValue;

            return value;
        }

        protected override string Empty
        {
            get { return "5"; }
        }
    }

    public class ROBTimeOut : ROBDeviceSettingInteger
    {
        protected override string ConfigSetting => "timeout";
    }

    public class ROBTimeScale : ROBDeviceSettingInteger
    {
        /// <summary>
        /// Allowed scale values, filtered as in ROBWeekLength: SetValue(20) does nothing and a
        /// stored 20 reads back as the default.
        /// </summary>
        public static int[] TimeScale = new int[] { 5, 6, 10, 15, 30, 60, 120 };

        protected override string ConfigSetting => "time_scale";

        public override void SetValue(int value)
        {
            if (!TimeScale.Contains(value))
                return;

            base.SetValue(value);
        }

        public override int GetValue(int defaultValue = 5)
        {
            int value = base.GetValue(defaultValue);

            if (!TimeScale.Contains(value))
                return defaultValue;

            return value;
        }

        protected override string Empty
        {
            get { return "5"; }
        }
    }

    public class ROBActiveView : ROBDeviceSettingInteger
    {
        protected override string ConfigSetting => "active_view";

        public void SetValue(SchedulerViewType value)
        {
            base.SetValue((int)value);
        }

        public SchedulerViewType GetValue(SchedulerViewType defaultValue = SchedulerViewType.Day)
        {
            int value = base.GetValue((int)defaultValue);

            // Numbers that aren't a SchedulerViewType member fall back to the default instead of
            // producing an undefined enum value.
            if (!Enum.IsDefined(typeof(SchedulerViewType), value))
                return defaultValue;

            return (SchedulerViewType)value;
        }
    }

    public class ROBShowWorkTimeOnly : ROBDeviceSettingBoolean
    {
        protected override string ConfigSetting => "show_worktime_only";
    }

    public abstract class ROBResourceStringArray : ROBDeviceSettingStringArray
    {
        public void SetValue(Guid[] arrayGuid)
        {
            // A null or empty array clears the stored array instead of storing an empty one.
            if (arrayGuid == null || arrayGuid.Length == 0)
                base.StringArray = null;
            else
            {
                string[] valueString = new string[arrayGuid.Length];
                for (int i = 0; i < arrayGuid.Length; i++)
                    valueString[i] = arrayGuid[i].ToString("B");
                base.StringArray = valueString;
            }
        }

        public Guid[] GetValue()
        {
            string[] valueString = base.StringArray;
            if (valueString.Length == 0)
                return new Guid[0];
            else
            {
                Guid[] arrayGuid = new Guid[valueString.Length];
                for (int i = 0; i < valueString.Length; i++)
                    arrayGuid[i] = new Guid(valueString[i]);
                return arrayGuid;
            }
        }
    }

    public class ROBResourceOrder : ROBResourceStringArray
    {
        protected override string ConfigSetting => "resource_order";
    }

    public class ROBResourceVisibility : ROBResourceStringArray
    {
        protected override string ConfigSetting => "resource_visible";
    }
}
