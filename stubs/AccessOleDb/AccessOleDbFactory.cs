// Stand-in for the Jet OLE DB provider of the MS Access practice database (not available here): the provider
// factory, registered under system.data/DbProviderFactories and named by the program's "AccessProvider" setting.
using System.Data.Common;

namespace AccessOleDb
{
    public sealed class AccessOleDbFactory : DbProviderFactory
    {
        public static readonly AccessOleDbFactory Instance = new AccessOleDbFactory();

        public override DbConnection CreateConnection()
        {
            return new AccessOleDbConnection();
        }
    }
}
