/*
 * Implements a navigation menu of nine entries, each present as a plain and a highlighted vertical
 * item, and each click redirects the browser to a fixed page of the application. The constructor
 * hooks Init and Load. Init attaches every item's Button.Click to a public handler that forwards
 * to a matching _Base method. Load data-binds the control inside a DbUtils transaction on the
 * first request, or when a child window posts back. Each _Base click handler opens a transaction,
 * passes its URL through the hosting page's ModifyRedirectUrl and commits, then redirects only if
 * nothing threw; on failure it rolls back, flags the page and shows a script alert. Two static web
 * methods pack a field value or an image tag, together with popup settings, into an object array.
 */
#region "Using statements"

using System;
using System.ComponentModel;
using System.Web;
using System.Web.Security;
using System.Web.Services;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using BaseClasses.Utils;

#endregion

namespace testing.UI
{
#region "Custom Menu Code"

/// <summary>
/// Nothing in this class assigns the eighteen item fields. They must be non-null by the time Init
/// fires, because Page_InitializeEventHandlers dereferences each one. Every click handler also
/// casts Page to BaseApplicationPage, so the control must sit on such a page.
/// </summary>
public class Menu : BaseApplicationMenuControl, IMenu
{
  #region "Class Properties"

  #region "Web Menu Item Controls"
  
  /// <summary>
  /// Each menu entry is a pair of fields: a plain Menu_ItemVertical and a
  /// Menu_Item_HighlightedVertical. Each gets its own click handler, and both handlers of a pair go
  /// to the same page. This pair goes to BugsSummaryWebReport.aspx.
  /// </summary>
  protected Menu_ItemVertical _Web_ReportMenuItem;
  
