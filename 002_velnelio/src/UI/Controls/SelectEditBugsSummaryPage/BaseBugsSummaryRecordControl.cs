/*
 * Shows and edits one bug summary row at a time on an ASP.NET Web Forms page. A search box and two
 * multi-select filter lists decide which rows match, and a pager steps through the matches one
 * record per page. Control_Init restores saved filter values from session, wires every event and
 * builds the popup links for adding lookup rows; the click and change handlers then only adjust
 * state such as PageIndex, DataChanged and ResetData. Control_PreRender reads that state and, when
 * needed, calls LoadData to pick the row and DataBind to fill the fields and lookup lists. Saving
 * rereads the row, compares a checksum captured at bind time, parses the form back into the record
 * and saves it; page index, sort order, checksum and the new-record flag travel in view state,
 * while filter values and the row key also pass through session and the query string.
 */
#region "Imports"

using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;


using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;
using velnelio.Business;
using velnelio.UI;

#endregion

namespace velnelio.UI.Controls.SelectEditBugsSummaryPage
{
#region "Class BaseBugsSummaryRecordControl"

/// <summary>
/// Most per-request state lives in plain fields and is lost at the end of the request unless
/// SaveViewState, RecordUniqueId or the session code carries it over. The virtual members are the
/// points meant for customizing behavior.
/// </summary>
[Serializable()]
public class BaseBugsSummaryRecordControl: BaseApplicationRecordControl
{

  /// <summary>
  /// Raised by any handler that changes what should be shown, such as filtering, paging, saving or
  /// deleting. Control_PreRender reloads and rebinds when it is true; it is not persisted, so it
  /// only lives for the current request.
  /// </summary>
  private bool _DataChanged;
  /// <summary>
  /// Second trigger for the PreRender reload, set after saves and deletes and by the Refresh
  /// button. Like DataChanged it exists only for the current request.
  /// </summary>
  private bool _ResetData;
  /// <summary>
  /// Record edited in this request, filled by LoadData. It is not kept across postbacks; the key in
  /// RecordUniqueId is what lets GetRecord fetch the row again.
  /// </summary>
  private velnelio.Business.BugsSummaryRecord _DataSource;
  /// <summary>
  /// Checksum of the record as it was when first bound. SaveData compares it with the freshly
  /// reloaded row and refuses to save when they differ, so edits made by someone else in between
  /// are not overwritten. It round-trips through view state.
  /// </summary>
  private string _checkSum;
  /// <summary>
  /// Number of rows matching the current where clause. Each page shows exactly one record, so this
  /// is also the number of pages the pager reports.
  /// </summary>
  private int _TotalPages;
  /// <summary>
  /// Zero-based position of the shown record among the matching rows. Handlers may push it past
  /// either end; LoadData clamps it back into range.
  /// </summary>
  private int _PageIndex;
  /// <summary>
  /// Set by the Last button because the last index is not known until LoadData has counted the
  /// matches; LoadData then replaces PageIndex with TotalPages - 1.
  /// </summary>
  private bool _DisplayLastPage;
  /// <summary>
  /// Sort order for the matching rows, read from session in Control_Init and from view state on
  /// postback, and written back to both.
  /// </summary>
  private BaseClasses.Data.OrderBy _CurrentSortOrder;
  /// <summary>
  /// Starts true and becomes false only when DataBind finds that DataSource already exists in the
  /// database; Delete does nothing while it is true.
  /// </summary>
  private bool _IsNewRecord = true;
  
#region "Constructor" 

  /// <summary>
  /// Hooks three page lifecycle events: Init wires child controls and restores saved values, Load
  /// stores values for auto-completion, and PreRender loads and binds data after every postback
  /// handler has run.
  /// </summary>
  public BaseBugsSummaryRecordControl()
  {
    this.Init += new EventHandler(Control_Init);
    this.Load += new EventHandler(Control_Load);
    this.PreRender += new EventHandler(Control_PreRender);
  }
#endregion  //End of Constructor

#region "Event Handlers"


  /// <summary>
  /// Runs before view state is loaded, so on a postback the PageIndex and CurrentSortOrder set here
  /// are replaced by LoadViewState; on the first request the session values stick. Event handlers
  /// must be attached on every request, otherwise ASP.NET would not raise the postback events of
  /// these buttons and lists.
  /// </summary>
  protected virtual void Control_Init(object sender, System.EventArgs e)
  {
    // Register the event handlers.
  
    this.BugsSummaryPagination.FirstPage.Click += new System.Web.UI.ImageClickEventHandler(BugsSummaryPagination_FirstPage_Click);
    this.BugsSummaryPagination.LastPage.Click += new System.Web.UI.ImageClickEventHandler(BugsSummaryPagination_LastPage_Click);
    this.BugsSummaryPagination.NextPage.Click += new System.Web.UI.ImageClickEventHandler(BugsSummaryPagination_NextPage_Click);
    this.BugsSummaryPagination.PageSizeButton.Click += new System.EventHandler(BugsSummaryPagination_PageSizeButton_Click);
    this.BugsSummaryPagination.PreviousPage.Click += new System.Web.UI.ImageClickEventHandler(BugsSummaryPagination_PreviousPage_Click);
    this.PriorityIDFilter.SelectedIndexChanged += new System.EventHandler(this.PriorityIDFilter_SelectedIndexChanged);
    this.userIDFilter.SelectedIndexChanged += new System.EventHandler(this.userIDFilter_SelectedIndexChanged);
    // Saved search text is restored only on the first request; on a postback the text box already
    // carries what the user typed.
    if (!this.Page.IsPostBack)
    {
  
      if (InSession(this.BugsSummarySearchArea))
      {
        this.BugsSummarySearchArea.Text = GetFromSession(this.BugsSummarySearchArea);
      }
    
    }
    // Restores the priority filter selection saved by SaveControlsToSession, which joins the
    // selected values with a leading '$', for example "$2$5".
    if (!this.Page.IsPostBack)
    {
  
      if (InSession(this.PriorityIDFilter))
      {
        string parameterValues = GetFromSession(PriorityIDFilter);
        if(parameterValues != null)
        {
          // Splitting "$2$5" gives "", "2" and "5"; the empty first element comes from the leading
          // separator and is skipped by the index check, while every later element is kept.
          string[] paramArr = parameterValues.Split('$');
          int i = 0;
          foreach (string val in paramArr)
          {
            if (i != 0 || !val.ToString().Equals(""))
            {               
              // Each saved value becomes a new item whose text and value are both the raw value.
              // PopulatePriorityIDFilter clears the list before rebuilding it, so these items only
              // last until that runs.
              this.PriorityIDFilter.Items.Add(val);
              this.PriorityIDFilter.Items.FindByValue(val).Selected = true;
            }
            i++;
          }
          
          // Every item ends up selected, including any items the list held before the restored
          // ones were added.
          foreach(ListItem item in this.PriorityIDFilter.Items)
          {
              item.Selected = true;
          }
        }
      
      }
    
    }
    // Same restore for the user filter, using the same '$'-joined format.
    if (!this.Page.IsPostBack)
    {
  
      if (InSession(this.userIDFilter))
      {
        string parameterValues = GetFromSession(userIDFilter);
        if(parameterValues != null)
        {
          string[] paramArr = parameterValues.Split('$');
          int i = 0;
          foreach (string val in paramArr)
          {
            if (i != 0 || !val.ToString().Equals(""))
            {               
              this.userIDFilter.Items.Add(val);
              this.userIDFilter.Items.FindByValue(val).Selected = true;
            }
            i++;
          }
          
          foreach(ListItem item in this.userIDFilter.Items)
          {
              item.Selected = true;
          }
        }
      
      }
    
    }
  
    // Appends the UniqueID of the dropdown to fill and the display field name to the RedirectUrl
    // already held by the attribute, so the popup page can tell which control should receive the
    // new row.
    this.AssignedAddRecordLink.Attributes["RedirectUrl"] = this.AssignedAddRecordLink.Attributes["RedirectUrl"] + "?Target=" + this.Assigned.UniqueID + "&DFKA=UserName";
    // The client-side click opens that URL in a 900 by 700 popup and returns false, which keeps
    // the browser from posting back for the click.
    this.AssignedAddRecordLink.Attributes["onClick"] = "window.open('" + this.AssignedAddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
    // The server Click handler is still attached; when it does run it builds the target page URL
    // through ModifyRedirectUrl and redirects.
    this.AssignedAddRecordLink.Click += new System.Web.UI.ImageClickEventHandler(this.AssignedAddRecordLink_Click);
    this.BugsSummaryCopyButton.Click += new System.Web.UI.ImageClickEventHandler(this.BugsSummaryCopyButton_Click);
    this.BugsSummaryDeleteButton.Click += new System.Web.UI.ImageClickEventHandler(this.BugsSummaryDeleteButton_Click);
    this.BugsSummaryNewButton.Click += new System.Web.UI.ImageClickEventHandler(this.BugsSummaryNewButton_Click);
    this.BugsSummaryRefreshButton.Click += new System.Web.UI.ImageClickEventHandler(this.BugsSummaryRefreshButton_Click);
    this.BugsSummaryResetButton.Click += new System.Web.UI.ImageClickEventHandler(this.BugsSummaryResetButton_Click);
    this.BugsSummarySaveButton.Click += new System.Web.UI.ImageClickEventHandler(this.BugsSummarySaveButton_Click);
  
    // Makes the Save button post the whole page instead of an asynchronous update of the enclosing
    // update panel; a FileUpload such as ImageAttachment only sends its file on a full postback.
    this.Page.RegisterPostBackTrigger(
          MiscUtils.FindControlRecursively(this, "BugsSummarySaveButton"), 
          MiscUtils.GetParentControlObject(this, "BugsSummaryRecordControlUpdatePanel")
    );
    
    // Same popup wiring for the FixedBy, PriorityID, StatusID, TaskID, TestCaseID and UserId1
    // lookups, each pointing at its own target control and display field.
    this.FixedByAddRecordLink.Attributes["RedirectUrl"] = this.FixedByAddRecordLink.Attributes["RedirectUrl"] + "?Target=" + this.FixedBy.UniqueID + "&DFKA=UserName";
    this.FixedByAddRecordLink.Attributes["onClick"] = "window.open('" + this.FixedByAddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
    this.FixedByAddRecordLink.Click += new System.Web.UI.ImageClickEventHandler(this.FixedByAddRecordLink_Click);
    this.PriorityIDAddRecordLink.Attributes["RedirectUrl"] = this.PriorityIDAddRecordLink.Attributes["RedirectUrl"] + "?Target=" + this.PriorityID.UniqueID + "&DFKA=PriorityLevel";
    this.PriorityIDAddRecordLink.Attributes["onClick"] = "window.open('" + this.PriorityIDAddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
    this.PriorityIDAddRecordLink.Click += new System.Web.UI.ImageClickEventHandler(this.PriorityIDAddRecordLink_Click);
    this.StatusIDAddRecordLink.Attributes["RedirectUrl"] = this.StatusIDAddRecordLink.Attributes["RedirectUrl"] + "?Target=" + this.StatusID.UniqueID + "&DFKA=Status";
    this.StatusIDAddRecordLink.Attributes["onClick"] = "window.open('" + this.StatusIDAddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
    this.StatusIDAddRecordLink.Click += new System.Web.UI.ImageClickEventHandler(this.StatusIDAddRecordLink_Click);
    this.TaskIDAddRecordLink.Attributes["RedirectUrl"] = this.TaskIDAddRecordLink.Attributes["RedirectUrl"] + "?Target=" + this.TaskID.UniqueID + "&DFKA=TaskID";
    this.TaskIDAddRecordLink.Attributes["onClick"] = "window.open('" + this.TaskIDAddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
    this.TaskIDAddRecordLink.Click += new System.Web.UI.ImageClickEventHandler(this.TaskIDAddRecordLink_Click);
    this.TestCaseIDAddRecordLink.Attributes["RedirectUrl"] = this.TestCaseIDAddRecordLink.Attributes["RedirectUrl"] + "?Target=" + this.TestCaseID.UniqueID + "&DFKA=TestCaseName";
    this.TestCaseIDAddRecordLink.Attributes["onClick"] = "window.open('" + this.TestCaseIDAddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
    this.TestCaseIDAddRecordLink.Click += new System.Web.UI.ImageClickEventHandler(this.TestCaseIDAddRecordLink_Click);
    this.UserId1AddRecordLink.Attributes["RedirectUrl"] = this.UserId1AddRecordLink.Attributes["RedirectUrl"] + "?Target=" + this.UserId1.UniqueID + "&DFKA=UserName";
    this.UserId1AddRecordLink.Attributes["onClick"] = "window.open('" + this.UserId1AddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
    this.UserId1AddRecordLink.Click += new System.Web.UI.ImageClickEventHandler(this.UserId1AddRecordLink_Click);
    // The Filter and Search buttons only set DataChanged; the filtering itself happens when
    // LoadData rebuilds the where clause in PreRender.
    this.BugsSummaryFilterButton.Button.Click += new System.EventHandler(this.BugsSummaryFilterButton_Click);
    this.BugsSummarySearchButton.Button.Click += new System.EventHandler(this.BugsSummarySearchButton_Click);
    // Each edit dropdown reapplies its posted value when the selection changes, adding the value
    // as an item when the list lacks it.
    this.Assigned.SelectedIndexChanged += new System.EventHandler(this.Assigned_SelectedIndexChanged);
    this.FixedBy.SelectedIndexChanged += new System.EventHandler(this.FixedBy_SelectedIndexChanged);
    this.PriorityID.SelectedIndexChanged += new System.EventHandler(this.PriorityID_SelectedIndexChanged);
    this.StatusID.SelectedIndexChanged += new System.EventHandler(this.StatusID_SelectedIndexChanged);
    this.TaskID.SelectedIndexChanged += new System.EventHandler(this.TaskID_SelectedIndexChanged);
    this.TestCaseID.SelectedIndexChanged += new System.EventHandler(this.TestCaseID_SelectedIndexChanged);
    this.UserId1.SelectedIndexChanged += new System.EventHandler(this.UserId1_SelectedIndexChanged);

    // A sort order saved in session as XML wins; otherwise the default OrderBy(true, true) is
    // used.
    if (InSession(this, "Order_By"))
    {
        //Get the sort order from session variable
         this.CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
    }
    else
    {
        this.CurrentSortOrder = new OrderBy(true, true);
    }

    // The page index comes from session, "0" when absent, so a fresh visit starts at the first
    // record. These values are read before the clear call that follows, which removes the search
    // text, filter selections and Page_Index but keeps Order_By.
    this.PageIndex = Convert.ToInt32(GetFromSession(this, "Page_Index", "0"));

    //Clear controls from session.
    this.ClearControlsFromSession();

  }
  /// <summary>
  /// SaveControlsToSession_Ajax runs on every load so the auto-completion overload of
  /// CreateWhereClause can read the current filters and page path. The Delete button gets a confirm
  /// dialog with the localized DeleteConfirm text; a cancelled confirm returns false and no
  /// postback happens.
  /// </summary>
  protected virtual void Control_Load(object sender, System.EventArgs e)
  {
    this.SaveControlsToSession_Ajax();

    BugsSummaryDeleteButton.Attributes.Add("onClick", "return (confirm('" + this.Page.GetResourceValue("DeleteConfirm", "velnelio") + "'));");
  
  }
  
#endregion  //Event Handlers

#region "Helper Properties"
  
  public virtual bool IsNewRecord
  {
    get
    {
      return this._IsNewRecord;
    }
    
    set
    {
      this._IsNewRecord = value;
    }
 }
  
  public virtual bool DataChanged
  {
    get
    {
      return this._DataChanged;
    }
    
    set
    {
      this._DataChanged = value;
    }
  }
  
  public virtual bool ResetData
  {
    get
    {
      return this._ResetData;
    }
    
    set
    {
      this._ResetData = value;
    }
  }
  
