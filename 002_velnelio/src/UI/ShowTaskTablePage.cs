/*
 * Serves a task list page. On the first request it checks the user against the page's roles, then
 * loads TaskTableControl and binds the page inside one database transaction. A postback whose
 * event target is ChildWindowPostBack reloads the table the same way, and other postbacks load
 * nothing here. Static web methods give client script an HTML-encoded field value, an image tag
 * for a field, or search-box completions taken from a fresh TaskTableControl. Load failures appear
 * as a script alert with the exception message rather than being rethrown.
 */
#region "Imports"
using System;
using System.Web;
using System.Web.Security;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.Common;

using BaseClasses;
using BaseClasses.Web.UI.WebControls;
using BaseClasses.Data;
using BaseClasses.Utils;

using velnelio.Business;
using velnelio.Data;
using AjaxControlToolkit;
using Sample.Web.UI.Controls;

#endregion

namespace velnelio.UI
{
#region "Class ShowTaskTablePage"

public partial class ShowTaskTablePage
        : BaseApplicationPage, System.Web.SessionState.IRequiresSessionState
{
         /// <summary>
         /// ASP.NET fills these fields from server controls whose IDs match the field names, so
         /// renaming a control means renaming its field. They are null until the control tree is
         /// built.
         /// </summary>
         protected System.Web.UI.WebControls.Literal PageTitle;
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected BaseClasses.Web.UI.WebControls.ScrollCoordinates ScrollCoordinates;
        protected BaseClasses.Web.UI.WebControls.BasePageSettings PageSettings;
        protected System.Web.UI.ScriptManager scriptManager1;
        protected Header PageHeader;
        protected Menu MenuV;
        protected System.Web.UI.UpdateProgress TaskTableControlUpdateProgress;
        protected System.Web.UI.WebControls.Literal TaskTitle;
        protected System.Web.UI.WebControls.Label TaskTotalItems;
        protected System.Web.UI.WebControls.TextBox TaskSearchArea;
        protected AutoCompleteExtender TaskSearchAreaAutoCompleteExtender;
        protected ThemeButton TaskSearchButton;
        protected ThemeButton TaskFilterButton;
        protected System.Web.UI.WebControls.Literal StartedDateLabel;
        protected System.Web.UI.WebControls.TextBox StartedDateFromFilter;
        protected CalendarExtendarClass StartedDateFromFilterCalenderExtender;
        protected System.Web.UI.WebControls.Label StartedDateRangeFilterText;
        protected System.Web.UI.WebControls.TextBox StartedDateToFilter;
        protected CalendarExtendarClass StartedDateToFilterCalenderExtender;
        protected System.Web.UI.WebControls.Literal UserIDLabel;
        protected System.Web.UI.WebControls.DropDownList UserIDFilter;
        protected System.Web.UI.WebControls.ImageButton TaskNewButton;
        protected System.Web.UI.WebControls.ImageButton TaskEditButton;
        protected System.Web.UI.WebControls.ImageButton TaskCopyButton;
        protected System.Web.UI.WebControls.ImageButton TaskDeleteButton;
        protected System.Web.UI.WebControls.ImageButton TaskPDFButton;
        protected System.Web.UI.WebControls.ImageButton TaskWordButton;
        protected System.Web.UI.WebControls.ImageButton TaskExportExcelButton;
        protected System.Web.UI.WebControls.ImageButton TaskExportButton;
        protected System.Web.UI.WebControls.ImageButton TaskImportButton;
        protected System.Web.UI.WebControls.ImageButton TaskRefreshButton;
        protected System.Web.UI.WebControls.ImageButton TaskResetButton;
        protected Pagination TaskPagination;
        protected System.Web.UI.WebControls.CheckBox TaskToggleAll;
        protected System.Web.UI.WebControls.LinkButton StartedDateLabel1;
        protected System.Web.UI.WebControls.LinkButton TaskDscriptionLabel;
        protected System.Web.UI.WebControls.LinkButton ExpectedEndDateLabel;
        protected System.Web.UI.WebControls.LinkButton UserIDLabel1;
        protected System.Web.UI.WebControls.Repeater TaskTableControlRepeater;
        /// <summary>
        /// Table control reloaded by both LoadData_Base and the ChildWindowPostBack branch. The
        /// completion method builds its own separate instance.
        /// </summary>
        protected velnelio.UI.Controls.ShowTaskTablePage.TaskTableControl TaskTableControl;
        protected System.Web.UI.UpdatePanel TaskTableControlUpdatePanel;
        protected Footer PageFooter;
        protected Sample.Web.UI.Compatibility.ValidationSummary ValidationSummary1;
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Body1;
	
    public ShowTaskTablePage()
    {
		// Attaches the Init and Load handlers before the lifecycle begins.
		Initialize();
    }
    
    /// <summary>
    /// Public load entry point. It defers to LoadData_Base, which does nothing on a postback.
    /// </summary>
    public void LoadData()
    {
        this.LoadData_Base();
    }

	/// <summary>
	/// Page method callable from client script that forwards unchanged to GetRecordFieldValue_Base.
	/// </summary>
	[WebMethod]
    public static object[] GetRecordFieldValue(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
        return GetRecordFieldValue_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
    }

	[WebMethod]
    public static object[] GetImage(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
        return GetImage_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
    }

	/// <summary>
	/// Completion service for the search box, using the (prefixText, count) signature that
	/// AjaxControlToolkit's AutoCompleteExtender calls.
	/// </summary>
	[WebMethod]
	public static string[] GetAutoCompletionList_TaskSearchArea(string prefixText, int count)
	{
		return GetAutoCompletionList_TaskSearchArea_Base(prefixText, count);
	}

    /// <summary>
    /// Does not call base.BasePage_PreRender, so only RegisterClientScript runs at this stage.
    /// </summary>
    protected override void BasePage_PreRender(object sender, System.EventArgs e)
    {
        base.RegisterClientScript();
    }

    #region "Event Handlers"

    private void Initialize()
    {
		this.Init += new System.EventHandler(this.Page_InitializeEventHandlers);
		this.Load += new System.EventHandler(this.Page_Load);
    }
    
    /// <summary>
    /// Empty, so this class wires no control events at Init.
    /// </summary>
    protected virtual void Page_InitializeEventHandlers(object sender, System.EventArgs e)
    {
    }
    
    protected virtual void Page_Load(object sender, EventArgs e)
    {
        // Authorization runs on every request, before any data is read.
        this.Authorize(this.GetAuthorizedRoles());

        if (this.IsPostBack == false)
        {
            this.ValidationSummary1.HeaderText = this.GetResourceValue("ValidationSummaryHeaderText", "velnelio");
            this.LoadData();
        }
        else
        {
            // Only this exact event target reloads the table on postback.
            if (Request["__EVENTTARGET"] == "ChildWindowPostBack")
            {
                try
                {
                    // Opened here and always closed in finally. A failure becomes an alert rather
                    // than an exception.
                    BaseClasses.Utils.DbUtils.StartTransaction();

                    this.TaskTableControl.LoadData();
                    this.DataBind();
                }
                catch (Exception ex)
                {
                    BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this , "Page_Load_Error_Message", ex.Message);
                }
                finally
                {
                    BaseClasses.Utils.DbUtils.EndTransaction();
                }
            }
        }
    }

