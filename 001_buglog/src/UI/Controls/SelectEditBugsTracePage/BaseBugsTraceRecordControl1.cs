/*
 * Edits BugsTrace rows one record at a time, choosing the rows with two multi-select user filters
 * (assigned-to and fixed-by) and showing the current row's fields in text boxes and drop-down
 * lists. Control_Init wires every event and restores filter selections, sort order and page index
 * from session. Button and list handlers only set flags (DataChanged, ResetData, PageIndex,
 * DisplayLastPage) inside a transaction. Control_PreRender then runs LoadData and DataBind, which
 * rebuild the filter clause, count the matches and bind the record at PageIndex. SaveData reloads
 * that record, rejects the save if its checksum moved, copies the UI values back and saves. State
 * lives in ViewState (IsNewRecord, CheckSum, Page_Index, sort order, RecordUniqueId) and in
 * session (filter selections as '$'-joined strings).
 */
#region Using directives

using System;
using System.Collections;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

using buglog.Business;
using buglog.Data;
using buglog.UI;
using buglog.UI.Controls;

#endregion

namespace buglog.UI.Controls.SelectEditBugsTracePage
{
#region "Class BaseBugsTraceRecordControl1"

public class BaseBugsTraceRecordControl1 
                : BaseApplicationRecordControl
{
        
#region "Constructor"

  /// <summary>
  /// Three lifecycle hooks split the work. Init wires handlers and restores session state, Load
  /// stores the type-ahead filter values, and PreRender loads and binds data after every click
  /// handler has set its flags.
  /// </summary>
  public BaseBugsTraceRecordControl1()
  {
    this.Init += new EventHandler(Control_Init);
    this.Load += new EventHandler(Control_Load);
        this.PreRender += new EventHandler(Control_PreRender);
  }
#endregion
#region "Event Handlers"

  protected virtual void Control_Init(Object sender, System.EventArgs e)
  {
      // Each pagination handler only moves PageIndex or sets DisplayLastPage and DataChanged. The
      // matching record is fetched later, in Control_PreRender.
      BugsTracePagination1.FirstPage.Click += new System.Web.UI.ImageClickEventHandler(BugsTracePagination1_FirstPage_Click);
    BugsTracePagination1.LastPage.Click += new System.Web.UI.ImageClickEventHandler(BugsTracePagination1_LastPage_Click);
    BugsTracePagination1.NextPage.Click += new System.Web.UI.ImageClickEventHandler(BugsTracePagination1_NextPage_Click);
    BugsTracePagination1.PageSizeButton.Click += new System.EventHandler(BugsTracePagination1_PageSizeButton_Click);
    BugsTracePagination1.PreviousPage.Click += new System.Web.UI.ImageClickEventHandler(BugsTracePagination1_PreviousPage_Click);
    AssignedToFilter1.SelectedIndexChanged += new System.EventHandler(AssignedToFilter1_SelectedIndexChanged);
    FixedByFilter1.SelectedIndexChanged += new System.EventHandler(FixedByFilter1_SelectedIndexChanged);

    // Restore the filter selections saved in the session.
    if (!this.Page.IsPostBack && this.InSession(this.AssignedToFilter1))
    {
        // The stored string comes from SaveControlsToSession, which puts '$' before every value.
        // Selected ids 3 and 7 are stored as "$3$7", which splits into "", "3" and "7".
        string AssignedToFilter1SelectedItems = this.GetFromSession(this.AssignedToFilter1);
        if (AssignedToFilter1SelectedItems != null)
        {
            char[] split = new char[]{'$'};
            string[] items = AssignedToFilter1SelectedItems.Split(split);
            int index = 0;
            foreach (string item in items)
            {
                // Only a leading empty piece is skipped. In "$3$7" the first "" is dropped and "3"
                // and "7" are added. A stored "" (nothing selected) splits into a single "" and
                // adds nothing.
                if (index != 0 || !item.Equals(""))
                {
                    // Each added item uses the raw value as its text too.
                    // PopulateAssignedToFilter1 clears and refills the list during DataBind, so
                    // these items only carry the selection until then.
                    this.AssignedToFilter1.Items.Add(item);
                    this.AssignedToFilter1.Items.FindByValue(item).Selected = true;
                }
                index++;
            }
            // Marks every item in the list as selected, including any items that were already
            // there before the restore.
            foreach (ListItem listItem in this.AssignedToFilter1.Items)
            {
                listItem.Selected = true;
            }
        }
    }
    // Same restore as for AssignedToFilter1, applied to the fixed-by filter's '$'-joined session
    // value.
    if (!this.Page.IsPostBack && this.InSession(this.FixedByFilter1))
    {
        string FixedByFilter1SelectedItems = this.GetFromSession(this.FixedByFilter1);
        if (FixedByFilter1SelectedItems != null)
        {
            char[] split = new char[]{'$'};
            string[] items = FixedByFilter1SelectedItems.Split(split);
            int index = 0;
            foreach (string item in items)
            {
                if (index != 0 || !item.Equals(""))
                {
                    this.FixedByFilter1.Items.Add(item);
                    this.FixedByFilter1.Items.FindByValue(item).Selected = true;
                }
                index++;
            }
            foreach (ListItem listItem in this.FixedByFilter1.Items)
            {
                listItem.Selected = true;
            }
        }
    }

      // Adds the target drop-down's UniqueID and the DFKA argument to the RedirectUrl attribute.
      // The onClick script opens that url in a new window and returns false, which cancels the
      // image button's postback in the browser.
      AssignedTo1AddRecordLink.Attributes["RedirectUrl"] = AssignedTo1AddRecordLink.Attributes["RedirectUrl"] + "?Target=" + this.AssignedTo1.UniqueID + "&DFKA=" + "LastName";
      AssignedTo1AddRecordLink.Attributes["onClick"] = "window.open('" + AssignedTo1AddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
      AssignedTo1AddRecordLink.Click +=   new System.Web.UI.ImageClickEventHandler(AssignedTo1AddRecordLink_Click);
    
    // The copy, delete, new, refresh, reset and save buttons run their work inside a DbUtils
    // transaction. Errors surface as a script alert rather than an exception page.
    BugsTraceCopyButton1.Click +=   new System.Web.UI.ImageClickEventHandler(BugsTraceCopyButton1_Click);
    BugsTraceDeleteButton1.Click +=   new System.Web.UI.ImageClickEventHandler(BugsTraceDeleteButton1_Click);
    
    BugsTraceNewButton1.Click +=   new System.Web.UI.ImageClickEventHandler(BugsTraceNewButton1_Click);
    
    BugsTraceRefreshButton1.Click +=   new System.Web.UI.ImageClickEventHandler(BugsTraceRefreshButton1_Click);
    BugsTraceResetButton1.Click +=   new System.Web.UI.ImageClickEventHandler(BugsTraceResetButton1_Click);
    
    BugsTraceSaveButton1.Click +=   new System.Web.UI.ImageClickEventHandler(BugsTraceSaveButton1_Click);
    Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "BugsTraceSaveButton1"), MiscUtils.GetParentControlObject(this ,"BugsTraceRecordControl1UpdatePanel"));

 
    // Same popup wiring as for AssignedTo1, here aimed at the FixedBy1 drop-down.
    // UserId2AddRecordLink below gets the same treatment.
    FixedBy1AddRecordLink.Attributes["RedirectUrl"] = FixedBy1AddRecordLink.Attributes["RedirectUrl"] + "?Target=" + this.FixedBy1.UniqueID + "&DFKA=" + "LastName";
      FixedBy1AddRecordLink.Attributes["onClick"] = "window.open('" + FixedBy1AddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
      FixedBy1AddRecordLink.Click +=   new System.Web.UI.ImageClickEventHandler(FixedBy1AddRecordLink_Click);
    UserId2AddRecordLink.Attributes["RedirectUrl"] = UserId2AddRecordLink.Attributes["RedirectUrl"] + "?Target=" + this.UserId2.UniqueID + "&DFKA=" + "LastName";
      UserId2AddRecordLink.Attributes["onClick"] = "window.open('" + UserId2AddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
      UserId2AddRecordLink.Click +=   new System.Web.UI.ImageClickEventHandler(UserId2AddRecordLink_Click);
    

    // The filter button exposes its clickable control through the Button member of IThemeButton.
    // Its handler only sets DataChanged, so the query is rebuilt from the list selections in
    // PreRender.
    BugsTraceFilterButton1.Button.Click += new System.EventHandler(BugsTraceFilterButton1_Click);
    
    // Each edit drop-down re-applies its posted value when the selection changes; see
    // AssignedTo1_SelectedIndexChanged.
    AssignedTo1.SelectedIndexChanged += new System.EventHandler(AssignedTo1_SelectedIndexChanged);
    FixedBy1.SelectedIndexChanged += new System.EventHandler(FixedBy1_SelectedIndexChanged);
    Priority1.SelectedIndexChanged += new System.EventHandler(Priority1_SelectedIndexChanged);
    Status1.SelectedIndexChanged += new System.EventHandler(Status1_SelectedIndexChanged);
    UserId2.SelectedIndexChanged += new System.EventHandler(UserId2_SelectedIndexChanged);
    // Read the sort order from the session state
    if (this.InSession(this, "Order_By"))
            this.CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
          else
            this.CurrentSortOrder = new OrderBy(true, true);
    // Defaults to "0" when nothing is stored. A non-numeric stored value makes Convert.ToInt32
    // throw. On postback, LoadViewState runs after Init and replaces PageIndex and
    // CurrentSortOrder with the ViewState copies.
    this.PageIndex = Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));
   // Runs after the reads above, so the saved filters and Page_Index are used once. This override
   // removes the two filter entries and Page_Index, but not Order_By.
   ClearControlsFromSession();
    
  }

  protected virtual void Control_Load(Object sender, System.EventArgs e)
  {
      // Stores the filters' single SelectedValue values and the page's app-relative path. The
      // type-ahead overload of CreateWhereClause reads them back.
      this.SaveControlsToSession_Ajax();
      // The browser confirm returns false when the user cancels, which stops the delete postback.
      BugsTraceDeleteButton1.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "buglog") + "'));");
  }
#endregion

