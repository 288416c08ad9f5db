/*
 * Code-behind for a page that shows and edits bug summary records through one record control.
 * Every request first passes a role check. On the first request the page loads the record control
 * inside a database transaction and then data-binds the whole page. A postback whose event target
 * is ChildWindowPostBack reloads it the same way, and other postbacks are left to the controls.
 * Three static page methods serve client script: an HTML-encoded field value, an IMG tag pointing
 * at the shared field export page, and search-box auto-completion handled by a new record control.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BaseClasses;
using BaseClasses.Web.UI;
using BaseClasses.Web.UI.WebControls;
using BaseClasses.Data;
using BaseClasses.Utils;

namespace velnelio.UI
{
/// <summary>
/// Implementing IRequiresSessionState gives the page read-write session access for the length of
/// each request.
/// </summary>
public class SearchEditBugsSummaryPage : BaseApplicationPage, System.Web.SessionState.IRequiresSessionState
{
        #region "Controls"

        /// <summary>
        /// These protected fields match server control IDs in the page markup, and ASP.NET assigns
        /// them when it builds the control tree. Renaming a field here means renaming the markup
        /// control to match.
        /// </summary>
        protected System.Web.UI.WebControls.Literal PageTitle;
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected BaseClasses.Web.UI.WebControls.ScrollCoordinates ScrollCoordinates;
        protected BaseClasses.Web.UI.WebControls.BasePageSettings PageSettings;
        protected System.Web.UI.ScriptManager scriptManager1;
        protected Header PageHeader;
        protected Menu MenuV;
        protected System.Web.UI.UpdateProgress BugsSummaryRecordControlUpdateProgress;
        protected System.Web.UI.WebControls.Literal BugsSummaryTitle;
        protected System.Web.UI.WebControls.TextBox BugsSummarySearchArea;
        protected AjaxControlToolkit.AutoCompleteExtender BugsSummarySearchAreaAutoCompleteExtender;
        protected ThemeButton BugsSummarySearchButton;
        protected ThemeButton BugsSummaryFilterButton;
        protected System.Web.UI.WebControls.Literal userIDLabel;
        protected System.Web.UI.WebControls.ListBox userIDFilter;
        protected System.Web.UI.WebControls.Literal PriorityIDLabel;
        protected System.Web.UI.WebControls.ListBox PriorityIDFilter;
        protected System.Web.UI.WebControls.ImageButton BugsSummaryNewButton;
        protected System.Web.UI.WebControls.ImageButton BugsSummaryCopyButton;
        protected System.Web.UI.WebControls.ImageButton BugsSummaryDeleteButton;
        protected System.Web.UI.WebControls.ImageButton BugsSummarySaveButton;
        protected System.Web.UI.WebControls.ImageButton BugsSummaryRefreshButton;
        protected System.Web.UI.WebControls.ImageButton BugsSummaryResetButton;
        protected PaginationShort BugsSummaryPagination;
        protected System.Web.UI.WebControls.Literal DateLabel;
        protected System.Web.UI.WebControls.TextBox Date1;
        protected CalendarExtendarClass Date1CalendarExtender;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator Date1RequiredFieldValidator;
        protected BaseClasses.Web.UI.WebControls.TextBoxMaxLengthValidator Date1TextBoxMaxLengthValidator;
        protected System.Web.UI.WebControls.Literal TaskIDLabel;
        protected System.Web.UI.WebControls.DropDownList TaskID;
        protected FvLlsHyperLink TaskIDFvLlsHyperLink;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator TaskIDRequiredFieldValidator;
        protected System.Web.UI.WebControls.ImageButton TaskIDAddRecordLink;
        protected System.Web.UI.WebControls.Literal TestCaseIDLabel;
        protected System.Web.UI.WebControls.DropDownList TestCaseID;
        protected FvLlsHyperLink TestCaseIDFvLlsHyperLink;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator TestCaseIDRequiredFieldValidator;
        protected System.Web.UI.WebControls.ImageButton TestCaseIDAddRecordLink;
        protected System.Web.UI.WebControls.Literal userIDLabel1;
        protected System.Web.UI.WebControls.DropDownList UserId1;
        protected FvLlsHyperLink UserId1FvLlsHyperLink;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator UserId1RequiredFieldValidator;
        protected System.Web.UI.WebControls.ImageButton UserId1AddRecordLink;
        protected System.Web.UI.WebControls.Literal PriorityIDLabel1;
        protected System.Web.UI.WebControls.DropDownList PriorityID;
        protected FvLlsHyperLink PriorityIDFvLlsHyperLink;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator PriorityIDRequiredFieldValidator;
        protected System.Web.UI.WebControls.ImageButton PriorityIDAddRecordLink;
        protected System.Web.UI.WebControls.Literal StatusIDLabel;
        protected System.Web.UI.WebControls.DropDownList StatusID;
        protected FvLlsHyperLink StatusIDFvLlsHyperLink;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator StatusIDRequiredFieldValidator;
        protected System.Web.UI.WebControls.ImageButton StatusIDAddRecordLink;
        protected System.Web.UI.WebControls.Literal AssignedLabel;
        protected System.Web.UI.WebControls.DropDownList Assigned;
        protected FvLlsHyperLink AssignedFvLlsHyperLink;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator AssignedRequiredFieldValidator;
        protected System.Web.UI.WebControls.ImageButton AssignedAddRecordLink;
        protected System.Web.UI.WebControls.Literal FixedByLabel;
        protected System.Web.UI.WebControls.DropDownList FixedBy;
        protected FvLlsHyperLink FixedByFvLlsHyperLink;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator FixedByRequiredFieldValidator;
        protected System.Web.UI.WebControls.ImageButton FixedByAddRecordLink;
        protected System.Web.UI.WebControls.Literal DescriptionLabel;
        protected System.Web.UI.WebControls.TextBox Description;
        protected BaseClasses.Web.UI.WebControls.TextBoxMaxLengthValidator DescriptionTextBoxMaxLengthValidator;
        protected System.Web.UI.WebControls.Literal EnvironmentLabel;
        protected System.Web.UI.WebControls.TextBox Environment;
        protected BaseClasses.Web.UI.WebControls.TextBoxMaxLengthValidator EnvironmentTextBoxMaxLengthValidator;
        protected System.Web.UI.WebControls.Literal StepsToReproduceLabel;
        protected System.Web.UI.WebControls.TextBox StepsToReproduce;
        protected BaseClasses.Web.UI.WebControls.TextBoxMaxLengthValidator StepsToReproduceTextBoxMaxLengthValidator;
        protected System.Web.UI.WebControls.Literal NoteLabel;
        protected FredCK.FCKeditorV2.FCKeditor Note;
        protected System.Web.UI.WebControls.Literal ImageAttachmentLabel;
        protected System.Web.UI.WebControls.FileUpload ImageAttachment;
        protected System.Web.UI.WebControls.Panel BugsSummaryRecordControlPanel;
        /// <summary>
        /// The record control that both load paths drive. Its LoadData always runs before the
        /// page-wide DataBind, so the binding pass works on data that was just loaded.
        /// </summary>
        protected velnelio.UI.Controls.SearchEditBugsSummaryPage.BugsSummaryRecordControl BugsSummaryRecordControl;
        protected System.Web.UI.UpdatePanel BugsSummaryRecordControlUpdatePanel;
        protected Footer PageFooter;
        /// <summary>
        /// Its header text comes from the ValidationSummaryHeaderText resource and is set only on
        /// the first request, not on postbacks.
        /// </summary>
        protected Sample.Web.UI.Compatibility.ValidationSummary ValidationSummary1;
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Body1;

        #endregion

        /// <summary>
        /// Handlers are attached in the constructor, so they are in place before the page life
        /// cycle raises Init or Load.
        /// </summary>
        public SearchEditBugsSummaryPage()
        {
            Initialize();
        }

        #region "Event Handlers"

        private void Initialize()
        {
            // Page_InitializeEventHandlers runs on Init and Page_Load runs on Load. Both are
            // virtual, so a subclass override is what these events call.
            this.Init += new EventHandler(Page_InitializeEventHandlers);
            this.Load += new EventHandler(Page_Load);
        }

        /// <summary>
        /// Empty hook attached to Init. A derived page can override it to attach further handlers
        /// before Load runs.
        /// </summary>
        protected virtual void Page_InitializeEventHandlers(object sender, EventArgs e)
        {
        }

        protected virtual void Page_Load(object sender, EventArgs e)
        {
            // The role check runs before either branch, so first loads and postbacks alike pass
            // through it before any data is read.
            this.Authorize(this.GetAuthorizedRoles());
            
            if (!IsPostBack)
            {
                this.ValidationSummary1.HeaderText = this.GetResourceValue("ValidationSummaryHeaderText", "velnelio");
                LoadData();
            }
            else
            {
                // Only a postback whose __EVENTTARGET form value equals ChildWindowPostBack
                // reloads the record control. Any other postback skips reloading here and keeps
                // its posted state.
                if (Request["__EVENTTARGET"] == "ChildWindowPostBack")
                {
                    try
                    {
                        // StartTransaction is matched by EndTransaction in the finally block, so
                        // the transaction is closed even if LoadData or DataBind throws.
                        DbUtils.StartTransaction();
                        this.BugsSummaryRecordControl.LoadData();
                        this.DataBind();
                    }
                    catch(Exception ex)
                    {
                        // The exception is not rethrown. Its message goes to RegisterJScriptAlert
                        // under the key Page_Load_Error_Message, and the page goes on to render.
                        MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
                    }
                    finally
                    {
                        DbUtils.EndTransaction();
                    }
                }
            }
        }

        #endregion

        #region "Web Methods"

        /// <summary>
        /// Static page method that client script can call through the script manager. It forwards
        /// all eight arguments unchanged to GetRecordFieldValue_Base.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static object[] GetRecordFieldValue(String tableName, String recordID, String columnName, String title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
        {
            return SearchEditBugsSummaryPage.GetRecordFieldValue_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
        }

        /// <summary>
        /// Forwards unchanged to GetImage_Base and returns that array as is.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static object[] GetImage(String tableName, String recordID, String columnName, String title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
        {
            return SearchEditBugsSummaryPage.GetImage_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
        }

        /// <summary>
        /// Completion entry point. prefixText and count pass straight through to the _Base method.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static string[] GetAutoCompletionList_BugsSummarySearchArea(String prefixText, int count)
        {
            return SearchEditBugsSummaryPage.GetAutoCompletionList_BugsSummarySearchArea_Base(prefixText, count);
        }
        #endregion

        #region "Helper Properties"

        /// <summary>
        /// Casts Context.Profile to DefaultProfile on each access. The cast throws
        /// InvalidCastException if the configured profile is of another type.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(Context.Profile));
            }
        }
        
        /// <summary>
        /// Casts the current application instance to the generated global_asax type. It throws
        /// InvalidCastException if the instance is of a different type.
        /// </summary>
        protected ASP.global_asax ApplicationInstance
        {
            get
            {
                return ((ASP.global_asax)(Context.ApplicationInstance));
            }
        }
        
        #endregion
        
        #region "Methods"
        
        /// <summary>
        /// Overrides the base pre-render handler so that it registers this page's client script.
        /// The base implementation is not called from here.
        /// </summary>
        protected override void BasePage_PreRender(object sender, EventArgs e)
        {
            this.RegisterClientScript();
        }
        
        /// <summary>
        /// Public entry point called by Page_Load on the first request. All the work is done in
        /// LoadData_Base.
        /// </summary>
        public void LoadData()
        {
            this.LoadData_Base();
        }

        #endregion

    #region "Page_Load Functions"

    
    /// <summary>
    /// Loads and binds only when IsPostBack is false. Called during a postback, it returns without
    /// starting a transaction or touching the record control.
    /// </summary>
    public void LoadData_Base()
    {
        try
        {
            if (!IsPostBack)
            {
                DbUtils.StartTransaction();
                this.BugsSummaryRecordControl.LoadData();
                this.DataBind();
            }
        }
        catch(Exception ex)
        {
            // Load failures are reported to the client with the same alert key as the child-window
            // reload path, and they are not rethrown.
            MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
        }
        finally
        {
            // Uses the same IsPostBack test as the start, so EndTransaction is called only on
            // requests where StartTransaction was.
            if (!IsPostBack)
            {
                DbUtils.EndTransaction();
            }
        }
    }
    
    #endregion
    
    #region "Ajax Functions"

    
    /// <summary>
    /// Checks page-method authorization, then reads one column of one record and HTML-encodes it
    /// for display. The array puts width before height, the reverse of the parameter order. For
    /// height 300 and width 500 it yields title, value, persist, 500, 300, scroll flag.
    /// </summary>
    public static object[] GetRecordFieldValue_Base(String tableName, String recordID, String columnName, String title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
        
        AuthorizePageMethod();
        System.Object fieldValue = MiscUtils.GetFieldData(tableName, recordID, columnName);
        string fieldDisplayValue = NetUtils.EncodeStringForHtmlDisplay(fieldValue);
        
        return new object[] { title, fieldDisplayValue, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar };
    }

    public static object[] GetImage_Base(String tableName, String recordID, String columnName, String title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
        
        // Builds an IMG tag whose src is ../Shared/ExportFieldValue.aspx with Table, Field and
        // Record query values, each URL-encoded. A table named Bugs Summary becomes Bugs+Summary.
        // An ampersand in a record ID becomes %26 instead of starting a new parameter.
        string imageUrl = "\u003cIMG src =\u0022../Shared/ExportFieldValue.aspx?Table=" + HttpUtility.UrlEncode(tableName) + "&Field=" + HttpUtility.UrlEncode(columnName) + "&Record=" + HttpUtility.UrlEncode(recordID) + "\u0022/\u003e";
        
        
        // Same element order as GetRecordFieldValue_Base, so client code can read both results the
        // same way: the markup is the second item and the width comes before the height.
        return new object[] { title, imageUrl, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar };
    }

    /// <summary>
    /// A static method has no page instance, so after the authorization check it builds a new
    /// record control only to answer this request. prefixText and count are passed on unchanged.
    /// </summary>
    public static string[] GetAutoCompletionList_BugsSummarySearchArea_Base(String prefixText, int count)
    {
        
        AuthorizePageMethod();
        velnelio.UI.Controls.SearchEditBugsSummaryPage.BugsSummaryRecordControl ctrl = new velnelio.UI.Controls.SearchEditBugsSummaryPage.BugsSummaryRecordControl();
        return ctrl.GetAutoCompletionList_BugsSummarySearchArea(prefixText, count);
    }
    
    #endregion
}

}
