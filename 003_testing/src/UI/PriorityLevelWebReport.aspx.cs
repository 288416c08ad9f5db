/*
 * Shows priority levels as a read-only report. On the first request it authorizes the user, sets
 * the validation summary header and loads the table control inside a database transaction. A
 * postback whose event target is ChildWindowPostBack reloads and rebinds that control. Load errors
 * are caught and passed to RegisterJScriptAlert rather than failing the request. Two static page
 * methods let client script fetch one record field for a popup, either as encoded text or as an
 * image tag.
 */
#region "Imports"

using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BaseClasses.Utils;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Web.UI.WebControls;
using Sample.Web.UI.Compatibility;
using System.Web.UI.MobileControls;
using BaseClasses.Resources;

#endregion

namespace testing.UI
{
#region "Code-Behind Class for P560"

// Web Page: PriorityLevelWebReport (Rapid Application Development Framework - Transaction Wizard Web Application)
// Description: The use case page (UCP) presents records in a simple web report.


public class PriorityLevelWebReport
            : testing.UI.BaseApplicationPage, System.Web.SessionState.IRequiresSessionState
    {


                
        
#region "Section 1: Place your customizations here."

        
        

        

        

        

        
#endregion


#region "Control Events"

#region "Event Handlers for Event Handlers"

    /// <summary>
    /// Raised at Init and empty here; because it is virtual, a subclass can attach control handlers
    /// in it before postback events fire.
    /// </summary>
    protected virtual void Page_InitializeEventHandlers(object sender, System.EventArgs e)
    {
    }

#endregion

#region "RecordControl-Defined Events"

#endregion


#endregion


#region "Declarations"

    /// <summary>
    /// ASP.NET assigns these fields from the markup controls with the same IDs when it builds the
    /// page, so a field name must keep matching its control's ID.
    /// </summary>
    protected System.Web.UI.WebControls.Literal PageTitle;
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected BaseClasses.Web.UI.WebControls.ScrollCoordinates ScrollCoordinates;
    protected BaseClasses.Web.UI.WebControls.BasePageSettings PageSettings;
    protected System.Web.UI.ScriptManager scriptManager1;
    protected Header PageHeader;
    protected Menu MenuV;
    protected System.Web.UI.UpdateProgress PriorityLevelTableControlUpdateProgress;
    protected System.Web.UI.WebControls.Literal PriorityLevelTitle;
    protected System.Web.UI.WebControls.Label PriorityLevelTotalItems;
    protected System.Web.UI.WebControls.Literal PriorityLevelLabel1;
    protected System.Web.UI.WebControls.Repeater PriorityLevelTableControlRepeater;
    protected testing.UI.Controls.PriorityLevelWebReport.PriorityLevelTableControl PriorityLevelTableControl;
    protected System.Web.UI.UpdatePanel PriorityLevelTableControlUpdatePanel;
    protected Footer PageFooter;
    protected Sample.Web.UI.Compatibility.ValidationSummary ValidationSummary1;
    protected System.Web.UI.HtmlControls.HtmlForm Form1;
    protected System.Web.UI.HtmlControls.HtmlGenericControl Body1;

#endregion


#region "Constructor (for Initialization)"
         
         /// <summary>
         /// Initialize is called from the constructor so the Init and Load handlers are attached
         /// before the lifecycle raises those events.
         /// </summary>
         public PriorityLevelWebReport()
   {
            Initialize();
   }
#endregion

#region "Events"

    private void Initialize()
   {
      this.Init += new EventHandler(Page_InitializeEventHandlers);
      this.Load += new System.EventHandler(this.Page_Load);
   }


    /// <summary>
    /// Authorize runs before any data is loaded. A postback reloads nothing here unless
    /// __EVENTTARGET, the form field naming the control that caused the postback, equals
    /// ChildWindowPostBack.
    /// </summary>
    protected virtual void Page_Load(Object sender, EventArgs e)
    {
        this.Authorize(this.GetAuthorizedRoles());
        
        if (!this.IsPostBack) {
            Sample.Web.UI.Compatibility.ValidationSummary validationSummary = this.ValidationSummary1;
            validationSummary.HeaderText = GetResourceValue("ValidationSummaryHeaderText", "testing");
            this.LoadData();
            return;
        }

        if (this.Request["__EVENTTARGET"] == "ChildWindowPostBack") {
            try {
                BaseClasses.Utils.DbUtils.StartTransaction();
                this.PriorityLevelTableControl.LoadData();
                this.DataBind();
            }
            catch (Exception ex) {
                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
                
            }
            finally {
                // Closes the transaction opened above even when loading throws; the exception text
                // goes to a script alert keyed Page_Load_Error_Message.
                BaseClasses.Utils.DbUtils.EndTransaction();
            }
        }
    }

                

#endregion


#region "Methods"

    public void LoadData()
    {
        this.LoadData_Base();
    }

    /// <summary>
    /// WebMethodAttribute on a public static page member exposes it to client script as an ASP.NET
    /// page method; being static, it cannot reach this page's controls.
    /// </summary>
    [System.Web.Services.WebMethodAttribute()]
    public static object[] GetRecordFieldValue(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
        return GetRecordFieldValue_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
    }
          
        
    [System.Web.Services.WebMethodAttribute()]
    public static object[] GetImage(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)        
    {
        return GetImage_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
    }


#endregion


#region "Base Methods"

    /// <summary>
    /// Returns title, encoded field text, persist, width, height and scroll bar in that order, so
    /// width comes before height even though the parameters list height first.
    /// </summary>
    public static object[] GetRecordFieldValue_Base(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
        AuthorizePageMethod();
        string content = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(BaseClasses.Utils.MiscUtils.GetFieldData(tableName, recordID, columnName));
        return new object[] { title, content, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar };
    }

    public static object[] GetImage_Base(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
        // For table T, column C and record 5 this builds
        // ../Shared/ExportFieldValue.aspx?Table=T&Field=C&Record=5, and HtmlAttributeEncode then
        // writes each & as &amp; so the URL fits inside the src attribute.
        string imageUrl = "../Shared/ExportFieldValue.aspx?Table=" + tableName + "&Field=" + columnName + "&Record=" + recordID;
        string content = "<IMG src =\"" + HttpUtility.HtmlAttributeEncode(imageUrl) + "\"/>";
        return new object[] { title, content, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar };
    }

    public void LoadData_Base()
    {
        try {
            if (!this.IsPostBack) {
                BaseClasses.Utils.DbUtils.StartTransaction();
                this.PriorityLevelTableControl.LoadData();
                this.DataBind();
            }
        }
        catch (Exception ex) {
            BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
        }
        finally {
            // Uses the same IsPostBack test as the try block, so EndTransaction runs only when
            // StartTransaction did; on a postback the whole method does nothing.
            if (!this.IsPostBack) {
                BaseClasses.Utils.DbUtils.EndTransaction();
            }
        }
    }

#endregion



}

#endregion

}