  /// <summary>
  /// Key of the shown record in its XML string form, kept in view state under a control-specific
  /// name so it survives postbacks. GetRecord reloads the row from it, Delete rebuilds the key from
  /// it, and null means no record is selected.
  /// </summary>
  public  string RecordUniqueId
  {
    get
    {
      return (string)this.ViewState["BaseBugsSummaryRecordControl_Rec"];
    }
    
    set
    {
      this.ViewState["BaseBugsSummaryRecordControl_Rec"] = value;
    }
  }
  
  /// <summary>
  /// The casts change nothing; the value lives only in the field and is gone on the next request.
  /// </summary>
  public BugsSummaryRecord DataSource
  {
    get
    {
      return (BugsSummaryRecord)this._DataSource;
    }
    
    set
    {
      this._DataSource = (BugsSummaryRecord)value;
    }
  }
  
  public virtual string CheckSum
  {
    get
    {
      return this._checkSum;
    }
    
    set
    {
      this._checkSum = value;
    }
  }
  
  public virtual int TotalPages
  {
    get
    {
      return this._TotalPages;
    }
    
    set
    {
      this._TotalPages = value;
    }
  }

  public virtual int PageIndex
  {
    get
    {
            return this._PageIndex;
    }
    
    set
    {
      this._PageIndex = value;
    }
  }
  
  public virtual bool DisplayLastPage
  {
    get
    {
      return this._DisplayLastPage;
    }
    
    set
    {
      this._DisplayLastPage = value;
    }
  }
  
   public BaseClasses.Data.OrderBy CurrentSortOrder 
   {
      get
      {
        return this._CurrentSortOrder;
      }
      
      set
      {
        this._CurrentSortOrder = value;
      }
  }
  
  // Controls
  
  public System.Web.UI.WebControls.DropDownList Assigned
  {
    get
    {
      // Each control property searches the control tree by ID on every access instead of caching
      // the result. The cast passes on whatever FindControlRecursively returns, so a control of
      // another type with that ID raises an InvalidCastException.
      return (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "Assigned");
    }
  }
  
  public System.Web.UI.WebControls.ImageButton AssignedAddRecordLink
  {
    get
    {
      return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "AssignedAddRecordLink");
    }
  }
  
  public System.Web.UI.WebControls.Literal AssignedLabel
  {
    get
    {
      return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "AssignedLabel");
    }
  }
  
  public System.Web.UI.WebControls.ImageButton BugsSummaryCopyButton
  {
    get
    {
      return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "BugsSummaryCopyButton");
    }
  }
  
  public System.Web.UI.WebControls.ImageButton BugsSummaryDeleteButton
  {
    get
    {
      return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "BugsSummaryDeleteButton");
    }
  }
  
  /// <summary>
  /// Theme buttons expose the real button through their Button property, which is where
  /// Control_Init attaches the Click handler.
  /// </summary>
  public IThemeButton BugsSummaryFilterButton
  {
    get
    {
      return (IThemeButton)MiscUtils.FindControlRecursively(this, "BugsSummaryFilterButton");
    }
  }
  
  public System.Web.UI.WebControls.ImageButton BugsSummaryNewButton
  {
    get
    {
      return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "BugsSummaryNewButton");
    }
  }
  
  /// <summary>
  /// Pager with First, Previous, Next and Last buttons, a CurrentPage text that the PageSizeButton
  /// handler reads back, and a TotalPages label; BindPaginationControls sets all of them.
  /// </summary>
  public IPaginationShort BugsSummaryPagination
  {
    get
    {
      return (IPaginationShort)MiscUtils.FindControlRecursively(this, "BugsSummaryPagination");
    }
  }
  
  public System.Web.UI.WebControls.ImageButton BugsSummaryRefreshButton
  {
    get
    {
      return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "BugsSummaryRefreshButton");
    }
  }
  
  public System.Web.UI.WebControls.ImageButton BugsSummaryResetButton
  {
    get
    {
      return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "BugsSummaryResetButton");
    }
  }
  
  public System.Web.UI.WebControls.ImageButton BugsSummarySaveButton
  {
    get
    {
      return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "BugsSummarySaveButton");
    }
  }
  
  public System.Web.UI.WebControls.TextBox BugsSummarySearchArea
  {
    get
    {
      return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "BugsSummarySearchArea");
    }
  }
  
  public IThemeButton BugsSummarySearchButton
  {
    get
    {
      return (IThemeButton)MiscUtils.FindControlRecursively(this, "BugsSummarySearchButton");
    }
  }
  
  public System.Web.UI.WebControls.Literal BugsSummaryTitle
  {
    get
    {
      return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "BugsSummaryTitle");
    }
  }
  
  public System.Web.UI.WebControls.TextBox Date1
  {
    get
    {
      return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "Date1");
    }
  }
  
  public System.Web.UI.WebControls.Literal DateLabel
  {
    get
    {
      return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "DateLabel");
    }
  }
  
  public System.Web.UI.WebControls.TextBox Description
  {
    get
    {
      return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "Description");
    }
  }
  
  public System.Web.UI.WebControls.Literal DescriptionLabel
  {
    get
    {
      return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "DescriptionLabel");
    }
  }
  
  public System.Web.UI.WebControls.TextBox Environment
  {
    get
    {
      return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "Environment");
    }
  }
  
  public System.Web.UI.WebControls.Literal EnvironmentLabel
  {
    get
    {
      return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "EnvironmentLabel");
    }
  }
  
  public System.Web.UI.WebControls.DropDownList FixedBy
  {
    get
    {
      return (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "FixedBy");
    }
  }
  
  public System.Web.UI.WebControls.ImageButton FixedByAddRecordLink
  {
    get
    {
      return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "FixedByAddRecordLink");
    }
  }
  
  public System.Web.UI.WebControls.Literal FixedByLabel
  {
    get
    {
      return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "FixedByLabel");
    }
  }
  
  /// <summary>
  /// Upload box for the attachment; GetUIData reads its posted file only when one was actually
  /// sent.
  /// </summary>
  public System.Web.UI.WebControls.FileUpload ImageAttachment
  {
    get
    {
      return (System.Web.UI.WebControls.FileUpload)MiscUtils.FindControlRecursively(this, "ImageAttachment");
    }
  }
  
  public System.Web.UI.WebControls.Literal ImageAttachmentLabel
  {
    get
    {
      return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "ImageAttachmentLabel");
    }
  }
  
  /// <summary>
  /// Rich text editor whose Value carries the note text; DataBind sets its language from the
  /// current UI culture.
  /// </summary>
  public FredCK.FCKeditorV2.FCKeditor Note
  {
    get
    {
      return (FredCK.FCKeditorV2.FCKeditor)MiscUtils.FindControlRecursively(this, "Note");
    }
  }
  
  public System.Web.UI.WebControls.Literal NoteLabel
  {
    get
    {
      return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "NoteLabel");
    }
  }
  
  public System.Web.UI.WebControls.DropDownList PriorityID
  {
    get
    {
      return (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "PriorityID");
    }
  }
  
  public System.Web.UI.WebControls.ImageButton PriorityIDAddRecordLink
  {
    get
    {
      return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "PriorityIDAddRecordLink");
    }
  }
  
  /// <summary>
  /// Multi-select list of priority levels; its selection is kept in session as a '$'-joined string
  /// and turned into ORed PriorityID conditions.
  /// </summary>
  public System.Web.UI.WebControls.ListBox PriorityIDFilter
  {
    get
    {
      return (System.Web.UI.WebControls.ListBox)MiscUtils.FindControlRecursively(this, "PriorityIDFilter");
    }
  }
  
  public System.Web.UI.WebControls.Literal PriorityIDLabel
  {
    get
    {
      return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "PriorityIDLabel");
    }
  }
  
  public System.Web.UI.WebControls.Literal PriorityIDLabel1
  {
    get
    {
      return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "PriorityIDLabel1");
    }
  }
  
  public System.Web.UI.WebControls.DropDownList StatusID
  {
    get
    {
      return (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "StatusID");
    }
  }
  
  public System.Web.UI.WebControls.ImageButton StatusIDAddRecordLink
  {
    get
    {
      return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "StatusIDAddRecordLink");
    }
  }
  
  public System.Web.UI.WebControls.Literal StatusIDLabel
  {
    get
    {
      return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "StatusIDLabel");
    }
  }
  
  public System.Web.UI.WebControls.TextBox StepsToReproduce
  {
    get
    {
      return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "StepsToReproduce");
    }
  }
  
  public System.Web.UI.WebControls.Literal StepsToReproduceLabel
  {
    get
    {
      return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "StepsToReproduceLabel");
    }
  }
  
  public System.Web.UI.WebControls.DropDownList TaskID
  {
    get
    {
      return (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "TaskID");
    }
  }
  
  public System.Web.UI.WebControls.ImageButton TaskIDAddRecordLink
  {
    get
    {
      return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "TaskIDAddRecordLink");
    }
  }
  
  public System.Web.UI.WebControls.Literal TaskIDLabel
  {
    get
    {
      return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "TaskIDLabel");
    }
  }
  
  public System.Web.UI.WebControls.DropDownList TestCaseID
  {
    get
    {
      return (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "TestCaseID");
    }
  }
  
  public System.Web.UI.WebControls.ImageButton TestCaseIDAddRecordLink
  {
    get
    {
      return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "TestCaseIDAddRecordLink");
    }
  }
  
  public System.Web.UI.WebControls.Literal TestCaseIDLabel
  {
    get
    {
      return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "TestCaseIDLabel");
    }
  }
  
  public System.Web.UI.WebControls.DropDownList UserId1
  {
    get
    {
      return (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "UserId1");
    }
  }
  
  public System.Web.UI.WebControls.ImageButton UserId1AddRecordLink
  {
    get
    {
      return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "UserId1AddRecordLink");
    }
  }
  
  /// <summary>
  /// Multi-select list of users; its selection is kept in session like the priority filter and
  /// turned into ORed UserId0 conditions.
  /// </summary>
  public System.Web.UI.WebControls.ListBox userIDFilter
  {
    get
    {
      return (System.Web.UI.WebControls.ListBox)MiscUtils.FindControlRecursively(this, "userIDFilter");
    }
  }
  
  public System.Web.UI.WebControls.Literal userIDLabel
  {
    get
    {
      return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "userIDLabel");
    }
  }
  
  public System.Web.UI.WebControls.Literal userIDLabel1
  {
    get
    {
      return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "userIDLabel1");
    }
  }
  
#endregion  //Helper Properties

#region "Tracking Control"

    // This method is used to return redirect url for a link.
  // It supports encryption and parameter substitution from the current DataSource
  public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
  {
    // Always pass the current record on the query string for automatic currency and localization
    // Also allows for reverse lookup dependency based on this record.
    velnelio.Business.BugsSummaryRecord currentRecord = null;
    // Any exception raised while fetching the record is swallowed and leaves currentRecord null.
    try
    {
      currentRecord = this.GetRecord();
    }
    catch (Exception)
    {
    }

    // Only URLs with a '{' placeholder, such as the Copy button's "{PK}", need a record; URLs
    // without one go on with a null record.
    if (currentRecord == null && url.IndexOf('{') >= 0)
    {
      // Gotta have a record.
      throw new Exception(this.Page.GetResourceValue("Err:NoRecSelected", "velnelio"));
    }

    // Hands the URL and the record, possibly null, to the four-argument overload.
    return ModifyRedirectUrl(url, arg, currentRecord, bEncrypt);
  }
  
  /// <summary>
  /// Prefers the record already loaded in this request; otherwise fetches it again by the key held
  /// in view state, which costs a database read. Returns null when neither is available.
  /// </summary>
  public velnelio.Business.BugsSummaryRecord GetRecord()
  {
    if (this.DataSource != null)
    {
      return (velnelio.Business.BugsSummaryRecord)this.DataSource;
    }
    
    if (this.RecordUniqueId != null)
    {
      return velnelio.Business.BaseBugsSummaryTable.GetRecord(this.RecordUniqueId, true);
    }
    
    return null;
  }
  
  /// <summary>
  /// Hides the base Page with a cast to BaseApplicationPage so members such as GetResourceValue,
  /// ErrorOnPage and the transaction calls are reachable; hosting this control on a page of another
  /// type makes every access throw an InvalidCastException.
  /// </summary>
  public new BaseApplicationPage Page
  {
    get
    {
      return ((BaseApplicationPage)base.Page);
    }
  }

#endregion

