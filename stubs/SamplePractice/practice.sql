-- Sample practice database: stand-in for the MS Access practice database of the host program (Jet, not available
-- here), as an SQLite file that the Access stand-in (stubs/AccessOleDb) opens. Only the tables the scheduler
-- queries; the declared types give the values Jet gives (INT Long, SMALLINT Integer, BIT Yes/No, GUID, DATETIME).
-- People: 0 the secretary, 1 the admin therapist, 2 a therapist. The online calendar "Praxis Berger" is set up for
-- all three (their cache: cache-seed.sql). Appointments lie in the current week.
-- The database password "geheim" (Jet keeps it in the file; the Access stand-in in this table).
CREATE TABLE jet_database_password (password TEXT);
INSERT INTO jet_database_password VALUES ('geheim');
CREATE TABLE Adressen (AdressenNr INT PRIMARY KEY, Nachname TEXT, Vorname TEXT, Hemail TEXT, HTel1 TEXT);
CREATE TABLE Therapeuten (ThpNr INT PRIMARY KEY, [User] TEXT, [Guid] GUID, Einstellungen TEXT, Farbe TEXT, RaumID INT);
CREATE TABLE vw_office (ThpNr INT, member SMALLINT);
CREATE TABLE Therapeuten_drametro_user (ThpNr INT, drametro_user_name TEXT, drametro_user_password TEXT, created DATETIME, deleted DATETIME, migrationState INT);
CREATE TABLE online_calendar (db_guid GUID PRIMARY KEY, db_password TEXT, display_name TEXT, created DATETIME, deleted DATETIME);
CREATE TABLE online_calendar_user (id INTEGER PRIMARY KEY AUTOINCREMENT, ThpNr INT, db_guid GUID, request_code TEXT, role INT, user_guid GUID, last_used DATETIME, created DATETIME, deleted DATETIME);
CREATE TABLE Räume (RaumID INT PRIMARY KEY, [Guid] GUID, Bezeichnung TEXT, ThpID INT, ZeitplanID INT);
CREATE TABLE Zeitpläne (ZeitplanID INT PRIMARY KEY, Bezeichnung TEXT);
CREATE TABLE ZeitplanEinträge (ZeitplanEintragID INT PRIMARY KEY, ZeitplanID INT, Tag INT, StartZeit DATETIME, EndZeit DATETIME);
CREATE TABLE Patienten (EDVNr INT PRIMARY KEY, VN TEXT, NN TEXT, Tel1 TEXT, Email TEXT, PersonGuid GUID, ErstellerThp INT);
CREATE TABLE Behandlungen (ThpNr INT, EDVNr INT, Erfassungszeit DATETIME, Status INT);
CREATE TABLE Termine (TerminID INT PRIMARY KEY, ThpID INT, PatID INT, RaumID INT, StartDatum DATETIME, EndDatum DATETIME, Text TEXT, TypID INT, Start BIT);

INSERT INTO Adressen VALUES
  (0, 'Sommer', 'Sabine', 'empfang@praxis-berger.example', '01 234 56 70'),
  (1, 'Berger', 'Anna', 'anna.berger@praxis-berger.example', '01 234 56 71'),
  (2, 'Huber', 'Bert', 'bert.huber@praxis-berger.example', '01 234 56 72');
-- Einstellungen: fields separated by '‡', field 16 is the time table (Zeitplan) shown
INSERT INTO Therapeuten VALUES
  (0, 'Sekretariat', NULL, '‡‡‡‡‡‡‡‡‡‡‡‡‡‡‡‡1', 'SCHW', NULL),
  (1, 'ABerger', 'f9886f95-7cbc-4725-a979-32d9741804ed', '‡‡‡‡‡‡‡‡‡‡‡‡‡‡‡‡1', 'BLAU', 1),
  (2, 'BHuber', '6401e126-b663-4aa6-af21-ca25472c5ebb', '‡‡‡‡‡‡‡‡‡‡‡‡‡‡‡‡2', 'GRÜN', 2);
INSERT INTO vw_office VALUES (1, 1234), (2, 2345);

-- The calendar and its three users (roles: 0 admin, 1 therapist, 2 secretary); all data migrated (-1), the
-- secretary's not to be migrated (-2).
INSERT INTO Therapeuten_drametro_user VALUES
  (0, 'praxis.berger.empfang', 'Empfang-Beispiel-2024', datetime('now', 'localtime', '-30 days', 'start of day'), NULL, -2),
  (1, 'anna.berger', 'Anna-Beispiel-2024', datetime('now', 'localtime', '-30 days', 'start of day'), NULL, -1),
  (2, 'bert.huber', 'Bert-Beispiel-2024', datetime('now', 'localtime', '-30 days', 'start of day'), NULL, -1);
INSERT INTO online_calendar VALUES
  ('bfc8275d-4db3-482f-acda-83235c0a96e6', 'Kalender-Beispiel-Passwort', 'Praxis Berger', datetime('now', 'localtime', '-30 days', 'start of day'), NULL);
