using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;

namespace velnelio.Data
{
/// <summary>
/// The SQL Server specific data access implementation of the BaseTaskTable class.
/// </summary>
public class BaseTaskSqlTable : StoredProceduresSQLServerAdapter
{ 
#region Constructors

		/// <summary>
		/// Creates an instance of this data adapter class.
		/// </summary>
		public BaseTaskSqlTable() : base()
		{
		}
		
		/// <summary>
		/// Creates an instance of this data adapter class.
		/// </summary>
		public BaseTaskSqlTable(string connectionName, string applicationName) : base(connectionName, applicationName)
		{
		}

#endregion

}

/// <summary>
/// The SQL Server specific data access implementation of the TaskTable class.
/// </summary>
public class TaskSqlTable : BaseTaskSqlTable
{ 
#region Constructors

		/// <summary>
		/// Creates an instance of this data adapter class.
		/// </summary>
		public TaskSqlTable() : base()
		{
		}

#endregion

}

}
