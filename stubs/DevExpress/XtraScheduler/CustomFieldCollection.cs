// Stand-in for DevExpress (not served by any registry): the extra named values of an appointment.
using System.Collections.Generic;

namespace DevExpress.XtraScheduler
{
    public class CustomFieldCollection
    {
        readonly Dictionary<string, object> _Values = new Dictionary<string, object>();

        /// <summary>Null for a name never set.</summary>
        public object this[string name]
        {
            get { object value; return _Values.TryGetValue(name, out value) ? value : null; }
            set { _Values[name] = value; }
        }
    }
}
