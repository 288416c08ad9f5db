/*
 * Adapter for stored-procedure access to the roles table on SQL Server. Both constructors add
 * nothing and only forward to StoredProceduresSQLServerAdapter.
 */
using System.Data.SqlTypes;
using BaseClasses;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Data;


namespace testing.Data
{
public class BaseRolesSqlTable : StoredProceduresSQLServerAdapter
{

	public BaseRolesSqlTable()
	{
		
	}
	
	public BaseRolesSqlTable(string connectionName, string applicationName) : base(connectionName, applicationName)
	{
	}

} // End of BaseRolesSqlTable


} // End Namespace
