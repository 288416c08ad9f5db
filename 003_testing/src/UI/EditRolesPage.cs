/*
 * Code-behind for a page that edits one Roles record through RolesRecordControl, with Save and
 * Cancel buttons and two static page methods for popups. The constructor subscribes
 * Page_InitializeEventHandlers to Init and Page_Load to Load. Init wires the theme buttons' inner
 * Click events, so the handlers are in place before ASP.NET raises postback events after Load.
 * Page_Load checks authorization, then loads and binds the record on the first request, or reloads
 * it on a ChildWindowPostBack. Database work in each path sits between DbUtils.StartTransaction
 * and EndTransaction, and errors become a JavaScript alert instead of propagating. After a save or
 * cancel the page calls RedirectBack, or CloseWindow when a Target query value is present.
 */
using System;
using System.Data.Common;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Services;
using AjaxControlToolkit;

using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Data;
using BaseClasses.Web.UI.WebControls;

using testing.UI.Controls.EditRolesPage;

namespace testing.UI
{
public class EditRolesPage
        : BaseApplicationPage, System.Web.SessionState.IRequiresSessionState
{
        /// <summary>
        /// Protected fields named after controls in the markup; the page framework assigns each one
        /// from the control with the matching ID, so a field with no matching control stays null.
        /// </summary>
        protected System.Web.UI.WebControls.Literal PageTitle;
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected BaseClasses.Web.UI.WebControls.ScrollCoordinates ScrollCoordinates;
        protected BaseClasses.Web.UI.WebControls.BasePageSettings PageSettings;
        protected System.Web.UI.ScriptManager scriptManager1;
        protected Header PageHeader;
        protected Menu MenuV;
        protected System.Web.UI.UpdateProgress RolesRecordControlUpdateProgress;
        protected System.Web.UI.WebControls.Literal RolesTitle;
        protected System.Web.UI.WebControls.Literal UserIDLabel;
        protected System.Web.UI.WebControls.DropDownList UserId1;
        protected FvLlsHyperLink UserId1FvLlsHyperLink;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator UserId1RequiredFieldValidator;
        protected System.Web.UI.WebControls.ImageButton UserId1AddRecordLink;
        protected System.Web.UI.WebControls.Literal RoleLabel;
        protected System.Web.UI.WebControls.DropDownList Role;
        /// <summary>
        /// The record editor that LoadData, Page_Load and SaveButton_Click_Base all act on; after a
        /// save, its DataSource supplies the RoleID handed back to the calling page.
        /// </summary>
        protected testing.UI.Controls.EditRolesPage.RolesRecordControl RolesRecordControl;
        protected System.Web.UI.UpdatePanel RolesRecordControlUpdatePanel;
        protected ThemeButton SaveButton;
        protected ThemeButton CancelButton;
        protected Footer PageFooter;
        protected Sample.Web.UI.Compatibility.ValidationSummary ValidationSummary1;
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Body1;
        

  
        /// <summary>
        /// Events are hooked in the constructor so the handlers are attached before the Init event
        /// fires.
        /// </summary>
        public EditRolesPage()
        {
            this.Initialize();
        }

        public void LoadData()
        {
            this.LoadData_Base();

        }

        /// <summary>
        /// A static page method has no page instance, so it can only forward to the static _Base
        /// method; GetImage below works the same way.
        /// </summary>
        [WebMethod()]
        public static object[] GetRecordFieldValue(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
        {
            return GetRecordFieldValue_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);

        }
        [WebMethod()]
        public static object[] GetImage(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
        {
            return GetImage_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);

        }

        public void SaveButton_Click(object sender, System.EventArgs args)
        {

            this.SaveButton_Click_Base(sender, args);

        }

        public void CancelButton_Click(object sender, System.EventArgs args)
        {

            this.CancelButton_Click_Base(sender, args);
 
        }

        private void Initialize()
        {
        
          
            // Setup the event handlers
            this.Init += new EventHandler(this.Page_InitializeEventHandlers);
            this.Load += new EventHandler(this.Page_Load);
        }

        protected virtual void Page_InitializeEventHandlers(object sender, EventArgs e)
        {
          

          // Setup the event handlers
          this.CancelButton.Button.Click += new EventHandler(CancelButton_Click);
          // Click is subscribed on the inner Button of each ThemeButton, not on the ThemeButton
          // itself.
          this.SaveButton.Button.Click += new EventHandler(SaveButton_Click);
        }

        protected virtual void Page_Load(object sender, EventArgs e)
        {
          // Authorization runs before any data is touched, on first requests and postbacks alike.
          Authorize(GetAuthorizedRoles());

          if (!this.IsPostBack)
          {
            this.ValidationSummary1.HeaderText = GetResourceValue("ValidationSummaryHeaderText", "testing");

            
          
            this.LoadData();
          
          }
          else
          {
            // Only a postback whose __EVENTTARGET is the literal ChildWindowPostBack reloads the
            // record here; other postbacks keep the posted control state and leave the work to the
            // button handlers.
            if (this.Request["__EVENTTARGET"] == "ChildWindowPostBack")
            {
              try
              {
              
                try
                {
                  // EndTransaction in the outer finally runs even if StartTransaction, LoadData or
                  // DataBind throws; the inner catch turns the error into an alert, so the page
                  // still renders.
                  DbUtils.StartTransaction();
                  

                  this.RolesRecordControl.LoadData();
                  this.DataBind();
                }
                catch (Exception ex)
                {
                  MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
                }
              }
              finally
              {
                DbUtils.EndTransaction();
              }
            
            }
          }
        }

        public static object[] GetRecordFieldValue_Base(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
        {

          AuthorizePageMethod();
          // Reads one column of one record by table, record ID and column name, and HTML-encodes
          // the value before it is returned for display.
          string fieldValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(MiscUtils.GetFieldData(tableName, recordID, columnName));
          // The array order differs from the parameter order, with width before height: for height
          // 300 and width 400 the result is { title, value, persist, 400, 300, scrollBar }.
          return new object[] { title, fieldValue, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar };

        }
        public static object[] GetImage_Base(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
        {

          // Returns markup instead of data: the browser fetches the image from
          // ExportFieldValue.aspx, with the attribute-encoded table, column and record values as
          // query parameters.
          string fieldValue = "<IMG src =\"../Shared/ExportFieldValue.aspx?Table=" + HttpUtility.HtmlAttributeEncode(tableName) + "&Field=" + HttpUtility.HtmlAttributeEncode(columnName) + "&Record=" + HttpUtility.HtmlAttributeEncode(recordID) + "\"/>";
          return new object[] { title, fieldValue, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar };

        }
      
          public void LoadData_Base()
        {

            try
            {
            
              // On a postback this method does nothing, so no transaction is started.
              if (!this.IsPostBack)
              {
                DbUtils.StartTransaction();

                  this.RolesRecordControl.LoadData();
                  this.DataBind();
              }
            }
            catch (Exception ex)
            {
                MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
            }
            finally
            {
                // The same IsPostBack test as above, so EndTransaction runs only when
                // StartTransaction ran.
                if (!this.IsPostBack)
                {
                  DbUtils.EndTransaction();
                }
                
            }
        }
        public void CancelButton_Click_Base(object sender, System.EventArgs args)
        {

            // Cancel redirects back by default; a Target query value switches it to closing the
            // window.
            bool shouldRedirect = true;
        
            string target = null;
            
            //Execute Cancel event handlers 
            
            try
            {

                target = this.Page.Request.QueryString["Target"];
                if (target != null)
                {
                    shouldRedirect = false;
                    
                }
            }
            catch (Exception ex)
            {
                // If reading the query string throws, target is still null, so neither branch
                // below runs and the page re-renders showing the alert.
                shouldRedirect = false;
                ErrorOnPage = true;
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            
            if (shouldRedirect)
            {
                ShouldSaveControlsToSession = true;
                this.RedirectBack();
            }
            else
            {
                if (target != null && !shouldRedirect)
                {
                    ShouldSaveControlsToSession = true;
                    this.CloseWindow(true);
                }
            }

        }
        public void SaveButton_Click_Base(object sender, System.EventArgs args)
        {

            bool shouldRedirect = true;
        
            string target = null;
            
            try
            {
                try
                {
                
                    DbUtils.StartTransaction();

                    // SaveData is skipped when IsPageRefresh is true, but CommitTransaction still
                    // runs.
                    if (!this.IsPageRefresh)
                    {
                        
                        
                      this.RolesRecordControl.SaveData();
                        
                    }
                    
                    
                    this.CommitTransaction(sender);

                                    // Target is read only after the commit has succeeded; when
                                    // present, the saved record's RoleID and a display text go to
                                    // RegisterAddButtonScript, and the page later closes instead
                                    // of redirecting.
                                    target = this.Page.Request.QueryString["Target"];
                if (target != null)
                {
                    string theValue = null;
                    string theText = null;

                    string keyName;
                    // DFKA names the column, by any of its names, whose value becomes the display
                    // text; for example, with DFKA naming the Role column, theValue is the RoleID
                    // and theText is that record's Role value.
                    keyName = this.Page.Request.QueryString["DFKA"];

                    if (this.RolesRecordControl != null  && this.RolesRecordControl.DataSource != null)
                    {

                      theValue = this.RolesRecordControl.DataSource.RoleID.ToString();
                      theText = this.RolesRecordControl.DataSource.GetValue(this.RolesRecordControl.DataSource.TableAccess.TableDefinition.ColumnList.GetByAnyName(keyName)).ToString();
                      if (theText == null)
                        theText = theValue;

                      MiscUtils.RegisterAddButtonScript(this, target, theValue, theText);
                    }
                    shouldRedirect = false;
                    
                }
                }
                catch (Exception ex)
                {
                    // A failure in the save, the commit or the script step rolls back, cancels the
                    // redirect and sets ErrorOnPage; EndTransaction in the finally still runs.
                    this.RollBackTransaction(sender);
                    shouldRedirect = false;
                    ErrorOnPage = true;
                    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                }
            }
            finally
            {
                DbUtils.EndTransaction();
            }
            
            if (shouldRedirect)
            {
                ShouldSaveControlsToSession = true;
                this.RedirectBack();
            }
            else
            {
                if (target != null && !shouldRedirect)
                {
                    ShouldSaveControlsToSession = true;
                    this.CloseWindow(true);
                }
            }

        }


        
#region "Helper Properties"

 
  /// <summary>
  /// Typed view of the request's profile; the cast throws InvalidCastException if the runtime
  /// object is of another type.
  /// </summary>
  protected System.Web.Profile.DefaultProfile Profile
  {
    get
    {
      return ((System.Web.Profile.DefaultProfile)(base.Context.Profile));
    }
  }
  
  /// <summary>
  /// Typed view of the application instance, cast the same way as Profile.
  /// </summary>
  protected ASP.global_asax ApplicationInstance
  {
    get
    {
      return ((ASP.global_asax)(base.Context.ApplicationInstance));
    }
  }
#endregion
}

}