#region "Methods"
  
  /// <summary>
  /// Finds the record to show: builds the where clause, counts the matches into TotalPages, fetches
  /// the matching rows in CurrentSortOrder, clamps PageIndex and loads the one row at that index.
  /// When nothing matches, or the clause says no query should run, DataSource becomes an empty new
  /// record and the panel is hidden, so DataBind still has an object to bind.
  /// </summary>
  public virtual void LoadData()
  {
    BaseClasses.Data.WhereClause wc = this.CreateWhereClause();
    
    // The panel is looked up across the whole page and may be missing, so every use is
    // null-checked.
    Panel panel = ((Panel)Page.FindControlRecursively("BugsSummaryRecordControlPanel"));
    if (panel != null)
    {
        panel.Visible = true;
    }

    
    // A null clause or RunQuery false means no query should run; the empty record keeps later code
    // from dereferencing null.
    if (wc == null || wc.RunQuery == false)
    {
      this.DataSource = new velnelio.Business.BugsSummaryRecord();
      
      if (panel != null)
      {
        panel.Visible = false;
      }

      return;
    }

    // Calculate total pages.
    this.TotalPages = velnelio.Business.BaseBugsSummaryTable.GetRecordCount(wc);
    // Example: with 7 matches and DisplayLastPage set, PageIndex becomes 6.
    if (this.DisplayLastPage)
    {
        this.PageIndex = this.TotalPages - 1;
    }

    BaseClasses.Data.OrderBy orderBy = CreateOrderBy();

    // Fetches from the first page with the largest batch size, so the whole ordered match list is
    // in memory and PageIndex indexes straight into it.
    velnelio.Business.BugsSummaryRecord[] recordList = velnelio.Business.BaseBugsSummaryTable.GetRecords(wc, orderBy, BaseClasses.Data.BaseTable.MIN_PAGE_NUMBER, BaseClasses.Data.BaseTable.MAX_BATCH_SIZE);

    // With no matches the index is reset and the stored key dropped, so GetRecord cannot reload a
    // row that is no longer shown.
    if (recordList.Length == 0)
    {
      this.PageIndex = 0;
      this.DataSource = new velnelio.Business.BugsSummaryRecord();
      this.RecordUniqueId = null;

      if (panel != null)
      {
        panel.Visible = false;
      }
      
      return;
    }
    else if (this.PageIndex >= recordList.Length)
    {
      // Clamps an index past the end; for example, Next on the last of 4 records leaves PageIndex
      // 4, which becomes 3.
      this.PageIndex = recordList.Length - 1;
    }
      else if (this.PageIndex < 0)
    {
      // A negative index, for example from typing 0 into the pager box, becomes 0.
      this.PageIndex = 0;
    }

    // Reloads the chosen row by its key instead of using the list entry, passing the key through
    // its XML string form.
    this.DataSource = velnelio.Business.BaseBugsSummaryTable.GetRecord(recordList[this.PageIndex].GetID().ToXmlString(), true);
  }
  
  /// <summary>
  /// Copies DataSource into the form and must run after LoadData; with no DataSource it binds
  /// nothing beyond the base call. Besides the fields it rebuilds both filter lists and every
  /// lookup dropdown from the database, sets the checksum for the concurrency check, and records
  /// whether the row exists and what its key is.
  /// </summary>
  public override void DataBind()
  {
    base.DataBind();

    // Make sure that the DataSource is loaded.
    if (this.DataSource == null)
    {
      return;
    }

    // Set the checksum here
    if (this.DataSource.IsCreated && this.DataSource.GetID().ToXmlString() != this.RecordUniqueId) this.CheckSum = ""; // another record is shown now
    // RecordUniqueId still holds the key from the previous bind here, so a different key means
    // another record is now shown and the old checksum has just been cleared. A checksum is only
    // taken when none is held, so rebinding the same record on a postback keeps the value from
    // when editing began.
    if (this.DataSource.GetCheckSumValue() != null)
    {
        if (this.CheckSum == null || this.CheckSum.Trim().Length == 0)
        {
            this.CheckSum = this.DataSource.GetCheckSumValue().Value;
        }
    }    

    
    // For the pagination buttons
    BindPaginationControls();
    
    // The session string is split into an ArrayList, including the empty first element from the
    // leading '$', and handed together with the list control to MiscUtils.GetSelectedValueList to
    // decide which selection to restore; the list stays null when nothing is in session.
    ArrayList controlPriorityIDFilterSelectedValues = null;
    string controlPriorityIDFilterParameterValues = GetFromSession(PriorityIDFilter);
    if (controlPriorityIDFilterParameterValues != null) {
        controlPriorityIDFilterSelectedValues = new ArrayList();
        string[] controlPriorityIDFilterParamArr = controlPriorityIDFilterParameterValues.Split('$');
        foreach (string val in controlPriorityIDFilterParamArr) {
            controlPriorityIDFilterSelectedValues.Add(val);
        }
    }
    

    // At most 500 priority levels are loaded into the filter.
    PopulatePriorityIDFilter(MiscUtils.GetSelectedValueList(PriorityIDFilter, controlPriorityIDFilterSelectedValues), 500);
        // Same restore for the user filter, also capped at 500 users.
        ArrayList controluserIDFilterSelectedValues = null;
     string controluserIDFilterParameterValues = GetFromSession(userIDFilter);
    if (controluserIDFilterParameterValues != null) {
        controluserIDFilterSelectedValues = new ArrayList();
        string[] controluserIDFilterParamArr = controluserIDFilterParameterValues.Split('$');
        foreach (string val in controluserIDFilterParamArr) {
            controluserIDFilterSelectedValues.Add(val);
        }
    }
    

    PopulateuserIDFilter(MiscUtils.GetSelectedValueList(userIDFilter, controluserIDFilterSelectedValues), 500);




    // Populate the dropdowns if the current record does not have a value
    // Otherwise, set it to the current value.


      if (DataSource.AssignedSpecified)
        {
         // Choice used by every lookup dropdown: a value on the record wins, a new record gets the
         // column default, and an existing record without a value gets no selection, so the Please
         // Select item shows. Each dropdown loads at most 100 rows.
         this.PopulateAssignedDropDownList(DataSource.Assigned.ToString(), 100);
      }
      else
      {
        // Set default value if page is Add mode

        if(DataSource.IsCreated == false)
        {
    
          this.PopulateAssignedDropDownList(velnelio.Business.BaseBugsSummaryTable.Assigned.DefaultValue, 100);
        }
        else
        {
          this.PopulateAssignedDropDownList(null, 100);
        }
     }
        
        // Register scripts for Date Formatting
      Date1.Attributes.Add("onfocus", "toggleEnableDisableDateFormatter(this, '" + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("'","").ToLower() + "');");
      // Both scripts receive the culture's short date pattern with quotes stripped and then
      // lowercased; a pattern of "M/d/yyyy" reaches them as "m/d/yyyy".
      Date1.Attributes.Add("onblur", "presubmitDateValidation(this, '" + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("'","").ToLower() + "');");
    
      if (DataSource.Date0Specified)
      {
        // Specified values are shown through the record's own formatting; unset ones show the
        // column default formatted by the column, for the date and text fields alike.
        string formattedValue = DataSource.Format(velnelio.Business.BaseBugsSummaryTable.Date0);
        Date1.Text = formattedValue;
      }
      else
      {
        Date1.Text = velnelio.Business.BaseBugsSummaryTable.Date0.Format(
          velnelio.Business.BaseBugsSummaryTable.Date0.DefaultValue);
      }

      if (DataSource.DescriptionSpecified)
      {
        string formattedValue = DataSource.Format(velnelio.Business.BaseBugsSummaryTable.Description);
        Description.Text = formattedValue;
      }
      else
      {
        Description.Text = velnelio.Business.BaseBugsSummaryTable.Description.Format(
          velnelio.Business.BaseBugsSummaryTable.Description.DefaultValue);
      }

      if (DataSource.EnvironmentSpecified)
      {
        string formattedValue = DataSource.Format(velnelio.Business.BaseBugsSummaryTable.Environment);
        Environment.Text = formattedValue;
      }
      else
      {
        Environment.Text = velnelio.Business.BaseBugsSummaryTable.Environment.Format(
          velnelio.Business.BaseBugsSummaryTable.Environment.DefaultValue);
      }

      if (DataSource.FixedBySpecified)
        {
         // Same three-way choice as Assigned: the record's value, the column default for a new
         // record, or no selection.
         this.PopulateFixedByDropDownList(DataSource.FixedBy.ToString(), 100);
      }
      else
      {
        // Set default value if page is Add mode

        if(DataSource.IsCreated == false)
        {
    
          this.PopulateFixedByDropDownList(velnelio.Business.BaseBugsSummaryTable.FixedBy.DefaultValue, 100);
        }
        else
        {
          this.PopulateFixedByDropDownList(null, 100);
        }
     }
        
      if (DataSource.NoteSpecified)
      {
        string formattedValue = DataSource.Format(velnelio.Business.BaseBugsSummaryTable.Note);
        Note.Value = formattedValue;
        // The editor language is set to the current UI culture name, for example "en-US", in both
        // branches.
        Note.DefaultLanguage = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
      }
      else
      {
        Note.DefaultLanguage = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
        Note.Value = velnelio.Business.BaseBugsSummaryTable.Note.Format(
          velnelio.Business.BaseBugsSummaryTable.Note.DefaultValue);
      }

      if (DataSource.PriorityIDSpecified)
        {
         // Priority levels: the record's value, the column default for a new record, or no
         // selection.
         this.PopulatePriorityIDDropDownList(DataSource.PriorityID.ToString(), 100);
      }
      else
      {
        // Set default value if page is Add mode

        if(DataSource.IsCreated == false)
        {
    
          this.PopulatePriorityIDDropDownList(velnelio.Business.BaseBugsSummaryTable.PriorityID.DefaultValue, 100);
        }
        else
        {
          this.PopulatePriorityIDDropDownList(null, 100);
        }
     }
        
        if (DataSource.StatusIDSpecified)
        {
         // Status: the record's value, the column default for a new record, or no selection.
         this.PopulateStatusIDDropDownList(DataSource.StatusID.ToString(), 100);
      }
      else
      {
        // Set default value if page is Add mode

        if(DataSource.IsCreated == false)
        {
    
          this.PopulateStatusIDDropDownList(velnelio.Business.BaseBugsSummaryTable.StatusID.DefaultValue, 100);
        }
        else
        {
          this.PopulateStatusIDDropDownList(null, 100);
        }
     }
        
        if (DataSource.StepsToReproduceSpecified)
      {
        string formattedValue = DataSource.Format(velnelio.Business.BaseBugsSummaryTable.StepsToReproduce);
        // Steps to reproduce follow the same specified-or-default rule as the other text fields.
        StepsToReproduce.Text = formattedValue;
      }
      else
      {
        StepsToReproduce.Text = velnelio.Business.BaseBugsSummaryTable.StepsToReproduce.Format(
          velnelio.Business.BaseBugsSummaryTable.StepsToReproduce.DefaultValue);
      }

      if (DataSource.TaskIDSpecified)
        {
         // Task: the record's value, the column default for a new record, or no selection.
         this.PopulateTaskIDDropDownList(DataSource.TaskID.ToString(), 100);
      }
      else
      {
        // Set default value if page is Add mode

        if(DataSource.IsCreated == false)
        {
    
          this.PopulateTaskIDDropDownList(velnelio.Business.BaseBugsSummaryTable.TaskID.DefaultValue, 100);
        }
        else
        {
          this.PopulateTaskIDDropDownList(null, 100);
        }
     }
        
        if (DataSource.TestCaseIDSpecified)
        {
         // Test case: the record's value, the column default for a new record, or no selection.
         this.PopulateTestCaseIDDropDownList(DataSource.TestCaseID.ToString(), 100);
      }
      else
      {
        // Set default value if page is Add mode

        if(DataSource.IsCreated == false)
        {
    
          this.PopulateTestCaseIDDropDownList(velnelio.Business.BaseBugsSummaryTable.TestCaseID.DefaultValue, 100);
        }
        else
        {
          this.PopulateTestCaseIDDropDownList(null, 100);
        }
     }
        
        if (DataSource.UserId0Specified)
        {
         // The dropdown named UserId1 shows and edits the UserId0 column.
         this.PopulateUserId1DropDownList(DataSource.UserId0.ToString(), 100);
      }
      else
      {
        // Set default value if page is Add mode

        if(DataSource.IsCreated == false)
        {
    
          this.PopulateUserId1DropDownList(velnelio.Business.BaseBugsSummaryTable.UserId0.DefaultValue, 100);
        }
        else
        {
          this.PopulateUserId1DropDownList(null, 100);
        }
     }
    
    // Set it to default at first in case it is an new record
    IsNewRecord = true;

    // Set IsNewRecord to false if datasource contains a record.
        
    if (this.DataSource.IsCreated) {
         // Only a row that exists in the database counts as not new; its key goes to view state so
         // later postbacks can reload or delete it. For a new record RecordUniqueId keeps whatever
         // value it had before.
         IsNewRecord = false;

         // Set the Primary Key in the View State.
        
        this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
    }
  }
  /// <summary>
  /// Enables the pager buttons from PageIndex and TotalPages and shows the 1-based page number.
  /// Example: PageIndex 0 of 5 disables First and Previous, enables Next and Last and shows "1" of
  /// "5". With TotalPages 0, PageIndex 0 does not equal -1, so the extra checks are what turn Last
  /// and Next off, and the page text becomes "0".
  /// </summary>
  protected virtual void BindPaginationControls()
  {
    // This function handles the Pagination events and other things

    BugsSummaryPagination.FirstPage.Enabled = !(PageIndex == 0);
    BugsSummaryPagination.LastPage.Enabled = !(PageIndex == TotalPages - 1);
    if (TotalPages == 0)
    {
        BugsSummaryPagination.LastPage.Enabled = false;
    }

    BugsSummaryPagination.NextPage.Enabled = !(PageIndex == TotalPages - 1);
    if (TotalPages == 0)
    {
        BugsSummaryPagination.NextPage.Enabled = false;
    }

    BugsSummaryPagination.PreviousPage.Enabled = !(PageIndex == 0);


    if (TotalPages > 0)
    {
        BugsSummaryPagination.CurrentPage.Text = (PageIndex + 1).ToString();
    }
    else
    {
        BugsSummaryPagination.CurrentPage.Text = "0";
    }
    BugsSummaryPagination.TotalPages.Text = TotalPages.ToString();
  }
  /// <summary>
  /// Reloads the record, refuses the save if the stored checksum no longer matches, validates,
  /// copies the form into the record and saves only when something changed. Any exception goes up
  /// to the calling handler, which rolls back and shows it. Afterwards DataChanged and ResetData
  /// make PreRender reload, and the cleared CheckSum lets DataBind take the new row's checksum.
  /// </summary>
  public virtual void SaveData()
  {
    // First load the record from the database

        // ReloadData clears changes in the UI.
    LoadData();

    

    // Perform CheckSum check here.
    if (this.DataSource.GetCheckSumValue()  != null)
    {
        // The check runs only when the row has a checksum and this control holds a non-null one; a
        // mismatch means the row changed since it was bound.
        if (this.CheckSum != null && this.CheckSum != this.DataSource.GetCheckSumValue().Value)

        {
            throw new Exception(this.Page.GetResourceValue("Err:RecChangedByOtherUser", "velnelio"));
        }
    }

      
        
        // Validate the data before saving.
        this.Validate(); 
        
        // Read the data from the UI and provide it to the DataSource

        this.GetUIData();
        
        // Save the record only if there is any change in the value, otherwise catch the null reference errors

        if (this.DataSource.IsAnyValueChanged) 
        {      
            // And now save it to the database.
            
                this.DataSource.Save();
        }
        
        
        

    // Set the state in case they are used later.

    this.DataChanged = true;
    this.ResetData = true;
    
    CheckSum = "";


  }
  /// <summary>
  /// Parses each control into its DataSource column. Dropdown values are read from the posted
  /// request through MiscUtils.GetValueSelectedPageRequest, while text boxes and the editor use
  /// their current values.
  /// </summary>
  public virtual void GetUIData()
  {
    this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(Assigned), velnelio.Business.BaseBugsSummaryTable.Assigned);
      this.DataSource.Parse(Date1.Text, velnelio.Business.BaseBugsSummaryTable.Date0);
      this.DataSource.Parse(Description.Text, velnelio.Business.BaseBugsSummaryTable.Description);
      this.DataSource.Parse(Environment.Text, velnelio.Business.BaseBugsSummaryTable.Environment);
    this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(FixedBy), velnelio.Business.BaseBugsSummaryTable.FixedBy);
    // The attachment column is written only when a file with a name and a non-zero length was
    // posted, so saving without picking a file leaves the stored attachment as it was.
    if (this.ImageAttachment.PostedFile != null && 
			  this.ImageAttachment.PostedFile.FileName.Length > 0 && 
			  this.ImageAttachment.PostedFile.ContentLength > 0)
		{
      this.DataSource.Parse(MiscUtils.GetFileContent(this.ImageAttachment.PostedFile), velnelio.Business.BaseBugsSummaryTable.ImageAttachment);
		}
      this.DataSource.Parse(Note.Value, velnelio.Business.BaseBugsSummaryTable.Note);
    this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(PriorityID), velnelio.Business.BaseBugsSummaryTable.PriorityID);
    this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(StatusID), velnelio.Business.BaseBugsSummaryTable.StatusID);
      this.DataSource.Parse(StepsToReproduce.Text, velnelio.Business.BaseBugsSummaryTable.StepsToReproduce);
    this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(TaskID), velnelio.Business.BaseBugsSummaryTable.TaskID);
    this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(TestCaseID), velnelio.Business.BaseBugsSummaryTable.TestCaseID);
    // The UserId1 control feeds the UserId0 column.
    this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(UserId1), velnelio.Business.BaseBugsSummaryTable.UserId0);
    
  }
  public virtual BaseClasses.Data.OrderBy CreateOrderBy()
  {
    // Returns the current sort order unchanged, which is OrderBy(true, true) unless session or
    // view state supplied another.
    return this.CurrentSortOrder;
  }

  /// <summary>
  /// Builds the LoadData filter from the search box and both filter lists, ANDing the groups while
  /// each group ORs its own conditions. If none of them holds a value, either in the control or in
  /// session, a record key in the "BugsSummary" query string parameter selects a single bug
  /// instead.
  /// </summary>
  public virtual BaseClasses.Data.WhereClause CreateWhereClause()
  {
    // Clears any inner filter left on the table instance so it cannot further narrow this query.
    velnelio.Business.BugsSummaryTable.Instance.InnerFilter = null;
    BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();
    // Create Where Clause for BugsSummarySearchArea
    if (MiscUtils.IsValueSelected(this.BugsSummarySearchArea)) {
        // Added because of the use of ...
        if (this.BugsSummarySearchArea.Text.StartsWith("...")) {
            // A leading or trailing "..." left by a picked auto-complete suggestion is cut off the
            // text box itself, so "...user-logout" becomes "user-logout" and the box keeps the
            // shortened text.
            this.BugsSummarySearchArea.Text = this.BugsSummarySearchArea.Text.Substring(3, this.BugsSummarySearchArea.Text.Length - 3);
        }
        if (this.BugsSummarySearchArea.Text.EndsWith("...")) {
            this.BugsSummarySearchArea.Text = this.BugsSummarySearchArea.Text.Substring(0, this.BugsSummarySearchArea.Text.Length - 3);
        }
        // Checked again because stripping may leave the box empty, for example when it held just
        // "...".
        if (MiscUtils.IsValueSelected(this.BugsSummarySearchArea)) {
            BaseClasses.Data.WhereClause argGroup = new BaseClasses.Data.WhereClause();
                    

            // The search term must appear in Description or in Environment; both conditions use
            // the same value taken from the box or its session copy.
            argGroup.iOR(velnelio.Business.BaseBugsSummaryTable.Description, BaseClasses.Data.BaseFilter.ComparisonOperator.Contains, (MiscUtils.GetSelectedValue(BugsSummarySearchArea, GetFromSession(BugsSummarySearchArea))), true, false);
            argGroup.iOR(velnelio.Business.BaseBugsSummaryTable.Environment, BaseClasses.Data.BaseFilter.ComparisonOperator.Contains, (MiscUtils.GetSelectedValue(BugsSummarySearchArea, GetFromSession(BugsSummarySearchArea))), true, false);
            wc.iAND(argGroup);
        }
    }


       

    // Create Where Clause for PriorityIDFilter
     if (MiscUtils.IsValueSelected(this.PriorityIDFilter))
        {
            BaseClasses.Data.WhereClause PriorityIDFilterSubClause = new BaseClasses.Data.WhereClause();
        
           
            // Counts the selected items first so the next loop knows whether the All or Please
            // Select entry was picked together with real values.
            int selectedVals = 0;
            foreach (System.Web.UI.WebControls.ListItem member in PriorityIDFilter.Items)
            {
                if (member.Selected)
                {
                   selectedVals = selectedVals + 1;
                }
            }
            
            foreach (System.Web.UI.WebControls.ListItem item in PriorityIDFilter.Items)
            {
                if (item.Selected)
                {
                    // Example: All, 2 and 5 selected gives a count of 3, so All is deselected in
                    // the list and only 2 and 5 become PriorityID conditions ORed together. When
                    // All is the only selection it stays selected and is added like any other
                    // value.
                    if (item.Value == "--ANY--" || item.Value == "--PLEASE_SELECT--")
                    {
                        //if DropDown selected 'Any' and other values remains selected, use Selected Values else use "Any" value
                        if (selectedVals > 1)
                        {
                            item.Selected = false;
                        }
                    }
                }

                if (item.Selected)
                {
                    PriorityIDFilterSubClause.iOR(velnelio.Business.BaseBugsSummaryTable.PriorityID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, (item.Value), false, false);
                }
            }
            wc.iAND(PriorityIDFilterSubClause);
        }
    
     


       

    // Create Where Clause for userIDFilter
     if (MiscUtils.IsValueSelected(this.userIDFilter))
        {
            BaseClasses.Data.WhereClause userIDFilterSubClause = new BaseClasses.Data.WhereClause();
        
           
            // Same rule for the user filter, matched against the UserId0 column.
            int selectedVals = 0;
            foreach (System.Web.UI.WebControls.ListItem member in userIDFilter.Items)
            {
                if (member.Selected)
                {
                   selectedVals = selectedVals + 1;
                }
            }
            
            foreach (System.Web.UI.WebControls.ListItem item in userIDFilter.Items)
            {
                if (item.Selected)
                {
                    if (item.Value == "--ANY--" || item.Value == "--PLEASE_SELECT--")
                    {
                        //if DropDown selected 'Any' and other values remains selected, use Selected Values else use "Any" value
                        if (selectedVals > 1)
                        {
                            item.Selected = false;
                        }
                    }
                }

                if (item.Selected)
                {
                    userIDFilterSubClause.iOR(velnelio.Business.BaseBugsSummaryTable.UserId0, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, (item.Value), false, false);
                }
            }
            wc.iAND(userIDFilterSubClause);
        }
    
     

    // User has opted to override parent control's filters through URL parametes
    bool hasUserSearchOptions = false;

    // Any value in a filter control or its session copy counts as a user choice and returns the
    // clause as built, ignoring the query string.
    if (MiscUtils.IsValueSelected(BugsSummarySearchArea) || InSession(BugsSummarySearchArea))
    {
        hasUserSearchOptions = true;
    }
    if (MiscUtils.IsValueSelected(PriorityIDFilter) || InSession(PriorityIDFilter))
    {
        hasUserSearchOptions = true;
    }
    if (MiscUtils.IsValueSelected(userIDFilter) || InSession(userIDFilter))
    {
        hasUserSearchOptions = true;
    }
                    
    if(hasUserSearchOptions) {
        return wc;
    }

    else {

      // This retreives the Search Criteria from the URL.

      string searchCriteria = this.Page.Request.QueryString["BugsSummary"];
      // Without user filters, a key passed in the "BugsSummary" query string parameter narrows the
      // query to one BugId; the raw parameter is also stored in session under "SelectedID".
      if (!(string.IsNullOrEmpty(searchCriteria)))
      {
        // Store the primary key in the session.
        HttpContext.Current.Session["SelectedID"] = searchCriteria;

        // If there is only one member in primarykey we pass the criteria to the Column in where clause.
        if (BaseClasses.Data.KeyValue.IsXmlKey(searchCriteria))
        {
          // An XML key is decoded and its BugId column value used; any other text is compared with
          // BugId as given.
          BaseClasses.Data.KeyValue key = BaseClasses.Data.KeyValue.XmlToKey(searchCriteria);
          wc.iAND(velnelio.Business.BaseBugsSummaryTable.BugId, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, key.GetColumnValue(velnelio.Business.BaseBugsSummaryTable.BugId).ToString());
        }
        else
        {
          wc.iAND(velnelio.Business.BaseBugsSummaryTable.BugId, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, searchCriteria);
        }
        return wc;
      }
    }
    
    return wc;
  }

  /// <summary>
  /// Where clause for the auto-complete lookup. The typed text filters only when it comes from
  /// BugsSummarySearchArea, and the priority and user conditions come from the single values
  /// Control_Load stored in session, not from the list controls.
  /// </summary>
  public virtual BaseClasses.Data.WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
  {
    velnelio.Business.BugsSummaryTable.Instance.InnerFilter = null;
    BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();


if (MiscUtils.IsValueSelected(searchText) && fromSearchControl == "BugsSummarySearchArea") {
// Added because of the use of ...

  string suggestionText = searchText;
  // A leading or trailing "..." from an earlier suggestion is dropped and the rest trimmed, so
  // "...logout" is matched as "logout".
  if (searchText.StartsWith("...")) {
        suggestionText = searchText.Substring(3, searchText.Length - 3);
    }
    if (searchText.EndsWith("...")) {
        suggestionText = searchText.Substring(0, searchText.Length - 3);
    }

    suggestionText = suggestionText.Trim();
    
    if (MiscUtils.IsValueSelected(searchText)) {
        BaseClasses.Data.WhereClause argGroup = new BaseClasses.Data.WhereClause();
                
        // In the "WordsStartingWithSearchString" mode a column matches when it begins with the
        // text or contains it right after the separators string; any other mode uses a plain
        // Contains on either column. The mode name is compared in lower case.
        if (StringUtils.InvariantLCase(AutoTypeAheadSearch).Equals("wordsstartingwithsearchstring")) {        
                argGroup.iOR(velnelio.Business.BaseBugsSummaryTable.Description, BaseClasses.Data.BaseFilter.ComparisonOperator.BeginsWith, suggestionText, true, false);
                argGroup.iOR(velnelio.Business.BaseBugsSummaryTable.Description, BaseClasses.Data.BaseFilter.ComparisonOperator.Contains, AutoTypeAheadWordSeparators + suggestionText, true, false);
                argGroup.iOR(velnelio.Business.BaseBugsSummaryTable.Environment, BaseClasses.Data.BaseFilter.ComparisonOperator.BeginsWith, suggestionText, true, false);
                argGroup.iOR(velnelio.Business.BaseBugsSummaryTable.Environment, BaseClasses.Data.BaseFilter.ComparisonOperator.Contains, AutoTypeAheadWordSeparators + suggestionText, true, false);

        }
        else {
            argGroup.iOR(velnelio.Business.BaseBugsSummaryTable.Description, BaseClasses.Data.BaseFilter.ComparisonOperator.Contains, suggestionText, true, false);
            argGroup.iOR(velnelio.Business.BaseBugsSummaryTable.Environment, BaseClasses.Data.BaseFilter.ComparisonOperator.Contains, suggestionText, true, false);

        }
        wc.iAND(argGroup);

    }
}


    // This is a little complicated.
    // this.Page.Session does not contain the session of the class we are in.
    // trailing part i.e., Relative path is being used to uniquely locate the session.
    string relPageViewerPath = (string)HttpContext.Current.Session["AppRelatvieVirtualPath"];
    
    // The key joins the session ID, the page path stored by SaveControlsToSession_Ajax and the
    // control name with "_Ajax", so this reads the values saved for that page.
    string tempPriorityIDFilter = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + relPageViewerPath + "PriorityIDFilter_Ajax"];
    if (MiscUtils.IsValueSelected(tempPriorityIDFilter)) 
    {
        // Only one priority value is used here, compared with EqualsTo.
        wc.iAND(velnelio.Business.BaseBugsSummaryTable.PriorityID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, tempPriorityIDFilter, false, false);
    }
    
    string tempuserIDFilter = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + relPageViewerPath + "userIDFilter_Ajax"];
    if (MiscUtils.IsValueSelected(tempuserIDFilter)) 
    {
        // Likewise only one user value, compared with the UserId0 column.
        wc.iAND(velnelio.Business.BaseBugsSummaryTable.UserId0, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, tempuserIDFilter, false, false);
    }
    
    return wc;
  }

  /// <summary>
  /// Returns up to count sorted suggestions for prefixText. Matching rows are scanned in batches of
  /// 100 for pages 0 to 4, so at most 500 rows are read; each row tries its Description first and
  /// its Environment only when that added nothing. Example: count 10 and a first batch of 100 rows
  /// giving 6 suggestions starts a second batch, while a batch shorter than 100 ends the scan.
  /// </summary>
  public virtual string[] GetAutoCompletionList_BugsSummarySearchArea(string prefixText, int count)
  {
    ArrayList resultList = new ArrayList();

    

    
    ArrayList colList = new ArrayList();

// Serves both as the page number passed to GetRecords and as the bound on the number of batches.
int maxLoopCount = 0; 

    WhereClause wc = CreateWhereClause(prefixText, "BugsSummarySearchArea", "WordsStartingWithSearchString", "[^a-zA-Z0-9]");
    
    
    while (resultList.Count < count && maxLoopCount < 5) 
    {
      // Passes no sort order, so each batch holds rows in whatever order the query returns them.
      BugsSummaryRecord[] recordList = velnelio.Business.BaseBugsSummaryTable.GetRecords(wc, null, maxLoopCount, 100);
      string resultItem = "";
      

      
      foreach (BugsSummaryRecord aRec in recordList)
      {
        if (resultList.Count >= count)
        {
            break;
        }
        
        
         resultItem = aRec.Format(velnelio.Business.BaseBugsSummaryTable.Description);

         // An upper-cased Contains test skips values without the typed text before the costlier
         // formatting; suggestions are cut to 50 characters with the match placed near the start.
         if (StringUtils.InvariantUCase(resultItem).Contains(StringUtils.InvariantUCase(prefixText)))
         {
           bool blnDataFormatted = this.FormatSuggestions(prefixText, resultItem, 50, "AtBeginningOfMatchedString", "WordsStartingWithSearchString", "[^a-zA-Z0-9]", resultList);
           
               if(blnDataFormatted) 
               {
                // A suggestion from Description moves on to the next row without looking at
                // Environment.
                continue;
               }
         }
        
               resultItem = aRec.Format(velnelio.Business.BaseBugsSummaryTable.Environment);

         if (StringUtils.InvariantUCase(resultItem).Contains(StringUtils.InvariantUCase(prefixText)))
         {
           bool blnDataFormatted = this.FormatSuggestions(prefixText, resultItem, 50, "AtBeginningOfMatchedString", "WordsStartingWithSearchString", "[^a-zA-Z0-9]", resultList);
           
               if(blnDataFormatted) 
               {
                continue;
               }
         }
        
      }
      
      
      if (recordList.Length < 100) 
      {               
        break;
      } 
      
     maxLoopCount = maxLoopCount + 1;
    }

    // Sorted with the ArrayList default comparer before being copied into a plain string array.
    resultList.Sort();
    
    string[] resultArray = new string[resultList.Count];
    System.Array.Copy(resultList.ToArray(), resultArray, resultList.Count);
    return resultArray;
  }
  
  /// <summary>
  /// Turns one column value into a display suggestion of about columnLength characters around the
  /// match, adds it to resultList unless an equal string is already there, and returns whether it
  /// was added. It locates where the match starts, trims the text according to the display mode
  /// with "..." marking cuts, then keeps only the line holding the match.
  /// </summary>
  public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
  {
      // Case-insensitive position of the typed text; 0 means the value starts with it.
      int indexOfValueFound = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
      
      string formattedData = null;
      
      bool blnFoundUsingWordSeparators = false;
      bool blnAddedInList = false;

      

      // For the option of find 'Words starting with search string', basically the search is for 2 characters/numbers before and 1 character/number after the searchtext to match e.g. an_z (except space) where prefixText-'n'
      if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && indexOfValueFound != 0) {
          // When the match is not at the start, looks for the text right after a separator
          // character, for example "-log" at 13 in "Crash in user-logout" when "log" was typed.
          Regex newRexTemp1 = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
          if(newRexTemp1.IsMatch(resultItem)) {
          indexOfValueFound = newRexTemp1.Match(resultItem).Index;
          blnFoundUsingWordSeparators = true;
          }
          
          // If the character at the found position is not a space, the start moves back to the
          // beginning of the whole non-space run before the separator. For "Crash in user-logout"
          // it moves from 13 to 9, the "u" of "user".
          if(indexOfValueFound >= 0 && resultItem[indexOfValueFound].ToString() != " ") {
          
          Regex newRexTemp2 = new Regex(@"\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
          if(newRexTemp2.IsMatch(resultItem)) {
          indexOfValueFound = newRexTemp2.Match(resultItem).Index;
          blnFoundUsingWordSeparators = true;
          }
          
          }         
      }
      
      // Only a match at the start, a match found after a separator, or any match in
      // "AnywhereInString" mode produces a suggestion; otherwise nothing is added and false is
      // returned.
      if(indexOfValueFound == 0 || blnFoundUsingWordSeparators || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring")) {
    
      // If 'Contains' is true checking for BeginsWith(0 index)
      // If 'WordseStartingWithSearchString' is true, checking if the match returns a non-zero index value but has a preceding character that matches the regex pattern
      
      

      //Beginning of Text
      if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring")) {
          
          // In "AnywhereInString" mode the start is moved back to the beginning of the word that
          // contains the match.
          Regex newRexTemp = new Regex(@"\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
          if(StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && newRexTemp.IsMatch(resultItem)) {
          indexOfValueFound = newRexTemp.Match(resultItem).Index;
          blnFoundUsingWordSeparators = true;
          }
          
          
          
          // Examples with columnLength 50: a match at 9 in a 20-character value gives "..." plus
          // the 11 remaining characters, "...user-logout"; a match at 0 in an 80-character value
          // gives its first 47 characters plus "..."; a match at 10 in an 80-character value gives
          // "...", 44 characters and "...", 50 in all.
          if(resultItem.Length - indexOfValueFound <= columnLength) {
              if(indexOfValueFound == 0) {
                  formattedData = resultItem;
              }
              else {
                  formattedData = "..." + resultItem.Substring(indexOfValueFound, resultItem.Length - indexOfValueFound);
              }
          } else {
              if(indexOfValueFound == 0) {
                  formattedData = resultItem.Substring(indexOfValueFound, columnLength - 3) + "...";
              }
              else {
                  formattedData = "..." + resultItem.Substring(indexOfValueFound, columnLength - 6) + "..."; 
              }
          }
      }
      //Middle of Text
      else if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring")) {
          // Middle mode centres a window of columnLength characters on the match using half that
          // length, 25 for 50; values that fit are shown whole, and matches near either end show
          // that end instead.
          int halfColumnLength = columnLength / 2;
          if(resultItem.Length <= columnLength) {
              formattedData = resultItem;
          } else if(indexOfValueFound + prefixText.Length == columnLength) {
              formattedData = resultItem.Substring(0, columnLength) + "...";
          }
              else if(resultItem.Length - indexOfValueFound < (columnLength - halfColumnLength)) {
                  formattedData = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
              } else if(indexOfValueFound <= halfColumnLength) {
                  formattedData = resultItem.Substring(0, columnLength) + "...";
              } else {
                  formattedData = "..." + resultItem.Substring(indexOfValueFound - halfColumnLength, columnLength) + "...";
              }
          
      }
      //At End of Text
      else if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring")) {
          
          
          
          
          // End mode moves the cut point to the next whitespace after the match start, or to the
          // end of the value, so the matched word is shown whole along with the text leading up to
          // it.
          Regex rex = new Regex(@"\s", RegexOptions.IgnoreCase);
          if(rex.IsMatch(resultItem, indexOfValueFound + 1))
            indexOfValueFound = rex.Match(resultItem, indexOfValueFound + 1).Index;
          else
            indexOfValueFound = resultItem.Length;
          if(indexOfValueFound > resultItem.Length)
            indexOfValueFound = resultItem.Length;
            
          // If that cut point lies within columnLength, text is taken from the beginning;
          // otherwise the last columnLength - 3 or columnLength - 6 characters before it are kept,
          // with "..." marking each cut.
          if(indexOfValueFound <= columnLength) {
              if(indexOfValueFound == resultItem.Length) {
                  formattedData = resultItem.Substring(0, indexOfValueFound);
              }
              else {
                  formattedData = resultItem.Substring(0, indexOfValueFound) + "...";
              }
          } else {
              if(indexOfValueFound == resultItem.Length) {
                  formattedData = "..." + resultItem.Substring(indexOfValueFound - (columnLength - 3), columnLength - 3);
              }
              else {
                  formattedData = "..." + resultItem.Substring(indexOfValueFound - (columnLength - 6), columnLength - 6) + "...";
              }
          }
      }
      
      // Making sure that the matching text is not across in 2 different fields of the database or else this functionality of remember to select which field you
      // were search for wont work.
      
      int temp = formattedData.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
      // Position of the typed text inside the suggestion, or 0 when trimming removed it; both
      // line-break searches start from here.
      if (temp < 0) temp = 0;
      // for line break at beginning
      Regex rexTemp = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase);
      int matchEndOfNewLine = -1;
      // A line break after the match ends the suggestion there, keeping a trailing "..." if one
      // was added.
      if(rexTemp.IsMatch(formattedData, temp))
          matchEndOfNewLine = rexTemp.Match(formattedData, temp).Index;
      if(matchEndOfNewLine > -1) {
          if(formattedData.EndsWith("...")) {
              formattedData = formattedData.Substring(0, matchEndOfNewLine) + "...";
          } else {
              formattedData = formattedData.Substring(0, matchEndOfNewLine);
          }
      }
      
      // for line break at the end
      Regex newTemp = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
      int matchBegOfNewLine = -1;
      // Searching right to left from the match finds the nearest line break before it, and
      // everything up to and including that break is removed, keeping a leading "...". Example:
      // "...abc\nfoo bar" with "foo" typed becomes "...foo bar".
      if(newTemp.IsMatch(formattedData, temp))
          matchBegOfNewLine = newTemp.Match(formattedData, temp).Index;      
      if(matchBegOfNewLine > -1) {
          if(formattedData.StartsWith("...")) {
              formattedData = "..." + formattedData.Substring(matchBegOfNewLine + newTemp.Match(formattedData, temp).Length);
          } else {
              formattedData = formattedData.Substring(matchBegOfNewLine + newTemp.Match(formattedData, temp).Length);
          }
      }
      
      // Duplicates are detected by exact string match, so the same text from two rows appears once
      // and the second call returns false.
      if(formattedData != null && !resultList.Contains(formattedData)) {
              resultList.Add(formattedData);
              blnAddedInList = true;
      }
      
      
    }
    return blnAddedInList;
 }

