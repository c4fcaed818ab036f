/*
 * Defines persistent tasks that can be pinned to another saved object. Only the owner can later
 * reassign responsibility, edit the subject or due date, or delete the task. Typed property
 * classes such as Status, Betreff and FaelligAm supply defaults, editability and validation, and
 * the task constructor adds two warning rules. OnChanged keeps the reminder flag Erinnern and the
 * reminder time Datum in step and uses a re-entrancy flag to do so. Saving requires an owner, and
 * a saved task that is neither deleted nor invalidated is added to PinBoard.Task.TaskList.
 */
using DevExpress.Xpo;
using System;
using cyrivo.xpo;

namespace cyrivo.app.core
{
    #region TaskBase
    public abstract class Task : CYRIVOObject, ITaskLink
    {
        /// <summary>
        /// Empty until the first read of Guid, which then creates one. Loading replaces it with the
        /// stored value.
        /// </summary>
        private Guid _Guid = Guid.Empty;
        private Guid _Owner;
        private Guid _Zustaendig;
        /// <summary>
        /// -1 means not linked; the FK_Link setter ignores any value below 1.
        /// </summary>
        private int _FK_Link = -1;

        protected Task(Session session) : base(session) 
        {
            // Both rules are attached with Warning severity. Later Status and Erinnern changes
            // re-run them through InValidate.
            this.Property(nameof(FaelligAm)).AddValidation(nameof(ValidationTaskIsOverDue)).Severity = cyrivo.xpo.validation.ValidationSeverity.Warning;
            this.Property(nameof(Datum)).AddValidation(nameof(ValidationTaskReminderIsToLate)).Severity = cyrivo.xpo.validation.ValidationSeverity.Warning;
        }

        public static Task NewTask<T>() where T : Task => NewTask<T>(null);

        /// <summary>
        /// Creates T in the PinBoard task session and pins it to link. A null link leaves the task
        /// unlinked, and an unsaved link makes PinThis throw ArgumentException.
        /// </summary>
        public static Task NewTask<T>( XPObject link) where T : Task
        {
            var task = Factory.XPO.NewEO<T>(PinBoard.Task.Session);
            task.PinThis(link);
            return task;
        }

        [Persistent]
        public Guid Guid
        {
            get
            {
                if ( _Guid.Equals(Guid.Empty))
                {
                   _Guid = Guid.NewGuid();
                }
                return _Guid;
            }
            private set
            {
                // Outside loading every write is ignored, so only the persisted value can replace
                // the generated one.
                if (!IsLoading)
                {
                    return;
                }
                SetPropertyValue(nameof(Guid), ref _Guid, value);
            }
        }

        [Persistent, Size(255)]
        public string TypeName
        {
            get
            {
                return GetValue<string>(nameof(TypeName));
            }
            private set
            {
                SetValue<TypeName>(value);
            }
        }

        [Persistent]
        public int FK_Link
        {
            get { return this._FK_Link; }
            private set
            {
                if (value < 1)
                {
                    return;
                }

                SetPropertyValue(nameof(FK_Link), ref _FK_Link, value);
            }
        }

        [Size(255 )]
        public string LinkCaption
        {
            get
            {
                return GetValue<string>(nameof(LinkCaption));
            }
            set
            {
                SetValue<LinkCaption>(value);
            }
        }

        #region Sichtbarkeit
        /// <summary>
        /// Der Ersteller der Aufgabe
        /// </summary>
        public Guid Owner
        {
            get
            {
                return _Owner;
            }
            set
            {
                // Once the task is neither new nor loading, writes are dropped silently.
                if (!IsLoading && !IsNew)
                {
                    return; // Einmal gesetzt kann der Owner nicht mehr geändert werden
                }

                SetPropertyValue(nameof(Owner), ref _Owner, value);
            }
        }

