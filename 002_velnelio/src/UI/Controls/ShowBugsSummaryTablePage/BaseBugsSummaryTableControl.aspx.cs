/*
 * Runs a paged, sortable, filterable grid of bug-summary records inside an ASP.NET Web Forms
 * control. Control_Init wires the pager, toolbar buttons, sort headers and filters to handlers,
 * and restores search text, filter choices, sort order, page size and page index from session.
 * Most handlers only change state and raise DataChanged or ResetData. Control_PreRender then
 * reloads once: LoadData builds the where clause, counts rows, clamps the page and fetches it, and
 * DataBind fills the pager, filter lists and repeater rows. Paging and pending deletions survive
 * postbacks through view state, filter values are mirrored into session for the autocomplete path,
 * and the export and report handlers reuse CreateWhereClause and CreateOrderBy so their output
 * follows the on-screen filters.
 */
#region "Imports"

using System;
using System.Web.UI;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.UI.WebControls;
using System.Text.RegularExpressions;

using BaseClasses;
using BaseClasses.Utils;

using BaseClasses.Data;

using velnelio.UI;
using velnelio.Data;
using velnelio.Business;


#endregion

namespace velnelio.UI.Controls.ShowBugsSummaryTablePage
{
/// <summary>
/// Request-scoped state sits in plain properties backed by fields: paging, flags, sort order, the
/// record array and the deletion list. Across postbacks, only sort order, page index, page size and
/// DeletedRecordIds are carried, through SaveViewState and LoadViewState. The session methods carry
/// the same values plus the filter values, and the autocomplete path reads its own copies of the
/// filter values.
/// </summary>
public class BaseBugsSummaryTableControl : BaseApplicationTableControl
{
        /// <summary>
        /// Lifecycle handlers are subscribed in the constructor so they are attached before the
        /// control's own Init fires. ASP.NET then runs them in lifecycle order: Init, Load,
        /// postback event handlers, and PreRender last.
        /// </summary>
        public BaseBugsSummaryTableControl()
  {
    this.Init += new System.EventHandler(Control_Init);
    this.Load += new System.EventHandler(Control_Load);
    this.PreRender += new System.EventHandler(Control_PreRender);
  }
  
