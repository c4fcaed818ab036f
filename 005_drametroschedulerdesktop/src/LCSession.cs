/*
 * Holds the logged-in user's calendar state: the main database user passed in, a calendar user
 * built lazily from its role, and the user's settings row, which is created if absent. One
 * instance is kept in CurrentSession, which the appointment permission checks read.
 */
using System;
using DevExpress.Xpo;
using DevExpress.Data.Filtering;

namespace drametro.scheduler.desktop
{
    internal class LCSession
    {
        #region Singleton

        /// <summary>
        /// Must be assigned before any appointment permission check runs, because LCAppointment
        /// reads it without testing for null.
        /// </summary>
        public static LCSession CurrentSession { get; set; }

        #endregion

        #region Internals

        private CalendarDRAMETROUser _MainDBCalendarUser = null;

        private LCCalendarUser _CalendarUser = null;

        /// <summary>
        /// Cached after first access and never reset, so the settings row is looked up at most once
        /// per session.
        /// </summary>
        private LCUserSetting _UserSetting = null;

        #endregion

        #region ctor & ini

        public LCSession(CalendarDRAMETROUser mainDBCalendarUser)
        {
            _MainDBCalendarUser = mainDBCalendarUser;
        }

        #endregion

        /// <summary>
        /// Details des Benutzers an der Datei
        /// </summary>
        public LCCalendarUser CalendarUser
        {
            get
            {
                if (_CalendarUser == null)
                {
                    // Built once from the role and then cached. Administrators and therapists both
                    // get an LCTherapistUser, guests and unknown roles throw, and a null UserGuid
                    // makes .Value throw.
                    switch (_MainDBCalendarUser.Role)
                    {
                        case CalendarUserRole.Administrator:
                        case CalendarUserRole.Therapist:
                            _CalendarUser = new LCTherapistUser(_MainDBCalendarUser.Role, _MainDBCalendarUser.UserGuid.Value);
                            break;

                        case CalendarUserRole.Secretary:
                            _CalendarUser = new LCSecretaryUser(_MainDBCalendarUser.UserGuid.Value);
                            break;

                        case CalendarUserRole.Guest:
                            throw new InvalidOperationException("Guest-Therapists are not allowed on Desktop");

                        default: throw new InvalidOperationException("Unknown user role: " + _MainDBCalendarUser.Role.ToString());
                    }
                }
                return _CalendarUser;
            }
        }


        /// <summary>
        /// XPO-Mapping auf die Tabelle LCUserSetting
        /// </summary>
        public LCUserSetting UserSetting
        {
            get
            {
                if (_UserSetting == null)
                {
                    Guid userGuid = _MainDBCalendarUser.UserGuid.Value;

                    // Looked up in the global session by UserGuid. If no row exists, a new one is
                    // created and committed at once, so later reads find it.
                    _UserSetting = LCDBConnection.GlobalSession.FindObject<LCUserSetting>(
                                         new BinaryOperator("UserGuid", userGuid, BinaryOperatorType.Equal));

                    if (_UserSetting == null)
                    {
                        _UserSetting = new LCUserSetting(LCDBConnection.GlobalSession)
                        {
                            UserGuid = userGuid
                        };

                        LCDBMinister.CommitChanges();
                    }
                }

                return _UserSetting;
            }
        }
    }
}