#region "Helper Methods"


  /// <summary>
  /// Each page is one record. PageIndex selects a row from the fetched list, and the full record is
  /// then re-read by its key.
  /// </summary>
  public virtual void LoadData()
  {
    WhereClause wc = CreateWhereClause();
    Panel panel = (Panel)Page.FindControlRecursively("BugsTraceRecordControl1Panel");
    if (panel != null)
        panel.Visible = true;
    // With no usable clause, the control shows a blank new record and hides its panel, and no
    // query runs.
    if (wc == null || !wc.RunQuery)
    {
      this.DataSource = new BugsTraceRecord();
      if (panel != null)
          panel.Visible = false;
      return;
    }

          // TotalPages holds the record count, because a page shows one record. Twelve matching
          // rows give TotalPages 12 and valid indexes 0 to 11.
          this.TotalPages = BaseBugsTraceTable.GetRecordCount(wc);

      // Set by the last-page button. With no matches this gives -1, which the empty-result branch
      // below resets to 0.
      if (DisplayLastPage)
          PageIndex = (TotalPages - 1);

    OrderBy orderBy = this.CreateOrderBy();
    
    // Only the first MAX_BATCH_SIZE rows are fetched. PageIndex is checked against the length of
    // this batch, not against TotalPages.
    BugsTraceRecord[] recList = BaseBugsTraceTable.GetRecords(wc, orderBy, BaseTable.MIN_PAGE_NUMBER, BaseTable.MAX_BATCH_SIZE);
    if (recList.Length == 0)
    {
      // No match: the index resets, a blank record is shown, RecordUniqueId is cleared so Delete
      // and GetRecord see no current row, and the panel is hidden.
      PageIndex = 0;
      this.DataSource = new BugsTraceRecord();
      RecordUniqueId = null;
        if (panel != null)
            panel.Visible = false;
      return;
    }
    else
    {
        // Clamps the index into the batch. With 3 records and PageIndex 5 (for example after
        // repeated next clicks) the index becomes 2, so the last record is shown.
        if (PageIndex >= recList.Length)
        {
            PageIndex = recList.Length - 1;
        }
        else if (PageIndex < 0)
        {
            PageIndex = 0;
        }
    }
    // Re-reads the chosen row by its primary key, serialized as XML, so DataSource holds the full
    // record.
    this.DataSource = BaseBugsTraceTable.GetRecord(recList[PageIndex].GetID().ToXmlString(), true);
  }

  public override void DataBind()
  {
    base.DataBind();

    if (this.DataSource == null)
      return;

      // Showing a different record than the one remembered in RecordUniqueId discards the old
      // checksum. Otherwise the checksum captured when the record was first shown survives
      // postbacks, and SaveData compares it with the database.
      if (this.DataSource.IsCreated && this.DataSource.GetID().ToXmlString() != this.RecordUniqueId) this.CheckSum = ""; // another record is shown now
      // Copies the record's checksum only when none is held, so an older value from ViewState is
      // never overwritten.
      if (this.DataSource.GetCheckSumValue() != null)
          if (CheckSum == null || CheckSum.Trim().Length == 0)
              this.CheckSum = this.DataSource.GetCheckSumValue().Value;

    // Populate pagination controls
    BindPaginationControls();


      // Populate the ListBox Display Fields.
      ArrayList AssignedToFilter1SelValues = null;
          // Unlike the restore in Control_Init, this split keeps the leading "" produced by the
          // '$' prefix. The resulting list is handed to MiscUtils.GetSelectedValueList together
          // with the list box.
          string AssignedToFilter1SelectedItems = this.GetFromSession(AssignedToFilter1);
            if(AssignedToFilter1SelectedItems != null)
            {
            AssignedToFilter1SelValues = new ArrayList();
            char[] split = new char[]{'$'};
            string[] items = AssignedToFilter1SelectedItems.Split(split); 
            foreach(string item in items)
            {
            AssignedToFilter1SelValues.Add(item);
            }
            }
      // Loads at most 500 users into the filter list.
      PopulateAssignedToFilter1(MiscUtils.GetSelectedValueList(AssignedToFilter1,AssignedToFilter1SelValues), 500);


      // Populate the ListBox Display Fields.
      ArrayList FixedByFilter1SelValues = null;
          string FixedByFilter1SelectedItems = this.GetFromSession(FixedByFilter1);
            if(FixedByFilter1SelectedItems != null)
            {
            FixedByFilter1SelValues = new ArrayList();
            char[] split = new char[]{'$'};
            string[] items = FixedByFilter1SelectedItems.Split(split); 
            foreach(string item in items)
            {
            FixedByFilter1SelValues.Add(item);
            }
            }
      // Same as for AssignedToFilter1: the stored fixed-by selection feeds the repopulated list,
      // again capped at 500 users.
      PopulateFixedByFilter1(MiscUtils.GetSelectedValueList(FixedByFilter1,FixedByFilter1SelValues), 500);

    // For each field, check to see if a value is specified.  If a value is specified,
    // then format the value for display.  If no value is specified, use the default value (formatted).

      if (this.DataSource.AssignedToSpecified)
            PopulateAssignedTo1DropDownList(this.DataSource.AssignedTo.ToString(), 100);
          else if (!this.DataSource.IsCreated)
            PopulateAssignedTo1DropDownList(buglog.Business.BaseBugsTraceTable.AssignedTo.DefaultValue, 100);
          else
            PopulateAssignedTo1DropDownList(null, 100);
      // Text fields use the record's own formatting when a value is present, and the column's
      // formatted default otherwise.
      if (this.DataSource.BugDescriptionSpecified)
        BugDescription1.Text = this.DataSource.Format(buglog.Business.BaseBugsTraceTable.BugDescription);
      else
        BugDescription1.Text = buglog.Business.BaseBugsTraceTable.BugDescription.Format(buglog.Business.BaseBugsTraceTable.BugDescription.DefaultValue);
      if (this.DataSource.Data0Specified)
        Data2.Text = this.DataSource.Format(buglog.Business.BaseBugsTraceTable.Data0);
      else
        Data2.Text = buglog.Business.BaseBugsTraceTable.Data0.Format(buglog.Business.BaseBugsTraceTable.Data0.DefaultValue);
      if (this.DataSource.EnviromentSpecified)
        Enviroment1.Text = this.DataSource.Format(buglog.Business.BaseBugsTraceTable.Enviroment);
      else
        Enviroment1.Text = buglog.Business.BaseBugsTraceTable.Enviroment.Format(buglog.Business.BaseBugsTraceTable.Enviroment.DefaultValue);
      if (this.DataSource.FixedBySpecified)
            PopulateFixedBy1DropDownList(this.DataSource.FixedBy.ToString(), 100);
          else if (!this.DataSource.IsCreated)
            PopulateFixedBy1DropDownList(buglog.Business.BaseBugsTraceTable.FixedBy.DefaultValue, 100);
          else
            PopulateFixedBy1DropDownList(null, 100);
      if (this.DataSource.NoteSpecified)
        Note1.Text = this.DataSource.Format(buglog.Business.BaseBugsTraceTable.Note);
      else
        Note1.Text = buglog.Business.BaseBugsTraceTable.Note.Format(buglog.Business.BaseBugsTraceTable.Note.DefaultValue);
      if (this.DataSource.PrioritySpecified)
         PopulatePriority1DropDownList(this.DataSource.Priority, 100);
          else if (!this.DataSource.IsCreated)
            PopulatePriority1DropDownList(buglog.Business.BaseBugsTraceTable.Priority.DefaultValue, 100);
          else
            PopulatePriority1DropDownList(null, 100);
      if (this.DataSource.StatusSpecified)
         PopulateStatus1DropDownList(this.DataSource.Status, 100);
          else if (!this.DataSource.IsCreated)
            PopulateStatus1DropDownList(buglog.Business.BaseBugsTraceTable.Status.DefaultValue, 100);
          else
            PopulateStatus1DropDownList(null, 100);
      if (this.DataSource.StepsToReproduceSpecified)
        StepsToReproduce1.Text = this.DataSource.Format(buglog.Business.BaseBugsTraceTable.StepsToReproduce);
      else
        StepsToReproduce1.Text = buglog.Business.BaseBugsTraceTable.StepsToReproduce.Format(buglog.Business.BaseBugsTraceTable.StepsToReproduce.DefaultValue);
      // The UserId0 column is bound to the UserId2 drop-down list.
      if (this.DataSource.UserId0Specified)
            PopulateUserId2DropDownList(this.DataSource.UserId0.ToString(), 100);
          else if (!this.DataSource.IsCreated)
            PopulateUserId2DropDownList(buglog.Business.BaseBugsTraceTable.UserId0.DefaultValue, 100);
          else
            PopulateUserId2DropDownList(null, 100);

      

    // Determine if a new record is being created
    this.IsNewRecord = true;
    // IsNewRecord is reset to true on every bind and becomes false only for a record that exists
    // in the database. RecordUniqueId then holds its XML key for Delete, GetRecord and the
    // checksum comparison above.
    if (this.DataSource.IsCreated)
    {
      IsNewRecord = false;
      RecordUniqueId = this.DataSource.GetID().ToXmlString();
    }
  }

  /// <summary>
  /// Button states come only from PageIndex and TotalPages, which LoadData just set.
  /// </summary>
  protected virtual void BindPaginationControls()
  {
      // Enable pagination buttons

      BugsTracePagination1.FirstPage.Enabled = !(PageIndex == 0);
      // With TotalPages 5 and PageIndex 4, Last and Next are disabled while First and Previous
      // stay enabled. With 0 records PageIndex is 0, so all four end up disabled.
      BugsTracePagination1.LastPage.Enabled = !(PageIndex == TotalPages - 1);
      if (TotalPages == 0)
          BugsTracePagination1.LastPage.Enabled = false; // No records at all


      BugsTracePagination1.NextPage.Enabled = !(PageIndex == TotalPages - 1);
      if (TotalPages == 0)
          BugsTracePagination1.NextPage.Enabled = false; // No records at all


      BugsTracePagination1.PreviousPage.Enabled = !(PageIndex == 0);

      // Populate the Pagination controls.
      if (TotalPages > 0)
          BugsTracePagination1.CurrentPage.Text = (PageIndex + 1).ToString();
      else
          BugsTracePagination1.CurrentPage.Text = "0";
      // The displayed current page is 1-based, so PageIndex 4 shows as 5 of 5. With no records it
      // shows 0 of 0.
      BugsTracePagination1.TotalPages.Text = TotalPages.ToString();

  }
  
  
  /// <summary>
  /// Saves the record currently on screen. Navigation handlers call this before changing PageIndex,
  /// so LoadData picks the same row the user edited.
  /// </summary>
  public virtual void SaveData()
  {
     LoadData();
     
      // Optimistic concurrency check. CheckSum is the value captured when the record was first
      // shown. If the database row's checksum now differs, the save is refused and the calling
      // handler rolls back and shows the message.
      if ((this.DataSource.GetCheckSumValue() != null) && CheckSum != null && CheckSum != this.DataSource.GetCheckSumValue().Value)
      {
        throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "buglog"));
      }
     // Runs after the concurrency check and before the UI values are copied. An override that
     // throws here stops the save.
     Validate();
     GetUIData();

     // Nothing is written unless parsing the UI values changed at least one field.
     if (this.DataSource.IsAnyValueChanged)
     {
       
       this.DataSource.Save();

     }
    // Forces PreRender to reload and rebind. Clearing CheckSum lets DataBind capture the saved
    // record's new checksum.
    this.DataChanged = true;
    this.ResetData = true;
    this.CheckSum = "";
  }

  public virtual void GetUIData()
  {
      
      // Drop-down values are read through MiscUtils.GetValueSelectedPageRequest, while text boxes
      // use Text directly. Each value is parsed into its column with that column's format.
      this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.AssignedTo1), buglog.Business.BaseBugsTraceTable.AssignedTo);
      this.DataSource.Parse(this.BugDescription1.Text, buglog.Business.BaseBugsTraceTable.BugDescription);
      this.DataSource.Parse(this.Data2.Text, buglog.Business.BaseBugsTraceTable.Data0);
      this.DataSource.Parse(this.Enviroment1.Text, buglog.Business.BaseBugsTraceTable.Enviroment);
      this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.FixedBy1), buglog.Business.BaseBugsTraceTable.FixedBy);
      this.DataSource.Parse(this.Note1.Text, buglog.Business.BaseBugsTraceTable.Note);
      this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.Priority1), buglog.Business.BaseBugsTraceTable.Priority);
      
      
      this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.Status1), buglog.Business.BaseBugsTraceTable.Status);
      
      
      this.DataSource.Parse(this.StepsToReproduce1.Text, buglog.Business.BaseBugsTraceTable.StepsToReproduce);
      this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.UserId2), buglog.Business.BaseBugsTraceTable.UserId0);
      

  }
  
  /// <summary>
  /// Returns the order restored in Control_Init or LoadViewState. A new OrderBy(true, true) is used
  /// when neither held one.
  /// </summary>
  public virtual OrderBy CreateOrderBy()
  {
    return CurrentSortOrder;
  }

  public virtual WhereClause CreateWhereClause()
  {
 // Clears InnerFilter on the shared BugsTraceTable instance before building a new clause.
 BugsTraceTable.Instance.InnerFilter = null;
    WhereClause wc = new WhereClause();
      // Create the filter for the AssignedToFilter1 filter.
      if (MiscUtils.IsValueSelected(this.AssignedToFilter1))
      {
        WhereClause AssignedToFilter1Clause = new WhereClause();
// Counts the selected items so that the All (--ANY--) or --PLEASE_SELECT-- entry can be dropped
// when real users are also chosen.
int flag=0;
        foreach (ListItem item in this.AssignedToFilter1.Items)
        {
          if (item.Selected == true)
          {
            flag=flag+1;
          }
        }
        foreach (ListItem item in this.AssignedToFilter1.Items)
        {
          if (item.Selected == true)
          {
            // With --ANY--, 3 and 7 selected, flag is 3: --ANY-- is deselected in the list itself
            // and the clause becomes AssignedTo = 3 OR AssignedTo = 7. If it is the only selection
            // it stays selected and its value goes into the clause as it stands.
            if (item.Value == "--ANY--" || item.Value =="--PLEASE_SELECT--")
            {
              if(flag>1)
                  item.Selected = false;
            }
          }
          if (item.Selected == true)
          {
             AssignedToFilter1Clause.iOR(BugsTraceTable.AssignedTo, BaseFilter.ComparisonOperator.EqualsTo, item.Value);
          }
        }
        
        // Each filter contributes one OR group, and the groups are joined with AND.
        wc.iAND(AssignedToFilter1Clause);
      }
      // Create the filter for the FixedByFilter1 filter.
      if (MiscUtils.IsValueSelected(this.FixedByFilter1))
      {
        WhereClause FixedByFilter1Clause = new WhereClause();
int flag=0;
        foreach (ListItem item in this.FixedByFilter1.Items)
        {
          if (item.Selected == true)
          {
            flag=flag+1;
          }
        }
        foreach (ListItem item in this.FixedByFilter1.Items)
        {
          if (item.Selected == true)
          {
            if (item.Value == "--ANY--" || item.Value =="--PLEASE_SELECT--")
            {
              if(flag>1)
                  item.Selected = false;
            }
          }
          if (item.Selected == true)
          {
             FixedByFilter1Clause.iOR(BugsTraceTable.FixedBy, BaseFilter.ComparisonOperator.EqualsTo, item.Value);
          }
        }
        
        wc.iAND(FixedByFilter1Clause);
      }

      
      // If either filter has a selection or a session entry, the clause is returned as it stands
      // and the BugsTrace query-string key is not applied.
      bool _isFilterExists=false;
      if(MiscUtils.IsValueSelected(this.AssignedToFilter1) || this.InSession(this.AssignedToFilter1))
      {
          _isFilterExists=true;
      }
      if(MiscUtils.IsValueSelected(this.FixedByFilter1) || this.InSession(this.FixedByFilter1))
      {
          _isFilterExists=true;
      }
      if (_isFilterExists)
      {
          return wc;
      }

      // The BugsTrace parameter may be an XML key, from which BugID is pulled, or a plain id. It
      // is also copied to Session["SelectedID"].
      String paramValue = Page.Request.QueryString["BugsTrace"];
      if (paramValue != null && paramValue.Length > 0)
      {
        HttpContext.Current.Session["SelectedID"] = paramValue;
        if (BaseClasses.Data.KeyValue.IsXmlKey(paramValue))
        {
          BaseClasses.Data.KeyValue pkValue = BaseClasses.Data.KeyValue.XmlToKey(paramValue);
        wc.iAND(BugsTraceTable.BugID, BaseFilter.ComparisonOperator.EqualsTo, pkValue.GetColumnValue(BugsTraceTable.BugID).ToString());
        }
        else
        {
        wc.iAND(BugsTraceTable.BugID, BaseFilter.ComparisonOperator.EqualsTo, paramValue);
        }
        return (wc);
      }
      else
        return (wc);
  }

  /// <summary>
  /// Type-ahead variant. It reads the filter values that SaveControlsToSession_Ajax stored, under
  /// session keys built from the session id, the stored app-relative path, the filter name and
  /// "_Ajax". The searchText and other arguments do not affect the clause.
  /// </summary>
  public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
  {
 BugsTraceTable.Instance.InnerFilter = null;
    WhereClause wc = new WhereClause();

      String AppRelativePath = (String)HttpContext.Current.Session["AppRelatvieVirtualPath"];
      String AssignedToFilter1AutoSuggest  = (String)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + AppRelativePath + "AssignedToFilter1_Ajax"];
      // Create the filter for the AssignedToFilter1 filter.
      if (MiscUtils.IsValueSelected(AssignedToFilter1AutoSuggest))
      {
        wc.iAND(BugsTraceTable.AssignedTo, BaseFilter.ComparisonOperator.EqualsTo, AssignedToFilter1AutoSuggest);
      }
      String FixedByFilter1AutoSuggest  = (String)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + AppRelativePath + "FixedByFilter1_Ajax"];
      // Create the filter for the FixedByFilter1 filter.
      if (MiscUtils.IsValueSelected(FixedByFilter1AutoSuggest))
      {
        wc.iAND(BugsTraceTable.FixedBy, BaseFilter.ComparisonOperator.EqualsTo, FixedByFilter1AutoSuggest);
      }
      

    return (wc);
  }
  /// <summary>
  /// Builds a display string for one type-ahead result and adds it to resultList if it is not
  /// already there. It returns true only when something was added. The match is case-insensitive.
  /// </summary>
  public virtual bool FormatSuggestions(string prefixText, string resultItem, Int32 columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch,
                            string AutoTypeAheadWordSeparators, ArrayList resultList)
  {
// Position of the prefix in the lower-cased item, or -1 when the prefix is absent.
int indexOf = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
string myString = null;
bool existsInMiddleOfWord = false;
bool addItemToList = false;
// In words-starting mode, a match that is not at the very start only counts when it follows a word
// separator. The separator text is used as a regex fragment without escaping, while the prefix is
// escaped.
if(StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && indexOf != 0)
{
Regex regex = new Regex((AutoTypeAheadWordSeparators + Regex.Escape(prefixText)), RegexOptions.IgnoreCase);
if(regex.IsMatch(resultItem))
{
indexOf = regex.Match(resultItem).Index;
existsInMiddleOfWord = true;
}
// If the character at the match is not a space, the \S* pattern moves indexOf back to the start of
// the word that contains the separator.
if(indexOf >= 0 && resultItem[indexOf].ToString()!= " " )
{
Regex regex1 = new Regex(("\\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText)), RegexOptions.IgnoreCase);
if(regex1.IsMatch(resultItem))
{
indexOf = regex1.Match(resultItem).Index;
existsInMiddleOfWord = true;
}
}
}
// The item qualifies when the prefix starts it, follows a separator, or when the mode is
// anywhere-in-string.
if(indexOf == 0 || existsInMiddleOfWord || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
{
// Begin-of-match mode: the display starts at the matched word and is cut to columnLength, with
// "..." marking removed text.
if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
{
Regex regexpattern2 = new Regex(("\\S*" + Regex.Escape(prefixText)), RegexOptions.IgnoreCase);
if(StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && regexpattern2.IsMatch(resultItem))
{
indexOf = regexpattern2.Match(resultItem).Index;
existsInMiddleOfWord = true;
}
// With columnLength 20, item "Null reference in parser module" (31 chars) and prefix "parser" at
// 18: 31 - 18 = 13 fits, so the result is "...parser module".
if(resultItem.Length - indexOf <= columnLength)
{
if(indexOf == 0)
{
myString = resultItem;
}
else
{
myString = "..." + resultItem.Substring(indexOf, resultItem.Length - indexOf);
}
}
else
{
// Too long from the start: with prefix "null" and columnLength 20, 17 characters plus "..." give
// "Null reference in...". Six characters are reserved when both ends get "...".
if(indexOf == 0)
{
myString = resultItem.Substring(indexOf, (columnLength - 3)) + "...";
}
else
{
myString = "..." + resultItem.Substring(indexOf, (columnLength - 6)) + "...";
}
}
}
else
{
if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
{
// Middle mode centres the match within a window of columnLength. With 20 the offset is 10, so the
// example item with "parser" at 18 shows "..." + chars 8 to 27 + "...", which is "...erence in
// parser mod...".
var offsetLength =  columnLength / 2;
if(resultItem.Length <= columnLength)
{
myString = resultItem;
}
else if(indexOf + prefixText.Length == columnLength)
{
myString = resultItem.Substring(0, columnLength) + "...";
}
else if(resultItem.Length - indexOf < columnLength - offsetLength)
{
// A match close to the end shows the last columnLength characters with a leading "...".
myString = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
}
else
{
if(indexOf <= offsetLength)
{
myString = resultItem.Substring(0, columnLength) + "...";
}
else
{
myString = "..." + resultItem.Substring(indexOf - offsetLength, columnLength) + "...";
}
}
}
else
{
// End-of-match mode moves indexOf to the first whitespace after the match start, or to the item's
// end, and shows text up to that point.
if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
{
Regex regexpattern3 = new Regex("\\s", RegexOptions.IgnoreCase);
if(regexpattern3.IsMatch(resultItem, indexOf + 1))
{
indexOf = regexpattern3.Match(resultItem, indexOf + 1).Index;
}
else
{
indexOf = resultItem.Length;
}
if(indexOf > resultItem.Length)
{
indexOf = resultItem.Length;
}
// With prefix "ref" at 5, the next whitespace is at 14, which is within 20, so the result is "Null
// reference...". Longer prefixes keep the tail ending there instead.
if(indexOf <= columnLength)
{
if(indexOf == resultItem.Length)
{
myString = resultItem.Substring(0, indexOf);
}
else
{
myString = resultItem.Substring(0, indexOf) + "...";
}
}
else
{
if(indexOf == resultItem.Length)
{
myString = "..." + resultItem.Substring(indexOf - (columnLength - 3), (columnLength - 3));
}
else
{
myString = "..." + resultItem.Substring(indexOf - (columnLength - 6), (columnLength - 6)) + "...";
}
}
}
}
}
// Narrows the display to the line holding the prefix. If the prefix is gone after trimming,
// position 0 is used.
var indexOfAccurence = myString.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
if(indexOfAccurence < 0) indexOfAccurence = 0;
Regex regexpattern = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase);
int index = -1;
// Cuts at the first line break after the prefix, keeping a trailing "..." if the string had one.
if(regexpattern.IsMatch(myString, indexOfAccurence))
{
index = regexpattern.Match(myString, indexOfAccurence).Index;
}
if(index > -1)
{
if(myString.EndsWith("..."))
{
myString = myString.Substring(0, index) + "...";
}
else
{
myString = myString.Substring(0, index);
}
}
// RightToLeft with a start position searches leftwards from the prefix, finding the nearest break
// before it. Text up to and including that break is dropped, keeping a leading "..." if there was
// one.
Regex regexpattern1 = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
int index1 = -1;
if(regexpattern1.IsMatch(myString, indexOfAccurence))
{
index1 = regexpattern1.Match(myString, indexOfAccurence).Index;
}
if(index1 > -1)
{
if(myString.StartsWith("..."))
{
myString = "..." + myString.Substring(index1 + regexpattern1.Match(myString, indexOfAccurence).Length);
}
else
{
myString = myString.Substring(index1 + regexpattern1.Match(myString, indexOfAccurence).Length);
}
}
// Duplicates are not added, so equal display strings from different items appear once.
if(myString != null && !resultList.Contains(myString))
{
resultList.Add(myString);
addItemToList = true;
}
}
return addItemToList;

  }
  /// <summary>
  /// Fills the assigned-to filter with up to maxItems users sorted by last name. The value is
  /// UserId0 and the text is the formatted last name.
  /// </summary>
  protected virtual void  PopulateAssignedToFilter1(ArrayList selectedValue, int maxItems)
  {
      WhereClause wc = new WhereClause();
      OrderBy orderBy = new OrderBy(false, true);
            orderBy.Add(UsersTable.LastName, OrderByItem.OrderDir.Asc);

      string noValueFormat = Page.GetResourceValue("Txt:Other", "buglog");
      this.AssignedToFilter1.Items.Clear();
      foreach (UsersRecord itemValue in BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems))
      {
          // Create the item and add to the list.
          string cvalue = null;
          // Users without a UserId0 get the Other text and a null value. ListItem equality
          // compares text and value, so such repeats are added only once.
          string fvalue = noValueFormat;
          if (itemValue.UserId0Specified)
          {
                cvalue = itemValue.UserId0.ToString();
                fvalue = itemValue.Format(UsersTable.LastName);
          }
          ListItem newItem = new ListItem(fvalue, cvalue);
          if (this.AssignedToFilter1.Items.IndexOf(newItem) < 0)
          {
              this.AssignedToFilter1.Items.Add(newItem);
          }
      }

      // Setup the selected item(s).
      MiscUtils.SetSelectedValue(this.AssignedToFilter1, selectedValue);

      // The All entry is inserted after the selection is applied. It becomes the selection only
      // when no stored value matched.
      this.AssignedToFilter1.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:All", "buglog"), "--ANY--"));

      // Check to see if the value already exists
      if (this.AssignedToFilter1.SelectedValue == null || this.AssignedToFilter1.SelectedValue.Trim() == "")
        this.AssignedToFilter1.SelectedValue = "--ANY--";
  }
  /// <summary>
  /// Same as PopulateAssignedToFilter1, for the fixed-by filter list.
  /// </summary>
  protected virtual void  PopulateFixedByFilter1(ArrayList selectedValue, int maxItems)
  {
      WhereClause wc = new WhereClause();
      OrderBy orderBy = new OrderBy(false, true);
            orderBy.Add(UsersTable.LastName, OrderByItem.OrderDir.Asc);

      string noValueFormat = Page.GetResourceValue("Txt:Other", "buglog");
      this.FixedByFilter1.Items.Clear();
      foreach (UsersRecord itemValue in BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems))
      {
          // Create the item and add to the list.
          string cvalue = null;
          string fvalue = noValueFormat;
          if (itemValue.UserId0Specified)
          {
                cvalue = itemValue.UserId0.ToString();
                fvalue = itemValue.Format(UsersTable.LastName);
          }
          ListItem newItem = new ListItem(fvalue, cvalue);
          if (this.FixedByFilter1.Items.IndexOf(newItem) < 0)
          {
              this.FixedByFilter1.Items.Add(newItem);
          }
      }

      // Setup the selected item(s).
      MiscUtils.SetSelectedValue(this.FixedByFilter1, selectedValue);

      this.FixedByFilter1.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:All", "buglog"), "--ANY--"));

      // Check to see if the value already exists
      if (this.FixedByFilter1.SelectedValue == null || this.FixedByFilter1.SelectedValue.Trim() == "")
        this.FixedByFilter1.SelectedValue = "--ANY--";
  }
  /// <summary>
  /// Builds its clause from FixedByFilter1 selections alone, with the same --ANY-- handling as
  /// CreateWhereClause. CreateWhereClause_FixedByFilter1 below does the reverse, using
  /// AssignedToFilter1.
  /// </summary>
  public virtual WhereClause CreateWhereClause_AssignedToFilter1()
  {
    
    WhereClause wc = new WhereClause();
      // Create the filter for the FixedByFilter1 filter.
      if (MiscUtils.IsValueSelected(this.FixedByFilter1))
      {
        WhereClause FixedByFilter1Clause = new WhereClause();
int flag=0;
        foreach (ListItem item in this.FixedByFilter1.Items)
        {
          if (item.Selected == true)
          {
            flag=flag+1;
          }
        }
        foreach (ListItem item in this.FixedByFilter1.Items)
        {
          if (item.Selected == true)
          {
            if (item.Value == "--ANY--" || item.Value =="--PLEASE_SELECT--")
            {
              if(flag>1)
                  item.Selected = false;
            }
          }
          if (item.Selected == true)
          {
             FixedByFilter1Clause.iOR(BugsTraceTable.FixedBy, BaseFilter.ComparisonOperator.EqualsTo, item.Value);
          }
        }
        
        wc.iAND(FixedByFilter1Clause);
      }

      return (wc);
  }
  /// <summary>
  /// Builds its clause from AssignedToFilter1 selections alone, applying the same --ANY-- and
  /// --PLEASE_SELECT-- rule.
  /// </summary>
  public virtual WhereClause CreateWhereClause_FixedByFilter1()
  {
    
    WhereClause wc = new WhereClause();
      // Create the filter for the AssignedToFilter1 filter.
      if (MiscUtils.IsValueSelected(this.AssignedToFilter1))
      {
        WhereClause AssignedToFilter1Clause = new WhereClause();
int flag=0;
        foreach (ListItem item in this.AssignedToFilter1.Items)
        {
          if (item.Selected == true)
          {
            flag=flag+1;
          }
        }
        foreach (ListItem item in this.AssignedToFilter1.Items)
        {
          if (item.Selected == true)
          {
            if (item.Value == "--ANY--" || item.Value =="--PLEASE_SELECT--")
            {
              if(flag>1)
                  item.Selected = false;
            }
          }
          if (item.Selected == true)
          {
             AssignedToFilter1Clause.iOR(BugsTraceTable.AssignedTo, BaseFilter.ComparisonOperator.EqualsTo, item.Value);
          }
        }
        
        wc.iAND(AssignedToFilter1Clause);
      }

      return (wc);
  }

  /// <summary>
  /// Left empty; SaveData calls it after the checksum test, so overrides can reject input by
  /// throwing.
  /// </summary>
  public virtual void Validate()
  {
     
  }
  
  /// <summary>
  /// A record that was never saved has no key, so nothing is deleted. Otherwise the key is rebuilt
  /// from the XML held in RecordUniqueId.
  /// </summary>
  public virtual void Delete()
  {
    
    if (IsNewRecord)
       return;

    // Get the primary key
    BaseClasses.Data.KeyValue pk = BaseClasses.Data.KeyValue.XmlToKey(RecordUniqueId);
      
    BaseBugsTraceTable.DeleteRecord(pk);
  }