/// <summary>
/// Rebuilds the priority filter from up to maxItems priority levels ordered by level name. A level
/// without an ID shows the localized "Txt:Other" text with a null value. After the selection is
/// restored, an "All" entry with value "--ANY--" is put first and selected when nothing else is.
/// </summary>
protected virtual void PopulatePriorityIDFilter(ArrayList selectedValue, int maxItems)
  {
    BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();
    
    BaseClasses.Data.OrderBy orderBy = new BaseClasses.Data.OrderBy(false, true);
    orderBy.Add(velnelio.Business.BasePriorityLevelTable.PriorityLevel, BaseClasses.Data.OrderByItem.OrderDir.Asc);
    
    string noValueFormat = Page.GetResourceValue("Txt:Other", "velnelio");

    this.PriorityIDFilter.Items.Clear();
    foreach (velnelio.Business.PriorityLevelRecord itemValue in velnelio.Business.BasePriorityLevelTable.GetRecords(wc, orderBy, 0, maxItems))
    {
      // Create the item and add to the list.
      string cvalue = null;
      string fvalue = noValueFormat;
      
      if (itemValue.PriorityIDSpecified)
      {
        cvalue = itemValue.PriorityID.ToString();
        fvalue = itemValue.Format(velnelio.Business.BasePriorityLevelTable.PriorityLevel);
      }
      
      ListItem newItem = new ListItem(fvalue, cvalue);
      // ListItem equality compares both text and value, so an item is skipped only when both match
      // one already in the list.
      if (this.PriorityIDFilter.Items.IndexOf(newItem) < 0)
      {
        this.PriorityIDFilter.Items.Add(newItem);
      }
    }

    // Set the selected value.
    MiscUtils.SetSelectedValue(this.PriorityIDFilter, selectedValue);
    
    // Insert the special value or 'All' value at the top of the list
    this.PriorityIDFilter.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:All", "velnelio"), "--ANY--"));
    
    // Select the special value or 'All' value by default
    // Imp to override the default value
    if (this.PriorityIDFilter.SelectedValue == null || this.PriorityIDFilter.SelectedValue.Trim() == "") 
    {
      // SelectedValue is the first selected item's value and is empty when none is selected, so an
      // empty restored selection falls back to All.
      this.PriorityIDFilter.SelectedValue = "--ANY--";
    }
  }

  /// <summary>
  /// Same construction for the user filter, listing users ordered by user name with UserId0 as the
  /// item value and "Txt:Other" for users without an ID.
  /// </summary>
  protected virtual void PopulateuserIDFilter(ArrayList selectedValue, int maxItems)
  {
    BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();
    
    BaseClasses.Data.OrderBy orderBy = new BaseClasses.Data.OrderBy(false, true);
    orderBy.Add(velnelio.Business.BaseUsersTable.UserName0, BaseClasses.Data.OrderByItem.OrderDir.Asc);
    
    string noValueFormat = Page.GetResourceValue("Txt:Other", "velnelio");

    this.userIDFilter.Items.Clear();
    foreach (velnelio.Business.UsersRecord itemValue in velnelio.Business.BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems))
    {
      // Create the item and add to the list.
      string cvalue = null;
      string fvalue = noValueFormat;
      
      if (itemValue.UserId0Specified)
      {
        cvalue = itemValue.UserId0.ToString();
        fvalue = itemValue.Format(velnelio.Business.BaseUsersTable.UserName0);
      }
      
      ListItem newItem = new ListItem(fvalue, cvalue);
      if (this.userIDFilter.Items.IndexOf(newItem) < 0)
      {
        this.userIDFilter.Items.Add(newItem);
      }
    }

    // Set the selected value.
    MiscUtils.SetSelectedValue(this.userIDFilter, selectedValue);
    
    // Insert the special value or 'All' value at the top of the list
    this.userIDFilter.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:All", "velnelio"), "--ANY--"));
    
    // Select the special value or 'All' value by default
    // Imp to override the default value
    if (this.userIDFilter.SelectedValue == null || this.userIDFilter.SelectedValue.Trim() == "") 
    {
      this.userIDFilter.SelectedValue = "--ANY--";
    }
  }


