/*
 * Declares BugsSummaryRecordControl, which adds no members to BaseBugsSummaryRecordControl, so all
 * its behaviour comes from that base class.
 */
#region "Imports"

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

using velnelio.Business;
using velnelio.Data;

#endregion

namespace velnelio.UI.Controls.SelectEditBugsSummaryPage
{
public class BugsSummaryRecordControl : BaseBugsSummaryRecordControl
{
  #region "Class Declaration"

  /// <summary>
  /// Runs only the base constructor and does no setup of its own.
  /// </summary>
  public BugsSummaryRecordControl()
  {
  }

  #endregion
}

}
