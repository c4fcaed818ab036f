namespace drametro.scheduler.desktop
{
    public enum MigrationState
    {
        /// <summary>
        /// Negative values mark finished or skipped states; default (0) means core data only.
        /// </summary>
        DoNotMigrate = -2, // die Daten aus der Datenbank sind zumindest übernommen
        Migrated = -1, // der User hat Daten user1 migriert
        /// <summary>
        /// Being default, an unset MigrationState field reads as MigrateOnlyCoreData.
        /// </summary>
        MigrateOnlyCoreData = default, // der User hat entweder User1 Daten oder bereits den Cal_AssignedUser
        MigrateAll = 1
    }
}
