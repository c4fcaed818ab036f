using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLiteServer.DataTypes;

namespace System.Data.SQLiteServer {
    /// <summary>
    /// Parameters keep their insertion order. Names, when present, are unique ignoring case, while
    /// unnamed parameters may repeat.
    /// </summary>
    public class SQLiteServerParameterCollection : IDataParameterCollection {
        /// <summary>
        /// Case-insensitive name search that can skip one slot, so a parameter can be replaced at
        /// its own index without counting as a duplicate of itself.
        /// </summary>
        private int IndexOf(string parameterName, int indexToIgnore) {
            int i = 0;

            foreach (SQLiteServerParameter parameter in _parameters) {
                if (
                    i != indexToIgnore
                    && string.Compare(parameter.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase) == 0
                ) {
                    return i;
                }

                i++;
            }

            return -1;
        }

        private List<SQLiteServerParameter> _parameters = new List<SQLiteServerParameter>();

        #region IDataParameterCollection members

        /// <summary>Gets a parameter at the specified index.</summary>
        /// <param name="index">Index of the parameter.</param>
        /// <returns>Parameter at the specified index.</returns>
        /// <exception cref="ArgumentOutOfRangeException">
        /// The supplied index is negative, or equal to or greater than the size of the collection.
        /// </exception>
        /// <exception cref="InvalidCastException">The supplied value is not a <see cref="SQLiteServerParameter"/>.</exception>
        /// <exception cref="InvalidOperationException">
        /// The supplied value contains a parameter name already present in the collection.
        /// </exception>
        /// <remarks>(IDataParameterCollection.this).</remarks>
        public object this[int index] {
            get { return _parameters[index]; }
            set {
                SQLiteServerParameter parameter = (SQLiteServerParameter)value;
                // Unnamed parameters skip the duplicate check. A name already used at another
                // index is rejected, even if only the case differs.
                if (!string.IsNullOrEmpty(parameter.ParameterName) && IndexOf(parameter.ParameterName, index) != -1) {
                    throw new InvalidOperationException(string.Format(
                        "Failed to set parameter. The parameter collection already contains a parameter with the name \"{0}\".",
                        parameter.ParameterName
                    ));
                }

                _parameters[index] = parameter;
            }
        }

        /// <summary>Gets a parameter by name.</summary>
        /// <param name="parameterName">Name of the parameter.</param>
        /// <returns>Parameter with the given name.</returns>
        /// <exception cref="ArgumentNullException">The given name is null.</exception>
        /// <exception cref="ArgumentException">The given name is empty.</exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// No parameter with the given name exists in the parameter collection.
        /// </exception>
        /// <exception cref="InvalidCastException">The supplied value is not a <see cref="SQLiteServerParameter"/>.</exception>
        /// <remarks>(IDataParameterCollection.this).</remarks>
        public object this[string parameterName] {
            // An unknown name gives -1, which the integer indexer passes to the list, throwing
            // ArgumentOutOfRangeException. The setter also runs the duplicate check of the integer
            // indexer.
            get { return this[IndexOf(parameterName)]; }
            set { this[IndexOf(parameterName)] = value; }
        }

        /// <summary>Identifies whether a given parameter exists in the collection.</summary>
        /// <param name="parameter">SQLiteServerParameter to test.</param>
        /// <returns>true if the given parameter object exists in the collection; false otherwise.</returns>
        /// <exception cref="InvalidCastException">The given value is not a <see cref="SQLiteServerParameter"/>.</exception>
        /// <remarks>(IDataParameterCollection.Contains).</remarks>
        public bool Contains(object parameter) {
            // List.Contains uses Equals, which this parameter class does not override, so only the
            // same instance matches.
            return _parameters.Contains((SQLiteServerParameter)parameter);
        }

        /// <summary>Identifies whether a parameter with the given name exists in the collection.</summary>
        /// <param name="parameterName">Name of the parameter to find.</param>
        /// <returns>true if a parameter with the given name exists in the collection; false otherwise.</returns>
        /// <exception cref="ArgumentNullException">The given name is null.</exception>
        /// <exception cref="ArgumentException">The given name is empty.</exception>
        /// <remarks>
        /// <para>(IDataParameterCollection.Contains).</para>
        /// <para>The name of the parameter is without the parameter prefix.</para>
        /// </remarks>
        public bool Contains(string parameterName) {
            return IndexOf(parameterName) != -1;
        }

