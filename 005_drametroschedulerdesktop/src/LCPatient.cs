/*
 * Persists one patient record through XPO and gates its name and contact fields by the current
 * calendar user's permission on the therapist who created the record. Identity values are assigned
 * once. Guid and NaturalPersonGuid only ever change away from Guid.Empty, and CreatorTherapistGuid
 * can only change while the record is unsaved. GetThisPatientForTherapist hands out the record a
 * given therapist should use: this object, an existing copy found by natural person, or a fresh
 * copy checked for permission. OnSaving requires a creator therapist and generates the missing
 * identity guids for new records before the base save runs.
 */
using System;

using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;
using DevExpress.Xpo.DB;
using drametro.helper;
using drametro.helper.list;

namespace drametro.scheduler.desktop
{
   using Session = DevExpress.Xpo.Session;
   /// <summary>
   /// Composite database index over last name, first name and phone, in that order.
   /// </summary>
   [Indices("LastName;FirstName;Phone")]
   internal class LCPatient : XPObject, IPrintablePatient      
   {
      #region Associations
      [Association("LCPatient_LCAppointment", UseAssociationNameAsIntermediateTableName=true)]
      public XPCollection<LCAppointment> LCAppointments
      {
         get 
         { 
            XPCollection<LCAppointment> keys = GetCollection<LCAppointment>("LCAppointments");
            // Sorting is added only when the collection has none yet, so repeated reads of this
            // property do not keep appending the same sort properties; appointments come out
            // grouped by therapist, then by start time.
            if (keys.Sorting.Count == 0)
            {
               keys.Sorting.Add(new SortProperty("TherapistOid", SortingDirection.Ascending));
               keys.Sorting.Add(new SortProperty("Start", SortingDirection.Ascending));
            }
            return keys; 
         }
      }
      #endregion
      
      #region Private Fields
      private string _LastName;
      private string _FirstName;
      private string _Phone;
      private string _Email;
      /// <summary>
      /// Guid.Empty marks these identity values as not yet assigned, which the setters and OnSaving
      /// rely on.
      /// </summary>
      private Guid _Guid = Guid.Empty;
      private Guid _CreatorTherapistGuid = Guid.Empty;
      private Guid _NaturalPersonGuid = Guid.Empty;
      private AppointmentSequencer _AppointmentSequencer;
      /// <summary>
      /// Field initializers only give newly constructed objects their timestamps; ChangedOn is
      /// restamped in OnSaving.
      /// </summary>
      private DateTime _CreatedOn = DateTime.Now;
      private DateTime _ChangedOn = DateTime.Now;
      #endregion

      #region Persistent Fields
      public LCPatient(UnitOfWork session)
         : base(session)
      {
      }
      internal LCPatient(Session session) : base(session) { }
      public Guid Guid
      {
         get => _Guid;
         set
         {
            // While XPO is loading, the stored value is restored without checks; otherwise an
            // empty value is ignored and an already assigned Guid is never replaced.
            if (!this.IsLoading)
            {
               // Wenn ein Wert zugeweisen werden soll
               if (value.Equals(Guid.Empty))
                  return;
               // Wenn der Wert schon vorher gesetzt wurde
               if (!_Guid.Equals(Guid.Empty))
                  return;
            }
            SetPropertyValue("Guid", ref _Guid, value);
         }
      }
      public Guid CreatorTherapistGuid
      {
         get => _CreatorTherapistGuid;

         set
         {
            // This check reads the creator it is about to replace: with an empty creator every
            // user may write, so the first assignment passes, but a later change on an unsaved
            // record needs write permission for the therapist currently set.
            if (!this.IsLoading)
            {
               // Wenn der Patient noch nicht gespeichert ist (Oid < 1), wird ihm eine Zugriffsberechtigung für den Nutzer festgelegt
               if (this.Oid > 0)
                  return;

               // Es ist noch kein bestehender Patient und der aktuelle Nutzer berechtigt.
               if (!this.IsWritableByCurrentUser)
                  return;
            }
            SetPropertyValue("CreatorTherapistGuid", ref _CreatorTherapistGuid, value);
         }
      }
      public LCTherapist CreatorTherapist
      {
         get
         {
            // Resolved from the resource cache on every access; nothing is stored on the patient.
            LCTherapist tr = LCDBMinister.LCResources.GetLCTherapist(this.CreatorTherapistGuid);
            return tr;
         }
      }
      public Guid NaturalPersonGuid
      {
         get => _NaturalPersonGuid;
         set
         {
            if (!IsLoading)
            {
               // Same gating as CreatorTherapistGuid: outside loading, only unsaved records the
               // current user may write can take a value.
               if (Oid > 0) return;
               if (!IsWritableByCurrentUser) return;
            }
            // This check also applies during loading, so once a natural person is set nothing
            // replaces it.
            if (_NaturalPersonGuid.Equals(Guid.Empty)) // Naturalperson darf nicht verändert werden kann nur einmal von Null gewechselt werden.
               SetPropertyValue("NaturalPersonGuid", ref _NaturalPersonGuid, value);
         }
      }
      public string LastName
      {
         // A user without read permission gets an empty string rather than the stored name, so
         // Name, IsValid and ErrorInformation treat hidden patients as having empty names.
         get => IsReadableByCurrentUser ? helper.String.IfNull(_LastName, true) : string.Empty;
         set
         {
            if (!IsLoading)
            {
               if (!IsWritableByCurrentUser)
                  return;
            }
            // Input is trimmed before storing; null is passed through unchanged.
            if (value != null) value = value.Trim();
            SetPropertyValue("LastName", ref _LastName, value);
         }
      }
      public string FirstName
      {
         get => IsReadableByCurrentUser ? helper.String.IfNull(_FirstName, true) : string.Empty;
         set
         {
            if (!IsLoading)
            {
               if (!IsWritableByCurrentUser)
                  return;
            }
            if (value != null) value = value.Trim();
            SetPropertyValue("FirstName", ref _FirstName, value);
         }
      }
     
