using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;

namespace velnelio.Data
{
/// <summary>
/// The SQL Server specific data access implementation of the BaseTestCasesTable class.
/// </summary>
public class BaseTestCasesSqlTable : StoredProceduresSQLServerAdapter
{ 
#region Constructors

		/// <summary>
		/// Creates an instance of this data adapter class.
		/// </summary>
		public BaseTestCasesSqlTable() : base()
		{
		}
		
		/// <summary>
		/// Creates an instance of this data adapter class.
		/// </summary>
		public BaseTestCasesSqlTable(string connectionName, string applicationName) : base(connectionName, applicationName)
		{
		}

#endregion

}

/// <summary>
/// The SQL Server specific data access implementation of the TestCasesTable class.
/// </summary>
public class TestCasesSqlTable : BaseTestCasesSqlTable
{ 


#region Constructors

    /// <summary>
		/// Creates an instance of this data adapter class.
		/// </summary>
    public TestCasesSqlTable() : base()
    {
    }

#endregion

}

}