#endregion

#region "Overridden Methods"

  private void Control_PreRender(object sender, System.EventArgs e)
  {
    // Read data from database. Rebind controls with fresh data
    try
    {
      DbUtils.StartTransaction();
      // Reloads only when a handler asked for it or the page is a refresh, and never after an
      // error. A failed click therefore leaves the user's entered values on screen.
      if (!Page.ErrorOnPage && (Page.IsPageRefresh || this.DataChanged || this.ResetData))
      {
        LoadData();
        this.DataBind();
      }
    }
    catch (Exception ex)
    {
      // Load or bind failures become a script alert. The transaction is ended in finally either
      // way.
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE",  ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
  }

  /// <summary>
  /// Serializes each filter's selected values with '$' before every value, so 3 and 7 become
  /// "$3$7". An empty selection is stored as "", so InSession is true yet nothing is restored.
  /// </summary>
  protected override void SaveControlsToSession()
  {
    // Call the base implementation first.
    base.SaveControlsToSession();

    // Save filter controls to values to session.
      {
  ArrayList AssignedToFilter1SelValue = MiscUtils.GetSelectedValueList(this.AssignedToFilter1, null);
            
                
        string AssignedToFilter1SelValues = "";
          if(AssignedToFilter1SelValue!=null)
          {
        foreach(string item in AssignedToFilter1SelValue)
        {
            AssignedToFilter1SelValues=AssignedToFilter1SelValues+"$"+item;
        }
          }
        SaveToSession(this.AssignedToFilter1, AssignedToFilter1SelValues);
      }      
            
      {
  ArrayList FixedByFilter1SelValue = MiscUtils.GetSelectedValueList(this.FixedByFilter1, null);
            
                
        string FixedByFilter1SelValues = "";
          if(FixedByFilter1SelValue!=null)
          {
        foreach(string item in FixedByFilter1SelValue)
        {
            FixedByFilter1SelValues=FixedByFilter1SelValues+"$"+item;
        }
          }
        SaveToSession(this.FixedByFilter1, FixedByFilter1SelValues);
      } 
      // The sort order and page index are saved beside the filters, so Control_Init can restore
      // the position on the next first load.
      if (this.CurrentSortOrder != null)
        this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());

      this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());

  }
  protected void SaveControlsToSession_Ajax()
  {
      // Save filter controls to session.
      this.SaveToSession("AssignedToFilter1_Ajax", this.AssignedToFilter1.SelectedValue);
      this.SaveToSession("FixedByFilter1_Ajax", this.FixedByFilter1.SelectedValue);
      HttpContext.Current.Session["AppRelatvieVirtualPath"]= Page.AppRelativeVirtualPath;
  }
  
  /// <summary>
  /// Removes the same two filter keys and Page_Index that SaveControlsToSession writes. Order_By is
  /// left in place.
  /// </summary>
  protected override void ClearControlsFromSession()
  {
    // Call the base implementation first.
    base.ClearControlsFromSession();

    // Clear filter controls values from session.
    RemoveFromSession(this.AssignedToFilter1);
    RemoveFromSession(this.FixedByFilter1);
    RemoveFromSession(this, "Page_Index");
  }

  /// <summary>
  /// Restores per-postback state written by SaveViewState. An empty CheckSum is not copied, so any
  /// checksum already held is kept.
  /// </summary>
  protected override void LoadViewState(object savedState)
  {
    base.LoadViewState(savedState);

    string isNewRecord = (string)ViewState["IsNewRecord"];
    if (isNewRecord != null && isNewRecord.Length > 0)
      this.IsNewRecord = Boolean.Parse(isNewRecord);
    string myCheckSum = (string)ViewState["CheckSum"];
    if (myCheckSum != null && myCheckSum.Length > 0)
      this.CheckSum = myCheckSum;
      
    string pageIndex = (string)this.ViewState["Page_Index"];
      if (pageIndex != null)
        this.PageIndex = int.Parse((string)pageIndex);

    //Load CurrentSortOrder
    string currentSortOrder_XML = (string)this.ViewState["BugsTraceRecordControl1_OrderBy"];
      // Without a stored order, a fresh OrderBy(true, true) is used, matching the default in
      // Control_Init.
      if (currentSortOrder_XML != null && currentSortOrder_XML.Length > 0)
        this.CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(currentSortOrder_XML);
      else
        this.CurrentSortOrder = new OrderBy(true, true);
  }

  /// <summary>
  /// Values are written to ViewState before base.SaveViewState runs, so they are part of the state
  /// it returns.
  /// </summary>
  protected override object SaveViewState()
  {
    // Save the record state
    string isNewRecord = this.IsNewRecord.ToString();
    ViewState["IsNewRecord"] = isNewRecord;
    ViewState["CheckSum"] = this.CheckSum;
    
    ViewState["Page_Index"] = this.PageIndex.ToString();

    //Save CurrentSortOrder
    if (CurrentSortOrder != null)
      ViewState["BugsTraceRecordControl1_OrderBy"] = CurrentSortOrder.ToXmlString();

    return (base.SaveViewState());
  }
