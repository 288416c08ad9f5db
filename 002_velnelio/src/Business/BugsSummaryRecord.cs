#region Imports

using System;
using System.Web.UI.WebControls;
using System.Xml.Serialization;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

using velnelio.Data;

#endregion

namespace velnelio.Business
{
  /// <summary>
  /// The business object that represents the "BugsSummary" table.
  /// </summary>
  [Serializable]
  public class BugsSummaryRecord : BaseBugsSummaryRecord
  {
    /// <summary>
    /// Binds the record to BugsSummaryTable.Instance through the base constructor, and adds no
    /// members of its own.
    /// </summary>
    public BugsSummaryRecord() : base() {
    }
  
  }
  
}
