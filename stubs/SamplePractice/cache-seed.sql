-- Cache seed of the sample calendar "Praxis Berger" (practice.sql): the local cache of the scheduler as the
-- calendar sync (not in the tree) would leave it, with the same therapists, users, rooms, time tables, patients
-- and appointments. Tables and columns as the XPO stand-in makes them (a table per class, OID, GCRecord,
-- ObjectType); values as it stores them: GUIDs and dates as text, booleans as 0/1, enums as numbers.
CREATE TABLE [LCTherapist] ([OID] INTEGER PRIMARY KEY AUTOINCREMENT, [Guid] UNIQUEIDENTIFIER, [UserGuid] UNIQUEIDENTIFIER, [MemberId] INT, [FirstName] NVARCHAR(100), [LastName] NVARCHAR(100), [Phone] NVARCHAR(100), [Email] NVARCHAR(100), [OptimisticLockField] INT, [GCRecord] INT, [ObjectType] TEXT);
CREATE TABLE [LCRoom] ([OID] INTEGER PRIMARY KEY AUTOINCREMENT, [Guid] UNIQUEIDENTIFIER, [Name] NVARCHAR(100), [OptimisticLockField] INT, [GCRecord] INT, [ObjectType] TEXT);
CREATE TABLE [LCResource] ([OID] INTEGER PRIMARY KEY AUTOINCREMENT, [FK_LCResourceObj] INT, [Guid] UNIQUEIDENTIFIER, [ResourceType] INT, [Aktiv] BIT, [DefaultLCResource] INT, [DefaultResourceGuid] UNIQUEIDENTIFIER, [DefaultAppointmentType] INT, [DefaultAppointmentDuration] INT, [Color] INT, [AllowDoubleOccupancy] BIT, [OptimisticLockField] INT, [GCRecord] INT, [ObjectType] TEXT);
CREATE TABLE [LCPermission] ([OID] INTEGER PRIMARY KEY AUTOINCREMENT, [FK_LCTherapist] INT, [GrantedToUserGuid] UNIQUEIDENTIFIER, [PermissionType] INT, [OptimisticLockField] INT, [GCRecord] INT, [ObjectType] TEXT);
CREATE TABLE [LCTimeTable] ([OID] INTEGER PRIMARY KEY AUTOINCREMENT, [ResourceOid] INT, [ID] INT, [CreatorTherapist] UNIQUEIDENTIFIER, [Name] NVARCHAR(100), [Start] DATETIME, [OptimisticLockField] INT, [GCRecord] INT, [ObjectType] TEXT);
CREATE TABLE [LCWorkTime] ([OID] INTEGER PRIMARY KEY AUTOINCREMENT, [FK_LCTimeTable] INT, [Day] INT, [Start] DOUBLE, [End] DOUBLE, [OptimisticLockField] INT, [GCRecord] INT, [ObjectType] TEXT);
CREATE TABLE [LCPatient] ([OID] INTEGER PRIMARY KEY AUTOINCREMENT, [Guid] UNIQUEIDENTIFIER, [CreatorTherapistGuid] UNIQUEIDENTIFIER, [NaturalPersonGuid] UNIQUEIDENTIFIER, [LastName] NVARCHAR(100), [FirstName] NVARCHAR(100), [Phone] NVARCHAR(100), [Email] NVARCHAR(100), [CreatedOn] DATETIME, [ChangedOn] DATETIME, [OptimisticLockField] INT, [GCRecord] INT, [ObjectType] TEXT);
CREATE TABLE [LCAppointment] ([OID] INTEGER PRIMARY KEY AUTOINCREMENT, [TherapistOid] INT, [RoomOid] INT, [Guid] UNIQUEIDENTIFIER, [Start] DATETIME, [End] DATETIME, [AllDay] BIT, [Type] INT, [AppointmentType] INT, [AppointmentStatus] INT, [IsStart] BIT, [Subject] NVARCHAR(100), [Description] NVARCHAR(100), [RecurrenceInfo] NVARCHAR(100), [ReminderInfo] NVARCHAR(100), [CreatedOn] DATETIME, [ChangedOn] DATETIME, [OptimisticLockField] INT, [GCRecord] INT, [ObjectType] TEXT);
CREATE TABLE [LCPatient_LCAppointment] ([OID] INTEGER PRIMARY KEY AUTOINCREMENT, [Patients] INT, [LCAppointments] INT);

