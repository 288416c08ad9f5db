/*
 * Drives a bug summary report page whose rows come from BugsSummaryTableControl. The constructor
 * hooks Init and Load, and Page_Load authorizes the request; on the first request it sets the
 * validation header and calls LoadData, which loads and binds the table inside a DbUtils
 * transaction. Later postbacks keep the posted control state. The exception is a postback whose
 * __EVENTTARGET is ChildWindowPostBack, which reloads and rebinds the table the same way. Static
 * page methods let client script fetch an encoded field value, an image tag for a stored field, or
 * autocomplete suggestions for the search box, all without a page instance.
 */
namespace testing.UI {
  
	using System;

	using System.Web.UI;

  using ASP;
  using BaseClasses.Utils;
  using BaseClasses.Web.UI;
  using AjaxControlToolkit;

    public class BugsSummaryWebReport : BaseApplicationPage, System.Web.SessionState.IRequiresSessionState
    { 
        protected System.Web.UI.WebControls.Literal PageTitle;
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected BaseClasses.Web.UI.WebControls.ScrollCoordinates ScrollCoordinates;
        protected BaseClasses.Web.UI.WebControls.BasePageSettings PageSettings;
        protected System.Web.UI.ScriptManager scriptManager1;
        protected Header PageHeader;
        protected Menu MenuV;
        protected System.Web.UI.UpdateProgress BugsSummaryTableControlUpdateProgress;
        protected System.Web.UI.WebControls.Literal BugsSummaryTitle;
        protected System.Web.UI.WebControls.Label BugsSummaryTotalItems;
        protected System.Web.UI.WebControls.TextBox BugsSummarySearchArea;
        protected AjaxControlToolkit.AutoCompleteExtender BugsSummarySearchAreaAutoCompleteExtender;
        protected ThemeButton BugsSummarySearchButton;
        protected ThemeButton BugsSummaryFilterButton;
        protected System.Web.UI.WebControls.Literal BugIdLabel1;
        protected System.Web.UI.WebControls.TextBox BugIdFromFilter;
        protected System.Web.UI.WebControls.Label BugIdRangeFilterText;
        protected System.Web.UI.WebControls.TextBox BugIdToFilter;
        protected System.Web.UI.WebControls.Literal DateLabel1;
        protected System.Web.UI.WebControls.TextBox DateFromFilter;
        protected CalendarExtendarClass DateFromFilterCalenderExtender;
        protected System.Web.UI.WebControls.Label DateRangeFilterText;
        protected System.Web.UI.WebControls.TextBox DateToFilter;
        protected CalendarExtendarClass DateToFilterCalenderExtender;
        protected System.Web.UI.WebControls.Literal userIDLabel;
        protected System.Web.UI.WebControls.DropDownList userIDFilter;
        protected System.Web.UI.WebControls.Literal PriorityIDLabel;
        protected System.Web.UI.WebControls.DropDownList PriorityIDFilter;
        protected System.Web.UI.WebControls.Literal StatusIDLabel1;
        protected System.Web.UI.WebControls.DropDownList StatusIDFilter;
        protected System.Web.UI.WebControls.Literal AssignedLabel1;
        protected System.Web.UI.WebControls.DropDownList AssignedFilter;
        protected System.Web.UI.WebControls.Literal FixedByLabel1;
        protected System.Web.UI.WebControls.DropDownList FixedByFilter;
        protected System.Web.UI.WebControls.ImageButton BugsSummaryPDFButton;
        protected System.Web.UI.WebControls.ImageButton BugsSummaryExportExcelButton;
        protected System.Web.UI.WebControls.ImageButton BugsSummaryExportButton;
        protected Pagination BugsSummaryPagination;
        protected System.Web.UI.WebControls.Literal DateLabel;
        protected System.Web.UI.WebControls.LinkButton BugIdLabel;
        protected System.Web.UI.WebControls.Literal userIDLabel1;
        protected System.Web.UI.WebControls.Literal PriorityIDLabel1;
        protected System.Web.UI.WebControls.Literal StatusIDLabel;
        protected System.Web.UI.WebControls.Literal AssignedLabel;
        protected System.Web.UI.WebControls.Literal FixedByLabel;
        protected System.Web.UI.WebControls.Literal DescriptionLabel;
        protected System.Web.UI.WebControls.Literal EnvironmentLabel;
        protected System.Web.UI.WebControls.Literal StepsToReproduceLabel;
        protected System.Web.UI.WebControls.Literal NoteLabel;
        protected System.Web.UI.WebControls.Literal ImageAttachmentLabel;
        protected System.Web.UI.WebControls.Repeater BugsSummaryTableControlRepeater;
        /// <summary>
        /// The table control that both the first-request load and the ChildWindowPostBack reload
        /// fill; the page code here reads no rows itself.
        /// </summary>
        protected testing.UI.Controls.BugsSummaryWebReport.BugsSummaryTableControl BugsSummaryTableControl;
        protected System.Web.UI.UpdatePanel BugsSummaryTableControlUpdatePanel;
        protected Footer PageFooter;
        protected Sample.Web.UI.Compatibility.ValidationSummary ValidationSummary1;
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Body1;

