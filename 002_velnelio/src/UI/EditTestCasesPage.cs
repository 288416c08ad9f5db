/*
 * Serves a page for editing one test case record, whose fields live in TestCasesRecordControl. The
 * constructor attaches handlers to the page's Init and Load events. Load authorizes the user and,
 * on the first request or after a child window posts back, loads the record control inside a
 * database transaction. Save and Cancel clicks are routed through thin wrappers to _Base methods.
 * These either redirect back or, when the query string carries Target, close the window; Save also
 * commits the record and registers an add-button script. Two static web methods build arrays for a
 * client popup from a field value or an image URL.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BaseClasses;
using BaseClasses.Web.UI.WebControls;
using BaseClasses.Utils;

using velnelio.Business;
using Utils = BaseClasses.Utils;
using velnelio.UI;
using velnelio.UI.Controls.EditTestCasesPage;

namespace velnelio.UI
{
public class EditTestCasesPage
        : BaseApplicationPage
{
        
#region Web Form Designer generated code

    protected System.Web.UI.WebControls.Literal PageTitle;
    
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    
    protected BaseClasses.Web.UI.WebControls.ScrollCoordinates ScrollCoordinates;
    
    protected BaseClasses.Web.UI.WebControls.BasePageSettings PageSettings;
    
    protected System.Web.UI.ScriptManager scriptManager1;
    
    protected Header PageHeader;
    
    protected Menu MenuV;
    
    protected System.Web.UI.UpdateProgress TestCasesRecordControlUpdateProgress;
    
  
        protected System.Web.UI.WebControls.Literal TestCasesTitle;
        
        protected System.Web.UI.WebControls.Literal taskIDLabel;
        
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
        
      /// <summary>
      /// Rich-text editor from the FCKeditor library, used for the reproduction steps instead of a
      /// plain TextBox.
      /// </summary>
      protected FredCK.FCKeditorV2.FCKeditor ReprSteps;
      
        protected System.Web.UI.WebControls.Literal ExpectedResultLabel;
        
      protected System.Web.UI.WebControls.TextBox ExpectedResult;
        protected BaseClasses.Web.UI.WebControls.TextBoxMaxLengthValidator ExpectedResultTextBoxMaxLengthValidator;
      
        protected System.Web.UI.WebControls.Literal TestResultLabel;
        
      protected System.Web.UI.WebControls.DropDownList TestResult;
        protected FvLlsHyperLink TestResultFvLlsHyperLink;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator TestResultRequiredFieldValidator;
        protected System.Web.UI.WebControls.ImageButton TestResultAddRecordLink;
      
        protected System.Web.UI.WebControls.Literal userIDLabel;
        
      protected System.Web.UI.WebControls.DropDownList UserId1;
        protected FvLlsHyperLink UserId1FvLlsHyperLink;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator UserId1RequiredFieldValidator;
        protected System.Web.UI.WebControls.ImageButton UserId1AddRecordLink;
      

    /// <summary>
    /// The page loads and saves data only through this control. On save, its DataSource supplies
    /// TestCaseID and the value of the column named by the DFKA query parameter.
    /// </summary>
    protected velnelio.UI.Controls.EditTestCasesPage.TestCasesRecordControl TestCasesRecordControl;
    
    protected System.Web.UI.UpdatePanel TestCasesRecordControlUpdatePanel;
    
    protected ThemeButton SaveButton;
    protected ThemeButton CancelButton;
    
    protected Footer PageFooter;
    
    protected Sample.Web.UI.Compatibility.ValidationSummary ValidationSummary1;
    
    protected System.Web.UI.HtmlControls.HtmlForm Form1;
    
    protected System.Web.UI.HtmlControls.HtmlGenericControl Body1;
    
    
    /// <summary>
    /// Explicit cast of the request's profile; a profile object of another type throws
    /// InvalidCastException here.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }
#endregion

    /// <summary>
    /// Only attaches event handlers; nothing is loaded until the page lifecycle raises Init and
    /// Load.
    /// </summary>
    public EditTestCasesPage()
    {
        this.Initialize();
    }

    // LoadData for all Panels on the Page.
    
    public void LoadData()
    {
        LoadData_Base();
    }

    /// <summary>
    /// Static page method callable from client script; the work is done in
    /// GetRecordFieldValue_Base.
    /// </summary>
    [WebMethod()]
    public static object[] GetRecordFieldValue(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)   
    {
        return GetRecordFieldValue_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
    }
    /// <summary>
    /// Static page method returning an image tag rather than a field value; see GetImage_Base.
    /// </summary>
    [WebMethod()]
    public static object[] GetImage(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar) 
    {
        return GetImage_Base( tableName,  recordID,  columnName,  title,  persist,  popupWindowHeight,  popupWindowWidth,  popupWindowScrollBar);
    }
    
    public void SaveButton_Click(object sender, EventArgs args)
    {
        SaveButton_Click_Base(sender, args);
    }
    
    public void CancelButton_Click(object sender, EventArgs args)
    {
        CancelButton_Click_Base(sender, args);
    }
    

#region "Utility Functions"

  /// <summary>
  /// Init is used for the button Click wiring so the handlers exist before ASP.NET raises postback
  /// events, which happens after Load.
  /// </summary>
  private void Initialize()
  {
  
    
        this.Init += new EventHandler(this.Page_InitializeEventHandlers);
    //  Register the event handler.
    
        this.Load += new EventHandler(this.Page_Load);
    //  Register the event handler.
    

  }

  protected virtual void Page_InitializeEventHandlers(Object sender, EventArgs e)
  {
        
            
        
            // The handlers go on the inner Button exposed by each ThemeButton, not on the
            // ThemeButton itself.
            this.CancelButton.Button.Click += new EventHandler(this.CancelButton_Click);
            
            this.SaveButton.Button.Click += new EventHandler(this.SaveButton_Click);
            
        
  }

  /// <summary>
  /// Authorization runs on every request, first load and postback alike, before any data is
  /// touched.
  /// </summary>
  protected virtual void Page_Load(Object sender, EventArgs e)
  {
    
        //  Authorize
        this.Authorize(this.GetAuthorizedRoles());
        
        
        // On the first request the validation summary header comes from the resource value
        // ValidationSummaryHeaderText before data loads.
        if (!this.IsPostBack)
        {
        
                this.ValidationSummary1.HeaderText = GetResourceValue("ValidationSummaryHeaderText", "velnelio");
                this.LoadData();
                   // Page (not the controls on it) is being redisplayed for the first time.
                   // set the initial values here. 
        
                
        }
        else
        {
        
                // This branch calls the record control directly because LoadData_Base does nothing
                // once IsPostBack is true.
                if (this.Request["__EVENTTARGET"] == "ChildWindowPostBack")
                {
                            // a child window has closed.
                            // refresh all controls to reload data from the database
                            // where necessary.
                                
                            try
                            {
                                // EndTransaction in the finally block pairs with this call even
                                // when loading fails. A failure is shown as a script alert with
                                // the exception message instead of propagating.
                                DbUtils.StartTransaction();
                                
        
              this.TestCasesRecordControl.LoadData();
              this.DataBind();
              
                            }
                            catch (Exception ex)
                            {
                                Utils.MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
                            }
                            finally
                            {
                                DbUtils.EndTransaction();
                            }
                }
                else
                {
                            //  The page is posting back due to an event in a control.
                            //  Don't do anything here.
                }
                
        }
  }

#endregion

#region "Page_Load Functions"

    
    /// <summary>
    /// Checks AuthorizePageMethod first, then reads one column of one record and HTML-encodes it.
    /// The array order is title, value, persist, width, height, scrollbar, so width and height swap
    /// places relative to the parameters. For example, height 300 and width 500 give index 3 = 500
    /// and index 4 = 300.
    /// </summary>
    public static object[] GetRecordFieldValue_Base(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
        
        AuthorizePageMethod();
        String displayValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(BaseClasses.Utils.MiscUtils.GetFieldData(tableName, recordID, columnName));
        
        Object[] retVal = new Object[] {title, displayValue, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar};

        return retVal;     
    }
    
    public static object[] GetImage_Base(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
        
        // No database read happens here: the three values are URL-encoded into the src of an img
        // tag, and the image is fetched when the browser loads that URL.
        String displayValue = "<IMG src =\"../Shared/ExportFieldValue.aspx?Table=" + HttpUtility.UrlEncode(tableName) + "&Field=" + HttpUtility.UrlEncode(columnName) + "&Record=" + HttpUtility.UrlEncode(recordID) + "\"/>";
        
        // Same six-element layout as GetRecordFieldValue_Base, with width again placed before
        // height.
        Object[] retVal = new Object[] {title, displayValue, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar};

        return retVal;     
    }

    /// <summary>
    /// Both StartTransaction and EndTransaction are gated on !IsPostBack, so they always pair and a
    /// postback leaves the transaction state untouched.
    /// </summary>
    public void LoadData_Base()
    {
    
        try
        {
            if (!this.IsPostBack)
            {
                DbUtils.StartTransaction();
                
        
              this.TestCasesRecordControl.LoadData();
              this.DataBind();
              
            }
            
        }
        catch (Exception ex)
        {
            Utils.MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
        }
        finally
        {
            if (!this.IsPostBack)
            {
                DbUtils.EndTransaction();
            }
        }
    }

#endregion

#region "Event Handlers"

    /// <summary>
    /// Chooses between two exits: no Target in the query string means RedirectBack; a Target means
    /// the page was opened for another window, so it closes itself instead. If reading the query
    /// string throws, redirected is false and source is still null, so neither branch runs and the
    /// page re-renders with the alert.
    /// </summary>
    public void CancelButton_Click_Base(object sender, EventArgs args)
    {

        bool redirected = true;
        string target=null;
        string source = target;
        
        try
        {
            
            source = this.Page.Request.QueryString["Target"];
            
            if (source != null)
            {
                redirected = false;
            }
            
        }
        
        catch (Exception ex)
        {
                redirected = false;
                this.ErrorOnPage = true;
            
                Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            
        }

            
        if (redirected)
        {
                
                this.ShouldSaveControlsToSession = true;
              
                this.RedirectBack();
                
        }
        else if (source != null && !redirected  )
            {
        
                this.ShouldSaveControlsToSession = true;
              
                this.CloseWindow(true);
                
            }
    }

    /// <summary>
    /// Runs the save in one transaction. It skips SaveData on a page refresh but still commits. It
    /// reads Target only after the commit, so the registered script refers to a stored record. For
    /// a Target request it registers the add-button script and closes the window; otherwise it
    /// redirects back.
    /// </summary>
    public void SaveButton_Click_Base(object sender, EventArgs args)
    {
        // Save Functions for the Panels on the Page, and for each Panel's data container record 
        // Calls Save Functions for each all child Records.


        bool redirected = true;
        string target=null;
        string source = target;

        try 
        { 
            DbUtils.StartTransaction();

            
            if (!this.IsPageRefresh)
            {
        
                this.TestCasesRecordControl.SaveData();
                
            }
            
            // Commit happens before any script registration, so a failure in the Target handling
            // below triggers RollBackTransaction after the data was already committed.
            base.CommitTransaction(sender);
            
            source = this.Page.Request.QueryString["Target"];

            
        if (source != null)
        {
        
                string valueOfPkField=null;
                string displayValueOfFkField = null;
            
                string fkColumn = null;
            
                // DFKA names the column whose value is passed to the add-button script as the
                // display text; it is looked up by any of the column's names.
                fkColumn = this.Page.Request.QueryString["DFKA"];
            
                if (this.TestCasesRecordControl != null && this.TestCasesRecordControl.DataSource != null)
                {
                    
                    // The new record's key, sent as the value alongside the display text.
                    valueOfPkField = this.TestCasesRecordControl.DataSource.TestCaseID.ToString();

                    displayValueOfFkField = this.TestCasesRecordControl.DataSource.GetValue( this.TestCasesRecordControl.DataSource.TableAccess.TableDefinition.ColumnList.GetByAnyName(fkColumn)).ToString();
                
                    if (displayValueOfFkField == null)
                    {
                        displayValueOfFkField = valueOfPkField;
                    }
                    
                    MiscUtils.RegisterAddButtonScript(this, source, valueOfPkField, displayValueOfFkField);
                
                }
                
                // Set even when the control or its DataSource is null, so a Target request always
                // ends with CloseWindow unless an exception occurred.
                redirected = false;
            
        }
            

        }
        
        catch (Exception ex)
        {
            // On failure the transaction is rolled back and ErrorOnPage set. With redirected
            // false, the page stays open and shows the alert.
            this.RollBackTransaction(sender);
            
            redirected = false;
            this.ErrorOnPage = true;
            
                Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            
        }
        finally
        {
            // Runs after either commit or rollback, closing the transaction opened at the start of
            // the method.
            DbUtils.EndTransaction();
        }

        
        // The same exit logic as CancelButton_Click_Base: redirect back without Target, close the
        // window with it.
        if (redirected)
        {
                
                this.ShouldSaveControlsToSession = true;
              
                this.RedirectBack();
                
        }
        else if (source != null && !redirected  )
            {
        
                this.ShouldSaveControlsToSession = true;
              
                this.CloseWindow(true);
                
            }
    }

#endregion

}

}