INSERT INTO online_calendar_user (ThpNr, db_guid, request_code, role, user_guid, last_used, created, deleted) VALUES
  (0, 'bfc8275d-4db3-482f-acda-83235c0a96e6', NULL, 2, 'bbfc8581-71a4-4281-9a56-920e20d52de6', NULL, datetime('now', 'localtime', '-30 days', 'start of day'), NULL),
  (1, 'bfc8275d-4db3-482f-acda-83235c0a96e6', NULL, 0, '75f0f5b6-5145-4d39-8621-a511696a14b1', datetime('now', 'localtime', '-1 days', 'start of day'), datetime('now', 'localtime', '-30 days', 'start of day'), NULL),
  (2, 'bfc8275d-4db3-482f-acda-83235c0a96e6', NULL, 1, 'e8523a39-ec1c-4fb5-8505-677d31130bf0', NULL, datetime('now', 'localtime', '-30 days', 'start of day'), NULL);

-- Rooms and time tables (Tag 1..7 = Monday..Sunday; times on Access's day zero)
INSERT INTO Zeitpläne VALUES (1, 'Ganztags'), (2, 'Vormittags');
INSERT INTO ZeitplanEinträge VALUES
  (1, 1, 1, '1899-12-30 08:00:00', '1899-12-30 12:00:00'), (2, 1, 1, '1899-12-30 14:00:00', '1899-12-30 18:00:00'),
  (3, 1, 2, '1899-12-30 08:00:00', '1899-12-30 12:00:00'), (4, 1, 2, '1899-12-30 14:00:00', '1899-12-30 18:00:00'),
  (5, 1, 3, '1899-12-30 08:00:00', '1899-12-30 12:00:00'), (6, 1, 3, '1899-12-30 14:00:00', '1899-12-30 18:00:00'),
  (7, 1, 4, '1899-12-30 08:00:00', '1899-12-30 12:00:00'), (8, 1, 4, '1899-12-30 14:00:00', '1899-12-30 18:00:00'),
  (9, 1, 5, '1899-12-30 08:00:00', '1899-12-30 12:00:00'),
  (10, 2, 1, '1899-12-30 08:00:00', '1899-12-30 13:00:00'), (11, 2, 2, '1899-12-30 08:00:00', '1899-12-30 13:00:00'),
  (12, 2, 3, '1899-12-30 08:00:00', '1899-12-30 13:00:00'), (13, 2, 4, '1899-12-30 08:00:00', '1899-12-30 13:00:00'),
  (14, 2, 5, '1899-12-30 08:00:00', '1899-12-30 13:00:00');
INSERT INTO Räume VALUES
  (1, 'cc0fc1d9-2f76-41ac-a515-a016777633c8', 'Raum 1', 1, 1),
  (2, '3cceee7d-d26b-4752-b7d3-c298d7791b69', 'Raum 2', 2, 2);

-- Patients, their treatments, and this week's appointments (TypID 0 patient appointment, 1 note)
INSERT INTO Patienten VALUES
  (1001, 'Max', 'Muster', '0664 111 22 33', 'max.muster@mail.example', '74de9d85-f466-42d3-af30-f50634144279', 1),
  (1002, 'Eva', 'Klein', '0664 222 33 44', NULL, 'c8ab08bc-5881-4bab-9db0-df31e730c66c', 1),
  (1003, 'Paul', 'Gruber', '0676 333 44 55', 'paul.gruber@mail.example', 'c3912121-84e2-4049-b40b-bd131dcafc8f', 2);
INSERT INTO Behandlungen VALUES
  (1, 1001, datetime('now', 'localtime', '-20 days', 'start of day', '+9 hours'), 0),
  (1, 1002, datetime('now', 'localtime', '-10 days', 'start of day', '+10 hours'), 0),
  (2, 1003, datetime('now', 'localtime', '-10 days', 'start of day', '+8 hours'), 0);
CREATE TEMP TABLE week AS SELECT date('now', 'localtime', '-6 days', 'weekday 1') AS monday;
INSERT INTO Termine
  SELECT 1, 1, 1001, 1, datetime(monday, '+9 hours'), datetime(monday, '+9 hours', '+50 minutes'), 'Erstbefundung', 0, 1 FROM week UNION ALL
  SELECT 2, 1, 1002, 1, datetime(monday, '+1 days', '+10 hours'), datetime(monday, '+1 days', '+10 hours', '+50 minutes'), 'Nacken', 0, 1 FROM week UNION ALL
  SELECT 3, 2, 1003, 2, datetime(monday, '+2 days', '+8 hours'), datetime(monday, '+2 days', '+8 hours', '+50 minutes'), 'Knie links', 0, 1 FROM week UNION ALL
  SELECT 4, 1, 1001, 1, datetime(monday, '+3 days', '+9 hours'), datetime(monday, '+3 days', '+9 hours', '+50 minutes'), NULL, 0, 0 FROM week UNION ALL
  SELECT 5, 2, NULL, NULL, datetime(monday, '+4 days', '+12 hours'), datetime(monday, '+4 days', '+13 hours'), 'Teambesprechung', 1, 0 FROM week;
