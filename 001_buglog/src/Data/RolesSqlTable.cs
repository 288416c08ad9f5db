using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;

namespace buglog.Data
{
  /// <summary>
  /// The provider for the "Roles" table. It adds no members to the stored-procedure adapter.
  /// </summary>
  public class RolesSqlTable : StoredProceduresSQLServerAdapter
  {
    public RolesSqlTable() : base()
    {
    }

    public RolesSqlTable(string connectionName, string applicationName) : base(connectionName, applicationName)
    {
    }
  }
}
