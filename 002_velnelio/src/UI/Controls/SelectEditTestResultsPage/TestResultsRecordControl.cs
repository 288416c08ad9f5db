#region "Using statements"    

using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml.XPath;

using BaseClasses;
using BaseClasses.Web.UI.WebControls;
using BaseClasses.Data;
using BaseClasses.Utils;

using velnelio.Business;
using velnelio.UI;

#endregion


namespace velnelio.UI.Controls.SelectEditTestResultsPage
{
#region "Section 1: Place your customizations here"

    
/// <summary>
/// Adds nothing to BaseTestResultsRecordControl, so every load, bind, save and delete step comes
/// from the base class; overrides placed here replace the base behaviour for this page.
/// </summary>
public class TestResultsRecordControl : BaseTestResultsRecordControl
{

      // The BaseTestResultsRecordControl implements the LoadData, DataBind and other
      // methods to load and display the data in a table control.

      // This is the ideal place to add your code customizations. For example, you can override the LoadData, 
      // CreateWhereClause, DataBind, SaveData, GetUIData, and Validate methods.
      
}

    
#endregion

}