#endregion

#region "Default Button Event Handler"
/// <summary>
/// Saving is skipped when Page.IsPageRefresh is true, so a repeated request does not save twice.
/// </summary>
public virtual void SaveDataOnPage()
{
  if (! Page.IsPageRefresh)
  {
    SaveData();
  }
}

/// <summary>
/// Navigation saves the shown record first, so edits are not lost when moving. On any failure the
/// transaction rolls back, ErrorOnPage blocks the PreRender reload, and the index change above the
/// failure is not applied.
/// </summary>
public virtual void BugsTracePagination1_FirstPage_Click(object sender, ImageClickEventArgs args)
  {
    try
    {
      DbUtils.StartTransaction();

      SaveDataOnPage();

    this.PageIndex = 0;
    this.DataChanged = true;

      Page.CommitTransaction(sender);
    }
    catch(Exception ex)
    {
      Page.RollBackTransaction(sender);
      Page.ErrorOnPage = true;
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
  }

/// <summary>
/// DisplayLastPage is a plain field, false at the start of each request. LoadData turns it into
/// TotalPages - 1.
/// </summary>
public virtual void BugsTracePagination1_LastPage_Click(object sender, ImageClickEventArgs args)
  {
    try
    {
      DbUtils.StartTransaction();

      SaveDataOnPage();

        this.DisplayLastPage = true;
      this.DataChanged = true;

      Page.CommitTransaction(sender);
    }
    catch(Exception ex)
    {
      Page.RollBackTransaction(sender);
      Page.ErrorOnPage = true;
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
  }

/// <summary>
/// No upper bound is checked here; LoadData clamps an index past the end to the last record.
/// </summary>
public virtual void BugsTracePagination1_NextPage_Click(object sender, ImageClickEventArgs args)
  {
    try
    {
      DbUtils.StartTransaction();

      SaveDataOnPage();

        this.PageIndex += 1;
      this.DataChanged = true;

      Page.CommitTransaction(sender);
    }
    catch(Exception ex)
    {
      Page.RollBackTransaction(sender);
      Page.ErrorOnPage = true;
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
  }

/// <summary>
/// Saves only when a record is shown. It then jumps to the typed 1-based page: "3" becomes
/// PageIndex 2. Non-numeric text throws, which becomes an alert.
/// </summary>
public virtual void BugsTracePagination1_PageSizeButton_Click(object sender, System.EventArgs args)
  {
    try
    {
      DbUtils.StartTransaction();

      if (this.RecordUniqueId != null)
        SaveDataOnPage();
      this.DataChanged = true;
      this.PageIndex = Convert.ToInt32(BugsTracePagination1.CurrentPage.Text) - 1;

      Page.CommitTransaction(sender);
    }
    catch(Exception ex)
    {
      Page.RollBackTransaction(sender);
      Page.ErrorOnPage = true;
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
  }

/// <summary>
/// At the first record nothing moves and DataChanged stays false, so no reload happens unless
/// another flag is set.
/// </summary>
public virtual void BugsTracePagination1_PreviousPage_Click(object sender, ImageClickEventArgs args)
  {
    try
    {
      DbUtils.StartTransaction();

      SaveDataOnPage();

      if (this.PageIndex > 0)
      {
        this.PageIndex -= 1;
        this.DataChanged = true;
      }

      Page.CommitTransaction(sender);
    }
    catch(Exception ex)
    {
      Page.RollBackTransaction(sender);
      Page.ErrorOnPage = true;
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
  }

/// <summary>
/// Marks the data stale; PreRender rebuilds the query from the current list selections.
/// </summary>
protected virtual void AssignedToFilter1_SelectedIndexChanged(object sender, System.EventArgs args)
  {
    this.DataChanged = true;
  }
  
  protected virtual void FixedByFilter1_SelectedIndexChanged(object sender, System.EventArgs args)
  {
    this.DataChanged = true;
  }
                      /// <summary>
                      /// Returns an empty clause, so the list shows all users up to maxItems.
                      /// Override to restrict the choices.
                      /// </summary>
                      public virtual WhereClause CreateWhereClause_AssignedTo1DropDownList()
  {
    WhereClause wc = new WhereClause();
    
    return wc;
  }
  public virtual WhereClause CreateWhereClause_FixedBy1DropDownList()
  {
    WhereClause wc = new WhereClause();
    
    return wc;
  }
  public virtual WhereClause CreateWhereClause_Priority1DropDownList()
  {
    WhereClause wc = new WhereClause();
    
    return wc;
  }
  public virtual WhereClause CreateWhereClause_Status1DropDownList()
  {
    WhereClause wc = new WhereClause();
    
    return wc;
  }
  public virtual WhereClause CreateWhereClause_UserId2DropDownList()
  {
    WhereClause wc = new WhereClause();
    
    return wc;
  }
  
  
  
  /// <summary>
  /// Users are loaded sorted by last name, capped at maxItems (100 from DataBind).
  /// </summary>
  protected virtual void  PopulateAssignedTo1DropDownList(string selectedValue, int maxItems)
  {
    WhereClause wc = CreateWhereClause_AssignedTo1DropDownList();
    OrderBy orderBy = new OrderBy(false, true);
    orderBy.Add(UsersTable.LastName, OrderByItem.OrderDir.Asc);

    this.AssignedTo1.Items.Clear();
    foreach (UsersRecord itemValue in BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems))
    {
      // Create the item and add to the list.
      string cvalue = null;
      string fvalue = null;
      if (itemValue.UserId0Specified)
      {
        cvalue = itemValue.UserId0.ToString();

        fvalue = itemValue.Format(UsersTable.LastName);
      }
      ListItem newItem = new ListItem(fvalue, cvalue);
      this.AssignedTo1.Items.Add(newItem);
    }

    // Setup the selected item.
    if (selectedValue != null && selectedValue.Length > 0)
    {
        // Tries the raw value, then its column-formatted form. If neither matches, for example
        // when the user lies past the 100-item cap, the value is inserted at the top as a selected
        // item so it still shows and posts back.
        if (! MiscUtils.SetSelectedValue(this.AssignedTo1,selectedValue))
        {
            if (! MiscUtils.SetSelectedValue(this.AssignedTo1, buglog.Business.BaseBugsTraceTable.AssignedTo.Format(selectedValue)))
            {
                string fvalue = buglog.Business.BaseBugsTraceTable.AssignedTo.Format(selectedValue);
                ListItem item = new ListItem(fvalue, selectedValue);
                item.Selected = true;
                this.AssignedTo1.Items.Insert(0, item);
            }
        }
    }
    
    
    // The placeholder is always inserted last at index 0, so it is the first entry. A DropDownList
    // with no selected item shows its first entry.
    this.AssignedTo1.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "buglog"), "--PLEASE_SELECT--"));
    
    
    
  }
  
  
  /// <summary>
  /// Same loading and fallback selection as PopulateAssignedTo1DropDownList, for the FixedBy1 list.
  /// </summary>
  protected virtual void  PopulateFixedBy1DropDownList(string selectedValue, int maxItems)
  {
    WhereClause wc = CreateWhereClause_FixedBy1DropDownList();
    OrderBy orderBy = new OrderBy(false, true);
    orderBy.Add(UsersTable.LastName, OrderByItem.OrderDir.Asc);

    this.FixedBy1.Items.Clear();
    foreach (UsersRecord itemValue in BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems))
    {
      // Create the item and add to the list.
      string cvalue = null;
      string fvalue = null;
      if (itemValue.UserId0Specified)
      {
        cvalue = itemValue.UserId0.ToString();

        fvalue = itemValue.Format(UsersTable.LastName);
      }
      ListItem newItem = new ListItem(fvalue, cvalue);
      this.FixedBy1.Items.Add(newItem);
    }

    // Setup the selected item.
    if (selectedValue != null && selectedValue.Length > 0)
    {
        if (! MiscUtils.SetSelectedValue(this.FixedBy1,selectedValue))
        {
            if (! MiscUtils.SetSelectedValue(this.FixedBy1, buglog.Business.BaseBugsTraceTable.FixedBy.Format(selectedValue)))
            {
                string fvalue = buglog.Business.BaseBugsTraceTable.FixedBy.Format(selectedValue);
                ListItem item = new ListItem(fvalue, selectedValue);
                item.Selected = true;
                this.FixedBy1.Items.Insert(0, item);
            }
        }
    }
    
    
    this.FixedBy1.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "buglog"), "--PLEASE_SELECT--"));
    
    
    
  }
  
  
  /// <summary>
  /// Priority choices are a fixed list. A stored value must equal one of these values, or its
  /// formatted form must match, or the fallback inserts it at the top.
  /// </summary>
  protected virtual void  PopulatePriority1DropDownList(string selectedValue, int maxItems)
  {
    this.Priority1.Items.Clear();
    {
      ListItem newItem;
      newItem = new ListItem("Critical", "Critical");
      this.Priority1.Items.Add(newItem);
      newItem = new ListItem("High", "High");
      this.Priority1.Items.Add(newItem);
      newItem = new ListItem("Medum", "Medum");
      this.Priority1.Items.Add(newItem);
      newItem = new ListItem("Low", "Low");
      this.Priority1.Items.Add(newItem);
    }

    // Setup the selected item.
    if (selectedValue != null && selectedValue.Length > 0)
    {
        if (! MiscUtils.SetSelectedValue(this.Priority1,selectedValue))
        {
            if (! MiscUtils.SetSelectedValue(this.Priority1, buglog.Business.BaseBugsTraceTable.Priority.Format(selectedValue)))
            {
                string fvalue = buglog.Business.BaseBugsTraceTable.Priority.Format(selectedValue);
                ListItem item = new ListItem(fvalue, selectedValue);
                item.Selected = true;
                this.Priority1.Items.Insert(0, item);
            }
        }
    }
    
    
    this.Priority1.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "buglog"), "--PLEASE_SELECT--"));
    
    
    
  }
  
  
  /// <summary>
  /// Status choices are a fixed list of three values, with the same selection fallback as
  /// Priority1.
  /// </summary>
  protected virtual void  PopulateStatus1DropDownList(string selectedValue, int maxItems)
  {
    this.Status1.Items.Clear();
    {
      ListItem newItem;
      newItem = new ListItem("Open", "Open");
      this.Status1.Items.Add(newItem);
      newItem = new ListItem("Fixed", "Fixed");
      this.Status1.Items.Add(newItem);
      newItem = new ListItem("Closed", "Closed");
      this.Status1.Items.Add(newItem);
    }

    // Setup the selected item.
    if (selectedValue != null && selectedValue.Length > 0)
    {
        if (! MiscUtils.SetSelectedValue(this.Status1,selectedValue))
        {
            if (! MiscUtils.SetSelectedValue(this.Status1, buglog.Business.BaseBugsTraceTable.Status.Format(selectedValue)))
            {
                string fvalue = buglog.Business.BaseBugsTraceTable.Status.Format(selectedValue);
                ListItem item = new ListItem(fvalue, selectedValue);
                item.Selected = true;
                this.Status1.Items.Insert(0, item);
            }
        }
    }
    
    
    this.Status1.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "buglog"), "--PLEASE_SELECT--"));
    
    
    
  }
  
  
  /// <summary>
  /// Same user loading and fallback selection as the other user drop-downs, bound to the UserId0
  /// column.
  /// </summary>
  protected virtual void  PopulateUserId2DropDownList(string selectedValue, int maxItems)
  {
    WhereClause wc = CreateWhereClause_UserId2DropDownList();
    OrderBy orderBy = new OrderBy(false, true);
    orderBy.Add(UsersTable.LastName, OrderByItem.OrderDir.Asc);

    this.UserId2.Items.Clear();
    foreach (UsersRecord itemValue in BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems))
    {
      // Create the item and add to the list.
      string cvalue = null;
      string fvalue = null;
      if (itemValue.UserId0Specified)
      {
        cvalue = itemValue.UserId0.ToString();

        fvalue = itemValue.Format(UsersTable.LastName);
      }
      ListItem newItem = new ListItem(fvalue, cvalue);
      this.UserId2.Items.Add(newItem);
    }

    // Setup the selected item.
    if (selectedValue != null && selectedValue.Length > 0)
    {
        if (! MiscUtils.SetSelectedValue(this.UserId2,selectedValue))
        {
            if (! MiscUtils.SetSelectedValue(this.UserId2, buglog.Business.BaseBugsTraceTable.UserId0.Format(selectedValue)))
            {
                string fvalue = buglog.Business.BaseBugsTraceTable.UserId0.Format(selectedValue);
                ListItem item = new ListItem(fvalue, selectedValue);
                item.Selected = true;
                this.UserId2.Items.Insert(0, item);
            }
        }
    }
    
    
    this.UserId2.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "buglog"), "--PLEASE_SELECT--"));
    
    
    
  }
  
