/*
 * Code-behind for a page that shows users in a table control. The page has search with
 * auto-complete, date-range and user-name filters, pagination, and new, edit, copy, delete, PDF,
 * Word, Excel, export, import, refresh and reset buttons. The class itself only authorizes each
 * request, loads and binds the UsersTableControl inside a DbUtils transaction on a first request
 * or a child-window postback, and serves static page methods. A load error is shown as a script
 * alert instead of failing the request. The auto-complete method uses a fresh table control
 * because a static method has no page to read from.
 */
using System;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;
using buglog.UI.Controls.ShowUsersTablePage;
using buglog.Data;
using CarlosAg.ExcelXmlWriter;

namespace buglog.UI
{
  /// <summary>
  /// IRequiresSessionState gives the page read-write session access during the request.
  /// </summary>
  public class ShowUsersTablePage
		: BaseApplicationPage, System.Web.SessionState.IRequiresSessionState
  {
		protected System.Web.UI.WebControls.Literal PageTitle;
		protected System.Web.UI.HtmlControls.HtmlHead Head1;
		protected BaseClasses.Web.UI.WebControls.ScrollCoordinates ScrollCoordinates;
		protected BaseClasses.Web.UI.WebControls.BasePageSettings PageSettings;
		protected System.Web.UI.ScriptManager scriptManager1;
		protected Header PageHeader;
		protected Menu MenuV;
		protected System.Web.UI.UpdateProgress UsersTableControlUpdateProgress;
		protected System.Web.UI.WebControls.Literal UsersTitle;
		protected System.Web.UI.WebControls.Label UsersTotalItems;
		protected System.Web.UI.WebControls.TextBox UsersSearchArea;
		protected AjaxControlToolkit.AutoCompleteExtender UsersSearchAreaAutoCompleteExtender;
		protected ThemeButton UsersSearchButton;
		protected ThemeButton UsersFilterButton;
		protected System.Web.UI.WebControls.Literal DataRegistrationLabel;
		protected System.Web.UI.WebControls.TextBox DataRegistrationFromFilter;
		protected System.Web.UI.WebControls.ImageButton DataRegistrationFromFilterPopupButton;
		protected CalendarExtendarClass DataRegistrationFromFilterCalenderExtender;
		protected System.Web.UI.WebControls.Label DataRegistrationRangeFilterText;
		protected System.Web.UI.WebControls.TextBox DataRegistrationToFilter;
		protected System.Web.UI.WebControls.ImageButton DataRegistrationToFilterPopupButton;
		protected CalendarExtendarClass DataRegistrationToFilterCalenderExtender;
		protected System.Web.UI.WebControls.Literal UserNameLabel;
		protected System.Web.UI.WebControls.DropDownList UserNameFilter;
		protected System.Web.UI.WebControls.ImageButton UsersNewButton;
		protected System.Web.UI.WebControls.ImageButton UsersEditButton;
		protected System.Web.UI.WebControls.ImageButton UsersCopyButton;
		protected System.Web.UI.WebControls.ImageButton UsersDeleteButton;
		protected System.Web.UI.WebControls.ImageButton UsersPDFButton;
		protected System.Web.UI.WebControls.ImageButton UsersWordButton;
		protected System.Web.UI.WebControls.ImageButton UsersExportExcelButton;
		protected System.Web.UI.WebControls.ImageButton UsersExportButton;
		protected System.Web.UI.WebControls.ImageButton UsersImportButton;
		protected System.Web.UI.WebControls.ImageButton UsersRefreshButton;
		protected System.Web.UI.WebControls.ImageButton UsersResetButton;
		protected Pagination UsersPagination;
		protected System.Web.UI.WebControls.CheckBox UsersToggleAll;
		protected System.Web.UI.WebControls.LinkButton DataRegistrationLabel1;
		protected System.Web.UI.WebControls.LinkButton UserNameLabel1;
		protected System.Web.UI.WebControls.Literal PasswordLabel;
		protected System.Web.UI.WebControls.LinkButton FirstNameLabel;
		protected System.Web.UI.WebControls.LinkButton LastNameLabel;
		protected System.Web.UI.WebControls.LinkButton RoleLabel;
		protected System.Web.UI.WebControls.LinkButton TesterEMailLabel;
		protected System.Web.UI.WebControls.Repeater UsersTableControlRepeater;
		/// <summary>
		/// Table control holding the user rows. LoadData fills it, and a separate instance answers
		/// auto-complete requests.
		/// </summary>
		protected buglog.UI.Controls.ShowUsersTablePage.UsersTableControl UsersTableControl;
		protected System.Web.UI.UpdatePanel UsersTableControlUpdatePanel;
		protected Footer PageFooter;
		protected Sample.Web.UI.Compatibility.ValidationSummary ValidationSummary1;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Body1;

		public ShowUsersTablePage()
		{
			Initialize();
		}

		private void Initialize()
		{
			this.Init += new EventHandler(Page_InitializeEventHandlers);
			this.Load += new EventHandler(Page_Load);
		}

	  #region Event Handlers

	/// <summary>
	/// Replaces the base pre-render handler with a call that only registers the base client script.
	/// </summary>
	protected override void BasePage_PreRender(object sender, EventArgs e)
	{
		base.RegisterClientScript();
	}
    
	/// <summary>
	/// Empty, since no button handlers are attached by this page during Init.
	/// </summary>
	protected virtual void Page_InitializeEventHandlers(object sender, EventArgs e)
	{
	}

	protected virtual void Page_Load(object sender, EventArgs e)
	{
		
		// Each request is authorized before any data is read.
		this.Authorize(this.GetAuthorizedRoles());

		// First request: set the resource-based validation header and load the table. LoadData
		// would do nothing on a postback anyway.
		if (!IsPostBack)
		{

			this.ValidationSummary1.HeaderText = this.GetResourceValue("ValidationSummaryHeaderText", "buglog");
			
			this.LoadData();
		}
		else
		{
        
			// A postback from a child window, signalled by the ChildWindowPostBack event target,
			// reloads and rebinds the table. Every other postback keeps what is already bound.
			if (Request["__EVENTTARGET"] == "ChildWindowPostBack")
			{
				try {
					DbUtils.StartTransaction();
					
						this.UsersTableControl.LoadData();
						this.DataBind();
				}
				catch (Exception ex)
				{
					MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
				}
				finally
				{
					// Ends the transaction whether the reload succeeded or raised an alert.
					DbUtils.EndTransaction();
				}
			}
		}

	} 



  #endregion



		#region Web Methods

        /// <summary>
        /// Client-callable static page method; the work happens in the _Base method.
        /// </summary>
        [System.Web.Services.WebMethod()]
		public static object[] GetRecordFieldValue(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
		{
			return GetRecordFieldValue_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
		}
		/// <summary>
		/// Checks authorization, reads the requested column of the record and HTML-encodes it. The
		/// returned order is title, value, persist, width, height, scroll bar.
		/// </summary>
		public static object[] GetRecordFieldValue_Base(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
		{
			AuthorizePageMethod();
			string plainValue = NetUtils.EncodeStringForHtmlDisplay(MiscUtils.GetFieldData(tableName, recordID, columnName));
			return new object[]{title, plainValue, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar};
		}
        [System.Web.Services.WebMethod()]
		public static object[] GetImage(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
		{
			return GetImage_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
		}
		/// <summary>
		/// Table, column and record are each URL-encoded separately. A value containing &amp; or a
		/// space therefore becomes %26 or +, and cannot split or break the src query string. The
		/// array layout matches GetRecordFieldValue_Base.
		/// </summary>
		public static object[] GetImage_Base(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
		{
			string imageTag = "<IMG src =\"" + "../Shared/ExportFieldValue.aspx?Table=" + System.Web.HttpUtility.UrlEncode(tableName) + "&Field=" + System.Web.HttpUtility.UrlEncode(columnName) + "&Record=" + System.Web.HttpUtility.UrlEncode(recordID) + "\"/>";
			return new object[]{title, imageTag, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar};
		}
	
	
    
    [System.Web.Services.WebMethod()]
    public static string[] GetAutoCompletionList_UsersSearchArea(string prefixText, int count)
    {
		return  GetAutoCompletionList_UsersSearchArea_Base(prefixText, count);
    }
		/// <summary>
		/// Authorizes the caller, then forwards prefixText and count to a newly built table control
		/// and returns its result as is.
		/// </summary>
		public static string[] GetAutoCompletionList_UsersSearchArea_Base(string prefixText, int count)
		{
			AuthorizePageMethod();
			buglog.UI.Controls.ShowUsersTablePage.UsersTableControl ctl = new buglog.UI.Controls.ShowUsersTablePage.UsersTableControl();
			return ctl.GetAutoCompletionList_UsersSearchArea(prefixText, count);
		}
		#endregion
		
		#region Methods

		public void LoadData()
		{
			LoadData_Base();
		}
		/// <summary>
		/// Loading and the transaction pair are both skipped on postbacks, since start and end use
		/// the same IsPostBack test.
		/// </summary>
		public void LoadData_Base()
		{
			try {
				if (!IsPostBack) {
					DbUtils.StartTransaction();
					this.UsersTableControl.LoadData();
					this.DataBind();
				}
			}
			catch (Exception ex)
			{
				// Load failures are reported as a script alert and do not propagate.
				MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
			}
			finally
			{
				if (!IsPostBack)
				{
					DbUtils.EndTransaction();
				}
			}
		}
  #endregion

  
		/// <summary>
		/// Typed access to the request profile; the cast throws if it is not a DefaultProfile.
		/// </summary>
		protected System.Web.Profile.DefaultProfile Profile
		{
			get
			{
				return (System.Web.Profile.DefaultProfile)this.Context.Profile;
			}
		}

		/// <summary>
		/// Typed access to the application instance as the global.asax class; the cast throws
		/// otherwise.
		/// </summary>
		protected ASP.global_asax ApplicationInstance
		{
			get
			{
				return (ASP.global_asax)this.Context.ApplicationInstance;
			}
		}
  }
  
}