#region "Populate DropDown Lists"
  /// <summary>
  /// Combines the two filter lists without the search box, applying the same All/Please Select rule
  /// as CreateWhereClause and deselecting those entries in the lists as a side effect.
  /// </summary>
  public virtual BaseClasses.Data.WhereClause CreateWhereClause_BugsSummarySearchArea() 
  {
    BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();

    // Create Where Clause for PriorityIDFilter
     if (MiscUtils.IsValueSelected(this.PriorityIDFilter))
        {
            BaseClasses.Data.WhereClause PriorityIDFilterSubClause = new BaseClasses.Data.WhereClause();
        
           
            int selectedVals = 0;
            foreach (System.Web.UI.WebControls.ListItem member in PriorityIDFilter.Items)
            {
                if (member.Selected)
                {
                   selectedVals = selectedVals + 1;
                }
            }
            
            foreach (System.Web.UI.WebControls.ListItem item in PriorityIDFilter.Items)
            {
                if (item.Selected)
                {
                    if (item.Value == "--ANY--" || item.Value == "--PLEASE_SELECT--")
                    {
                        //if DropDown selected 'Any' and other values remains selected, use Selected Values else use "Any" value
                        if (selectedVals > 1)
                        {
                            item.Selected = false;
                        }
                    }
                }

                if (item.Selected)
                {
                    PriorityIDFilterSubClause.iOR(velnelio.Business.BaseBugsSummaryTable.PriorityID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, (item.Value), false, false);
                }
            }
            wc.iAND(PriorityIDFilterSubClause);
        }
    
     


       

    // Create Where Clause for userIDFilter
     if (MiscUtils.IsValueSelected(this.userIDFilter))
        {
            BaseClasses.Data.WhereClause userIDFilterSubClause = new BaseClasses.Data.WhereClause();
        
           
            int selectedVals = 0;
            foreach (System.Web.UI.WebControls.ListItem member in userIDFilter.Items)
            {
                if (member.Selected)
                {
                   selectedVals = selectedVals + 1;
                }
            }
            
            foreach (System.Web.UI.WebControls.ListItem item in userIDFilter.Items)
            {
                if (item.Selected)
                {
                    if (item.Value == "--ANY--" || item.Value == "--PLEASE_SELECT--")
                    {
                        //if DropDown selected 'Any' and other values remains selected, use Selected Values else use "Any" value
                        if (selectedVals > 1)
                        {
                            item.Selected = false;
                        }
                    }
                }

                if (item.Selected)
                {
                    userIDFilterSubClause.iOR(velnelio.Business.BaseBugsSummaryTable.UserId0, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, (item.Value), false, false);
                }
            }
            wc.iAND(userIDFilterSubClause);
        }
    

    return wc;
  }     
  
  /// <summary>
  /// Combines the search box and the user filter without the priority filter; like
  /// CreateWhereClause it strips "..." from the search box text in place.
  /// </summary>
  public virtual BaseClasses.Data.WhereClause CreateWhereClause_PriorityIDFilter() 
  {
    BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();

    // Create Where Clause for BugsSummarySearchArea
    if (MiscUtils.IsValueSelected(this.BugsSummarySearchArea)) {
        // Added because of the use of ...
        if (this.BugsSummarySearchArea.Text.StartsWith("...")) {
            this.BugsSummarySearchArea.Text = this.BugsSummarySearchArea.Text.Substring(3, this.BugsSummarySearchArea.Text.Length - 3);
        }
        if (this.BugsSummarySearchArea.Text.EndsWith("...")) {
            this.BugsSummarySearchArea.Text = this.BugsSummarySearchArea.Text.Substring(0, this.BugsSummarySearchArea.Text.Length - 3);
        }
        if (MiscUtils.IsValueSelected(this.BugsSummarySearchArea)) {
            BaseClasses.Data.WhereClause argGroup = new BaseClasses.Data.WhereClause();
                    

            argGroup.iOR(velnelio.Business.BaseBugsSummaryTable.Description, BaseClasses.Data.BaseFilter.ComparisonOperator.Contains, (MiscUtils.GetSelectedValue(BugsSummarySearchArea, GetFromSession(BugsSummarySearchArea))), true, false);
            argGroup.iOR(velnelio.Business.BaseBugsSummaryTable.Environment, BaseClasses.Data.BaseFilter.ComparisonOperator.Contains, (MiscUtils.GetSelectedValue(BugsSummarySearchArea, GetFromSession(BugsSummarySearchArea))), true, false);
            wc.iAND(argGroup);
        }
    }



       

    // Create Where Clause for userIDFilter
     if (MiscUtils.IsValueSelected(this.userIDFilter))
        {
            BaseClasses.Data.WhereClause userIDFilterSubClause = new BaseClasses.Data.WhereClause();
        
           
            int selectedVals = 0;
            foreach (System.Web.UI.WebControls.ListItem member in userIDFilter.Items)
            {
                if (member.Selected)
                {
                   selectedVals = selectedVals + 1;
                }
            }
            
            foreach (System.Web.UI.WebControls.ListItem item in userIDFilter.Items)
            {
                if (item.Selected)
                {
                    if (item.Value == "--ANY--" || item.Value == "--PLEASE_SELECT--")
                    {
                        //if DropDown selected 'Any' and other values remains selected, use Selected Values else use "Any" value
                        if (selectedVals > 1)
                        {
                            item.Selected = false;
                        }
                    }
                }

                if (item.Selected)
                {
                    userIDFilterSubClause.iOR(velnelio.Business.BaseBugsSummaryTable.UserId0, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, (item.Value), false, false);
                }
            }
            wc.iAND(userIDFilterSubClause);
        }
    

    return wc;
  }     
  
  /// <summary>
  /// Combines the search box and the priority filter without the user filter, with the same
  /// in-place "..." stripping and All/Please Select rule.
  /// </summary>
  public virtual BaseClasses.Data.WhereClause CreateWhereClause_userIDFilter() 
  {
    BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();

    // Create Where Clause for BugsSummarySearchArea
    if (MiscUtils.IsValueSelected(this.BugsSummarySearchArea)) {
        // Added because of the use of ...
        if (this.BugsSummarySearchArea.Text.StartsWith("...")) {
            this.BugsSummarySearchArea.Text = this.BugsSummarySearchArea.Text.Substring(3, this.BugsSummarySearchArea.Text.Length - 3);
        }
        if (this.BugsSummarySearchArea.Text.EndsWith("...")) {
            this.BugsSummarySearchArea.Text = this.BugsSummarySearchArea.Text.Substring(0, this.BugsSummarySearchArea.Text.Length - 3);
        }
        if (MiscUtils.IsValueSelected(this.BugsSummarySearchArea)) {
            BaseClasses.Data.WhereClause argGroup = new BaseClasses.Data.WhereClause();
                    

            argGroup.iOR(velnelio.Business.BaseBugsSummaryTable.Description, BaseClasses.Data.BaseFilter.ComparisonOperator.Contains, (MiscUtils.GetSelectedValue(BugsSummarySearchArea, GetFromSession(BugsSummarySearchArea))), true, false);
            argGroup.iOR(velnelio.Business.BaseBugsSummaryTable.Environment, BaseClasses.Data.BaseFilter.ComparisonOperator.Contains, (MiscUtils.GetSelectedValue(BugsSummarySearchArea, GetFromSession(BugsSummarySearchArea))), true, false);
            wc.iAND(argGroup);
        }
    }


       

    // Create Where Clause for PriorityIDFilter
     if (MiscUtils.IsValueSelected(this.PriorityIDFilter))
        {
            BaseClasses.Data.WhereClause PriorityIDFilterSubClause = new BaseClasses.Data.WhereClause();
        
           
            int selectedVals = 0;
            foreach (System.Web.UI.WebControls.ListItem member in PriorityIDFilter.Items)
            {
                if (member.Selected)
                {
                   selectedVals = selectedVals + 1;
                }
            }
            
            foreach (System.Web.UI.WebControls.ListItem item in PriorityIDFilter.Items)
            {
                if (item.Selected)
                {
                    if (item.Value == "--ANY--" || item.Value == "--PLEASE_SELECT--")
                    {
                        //if DropDown selected 'Any' and other values remains selected, use Selected Values else use "Any" value
                        if (selectedVals > 1)
                        {
                            item.Selected = false;
                        }
                    }
                }

                if (item.Selected)
                {
                    PriorityIDFilterSubClause.iOR(velnelio.Business.BaseBugsSummaryTable.PriorityID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, (item.Value), false, false);
                }
            }
            wc.iAND(PriorityIDFilterSubClause);
        }
    
     


    return wc;
  }     


  // Create Where Clause for AssignedDropDownList
  public virtual BaseClasses.Data.WhereClause CreateWhereClause_AssignedDropDownList()
  {
      // Adds no conditions; PopulateAssignedDropDownList queries with this clause, so overriding
      // it is how to narrow the Assigned list.
      BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();

      return wc;
  }

  // Create Where Clause for FixedByDropDownList
  public virtual BaseClasses.Data.WhereClause CreateWhereClause_FixedByDropDownList()
  {
      // Adds no conditions; used by PopulateFixedByDropDownList.
      BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();

      return wc;
  }

  // Create Where Clause for PriorityIDDropDownList
  public virtual BaseClasses.Data.WhereClause CreateWhereClause_PriorityIDDropDownList()
  {
      // Adds no conditions; used by PopulatePriorityIDDropDownList.
      BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();

      return wc;
  }

  // Create Where Clause for StatusIDDropDownList
  public virtual BaseClasses.Data.WhereClause CreateWhereClause_StatusIDDropDownList()
  {
      // Adds no conditions; used by PopulateStatusIDDropDownList.
      BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();

      return wc;
  }

  // Create Where Clause for TaskIDDropDownList
  public virtual BaseClasses.Data.WhereClause CreateWhereClause_TaskIDDropDownList()
  {
      // Adds no conditions; used by PopulateTaskIDDropDownList.
      BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();

      return wc;
  }

  // Create Where Clause for TestCaseIDDropDownList
  public virtual BaseClasses.Data.WhereClause CreateWhereClause_TestCaseIDDropDownList()
  {
      // Adds no conditions; used by PopulateTestCaseIDDropDownList.
      BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();

      return wc;
  }

  // Create Where Clause for UserId1DropDownList
  public virtual BaseClasses.Data.WhereClause CreateWhereClause_UserId1DropDownList()
  {
      // Adds no conditions; used by PopulateUserId1DropDownList.
      BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();

      return wc;
  }