        /// <summary>
        /// Handlers are attached in the constructor so they are in place before the page lifecycle
        /// raises Init and Load.
        /// </summary>
        public BugsSummaryWebReport()
        {
            Initialize();
        }

        #region "Page Event Handlers"

        protected override void BasePage_PreRender(object sender, EventArgs e) {
            // Always register the client scripts since we don't know which
            // sub-pages will need to use them.
            RegisterClientScript();
        }
        
        private void Initialize()
        {
            this.Init += new System.EventHandler(this.Page_InitializeEventHandlers);
            this.Load += new System.EventHandler(this.Page_Load);
        
        }
        
        protected virtual void Page_InitializeEventHandlers(object sender, System.EventArgs e)
        {
        
            
        }
        
        protected virtual void Page_Load(object sender, System.EventArgs e)
        {
            // Authorization runs on every request, postback or not, before any data is loaded.
            this.Authorize(this.GetAuthorizedRoles());
        
            // A first request such as a plain GET has IsPostBack false, so the header text comes
            // from the "testing" resource and LoadData fills the table.
            if (!Page.IsPostBack) {
                this.ValidationSummary1.HeaderText = this.GetResourceValue("ValidationSummaryHeaderText" , "testing");
                LoadData();
            }
            else {
                // Only a postback whose __EVENTTARGET is exactly ChildWindowPostBack reloads; any
                // other postback leaves the controls holding their posted values.
                if (Page.Request["__EVENTTARGET"] == "ChildWindowPostBack") {
                    try {
                        DbUtils.StartTransaction();
                        this.BugsSummaryTableControl.LoadData();
                        this.DataBind();
                    }
                    catch(Exception ex) {
                        // A load failure is caught and shown as a script alert carrying the
                        // exception message, so it is not rethrown.
                        MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message" , ex.Message);
                    }
                    finally {
                        // Runs whether or not the load threw, so the StartTransaction above is
                        // always matched by EndTransaction.
                        DbUtils.EndTransaction();
                    }
                }
            }
        
        }
        
        
        #endregion
    
