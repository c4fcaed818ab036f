/*
 * Configurators for MS Access, SQLite and Firebird. MS Access and SQLite report Accessible as true
 * and keep the default Configure, so with a data folder set they pass DSConfigurator's validation.
 * Firebird keeps Accessible false and adds a warning, so it can be shown but not set up.
 */
using DevExpress.Xpo.DB;
using cyrivo.fso;
using cyrivo.helper;

namespace cyrivo.app.ds
{
    //*******************
    public sealed class DSConfiguratorMSAccess : DSConfigurator
    {
        public DSConfiguratorMSAccess() : this(new DBConfigurationMSAccess())
        {

        }
        private DSConfiguratorMSAccess(IDBConfiguration dataStoreDef) : base(dataStoreDef)
        {
            DSSystemName = "Microsoft Access Datei";
        }
        /// <summary>
        /// Beyond a data folder, this is all validation needs, since Configure is not overridden.
        /// </summary>
        public override bool Accessible
        {
            get
            {
                return true;
            }
        }
        public override string Information { get { return "Die Microsoft Access Datenbank sollte nur für das Testen des Programmes gewählt werden."; } }
    }
    //*******************
    public sealed class DSConfiguratorSQLite : DSConfigurator
    {
        public DSConfiguratorSQLite() : this(new DBConfigurationSQLite())
        {
        }
        private DSConfiguratorSQLite(IDBConfiguration dataStoreDef) : base(dataStoreDef)
        {
            DSSystemName = "SQLite Datenbank";
        }
        public override bool Accessible
        {
            get
            {
                return true;
            }
        }
        public override string Information
        {
            get
            {
                return
                    "Die SQLite Datenbank ist für Einzelpraxen vorgesehen.\nFür Praxisgemeinschaften mit mehreren gleichzeitig arbeitenden KollegInnen ist sie nicht geeignet.";
            }
        }
    }
    //*******************
    public sealed class DSConfiguratorFireBird : DSConfigurator
    {
        /// <summary>
        /// Wraps DBConfigurationFirebirdServer, so its defaults for user, charset and server mode
        /// apply.
        /// </summary>
        public DSConfiguratorFireBird() : this(new DBConfigurationFirebirdServer())
        {
        }
        private DSConfiguratorFireBird(IDBConfiguration dataStoreDef) : base(dataStoreDef)
        {
            DSSystemName = "Firebird DatenBank Server";
            Warnings.Add("Zur Zeit ist noch keine Konfiguration dafür implementiert!");
        }
        public override string Information
        {
            get
            {
                return
                    "Eine Anbindung an einen Firebird Datenbank Server muss manuell durchgeführt werden. Bitte kontaktiere unseren Support.";
            }
        }
    }
    //*******************
}
