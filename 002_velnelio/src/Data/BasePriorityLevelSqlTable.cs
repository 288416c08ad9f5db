using System.Xml.Serialization;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;

namespace velnelio.Data
{
/// <summary>
/// The BasePriorityLevelSqlTable class extends the 
/// <see cref="StoredProceduresSQLServerAdapter"/> class and executes all the queries and 
/// stored procedures related to the PriorityLevelTable table.
/// </summary>
public class BasePriorityLevelSqlTable : StoredProceduresSQLServerAdapter
{

	 
	/// <summary>
    /// Default constructor.
    /// </summary>
	public BasePriorityLevelSqlTable() : base() {	}

    /// <summary>
    /// Overloaded constructor.
    /// </summary>
    /// <param name="connectionName">Name of the connection.</param>
    /// <param name="applicationName">Name of the application.</param>
    public BasePriorityLevelSqlTable(string connectionName, string applicationName) : base(connectionName, applicationName) { }

}
}