        public Guid Zustaendig
        {
            get
            {
                return _Zustaendig;
            }
            set
            {
                if (!IsLoading && !IsNew)
                {
                    // The check applies only to saved tasks that are not loading; new or loading
                    // tasks accept any value.
                    if (!PinBoard.Task.Owner.Equals(this.Owner))
                    {
                        return; ; // Das setzen einer Person welche familär zuständig ist kann nur der Owner durchführen
                    }
                }

                SetPropertyValue(nameof(Zustaendig), ref _Zustaendig, value);
            }
        }
        #endregion

        #region Properties
        [Size(255)]
        public string Betreff
        {
            get
            {
                return GetValue<string>(nameof(Betreff));
            }
            set
            {
                SetValue<Betreff>(value);
            }
        }

        public DateTime? FaelligAm
        {
            get
            {
                return GetValue<DateTime?>(nameof(FaelligAm));
            }
            set
            {
                SetValue<FaelligAm>(value);
            }
        }

        public DateTime? Datum
        {
            get
            {
                return GetValue<DateTime?>(nameof(Datum));
            }
            set
            {
                SetValue<Datum>(value);
            }
        }

        /// <summary>
        /// Eine Erinnerung aktivieren
        /// </summary>
        public bool Erinnern
        {
            get
            {
                return GetValue<bool>(nameof(Erinnern));
            }
            set
            {
                SetValue<Erinnern>(value);
            }
        }

        public int? Status
        {
            get
            {
                return GetValue<int?>(nameof(Status));
            }
            set
            {
                SetValue<Status>(value);
            }
        }

        [Size(-1)]
        public string Inhalt
        {
            get
            {
                return GetValue<string>(nameof(Inhalt));
            }
            set
            {
                SetValue<Inhalt>(value);
            }
        }
        #endregion

        #region Business methods
        protected override void OnSaving()
        {
            Guid g = Guid.Empty;

            // Throwing before base.OnSaving stops the save of a task that has no owner.
            if (g.Equals(this.Owner))
            {
                throw new Exception("Owner nicht festgelegt");
            }

            base.OnSaving();
        }

        protected override void OnSaved()
        {
            base.OnSaved();
            // Deleted or invalidated tasks are not added to the shared task list.
            if (!IsDeleted && !IsInvalidated)
            {
                PinBoard.Task.TaskList.Add(this);
            }
        }


        public bool IsOwner => PinBoard.Task.Owner.Equals(this.Owner);

        /// <summary>
        /// Only the owner may delete. Betreff and FaelligAm use the same IsOwner test for editing.
        /// </summary>
        public override bool IsDeletable => IsOwner;
        #endregion

