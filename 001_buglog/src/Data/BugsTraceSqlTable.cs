using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;

namespace buglog.Data
{
  /// <summary>
  /// The provider for the "BugsTrace" table. It adds no members to the stored-procedure adapter.
  /// </summary>
  public class BugsTraceSqlTable : StoredProceduresSQLServerAdapter
  {
    public BugsTraceSqlTable() : base()
    {
    }

    public BugsTraceSqlTable(string connectionName, string applicationName) : base(connectionName, applicationName)
    {
    }
  }
}
