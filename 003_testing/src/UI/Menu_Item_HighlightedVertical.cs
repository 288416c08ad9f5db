/*
 * Renders a link button inside a user control and binds its data once, when the page is first
 * requested. The constructor subscribes Init and Load. Init attaches the click handler. Load calls
 * LoadData on the first request, or rebinds on a postback whose event target is
 * "ChildWindowPostBack". Each bind runs between DbUtils.StartTransaction and EndTransaction, and
 * any error is turned into a script alert. The two static page methods return a six-element array
 * holding a popup title, HTML content and window settings.
 */
#region "Using statements"

using Microsoft.VisualBasic;
using System;
using System.ComponentModel;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using BaseClasses;
using BaseClasses.Web.UI;
using BaseClasses.Web.UI.WebControls;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using static BaseClasses.Utils.NetUtils;
using BaseClasses.Utils;

using testing.Data;
using testing.UI;

#endregion

  
  namespace testing.UI
{
  
  
#region "Section 1: Place your customizations here."

    
public class Menu_Item_HighlightedVertical : BaseApplicationUserControl, IMenu_Item_HighlightedVertical
{
  protected LinkButton _Button;

 #region Profile properties
  /// <summary>
  /// Hides the base Profile with a property typed as DefaultProfile by casting Context.Profile, so
  /// the cast throws InvalidCastException if the context holds another profile type.
  /// </summary>
  protected new System.Web.Profile.DefaultProfile Profile
  {
    get
    {
      return (System.Web.Profile.DefaultProfile) this.Context.Profile;
    }
  }
#endregion


  
#region "Standard page properties"

  
  protected new ASP.global_asax ApplicationInstance
  {
    get
    {
      return (ASP.global_asax) this.Context.ApplicationInstance;
    }
  }

  
#endregion

  
  public Menu_Item_HighlightedVertical()
  {
    Initialize();
  }

  
  public void LoadData()
  {
    LoadData_Base();
  }

  
    /// <summary>
    /// Static and marked WebMethod so page script can call it without a control instance; it
    /// forwards every argument unchanged to the _Base version.
    /// </summary>
    [System.Web.Services.WebMethod()]
  public static object[] GetRecordFieldValue(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
  {
    return GetRecordFieldValue_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
  }

  
    [System.Web.Services.WebMethod()]
  public static object[] GetImage(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
  {
    return GetImage_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
  }

  
  public void Button_Click(object sender, System.EventArgs args)
  {
    Button_Click_Base(sender, args);
  }

  
[System.ComponentModel.NotifyParentPropertyAttribute(true), System.ComponentModel.DefaultValueAttribute(""), System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Content), System.ComponentModel.BindableAttribute(true), System.ComponentModel.CategoryAttribute("Behavior")]
  public LinkButton Button
  {
    get
    {
      // Looks up the control with id "_Button" in the tree on every read, rather than returning
      // the _Button field.
      return (LinkButton) BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "_Button");
    }
  }

  
  public override bool Visible
  {
    get
    {
      return base.Visible;
    }
    set
    {
      base.Visible = value;
    }
  }

  
  private void Initialize()
  {
    this.Init += new EventHandler(Page_InitializeEventHandlers);
    this.Load += new EventHandler(Page_Load);
  }

  
  /// <summary>
  /// Runs at Init, ahead of Load and postback event handling, so Button_Click is attached before a
  /// click on this request is dispatched.
  /// </summary>
  protected virtual void Page_InitializeEventHandlers(object sender, System.EventArgs e)
  {
    Button.Click += new EventHandler(Button_Click);
  }

  
  protected virtual void Page_Load(object sender, System.EventArgs e)
  {
    if (!this.IsPostBack)
    {
      LoadData();
    }
    else
    {
      // Only a postback whose event target is "ChildWindowPostBack" rebinds; any other postback
      // skips DataBind here.
      if (this.Request["__EVENTTARGET"] == "ChildWindowPostBack")
      {
        try
        {
          DbUtils.StartTransaction();
          this.DataBind();
        }
        catch (System.Exception __ex)
        {
          // The error does not propagate and is shown as a script alert under the key
          // "Page_Load_Error_Message"; the finally block still ends the transaction.
          MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", __ex.Message);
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
    string htmlDisplayValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(MiscUtils.GetFieldData(tableName, recordID, columnName));
    // Width comes before height, the reverse of the parameter order: height 300 and width 500 give
    // { title, value, persist, 500, 300, scrollBar }.
    return (new object[] { title, htmlDisplayValue, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar });
  }

  
  public static object[] GetImage_Base(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
  {
    // The image source points at ../Shared/ExportFieldValue.aspx with the table, field and record
    // as query values, each run through HtmlAttributeEncode because they sit inside the src
    // attribute.
    string htmlDisplayValue = "<IMG src =\"../Shared/ExportFieldValue.aspx?Table=" + HttpUtility.HtmlAttributeEncode(tableName) + "&Field=" + HttpUtility.HtmlAttributeEncode(columnName) + "&Record=" + HttpUtility.HtmlAttributeEncode(recordID) + "\"/>";
    return (new object[] { title, htmlDisplayValue, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar });
  }

  
  public void LoadData_Base()
  {
    try
    {
      if (!this.IsPostBack)
      {
        DbUtils.StartTransaction();
        this.DataBind();
      }
    }
    catch (System.Exception __ex)
    {
      MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", __ex.Message);
    }
    finally
    {
      // IsPostBack is tested again here so that EndTransaction is only called on the path where
      // StartTransaction ran.
      if (!IsPostBack)
      {
        DbUtils.EndTransaction();
      }
    }
  }

  
  /// <summary>
  /// Left empty, so a click has no effect from this control beyond the postback itself.
  /// </summary>
  public void Button_Click_Base(object sender, System.EventArgs args)
  {
    //Button:Click Event handler.
  }

  
}
  

#endregion

  

  
}
