/*
 * Loads one therapist's account data from the database by therapist number, keeps it in memory and
 * writes changes back: the local login row, its soft deletion, the calendar links and the
 * migration state. The constructor joins the address, therapist, office, login and calendar-user
 * tables in one query and fills the inherited properties from it. Calendar creation, entry-code
 * saving, joining and migration-state changes each run in a transaction and, after a rollback,
 * turn any failure into a CalendarInitializeException. Every command uses the shared
 * AccessConnection, so that connection must be open before an instance is created.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using drametro.helper;

namespace drametro.scheduler.desktop
{
    internal class AccessUser : MainUserBase
    {
        #region Constructors

        /// <summary>
        /// A therapist number with no matching row leaves every property at its default. If the
        /// joins yield several rows, for example several calendar-user rows, the loop overwrites
        /// the properties with each one and the last row wins.
        /// </summary>
        public AccessUser(int mainTherapistNr)
        {
            MainTherapistNr = mainTherapistNr;
            using (var cmd = AccessConnection.DbConnection.CreateCommand())
            {
                // The reader indexes below depend on this column order, so adding or moving a
                // column means shifting those indexes.
                cmd.CommandText =
                    "SELECT a.Nachname, a.Vorname, t.User, t.[Guid], o.member, a.Hemail, a.HTel1" +
                    ", tau.drametro_user_name, tau.drametro_user_password, tau.created, tau.deleted" +
                    ", t.Einstellungen, t.Farbe" +
                    ", oc.request_code, tau.migrationState, t.RaumID " +
                    string.Format(
                        "FROM ({0} AS a INNER JOIN (({1} AS t LEFT JOIN {2} AS o ON t.ThpNr = o.ThpNr) LEFT JOIN {4} AS tau ON t.ThpNr = tau.ThpNr) ON a.AdressenNr = t.ThpNr) LEFT JOIN {3} AS oc ON t.ThpNr = oc.ThpNr ", 
                        AccessDBMinister.TABLE_MAIN_ADDRESS, AccessDBMinister.TABLE_MAIN_THERAPIST, AccessDBMinister.TABLE_MAIN_THV_OFFICE,                         AccessDBMinister.TABLE_ONLINE_CALENDAR_USER, AccessDBMinister.TABLE_DRAMETRO_USER) +
                    string.Format("WHERE t.ThpNr = {0}", mainTherapistNr);

                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Columns 0, 1, 2, 11 and 12 are read with GetString and no null check, so
                        // a null in any of them makes the read throw.
                        MainTherapistLastName = reader.GetString(0);                        // Nachname
                        MainTherapistFirstName = reader.GetString(1);                       // Vorname
                        MainTherapistUserName = reader.GetString(2);                        // Therapeuten.User
                        if (!reader.IsDBNull(3))
                        {
                            MainTherapistGuid = reader.GetGuid(3);                          // Therapeuten.Guid
                        }
                        if (!reader.IsDBNull(4))
                        {
                            ThvMemberId = reader.GetInt16(4);                               // thv-Office.Member
                        }
                        if (!reader.IsDBNull(5))
                        {
                            MainTherapistEmail = reader.GetString(5);                       // Adressen.Hemail
                        }
                        if (!reader.IsDBNull(6))
                        {
                            MainTherapistPhone = reader.GetString(6);                       // Adressen.HTel1
                        }

                        // The login columns come from a LEFT JOIN and are null when the therapist
                        // has no local login, so they go through the null-tolerant helpers instead
                        // of typed getters.
                        DRAMETROUserName = drametro.helper.String.IfNull(reader.GetValue(7), false);            // Therapeuten_drametro_user.drametro_user_name
                        DRAMETROUserPassword = drametro.helper.String.IfNull(reader.GetValue(8), false);        // Therapeuten_drametro_user.drametro_user_password
                        DRAMETROUserCreated = DateTimeHelper.SafeConvertToDateTime(reader.GetValue(9));     // Therapeuten_drametro_user.created
                        DRAMETROUserDeleted = DateTimeHelper.SafeConvertToDateTime(reader.GetValue(10));    // Therapeuten_drametro_user.deleted

                        pParseField_Einstellungen(reader.GetString(11));                    // Therapeuten.Einstellungen
                        pParseField_Farben(reader.GetString(12));                           // Therapeuten.Farbe
                        DRAMETROUserEntryCode = drametro.helper.String.IfNull(reader.GetValue(13), false);       // online_calendar_user.request_code
                        MigrationState = (MigrationState)Numeric.SafeConvertToInt32(reader.GetValue(14)); // Therapeuten_drametro_user.migrationState
                        DefaultRoomID = Numeric.SafeConvertToInt32(reader.GetValue(15));     // Therapeuten.RaumID
                    }
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// 16 = MainWorkTimeModel
        /// </summary>
        /// <param name="mainThpSettings"></param>
        private void pParseField_Einstellungen(string mainThpSettings)
        {
            // The settings are one string with fields separated by '‡', and field 16 holds the
            // work-time model. A string with fewer than 17 fields throws IndexOutOfRangeException,
            // and a non-numeric field throws from int.Parse.
            var parts = mainThpSettings.Split(new[] { '‡' });
            // Math.Max keeps the model at 1 or above: a stored "0" or "-2" becomes 1, while "3"
            // stays 3.
            MainWorkTimeModel = Math.Max(int.Parse(drametro.helper.String.IfNull(parts[16], "1", false)), 1);
        }

        /// <summary>
        /// BLAU
        /// GRÜN
        /// ROT
        /// SCHW
        /// GELB
        /// </summary>
        /// <param name="mainColorCode"></param>
        private void pParseField_Farben(string mainColorCode)
        {
            Color color;
            // Matching is exact and case-sensitive, so lowercase codes also take the default.
            switch (mainColorCode)
            {
                case "BLAU":
                    color = Color.MediumBlue;
                    break;
                case "GRÜN":
                    color = Color.Green;
                    break;
                case "ROT":
                    color = Color.DarkRed;
                    break;
                case "SCHW":
                    color = Color.Black;
                    break;
                case "GELB":
                    color = Color.Gold;
                    break;
                default:
                    // Wenn kein Wert ist: Blau
                    color = Color.MediumBlue;
                    break;
            }
            MainTherapistColor = color;
        }
        #endregion Constructors

        /// <summary>
        /// Gibt die Therapeuten-Nummer (TherapeutNR) des aktuellen Benutzers in der MDB zurück
        /// </summary>
        public int MainTherapistNr { get; private set; }
        /// <summary>
        /// Die gewählte Arbeitszeit-Anzeige
        /// </summary>
        public int MainWorkTimeModel { get; private set; }
        /// <summary>
        /// Die von dem Benutzer gewählte Farbe
        /// </summary>
        public Color MainTherapistColor { get; private set; }
        /// <summary>
        /// TherapeutNr == 1
        /// </summary>
        public override bool IsMainAdmin => MainTherapistNr == 1;
        /// <summary>
        /// TherapeutNr == 0
        /// </summary>
        public override bool IsMainSecretary => MainTherapistNr == 0;
        /// <summary>
        /// TherapeutNr > 0
        /// </summary>
        public override bool IsMainTherapist => MainTherapistNr > 0;

        /// <summary>
        /// Update external_ref -> online.therapist.login
        /// </summary>
        /// <param name="newGuid"></param>
        internal void UpdateMainTherapistGuid(Guid newGuid)
        {
            // A GUID is taken only when none is loaded yet, and an existing one is kept. Only the
            // in-memory property changes.
            if (!MainTherapistGuid.HasValue)
            {
                MainTherapistGuid = newGuid;
            }
        }

        // create local user
        public bool Update(string drametroUserName, string drametroUserPwd)
        {
            // An empty string is rejected the same way as null.
            if (string.IsNullOrEmpty(drametroUserName) || string.IsNullOrEmpty(drametroUserPwd))
            {
                throw new ArgumentNullException();
            }
            // username already exists
            if (DRAMETROUserExists)
            {
                // This returns true without writing, so an existing login keeps its stored name
                // and password even when different ones are passed.
                return true;
            }

            using (var updateCmd = AccessConnection.DbConnection.CreateCommand())
            {
                // Truncated once so the stored row and DRAMETROUserCreated hold the same time.
                var now = DateTimeHelper.Truncate(System.DateTime.Now);
                // The "?" placeholders are bound by position.
                updateCmd.CommandText = string.Format("INSERT INTO {0} (ThpNr, drametro_user_name, drametro_user_password, migrationState, created) VALUES (?, ?, ?, ?, ?)", AccessDBMinister.TABLE_DRAMETRO_USER);
                updateCmd.Parameters.Add(pParameter(updateCmd, MainTherapistNr));
                updateCmd.Parameters.Add(pParameter(updateCmd, drametroUserName));
                updateCmd.Parameters.Add(pParameter(updateCmd, drametroUserPwd));
                updateCmd.Parameters.Add(pParameter(updateCmd, IsMainSecretary ? -2 : 0)); // Setze migrationState bei Sekretärin auf -2 (nicht zu migrieren)
                updateCmd.Parameters.Add(pParameter(updateCmd, now));
                var pCount = updateCmd.ExecuteNonQuery();
                // The in-memory properties change only when the insert reports a row, so an insert
                // that affects nothing leaves the object as it was loaded.
                if (pCount > 0)
                {
                    this.DRAMETROUserName = drametroUserName;
                    this.DRAMETROUserPassword = drametroUserPwd;
                    this.DRAMETROUserCreated = now;
                }
                return pCount > 0;
            }
        }

        public void Delete() // setze deleted in tbl Therapeuten_drametro_user
        {
            // An already deleted login is left untouched, so the first deletion time stays stored.
            if (!this.DRAMETROUserIsDeleted)
            {
                using (var updateCmd = AccessConnection.DbConnection.CreateCommand())
                {
                    DateTime now = DateTimeHelper.Truncate(System.DateTime.Now);
                    // This sets the time on every login row of this therapist. With no row the
                    // count is 0 and DRAMETROUserDeleted stays unchanged.
                    updateCmd.CommandText = string.Format("UPDATE {0} SET deleted = ? WHERE ThpNr = {1}", AccessDBMinister.TABLE_DRAMETRO_USER, this.MainTherapistNr);
                    updateCmd.Parameters.Add(pParameter(updateCmd, now));
                    var pCount = updateCmd.ExecuteNonQuery();
                    if (pCount > 0)
                    {
                        this.DRAMETROUserDeleted = now;
                    }
                }
            }
        }

        /// <summary>
        /// Parameter of the connection's provider; the value's type decides how it is stored.
        /// </summary>
        private static IDbDataParameter pParameter(IDbCommand cmd, object value)
        {
            var parameter = cmd.CreateParameter();
            parameter.Value = value;
            return parameter;
        }

        protected internal override IEnumerable<CalendarDRAMETROUser> OnGetCalendarUsers()
        {
            // The reader is read to the end into a list, so it is closed before the method returns
            // and callers never hold an open query.
            var userList = new List<CalendarDRAMETROUser>();
            using (var cmd = AccessConnection.DbConnection.CreateCommand())
            {
                // The column order is the one the CalendarDRAMETROUser constructor reads by index.
                // Deleted calendars are left out, but deleted user links are not. The most
                // recently used comes first.
                cmd.CommandText =
                    "SELECT c.db_guid, c.db_password, c.display_name, c.created AS db_created, c.deleted AS db_deleted" +
                    ", u.id, u.role, u.user_guid, u.last_used, u.created AS user_created, u.deleted AS user_deleted " +
                    "FROM " + AccessDBMinister.TABLE_ONLINE_CALENDAR + " AS c INNER JOIN " + AccessDBMinister.TABLE_ONLINE_CALENDAR_USER + " AS u ON c.db_guid = u.db_guid " +
                    string.Format("WHERE c.deleted IS NULL AND u.ThpNr = {0} ", MainTherapistNr) +
                    "ORDER BY u.last_used DESC";

                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        userList.Add(new CalendarDRAMETROUser(reader));
                    }
                    reader.Close();
                }
            }
            return userList;
        }

        /// <summary>
        /// Stores a calendar created on the server together with this therapist's admin link to it;
        /// the calendar password is stored exactly as passed in.
        /// </summary>
        protected internal override void OnAddCalendarWithAdminUser(CreateCalendarReply ccR, string calendarEncryptionPassword)
        {
            // The count, the calendar write and the link insert share one transaction, so a
            // failure in any of them leaves neither the calendar nor the link behind.
            using (var transaction = AccessConnection.DbConnection.BeginTransaction())
            {
                try
                {
                    IDbDataParameter pTemp;
                    int cnt = 0;
                    using (var insertCmd = AccessConnection.DbConnection.CreateCommand())
                    {
                        // Providers such as OleDb refuse to run a command on a connection with a
                        // pending local transaction unless the command's Transaction is set, so
                        // each command here is enlisted.
                        insertCmd.Transaction = transaction;
                        insertCmd.CommandText = "SELECT Count(db_guid) FROM " + AccessDBMinister.TABLE_ONLINE_CALENDAR + " WHERE db_guid = ?";
                        pTemp = insertCmd.CreateParameter();
                        pTemp.Value = ccR.CalendarData.dbGuid;
                        insertCmd.Parameters.Add(pTemp);
                        // The count chooses the path: 0 inserts a new calendar row, and any other
                        // value updates the existing one.
                        cnt = (int)insertCmd.ExecuteScalar();
                    }

                    using (var insertCmd = AccessConnection.DbConnection.CreateCommand())
                    {
                        insertCmd.Transaction = transaction;
                        if (cnt == 0)
                        {
                            // For the insert the GUID is bound first, matching db_guid as the
                            // first column. The three shared parameters after it follow the same
                            // order in both statements.
                            insertCmd.CommandText = "INSERT INTO " + AccessDBMinister.TABLE_ONLINE_CALENDAR + " (db_guid, db_password, display_name, created) VALUES (?,?,?,?)";
                            pTemp = insertCmd.CreateParameter();
                            pTemp.Value = ccR.CalendarData.dbGuid;
                            insertCmd.Parameters.Add(pTemp);
                        }
                        else
                        {
                            // An existing calendar gets a new password, name and created time. The
                            // GUID added last (update only) fills the WHERE placeholder.
                            insertCmd.CommandText = "UPDATE " + AccessDBMinister.TABLE_ONLINE_CALENDAR + " SET db_password = ?, display_name = ?, created = ? WHERE db_guid = ?";
                        }
                        pTemp = insertCmd.CreateParameter();
                        pTemp.Value = calendarEncryptionPassword;
                        insertCmd.Parameters.Add(pTemp);
                        pTemp = insertCmd.CreateParameter();
                        pTemp.Value = ccR.CalendarData.displayName;
                        insertCmd.Parameters.Add(pTemp);
                        pTemp = insertCmd.CreateParameter();
                        pTemp.Value = DateTimeHelper.Truncate(System.DateTime.Now);
                        insertCmd.Parameters.Add(pTemp);
                        if (cnt != 0)
                        {
                            pTemp = insertCmd.CreateParameter();
                            pTemp.Value = ccR.CalendarData.dbGuid;
                            insertCmd.Parameters.Add(pTemp);
                        }
                        insertCmd.ExecuteNonQuery();
                    }
                    using (var insertCmd = AccessConnection.DbConnection.CreateCommand())
                    {
                        insertCmd.Transaction = transaction;
                        insertCmd.CommandText = "INSERT INTO " + AccessDBMinister.TABLE_ONLINE_CALENDAR_USER + " (ThpNr, db_guid, role, user_guid, created) VALUES (?,?,?,?,?)";
                        pTemp = insertCmd.CreateParameter();
                        pTemp.Value = this.MainTherapistNr;
                        insertCmd.Parameters.Add(pTemp);
                        pTemp = insertCmd.CreateParameter();
                        pTemp.Value = ccR.CalendarData.dbGuid;
                        insertCmd.Parameters.Add(pTemp);
                        pTemp = insertCmd.CreateParameter();
                        // The creator's link always gets the Admin role, stored as its integer
                        // value.
                        pTemp.Value = (int)CalendarUserRole.Admin;
                        insertCmd.Parameters.Add(pTemp);
                        pTemp = insertCmd.CreateParameter();
                        pTemp.Value = ccR.userGuid;
                        insertCmd.Parameters.Add(pTemp);
                        pTemp = insertCmd.CreateParameter();
                        pTemp.Value = DateTimeHelper.Truncate(System.DateTime.Now);                        
                        insertCmd.Parameters.Add(pTemp);
                        insertCmd.ExecuteNonQuery();
                    }
                    transaction.Commit(); // insert item
                }
                catch (Exception ex)
                {
                    transaction.Rollback();
                    // The caller sees a CalendarInitializeException carrying the original message.
                    throw new CalendarInitializeException(ex.Message);
                }
            }
        }

        protected internal override void OnSaveCalendarEntryCode(CreateCalendarEntryCodeReply calendarEntryCodeReply)
        {
            // reply initiated by AdminOrSecretary of Calendar!
            if (!this.DRAMETROUserExists)
            {
                throw new InvalidOperationException("No such user");
            }

            if (this.IsMainAdmin)
            {
                throw new InvalidOperationException("Admin user not allowed");
            }

            using (var transaction = AccessConnection.DbConnection.BeginTransaction())
            {
                try
                {
                    using (var insertCmd = AccessConnection.DbConnection.CreateCommand())
                    {
                        insertCmd.Transaction = transaction;
                        // The row holds the entry code but no db_guid. OnAddedUserToCalendar later
                        // fills in the GUID and clears the code.
                        insertCmd.CommandText = "INSERT INTO " + AccessDBMinister.TABLE_ONLINE_CALENDAR_USER + " (ThpNr, request_code, role, user_guid, created) VALUES (?,?,?,?,?)";
                        IDbDataParameter pTemp = insertCmd.CreateParameter();
                        pTemp.Value = this.MainTherapistNr;
                        insertCmd.Parameters.Add(pTemp);
                        pTemp = insertCmd.CreateParameter();
                        pTemp.Value = calendarEntryCodeReply.CalendarEntryCode;
                        insertCmd.Parameters.Add(pTemp);
                        pTemp = insertCmd.CreateParameter();
                        // Therapist number 0 joins as secretary, and every other allowed number
                        // joins as a plain user.
                        pTemp.Value = (int)(this.IsMainSecretary ? CalendarUserRole.Sekretär : CalendarUserRole.User);
                        insertCmd.Parameters.Add(pTemp);
                        pTemp = insertCmd.CreateParameter();
                        pTemp.Value = calendarEntryCodeReply.userGuid;
                        insertCmd.Parameters.Add(pTemp);
                        pTemp = insertCmd.CreateParameter();
                        pTemp.Value = DateTimeHelper.Truncate(System.DateTime.Now);
                        insertCmd.Parameters.Add(pTemp);
                        insertCmd.ExecuteNonQuery();
                    }
                    transaction.Commit();
                    // insert item
                    this.DRAMETROUserEntryCode = calendarEntryCodeReply.CalendarEntryCode;
                }
                catch (Exception ex)
                {
                    transaction.Rollback();
                    throw new CalendarInitializeException(ex.Message);
                }
            }
        }

        protected internal override void OnAddedUserToCalendar(Guid dbGuid, string calendarEntryCode)
        {
            using (var transaction = AccessConnection.DbConnection.BeginTransaction())
            {
                try
                {
                    using (var insertCmd = AccessConnection.DbConnection.CreateCommand())
                    {
                        insertCmd.Transaction = transaction;
                        // Every row with the given code is changed, whatever its therapist. If no
                        // row matches, nothing changes and no error is raised.
                        insertCmd.CommandText = "UPDATE " + AccessDBMinister.TABLE_ONLINE_CALENDAR_USER + " SET request_code = NULL, db_guid = ? WHERE request_code = ?";
                        var pTemp = insertCmd.CreateParameter();
                        pTemp.Value = dbGuid;
                        insertCmd.Parameters.Add(pTemp);
                        pTemp = insertCmd.CreateParameter();
                        pTemp.Value = calendarEntryCode;
                        insertCmd.Parameters.Add(pTemp);
                        insertCmd.ExecuteNonQuery();
                    }
                    transaction.Commit(); // insert item
                }
                catch (Exception ex)
                {
                    transaction.Rollback();
                    throw new CalendarInitializeException(ex.Message);
                }
            }
        }

        internal override void SetMigrationState(MigrationState migrationState)
        {
            using (var transaction = AccessConnection.DbConnection.BeginTransaction())
            {
                try
                {
                    using (var insertCmd = AccessConnection.DbConnection.CreateCommand())
                    {
                        insertCmd.Transaction = transaction;
                        // The enum's integer value and the therapist number are formatted straight
                        // into the statement; both are numbers.
                        insertCmd.CommandText = string.Format("UPDATE {0} SET migrationState = {1} WHERE ThpNr = {2}",
                            AccessDBMinister.TABLE_DRAMETRO_USER, (int)migrationState, this.MainTherapistNr);
                        insertCmd.ExecuteNonQuery();
                    }
                    transaction.Commit(); // insert item
                    // The property changes only after the commit, so on failure the rollback path
                    // leaves it as it was.
                    this.MigrationState = migrationState;
                }
                catch (Exception ex)
                {
                    transaction.Rollback();
                    throw new CalendarInitializeException(ex.Message);
                }
            }
        }

        public override int GetAppointmentCountToMigrate()
        {
            // Therapist number 0 returns 0 without asking the migrator.
            if (this.IsMainSecretary)
            {
                return 0;
            }

            return AccessSchedulerMigrator.GetMigrator(this).Count;
        }

        /// <summary>
        /// Only the therapist number is returned, e.g. "5" for therapist 5.
        /// </summary>
        public override string ToString() => MainTherapistNr.ToString();
    }
}