        #region Datum and Reminder synchronize handling
        /// <summary>
        /// True while the Datum branch adjusts values. If those writes raise OnChanged again, the
        /// nested call returns at the top.
        /// </summary>
        private bool _IsDatumInsideLoop;
        protected override void OnChanged(string propertyName, object oldValue, object newValue)
        {
            // Loading, deleted or invalidated objects skip the synchronisation, so reading from
            // the database does not rewrite Datum or Erinnern.
            if (_IsDatumInsideLoop || this.IsLoading || this.IsDeleted || this.IsInvalidated)
            {
                return;
            }

            // Reminder auf activ
            if( propertyName == nameof(this.Erinnern))
            {
                // Datum to set
                if (cyrivo.helper.Numeric.ConvertToBool(newValue))
                {
                    // A future FaelligAm becomes the reminder day, otherwise NextWorkDay of today.
                    // Adding 8 hours turns a due time of 00:00 into 08:00 and 14:00 into 22:00.
                    var rem = this.FaelligAm.HasValue && this.FaelligAm.HasValue && FaelligAm.Value > DateTime.Now 
                                ? this.FaelligAm.Value : cyrivo.helper.DateAndTime.NextWorkDay(DateTime.Today);

                    this.Datum = rem.AddHours(8);
                }

                // Validate datum, um die Reminder-Warnung zu aktualisieren
                Property(nameof(Datum)).InValidate();
            }
            else if( propertyName == nameof(this.Datum))
            {
                try
                {
                    _IsDatumInsideLoop = true;
                    var newDate = cyrivo.helper.DateAndTime.SafeConvertToDateTime(newValue);

                    // Wenn das neue Datum null oder MinValue ist, muss die Orginal eingabe gespeichert sein
                    if ( newValue == null || newDate.Equals(DateTime.MinValue))
                    {
                        Erinnern = false;
                    }
                    else
                    {
                        var oldDate = cyrivo.helper.DateAndTime.SafeConvertToDateTime(oldValue);

                        // Only a change of day adjusts the time, so edits within the same day keep
                        // the entered hour.
                        if (oldDate.Date != newDate.Date)
                        {
                            // Keeps the old hour on the new day: old 09:00 and a new day at 00:00
                            // give 09:00.
                            if (newDate.Hour != oldDate.Hour)
                            {
                                newDate = newDate.AddHours(-1 * newDate.Hour);
                                newDate = newDate.AddHours( oldDate.Hour);
                            }

                            // If the hour is still 0, for example because the old value was at
                            // midnight, 08:00 is used.
                            if (newDate.Hour == 0)
                            {
                                newDate = newDate.AddHours(8);
                            }

                            // Writes the adjusted time back, and the flag keeps this write from
                            // re-entering the branch.
                            this.Datum = newDate;
                        }

                        // base.OnChanged receives the adjusted value rather than the raw input.
                        newValue = newDate;

                        // The reminder stays on only for times after now, so a past Datum turns
                        // Erinnern off.
                        var einschalten = newDate > DateTime.Now;
                        Erinnern = einschalten;
                    }
                }
                finally
                {
                    // Reset in finally so that an exception from a helper cannot leave
                    // synchronisation disabled for this object.
                    _IsDatumInsideLoop = false;
                }
            }

            base.OnChanged(propertyName, oldValue, newValue);
        }


        /// <summary>
        /// Einen XPObject mit der Aufgabe verlinken
        /// </summary>
        /// <param name="link">XPObject, welches exisiert</param>
        protected void PinThis( XPObject link)
        {

            if (link == null)
            {
                return;
            }

            // An Oid below 1 marks an unsaved link, which cannot be stored in FK_Link.
            if (link.Oid < 1)
            {
                throw new ArgumentException("Der Link muss gespeichert sein");
            }

            this.TypeName = link.GetType().Name;
            this.FK_Link = link.Oid;
            // The caption combines the link's ToString text with the current user's name and the
            // local time of pinning.
            this.LinkCaption = $"{link}  (Erstellt von {zalvoro.t2t.UserMinister.T2T.CurrentUser.UserName} am {DateTime.Now})";
        }
        #endregion

        #region Validation
        class ValidationTaskIsOverDue : cyrivo.xpo.validation.ValidationBase
        {
            public override bool Validate(DateTime? value)
            {
                // Keine Exception bei MinValue, da MinValue nicht gespeichert ist, wird der Syncro übersprungen
                if (value == null || value.Equals(DateTime.MinValue))
                {
                    return true;
                }

                // Wenn Datum nicht überfällig ist, dies auch nicht melden
                if (value >= DateTime.Today)
                {
                    return true;
                }

                // With a Task parent, the result is true only when Status is Done, so a due date
                // before today with Status Open warns.
                var task = ParentPO.Parent as Task;

                // Ohne Parent auch raus
                if (task == null)
                {
                    return true;
                }

                // Wenn das Status nicht auf erledigt gesetzt ist, die Überfälligkeit melden
                return task.Status == (int)TaskState.Done;
            }

            public override string ErrorText { get => "Die Aufgabe ist überfällig."; set { } }

            public override Type ValueType => typeof(DateTime);
        }

