namespace cyrivo.app.core
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using cyrivo.fso;

    /// <summary>
    /// Edit-Value for<see cref="VPContract"/>
    /// </summary>
    public class VPContractEditValue
    {
        /// <summary>
        /// Only used by Empty. A null VPContract stands for the private case.
        /// </summary>
        private VPContractEditValue()
        {
            this.VPContract = null;
        }

        /// <summary>
        /// Passing null also produces an empty value, shown as "Privat".
        /// </summary>
        public VPContractEditValue(VPContract vpContract)
        {
            this.VPContract = vpContract;
        }

        /// <summary>
        /// Gets the v p contract.
        /// </summary>
        public VPContract VPContract { get; private set; }

        /// <summary>
        /// Gets the bezeichnung.
        /// </summary>
        public string Bezeichnung
        {
            get
            {
                if (this.IsEmpty)
                {
                    // Empty means no contract, which is displayed as private.
                    return "Privat";
                }

                return this.VPContract.Bezeichnung;
            }
        }

        /// <summary>
        /// Gets the empty.
        /// </summary>
        public static VPContractEditValue Empty => new VPContractEditValue();

        /// <summary>
        /// Gets a value indicating whether this instance is empty.
        /// </summary>
        public bool IsEmpty => this.VPContract == null;

        /// <summary>
        /// Equals the specified object.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as VPContractEditValue);
        }

        /// <summary>
        /// Equals the specified object.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns></returns>
        public bool Equals(VPContractEditValue obj)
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

            // Both sides hold a contract here, and equality rests on the Oid alone.
            return obj.VPContract.Oid == (this.VPContract != null ? this.VPContract.Oid : 0);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer that is the hash code for this instance.
        /// </returns>
        public override int GetHashCode()
        {
            var hash = 17;
            // All empty values share the hash of "Privat", in line with Equals treating any two
            // empty values as equal.
            if (this.IsEmpty)
            {
                hash = (hash * 29) + "Privat".GetHashCode();
            }
            else
            {
                hash = (hash * 29) + this.VPContract.GetHashCode();
            }

            return hash;
        }

        /// <summary>
        /// Retrieves the display text for this instance.
        /// </summary>
        /// <returns>
        /// The display name of this instance.
        /// </returns>
        public override string ToString()
        {
            return this.Bezeichnung;
        }
    }
}
