/*
 * Code-behind for a page that edits one bugs summary record through BugsSummaryRecordControl. The
 * constructor hooks Init and Load. Init attaches the Save and Cancel clicks. Load checks roles,
 * then loads data on the first request, or reloads the record control when a child window posts
 * back. Save writes the record inside a transaction, then either redirects back or, when the query
 * string carries Target, registers script for the opener and closes the window. Static web methods
 * return field values or image markup to client popups.
 */
using System;
using System.Data;
using System.Web.Security;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;

namespace velnelio.UI
{
public partial class EditBugsSummaryPage : BaseApplicationPage
{

        public EditBugsSummaryPage()
  {
    // Handlers must be attached here, before the page lifecycle raises Init and Load, or neither
    // event reaches this page.
    Initialize();
  }

        public void LoadData()
  {
    LoadData_Base();
  }
  [System.Web.Services.WebMethod]
          public static object[] GetRecordFieldValue(string tableName, string recordID, 
            string columnName, string title, bool persist, int popupWindowHeight, 
            int popupWindowWidth, bool popupWindowScrollBar)
          {
            // Static page method callable from client script; it delegates to the _Base version,
            // which holds the logic.
            return GetRecordFieldValue_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
          }
        
          [System.Web.Services.WebMethod]
          public static object[] GetImage(string tableName, string recordID, 
            string columnName, string title, bool persist, int popupWindowHeight, 
            int popupWindowWidth, bool popupWindowScrollBar)
          {
            return GetImage_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
          }
        
  public void SaveButton_Click(object sender, System.EventArgs args)
  {
    SaveButton_Click_Base(sender, args);
  }
  
  public void CancelButton_Click(object sender, System.EventArgs args)
  {
    CancelButton_Click_Base(sender, args);
  }
  
  private void Initialize()
  {
    // To customize, override this method in the EditBugsSummaryPage class.
    this.Init += new System.EventHandler(this.Page_InitializeEventHandlers);
    this.Load += new System.EventHandler(this.Page_Load);  
  }
  
  protected virtual void Page_InitializeEventHandlers(object sender, System.EventArgs e)
  {
    // To customize, override this method in the EditBugsSummaryPage class.
    CancelButton.Button.Click += new System.EventHandler(this.CancelButton_Click);
    // Clicks are attached during Init so the handlers exist before ASP.NET raises postback events
    // later in the lifecycle.
    SaveButton.Button.Click += new System.EventHandler(this.SaveButton_Click);
    
  }

  protected virtual void Page_Load(object sender, EventArgs e)
  {
    // To customize, override this method in the EditBugsSummaryPage class.
    Authorize(GetAuthorizedRoles());

    // A postback whose __EVENTTARGET is exactly "ChildWindowPostBack" reloads and rebinds the
    // record; any other postback leaves loading to the button handlers.
    if (!IsPostBack) {
      ValidationSummary1.HeaderText = GetResourceValue("ValidationSummaryHeaderText", "velnelio");
      LoadData();
    } else if (Request["__EVENTTARGET"] == "ChildWindowPostBack") {
      // a record has been inserted by child window and we need to refresh the list box
      try {
        // The page is posting back and no records have been saved. Therefore we don't need to test the page for errors.
        DbUtils.StartTransaction();
        BugsSummaryRecordControl.LoadData();
        DataBind();
      } catch (Exception ex) {
        MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
      } finally {
        // Runs even after an exception, so the transaction started above is always ended.
        DbUtils.EndTransaction();
      }
    }
  }

  // To customize, override this method in EditBugsSummaryPage.aspx.cs.
        public static object[] GetRecordFieldValue_Base(string tableName, 
          string recordID, string columnName, string title, bool persist, int popupWindowHeight, 
          int popupWindowWidth, bool popupWindowScrollBar)
          {
            AuthorizePageMethod();
            // The field text is HTML-encoded before it is returned for display in a popup.
            string value = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(
              MiscUtils.GetFieldData(tableName, recordID, columnName));

            // The array order differs from the parameter order: width comes before height. A call
            // with height 300 and width 500 returns [title, value, persist, 500, 300, scrollBar].
            return new object[] {title, value, persist, popupWindowWidth, 
              popupWindowHeight, popupWindowScrollBar};
          }
        
