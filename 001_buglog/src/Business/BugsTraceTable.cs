using System;
using System.Runtime.Serialization;

using BaseClasses;
using BaseClasses.Data;

namespace buglog.Business
{
/// <summary>
/// The BugsTrace table of the buglog database. This class is a singleton: use <see cref="Instance"/>
/// or the static members of <see cref="BaseBugsTraceTable"/>.
/// </summary>
[Serializable()]
public class BugsTraceTable : BaseBugsTraceTable, ISerializable, ISingleton
{
	public static readonly BugsTraceTable Instance = new BugsTraceTable();

	void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
	{
		// Writes no state. It only redirects deserialization to the helper type.
		info.SetType(typeof(BugsTraceTable_SerializationHelper));
	}

	[Serializable()]
	private class BugsTraceTable_SerializationHelper : IObjectReference
	{
		/// <summary>
		/// Returns the existing singleton, so a deserialized reference points to the same Instance.
		/// </summary>
		public virtual Object GetRealObject(StreamingContext context)
		{
			return BugsTraceTable.Instance;
		}
	}

	// private constructor prevents any other class from instantiating.
	private BugsTraceTable()
	{
	}
}
}
