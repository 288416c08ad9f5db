using System.Web;
using System.Web.Security;
using System.Web.UI; 
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Web.UI.WebControls;
using BaseClasses.Utils;
using velnelio.Business;


namespace velnelio.UI.Controls.ShowTaskTablePage
{
#region "Section 1: Place your customizations here."

/// <summary>
/// Customization layer over BaseTaskTableControl, which loads and shows the task rows. Overrides of
/// LoadData, CreateWhereClause, DataBind, SaveData or Validate placed here apply to this table.
/// </summary>
public class TaskTableControl : BaseTaskTableControl
{
        // The BaseTaskTableControl implements the LoadData, DataBind and other
        // methods to load and display the data in a table control.

        // This is the ideal place to add your code customizations. For example, you can override the LoadData, 
        // CreateWhereClause, DataBind, SaveData, GetUIData, and Validate methods.

}

#endregion

}
