using System;
using System.Runtime.Serialization;

using BaseClasses;
using BaseClasses.Data;

namespace buglog.Business
{
/// <summary>
/// The Users table of the buglog database. This class is a singleton: use <see cref="Instance"/>
/// or the static members of <see cref="BaseUsersTable"/>.
/// </summary>
[Serializable()]
public class UsersTable : BaseUsersTable, ISerializable, ISingleton
{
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
		/// Returns the existing singleton, so a deserialized reference points to the same Instance.
		/// </summary>
		public virtual Object GetRealObject(StreamingContext context)
		{
			return UsersTable.Instance;
		}
	}

	// private constructor prevents any other class from instantiating.
	private UsersTable()
	{
	}
}
}
