/*
 * Copies one therapist's data from the local Access database into the scheduler database, which is
 * named after the first calendar user's DB guid. The new server guids are written back into the
 * Access tables so that later runs can recognise rows already migrated. GetMigrator keeps a single
 * instance; MigrateDataToOnlineScheduler then logs in with the given role. For therapists it
 * migrates the therapist and rooms, then permissions, then patients and optionally appointments; a
 * secretary only gets permissions. Access rows are read into the nested AccessPatient, AccessAppmt
 * and AccessWorkTimeModel types, and only records dated on or after TIMELIMIT are taken. Every
 * local command uses the static _AccessTransaction, which is reset after each run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

using drametro.helper.list;

namespace drametro.scheduler.desktop
{
    /// <summary>
    /// Updates the local AccessScheduler DB via creating an online Scheduler instance,
    /// which also create it's own new SQLite DB file,
    /// into which the local data are migrated.
    /// 
    /// USAGE:
    /// Single use from FrmLogin after succesful login:
    /// </summary>
    /// <example>
    ///  1) Get the migrator instance:
    ///     var migrator = AccessSchedulerMigrator.GetMigrator(accessUser);
    ///  2) call the instance method with the role of the user to migrate
    ///     migrator.MigrateDataToOnlineScheduler(role);
    /// </example>
    partial class AccessSchedulerMigrator
    {
        #region VARIABLES

        /// <summary>
        /// -1 marks the count as not yet read; Count replaces it on first access and returns the
        /// cached value from then on.
        /// </summary>
        private int _Count = -1;
        private readonly AccessUser _MainTherapist;
        /// <summary>
        /// First of January seven years before the current year, fixed when the instance is built:
        /// with current year Y it is 1 January of Y−7, and the patient and appointment queries skip
        /// anything older.
        /// </summary>
        private readonly DateTime TIMELIMIT;

        #endregion

        #region PRIVATE METHODS

        /// <summary>
        /// Sole constructor to create an instance
        /// </summary>
        private AccessSchedulerMigrator(AccessUser accessUser)
        {
            _MainTherapist = accessUser;
            TIMELIMIT = new DateTime(DateTime.Now.Year - 7, 1, 1);

            // Runs only once, because the constructor is reached only through GetMigrator, which
            // builds the instance only while the static field is null.
            SQLiteSessionMinister.Initialize();
        }

        #endregion

        #region STATIC PROPERTIES

        private static AccessSchedulerMigrator _AccessSchedulerMigrator = null;

        /// <summary>
        /// Used by every Access command in this class, including those in the nested reader types.
        /// It is null outside the patient and appointment phase, and the finally block of
        /// MigrateDataToOnlineScheduler resets it.
        /// </summary>
        private static IDbTransaction _AccessTransaction = null;

        #endregion


        #region #############  PUBLIC METHODS #############

        #region Static Methods

        #region Factory Method

        /// <summary>
        /// Instance creator of the AccessSchedulerMigrator singleton
        /// https://csharpindepth.com/Articles/Singleton
        /// </summary>
        /// <returns>the AccessSchedulerMigrator instance.</returns>
        public static AccessSchedulerMigrator GetMigrator(AccessUser accessUser = null)
        {
            // The user is needed only on the first call; later calls return the existing instance
            // and ignore any user passed in.
            if (_AccessSchedulerMigrator == null)
            {
                if (accessUser == null)
                {
                    throw new NullReferenceException("User is null");
                }

                _AccessSchedulerMigrator = new AccessSchedulerMigrator(accessUser);
            }
            return _AccessSchedulerMigrator;
        }
        #endregion



        #endregion

        #region Properties
        /// <summary>
        /// Getter methode to retrieve the number of the appointment of the currentletly logged in therapist
        /// if exists, or 0 otherwise.
        /// </summary>
        public int Count
        {
            get
            {
                // Read lazily and only once; if the query returns no row, the count stays 0.
                if (_Count < 0)
                {
                    _Count = 0;

                    using (var cmd = AccessConnection.DbConnection.CreateCommand())
                    {
                        cmd.CommandText = $"SELECT Count(*) AS Cnt FROM {AccessDBMinister.TABLE_MAIN_APPOINTMENT} AS t GROUP BY t.ThpID HAVING t.ThpID = {_MainTherapist}";
                        using (var reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                _Count = reader.GetInt32(0);
                            }
                            reader.Close();
                        }
                    }
                }

                return _Count;
            }
        }

        #endregion


        #endregion


        #region INSTANCE METHODS

        /// <summary>
        /// This method
        /// 1) Logs in the user of the given role
        /// 2) Migrates the resources, permissions, patients and appointments
        ///    (or only the permissions for a secretary)
        /// </summary>
        public void MigrateDataToOnlineScheduler(CalendarUserRole role, bool migrateAppointmentsToo = true)
        {

            #region Read all AccessDB data into Collections of AccessDB specific types

            #region Create ServerDB

            // The scheduler database name and device are set only while no name is configured, so
            // a second run in the same process keeps the database of the first.
            if (String.IsNullOrEmpty(SQLiteConnection.DBName))
            {
                // The "N" format gives the guid as 32 hex digits without hyphens or braces.
                SQLiteConnection.DBName = _MainTherapist.CalendarUsers[0].DBGuid.ToString("N");
                SQLiteConnection.DBPassword = "<DB_PASSWORD_HASH>";

                Session.CurrentSession.Device = Device.UpdateOrInsert(new Guid("ABAFE360-E276-4EDD-96EA-671CC32E3AE4"), "ZBOOK17");
            }

            #endregion

            #region Log on to DRAMETROSchedulerDB

            try
            {
                CalendarUser calendarUser;
                // AdminTherapist and NormalTherapist map to their own user types; every other
                // role, not only Secretary, logs in as a SecretaryUser.
                if (role == CalendarUserRole.AdminTherapist)
                {
                    calendarUser = new AdminTherapistUser(_MainTherapist.CalendarUsers[0].UserGuid.Value);
                }
                else if (role == CalendarUserRole.NormalTherapist)
                {
                    calendarUser = new NormalTherapistUser(_MainTherapist.CalendarUsers[0].UserGuid.Value);
                }
                else
                {
                    calendarUser = new SecretaryUser(_MainTherapist.CalendarUsers[0].UserGuid.Value);
                }
                Session.CurrentSession.LoginUser(calendarUser);

                if (role != CalendarUserRole.Secretary)
                {
                    // The therapist and rooms are committed in their own server transaction before
                    // permissions are set, so a failure in the later patient phase rolls back only
                    // patients and appointments.
                    Session.CurrentSession.BeginTransaction();
                    Therapist migratingTherapist = pMigrateResources();
                    Session.CurrentSession.CommitTransaction();

                    // Permissions are set between the two server transactions, and the session's
                    // logged-in user is switched several times along the way.
                    pMigrateTherapistPermissions(migratingTherapist, calendarUser);

                    // The patients' new guids are written locally in an Access transaction that
                    // commits and rolls back with the server transaction.
                    Session.CurrentSession.BeginTransaction();
                    _AccessTransaction = AccessConnection.DbConnection.BeginTransaction();
                    var serverPatients = pMigratePatients(migratingTherapist);
                    if (migrateAppointmentsToo)
                    {
                        pMigrateAppointments(serverPatients);
                    }
                    Session.CurrentSession.CommitTransaction();
                    // The Access commit follows the server commit, so if the server commit throws,
                    // the local guids are still uncommitted and the catch rolls them back.
                    _AccessTransaction.Commit();
                }
                else
                {
                    Session.CurrentSession.BeginTransaction();
                    pMigrateSecretaryPermissions(calendarUser);
                    Session.CurrentSession.CommitTransaction();
                }

            }
            catch (Exception)
            {
                // After the rollback the failure goes on to the caller.
                try
                {
                    // A rollback error is swallowed so that the original exception is the one
                    // rethrown.
                    Session.CurrentSession.RollbackTransaction();
                }
                catch (Exception)
                {
                }
                // Null when the failure happened before the patient phase began, for example for a
                // secretary or during resource migration.
                if (_AccessTransaction != null) _AccessTransaction.Rollback();
                throw;
            }
            finally
            {
                // Runs on success and failure alike, so the session is always logged out and its
                // connection closed when the call ends.
                Session.CurrentSession.LogoutUser();
                Session.CurrentSession.DbConnection.Close();

                // for the next run
                _AccessTransaction = null;
            }

            #endregion

            #endregion
        }

        /// <summary>
        /// Creates the server Therapist from the main therapist's Access data and stores its new
        /// guid both through UpdateMainTherapistGuid and in the therapist table. It then migrates
        /// the therapist's work time model and walks every Access room that has a RaumID. Rooms
        /// without a guid are new to the server and are created, linked and written back. Rooms
        /// that already have a guid were migrated before; they only get this therapist as default
        /// when none is set yet.
        /// </summary>
        private Therapist pMigrateResources()
        {
            Therapist retTherapist = new Therapist
            {
                UserGuid = _MainTherapist.CalendarUsers[0].UserGuid.Value,
                FirstName = _MainTherapist.MainTherapistFirstName,
                LastName = _MainTherapist.MainTherapistLastName,
                Email = _MainTherapist.MainTherapistEmail,
                Phone = _MainTherapist.MainTherapistPhone,
                DisplayName = _MainTherapist.DRAMETROUserName,
                Color = _MainTherapist.MainTherapistColor.ToArgb()
            };
            // Save assigns the guid used by UpdateMainTherapistGuid on the next line and by the
            // rooms and work time model created later.
            retTherapist.Save();
            _MainTherapist.UpdateMainTherapistGuid(retTherapist.Guid.Value);
            using (var sqlServerCmd = AccessConnection.DbConnection.CreateCommand())
            {
                sqlServerCmd.Transaction = _AccessTransaction;

                // The single ? placeholder is filled by the one parameter added below, which is
                // read from _MainTherapist after the guid update above.
                sqlServerCmd.CommandText = "UPDATE " + AccessDBMinister.TABLE_MAIN_THERAPIST + " SET [Guid] = ? WHERE ThpNr = " + _MainTherapist.MainTherapistNr;

                var param = sqlServerCmd.CreateParameter();
                param.Value = _MainTherapist.MainTherapistGuid;
                sqlServerCmd.Parameters.Add(param);

                sqlServerCmd.ExecuteNonQuery();
            }

            // Arbeitszeitmodell hinzufügen
            if (_MainTherapist.MainWorkTimeModel > 0)
            {
                // The therapist is both the creator and the resource that this work time model
                // belongs to.
                pMigrateWorkTimeModel(retTherapist, retTherapist, _MainTherapist.MainWorkTimeModel);
            }

            using (var sqlServerCmd = AccessConnection.DbConnection.CreateCommand())
            {
                sqlServerCmd.Transaction = _AccessTransaction;

                sqlServerCmd.CommandText = 
                    "SELECT DISTINCT r.RaumID, r.[Guid], r.Bezeichnung, r.ThpID AS defaultThp, r.ZeitplanID FROM " 
                    + AccessDBMinister.TABLE_MAIN_ROOM + " AS r WHERE r.RaumID IS NOT NULL ";
                using (var reader = sqlServerCmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // A missing default therapist becomes 0, which is then compared with
                        // MainTherapistNr.
                        int roomDefaultTherapist = reader.IsDBNull(3) ? 0 : reader.GetInt32(3);
                        // A null guid column marks a room that is not yet on the server.
                        if (reader.IsDBNull(1))
                        {
                            Room newRoom = new Room(reader.GetString(2));
                            if (roomDefaultTherapist == _MainTherapist.MainTherapistNr)
                            {
                                newRoom.DefaultTherapistGuid = retTherapist.Guid;
                            }
                            newRoom.Save();
                            using (var sqlRoomCmd = AccessConnection.DbConnection.CreateCommand())
                            {
                                sqlRoomCmd.Transaction = _AccessTransaction;

                                // Writing the guid back sends this room down the existing-room
                                // branch on any later migration.
                                sqlRoomCmd.CommandText = "UPDATE " + AccessDBMinister.TABLE_MAIN_ROOM + " SET [Guid] = ? WHERE RaumID = " + reader.GetInt32(0);

                                var roomParam = sqlRoomCmd.CreateParameter();
                                roomParam.Value = newRoom.Guid;
                                sqlRoomCmd.Parameters.Add(roomParam);

                                sqlRoomCmd.ExecuteNonQuery();
                            }

                            // The therapist's default room can be stored on the server only once
                            // the room has a guid; the inequality check avoids a second save when
                            // nothing changes.
                            if (_MainTherapist.DefaultRoomID == reader.GetInt32(0))
                            {
                                if (retTherapist.DefaultRoomGuid != newRoom.Guid)
                                {
                                    retTherapist.DefaultRoomGuid = newRoom.Guid;
                                    retTherapist.Save();
                                }
                            }

                            if (!reader.IsDBNull(4))
                            {
                                // A room with a schedule gets its own work time model, recorded as
                                // created by the migrating therapist.
                                pMigrateWorkTimeModel(retTherapist, newRoom, reader.GetInt32(4));
                            }
                        }
                        else // Existing Room
                        {
                            // A room whose guid gives a null result here is skipped.
                            Room room = Room.Select<Room>(reader.GetGuid(1), false);
                            if (room != null)
                            {
                                if (room.DefaultTherapistGuid == null && roomDefaultTherapist == _MainTherapist.MainTherapistNr)
                                {
                                    // if the room is created by another therapist and 
                                    // "our" therapist is set as roomDefaultTherapist
                                    // if it is not yet set

                                    room.DefaultTherapistGuid = retTherapist.Guid;
                                    room.Save();
                                }
                            }
                        }
                    }
                    reader.Close();
                }
            }


            return retTherapist;
        }

        /// <summary>
        /// Grants Write permission both ways between the migrating therapist and every other server
        /// therapist. Each grant on another therapist's calendar is made while logged in as that
        /// therapist. The session is then switched back to the migrating user before that user's
        /// own grants are saved for each other therapist's user.
        /// </summary>
        private void pMigrateTherapistPermissions(Therapist migratingTherapist, CalendarUser migratingUser)
        {
            // other therapist permits us to read,create,edit and delete
            foreach (var item in Therapist.SelectAll<Therapist>().Where(therapist => therapist != migratingTherapist))
            {
                Session.CurrentSession.LoginUser(CalendarUserRole.NormalTherapist, item.UserGuid);

                Permission.SetPermissionType(item.Guid.Value, migratingUser.UserGuid, PermissionType.Write);
            }

            // we permit others to read our calendar
            if (Session.CurrentSession.UserGuid != migratingTherapist.UserGuid)
            {
                Session.CurrentSession.LoginUser(migratingUser);
            }

            Therapist.SelectAll<Therapist>().ForEach(thp =>
            {
                if (thp != migratingTherapist)
                    new Permission(migratingTherapist.Guid.Value, thp.UserGuid, PermissionType.Write).Save();
            });

        }

        /// <summary>
        /// Gives the secretary Write permission on every therapist's calendar, logging in as each
        /// therapist in turn, and leaves the session logged in as the secretary.
        /// </summary>
        private void pMigrateSecretaryPermissions(CalendarUser migratingUser)
        {
            // other therapist permits secretary to read and edit
            foreach (var thp in Therapist.SelectAll<Therapist>())
            {
                Session.CurrentSession.LoginUser(CalendarUserRole.NormalTherapist, thp.UserGuid);

                Permission.SetPermissionType(thp.Guid.Value, migratingUser.UserGuid, PermissionType.Write);
            }

            // login the secretary
            if (Session.CurrentSession.UserGuid != migratingUser.UserGuid)
            {
                Session.CurrentSession.LoginUser(migratingUser);
            }
        }

        /// <summary>
        /// Copies an Access schedule to the server. The model is saved with the creator's and the
        /// resource's guids, the description and a fixed start date, and its work times are set
        /// only after that save.
        /// </summary>
        private void pMigrateWorkTimeModel(Therapist creatorTherapist, IResource resource, int mainWorkTimemodel)
        {
            var accWorkTimeModel = pGetAccessWorkTimeModel(mainWorkTimemodel);

            WorkTimeModel wtMod = new WorkTimeModel(creatorTherapist.Guid.Value, resource.Guid.Value, accWorkTimeModel.Description, new DateTime(2000, 1, 1));
            wtMod.Save();
            wtMod.SetWorkTimes(accWorkTimeModel.GetWorktimes());
        }

        /// <summary>
        /// Returns every server patient this therapist should see. An Access patient with a
        /// PersonGuid already exists on the server; if this therapist has no copy yet, the first
        /// server patient with that person guid is turned into one for the therapist and saved.
        /// Patients without a guid are created under the main therapist, and their guid is written
        /// back into Access.
        /// </summary>
        private List<Patient> pMigratePatients(Therapist therapist)
        {
            // German (Austria) casing rules are used to title-case last names.
            TextInfo textInfo = new CultureInfo("de-AT", false).TextInfo;

            AccessPatientList accessPatients = pGetAccessPatients();

            List<Patient> myServerPatients = Patient.SelectByTherapistGuid(therapist.Guid.Value);

            accessPatients.ForEach(accessPatient =>
            {
                if (accessPatient.PersonGuid != null)
                {
                    if (!myServerPatients.Exists(p => p.NaturalPersonGuid == accessPatient.PersonGuid.Value))
                    {
                        var serverP = Patient.SelectByNaturalPersonGuid(accessPatient.PersonGuid.Value)[0];
                        var serverPatientMigrated = serverP.GetThisPatientForTherapist(therapist);
                        serverPatientMigrated.Save();
                        myServerPatients.Add(serverPatientMigrated);
                    }
                }
                else
                {
                    // ToLower comes first because ToTitleCase leaves all-capital words unchanged;
                    // only this way does "MAIER" become "Maier".
                    Patient serverPatient = new Patient(_MainTherapist.MainTherapistGuid.Value, accessPatient.FirstName, textInfo.ToTitleCase(accessPatient.LastName.ToLower()))
                    {
                        Phone = accessPatient.Phone,
                        Email = accessPatient.Email
                    };
                    serverPatient.Save();

                    // This write runs inside the Access transaction, so the guid is undone if the
                    // migration fails later.
                    pUpdateLocalPatientGuid(accessPatient, serverPatient);

                    myServerPatients.Add(serverPatient);
                }
            });


            // The list also holds patients the therapist already had on the server, and
            // pMigratePatientAppointments looks patients up in it by natural person guid.
            return myServerPatients;
        }

        /// <summary>
        /// Writes the server patient's natural person guid in "B" format, with braces, into
        /// PersonGuid of the Access row matched by EDVNr; rows that already have a guid are left
        /// alone.
        /// </summary>
        private void pUpdateLocalPatientGuid(AccessPatient localPatient, Patient serverPatient)
        {
            // update local access patient to get back his new guid
            if (localPatient.PersonGuid == null)
            {
                using (var localCmd = AccessConnection.DbConnection.CreateCommand())
                {
                    localCmd.Transaction = _AccessTransaction;
                    // The ? placeholders are filled in the order the parameters are added: first
                    // the guid, then EDVNr.
                    localCmd.CommandText = $"UPDATE {AccessDBMinister.TABLE_MAIN_PATIENT} SET PersonGuid = ? WHERE EDVNr = ?;";

                    var param = localCmd.CreateParameter();
                    param.Value = serverPatient.NaturalPersonGuid.ToString("B");
                    localCmd.Parameters.Add(param);
                    param = localCmd.CreateParameter();
                    param.Value = localPatient.EDVNr;
                    localCmd.Parameters.Add(param);

                    localCmd.ExecuteNonQuery();
                }
            }
        }

        private void pMigrateAppointments(List<Patient> serverPatients)
        {
            // Typed appointments (TypID > 0) are saved before patient appointments (TypID = 0).
            pMigrateNonPatientAppointments();
            pMigratePatientAppointments(serverPatients);
        }

        private void pMigrateNonPatientAppointments()
        {
            var accessNonPatAppmts = pGetAccessAppmts(false);

            accessNonPatAppmts.ForEach(appmt =>
            {
                var newAppmt = pCreateAppointment(appmt);
                newAppmt.Save();
            });
        }

        private void pMigratePatientAppointments(List<Patient> serverPatients)
        {
            var accessPatAppmts = pGetAccessAppmts(true);

            accessPatAppmts.ForEach(appmt =>
            {
                var newAppmt = pCreateAppointment(appmt);
                // The patient comes from the list returned by pMigratePatients, matched by natural
                // person guid; RoomGuid stays null when the appointment has no room.
                newAppmt.PatientGuid = serverPatients.Find(p => p.NaturalPersonGuid == appmt.PersonGuid).Guid;
                newAppmt.RoomGuid = appmt.RoomGuid;
                // The Access Start flag is carried over as IsSeriesStart.
                newAppmt.IsSeriesStart = appmt.Start;
                newAppmt.Save();
            });
        }

        /// <summary>
        /// Collects the therapist's patients from three sources: patients created by another
        /// therapist who have a treatment recorded since TIMELIMIT whose status is not -1; patients
        /// the therapist created; and patients with an appointment with the therapist since
        /// TIMELIMIT. UNION drops repeated rows, so a patient found several ways is read once. All
        /// three queries share pColumns, so the columns stay in the order AccessPatient reads them
        /// by index.
        /// </summary>
        private AccessPatientList pGetAccessPatients()
        {
            AccessPatientList dbPatients;

            var pColumns = "SELECT DISTINCT p.EDVNr, p.VN, p.NN, p.Tel1, p.Email, p.PersonGuid, p.ErstellerThp ";
            // DateSerial builds an Access date from year, month and day, so TIMELIMIT is compared
            // as a date rather than as a formatted string.
            var timeValue = $"DateSerial({TIMELIMIT.Year},{TIMELIMIT.Month},{TIMELIMIT.Day})";

            JoinList<string> sqlPatients = new JoinList<string>();

            // 1) Associated therapist/patient from main DB
            sqlPatients.Add(pColumns
                + "FROM " + AccessDBMinister.TABLE_MAIN_PATIENT + " AS p INNER JOIN (" + AccessDBMinister.TABLE_MAIN_THERAPIST + " AS t INNER JOIN " + AccessDBMinister.TABLE_MAIN_TREATMENT + " AS b ON t.ThpNr = b.ThpNr) ON p.EDVNr = b.EDVNr "
                + $"WHERE b.Erfassungszeit >= {timeValue} AND NOT b.Status = -1 AND p.ErstellerThp <> t.ThpNr AND t.ThpNr = {_MainTherapist}");
            // 2) Created by the therapist
            sqlPatients.Add(pColumns
                + "FROM " + AccessDBMinister.TABLE_MAIN_PATIENT + " AS p INNER JOIN " + AccessDBMinister.TABLE_MAIN_THERAPIST + " AS t ON p.ErstellerThp = t.ThpNr "
                + $"WHERE t.ThpNr = {_MainTherapist}");
            // 3) Associated by an appmt to a type only, who has no treatment at the time
            sqlPatients.Add(pColumns
                + "FROM " + AccessDBMinister.TABLE_MAIN_PATIENT + " AS p INNER JOIN " + AccessDBMinister.TABLE_MAIN_APPOINTMENT + " AS t ON p.EDVNr = t.PatID "
                + $"WHERE t.StartDatum >= {timeValue} AND t.ThpID = {_MainTherapist}");

            using (var cmd = AccessConnection.DbConnection.CreateCommand())
            {
                cmd.Transaction = _AccessTransaction;
                cmd.CommandText = sqlPatients.Join(" UNION ") + " ORDER BY EDVNr;";

                using (var reader = cmd.ExecuteReader())
                {
                    dbPatients = new AccessPatientList(reader);
                    reader.Close();
                }
            }

            return dbPatients;
        }

        // single appmt migration
        private Appointment pCreateAppointment(AccessAppmt appmt)
        {
            return new Appointment
            {
                TherapistGuid = appmt.TherapistGuid,
                StartDate = appmt.StartDate,
                EndDate = appmt.EndDate,
                AppointmentType = appmt.AppointmentType,
                Description = appmt.Description
            };
        }

        /// <summary>
        /// Reads the therapist's appointments since TIMELIMIT, ordered by start. Patient
        /// appointments (TypID = 0) come with three extra columns: patient guid, room guid and
        /// Start. Typed appointments (TypID &gt; 0) have only the six base columns. AccessAppmt
        /// tells the two shapes apart by their column count.
        /// </summary>
        private AccessAppmtList pGetAccessAppmts(bool patientAppmt = true)
        {
            AccessAppmtList accAppmts;

            // order is important due to the IDataReader! start with minimum SMALL_APPMT_LENGTH columns
            var columns = "SELECT a.TerminID, a.StartDatum, a.EndDatum, a.Text, a.TypID, t.[Guid] AS therapist_guid ";
            var timeValue = $"DateSerial({TIMELIMIT.Year},{TIMELIMIT.Month},{TIMELIMIT.Day})";

            if (patientAppmt)
            {
                // The RIGHT JOIN from room to appointment keeps appointments that have no room,
                // leaving room_guid null.
                columns += ", p.PersonGuid, r.[Guid] AS room_guid, a.Start "
                        + "FROM " + AccessDBMinister.TABLE_MAIN_THERAPIST + " AS t RIGHT JOIN (" + AccessDBMinister.TABLE_MAIN_PATIENT + " AS p LEFT JOIN (" + AccessDBMinister.TABLE_MAIN_ROOM + " AS r RIGHT JOIN " + AccessDBMinister.TABLE_MAIN_APPOINTMENT + " AS a ON r.RaumID = a.RaumID) ON p.EDVNr = a.PatID) ON t.ThpNr = a.ThpID "
                        + $"WHERE a.StartDatum >= {timeValue} AND a.TypID = 0 AND t.ThpNr = {_MainTherapist} "
                        + "ORDER BY a.StartDatum;";
            }
            else
            {
                columns += "FROM " + AccessDBMinister.TABLE_MAIN_THERAPIST + " AS t INNER JOIN " + AccessDBMinister.TABLE_MAIN_APPOINTMENT + " AS a ON t.ThpNr = a.ThpID "
                        + $"WHERE a.StartDatum >= {timeValue} AND a.TypID > 0 AND t.ThpNr = {_MainTherapist} "
                        + "ORDER BY a.StartDatum;";
            }

            // 1) Load all data from appointments
            using (var cmd = AccessConnection.DbConnection.CreateCommand())
            {
                cmd.Transaction = _AccessTransaction;
                cmd.CommandText = columns;

                using (var reader = cmd.ExecuteReader())
                {
                    accAppmts = new AccessAppmtList(reader);
                    reader.Close();
                }
            }

            return accAppmts;
        }

        /// <summary>
        /// Builds the model from the first row returned for that ID; the model's constructor then
        /// loads its work times under the same Access transaction.
        /// </summary>
        private AccessWorkTimeModel pGetAccessWorkTimeModel(int wtmId)
        {
            AccessWorkTimeModel retWTModel;

            using (var cmd = AccessConnection.DbConnection.CreateCommand())
            {
                cmd.Transaction = _AccessTransaction;
                cmd.CommandText = "SELECT z.ZeitplanID, z.Bezeichnung FROM " + AccessDBMinister.TABLE_MAIN_WORKTIME_MODEL + " AS z "
                    + $"WHERE z.ZeitplanID = {wtmId}";
                using (var reader = cmd.ExecuteReader())
                {
                    // A single Read positions the reader on the first row before the constructor
                    // copies its values.
                    reader.Read();
                    retWTModel = new AccessWorkTimeModel(reader);
                    reader.Close();
                }
            }

            return retWTModel;
        }

        #endregion
    }
}
