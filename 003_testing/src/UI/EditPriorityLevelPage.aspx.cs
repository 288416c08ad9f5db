/*
 * Drives a Web Forms page that edits one priority level record through PriorityLevelRecordControl.
 * The constructor hooks Init and Load. Init wires the Save and Cancel buttons. Load authorizes the
 * user and loads data inside a DbUtils transaction on the first request or on a
 * "ChildWindowPostBack" postback. Save and Cancel either redirect back or, when the query string
 * carries Target, close the window as a popup. Two static page methods return arrays describing a
 * field-value or image popup, and each public handler delegates to a matching _Base method.
 */
#region Using directives

using BaseClasses.Data;
using BaseClasses.Utils;
using Shared = testing.UI;
using DataAccessLayer = testing.Data;

using System;
using System.Data;
using System.Data.OleDb; 
using System.Web;
using System.Web.Profile;
using System.Web.Services;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;

using Microsoft.VisualBasic;
using BaseClasses;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Web.UI.WebControls;
using testing;
using testing.UI;

#endregion
  
namespace testing.UI
{
#region EditPriorityLevelPage_Class
// Code behind file for the EditPriorityLevelPage.aspx WebPage.
// <example>
// http://localhost/testing/UI/EditPriorityLevelPage.aspx
// </example>

public class EditPriorityLevelPage : BaseApplicationPage, System.Web.SessionState.IRequiresSessionState
{
    protected System.Web.UI.WebControls.Literal PageTitle;

    protected System.Web.UI.HtmlControls.HtmlHead Head1;

    protected BaseClasses.Web.UI.WebControls.ScrollCoordinates ScrollCoordinates;

    protected BaseClasses.Web.UI.WebControls.BasePageSettings PageSettings;

    protected System.Web.UI.ScriptManager scriptManager1;

    protected Header PageHeader;

    protected Menu MenuV;

    protected System.Web.UI.UpdateProgress PriorityLevelRecordControlUpdateProgress;

    protected System.Web.UI.WebControls.Literal PriorityLevelTitle;

    protected System.Web.UI.WebControls.Literal PriorityLevelLabel;

    protected System.Web.UI.WebControls.TextBox PriorityLevel;

    protected Sample.Web.UI.Compatibility.RequiredFieldValidator PriorityLevelRequiredFieldValidator;

    protected BaseClasses.Web.UI.WebControls.TextBoxMaxLengthValidator PriorityLevelTextBoxMaxLengthValidator;

    protected testing.UI.Controls.EditPriorityLevelPage.PriorityLevelRecordControl PriorityLevelRecordControl;

    protected System.Web.UI.UpdatePanel PriorityLevelRecordControlUpdatePanel;

    protected ThemeButton SaveButton;

    protected ThemeButton CancelButton;

    protected Footer PageFooter;

    protected Sample.Web.UI.Compatibility.ValidationSummary ValidationSummary1;

    protected System.Web.UI.HtmlControls.HtmlForm Form1;

    protected System.Web.UI.HtmlControls.HtmlGenericControl Body1;

#region Class Properties

    /// <summary>
    /// Casts Context.Profile to DefaultProfile; an explicit cast like this throws
    /// InvalidCastException if the profile is of another type.
    /// </summary>
    new protected DefaultProfile Profile {get{return (DefaultProfile)Context.Profile;}}

    new protected ASP.global_asax ApplicationInstance {get{return (ASP.global_asax)(Context.ApplicationInstance);}}

#endregion
#region Web Form Designer Generated Code 

    /// <summary>
    /// Only subscribes to page events here; the button fields are first used later, inside the Init
    /// handler.
    /// </summary>
    public EditPriorityLevelPage()
    {
        Initialize();
    }

    public void LoadData()
    {
        LoadData_Base();
    }
    
