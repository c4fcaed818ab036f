using System;
using System.Collections.Generic;
using System.Linq;

namespace cyrivo.helper.list
{
    /// <summary>
    /// Keeps an ordered chain that follows successive snapshots. New items are appended at the end,
    /// and existing items keep their places.
    /// </summary>
    public class Chain<T> : IEnumerable<T>
    {

        LinkedList<T> _LinkedChain;
        IEnumerable<T> _LinkedChainBefore;

        #region Constructors

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="cyrivo.helper.list.Chain{T}"/> Klasse.
        /// </summary>
        public Chain()
        {
            _LinkedChain = new LinkedList<T>();
        }

        #endregion
        #region Methods

        /// <summary>
        /// Liefert die aktuelle Kette als generische Liste zurück.
        /// </summary>
        /// <returns>
        /// Aktuelle Kette als Liste.
        /// </returns>
        public List<T> GetChain()
        {
            return _LinkedChain.ToList<T>();
        }

        /// <summary>
        /// Verarbeitet die vorgegebene Collection neuer Elemente, wobei gegenüber dem vorherigen Aufruf nur neue Elemente
        /// angehängt und entfernte Elemente aus der Kette genommen werden.
        /// </summary>
        /// <remarks>Ein bisschen ist das wie VersionsControl, da das vorherige Ergebnis verioniert wird, die Aufgabenstellung ist aber eine andere.</remarks>        
        /// <param name="newItemsToExcept">Die neuen Items</param>
        public void Process(IEnumerable<T> newItemsToExcept)
        {
            // The first call appends all items in their given order.
            if (_LinkedChainBefore != null)
            {
                // Except uses default equality and yields distinct items, so duplicates in the
                // input appear once. Example: Process({a,b}) and then Process({b,c}) leaves "b;c".
                pAddNew(newItemsToExcept.Except<T>(_LinkedChainBefore));
                // LinkedList.Remove removes only the first matching node.
                pRemoveAbsent(_LinkedChainBefore.Except<T>(newItemsToExcept));
            }
            else
                pAddNew(newItemsToExcept);

            // This keeps a copy of the caller's sequence. The next call compares
            // against the items as they were at this call.
            _LinkedChainBefore = newItemsToExcept.ToList<T>();
        }


        /// <summary>
        /// Fügt alle neuen Elemente der Verwaltungsstruktur hinzu.
        /// </summary>
        /// <param name="itemsToAdd">Die hinzuzufügenden Elemente</param>
        private void pAddNew(IEnumerable<T> itemsToAdd)
        {
            foreach (T addMe in itemsToAdd)
            {
                _LinkedChain.AddLast(addMe);
            }
        }
        /// <summary>
        /// Entfernt vorhandene Elemente aus der Verwaltungsstruktur.
        /// </summary>
        /// <param name="itemsToRemove">Die zu entfernenden Elemente</param>
        private void pRemoveAbsent(IEnumerable<T> itemsToRemove)
        {
            foreach (T removeMe in itemsToRemove)
            {
                _LinkedChain.Remove(removeMe);
            }
        }


        /// <summary>
        /// Liefert den aktuellen Stand der Kette als Single-string, mit ";" getrennt aneinandergereiht.
        /// </summary>
        public override string ToString()
        {
            string res = "";
            foreach (var chainElement in _LinkedChain)
            {
                // The separator goes between elements only. Null elements appear as empty text.
                res = res + (res == "" ? "" : ";") + cyrivo.helper.String.IfNull(chainElement);
            }
            return res;
        }

        /// <summary>
        /// Aktuell definierte Anzahl der Kettenelemente.
        /// </summary>
        public int Count()
        {
            return _LinkedChain.Count();
        }
        #endregion

        #region IEnumerable<T> Implementierung
        /// <summary>
        /// Gibt einen Enumerator zurück, der die Auflistung durchläuft.
        /// </summary>
        /// <returns>Ein <see cref="IEnumerator{T}"/>, das die Auflistung durchläuft.</returns>
        public IEnumerator<T> GetEnumerator()
        {
            return _LinkedChain.GetEnumerator();
        }

        /// <summary>
        /// Gibt einen Enumerator zurück, der die Auflistung durchläuft.
        /// </summary>
        /// <returns>Ein <see cref="IEnumerator{T}"/>, das die Auflistung durchläuft.</returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _LinkedChain.GetEnumerator();
        }
        #endregion
    }
}