        /// <summary>
        /// Public entry point that defers to LoadData_Base. Calling it on a postback does nothing,
        /// because LoadData_Base checks IsPostBack itself.
        /// </summary>
        public void LoadData()
        {
            this.LoadData_Base();
        }
    
        
        /// <summary>
        /// Static page methods have no page instance, so each wrapper forwards its arguments
        /// unchanged to the matching static _Base method.
        /// </summary>
        [System.Web.Services.WebMethod()]
        public static object[] GetRecordFieldValue(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
        {
            return GetRecordFieldValue_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
        }
        
        
        [System.Web.Services.WebMethod()]
        public static object[] GetImage(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
        {
            return GetImage_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
        }

		[System.Web.Services.WebMethod]
		public static string[] GetAutoCompletionList_BugsSummarySearchArea(string prefixText, int count)
		{
			return GetAutoCompletionList_BugsSummarySearchArea_Base(prefixText, count);
		}

        /// <summary>
        /// Casts Context.Profile to DefaultProfile; the cast throws InvalidCastException if the
        /// configured profile is another type.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Gives typed access to the running application as the generated global_asax class; the
        /// cast throws if the application is of another type.
        /// </summary>
        protected ASP.global_asax ApplicationInstance {
            get {
                return ((ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Authorizes the call, reads one column of one record, and returns a 6-slot array for the
        /// popup in this order: title, encoded value, persist, width, height, scrollbar flag. Width
        /// comes before height, the reverse of the parameter order. For example, height 300 and
        /// width 400 give [title, value, persist, 400, 300, scroll].
        /// </summary>
        public static object[] GetRecordFieldValue_Base(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
        {
          AuthorizePageMethod();
          string fieldValue = NetUtils.EncodeStringForHtmlDisplay(MiscUtils.GetFieldData(tableName, recordID, columnName));
          object[] retVal = new object[6];
          retVal[0] = title;
          retVal[1] = fieldValue;
          retVal[2] = persist;
          retVal[3] = popupWindowWidth;
          retVal[4] = popupWindowHeight;
          retVal[5] = popupWindowScrollBar;
          return retVal;
        }
        
        /// <summary>
        /// Builds an image tag that points at the shared export page instead of reading the value
        /// here, so the browser fetches the image in its own request. With tableName "T",
        /// columnName "C" and recordID "5", fieldValue is &lt;IMG src
        /// ="../Shared/ExportFieldValue.aspx?Table=T&amp;Field=C&amp;Record=5"/&gt;. Each part is
        /// URL-encoded, so a space becomes +. The array layout matches GetRecordFieldValue_Base.
        /// </summary>
        public static object[] GetImage_Base(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
        {
          string fieldValue = "<IMG src =\"../Shared/ExportFieldValue.aspx?Table=" + System.Web.HttpUtility.UrlEncode(tableName) + "&Field=" + System.Web.HttpUtility.UrlEncode(columnName) + "&Record=" + System.Web.HttpUtility.UrlEncode(recordID) + "\"/>";
          object[] retVal = new object[6];
          retVal[0] = title;
          retVal[1] = fieldValue;
          retVal[2] = persist;
          retVal[3] = popupWindowWidth;
          retVal[4] = popupWindowHeight;
          retVal[5] = popupWindowScrollBar;
          return retVal;
        }
		/// <summary>
		/// Authorizes the call, then creates a fresh table control, because a static method cannot
		/// reach the page's own instance. It passes prefixText and count to that control's
		/// suggestion method.
		/// </summary>
		public static string[] GetAutoCompletionList_BugsSummarySearchArea_Base(string prefixText, int count)
		{
			AuthorizePageMethod();
			testing.UI.Controls.BugsSummaryWebReport.BugsSummaryTableControl ctrl1 = new testing.UI.Controls.BugsSummaryWebReport.BugsSummaryTableControl();
			return ctrl1.GetAutoCompletionList_BugsSummarySearchArea(prefixText, count);
		}
        /// <summary>
        /// Both Page_Load's first-request branch and any direct call end up here.
        /// </summary>
        public void LoadData_Base()
        {
            try {
                // If we're doing a postback, all input data has already been saved to the Controls 
                // in OnInit so don't overwrite it by reading from the database.  On the other hand, 
                // if this is the first time through, we do want to read the data from the database.
                if (!Page.IsPostBack) {
                    DbUtils.StartTransaction();
        
              this.BugsSummaryTableControl.LoadData();
                    this.DataBind();
                }
            }
            catch (Exception ex) {
                // Any exception from starting the transaction, loading or binding becomes a script
                // alert carrying its message.
                MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message" , ex.Message);
            }
            finally {
                // Repeats the condition of the try block so EndTransaction is only called on the
                // requests where StartTransaction was called.
                if (!Page.IsPostBack) {
                    DbUtils.EndTransaction();
                }
            }
        
        }
        
    }
  
}
