/*
 * Code-behind for a page that edits one test case record through TestCasesRecordControl and lists
 * related bug summaries in BugsSummaryTableControl, which is declared alongside a tab panel and
 * tab container. The constructor attaches Page_Load to Load. On the first request Page_Load checks
 * roles, sets the validation summary header and calls LoadData, which loads the record control and
 * then the bug table inside one database transaction before binding. A postback with event target
 * ChildWindowPostBack reloads both controls in the same order. The static page methods return
 * popup contents for a field value or an image, and suggestions for the search box.
 */
#region "Using"
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Web.UI.WebControls;
using BaseClasses.Utils;
using velnelio.UI;
using velnelio;
using velnelio.Data;
#endregion
namespace velnelio.UI
{
    /// <summary>
    /// ASP.NET assigns every protected control field below from the markup control with the same
    /// ID; a field whose control is renamed or removed stays null.
    /// </summary>
    public class SelectEditTestCasesPage : BaseApplicationPage
    {
        #region "Page Controls"

        protected System.Web.UI.WebControls.Literal PageTitle;
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected BaseClasses.Web.UI.WebControls.ScrollCoordinates ScrollCoordinates;
        protected BaseClasses.Web.UI.WebControls.BasePageSettings PageSettings;
        protected System.Web.UI.ScriptManager scriptManager1;
        protected Header PageHeader;
        protected Menu MenuV;
        protected System.Web.UI.UpdateProgress TestCasesRecordControlUpdateProgress;
        protected System.Web.UI.WebControls.Literal TestCasesTitle;
        protected System.Web.UI.WebControls.TextBox TestCasesSearchArea;
        protected AjaxControlToolkit.AutoCompleteExtender TestCasesSearchAreaAutoCompleteExtender;
        protected ThemeButton TestCasesSearchButton;
        protected ThemeButton TestCasesFilterButton;
        protected System.Web.UI.WebControls.Literal taskIDLabel;
        protected System.Web.UI.WebControls.ListBox taskIDFilter;
        protected System.Web.UI.WebControls.Literal TestResultLabel;
        protected System.Web.UI.WebControls.ListBox TestResultFilter;
        protected System.Web.UI.WebControls.ImageButton TestCasesNewButton;
        protected System.Web.UI.WebControls.ImageButton TestCasesCopyButton;
        protected System.Web.UI.WebControls.ImageButton TestCasesDeleteButton;
        protected System.Web.UI.WebControls.ImageButton TestCasesSaveButton;
        protected System.Web.UI.WebControls.ImageButton TestCasesRefreshButton;
        protected System.Web.UI.WebControls.ImageButton TestCasesResetButton;
        protected PaginationShort TestCasesPagination;
        protected System.Web.UI.WebControls.Literal taskIDLabel1;
        /// <summary>
        /// taskID is the edit drop-down; taskIDFilter is the filter list, and taskIDLabel and
        /// taskIDLabel1 caption them respectively.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList taskID;
        protected FvLlsHyperLink taskIDFvLlsHyperLink;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator taskIDRequiredFieldValidator;
        protected System.Web.UI.WebControls.ImageButton taskIDAddRecordLink;
        protected System.Web.UI.WebControls.Literal TestCaseNameLabel;
        protected System.Web.UI.WebControls.TextBox TestCaseName;
        protected BaseClasses.Web.UI.WebControls.TextBoxMaxLengthValidator TestCaseNameTextBoxMaxLengthValidator;
        protected System.Web.UI.WebControls.Literal RequirementsLabel;
        protected System.Web.UI.WebControls.TextBox Requirements;
        protected BaseClasses.Web.UI.WebControls.TextBoxMaxLengthValidator RequirementsTextBoxMaxLengthValidator;
        protected System.Web.UI.WebControls.Literal PrerequisiteLabel;
        protected System.Web.UI.WebControls.TextBox Prerequisite;
        protected BaseClasses.Web.UI.WebControls.TextBoxMaxLengthValidator PrerequisiteTextBoxMaxLengthValidator;
        protected System.Web.UI.WebControls.Literal ReprStepsLabel;
        protected FredCK.FCKeditorV2.FCKeditor ReprSteps;
        protected System.Web.UI.WebControls.Literal ExpectedResultLabel;
        protected System.Web.UI.WebControls.TextBox ExpectedResult;
        protected BaseClasses.Web.UI.WebControls.TextBoxMaxLengthValidator ExpectedResultTextBoxMaxLengthValidator;
        protected System.Web.UI.WebControls.Literal TestResultLabel1;
        protected System.Web.UI.WebControls.DropDownList TestResult;
        protected FvLlsHyperLink TestResultFvLlsHyperLink;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator TestResultRequiredFieldValidator;
        protected System.Web.UI.WebControls.ImageButton TestResultAddRecordLink;
        protected System.Web.UI.WebControls.Literal userIDLabel;
        /// <summary>
        /// The user editor's ID is UserId1 although its caption is userIDLabel; lookups by ID must
        /// use UserId1.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList UserId1;
        protected FvLlsHyperLink UserId1FvLlsHyperLink;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator UserId1RequiredFieldValidator;
        protected System.Web.UI.WebControls.ImageButton UserId1AddRecordLink;
        protected System.Web.UI.WebControls.Panel TestCasesRecordControlPanel;
        protected System.Web.UI.UpdateProgress BugsSummaryTableControlUpdateProgress;
        protected System.Web.UI.WebControls.Label BugsSummaryTotalItems;
        protected System.Web.UI.WebControls.ImageButton BugsSummaryAddButton;
        protected System.Web.UI.WebControls.ImageButton BugsSummaryEditButton;
        protected System.Web.UI.WebControls.ImageButton BugsSummaryDeleteButton;
        protected System.Web.UI.WebControls.ImageButton BugsSummaryRefreshButton;
        protected System.Web.UI.WebControls.ImageButton BugsSummaryResetButton;
        protected Pagination BugsSummaryPagination;
        protected System.Web.UI.WebControls.CheckBox BugsSummaryToggleAll;
        protected System.Web.UI.WebControls.LinkButton DateLabel;
        /// <summary>
        /// A numbered suffix keeps the column caption's ID distinct from userIDLabel in the record
        /// form.
        /// </summary>
        protected System.Web.UI.WebControls.LinkButton userIDLabel2;
        protected System.Web.UI.WebControls.LinkButton PriorityIDLabel1;
        protected System.Web.UI.WebControls.LinkButton StatusIDLabel;
        protected System.Web.UI.WebControls.LinkButton AssignedLabel;
        protected System.Web.UI.WebControls.LinkButton FixedByLabel;
        protected System.Web.UI.WebControls.LinkButton DescriptionLabel;
        protected System.Web.UI.WebControls.LinkButton EnvironmentLabel;
        protected System.Web.UI.WebControls.LinkButton StepsToReproduceLabel;
        protected System.Web.UI.WebControls.Literal NoteLabel;
        protected System.Web.UI.WebControls.LinkButton TaskIDLabel2;
        protected System.Web.UI.WebControls.Repeater BugsSummaryTableControlRepeater;
        /// <summary>
        /// The second data control. Both load paths load it after TestCasesRecordControl and before
        /// DataBind, in the same transaction.
        /// </summary>
        protected velnelio.UI.Controls.SelectEditTestCasesPage.BugsSummaryTableControl BugsSummaryTableControl;
        protected System.Web.UI.UpdatePanel BugsSummaryTableControlUpdatePanel;
        protected AjaxControlToolkit.TabPanel BugsSummaryTabPanel;
        protected AjaxControlToolkit.TabContainer TestCasesTabContainer;
        /// <summary>
        /// The record control is loaded first on both paths; the bug table loads after it in the
        /// same transaction.
        /// </summary>
        protected velnelio.UI.Controls.SelectEditTestCasesPage.TestCasesRecordControl TestCasesRecordControl;
        protected System.Web.UI.UpdatePanel TestCasesRecordControlUpdatePanel;
        protected Footer PageFooter;
        /// <summary>
        /// HeaderText is set from the velnelio resource only on the first request.
        /// </summary>
        protected Sample.Web.UI.Compatibility.ValidationSummary ValidationSummary1;
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Body1;

