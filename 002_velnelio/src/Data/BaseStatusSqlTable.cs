namespace velnelio.Data {

    // A class which provides access to the database connection parameters and the
    // table and column names used by the business objects (rows) in the 
    // "Status" table.
    public class BaseStatusSqlTable : BaseClasses.Data.SqlProvider.StoredProceduresSQLServerAdapter
    {
        // This constructor accepts a connection name and an application name which are
        // passed on to the base adapter.
        public BaseStatusSqlTable(string connectionName, string applicationName) : base(connectionName, applicationName) {}

        /// <summary>
        /// This form passes no connection or application name; the base adapter's parameterless
        /// constructor supplies them.
        /// </summary>
        public BaseStatusSqlTable() : base() {}

    }
}
