/*
 * Code-behind for a page that shows test case rows through TestCasesTableControl and answers three
 * static page methods called from client script. The constructor attaches Page_Load to the Load
 * event. On the first request Page_Load checks roles, sets the validation summary header and calls
 * LoadData, which loads the table and binds the page inside a database transaction. A postback
 * whose event target is ChildWindowPostBack reloads and rebinds the same way, and other postbacks
 * skip loading here. The static methods build popup contents for a field value or an image, and
 * pass autocomplete lookups to a newly created table control.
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
    /// ASP.NET sets each protected control field below from the markup control with the same ID, so
    /// a field renamed without its control stays null.
    /// </summary>
    public class EditTestCasesTablePage : BaseApplicationPage
    {
        #region "Page Controls"

        protected System.Web.UI.WebControls.Literal PageTitle;
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected BaseClasses.Web.UI.WebControls.ScrollCoordinates ScrollCoordinates;
        protected BaseClasses.Web.UI.WebControls.BasePageSettings PageSettings;
        protected System.Web.UI.ScriptManager scriptManager1;
        protected Header PageHeader;
        protected Menu MenuV;
        protected System.Web.UI.UpdateProgress TestCasesTableControlUpdateProgress;
        protected System.Web.UI.WebControls.Literal TestCasesTitle;
        protected System.Web.UI.WebControls.Label TestCasesTotalItems;
        protected System.Web.UI.WebControls.TextBox TestCasesSearchArea;
        protected AjaxControlToolkit.AutoCompleteExtender TestCasesSearchAreaAutoCompleteExtender;
        protected ThemeButton TestCasesSearchButton;
        protected System.Web.UI.WebControls.Literal taskIDLabel;
        protected System.Web.UI.WebControls.DropDownList taskIDFilter;
        protected System.Web.UI.WebControls.Literal TestResultLabel;
        protected System.Web.UI.WebControls.DropDownList TestResultFilter;
        protected System.Web.UI.WebControls.ImageButton TestCasesAddButton;
        protected System.Web.UI.WebControls.ImageButton TestCasesEditButton;
        protected System.Web.UI.WebControls.ImageButton TestCasesDeleteButton;
        protected System.Web.UI.WebControls.ImageButton TestCasesSaveButton;
        protected System.Web.UI.WebControls.ImageButton TestCasesRefreshButton;
        protected System.Web.UI.WebControls.ImageButton TestCasesResetButton;
        protected Pagination TestCasesPagination;
        protected System.Web.UI.WebControls.CheckBox TestCasesToggleAll;
        protected System.Web.UI.WebControls.LinkButton taskIDLabel1;
        protected System.Web.UI.WebControls.LinkButton TestCaseNameLabel;
        protected System.Web.UI.WebControls.LinkButton RequirementsLabel;
        protected System.Web.UI.WebControls.LinkButton PrerequisiteLabel;
        protected System.Web.UI.WebControls.Literal ReprStepsLabel;
        protected System.Web.UI.WebControls.LinkButton ExpectedResultLabel;
        protected System.Web.UI.WebControls.LinkButton TestResultLabel1;
        protected System.Web.UI.WebControls.LinkButton userIDLabel;
        protected System.Web.UI.WebControls.Repeater TestCasesTableControlRepeater;
        /// <summary>
        /// The only data control on this page; LoadData_Base and the child-window branch of
        /// Page_Load both load it before DataBind.
        /// </summary>
        protected velnelio.UI.Controls.EditTestCasesTablePage.TestCasesTableControl TestCasesTableControl;
        protected System.Web.UI.UpdatePanel TestCasesTableControlUpdatePanel;
        protected Footer PageFooter;
        /// <summary>
        /// Its HeaderText is set from the velnelio resource only on the first request.
        /// </summary>
        protected Sample.Web.UI.Compatibility.ValidationSummary ValidationSummary1;
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Body1;

        #endregion

        /// <summary>
        /// Wiring the events in the constructor attaches the handlers before ASP.NET raises Init
        /// and Load.
        /// </summary>
        public EditTestCasesTablePage()
        {
            this.Initialize();
        }

        /// <summary>
        /// Forwards to LoadData_Base, which tests IsPostBack itself, so calling this on a postback
        /// loads nothing.
        /// </summary>
        public void LoadData()
        {
            this.LoadData_Base();
        }

        [System.Web.Services.WebMethod]
        public static object[] GetRecordFieldValue(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
        {
            // Forwards every argument unchanged, in the same order, to the static _Base method.
            return GetRecordFieldValue_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
        }

        [System.Web.Services.WebMethod]
        public static object[] GetImage(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
        {
            return GetImage_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
        }

        /// <summary>
        /// Service method for the search box's AutoCompleteExtender: prefixText is the typed text
        /// and count is how many suggestions the extender asks for.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static string[] GetAutoCompletionList_TestCasesSearchArea(string prefixText, int count)
        {
            return GetAutoCompletionList_TestCasesSearchArea_Base(prefixText, count);
        }

        protected override void BasePage_PreRender(object sender, System.EventArgs e)
        {
            // PreRender on this page only calls RegisterClientScript of the base class.
            base.RegisterClientScript();
        }

        private void Initialize()
        {
            // Both handlers are virtual, so a subclass can override them without changing this
            // wiring.
            this.Init += new System.EventHandler(this.Page_InitializeEventHandlers);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        #region "Event Handlers"

        // To customize, override this method in _EditTestCasesTablePage.aspx.cs
        /// Handles the page InitializeEventHandlers.
        protected virtual void Page_InitializeEventHandlers(object sender, System.EventArgs e)
        {
        }

        // To customize, override this method in _EditTestCasesTablePage.aspx.cs
        /// Handles the page Load event.
        protected virtual void Page_Load(object sender, System.EventArgs e)
        {
            // Authorize runs before either branch, so the role check comes before any data access
            // below.
            this.Authorize(this.GetAuthorizedRoles());
            
            // If this is the first visit to the page, set the validation summary header, and bind data from data sources to the page.
            if (!this.IsPostBack)
            {
                this.ValidationSummary1.HeaderText = this.GetResourceValue("ValidationSummaryHeaderText", "velnelio");
                this.LoadData();
            }
            else if (this.Request["__EVENTTARGET"] == "ChildWindowPostBack")
            {
                // Only a postback whose __EVENTTARGET is exactly ChildWindowPostBack reloads the
                // table; LoadData is not called here because it does nothing on postbacks.
                try
                {
                    DbUtils.StartTransaction();
                    this.TestCasesTableControl.LoadData();
    
                    // The query results may have changed so update child controls.
                    DataBind();
                }
                catch (System.Exception ex)
                {
                    // A failure becomes a script alert carrying the exception message, and the
                    // request goes on to render.
                    MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
                }
                finally
                {
                    // Runs whether loading succeeded or threw, so the StartTransaction above is
                    // always paired with one EndTransaction.
                    DbUtils.EndTransaction();
                }
            }
        }

        #endregion //end of "Event Handlers"

        /// <summary>
        /// Checks page-method authorization, reads one column of one record and HTML-encodes it for
        /// display. The array puts width before height, the reverse of the parameter order, so a
        /// caller reading it by index gets title, content, persist, width, height, scrollbar.
        /// </summary>
        public static object[] GetRecordFieldValue_Base(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
        {
            AuthorizePageMethod();
            string content = NetUtils.EncodeStringForHtmlDisplay(MiscUtils.GetFieldData(tableName, recordID, columnName));
            return new object[] { title, content, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar };
        }

        public static object[] GetImage_Base(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
        {
            // The image is not read here; the img tag points at ExportFieldValue.aspx with table,
            // field and record in the query string, and each value is attribute-encoded so a quote
            // inside it cannot close the src attribute.
            string content = "<IMG src =\"../Shared/ExportFieldValue.aspx?Table=" + HttpUtility.HtmlAttributeEncode(tableName) + "&Field=" + HttpUtility.HtmlAttributeEncode(columnName) + "&Record=" + HttpUtility.HtmlAttributeEncode(recordID) + "\"/>";
            return new object[] { title, content, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar };
        }

        public static string[] GetAutoCompletionList_TestCasesSearchArea_Base(string prefixText, int count)
        {
            AuthorizePageMethod();
            // A static page method has no page instance or control tree, so a new table control is
            // created just to run its lookup.
            velnelio.UI.Controls.EditTestCasesTablePage.TestCasesTableControl tableControl = new velnelio.UI.Controls.EditTestCasesTablePage.TestCasesTableControl();
            return tableControl.GetAutoCompletionList_TestCasesSearchArea(prefixText, count);
        }

        /// <summary>
        /// Loads and binds only on the first request. The IsPostBack test is repeated in finally so
        /// EndTransaction runs only when StartTransaction did, and a failure in any of the three
        /// steps becomes a script alert.
        /// </summary>
        public void LoadData_Base()
        {
            try
            {
                if (!this.IsPostBack)
                {
                    DbUtils.StartTransaction();
                    this.TestCasesTableControl.LoadData();
                    // DataBind follows LoadData so bound expressions see the loaded data.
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
