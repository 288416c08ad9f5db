// Stand-in for the runtime library's BaseClasses.Data.SqlProvider.StoredProceduresSQLServerAdapter: base of the
// app's XxxSqlTable adapters. It only carries the connection and application names: the tables build and run
// their SQL themselves (see PrimaryKeyTable), so it has no metadata of its own.
namespace BaseClasses.Data.SqlProvider
{
    public class StoredProceduresSQLServerAdapter : IRelationalDataAdapter
    {
        public StoredProceduresSQLServerAdapter()
        {
        }

        public StoredProceduresSQLServerAdapter(string connectionName, string applicationName)
        {
            ConnectionName = connectionName;
            ApplicationName = applicationName;
        }

        public string ConnectionName { get; set; }

        public string ApplicationName { get; set; }

        public object AdapterMetaData
        {
            get { return null; }
        }
    }
}