/// <summary>
/// Server-side path of the add-user button. The url is resolved first by this control's
/// ModifyRedirectUrl and then by the page's. The redirect happens only if both succeed, after
/// Page.ShouldSaveControlsToSession is set.
/// </summary>
public virtual void AssignedTo1AddRecordLink_Click(object sender, System.Web.UI.ImageClickEventArgs args)
 {
   String url = "../Users/AddUsersPage.aspx";
   bool redirectTarget = true;
   String fromSaveAndContinue = null;
   string args1 = fromSaveAndContinue;
   try
   {
        DbUtils.StartTransaction();

      url = this.ModifyRedirectUrl(url, "", false);
      url = this.Page.ModifyRedirectUrl(url, "", false);
        Page.CommitTransaction(sender);
    }
    catch(Exception ex)
    {
      Page.RollBackTransaction(sender);
      redirectTarget = false;
      Page.ErrorOnPage = true;
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE",  ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
  
    if (redirectTarget)
      {
        this.Page.ShouldSaveControlsToSession = true;
        this.Page.Response.Redirect(url);
      }
      else
      {
        if (args1 != null && !redirectTarget)
        {
            this.Page.ShouldSaveControlsToSession = true;
            Page.CloseWindow(true);
        }
      }
}  

public virtual void BugsTraceCopyButton1_Click(object sender, System.Web.UI.ImageClickEventArgs args)
 {
   // The {PK} placeholder is filled from the current record. With no record shown,
   // ModifyRedirectUrl throws, and the user gets an alert instead of a redirect.
   String url = "../bugsTrace/AddBugsTracePage.aspx?BugsTrace={PK}";
   bool redirectTarget = true;
   String fromSaveAndContinue = null;
   string args1 = fromSaveAndContinue;
   try
   {
        DbUtils.StartTransaction();

      url = this.ModifyRedirectUrl(url, "", false);
      url = this.Page.ModifyRedirectUrl(url, "", false);
        Page.CommitTransaction(sender);
    }
    catch(Exception ex)
    {
      Page.RollBackTransaction(sender);
      redirectTarget = false;
      Page.ErrorOnPage = true;
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE",  ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
  
    if (redirectTarget)
      {
        this.Page.ShouldSaveControlsToSession = true;
        this.Page.Response.Redirect(url);
      }
      else
      {
        if (args1 != null && !redirectTarget)
        {
            this.Page.ShouldSaveControlsToSession = true;
            Page.CloseWindow(true);
        }
      }
}  

/// <summary>
/// GetRecord returns null only when neither DataSource nor RecordUniqueId is set. After the delete,
/// ResetData reloads the list, and LoadData clamps the index to the remaining rows.
/// </summary>
public virtual void BugsTraceDeleteButton1_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    try
    {
      DbUtils.StartTransaction();

      if (! Page.IsPageRefresh)
      {
        BugsTraceRecord rec = GetRecord();
        if (rec == null)
        {
          throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "buglog"));
        }
    
        Delete();
        this.DataChanged = true;
        this.ResetData = true;
      }

      Page.CommitTransaction(sender);
    }
    catch(Exception ex)
    {
      Page.RollBackTransaction(sender);
      Page.ErrorOnPage = true;
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE",  ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
  }

