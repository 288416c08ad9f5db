#region "Imports"

using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.Common;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;
using velnelio.Business;
using velnelio.Data;

#endregion

namespace velnelio.UI.Controls.SelectEditRolesPage
{
/// <summary>
/// Customisation layer over BaseRolesRecordControl. Overriding its virtual methods here changes
/// loading, binding, validation or saving.
/// </summary>
public class RolesRecordControl : BaseRolesRecordControl
{
        // The BaseRolesRecordControl implements the LoadData, DataBind and other
        // methods to load and display the data in a table control.

        // This is the ideal place to add your code customizations. For example, you can override the LoadData, 
        // CreateWhereClause, DataBind, SaveData, GetUIData, and Validate methods.

}

}

namespace velnelio.Business
{
    [Serializable]
  public class TestResultsRecord : BaseTestResultsRecord
  {
  }
}