      public string Name
      {
         // Example: last name "Smith" and first name "Ann" give "SMITH Ann"; if both are empty the
         // format yields a single space, which Trim removes.
         get => string.Format("{0} {1}", this.LastName.ToUpper(), this.FirstName).Trim();
      }
      public string Phone
      {
         get => IsReadableByCurrentUser ? helper.String.IfNull(_Phone, false) : string.Empty;
         set
         {
            if (!IsLoading)
            {
               if (!IsWritableByCurrentUser)
                  return;
            }
            if (value != null) value = value.Trim();
            SetPropertyValue("Phone", ref _Phone, value);
         }
      }
      public string Email
      {
         get => IsReadableByCurrentUser ? helper.String.IfNull(_Email, false) : string.Empty;
         set
         {
            if (!IsLoading)
            {
               if (!IsWritableByCurrentUser)
                  return;
            }
            if (value != null) value = value.Trim();
            SetPropertyValue("Email", ref _Email, value);
         }
      }


      #endregion

      #region Internal Routines
      internal static LCPatient SelectByTherapistGuidAndNaturalPersonGuid(Guid therapistGuid, Guid naturalPersonGuid)
      {
         // Looks for the record the target therapist owns for the same natural person; XPO
         // FindObject returns null when nothing matches.
         return LCDBConnection.GlobalSession.FindObject<LCPatient>(
            CriteriaOperator.And(
               new BinaryOperator("CreatorTherapistGuid", therapistGuid),
               new BinaryOperator("NaturalPersonGuid", naturalPersonGuid)
            )
         );
      }
      /// <summary>
      /// Returns the patient record the given therapist should work with, possibly this object
      /// itself.
      /// </summary>
      internal LCPatient GetThisPatientForTherapist(Guid therapistGuid)
      {
         if (this.CreatorTherapistGuid == therapistGuid)
         { // CreatorTherapistGuid = NULL passt hier nicht rein!
            return this;
         }
         else if (this.Oid < 1)
         { // Wenn vorher erstellte nicht gespeicherte Patient genutzt wird, sich selber den Therapeuten zuweisen (z.b. erste Nutzung eines Importes in diesem Mandanten)
            // Passes the setter because the record is unsaved; if the current user lacks write
            // permission on an existing creator, the setter ignores the assignment and this object
            // is still returned.
            this.CreatorTherapistGuid = therapistGuid;
            return this;
         } 
         else
         { // Ansonsten
            // An existing saved copy for the same natural person wins; a new copy is created only
            // when none exists.
            return
               LCPatient.SelectByTherapistGuidAndNaturalPersonGuid(therapistGuid, this.NaturalPersonGuid)
               ?? this.pCopyThisPatientToTherapist(therapistGuid);
         }
      }
      /// <summary>
      /// Builds an unsaved copy of this patient owned by another therapist in the same session;
      /// nothing is committed here.
      /// </summary>
      private LCPatient pCopyThisPatientToTherapist(Guid therapistGuid)
      {
         // Prüfung, ob aktueller Nutzer berechtigt darf, die Personendaten zu teilen
         if (!LCSession.CurrentSession.CalendarUser.IsPermissionTypeGranted(therapistGuid, PermissionType.Write))
         {
            throw new UnauthorizedAccessException("The current user has no permission to create a new patient for the given therapist.");
         }
         // Prüfung, ob die persönlichen Daten rausgegeben werden dürfen
         if (!this.CreatorTherapist.IsPermissionTypeGranted(LCDBMinister.LCResources.GetLCTherapist(therapistGuid).UserGuid, PermissionType.Read)) 
         {
            throw new UnauthorizedAccessException("The given target therapist has no permission to create a new patient with this data.");
         }
         // Eigentliche Erstellung des neuen Patienten
         LCPatient copiedPatient = new LCPatient(base.Session)
         {
            CreatorTherapistGuid = therapistGuid,
            NaturalPersonGuid = this._NaturalPersonGuid,
            FirstName = this._FirstName,
            LastName = this._LastName,
            Phone = this._Phone,
            Email = this._Email
         };
         return copiedPatient;
      }
      #endregion