        /// <summary>
        /// Warns when an active future reminder falls on a day after the due date.
        /// </summary>
        class ValidationTaskReminderIsToLate : cyrivo.xpo.validation.ValidationBase
        {
            public override bool Validate(DateTime? value)
            {
                // Keine Exception bei MinValue, da MinValue nicht gespeichert ist, wird der Syncro übersprungen
                if (value == null || value.Equals(DateTime.MinValue))
                {
                    return true;
                }

                // Erinnerungen in der Vergangenheit nicht melden
                if (value < DateTime.Now)
                {
                    return true;
                }

                var task = ParentPO.Parent as Task;

                // Ohne Parent auch raus
                if (task == null || task.FaelligAm == null || task.FaelligAm.Equals(DateTime.MinValue) || !task.Erinnern)
                {
                    return true;
                }

                // Compares FaelligAm, including its time, with the reminder's day at 00:00. A due
                // time of 00:00 with a reminder at 08:00 the same day passes, while a reminder on
                // the next day warns.
                return task.FaelligAm >= value.Value.Date;
            }

            public override string ErrorText { get => "Die Erinnerung kommt zu spät!\nDer Erinnerungszeitpunkt ist später als die Fälligkeit."; set { } }

            public override Type ValueType => typeof(DateTime);
        }
        #endregion
    }

    /// <summary>
    /// ParentTable mapping keeps this subclass's rows in the Task table, and the other Task
    /// subclasses below do the same.
    /// </summary>
    [DevExpress.Xpo.MapInheritance(MapInheritanceType.ParentTable)]
    public class TaskOnly : Task
    {
        protected TaskOnly(Session session) : base(session)
        {
        }
    }
    #endregion

    #region Task Properties
    public class Status : PropertyBaseEnum
    {
        protected Status()
        {

        }

        public override int? Value 
        { 
            get 
            {
                int? value = base.Value;
                // A missing stored value reads as Open, and writing null stores Open.
                if (value == null)
                {
                    value = (int)TaskState.Open;
                }
                return value;
            } 
            set 
            {
                if (value == null)
                {
                    value = (int)TaskState.Open;
                }

                // Writing the current value returns early, so no revalidation runs.
                if (value == Value)
                {
                    return;
                }

                base.Value = value;
                var po = Parent;
                if (po != null)
                {
                    // Re-runs the overdue rule on FaelligAm, which depends on Status being Done.
                    po["FaelligAm"].InValidate();
                }
                
            } 
        }
    }
    
    public class Betreff : PropertyBaseString
    {
        protected Betreff()
        {
            this.AddValidation(nameof(cyrivo.xpo.validation.ValidationStringNotEmpty)).ErrorText = "Ein Betreff muß angegeben werden!";
        }

        protected override bool IsEditable
        {
            get
            {
                // Without a Task parent the subject is editable; otherwise only on a new task or
                // for the task's owner.
                var aaObj = Parent as Task;
                if (aaObj == null)
                {
                    return true;
                }

                return aaObj.IsNew || aaObj.IsOwner;
            }
        }

    }

    public class FaelligAm : PropertyBaseDateTime
    {
        protected override bool IsEditable
        {
            get
            {
                // Same rule as Betreff: editable with no Task parent, on a new task, or for the
                // owner.
                var aaObj = Parent as Task;
                if (aaObj == null)
                {
                    return true;
                }

                return aaObj.IsNew || aaObj.IsOwner;
            }
        }
    }

    public class LinkCaption : PropertyBaseString
    {
        protected LinkCaption()
        {

        }
    }
    
    public class Erinnern : PropertyBaseBool
    {
        protected Erinnern()
        {

        }
    }
    #endregion

    #region TaskPerson
    /// <summary>
    /// Task variant mapped to the Task table with no members of its own.
    /// </summary>
    [DevExpress.Xpo.MapInheritance(MapInheritanceType.ParentTable)]
    public class TaskPerson : Task
    {
        protected TaskPerson(Session session) : base(session)
        {
        }
    }
    #endregion

    #region TaskSerie
    [DevExpress.Xpo.MapInheritance(MapInheritanceType.ParentTable)]
    public class TaskSerie : Task
    {
        protected TaskSerie(Session session) : base(session)
        {
        }
    }
    #endregion

    #region TaskBehandlung
    [DevExpress.Xpo.MapInheritance(MapInheritanceType.ParentTable)]
    public class TaskBehandlung : Task
    {
        protected TaskBehandlung(Session session) : base(session)
        {
        }
    }
    #endregion
}
