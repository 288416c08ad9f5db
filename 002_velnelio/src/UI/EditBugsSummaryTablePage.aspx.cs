using System;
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

using velnelio.Business;
using velnelio.Data;

namespace velnelio.UI
{
public partial class EditBugsSummaryTablePage : BaseApplicationPage
{

        public EditBugsSummaryTablePage()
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
        
  [System.Web.Services.WebMethod]
          public static string[] GetAutoCompletionList_BugsSummarySearchArea(string prefixText, int count)
          {
              return GetAutoCompletionList_BugsSummarySearchArea_Base(prefixText, count);
          }
        
          protected override void BasePage_PreRender(object sender, System.EventArgs e)
  {
    base.RegisterClientScript();
  }
        
  private void Initialize()
  {
    // To customize, override this method in EditBugsSummaryTablePage class.
    this.Init += new System.EventHandler(this.Page_InitializeEventHandlers);
    this.Load += new System.EventHandler(this.Page_Load);  
  }
  
  protected virtual void Page_InitializeEventHandlers(object sender, System.EventArgs e)
  {
    // To customize, override this method in EditBugsSummaryTablePage class.
    
  }

  protected virtual void Page_Load(object sender, EventArgs e)
  {
    // To customize, override this method in EditBugsSummaryTablePage class.
    Authorize(GetAuthorizedRoles());

    if (!IsPostBack) {
      ValidationSummary1.HeaderText = GetResourceValue("ValidationSummaryHeaderText", "velnelio");
      LoadData();
    } else if (Request["__EVENTTARGET"] == "ChildWindowPostBack") {
      // a record has been inserted by child window and we need to refresh the list box
      try {
        // The page is posting back and no records have been saved. Therefore we don't need to test the page for errors.
        DbUtils.StartTransaction();
        BugsSummaryTableControl.LoadData();
        DataBind();
      } catch (Exception ex) {
        MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
      } finally {
        DbUtils.EndTransaction();
      }
    }
  }

  // To customize, override this method in EditBugsSummaryTablePage.aspx.cs.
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
        
          // To customize, override this method in EditBugsSummaryTablePage.aspx.cs.
          public static object[] GetImage_Base(string tableName, string recordID, 
            string columnName, string title, bool persist, int popupWindowHeight, 
            int popupWindowWidth, bool popupWindowScrollBar)
          {
            string value = "<IMG src =\"../Shared/ExportFieldValue.aspx?Table=" + HttpUtility.UrlEncode(tableName) + "&Field=" + HttpUtility.UrlEncode(columnName) + "&Record=" + HttpUtility.UrlEncode(recordID) + "\"/>";
            return new object[] {title, value, persist, popupWindowWidth, 
              popupWindowHeight, popupWindowScrollBar};
          }
        
  // To customize, override this method in EditBugsSummaryTablePage.aspx.cs.
  public static string[] GetAutoCompletionList_BugsSummarySearchArea_Base(String prefixText, Int32 count)
  {
    AuthorizePageMethod();
    UI.Controls.EditBugsSummaryTablePage.BugsSummaryTableControl instance = new UI.Controls.EditBugsSummaryTablePage.BugsSummaryTableControl();
    return instance.GetAutoCompletionList_BugsSummarySearchArea(prefixText, count);
  }


  // To customize, override the LoadData in EditBugsSummaryTablePage.aspx.cs.
  public void LoadData_Base()
  {
    try {
      // The page is posting back and no records have been saved. Therefore we don't need to test the page for errors.
      if (!IsPostBack) {
        DbUtils.StartTransaction();
        BugsSummaryTableControl.LoadData();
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

}
}
