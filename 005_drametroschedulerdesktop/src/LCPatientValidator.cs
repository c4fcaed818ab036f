/*
 * Collects a new patient's names, phone and email, searches existing patients for possible
 * duplicates while the input changes, and creates the patient once the input is valid. Each setter
 * trims its value, writes it into an unsaved LCPatient in its own session and rebuilds the filter
 * of a patient data view; PatientExists reads that view's row count. Listeners hear
 * PatientValidatorChanged when the filter text changes, may approve a forced save through
 * NewPatientForceSave, and receive the new Oid through NewPatientCreated. After a successful
 * CreatePatient the validator resets to a fresh patient for the next entry.
 */
using drametro.helper.list;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using System;
using System.Linq;
using drametro.helper;

namespace drametro.scheduler.desktop
{
    using Session = DevExpress.Xpo.Session;
    /// <summary>
    /// Gemeint ist hier Therapeuten- bzw. Patienten-bezogen 
    /// und nicht resourcenbezogen
    /// </summary>
    internal sealed class LCPatientValidator : IDisposable
    {
        /// <summary>
        /// This is the patient being edited; Reset replaces it, and it counts as created once it
        /// has a positive Oid.
        /// </summary>
        LCPatient _Patient;
        /// <summary>
        /// Patient view whose filter is rebuilt from the current input; its Count decides
        /// PatientExists.
        /// </summary>
        XPDataView _XPDataView;

        PatientValidatorChanged _PatientValidatorChangedHandler;
        PatientValidatorForceSave _PatientValidatorForceSaveHandler;
        PatientValidatorNewPatientCreated _NewPatientCreatedHandler;

        /// <summary>
        /// Therapist Guid applied to each patient started by Reset; it is null when none or an
        /// empty Guid was passed.
        /// </summary>
        Guid? _CreatorTherapistGuid = null;

        bool _Disposed = false;

        public LCPatientValidator(Guid? creatorTherapistGuid = null)
        {
            // An empty Guid is treated like null, so Reset leaves the patient's
            // CreatorTherapistGuid unassigned.
            _CreatorTherapistGuid = ((creatorTherapistGuid == null ||
                               creatorTherapistGuid.Equals(Guid.Empty))) ? null : creatorTherapistGuid;
            Reset();
        }
        /// <summary>
        /// Drops the references to the view and the patient; a second call does nothing.
        /// </summary>
        public void Dispose()
        {
            if (!_Disposed)
            {
                try
                {
                    if (_XPDataView != null)
                    {
                        _XPDataView = null;
                    }
                    _Patient = null;
                }
                finally
                {
                    _Disposed = true;
                }
            }
        }
        /// <summary>
        /// Creates the view for the creator therapist and applies the current input as its filter
        /// straight away.
        /// </summary>
        private void pSetDataView()
        {
            _XPDataView = LCPatientView.NewDataView(_CreatorTherapistGuid);
            pRefreshFilter();
        }

        public Guid CreatorTherapistGuid
        {
            get
            {
                return _Patient.CreatorTherapistGuid;
            }
            set
            {
                // Every setter calls pGuardException first, so once the patient has been saved,
                // further edits throw until Reset.
                pGuardException();
                if (_Patient.CreatorTherapistGuid == value)
                    return;
                _Patient.CreatorTherapistGuid = value;
            }
        }
        /// <summary>
        /// Starts a fresh patient in a new Session with a new view, dropping all input.
        /// CreatePatient calls this after saving, so the validator is ready for the next person.
        /// </summary>
        public void Reset()
        {
            _Patient = new LCPatient(new Session());
            if (_CreatorTherapistGuid != null)
                _Patient.CreatorTherapistGuid = _CreatorTherapistGuid.Value;
            pSetDataView();
        }

        public string LastName
        {
            set
            {
                pGuardException();
                // Trimming happens before the comparison, so adding only leading or trailing
                // spaces changes nothing and raises no event.
                pTrimInputValue(ref value);
                if (_Patient.LastName == value)
                    return;
                _Patient.LastName = value;
                // Only a real change rebuilds the filter, which may then raise
                // PatientValidatorChanged.
                pRefreshFilter();
            }
            get
            {
                return _Patient.LastName;
            }
        }

        private void pTrimInputValue(ref string value)
        {
            if (value != null)
                value = value.Trim();
        }