      #region Permission management for current Calendaruser
      /// <summary>
      /// Also true while LCDBMinister.IsCommitting is set, so during a commit the getters return
      /// the stored values instead of empty strings.
      /// </summary>
      public bool IsReadableByCurrentUser => LCDBMinister.IsCommitting || pIsPermissionTypeGrantedToCurrentUser(PermissionType.Read);
      public bool IsWritableByCurrentUser => pIsPermissionTypeGrantedToCurrentUser(PermissionType.Write);

      private bool pIsPermissionTypeGrantedToCurrentUser(PermissionType permissionType)
      {
        // Die Abfrage prüft das Berechtigungslevel des aktuellen Nutzers für den Therapeut des Patientendatensatzes
        if (Guid.Empty.Equals(this.CreatorTherapistGuid)) return true;
        return LCSession.CurrentSession.CalendarUser.IsPermissionTypeGranted(this.CreatorTherapistGuid, permissionType);
      }
      #endregion

      public AppointmentSequencer AppointmentSequencer
      {
         get {
            // Created lazily on first access and cached for the lifetime of this object; it is not
            // persisted.
            if (_AppointmentSequencer == null)
               _AppointmentSequencer = new AppointmentSequencer(this);
            return _AppointmentSequencer;
         }
      }

      internal int GetOrder(LCAppointment appointment)
      {
         return this.AppointmentSequencer.GetOrder(appointment);
      }

      [Persistent()]
      public DateTime CreatedOn
      {
         get => _CreatedOn;
         private set => _CreatedOn = value;
      }

      [Persistent()]
      public DateTime ChangedOn
      {
         get => _ChangedOn;
         private set => _ChangedOn = value;
      }

      public bool IsValid
      {
         get {
            // The regex helpers accept empty names, so emptiness is checked separately here; a
            // patient the user cannot read is therefore never valid.
            return this.LastName.Length > 0 && this.FirstName.Length > 0 && pIsValidHumanFirstName() && pIsValidHumanLastName();
         }
      }
      public bool IsValidFirstName
      {
         get { return FirstName.Length > 0 && pIsValidHumanFirstName(); }
      }
      public bool IsValidLastName
      {
         get { return LastName.Length > 0 && pIsValidHumanLastName(); }
      }

      public string ErrorInformation
      {
         get
         {
            // Collects one message per failed check, so a patient can report several problems at
            // once, joined by line breaks.
            JoinList<string> errInfo = new JoinList<string>();
            if (LastName.Length == 0)
               errInfo.Add("Der Familienname darf nicht leer sein.");
            if (FirstName.Length == 0)
               errInfo.Add("Der Vorname darf nicht leer sein.");
            if (!pIsValidHumanFirstName())
               errInfo.Add("Der Vorame darf keine Zahlen oder Sonderzeichen enthalten.");
            if (!pIsValidHumanLastName())
               errInfo.Add("Der Familienname darf keine Zahlen oder Sonderzeichen enthalten.");
            return errInfo.Join(Environment.NewLine);
         }
      }
      private bool pIsValidHumanFirstName()
      {
         if (string.IsNullOrEmpty(this.FirstName))
            return true;
         // Accepts spaces, ASCII letters, apostrophes, hyphens and characters from U+00C0 to
         // U+01FF. For example, "Anne-Marie" matches and "Ann2" does not.
         System.Text.RegularExpressions.Regex regexNameCheck =
            new System.Text.RegularExpressions.Regex(@"^([ \u00c0-\u01ffa-zA-Z'\-])+$");
         return regexNameCheck.IsMatch(this.FirstName);
      }
      private bool pIsValidHumanLastName()
      {
         if (string.IsNullOrEmpty(this.LastName))
            return true;
         System.Text.RegularExpressions.Regex regexNameCheck =
            new System.Text.RegularExpressions.Regex(@"^([ \u00c0-\u01ffa-zA-Z'\-])+$");
         return regexNameCheck.IsMatch(this.LastName);
      }

      /// <summary>
      /// Deleted objects skip all checks; a missing creator therapist throws and aborts the save.
      /// </summary>
      protected override void OnSaving()
      {
         if (this.IsDeleted)
            return;
         if (this.CreatorTherapistGuid.Equals(Guid.Empty))
            throw new InvalidOperationException("Der zuständige Therapeut muss angegeben werden.");
         if (this.Oid < 1) // wenn neu, wird Guids erzeugt.
         {
            // The Guid setter keeps an already assigned value, so a repeated OnSaving before an
            // Oid exists does not change the identity.
            this.Guid = Guid.NewGuid();
            // A natural person is generated only when none was given, so copies made for other
            // therapists keep sharing their source's natural person.
            if (Guid.Empty.Equals(this.NaturalPersonGuid))
               this.NaturalPersonGuid = Guid.NewGuid();
         }
         // Stamped on every save, including updates; CreatedOn is left alone.
         this.ChangedOn = DateTime.Now;
         base.OnSaving();
      }
      public override string ToString()
      {
         return this.Name;
      }
   }
}
