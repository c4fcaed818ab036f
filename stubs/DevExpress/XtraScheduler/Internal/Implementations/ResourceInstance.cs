// Stand-in for DevExpress (not served by any registry): a resource of a storage, reading its id and caption from its
// data object through the storage's mappings.
namespace DevExpress.XtraScheduler.Internal.Implementations
{
    public class ResourceInstance : Resource
    {
        readonly ResourceStorage _Storage;
        readonly object _Source;
        bool _Visible = true;

        internal ResourceInstance(ResourceStorage storage, object source)
        {
            _Storage = storage;
            _Source = source;
        }

        public object Id => _Source == null ? EmptyResourceId.Id : AppointmentStorage.Read(_Source, _Storage.Mappings.Id);

        public string Caption => _Source == null ? "" : System.Convert.ToString(AppointmentStorage.Read(_Source, _Storage.Mappings.Caption));

        public bool Visible
        {
            get { return _Visible; }
            set
            {
                if (_Visible == value) return;
                _Visible = value;
                _Storage?.pVisibleChanged();
            }
        }

        /// <summary>A mapped custom field of the data object; null if unmapped.</summary>
        public object this[string customField]
        {
            get
            {
                foreach (ResourceCustomFieldMapping m in _Storage.CustomFieldMappings)
                    if (m.Name == customField) return AppointmentStorage.Read(_Source, m.Member);
                return null;
            }
        }

        public object GetSourceObject(ISchedulerStorageBase storage) => _Source;

        public override string ToString() => Caption;
    }
}
