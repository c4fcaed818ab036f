using System;
using System.Collections.Generic;

namespace cyrivo.helper.list
{
    /// <summary>
    /// Stellt eine Liste der Art T bereit, die beim Hinzufügen und Entfernen von Elementen Ereignisse auslöst.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class EventedList<T> : IList<T>, IEvented<T>, System.Collections.ICollection, System.Collections.IList
    {
        /// <summary>
        /// Interne Liste
        /// </summary>
        protected readonly List<T> Inner;
        /// <summary>
        /// When true, every mutating member throws NotSupportedException. Reads and enumeration
        /// still work.
        /// </summary>
        private bool _IsReadOnly;

        #region Constructors
        /// <summary>
        /// Initialisiert eine neue Instanz der EventedList-Klasse, die leer ist.
        /// </summary>
        public EventedList()
            : this(null)
        { }

        /// <summary>
        /// Initialisiert eine neue Instanz der EventedList-Klasse, die Elemente aus der angegebenen Auflistung enthält.
        /// </summary>
        /// <param name="initialData">Die anfänglich in der Liste enthaltenen Daten</param>
        private EventedList(IEnumerable<T> initialData)
        {
            // Reached only through the public constructor (with null) and through AsReadOnly. new
            // List<T>(initialData) copies the elements, so the read-only list is a snapshot.
            if (initialData == null)
                Inner = new List<T>();
            else
                Inner = new List<T>(initialData);
        }
        #endregion
        #region IList<T> Member

        /// <summary>
        /// Ermittelt den Index eines bestimmten Elements vom Typ <typeparamref name="T"/>.
        /// </summary>
        /// <param name="item">auf das angegebene Objekt</param>
        /// <returns>Der Index von item, sofern es in der Liste gefunden wird, andernfalls folgt -1</returns>
        public int IndexOf(T item)
        {
            return Inner.IndexOf(item);
        }
        /// <summary>
        /// Fügt ein Element am angegebenen Index in die Liste ein.
        /// </summary>
        /// <param name="index">Der nullbasierte Index, bei dem das Element eingefügt werden soll.</param>
        /// <param name="item">Das einzufügende Objekt. Der Wert kann für Verweistypen null sein.</param>
        /// <exception cref="NotSupportedException"/>
        /// <exception cref="ArgumentOutOfRangeException"/>
        public void Insert(int index, T item)
        {
            if (IsReadOnly)
                throw new NotSupportedException("Liste ist read only!");

            Inner.Insert(index, item);
            // Events fire after the inner list has changed. Added reports the item but not the
            // index.
            OnAdded(item);
        }
        /// <summary>
        /// Entfernt das Element am angegebenen Index der Liste.
        /// </summary>
        /// <param name="index">Der Index mit dem Element, das entfernt wird</param>
        /// <exception cref="NotSupportedException" />
        /// <exception cref="ArgumentOutOfRangeException" />
        public void RemoveAt(int index)
        {
            if (IsReadOnly)
                throw new NotSupportedException("Liste ist read only!");

            // Read the item before removing it, so that Removed can report it.
            T item = this[index];
            Inner.RemoveAt(index);
            OnRemoved(item);
        }
        /// <summary>
        /// ruft das Element am angegebenen Index ab oder legt es fest.
        /// </summary>
        /// <exception cref="NotSupportedException" />
        public T this[int index]
        {
            [System.Diagnostics.DebuggerStepperBoundary]
            get { return Inner[index]; }
            set
            {
                if (IsReadOnly)
                    throw new NotSupportedException("Liste ist read only!");

                // Replacing an item raises Removed for the old value, then Added for the new one,
                // so Changed fires twice.
                T removed = this[index];
                Inner[index] = value;
                OnRemoved(removed);
                OnAdded(value);
            }
        }
        #endregion
        #region ICollection<T> Member
        /// <summary>
        /// Fügt der Auflistung eine Instanz des vom TypParameter angegebenen Typs hinzu. (Überschreibt <see cref="IList.Add"/>) 
        /// </summary>
        /// <param name="value">Die im aktuellen System.Collections.IList hinzuzufügende Keyvalue-Instanz vom Typ T</param>
        /// <returns>The position into which the new element was inserted</returns>
        public int Add(object value)
        {
            // A value of the wrong type throws InvalidCastException. Since Add(T) appends, Count -
            // 1 is the new item's position.
            Add((T)value);
            return Inner.Count - 1;
        }
        /// <summary>
        /// Legt fest, ob das System.Collections.IList eine Instanz des vom TypParameter angegebenen Typs enthält. (Überschreibt <see cref="IList.Contains"/>) 
        /// </summary>
        /// <param name="value">Die im Systemcoll.IList zu ermittelnde Keyvalue-Instanz vom Typ T</param>
        /// <returns>true, wenn die Keyvalue-Instanz in der IList gefunden wird, andernfalls false.</returns>
        public bool Contains(object value)
        {
            return Contains((T)value);
        }
        /// <summary>
        /// Ermittelt den Index einer bestimmten Keyvaluepair-Instanz <paramref name="value"/> des Typs T. (Überschreibt <see cref="IList.IndexOf"/>) 
        /// </summary>
        /// <param name="value">Das gesuchte Objekt.</param>
        /// <returns>Der Index von value, sofern er in der Liste gefunden wird, andernfalls wird -1 zurückgegeben.</returns>
        public int IndexOf(object value)
        {
            return IndexOf((T)value);
        }
        /// <summary>
        /// Fügt ein Element am angegebenen Index in die Liste ein, method überschreibt/-schriftet <see cref="IList.Insert"/> 
        /// </summary>
        /// <param name="index">Der nullbasierte Index, bei dem das Element eingefügt werden soll.</param>
        /// <param name="value">Das einzufügende Objekt.</param>
        public void Insert(int index, object value)
        {
            Insert(index, (T) value);
        }
        /// <summary>
        /// Ruft einen Wert ab, der angibt, ob die Größe des System.Collections.IList angepasst ist.
        /// </summary>
        /// <see cref="IList.IsFixedSize"/>
        public bool IsFixedSize
        {
            get {return false;}
        }
        /// <summary>
        /// Entfernt die erste Instanz eines bestimmten Objekts aus dem System.Collections.IList, method überschreibt/-schriebt <see cref="IList.Remove"/> (nicht die Überladung)
        /// </summary>
        /// <param name="value">Das Objekt, das aus dem System.Collections.IList entfernt werden soll.</param>
        public void Remove(object value)
        {
            Remove((T)value);
        }

        /// <summary>
        /// ruft das Element am angegebenen Index ab oder legt es fest.
        /// </summary>
        /// <exception cref="NotSupportedException" />
        object System.Collections.IList.this[int index]
        {
            get { return Inner[index]; }
            // Goes through the typed indexer, so the read-only check and the events apply here
            // too.
            set { this[index] = (T) value; }
        }


        /// <summary>
        /// Fügt der Auflistung eine Instanz des vom TypParameter angegebenen Typs hinzu
        /// </summary>
        /// <param name="item">Die im aktuellen System.Collections.Generic.ICollection<T> hinzuzufügende Keyvalue-Instanz vom Typ T</param>
        /// <exception cref="NotSupportedException" />
        public void Add(T item)
        {
            if (IsReadOnly)
                throw new NotSupportedException("Liste ist read only!");

            Inner.Add(item);
            OnAdded(item);
        }
        /// <summary>
        /// Entfernt alle Elemente aus dem System.Collections.Generic.ICollection<T>.
        /// </summary>
        /// <exception cref="NotSupportedException" />
        public void Clear()
        {
            if (IsReadOnly)
                throw new NotSupportedException("Liste ist read only!");

            // Clearing an empty list raises no events.
            if (this.Inner.Count == 0)
                return;
            T[] removed = null;
            // The snapshot is taken only when Removed has subscribers. Otherwise null reaches
            // OnRemoved(IList<T>), which then raises only Changed, so overrides must accept null
            // there.
            if (this.Removed != null)
            {
                removed = new T[this.Inner.Count];
                this.Inner.CopyTo(removed, 0);
            }
            Inner.Clear();
            OnRemoved(removed);
        }
        /// <summary>
        /// Ermittelt, ob der Auflistung ein bestimmter Wert enthalten ist.
        /// </summary>
        /// <param name="item">item Die im System.Collections.Generic.ICollection<T> zu ermittelnde Keyvalue-Instanz vom Typ T.</param>
        /// <returns>true, wenn sich item in der System.Collections.Generic.ICollection<T> befindet, andernfalls false.</returns>
        public bool Contains(T item)
        {
            return Inner.Contains(item);
        }
        /// <summary>
        /// Kopiert die Elemente der Auflistung in ein Array, wobei bei einem bestimmten Arrayindex begonnen wird.
        /// </summary>
        /// <param name="array">Das eindimensionale Array (mit nullbasiertem Index, die Elemente der Sammlung werden an diese kopiert)</param>
        /// <param name="arrayIndex">Der nullbasierte Index im array, ab dem das Kopieren beginnt.</param>
        public void CopyTo(T[] array, int arrayIndex)
        {
            Inner.CopyTo(array, arrayIndex);
        }
        /// <summary>
        /// Kopiert die Elemente in ein neues Array vom Typ <typeparamref name="T"/>.
        /// </summary>
        /// <returns>Ein neues Array mit den Elementen der Liste</returns>
        public T[] ToArray()
        {
            return Inner.ToArray();
        }

        /// <summary>
        /// Ermittelt die Anzahl der tatsächlich in einer Auflistung enthaltenen Elemente.
        /// </summary>
        public virtual int Count
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return Inner.Count; }
        }
        /// <summary>
        /// Ruft einen Wert ab, der angibt, ob die System.Collections.Generic.ICollection<T> schreibgeschützt ist, oder legt ihn fest.
        /// </summary>
        public bool IsReadOnly
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _IsReadOnly; }
            [System.Diagnostics.DebuggerStepThrough]
            set { _IsReadOnly = value; }
        }
        /// <summary>
        /// Entfernt die erste Instanz eines bestimmten Objekts aus dem System.Collections.Generic.ICollection<T>.
        /// </summary>
        /// <param name="item">Das Objekt, das aus dem System.Collections.Generic.ICollection<T> entfernt werden soll.</param>
        /// <returns>
        /// true, wenn item erfolgreich aus dem System.Collections.Generic.ICollection<T> entfernt wird, andernfalls false. 
        /// Diese Methode gibt ebenfalls false zurück, wenn item nicht im ursprünglichen System.Collections.Generic.ICollection<T> gefunden wird.
        /// </returns>
        /// <exception cref="NotSupportedException" />
        public bool Remove(T item)
        {
            if (IsReadOnly)
                throw new NotSupportedException("Liste ist read only!");

            // Events fire only if an item was actually removed. Only the first equal item is
            // removed.
            if (Inner.Remove(item))
            {
                OnRemoved(item);
                return true;
            }
            return false;
        }
        #endregion

        #region System.Collections.ICollection
        /// <summary>
        /// Kopiert die Elemente der System.Collections.ICollection in ein System.Array, beginnend bei einem bestimmten System.Array-Index. 
        /// </summary>
        /// <param name="array">Das eindimensionale System.Array, das das Ziel der aus der System.Collections.ICollection-Instanz kopierten Elemente ist. Das Array muss einen nullbasierten Index aufweisen.</param>
        /// <param name="index">Der nullbasierte Index in array, bei dem das Kopieren der Elemente beginnt.</param>
        /// <exception cref="System.ArgumentNullException">array ist null.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">index ist kleiner 0.</exception>
        /// <exception cref="System.ArgumentException">array ist mehrdimensional.<br/> -oder- index ist gleich oder größer als die Länge von array.<br/> -oder- Die Anzahl der Elemente im Quell-System.Collections.ICollection ist größer als der zur Verfügung stehende Speicherplatz zwischen index und dem Ende des Ziel-array.<br/> -oder- Der Typ des Quell-System.Collections.ICollection kann nicht automatisch in den Typ des Ziel-array umgewandelt werden.</exception>
        public void CopyTo(Array array, int index)
        {
            ((System.Collections.ICollection)this.Inner).CopyTo(array, index);
        }
        /// <summary>
        /// Ruft einen Wert ab, der angibt, ob der Zugriff auf System.Collections.ICollection synchronisiert wird (für Threads sicher).
        /// </summary>
        /// <value>true, wenn der Zugriff auf System.Collections.ICollection synchronisiert wird (threadsicher) ist, andernfalls false.</value>
        public bool IsSynchronized
        {
            get { return ((System.Collections.ICollection)this.Inner).IsSynchronized; }
        }

        /// <summary>
        /// Ruft das Objekt ab, mit dem der Zugriff auf System.Collections.ICollection synchronisiert werden kann.
        /// </summary>
        /// <value>Ein Objekt, mit dem der Zugriff auf System.Collections.ICollection synchronisiert werden kann.</value>
        public object SyncRoot
        {
            get { return ((System.Collections.ICollection)this.Inner).SyncRoot; }
        }
        #endregion

        #region IEnumerable<T>
        /// <summary>
        /// Gibt einen generische Enumerator, das System.Collections.Generic.IEnumerator<T> zurück, der die Auflistung durchläuft.
        /// </summary>
        /// <returns>System.Collections.Generic.IEnumerator<T> das von der System.Collections.Generic.IEnumerable<T> zurückgegebene Objekt zum Durchlaufen der Auflistung.</returns>
        public IEnumerator<T> GetEnumerator()
        {
            return this.Inner.GetEnumerator();
        }
        /// <summary>
        /// Gibt einen Enumerator System.Collections.IEnumerator<typeparamref name="T"/> zurück, der die Auflistung durchläuft.
        /// </summary>
        /// <returns>Ein System.Collections.IEnumerator, das von der System.Collections.IEnumerator zurückgegebene Objekt zum Durchlaufen der Auflistung.</returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.Inner.GetEnumerator();
        }
        #endregion
        /// <summary>
        /// Gibt eine schreibgeschützte Kopie der Liste als <see cref="IList{T}"/> zurück.
        /// </summary>
        /// <returns>Readonly-<see cref="IList{T}"/>-Kopie</returns>
        public IList<T> AsReadOnly()
        {
            // Calling this on a list that is already read-only throws.
            if (IsReadOnly)
                throw new NotSupportedException("Liste ist read only!");

            // The copy starts with no subscribers, and later changes to this list do not show in
            // it.
            return new EventedList<T>(this.Inner) {IsReadOnly = true};
        }


        /// <summary>
        /// Here we add a collection of values to our Eventedlist.
        /// </summary>
        /// <param name="stuff">the collection where you want to add --of the same type<typeparamref name="T"/></param>
        /// <exception cref="System.NotSupportedException" />
        public void AddRange(IEnumerable<T> stuff)
        {
            if (IsReadOnly)
                throw new NotSupportedException("Liste ist read only!");

            // The sequence is enumerated once here, and Added handlers receive the stored items.
            // An empty sequence still raises Added and Changed.
            T[] added = new List<T>(stuff).ToArray();
            Inner.AddRange(added);
            OnAdded((IEnumerable<T>)added);
        }



        #region Generic IEvented<T> Member

        /// <summary>
        /// Occurs when one or more items are added to the list.
        /// </summary>
        public event EventHandler<EventArgs<IEnumerable<T>>> Added;

        /// <summary>
        /// Occurs when one or more items are removed from the list.
        /// </summary>
        public event EventHandler<EventArgs<IEnumerable<T>>> Removed;

        /// <summary>
        /// Occurs when item(s) are added, removed, or the list is cleared. This is a good place to monitor if the list has changed.
        /// </summary>
        public event EventHandler Changed;


        #region RaiseEvents
        private void OnAdded(params T[] added)
        {
            // The single item is wrapped in an array so that handlers always get a sequence.
            this.OnAdded((IEnumerable<T>)added);
        }
        /// <summary>
        /// Raises the <see cref="Added"/> event.
        /// </summary>
        /// <param name="added">The item being added.</param>
        protected virtual void OnAdded(IEnumerable<T> added)
        {
            // Added fires before Changed.
            if (this.Added != null)
                Added(this, new EventArgs<IEnumerable<T>>(added));
            OnChanged();
        }

        private void OnRemoved(T removed)
        {
            this.OnRemoved(new T[] { removed });
        }
        /// <summary>
        /// Raises the <see cref="Removed"/> event.
        /// </summary>
        /// <see cref="OnRemoved(T)"/>
        /// <param name="removed">A sublist of items being removed.</param>
        protected virtual void OnRemoved(IList<T> removed)
        {
            if (this.Removed != null)
            {
                // Handlers receive the list object that was passed in.
                Removed(this, new EventArgs<IEnumerable<T>>(removed));
            }
            OnChanged();
        }


        /// <summary>
        /// Raises the <see cref="Changed"/> event.
        /// </summary>
        protected virtual void OnChanged()
        {
            if (this.Changed != null)
                this.Changed(this, EventArgs.Empty);
        }

        #endregion
        
        #endregion
    }
}