  /// <summary>
  /// Child-control handlers must be attached during Init, before the postback event stage, or the
  /// clicks and selection changes posted by the browser are never raised. The session restore below
  /// runs only on a first request (not a postback), because on postbacks the controls and view
  /// state already hold the current values.
  /// </summary>
  protected virtual void Control_Init(object sender, System.EventArgs e)
  {
    this.BugsSummaryPagination.FirstPage.Click += new ImageClickEventHandler(this.BugsSummaryPagination_FirstPage_Click);
    this.BugsSummaryPagination.LastPage.Click += new ImageClickEventHandler(this.BugsSummaryPagination_LastPage_Click);
    this.BugsSummaryPagination.NextPage.Click += new ImageClickEventHandler(this.BugsSummaryPagination_NextPage_Click);
    this.BugsSummaryPagination.PageSizeButton.Click += new EventHandler(this.BugsSummaryPagination_PageSizeButton_Click);
    this.BugsSummaryPagination.PreviousPage.Click += new ImageClickEventHandler(this.BugsSummaryPagination_PreviousPage_Click);
    this.AssignedLabel.Click += new EventHandler(this.AssignedLabel_Click);
    this.DateLabel.Click += new EventHandler(this.DateLabel_Click);
    this.DescriptionLabel.Click += new EventHandler(this.DescriptionLabel_Click);
    this.EnvironmentLabel.Click += new EventHandler(this.EnvironmentLabel_Click);
    this.FixedByLabel.Click += new EventHandler(this.FixedByLabel_Click);
    this.PriorityIDLabel1.Click += new EventHandler(this.PriorityIDLabel1_Click);
    this.StatusIDLabel.Click += new EventHandler(this.StatusIDLabel_Click);
    this.StepsToReproduceLabel.Click += new EventHandler(this.StepsToReproduceLabel_Click);
    this.TaskIDLabel.Click += new EventHandler(this.TaskIDLabel_Click);
    this.TestCaseIDLabel.Click += new EventHandler(this.TestCaseIDLabel_Click);
    this.userIDLabel1.Click += new EventHandler(this.userIDLabel1_Click);
    this.BugsSummaryCopyButton.Click += new ImageClickEventHandler(this.BugsSummaryCopyButton_Click);
    this.BugsSummaryDeleteButton.Click += new ImageClickEventHandler(this.BugsSummaryDeleteButton_Click);
    this.BugsSummaryEditButton.Click += new ImageClickEventHandler(this.BugsSummaryEditButton_Click);
    this.BugsSummaryExportButton.Click += new ImageClickEventHandler(this.BugsSummaryExportButton_Click);
    // Registering the export button as a full postback trigger for the enclosing UpdatePanel makes
    // it do a normal page post. Its handler replaces the response with a file download, which an
    // asynchronous partial update cannot deliver. The Excel, PDF and Word buttons below are
    // registered the same way for the same reason.
    this.Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "BugsSummaryExportButton"), (UpdatePanel)MiscUtils.GetParentControlObject(this, "BugsSummaryTableControlUpdatePanel"));
    this.BugsSummaryExportExcelButton.Click += new ImageClickEventHandler(this.BugsSummaryExportExcelButton_Click);
    this.Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "BugsSummaryExportExcelButton"), (UpdatePanel)MiscUtils.GetParentControlObject(this, "BugsSummaryTableControlUpdatePanel"));
    this.BugsSummaryImportButton.Click += new ImageClickEventHandler(this.BugsSummaryImportButton_Click);
    this.BugsSummaryNewButton.Click += new ImageClickEventHandler(this.BugsSummaryNewButton_Click);
    this.BugsSummaryPDFButton.Click += new ImageClickEventHandler(this.BugsSummaryPDFButton_Click);
    this.Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "BugsSummaryPDFButton"), (UpdatePanel)MiscUtils.GetParentControlObject(this, "BugsSummaryTableControlUpdatePanel"));
    this.BugsSummaryRefreshButton.Click += new ImageClickEventHandler(this.BugsSummaryRefreshButton_Click);
    this.BugsSummaryResetButton.Click += new ImageClickEventHandler(this.BugsSummaryResetButton_Click);
    this.BugsSummaryWordButton.Click += new ImageClickEventHandler(this.BugsSummaryWordButton_Click);
    this.Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "BugsSummaryWordButton"), (UpdatePanel)MiscUtils.GetParentControlObject(this, "BugsSummaryTableControlUpdatePanel"));
    this.BugsSummarySearchButton.Button.Click+= new EventHandler(this.BugsSummarySearchButton_Click);
    this.PriorityIDFilter.SelectedIndexChanged += new EventHandler(this.PriorityIDFilter_SelectedIndexChanged);
    this.userIDFilter.SelectedIndexChanged += new EventHandler(this.userIDFilter_SelectedIndexChanged);

    // Read from session 
    if (!Page.IsPostBack && this.InSession(this.BugsSummarySearchArea))
      this.BugsSummarySearchArea.Text = this.GetFromSession(this.BugsSummarySearchArea);
    // The saved value is first added as a temporary list item so that SelectedValue has a matching
    // entry to select. DataBind later clears and rebuilds the list, carrying this selection over
    // through MiscUtils.GetSelectedValue.
    if (!Page.IsPostBack && this.InSession(this.PriorityIDFilter))
    {
      // The same saved string serves as both the text and the value of the placeholder item. It is
      // replaced when PopulatePriorityIDFilter clears and rebuilds the list.
      this.PriorityIDFilter.Items.Add(new ListItem(this.GetFromSession(this.PriorityIDFilter), this.GetFromSession(this.PriorityIDFilter)));
      this.PriorityIDFilter.SelectedValue = this.GetFromSession(this.PriorityIDFilter);
    }
    if (!Page.IsPostBack && this.InSession(this.userIDFilter))
    {
      this.userIDFilter.Items.Add(new ListItem(this.GetFromSession(this.userIDFilter), this.GetFromSession(this.userIDFilter)));
      this.userIDFilter.SelectedValue = this.GetFromSession(this.userIDFilter);
    }
    // The sort order is stored in session as XML, produced by ToXmlString in
    // SaveControlsToSession. When nothing is stored, a fresh OrderBy is built with the same
    // constructor arguments used in LoadViewState and the reset handler, so all three fallbacks
    // agree.
    if (this.InSession(this, "Order_By"))
      this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
        else
            this.CurrentSortOrder = new OrderBy(true, true);

    // Page size defaults to 10 and page index to 0 when session holds nothing. Convert.ToInt32
    // throws FormatException if a stored value is not numeric, and nothing in Init catches it.
    this.PageSize = Convert.ToInt32(this.GetFromSession(this, "Page_Size", "10"));
    this.PageIndex = Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));
    
    // Clearing right after reading means stored values are applied once, on the first request
    // after they were saved. Later postbacks carry paging and sort through view state instead.
    this.ClearControlsFromSession();

  }
  
  /// <summary>
  /// Runs on every request, before postback event handlers. The _Ajax session copies are therefore
  /// refreshed from whatever the browser just posted, and the autocomplete where-clause overload
  /// reads those copies rather than the controls.
  /// </summary>
  protected virtual void Control_Load(object sender, System.EventArgs e)
  {
    this.SaveControlsToSession_Ajax();
    // The client-side handler returns the result of confirm(). When the user cancels, the click
    // does not post back, so BugsSummaryDeleteButton_Click runs only after the user accepts.
    this.BugsSummaryDeleteButton.Attributes.Add("onClick", "return (confirm('" + this.Page.GetResourceValue("DeleteConfirm", "velnelio") + "'));");
  }

  /// <summary>
  /// Fills DataSource with the rows to show on this request; it does not bind. Order matters: the
  /// where clause comes first, because a failed validation skips the database; page size must be
  /// known before TotalRecords is set, because that setter derives TotalPages; and the page index
  /// is clamped before the page is fetched. Control_PreRender calls it right before DataBind.
  /// </summary>
  public virtual void LoadData()
  {
    try {
      WhereClause wc = this.CreateWhereClause();
      // A where clause with RunQuery false means the search criteria were rejected. No count or
      // fetch happens, but AddNewRecords still runs so that blank rows the user asked for still
      // appear.
      if (wc != null && !wc.RunQuery)
      {
        // The search criteria failed validation
        ArrayList emptyList = new ArrayList(0);
        // ArrayList.ToArray(Type) returns an Array of the requested element type, which is why the
        // cast to BugsSummaryRecord[] succeeds. Here it yields an empty typed array, not null, so
        // DataBind still runs.
        this.DataSource = (BugsSummaryRecord[])emptyList.ToArray(Type.GetType("velnelio.Business.BugsSummaryRecord"));
        this.AddNewRecords();
        return;
      }
      
      OrderBy orderBy = this.CreateOrderBy();
      
      this.GetPageSize();
      
      // Setting TotalRecords also recomputes TotalPages from the current PageSize. For example, 23
      // matching rows with a page size of 10 give Math.Ceiling(2.3) = 3 pages.
      this.TotalRecords = BaseBugsSummaryTable.GetRecordCount(wc);
      
      // Clamps the page index into range. With 3 pages, a PageIndex of 5 (for example after
      // repeated Next clicks) becomes 2, a negative index becomes 0, and DisplayLastPage forces 2
      // regardless. With zero pages the index is always 0.
      if (this.TotalPages <= 0 || this.PageIndex < 0) {
        this.PageIndex = 0;
      } else if (this.DisplayLastPage  || this.PageIndex >= this.TotalPages) {
        this.PageIndex = this.TotalPages - 1;
      }
      if (this.TotalRecords <= 0) {
        // No records found
        ArrayList emptyList = new ArrayList(0);
        this.DataSource = (BugsSummaryRecord[])emptyList.ToArray(Type.GetType("velnelio.Business.BugsSummaryRecord"));
      }        
      else if (this.AddNewRecord > 0)
      {
        ArrayList alist = new ArrayList(0);
        foreach (BugsSummaryTableControlRow bugssumtctrl in this.GetRecordControls())
        {
          if (!bugssumtctrl.IsNewRecord)
          {
            bugssumtctrl.DataSource = bugssumtctrl.GetRecord();
            bugssumtctrl.GetUIData();
            alist.Add(bugssumtctrl.DataSource);
          }
        }
        this.DataSource = (BugsSummaryRecord[])alist.ToArray(Type.GetType("velnelio.Business.BugsSummaryRecord"));
      } else {
        // The third argument is a page number, not a row offset. Here it is the clamped PageIndex;
        // the autocomplete and report loops also pass a counter that advances by one page per
        // call.
        this.DataSource = BaseBugsSummaryTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
      }
      this.AddNewRecords();
    }
    catch (Exception ex)
    {
      throw ex;
    }
  }

  /// <summary>
  /// Binds the repeater to DataSource and then binds each row control to the record at the same
  /// position. This relies on the repeater producing exactly one item per array element, in order.
  /// Returns early when LoadData has not produced a DataSource, leaving the pager, filters and rows
  /// untouched.
  /// </summary>
  public override void DataBind()
    {
    base.DataBind();

    // Make sure that the DataSource is initialized.
    if (this.DataSource == null) {
      return;
    }
    
    // Called once per page, before any row binds, so that each listed foreign-key column is
    // handled for the whole record array at once rather than row by row.
    this.PreFetchForeignKeyValues();
    
    // Setup the pagination controls.
    BindPaginationControls();

                    // Populate the PriorityIDFilter filter's items.
                    this.PopulatePriorityIDFilter(MiscUtils.GetSelectedValue(this.PriorityIDFilter, this.GetFromSession(this.PriorityIDFilter)), 500);
                    // Populate the userIDFilter filter's items.
                    this.PopulateuserIDFilter(MiscUtils.GetSelectedValue(this.userIDFilter, this.GetFromSession(this.userIDFilter)), 500);

    // Setup data binding for alternating items.
    Repeater BugsSummaryTableControlRepeater = ((Repeater)FindControl("BugsSummaryTableControlRepeater"));
    // The repeater receives the same array that the loop below indexes, which keeps item positions
    // and array positions aligned.
    BugsSummaryTableControlRepeater.DataSource = this.DataSource;
    BugsSummaryTableControlRepeater.DataBind();

    int index = 0;
    foreach(RepeaterItem BugsSummaryTableControlItem in BugsSummaryTableControlRepeater.Items)
    {
      // Loop through all rows in the table, set its DataSource and call DataBind().
      BugsSummaryTableControlRow BugsSummaryTableControl = ((BugsSummaryTableControlRow)(BugsSummaryTableControlItem.FindControl("BugsSummaryTableControlRow")));
      // Each row control gets its record by index; the row's own DataBind fills its fields from
      // that record.
      BugsSummaryTableControl.DataSource = this.DataSource[index];
      BugsSummaryTableControl.DataBind();
      // Rows whose unique id appears in DeletedRecordIds stay bound but hidden. SaveData later
      // deletes them, and skips hidden rows for saving.
      BugsSummaryTableControl.Visible = !this.InDeletedRecordIds(BugsSummaryTableControl);
      index++;
    }
  }
    
  
    /// <summary>
    /// Passes the full record array with each of the seven foreign-key columns listed below:
    /// Assigned, FixedBy, PriorityID, StatusID, TaskID, TestCaseID and UserId0. Returns without
    /// doing anything when there is no DataSource.
    /// </summary>
    public void PreFetchForeignKeyValues()
  {
      if (this.DataSource == null) {
      return;
    }

    Page.PregetDfkaRecords(velnelio.Business.BaseBugsSummaryTable.Assigned, this.DataSource);
      Page.PregetDfkaRecords(velnelio.Business.BaseBugsSummaryTable.FixedBy, this.DataSource);
      Page.PregetDfkaRecords(velnelio.Business.BaseBugsSummaryTable.PriorityID, this.DataSource);
      Page.PregetDfkaRecords(velnelio.Business.BaseBugsSummaryTable.StatusID, this.DataSource);
      Page.PregetDfkaRecords(velnelio.Business.BaseBugsSummaryTable.TaskID, this.DataSource);
      Page.PregetDfkaRecords(velnelio.Business.BaseBugsSummaryTable.TestCaseID, this.DataSource);
      Page.PregetDfkaRecords(velnelio.Business.BaseBugsSummaryTable.UserId0, this.DataSource);

  }
    
  /// <summary>
  /// Enables the pager buttons from PageIndex and TotalPages. On page index 0 of 3, First and
  /// Previous are disabled while Next and Last are enabled. With zero pages, the comparison with
  /// TotalPages - 1 = -1 would leave Next and Last enabled, which is why the explicit TotalPages ==
  /// 0 checks follow.
  /// </summary>
  protected virtual void BindPaginationControls()
  {
    // Setup the pagination controls.

    // Bind the buttons for BugsSummaryTableControl pagination.
    this.BugsSummaryPagination.FirstPage.Enabled = !(this.PageIndex == 0);
    // Last is disabled only on the final page, where PageIndex equals TotalPages - 1.
    this.BugsSummaryPagination.LastPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
    if (this.TotalPages == 0) {
      this.BugsSummaryPagination.LastPage.Enabled = false;
    }
    this.BugsSummaryPagination.NextPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
    if (this.TotalPages == 0) {
      this.BugsSummaryPagination.NextPage.Enabled = false;
    }
    this.BugsSummaryPagination.PreviousPage.Enabled = !(this.PageIndex == 0);

    // Bind the pagination labels.
    if (this.TotalPages > 0) {
      // The display is 1-based while PageIndex is 0-based, so index 2 shows as page 3. With no
      // pages it shows 0.
      this.BugsSummaryPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
    } else {
      this.BugsSummaryPagination.CurrentPage.Text = "0";
    }
    this.BugsSummaryPagination.PageSize.Text = this.PageSize.ToString();
    this.BugsSummaryTotalItems.Text = this.TotalRecords.ToString();  
    // Both labels show the unpaged match count from GetRecordCount, not the number of rows on this
    // page.
    this.BugsSummaryPagination.TotalItems.Text = this.TotalRecords.ToString();
    this.BugsSummaryPagination.TotalPages.Text = this.TotalPages.ToString();
  }
  
  /// <summary>
  /// Walks every row control on screen. Rows scheduled for deletion are deleted, visible rows are
  /// saved, and hidden rows that are not in the deletion list are left alone. Both flags are set
  /// afterwards so that PreRender reloads from the database and AddNewRecords does not re-insert
  /// the just-saved new rows from posted data.
  /// </summary>
  public virtual void SaveData()
  {
    foreach (BugsSummaryTableControlRow bugssumtctrl in this.GetRecordControls())
    {
      if (this.InDeletedRecordIds(bugssumtctrl))
      {
        // 1. Delete the record scheduled for deletion.
        bugssumtctrl.Delete();
      }
      else if (bugssumtctrl.Visible)
      {
        // 2. Save the changed record back to the database.
        bugssumtctrl.SaveData();
      }
    }

    // 3. Set the data changed flag.
    this.DataChanged = true;
    // ResetData tells AddNewRecords to ignore posted new-row values, which would otherwise appear
    // as unsaved duplicates of the rows just written.
    this.ResetData = true;
  }

  /// <summary>
  /// Returns the live CurrentSortOrder instance, not a copy. The sort-header handlers mutate that
  /// same object, so the next LoadData or export sees their changes.
  /// </summary>
  public virtual OrderBy CreateOrderBy()
  {
      return this.CurrentSortOrder;
  }

  /// <summary>
  /// Builds the grid's filter from the controls as posted. The search text matches when Description
  /// or Environment contains it (an OR group); the priority and user filters must match by
  /// equality. The search group and the filters are combined with AND. The table's InnerFilter is
  /// cleared first so a leftover inner filter does not narrow the result.
  /// </summary>
  public virtual WhereClause CreateWhereClause()
  {
    BugsSummaryTable.Instance.InnerFilter = null;
        WhereClause wc = new WhereClause();

    // CreateWhereClause() Compose the WHERE clause consiting of:
    // 1. Static clause defined at design time.
    // 2. User selected search criteria.

          // BuildWhereClause() Code
          // Description: Auto text typeahead search
          if(MiscUtils.IsValueSelected(this.BugsSummarySearchArea)) {

            // Suggestions shown by autocomplete are wrapped in "..." by FormatSuggestions, so a
            // picked suggestion can arrive with dots at either end. For example "...login
            // fails..." is reduced to "login fails". The cleaned text is written back into the
            // textbox, so it is also what gets saved to session.
            if(this.BugsSummarySearchArea.Text.StartsWith("...")) {
              this.BugsSummarySearchArea.Text = this.BugsSummarySearchArea.Text.Substring(3, this.BugsSummarySearchArea.Text.Length-3);
            }
            if(this.BugsSummarySearchArea.Text.EndsWith("...")) {
              this.BugsSummarySearchArea.Text = this.BugsSummarySearchArea.Text.Substring(0, this.BugsSummarySearchArea.Text.Length-3);
            }

              // Checked again because stripping the dots can leave nothing; a textbox holding only
              // "..." becomes empty and adds no criterion.
              if(MiscUtils.IsValueSelected(this.BugsSummarySearchArea)) {
                  WhereClause wcBugsSummarySearchArea = new WhereClause();
                    // MiscUtils.GetSelectedValue is passed the session value as its second
                    // argument alongside the textbox, and the same expression is used for both
                    // Description and Environment.
                    wcBugsSummarySearchArea.iOR(BugsSummaryTable.Description, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.BugsSummarySearchArea, this.GetFromSession(this.BugsSummarySearchArea)), true, false);
                    wcBugsSummarySearchArea.iOR(BugsSummaryTable.Environment, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.BugsSummarySearchArea, this.GetFromSession(this.BugsSummarySearchArea)), true, false);
                  wc.iAND(wcBugsSummarySearchArea);
              }
          }

          // Equality on the stored PriorityID. The filter's item values are PriorityID strings, as
          // set in PopulatePriorityIDFilter.
          if(MiscUtils.IsValueSelected(PriorityIDFilter)) {
            wc.iAND(BugsSummaryTable.PriorityID, BaseFilter.ComparisonOperator.Equals, MiscUtils.GetSelectedValue(PriorityIDFilter, this.GetFromSession(PriorityIDFilter)), false, false);
          }

          if(MiscUtils.IsValueSelected(userIDFilter)) {
            // Equality on UserId0, whose item values are set in PopulateuserIDFilter.
            wc.iAND(BugsSummaryTable.UserId0, BaseFilter.ComparisonOperator.Equals, MiscUtils.GetSelectedValue(userIDFilter, this.GetFromSession(userIDFilter)), false, false);
          }
        return wc;
  }
  
  /// <summary>
  /// Overload used by autocomplete. It does not read the page controls; it takes the typed text as
  /// an argument and the filter values from session. A search criterion is added only when
  /// fromSearchControl names the search box. The session key is built here from the session id, the
  /// stored app-relative page path and the filter name, so it has to match the key under which
  /// SaveControlsToSession_Ajax stores the values.
  /// </summary>
  public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
  {
    BugsSummaryTable.Instance.InnerFilter = null;
    WhereClause wc = new WhereClause();

          // BuildWhereClause() Code
          // Description: Auto text typeahead search
          // this clause will act as a filter from BugsSummarySearchArea autocomplete control

          string tempUrl = (string) HttpContext.Current.Session["AppRelatvieVirtualPath"];

          // The text criterion is added only for requests that come from the search box; calls
          // naming any other control get just the session filter criteria.
          if(MiscUtils.IsValueSelected(searchText) && fromSearchControl == "BugsSummarySearchArea") {
            string cleanText = searchText;

            // The same ellipsis stripping as in the parameterless overload, applied to a local
            // copy rather than to a textbox.
            if(searchText.StartsWith("...")) {
              cleanText = searchText.Substring(3, searchText.Length - 3);
            }

            if(cleanText.EndsWith("...")) {
              cleanText = cleanText.Substring(0, cleanText.Length - 3);
            }

            // Trimming removes spaces that were next to the dots, so "... login" searches for
            // "login".
            cleanText = cleanText.Trim();

            if(MiscUtils.IsValueSelected(searchText)) 
            {
              WhereClause wcautocomp = new WhereClause();

              // In the words-starting mode each column contributes two OR terms: the value begins
              // with the text, or contains the text with the separator argument placed before it.
              // The other mode uses a plain Contains on each column. The mode string is compared
              // after lowercasing, so any casing selects it.
              if(StringUtils.InvariantLCase(AutoTypeAheadSearch).Equals("wordsstartingwithsearchstring"))
              {
                wcautocomp.iOR(BugsSummaryTable.Description, BaseFilter.ComparisonOperator.BeginsWith, cleanText, true, false);
                wcautocomp.iOR(BugsSummaryTable.Description, BaseFilter.ComparisonOperator.Contains, AutoTypeAheadWordSeparators + cleanText, true, false);
                wcautocomp.iOR(BugsSummaryTable.Environment, BaseFilter.ComparisonOperator.BeginsWith, cleanText, true, false);
                wcautocomp.iOR(BugsSummaryTable.Environment, BaseFilter.ComparisonOperator.Contains, AutoTypeAheadWordSeparators + cleanText, true, false);
              }
              else 
              {
                wcautocomp.iOR(BugsSummaryTable.Description, BaseFilter.ComparisonOperator.Contains, cleanText, true, false);
                wcautocomp.iOR(BugsSummaryTable.Environment, BaseFilter.ComparisonOperator.Contains, cleanText, true, false);
              }

              // The OR group is combined with AND against the filter criteria added below, so
              // suggestions respect the current priority and user selections.
              wc.iAND(wcautocomp);
            }
          }
        
          // Reads the value SaveControlsToSession_Ajax stored on the last Load. The cast returns
          // null when the key is missing, and IsValueSelected then decides whether a criterion is
          // added.
          string varPriorityIDFilter = (string) System.Web.HttpContext.Current.Session[System.Web.HttpContext.Current.Session.SessionID + tempUrl + "PriorityIDFilter_Ajax"];
          if(MiscUtils.IsValueSelected(varPriorityIDFilter)) {
            wc.iAND(BugsSummaryTable.PriorityID, BaseFilter.ComparisonOperator.Equals, varPriorityIDFilter, false, false);
          }

          string varuserIDFilter = (string) System.Web.HttpContext.Current.Session[System.Web.HttpContext.Current.Session.SessionID + tempUrl + "userIDFilter_Ajax"];
          if(MiscUtils.IsValueSelected(varuserIDFilter)) {
            wc.iAND(BugsSummaryTable.UserId0, BaseFilter.ComparisonOperator.Equals, varuserIDFilter, false, false);
          }
    return wc;
  }
    
  /// <summary>
  /// Collects up to count suggestion strings for the typed prefix. It scans at most five pages of
  /// 100 records each (500 records) and stops early when enough suggestions are gathered or a page
  /// comes back short. Each record yields at most one suggestion: Description is tried first, and
  /// Environment only if Description added nothing. The result is sorted with the default string
  /// comparer.
  /// </summary>
  public virtual string[] GetAutoCompletionList_BugsSummarySearchArea(string prefixText, int count)
  {
    ArrayList matches = new ArrayList();
    ArrayList result = new ArrayList();
    string Format = "";
    string columnFormat = "";
    int iSkipped = 0;
    // iSkipped serves both as the loop guard (at most 5 passes) and as the page number passed to
    // GetRecords.
    for (iSkipped = 0; matches.Count < count && iSkipped < 5; iSkipped++)
    {
      WhereClause wc = CreateWhereClause(prefixText, "BugsSummarySearchArea", "WordsStartingWithSearchString", "[^a-zA-Z0-9]");

      // A null order is passed, so suggestions are gathered in whatever order the data layer
      // returns; the final sort at the end decides the order shown.
      BugsSummaryRecord [] recList = BaseBugsSummaryTable.GetRecords(wc, null, iSkipped, 100);
      string matchSentence = "";

      foreach (BugsSummaryRecord r in recList)
      {
        // Stops within a page as soon as the quota is met, so at most count strings are ever
        // added.
        if(matches.Count >= count ) {
          break;
        }

        // Match Description from [BugsSummaryTable] table
        Format = "AtBeginningOfMatchedString";
        columnFormat = "WordsStartingWithSearchString";

        matchSentence = r.Format(BugsSummaryTable.Description);
        // The prefix is looked for case-insensitively by upper-casing both strings with the
        // invariant culture. Only then is the column handed to FormatSuggestions, which does its
        // own positioning.
        if(StringUtils.InvariantUCase(matchSentence).Contains(StringUtils.InvariantUCase(prefixText)))
        {
          bool returnValue = FormatSuggestions(prefixText, matchSentence, 50, Format, columnFormat, "[^a-zA-Z0-9]", matches);
          if(returnValue == true)
          {
            // Skips the Environment check for this record once its Description produced a new
            // suggestion.
            continue;
          }
        }

        // Match Environment from [BugsSummaryTable] table
        Format = "AtBeginningOfMatchedString";
        columnFormat = "WordsStartingWithSearchString";

        // Environment is tried when Description did not contain the prefix or produced no new
        // string, for example because it duplicated an earlier suggestion.
        matchSentence = r.Format(BugsSummaryTable.Environment);
        if(StringUtils.InvariantUCase(matchSentence).Contains(StringUtils.InvariantUCase(prefixText)))
        {
          bool returnValue = FormatSuggestions(prefixText, matchSentence, 50, Format, columnFormat, "[^a-zA-Z0-9]", matches);
          if(returnValue == true)
          {
            continue;
          }
        }

      }

      // A page with fewer than 100 records is the last one, so further passes would return
      // nothing.
      if (recList.Length < 100)
      {
        break;
      }
    }

    // ArrayList.Sort uses the default comparer, which orders strings culture-sensitively.
    matches.Sort();
    
    string[] ret = new string[matches.Count];
    // Copies into a string array of exactly the number of matches found, which may be fewer than
    // count.
    System.Array.Copy(matches.ToArray(), ret, matches.Count);

    return ret;
  }

  /// <summary>
  /// Turns one column value into a display snippet around the prefix, at most columnLength
  /// characters including "..." markers, and adds it to resultList when not already present.
  /// Returns true only when a new string was added. Example with the caller's settings (width 50,
  /// beginning display, words-starting search): prefix "log" in "User cannot log in" first matches
  /// " log" at 11, giving "... log in".
  /// </summary>
  public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
  {
    // Case-insensitive first occurrence of the prefix, or -1 when it is absent. The caller has
    // already checked that the prefix is present.
    int foundPos = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
    string str = null;
    bool isFoundPos = false;

    bool retVal = false;

    // In words-starting mode a hit that is not at position 0 must sit at a word start. For example
    // "catalog" with prefix "log" finds no separator before "log", so foundPos stays 4, isFoundPos
    // stays false, and the value is rejected at the check below.
    if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && foundPos != 0)
    {
      // The separator pattern is used as raw regex text and the prefix is escaped, so the prefix's
      // own characters are matched literally.
      Regex regexFoundWord = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
      if(regexFoundWord.IsMatch(resultItem))
      {
        foundPos = regexFoundWord.Match(resultItem).Index;
        isFoundPos = true;
      }

      // When the separator found is not a space, the start moves back to the beginning of the
      // whitespace-delimited word. For "Fix auto-login bug" with "log", "-log" is found at 8 and
      // the start moves back to 4, so the snippet becomes "...auto-login bug".
      if(foundPos >= 0 && resultItem[foundPos].ToString() != " ")
      {
        Regex regexWordBeforeFound = new Regex(@"\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
        if(regexWordBeforeFound.IsMatch(resultItem))
        {
          foundPos = regexWordBeforeFound.Match(resultItem).Index;
          isFoundPos = true;
        }
      }
    }

    // Only a position-0 hit, a confirmed word-start hit, or the anywhere-in-string mode produce a
    // snippet. Every other case returns false with nothing added.
    if (foundPos == 0 || isFoundPos || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
    {
      // AtBeginningOfMatchedString
      if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
      {
        // The anywhere-in-string mode also moves the start back to the beginning of the word that
        // contains the prefix.
        Regex wordFound = new Regex(@"\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
        if(StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && wordFound.IsMatch(resultItem))
        {
          foundPos = wordFound.Match(resultItem).Index;
          isFoundPos = true;
        }

        // Snippet widths always total columnLength. For a value of length 80: a hit at 0 keeps 47
        // characters plus "..." (50 in all); a hit at 20 gives "..." plus 44 characters plus "..."
        // (also 50). A hit whose tail fits in 50 keeps the whole tail with a leading "...".
        if((resultItem.Length - foundPos) <= columnLength)
        {
          if(foundPos == 0)
          {
            str = resultItem;
          }
          else
          {
            str = "..." + resultItem.Substring(foundPos, resultItem.Length-foundPos);
          }
        }

        else if(foundPos == 0)
        {
          str = resultItem.Substring(foundPos, columnLength - 3) + "...";
        }

        else
        {
          str = "..." + resultItem.Substring(foundPos, columnLength-6) + "...";
        }
      }

      // InMiddleOfMatchedString
      else if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
      {
        // Centres the hit in a window of columnLength characters, with theHalfValue characters
        // allowed before it. For example, with width 50, a value of length 80 and a hit at 40, the
        // window starts at 15 and dots are placed on both sides.
        int theHalfValue = columnLength / 2;

        if(resultItem.Length <= columnLength)
        {
          str = resultItem;
        }

        else if((foundPos + prefixText.Length) == columnLength)
        {
          str = resultItem.Substring(0, columnLength) + "...";
        }

        else if((resultItem.Length - foundPos) < (columnLength - theHalfValue))
        {
          // When the hit lies close to the end, the last columnLength characters are shown with a
          // leading "..." instead.
          str = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
        }

        else if(foundPos <= theHalfValue)
        {
          str = resultItem.Substring(0, columnLength) + "...";
        }

        else
        {
          str = "..." + resultItem.Substring(foundPos - theHalfValue, columnLength) + "...";
        }
      }

      // AtEndOfMatchedString
      else if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
      {
        // Moves foundPos to the first whitespace after the hit's first character, so the snippet
        // ends with the matched word. For example "Crash on save button" with "sa" (hit at 9): the
        // next space is at 13, giving "Crash on save...".
        Regex wordEnd = new Regex(@"\s", RegexOptions.IgnoreCase);
        if(wordEnd.IsMatch(resultItem, foundPos + 1))
        {
          foundPos = wordEnd.Match(resultItem, foundPos + 1).Index;
        }
        else
        {
          // With no whitespace after the hit, the matched word runs to the end of the value, so
          // the whole remainder is kept.
          foundPos = resultItem.Length;
        }

        if(foundPos > resultItem.Length)
        {
          foundPos = resultItem.Length;
        }

        if(foundPos <= columnLength)
        {
          if(foundPos == resultItem.Length)
          {
            str = resultItem.Substring(0, foundPos);
          }
          else
          {
            str = resultItem.Substring(0, foundPos) + "...";
          }
        }

        else if(foundPos == resultItem.Length)
        {
          // When the word end is beyond the width and is also the end of the value, the last
          // columnLength - 3 characters are shown after "...".
          str = "..." + resultItem.Substring(foundPos-(columnLength - 3), columnLength - 3);
        }

        else
        {
          str = "..." + resultItem.Substring(foundPos-(columnLength - 6), columnLength - 6) + "...";
        }
      }

      // Locates the prefix inside the finished snippet, falling back to 0 when it is not found.
      // Both line-break searches below start from this position.
      int findWordStart = str.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
      if (findWordStart < 0) findWordStart = 0;

      // Remove \n, \r prefix characters
      Regex regexGoBack = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase);
        
      int newWordStart = -1;
      // Cuts the snippet at the first line break after the prefix so that it stays on the matched
      // line, keeping a trailing "..." if there was one. For example "Login fails\nafter update"
      // with "log" becomes "Login fails".
      if(regexGoBack.IsMatch(str, findWordStart))
      {
        newWordStart = regexGoBack.Match(str, findWordStart).Index;
      }

      if(newWordStart > -1)
      {
        if(str.EndsWith("..."))
        {
          str = str.Substring(0, newWordStart) + "...";
        }
        else
        {
          str = str.Substring(0, newWordStart);
        }
      }

      // Remove \n, \r trailing characters
      Regex regexBack = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
        
      int newWordEnd = -1;
      if(regexBack.IsMatch(str, findWordStart))
      {
        newWordEnd = regexBack.Match(str, findWordStart).Index;
      }
        
      // Drops everything up to and including that line break, putting back a leading "..." when
      // the snippet had one. For example "...\nlogin page" becomes "...login page".
      if(newWordEnd > -1)
      {
        if(str.StartsWith("..."))
        {
          // The matched break's Length is added so that a two-character \r\n is removed
          // completely.
          str = "..." + str.Substring(newWordEnd + regexBack.Match(str, findWordStart).Length);
        }
        else
        {
          str = str.Substring(newWordEnd + regexBack.Match(str, findWordStart).Length);
        }
      }

      // Duplicate snippets coming from different records are not added again, and in that case the
      // return value stays false.
      if (str != null && !resultList.Contains(str))
      {
        resultList.Add(str);
        retVal = true;
      }
    }
    return retVal;
  }
    
  protected virtual void GetPageSize()
  {
    if (this.BugsSummaryPagination.PageSize.Text.Length > 0) {
    }
  }
  
  /// <summary>
  /// Re-creates unsaved new rows from their posted textbox values so that they survive a reload,
  /// then adds AddNewRecord blank records and resets that counter to 0. The new records are placed
  /// before the fetched rows. With two posted new rows and AddNewRecord = 1, the result is [blank,
  /// posted1, posted2, fetched rows...]. LoadData always sets DataSource before calling this, which
  /// the copy at the end relies on.
  /// </summary>
  protected virtual void AddNewRecords()
  {
        
    ArrayList newRecords = new ArrayList();

    // If deletion was deferred, there is nothing to do here.
    // If data has been reset, we should not re-insert records.
    if (!this.ResetData)
    {
      // Get the records from the posted data
      Repeater BugsSummaryTableControlRepeater = ((Repeater)FindControl("BugsSummaryTableControlRepeater"));

      foreach(RepeaterItem BugsSummaryTableControlItem in BugsSummaryTableControlRepeater.Items)
      {
        // Loop through all rows in the table, set its DataSource and call DataBind().
        BugsSummaryTableControlRow BugsSummaryTableControl = ((BugsSummaryTableControlRow)(BugsSummaryTableControlItem.FindControl("BugsSummaryTableControlRow")));
              
        // Only visible rows still marked as new are rebuilt. Hidden rows were removed through
        // deferred deletion, and existing rows come back from the database.
        if (BugsSummaryTableControl.Visible && BugsSummaryTableControl.IsNewRecord) {
          BugsSummaryRecord rec = new BugsSummaryRecord();
                    // A field is parsed only when its textbox is non-empty, so a blank box leaves
                    // that field unset rather than parsing an empty string. Several textboxes map
                    // to columns with different names, such as Date1 to Date0 and UserId1 to
                    // UserId0.
                    if(BugsSummaryTableControl.Assigned.Text != "") {
          rec.Parse(BugsSummaryTableControl.Assigned.Text, BugsSummaryTable.Assigned);
          }
                if(BugsSummaryTableControl.Date1.Text != "") {
          rec.Parse(BugsSummaryTableControl.Date1.Text, BugsSummaryTable.Date0);
          }
                if(BugsSummaryTableControl.Description.Text != "") {
          rec.Parse(BugsSummaryTableControl.Description.Text, BugsSummaryTable.Description);
          }
                if(BugsSummaryTableControl.Environment.Text != "") {
          rec.Parse(BugsSummaryTableControl.Environment.Text, BugsSummaryTable.Environment);
          }
                if(BugsSummaryTableControl.FixedBy.Text != "") {
          rec.Parse(BugsSummaryTableControl.FixedBy.Text, BugsSummaryTable.FixedBy);
          }
                if(BugsSummaryTableControl.Note.Text != "") {
          rec.Parse(BugsSummaryTableControl.Note.Text, BugsSummaryTable.Note);
          }
                if(BugsSummaryTableControl.PriorityID.Text != "") {
          rec.Parse(BugsSummaryTableControl.PriorityID.Text, BugsSummaryTable.PriorityID);
          }
                if(BugsSummaryTableControl.StatusID.Text != "") {
          rec.Parse(BugsSummaryTableControl.StatusID.Text, BugsSummaryTable.StatusID);
          }
                if(BugsSummaryTableControl.StepsToReproduce.Text != "") {
          rec.Parse(BugsSummaryTableControl.StepsToReproduce.Text, BugsSummaryTable.StepsToReproduce);
          }
                if(BugsSummaryTableControl.TaskID.Text != "") {
          rec.Parse(BugsSummaryTableControl.TaskID.Text, BugsSummaryTable.TaskID);
          }
                if(BugsSummaryTableControl.TestCaseID.Text != "") {
          rec.Parse(BugsSummaryTableControl.TestCaseID.Text, BugsSummaryTable.TestCaseID);
          }
                if(BugsSummaryTableControl.UserId1.Text != "") {
          rec.Parse(BugsSummaryTableControl.UserId1.Text, BugsSummaryTable.UserId0);
          }
          newRecords.Add(rec);
        }    }
    }
        
    // Add any new record to the list.
    for (int i = 1; i <= this.AddNewRecord; i++) {
      // Each blank record is inserted at index 0, ahead of the rebuilt rows.
      newRecords.Insert(0, new BugsSummaryRecord());
    }
    // Zeroing the counter stops a later call within the same request from adding the blank rows a
    // second time.
    this.AddNewRecord = 0;

    // Add the new records to the DataSource.
    if (newRecords.Count > 0) {
      // new ArrayList(ICollection) copies the current DataSource into a list. InsertRange at 0
      // keeps every new record ahead of the database rows.
      ArrayList finalList = new ArrayList(this.DataSource);
      finalList.InsertRange(0, newRecords);
      this.DataSource = (BugsSummaryRecord[])finalList.ToArray(Type.GetType("velnelio.Business.BugsSummaryRecord"));
    }
  }
  
    
  /// <summary>
  /// Appends the row's unique id as "[id]", separated by commas, giving for example "[3],[17]". New
  /// rows have no stored record, so they are skipped. The brackets let InDeletedRecordIds do a
  /// plain substring search without "[1]" matching inside "[12]".
  /// </summary>
  public void AddToDeletedRecordIds(BugsSummaryTableControlRow rec)
  {
    if (rec.IsNewRecord) {
      return;
    }

    if (this.DeletedRecordIds != null && this.DeletedRecordIds.Length > 0) {
      this.DeletedRecordIds += ","; 
    }

    this.DeletedRecordIds += "[" + rec.RecordUniqueId + "]";
  }
  
  private bool InDeletedRecordIds(BugsSummaryTableControlRow rec)
  {
    // A null or empty list means nothing is scheduled for deletion.
    if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0) {
      return false;
    }

      // A substring test on the bracketed form; it works because each id is stored with its
      // brackets.
      return (this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
  }
  
  /// <summary>
  /// Holds the comma-separated, bracketed ids of rows hidden by deferred deletion. It round-trips
  /// through view state and is saved to session in SaveControlsToSession.
  /// </summary>
  private string _DeletedRecordIds;
  
  public string DeletedRecordIds
  {
    get {
      return this._DeletedRecordIds;
    }
    set {
      this._DeletedRecordIds = value;
    }
  }
  
        /// <summary>
        /// Rebuilds the priority dropdown from up to maxItems priority-level records (DataBind
        /// passes 500), ordered by PriorityLevel ascending. Item text is the formatted level and
        /// the value is the PriorityID. A record without a PriorityID gets the "Txt:Other" resource
        /// text and a null value. ListItem equality compares text and value, so exact duplicates
        /// are skipped. The saved selection is re-applied, then an "All" item with value "--ANY--"
        /// is put first.
        /// </summary>
        protected virtual void PopulatePriorityIDFilter(string selectedValue, int maxItems)
        {
            // Setup the WHERE and the ORDER BY clauses.

            WhereClause wc=new WhereClause();

            // Sorting is applied through the orderBy.Add call that follows; the constructor
            // arguments are the ones used for both filter lists.
            OrderBy orderBy= new OrderBy(false, true);
            orderBy.Add(PriorityLevelTable.PriorityLevel, OrderByItem.OrderDir.Asc);
            

            // Format the list items to show
            string FormatString=Page.GetResourceValue("Txt:Other", "velnelio");
            // Limit the number of items in the list
            PriorityIDFilter.Items.Clear();
            foreach (PriorityLevelRecord itemValue in velnelio.Business.BasePriorityLevelTable.GetRecords(wc, orderBy, 0, maxItems))
      {
        // Create the item and add to the list.
        string cvalue = null;
        string fvalue = FormatString;
        // The Specified flag decides whether the record contributes a real value; otherwise the
        // item keeps the "Other" text and a null value.
        if (itemValue.PriorityIDSpecified)
        {
          cvalue = itemValue.PriorityID.ToString();
          fvalue = itemValue.Format(velnelio.Business.BasePriorityLevelTable.PriorityLevel);
        }

        ListItem listItem = new ListItem(fvalue, cvalue);
        // IndexOf relies on ListItem equality, which compares both text and value.
        if(PriorityIDFilter.Items.IndexOf(listItem) < 0) {
          PriorityIDFilter.Items.Add(listItem);
        }
      }

      // The selection is applied before the "All" item is inserted. Insert places the new item at
      // index 0, and the selection stays with the item that was chosen.
      MiscUtils.SetSelectedValue(PriorityIDFilter, selectedValue);
      PriorityIDFilter.Items.Insert(0, new ListItem(this.Page.GetResourceValue("Txt:All", "velnelio"), "--ANY--"));
    
        }
        /// <summary>
        /// The user dropdown is built the same way: up to maxItems user records ordered by
        /// UserName0, text is the formatted user name, value is UserId0, with the "Other" fallback,
        /// duplicate skipping, restored selection and a leading "All" item valued "--ANY--".
        /// </summary>
        protected virtual void PopulateuserIDFilter(string selectedValue, int maxItems)
        {
            // Setup the WHERE and the ORDER BY clauses.

            WhereClause wc=new WhereClause();

            OrderBy orderBy= new OrderBy(false, true);
            orderBy.Add(UsersTable.UserName0, OrderByItem.OrderDir.Asc);
            

            // Format the list items to show
            string FormatString=Page.GetResourceValue("Txt:Other", "velnelio");
            // Limit the number of items in the list
            userIDFilter.Items.Clear();
            foreach (UsersRecord itemValue in velnelio.Business.BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems))
      {
        // Create the item and add to the list.
        string cvalue = null;
        string fvalue = FormatString;
        // Records without a UserId0 keep the "Other" text and a null value.
        if (itemValue.UserId0Specified)
        {
          cvalue = itemValue.UserId0.ToString();
          fvalue = itemValue.Format(velnelio.Business.BaseUsersTable.UserName0);
        }

        ListItem listItem = new ListItem(fvalue, cvalue);
        if(userIDFilter.Items.IndexOf(listItem) < 0) {
          userIDFilter.Items.Add(listItem);
        }
      }

      // The selected value passed in by DataBind is restored before the "All" entry is inserted at
      // position 0.
      MiscUtils.SetSelectedValue(userIDFilter, selectedValue);
      userIDFilter.Items.Insert(0, new ListItem(this.Page.GetResourceValue("Txt:All", "velnelio"), "--ANY--"));
    
        }

  
  
  /// <summary>
  /// Builds a clause from the priority and user filters only, leaving out the search text. The two
  /// builders that follow each leave out their own named filter in the same way and combine the
  /// remaining criteria with AND.
  /// </summary>
  public virtual WhereClause CreateWhereClause_BugsSummarySearchArea()
  {
        WhereClause wc = new WhereClause();

    // CreateWhereClause() Compose the WHERE clause consiting of:
    // 1. Fixed where clause defined at design time.
    // 2. User selected search criteria.

                          if(MiscUtils.IsValueSelected(PriorityIDFilter)) {
            wc.iAND(BugsSummaryTable.PriorityID, BaseFilter.ComparisonOperator.Equals, MiscUtils.GetSelectedValue(PriorityIDFilter, this.GetFromSession(PriorityIDFilter)), false, false);
          }

          if(MiscUtils.IsValueSelected(userIDFilter)) {
            wc.iAND(BugsSummaryTable.UserId0, BaseFilter.ComparisonOperator.Equals, MiscUtils.GetSelectedValue(userIDFilter, this.GetFromSession(userIDFilter)), false, false);
          }
        return wc;
  }
    
  /// <summary>
  /// Combines the search text (with the same "..." stripping, which also rewrites the textbox) and
  /// the user filter. The priority filter is left out.
  /// </summary>
  public virtual WhereClause CreateWhereClause_PriorityIDFilter()
  {
        WhereClause wc = new WhereClause();
        
    // CreateWhereClause() Compose the WHERE clause consiting of:
    // 1. Fixed where clause defined at design time.
    // 2. User selected search criteria.

                          // BuildWhereClause() Code
          // Description: Auto text typeahead search
          if(MiscUtils.IsValueSelected(this.BugsSummarySearchArea)) {

            if(this.BugsSummarySearchArea.Text.StartsWith("...")) {
              this.BugsSummarySearchArea.Text = this.BugsSummarySearchArea.Text.Substring(3, this.BugsSummarySearchArea.Text.Length-3);
            }
            if(this.BugsSummarySearchArea.Text.EndsWith("...")) {
              this.BugsSummarySearchArea.Text = this.BugsSummarySearchArea.Text.Substring(0, this.BugsSummarySearchArea.Text.Length-3);
            }
              if(MiscUtils.IsValueSelected(this.BugsSummarySearchArea)) {
                  WhereClause wcBugsSummarySearchArea = new WhereClause();
                    wcBugsSummarySearchArea.iOR(BugsSummaryTable.Description, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.BugsSummarySearchArea, this.GetFromSession(this.BugsSummarySearchArea)), true, false);
                    wcBugsSummarySearchArea.iOR(BugsSummaryTable.Environment, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.BugsSummarySearchArea, this.GetFromSession(this.BugsSummarySearchArea)), true, false);
                  wc.iAND(wcBugsSummarySearchArea);
              }
          }
          if(MiscUtils.IsValueSelected(userIDFilter)) {
            wc.iAND(BugsSummaryTable.UserId0, BaseFilter.ComparisonOperator.Equals, MiscUtils.GetSelectedValue(userIDFilter, this.GetFromSession(userIDFilter)), false, false);
          }
        return wc;
  }
    
  /// <summary>
  /// Combines the search text and the priority filter. The user filter is left out.
  /// </summary>
  public virtual WhereClause CreateWhereClause_userIDFilter()
  {
        WhereClause wc = new WhereClause();
        
    // CreateWhereClause() Compose the WHERE clause consiting of:
    // 1. Fixed where clause defined at design time.
    // 2. User selected search criteria.

                          // BuildWhereClause() Code
          // Description: Auto text typeahead search
          if(MiscUtils.IsValueSelected(this.BugsSummarySearchArea)) {

            if(this.BugsSummarySearchArea.Text.StartsWith("...")) {
              this.BugsSummarySearchArea.Text = this.BugsSummarySearchArea.Text.Substring(3, this.BugsSummarySearchArea.Text.Length-3);
            }
            if(this.BugsSummarySearchArea.Text.EndsWith("...")) {
              this.BugsSummarySearchArea.Text = this.BugsSummarySearchArea.Text.Substring(0, this.BugsSummarySearchArea.Text.Length-3);
            }
              if(MiscUtils.IsValueSelected(this.BugsSummarySearchArea)) {
                  WhereClause wcBugsSummarySearchArea = new WhereClause();
                    wcBugsSummarySearchArea.iOR(BugsSummaryTable.Description, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.BugsSummarySearchArea, this.GetFromSession(this.BugsSummarySearchArea)), true, false);
                    wcBugsSummarySearchArea.iOR(BugsSummaryTable.Environment, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.BugsSummarySearchArea, this.GetFromSession(this.BugsSummarySearchArea)), true, false);
                  wc.iAND(wcBugsSummarySearchArea);
              }
          }
          if(MiscUtils.IsValueSelected(PriorityIDFilter)) {
            wc.iAND(BugsSummaryTable.PriorityID, BaseFilter.ComparisonOperator.Equals, MiscUtils.GetSelectedValue(PriorityIDFilter, this.GetFromSession(PriorityIDFilter)), false, false);
          }
        return wc;
  }
    

  

  /// <summary>
  /// The single point where data reloads, after every event handler has run and set its flags. The
  /// reload is skipped when a handler set ErrorOnPage, so the page keeps the posted state and shows
  /// the alert. IsPageRefresh also triggers a reload. Load and bind errors become a client alert,
  /// and EndTransaction runs in all cases.
  /// </summary>
  private void Control_PreRender(object sender, System.EventArgs e)
  {
    try {
      DbUtils.StartTransaction();

      // PageIndex, PageSize, sort order and DeletedRecordIds already hold the values set by this
      // request's handlers, so LoadData sees the updated state.
      if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
        this.LoadData();
        this.DataBind();
      }
    
    } catch (Exception ex) {
      // Report the error message to the end user.
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    } finally {
      DbUtils.EndTransaction();
    }
  }

  /// <summary>
  /// Counterpart of the restore in Control_Init. It stores the search text and both filter
  /// selections, the sort as XML (only when one exists), page index and size as strings, and the
  /// deletion list. The string forms are what Init converts back with Convert.ToInt32 and
  /// OrderBy.FromXmlString.
  /// </summary>
  protected override void SaveControlsToSession()
  {
    // Call the base class method.
    base.SaveControlsToSession();

    // Save filter controls to values to session.
    this.SaveToSession(this.BugsSummarySearchArea, this.BugsSummarySearchArea.Text);
    // The DropDownList SelectedValue is stored, which is the PriorityID string or "--ANY--".
    this.SaveToSession(this.PriorityIDFilter, this.PriorityIDFilter.SelectedValue);
    this.SaveToSession(this.userIDFilter, this.userIDFilter.SelectedValue);

    // Save table control properties to the session.
    if (this.CurrentSortOrder != null)
      this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
    this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
    this.SaveToSession(this, "Page_Size", this.PageSize.ToString());
    this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);    
  }

  /// <summary>
  /// Writes the filter values under fixed "_Ajax" keys and records the page's app-relative path.
  /// The autocomplete where-clause overload combines the session id, this path and the filter name
  /// when it reads the values back, so renaming any part here requires the matching change there.
  /// </summary>
  protected void SaveControlsToSession_Ajax()
  {
    // Save filter controls to values to session.
    this.SaveToSession("BugsSummarySearchArea_Ajax", this.BugsSummarySearchArea.Text);
    this.SaveToSession("PriorityIDFilter_Ajax", this.PriorityIDFilter.SelectedValue);
    this.SaveToSession("userIDFilter_Ajax", this.userIDFilter.SelectedValue);
    
    // Save Relative application path to the session
    HttpContext.Current.Session["AppRelatvieVirtualPath"] = this.Page.AppRelativeVirtualPath;
    
  }
  
  /// <summary>
  /// Removes every key that SaveControlsToSession writes, including the deletion list, after the
  /// base class clears its own entries.
  /// </summary>
  protected override void ClearControlsFromSession()
  {
    // Call the base class method.
    base.ClearControlsFromSession();

    // Clear filter controls values from the session.
    this.RemoveFromSession(this.BugsSummarySearchArea);
    this.RemoveFromSession(this.PriorityIDFilter);
    this.RemoveFromSession(this.userIDFilter);

    // Clear table properties from the session.
    this.RemoveFromSession(this, "Order_By");
    this.RemoveFromSession(this, "Page_Index");
    this.RemoveFromSession(this, "Page_Size");
    this.RemoveFromSession(this, "DeletedRecordIds");
  }

  /// <summary>
  /// Runs on postbacks before Load. It restores the sort order (falling back to a fresh OrderBy
  /// when none was stored), the page index and size when present, and the deletion list. The (int)
  /// casts unbox the int values written by SaveViewState.
  /// </summary>
  protected override void LoadViewState(object savedState)
  {
    base.LoadViewState(savedState);
    string orderByStr = (string)ViewState["BugsSummaryTableControl_OrderBy"];

    if (orderByStr != null && orderByStr.Length > 0) {
      this.CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(orderByStr);
        } else {
            this.CurrentSortOrder = new OrderBy(true, true);
      }

    if (ViewState["Page_Index"] != null)
      this.PageIndex = (int)ViewState["Page_Index"];

    if (ViewState["Page_Size"] != null)
      this.PageSize = (int)ViewState["Page_Size"];

    // The cast yields null when the key is absent, which InDeletedRecordIds treats as an empty
    // list.
    this.DeletedRecordIds = (string)ViewState["DeletedRecordIds"];
  }

  /// <summary>
  /// The state is written into ViewState before base.SaveViewState is called, so it is included in
  /// what the base serializes. Writing it afterwards would not persist it.
  /// </summary>
  protected override object SaveViewState()
  {
    if (this.CurrentSortOrder != null) {
      this.ViewState["BugsSummaryTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
        }
    ViewState["Page_Index"] = this.PageIndex;
    ViewState["Page_Size"] = this.PageSize;
    this.ViewState["DeletedRecordIds"] = this.DeletedRecordIds;
    
    return (base.SaveViewState());
  }
  

        public int PageSize
        {
            get
            {
                return this._PageSize;
            }
            set
            {
                this._PageSize = value;
            }
        }
        private int _PageSize;

        public int PageIndex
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
        private int _PageIndex;

        /// <summary>
        /// The setter recomputes TotalPages as the ceiling of records divided by page size, but
        /// only when PageSize is positive; with PageSize 0, TotalPages keeps its old value. For
        /// example, 0 records give 0 pages and 20 records at size 10 give 2.
        /// </summary>
        public int TotalRecords
        {
            get
            {
                return this._TotalRecords;
            }
            set
            {
                if (this.PageSize > 0)
                    this.TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(this.PageSize)));
                this._TotalRecords = value;
            }
        }
        private int _TotalRecords;

        public int TotalPages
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
        private int _TotalPages;        

        /// <summary>
        /// Set by the Last-page handler and consumed by the clamp in LoadData. It is a plain field
        /// and is not saved anywhere, so it is false again on the next request.
        /// </summary>
        public bool DisplayLastPage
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
        private bool _DisplayLastPage;

        /// <summary>
        /// Raised by handlers that change what should be shown (paging, sorting, filtering,
        /// searching, saving). PreRender reloads and rebinds when it is set.
        /// </summary>
        public bool DataChanged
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
        private bool _DataChanged;

        /// <summary>
        /// Besides triggering a reload in PreRender, this flag makes AddNewRecords ignore posted
        /// new-row values, discarding unsaved new rows.
        /// </summary>
        public bool ResetData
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
        private bool _ResetData;

        /// <summary>
        /// Number of blank rows to prepend on the next load. LoadData uses a positive value to
        /// rebuild from on-screen rows, and AddNewRecords sets it back to 0.
        /// </summary>
        public int AddNewRecord
        {
            get 
            {
                return this._AddNewRecord;
            }
            set
            {
                this._AddNewRecord = value;
            }
        }
        private int _AddNewRecord;

        /// <summary>
        /// Shared by reference with CreateOrderBy, the sort handlers, view state and session. A
        /// null value is skipped when saving but would fail in the sort handlers, which call Find
        /// on it.
        /// </summary>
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
        private BaseClasses.Data.OrderBy _CurrentSortOrder;


        /// <summary>
        /// Holds the records bound to the repeater: the current page plus any new rows, with the
        /// new rows first.
        /// </summary>
        public BugsSummaryRecord[] DataSource
        {
            get
            {
                return (BugsSummaryRecord[])this._DataSource;
            }
            set
            {
                this._DataSource = value;
            }
        }
        private BugsSummaryRecord[] _DataSource;

    
  
       
        /// <summary>
        /// Each of these accessors searches the control tree by id on every access and casts the
        /// result. Nothing is cached, and a missing control yields whatever
        /// MiscUtils.FindControlRecursively returns for it.
        /// </summary>
        public System.Web.UI.WebControls.LinkButton AssignedLabel
        {
            get {
                return (LinkButton)MiscUtils.FindControlRecursively(this, "AssignedLabel");
            }
        }
         
       
        public System.Web.UI.WebControls.ImageButton BugsSummaryCopyButton
        {
            get {
                return (ImageButton)MiscUtils.FindControlRecursively(this, "BugsSummaryCopyButton");
            }
        }
         
       
        public System.Web.UI.WebControls.ImageButton BugsSummaryDeleteButton
        {
            get {
                return (ImageButton)MiscUtils.FindControlRecursively(this, "BugsSummaryDeleteButton");
            }
        }
         
       
        public System.Web.UI.WebControls.ImageButton BugsSummaryEditButton
        {
            get {
                return (ImageButton)MiscUtils.FindControlRecursively(this, "BugsSummaryEditButton");
            }
        }
         
       
        public System.Web.UI.WebControls.ImageButton BugsSummaryExportButton
        {
            get {
                return (ImageButton)MiscUtils.FindControlRecursively(this, "BugsSummaryExportButton");
            }
        }
         
       
        public System.Web.UI.WebControls.ImageButton BugsSummaryExportExcelButton
        {
            get {
                return (ImageButton)MiscUtils.FindControlRecursively(this, "BugsSummaryExportExcelButton");
            }
        }
         
       
        public System.Web.UI.WebControls.ImageButton BugsSummaryImportButton
        {
            get {
                return (ImageButton)MiscUtils.FindControlRecursively(this, "BugsSummaryImportButton");
            }
        }
         
       
        public System.Web.UI.WebControls.ImageButton BugsSummaryNewButton
        {
            get {
                return (ImageButton)MiscUtils.FindControlRecursively(this, "BugsSummaryNewButton");
            }
        }
         
             
        /// <summary>
        /// Typed as the IPagination interface, which exposes the navigation buttons and the
        /// page-size, current-page and total labels used by the pager handlers and
        /// BindPaginationControls.
        /// </summary>
        public IPagination BugsSummaryPagination
        {
            get {
                return (IPagination)MiscUtils.FindControlRecursively(this, "BugsSummaryPagination");
            }
        }
         
       
        public System.Web.UI.WebControls.ImageButton BugsSummaryPDFButton
        {
            get {
                return (ImageButton)MiscUtils.FindControlRecursively(this, "BugsSummaryPDFButton");
            }
        }
         
       
        public System.Web.UI.WebControls.ImageButton BugsSummaryRefreshButton
        {
            get {
                return (ImageButton)MiscUtils.FindControlRecursively(this, "BugsSummaryRefreshButton");
            }
        }
         
       
        public System.Web.UI.WebControls.ImageButton BugsSummaryResetButton
        {
            get {
                return (ImageButton)MiscUtils.FindControlRecursively(this, "BugsSummaryResetButton");
            }
        }
         
       
        public System.Web.UI.WebControls.TextBox BugsSummarySearchArea
        {
            get {
                return (TextBox)MiscUtils.FindControlRecursively(this, "BugsSummarySearchArea");
            }
        }
         
       
        /// <summary>
        /// Typed as IThemeButton; Control_Init attaches the search handler to its inner Button.
        /// </summary>
        public IThemeButton BugsSummarySearchButton
        {
            get {
                return (IThemeButton)MiscUtils.FindControlRecursively(this, "BugsSummarySearchButton");
            }
        }
         
       
        public System.Web.UI.WebControls.Literal BugsSummaryTitle
        {
            get {
                return (Literal)MiscUtils.FindControlRecursively(this, "BugsSummaryTitle");
            }
        }
         
       
        public System.Web.UI.WebControls.CheckBox BugsSummaryToggleAll
        {
            get {
                return (CheckBox)MiscUtils.FindControlRecursively(this, "BugsSummaryToggleAll");
            }
        }
         
       
        public System.Web.UI.WebControls.Label BugsSummaryTotalItems
        {
            get {
                return (Label)MiscUtils.FindControlRecursively(this, "BugsSummaryTotalItems");
            }
        }
         
       
        public System.Web.UI.WebControls.ImageButton BugsSummaryWordButton
        {
            get {
                return (ImageButton)MiscUtils.FindControlRecursively(this, "BugsSummaryWordButton");
            }
        }
         
       
        public System.Web.UI.WebControls.LinkButton DateLabel
        {
            get {
                return (LinkButton)MiscUtils.FindControlRecursively(this, "DateLabel");
            }
        }
         
       
        public System.Web.UI.WebControls.LinkButton DescriptionLabel
        {
            get {
                return (LinkButton)MiscUtils.FindControlRecursively(this, "DescriptionLabel");
            }
        }
         
       
        public System.Web.UI.WebControls.LinkButton EnvironmentLabel
        {
            get {
                return (LinkButton)MiscUtils.FindControlRecursively(this, "EnvironmentLabel");
            }
        }
         
       
        public System.Web.UI.WebControls.LinkButton FixedByLabel
        {
            get {
                return (LinkButton)MiscUtils.FindControlRecursively(this, "FixedByLabel");
            }
        }
         
       
        public System.Web.UI.WebControls.Literal ImageAttachmentLabel
        {
            get {
                return (Literal)MiscUtils.FindControlRecursively(this, "ImageAttachmentLabel");
            }
        }
         
       
        public System.Web.UI.WebControls.Literal NoteLabel
        {
            get {
                return (Literal)MiscUtils.FindControlRecursively(this, "NoteLabel");
            }
        }
         
       
        public System.Web.UI.WebControls.DropDownList PriorityIDFilter
        {
            get {
                return (DropDownList)MiscUtils.FindControlRecursively(this, "PriorityIDFilter");
            }
        }
         
       
        public System.Web.UI.WebControls.Literal PriorityIDLabel
        {
            get {
                return (Literal)MiscUtils.FindControlRecursively(this, "PriorityIDLabel");
            }
        }
         
       
        public System.Web.UI.WebControls.LinkButton PriorityIDLabel1
        {
            get {
                return (LinkButton)MiscUtils.FindControlRecursively(this, "PriorityIDLabel1");
            }
        }
         
       
        public System.Web.UI.WebControls.LinkButton StatusIDLabel
        {
            get {
                return (LinkButton)MiscUtils.FindControlRecursively(this, "StatusIDLabel");
            }
        }
         
       
        public System.Web.UI.WebControls.LinkButton StepsToReproduceLabel
        {
            get {
                return (LinkButton)MiscUtils.FindControlRecursively(this, "StepsToReproduceLabel");
            }
        }
         
       
        public System.Web.UI.WebControls.LinkButton TaskIDLabel
        {
            get {
                return (LinkButton)MiscUtils.FindControlRecursively(this, "TaskIDLabel");
            }
        }
         
       
        public System.Web.UI.WebControls.LinkButton TestCaseIDLabel
        {
            get {
                return (LinkButton)MiscUtils.FindControlRecursively(this, "TestCaseIDLabel");
            }
        }
         
       
        public System.Web.UI.WebControls.DropDownList userIDFilter
        {
            get {
                return (DropDownList)MiscUtils.FindControlRecursively(this, "userIDFilter");
            }
        }
         
       
        public System.Web.UI.WebControls.Literal userIDLabel
        {
            get {
                return (Literal)MiscUtils.FindControlRecursively(this, "userIDLabel");
            }
        }
         
       
        public System.Web.UI.WebControls.LinkButton userIDLabel1
        {
            get {
                return (LinkButton)MiscUtils.FindControlRecursively(this, "userIDLabel1");
            }
        }
         
  
    /// <summary>
    /// Fills record placeholders in a redirect URL from the first checked row. A URL containing "{"
    /// with no row checked throws the localized "Err:NoRecSelected" message. A URL without
    /// placeholders passes through even when nothing is checked, with a null record. For example,
    /// the Edit URL "...?BugsSummary={PK}" requires a selection, while the New-page URL does not.
    /// </summary>
    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
    {
      // AreAnyUrlParametersForMe decides whether this control should process the URL at all; when
      // it returns false, the URL is returned unchanged.
      bool needToProcess = AreAnyUrlParametersForMe(url, arg);
            if (needToProcess)
            {
          BugsSummaryTableControlRow recCtl = this.GetSelectedRecordControl();
                  if (recCtl == null && url.IndexOf("{") >= 0)
                  {
                    // There is no current record.
                    throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "velnelio"));
                  }

          BugsSummaryRecord rec = null;
          if (recCtl != null)
          {
            rec = recCtl.GetRecord();
          }
          return ModifyRedirectUrl(url, arg, rec, bEncrypt);
        }
        return url;
    }

    /// <summary>
    /// Returns the 0-based position of the first checked row among all repeater rows, hidden ones
    /// included, or -1 when none is checked.
    /// </summary>
    public int GetSelectedRecordIndex()
    {
      int counter = 0;
    
      foreach (BugsSummaryTableControlRow recControl in this.GetRecordControls())
      {
        if (recControl.BugsSummaryRecordRowSelection.Checked)
        {
          return counter;
        }

        counter += 1;
      }
      return -1;
    }

    /// <summary>
    /// Picks the first checked row in repeater order, or null when none is checked.
    /// ModifyRedirectUrl depends on that null.
    /// </summary>
    public BugsSummaryTableControlRow GetSelectedRecordControl()
    {
    
    BugsSummaryTableControlRow[] selectedList = this.GetSelectedRecordControls();
    if (selectedList.Length == 0)
    {
      return null;
    }
    else
    {
      return selectedList[0];
    }
    }
    
    /// <summary>
    /// Collects the rows whose selection checkbox is checked, in repeater order. The capacity of 25
    /// is only an initial size for the list.
    /// </summary>
    public BugsSummaryTableControlRow[] GetSelectedRecordControls()
    {
    
    ArrayList selectedList = new ArrayList(25);
    foreach (BugsSummaryTableControlRow recControl in this.GetRecordControls())
    {
        if (recControl.BugsSummaryRecordRowSelection.Checked)
        {
          selectedList.Add(recControl);
        }
    }
    return (BugsSummaryTableControlRow[])selectedList.ToArray(Type.GetType("velnelio.UI.Controls.ShowBugsSummaryTablePage.BugsSummaryTableControlRow"));
    }
    
    /// <summary>
    /// Throws the localized no-selection error when nothing is checked. In deferred mode each row
    /// is hidden and unchecked, and existing rows are queued for SaveData to delete. Otherwise each
    /// row is deleted immediately and the flags force a fresh reload. The delete button passes
    /// false.
    /// </summary>
    public virtual void DeleteSelectedRecords(bool deferDeletion)
    {
    BugsSummaryTableControlRow[] recList = this.GetSelectedRecordControls();
    if (recList.Length == 0)
    {
      // Localization.
      throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "velnelio"));
    }
    
    foreach (BugsSummaryTableControlRow recCtl in recList)
    {
      if (deferDeletion)
      {
        if (!recCtl.IsNewRecord)
        {
          this.AddToDeletedRecordIds(recCtl);
        }
        // Hiding the row makes DataBind, SaveData and AddNewRecords all treat it as removed, even
        // for new rows that were never queued.
        recCtl.Visible = false;

        // Unchecking keeps the hidden row out of later GetSelectedRecordControls results.
        recCtl.BugsSummaryRecordRowSelection.Checked = false;
      }
      else
      {
        
        recCtl.Delete();
        // ResetData makes the reload discard posted new-row values instead of re-adding them.
        this.DataChanged = true;
        this.ResetData = true;
      }
    }
    }

  
    /// <summary>
    /// Looks up the row control inside every repeater item, in item order. The row id must be
    /// "BugsSummaryTableControlRow" in the item template for the lookup to succeed.
    /// </summary>
    public BugsSummaryTableControlRow[] GetRecordControls()
    {
      ArrayList recList = new ArrayList();
      Repeater BugsSummaryTableControlRepeater = ((Repeater)FindControl("BugsSummaryTableControlRepeater"));

      foreach (RepeaterItem BugsSummaryTableControlItem in BugsSummaryTableControlRepeater.Items)
      {
        BugsSummaryTableControlRow recControl = (BugsSummaryTableControlRow)BugsSummaryTableControlItem.FindControl("BugsSummaryTableControlRow");
        recList.Add(recControl);
      }

      return (BugsSummaryTableControlRow[])recList.ToArray(Type.GetType("velnelio.UI.Controls.ShowBugsSummaryTablePage.BugsSummaryTableControlRow"));
    }



        public virtual void BugsSummaryPagination_FirstPage_Click(object sender, ImageClickEventArgs args)
        {
          try {
            // Only sets the index; PreRender performs the reload because DataChanged is set.
            this.PageIndex = 0;
            this.DataChanged = true;
          } catch (Exception ex) {
            this.Page.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
        }

        public virtual void BugsSummaryPagination_LastPage_Click(object sender, ImageClickEventArgs args)
        {
          try {
            // LoadData turns this flag into PageIndex = TotalPages - 1 once the new total is
            // known, so the last page is computed after any filter change in the same postback.
            this.DisplayLastPage = true;
            this.DataChanged = true;
          } catch (Exception ex) {
            this.Page.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
        }

        public virtual void BugsSummaryPagination_NextPage_Click(object sender, ImageClickEventArgs args)
        {
          try {
            // No upper bound is checked here. LoadData clamps the result, so on index 2 of 3 pages
            // a Next click gives 3, which is clamped back to 2.
            this.PageIndex += 1;
            this.DataChanged = true;
          } catch (Exception ex) {
            this.Page.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
        }

        public virtual void BugsSummaryPagination_PageSizeButton_Click(object sender, EventArgs args)
        {
          try {
            this.DataChanged = true;
            // Reads both pager textboxes. The current page is entered 1-based, hence the - 1.
            // Non-numeric input throws inside the try, which sets ErrorOnPage so PreRender skips
            // the reload and the user sees the alert.
            this.PageSize = Convert.ToInt32(this.BugsSummaryPagination.PageSize.Text);
            this.PageIndex = Convert.ToInt32(this.BugsSummaryPagination.CurrentPage.Text) - 1;
          } catch (Exception ex) {
            this.Page.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
        }

        public virtual void BugsSummaryPagination_PreviousPage_Click(object sender, ImageClickEventArgs args)
        {
          try {
            // Decrements only above 0, and skips setting DataChanged otherwise, so a click on the
            // first page causes no reload.
            if (this.PageIndex > 0) {
              this.PageIndex -= 1;
              this.DataChanged = true;
            } 
          } catch (Exception ex) {
            this.Page.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
        }

        /// <summary>
        /// Clicking the column already in the sort order reverses its direction. Clicking any other
        /// column clears the sort and sorts by that column ascending. Every sort handler below
        /// follows this same pattern for its own column.
        /// </summary>
        public virtual void AssignedLabel_Click(object sender, EventArgs args)
        {
          OrderByItem sd = this.CurrentSortOrder.Find(velnelio.Business.BaseBugsSummaryTable.Assigned);
          if (sd != null) {
            sd.Reverse();
          } else {
            this.CurrentSortOrder.Reset();
            this.CurrentSortOrder.Add(velnelio.Business.BaseBugsSummaryTable.Assigned, OrderByItem.OrderDir.Asc);
          }
          this.DataChanged = true;
        }

        public virtual void DateLabel_Click(object sender, EventArgs args)
        {
          // Sorts by the Date0 column; the header is named DateLabel while the column is Date0.
          OrderByItem sd = this.CurrentSortOrder.Find(velnelio.Business.BaseBugsSummaryTable.Date0);
          if (sd != null) {
            sd.Reverse();
          } else {
            this.CurrentSortOrder.Reset();
            this.CurrentSortOrder.Add(velnelio.Business.BaseBugsSummaryTable.Date0, OrderByItem.OrderDir.Asc);
          }
          this.DataChanged = true;
        }

        public virtual void DescriptionLabel_Click(object sender, EventArgs args)
        {
          OrderByItem sd = this.CurrentSortOrder.Find(velnelio.Business.BaseBugsSummaryTable.Description);
          if (sd != null) {
            sd.Reverse();
          } else {
            this.CurrentSortOrder.Reset();
            this.CurrentSortOrder.Add(velnelio.Business.BaseBugsSummaryTable.Description, OrderByItem.OrderDir.Asc);
          }
          this.DataChanged = true;
        }

        public virtual void EnvironmentLabel_Click(object sender, EventArgs args)
        {
          OrderByItem sd = this.CurrentSortOrder.Find(velnelio.Business.BaseBugsSummaryTable.Environment);
          if (sd != null) {
            sd.Reverse();
          } else {
            this.CurrentSortOrder.Reset();
            this.CurrentSortOrder.Add(velnelio.Business.BaseBugsSummaryTable.Environment, OrderByItem.OrderDir.Asc);
          }
          this.DataChanged = true;
        }

        public virtual void FixedByLabel_Click(object sender, EventArgs args)
        {
          OrderByItem sd = this.CurrentSortOrder.Find(velnelio.Business.BaseBugsSummaryTable.FixedBy);
          if (sd != null) {
            sd.Reverse();
          } else {
            this.CurrentSortOrder.Reset();
            this.CurrentSortOrder.Add(velnelio.Business.BaseBugsSummaryTable.FixedBy, OrderByItem.OrderDir.Asc);
          }
          this.DataChanged = true;
        }

        public virtual void PriorityIDLabel1_Click(object sender, EventArgs args)
        {
          OrderByItem sd = this.CurrentSortOrder.Find(velnelio.Business.BaseBugsSummaryTable.PriorityID);
          if (sd != null) {
            sd.Reverse();
          } else {
            this.CurrentSortOrder.Reset();
            this.CurrentSortOrder.Add(velnelio.Business.BaseBugsSummaryTable.PriorityID, OrderByItem.OrderDir.Asc);
          }
          this.DataChanged = true;
        }

        public virtual void StatusIDLabel_Click(object sender, EventArgs args)
        {
          OrderByItem sd = this.CurrentSortOrder.Find(velnelio.Business.BaseBugsSummaryTable.StatusID);
          if (sd != null) {
            sd.Reverse();
          } else {
            this.CurrentSortOrder.Reset();
            this.CurrentSortOrder.Add(velnelio.Business.BaseBugsSummaryTable.StatusID, OrderByItem.OrderDir.Asc);
          }
          this.DataChanged = true;
        }

        public virtual void StepsToReproduceLabel_Click(object sender, EventArgs args)
        {
          OrderByItem sd = this.CurrentSortOrder.Find(velnelio.Business.BaseBugsSummaryTable.StepsToReproduce);
          if (sd != null) {
            sd.Reverse();
          } else {
            this.CurrentSortOrder.Reset();
            this.CurrentSortOrder.Add(velnelio.Business.BaseBugsSummaryTable.StepsToReproduce, OrderByItem.OrderDir.Asc);
          }
          this.DataChanged = true;
        }

        public virtual void TaskIDLabel_Click(object sender, EventArgs args)
        {
          OrderByItem sd = this.CurrentSortOrder.Find(velnelio.Business.BaseBugsSummaryTable.TaskID);
          if (sd != null) {
            sd.Reverse();
          } else {
            this.CurrentSortOrder.Reset();
            this.CurrentSortOrder.Add(velnelio.Business.BaseBugsSummaryTable.TaskID, OrderByItem.OrderDir.Asc);
          }
          this.DataChanged = true;
        }

        public virtual void TestCaseIDLabel_Click(object sender, EventArgs args)
        {
          OrderByItem sd = this.CurrentSortOrder.Find(velnelio.Business.BaseBugsSummaryTable.TestCaseID);
          if (sd != null) {
            sd.Reverse();
          } else {
            this.CurrentSortOrder.Reset();
            this.CurrentSortOrder.Add(velnelio.Business.BaseBugsSummaryTable.TestCaseID, OrderByItem.OrderDir.Asc);
          }
          this.DataChanged = true;
        }

        public virtual void userIDLabel1_Click(object sender, EventArgs args)
        {
          // This header is named userIDLabel1 but sorts by UserId0.
          OrderByItem sd = this.CurrentSortOrder.Find(velnelio.Business.BaseBugsSummaryTable.UserId0);
          if (sd != null) {
            sd.Reverse();
          } else {
            this.CurrentSortOrder.Reset();
            this.CurrentSortOrder.Add(velnelio.Business.BaseBugsSummaryTable.UserId0, OrderByItem.OrderDir.Asc);
          }
          this.DataChanged = true;
        }

        public virtual void BugsSummaryCopyButton_Click(object sender, ImageClickEventArgs args)
        {
          // {PK} is replaced by ModifyRedirectUrl with the key of the first checked row, and the
          // call throws when no row is checked. ModifyRedirectUrl runs inside the transaction, and
          // any error rolls back and shows an alert.
          string url = "../BugsSummary/AddBugsSummaryPage.aspx?BugsSummary={PK}";
          bool success = true;
          string transactionMsg = null;
          string failureMsg = transactionMsg;
          try {
            DbUtils.StartTransaction();
            url = this.ModifyRedirectUrl(url, "", false);
            url = this.Page.ModifyRedirectUrl (url, "", false);
            this.Page.CommitTransaction(sender);
          } catch (Exception ex) {
            this.Page.RollBackTransaction(sender);
            success = false;
            this.Page.ErrorOnPage = true;
                        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          } finally {
            DbUtils.EndTransaction();
          }
          if (success) {
            // Asks the page to save this control's state to session before leaving, so that
            // Control_Init can restore the filters, sort and paging on return. Response.Redirect
            // is outside the try, so its end-of-response handling is not caught as an error.
            this.Page.ShouldSaveControlsToSession = true;
        this.Page.Response.Redirect(url);
          } else if (failureMsg != null) {
            this.Page.ShouldSaveControlsToSession = true;
                        this.Page.CloseWindow(true);
          }
        }

        public virtual void BugsSummaryDeleteButton_Click(object sender, ImageClickEventArgs args)
        {
          try {
            DbUtils.StartTransaction();
            // Deletion is skipped when the request is a page refresh, so resubmitting the same
            // post does not delete again. The transaction is still committed.
            if (this.Page.IsPageRefresh == false) {
              this.DeleteSelectedRecords(false);
    }
            this.Page.CommitTransaction(sender);
          } catch (Exception ex) {
            this.Page.RollBackTransaction(sender);
            this.Page.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          } finally {
            DbUtils.EndTransaction();
          }
        }

        public virtual void BugsSummaryEditButton_Click(object sender, ImageClickEventArgs args)
        {
          // The same selection-driven flow as the copy handler, but it redirects to the edit page
          // for the first checked row.
          string url = "../BugsSummary/EditBugsSummaryPage.aspx?BugsSummary={PK}";
          bool success = true;
          string transactionMsg = null;
          string failureMsg = transactionMsg;
          try {
            DbUtils.StartTransaction();
            url = this.ModifyRedirectUrl(url, "", false);
            url = this.Page.ModifyRedirectUrl (url, "", false);
            this.Page.CommitTransaction(sender);
          } catch (Exception ex) {
            this.Page.RollBackTransaction(sender);
            success = false;
            this.Page.ErrorOnPage = true;
                        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          } finally {
            DbUtils.EndTransaction();
          }
          if (success) {
            this.Page.ShouldSaveControlsToSession = true;
        this.Page.Response.Redirect(url);
          } else if (failureMsg != null) {
            this.Page.ShouldSaveControlsToSession = true;
                        this.Page.CloseWindow(true);
          }
        }

        public virtual void BugsSummaryExportButton_Click(object sender, ImageClickEventArgs args)
        {
          try {
            DbUtils.StartTransaction();

            // Uses the grid's where clause and current sort order but not the page index or size,
            // so the whole filtered set in grid order is handed to ExportData.
            WhereClause wc = this.CreateWhereClause();
            OrderBy orderBy = null;

            orderBy = CreateOrderBy();

            BaseColumn[] columns = new BaseColumn[] {
              BaseBugsSummaryTable.Date0,
              BaseBugsSummaryTable.UserId0,
              BaseBugsSummaryTable.PriorityID,
              BaseBugsSummaryTable.StatusID,
              BaseBugsSummaryTable.Assigned,
              BaseBugsSummaryTable.FixedBy,
              BaseBugsSummaryTable.Description,
              BaseBugsSummaryTable.Environment,
              BaseBugsSummaryTable.StepsToReproduce,
              BaseBugsSummaryTable.Note,
              BaseBugsSummaryTable.TaskID,
              BaseBugsSummaryTable.TestCaseID,
              null};

            ExportData edata = new ExportData(velnelio.Business.BugsSummaryTable.Instance, wc, orderBy, columns);
            // Writes the CSV straight to the response; this is why the button is registered as a
            // full postback trigger in Control_Init.
            edata.ExportToCSV(Page.Response);

            this.Page.CommitTransaction(sender);
          } catch (Exception ex) {
            this.Page.RollBackTransaction(sender);
            this.Page.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          } finally {
            DbUtils.EndTransaction();
          }
        }

        public virtual void BugsSummaryExportExcelButton_Click(object sender, ImageClickEventArgs args)
        {
          try {
            DbUtils.StartTransaction();

            WhereClause wc = this.CreateWhereClause();
            OrderBy orderBy = null;

            orderBy = CreateOrderBy();

            // Columns are added one by one as ExcelColumn entries with a display format: "Short
            // Date" for Date0 and "Default" for the others.
            ExportData ed = new ExportData(velnelio.Business.BugsSummaryTable.Instance, wc, orderBy);

            ed.AddColumn(new ExcelColumn(BaseBugsSummaryTable.Date0, "Short Date"));
            ed.AddColumn(new ExcelColumn(BaseBugsSummaryTable.UserId0, "Default"));
            ed.AddColumn(new ExcelColumn(BaseBugsSummaryTable.PriorityID, "Default"));
            ed.AddColumn(new ExcelColumn(BaseBugsSummaryTable.StatusID, "Default"));
            ed.AddColumn(new ExcelColumn(BaseBugsSummaryTable.Assigned, "Default"));
            ed.AddColumn(new ExcelColumn(BaseBugsSummaryTable.FixedBy, "Default"));
            ed.AddColumn(new ExcelColumn(BaseBugsSummaryTable.Description, "Default"));
            ed.AddColumn(new ExcelColumn(BaseBugsSummaryTable.Environment, "Default"));
            ed.AddColumn(new ExcelColumn(BaseBugsSummaryTable.StepsToReproduce, "Default"));
            ed.AddColumn(new ExcelColumn(BaseBugsSummaryTable.Note, "Default"));
            ed.AddColumn(new ExcelColumn(BaseBugsSummaryTable.TaskID, "Default"));
            ed.AddColumn(new ExcelColumn(BaseBugsSummaryTable.TestCaseID, "Default"));

            ed.ExportToExcel(Page.Response);

            this.Page.CommitTransaction(sender);
          } catch (Exception ex) {
            this.Page.RollBackTransaction(sender);
            this.Page.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          } finally {
            DbUtils.EndTransaction();
          }
        }

        public virtual void BugsSummaryImportButton_Click(object sender, ImageClickEventArgs args)
        {
          // The table name travels as a query parameter, and EncryptUrlParameter is applied to the
          // whole URL before it is placed in the script.
          string url = "../Shared/SelectFileToImport.aspx?TableName=BugsSummary";
          try {
            DbUtils.StartTransaction();

            // The popup is centred by computing its offsets in the browser. For example, an
            // available height of 900 gives a top offset of (900 - 500) / 2 = 200.
            string popupScript = "window.open('" + Page.EncryptUrlParameter(url) + "','importWindow', 'width=700, height=500,top=' +(screen.availHeight-500)/2 + ',left=' + (screen.availWidth-700)/2+ ', resizable=yes, scrollbars=yes,modal=yes');";

            // Registered with ScriptManager so that the script also runs after a partial postback
            // inside the UpdatePanel.
            ScriptManager.RegisterStartupScript(Page, Page.GetType(), "OpenPopup", popupScript, true);

            this.Page.CommitTransaction(sender);
          } catch (Exception ex) {
            this.Page.RollBackTransaction(sender);
            this.Page.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          } finally {
            DbUtils.EndTransaction();
          }
        }

        public virtual void BugsSummaryNewButton_Click(object sender, ImageClickEventArgs args)
        {
          // No placeholder appears in this URL, so ModifyRedirectUrl does not require a checked
          // row.
          string url = "../BugsSummary/AddBugsSummaryPage.aspx";
          bool success = true;
          string transactionMsg = null;
          string failureMsg = transactionMsg;
          try {
            DbUtils.StartTransaction();
            url = this.ModifyRedirectUrl(url, "", false);
            url = this.Page.ModifyRedirectUrl (url, "", false);
            this.Page.CommitTransaction(sender);
          } catch (Exception ex) {
            this.Page.RollBackTransaction(sender);
            success = false;
            this.Page.ErrorOnPage = true;
                        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          } finally {
            DbUtils.EndTransaction();
          }
          if (success) {
            this.Page.ShouldSaveControlsToSession = true;
        this.Page.Response.Redirect(url);
          } else if (failureMsg != null) {
            this.Page.ShouldSaveControlsToSession = true;
                        this.Page.CloseWindow(true);
          }
        }

        /// <summary>
        /// Builds a PDF of every row matching the grid's filters and sort, reading the data 1000
        /// records per page through GetRecords' page-number argument. It then sends the bytes as
        /// the attachment "BugsSummary.pdf". The layout file is resolved with Server.MapPath
        /// relative to the current page.
        /// </summary>
        public virtual void BugsSummaryPDFButton_Click(object sender, ImageClickEventArgs args)
        {
          try {
            DbUtils.StartTransaction();

      // Build the report.

      ReportTools.ReportCreator.PDFReport report = new ReportTools.ReportCreator.PDFReport();
      report.SpecificReportFileName= Page.Server.MapPath("ShowBugsSummaryTablePage.BugsSummaryPDFButton.report");
      report.Title = "BugsSummary"; 
      // Each column is registered under a "${...}" key that the AddData calls below must repeat
      // exactly. The last argument is the column width: 20 for short fields, 30 for text fields,
      // 15 for TaskID.
      report.AddColumn(velnelio.Business.BaseBugsSummaryTable.Date0.Name, ReportTools.Shared.ReportEnum.Align.Left, "${BugsSummaryTable.Date0.Name}", ReportTools.Shared.ReportEnum.Align.Left, 20.0F);
      report.AddColumn(velnelio.Business.BaseBugsSummaryTable.UserId0.Name, ReportTools.Shared.ReportEnum.Align.Left, "${BugsSummaryTable.UserId0.Name}", ReportTools.Shared.ReportEnum.Align.Left, 20.0F);
      report.AddColumn(velnelio.Business.BaseBugsSummaryTable.PriorityID.Name, ReportTools.Shared.ReportEnum.Align.Left, "${BugsSummaryTable.PriorityID.Name}", ReportTools.Shared.ReportEnum.Align.Left, 20.0F);
      report.AddColumn(velnelio.Business.BaseBugsSummaryTable.StatusID.Name, ReportTools.Shared.ReportEnum.Align.Left, "${BugsSummaryTable.StatusID.Name}", ReportTools.Shared.ReportEnum.Align.Left, 20.0F);
      report.AddColumn(velnelio.Business.BaseBugsSummaryTable.Assigned.Name, ReportTools.Shared.ReportEnum.Align.Left, "${BugsSummaryTable.Assigned.Name}", ReportTools.Shared.ReportEnum.Align.Left, 20.0F);
      report.AddColumn(velnelio.Business.BaseBugsSummaryTable.FixedBy.Name, ReportTools.Shared.ReportEnum.Align.Left, "${BugsSummaryTable.FixedBy.Name}", ReportTools.Shared.ReportEnum.Align.Left, 20.0F);
      report.AddColumn(velnelio.Business.BaseBugsSummaryTable.Description.Name, ReportTools.Shared.ReportEnum.Align.Left, "${BugsSummaryTable.Description.Name}", ReportTools.Shared.ReportEnum.Align.Left, 30.0F);
      report.AddColumn(velnelio.Business.BaseBugsSummaryTable.Environment.Name, ReportTools.Shared.ReportEnum.Align.Left, "${BugsSummaryTable.Environment.Name}", ReportTools.Shared.ReportEnum.Align.Left, 30.0F);
      report.AddColumn(velnelio.Business.BaseBugsSummaryTable.StepsToReproduce.Name, ReportTools.Shared.ReportEnum.Align.Left, "${BugsSummaryTable.StepsToReproduce.Name}", ReportTools.Shared.ReportEnum.Align.Left, 30.0F);
      report.AddColumn(velnelio.Business.BaseBugsSummaryTable.Note.Name, ReportTools.Shared.ReportEnum.Align.Left, "${BugsSummaryTable.Note.Name}", ReportTools.Shared.ReportEnum.Align.Left, 30.0F);
      report.AddColumn(velnelio.Business.BaseBugsSummaryTable.TaskID.Name, ReportTools.Shared.ReportEnum.Align.Right, "${BugsSummaryTable.TaskID.Name}", ReportTools.Shared.ReportEnum.Align.Right, 15.0F);
      report.AddColumn(velnelio.Business.BaseBugsSummaryTable.TestCaseID.Name, ReportTools.Shared.ReportEnum.Align.Left, "${BugsSummaryTable.TestCaseID.Name}", ReportTools.Shared.ReportEnum.Align.Left, 20.0F);
      WhereClause wc = this.CreateWhereClause();
      OrderBy orderBy = this.CreateOrderBy();

      // Now, iterate thru all the data in the table.
      int pageSize = 1000;
      int startRow = 0;
      int count = 0;
      // The total is counted once, before the loop, with the same where clause; it is the loop's
      // stop condition together with an empty page.
      int totalCount=BaseBugsSummaryTable.GetRecordCount(wc);
      report.Page=Page.GetResourceValue("Txt:Page", "velnelio");
            report.ApplicationPath = Page.MapPath(Page.Request.ApplicationPath);
      ColumnList columnList=BaseBugsSummaryTable.GetColumnList();
      BugsSummaryRecord[] data = null;
      do  // Loop thru each page.
      {
        // startRow is a page number passed as the page index. With 2500 matching rows it goes 0,
        // 1, 2, fetching 1000, 1000 and 500 records, and count reaching 2500 ends the loop.
        data = BaseBugsSummaryTable.GetRecords(wc, orderBy, startRow, pageSize);
        if (data != null && data.Length > 0 && wc.RunQuery) {
          foreach(BugsSummaryRecord rec in data) 
          {
        // Some text fields pass a fourth argument of 100 while short fields pass none. The
        // arguments must stay aligned with the keys declared in AddColumn.
        report.AddData("${BugsSummaryTable.Date0.Name}", rec.Format(velnelio.Business.BaseBugsSummaryTable.Date0), ReportTools.Shared.ReportEnum.Align.Left, 100);
        report.AddData("${BugsSummaryTable.UserId0.Name}", rec.Format(velnelio.Business.BaseBugsSummaryTable.UserId0), ReportTools.Shared.ReportEnum.Align.Left);
        report.AddData("${BugsSummaryTable.PriorityID.Name}", rec.Format(velnelio.Business.BaseBugsSummaryTable.PriorityID), ReportTools.Shared.ReportEnum.Align.Left);
        report.AddData("${BugsSummaryTable.StatusID.Name}", rec.Format(velnelio.Business.BaseBugsSummaryTable.StatusID), ReportTools.Shared.ReportEnum.Align.Left);
        report.AddData("${BugsSummaryTable.Assigned.Name}", rec.Format(velnelio.Business.BaseBugsSummaryTable.Assigned), ReportTools.Shared.ReportEnum.Align.Left);
        report.AddData("${BugsSummaryTable.FixedBy.Name}", rec.Format(velnelio.Business.BaseBugsSummaryTable.FixedBy), ReportTools.Shared.ReportEnum.Align.Left);
        report.AddData("${BugsSummaryTable.Description.Name}", rec.Format(velnelio.Business.BaseBugsSummaryTable.Description), ReportTools.Shared.ReportEnum.Align.Left, 100);
        report.AddData("${BugsSummaryTable.Environment.Name}", rec.Format(velnelio.Business.BaseBugsSummaryTable.Environment), ReportTools.Shared.ReportEnum.Align.Left, 100);
        report.AddData("${BugsSummaryTable.StepsToReproduce.Name}", rec.Format(velnelio.Business.BaseBugsSummaryTable.StepsToReproduce), ReportTools.Shared.ReportEnum.Align.Left, 100);
        report.AddData("${BugsSummaryTable.Note.Name}", rec.Format(velnelio.Business.BaseBugsSummaryTable.Note), ReportTools.Shared.ReportEnum.Align.Left, 100);
        report.AddData("${BugsSummaryTable.TaskID.Name}", rec.Format(velnelio.Business.BaseBugsSummaryTable.TaskID), ReportTools.Shared.ReportEnum.Align.Right);
        report.AddData("${BugsSummaryTable.TestCaseID.Name}", rec.Format(velnelio.Business.BaseBugsSummaryTable.TestCaseID), ReportTools.Shared.ReportEnum.Align.Left);
        report.WriteRow();
      }
           
          // Move on to the next page.
          startRow++;
          // Increment total record counter.
          count += data.Length;
        }
      } while ((data != null) && (data.Length > 0) && (count < totalCount) && wc.RunQuery);

      // Close finishes the document so that ReportInByteArray holds the completed PDF before it is
      // written.
      report.Close();

      // Writing the bytes as an attachment replaces the normal page output, which requires the
      // full postback registered for this button.
      NetUtils.WriteResponseBinaryAttachment(Page.Response, report.Title + ".pdf", report.ReportInByteArray, 0, true);
    
            this.Page.CommitTransaction(sender);
          } catch (Exception ex) {
            this.Page.RollBackTransaction(sender);
            this.Page.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          } finally {
            DbUtils.EndTransaction();
          }
        }

        public virtual void BugsSummaryRefreshButton_Click(object sender, ImageClickEventArgs args)
        {
          try {
            ((BugsSummaryTableControl)Page.FindControlRecursively("BugsSummaryTableControl")).ResetData = true;
          } catch (Exception ex) {
            this.Page.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
        }

        public virtual void BugsSummaryResetButton_Click(object sender, ImageClickEventArgs args)
        {
          try {
          // Clears both filter selections and the search text so that the next CreateWhereClause
          // adds no criteria.
          this.PriorityIDFilter.ClearSelection();
          this.userIDFilter.ClearSelection();
          
          this.BugsSummarySearchArea.Text = "";
          this.CurrentSortOrder.Reset();
          // After resetting the current order, a sort order stored in session replaces it.
          // Otherwise a fresh OrderBy with the default constructor arguments is used, as in
          // Control_Init.
          if (this.InSession(this, "Order_By"))
            this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
                else
                    this.CurrentSortOrder = new OrderBy(true, true);

          // The page index is left as it was; the clamp in LoadData pulls it into range if the
          // unfiltered result has a different page count.
          this.DataChanged = true;
          } catch (Exception ex) {
            this.Page.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
        }

        /// <summary>
        /// Same flow as the PDF handler with a Word report: identical columns, keys, widths and
        /// 1000-record page loop. It finishes with save() instead of Close() and sends
        /// "BugsSummary.doc".
        /// </summary>
        public virtual void BugsSummaryWordButton_Click(object sender, ImageClickEventArgs args)
        {
          try {
            DbUtils.StartTransaction();

      // Build the report.

      ReportTools.ReportCreator.WordReport report = new ReportTools.ReportCreator.WordReport();
      report.SpecificReportFileName= Page.Server.MapPath("ShowBugsSummaryTablePage.BugsSummaryWordButton.report");
      report.Title = "BugsSummary"; 
      report.AddColumn(velnelio.Business.BaseBugsSummaryTable.Date0.Name, ReportTools.Shared.ReportEnum.Align.Left, "${BugsSummaryTable.Date0.Name}", ReportTools.Shared.ReportEnum.Align.Left, 20.0F);
      report.AddColumn(velnelio.Business.BaseBugsSummaryTable.UserId0.Name, ReportTools.Shared.ReportEnum.Align.Left, "${BugsSummaryTable.UserId0.Name}", ReportTools.Shared.ReportEnum.Align.Left, 20.0F);
      report.AddColumn(velnelio.Business.BaseBugsSummaryTable.PriorityID.Name, ReportTools.Shared.ReportEnum.Align.Left, "${BugsSummaryTable.PriorityID.Name}", ReportTools.Shared.ReportEnum.Align.Left, 20.0F);
      report.AddColumn(velnelio.Business.BaseBugsSummaryTable.StatusID.Name, ReportTools.Shared.ReportEnum.Align.Left, "${BugsSummaryTable.StatusID.Name}", ReportTools.Shared.ReportEnum.Align.Left, 20.0F);
      report.AddColumn(velnelio.Business.BaseBugsSummaryTable.Assigned.Name, ReportTools.Shared.ReportEnum.Align.Left, "${BugsSummaryTable.Assigned.Name}", ReportTools.Shared.ReportEnum.Align.Left, 20.0F);
      report.AddColumn(velnelio.Business.BaseBugsSummaryTable.FixedBy.Name, ReportTools.Shared.ReportEnum.Align.Left, "${BugsSummaryTable.FixedBy.Name}", ReportTools.Shared.ReportEnum.Align.Left, 20.0F);
      report.AddColumn(velnelio.Business.BaseBugsSummaryTable.Description.Name, ReportTools.Shared.ReportEnum.Align.Left, "${BugsSummaryTable.Description.Name}", ReportTools.Shared.ReportEnum.Align.Left, 30.0F);
      report.AddColumn(velnelio.Business.BaseBugsSummaryTable.Environment.Name, ReportTools.Shared.ReportEnum.Align.Left, "${BugsSummaryTable.Environment.Name}", ReportTools.Shared.ReportEnum.Align.Left, 30.0F);
      report.AddColumn(velnelio.Business.BaseBugsSummaryTable.StepsToReproduce.Name, ReportTools.Shared.ReportEnum.Align.Left, "${BugsSummaryTable.StepsToReproduce.Name}", ReportTools.Shared.ReportEnum.Align.Left, 30.0F);
      report.AddColumn(velnelio.Business.BaseBugsSummaryTable.Note.Name, ReportTools.Shared.ReportEnum.Align.Left, "${BugsSummaryTable.Note.Name}", ReportTools.Shared.ReportEnum.Align.Left, 30.0F);
      report.AddColumn(velnelio.Business.BaseBugsSummaryTable.TaskID.Name, ReportTools.Shared.ReportEnum.Align.Right, "${BugsSummaryTable.TaskID.Name}", ReportTools.Shared.ReportEnum.Align.Right, 15.0F);
      report.AddColumn(velnelio.Business.BaseBugsSummaryTable.TestCaseID.Name, ReportTools.Shared.ReportEnum.Align.Left, "${BugsSummaryTable.TestCaseID.Name}", ReportTools.Shared.ReportEnum.Align.Left, 20.0F);
      WhereClause wc = this.CreateWhereClause();
      OrderBy orderBy = this.CreateOrderBy();

      // Now, iterate thru all the data in the table.
      int pageSize = 1000;
      int startRow = 0;
      int count = 0;
      int totalCount=BaseBugsSummaryTable.GetRecordCount(wc);
      report.Page=Page.GetResourceValue("Txt:Page", "velnelio");
                  report.ApplicationPath = Page.MapPath(Page.Request.ApplicationPath);
      ColumnList columnList=BaseBugsSummaryTable.GetColumnList();
      BugsSummaryRecord[] data = null;
      do  // Loop thru each page.
      {
        // The page-number loop and its stop conditions match the PDF handler: an empty page,
        // reaching the pre-counted total, or a where clause that refuses to run.
        data = BaseBugsSummaryTable.GetRecords(wc, orderBy, startRow, pageSize);
        if (data != null && data.Length > 0 && wc.RunQuery) {
          foreach(BugsSummaryRecord rec in data) 
          {
        report.AddData("${BugsSummaryTable.Date0.Name}", rec.Format(velnelio.Business.BaseBugsSummaryTable.Date0), ReportTools.Shared.ReportEnum.Align.Left, 100);
        report.AddData("${BugsSummaryTable.UserId0.Name}", rec.Format(velnelio.Business.BaseBugsSummaryTable.UserId0), ReportTools.Shared.ReportEnum.Align.Left);
        report.AddData("${BugsSummaryTable.PriorityID.Name}", rec.Format(velnelio.Business.BaseBugsSummaryTable.PriorityID), ReportTools.Shared.ReportEnum.Align.Left);
        report.AddData("${BugsSummaryTable.StatusID.Name}", rec.Format(velnelio.Business.BaseBugsSummaryTable.StatusID), ReportTools.Shared.ReportEnum.Align.Left);
        report.AddData("${BugsSummaryTable.Assigned.Name}", rec.Format(velnelio.Business.BaseBugsSummaryTable.Assigned), ReportTools.Shared.ReportEnum.Align.Left);
        report.AddData("${BugsSummaryTable.FixedBy.Name}", rec.Format(velnelio.Business.BaseBugsSummaryTable.FixedBy), ReportTools.Shared.ReportEnum.Align.Left);
        report.AddData("${BugsSummaryTable.Description.Name}", rec.Format(velnelio.Business.BaseBugsSummaryTable.Description), ReportTools.Shared.ReportEnum.Align.Left, 100);
        report.AddData("${BugsSummaryTable.Environment.Name}", rec.Format(velnelio.Business.BaseBugsSummaryTable.Environment), ReportTools.Shared.ReportEnum.Align.Left, 100);
        report.AddData("${BugsSummaryTable.StepsToReproduce.Name}", rec.Format(velnelio.Business.BaseBugsSummaryTable.StepsToReproduce), ReportTools.Shared.ReportEnum.Align.Left, 100);
        report.AddData("${BugsSummaryTable.Note.Name}", rec.Format(velnelio.Business.BaseBugsSummaryTable.Note), ReportTools.Shared.ReportEnum.Align.Left, 100);
        report.AddData("${BugsSummaryTable.TaskID.Name}", rec.Format(velnelio.Business.BaseBugsSummaryTable.TaskID), ReportTools.Shared.ReportEnum.Align.Right);
        report.AddData("${BugsSummaryTable.TestCaseID.Name}", rec.Format(velnelio.Business.BaseBugsSummaryTable.TestCaseID), ReportTools.Shared.ReportEnum.Align.Left);
        report.WriteRow();
      }
           
          // Move on to the next page.
          startRow++;
          // Increment total record counter.
          count += data.Length;
        }
      } while ((data != null) && (data.Length > 0) && (count < totalCount) && wc.RunQuery);

      // save() finalizes the Word document so that ReportInByteArray is complete before the
      // attachment is written.
      report.save();
      NetUtils.WriteResponseBinaryAttachment(Page.Response, report.Title + ".doc", report.ReportInByteArray, 0, true);
    
            this.Page.CommitTransaction(sender);
          } catch (Exception ex) {
            this.Page.RollBackTransaction(sender);
            this.Page.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          } finally {
            DbUtils.EndTransaction();
          }
        }

        public virtual void BugsSummarySearchButton_Click(object sender, EventArgs args)
        {
          try {
            // The search itself happens in PreRender: LoadData calls CreateWhereClause, which
            // reads the current textbox and filter values.
            this.DataChanged = true;
          } catch (Exception ex) {
            this.Page.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
        }

        protected virtual void PriorityIDFilter_SelectedIndexChanged(object sender, EventArgs args)
        {
          // Only marks the data as changed; CreateWhereClause picks up the new selection when
          // PreRender reloads.
          this.DataChanged = true;
        }

        protected virtual void userIDFilter_SelectedIndexChanged(object sender, EventArgs args)
        {
          // Raises the same reload as the priority filter; the new user selection becomes an
          // equality criterion on UserId0.
          this.DataChanged = true;
        }
    

  
  /// <summary>
  /// Hides the inherited Page with a cast to BaseApplicationPage so that members such as
  /// ErrorOnPage, IsPageRefresh, the transaction helpers and GetResourceValue are reachable.
  /// Hosting the control on another page type makes the cast throw InvalidCastException.
  /// </summary>
  public BaseApplicationPage Page {
    get {
      return ((BaseApplicationPage)base.Page);
    }
  }
}
  

}
