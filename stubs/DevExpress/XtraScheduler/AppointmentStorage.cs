// Stand-in for DevExpress (not served by any registry): the appointments of a scheduler storage. Bound to a list
// (DataSource), it holds one appointment per data object, reads and writes them through Mappings and
// CustomFieldMappings, adds new data objects through IBindingList.AddNew and ends every edit of a data object with
// IEditableObject.EndEdit (so bound persistent objects save themselves).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using DevExpress.XtraScheduler.Internal.Implementations;

namespace DevExpress.XtraScheduler
{
    public class AppointmentStorage : IEnumerable<Appointment>
    {
        readonly SchedulerStorage _Owner;
        readonly List<AppointmentInstance> _Items = new List<AppointmentInstance>();
        object _DataSource;
        bool _Loaded;
        int _Writing;

        internal AppointmentStorage(SchedulerStorage owner)
        {
            _Owner = owner;
        }

        public AppointmentMappingInfo Mappings { get; } = new AppointmentMappingInfo();
        public AppointmentCustomFieldMappingCollection CustomFieldMappings { get; } = new AppointmentCustomFieldMappingCollection();
        public AppointmentLabelCollection Labels { get; } = new AppointmentLabelCollection();
        public AppointmentStatusCollection Statuses { get; } = new AppointmentStatusCollection();
        public bool ResourceSharing { get; set; }
        public bool CommitIdToDataSource { get; set; } = true;

        public object DataSource
        {
            get { return _DataSource; }
            set
            {
                if (_DataSource is IBindingList old) old.ListChanged -= pListChanged;
                _DataSource = value;
                if (_DataSource is IBindingList list) list.ListChanged += pListChanged;
                _Loaded = false;
                _Owner.pRaiseDataChanged();
            }
        }

        public int Count => pItems.Count;

        public Appointment this[int index] => pItems[index];

        /// <summary>Inserts a new appointment (the inserting event may refuse it); -1 if refused.</summary>
        public int Add(Appointment appointment)
        {
            var a = (AppointmentInstance)appointment;
            if (!_Owner.pRaiseCancel(_Owner.pAppointmentInserting, a)) return -1;
            var list = _DataSource as IBindingList;
            _Writing++;
            try
            {
                object source = list?.AddNew();
                pEdit(source, () => a.Bind(this, source));
            }
            finally { _Writing--; }
            pItems.Add(a);
            _Owner.pRaiseObjects(_Owner.pAppointmentsInserted, a);
            return pItems.Count - 1;
        }

        public void Remove(Appointment appointment)
        {
            ((AppointmentInstance)appointment).Delete();
        }

        public bool Contains(Appointment appointment) => pItems.Contains(appointment);

        public IEnumerator<Appointment> GetEnumerator() => pItems.Cast<Appointment>().ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        /// <summary>The appointments that overlap the span [start, end).</summary>
        internal IEnumerable<Appointment> GetAppointments(DateTime start, DateTime end)
        {
            return pItems.Where(a => a.Start < end && start < a.End || a.Start == a.End && start <= a.Start && a.Start < end);
        }

        internal bool pDelete(AppointmentInstance a)
        {
            if (!pItems.Contains(a) || !_Owner.pRaiseCancel(_Owner.pAppointmentDeleting, a)) return false;
            _Writing++;
            try
            {
                if (a.Source != null) (_DataSource as IList)?.Remove(a.Source);
            }
            finally { _Writing--; }
            pItems.Remove(a);
            a.Dispose();
            _Owner.pRaiseObjects(_Owner.pAppointmentsDeleted, a);
            ObjectDeleted?.Invoke(this, new PersistentObjectEventArgs(a));
            return true;
        }

        /// <summary>Raised after an appointment was deleted.</summary>
        public event PersistentObjectEventHandler ObjectDeleted;

        internal void pChange(AppointmentInstance a, Action write)
        {
            if (!_Owner.pRaiseCancel(_Owner.pAppointmentChanging, a)) return;
            _Writing++;
            try { pEdit(a.Source, write); }
            finally { _Writing--; }
            _Owner.pRaiseObjects(_Owner.pAppointmentsChanged, a);
        }

        static void pEdit(object source, Action write)
        {
            var editable = source as IEditableObject;
            editable?.BeginEdit();
            write();
            editable?.EndEdit();
        }

        /// <summary>The data source member mapped to a value (Start, Label, ResourceId, ...); null if unmapped.</summary>
        internal string MemberOf(string role)
        {
            string member = (string)typeof(AppointmentMappingInfo).GetProperty(role).GetValue(Mappings);
            return string.IsNullOrEmpty(member) ? null : member;
        }

        internal string FieldMemberOf(string name) => CustomFieldMappings.FirstOrDefault(m => m.Name == name)?.Member;

        internal static object Read(object source, string member)
        {
            return TypeDescriptor.GetProperties(source)[member]?.GetValue(source);
        }

        internal static void Write(object source, string member, object value)
        {
            PropertyDescriptor property = TypeDescriptor.GetProperties(source)[member];
            if (property == null || property.IsReadOnly) return;
            property.SetValue(source, pConvert(value, property.PropertyType));
        }

        static object pConvert(object value, Type type)
        {
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null) return type.IsValueType && target == type ? Activator.CreateInstance(type) : null;
            if (target.IsInstanceOfType(value)) return value;
            if (target.IsEnum) return Enum.ToObject(target, Convert.ToInt64(value, CultureInfo.InvariantCulture));
            if (target == typeof(Guid)) return new Guid(value.ToString());
            return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
        }

        /// <summary>One appointment per data object, loaded on first use; known objects keep their appointment.</summary>
        List<AppointmentInstance> pItems
        {
            get
            {
                if (!_Loaded)
                {
                    _Loaded = true;
                    var list = _DataSource as IList;
                    if (list != null)
                    {
                        var sources = list.Cast<object>().ToList();
                        foreach (AppointmentInstance gone in _Items.Where(a => a.Source != null && !sources.Contains(a.Source)).ToList())
                        {
                            _Items.Remove(gone);
                            gone.Dispose();
                        }
                        foreach (object source in sources.Where(s => _Items.All(a => a.Source != s)))
                        {
                            _Items.Add(AppointmentInstance.Load(this, source));
                        }
                    }
                }
                return _Items;
            }
        }

        void pListChanged(object sender, ListChangedEventArgs e)
        {
            if (_Writing > 0) return;
            _Loaded = false;
            _Owner.pRaiseDataChanged();
        }
    }
}
