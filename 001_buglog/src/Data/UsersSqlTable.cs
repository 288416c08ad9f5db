using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;

namespace buglog.Data
{
  /// <summary>
  /// The provider for the "Users" table. It adds no members to the stored-procedure adapter.
  /// </summary>
  public class UsersSqlTable : StoredProceduresSQLServerAdapter
  {
    public UsersSqlTable() : base()
    {
    }

    public UsersSqlTable(string connectionName, string applicationName) : base(connectionName, applicationName)
    {
    }
  }
}
