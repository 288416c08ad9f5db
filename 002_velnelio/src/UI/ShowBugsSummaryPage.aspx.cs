using System;
using System.Web.Security;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;

using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;

namespace velnelio.UI
{
public partial class ShowBugsSummaryPage : BaseApplicationPage
{

        public ShowBugsSummaryPage()
  {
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
            return GetRecordFieldValue_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
          }
        
          [System.Web.Services.WebMethod]
          public static object[] GetImage(string tableName, string recordID, 
            string columnName, string title, bool persist, int popupWindowHeight, 
            int popupWindowWidth, bool popupWindowScrollBar)
          {
            return GetImage_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
          }
        
  public void OKButton_Click(object sender, System.EventArgs args)
  {
    OKButton_Click_Base(sender, args);
  }
  
  public void EditButton_Click(object sender, System.EventArgs args)
  {
    EditButton_Click_Base(sender, args);
  }
  
  private void Initialize()
  {
    // To customize, override this method in the ShowBugsSummaryPage class.
    this.Init += new System.EventHandler(this.Page_InitializeEventHandlers);
    this.Load += new System.EventHandler(this.Page_Load);  
  }
  
  protected virtual void Page_InitializeEventHandlers(object sender, System.EventArgs e)
  {
    // To customize, override this method in the ShowBugsSummaryPage class.
    EditButton.Button.Click += new System.EventHandler(this.EditButton_Click);
    OKButton.Button.Click += new System.EventHandler(this.OKButton_Click);
    
  }

  protected virtual void Page_Load(object sender, EventArgs e)
  {
    // To customize, override this method in the ShowBugsSummaryPage class.
    Authorize(GetAuthorizedRoles());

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
        DbUtils.EndTransaction();
      }
    }
  }

  // To customize, override this method in ShowBugsSummaryPage.aspx.cs.
        public static object[] GetRecordFieldValue_Base(string tableName, 
          string recordID, string columnName, string title, bool persist, int popupWindowHeight, 
          int popupWindowWidth, bool popupWindowScrollBar)
          {
            AuthorizePageMethod();
            string value = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(
              MiscUtils.GetFieldData(tableName, recordID, columnName));

            return new object[] {title, value, persist, popupWindowWidth, 
              popupWindowHeight, popupWindowScrollBar};
          }
        
          // To customize, override this method in ShowBugsSummaryPage.aspx.cs.
          public static object[] GetImage_Base(string tableName, string recordID, 
            string columnName, string title, bool persist, int popupWindowHeight, 
            int popupWindowWidth, bool popupWindowScrollBar)
          {
            string value = "<IMG src =\"../Shared/ExportFieldValue.aspx?Table=" + HttpUtility.UrlEncode(tableName) + "&Field=" + HttpUtility.UrlEncode(columnName) + "&Record=" + HttpUtility.UrlEncode(recordID) + "\"/>";
            return new object[] {title, value, persist, popupWindowWidth, 
              popupWindowHeight, popupWindowScrollBar};
          }
        


  // To customize, override the LoadData in ShowBugsSummaryPage.aspx.cs.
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
      if (!IsPostBack) {
        DbUtils.EndTransaction();
      }
    }
  }

  // To customize, override this method in ShowBugsSummaryPage.aspx.cs.
  
  public void EditButton_Click_Base(object sender, System.EventArgs args)
  {
    string url = "../BugsSummary/EditBugsSummaryPage.aspx?BugsSummary={PK}";
    bool success = true;
    string target = null;

    try {
      DbUtils.StartTransaction();
      url = ModifyRedirectUrl(url, "", false);
      
      CommitTransaction(sender);
    } catch (Exception ex) {
      RollBackTransaction(sender);
      success = false;
      ErrorOnPage = true;
      
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    } finally {
      DbUtils.EndTransaction();
    }
    
    if (success) {
      ShouldSaveControlsToSession = true;
      Response.Redirect(url);    
    } else if (target != null && (!success)) {
      ShouldSaveControlsToSession = true;
      CloseWindow(bool.Parse("True"));
    }  
  }
  
  
  // To customize, override this method in ShowBugsSummaryPage.aspx.cs.
  
  public void OKButton_Click_Base(object sender, System.EventArgs args)
  {
    bool success = true;
    string target = null;

    try {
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
  
}
}
