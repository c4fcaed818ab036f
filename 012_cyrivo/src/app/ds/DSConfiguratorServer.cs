/*
 * Configurators for the Microsoft SQL Server and MySQL database servers. Both keep Accessible at
 * its false default, so CreateConfiguration rejects them; they supply only a name, an information
 * text and one warning each.
 */
using DevExpress.Xpo.DB;
using cyrivo.helper;

namespace cyrivo.app.ds
{
    //*******************
    public sealed class DSConfiguratorMSSqlServer : DSConfigurator
    {
        /// <summary>
        /// The public constructor creates the provider's DBConfiguration itself; the private one
        /// hands it to the base and sets the display texts.
        /// </summary>
        public DSConfiguratorMSSqlServer() : this(new DBConfigurationMSSqlServer())
        {

        }
        private DSConfiguratorMSSqlServer(IDBConfiguration dataStoreDef) : base(dataStoreDef)
        {
            DSSystemName = "Microsoft SQL Server";
            Warnings.Add("Bitte setz dich mit unserem Support in Verbindung, um die technischen Details zu besprechen.");
        }
        public override string Information { get { return "Der Microsoft SQL Server ist die Datenbank für Praxisgemeinschaften, die in einem lokalen Netzwerk zusammenarbeiten.\nDiese Datenbank kann nur durch unseren Support konfiguriert werden."; } }
    }
    //*******************
    public sealed class DSConfiguratorMySql : DSConfigurator
    {
        public DSConfiguratorMySql() : this(new DBConfigurationMySql())
        {

        }
        private DSConfiguratorMySql(IDBConfiguration dataStoreDef) : base(dataStoreDef)
        {
            DSSystemName = "MySql Datenbank Server";
            Warnings.Add("Zur Zeit ist noch keine Konfiguration dafür implementiert!");
        }
        public override string Information { get { return "Eine Anbindung an einen MySql Datenbank Server muss manuell durchgeführt werden. Bitte kontaktiere unseren Support."; } }
    }
    //*******************
}
