/*
 * Runs a search-and-edit page for priority levels whose data lives in one record control. The
 * first request authorizes the user, sets the validation summary header and loads that control
 * inside a database transaction, and a ChildWindowPostBack postback reloads and rebinds it.
 * PreRender is routed to client script registration. Static page methods serve client script with
 * popup field text, popup image tags and autocomplete suggestions for the search box; the
 * suggestions come from a fresh record control instance. Load errors are caught and handed to
 * RegisterJScriptAlert.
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
#region "Code-Behind Class for P487"

// Web Page: SearchEditPriorityLevelPage (Rapid Application Development Framework - Transaction Wizard Web Application)
// Description: The use case page (UCP) manages a single (free-standing) table transaction in which user can query (filter), insert, update, and delete records. This UCP is shown in full page mode and it is accessed by clicking on a link.


public class SearchEditPriorityLevelPage
            : testing.UI.BaseApplicationPage, System.Web.SessionState.IRequiresSessionState
    {


#region "Control Events"

#region "Event Handlers for Event Handlers"

    /// <summary>
    /// Empty Init hook; a subclass can override it to wire control handlers before postback events
    /// are raised.
    /// </summary>
    protected virtual void Page_InitializeEventHandlers(object sender, System.EventArgs e)
    {
    }

#endregion

#region "RecordControl-Defined Events"

#endregion


#endregion


#region "Event Handler Delegation"
/// <summary>
/// Overrides the base PreRender handler, and this version does nothing except call
/// RegisterClientScript.
/// </summary>
override protected void BasePage_PreRender(Object sender, System.EventArgs e)
{
    this.RegisterClientScript();
}

#endregion


#region "Declarations"

    /// <summary>
    /// ASP.NET fills each field from the markup control with the same ID when the page is built, so
    /// names and IDs must stay in step.
    /// </summary>
    protected System.Web.UI.WebControls.Literal PageTitle;
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected BaseClasses.Web.UI.WebControls.ScrollCoordinates ScrollCoordinates;
    protected BaseClasses.Web.UI.WebControls.BasePageSettings PageSettings;
    protected System.Web.UI.ScriptManager scriptManager1;
    protected Header PageHeader;
    protected Menu MenuV;
    protected System.Web.UI.UpdateProgress PriorityLevelRecordControlUpdateProgress;
    protected System.Web.UI.WebControls.Literal PriorityLevelTitle;
    protected System.Web.UI.WebControls.TextBox PriorityLevelSearchArea;
    /// <summary>
    /// Supplies the suggestions under PriorityLevelSearchArea; the toolkit extender calls a method
    /// that takes the typed prefix and a maximum count, which
    /// GetAutoCompletionList_PriorityLevelSearchArea matches.
    /// </summary>
    protected AjaxControlToolkit.AutoCompleteExtender PriorityLevelSearchAreaAutoCompleteExtender;
    protected ThemeButton PriorityLevelSearchButton;
    protected ThemeButton PriorityLevelFilterButton;
    protected System.Web.UI.WebControls.Literal PriorityLevelLabel;
    protected System.Web.UI.WebControls.ListBox PriorityLevelFilter;
    protected System.Web.UI.WebControls.ImageButton PriorityLevelNewButton;
    protected System.Web.UI.WebControls.ImageButton PriorityLevelCopyButton;
    protected System.Web.UI.WebControls.ImageButton PriorityLevelDeleteButton;
    protected System.Web.UI.WebControls.ImageButton PriorityLevelSaveButton;
    protected System.Web.UI.WebControls.ImageButton PriorityLevelRefreshButton;
    protected System.Web.UI.WebControls.ImageButton PriorityLevelResetButton;
    protected PaginationShort PriorityLevelPagination;
    protected System.Web.UI.WebControls.Literal PriorityLevelLabel1;
    protected System.Web.UI.WebControls.TextBox PriorityLevel;
    protected Sample.Web.UI.Compatibility.RequiredFieldValidator PriorityLevelRequiredFieldValidator;
    protected BaseClasses.Web.UI.WebControls.TextBoxMaxLengthValidator PriorityLevelTextBoxMaxLengthValidator;
    protected System.Web.UI.WebControls.Panel PriorityLevelRecordControlPanel;
    /// <summary>
    /// The record control that loads and binds the page's data, both in LoadData_Base and in the
    /// ChildWindowPostBack branch of Page_Load.
    /// </summary>
    protected testing.UI.Controls.SearchEditPriorityLevelPage.PriorityLevelRecordControl PriorityLevelRecordControl;
    protected System.Web.UI.UpdatePanel PriorityLevelRecordControlUpdatePanel;
    protected Footer PageFooter;
    protected Sample.Web.UI.Compatibility.ValidationSummary ValidationSummary1;
    protected System.Web.UI.HtmlControls.HtmlForm Form1;
    protected System.Web.UI.HtmlControls.HtmlGenericControl Body1;

#endregion


#region "Constructor (for Initialization)"
         
         /// <summary>
         /// The constructor calls Initialize so the Init and Load handlers exist before the
         /// lifecycle raises either event.
         /// </summary>
         public SearchEditPriorityLevelPage()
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
    /// Authorize runs before any branch. The first request returns right after LoadData, and a
    /// postback reloads only when the __EVENTTARGET form field equals ChildWindowPostBack.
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
                this.PriorityLevelRecordControl.LoadData();
                this.DataBind();
            }
            catch (Exception ex) {
                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
                
            }
            finally {
                // Runs whether or not loading threw, so the transaction opened above does not stay
                // open; a failure goes to a script alert keyed Page_Load_Error_Message.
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
    /// WebMethodAttribute on a public static member makes it an ASP.NET page method callable from
    /// client script; it has no page instance and cannot use the page's controls.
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

    [System.Web.Services.WebMethodAttribute()]
    public static string[] GetAutoCompletionList_PriorityLevelSearchArea(string prefixText, int count)
    {
        return GetAutoCompletionList_PriorityLevelSearchArea_Base(prefixText, count);
    }


#endregion


#region "Base Methods"

    /// <summary>
    /// Calls AuthorizePageMethod, fetches the column value through GetFieldData and HTML-encodes
    /// it. It then returns the value with the popup settings in the order title, content, persist,
    /// width, height, scroll bar, with width placed before height.
    /// </summary>
    public static object[] GetRecordFieldValue_Base(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
        AuthorizePageMethod();
        string content = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(BaseClasses.Utils.MiscUtils.GetFieldData(tableName, recordID, columnName));
        return new object[] { title, content, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar };
    }

    public static object[] GetImage_Base(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
        // For table T, column C and record 5 this yields
        // ../Shared/ExportFieldValue.aspx?Table=T&Field=C&Record=5; HtmlAttributeEncode then
        // writes each & as &amp; before the URL goes into the src attribute.
        string imageUrl = "../Shared/ExportFieldValue.aspx?Table=" + tableName + "&Field=" + columnName + "&Record=" + recordID;
        string content = "<IMG src =\"" + HttpUtility.HtmlAttributeEncode(imageUrl) + "\"/>";
        return new object[] { title, content, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar };
    }

    /// <summary>
    /// A static method has no page, so it builds a new record control only to reach its suggestion
    /// lookup, passing prefixText and count through unchanged.
    /// </summary>
    public static string[] GetAutoCompletionList_PriorityLevelSearchArea_Base(string prefixText, int count)
    {
        AuthorizePageMethod();
        testing.UI.Controls.SearchEditPriorityLevelPage.PriorityLevelRecordControl recordControl = new testing.UI.Controls.SearchEditPriorityLevelPage.PriorityLevelRecordControl();
        return recordControl.GetAutoCompletionList_PriorityLevelSearchArea(prefixText, count);
    }

    public void LoadData_Base()
    {
        try {
            if (!this.IsPostBack) {
                BaseClasses.Utils.DbUtils.StartTransaction();
                this.PriorityLevelRecordControl.LoadData();
                this.DataBind();
            }
        }
        catch (Exception ex) {
            BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
        }
        finally {
            // Matches the IsPostBack guard around StartTransaction, so a transaction is ended only
            // if one was begun; on a postback LoadData_Base does nothing.
            if (!this.IsPostBack) {
                BaseClasses.Utils.DbUtils.EndTransaction();
            }
        }
    }

#endregion


}

#endregion

}