#endregion
  
  /// <summary>
  /// Fills Assigned with up to maxItems users ordered by name, then selects selectedValue. A value
  /// that matches no item is added at the top as its own formatted item, so a record's user still
  /// shows when it lies beyond the item limit. The Please Select item is inserted last, so it
  /// always ends up first.
  /// </summary>
  protected virtual void PopulateAssignedDropDownList(string selectedValue, int maxItems)
   {
      BaseClasses.Data.WhereClause wc = this.CreateWhereClause_AssignedDropDownList();
      BaseClasses.Data.OrderBy orderBy = new BaseClasses.Data.OrderBy(false, true);
      orderBy.Add(velnelio.Business.BaseUsersTable.UserName0, BaseClasses.Data.OrderByItem.OrderDir.Asc);
      
      this.Assigned.Items.Clear();
      foreach (velnelio.Business.UsersRecord itemValue in velnelio.Business.BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems))
      {
        // Create the item and add to the list.
        string cvalue = null;
        string fvalue = null;

        if (itemValue.UserId0Specified) {
          cvalue = itemValue.UserId0.ToString();
          fvalue = itemValue.Format(velnelio.Business.BaseUsersTable.UserName0);
        }

        ListItem newItem = new ListItem(fvalue, cvalue);
        this.Assigned.Items.Add(newItem);
      }

      // Example: a value "37" not among the first 100 users is inserted with the Assigned column's
      // formatting of "37" as its text, and Please Select then goes above it.
      if (selectedValue != null && 
        selectedValue.Length > 0)
      {
        // Set the selected value.
        if (! MiscUtils.SetSelectedValue(this.Assigned, selectedValue))
        {
          // A second attempt uses the column-formatted form of the value before a new item is
          // added.
          if (! MiscUtils.SetSelectedValue(this.Assigned, velnelio.Business.BaseBugsSummaryTable.Assigned.Format(selectedValue)))
          {
            string fvalue = velnelio.Business.BaseBugsSummaryTable.Assigned.Format(selectedValue);
               ListItem newItem = new ListItem(fvalue, selectedValue);
               newItem.Selected = true;
               this.Assigned.Items.Insert(0, newItem);
          }
        }
      }
      // Add the --PLEASE_SELECT-- item.
      this.Assigned.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));
   }
   /// <summary>
   /// Same steps as PopulateAssignedDropDownList for FixedBy: users ordered by name, a missing
   /// record value inserted, and Please Select first.
   /// </summary>
   protected virtual void PopulateFixedByDropDownList(string selectedValue, int maxItems)
   {
      BaseClasses.Data.WhereClause wc = this.CreateWhereClause_FixedByDropDownList();
      BaseClasses.Data.OrderBy orderBy = new BaseClasses.Data.OrderBy(false, true);
      orderBy.Add(velnelio.Business.BaseUsersTable.UserName0, BaseClasses.Data.OrderByItem.OrderDir.Asc);
      
      this.FixedBy.Items.Clear();
      foreach (velnelio.Business.UsersRecord itemValue in velnelio.Business.BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems))
      {
        // Create the item and add to the list.
        string cvalue = null;
        string fvalue = null;

        if (itemValue.UserId0Specified) {
          cvalue = itemValue.UserId0.ToString();
          fvalue = itemValue.Format(velnelio.Business.BaseUsersTable.UserName0);
        }

        ListItem newItem = new ListItem(fvalue, cvalue);
        this.FixedBy.Items.Add(newItem);
      }

      if (selectedValue != null && 
        selectedValue.Length > 0)
      {
        // Set the selected value.
        if (! MiscUtils.SetSelectedValue(this.FixedBy, selectedValue))
        {
          if (! MiscUtils.SetSelectedValue(this.FixedBy, velnelio.Business.BaseBugsSummaryTable.FixedBy.Format(selectedValue)))
          {
            string fvalue = velnelio.Business.BaseBugsSummaryTable.FixedBy.Format(selectedValue);
               ListItem newItem = new ListItem(fvalue, selectedValue);
               newItem.Selected = true;
               this.FixedBy.Items.Insert(0, newItem);
          }
        }
      }
      // Add the --PLEASE_SELECT-- item.
      this.FixedBy.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));
   }
   /// <summary>
   /// Priority levels ordered by level name; a value matching no item is formatted through the
   /// PriorityID column.
   /// </summary>
   protected virtual void PopulatePriorityIDDropDownList(string selectedValue, int maxItems)
   {
      BaseClasses.Data.WhereClause wc = this.CreateWhereClause_PriorityIDDropDownList();
      BaseClasses.Data.OrderBy orderBy = new BaseClasses.Data.OrderBy(false, true);
      orderBy.Add(velnelio.Business.BasePriorityLevelTable.PriorityLevel, BaseClasses.Data.OrderByItem.OrderDir.Asc);
      
      this.PriorityID.Items.Clear();
      foreach (velnelio.Business.PriorityLevelRecord itemValue in velnelio.Business.BasePriorityLevelTable.GetRecords(wc, orderBy, 0, maxItems))
      {
        // Create the item and add to the list.
        string cvalue = null;
        string fvalue = null;

        if (itemValue.PriorityIDSpecified) {
          cvalue = itemValue.PriorityID.ToString();
          fvalue = itemValue.Format(velnelio.Business.BasePriorityLevelTable.PriorityLevel);
        }

        ListItem newItem = new ListItem(fvalue, cvalue);
        this.PriorityID.Items.Add(newItem);
      }

      if (selectedValue != null && 
        selectedValue.Length > 0)
      {
        // Set the selected value.
        if (! MiscUtils.SetSelectedValue(this.PriorityID, selectedValue))
        {
          if (! MiscUtils.SetSelectedValue(this.PriorityID, velnelio.Business.BaseBugsSummaryTable.PriorityID.Format(selectedValue)))
          {
            string fvalue = velnelio.Business.BaseBugsSummaryTable.PriorityID.Format(selectedValue);
               ListItem newItem = new ListItem(fvalue, selectedValue);
               newItem.Selected = true;
               this.PriorityID.Items.Insert(0, newItem);
          }
        }
      }
      // Add the --PLEASE_SELECT-- item.
      this.PriorityID.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));
   }
   /// <summary>
   /// Statuses ordered by status text; a value matching no item is formatted through the StatusID
   /// column.
   /// </summary>
   protected virtual void PopulateStatusIDDropDownList(string selectedValue, int maxItems)
   {
      BaseClasses.Data.WhereClause wc = this.CreateWhereClause_StatusIDDropDownList();
      BaseClasses.Data.OrderBy orderBy = new BaseClasses.Data.OrderBy(false, true);
      orderBy.Add(velnelio.Business.BaseStatusTable.Status, BaseClasses.Data.OrderByItem.OrderDir.Asc);
      
      this.StatusID.Items.Clear();
      foreach (velnelio.Business.StatusRecord itemValue in velnelio.Business.BaseStatusTable.GetRecords(wc, orderBy, 0, maxItems))
      {
        // Create the item and add to the list.
        string cvalue = null;
        string fvalue = null;

        if (itemValue.StatusIDSpecified) {
          cvalue = itemValue.StatusID.ToString();
          fvalue = itemValue.Format(velnelio.Business.BaseStatusTable.Status);
        }

        ListItem newItem = new ListItem(fvalue, cvalue);
        this.StatusID.Items.Add(newItem);
      }

      if (selectedValue != null && 
        selectedValue.Length > 0)
      {
        // Set the selected value.
        if (! MiscUtils.SetSelectedValue(this.StatusID, selectedValue))
        {
          if (! MiscUtils.SetSelectedValue(this.StatusID, velnelio.Business.BaseBugsSummaryTable.StatusID.Format(selectedValue)))
          {
            string fvalue = velnelio.Business.BaseBugsSummaryTable.StatusID.Format(selectedValue);
               ListItem newItem = new ListItem(fvalue, selectedValue);
               newItem.Selected = true;
               this.StatusID.Items.Insert(0, newItem);
          }
        }
      }
      // Add the --PLEASE_SELECT-- item.
      this.StatusID.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));
   }
   /// <summary>
   /// Tasks ordered by TaskID and shown by their formatted TaskID, so each item's text and value
   /// both come from the ID.
   /// </summary>
   protected virtual void PopulateTaskIDDropDownList(string selectedValue, int maxItems)
   {
      BaseClasses.Data.WhereClause wc = this.CreateWhereClause_TaskIDDropDownList();
      BaseClasses.Data.OrderBy orderBy = new BaseClasses.Data.OrderBy(false, true);
      orderBy.Add(velnelio.Business.BaseTaskTable.TaskID, BaseClasses.Data.OrderByItem.OrderDir.Asc);
      
      this.TaskID.Items.Clear();
      foreach (velnelio.Business.TaskRecord itemValue in velnelio.Business.BaseTaskTable.GetRecords(wc, orderBy, 0, maxItems))
      {
        // Create the item and add to the list.
        string cvalue = null;
        string fvalue = null;

        if (itemValue.TaskIDSpecified) {
          cvalue = itemValue.TaskID.ToString();
          fvalue = itemValue.Format(velnelio.Business.BaseTaskTable.TaskID);
        }

        ListItem newItem = new ListItem(fvalue, cvalue);
        this.TaskID.Items.Add(newItem);
      }

      if (selectedValue != null && 
        selectedValue.Length > 0)
      {
        // Set the selected value.
        if (! MiscUtils.SetSelectedValue(this.TaskID, selectedValue))
        {
          if (! MiscUtils.SetSelectedValue(this.TaskID, velnelio.Business.BaseBugsSummaryTable.TaskID.Format(selectedValue)))
          {
            string fvalue = velnelio.Business.BaseBugsSummaryTable.TaskID.Format(selectedValue);
               ListItem newItem = new ListItem(fvalue, selectedValue);
               newItem.Selected = true;
               this.TaskID.Items.Insert(0, newItem);
          }
        }
      }
      // Add the --PLEASE_SELECT-- item.
      this.TaskID.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));
   }
   /// <summary>
   /// Test cases ordered and shown by name; a value matching no item is formatted through the
   /// TestCaseID column.
   /// </summary>
   protected virtual void PopulateTestCaseIDDropDownList(string selectedValue, int maxItems)
   {
      BaseClasses.Data.WhereClause wc = this.CreateWhereClause_TestCaseIDDropDownList();
      BaseClasses.Data.OrderBy orderBy = new BaseClasses.Data.OrderBy(false, true);
      orderBy.Add(velnelio.Business.BaseTestCasesTable.TestCaseName, BaseClasses.Data.OrderByItem.OrderDir.Asc);
      
      this.TestCaseID.Items.Clear();
      foreach (velnelio.Business.TestCasesRecord itemValue in velnelio.Business.BaseTestCasesTable.GetRecords(wc, orderBy, 0, maxItems))
      {
        // Create the item and add to the list.
        string cvalue = null;
        string fvalue = null;

        if (itemValue.TestCaseIDSpecified) {
          cvalue = itemValue.TestCaseID.ToString();
          fvalue = itemValue.Format(velnelio.Business.BaseTestCasesTable.TestCaseName);
        }

        ListItem newItem = new ListItem(fvalue, cvalue);
        this.TestCaseID.Items.Add(newItem);
      }

      if (selectedValue != null && 
        selectedValue.Length > 0)
      {
        // Set the selected value.
        if (! MiscUtils.SetSelectedValue(this.TestCaseID, selectedValue))
        {
          if (! MiscUtils.SetSelectedValue(this.TestCaseID, velnelio.Business.BaseBugsSummaryTable.TestCaseID.Format(selectedValue)))
          {
            string fvalue = velnelio.Business.BaseBugsSummaryTable.TestCaseID.Format(selectedValue);
               ListItem newItem = new ListItem(fvalue, selectedValue);
               newItem.Selected = true;
               this.TestCaseID.Items.Insert(0, newItem);
          }
        }
      }
      // Add the --PLEASE_SELECT-- item.
      this.TestCaseID.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));
   }
   /// <summary>
   /// Users ordered by name for the UserId1 control; a value matching no item is formatted through
   /// the UserId0 column.
   /// </summary>
   protected virtual void PopulateUserId1DropDownList(string selectedValue, int maxItems)
   {
      BaseClasses.Data.WhereClause wc = this.CreateWhereClause_UserId1DropDownList();
      BaseClasses.Data.OrderBy orderBy = new BaseClasses.Data.OrderBy(false, true);
      orderBy.Add(velnelio.Business.BaseUsersTable.UserName0, BaseClasses.Data.OrderByItem.OrderDir.Asc);
      
      this.UserId1.Items.Clear();
      foreach (velnelio.Business.UsersRecord itemValue in velnelio.Business.BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems))
      {
        // Create the item and add to the list.
        string cvalue = null;
        string fvalue = null;

        if (itemValue.UserId0Specified) {
          cvalue = itemValue.UserId0.ToString();
          fvalue = itemValue.Format(velnelio.Business.BaseUsersTable.UserName0);
        }

        ListItem newItem = new ListItem(fvalue, cvalue);
        this.UserId1.Items.Add(newItem);
      }

      if (selectedValue != null && 
        selectedValue.Length > 0)
      {
        // Set the selected value.
        if (! MiscUtils.SetSelectedValue(this.UserId1, selectedValue))
        {
          if (! MiscUtils.SetSelectedValue(this.UserId1, velnelio.Business.BaseBugsSummaryTable.UserId0.Format(selectedValue)))
          {
            string fvalue = velnelio.Business.BaseBugsSummaryTable.UserId0.Format(selectedValue);
               ListItem newItem = new ListItem(fvalue, selectedValue);
               newItem.Selected = true;
               this.UserId1.Items.Insert(0, newItem);
          }
        }
      }
      // Add the --PLEASE_SELECT-- item.
      this.UserId1.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));
   }

  /// <summary>
  /// Empty check called by SaveData before the form is read; an override can throw to stop the
  /// save, and the calling handler shows the message and rolls back.
  /// </summary>
  public virtual void Validate()
  {
  }
  
  /// <summary>
  /// Deletes the row whose key is held in view state and does nothing for a new record; the Delete
  /// button handler checks GetRecord first and sets the flags that reload the view afterwards.
  /// </summary>
  public virtual void Delete()
  {
    if (this.IsNewRecord == true)
    {
      return;
    }

    // XmlToKey reverses the ToXmlString form that DataBind stored.
    BaseClasses.Data.KeyValue pk = BaseClasses.Data.KeyValue.XmlToKey(this.RecordUniqueId);
    velnelio.Business.BaseBugsSummaryTable.DeleteRecord(pk);
  }
  
  
   /// <summary>
   /// Runs after every postback handler, so a single reload picks up all their state changes. The
   /// reload is skipped when a handler set ErrorOnPage, which leaves the user's input on screen;
   /// any failure is shown as an alert and the transaction is always ended.
   /// </summary>
   private void Control_PreRender(object sender, EventArgs e)
  {
    // Loading data in the PreRender stage to take into account changes in the event handlers of other controls.

    try 
    {
      DbUtils.StartTransaction();
      
      
      // Reloads only on a page refresh or when a handler set DataChanged or ResetData; an ordinary
      // postback leaves the controls as they were posted.
      if (! this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
      {
        this.LoadData();
        this.DataBind();
      }

    }
    catch (Exception ex) 
    {
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally 
    {
      DbUtils.EndTransaction();
    }
  }
  
  // To customize, override this method in BugsSummaryRecordControl.
  protected override void SaveControlsToSession()
  {
    // Save filter controls to values to session.
    base.SaveControlsToSession();

    // Save control values to session.
  
    SaveToSession(this.BugsSummarySearchArea, this.BugsSummarySearchArea.Text);
  
    // Saves the search text, both filter selections, the sort order and the page index. Each
    // selected value is appended after a '$', so values 2 and 5 become "$2$5" and an empty
    // selection becomes ""; Control_Init and DataBind split on the same separator.
    string PriorityIDFilterSelectedValues = "";
    ArrayList PriorityIDFilterSelection = MiscUtils.GetSelectedValueList(this.PriorityIDFilter, null);
    if (PriorityIDFilterSelection != null) {        
        foreach (string val in PriorityIDFilterSelection) {
            PriorityIDFilterSelectedValues = PriorityIDFilterSelectedValues + "$" + val;
        }
    }
    SaveToSession(PriorityIDFilter, PriorityIDFilterSelectedValues);
  
    // Same format for the user filter.
    string userIDFilterSelectedValues = "";
    ArrayList userIDFilterSelection = MiscUtils.GetSelectedValueList(this.userIDFilter, null);
    if (userIDFilterSelection != null) {        
        foreach (string val in userIDFilterSelection) {
            userIDFilterSelectedValues = userIDFilterSelectedValues + "$" + val;
        }
    }
    SaveToSession(userIDFilter, userIDFilterSelectedValues);

    // The sort order is written only when one is set; Page_Index is always written.
    if (this.CurrentSortOrder != null)
    {
        this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
    }

    this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
    
  }

  /// <summary>
  /// Stores only the first selected value of each list through SelectedValue, plus the search text
  /// and the current page path that the auto-completion CreateWhereClause overload uses to build
  /// its keys.
  /// </summary>
  protected void SaveControlsToSession_Ajax()
  {
          
    //For use when AJAX auto-completion is used
    this.SaveToSession("BugsSummarySearchArea_Ajax", this.BugsSummarySearchArea.Text);
          
    this.SaveToSession("PriorityIDFilter_Ajax", PriorityIDFilter.SelectedValue);
          
    this.SaveToSession("userIDFilter_Ajax", userIDFilter.SelectedValue);
          
    HttpContext.Current.Session["AppRelatvieVirtualPath"] = this.Page.AppRelativeVirtualPath;
  }
  

  /// <summary>
  /// Removes the search text, filter selections and page index while keeping the sort order;
  /// Control_Init calls it right after reading them, so the saved values apply only once.
  /// </summary>
  protected override void ClearControlsFromSession()
  {
    base.ClearControlsFromSession();

    // Clear control values from the session.
  
    this.RemoveFromSession(this.BugsSummarySearchArea);
  
    this.RemoveFromSession(PriorityIDFilter);
  
    this.RemoveFromSession(userIDFilter);

    this.RemoveFromSession(this, "Page_Index");
  }
  
    /// <summary>
    /// Restores what SaveViewState wrote, after base.LoadViewState has filled ViewState. Empty
    /// IsNewRecord or CheckSum strings leave those fields as they are, and a missing sort order
    /// falls back to OrderBy(true, true), replacing what Control_Init read from session.
    /// </summary>
    protected override void LoadViewState(object savedState)
  {
    base.LoadViewState(savedState);

    string isNewRecord = (string)this.ViewState["IsNewRecord"];
    if (isNewRecord != null && isNewRecord.Length > 0)
    {
      this.IsNewRecord = Boolean.Parse(isNewRecord);
    }
    string myCheckSum = (string)this.ViewState["CheckSum"];
    if (myCheckSum != null && myCheckSum.Length > 0)
    {
      this.CheckSum = myCheckSum;
    }
        string pageIndex = (string)this.ViewState["Page_Index"];
        if (pageIndex != null) {
        // Parses back the string that SaveViewState wrote from PageIndex.ToString().
        this.PageIndex = Int32.Parse(pageIndex);
    }

    string currentSortOrder = (string)ViewState["BugsSummaryRecordControl_OrderBy"];
    if (currentSortOrder != null && currentSortOrder.Length > 0)
    {
      this.CurrentSortOrder = OrderBy.FromXmlString(currentSortOrder);
    }
    else
    {
        this.CurrentSortOrder = new OrderBy(true, true);
    }
  }

  /// <summary>
  /// Writes the fields into ViewState before calling base.SaveViewState, which is what serializes
  /// ViewState; values written after that call would not be kept.
  /// </summary>
  protected override object SaveViewState()
  {
    ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
    
        ViewState["CheckSum"] = this.CheckSum;
        
        ViewState["Page_Index"] = this.PageIndex.ToString();
    
    if (this.CurrentSortOrder != null)
    {
      this.ViewState["BugsSummaryRecordControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
    }
    
    return (base.SaveViewState());
  }
  
  
  
  /// <summary>
  /// Skips the save when Page.IsPageRefresh is true, so the paging and save handlers never save on
  /// a refreshed request.
  /// </summary>
  public virtual void SaveDataOnPage()
  {
    if (this.Page.IsPageRefresh == false)
    {
      this.SaveData();
    }
  }

  /// <summary>
  /// Saves the shown record first so edits are kept when paging, then moves to index 0. A failed
  /// save rolls back, sets ErrorOnPage and leaves PageIndex unchanged, because the index is only
  /// set after the save succeeds.
  /// </summary>
  public virtual  void BugsSummaryPagination_FirstPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    try 
    {
      DbUtils.StartTransaction();

      this.SaveDataOnPage(); 
      
      this.PageIndex = 0; 
     
      this.DataChanged = true; 
      
      this.Page.CommitTransaction(sender);
    }
    catch (Exception ex) 
    {
      this.Page.RollBackTransaction(sender);
      
      this.Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally 
    {
      DbUtils.EndTransaction();      
    }
  }
  /// <summary>
  /// Sets DisplayLastPage instead of an index because the match count is only known once LoadData
  /// runs in PreRender.
  /// </summary>
  public virtual  void BugsSummaryPagination_LastPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    try 
    {
      DbUtils.StartTransaction();

      this.SaveDataOnPage(); 
      
      this.DisplayLastPage = true; 
     
      this.DataChanged = true; 
      
      this.Page.CommitTransaction(sender);
    }
    catch (Exception ex) 
    {
      this.Page.RollBackTransaction(sender);
      
      this.Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally 
    {
      DbUtils.EndTransaction();      
    }
  }
  /// <summary>
  /// May step past the last record; LoadData clamps the index, so Next on the last record stays
  /// there.
  /// </summary>
  public virtual  void BugsSummaryPagination_NextPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    try 
    {
      DbUtils.StartTransaction();

      this.SaveDataOnPage(); 
      
      this.PageIndex += 1; 
     
      this.DataChanged = true; 
      
      this.Page.CommitTransaction(sender);
    }
    catch (Exception ex) 
    {
      this.Page.RollBackTransaction(sender);
      
      this.Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally 
    {
      DbUtils.EndTransaction();      
    }
  }
  /// <summary>
  /// Jumps to the 1-based page number typed into the pager, so "3" gives PageIndex 2. Saving is
  /// skipped when no record key is held, and text that is not a number makes Convert.ToInt32 throw,
  /// which ends up as an alert.
  /// </summary>
  public virtual  void BugsSummaryPagination_PageSizeButton_Click(object sender, EventArgs args)
  {
    try 
    {
      DbUtils.StartTransaction();

      if (this.RecordUniqueId != null)
      {
        this.SaveDataOnPage(); 
      }
      
      this.DataChanged = true;
      this.PageIndex = Convert.ToInt32(BugsSummaryPagination.CurrentPage.Text) - 1; 
     
      this.Page.CommitTransaction(sender);
    }
    catch (Exception ex) 
    {
      this.Page.RollBackTransaction(sender);
      
      this.Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally 
    {
      DbUtils.EndTransaction();      
    }
  }
  /// <summary>
  /// Steps back only when above index 0; at the first record the save still runs but this handler
  /// does not set DataChanged itself.
  /// </summary>
  public virtual  void BugsSummaryPagination_PreviousPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    try 
    {
      DbUtils.StartTransaction();

      this.SaveDataOnPage();

      if (this.PageIndex > 0){
      this.PageIndex -= 1; 
     
      this.DataChanged = true; 
      }
      
      this.Page.CommitTransaction(sender);
    }
    catch (Exception ex) 
    {
      this.Page.RollBackTransaction(sender);
      
      this.Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally 
    {
      DbUtils.EndTransaction();
      }
  }
    /// <summary>
    /// Any change of the priority filter selection makes PreRender reload with the new where
    /// clause.
    /// </summary>
    protected virtual void PriorityIDFilter_SelectedIndexChanged(object sender, EventArgs args)
  {
    this.DataChanged = true;
  }
  
    /// <summary>
    /// Any change of the user filter selection makes PreRender reload with the new where clause.
    /// </summary>
    protected virtual void userIDFilter_SelectedIndexChanged(object sender, EventArgs args)
  {
    this.DataChanged = true;
  }
  
  /// <summary>
  /// Server-side path of the add-user link: the URL passes through this control's and the page's
  /// ModifyRedirectUrl, then the browser is redirected with ShouldSaveControlsToSession set. If
  /// building the URL fails, the error is shown and no redirect happens.
  /// </summary>
  public virtual  void AssignedAddRecordLink_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    string url = "../Users/AddUsersPage.aspx";
    bool bRedirect = true;
    // The urlDialog is used to pass back the dialog window in popup situations
    string urlDialog = null;
    
      
    try 
    {
      DbUtils.StartTransaction();
      
      // This URL has no '{' placeholder, so it goes through even when no record is shown.
      url = this.ModifyRedirectUrl(url, "", false);
      url = this.Page.ModifyRedirectUrl(url, "", false);

      this.Page.CommitTransaction(sender);
    }
    catch (Exception ex) 
    {
      this.Page.RollBackTransaction(sender);
      
      bRedirect = false;
      this.Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally 
    {
      DbUtils.EndTransaction();
    }
    
    // The redirect sits outside the try block, so it happens only after the transaction has been
    // committed and ended.
    if (bRedirect) 
    {
      this.Page.ShouldSaveControlsToSession = true;
      this.Page.Response.Redirect(url);
    }
    else 
    {
      if (urlDialog != null  && bRedirect == false)
      {
        this.Page.ShouldSaveControlsToSession = true;
        this.Page.CloseWindow(true);
      }
    }
    
  }
  /// <summary>
  /// The "{PK}" placeholder needs a record, so ModifyRedirectUrl throws the localized no-record
  /// error when none is selected and no redirect happens; otherwise the add page opens with the
  /// current row's key so it can start from a copy.
  /// </summary>
  public virtual  void BugsSummaryCopyButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    string url = "../BugsSummary/AddBugsSummaryPage.aspx?BugsSummary={PK}";
    bool bRedirect = true;
    // The urlDialog is used to pass back the dialog window in popup situations
    string urlDialog = null;
    
      
    try 
    {
      DbUtils.StartTransaction();
      
      url = this.ModifyRedirectUrl(url, "", false);
      url = this.Page.ModifyRedirectUrl(url, "", false);

      this.Page.CommitTransaction(sender);
    }
    catch (Exception ex) 
    {
      this.Page.RollBackTransaction(sender);
      
      bRedirect = false;
      this.Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally 
    {
      DbUtils.EndTransaction();
    }
    
    if (bRedirect) 
    {
      this.Page.ShouldSaveControlsToSession = true;
      this.Page.Response.Redirect(url);
    }
    else 
    {
      if (urlDialog != null  && bRedirect == false)
      {
        this.Page.ShouldSaveControlsToSession = true;
        this.Page.CloseWindow(true);
      }
    }
    
  }
  /// <summary>
  /// Deletes the shown record unless the request is a page refresh, then sets DataChanged and
  /// ResetData so PreRender shows whichever row now sits at PageIndex. With no record selected it
  /// throws the localized no-record error, which is shown as an alert.
  /// </summary>
  public virtual  void BugsSummaryDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    try 
    {
      DbUtils.StartTransaction();

      if (! this.Page.IsPageRefresh)
      {
        
        if (this.GetRecord() == null)
        {
          throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "velnelio"));
        }
        this.Delete();

        this.DataChanged = true;
        this.ResetData = true;
      }
      
      this.Page.CommitTransaction(sender);
    }
    catch (Exception ex) 
    {
      this.Page.RollBackTransaction(sender);
      
      this.Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally 
    {
      DbUtils.EndTransaction();
    }

                            
  }
  /// <summary>
  /// Redirects to the empty add page; the URL has no placeholder, so it works even when no record
  /// is shown.
  /// </summary>
  public virtual  void BugsSummaryNewButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    string url = "../BugsSummary/AddBugsSummaryPage.aspx";
    bool bRedirect = true;
    // The urlDialog is used to pass back the dialog window in popup situations
    string urlDialog = null;
    
      
    try 
    {
      DbUtils.StartTransaction();
      
      url = this.ModifyRedirectUrl(url, "", false);
      url = this.Page.ModifyRedirectUrl(url, "", false);

      this.Page.CommitTransaction(sender);
    }
    catch (Exception ex) 
    {
      this.Page.RollBackTransaction(sender);
      
      bRedirect = false;
      this.Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally 
    {
      DbUtils.EndTransaction();
    }
    
    if (bRedirect) 
    {
      this.Page.ShouldSaveControlsToSession = true;
      this.Page.Response.Redirect(url);
    }
    else 
    {
      if (urlDialog != null  && bRedirect == false)
      {
        this.Page.ShouldSaveControlsToSession = true;
        this.Page.CloseWindow(true);
      }
    }
    
  }
  /// <summary>
  /// Sets ResetData on the control found on the page under the ID "BugsSummaryRecordControl", which
  /// makes that control reload and rebind in PreRender, replacing any unsaved edits on screen.
  /// </summary>
  public virtual  void BugsSummaryRefreshButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    try 
    {
      DbUtils.StartTransaction();

      ((BugsSummaryRecordControl)this.Page.FindControlRecursively("BugsSummaryRecordControl")).ResetData = true;
      
      this.Page.CommitTransaction(sender);
    }
    catch (Exception ex) 
    {
      this.Page.RollBackTransaction(sender);
      
      this.Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally 
    {
      DbUtils.EndTransaction();
    }

                  
  }
  /// <summary>
  /// Clears both filter selections and the search text and forgets the record key, then lets
  /// PreRender reload with the cleared filters. The sort order and PageIndex are left as they are.
  /// </summary>
  public virtual  void BugsSummaryResetButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    try 
    {
      DbUtils.StartTransaction();

      //Filter Panel Area controls
      
      this.PriorityIDFilter.ClearSelection();
      
      this.userIDFilter.ClearSelection();
      
      this.BugsSummarySearchArea.Text = "";
      this.RecordUniqueId = null;
      this.DataChanged = true;
      
      this.Page.CommitTransaction(sender);
    }
    catch (Exception ex) 
    {
      this.Page.RollBackTransaction(sender);
      
      this.Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally 
    {
      DbUtils.EndTransaction();
    }

                      
  }
  /// <summary>
  /// Saves through SaveDataOnPage; a checksum conflict or save error rolls back, shows the message
  /// and sets ErrorOnPage, which keeps PreRender from overwriting the user's input.
  /// </summary>
  public virtual  void BugsSummarySaveButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    try 
    {
      DbUtils.StartTransaction();

      this.SaveDataOnPage(); 
      
      this.Page.CommitTransaction(sender);
    }
    catch (Exception ex) 
    {
      this.Page.RollBackTransaction(sender);
      
    this.Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally 
    {
      DbUtils.EndTransaction();
    }

                  
  }
  /// <summary>
  /// Same redirect flow as AssignedAddRecordLink_Click, to the add-user page.
  /// </summary>
  public virtual  void FixedByAddRecordLink_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    string url = "../Users/AddUsersPage.aspx";
    bool bRedirect = true;
    // The urlDialog is used to pass back the dialog window in popup situations
    string urlDialog = null;
    
      
    try 
    {
      DbUtils.StartTransaction();
      
      url = this.ModifyRedirectUrl(url, "", false);
      url = this.Page.ModifyRedirectUrl(url, "", false);

      this.Page.CommitTransaction(sender);
    }
    catch (Exception ex) 
    {
      this.Page.RollBackTransaction(sender);
      
      bRedirect = false;
      this.Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally 
    {
      DbUtils.EndTransaction();
    }
    
    if (bRedirect) 
    {
      this.Page.ShouldSaveControlsToSession = true;
      this.Page.Response.Redirect(url);
    }
    else 
    {
      if (urlDialog != null  && bRedirect == false)
      {
        this.Page.ShouldSaveControlsToSession = true;
        this.Page.CloseWindow(true);
      }
    }
    
  }
  /// <summary>
  /// Same redirect flow, to the add priority level page.
  /// </summary>
  public virtual  void PriorityIDAddRecordLink_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    string url = "../PriorityLevel/AddPriorityLevelPage.aspx";
    bool bRedirect = true;
    // The urlDialog is used to pass back the dialog window in popup situations
    string urlDialog = null;
    
      
    try 
    {
      DbUtils.StartTransaction();
      
      url = this.ModifyRedirectUrl(url, "", false);
      url = this.Page.ModifyRedirectUrl(url, "", false);

      this.Page.CommitTransaction(sender);
    }
    catch (Exception ex) 
    {
      this.Page.RollBackTransaction(sender);
      
      bRedirect = false;
      this.Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally 
    {
      DbUtils.EndTransaction();
    }
    
    if (bRedirect) 
    {
      this.Page.ShouldSaveControlsToSession = true;
      this.Page.Response.Redirect(url);
    }
    else 
    {
      if (urlDialog != null  && bRedirect == false)
      {
        this.Page.ShouldSaveControlsToSession = true;
        this.Page.CloseWindow(true);
      }
    }
    
  }
  /// <summary>
  /// Same redirect flow, to the add status page.
  /// </summary>
  public virtual  void StatusIDAddRecordLink_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    string url = "../Status/AddStatusPage.aspx";
    bool bRedirect = true;
    // The urlDialog is used to pass back the dialog window in popup situations
    string urlDialog = null;
    
      
    try 
    {
      DbUtils.StartTransaction();
      
      url = this.ModifyRedirectUrl(url, "", false);
      url = this.Page.ModifyRedirectUrl(url, "", false);

      this.Page.CommitTransaction(sender);
    }
    catch (Exception ex) 
    {
      this.Page.RollBackTransaction(sender);
      
      bRedirect = false;
      this.Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally 
    {
      DbUtils.EndTransaction();
    }
    
    if (bRedirect) 
    {
      this.Page.ShouldSaveControlsToSession = true;
      this.Page.Response.Redirect(url);
    }
    else 
    {
      if (urlDialog != null  && bRedirect == false)
      {
        this.Page.ShouldSaveControlsToSession = true;
        this.Page.CloseWindow(true);
      }
    }
    
  }
  /// <summary>
  /// Same redirect flow, to the add task page.
  /// </summary>
  public virtual  void TaskIDAddRecordLink_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    string url = "../Task/AddTaskPage.aspx";
    bool bRedirect = true;
    // The urlDialog is used to pass back the dialog window in popup situations
    string urlDialog = null;
    
      
    try 
    {
      DbUtils.StartTransaction();
      
      url = this.ModifyRedirectUrl(url, "", false);
      url = this.Page.ModifyRedirectUrl(url, "", false);

      this.Page.CommitTransaction(sender);
    }
    catch (Exception ex) 
    {
      this.Page.RollBackTransaction(sender);
      
      bRedirect = false;
      this.Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally 
    {
      DbUtils.EndTransaction();
    }
    
    if (bRedirect) 
    {
      this.Page.ShouldSaveControlsToSession = true;
      this.Page.Response.Redirect(url);
    }
    else 
    {
      if (urlDialog != null  && bRedirect == false)
      {
        this.Page.ShouldSaveControlsToSession = true;
        this.Page.CloseWindow(true);
      }
    }
    
  }
  /// <summary>
  /// Same redirect flow, to the add test case page.
  /// </summary>
  public virtual  void TestCaseIDAddRecordLink_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    string url = "../TestCases/AddTestCasesPage.aspx";
    bool bRedirect = true;
    // The urlDialog is used to pass back the dialog window in popup situations
    string urlDialog = null;
    
      
    try 
    {
      DbUtils.StartTransaction();
      
      url = this.ModifyRedirectUrl(url, "", false);
      url = this.Page.ModifyRedirectUrl(url, "", false);

      this.Page.CommitTransaction(sender);
    }
    catch (Exception ex) 
    {
      this.Page.RollBackTransaction(sender);
      
      bRedirect = false;
      this.Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally 
    {
      DbUtils.EndTransaction();
    }
    
    if (bRedirect) 
    {
      this.Page.ShouldSaveControlsToSession = true;
      this.Page.Response.Redirect(url);
    }
    else 
    {
      if (urlDialog != null  && bRedirect == false)
      {
        this.Page.ShouldSaveControlsToSession = true;
        this.Page.CloseWindow(true);
      }
    }
    
  }
  /// <summary>
  /// Same redirect flow, to the add-user page.
  /// </summary>
  public virtual  void UserId1AddRecordLink_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    string url = "../Users/AddUsersPage.aspx";
    bool bRedirect = true;
    // The urlDialog is used to pass back the dialog window in popup situations
    string urlDialog = null;
    
      
    try 
    {
      DbUtils.StartTransaction();
      
      url = this.ModifyRedirectUrl(url, "", false);
      url = this.Page.ModifyRedirectUrl(url, "", false);

      this.Page.CommitTransaction(sender);
    }
    catch (Exception ex) 
    {
      this.Page.RollBackTransaction(sender);
      
      bRedirect = false;
      this.Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally 
    {
      DbUtils.EndTransaction();
    }
    
    if (bRedirect) 
    {
      this.Page.ShouldSaveControlsToSession = true;
      this.Page.Response.Redirect(url);
    }
    else 
    {
      if (urlDialog != null  && bRedirect == false)
      {
        this.Page.ShouldSaveControlsToSession = true;
        this.Page.CloseWindow(true);
      }
    }
    
  }
  /// <summary>
  /// Only marks the data as changed; PreRender's LoadData then builds the where clause from the
  /// current filter values.
  /// </summary>
  public virtual  void BugsSummaryFilterButton_Click(object sender, EventArgs args)
  {
    try 
    {
      DbUtils.StartTransaction();


      this.DataChanged = true; 
      
      this.Page.CommitTransaction(sender);
    }
    catch (Exception ex) 
    {
      this.Page.RollBackTransaction(sender);
      
      this.Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally 
    {
      DbUtils.EndTransaction();
    }

   
  }
  /// <summary>
  /// Same as the Filter button: PreRender's LoadData picks up the search box text when it rebuilds
  /// the where clause.
  /// </summary>
  public virtual void BugsSummarySearchButton_Click(object sender, EventArgs args)
  {
    try 
    {
      DbUtils.StartTransaction();

        this.DataChanged = true; 
	  
      this.Page.CommitTransaction(sender);
    }
    catch (Exception ex) 
    {
      this.Page.RollBackTransaction(sender);
      
      this.Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally 
    {
      DbUtils.EndTransaction();
    }

  

  }
  
  /// <summary>
  /// Reselects the value posted for Assigned; if no item has it, an item formatted through the
  /// Assigned column is added at the top and selected. The list is not cleared here, so its Please
  /// Select item stays in place.
  /// </summary>
  protected virtual void Assigned_SelectedIndexChanged(object sender, EventArgs args)
  {
    string selectedValue = MiscUtils.GetValueSelectedPageRequest(this.Assigned);
    if (selectedValue != null && 
        selectedValue.Length > 0)
    {
      // Set the selected value.
      if (! MiscUtils.SetSelectedValue(this.Assigned, selectedValue))
      {
        if (! MiscUtils.SetSelectedValue(this.Assigned, velnelio.Business.BaseBugsSummaryTable.Assigned.Format(selectedValue)))
        {
          string fvalue = velnelio.Business.BaseBugsSummaryTable.Assigned.Format(selectedValue);
            ListItem newItem = new ListItem(fvalue, selectedValue);
            newItem.Selected = true;
            this.Assigned.Items.Insert(0, newItem);
        }
      }
    }
  }
  /// <summary>
  /// Same reselect for FixedBy, formatting a missing value through the FixedBy column.
  /// </summary>
  protected virtual void FixedBy_SelectedIndexChanged(object sender, EventArgs args)
  {
    string selectedValue = MiscUtils.GetValueSelectedPageRequest(this.FixedBy);
    if (selectedValue != null && 
        selectedValue.Length > 0)
    {
      // Set the selected value.
      if (! MiscUtils.SetSelectedValue(this.FixedBy, selectedValue))
      {
        if (! MiscUtils.SetSelectedValue(this.FixedBy, velnelio.Business.BaseBugsSummaryTable.FixedBy.Format(selectedValue)))
        {
          string fvalue = velnelio.Business.BaseBugsSummaryTable.FixedBy.Format(selectedValue);
            ListItem newItem = new ListItem(fvalue, selectedValue);
            newItem.Selected = true;
            this.FixedBy.Items.Insert(0, newItem);
        }
      }
    }
  }
  /// <summary>
  /// Same reselect for PriorityID, formatting a missing value through the PriorityID column.
  /// </summary>
  protected virtual void PriorityID_SelectedIndexChanged(object sender, EventArgs args)
  {
    string selectedValue = MiscUtils.GetValueSelectedPageRequest(this.PriorityID);
    if (selectedValue != null && 
        selectedValue.Length > 0)
    {
      // Set the selected value.
      if (! MiscUtils.SetSelectedValue(this.PriorityID, selectedValue))
      {
        if (! MiscUtils.SetSelectedValue(this.PriorityID, velnelio.Business.BaseBugsSummaryTable.PriorityID.Format(selectedValue)))
        {
          string fvalue = velnelio.Business.BaseBugsSummaryTable.PriorityID.Format(selectedValue);
            ListItem newItem = new ListItem(fvalue, selectedValue);
            newItem.Selected = true;
            this.PriorityID.Items.Insert(0, newItem);
        }
      }
    }
  }
  /// <summary>
  /// Same reselect for StatusID, formatting a missing value through the StatusID column.
  /// </summary>
  protected virtual void StatusID_SelectedIndexChanged(object sender, EventArgs args)
  {
    string selectedValue = MiscUtils.GetValueSelectedPageRequest(this.StatusID);
    if (selectedValue != null && 
        selectedValue.Length > 0)
    {
      // Set the selected value.
      if (! MiscUtils.SetSelectedValue(this.StatusID, selectedValue))
      {
        if (! MiscUtils.SetSelectedValue(this.StatusID, velnelio.Business.BaseBugsSummaryTable.StatusID.Format(selectedValue)))
        {
          string fvalue = velnelio.Business.BaseBugsSummaryTable.StatusID.Format(selectedValue);
            ListItem newItem = new ListItem(fvalue, selectedValue);
            newItem.Selected = true;
            this.StatusID.Items.Insert(0, newItem);
        }
      }
    }
  }
  /// <summary>
  /// Same reselect for TaskID, formatting a missing value through the TaskID column.
  /// </summary>
  protected virtual void TaskID_SelectedIndexChanged(object sender, EventArgs args)
  {
    string selectedValue = MiscUtils.GetValueSelectedPageRequest(this.TaskID);
    if (selectedValue != null && 
        selectedValue.Length > 0)
    {
      // Set the selected value.
      if (! MiscUtils.SetSelectedValue(this.TaskID, selectedValue))
      {
        if (! MiscUtils.SetSelectedValue(this.TaskID, velnelio.Business.BaseBugsSummaryTable.TaskID.Format(selectedValue)))
        {
          string fvalue = velnelio.Business.BaseBugsSummaryTable.TaskID.Format(selectedValue);
            ListItem newItem = new ListItem(fvalue, selectedValue);
            newItem.Selected = true;
            this.TaskID.Items.Insert(0, newItem);
        }
      }
    }
  }
  /// <summary>
  /// Same reselect for TestCaseID, formatting a missing value through the TestCaseID column.
  /// </summary>
  protected virtual void TestCaseID_SelectedIndexChanged(object sender, EventArgs args)
  {
    string selectedValue = MiscUtils.GetValueSelectedPageRequest(this.TestCaseID);
    if (selectedValue != null && 
        selectedValue.Length > 0)
    {
      // Set the selected value.
      if (! MiscUtils.SetSelectedValue(this.TestCaseID, selectedValue))
      {
        if (! MiscUtils.SetSelectedValue(this.TestCaseID, velnelio.Business.BaseBugsSummaryTable.TestCaseID.Format(selectedValue)))
        {
          string fvalue = velnelio.Business.BaseBugsSummaryTable.TestCaseID.Format(selectedValue);
            ListItem newItem = new ListItem(fvalue, selectedValue);
            newItem.Selected = true;
            this.TestCaseID.Items.Insert(0, newItem);
        }
      }
    }
  }
  /// <summary>
  /// Same reselect for UserId1, formatting a missing value through the UserId0 column.
  /// </summary>
  protected virtual void UserId1_SelectedIndexChanged(object sender, EventArgs args)
  {
    string selectedValue = MiscUtils.GetValueSelectedPageRequest(this.UserId1);
    if (selectedValue != null && 
        selectedValue.Length > 0)
    {
      // Set the selected value.
      if (! MiscUtils.SetSelectedValue(this.UserId1, selectedValue))
      {
        if (! MiscUtils.SetSelectedValue(this.UserId1, velnelio.Business.BaseBugsSummaryTable.UserId0.Format(selectedValue)))
        {
          string fvalue = velnelio.Business.BaseBugsSummaryTable.UserId0.Format(selectedValue);
            ListItem newItem = new ListItem(fvalue, selectedValue);
            newItem.Selected = true;
            this.UserId1.Items.Insert(0, newItem);
        }
      }
    }
  }
  
#endregion
}

#endregion

}