    /// <summary>
    /// Static page method callable from client script; it passes every argument unchanged to
    /// GetRecordFieldValue_Base.
    /// </summary>
    [WebMethod] 
    public static object[] GetRecordFieldValue(string tableName, string recordID, string columnName, 
        string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
        return GetRecordFieldValue_Base(tableName, recordID, columnName, 
            title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
    }
  
    [WebMethod] 
    public static object[] GetImage(string tableName, string recordID, string columnName, 
        string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
        return GetImage_Base(tableName, recordID, columnName, 
                    title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
    }

    public void SaveButton_Click(object sender, EventArgs args)
    {
        SaveButton_Click_Base(sender, args);
    }
    
    public void CancelButton_Click(object sender, EventArgs args)
    {
        CancelButton_Click_Base(sender, args);
    }
    
    private void Initialize()
    {
        this.Init += new EventHandler(Page_InitializeEventHandlers);
        
        this.Load += new System.EventHandler(this.Page_Load);
    }

    protected virtual void Page_InitializeEventHandlers(object sender, EventArgs e)
    {
        // Subscribes to the inner Button of each ThemeButton, so clicks reach SaveButton_Click and
        // CancelButton_Click.
        CancelButton.Button.Click += new System.EventHandler(this.CancelButton_Click);
        SaveButton.Button.Click += new System.EventHandler(this.SaveButton_Click);
    }

#endregion 

    protected virtual void Page_Load(object sender, EventArgs e)
    {
        // Authorization runs on every request, before any data is loaded or any postback is
        // handled.
        Authorize(this.GetAuthorizedRoles());

        if (!IsPostBack)
        {
            ValidationSummary1.HeaderText = GetResourceValue("ValidationSummaryHeaderText", "testing");
            LoadData();
        }
        else
        {
            // A postback whose __EVENTTARGET is "ChildWindowPostBack" reloads and rebinds the
            // record control; any other postback loads nothing here.
            if (Request["__EVENTTARGET"] == "ChildWindowPostBack")
            {
                try
                {
                    DbUtils.StartTransaction();

                    PriorityLevelRecordControl.LoadData();
                    DataBind();
                }
                catch (Exception _ex)
                {
                    // Errors become a JavaScript alert instead of propagating, and the finally
                    // block still ends the transaction.
                    MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", _ex.Message);
                }
                finally
                {
                    DbUtils.EndTransaction();
                }
            }
        }
             
    }
    public static object[] GetRecordFieldValue_Base(string tableName, string recordID, string columnName, 
        string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
        // The authorization check runs before the field is read.
        AuthorizePageMethod();
        string fieldValue = MiscUtils.GetFieldData(tableName, recordID, columnName); 
        // The value is HTML-encoded before it is returned for display.
        fieldValue = NetUtils.EncodeStringForHtmlDisplay(fieldValue);
        // The array order is title, value, persist, width, height, scrollbar, so width comes
        // before height even though the parameters list height first.
        object[] result = new object[]{title, fieldValue, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar}; 
        return result;
    }
  
    public static object[] GetImage_Base(string tableName, string recordID, string columnName, 
        string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
        // Each query value is URL-encoded, so a table name "A B" becomes "A+B" in the src
        // attribute of the returned IMG markup.
        string url = "<IMG src =\"../Shared/ExportFieldValue.aspx?Table=" + HttpUtility.UrlEncode(tableName) + "&Field=" + HttpUtility.UrlEncode(columnName) + "&Record=" + HttpUtility.UrlEncode(recordID) + "\"/>"; 
        object[] result = new object[]{title, url, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar}; 
        return result;
    }

    public void LoadData_Base()
    {
        try
        {
            // The transaction starts only on a first request, and the finally block checks the
            // same condition, so every StartTransaction here is paired with one EndTransaction.
            if (!IsPostBack)
            {
                DbUtils.StartTransaction();

                PriorityLevelRecordControl.LoadData();
                DataBind();
            }
            
        }
        catch (Exception _ex)
        {
            MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", _ex.Message);
        }
        finally
        {
            if (!IsPostBack) 
            { 
                DbUtils.EndTransaction();
            }
        }
    }
    
    public void CancelButton_Click_Base(object sender, EventArgs args)
    {
    // success starts true; a Target query value sets it to false so the page closes as a popup
    // instead of redirecting.
    bool success = true;

    string target = null;
    string formName = target;

    try
    {
        formName = (string)Page.Request.QueryString["Target"];
        if (formName != null)
        {
            success = false;
        }
    }
    catch (Exception ex)
    {
        success = false;
        ErrorOnPage = true;
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }

    if (success)
    {
        // Control state is saved to session before RedirectBack.
        ShouldSaveControlsToSession = true;
        RedirectBack();
    }
    else if (formName != null && !success)
    {
        ShouldSaveControlsToSession = true;
        CloseWindow(true);
    }
    }

    public void SaveButton_Click_Base(object sender, EventArgs args)
    {
    bool success = true;

    string target = null;
    string formName = target;

    try
    {
        DbUtils.StartTransaction();

        // On a page refresh SaveData is skipped, but the transaction is still committed and the
        // Target handling below still runs.
        if (!this.IsPageRefresh)
        {
            PriorityLevelRecordControl.SaveData();
        }

        CommitTransaction(sender);

        formName = (string)Page.Request.QueryString["Target"];
        if (formName != null)
        {
string pickerValue = null;
string pickerText = pickerValue;
// DFKA names the column whose value becomes the picker's display text.
string keyName = Page.Request.QueryString["DFKA"];

        if (PriorityLevelRecordControl != null && PriorityLevelRecordControl.DataSource != null)
        {
            pickerValue = PriorityLevelRecordControl.DataSource.PriorityID.ToString();
            // The column is looked up by any of its names, and its value's string form becomes the
            // text shown in the opener's picker.
            pickerText = PriorityLevelRecordControl.DataSource.GetValue(PriorityLevelRecordControl.DataSource.TableAccess.TableDefinition.ColumnList.GetByAnyName(keyName)).ToString();
            // Falls back to the record's PriorityID string when no text was obtained.
            if (pickerText == null)
            {
                pickerText = pickerValue;
            }
            MiscUtils.RegisterAddButtonScript(this, formName, pickerValue, pickerText);
        }
    // Clearing success sends control to the CloseWindow branch instead of RedirectBack.
    success = false;
        }
    }
    catch (Exception ex)
    {
        // Any exception rolls back the transaction, flags ErrorOnPage and shows an alert. If
        // formName was already read, the page still closes; otherwise it neither redirects nor
        // closes, and it re-renders.
        RollBackTransaction(sender);
        success = false;
        ErrorOnPage = true;
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
        // The transaction is ended whether the save committed or rolled back.
        DbUtils.EndTransaction();
    }

    // Redirects back only when the save succeeded and no Target was given.
    if (success)
    {
        ShouldSaveControlsToSession = true;
        RedirectBack();
    }
    else if (formName != null && !success)
    {
        ShouldSaveControlsToSession = true;
        CloseWindow(true);
    }
    }

#region Utility Functions

#endregion

#region Event Handler Delegates

#endregion
    
}

#endregion

} // end of namespace testing.UI
