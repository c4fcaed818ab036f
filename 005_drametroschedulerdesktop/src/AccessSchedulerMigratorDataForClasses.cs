/*
 * Nested row wrappers copy each Access result row into an object array and expose its columns by
 * index as typed properties, turning DBNull into null where a column may be empty. The list types
 * read every remaining row of a reader into wrappers. AccessWorkTimeModel also runs its own query
 * for its work times through the migrator's shared Access transaction and converts them into
 * server WorkTime values. Each property's index must match the column order of the query that
 * produced the row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace drametro.scheduler.desktop
{
    partial class AccessSchedulerMigrator
    {
        #region DataForClass Classes

        #region Patient

        internal class AccessPatient
        {
            /// <summary>
            /// Holds the row as copied by GetValues, indexed in the order of the patient query's
            /// column list.
            /// </summary>
            readonly object[] _Values;

            internal AccessPatient(IDataReader reader)
            {
                this._Values = new object[reader.FieldCount];
                // GetValues copies the current row, so the reader can move on after construction.
                reader.GetValues(this._Values);
            }

            public int EDVNr { get { return (int)_Values[0]; } }
            public string FirstName { get { return (string)_Values[1]; } }
            public string LastName { get { return (string)_Values[2]; } }
            /// <summary>
            /// DBNull from an empty column becomes null here; EDVNr, FirstName, LastName and
            /// CreatorTherapistNr are cast directly and expect a value.
            /// </summary>
            public string Phone { get { return (DBNull.Value.Equals(_Values[3]) == false) ? (string)_Values[3] : null; } }
            public string Email { get { return (DBNull.Value.Equals(_Values[4]) == false) ? (string)_Values[4] : null; } }
            public Guid? PersonGuid { get { return (DBNull.Value.Equals(_Values[5]) == false) ? (Guid?)_Values[5] : null; } }
            public int CreatorTherapistNr { get { return (int)_Values[6]; } }
        }

        internal sealed class AccessPatientList : List<AccessPatient>
        {
            #region Constructor

            /// <summary>
            /// Reads from the reader's current position to the end, one wrapper per row; an empty
            /// result gives an empty list.
            /// </summary>
            internal AccessPatientList(IDataReader reader)
            {
                while (reader.Read())
                {
                    this.Add(new AccessPatient(reader));
                }
            }
            #endregion

        }

        #endregion Patient

        #region Appointment

        internal class AccessAppmt
        {

            readonly object[] _Values;
            // minimum columns from work etc.
            const int SMALL_APPMT_LENGTH = 6;

            #region Constructor

            internal AccessAppmt(IDataReader reader)
            {
                this._Values = new object[reader.FieldCount];
                reader.GetValues(this._Values);
            }

            #endregion

            /// <summary>
            /// Index 0 (TerminID) is not exposed; indexes 1 to 5 exist in both query shapes.
            /// </summary>
            public DateTime StartDate { get { return (DateTime)_Values[1]; } }
            public DateTime EndDate { get { return (DateTime)_Values[2]; } }
            public string Description { get { return (DBNull.Value.Equals(_Values[3]) == false) ? (String)_Values[3] : null; } }
            public AppointmentType AppointmentType { get { return (AppointmentType)_Values[4]; } }
            public Guid TherapistGuid { get { return (Guid)_Values[5]; } }

            // optional columns (length > minimum SMALL_APPMT_LENGTH)
            public Guid? PersonGuid { get { return (_Values.Length != SMALL_APPMT_LENGTH && DBNull.Value.Equals(_Values[6]) == false) ? (Guid?)_Values[6] : null; } }
            public Guid? RoomGuid { get { return (_Values.Length != SMALL_APPMT_LENGTH && DBNull.Value.Equals(_Values[7]) == false) ? (Guid?)_Values[7] : null; } }
            /// <summary>
            /// The &amp;&amp; short-circuits, so a six-column row gives false without reading index
            /// 8; only the nine-column patient query reaches it.
            /// </summary>
            public bool Start { get { return _Values.Length != SMALL_APPMT_LENGTH && (Boolean)_Values[8]; } }
        }

        internal sealed class AccessAppmtList : List<AccessAppmt>
        {
            #region Constructor

            internal AccessAppmtList(IDataReader reader)
            {
                while (reader.Read())
                {
                    this.Add(new AccessAppmt(reader));
                }
            }
            #endregion
        }

        #endregion

        #region WorkTimeModel

        internal class AccessWorkTimeModel : List<AccessWorkTime>
        {
            object[] _Values;

            #region Constructors

            public AccessWorkTimeModel(IDataReader reader)
            {
                this._Values = new object[reader.FieldCount];
                reader.GetValues(this._Values);

                // Must run after GetValues, because the work-time query filters by ID, which reads
                // _Values[0].
                pReadWorktimes();
            }
            #endregion

            #region Methodes

            private void pReadWorktimes()
            {
                using (var cmd = AccessConnection.DbConnection.CreateCommand())
                {
                    // Uses the migrator's static transaction, so these reads join the running
                    // Access transaction whenever one is active.
                    cmd.Transaction = _AccessTransaction;
                    cmd.CommandText = "SELECT ze.ZeitplanEintragID, ze.ZeitplanID, ze.Tag, ze.StartZeit, ze.EndZeit FROM " + AccessDBMinister.TABLE_MAIN_WORKTIME + " AS ze "
                        + $"WHERE ze.ZeitplanID = {this.ID}";
                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            this.Add(new AccessWorkTime(reader));
                        }
                        reader.Close();
                    }
                }
            }
            #endregion

            #region Properties
            public int ID { get { return (int)_Values[0]; } }
            /// <summary>
            /// Passes the stored name and a fallback built from the ID, for example Zeitplan4 for
            /// ID 4, to the helper.
            /// </summary>
            public String Description { get { return drametro.helper.String.IfNull(_Values[1], $"Zeitplan{this.ID}", false); } }
            #endregion

            #region Methods

            public List<WorkTime> GetWorktimes()
            {
                // Produces one WorkTime per stored entry, in the order the rows were read.
                return this.ConvertAll(awt => awt.GetWorkTime());
            }
            #endregion
        }

        internal class AccessWorkTime
        {
            readonly object[] _Values;

            internal AccessWorkTime(IDataReader reader)
            {
                this._Values = new object[reader.FieldCount];
                reader.GetValues(this._Values);
            }


            public int ID { get { return (int)_Values[0]; } }

            public int WorkTimeModelID { get { return (int)_Values[1]; } }

            public System.DayOfWeek Day
            {
                // Worked example: Sunday is stored as 7, and 7 % 7 = 0 = DayOfWeek.Sunday; Monday
                // is stored as 1 and stays 1.
                get
                {
                    // AccessDB:1-7 = Mo-So
                    // drametro19: 0-6 = Sun-Sat
                    return (System.DayOfWeek)((int)_Values[2] % 7);
                }
            }

            /// <summary>
            /// Only the time of day is kept from the stored DateTime; its date part is dropped.
            /// </summary>
            public TimeSpan Start { get { return ((DateTime)_Values[3]).TimeOfDay; } }
            public TimeSpan End { get { return ((DateTime)_Values[4]).TimeOfDay; } }

            public WorkTime GetWorkTime()
            {
                return new WorkTime(this.Day, this.Start, this.End);
            }
        }
        #endregion

        #endregion
    }
}
