using System;
using System.Runtime.Serialization;


using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Web.UI.WebControls;

using BaseClasses.Data;

namespace testing.Business
{	
  	/// <summary>
	/// The BugsSummaryTable class represents the BugsSummary table defined in the testing Database.
	/// </summary>
	/// <remarks>
	/// This class can not be inherited or instantiated.  To reference this table, use its static members.
	/// This class is a Singleton; only one instance may exist.
	/// </remarks>
    [Serializable]
	public class BugsSummaryTable : BaseBugsSummaryTable, ISerializable, ISingleton
	{
	  #region "Constructors / Finalizers"
	  /// <summary>
	  /// The constructor is private so that Instance stays the only object.
	  /// </summary>
	  private BugsSummaryTable() {}
	  #endregion
        public static readonly BugsSummaryTable Instance = new BugsSummaryTable();
      
      /// <summary>
      /// Serialization writes a helper type in place of the table. On deserialization, the helper's
      /// GetRealObject returns Instance, so no second copy appears.
      /// </summary>
      void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) {
        info.SetType(typeof(BugsSummaryTable_SerializationHelper));
      }

      [Serializable]
      private class BugsSummaryTable_SerializationHelper : IObjectReference {
        public virtual Object GetRealObject(StreamingContext context) {
          return BugsSummaryTable.Instance;
        }
      }
    }
}
