/*
 * Names a calendar, gives its Guid, and flags admin rights.
 */
using System;

namespace drametro.scheduler.desktop
{
    public struct CalendarData
    {
        public string displayName; // db_displayname
        public Guid dbGuid;
        public bool isAdmin;
    }
}
