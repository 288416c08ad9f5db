/*
 * Displays one bug-summary record through BugsSummaryRecordControl, with Edit and OK buttons.
 * Page_Load authorizes every request, loads and binds the record inside a DbUtils transaction on
 * the first request, and reloads it when a postback targets ChildWindowPostBack.
 * Page_InitializeEventHandlers attaches the two button clicks to public handlers that forward to
 * _Base methods. Edit builds the edit-page URL inside a transaction and redirects if nothing
 * threw. OK redirects back, or closes the window when the query string carries Target. Static page
 * methods serve encoded field values and image tags to client script.
 */
namespace testing.UI {
  
	using System;
	using BaseClasses.Utils;

    public class ShowBugsSummaryPage : BaseApplicationPage, System.Web.SessionState.IRequiresSessionState
    { 
        protected System.Web.UI.WebControls.Literal PageTitle;
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected BaseClasses.Web.UI.WebControls.ScrollCoordinates ScrollCoordinates;
        protected BaseClasses.Web.UI.WebControls.BasePageSettings PageSettings;
        protected System.Web.UI.ScriptManager scriptManager1;
        protected Header PageHeader;
        protected Menu MenuV;
        protected System.Web.UI.UpdateProgress BugsSummaryRecordControlUpdateProgress;
        protected System.Web.UI.WebControls.Literal BugsSummaryTitle;
        protected System.Web.UI.WebControls.ImageButton BugsSummaryDialogEditButton;
        protected System.Web.UI.WebControls.Literal DateLabel;
        protected System.Web.UI.WebControls.Literal Date1;
        protected System.Web.UI.WebControls.Literal BugIdLabel;
        protected System.Web.UI.WebControls.Literal BugId;
        protected System.Web.UI.WebControls.Literal userIDLabel;
        protected System.Web.UI.WebControls.LinkButton UserId1;
        protected System.Web.UI.WebControls.Literal PriorityIDLabel;
        protected System.Web.UI.WebControls.LinkButton PriorityID;
        protected System.Web.UI.WebControls.Literal StatusIDLabel;
        protected System.Web.UI.WebControls.LinkButton StatusID;
        protected System.Web.UI.WebControls.Literal AssignedLabel;
        protected System.Web.UI.WebControls.LinkButton Assigned;
        protected System.Web.UI.WebControls.Literal FixedByLabel;
        protected System.Web.UI.WebControls.LinkButton FixedBy;
        protected System.Web.UI.WebControls.Literal DescriptionLabel;
        protected System.Web.UI.WebControls.Literal Description;
        protected System.Web.UI.WebControls.Literal EnvironmentLabel;
        protected System.Web.UI.WebControls.Literal Environment;
        protected System.Web.UI.WebControls.Literal StepsToReproduceLabel;
        protected System.Web.UI.WebControls.Literal StepsToReproduce;
        protected System.Web.UI.WebControls.Literal NoteLabel;
        protected System.Web.UI.WebControls.Literal Note;
        protected System.Web.UI.WebControls.Literal ImageAttachmentLabel;
        protected System.Web.UI.WebControls.Image ImageAttachment;
        /// <summary>
        /// The record control that the first-request load and the ChildWindowPostBack reload both
        /// fill.
        /// </summary>
        protected testing.UI.Controls.ShowBugsSummaryPage.BugsSummaryRecordControl BugsSummaryRecordControl;
        protected System.Web.UI.UpdatePanel BugsSummaryRecordControlUpdatePanel;
        protected ThemeButton OKButton;
        protected ThemeButton EditButton;
        protected Footer PageFooter;
        protected Sample.Web.UI.Compatibility.ValidationSummary ValidationSummary1;
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Body1;

        /// <summary>
        /// Handlers must be hooked before the lifecycle starts, so Initialize runs from the
        /// constructor.
        /// </summary>
        public ShowBugsSummaryPage()
        {
            Initialize();
        }

        #region "Page Event Handlers"
        