-- Therapists (Therapeuten.Guid, online_calendar_user.user_guid) and rooms (Räume.Guid)
INSERT INTO LCTherapist VALUES
  (1, 'f9886f95-7cbc-4725-a979-32d9741804ed', '75f0f5b6-5145-4d39-8621-a511696a14b1', 1234, 'Anna', 'Berger', '01 234 56 71', 'anna.berger@praxis-berger.example', 0, NULL, 'drametro.scheduler.desktop.LCTherapist'),
  (2, '6401e126-b663-4aa6-af21-ca25472c5ebb', 'e8523a39-ec1c-4fb5-8505-677d31130bf0', 2345, 'Bert', 'Huber', '01 234 56 72', 'bert.huber@praxis-berger.example', 0, NULL, 'drametro.scheduler.desktop.LCTherapist');
INSERT INTO LCRoom VALUES
  (1, 'cc0fc1d9-2f76-41ac-a515-a016777633c8', 'Raum 1', 0, NULL, 'drametro.scheduler.desktop.LCRoom'),
  (2, '3cceee7d-d26b-4752-b7d3-c298d7791b69', 'Raum 2', 0, NULL, 'drametro.scheduler.desktop.LCRoom');
-- Resources: ResourceType 0 therapist, 1 room; each therapist's default room; DefaultAppointmentType 5 (Normal);
-- colours as ARGB (MediumBlue, Green)
INSERT INTO LCResource VALUES
  (1, 1, 'f9886f95-7cbc-4725-a979-32d9741804ed', 0, 1, 3, 'cc0fc1d9-2f76-41ac-a515-a016777633c8', 5, 50, -16777011, 0, 0, NULL, 'drametro.scheduler.desktop.LCResource'),
  (2, 2, '6401e126-b663-4aa6-af21-ca25472c5ebb', 0, 1, 4, '3cceee7d-d26b-4752-b7d3-c298d7791b69', 5, 50, -16744448, 0, 0, NULL, 'drametro.scheduler.desktop.LCResource'),
  (3, 1, 'cc0fc1d9-2f76-41ac-a515-a016777633c8', 1, 1, 0, '00000000-0000-0000-0000-000000000000', 5, 30, -16744448, 0, 0, NULL, 'drametro.scheduler.desktop.LCResource'),
  (4, 2, '3cceee7d-d26b-4752-b7d3-c298d7791b69', 1, 1, 0, '00000000-0000-0000-0000-000000000000', 5, 30, -16744448, 0, 0, NULL, 'drametro.scheduler.desktop.LCResource');
-- Both therapists grant each other and the secretary reading and writing (PermissionType 3)
INSERT INTO LCPermission VALUES
  (1, 1, 'e8523a39-ec1c-4fb5-8505-677d31130bf0', 3, 0, NULL, 'drametro.scheduler.desktop.LCPermission'),
  (2, 1, 'bbfc8581-71a4-4281-9a56-920e20d52de6', 3, 0, NULL, 'drametro.scheduler.desktop.LCPermission'),
  (3, 2, '75f0f5b6-5145-4d39-8621-a511696a14b1', 3, 0, NULL, 'drametro.scheduler.desktop.LCPermission'),
  (4, 2, 'bbfc8581-71a4-4281-9a56-920e20d52de6', 3, 0, NULL, 'drametro.scheduler.desktop.LCPermission');
-- The therapists' time tables (Zeitpläne 1 and 2) from 2000-01-01; Day 0 = Sunday, times in hours
INSERT INTO LCTimeTable VALUES
  (1, 1, 1, 'f9886f95-7cbc-4725-a979-32d9741804ed', 'Ganztags', '2000-01-01 00:00:00', 0, NULL, 'drametro.scheduler.desktop.LCTimeTable'),
  (2, 2, 2, '6401e126-b663-4aa6-af21-ca25472c5ebb', 'Vormittags', '2000-01-01 00:00:00', 0, NULL, 'drametro.scheduler.desktop.LCTimeTable');
INSERT INTO LCWorkTime ([FK_LCTimeTable], [Day], [Start], [End], [OptimisticLockField], [ObjectType]) VALUES
  (1, 1, 8, 12, 0, 'drametro.scheduler.desktop.LCWorkTime'), (1, 1, 14, 18, 0, 'drametro.scheduler.desktop.LCWorkTime'),
  (1, 2, 8, 12, 0, 'drametro.scheduler.desktop.LCWorkTime'), (1, 2, 14, 18, 0, 'drametro.scheduler.desktop.LCWorkTime'),
  (1, 3, 8, 12, 0, 'drametro.scheduler.desktop.LCWorkTime'), (1, 3, 14, 18, 0, 'drametro.scheduler.desktop.LCWorkTime'),
  (1, 4, 8, 12, 0, 'drametro.scheduler.desktop.LCWorkTime'), (1, 4, 14, 18, 0, 'drametro.scheduler.desktop.LCWorkTime'),
  (1, 5, 8, 12, 0, 'drametro.scheduler.desktop.LCWorkTime'),
  (2, 1, 8, 13, 0, 'drametro.scheduler.desktop.LCWorkTime'), (2, 2, 8, 13, 0, 'drametro.scheduler.desktop.LCWorkTime'),
  (2, 3, 8, 13, 0, 'drametro.scheduler.desktop.LCWorkTime'), (2, 4, 8, 13, 0, 'drametro.scheduler.desktop.LCWorkTime'),
  (2, 5, 8, 13, 0, 'drametro.scheduler.desktop.LCWorkTime');
