// Stand-in for DevExpress (not served by any registry): the resources of a scheduler storage, one per object of the
// bound list (DataSource), read through Mappings.
using System.Collections;
using System.ComponentModel;
using System.Linq;
using DevExpress.XtraScheduler.Internal.Implementations;

namespace DevExpress.XtraScheduler
{
    public class ResourceStorage : IResourceStorageBase
    {
        readonly SchedulerStorage _Owner;
        readonly ResourceCollection _Items = new ResourceCollection();
        object _DataSource;

        internal ResourceStorage(SchedulerStorage owner)
        {
            _Owner = owner;
        }

        public ResourceMappingInfo Mappings { get; } = new ResourceMappingInfo();
        public ResourceCustomFieldMappingCollection CustomFieldMappings { get; } = new ResourceCustomFieldMappingCollection();

        /// <summary>Setting it loads the resources and raises the storage's ResourceCollectionLoaded.</summary>
        public object DataSource
        {
            get { return _DataSource; }
            set
            {
                if (_DataSource is IBindingList old) old.ListChanged -= pListChanged;
                _DataSource = value;
                if (_DataSource is IBindingList list) list.ListChanged += pListChanged;
                _Items.Clear();
                pLoad(false);
            }
        }

        public ResourceCollection Items => _Items;

        ResourceBaseCollection IResourceStorageBase.Items => _Items;

        /// <summary>Follows the list: new objects get a resource (at the end), removed ones lose theirs.</summary>
        void pLoad(bool report)
        {
            var sources = (_DataSource as IList)?.Cast<object>().ToList() ?? new System.Collections.Generic.List<object>();
            var gone = _Items.Where(r => !sources.Contains(r.GetSourceObject(_Owner))).ToList();
            var added = sources.Where(s => _Items.All(r => r.GetSourceObject(_Owner) != s)).Select(s => (Resource)new ResourceInstance(this, s)).ToList();
            foreach (Resource r in gone) _Items.Remove(r);
            foreach (Resource r in added) _Items.Add(r);
            if (report)
            {
                if (added.Count > 0) _Owner.pRaiseObjects(_Owner.pResourcesInserted, added.ToArray());
                if (gone.Count > 0) _Owner.pRaiseObjects(_Owner.pResourcesDeleted, gone.ToArray());
            }
            _Owner.pRaiseResourceCollectionLoaded();
        }

        void pListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemChanged) _Owner.pRaiseDataChanged();
            else pLoad(true);
        }

        internal void pVisibleChanged() => _Owner.pRaiseDataChanged();
    }
}
