/*
 * Runs a single-record edit form for a status row. The constructor hooks Init and Load. Init
 * attaches the Save and Cancel theme buttons, and Load authorizes the user, then on the first
 * request loads StatusRecordControl inside a database transaction and binds the page. A postback
 * whose event target is ChildWindowPostBack reloads and rebinds the same way; any other postback
 * leaves the work to the button handlers. Saving runs in its own transaction and then either
 * returns to the previous page or, when a Target query value is present, registers a script for
 * the opener and closes the popup window.
 */
#region "Imports"

using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Web.Security;
using System.Data;
using BaseClasses;
using BaseClasses.Web.UI.WebControls;
using BaseClasses.Utils;
using BaseClasses.Data.SqlProvider;

using testing.UI.Controls.EditStatusPage;
using testing.UI;

#endregion

namespace testing.UI
{
#region "Class EditStatusPage"

public class EditStatusPage
        :
            BaseApplicationPage, IRequiresSessionState
{
        /// <summary>
        /// ASP.NET fills these control fields from the markup by matching control IDs; the handlers
        /// below use StatusRecordControl, SaveButton, CancelButton and ValidationSummary1.
        /// </summary>
        protected System.Web.UI.WebControls.Literal PageTitle;
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected BaseClasses.Web.UI.WebControls.ScrollCoordinates ScrollCoordinates;
        protected BaseClasses.Web.UI.WebControls.BasePageSettings PageSettings;
        protected System.Web.UI.ScriptManager scriptManager1;
        protected Header PageHeader;
        protected Menu MenuV;
        protected System.Web.UI.UpdateProgress StatusRecordControlUpdateProgress;
        protected System.Web.UI.WebControls.Literal StatusTitle;
        protected System.Web.UI.WebControls.Literal StatusIDLabel;
        protected System.Web.UI.WebControls.TextBox StatusID;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator StatusIDRequiredFieldValidator;
        protected BaseClasses.Web.UI.WebControls.TextBoxMaxLengthValidator StatusIDTextBoxMaxLengthValidator;
        protected System.Web.UI.WebControls.Literal StatusLabel;
        protected System.Web.UI.WebControls.TextBox Status;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator StatusRequiredFieldValidator;
        protected BaseClasses.Web.UI.WebControls.TextBoxMaxLengthValidator StatusTextBoxMaxLengthValidator;
        protected StatusRecordControl StatusRecordControl;
        protected System.Web.UI.UpdatePanel StatusRecordControlUpdatePanel;
        protected ThemeButton SaveButton;
        protected ThemeButton CancelButton;
        protected Footer PageFooter;
        protected Sample.Web.UI.Compatibility.ValidationSummary ValidationSummary1;
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Body1;
        #region "Section 1: Place your customizations here."
        
//end of page level declarations

        #endregion
        #region "Properties"
protected System.Web.Profile.DefaultProfile Profile
{
    get
    {
        // The explicit cast throws InvalidCastException if the request's profile object is not a
        // DefaultProfile.
        return (System.Web.Profile.DefaultProfile)this.Context.Profile;
    }
}

protected ASP.global_asax ApplicationInstance
{
    get
    {
        // Gives the application object typed as the compiled Global.asax class, so callers reach
        // its members without casting; the cast fails if the running application is of another
        // type.
        return (ASP.global_asax)this.Context.ApplicationInstance;
    }
}
#endregion
        #region "Constructor"
public EditStatusPage()
{
            // Handlers are attached here, before the page lifecycle starts, so Init and Load fire
            // into them for this request.
            this.Initialize();
}
#endregion
        #region "Methods"
    public void LoadData()
    {
        // LoadData_Base does its work only on a first, non-postback request, so calling this on a
        // postback has no effect.
        this.LoadData_Base();
    }
/// <summary>
/// Static page method callable from client script; the returned array holds title, HTML-encoded
/// field value, persist flag, width, height and scroll-bar flag, with width placed before height,
/// the reverse of the parameter order.
/// </summary>
[System.Web.Services.WebMethod()]                 
public static object[] GetRecordFieldValue(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
{
        return GetRecordFieldValue_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
}
                
/// <summary>
/// Static page method returning the same six-element layout as GetRecordFieldValue, but with an IMG
/// tag where the field text would be.
/// </summary>
[System.Web.Services.WebMethod()]                 
public static object[] GetImage(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
{
        return GetImage_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
}


/// <summary>
/// Attached to SaveButton's inner Button in Page_InitializeEventHandlers; all work is in
/// SaveButton_Click_Base.
/// </summary>
public void SaveButton_Click(object sender, System.EventArgs args)
{
            this.SaveButton_Click_Base(sender, args);
}


public void CancelButton_Click(object sender, System.EventArgs args)
{
            this.CancelButton_Click_Base(sender, args);
}
  
#endregion


#region "Utility Methods"


        #region "Event Handlers"
private void Initialize()
        {
            this.Init += new System.EventHandler(this.Page_InitializeEventHandlers);

            this.Load += new System.EventHandler(this.Page_Load);
        }

        protected virtual void Page_InitializeEventHandlers(object sender, System.EventArgs e)
        {
            // Handlers go on the Button inside each ThemeButton and are attached at Init, which is
            // early enough because postback click events are raised after Load.
            this.CancelButton.Button.Click += new System.EventHandler(this.CancelButton_Click);

            this.SaveButton.Button.Click += new System.EventHandler(this.SaveButton_Click);

        }

        protected virtual void Page_Load(object sender, System.EventArgs e)
        {
            // Authorization runs on every request, postbacks included, before any data is touched.
            Authorize(this.GetAuthorizedRoles());
            
            // First request: set the localized validation summary header, load the record and
            // stop, so none of the postback logic below runs.
            if (!this.IsPostBack)
            {
                this.ValidationSummary1.HeaderText = GetResourceValue("ValidationSummaryHeaderText", "testing");
            
                this.LoadData();
                return;
            }
            // Only a postback with __EVENTTARGET equal to ChildWindowPostBack reloads the record
            // control from the database and rebinds the page.
            if (Request["__EVENTTARGET"]== "ChildWindowPostBack")
            {
                try
                {
                    BaseClasses.Utils.DbUtils.StartTransaction();
              StatusRecordControl.LoadData();
              this.DataBind();
                }
                catch (System.Exception ex)
                {
                    // A load failure is shown to the user as a JavaScript alert instead of
                    // propagating, and the finally block ends the transaction either way.
                    BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
                }
                finally
                {
                    BaseClasses.Utils.DbUtils.EndTransaction();
                }

            }
        }
 #endregion

public static object[] GetRecordFieldValue_Base(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
{
           // A static page method bypasses the page lifecycle and so skips the Authorize call in
           // Page_Load; access is checked here before any data is read.
           AuthorizePageMethod();
           // Reads one column of one record, with table, record and column all named by the
           // caller, and HTML-encodes the value for display.
           string columnValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(BaseClasses.Utils.MiscUtils.GetFieldData(tableName, recordID, columnName));

            return new object[] {title, columnValue, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar};
}

public static object[] GetImage_Base(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
{
           // Builds an IMG tag that points at the shared export page, passing table, field and
           // record as query values, each escaped with HtmlAttributeEncode.
           string columnValue = "<IMG src =\"../Shared/ExportFieldValue.aspx?Table=" + HttpUtility.HtmlAttributeEncode(tableName) + "&Field=" + HttpUtility.HtmlAttributeEncode(columnName) + "&Record=" + HttpUtility.HtmlAttributeEncode(recordID) + "\"/>";

            return new object[] {title, columnValue, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar};
}


/// <summary>
/// The finally block repeats the IsPostBack test so that EndTransaction is called only when
/// StartTransaction was; on a postback the method does nothing at all.
/// </summary>
public void LoadData_Base()
{
       try
       {
              if (!this.IsPostBack)
              {
                     BaseClasses.Utils.DbUtils.StartTransaction();
              StatusRecordControl.LoadData();
              this.DataBind();
              }

       }
       catch (System.Exception ex)
       {
              BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
       }
       finally
       {
              if (!this.IsPostBack)
              {
                     BaseClasses.Utils.DbUtils.EndTransaction();
              }
       }
}

/// <summary>
/// With no Target query value the page returns to the previous page through RedirectBack; with one
/// it is treated as a popup and closes its window. Both paths set ShouldSaveControlsToSession
/// first.
/// </summary>
public void CancelButton_Click_Base(object sender, System.EventArgs args)
{
        bool shouldRedirect = true;
       string errorMessage = null;
       
       
        String redirectUrl = null;
       try
       {
              redirectUrl = Page.Request.QueryString["Target"];
              if (redirectUrl != null)
                     shouldRedirect = false;
       }
       catch (System.Exception ex)
       {
              // If reading the query string throws, redirectUrl stays null and shouldRedirect is
              // false, so neither exit below is taken and the page re-renders with an alert.
              shouldRedirect = false;
              // Report the error message to the end user
              base.ErrorOnPage = true;
              BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
       }

       if (shouldRedirect == true)
       {
              this.ShouldSaveControlsToSession = true;
              this.RedirectBack();
       }
       else
       {
              if ((redirectUrl != null) && (shouldRedirect == false))
              {
                     this.ShouldSaveControlsToSession = true;
              this.CloseWindow(true);
              }
       }
               }


/// <summary>
/// Saves inside a transaction, then picks the same two exits as CancelButton_Click_Base: redirect
/// back, or close the popup when Target is present.
/// </summary>
public void SaveButton_Click_Base(object sender, System.EventArgs args)
{
        bool shouldRedirect = true;
       string errorMessage = null;
       
        String redirectUrl = null;
       
     
       try
       {
              BaseClasses.Utils.DbUtils.StartTransaction();
              // IsPageRefresh skips writing again when the browser resubmits the same post; the
              // commit still runs.
              if (!this.IsPageRefresh)
              {
                     this.StatusRecordControl.SaveData();
              }
                     // A failure in the commit or in the popup step below is caught by the catch
                     // block, which rolls back and shows an alert.
                     this.CommitTransaction(sender);
       
       redirectUrl = Page.Request.QueryString["Target"];
       if (redirectUrl != null)
       {
              // operating in popup window mode
              string pVal = null, cVal = pVal;
              // DFKA names the column whose value is handed back to the opener window; the column
              // is found on the saved record by any of its names.
              string key = Page.Request.QueryString["DFKA"];
              if (StatusRecordControl!=null && StatusRecordControl.DataSource!=null)
              {
                     // cVal is the saved record's StatusID and pVal is the value of the DFKA
                     // column, both as strings; RegisterAddButtonScript receives them together
                     // with the Target URL.
                     cVal =  StatusRecordControl.DataSource.StatusID.ToString();
                     pVal = (StatusRecordControl.DataSource.GetValue(((BaseClasses.Data.BaseTable)StatusRecordControl.DataSource.TableAccess).TableDefinition.ColumnList.GetByAnyName(key))).ToString();
                     if (pVal == null)
                     {
                            pVal = cVal;
                     }
                     BaseClasses.Utils.MiscUtils.RegisterAddButtonScript(this, redirectUrl, cVal, pVal);
              }
              shouldRedirect = false;      
       }
       
       }
       catch (System.Exception ex)
       {
              // If the failure happens after Target has been read, redirectUrl is non-null, so the
              // else branch below still closes the popup window after the rollback.
              this.RollBackTransaction(sender);
              shouldRedirect = false;
              // Report the error message to the end user
              base.ErrorOnPage = true;
              BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
       }
       finally
       {
              // EndTransaction runs on every path, after either the commit or the rollback.
              BaseClasses.Utils.DbUtils.EndTransaction();
       }

       if (shouldRedirect == true)
       {
              this.ShouldSaveControlsToSession = true;
              this.RedirectBack();
       }
       else
       {
              if ((redirectUrl != null) && (shouldRedirect == false))
              {
                     this.ShouldSaveControlsToSession = true;
              this.CloseWindow(true);
              }
       }
              }






#endregion
}

#endregion

}
