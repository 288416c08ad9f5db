using System;
using System.Runtime.Serialization;
using BaseClasses;
namespace velnelio.Business
{
    /// <summary>
    /// The single instance of the Status table.
    /// </summary>
	[Serializable()]
	public class StatusTable : BaseStatusTable, ISerializable, ISingleton
	{
		/// <summary>
		/// Only the helper type is written, so none of the table's state is serialized.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.SetType(typeof(StatusTable.StatusTable_SerializationHelper));
		}

		private StatusTable()
		{
		}

		public static readonly StatusTable Instance = new StatusTable();

		/// <summary>
		/// Resolves a deserialized table back to the single instance.
		/// </summary>
		[Serializable()]
		private class StatusTable_SerializationHelper : IObjectReference
		{
			/// <summary>
			/// Deserializing hands back the existing singleton instead of creating a second table.
			/// </summary>
			public virtual object GetRealObject(StreamingContext context)
			{
				return StatusTable.Instance;
			}
		}
	}
}
