using System.Collections.Generic;

namespace drametro.db.backupwriter
{
    /// <summary>
    /// A dictionary whose indexer returns the default value for a missing key, so that
    /// dict[key]++ starts counting from zero.
    /// </summary>
    class DefaultDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
        public new TValue this[TKey key]
        {
            get { return TryGetValue(key, out TValue value) ? value : default(TValue); }
            set { base[key] = value; }
        }
    }
}