        public string FirstName
        {
            set
            {
                pGuardException();
                pTrimInputValue(ref value);
                if (_Patient.FirstName == value)
                    return;
                _Patient.FirstName = value;
                pRefreshFilter();
            }
            get
            {
                return _Patient.FirstName;
            }
        }

        public string Phone
        {
            set
            {
                pGuardException();
                pTrimInputValue(ref value);
                if (_Patient.Phone == value)
                    return;
                _Patient.Phone = value;
                pRefreshFilter();
            }
            get
            {
                return _Patient.Phone;
            }
        }

        public string Email
        {
            set
            {
                pGuardException();
                pTrimInputValue(ref value);
                if (_Patient.Email == value)
                    return;
                _Patient.Email = value;
                pRefreshFilter();
            }
            get
            {
                return _Patient.Email;
            }
        }

        /// <summary>
        /// Rejects edits to a patient that already has an Oid, that is, one that was saved and not
        /// reset.
        /// </summary>
        private void pGuardException()
        {
            if (PatientCreated == true)
                throw new PatientValidatorException("Person existiert bereits!");
        }

        /// <summary>
        /// Builds the duplicate search from the input: the last-name and first-name terms are
        /// joined with AND, then the phone and email terms are each added with OR. AND binds
        /// tighter, so last name L, first name F and phone P give (LastName = L AND FirstName = F)
        /// OR Phone = P.
        /// </summary>
        private void pRefreshFilter()
        {
            string oldFilterString = _XPDataView.FilterString;

            JoinList<string> conditions1 = new JoinList<string>();
            JoinList<string> conditions2 = new JoinList<string>();

            string tmp = _Patient.LastName.IfNull(false);
            if (!string.IsNullOrEmpty(tmp))
                conditions1.Add(CriteriaOperator.Parse("LastName == ?", tmp).ToString());

            tmp = _Patient.FirstName.IfNull(false);
            if (!string.IsNullOrEmpty(tmp))
                conditions1.Add(CriteriaOperator.Parse("FirstName == ?", tmp).ToString());

            if (!string.IsNullOrEmpty(Phone))
                conditions2.Add(CriteriaOperator.Parse("Phone == ?", Phone.IfNull(false)).ToString());

            if (!string.IsNullOrEmpty(Email))
                conditions2.Add(CriteriaOperator.Parse("Email == ?", Email.IfNull(false)).ToString());

            // Phone and email terms are appended only when at least one name term exists. So phone
            // or email alone give an empty filter string, which HasFilterCriteria reports as
            // false.
            _XPDataView.FilterString = conditions1.Join(" AND ") + ((conditions1.Count > 0 && conditions2.Count > 0) ? " OR " + conditions2.Join(" OR ") : string.Empty);

            // Listeners are told only when the filter text differs; the event carries the
            // patient's validity and error text.
            if (oldFilterString != _XPDataView.FilterString)
                pRaisePatientValidatorChanged(ValidProperties, _Patient.ErrorInformation);
        }

        /// <summary>
        /// A saved patient counts as existing even when the view has no match.
        /// </summary>
        public bool PatientExists
        {
            get
            {
                return _XPDataView.Count > 0 || PatientCreated;
            }
        }

        public bool ValidProperties
        {
            get
            {
                return _Patient.IsValid;
            }
        }

        public bool ValidFirstName
        {
            get
            {
                return _Patient.IsValidFirstName;
            }
        }

        public bool ValidLastName
        {
            get
            {
                return _Patient.IsValidLastName;
            }
        }

        /// <summary>
        /// This is false exactly while both name fields are empty, because only the name terms can
        /// start the filter text.
        /// </summary>
        public bool HasFilterCriteria
        {
            get
            {
                return !string.IsNullOrEmpty(_XPDataView.FilterString);
            }
        }

        /// <summary>
        /// CreatePatient requires this unless forced: the view must have no match and the patient
        /// data must be valid.
        /// </summary>
        public bool CanBeNew
        {
            get
            {
                return !PatientExists && ValidProperties;
            }
        }

        public bool PatientCreated
        {
            get
            {
                return _Patient.Oid > 0;
            }
        }

        public int Oid
        {
            get
            {
                return _Patient.Oid;
            }
        }

