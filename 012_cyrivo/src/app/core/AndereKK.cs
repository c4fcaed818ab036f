/*
 * Defines a stored insurer record with a short name and a description, owned by an Anwender and
 * parent of Schein records, plus a validation rule that keeps its description unique among the
 * Anwender's records. The uniqueness rule is attached only once an owner is known: after loading,
 * or when Anwender is set outside loading. GetUniqueBezeichnung and IsInUse query the database
 * directly through the session and count only rows whose GCRecord is null. A record that any such
 * Schein row references cannot be deleted.
 */
using System;
using DevExpress.Xpo;
using cyrivo.xpo;
using cyrivo.xpo.validation;
using cyrivo.helper;

namespace cyrivo.app.core
{
    public class AndereKK : CYRIVOObject
    {
        // CTORS
        //
        protected AndereKK(Session session)
            : base(session)
        { }

        protected override void OnLoaded()
        {
            base.OnLoaded();

            // Runs after base loading so that Anwender is readable. A record without an owner gets
            // no rule.
            pAddRemoveValidation();
        }

        // PROPERTIES
        //
        [Size(12)]
        public string ShortName
        {
            get { return GetValue<string, ShortName>(); }
            set { SetValue<ShortName>(value); }
        }

        [Size(30)]
        public string Bezeichnung
        {
            get { return GetValue<string, Bezeichnung>(); }
            set { SetValue<Bezeichnung>(value); }
        }

        [Association, Persistent("FK_Anwender")]
        public Anwender Anwender
        {
            get { return GetParent<Anwender>(); }
            set
            {
                SetParent<Anwender>(value);

                // While loading, the setter skips this call, so OnLoaded is the one place that
                // attaches the rule for loaded records.
                if (!IsLoading)
                {
                    pAddRemoveValidation();
                }
            }
        }

        [Association(typeof(Schein))]
        CYRIVOCollection Coll_Schein
        {
            get { return GetChildren(typeof(Schein)); }
        }

        // METHODS
        //
        public string GetUniqueBezeichnung()
        {
            // Tries "Private Versicherung 1", then 2, 3 and so on until no live row has that text.
            // With 1 and 2 taken, the loop runs twice and returns 3. The count covers all AndereKK
            // rows, not only this Anwender's.
            Int32 i = 1;
            string result = @"Private Versicherung 1";

            while ((Int32)Session.ExecuteScalar(@"SELECT Count(*) FROM AndereKK WHERE GCRecord IS NULL AND Bezeichnung = '" + result + @"'") > 0)
            {
                i++;
                result = "Private Versicherung " + i;
            }

            return result;
        }

        private void pAddRemoveValidation()
        {
            // Without an owner there is no sibling collection to check against, so nothing is
            // attached.
            if (Anwender == null) return;

            AddValidation("Bezeichnung", typeof(ValidationAndereKKIsUnique).Name, this).ErrorText = "Eine Versicherung mit diesem Namen ist bereits vorhanden. Die Bezeichnung muss eindeutig sein.";
        }

        public override bool IsDeletable
        {
            get
            {
                // A record that any live Schein references is never deletable; otherwise the base
                // class decides.
                return !this.IsInUse
                    ? base.IsDeletable
                    : false;
            }
        }

        public bool IsInUse
        {
            get
            {
                // A new record skips the query and counts as unused.
                if (IsNew) return false;

                return (Int32)Session.ExecuteScalar(@"SELECT Count(*) FROM Schein WHERE GCRecord IS NULL AND FK_AndereKK = " + Oid) > 0;
            }
        }

        public override bool IsEmpty
        {
            get
            {
                // A new record counts as empty when its description trims to an empty string;
                // saved records use the base rule.
                if (IsNew)
                {
                    return cyrivo.helper.String.IfNull(this.Bezeichnung).Trim() == "";
                }

                return base.IsEmpty;
            }
        }

        public override string ToString()
        {
            return Bezeichnung;
        }
    }

    /// <summary>
    /// Fails when another record of the same Anwender matches; it holds the record under test until
    /// disposed.
    /// </summary>
    public sealed class ValidationAndereKKIsUnique : ValidationBase
    {
        private AndereKK _AndereKK;

        public ValidationAndereKKIsUnique(AndereKK andereKK)
        {
            _AndereKK = andereKK;
        }

        protected override void Dispose(bool disposing)
        {
            _AndereKK = null;
            base.Dispose(disposing);
        }

        public override bool Validate(string value)
        {
            // Once Dispose has cleared the reference, the check always passes.
            if (_AndereKK == null) return true;

            // Walks every record of the owning Anwender and skips the record itself; the first
            // other record that compares equal to this record's Bezeichnung fails the check.
            foreach (AndereKK andereKK in _AndereKK.Anwender.Coll_AndereKK)
            {
                if (!_AndereKK.Equals(andereKK) && cyrivo.helper.String.IfNull(andereKK).Equals(_AndereKK.Bezeichnung))
                {
                    return false;
                }
            }


            return true; // wenn die Vorschrift erfüllt wurde
        }

        /// <summary>
        /// String is the value type, matching the Bezeichnung property that the rule is bound to.
        /// </summary>
        public override Type ValueType
        {
            get { return typeof(System.String); }
        }
    }
}
