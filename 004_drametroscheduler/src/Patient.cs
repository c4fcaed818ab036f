/*
 * Models a patient record owned by one creator therapist, with read and write rights taken from
 * that therapist. Records of one natural person under different therapists share a
 * NaturalPersonGuid, which BeforeInsert assigns on the first save. GetThisPatientForTherapist
 * resolves the record for another therapist, reusing one that exists or copying and saving a new
 * one. Personal fields read as empty without read permission and need write permission to set.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace drametro.scheduler {
    public class Patient : DbPatient, IPrintablePatient {
        public List<Appointment> Appointments => IsNewObject ? new List<Appointment>() : Appointment.SelectByPatientGuid(Guid.Value);

        public bool IsReadableByCurrentUser => IsPermissionTypeGrantedToCurrentUser(PermissionType.ReadOnly);

        public bool IsWritableByCurrentUser => IsPermissionTypeGrantedToCurrentUser(PermissionType.ReadWrite);

        public Therapist CreatorTherapist => Select<Therapist>(CreatorTherapistGuid, false);

        /// <summary>
        /// Unreadable patients yield an empty name, since both parts are blank and Trim removes the
        /// space.
        /// </summary>
        public override string Name => $"{LastName.ToUpper()} {FirstName}".Trim();

        public void CheckIsReadableByCurrentUser() {
            if (!IsReadableByCurrentUser) {
                throw new PermissionException(this, PermissionType.ReadOnly);
            }
        }

        public void CheckIsWritableByCurrentUser() {
            if (!IsWritableByCurrentUser) {
                throw new PermissionException(this, PermissionType.ReadWrite);
            }
        }

        /// <summary>
        /// Unsaved patients are always granted; saved ones defer to the creator therapist.
        /// </summary>
        private bool IsPermissionTypeGrantedToCurrentUser(PermissionType permissionType) {
            if (permissionType == PermissionType.None) {
                return true;
            } else if (IsNewObject) {
                return true;
            } else {
                return CreatorTherapist.IsPermissionTypeGrantedToCurrentUser(permissionType);
            }
        }

        public static List<Patient> SelectByTherapistGuid(Guid therapistGuid) => SelectByTherapistGuids(new Guid[] { therapistGuid });

        public static Patient SelectByTherapistGuidAndNaturalPersonGuid(Guid therapistGuid, Guid naturalPersonGuid) {
            return Select<Patient>($"t.{CreatorTherapistGuidField} = ? AND t.{NaturalPersonGuidField} = ?", therapistGuid, naturalPersonGuid).FirstOrDefault();
        }

        /// <summary>
        /// All records of one natural person, one per therapist.
        /// </summary>
        public static List<Patient> SelectByNaturalPersonGuid(Guid naturalPersonGuid) {
            return Select<Patient>($"t.{NaturalPersonGuidField} = ?", naturalPersonGuid);
        }

        public static List<Patient> SelectByTherapists(IEnumerable<Therapist> therapists) => SelectByTherapistGuids(therapists.Select(therapist => therapist.Guid.Value));

        public static List<Patient> SelectByTherapistGuids(IEnumerable<Guid> therapistGuids) {
            // Builds one placeholder per GUID, so three therapists give "IN (?, ?, ?)". The
            // sequence is enumerated twice, once to count and once as the argument.
            return Select<Patient>($"t.{CreatorTherapistGuidField} IN ({string.Join(", ", Enumerable.Repeat("?", therapistGuids.Count()))})", therapistGuids);
        }

        public Patient() { }

        public Patient(Guid creatorTherapistGuid, string firstName, string lastName) {
            CreatorTherapistGuid = creatorTherapistGuid;
            FirstName = firstName;
            LastName = lastName;
        }

        public Patient(Therapist creatorTherapist, string firstName, string lastName) : this(creatorTherapist.Guid.Value, firstName, lastName) { }

        /// <summary>
        /// Returns patients of every therapist the current user may read; SelectAllWritable does
        /// the same for writable therapists.
        /// </summary>
        public static List<Patient> SelectAllReadable() {
            return SelectByTherapists(Therapist.SelectAllReadable());
        }

        public static List<Patient> SelectAllWritable() {
            return SelectByTherapists(Therapist.SelectAllWritable());
        }

        /// <summary>
        /// Returns this record if the therapist already owns it. An unsaved patient gets an unsaved
        /// copy under the therapist. A saved one needs read permission on both sides and returns
        /// the therapist's existing record for the same natural person, or a newly saved copy.
        /// </summary>
        public Patient GetThisPatientForTherapist(Therapist therapist) {
            if (therapist.IsNewObject) throw new InvalidOperationException("The therapist hasn't been saved yet.");
            if (CreatorTherapistGuid == therapist.Guid.Value) {
                return this;
            } else {
                if (IsNewObject) {
                    var patient = new Patient();
                    patient.CopyPropertiesFrom(this);
                    patient.CreatorTherapistGuid = therapist.Guid.Value;
                    return patient;
                } else {
                    CheckIsReadableByCurrentUser();
                    therapist.CheckIsReadableByCurrentUser();
                    return SelectByTherapistGuidAndNaturalPersonGuid(therapist.Guid.Value, NaturalPersonGuid) ?? CopyThisPatientToTherapist(therapist);
                }
            }
        }

        /// <summary>
        /// Needs write permission on the target therapist; the copy keeps this NaturalPersonGuid
        /// and is saved immediately.
        /// </summary>
        private Patient CopyThisPatientToTherapist(Therapist therapist) {
            therapist.CheckIsWritableByCurrentUser();
            var patient = new Patient();
            patient.CopyPropertiesFrom(this);
            patient.CreatorTherapistGuid = therapist.Guid.Value;
            patient.NaturalPersonGuid = NaturalPersonGuid;
            patient.Save();
            return patient;
        }

        public override Guid CreatorTherapistGuid {
            get {
                return base.CreatorTherapistGuid;
            }
            set {
                // The creator can be set only before the first save and only to a therapist the
                // user may write; an unchanged value passes even on saved records.
                if (CreatorTherapistGuid != value) {
                    if (!IsNewObject) throw new InvalidOperationException($"The creator therapist GUID can't be changed after the object has already been saved.");
                    Therapist.Select<Therapist>(value, false).CheckIsWritableByCurrentUser();
                    base.CreatorTherapistGuid = value;
                }
            }
        }

        public override Guid NaturalPersonGuid {
            get {
                return base.NaturalPersonGuid;
            }
            set {
                // Fixed once saved, so every copy stays linked to the same person.
                if (NaturalPersonGuid != value) {
                    if (!IsNewObject) throw new InvalidOperationException($"The natural person GUID can't be changed after the object has already been saved.");
                    base.NaturalPersonGuid = value;
                }
            }
        }

        public override string FirstName {
            get {
                // Each personal field reads as empty without read permission and needs write
                // permission to set.
                return IsReadableByCurrentUser ? base.FirstName : string.Empty;
            }
            set {
                CheckIsWritableByCurrentUser();
                base.FirstName = value;
            }
        }

        public override string LastName {
            get {
                return IsReadableByCurrentUser ? base.LastName : string.Empty;
            }
            set {
                CheckIsWritableByCurrentUser();
                base.LastName = value;
            }
        }

        public override string Phone {
            get {
                return IsReadableByCurrentUser ? base.Phone : string.Empty;
            }
            set {
                CheckIsWritableByCurrentUser();
                base.Phone = value;
            }
        }

        public override string Email {
            get {
                return IsReadableByCurrentUser ? base.Email : string.Empty;
            }
            set {
                CheckIsWritableByCurrentUser();
                base.Email = value;
            }
        }

        protected override void BeforeInsert() {
            base.BeforeInsert();
            // A person's first record gets a fresh NaturalPersonGuid; copies already carry one and
            // keep it.
            if (!HasProperty(NaturalPersonGuidField)) {
                NaturalPersonGuid = System.Guid.NewGuid();
            }
        }
    }
}