        #endregion

        /// <summary>
        /// The constructor wires the events, so the handlers are in place before ASP.NET raises
        /// Init and Load.
        /// </summary>
        public SelectEditTestCasesPage()
        {
            this.Initialize();
        }

        /// <summary>
        /// Delegates to LoadData_Base, which does its work only when IsPostBack is false, so
        /// calling it during a postback loads neither control.
        /// </summary>
        public void LoadData()
        {
            this.LoadData_Base();
        }

        [System.Web.Services.WebMethod]
        public static object[] GetRecordFieldValue(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
        {
            // Hands all eight arguments unchanged to the static _Base method.
            return GetRecordFieldValue_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
        }

        [System.Web.Services.WebMethod]
        public static object[] GetImage(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
        {
            return GetImage_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
        }

        /// <summary>
        /// AutoCompleteExtender service for TestCasesSearchArea; prefixText is the text typed so
        /// far and count is the number of suggestions wanted.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static string[] GetAutoCompletionList_TestCasesSearchArea(string prefixText, int count)
        {
            return GetAutoCompletionList_TestCasesSearchArea_Base(prefixText, count);
        }

        protected override void BasePage_PreRender(object sender, System.EventArgs e)
        {
            // During PreRender this page only calls the base class's RegisterClientScript.
            base.RegisterClientScript();
        }

        private void Initialize()
        {
            // Both handlers are virtual, so a subclass can override them and keep this wiring.
            this.Init += new System.EventHandler(this.Page_InitializeEventHandlers);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        #region "Event Handlers"

        // To customize, override this method in _SelectEditTestCasesPage.aspx.cs
        /// Handles the page InitializeEventHandlers.
        protected virtual void Page_InitializeEventHandlers(object sender, System.EventArgs e)
        {
        }

        // To customize, override this method in _SelectEditTestCasesPage.aspx.cs
        /// Handles the page Load event.
        protected virtual void Page_Load(object sender, System.EventArgs e)
        {
            // Runs before both branches, so the role check comes first on every request.
            this.Authorize(this.GetAuthorizedRoles());

            // If this is the first visit to the page, set the validation summary header, and bind data from data sources to the page.
            if (!this.IsPostBack)
            {
                this.ValidationSummary1.HeaderText = this.GetResourceValue("ValidationSummaryHeaderText", "velnelio");
                this.LoadData();
            }
            else if (this.Request["__EVENTTARGET"] == "ChildWindowPostBack")
            {
                // Only a postback with __EVENTTARGET equal to ChildWindowPostBack reloads the
                // data; LoadData is not called because it would skip a postback.
                try
                {
                    DbUtils.StartTransaction();
                    // Both reloads and the DataBind share the transaction opened above, and an
                    // exception in the record load skips the bug table and the bind.
                    this.TestCasesRecordControl.LoadData();
    
                    // The query results may have changed so update child controls.
                    this.BugsSummaryTableControl.LoadData();
                    // Bind runs only after both controls have loaded, so neither binds against
                    // stale data.
                    this.DataBind();

                }
                catch (System.Exception ex)
                {
                    // The exception message is shown as a script alert, and the response still
                    // renders.
                    MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
                }
                finally
                {
                    // Runs after success or failure, so each StartTransaction here is matched by
                    // one EndTransaction.
                    DbUtils.EndTransaction();
                }
            }
        }

        #endregion //end of "Event Handlers"

        /// <summary>
        /// Checks page-method authorization, reads one column of one record and HTML-encodes it.
        /// The array holds width before height, the reverse of the parameter order, so a caller
        /// reading it by index gets title, content, persist, width, height, scrollbar.
        /// </summary>
        public static object[] GetRecordFieldValue_Base(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
        {
            AuthorizePageMethod();
            string content = NetUtils.EncodeStringForHtmlDisplay(MiscUtils.GetFieldData(tableName, recordID, columnName));
            return new object[] { title, content, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar };
        }

        public static object[] GetImage_Base(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
        {
            // Each value is URL-encoded and the separators are written as a plain &. For example,
            // table TestCases, column ReprSteps and record 5 give
            // src="../Shared/ExportFieldValue.aspx?Table=TestCases&Field=ReprSteps&Record=5", and
            // a record value containing & is encoded as %26, so it cannot split the query string.
            string content = "<IMG src =\"../Shared/ExportFieldValue.aspx?Table=" + HttpUtility.UrlEncode(tableName) + "&Field=" + HttpUtility.UrlEncode(columnName) + "&Record=" + HttpUtility.UrlEncode(recordID) + "\"/>";
            // The same six-slot layout as GetRecordFieldValue_Base, with the img tag in the
            // content slot.
            return new object[] { title, content, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar };
        }

        public static string[] GetAutoCompletionList_TestCasesSearchArea_Base(string prefixText, int count)
        {
            AuthorizePageMethod();
            // A static method has no page instance, so a new record control is created solely to
            // answer the autocomplete request.
            velnelio.UI.Controls.SelectEditTestCasesPage.TestCasesRecordControl recordControl = new velnelio.UI.Controls.SelectEditTestCasesPage.TestCasesRecordControl();
            return recordControl.GetAutoCompletionList_TestCasesSearchArea(prefixText, count);
        }

        /// <summary>
        /// Loads and binds only on the first request. The IsPostBack check in finally matches
        /// EndTransaction to the StartTransaction in try, and a failure in any step becomes a
        /// script alert.
        /// </summary>
        public void LoadData_Base()
        {
            try
            {
                if (!this.IsPostBack)
                {
                    DbUtils.StartTransaction();
                    this.TestCasesRecordControl.LoadData();
                    // Loaded after the record control and in the same transaction; if the record
                    // load throws, this step and DataBind are skipped.
                    this.BugsSummaryTableControl.LoadData();
                    // Binding comes after both loads so the form and the table bind together
                    // against freshly loaded data.
                    this.DataBind();
                }
            }
            catch (System.Exception ex)
            {
                MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
            }
            finally
            {
                if (!this.IsPostBack)
                {
                    DbUtils.EndTransaction();
                }
            }
        }
    }
}
