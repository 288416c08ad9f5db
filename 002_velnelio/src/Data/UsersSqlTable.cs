#region "Imports"


//CodeGenStart:Imports
using BaseClasses;
using BaseClasses.Data;

using velnelio.Business;
//CodeGenEnd:Imports

#endregion

namespace velnelio.Data
{
  /// <summary>
  /// Adds no members of its own, so all its behaviour comes from BaseUsersSqlTable.
  /// </summary>
  public class UsersSqlTable : BaseUsersSqlTable
  {
	#region "Constructor"
	
	/// <summary>
	/// Runs only the base constructor and does no setup of its own.
	/// </summary>
	public UsersSqlTable() : base()
	{
	}

	#endregion
  }
}