  /// <summary>
  /// The property hides an inherited member with new and exposes the field only through its
  /// interface type. The attributes mark it as bindable, content-serialized for the designer, and
  /// notifying its parent.
  /// </summary>
  [Bindable(true), Category("Behavior"), DefaultValue(""), NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
  public new IMenu_ItemVertical Web_ReportMenuItem { get { return _Web_ReportMenuItem;}}
  
  protected Menu_Item_HighlightedVertical _Web_ReportMenuItemHilited;
  
  [Bindable(true), Category("Behavior"), DefaultValue(""), NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
  public new IMenu_Item_HighlightedVertical Web_ReportMenuItemHilited { get { return _Web_ReportMenuItemHilited;}}
  /// <summary>
  /// Bugs summary pair; both clicks go to ShowBugsSummaryTablePage.aspx.
  /// </summary>
  protected Menu_ItemVertical _BugsSummaryMenuItem;
  
  [Bindable(true), Category("Behavior"), DefaultValue(""), NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
  public new IMenu_ItemVertical BugsSummaryMenuItem { get { return _BugsSummaryMenuItem;}}
  
  protected Menu_Item_HighlightedVertical _BugsSummaryMenuItemHilited;
  
  [Bindable(true), Category("Behavior"), DefaultValue(""), NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
  public new IMenu_Item_HighlightedVertical BugsSummaryMenuItemHilited { get { return _BugsSummaryMenuItemHilited;}}
  /// <summary>
  /// Submit_Bug pair; both clicks go to the add page AddBugsSummaryPage.aspx, not to the summary
  /// list.
  /// </summary>
  protected Menu_ItemVertical _Submit_BugMenuItem;
  
  [Bindable(true), Category("Behavior"), DefaultValue(""), NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
  public new IMenu_ItemVertical Submit_BugMenuItem { get { return _Submit_BugMenuItem;}}
  
  protected Menu_Item_HighlightedVertical _Submit_BugMenuItemHilited;
  
  [Bindable(true), Category("Behavior"), DefaultValue(""), NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
  public new IMenu_Item_HighlightedVertical Submit_BugMenuItemHilited { get { return _Submit_BugMenuItemHilited;}}
  /// <summary>
  /// Add_User pair; both clicks open AddUsersPage.aspx.
  /// </summary>
  protected Menu_ItemVertical _Add_UserMenuItem;
  
  [Bindable(true), Category("Behavior"), DefaultValue(""), NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
  public new IMenu_ItemVertical Add_UserMenuItem { get { return _Add_UserMenuItem;}}
  
  protected Menu_Item_HighlightedVertical _Add_UserMenuItemHilited;
  
  [Bindable(true), Category("Behavior"), DefaultValue(""), NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
  public new IMenu_Item_HighlightedVertical Add_UserMenuItemHilited { get { return _Add_UserMenuItemHilited;}}
  /// <summary>
  /// Users pair; both clicks open the users list, ShowUsersTablePage.aspx.
  /// </summary>
  protected Menu_ItemVertical _UsersMenuItem;
  
  [Bindable(true), Category("Behavior"), DefaultValue(""), NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
  public new IMenu_ItemVertical UsersMenuItem { get { return _UsersMenuItem;}}
  
  protected Menu_Item_HighlightedVertical _UsersMenuItemHilited;
  
  [Bindable(true), Category("Behavior"), DefaultValue(""), NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
  public new IMenu_Item_HighlightedVertical UsersMenuItemHilited { get { return _UsersMenuItemHilited;}}
  /// <summary>
  /// Roles pair; its handlers open AddRolesPage.aspx, while the Roles1 pair below opens the roles
  /// list.
  /// </summary>
  protected Menu_ItemVertical _RolesMenuItem;
  
  [Bindable(true), Category("Behavior"), DefaultValue(""), NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
  public new IMenu_ItemVertical RolesMenuItem { get { return _RolesMenuItem;}}
  
  protected Menu_Item_HighlightedVertical _RolesMenuItemHilited;
  
  [Bindable(true), Category("Behavior"), DefaultValue(""), NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
  public new IMenu_Item_HighlightedVertical RolesMenuItemHilited { get { return _RolesMenuItemHilited;}}
  /// <summary>
  /// Roles1 pair; both clicks go to ShowRolesTablePage.aspx.
  /// </summary>
  protected Menu_ItemVertical _Roles1MenuItem;
  
  [Bindable(true), Category("Behavior"), DefaultValue(""), NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
  public new IMenu_ItemVertical Roles1MenuItem { get { return _Roles1MenuItem;}}
  
  protected Menu_Item_HighlightedVertical _Roles1MenuItemHilited;
  
  [Bindable(true), Category("Behavior"), DefaultValue(""), NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
  public new IMenu_Item_HighlightedVertical Roles1MenuItemHilited { get { return _Roles1MenuItemHilited;}}
  /// <summary>
  /// Status pair; both clicks go to ShowStatusTablePage.aspx.
  /// </summary>
  protected Menu_ItemVertical _StatusMenuItem;
  
  [Bindable(true), Category("Behavior"), DefaultValue(""), NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
  public new IMenu_ItemVertical StatusMenuItem { get { return _StatusMenuItem;}}
  
  protected Menu_Item_HighlightedVertical _StatusMenuItemHilited;
  
  [Bindable(true), Category("Behavior"), DefaultValue(""), NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
  public new IMenu_Item_HighlightedVertical StatusMenuItemHilited { get { return _StatusMenuItemHilited;}}
  /// <summary>
  /// PriorityLevel pair; both clicks go to ShowPriorityLevelTablePage.aspx.
  /// </summary>
  protected Menu_ItemVertical _PriorityLevelMenuItem;
  
  [Bindable(true), Category("Behavior"), DefaultValue(""), NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
  public new IMenu_ItemVertical PriorityLevelMenuItem { get { return _PriorityLevelMenuItem;}}
  
  protected Menu_Item_HighlightedVertical _PriorityLevelMenuItemHilited;
  
  [Bindable(true), Category("Behavior"), DefaultValue(""), NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
  public new IMenu_Item_HighlightedVertical PriorityLevelMenuItemHilited { get { return _PriorityLevelMenuItemHilited;}}
  #endregion

  /// <summary>
  /// Both accessors pass straight through to the base implementation, so this override adds no
  /// behaviour of its own.
  /// </summary>
  public override bool Visible
  {
    get { return base.Visible; }
    set { base.Visible = value; }
  }

  #region "Convenience Properties"

  protected new
  System.Web.Profile.DefaultProfile Profile 
  {
    // Casts the request's Profile to DefaultProfile; a profile object of any other type makes this
    // getter throw InvalidCastException.
    get { return (System.Web.Profile.DefaultProfile)((this.Context as System.Web.HttpContext).Profile); }
  }

  protected new
  ASP.global_asax ApplicationInstance 
  {
    // Casts the running application object to the site's global_asax class so its members are
    // reachable here; any other application type throws InvalidCastException.
    get { return (ASP.global_asax)(this.Context as System.Web.HttpContext).ApplicationInstance; }
  }
  #endregion

  #endregion

  #region "Page Event Handler Methods and data manipulation methods"

  public Menu()
  {
    // Wiring happens in the constructor so the Init and Load handlers are attached before the
    // lifecycle raises those events for this control.
    Initialize();
  }

  public void LoadData()
  {
    // LoadData_Base checks IsPostBack again, so calling LoadData on a postback binds nothing.
    LoadData_Base();
  }


  /// <summary>
  /// A static method marked as a web method, so it has no access to the control instance. It
  /// forwards its arguments unchanged, in the same order, to GetRecordFieldValue_Base.
  /// </summary>
  [WebMethod()]
  public static object[] GetRecordFieldValue(string tableName, 
      string recordID, string columnName, string title,
      bool persist, int popupWindowHeight, int popupWindowWidth, 
      bool popupWindowScrollBar)
  {
    return GetRecordFieldValue_Base(tableName, 
        recordID, columnName, title,
        persist, popupWindowHeight, popupWindowWidth, 
        popupWindowScrollBar);
  }

  /// <summary>
  /// Same forwarding as GetRecordFieldValue, but the value returned is an image tag built by
  /// GetImage_Base.
  /// </summary>
  [WebMethod()]
  public static object[] GetImage(string tableName, 
      string recordID, string columnName, string title,
      bool persist, int popupWindowHeight, int popupWindowWidth, 
      bool popupWindowScrollBar)
  {
    return GetImage_Base(tableName, 
        recordID, columnName, title,
        persist, popupWindowHeight, popupWindowWidth, 
        popupWindowScrollBar);
  }

  /// <summary>
  /// Each public _Click method is the handler attached in Page_InitializeEventHandlers. It only
  /// passes sender and args on to its _Base counterpart, where the navigation logic lives.
  /// </summary>
  public void BugsSummaryMenuItem_Click(object sender, EventArgs args)
  {
    BugsSummaryMenuItem_Click_Base(sender, args);
  }

  public void BugsSummaryMenuItemHilited_Click(object sender, EventArgs args)
  {
    BugsSummaryMenuItemHilited_Click_Base(sender, args);
  }

  public void PriorityLevelMenuItem_Click(object sender, EventArgs args)
  {
    PriorityLevelMenuItem_Click_Base(sender, args);
  }

  public void PriorityLevelMenuItemHilited_Click(object sender, EventArgs args)
  {
    PriorityLevelMenuItemHilited_Click_Base(sender, args);
  }

  /// <summary>
  /// Despite the pair's name, this forwards to a handler that opens AddRolesPage.aspx.
  /// </summary>
  public void RolesMenuItem_Click(object sender, EventArgs args)
  {
    RolesMenuItem_Click_Base(sender, args);
  }

  public void RolesMenuItemHilited_Click(object sender, EventArgs args)
  {
    RolesMenuItemHilited_Click_Base(sender, args);
  }

  public void StatusMenuItem_Click(object sender, EventArgs args)
  {
    StatusMenuItem_Click_Base(sender, args);
  }

  public void StatusMenuItemHilited_Click(object sender, EventArgs args)
  {
    StatusMenuItemHilited_Click_Base(sender, args);
  }

  public void UsersMenuItem_Click(object sender, EventArgs args)
  {
    UsersMenuItem_Click_Base(sender, args);
  }

  public void UsersMenuItemHilited_Click(object sender, EventArgs args)
  {
    UsersMenuItemHilited_Click_Base(sender, args);
  }

  public void Web_ReportMenuItemHilited_Click(object sender, EventArgs args)
  {
    Web_ReportMenuItemHilited_Click_Base(sender, args);
  }

  public void Web_ReportMenuItem_Click(object sender, EventArgs args)
  {
    Web_ReportMenuItem_Click_Base(sender, args);
  }

  public void Submit_BugMenuItemHilited_Click(object sender, EventArgs args)
  {
    Submit_BugMenuItemHilited_Click_Base(sender, args);
  }

  public void Submit_BugMenuItem_Click(object sender, EventArgs args)
  {
    Submit_BugMenuItem_Click_Base(sender, args);
  }

  public void Add_UserMenuItemHilited_Click(object sender, EventArgs args)
  {
    Add_UserMenuItemHilited_Click_Base(sender, args);
  }

  public void Add_UserMenuItem_Click(object sender, EventArgs args)
  {
    Add_UserMenuItem_Click_Base(sender, args);
  }

  public void Roles1MenuItemHilited_Click(object sender, EventArgs args)
  {
    Roles1MenuItemHilited_Click_Base(sender, args);
  }

  /// <summary>
  /// Roles1MenuItem is the item that leads to the roles list page.
  /// </summary>
  public void Roles1MenuItem_Click(object sender, EventArgs args)
  {
    Roles1MenuItem_Click_Base(sender, args);
  }

  private void Initialize()
  {
    // Init must be hooked before Load. Page_InitializeEventHandlers attaches the button handlers
    // there, ahead of the point where ASP.NET raises postback click events.
    this.Init += new System.EventHandler(this.Page_InitializeEventHandlers);

    // Page_Load runs on every request, first visit and postbacks alike.
    this.Load += new System.EventHandler(this.Page_Load);
  }

  /// <summary>
  /// Runs during Init, before postback events are raised, so a click on any of the eighteen buttons
  /// finds its handler attached. A null item field here throws NullReferenceException and stops the
  /// request.
  /// </summary>
  protected virtual void Page_InitializeEventHandlers(object sender, System.EventArgs e)
  {
    // One subscription per item, in alphabetical order. Each item's Button is paired with the
    // _Click method of the same name, and plain and highlighted items are wired separately.
    this.Add_UserMenuItem.Button.Click += new EventHandler(this.Add_UserMenuItem_Click);
    this.Add_UserMenuItemHilited.Button.Click += new EventHandler(this.Add_UserMenuItemHilited_Click);
    this.BugsSummaryMenuItem.Button.Click += new EventHandler(this.BugsSummaryMenuItem_Click);
    this.BugsSummaryMenuItemHilited.Button.Click += new EventHandler(this.BugsSummaryMenuItemHilited_Click);
    this.PriorityLevelMenuItem.Button.Click += new EventHandler(this.PriorityLevelMenuItem_Click);
    this.PriorityLevelMenuItemHilited.Button.Click += new EventHandler(this.PriorityLevelMenuItemHilited_Click);
    this.Roles1MenuItem.Button.Click += new EventHandler(this.Roles1MenuItem_Click);
    this.Roles1MenuItemHilited.Button.Click += new EventHandler(this.Roles1MenuItemHilited_Click);
    this.RolesMenuItem.Button.Click += new EventHandler(this.RolesMenuItem_Click);
    this.RolesMenuItemHilited.Button.Click += new EventHandler(this.RolesMenuItemHilited_Click);
    this.StatusMenuItem.Button.Click += new EventHandler(this.StatusMenuItem_Click);
    this.StatusMenuItemHilited.Button.Click += new EventHandler(this.StatusMenuItemHilited_Click);
    this.Submit_BugMenuItem.Button.Click += new EventHandler(this.Submit_BugMenuItem_Click);
    this.Submit_BugMenuItemHilited.Button.Click += new EventHandler(this.Submit_BugMenuItemHilited_Click);
    this.UsersMenuItem.Button.Click += new EventHandler(this.UsersMenuItem_Click);
    this.UsersMenuItemHilited.Button.Click += new EventHandler(this.UsersMenuItemHilited_Click);
    this.Web_ReportMenuItem.Button.Click += new EventHandler(this.Web_ReportMenuItem_Click);
    this.Web_ReportMenuItemHilited.Button.Click += new EventHandler(this.Web_ReportMenuItemHilited_Click);
  }

  /// <summary>
  /// The first request binds all data through LoadData. On a postback only a child-window postback
  /// rebinds; ordinary button postbacks are handled by the click handlers wired at Init.
  /// </summary>
  protected virtual void Page_Load(object sender, System.EventArgs e)
  {
    if (!IsPostBack)
    {
      LoadData();
    }

    else
    {
      // Read hidden field and call PostBack event
      if (Request["__EVENTTARGET"] == "ChildWindowPostBack")
      {
				// A child window signals its refresh by posting back with __EVENTTARGET set to
				// ChildWindowPostBack; the control then rebinds inside its own transaction.
				try
				{
          DbUtils.StartTransaction();
          this.DataBind();
        }
        catch (Exception ex)
        {
          // The exception is not rethrown. Its message is registered as a script alert under the
          // key Page_Load_Error_Message, and the request carries on.
          MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
        }
        finally
        {
          // Runs whether or not binding threw, closing the transaction opened above, even if
          // StartTransaction itself failed.
          DbUtils.EndTransaction();
        }
      }
    }
  }

  #endregion

  #region "Page_Load Helper Methods"

  /// <summary>
  /// Reads one column of one record through MiscUtils.GetFieldData. The text then passes through
  /// NetUtils.EncodeStringForHtmlDisplay before it goes into the result.
  /// </summary>
  public static object[] GetRecordFieldValue_Base(string tableName, 
      string recordID, string columnName, string title,
      bool persist, int popupWindowHeight, int popupWindowWidth, 
      bool popupWindowScrollBar)
  {
    string strValue = NetUtils.EncodeStringForHtmlDisplay(MiscUtils.GetFieldData(
        tableName, recordID, columnName));
    // The result always has six slots: title, value, persist, width, height, scrollbar. Width
    // comes before height, the reverse of the parameter order. For example, height 300 and width
    // 500 give {title, value, persist, 500, 300, scrollbar}.
    return (new object[] { title, strValue, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar});
  }

  /// <summary>
  /// Returns an img tag instead of the field data itself. The browser then fetches the image
  /// separately from ExportFieldValue.aspx.
  /// </summary>
  public static object[] GetImage_Base(string tableName, 
      string recordID, string columnName, string title,
      bool persist, int popupWindowHeight, int popupWindowWidth, 
      bool popupWindowScrollBar)
  {
    // Builds the relative URL by plain concatenation. With tableName T, columnName C and recordID
    // 5 it becomes ../Shared/ExportFieldValue.aspx?Table=T&Field=C&Record=5.
    string imageUrl = "../Shared/ExportFieldValue.aspx?" 
             +  "Table=" + tableName + "&Field=" + columnName + "&Record=" + recordID;
    // HtmlAttributeEncode turns each ampersand into &amp; and each double quote into &quot;, so
    // the URL fits inside the double-quoted src attribute. The example yields
    // ...Table=T&amp;Field=C&amp;Record=5.
    string strValue = "<IMG src =\"" + HttpUtility.HtmlAttributeEncode(imageUrl) + "\"/>";
    // Same six-slot layout as GetRecordFieldValue_Base, with the img tag in place of the field
    // text.
    return (new object[] { title, strValue, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar});
  }

  /// <summary>
  /// Binds the control and its children once, on the first request, inside a DbUtils transaction;
  /// on a postback it does nothing at all.
  /// </summary>
  public void LoadData_Base()
  {
    try
    {
      if (!IsPostBack)
      {
        DbUtils.StartTransaction();
        this.DataBind();
      }
    }
    catch (Exception ex)
    {
      // A binding failure becomes a script alert keyed Page_Load_Error_Message rather than an
      // unhandled exception.
      MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
    }
    finally
    {
      // The IsPostBack test is repeated here so EndTransaction runs only when the try reached
      // StartTransaction, keeping the pair balanced.
      if (!IsPostBack)
      {
        DbUtils.EndTransaction();
      }
    }
  }

  #endregion

  #region "Event Handlers"

  /// <summary>
  /// Opens a transaction and lets the hosting BaseApplicationPage rewrite the URL through
  /// ModifyRedirectUrl, with an empty second argument and false. It then commits and ends the
  /// transaction in finally, and redirects only afterwards. The seventeen other _Base click
  /// handlers below follow this same shape, differing only in their starting URL.
  /// </summary>
  public void Add_UserMenuItem_Click_Base(object sender, EventArgs args)
  {
    // Starting target; it is replaced by whatever ModifyRedirectUrl returns, and used only if no
    // step throws.
    string destinationUrl = "../Users/AddUsersPage.aspx";
    bool errorOccurred = false;
    try
    {
      DbUtils.StartTransaction();
      // CommitTransaction, and RollBackTransaction in the catch, receive the clicked button as
      // sender.
      destinationUrl = ((BaseApplicationPage)this.Page).ModifyRedirectUrl(destinationUrl, "", false);
      ((BaseApplicationPage)this.Page).CommitTransaction(sender);
    }
    catch (Exception ex)
    {
      ((BaseApplicationPage)this.Page).RollBackTransaction(sender);
      // This flag is what suppresses the redirect below. The page is also marked ErrorOnPage, and
      // the exception text is shown as a script alert keyed BUTTON_CLICK_MESSAGE.
      errorOccurred = true;
      ((BaseApplicationPage)this.Page).ErrorOnPage = true;
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      // EndTransaction runs after either the commit or the rollback, and also when
      // StartTransaction itself threw.
      DbUtils.EndTransaction();
    }
    // Response.Redirect(url) ends the response by throwing ThreadAbortException. Calling it
    // outside the try keeps that exception from being caught as a failure and rolled back.
    if (!errorOccurred)
    {
      ((BaseApplicationPage)this.Page).Response.Redirect(destinationUrl);
    }
  }

  /// <summary>
  /// Highlighted Add_User item; same target, AddUsersPage.aspx, and the same transaction and
  /// redirect steps as Add_UserMenuItem_Click_Base.
  /// </summary>
  public void Add_UserMenuItemHilited_Click_Base(object sender, EventArgs args)
  {
    string destinationUrl = "../Users/AddUsersPage.aspx";
    bool errorOccurred = false;
    try
    {
      DbUtils.StartTransaction();
      destinationUrl = ((BaseApplicationPage)this.Page).ModifyRedirectUrl(destinationUrl, "", false);
      ((BaseApplicationPage)this.Page).CommitTransaction(sender);
    }
    catch (Exception ex)
    {
      ((BaseApplicationPage)this.Page).RollBackTransaction(sender);
      errorOccurred = true;
      ((BaseApplicationPage)this.Page).ErrorOnPage = true;
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
    if (!errorOccurred)
    {
      ((BaseApplicationPage)this.Page).Response.Redirect(destinationUrl);
    }
  }

  /// <summary>
  /// Sends the user to the bugs summary list. On any error the user stays on the current page and
  /// sees an alert instead.
  /// </summary>
  public void BugsSummaryMenuItem_Click_Base(object sender, EventArgs args)
  {
    string destinationUrl = "../BugsSummary/ShowBugsSummaryTablePage.aspx";
    bool errorOccurred = false;
    try
    {
      DbUtils.StartTransaction();
      destinationUrl = ((BaseApplicationPage)this.Page).ModifyRedirectUrl(destinationUrl, "", false);
      ((BaseApplicationPage)this.Page).CommitTransaction(sender);
    }
    catch (Exception ex)
    {
      ((BaseApplicationPage)this.Page).RollBackTransaction(sender);
      errorOccurred = true;
      ((BaseApplicationPage)this.Page).ErrorOnPage = true;
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
    if (!errorOccurred)
    {
      ((BaseApplicationPage)this.Page).Response.Redirect(destinationUrl);
    }
  }

  /// <summary>
  /// Highlighted bugs summary item; the same list page and the same error handling as the plain
  /// item.
  /// </summary>
  public void BugsSummaryMenuItemHilited_Click_Base(object sender, EventArgs args)
  {
    string destinationUrl = "../BugsSummary/ShowBugsSummaryTablePage.aspx";
    bool errorOccurred = false;
    try
    {
      DbUtils.StartTransaction();
      destinationUrl = ((BaseApplicationPage)this.Page).ModifyRedirectUrl(destinationUrl, "", false);
      ((BaseApplicationPage)this.Page).CommitTransaction(sender);
    }
    catch (Exception ex)
    {
      ((BaseApplicationPage)this.Page).RollBackTransaction(sender);
      errorOccurred = true;
      ((BaseApplicationPage)this.Page).ErrorOnPage = true;
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
    if (!errorOccurred)
    {
      ((BaseApplicationPage)this.Page).Response.Redirect(destinationUrl);
    }
  }

  /// <summary>
  /// Sends the user to the priority level list page, ShowPriorityLevelTablePage.aspx.
  /// </summary>
  public void PriorityLevelMenuItem_Click_Base(object sender, EventArgs args)
  {
    string destinationUrl = "../PriorityLevel/ShowPriorityLevelTablePage.aspx";
    bool errorOccurred = false;
    try
    {
      DbUtils.StartTransaction();
      destinationUrl = ((BaseApplicationPage)this.Page).ModifyRedirectUrl(destinationUrl, "", false);
      ((BaseApplicationPage)this.Page).CommitTransaction(sender);
    }
    catch (Exception ex)
    {
      ((BaseApplicationPage)this.Page).RollBackTransaction(sender);
      errorOccurred = true;
      ((BaseApplicationPage)this.Page).ErrorOnPage = true;
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
    if (!errorOccurred)
    {
      ((BaseApplicationPage)this.Page).Response.Redirect(destinationUrl);
    }
  }

  /// <summary>
  /// Highlighted priority level item; it behaves exactly like PriorityLevelMenuItem_Click_Base.
  /// </summary>
  public void PriorityLevelMenuItemHilited_Click_Base(object sender, EventArgs args)
  {
    string destinationUrl = "../PriorityLevel/ShowPriorityLevelTablePage.aspx";
    bool errorOccurred = false;
    try
    {
      DbUtils.StartTransaction();
      destinationUrl = ((BaseApplicationPage)this.Page).ModifyRedirectUrl(destinationUrl, "", false);
      ((BaseApplicationPage)this.Page).CommitTransaction(sender);
    }
    catch (Exception ex)
    {
      ((BaseApplicationPage)this.Page).RollBackTransaction(sender);
      errorOccurred = true;
      ((BaseApplicationPage)this.Page).ErrorOnPage = true;
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
    if (!errorOccurred)
    {
      ((BaseApplicationPage)this.Page).Response.Redirect(destinationUrl);
    }
  }

  /// <summary>
  /// Roles1 goes to the roles list, ShowRolesTablePage.aspx, not to the add page used by
  /// RolesMenuItem.
  /// </summary>
  public void Roles1MenuItem_Click_Base(object sender, EventArgs args)
  {
    string destinationUrl = "../Roles/ShowRolesTablePage.aspx";
    bool errorOccurred = false;
    try
    {
      DbUtils.StartTransaction();
      destinationUrl = ((BaseApplicationPage)this.Page).ModifyRedirectUrl(destinationUrl, "", false);
      ((BaseApplicationPage)this.Page).CommitTransaction(sender);
    }
    catch (Exception ex)
    {
      ((BaseApplicationPage)this.Page).RollBackTransaction(sender);
      errorOccurred = true;
      ((BaseApplicationPage)this.Page).ErrorOnPage = true;
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
    if (!errorOccurred)
    {
      ((BaseApplicationPage)this.Page).Response.Redirect(destinationUrl);
    }
  }

  /// <summary>
  /// Highlighted Roles1 item; also opens the roles list page.
  /// </summary>
  public void Roles1MenuItemHilited_Click_Base(object sender, EventArgs args)
  {
    string destinationUrl = "../Roles/ShowRolesTablePage.aspx";
    bool errorOccurred = false;
    try
    {
      DbUtils.StartTransaction();
      destinationUrl = ((BaseApplicationPage)this.Page).ModifyRedirectUrl(destinationUrl, "", false);
      ((BaseApplicationPage)this.Page).CommitTransaction(sender);
    }
    catch (Exception ex)
    {
      ((BaseApplicationPage)this.Page).RollBackTransaction(sender);
      errorOccurred = true;
      ((BaseApplicationPage)this.Page).ErrorOnPage = true;
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
    if (!errorOccurred)
    {
      ((BaseApplicationPage)this.Page).Response.Redirect(destinationUrl);
    }
  }

  /// <summary>
  /// RolesMenuItem opens the add-role form, AddRolesPage.aspx, rather than a list.
  /// </summary>
  public void RolesMenuItem_Click_Base(object sender, EventArgs args)
  {
    string destinationUrl = "../Roles/AddRolesPage.aspx";
    bool errorOccurred = false;
    try
    {
      DbUtils.StartTransaction();
      destinationUrl = ((BaseApplicationPage)this.Page).ModifyRedirectUrl(destinationUrl, "", false);
      ((BaseApplicationPage)this.Page).CommitTransaction(sender);
    }
    catch (Exception ex)
    {
      ((BaseApplicationPage)this.Page).RollBackTransaction(sender);
      errorOccurred = true;
      ((BaseApplicationPage)this.Page).ErrorOnPage = true;
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
    if (!errorOccurred)
    {
      ((BaseApplicationPage)this.Page).Response.Redirect(destinationUrl);
    }
  }

  /// <summary>
  /// Highlighted Roles item; same add-role target as RolesMenuItem_Click_Base.
  /// </summary>
  public void RolesMenuItemHilited_Click_Base(object sender, EventArgs args)
  {
    string destinationUrl = "../Roles/AddRolesPage.aspx";
    bool errorOccurred = false;
    try
    {
      DbUtils.StartTransaction();
      destinationUrl = ((BaseApplicationPage)this.Page).ModifyRedirectUrl(destinationUrl, "", false);
      ((BaseApplicationPage)this.Page).CommitTransaction(sender);
    }
    catch (Exception ex)
    {
      ((BaseApplicationPage)this.Page).RollBackTransaction(sender);
      errorOccurred = true;
      ((BaseApplicationPage)this.Page).ErrorOnPage = true;
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
    if (!errorOccurred)
    {
      ((BaseApplicationPage)this.Page).Response.Redirect(destinationUrl);
    }
  }

  /// <summary>
  /// Sends the user to the status list page, ShowStatusTablePage.aspx.
  /// </summary>
  public void StatusMenuItem_Click_Base(object sender, EventArgs args)
  {
    string destinationUrl = "../Status/ShowStatusTablePage.aspx";
    bool errorOccurred = false;
    try
    {
      DbUtils.StartTransaction();
      destinationUrl = ((BaseApplicationPage)this.Page).ModifyRedirectUrl(destinationUrl, "", false);
      ((BaseApplicationPage)this.Page).CommitTransaction(sender);
    }
    catch (Exception ex)
    {
      ((BaseApplicationPage)this.Page).RollBackTransaction(sender);
      errorOccurred = true;
      ((BaseApplicationPage)this.Page).ErrorOnPage = true;
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
    if (!errorOccurred)
    {
      ((BaseApplicationPage)this.Page).Response.Redirect(destinationUrl);
    }
  }

  /// <summary>
  /// Highlighted status item; same target and steps as the plain status handler.
  /// </summary>
  public void StatusMenuItemHilited_Click_Base(object sender, EventArgs args)
  {
    string destinationUrl = "../Status/ShowStatusTablePage.aspx";
    bool errorOccurred = false;
    try
    {
      DbUtils.StartTransaction();
      destinationUrl = ((BaseApplicationPage)this.Page).ModifyRedirectUrl(destinationUrl, "", false);
      ((BaseApplicationPage)this.Page).CommitTransaction(sender);
    }
    catch (Exception ex)
    {
      ((BaseApplicationPage)this.Page).RollBackTransaction(sender);
      errorOccurred = true;
      ((BaseApplicationPage)this.Page).ErrorOnPage = true;
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
    if (!errorOccurred)
    {
      ((BaseApplicationPage)this.Page).Response.Redirect(destinationUrl);
    }
  }

  /// <summary>
  /// Submit_Bug opens the bug entry form, AddBugsSummaryPage.aspx, in the BugsSummary folder.
  /// </summary>
  public void Submit_BugMenuItem_Click_Base(object sender, EventArgs args)
  {
    string destinationUrl = "../BugsSummary/AddBugsSummaryPage.aspx";
    bool errorOccurred = false;
    try
    {
      DbUtils.StartTransaction();
      destinationUrl = ((BaseApplicationPage)this.Page).ModifyRedirectUrl(destinationUrl, "", false);
      ((BaseApplicationPage)this.Page).CommitTransaction(sender);
    }
    catch (Exception ex)
    {
      ((BaseApplicationPage)this.Page).RollBackTransaction(sender);
      errorOccurred = true;
      ((BaseApplicationPage)this.Page).ErrorOnPage = true;
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
    if (!errorOccurred)
    {
      ((BaseApplicationPage)this.Page).Response.Redirect(destinationUrl);
    }
  }

  /// <summary>
  /// Highlighted Submit_Bug item; same add-bug target.
  /// </summary>
  public void Submit_BugMenuItemHilited_Click_Base(object sender, EventArgs args)
  {
    string destinationUrl = "../BugsSummary/AddBugsSummaryPage.aspx";
    bool errorOccurred = false;
    try
    {
      DbUtils.StartTransaction();
      destinationUrl = ((BaseApplicationPage)this.Page).ModifyRedirectUrl(destinationUrl, "", false);
      ((BaseApplicationPage)this.Page).CommitTransaction(sender);
    }
    catch (Exception ex)
    {
      ((BaseApplicationPage)this.Page).RollBackTransaction(sender);
      errorOccurred = true;
      ((BaseApplicationPage)this.Page).ErrorOnPage = true;
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
    if (!errorOccurred)
    {
      ((BaseApplicationPage)this.Page).Response.Redirect(destinationUrl);
    }
  }

  /// <summary>
  /// Sends the user to the users list page, ShowUsersTablePage.aspx.
  /// </summary>
  public void UsersMenuItem_Click_Base(object sender, EventArgs args)
  {
    string destinationUrl = "../Users/ShowUsersTablePage.aspx";
    bool errorOccurred = false;
    try
    {
      DbUtils.StartTransaction();
      destinationUrl = ((BaseApplicationPage)this.Page).ModifyRedirectUrl(destinationUrl, "", false);
      ((BaseApplicationPage)this.Page).CommitTransaction(sender);
    }
    catch (Exception ex)
    {
      ((BaseApplicationPage)this.Page).RollBackTransaction(sender);
      errorOccurred = true;
      ((BaseApplicationPage)this.Page).ErrorOnPage = true;
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
    if (!errorOccurred)
    {
      ((BaseApplicationPage)this.Page).Response.Redirect(destinationUrl);
    }
  }

  /// <summary>
  /// Highlighted users item; same list target as UsersMenuItem_Click_Base.
  /// </summary>
  public void UsersMenuItemHilited_Click_Base(object sender, EventArgs args)
  {
    string destinationUrl = "../Users/ShowUsersTablePage.aspx";
    bool errorOccurred = false;
    try
    {
      DbUtils.StartTransaction();
      destinationUrl = ((BaseApplicationPage)this.Page).ModifyRedirectUrl(destinationUrl, "", false);
      ((BaseApplicationPage)this.Page).CommitTransaction(sender);
    }
    catch (Exception ex)
    {
      ((BaseApplicationPage)this.Page).RollBackTransaction(sender);
      errorOccurred = true;
      ((BaseApplicationPage)this.Page).ErrorOnPage = true;
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
    if (!errorOccurred)
    {
      ((BaseApplicationPage)this.Page).Response.Redirect(destinationUrl);
    }
  }

  /// <summary>
  /// Sends the user to BugsSummaryWebReport.aspx. As in every handler, that URL is only the input
  /// to ModifyRedirectUrl, whose result is the final target.
  /// </summary>
  public void Web_ReportMenuItem_Click_Base(object sender, EventArgs args)
  {
    string destinationUrl = "../BugsSummary/BugsSummaryWebReport.aspx";
    bool errorOccurred = false;
    try
    {
      DbUtils.StartTransaction();
      destinationUrl = ((BaseApplicationPage)this.Page).ModifyRedirectUrl(destinationUrl, "", false);
      ((BaseApplicationPage)this.Page).CommitTransaction(sender);
    }
    catch (Exception ex)
    {
      ((BaseApplicationPage)this.Page).RollBackTransaction(sender);
      errorOccurred = true;
      ((BaseApplicationPage)this.Page).ErrorOnPage = true;
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
    if (!errorOccurred)
    {
      ((BaseApplicationPage)this.Page).Response.Redirect(destinationUrl);
    }
  }

  /// <summary>
  /// Highlighted web report item. If ModifyRedirectUrl or the commit throws, there is no redirect;
  /// ErrorOnPage is set and the alert is shown.
  /// </summary>
  public void Web_ReportMenuItemHilited_Click_Base(object sender, EventArgs args)
  {
    string destinationUrl = "../BugsSummary/BugsSummaryWebReport.aspx";
    bool errorOccurred = false;
    try
    {
      DbUtils.StartTransaction();
      destinationUrl = ((BaseApplicationPage)this.Page).ModifyRedirectUrl(destinationUrl, "", false);
      ((BaseApplicationPage)this.Page).CommitTransaction(sender);
    }
    catch (Exception ex)
    {
      ((BaseApplicationPage)this.Page).RollBackTransaction(sender);
      errorOccurred = true;
      ((BaseApplicationPage)this.Page).ErrorOnPage = true;
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
    if (!errorOccurred)
    {
      ((BaseApplicationPage)this.Page).Response.Redirect(destinationUrl);
    }
  }

  #endregion
}

#endregion
}
