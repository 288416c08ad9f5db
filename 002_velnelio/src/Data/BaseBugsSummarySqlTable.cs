using System.Web;
using System.Web.Security;
using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;

namespace velnelio.Data
{
/// <summary>
/// The BaseBugsSummarySqlTable class provides the data access
/// for the BugsSummary table through the SQL Server stored procedures adapter.
/// </summary>
public class BaseBugsSummarySqlTable : StoredProceduresSQLServerAdapter
{
  public BaseBugsSummarySqlTable() : base()
  {
  }

  /// <summary>
  /// Passes both names straight to the stored-procedures adapter instead of letting the
  /// parameterless constructor choose them.
  /// </summary>
  public BaseBugsSummarySqlTable(string connectionName, string applicationName) : base(connectionName, applicationName)
  {
  }
}

}