public virtual void BugsTraceNewButton1_Click(object sender, System.Web.UI.ImageClickEventArgs args)
 {
   // This url has no placeholders, so ModifyRedirectUrl does not need a current record.
   String url = "../bugsTrace/AddBugsTracePage.aspx";
   bool redirectTarget = true;
   String fromSaveAndContinue = null;
   string args1 = fromSaveAndContinue;
   try
   {
        DbUtils.StartTransaction();

      url = this.ModifyRedirectUrl(url, "", false);
      url = this.Page.ModifyRedirectUrl(url, "", false);
        Page.CommitTransaction(sender);
    }
    catch(Exception ex)
    {
      Page.RollBackTransaction(sender);
      redirectTarget = false;
      Page.ErrorOnPage = true;
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE",  ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
  
    if (redirectTarget)
      {
        this.Page.ShouldSaveControlsToSession = true;
        this.Page.Response.Redirect(url);
      }
      else
      {
        if (args1 != null && !redirectTarget)
        {
            this.Page.ShouldSaveControlsToSession = true;
            Page.CloseWindow(true);
        }
      }
}  

/// <summary>
/// Finds the control with ID BugsTraceRecordControl1 on the page, casts it to the derived type and
/// sets ResetData. For this control that reloads the record and discards unsaved input.
/// </summary>
public virtual void BugsTraceRefreshButton1_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    try
    {
      DbUtils.StartTransaction();

      ((BugsTraceRecordControl1) Page.FindControlRecursively("BugsTraceRecordControl1")).ResetData = true;
      Page.CommitTransaction(sender);
    }
    catch(Exception ex)
    {
      Page.RollBackTransaction(sender);
      Page.ErrorOnPage = true;
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
  }

/// <summary>
/// Clears both filter selections and the remembered record. The reload then rebuilds the clause
/// with no list selection; any filter entries still in session count, and otherwise the BugsTrace
/// query-string key applies.
/// </summary>
public virtual void BugsTraceResetButton1_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    try
    {
      DbUtils.StartTransaction();

      this.AssignedToFilter1.ClearSelection();
      this.FixedByFilter1.ClearSelection();
    this.RecordUniqueId = null;
    this.DataChanged = true;

      Page.CommitTransaction(sender);
    }
    catch(Exception ex)
    {
      Page.RollBackTransaction(sender);
      Page.ErrorOnPage = true;
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
  }

/// <summary>
/// Saves through SaveDataOnPage; a concurrency or parse failure rolls back and shows an alert.
/// </summary>
public virtual void BugsTraceSaveButton1_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    try
    {
      DbUtils.StartTransaction();

      SaveDataOnPage();

      Page.CommitTransaction(sender);
    }
    catch(Exception ex)
    {
      Page.RollBackTransaction(sender);
      Page.ErrorOnPage = true;
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
  }

/// <summary>
/// Same popup and redirect handling as AssignedTo1AddRecordLink_Click, used by the fixed-by field.
/// </summary>
public virtual void FixedBy1AddRecordLink_Click(object sender, System.Web.UI.ImageClickEventArgs args)
 {
   String url = "../Users/AddUsersPage.aspx";
   bool redirectTarget = true;
   String fromSaveAndContinue = null;
   string args1 = fromSaveAndContinue;
   try
   {
        DbUtils.StartTransaction();

      url = this.ModifyRedirectUrl(url, "", false);
      url = this.Page.ModifyRedirectUrl(url, "", false);
        Page.CommitTransaction(sender);
    }
    catch(Exception ex)
    {
      Page.RollBackTransaction(sender);
      redirectTarget = false;
      Page.ErrorOnPage = true;
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE",  ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
  
    if (redirectTarget)
      {
        this.Page.ShouldSaveControlsToSession = true;
        this.Page.Response.Redirect(url);
      }
      else
      {
        if (args1 != null && !redirectTarget)
        {
            this.Page.ShouldSaveControlsToSession = true;
            Page.CloseWindow(true);
        }
      }
}  

/// <summary>
/// Same popup and redirect handling as AssignedTo1AddRecordLink_Click, used by the UserId2 field.
/// </summary>
public virtual void UserId2AddRecordLink_Click(object sender, System.Web.UI.ImageClickEventArgs args)
 {
   String url = "../Users/AddUsersPage.aspx";
   bool redirectTarget = true;
   String fromSaveAndContinue = null;
   string args1 = fromSaveAndContinue;
   try
   {
        DbUtils.StartTransaction();

      url = this.ModifyRedirectUrl(url, "", false);
      url = this.Page.ModifyRedirectUrl(url, "", false);
        Page.CommitTransaction(sender);
    }
    catch(Exception ex)
    {
      Page.RollBackTransaction(sender);
      redirectTarget = false;
      Page.ErrorOnPage = true;
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE",  ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
  
    if (redirectTarget)
      {
        this.Page.ShouldSaveControlsToSession = true;
        this.Page.Response.Redirect(url);
      }
      else
      {
        if (args1 != null && !redirectTarget)
        {
            this.Page.ShouldSaveControlsToSession = true;
            Page.CloseWindow(true);
        }
      }
}  

public virtual void BugsTraceFilterButton1_Click(object sender, EventArgs args)
  {
    try
    {
      DbUtils.StartTransaction();

      this.DataChanged = true;
      Page.CommitTransaction(sender);
    }
    catch(Exception ex)
    {
      Page.RollBackTransaction(sender);
      Page.ErrorOnPage = true;
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
  }


    /// <summary>
    /// Re-applies the posted value. A value missing from the server-side list is added at the top
    /// and selected instead of being lost.
    /// </summary>
    protected virtual void AssignedTo1_SelectedIndexChanged(object sender, EventArgs args)
    {
            string assignedTo1 = MiscUtils.GetValueSelectedPageRequest(this.AssignedTo1);
        if(assignedTo1 != null && assignedTo1.Length > 0)
        {
            if (!MiscUtils.SetSelectedValue(AssignedTo1, assignedTo1))
            {
                if (!MiscUtils.SetSelectedValue(AssignedTo1, buglog.Business.BaseBugsTraceTable.AssignedTo.Format(assignedTo1)))
                {
                    string fvalue_assignedTo1 = buglog.Business.BaseBugsTraceTable.AssignedTo.Format(assignedTo1);
                    ListItem item = new ListItem(fvalue_assignedTo1, assignedTo1);
                    item.Selected = true;
                    this.AssignedTo1.Items.Insert(0, item);
                }
            }
        }
        

    }

  /// <summary>
  /// Same re-selection of the posted value as AssignedTo1_SelectedIndexChanged, for FixedBy1.
  /// </summary>
  protected virtual void FixedBy1_SelectedIndexChanged(object sender, EventArgs args)
    {
            string fixedBy1 = MiscUtils.GetValueSelectedPageRequest(this.FixedBy1);
        if(fixedBy1 != null && fixedBy1.Length > 0)
        {
            if (!MiscUtils.SetSelectedValue(FixedBy1, fixedBy1))
            {
                if (!MiscUtils.SetSelectedValue(FixedBy1, buglog.Business.BaseBugsTraceTable.FixedBy.Format(fixedBy1)))
                {
                    string fvalue_fixedBy1 = buglog.Business.BaseBugsTraceTable.FixedBy.Format(fixedBy1);
                    ListItem item = new ListItem(fvalue_fixedBy1, fixedBy1);
                    item.Selected = true;
                    this.FixedBy1.Items.Insert(0, item);
                }
            }
        }
        

    }

  /// <summary>
  /// Same re-selection of the posted value, applied to the fixed Priority1 list.
  /// </summary>
  protected virtual void Priority1_SelectedIndexChanged(object sender, EventArgs args)
    {
            string priority1 = MiscUtils.GetValueSelectedPageRequest(this.Priority1);
        if(priority1 != null && priority1.Length > 0)
        {
            if (!MiscUtils.SetSelectedValue(Priority1, priority1))
            {
                if (!MiscUtils.SetSelectedValue(Priority1, buglog.Business.BaseBugsTraceTable.Priority.Format(priority1)))
                {
                    string fvalue_priority1 = buglog.Business.BaseBugsTraceTable.Priority.Format(priority1);
                    ListItem item = new ListItem(fvalue_priority1, priority1);
                    item.Selected = true;
                    this.Priority1.Items.Insert(0, item);
                }
            }
        }
        

    }

  /// <summary>
  /// Same re-selection of the posted value, applied to the fixed Status1 list.
  /// </summary>
  protected virtual void Status1_SelectedIndexChanged(object sender, EventArgs args)
    {
            string status1 = MiscUtils.GetValueSelectedPageRequest(this.Status1);
        if(status1 != null && status1.Length > 0)
        {
            if (!MiscUtils.SetSelectedValue(Status1, status1))
            {
                if (!MiscUtils.SetSelectedValue(Status1, buglog.Business.BaseBugsTraceTable.Status.Format(status1)))
                {
                    string fvalue_status1 = buglog.Business.BaseBugsTraceTable.Status.Format(status1);
                    ListItem item = new ListItem(fvalue_status1, status1);
                    item.Selected = true;
                    this.Status1.Items.Insert(0, item);
                }
            }
        }
        

    }

  /// <summary>
  /// Same re-selection of the posted value, applied to the UserId2 list.
  /// </summary>
  protected virtual void UserId2_SelectedIndexChanged(object sender, EventArgs args)
    {
            string userId2 = MiscUtils.GetValueSelectedPageRequest(this.UserId2);
        if(userId2 != null && userId2.Length > 0)
        {
            if (!MiscUtils.SetSelectedValue(UserId2, userId2))
            {
                if (!MiscUtils.SetSelectedValue(UserId2, buglog.Business.BaseBugsTraceTable.UserId0.Format(userId2)))
                {
                    string fvalue_userId2 = buglog.Business.BaseBugsTraceTable.UserId0.Format(userId2);
                    ListItem item = new ListItem(fvalue_userId2, userId2);
                    item.Selected = true;
                    this.UserId2.Items.Insert(0, item);
                }
            }
        }
        

    }

#endregion

#region "Properties"

  
  /// <summary>
  /// Kept across postbacks through SaveViewState and LoadViewState. DataBind sets it to false once
  /// a stored record is bound.
  /// </summary>
  public virtual bool IsNewRecord
  {
    get
    {
      return(_IsNewRecord);
    }
    set
    {
      _IsNewRecord = value;
    }
  }
  private bool _IsNewRecord = true;

  
  /// <summary>
  /// Per-request flag set by handlers and read in Control_PreRender to decide whether to reload.
  /// </summary>
  public virtual bool DataChanged
  {
    get
    {
      return(_DataChanged);
    }
    set
    {
      _DataChanged = value;
    }
  }
  private bool _DataChanged = false;
  
  /// <summary>
  /// Per-request flag that forces a reload. SaveData, Delete and Refresh set it.
  /// </summary>
  public virtual bool ResetData
  {
    get
    {
      return(_ResetData);
    }
    set
    {
      _ResetData = value;
    }
  }
  private bool _ResetData = false;
  
  /// <summary>
  /// XML key of the record last bound, stored straight in ViewState. It is null when no record is
  /// shown.
  /// </summary>
  public string RecordUniqueId
  {
    get
    {
      return((string)ViewState["BaseBugsTraceRecordControl1_Rec"]);
    }
    set
    {
      ViewState["BaseBugsTraceRecordControl1_Rec"] = value;
    }
  }
  
  
  /// <summary>
  /// Null until LoadData runs, which happens in PreRender or at the start of SaveData.
  /// </summary>
  public BugsTraceRecord DataSource
  {
    get
    {
      return (BugsTraceRecord)_DataSource;
    }
    set
    {
      _DataSource = value;
    }
  }
  private BugsTraceRecord _DataSource = null;
  
  /// <summary>
  /// Checksum of the record as first shown, round-tripped through ViewState. SaveData compares it
  /// with the database.
  /// </summary>
  public virtual string CheckSum {
    get {
      return _checkSum;
    }
    set {
      _checkSum = value;
    }
  }
  
  private string _checkSum;
  
  /// <summary>
  /// Count of matching records from LoadData. It is not persisted and is 0 until LoadData runs in a
  /// request.
  /// </summary>
  public virtual int TotalPages
  {
    get
    {
      return(_TotalPages);
    }
    set
    {
      _TotalPages = value;
    }
  }
  private int _TotalPages;

  
  /// <summary>
  /// Zero-based position of the shown record, restored from session in Init and from ViewState on
  /// postback.
  /// </summary>
  public virtual int PageIndex
  {
    get
    {
      return(_PageIndex);
    }
    set
    {
      _PageIndex = value;
    }
  }
  private int _PageIndex = 0;

  
  public virtual bool DisplayLastPage
  {
    get
    {
      return(_DisplayLastPage);
    }
    set
    {
      _DisplayLastPage = value;
    }
  }
  private bool _DisplayLastPage;

  
  /// <summary>
  /// Order passed to GetRecords through CreateOrderBy.
  /// </summary>
  public OrderBy CurrentSortOrder
  {
    get
    {
      return(_CurrentSortOrder);
    }
    set
    {
      _CurrentSortOrder = value;
    }
  }
  private OrderBy _CurrentSortOrder = null;
  
  /// <summary>
  /// Each child-control accessor searches the control tree by ID on every call; nothing is cached.
  /// </summary>
  public System.Web.UI.WebControls.DropDownList AssignedTo1
  {
    get
    {
      return((System.Web.UI.WebControls.DropDownList)(MiscUtils.FindControlRecursively(this, "AssignedTo1")));
    }
  }
    
  public System.Web.UI.WebControls.ImageButton AssignedTo1AddRecordLink
  {
    get
    {
      return((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "AssignedTo1AddRecordLink")));
    }
  }
  
  public System.Web.UI.WebControls.ListBox AssignedToFilter1
  {
    get
    {
      return((System.Web.UI.WebControls.ListBox)(MiscUtils.FindControlRecursively(this, "AssignedToFilter1")));
    }
  }
    
  public System.Web.UI.WebControls.Literal AssignedToLabel2
  {
    get
    {
      return((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "AssignedToLabel2")));
    }
  }
    
  public System.Web.UI.WebControls.Literal AssignedToLabel3
  {
    get
    {
      return((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "AssignedToLabel3")));
    }
  }
    
  public System.Web.UI.WebControls.TextBox BugDescription1
  {
    get
    {
      return((System.Web.UI.WebControls.TextBox)(MiscUtils.FindControlRecursively(this, "BugDescription1")));
    }
  }
    
  public System.Web.UI.WebControls.Literal BugDescriptionLabel1
  {
    get
    {
      return((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "BugDescriptionLabel1")));
    }
  }

  public System.Web.UI.WebControls.ImageButton BugsTraceCopyButton1
  {
    get
    {
      return((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "BugsTraceCopyButton1")));
    }
  }

  public System.Web.UI.WebControls.ImageButton BugsTraceDeleteButton1
  {
    get
    {
      return((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "BugsTraceDeleteButton1")));
    }
  }

  public IThemeButton BugsTraceFilterButton1
  {
    get
    {
      return((IThemeButton)(MiscUtils.FindControlRecursively(this, "BugsTraceFilterButton1")));
    }
  }

  public System.Web.UI.WebControls.ImageButton BugsTraceNewButton1
  {
    get
    {
      return((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "BugsTraceNewButton1")));
    }
  }

  /// <summary>
  /// The pagination control is used through the IPaginationShort interface for its buttons and page
  /// labels.
  /// </summary>
  public IPaginationShort BugsTracePagination1
  {
    get
    {
      return((IPaginationShort)(MiscUtils.FindControlRecursively(this, "BugsTracePagination1")));
    }
  }

  public System.Web.UI.WebControls.ImageButton BugsTraceRefreshButton1
  {
    get
    {
      return((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "BugsTraceRefreshButton1")));
    }
  }

  public System.Web.UI.WebControls.ImageButton BugsTraceResetButton1
  {
    get
    {
      return((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "BugsTraceResetButton1")));
    }
  }

  public System.Web.UI.WebControls.ImageButton BugsTraceSaveButton1
  {
    get
    {
      return((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "BugsTraceSaveButton1")));
    }
  }

  public System.Web.UI.WebControls.Literal BugsTraceTitle1
  {
    get
    {
      return((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "BugsTraceTitle1")));
    }
  }
    
  public System.Web.UI.WebControls.TextBox Data2
  {
    get
    {
      return((System.Web.UI.WebControls.TextBox)(MiscUtils.FindControlRecursively(this, "Data2")));
    }
  }
    
  public System.Web.UI.WebControls.Literal DataLabel1
  {
    get
    {
      return((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "DataLabel1")));
    }
  }
    
  public System.Web.UI.WebControls.TextBox Enviroment1
  {
    get
    {
      return((System.Web.UI.WebControls.TextBox)(MiscUtils.FindControlRecursively(this, "Enviroment1")));
    }
  }
    
  public System.Web.UI.WebControls.Literal EnviromentLabel1
  {
    get
    {
      return((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "EnviromentLabel1")));
    }
  }
    
  public System.Web.UI.WebControls.DropDownList FixedBy1
  {
    get
    {
      return((System.Web.UI.WebControls.DropDownList)(MiscUtils.FindControlRecursively(this, "FixedBy1")));
    }
  }
    
  public System.Web.UI.WebControls.ImageButton FixedBy1AddRecordLink
  {
    get
    {
      return((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "FixedBy1AddRecordLink")));
    }
  }
  
  public System.Web.UI.WebControls.ListBox FixedByFilter1
  {
    get
    {
      return((System.Web.UI.WebControls.ListBox)(MiscUtils.FindControlRecursively(this, "FixedByFilter1")));
    }
  }
    
  public System.Web.UI.WebControls.Literal FixedByLabel2
  {
    get
    {
      return((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "FixedByLabel2")));
    }
  }
    
  public System.Web.UI.WebControls.Literal FixedByLabel3
  {
    get
    {
      return((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "FixedByLabel3")));
    }
  }
    
  public System.Web.UI.WebControls.TextBox Note1
  {
    get
    {
      return((System.Web.UI.WebControls.TextBox)(MiscUtils.FindControlRecursively(this, "Note1")));
    }
  }
    
  public System.Web.UI.WebControls.Literal NoteLabel1
  {
    get
    {
      return((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "NoteLabel1")));
    }
  }
    
  public System.Web.UI.WebControls.DropDownList Priority1
  {
    get
    {
      return((System.Web.UI.WebControls.DropDownList)(MiscUtils.FindControlRecursively(this, "Priority1")));
    }
  }
    
  public System.Web.UI.WebControls.Literal PriorityLabel1
  {
    get
    {
      return((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "PriorityLabel1")));
    }
  }
    
  public System.Web.UI.WebControls.DropDownList Status1
  {
    get
    {
      return((System.Web.UI.WebControls.DropDownList)(MiscUtils.FindControlRecursively(this, "Status1")));
    }
  }
    
  public System.Web.UI.WebControls.Literal StatusLabel1
  {
    get
    {
      return((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "StatusLabel1")));
    }
  }
    
  public System.Web.UI.WebControls.TextBox StepsToReproduce1
  {
    get
    {
      return((System.Web.UI.WebControls.TextBox)(MiscUtils.FindControlRecursively(this, "StepsToReproduce1")));
    }
  }
    
  public System.Web.UI.WebControls.Literal StepsToReproduceLabel1
  {
    get
    {
      return((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "StepsToReproduceLabel1")));
    }
  }
    
  public System.Web.UI.WebControls.DropDownList UserId2
  {
    get
    {
      return((System.Web.UI.WebControls.DropDownList)(MiscUtils.FindControlRecursively(this, "UserId2")));
    }
  }
    
  public System.Web.UI.WebControls.ImageButton UserId2AddRecordLink
  {
    get
    {
      return((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "UserId2AddRecordLink")));
    }
  }
    
  public System.Web.UI.WebControls.Literal UserIDLabel1
  {
    get
    {
      return((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "UserIDLabel1")));
    }
  }
  

  
  /// <summary>
  /// Lookup errors are ignored so that urls without placeholders still work. A url containing '{'
  /// needs a record, otherwise the no-record message is thrown.
  /// </summary>
  public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
  {
    BugsTraceRecord rec =null;

    try
    {
      rec = GetRecord();
    }
    catch (Exception)
    {
      // Ignore exception. If the url contains a parameter to the current
      // record, it will throw an exception.
    }

    if (rec == null && url.IndexOf("{") >= 0)
    {
      // Redirect URL contains a record parameter for a record that does
      // not exist so throw an exception.

      throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "buglog"));
    }

    // Populate Url place holders with this record's values.
    return(ModifyRedirectUrl(url, arg, rec, bEncrypt));
  }

  
  
  /// <summary>
  /// Prefers the record loaded this request. In click handlers, which run before PreRender,
  /// DataSource is usually null, so the record is re-read by the key in RecordUniqueId.
  /// </summary>
  public BugsTraceRecord GetRecord()
  {
    if (this.DataSource != null)
      return(this.DataSource);

    if (this.RecordUniqueId != null)
    {
      BugsTraceRecord rec = BaseBugsTraceTable.GetRecord(this.RecordUniqueId, true);
      return (rec);
    }
    return null;
  }

  /// <summary>
  /// Hides the base Page with a cast to BaseApplicationPage; a host page of another type throws
  /// InvalidCastException.
  /// </summary>
  public new BaseApplicationPage Page
  {
    get
    {
      return ((BaseApplicationPage)base.Page);
    }
  }
#endregion
  

}

#endregion

} // End of namespace