        /// <summary>
        /// Checks run in order: validity (skipped when forced), a non-empty creator therapist, not
        /// already saved, then a duplicate check that a listener may override. After Save, a
        /// positive Oid counts as success, the validator resets and NewPatientCreated receives the
        /// saved Oid.
        /// </summary>
        public void CreatePatient(bool force = false)
        {
            if (!force && !CanBeNew)
                throw new PatientValidatorException("Invalide Daten!");
            // Even a forced creation needs a creator therapist; an empty Guid throws.
            if (CreatorTherapistGuid.Equals(Guid.Empty))
                throw new PatientValidatorException("Der zuständige Therapeut muss angegeben werden.");

            pGuardException();

            if (!force && pPatientReallyExists())
            {
                if (!pRaisePatientValidatorForceSave())
                    throw new PatientValidatorException("Eine Person mit identischen Daten wurde bereits erfasst!");
            }
            _Patient.Save();
            if (PatientCreated)
            {
                // The Oid is read before Reset, because Reset replaces _Patient with a fresh
                // unsaved patient.
                int newOid = _Patient.Oid;
                Reset();
                pRaiseNewPatientCreated(newOid);
            }
            else
            {
                // Without an Oid after Save, the call fails and the entered data is kept for
                // another attempt.
                throw new PatientValidatorException("Problem beim Speichern der Cache-Daten");
            }
        }

        private bool pPatientReallyExists()
        {
            return false;
        }
        /// <summary>
        /// Explicit add/remove accessors store handlers in private delegate fields, which the
        /// pRaise methods invoke directly.
        /// </summary>
        public event PatientValidatorChanged PatientValidatorChanged
        {
            add
            {
                _PatientValidatorChangedHandler += value;
            }
            remove
            {
                _PatientValidatorChangedHandler -= value;
            }
        }

        /// <summary>
        /// Does nothing when there are no subscribers.
        /// </summary>
        private void pRaisePatientValidatorChanged(bool validProperties, string errorInformation = null)
        {
            if (_PatientValidatorChangedHandler != null)
                _PatientValidatorChangedHandler(new PatientValidatorChangedEventArgs(validProperties, errorInformation));
        }

        public event PatientValidatorForceSave NewPatientForceSave
        {
            add
            {
                _PatientValidatorForceSaveHandler += value;
            }
            remove
            {
                _PatientValidatorForceSaveHandler -= value;
            }
        }
        /// <summary>
        /// With no subscriber, Force stays false and the save is refused; a handler approves by
        /// setting Force on the shared args.
        /// </summary>
        private bool pRaisePatientValidatorForceSave()
        {
            NewPatientForceSaveEventArgs e = new NewPatientForceSaveEventArgs();
            if (_PatientValidatorForceSaveHandler != null)
                _PatientValidatorForceSaveHandler(e);

            return e.Force;
        }

        public event PatientValidatorNewPatientCreated NewPatientCreated
        {
            add
            {
                _NewPatientCreatedHandler += value;
            }
            remove
            {
                _NewPatientCreatedHandler -= value;
            }
        }
        private void pRaiseNewPatientCreated(int oid)
        {
            if (_NewPatientCreatedHandler != null)
                _NewPatientCreatedHandler(new NewPatientCreatedEventArgs(oid));
        }
    }

    /// <summary>
    /// Carries the patient's validity and error text at the moment the filter changed.
    /// </summary>
    internal class PatientValidatorChangedEventArgs : EventArgs
    {
        internal readonly bool ValidProperties;
        internal readonly string ErrorInformation;
        public PatientValidatorChangedEventArgs(bool validProperties, string errorInformation = null)
        {
            ValidProperties = validProperties;
            ErrorInformation = errorInformation;
        }
    }

    /// <summary>
    /// Handlers set Force to true to allow saving despite a duplicate; it starts as false.
    /// </summary>
    internal class NewPatientForceSaveEventArgs : EventArgs
    {
        public bool Force;

        public NewPatientForceSaveEventArgs()
        {
        }
    }

    /// <summary>
    /// Carries the Oid of the patient just saved; the validator has already reset when this event
    /// is raised.
    /// </summary>
    internal class NewPatientCreatedEventArgs : EventArgs
    {
        public readonly int Oid;

        public NewPatientCreatedEventArgs(int oid)
        {
            Oid = oid;
        }
    }
}
