-- Run after practice.sql: the sample practice before its online calendar was set up, as the setup wizard of the
-- scheduler finds it: no DRAMETRO users, no calendar, no guids from a migration.
DELETE FROM online_calendar_user;
DELETE FROM online_calendar;
DELETE FROM Therapeuten_drametro_user;
UPDATE Therapeuten SET [Guid] = NULL;
UPDATE Räume SET [Guid] = NULL;
UPDATE Patienten SET PersonGuid = NULL;