          // To customize, override this method in EditBugsSummaryPage.aspx.cs.
          public static object[] GetImage_Base(string tableName, string recordID, 
            string columnName, string title, bool persist, int popupWindowHeight, 
            int popupWindowWidth, bool popupWindowScrollBar)
          {
            // Table, field and record are URL-encoded separately, so characters such as & or = in
            // an ID cannot split the query string.
            string value = "<IMG src =\"../Shared/ExportFieldValue.aspx?Table=" + HttpUtility.UrlEncode(tableName) + "&Field=" + HttpUtility.UrlEncode(columnName) + "&Record=" + HttpUtility.UrlEncode(recordID) + "\"/>";
            return new object[] {title, value, persist, popupWindowWidth, 
              popupWindowHeight, popupWindowScrollBar};
          }
        


  // To customize, override the LoadData in EditBugsSummaryPage.aspx.cs.
  public void LoadData_Base()
  {
    try {
      // The page is posting back and no records have been saved. Therefore we don't need to test the page for errors.
      if (!IsPostBack) {
        DbUtils.StartTransaction();
        BugsSummaryRecordControl.LoadData();
        DataBind();
      }
    } catch (Exception ex) {
      MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
    } finally {
      // EndTransaction is guarded by the same IsPostBack test as StartTransaction, so it only ends
      // a transaction this method began.
      if (!IsPostBack) {
        DbUtils.EndTransaction();
      }
    }
  }

  // To customize, override this method in EditBugsSummaryPage.aspx.cs.
  
  public void CancelButton_Click_Base(object sender, System.EventArgs args)
  {
    bool success = true;
    string target = null;

    try {
      // A Target value marks the page as a child window. Setting success to false sends control to
      // CloseWindow instead of RedirectBack.
      target = Page.Request.QueryString["Target"];
      if (target != null)
        success = false;
    } catch (Exception ex) {
      success = false;
      ErrorOnPage = true;
      
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    
    if (success) {
      ShouldSaveControlsToSession = true;
      RedirectBack(); 
    } else if (target != null && (!success)) {
      ShouldSaveControlsToSession = true;
      CloseWindow(bool.Parse("True"));
    }  
  }
  
  
  // To customize, override this method in EditBugsSummaryPage.aspx.cs.
  
  public void SaveButton_Click_Base(object sender, System.EventArgs args)
  {
    bool success = true;
    string target = null;

    try {
      DbUtils.StartTransaction();

      // SaveData is skipped when IsPageRefresh is true, but the commit and the Target handling
      // below still run.
      if (!this.IsPageRefresh) {
        this.BugsSummaryRecordControl.SaveData();
      }

      // The commit comes before the opener is notified, so the parent is only updated after a
      // successful save. Any exception in this block rolls back instead.
      CommitTransaction(sender);
      

      target = Page.Request.QueryString["Target"];
      if (target != null)
      {
        // Javascript format: add(value, text);
        string parentvalue = null;
        string dispfield, dispvalue;
        dispvalue = dispfield = null;

          dispfield = Page.Request.QueryString["DFKA"];
          if (this.BugsSummaryRecordControl != null && this.BugsSummaryRecordControl.DataSource != null) {
            // The BugId becomes dispvalue. parentvalue is read from whichever column the DFKA
            // query value names; if that is null, parentvalue falls back to the BugId.
            dispvalue = this.BugsSummaryRecordControl.DataSource.BugId.ToString();
            parentvalue = this.BugsSummaryRecordControl.DataSource.
            GetValue(this.BugsSummaryRecordControl.DataSource.TableAccess.TableDefinition.
              ColumnList.GetByAnyName(dispfield)).ToString();
            if (parentvalue == null)
              parentvalue = dispvalue;

            BaseClasses.Utils.MiscUtils.RegisterAddButtonScript(this, target, dispvalue, parentvalue);
          }
        // Success is cleared even when the control or its DataSource is null, so a child window
        // still closes.
        success = false;
      }
    } catch (Exception ex) {
      RollBackTransaction(sender);
      success = false;
      ErrorOnPage = true;
      
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    } finally {
      // The transaction is ended in every case, after either the commit or the rollback.
      DbUtils.EndTransaction();
    }
    
    if (success) {
      ShouldSaveControlsToSession = true;
      RedirectBack();    
    } else if (target != null && (!success)) {
      ShouldSaveControlsToSession = true;
      CloseWindow(bool.Parse("True"));
    } 
  }
  
}
}
