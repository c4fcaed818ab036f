/*
 * Decides which local calendar user becomes the logged-in main user for a therapist number. It
 * either reuses an existing calendar, runs the setup wizard, or refuses with a
 * CalendarInitializeException whose German message is shown to the user. Number 1 is treated as
 * the administrator: only that user may create the calendar when none exists, and every other
 * therapist needs that calendar to be present first.
 */
using System;
using System.Windows.Forms;

using drametro.scheduler;
using drametro.scheduler.desktop;

namespace drametro.scheduler.desktop
{
    class AccessCalendarInitializer
    {
        public AccessUser LoggedInMainDBUser { get; private set; }

        public AccessCalendarInitializer(Int32 mainTherapistNr)
        {
            // User 1's calendar state is checked first, because no other therapist may start
            // before that calendar exists.
            var user = new AccessUser(1);

            if (user.CalendarExists == false)
            {
                if (mainTherapistNr == 1)
                {
                    LoggedInMainDBUser = pInitializeCalendarAndUser(user);
                }
                else
                {
                    throw new CalendarInitializeException("Vor der Verwendung muss der Kalender vom Administrator eingerichtet werden.");
                }
            }
            else
            {
                if (mainTherapistNr == 1)
                {
                    LoggedInMainDBUser = user;
                }
                else
                {
                    var therapistUser = new AccessUser(mainTherapistNr);

                    if (therapistUser.CalendarExists)
                    {
                        // With an existing calendar, the user is taken only when MigrationState is
                        // negative; otherwise LoggedInMainDBUser stays null and the caller gets no
                        // user.
                        if (therapistUser.MigrationState < 0)
                        {
                            LoggedInMainDBUser = therapistUser;
                        }
                    }
                    else
                    {
                        // A known user without a calendar has registered but is not yet confirmed,
                        // so the message passes on the entry code the administrator needs.
                        if (therapistUser.DRAMETROUserExists)
                        {
                            throw new CalendarInitializeException(
                                "Deine Teilnahme an diesem Kalender wurde vom Administrator noch nicht bestätigt.\r\nBitte teile ihm deinen Teilnahme-Code mit: " + therapistUser.DRAMETROUserEntryCode);
                        }
                        else
                        {
                            LoggedInMainDBUser = pInitializeCalendarAndUser(therapistUser);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows the setup wizard modally, then re-reads CalendarExists on the same object and
        /// returns null if the calendar still does not exist after the dialog closes.
        /// </summary>
        private AccessUser pInitializeCalendarAndUser(AccessUser mainDBUserData)
        {
            if (mainDBUserData.CalendarExists == false)
            {
                var frm = new FRMWizardInitializeCalendar(mainDBUserData);
                frm.ShowDialog();

                if (mainDBUserData.CalendarExists == false)
                {
                    return null;
                }
            }

            return mainDBUserData;
        }
    }

    public class CalendarInitializeException : Exception
    {
        public CalendarInitializeException(String information) : base(information)
        {
        }
    }
}