    #endregion
    
    #region "Helper Methods"
    
    /// <summary>
    /// Authorizes, reads one column of one record, and HTML-encodes it. The array order is title,
    /// value, persist, width, height, scroll bar: for height 250 and width 600, element 3 is 600
    /// and element 4 is 250.
    /// </summary>
    public static object[] GetRecordFieldValue_Base(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
        AuthorizePageMethod();
        string columnValue = NetUtils.EncodeStringForHtmlDisplay(MiscUtils.GetFieldData(tableName, recordID, columnName));
        return new object[] { title, columnValue, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar };
    }

    /// <summary>
    /// Builds an IMG tag pointing at ../Shared/ExportFieldValue.aspx with attribute-encoded Table,
    /// Field and Record values. For table Task, column Photo and record 3, the src ends in
    /// ?Table=Task&amp;Field=Photo&amp;Record=3.
    /// </summary>
    public static object[] GetImage_Base (string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
		string imageHtml = @"<IMG src =""../Shared/ExportFieldValue.aspx?Table=" + HttpUtility.HtmlAttributeEncode(tableName) + @"&Field=" + HttpUtility.HtmlAttributeEncode(columnName) + @"&Record=" + HttpUtility.HtmlAttributeEncode(recordID) + @"""/>";
        return new object[] { title, imageHtml, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar };
    }

	/// <summary>
	/// A static method has no page instance, so after authorizing it creates a new TaskTableControl
	/// just to call that control's completion method.
	/// </summary>
	public static string[] GetAutoCompletionList_TaskSearchArea_Base(string prefixText, int count)
	{
		AuthorizePageMethod();
		velnelio.UI.Controls.ShowTaskTablePage.TaskTableControl ctl = new velnelio.UI.Controls.ShowTaskTablePage.TaskTableControl();
		return ctl.GetAutoCompletionList_TaskSearchArea(prefixText, count);
	}

    /// <summary>
    /// Guarded by IsPostBack, so a call on a postback neither loads data nor opens a transaction.
    /// </summary>
    public void LoadData_Base()
    {
        try
        {
	        if (this.IsPostBack == false)
	        {
				BaseClasses.Utils.DbUtils.StartTransaction();

				this.TaskTableControl.LoadData();
				this.DataBind();
	        }
        }
        catch (Exception ex)
        {
			// The exception is turned into an alert keyed Page_Load_Error_Message and is not
			// rethrown, so the request continues.
			BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this , "Page_Load_Error_Message", ex.Message);
        }
        finally
        {
	        // Repeats the first-request test so EndTransaction runs only when StartTransaction
	        // did.
	        if (this.IsPostBack == false)
	        {
				BaseClasses.Utils.DbUtils.EndTransaction();
			}
        }
    }

    #endregion 

	/// <summary>
	/// Typed view of the request's profile. The cast throws InvalidCastException if Context.Profile
	/// is not a DefaultProfile.
	/// </summary>
	protected System.Web.Profile.DefaultProfile Profile
	{
	
		get
		{
			return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
		
		}
	
	}

	/// <summary>
	/// Typed view of the running application object. The cast throws InvalidCastException if the
	/// instance is not ASP.global_asax.
	/// </summary>
	protected ASP.global_asax ApplicationInstance
	{
	
		get
		{
			return ((ASP.global_asax)(this.Context.ApplicationInstance));
		
		}
	
	}
}
	
#endregion
  
}
