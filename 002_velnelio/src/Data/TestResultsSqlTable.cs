using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;

namespace velnelio.Data
{
/// <summary>
/// The SQL Server specific data access implementation of the BaseTestResultsTable class.
/// </summary>
public class BaseTestResultsSqlTable : StoredProceduresSQLServerAdapter
{ 
#region Constructors

		/// <summary>
		/// Creates an instance of this data adapter class.
		/// </summary>
		public BaseTestResultsSqlTable() : base()
		{
		}
		
		/// <summary>
		/// Creates an instance of this data adapter class.
		/// </summary>
		public BaseTestResultsSqlTable(string connectionName, string applicationName) : base(connectionName, applicationName)
		{
		}

#endregion

}

/// <summary>
/// The SQL Server specific data access implementation of the TestResultsTable class.
/// </summary>
public class TestResultsSqlTable : BaseTestResultsSqlTable
{ 
#region Constructors

		/// <summary>
		/// Creates an instance of this data adapter class.
		/// </summary>
		public TestResultsSqlTable() : base()
		{
		}

#endregion

}

}
