-- Schema version 1 of the online calendar (drametro.scheduler): the tables and columns of the Db* classes.
-- Revisioned tables (RevisionBase) hold one row per revision, keyed by revision_id; the other tables
-- (NonRevisionBase) are keyed by id. Guids are stored by the provider as 16-byte blobs, dates as ISO 8601 text.

CREATE TABLE revision (
	id INTEGER PRIMARY KEY AUTOINCREMENT,
	guid GUID NOT NULL,
	status INTEGER NOT NULL,            -- 0 current, 1 obsolete, 2 deleted
	editing_user_guid GUID
);
CREATE INDEX revision_guid ON revision (guid, status);

CREATE TABLE therapist (
	revision_id INTEGER PRIMARY KEY REFERENCES revision (id),
	user_guid GUID,
	firstname TEXT,
	lastname TEXT,
	display_name TEXT,
	email TEXT,
	phone TEXT,
	color INTEGER,
	default_room_guid GUID,
	default_appmt_type INTEGER,
	default_appmt_duration INTEGER,     -- minutes
	is_active BOOLEAN,
	allow_double_occupancy BOOLEAN
);

CREATE TABLE room (
	revision_id INTEGER PRIMARY KEY REFERENCES revision (id),
	display_name TEXT,
	default_therapist_guid GUID,
	color INTEGER,
	default_appmt_type INTEGER,
	default_appmt_duration INTEGER,
	is_active BOOLEAN,
	allow_double_occupancy BOOLEAN
);

CREATE TABLE patient (
	revision_id INTEGER PRIMARY KEY REFERENCES revision (id),
	creator_therapist_guid GUID,
	natural_person_guid GUID,
	firstname TEXT,
	lastname TEXT,
	phone TEXT,
	email TEXT
);

CREATE TABLE permission (
	revision_id INTEGER PRIMARY KEY REFERENCES revision (id),
	granted_by_therapist_guid GUID,
	granted_to_user_guid GUID,
	permission_type INTEGER
);

CREATE TABLE appointment (
	revision_id INTEGER PRIMARY KEY REFERENCES revision (id),
	therapist_guid GUID,
	room_guid GUID,
	patient_guid GUID,
	start_date DATETIME,
	end_date DATETIME,
	appmt_type INTEGER,
	appmt_status INTEGER,
	all_day BOOLEAN,
	is_series_start BOOLEAN,
	description TEXT,
	recurrence_info TEXT,
	reminder_info TEXT
);
CREATE INDEX appointment_dates ON appointment (start_date, end_date);

CREATE TABLE device (
	id INTEGER PRIMARY KEY AUTOINCREMENT,
	hardware_name TEXT,
	device_guid GUID
);

CREATE TABLE tag (
	id INTEGER PRIMARY KEY AUTOINCREMENT,
	creator_therapist_guid GUID,
	text TEXT,
	display_name TEXT,
	color INTEGER,
	is_private BOOLEAN
);

CREATE TABLE appointment_tag (
	appointment_guid GUID NOT NULL,
	tag_id INTEGER NOT NULL REFERENCES tag (id)
);
CREATE INDEX appointment_tag_appointment ON appointment_tag (appointment_guid);

CREATE TABLE worktime_model (
	id INTEGER PRIMARY KEY AUTOINCREMENT,
	creator_therapist_guid GUID,
	resource_guid GUID,
	display_name TEXT,
	start_date DATETIME,
	end_date DATETIME                   -- NULL: open-ended
);

CREATE TABLE worktime (
	id INTEGER PRIMARY KEY AUTOINCREMENT,
	worktime_model_id INTEGER REFERENCES worktime_model (id),
	day_of_week INTEGER,                -- 0 Sunday .. 6 Saturday
	start_time INTEGER,                 -- seconds since midnight
	end_time INTEGER
);

CREATE TABLE user_setting (
	id INTEGER PRIMARY KEY AUTOINCREMENT,
	user_guid GUID,
	repository TEXT
);

PRAGMA user_version = 1;