        /// <summary>Returns the zero-based index of the given parameter.</summary>
        /// <param name="parameter">Parameter whose location is to be found within the collection.</param>
        /// <returns>
        /// The zero-based index of the given parameter within the collection or -1 if the parameter isn't
        /// part of the collection.
        /// </returns>
        /// <exception cref="InvalidCastException">The given value is not a <see cref="SQLiteServerParameter"/>.</exception>
        /// <remarks>(IDataParameterCollection.IndexOf).</remarks>
        public int IndexOf(object parameter) {
            return _parameters.IndexOf((SQLiteServerParameter)parameter);
        }

        /// <summary>Returns the zero-based index of the parameter with the given name.</summary>
        /// <param name="parameterName">Name of the parameter whose location is to be found within the collection.</param>
        /// <returns>
        /// The zero-based index of the parameter with the given name within the collection or -1 if no
        /// parameter exists with the given name.
        /// </returns>
        /// <exception cref="ArgumentNullException">The given name is null.</exception>
        /// <exception cref="ArgumentException">The given name is empty.</exception>
        /// <remarks>(IDataParameterCollection.IndexOf).</remarks>
        public int IndexOf(string parameterName) {
            return IndexOf(parameterName, -1);
        }

        /// <summary>Adds a new parameter to the collection.</summary>
        /// <param name="parameter">Parameter to add to the collection.</param>
        /// <returns>
        /// The zero-based index of the given parameter in the collection. If a parameter with the same name
        /// already exists, it is replaced and its index is returned.
        /// </returns>
        /// <exception cref="ArgumentNullException">The given parameter is null.</exception>
        /// <exception cref="InvalidCastException">The given value is not a <see cref="SQLiteServerParameter"/>.</exception>
        /// <remarks>(IDataParameterCollection.Add).</remarks>
        public int Add(object parameter) {
            SQLiteServerParameter concreteParameter = (SQLiteServerParameter)parameter;
            int index = -1;

            // Unnamed parameters are always appended.
            if (!string.IsNullOrEmpty(concreteParameter.ParameterName)) {
                index = IndexOf(concreteParameter.ParameterName);
            }

            // A name already present, ignoring case, is replaced in place rather than rejected,
            // unlike Insert and the indexer setter.
            if (index != -1) {
                _parameters[index] = concreteParameter;
                return index;
            } else {
                _parameters.Add(concreteParameter);
                return _parameters.Count - 1;
            }
        }

        /// <summary>Removes all parameters from the collection.</summary>
        /// <remarks>(IDataParameterCollection.Clear).</remarks>
        public void Clear() {
            _parameters.Clear();
        }

        /// <summary>Inserts a parameter into the collection at the specified index.</summary>
        /// <param name="index">Index where the parameter needs to be inserted.</param>
        /// <param name="parameter">Parameter to insert into the collection.</param>
        /// <exception cref="ArgumentNullException">The given parameter is null.</exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// Supplied index is negative, or greater than the number of parameters currently in the collection.
        /// </exception>
        /// <exception cref="InvalidCastException">The given value is not a <see cref="SQLiteServerParameter"/>.</exception>
        /// <remarks>(IDataParameterCollection.Insert).</remarks>
        public void Insert(int index, object parameter) {
            SQLiteServerParameter concreteParameter = (SQLiteServerParameter)parameter;

            // Rejects a duplicate name instead of replacing it as Add does.
            if (!string.IsNullOrEmpty(concreteParameter.ParameterName) && Contains(concreteParameter.ParameterName)) {
                throw new InvalidOperationException(string.Format(
                    "Failed to set parameter. The parameter collection already contains a parameter with the name \"{0}\".",
                    concreteParameter.ParameterName
                ));
            }

            _parameters.Insert(index, concreteParameter);
        }

