using System.Collections.Generic;

namespace cyrivo.helper.list
{
    /// <summary>
    /// Werte nach Schlüssel, in der Reihenfolge des Hinzufügens auch über den Index erreichbar.
    /// </summary>
    public class KeyedList<TKey, TValue>
    {
        private readonly Dictionary<TKey, TValue> _Values = new Dictionary<TKey, TValue>();
        private readonly List<TKey> _Keys = new List<TKey>();

        /// <summary>
        /// Ein Schlüssel darf nur einmal vorkommen; ein zweites Add wirft wie bei Dictionary.
        /// </summary>
        public void Add(TKey key, TValue value)
        {
            _Values.Add(key, value);
            _Keys.Add(key);
        }

        public bool TryGetValue(TKey key, out TValue value) => _Values.TryGetValue(key, out value);

        public int Count => _Keys.Count;

        public TValue this[TKey key] => _Values[key];

        /// <summary>
        /// Der Eintrag an der Stelle index, gezählt in der Reihenfolge des Hinzufügens.
        /// </summary>
        public KeyValuePair<TKey, TValue> this[int index] => new KeyValuePair<TKey, TValue>(_Keys[index], _Values[_Keys[index]]);
    }
}
