using System;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Utils;

namespace velnelio.Business
{
/// <summary>
/// An instance of this class contains all the information from a single row of the Users table.
/// </summary>
[System.Serializable]
public class UsersRecord : BaseUsersRecord
{
	/// <summary>
	/// Public and parameterless, unlike the protected base constructor, so the table class and
	/// serializers can create instances; the base supplies the table binding.
	/// </summary>
	public UsersRecord()
	{
	}
}

}
