using System;
using System.Runtime.Serialization;

using BaseClasses;
using BaseClasses.Data;

namespace buglog.Business
{
/// <summary>
/// The Roles table of the buglog database. This class is a singleton: use <see cref="Instance"/>
/// or the static members of <see cref="BaseRolesTable"/>.
/// </summary>
[Serializable()]
public class RolesTable : BaseRolesTable, ISerializable, ISingleton
{
	public static readonly RolesTable Instance = new RolesTable();

	void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
	{
		// Writes no state. It only redirects deserialization to the helper type.
		info.SetType(typeof(RolesTable_SerializationHelper));
	}

	[Serializable()]
	private class RolesTable_SerializationHelper : IObjectReference
	{
		/// <summary>
		/// Returns the existing singleton, so a deserialized reference points to the same Instance.
		/// </summary>
		public virtual Object GetRealObject(StreamingContext context)
		{
			return RolesTable.Instance;
		}
	}

	// private constructor prevents any other class from instantiating.
	private RolesTable()
	{
	}
}
}
