/*
 * Read-only record of one calendar together with one user's link to it, built from a single row of
 * the query in AccessUser.OnGetCalendarUsers. The constructor reads the row by column index, so
 * the column order of that SELECT and the reads here must stay in step. A null column keeps the
 * property default: an empty password, or null for the deletion times and the user GUID.
 */
using System;
using System.Data;
using drametro.helper;

namespace drametro.scheduler.desktop
{
    /// <summary>
    /// Repräsentiert die Zuordnung von drametro_user zu online_calendar
    /// </summary>
    public class CalendarDRAMETROUser
    {
        public Guid DBGuid { get; private set; } = Guid.Empty;
        public string DBPassword { get; private set; } = string.Empty;
        public string DisplayName { get; private set; } = string.Empty;
        public DateTime DBCreated { get; private set; } = DateTimeHelper.Truncate(DateTime.Now);
        public DateTime? DBDeleted { get; private set; } = null;
        public int Id { get; private set; } = 0;
        public CalendarUserRole Role { get; private set; }
        public Guid? UserGuid { get; private set; } = null;
        public DateTime LastUsed { get; private set; } = DateTime.MinValue;
        public DateTime UserCreated { get; private set; } = DateTimeHelper.Truncate(DateTime.Now);
        public DateTime? UserDeleted { get; private set; } = null;

        /// <summary>
        /// Columns 0, 2, 5 and 6 are read with typed getters and no null check, so a row must have
        /// them filled.
        /// </summary>
        internal CalendarDRAMETROUser(IDataRecord reader)
        {
            DBGuid = reader.GetGuid(0);
            DBPassword = drametro.helper.String.IfNull(reader.GetValue(1), false);                    // DBPassword
            DisplayName = reader.GetString(2);                                          // DisplayName 
            DBCreated = DateTimeHelper.SafeConvertToDateTime(reader.GetValue(3));        // DBCreated
            if (!reader.IsDBNull(4))
            {
                DBDeleted = reader.GetDateTime(4);                                       // DBDeleted
            }
            Id = reader.GetInt32(5);                                                    // Id 
            // The stored integer is cast straight to the enum, so any number becomes a Role value.
            Role = (CalendarUserRole)reader.GetInt32(6);                                // Role 
            if (!reader.IsDBNull(7))
            {
                UserGuid = reader.GetGuid(7);                                           // UserGuid
            }
            // These dates go through SafeConvertToDateTime, while the two deletion dates are read
            // with GetDateTime and only when not null.
            LastUsed = DateTimeHelper.SafeConvertToDateTime(reader.GetValue(8));         // LastUsed 
            UserCreated = DateTimeHelper.SafeConvertToDateTime(reader.GetValue(9));      // UserCreated
            if (!reader.IsDBNull(10))
            {
                UserDeleted = reader.GetDateTime(10);                                    // UserDeleted
            }
        }
    }
}
