/*
 * Adapter for stored-procedure access to the bugs summary table on SQL Server. Both constructors
 * only forward to StoredProceduresSQLServerAdapter.
 */
using System.Data.SqlTypes;
using BaseClasses;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Data;


namespace testing.Data
{
public class BaseBugsSummarySqlTable : StoredProceduresSQLServerAdapter
{

	public BaseBugsSummarySqlTable()
	{
		
	}
	
	/// <summary>
	/// The connection and application names are passed unchanged to the base adapter.
	/// </summary>
	public BaseBugsSummarySqlTable(string connectionName, string applicationName) : base(connectionName, applicationName)
	{
	}

} // End of BaseBugsSummarySqlTable


} // End Namespace
