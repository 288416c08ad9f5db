using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;

namespace velnelio.Data
{
/// <summary>
/// The SQL Server specific data access implementation of the BaseRolesTable class.
/// </summary>
public class BaseRolesSqlTable : StoredProceduresSQLServerAdapter
{ 
#region Constructors

		/// <summary>
		/// Creates an instance of this data adapter class.
		/// </summary>
		public BaseRolesSqlTable() : base()
		{
		}
		
		/// <summary>
		/// Creates an instance of this data adapter class.
		/// </summary>
		public BaseRolesSqlTable(string connectionName, string applicationName) : base(connectionName, applicationName)
		{
		}

#endregion

}

/// <summary>
/// The SQL Server specific data access implementation of the RolesTable class.
/// </summary>
public class RolesSqlTable : BaseRolesSqlTable
{ 


#region Constructors

    /// <summary>
		/// Creates an instance of this data adapter class.
		/// </summary>
    public RolesSqlTable() : base()
    {
    }

#endregion

}

}
