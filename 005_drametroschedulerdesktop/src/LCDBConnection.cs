using System;
using System.IO;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;

namespace drametro.scheduler.desktop
{
    /// <summary>
    /// Verbindung zum lokalen Cache eines Kalenders: eine XPO-Datenbank je Kalender, die Datei
    /// &lt;Kalender-Guid&gt;.lc im Ordner der Kalenderdatenbank (SQLiteConnection.DBFolder).
    /// </summary>
    internal static class LCDBConnection
    {
        static IDataLayer _DataLayer;

        /// <summary>
        /// Session, in der alle LC-Objekte des Programms leben; LCDBMinister.CommitChanges schreibt sie.
        /// </summary>
        public static UnitOfWork GlobalSession { get; private set; }

        public static bool IsConnected => GlobalSession != null;

        /// <summary>
        /// Öffnet (oder erstellt) den Cache des Kalenders und macht ihn zur Standard-Datenschicht,
        /// damit auch new Session() und new XPCollection&lt;T&gt;() ihn nutzen.
        /// </summary>
        public static void Connect(Guid calendarGuid)
        {
            Directory.CreateDirectory(SQLiteConnection.DBFolder);
            string file = Path.Combine(SQLiteConnection.DBFolder, calendarGuid.ToString("N") + ".lc");
            IDataLayer dataLayer = XpoDefault.GetDataLayer(SQLiteConnectionProvider.GetConnectionString(file, null), AutoCreateOption.DatabaseAndSchema);

            GlobalSession?.Dispose();
            _DataLayer?.Dispose();
            _DataLayer = XpoDefault.DataLayer = dataLayer;
            GlobalSession = new UnitOfWork(dataLayer);
            // Listen des vorigen Kalenders verwerfen
            LCDBMinister.Reset();
        }
    }
}
