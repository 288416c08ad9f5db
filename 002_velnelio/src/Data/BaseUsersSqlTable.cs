#region Imports

using System.Data.SqlClient;

using BaseClasses.Data.SqlProvider;
using BaseClasses;
using BaseClasses.Data;

using velnelio.Business;

#region Custom Using Statements

#endregion

#endregion

namespace velnelio.Data
{
  /// <summary>
  /// An class used as a provider for the "Users" table.
  /// </summary>
  /// <remarks>
  /// For internal use only.
  /// </remarks>
  public class BaseUsersSqlTable : StoredProceduresSQLServerAdapter
  {
    /// <summary>
    /// Leaves the choice of connection to StoredProceduresSQLServerAdapter's own parameterless
    /// constructor.
    /// </summary>
    public BaseUsersSqlTable() : base()
    {
    }

    /// <summary>
    /// Passes connectionName and applicationName to the adapter unchanged.
    /// </summary>
    public BaseUsersSqlTable(string connectionName, string applicationName) : base(connectionName, applicationName)
    {
    }
  }
}
