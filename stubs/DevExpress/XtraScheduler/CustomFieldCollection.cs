// Stand-in for DevExpress (not served by any registry): the extra named values of an appointment.
using System;
using System.Collections.Generic;

namespace DevExpress.XtraScheduler
{
    public class CustomFieldCollection
    {
        readonly Dictionary<string, object> _Values = new Dictionary<string, object>();
        readonly Func<string, object> _Get;
        readonly Action<string, object> _Set;

        public CustomFieldCollection() { }

        /// <summary>Values kept by the owner (a storage appointment reads and writes its data object).</summary>
        internal CustomFieldCollection(Func<string, object> get, Action<string, object> set)
        {
            _Get = get;
            _Set = set;
        }

        /// <summary>Null for a name never set.</summary>
        public object this[string name]
        {
            get
            {
                if (_Get != null) return _Get(name);
                object value; return _Values.TryGetValue(name, out value) ? value : null;
            }
            set
            {
                if (_Set != null) _Set(name, value);
                else _Values[name] = value;
            }
        }
    }
}