        private void Initialize()
        {
            this.Init += new System.EventHandler(this.Page_InitializeEventHandlers);
            this.Load += new System.EventHandler(this.Page_Load);
        
        }
        
        protected virtual void Page_InitializeEventHandlers(object sender, System.EventArgs e)
        {
        
            // Clicks are wired during Init, before postback events are raised, so the handlers are
            // attached when a click fires. The event used is the inner Button's Click, not one on
            // the ThemeButton itself.
            this.EditButton.Button.Click += new System.EventHandler(this.EditButton_Click);
            this.OKButton.Button.Click += new System.EventHandler(this.OKButton_Click);
        
        }
        
        protected virtual void Page_Load(object sender, System.EventArgs e)
        {
            // Runs on every request, before loading and before the button handlers.
            this.Authorize(this.GetAuthorizedRoles());
        
            // On a first request the validation header is set and the record loaded; postbacks
            // skip this.
            if (!Page.IsPostBack) {
                this.ValidationSummary1.HeaderText = this.GetResourceValue("ValidationSummaryHeaderText" , "testing");
                LoadData();
            }
            else {
                // A child window can force a fresh read of the record by posting back with this
                // target.
                if (Page.Request["__EVENTTARGET"] == "ChildWindowPostBack") {
                    try {
                        DbUtils.StartTransaction();
                        this.BugsSummaryRecordControl.LoadData();
                        this.DataBind();
                    }
                    catch(Exception ex) {
                        // Reload errors become an alert, so the exception does not propagate out
                        // of Page_Load.
                        MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message" , ex.Message);
                    }
                    finally {
                        // Ends the transaction even when the reload threw.
                        DbUtils.EndTransaction();
                    }
                }
            }
        
        }
        
        
        #endregion
    
