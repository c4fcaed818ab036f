// Stand-in for DevExpress (not served by any registry): an appointment of a storage. Bound to a data object, it
// reads and writes the mapped members of that object (each write announced by the storage's changing and changed
// events); unbound (new or a copy) it keeps its values itself.
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraScheduler.Xml;

namespace DevExpress.XtraScheduler.Internal.Implementations
{
    public class AppointmentInstance : Appointment
    {
        static readonly string[] _Roles = { "Type", "Label", "Status", "Start", "End", "AllDay", "Subject", "Description", "Location" };

        readonly Dictionary<string, object> _Local = new Dictionary<string, object>();
        readonly Dictionary<string, object> _LocalFields = new Dictionary<string, object>();
        readonly AppointmentResourceIdCollection _ResourceIds;
        string _ResourceXml;
        int _Batch;
        object _CopiedFrom;

        public AppointmentInstance(AppointmentType type)
        {
            _ResourceIds = new AppointmentResourceIdCollection(pResourceIdsChanged);
            CustomFields = new CustomFieldCollection(pGetField, pSetField);
            _Local["Type"] = type;
            _Local["Label"] = 0;
            _Local["Status"] = 0;
            _Local["Start"] = _Local["End"] = DateTime.Today;
            _Local["AllDay"] = false;
        }

        internal AppointmentStorage Storage { get; private set; }
        internal object Source { get; private set; }

        public bool IsDisposed { get; private set; }

        public AppointmentType Type { get { return (AppointmentType)Convert.ToInt32(pGet("Type") ?? 0); } }

        public object LabelKey { get { return pGet("Label") ?? 0; } set { pSet(("Label", value)); } }

        public object StatusKey { get { return pGet("Status") ?? 0; } set { pSet(("Status", value)); } }

        public string Subject { get { return (string)pGet("Subject"); } set { pSet(("Subject", value)); } }

        public string Description { get { return (string)pGet("Description"); } set { pSet(("Description", value)); } }

        public string Location { get { return Convert.ToString(pGet("Location")); } set { pSet(("Location", value)); } }

        public bool AllDay { get { return Convert.ToBoolean(pGet("AllDay") ?? false); } set { pSet(("AllDay", value)); } }

        /// <summary>Moving the start keeps the duration.</summary>
        public DateTime Start
        {
            get { return Convert.ToDateTime(pGet("Start") ?? DateTime.MinValue); }
            set { TimeSpan duration = Duration; pSet(("Start", value), ("End", value + duration)); }
        }

        public DateTime End
        {
            get { DateTime end = Convert.ToDateTime(pGet("End") ?? DateTime.MinValue); return end < Start ? Start : end; }
            set { pSet(("End", value)); }
        }

        public TimeSpan Duration { get { return End - Start; } set { End = Start + value; } }

        public bool SameDay => new TimeInterval(Start, End).SameDay;

        /// <summary>The first resource id; EmptyResourceId.Id for an appointment without resources.</summary>
        public object ResourceId
        {
            get { return ResourceIds.Count > 0 ? ResourceIds[0] : ResourceEmpty.Id; }
            set { pBatch(() => { ResourceIds.Clear(); if (value != null && !Equals(value, ResourceEmpty.Id)) ResourceIds.Add(value); }); }
        }

        public ResourceIdCollection ResourceIds
        {
            get
            {
                pLoadResourceIds();
                return _ResourceIds;
            }
        }

        public CustomFieldCollection CustomFields { get; }

        /// <summary>The data object; for an unbound copy, that of the appointment it was copied from.</summary>
        public object GetSourceObject(ISchedulerStorageBase storage) => Source ?? _CopiedFrom;

        /// <summary>Removes the appointment from its storage (the deleting event may refuse it).</summary>
        public void Delete()
        {
            Storage?.pDelete(this);
        }

        /// <summary>An unbound appointment with the same values, resources and custom fields.</summary>
        public Appointment Copy()
        {
            var copy = new AppointmentInstance(Type) { _CopiedFrom = Source ?? _CopiedFrom };
            foreach (string role in _Roles) copy._Local[role] = pGet(role);
            copy._ResourceIds.Load(ResourceIds);
            foreach (string name in pFieldNames()) copy._LocalFields[name] = CustomFields[name];
            return copy;
        }

        /// <summary>Takes over the times, resources, texts, label, status and custom fields of another appointment in one change.</summary>
        internal void Assign(Appointment from)
        {
            pBatch(() =>
            {
                var values = new List<(string, object)> { ("Start", from.Start), ("End", from.End), ("AllDay", from.AllDay),
                    ("Label", from.LabelKey), ("Status", from.StatusKey), ("Subject", from.Subject), ("Description", from.Description) };
                pSet(values.Where(v => !Equals(pGet(v.Item1), v.Item2)).ToArray());
                if (!ResourceIds.SequenceEqual(from.ResourceIds))
                {
                    ResourceIds.Clear();
                    foreach (object id in from.ResourceIds) ResourceIds.Add(id);
                }
                foreach (string name in pFieldNames(from as AppointmentInstance))
                    if (from.CustomFields[name] != null && !Equals(CustomFields[name], from.CustomFields[name])) CustomFields[name] = from.CustomFields[name];
            });
        }

