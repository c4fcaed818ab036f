namespace cyrivo.app.core
{
    using System;
    using System.Collections.Generic;


    /// <summary>
    /// Edit-Value für Schein/Generator
    /// </summary>
    public class ScheinEditValue : System.IDisposable, IComparable
    {
        /// <summary>
        /// Only used by Empty, and leaves Schein null.
        /// </summary>
        private ScheinEditValue()
        {
        }

        protected internal ScheinEditValue(Schein schein)
        {
            this.Schein = schein;
        }

        /// <summary>
        /// Wraps the owning Schein, so a Leistung without a Schein yields an empty value.
        /// </summary>
        internal ScheinEditValue(Leistung l)
            : this(l.Schein)
        {
        }

        internal ScheinEditValue(Verordnung vo)
            : this(vo.Schein)
        {
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Gets a value indicating whether this instance is disposed.
        /// </summary>
        protected bool Disposed { get; private set; }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (this.Disposed)
            {
                return;
            }

            if (disposing)
            {
                // Dropping the reference makes IsEmpty true afterwards.
                this.Schein = null;
            }

            this.Disposed = true;
        }

        /// <summary>
        /// Gets the schein.
        /// </summary>
        public Schein Schein { get; private set; }

        /// <summary>
        /// Gets the empty.
        /// </summary>
        public static ScheinEditValue Empty => new ScheinEditValue();

        /// <summary>
        /// Gets a value indicating whether this instance is empty.
        /// </summary>
        public bool IsEmpty => this.Schein == null;

        /// <summary>
        /// A new VOList is built on every read, also for an empty value, where it receives null.
        /// </summary>
        public VOList Verordnungen => new VOList(this.Schein);

        public int CompareTo(object obj)
        {
            var other = obj as ScheinEditValue;
            if (other != null)
            {
                // Empty values sort after all others, and two empty values compare equal.
                if (other.IsEmpty && this.IsEmpty)
                {
                    return 0;
                }

                if (!other.IsEmpty && this.IsEmpty)
                {
                    return 1;
                }

                if (other.IsEmpty && !this.IsEmpty)
                {
                    return -1;
                }

                // The operands are swapped, so later VerordnungDatum values sort first. A missing
                // date counts as DateTime.MinValue and sorts last among non-empty values.
                return other.Schein.VerordnungDatum.GetValueOrDefault().CompareTo(this.Schein.VerordnungDatum.GetValueOrDefault());
            }

            throw new ArgumentException("Fremdes Object: " + obj);
        }

        /// <summary>Indicates whether this instance and a specified object are equal.</summary>
        /// <param name="obj">The object to compare with the current instance.</param>
        /// <returns>
        ///   <see langword="true" /><paramref name="obj" /> and this instance are the same type and represent the same value; otherwise, <see langword="false" />.</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as ScheinEditValue);
        }

        /// <summary>
        /// Equals the specified object.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns></returns>
        public bool Equals(ScheinEditValue obj)
        {
            if (obj == null)
            {
                return false;
            }

            // Wenn beide Null sind gleich
            if (obj.IsEmpty && this.IsEmpty)
            {
                return true;
            }

            // Obj ist nichts IsEmpty ist was
            if (!obj.IsEmpty && this.IsEmpty)
            {
                return false;
            }

            // Obj ist was, ISEmpty ist nichts
            if (obj.IsEmpty && !this.IsEmpty)
            {
                return false;
            }

            // Both sides are non-empty at this point, so the fallback to 0 is not reached and
            // identity rests on the Schein Oid.
            return obj.Schein.Oid == (this.Schein != null ? this.Schein.Oid : 0);
        }

        /// <summary>Returns the hash code for this instance.</summary>
        /// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // This matches Equals: all empty values hash to 0, and the others hash to their Oid.
            if (this.Schein == null)
            {
                return 0;
            }

            return this.Schein.Oid;
        }

        /// <summary>Returns a string that represents the current object.</summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            if (this.Schein == null)
            {
                return "";
            }

            return this.Schein.Summary;
        }
    }
}
