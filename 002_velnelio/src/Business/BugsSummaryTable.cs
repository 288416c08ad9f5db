/*
 * Exposes one shared BugsSummaryTable through Instance and keeps it single across serialization:
 * the stored form names only a helper type, whose GetRealObject hands back Instance.
 */
using System;
using System.Runtime.Serialization;

using BaseClasses;
using BaseClasses.Data;

namespace velnelio.Business
{
  [Serializable()]
	public class BugsSummaryTable : BaseBugsSummaryTable, ISerializable, ISingleton
	{
    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
    {
		  info.SetType(typeof(BugsSummaryTable_SerializationHelper));
    }

    [Serializable()]
		private class BugsSummaryTable_SerializationHelper : IObjectReference
    {
      public virtual object GetRealObject(StreamingContext context)
      {
          return BugsSummaryTable.Instance;
      }
    }

		public static readonly BugsSummaryTable Instance = new BugsSummaryTable();

		#region Constructors

		/// <summary>
		/// Private, so Instance is the only way to obtain one.
		/// </summary>
		private BugsSummaryTable() : base()
		{
		}

		#endregion

   }

}