-- Patients (NaturalPersonGuid = Patienten.PersonGuid) and this week's appointments (Termine 1-5)
INSERT INTO LCPatient VALUES
  (1, '6b946bc9-1566-46ff-a5e7-1c1d0a39b88c', 'f9886f95-7cbc-4725-a979-32d9741804ed', '74de9d85-f466-42d3-af30-f50634144279', 'Muster', 'Max', '0664 111 22 33', 'max.muster@mail.example', datetime('now', 'localtime', '-30 days', 'start of day'), datetime('now', 'localtime', '-30 days', 'start of day'), 0, NULL, 'drametro.scheduler.desktop.LCPatient'),
  (2, '61727497-253d-4b42-b977-97165d47e05b', 'f9886f95-7cbc-4725-a979-32d9741804ed', 'c8ab08bc-5881-4bab-9db0-df31e730c66c', 'Klein', 'Eva', '0664 222 33 44', NULL, datetime('now', 'localtime', '-30 days', 'start of day'), datetime('now', 'localtime', '-30 days', 'start of day'), 0, NULL, 'drametro.scheduler.desktop.LCPatient'),
  (3, '2b854d41-cf4a-49ff-8be6-50b5b3c3a5c3', '6401e126-b663-4aa6-af21-ca25472c5ebb', 'c3912121-84e2-4049-b40b-bd131dcafc8f', 'Gruber', 'Paul', '0676 333 44 55', 'paul.gruber@mail.example', datetime('now', 'localtime', '-30 days', 'start of day'), datetime('now', 'localtime', '-30 days', 'start of day'), 0, NULL, 'drametro.scheduler.desktop.LCPatient');
CREATE TEMP TABLE week AS SELECT date('now', 'localtime', '-6 days', 'weekday 1') AS monday, datetime('now', 'localtime', '-30 days', 'start of day') AS created;
INSERT INTO LCAppointment ([OID], [TherapistOid], [RoomOid], [Guid], [Start], [End], [AllDay], [Type], [AppointmentType], [AppointmentStatus], [IsStart], [Subject], [CreatedOn], [ChangedOn], [OptimisticLockField], [ObjectType])
  SELECT 1, 1, 1, 'eb450dee-f566-47ef-b367-f04223faa78d', datetime(monday, '+9 hours'), datetime(monday, '+9 hours', '+50 minutes'), 0, 0, 0, 0, 1, 'Erstbefundung', created, created, 0, 'drametro.scheduler.desktop.LCAppointment' FROM week UNION ALL
  SELECT 2, 1, 1, '2473c3a8-7066-46d3-a65d-a85ced161aa4', datetime(monday, '+1 days', '+10 hours'), datetime(monday, '+1 days', '+10 hours', '+50 minutes'), 0, 0, 0, 0, 1, 'Nacken', created, created, 0, 'drametro.scheduler.desktop.LCAppointment' FROM week UNION ALL
  SELECT 3, 2, 2, 'e86ac602-6f42-41e3-b36a-149a64ca2836', datetime(monday, '+2 days', '+8 hours'), datetime(monday, '+2 days', '+8 hours', '+50 minutes'), 0, 0, 0, 0, 1, 'Knie links', created, created, 0, 'drametro.scheduler.desktop.LCAppointment' FROM week UNION ALL
  SELECT 4, 1, 1, 'af3c0f1f-60bf-4e1e-ac8d-445cf0833f41', datetime(monday, '+3 days', '+9 hours'), datetime(monday, '+3 days', '+9 hours', '+50 minutes'), 0, 0, 0, 0, 0, NULL, created, created, 0, 'drametro.scheduler.desktop.LCAppointment' FROM week UNION ALL
  SELECT 5, 2, 0, '0f452e77-f125-4542-9dc2-bae516d755e7', datetime(monday, '+4 days', '+12 hours'), datetime(monday, '+4 days', '+13 hours'), 0, 0, 1, 0, 0, 'Teambesprechung', created, created, 0, 'drametro.scheduler.desktop.LCAppointment' FROM week;
INSERT INTO LCPatient_LCAppointment ([Patients], [LCAppointments]) VALUES (1, 1), (2, 2), (3, 3), (1, 4);
