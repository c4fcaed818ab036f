namespace cyrivo.app.core
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using DevExpress.Xpo;
    using cyrivo.fso;
    using cyrivo.fso.Extension;
    using cyrivo.helper;
    using cyrivo.repository;

    /// <summary>
    /// Edit-Value für VSTR
    /// </summary>
    public class VSTREditValue : System.IDisposable, System.IComparable
    {
        /// <summary>
        /// Parameterless construction leaves SVT, AndereKK and AnwenderOid unset, and only derived
        /// types can call it.
        /// </summary>
        protected VSTREditValue()
        {
        }

        /// <summary>
        /// Andere Kostenträgereinheit
        /// (Beihilfe etc.)
        /// </summary>
        /// <param name="kk"></param>
        public VSTREditValue(AndereKK kk)
        {
            this.AndereKK = kk;
            // Dereferences kk.Anwender, so kk and its Anwender must not be null. A value built
            // from an SVT leaves AnwenderOid at 0.
            this.AnwenderOid = kk.Anwender.Oid;
        }

        /// <summary>
        /// Schein-Vertragspartner
        /// </summary>
        /// <param name="svt"></param>
        public VSTREditValue(SVT svt)
        {
            this.SVT = svt;
        }

        internal VSTREditValue(Schein schein)
        {
            // SVTL takes precedence. AndereKK is only read when the Schein has no SVTL, so at most
            // one of the two is ever set here.
            this.SVT = schein.SVTL;
            if (this.SVT == null)
            {
                this.AndereKK = schein.AndereKK;
            }

            // Requires schein.Serie to be set.
            this.AnwenderOid = schein.Serie.FK_Anwender;
        }

        private VSTREditValue(int anwenderOid)
        {
            this.AnwenderOid = anwenderOid;
        }


        /// <inheritdoc />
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
            // Repeat calls return here, so disposing twice is harmless.
            if (this.Disposed)
            {
                return;
            }

            if (disposing)
            {
                // Only the references are dropped. The referenced objects themselves are not
                // disposed here.
                this.SVT = null;
                this.AndereKK = null;
            }

            this.Disposed = true;
        }


        /// <summary>
        /// Empty Cloner (behält Anwender-Id)
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static VSTREditValue Empty(VSTREditValue value)
        {
            // Only the user id is carried over, and SVT and AndereKK stay null.
            return new VSTREditValue(value.AnwenderOid);
        }

        /// <summary>
        /// Empty Generator
        /// </summary>
        /// <param name="anwenderOid"></param>
        /// <returns></returns>
        public static VSTREditValue Empty(int anwenderOid)
        {
            return new VSTREditValue(anwenderOid);
        }

        /// <summary>
        /// Gets a value indicating whether this instance is empty.
        /// </summary>
        public bool IsEmpty => this.SVT == null && this.AndereKK == null && this.AnwenderOid > 0;

        /// <summary>
        /// Gets the SVT.
        /// </summary>
        public SVT SVT { get; private set; }


        /// <summary>
        /// Gets the andere kk.
        /// </summary>
        public AndereKK AndereKK { get; private set; }

        /// <summary>
        /// Anwender
        /// </summary>
        public int AnwenderOid { get; private set; }

        /// <summary>
        /// Gets the ID.
        /// </summary>
        /// <returns>
        /// IK oder VKNR
        /// </returns>
        public int ID
        {
            get
            {
                // SVT wins over AndereKK, so ID is SVT.ID when an SVT is set, AndereKK.Oid
                // otherwise, and 0 for a value holding neither.
                if (this.SVT != null)
                {
                    return this.SVT.ID;
                }

                if (this.AndereKK != null)
                {
                    return this.AndereKK.Oid;
                }

                return 0;
            }
        }

        /// <summary>
        /// Gets the short name.
        /// </summary>
        public string ShortName
        {
            get
            {
                if (this.SVT != null)
                {
                    return this.SVT.ShortName;
                }

                if (this.AndereKK != null)
                {
                    return this.AndereKK.ShortName;
                }

                return "";
            }
        }

        /// <summary>
        /// Gets the bezeichnung.
        /// </summary>
        public string Bezeichnung
        {
            get
            {
                if (this.SVT != null)
                {
                    return this.SVT.Name;
                }

                if (this.AndereKK != null)
                {
                    return this.AndereKK.Bezeichnung;
                }

                return "";
            }
        }

        public int CompareTo(object obj)
        {
            var other = obj as VSTREditValue;
            if (other != null)
            {
                // Values without SVT sort before those with one, then values without AndereKK
                // before those with one, and finally by ID. A value holding neither therefore
                // sorts first.
                if (this.SVT == null && other.SVT != null)
                {
                    return -1;
                }

                if (this.SVT != null && other.SVT == null)
                {
                    return 1;
                }

                if (this.AndereKK == null && other.AndereKK != null)
                {
                    return -1;
                }

                if (this.AndereKK != null && other.AndereKK == null)
                {
                    return 1;
                }

                return this.ID.CompareTo(other.ID);
            }

            // Null and objects of any other type are rejected rather than ordered.
            throw new ArgumentException("Fremdes Object: " + obj);
        }

        /// <summary>Indicates whether this instance and a specified object are equal.</summary>
        /// <param name="obj">The object to compare with the current instance.</param>
        /// <returns>
        ///   <see langword="true" /><paramref name="obj" /> and this instance are the same type and represent the same value; otherwise, <see langword="false" />.</returns>
        public override bool Equals(object obj) => this.Equals(obj as VSTREditValue);


        /// <summary>
        /// test for equality
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool Equals(VSTREditValue obj)
        {
            if (obj == null)
            {
                return false;
            }

            // When both sides hold an SVT, that comparison alone decides. If either side lacks
            // one, only the AndereKK Oids are compared.
            if ((obj.SVT != null) & (this.SVT != null))
            {
                return obj.SVT.Equals(this.SVT);
            }

            // & binds tighter than &&, so both null checks are evaluated before either Oid is
            // read.
            return obj.AndereKK != null & this.AndereKK != null && obj.AndereKK.Oid == this.AndereKK.Oid;
        }

        /// <summary>Returns the hash code for this instance.</summary>
        /// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // The hash is built from ID, ShortName and Bezeichnung. For a value holding neither
            // reference, the first step gives 17 * 29 + 0 = 493.
            var hash = 17;
            hash = (hash * 29) + this.ID.GetHashCode();
            hash = (hash * 29) + this.ShortName.GetHashCode();
            hash = (hash * 29) + this.Bezeichnung.GetHashCode();

            return hash;
        }

        /// <summary>Returns a string that represents the current object.</summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            return this.ShortName;
        }
    }
}
