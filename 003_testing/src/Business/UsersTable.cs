using System;
using System.Runtime.Serialization;

using BaseClasses;
using BaseClasses.Data;

namespace testing.Business
{
/// <summary>
/// You can use the recordset returned by the GetRecords() static function on a DataGrid control. 
/// For example, to show forums information in a DataGrid, just call the GetRecords() 
/// function to return the recordset, then set the DataGrid's DataSource property to reference this 
/// recordset, and call the DataGrid's DataBind() method. After completion you have a nicely formatted 
/// DataGrid showing your records.
/// DataGrid is a standard ASP.NET control with lots of customization possibilities.
/// Please see MSDN for complete reference.
/// </summary>
[Serializable()]
public class UsersTable : BaseUsersTable, ISerializable, ISingleton
{
	//The class is Singleton
	public static readonly UsersTable Instance = new UsersTable();

	void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
	{
		// Writes no state. It only redirects deserialization to the helper type.
		info.SetType(typeof(UsersTable_SerializationHelper));
	}

	[Serializable()]
	private class UsersTable_SerializationHelper : IObjectReference
	{
		/// <summary>
		/// Returns the existing singleton, so a deserialized reference points to the same Instance
		/// rather than a copy.
		/// </summary>
		public virtual Object GetRealObject(StreamingContext context)
		{
			return UsersTable.Instance;
		}
	}

	// private constructor prevents any other class 
	// from instantiating.
	private UsersTable()
	{
	}
}
}