        /// <summary>Removes the specified parameter from the collection.</summary>
        /// <param name="parameter">Parameter to remove.</param>
        /// <exception cref="InvalidCastException">The given value is not a <see cref="SQLiteServerParameter"/>.</exception>
        /// <remarks>(IDataParameterCollection.Remove).</remarks>
        public void Remove(object parameter) {
            _parameters.Remove((SQLiteServerParameter)parameter);
        }

        /// <summary>Removes the parameter at the specified index.</summary>
        /// <param name="index">Index of the parameter to remove.</param>
        /// <exception cref="ArgumentOutOfRangeException">
        /// An index of the parameter to remove was specified which does not correspond to any parameter in the collection.
        /// </exception>
        /// <remarks>(IDataParameterCollection.RemoveAt(int)).</remarks>
        public void RemoveAt(int index) {
            _parameters.RemoveAt(index);
        }

        /// <summary>Removes the parameter with the specified name.</summary>
        /// <param name="parameterName">Name of the parameter to remove.</param>
        /// <exception cref="ArgumentOutOfRangeException">
        /// No parameter with the specified name exists in the collection.
        /// </exception>
        /// <remarks>(IDataParameterCollection.RemoveAt(string)).</remarks>
        public void RemoveAt(string parameterName) {
            // An unknown name gives -1, and the list then throws ArgumentOutOfRangeException.
            _parameters.RemoveAt(IndexOf(parameterName));
        }

        /// <summary>Returns the number of parameters that exist in the collection.</summary>
        /// <remarks>(IDataParameterCollection.Count).</remarks>
        public int Count {
            get { return _parameters.Count; }
        }

        /// <summary>Identifies whether the collection is a fixed size collection.</summary>
        /// <returns>Always returns false.</returns>
        /// <remarks>(IDataParameterCollection.IsFixedSize).</remarks>
        public bool IsFixedSize {
            get { return false; }
        }

        /// <summary>Identifies whether the collection is read only.</summary>
        /// <returns>Always returns false.</returns>
        /// <remarks>(IDataParameterCollection.IsReadOnly).</remarks>
        public bool IsReadOnly {
            get { return false; }
        }

        /// <summary>Identifies whether the collection is synchronized; that is, is it thread-safe.</summary>
        /// <returns>Always returns false.</returns>
        /// <remarks>(IDataParameterCollection.IsSynchronized).</remarks>
        public bool IsSynchronized {
            get { return false; }
        }

        /// <summary>Returns an object that can be used to synchronize the collection.</summary>
        /// <returns>Always returns null;</returns>
        /// <remarks>(IDataParameterCollection.SyncRoot).</remarks>
        public object SyncRoot {
            // No synchronization object is offered, so callers that need locking must use their
            // own object.
            get { return null; }
        }

        /// <summary>Copies the parameters in the collection to an array at the given index.</summary>
        /// <param name="array">Destination array.</param>
        /// <param name="index">Index in the array where copying will begin.</param>
        /// <exception cref="ArgumentNullException">The supplied destination array is null.</exception>
        /// <exception cref="ArgumentOutOfRangeException">The supplied index is less than the current lower bounds of the destination array.</exception>
        /// <exception cref="ArgumentException">
        /// The number of elements in the collection is greater than the available space from index to end of the destination array.
        /// </exception>
        /// <exception cref="InvalidCastException">The destination array is not a <see cref="SQLiteServerParameter"/> array.</exception>
        /// <remarks>(IDataParameterCollection.CopyTo).</remarks>
        public void CopyTo(Array array, int index) {
            // Only a SQLiteServerParameter array is accepted; any other array type throws
            // InvalidCastException.
            _parameters.CopyTo((SQLiteServerParameter[])array, index);
        }

        /// <summary>Returns an enumerator that can be used to read the collection.</summary>
        /// <returns>An <see cref="System.Collections.IEnumerator"/> that can be used to read the collection.</returns>
        /// <remarks>(IDataParameterCollection.GetEnumerator).</remarks>
        public IEnumerator GetEnumerator() {
            return _parameters.GetEnumerator();
        }
        #endregion
    }
}
