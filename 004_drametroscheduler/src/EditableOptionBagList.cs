/*
 * Builds a fixed set of editable option bags, namely five integer colour options, a
 * confirm-changes flag and a timeout, plugs each into the given user repository's option bag
 * minister and indexes the results by concrete type. GetROB hands out those plugged-in instances,
 * so callers share the objects the minister returned rather than fresh ones. The other bag classes
 * only name a config section and setting key; the start date, group-by-date and grey-out-past-time
 * bags are not in the list.
 */
using drametro.helper.rob;
using System;
using System.Collections.Generic;

namespace drametro.scheduler
{
    public sealed class EditableOptionBagList
    {
        /// <summary>
        /// Keyed by each bag's runtime type, so one instance per class; two bags of the same class
        /// would make the constructor throw on Dictionary.Add.
        /// </summary>
        private readonly Dictionary<Type, RepositoryOptionBagBase> _EditableOptionList = new Dictionary<Type, RepositoryOptionBagBase>();

        public EditableOptionBagList(RepositoryOption userRepository)
        {
            List<RepositoryOptionBagBase> list = new List<RepositoryOptionBagBase>
                {
                    new ROBFreeTimeColor(),
                    new ROBWorkTimeColor(),
                    new ROBWorkAppointmentColor(),
                    new ROBNoteAppointmentColor(),
                    new ROBBlockerAppointmentColor(),
                    new ROBConfirmChanges(),
                    new ROBTimeOut()
                };

            // Stores what PlugIn returns, not the locally created bag, so GetROB gives out
            // whatever instance the minister hands back.
            list.ForEach(option => _EditableOptionList.Add(option.GetType(), userRepository.OptionBagMinister.PlugIn(option)));
        }

        public T GetROB<T>()
            where T : RepositoryOptionBagBase
        {
            RepositoryOptionBagBase rob;
            if (_EditableOptionList.TryGetValue(typeof(T), out rob))
                return (T)rob;

            // Types not in the list, such as ROBStartDate, yield null instead of throwing; lookup
            // is by exact type, so a base class like ROBIntegerValue never matches.
            return default(T);
        }
    }

    public class ROBFreeTimeColor : ROBIntegerValue
    {
        protected override string ConfigSection { get { return "global_option"; } }

        protected override string ConfigSetting { get { return "free_time_color"; } }
    }

    public class ROBWorkTimeColor : ROBIntegerValue
    {
        protected override string ConfigSection { get { return "global_option"; } }

        protected override string ConfigSetting { get { return "work_time_color"; } }
    }

    public class ROBWorkAppointmentColor : ROBIntegerValue
    {
        protected override string ConfigSection { get { return "global_option"; } }

        protected override string ConfigSetting { get { return "work_appointment_color"; } }
    }

    public class ROBNoteAppointmentColor : ROBIntegerValue
    {
        protected override string ConfigSection { get { return "global_option"; } }

        protected override string ConfigSetting { get { return "note_appointment_color"; } }
    }

    public class ROBBlockerAppointmentColor : ROBIntegerValue
    {
        protected override string ConfigSection { get { return "global_option"; } }

        protected override string ConfigSetting { get { return "block_appointment_color"; } }
    }

    public class ROBConfirmChanges : ROBBooleanValue
    {
        protected override string ConfigSection { get { return "global_option"; } }

        protected override string ConfigSetting { get { return "confirm_changes"; } }
    }

    public class ROBStartDate : ROBDateTimeValue
    {
        protected override string ConfigSection { get { return "global_option"; } }

        protected override string ConfigSetting { get { return "start_date"; } }
    }

    public class ROBGroupByDate : ROBBooleanValue
    {
        protected override string ConfigSection { get { return "global_option"; } }

        protected override string ConfigSetting { get { return "group_by_date"; } }
    }

    public class ROBGreyOutPastTime : ROBBooleanValue
    {
        protected override string ConfigSection { get { return "global_option"; } }

        protected override string ConfigSetting { get { return "grey_out_past_time"; } }
    }
}