        /// <summary>
        /// Forwards to LoadData_Base, which does nothing on a postback.
        /// </summary>
        public void LoadData()
        {
            this.LoadData_Base();
        }
    
        
        /// <summary>
        /// Static page method with no page instance; it forwards all arguments to the _Base method.
        /// </summary>
        [System.Web.Services.WebMethod()]
        public static object[] GetRecordFieldValue(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
        {
            return GetRecordFieldValue_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
        }
        
        
        /// <summary>
        /// Static page method for image popups; it forwards to GetImage_Base.
        /// </summary>
        [System.Web.Services.WebMethod()]
        public static object[] GetImage(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
        {
            return GetImage_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
        }
        
        
        /// <summary>
        /// Target of the OK button's Click; the logic is in OKButton_Click_Base.
        /// </summary>
        public void OKButton_Click(object sender, EventArgs args)
        {
            this.OKButton_Click_Base(sender, args);
        }  
    
        /// <summary>
        /// Target of the Edit button's Click; the logic is in EditButton_Click_Base.
        /// </summary>
        public void EditButton_Click(object sender, EventArgs args)
        {
            this.EditButton_Click_Base(sender, args);
        }  

        /// <summary>
        /// Casts Context.Profile; a profile that is not a DefaultProfile makes the cast throw.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        protected ASP.global_asax ApplicationInstance {
            get {
                return ((ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Authorizes, reads the column, and passes the value through
        /// NetUtils.EncodeStringForHtmlDisplay. The 6-slot result puts width in slot 3 and height
        /// in slot 4, so height 200 and width 600 give [title, value, persist, 600, 200, scroll].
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
        /// Builds an image tag aimed at the shared export page; the field data is not read here.
        /// Table, field and record values are HTML-attribute-encoded, so a quote or ampersand in
        /// them cannot break out of the src attribute.
        /// </summary>
        public static object[] GetImage_Base(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
        {
          string fieldValue = "<IMG src =\"../Shared/ExportFieldValue.aspx?Table=" + System.Web.HttpUtility.HtmlAttributeEncode(tableName) + "&Field=" + System.Web.HttpUtility.HtmlAttributeEncode(columnName) + "&Record=" + System.Web.HttpUtility.HtmlAttributeEncode(recordID) + "\"/>";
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
        /// Called through LoadData; its body only runs on the first request.
        /// </summary>
        public void LoadData_Base()
        {
            try {
                // If we're doing a postback, all input data has already been saved to the Controls 
                // in OnInit so don't overwrite it by reading from the database.  On the other hand, 
                // if this is the first time through, we do want to read the data from the database.
                if (!Page.IsPostBack) {
                    DbUtils.StartTransaction();
        
              // The record is loaded and the page bound inside one transaction.
              this.BugsSummaryRecordControl.LoadData();
                    this.DataBind();
                }
            }
            catch (Exception ex) {
                // A failure in the start, load or bind is shown as an alert with the exception
                // message.
                MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message" , ex.Message);
            }
            finally {
                if (!Page.IsPostBack) {
                    // Matches the start condition so EndTransaction is only called when a
                    // transaction was started.
                    DbUtils.EndTransaction();
                }
            }
        
        }
        
        /// <summary>
        /// Builds the edit-page URL inside a transaction and redirects only if nothing threw. The
        /// URL keeps its {PK} placeholder and is passed to ModifyRedirectUrl with an empty second
        /// argument. useCurrentPageParams is false, so this page's own parameters are not
        /// requested.
        /// </summary>
        public void EditButton_Click_Base(object sender, EventArgs args)
        {
            bool transactionSuccessful = true;
        
            // Navigate to another page
        
            
            string url = "../BugsSummary/EditBugsSummaryPage.aspx?BugsSummary={PK}";
            bool useCurrentPageParams = false;
            string popupArgumentList = null;
        
            try {
                DbUtils.StartTransaction();
                // If this or the commit throws, the catch below rolls back and the redirect is
                // skipped.
                url = this.ModifyRedirectUrl(url, "", useCurrentPageParams);
        
                // Commit the transaction before navigating away from the page.
                this.CommitTransaction(sender);
            }
            catch (Exception ex) {
                // On failure the transaction is rolled back, ErrorOnPage is set and the message is
                // shown; transactionSuccessful false then stops the redirect below.
                this.RollBackTransaction(sender);
                transactionSuccessful = false;
                this.ErrorOnPage = true;
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally {
                // Ends the transaction after either the commit or the rollback.
                DbUtils.EndTransaction();
            }
        
            if (transactionSuccessful) {
                // Set before Response.Redirect, because Redirect ends the response and any line
                // after it would not run.
                this.ShouldSaveControlsToSession = true;
                this.Response.Redirect(url);   
            }
            else {
                if (popupArgumentList != null) {
                    if (transactionSuccessful == false) {
                        this.ShouldSaveControlsToSession = true;                
                        CloseWindow(true);
                    }
                }
            }
        }
        
        /// <summary>
        /// Chooses between returning and closing based on the Target query value. With ?Target=x,
        /// returnPage is non-null, transactionSuccessful turns false, and the else branch calls
        /// CloseWindow(true). Without Target, returnPage stays null and RedirectBack runs.
        /// </summary>
        public void OKButton_Click_Base(object sender, EventArgs args)
        {
            bool transactionSuccessful = true;
        
            // Redirect back to the main page.    
        
            string returnPage = null;
        
            try {
                // Read inside the try so that an exception becomes an alert. In that case
                // returnPage is still null, so neither RedirectBack nor CloseWindow runs.
                returnPage = this.Page.Request.QueryString["Target"];
                if (returnPage != null) {
                    transactionSuccessful = false;
                }
            }
            catch (Exception ex) {
                transactionSuccessful = false;
                this.ErrorOnPage = true;
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        
            if (transactionSuccessful) {
                // The session flag is set before leaving the page through RedirectBack.
                this.ShouldSaveControlsToSession = true;
                this.RedirectBack();
            }
            else {
                if (returnPage != null) {
                    if (transactionSuccessful == false) {
                        // The session flag is also set before the window is closed.
                        this.ShouldSaveControlsToSession = true;                
                        CloseWindow(true);
                    }
                }
            }
        }
    }
  
}
