/*
 * Holds one patient's identifiers, last-change time and contact details as plain public fields,
 * with no behaviour.
 */
using System;

namespace drametro.scheduler.sync
{
    class Patient
    {
        public Int32 LocalId;

        public Guid PatientGuid;
        public Guid PersonGuid;
        public Guid TherapistGuid;

        public DateTime LastModified;

        public string FirstName;
        public string LastName;
        public string Phone;
        public string Email;
    }
}