        /// <summary>Becomes an appointment of the storage; with a data object, all values are written to it.</summary>
        internal void Bind(AppointmentStorage storage, object source)
        {
            Storage = storage;
            if (source == null) return;
            Source = source;
            foreach (string role in _Roles)
                if (storage.MemberOf(role) != null && _Local.ContainsKey(role) && _Local[role] != null) AppointmentStorage.Write(source, storage.MemberOf(role), _Local[role]);
            foreach (var field in _LocalFields)
            {
                string member = storage.FieldMemberOf(field.Key);
                if (member != null && field.Value != null) AppointmentStorage.Write(source, member, field.Value);
            }
            pWriteResourceIds();
        }

        /// <summary>The appointment of a data object the storage loaded.</summary>
        internal static AppointmentInstance Load(AppointmentStorage storage, object source)
        {
            return new AppointmentInstance(AppointmentType.Normal) { Storage = storage, Source = source };
        }

        internal void Dispose()
        {
            IsDisposed = true;
        }

        object pGet(string role)
        {
            string member = Source == null ? null : Storage.MemberOf(role);
            if (member != null) return AppointmentStorage.Read(Source, member);
            object value;
            return _Local.TryGetValue(role, out value) ? value : null;
        }

        void pSet(params (string Role, object Value)[] values)
        {
            pChange(() =>
            {
                foreach (var v in values)
                {
                    string member = Source == null ? null : Storage.MemberOf(v.Role);
                    if (member != null) AppointmentStorage.Write(Source, member, v.Value);
                    else _Local[v.Role] = v.Value;
                }
            });
        }

        /// <summary>One change of a storage appointment: announced, written, reported; unannounced inside a batch.</summary>
        void pChange(Action write)
        {
            if (Storage == null || _Batch > 0) write();
            else Storage.pChange(this, write);
        }

        void pBatch(Action changes)
        {
            pChange(() =>
            {
                _Batch++;
                try { changes(); }
                finally { _Batch--; }
            });
        }

        object pGetField(string name)
        {
            string member = Source == null ? null : Storage.FieldMemberOf(name);
            if (member != null) return AppointmentStorage.Read(Source, member);
            object value;
            return _LocalFields.TryGetValue(name, out value) ? value : null;
        }

        void pSetField(string name, object value)
        {
            pChange(() =>
            {
                string member = Source == null ? null : Storage.FieldMemberOf(name);
                if (member != null) AppointmentStorage.Write(Source, member, value);
                else _LocalFields[name] = value;
            });
        }

        IEnumerable<string> pFieldNames(AppointmentInstance other = null)
        {
            IEnumerable<string> names = (other ?? this)._LocalFields.Keys;
            AppointmentStorage storage = (other ?? this).Storage;
            if (storage != null) names = names.Concat(storage.CustomFieldMappings.Select(m => m.Name));
            return names.Distinct().ToList();
        }

        /// <summary>Takes the ids from the data object when it holds others than the ones read last.</summary>
        void pLoadResourceIds()
        {
            string member = Source == null ? null : Storage.MemberOf("ResourceId");
            if (member == null) return;
            object value = AppointmentStorage.Read(Source, member);
            string xml = Convert.ToString(value);
            if (xml == _ResourceXml) return;
            _ResourceXml = xml;
            var ids = new ResourceIdCollection();
            if (!Storage.ResourceSharing) { if (value != null) ids.Add(value); }
            else if (!string.IsNullOrEmpty(xml)) AppointmentResourceIdCollectionXmlPersistenceHelper.ObjectFromXml(ids, xml);
            _ResourceIds.Load(ids);
        }

        void pResourceIdsChanged()
        {
            if (Source == null) return;
            bool written = false;
            pChange(() => { pWriteResourceIds(); written = true; });
            if (!written) { _ResourceXml = null; pLoadResourceIds(); }
        }

        void pWriteResourceIds()
        {
            string member = Storage.MemberOf("ResourceId");
            if (member == null) return;
            object value = Storage.ResourceSharing ? new AppointmentResourceIdCollectionXmlPersistenceHelper(_ResourceIds).ToXml()
                : (_ResourceIds.Count > 0 ? _ResourceIds[0] : null);
            AppointmentStorage.Write(Source, member, value);
            _ResourceXml = Convert.ToString(AppointmentStorage.Read(Source, member));
        }

        public override string ToString() => $"{Start:g} - {End:g} {Subject}";
    }
}
