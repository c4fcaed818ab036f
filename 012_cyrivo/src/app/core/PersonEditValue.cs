/*
 * Wraps a person's key and display name as a read-only value, built from a key, a Patient or a
 * Person. A null, new or deleted source leaves the key at -1 and the name null. Equality and
 * hashing use only the key, so two values with the same key are equal whatever their names.
 */
using System;

namespace cyrivo.app.core
{
    public class PersonEditValue
    {
        /// <summary>
        /// Every public constructor chains here first, so an early return still leaves the key at
        /// -1, the same as Empty.
        /// </summary>
        private PersonEditValue()
        {
            Oid = -1;
        }

        public PersonEditValue(int personOid)
            : this()
        {
            Oid = personOid;
        }

        public PersonEditValue(Patient patient)
            : this()
        {
            if (patient == null || patient.IsNew || patient.IsDeleted)
                return;

            Oid = patient.Person.Oid;
            FullName = patient.Person.FullName;
        }

        public PersonEditValue(Person person)
            : this()
        {
            if (person == null || person.IsNew || person.IsDeleted)
                return;

            Oid = person.Oid;
            FullName = person.FullName;
        }

        public static PersonEditValue Empty
        {
            get { return new PersonEditValue(); }
        }

        public int Oid { get; private set; }

        public string FullName { get; private set; }

        public override bool Equals(object obj)
        {
            return Equals(obj as PersonEditValue);
        }

        public bool Equals(PersonEditValue obj)
        {
            if (obj == null)
            {
                return false;
            }
            return (obj.Oid == Oid);
        }

        public override int GetHashCode()
        {
            // Adds 493 to the key's hash; an int hashes to itself, so key 5 gives 498 and an empty
            // value gives 492.
            return unchecked(17 * 29) + Oid.GetHashCode();
        }

        public override string ToString()
        {
            return helper.String.IfNull(FullName);
        }
    }
}
