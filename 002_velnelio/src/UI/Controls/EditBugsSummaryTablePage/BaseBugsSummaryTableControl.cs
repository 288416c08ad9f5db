/*
 * Shows bug-summary records in an ASP.NET Web Forms repeater grid that can be paged, sorted,
 * filtered and edited. Control_Init wires the click handlers and restores filter, sort and paging
 * state from session, and LoadViewState then overrides the sort and paging values on postbacks.
 * Most handlers only change sort or page values or set flags such as DataChanged, ResetData,
 * AddNewRecord and DisplayLastPage. Control_PreRender then reacts to those flags inside a database
 * transaction: LoadData builds a WHERE clause, counts the records and fetches one page, and
 * DataBind pushes each record into its repeater row. Deletes are deferred: row ids collect in
 * DeletedRecordIds, which survives postbacks in view state, until SaveData applies them. A second
 * CreateWhereClause overload, GetAutoCompletionList and FormatSuggestions build type-ahead
 * suggestions for the search box from filter values kept in session.
 */
namespace velnelio.UI.Controls.EditBugsSummaryTablePage
{
  #region Section 1: Using Directives and Namespace

  using System;
  using System.Collections;
  using System.Data;
  using System.Text.RegularExpressions;
  using System.Web;
  using System.Web.UI;
  using System.Web.UI.HtmlControls;
  using System.Web.UI.WebControls;

  using BaseClasses;
  using BaseClasses.Data;
  using BaseClasses.Data.SqlProvider;
  using BaseClasses.Utils;
  using BaseClasses.Web.UI.WebControls;

  using velnelio.Business;
  using velnelio.UI;
  using IThemeButton = velnelio.UI.IThemeButton;

  #endregion

  /// <summary>
  /// Base table control that holds the paging, sorting, filter and pending-change state for the
  /// bug-summary repeater. The child controls it works with are not stored in fields; each property
  /// looks its control up by ID when read.
  /// </summary>
  public class BaseBugsSummaryTableControl : BaseApplicationTableControl
  {
    #region Section 2: Constructor

    /// <summary>
    /// Only hooks the three lifecycle handlers. State is restored in Control_Init, filter values
    /// are copied to session in Control_Load, and the query and binding happen in
    /// Control_PreRender.
    /// </summary>
    public BaseBugsSummaryTableControl()
    {
      this.Init += new EventHandler(Control_Init);
      this.Load += new EventHandler(Control_Load);
      this.PreRender += new EventHandler(Control_PreRender);
    }

    #endregion // Constructor

    #region Section 3: Event Handlers

    /// <summary>
    /// Runs on every request, first postback or not, because event subscriptions are not kept
    /// between requests and must be attached again before postback events are raised.
    /// </summary>
    protected virtual void Control_Init(object sender, System.EventArgs e)
    {
      // BEGIN initialize event handlers
      this.BugsSummaryPagination.FirstPage.Click += new System.Web.UI.ImageClickEventHandler(BugsSummaryPagination_FirstPage_Click);
      this.BugsSummaryPagination.LastPage.Click += new System.Web.UI.ImageClickEventHandler(BugsSummaryPagination_LastPage_Click);
      this.BugsSummaryPagination.NextPage.Click += new System.Web.UI.ImageClickEventHandler(BugsSummaryPagination_NextPage_Click);
      this.BugsSummaryPagination.PageSizeButton.Click += new EventHandler(BugsSummaryPagination_PageSizeButton_Click);
      this.BugsSummaryPagination.PreviousPage.Click += new System.Web.UI.ImageClickEventHandler(BugsSummaryPagination_PreviousPage_Click);
      this.AssignedLabel.Click += new EventHandler(AssignedLabel_Click);
      this.DateLabel.Click += new EventHandler(DateLabel_Click);
      this.DescriptionLabel.Click += new EventHandler(DescriptionLabel_Click);
      this.EnvironmentLabel.Click += new EventHandler(EnvironmentLabel_Click);
      this.FixedByLabel.Click += new EventHandler(FixedByLabel_Click);
      this.PriorityIDLabel1.Click += new EventHandler(PriorityIDLabel1_Click);
      this.StatusIDLabel.Click += new EventHandler(StatusIDLabel_Click);
      this.StepsToReproduceLabel.Click += new EventHandler(StepsToReproduceLabel_Click);
      this.TaskIDLabel.Click += new EventHandler(TaskIDLabel_Click);
      this.TestCaseIDLabel.Click += new EventHandler(TestCaseIDLabel_Click);
      this.userIDLabel1.Click += new EventHandler(userIDLabel1_Click);
      this.BugsSummaryAddButton.Click += new System.Web.UI.ImageClickEventHandler(BugsSummaryAddButton_Click);
      this.BugsSummaryDeleteButton.Click += new System.Web.UI.ImageClickEventHandler(BugsSummaryDeleteButton_Click);
      this.BugsSummaryEditButton.Click += new System.Web.UI.ImageClickEventHandler(BugsSummaryEditButton_Click);
      this.BugsSummaryRefreshButton.Click += new System.Web.UI.ImageClickEventHandler(BugsSummaryRefreshButton_Click);
      this.BugsSummaryResetButton.Click += new System.Web.UI.ImageClickEventHandler(BugsSummaryResetButton_Click);
      this.BugsSummarySaveButton.Click += new System.Web.UI.ImageClickEventHandler(BugsSummarySaveButton_Click);
      // Looks up the save button and its enclosing update panel by name and hands both to the
      // page's postback-trigger registration, so the save click is registered against that panel.
      Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "BugsSummarySaveButton"),
        MiscUtils.GetParentControlObject(this, "BugsSummaryTableControlUpdatePanel"));
      this.BugsSummarySearchButton.Button.Click += new EventHandler(BugsSummarySearchButton_Click);
      this.PriorityIDFilter.SelectedIndexChanged += new EventHandler(PriorityIDFilter_SelectedIndexChanged);
      this.userIDFilter.SelectedIndexChanged += new EventHandler(userIDFilter_SelectedIndexChanged);
      // END initialize event handlers

      if (!this.Page.IsPostBack)
      {
        // On a first request only, filter values saved in session (for example by
        // SaveControlsToSession before the edit redirect) are put back into the search box and the
        // two drop-downs.
        if (InSession(this.BugsSummarySearchArea))
          this.BugsSummarySearchArea.Text = this.GetFromSession(this.BugsSummarySearchArea);

        if (InSession(this.PriorityIDFilter))
        {
          // The list is still empty at this point, so the saved value is added as a temporary
          // item, with the same text and value, so that SelectedValue can be set. DataBind later
          // clears and rebuilds the list through PopulatePriorityIDFilter and passes this
          // selection back in.
          this.PriorityIDFilter.Items.Add(new ListItem( this.GetFromSession(this.PriorityIDFilter), this.GetFromSession(this.PriorityIDFilter)));
          this.PriorityIDFilter.SelectedValue = this.GetFromSession(this.PriorityIDFilter);
        }

        // Same temporary-item trick as the priority filter, so the saved user id can be selected
        // before PopulateuserIDFilter rebuilds the list.
        if (InSession(this.userIDFilter))
        {
          this.userIDFilter.Items.Add(new ListItem( this.GetFromSession(this.userIDFilter), this.GetFromSession(this.userIDFilter)));
          this.userIDFilter.SelectedValue = this.GetFromSession(this.userIDFilter);
        }
      }

      // set the state of the hidden sort controls if they
      // exist on the page.
      if (InSession(this, "Order_By"))
        this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
      else
        this.CurrentSortOrder = new OrderBy(true, true);

      // Defaults to a page size of 10 and page index 0 when nothing is saved; a stored value that
      // is not numeric makes Convert.ToInt32 throw. On postbacks LoadViewState runs after Init, so
      // the sort order, page index and page size set here are replaced by the view-state copies
      // whenever those exist.
      this.PageSize = Convert.ToInt32(this.GetFromSession(this, "Page_Size", "10"));
      this.PageIndex = Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));
      // The session copies are removed right after they are read, so the restored state applies to
      // this one request; later postbacks carry the values in view state instead.
      this.ClearControlsFromSession();
    }

    /// <summary>
    /// Runs on every load, before any postback event handler, so the session keys read by the
    /// type-ahead WHERE clause always hold the filter values the page posted.
    /// </summary>
    protected virtual void Control_Load(object sender, EventArgs e)
    {
      SaveControlsToSession_Ajax();
      // Adds a client-side confirm box to the delete button; the click returns false and no
      // postback happens when the user cancels the dialog.
      this.BugsSummaryDeleteButton.Attributes.Add("onClick", "return (confirm('" + this.Page.GetResourceValue("DeleteConfirm", "velnelio") + "'));");
    }
    #endregion

    #region Section 4: Public Methods
    /// <summary>
    /// Called from Control_PreRender before DataBind. It fills DataSource for the current page in
    /// four steps: build the WHERE clause, count the matching records and clamp PageIndex, take the
    /// rows from an empty set, from the live rows (while adding) or from the database page, and
    /// then put the new rows in front through AddNewRecords.
    /// </summary>
    public virtual void LoadData()
    {
      try
      {
        // Only a non-null clause whose RunQuery is false skips the query; a null clause goes on
        // down the normal path to GetRecordCount.
        WhereClause wc = CreateWhereClause();

        // if the wc is null, then it has been determined that we should not query
        // the database.
        if (wc != null && !wc.RunQuery)
        {
          // With the query skipped, the grid starts from an empty typed array, and AddNewRecords
          // can still add blank or in-progress new rows to it.
          ArrayList tmpArrayList = new ArrayList(0);
          // ToArray(Type) builds an array typed BugsSummaryRecord[], so the cast succeeds; a plain
          // ToArray() would return object[] and the cast would throw.
          this.DataSource = (BugsSummaryRecord[])(tmpArrayList.ToArray(Type.GetType("velnelio.Business.BugsSummaryRecord")));
          AddNewRecords();
          return;
        }

        // CreateOrderBy returns the live CurrentSortOrder object, which the column-header handlers
        // changed in place earlier in this request.
        OrderBy orderBy = CreateOrderBy();
        GetPageSize();
        // Setting TotalRecords also recomputes TotalPages from PageSize, so PageSize must be final
        // before this line. Example: 23 records at size 10 give 3 pages; a PageIndex of 5, or
        // DisplayLastPage, then becomes 2, and a negative index or 0 pages resets it to 0.
        this.TotalRecords = BaseBugsSummaryTable.GetRecordCount(wc);  

        // adjust the PageIndex if it is not within the expected range.
        if (this.TotalPages <= 0 || this.PageIndex < 0)
        { 
          // if there are any result pages, and the PageIndex is out of range, set it
          // to the first page.
          this.PageIndex = 0;
        }
        else if (this.DisplayLastPage || this.PageIndex >= this.TotalPages)
        { 
          // if the DisplayLastPage flag is set or the PageIndex is too big,
          // set it to the last page.
          this.PageIndex = this.TotalPages - 1; 
        }

        // With no matching records the grid binds an empty typed array, so DataBind still runs and
        // the pagination shows zero.
        if (this.TotalRecords <= 0)
        {
          // no search results
          ArrayList tmpArrayList = new ArrayList(0);
          this.DataSource = (BugsSummaryRecord[])(tmpArrayList.ToArray(Type.GetType("velnelio.Business.BugsSummaryRecord")));
        }
        else if (this.AddNewRecord > 0)
        { 
          // When new records are added but not saved, the result set is supplemented 
          // with enough rows from the begining of the complete result set, so that the
          // the number of rows displayed remains equal to the PageSize.

          ArrayList tmpArrayList = new ArrayList(0);
          // While a row is being added the grid is not queried again, so unsaved edits are kept:
          // each existing row reloads its record with GetRecord and GetUIData lays the posted
          // values over it. New rows are skipped here because AddNewRecords rebuilds them from
          // their input controls.
          BugsSummaryTableControlRow[] controlArray = this.GetRecordControls();
          foreach (BugsSummaryTableControlRow control in controlArray)
          {
            if (! control.IsNewRecord)
            { 
              // save the modified values of old records.
              control.DataSource = control.GetRecord();
              // Must come after the DataSource assignment above, since the UI values are copied
              // into the record that was just loaded; swapping the two would lose the edits.
              control.GetUIData();
              tmpArrayList.Add(control.DataSource);
            }
          }
          this.DataSource = (BugsSummaryRecord[])(tmpArrayList.ToArray(Type.GetType("velnelio.Business.BugsSummaryRecord")));
        }
        else
        { 
          // not any new records added, get data from database
          this.DataSource = BaseBugsSummaryTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
        }

        // Runs on every path through LoadData, so new rows, whether blank or rebuilt, always end
        // up at the start of DataSource.
        AddNewRecords();
      }
      catch (Exception ex)
      {
        // The exception propagates to Control_PreRender, whose catch shows its message as a script
        // alert.
        throw ex;
      }
    }

    /// <summary>
    /// Expects LoadData to have set DataSource first and returns early if it is null. Binding the
    /// repeater creates one template row per record, and each row is then bound to the record at
    /// the same position.
    /// </summary>
    public override void DataBind()
    {
      base.DataBind();

      // Make sure that the DataSource is set.
      if (this.DataSource == null)
        return;

      // Fetches the related records for all seven foreign-key columns of the page in one pass
      // through the page's PregetDfkaRecords, before any row binds.
      PreFetchForeignKeyValues();

      // setup the pagination controls
      BindPaginationControls();

      // populate the filter controls
      PopulatePriorityIDFilter(MiscUtils.GetSelectedValue(this.PriorityIDFilter, GetFromSession(this.PriorityIDFilter)), 500);
      // Both filter lists are rebuilt on every bind with at most 500 entries. The current
      // selection is passed in, with the session value as the second argument, so it can be
      // applied again after the rebuild.
      PopulateuserIDFilter(MiscUtils.GetSelectedValue(this.userIDFilter, GetFromSession(this.userIDFilter)), 500);

      // get the 'Repeater' server control that represents the detail section of the table.  
      Repeater rep = ((Repeater)this.FindControl("BugsSummaryTableControlRepeater"));  
      
      // set the repeater's data source
      rep.DataSource = this.DataSource;

      // bind the repeater with the list of records to expand the template rows.
      rep.DataBind();

      // Walks DataSource in step with rep.Items; both come from the same array, so index never
      // runs past the end of DataSource.
      int index = 0; 

      // for each BugsSummaryRecord record in the 'DataSource' object, 
      // find the corresponding row object in the 'Repeater' that was
      // created from at design-time and populate it with
      // the record's data.
      foreach (RepeaterItem repItem in rep.Items)
      { 
        // get the 'BugsSummaryTableControlRow' object.
        BugsSummaryTableControlRow recControl = ((BugsSummaryTableControlRow)(repItem.FindControl("BugsSummaryTableControlRow")));  

        // The row's DataSource must be set before its own DataBind is called, because that bind
        // fills the row's controls from the record.
        recControl.DataSource = (BugsSummaryRecord)this.DataSource[index]; 

        // call the 'DataBind' method to populate the repeater row.
        recControl.DataBind();

        // If this recored is in the deleted list, do not display it.
        recControl.Visible = !this.InDeletedRecordIds(recControl);

        index++;
      } 
    }

    public void PreFetchForeignKeyValues() { 
      if (this.DataSource == null) { return; }
      this.Page.PregetDfkaRecords(velnelio.Business.BaseBugsSummaryTable.Assigned, this.DataSource);
      this.Page.PregetDfkaRecords(velnelio.Business.BaseBugsSummaryTable.FixedBy, this.DataSource);
      this.Page.PregetDfkaRecords(velnelio.Business.BaseBugsSummaryTable.PriorityID, this.DataSource);
      this.Page.PregetDfkaRecords(velnelio.Business.BaseBugsSummaryTable.StatusID, this.DataSource);
      this.Page.PregetDfkaRecords(velnelio.Business.BaseBugsSummaryTable.TaskID, this.DataSource);
      this.Page.PregetDfkaRecords(velnelio.Business.BaseBugsSummaryTable.TestCaseID, this.DataSource);
      this.Page.PregetDfkaRecords(velnelio.Business.BaseBugsSummaryTable.UserId0, this.DataSource);
    }

    /// <summary>
    /// Sets the state of the paging buttons from PageIndex and TotalPages. Example: PageIndex 0 of
    /// 3 pages disables First and Previous, enables Next and Last, and shows page "1" of "3".
    /// </summary>
    protected virtual void BindPaginationControls()
    {
      // Setup the pagination controls.

      // Bind the buttons for BugsSummaryTableControl pagination.
      this.BugsSummaryPagination.FirstPage.Enabled = ! (this.PageIndex == 0);
      this.BugsSummaryPagination.LastPage.Enabled = ! (this.PageIndex == this.TotalPages - 1);
      // With 0 pages, TotalPages - 1 is -1, so PageIndex 0 would leave Last and Next enabled;
      // these checks turn them off.
      if (this.TotalPages == 0)
	        this.BugsSummaryPagination.LastPage.Enabled = false;
      this.BugsSummaryPagination.NextPage.Enabled = ! (this.PageIndex == this.TotalPages - 1);
      if (this.TotalPages == 0)
	        this.BugsSummaryPagination.NextPage.Enabled = false;
      this.BugsSummaryPagination.PreviousPage.Enabled = ! (this.PageIndex == 0);

      // Bind the pagination labels.
      if (this.TotalPages > 0)
      {
        // The label is 1-based while PageIndex is 0-based; the page-size handler subtracts 1 when
        // it reads the label back.
        this.BugsSummaryPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
      }
      else
      {
        this.BugsSummaryPagination.CurrentPage.Text = "0";
      }
      this.BugsSummaryPagination.PageSize.Text = this.PageSize.ToString();
      // The record count appears twice, once in the table's own label and once in the pagination
      // control.
      this.BugsSummaryTotalItems.Text = this.TotalRecords.ToString();
      this.BugsSummaryPagination.TotalItems.Text = this.TotalRecords.ToString();

      if (this.TotalPages == 0)
        this.BugsSummaryPagination.TotalPages.Text = "0";
      else
        this.BugsSummaryPagination.TotalPages.Text = this.TotalPages.ToString();
    }

    /// <summary>
    /// Applies the pending changes row by row. Rows whose ids are in DeletedRecordIds are deleted,
    /// visible rows are saved, and hidden rows without a queued id, such as new rows removed before
    /// they were saved, are left alone.
    /// </summary>
    public virtual void SaveData()
    {
      foreach (BugsSummaryTableControlRow recCtl in this.GetRecordControls())
      {
        // Delete any BugsSummary that are marked for deletion.
        // Note that this did not belong in BugsSummaryTableControlRow,
        // since the DataSource would be the 'BugsSummaryRecord'
        // and unless the record was completely loaded, it would
        // delete other fields with null values.
        // If you need to run some code before deleting the
        // 'BugsSummaryRecord' record, then override this method.
        if (this.InDeletedRecordIds(recCtl))
        {
          recCtl.Delete();
        }
        else if (recCtl.Visible)
        { 
          recCtl.SaveData();
        }
      }
      
      // Both flags make Control_PreRender reload the grid. ResetData also stops AddNewRecords from
      // rebuilding the saved new rows from their controls, so they are not shown twice.
      this.DataChanged = true;
      this.ResetData = true;
    }

    /// <summary>
    /// Override point for the sort; by default it returns the sort order kept across postbacks,
    /// without copying it.
    /// </summary>
    public virtual OrderBy CreateOrderBy() {
      return this.CurrentSortOrder;
    }

    /// <summary>
    /// Builds the grid's filter from the live controls. The search text becomes an OR of Contains
    /// tests on Description and Environment, and that group is ANDed with equality tests on the
    /// priority and user drop-downs.
    /// </summary>
    public virtual WhereClause CreateWhereClause()
    {
      // Clears any inner filter left on the table instance before this query is built.
      BugsSummaryTable.Instance.InnerFilter = null;
      WhereClause wc = new WhereClause();
      // CreateWhereClause() Compose the WHERE clause consiting of:
      // 1. Static clause defined at design time.
      // 2. User selected search criteria.

      if (MiscUtils.IsValueSelected(this.BugsSummarySearchArea))
      { 
        // Remove ... if they exist
        if(BugsSummarySearchArea.Text.StartsWith("..."))
          BugsSummarySearchArea.Text = BugsSummarySearchArea.Text.Substring(3, BugsSummarySearchArea.Text.Length - 3);
        // Any leading and trailing "..." added by a type-ahead suggestion is cut from the text box
        // itself, so "...login fails..." becomes "login fails". The check is then repeated,
        // because a box holding only "..." is empty after the cut.
        if(BugsSummarySearchArea.Text.EndsWith("..."))
          BugsSummarySearchArea.Text = BugsSummarySearchArea.Text.Substring(0, BugsSummarySearchArea.Text.Length - 3);
        if (MiscUtils.IsValueSelected(this.BugsSummarySearchArea))
        {
          WhereClause BugsSummaryWhereClause = new WhereClause();
          // The two tests are ORed inside their own clause and then ANDed as one group, so a match
          // in either column still has to pass the drop-down filters.
          BugsSummaryWhereClause.iOR(BugsSummaryTable.Description, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.BugsSummarySearchArea, GetFromSession(this.BugsSummarySearchArea)), true, false);            BugsSummaryWhereClause.iOR(BugsSummaryTable.Environment, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.BugsSummarySearchArea, GetFromSession(this.BugsSummarySearchArea)), true, false);
          wc.iAND(BugsSummaryWhereClause);
        }
      }
      // The "All" entry added by PopulatePriorityIDFilter carries the value "--ANY--"; any other
      // selection adds an equality test on PriorityID.
      if (MiscUtils.IsValueSelected(this.PriorityIDFilter))
      {
        wc.iAND(BugsSummaryTable.PriorityID, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(this.PriorityIDFilter, GetFromSession(this.PriorityIDFilter)), false, false);
      }
      if (MiscUtils.IsValueSelected(this.userIDFilter))
      {
        wc.iAND(BugsSummaryTable.UserId0, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(this.userIDFilter, GetFromSession(this.userIDFilter)), false, false);
      }
      return wc;
    }
    /// <summary>
    /// Type-ahead version of the WHERE clause. The search text comes in as an argument, and the
    /// filter values are read from session keys built from the SessionID, the path stored under
    /// "AppRelatvieVirtualPath" and the filter name, not from the controls.
    /// </summary>
    public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
    {
      BugsSummaryTable.Instance.InnerFilter = null;
      WhereClause wc = new WhereClause();
      // CreateWhereClause() Compose the WHERE clause consiting of:
      // 1. Static clause defined at design time.
      // 2. User selected search criteria.
      string AppVirtPath = (string)HttpContext.Current.Session["AppRelatvieVirtualPath"];
      // The search text is applied only when the call names the search box as its source; the
      // drop-down filters below apply in every case.
      if (MiscUtils.IsValueSelected(searchText) && fromSearchControl == "BugsSummarySearchArea")
      {
        string searchStr = searchText;
        if(searchText.StartsWith("..."))
          searchStr = searchText.Substring(3, searchText.Length - 3);
        if(searchText.EndsWith("..."))
          searchStr = searchText.Substring(0, searchText.Length - 3);
        // Trimmed so spaces around the typed text do not spoil the StartsWith test.
        searchStr = searchStr.Trim();       
        if (MiscUtils.IsValueSelected(searchText) )
        {
          WhereClause BugsSummaryWhereClause = new WhereClause();
          // In word-start mode each column matches when it starts with the text, or when it
          // contains the separator string followed by the text. GetAutoCompletionList passes the
          // separator "[^a-zA-Z0-9]".
          if (StringUtils.InvariantLCase(AutoTypeAheadSearch).Equals("wordsstartingwithsearchstring"))
          {
            BugsSummaryWhereClause.iOR(BugsSummaryTable.Description, BaseFilter.ComparisonOperator.StartsWith, searchStr, true, false);
            BugsSummaryWhereClause.iOR(BugsSummaryTable.Description, BaseFilter.ComparisonOperator.Contains, AutoTypeAheadWordSeparators + searchStr, true, false);
            BugsSummaryWhereClause.iOR(BugsSummaryTable.Environment, BaseFilter.ComparisonOperator.StartsWith, searchStr, true, false);
            BugsSummaryWhereClause.iOR(BugsSummaryTable.Environment, BaseFilter.ComparisonOperator.Contains, AutoTypeAheadWordSeparators + searchStr, true, false);
      }
          else
      {
            // In any other mode each column matches when the text appears anywhere in it.
            BugsSummaryWhereClause.iOR(BugsSummaryTable.Description, BaseFilter.ComparisonOperator.Contains, searchStr, true, false);
            BugsSummaryWhereClause.iOR(BugsSummaryTable.Environment, BaseFilter.ComparisonOperator.Contains, searchStr, true, false);
      }
      wc.iAND(BugsSummaryWhereClause);
        }
      }
      // The priority value comes from the session copy written during Control_Load, not from the
      // drop-down itself.
      string PriorityIDFilterSelectedValue = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + AppVirtPath + "PriorityIDFilter_Ajax"];
        if (MiscUtils.IsValueSelected(PriorityIDFilterSelectedValue))
      {
        wc.iAND(BugsSummaryTable.PriorityID, BaseFilter.ComparisonOperator.EqualsTo, PriorityIDFilterSelectedValue, false, false);
      }
      string userIDFilterSelectedValue = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + AppVirtPath + "userIDFilter_Ajax"];
        if (MiscUtils.IsValueSelected(userIDFilterSelectedValue))
      {
        wc.iAND(BugsSummaryTable.UserId0, BaseFilter.ComparisonOperator.EqualsTo, userIDFilterSelectedValue, false, false);
      }
      return wc;
    }
    /// <summary>
    /// Collects at most count suggestions by reading matching records in pages of 100, up to 5
    /// pages (500 records), and stops early when a page comes back short. Description is tried
    /// first for each record, and Environment is tried only if no suggestion was added from
    /// Description. The list is sorted before it is returned.
    /// </summary>
    public virtual string[] GetAutoCompletionList_BugsSummarySearchArea(string prefixText, int count){
      ArrayList resultList = new ArrayList();
      ArrayList columnValueList = new ArrayList();   
      int pageNum = 0;      
      // Asks for word-start matching with non-alphanumeric characters as word separators, the same
      // mode FormatSuggestions is given below.
      WhereClause wc = CreateWhereClause(prefixText, "BugsSummarySearchArea", "WordsStartingWithSearchString", "[^a-zA-Z0-9]");
      while (resultList.Count < count && pageNum < 5)
      {
        // No sort order is passed, so records arrive in the order the database returns them, and
        // only the suggestion strings are sorted afterwards.
        BugsSummaryRecord[] recordList = BaseBugsSummaryTable.GetRecords(wc, null, pageNum, 100);
        string ctlVal = "";
        foreach(BugsSummaryRecord rec in recordList)
        {
          if (resultList.Count >= count)
            break;
          // Each column is compared again in memory, upper-cased, so a record that matched on the
          // other column is not used for this column.
          ctlVal = rec.Format(BugsSummaryTable.Description);
          if (StringUtils.InvariantUCase(ctlVal).Contains(StringUtils.InvariantUCase(prefixText)))
          {
            if(FormatSuggestions(prefixText, ctlVal, 50, "AtBeginningOfMatchedString", "WordsStartingWithSearchString", "[^a-zA-Z0-9]", resultList))
                continue;
          }
          ctlVal = rec.Format(BugsSummaryTable.Environment);
          if (StringUtils.InvariantUCase(ctlVal).Contains(StringUtils.InvariantUCase(prefixText)))
          {
            if(FormatSuggestions(prefixText, ctlVal, 50, "AtBeginningOfMatchedString", "WordsStartingWithSearchString", "[^a-zA-Z0-9]", resultList))
                continue;
          }
        }
        // A page with fewer than 100 records is the last one, so no further page is requested.
        if (recordList.Length < 100)
          break;
        pageNum++;
      }
      // ArrayList.Sort uses the default comparer, so the suggestions come back in alphabetical
      // order whatever order the records arrived in.
      resultList.Sort();
      string[] resultArray = new string[resultList.Count];
      Array.Copy(resultList.ToArray(), resultArray, resultList.Count);
      return resultArray;
    }
    /// <summary>
    /// Turns one column value into a display snippet near the match, about columnLength characters
    /// long with "..." where text was cut. The snippet is trimmed to the line that holds the match
    /// and added to resultList unless an equal string is already there. It returns true only when
    /// something was added.
    /// </summary>
    public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
    { 
      // Case-insensitive start of the match: 0 means the value starts with the prefix and -1 means
      // no match. In word-start mode a match inside a word is rejected: "Unfixed" with prefix
      // "fix" gives 2, no separator matches, and since found stays false nothing is added.
      int wordPosition = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
      string resultValue = null;
      bool found = false;
      bool added = false;
      // Find the match within the strings
      if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && wordPosition != 0)
      {
        // Looks for a separator followed by the prefix. In "Login fails" with prefix "fail" it
        // matches the space at index 5, so the snippet later starts at that space.
        Regex wordInMiddleExpr = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
        if (wordInMiddleExpr.IsMatch(resultItem))
        {
          wordPosition = wordInMiddleExpr.Match(resultItem).Index;
           found = true;
        }
        
        // This is a last resort way to re-adjust the word position. If the value
        // of the position is not a space, then we will redo the matching with
        // the assumption that the first word has some puncutation
        // before it that was not in the user's query. I.E. Searching for "Gone" will
        // produce "*Gone". Searching for "Pro" will produce "(Program Maint".
        if(wordPosition >= 0 && resultItem[wordPosition].ToString() != " ")
        {
          // Pulls the start back over the run of non-space characters before the separator. In
          // "Fix foo/bar" with prefix "bar" the first match is "/" at 7; this pattern matches
          // "foo/bar" at 4, so the snippet starts with "foo".
          Regex puncuationExpr = new Regex(@"\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
          if(puncuationExpr.IsMatch(resultItem))
          {
            wordPosition = puncuationExpr.Match(resultItem).Index;
            found = true;
          }
        }
      }
      // If found then add it to list
      if (wordPosition == 0 || found || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
      {
        // Only matches at the start, matches confirmed by the separator search, or any match in
        // "anywhere" mode reach this point. Beginning mode starts the snippet at the match.
        // Example with columnLength 50: a match at 5 in an 80-character value leaves 75
        // characters, which is more than 50, so the result is "..." plus 44 characters plus "...",
        // 50 characters in all.
        if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
         {
          // In "anywhere" mode the start is pulled back to the beginning of the non-space run that
          // holds the prefix, so "Unfixed" with prefix "fix" starts at 0.
          Regex atFrontRegex = new Regex(@"\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);

          if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && atFrontRegex.IsMatch(resultItem))
          {
            wordPosition = atFrontRegex.Match(resultItem).Index;
            found = true;
          }
          if(resultItem.Length - wordPosition <= columnLength)
          {
            if(wordPosition == 0)
              resultValue = resultItem;
            else
              resultValue = "..." + resultItem.Substring(wordPosition, resultItem.Length - wordPosition);
          }
          else if(wordPosition == 0)
            resultValue = resultItem.Substring(wordPosition, columnLength - 3) + "...";
          else
            resultValue = "..." + resultItem.Substring(wordPosition, columnLength - 6) + "...";
        }
        else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
        {
          // Middle mode tries to centre the match in a window of columnLength characters; with
          // columnLength 50, beforeMiddle is 25 characters of lead-in.
          int beforeMiddle = columnLength / 2;
          if(resultItem.Length <= columnLength)
          {
            resultValue = resultItem;
          }
          //If colum length minus the postion of the word in the string is the same as the column length
          else if((wordPosition + prefixText.Length) == columnLength)
          {
            resultValue = resultItem.Substring(0, columnLength) + "...";
          }
          //If the length of the string minus the position of the word in the string is
          //less than the column length, display the string starting the length of the string minus the column length
          else if(resultItem.Length - wordPosition < (columnLength - beforeMiddle))
          {
            // When the match is near the end, the window is the last columnLength characters of
            // the value, with only a leading "...".
            resultValue = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
          }
          else if(wordPosition <= beforeMiddle)
          {
            resultValue =  resultItem.Substring(0, columnLength) + "...";
          }
          else
          {
            // Otherwise the window starts beforeMiddle characters before the match and is marked
            // with "..." on both sides.
            resultValue = "..." + resultItem.Substring(wordPosition - beforeMiddle, columnLength) + "...";
          }
        }
        else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
        { 
          // End mode moves the cut point to the first whitespace after the match start, or to the
          // end of the value if there is none, and builds the snippet so it ends there.
          Regex endingAt = new Regex(@"\s", RegexOptions.IgnoreCase);
          if(endingAt.IsMatch(resultItem,wordPosition + 1))
          {            
            wordPosition = endingAt.Match(resultItem, wordPosition+1).Index;       
          }
          else
          {
            wordPosition = resultItem.Length;
          }
          
          if (wordPosition > resultItem.Length)
            wordPosition = resultItem.Length;
          // If the cut point is within columnLength, the snippet runs from the start of the value.
          // Example: cut at 30 of 60 gives the first 30 characters plus "...".
          if(wordPosition <= columnLength)
          {
            if(wordPosition == resultItem.Length)
              resultValue = resultItem.Substring(0,wordPosition);
            else 
              resultValue = resultItem.Substring(0, wordPosition) + "...";
          }
          else if(wordPosition == resultItem.Length)
          {
            // A cut point past columnLength keeps the last columnLength - 3 characters before it,
            // or columnLength - 6 when text follows, so the markers keep the total at
            // columnLength.
            resultValue = "..." + resultItem.Substring(wordPosition-(columnLength -3), columnLength-3);
          }
          else
          {
            resultValue = "..." + resultItem.Substring(wordPosition-(columnLength - 6),columnLength - 6) + "...";
          }
        }
        // Finds the prefix in the finished snippet and falls back to position 0 if it is not
        // there. The two line-break passes below then keep only the line that holds the match.
        int prefixTextIndex = resultValue.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
      if (prefixTextIndex < 0) prefixTextIndex = 0;
        // Cuts the snippet at the first line break after the match and keeps a trailing "..." if
        // the snippet had one. For example "Open file\nClick save..." with prefix "open" becomes
        // "Open file...".
        Regex lineBreakExpr = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase);
        int lineBreak = -1;
        if (lineBreakExpr.IsMatch(resultValue, prefixTextIndex))
        {
          lineBreak = lineBreakExpr.Match(resultValue, prefixTextIndex).Index;
        }
        if(lineBreak > -1)
        {
          if(resultValue.EndsWith("..."))
            resultValue = resultValue.Substring(0,lineBreak) + "...";
          else
            resultValue = resultValue.Substring(0,lineBreak);
        }
        // RightToLeft makes Match start at prefixTextIndex and search backwards, so it finds the
        // nearest line break before the match and everything up to it can be dropped.
        Regex rLineBreakExpr = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
        int rlineBreak = -1;
        if (rLineBreakExpr.IsMatch(resultValue, prefixTextIndex))
        {
          rlineBreak = rLineBreakExpr.Match(resultValue, prefixTextIndex).Index;
        }
        if(rlineBreak > -1)
        {
          // The match is read again for its Length, so "\r\n" drops two characters and "\n" drops
          // one; a leading "..." is put back when the snippet had one.
          if(resultValue.StartsWith("..."))
            resultValue = "..." + resultValue.Substring(rlineBreak + rLineBreakExpr.Match(resultValue, prefixTextIndex).Length);
          else
            resultValue = resultValue.Substring(rlineBreak + rLineBreakExpr.Match(resultValue, prefixTextIndex).Length);
        }

        // The result stays null when the display mode matches none of the three names, so nothing
        // is added; equal strings are added only once.
        if (resultValue != null && !resultList.Contains(resultValue))
        {
          resultList.Add(resultValue);
          added = true;
        }
      }
      return added;
    }

    protected virtual void GetPageSize()
    {
      // Retrieve the pagesize from the pagesize text box
      if (this.BugsSummaryPagination.PageSize.Text.Length > 0) {
      }
    }

    /// <summary>
    /// Builds the list of new rows that goes before the existing records. Unless ResetData is set,
    /// it rebuilds each visible in-progress new row from its input controls, and it adds
    /// AddNewRecord blank records. The result is then prepended to DataSource.
    /// </summary>
    protected virtual void AddNewRecords()
    {
      ArrayList newRecordList = new ArrayList();
      
      // Loop though all the record controls and if the record control
      // does not have a record set and it is visible, then that means that the user elected to
      // add a new record.  Create the new record set and discard the control.
      if (!this.ResetData)
      { 
        Repeater rep = ((Repeater)this.FindControl("BugsSummaryTableControlRepeater"));
        foreach (RepeaterItem repItem in rep.Items)
        { 
          BugsSummaryTableControlRow recControl = ((BugsSummaryTableControlRow)(repItem.FindControl("BugsSummaryTableControlRow")));
          // New rows hidden by a deferred delete are left out here, which removes them from the
          // grid after this bind.
          if (recControl.Visible && recControl.IsNewRecord)
          {
            // A field is parsed only when its control holds a value, so empty inputs leave the
            // field unset instead of parsing an empty string. The Date1 and UserId1 controls feed
            // the Date0 and UserId0 columns.
            BugsSummaryRecord rec = new BugsSummaryRecord();
            if (MiscUtils.IsValueSelected(recControl.Assigned))
            {
              rec.Parse(recControl.Assigned.SelectedItem.Value, velnelio.Business.BaseBugsSummaryTable.Assigned);
            }
            if (recControl.Date1.Text != "")
            {
              rec.Parse(recControl.Date1.Text, velnelio.Business.BaseBugsSummaryTable.Date0);
            }
            if (recControl.Description.Text != "")
            {
              rec.Parse(recControl.Description.Text, velnelio.Business.BaseBugsSummaryTable.Description);
            }
            if (recControl.Environment.Text != "")
            {
              rec.Parse(recControl.Environment.Text, velnelio.Business.BaseBugsSummaryTable.Environment);
            }
            if (MiscUtils.IsValueSelected(recControl.FixedBy))
            {
              rec.Parse(recControl.FixedBy.SelectedItem.Value, velnelio.Business.BaseBugsSummaryTable.FixedBy);
            }
            if (recControl.Note.Value != "")
            {
              rec.Parse(recControl.Note.Value, velnelio.Business.BaseBugsSummaryTable.Note);
            }
            if (MiscUtils.IsValueSelected(recControl.PriorityID))
            {
              rec.Parse(recControl.PriorityID.SelectedItem.Value, velnelio.Business.BaseBugsSummaryTable.PriorityID);
            }
            if (MiscUtils.IsValueSelected(recControl.StatusID))
            {
              rec.Parse(recControl.StatusID.SelectedItem.Value, velnelio.Business.BaseBugsSummaryTable.StatusID);
            }
            if (recControl.StepsToReproduce.Text != "")
            {
              rec.Parse(recControl.StepsToReproduce.Text, velnelio.Business.BaseBugsSummaryTable.StepsToReproduce);
            }
            if (MiscUtils.IsValueSelected(recControl.TaskID))
            {
              rec.Parse(recControl.TaskID.SelectedItem.Value, velnelio.Business.BaseBugsSummaryTable.TaskID);
            }
            if (MiscUtils.IsValueSelected(recControl.TestCaseID))
            {
              rec.Parse(recControl.TestCaseID.SelectedItem.Value, velnelio.Business.BaseBugsSummaryTable.TestCaseID);
            }
            if (MiscUtils.IsValueSelected(recControl.UserId1))
            {
              rec.Parse(recControl.UserId1.SelectedItem.Value, velnelio.Business.BaseBugsSummaryTable.UserId0);
            }
            newRecordList.Add(rec);
          }
        }
      }

      // Add any new record to the list.
      for (int i = 1; i <= this.AddNewRecord; i++)
      {
        // Create a new record and add it to the list.
        BugsSummaryRecord rec = new BugsSummaryRecord();
        // Insert(0) puts the blank records in front of the rebuilt rows; with rebuilt rows A and B
        // and one click, the order becomes [blank, A, B].
        newRecordList.Insert(0, rec);
      }
      // Reset so each Add click produces one blank row; on the next postback that row is rebuilt
      // from its controls instead.
      this.AddNewRecord = 0;

      // Finally , add any new records to the DataSource.
      if (newRecordList.Count > 0)
      { 
        // Combine the old and new records into one list 
        ArrayList finalList = new ArrayList(this.DataSource);
        finalList.InsertRange(0, newRecordList);
        this.DataSource = (BugsSummaryRecord[])(finalList.ToArray(Type.GetType("velnelio.Business.BugsSummaryRecord")));
      }
    }

    /// <summary>
    /// Queues an existing row for deletion on the next save by appending "[id]" to a
    /// comma-separated list: null becomes "[7]", then "[7],[12]". New rows have no stored record,
    /// so they are not queued, and queuing the same row twice appends it twice.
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
      if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0)
        return false;

      // The brackets make the search match whole ids, so id 1 is not found in "[12]".
      return (this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
    }
  
    #endregion

    #region Public Properties

    /// <summary>
    /// Kept across postbacks through SaveViewState and LoadViewState, applied by SaveData, and
    /// cleared after a successful save.
    /// </summary>
    public string DeletedRecordIds
    {
      get
      {
        return this._DeletedRecordIds;
      }
      set
      {
        this._DeletedRecordIds = value;
      }
    }
    protected string _DeletedRecordIds;

    /// <summary>
    /// Fills the priority drop-down from the first maxItems priority-level records sorted by level.
    /// Each item's value is PriorityID and its text the formatted level; a record without a
    /// PriorityID gets the "Txt:Other" text and a null value.
    /// </summary>
    protected virtual void PopulatePriorityIDFilter(string selectedValue, int maxItems)
    {
      WhereClause wc = new WhereClause();

      OrderBy orderBy = new OrderBy(false, true);
      orderBy.Add(BasePriorityLevelTable.PriorityLevel, OrderByItem.OrderDir.Asc);

      string noValueFormat = Page.GetResourceValue("Txt:Other", "velnelio");

      // Only populate the dropdown with the first maxItems items
      this.PriorityIDFilter.Items.Clear();
      PriorityLevelRecord[] itemValues = BasePriorityLevelTable.GetRecords(wc, orderBy, 0, maxItems);
      foreach (PriorityLevelRecord itemValue in itemValues)
      {
        string value = null;
        if (itemValue.PriorityIDSpecified)
          value = itemValue.PriorityID.ToString();

        string text = noValueFormat;
        if (itemValue.PriorityIDSpecified)
          text = itemValue.Format(BasePriorityLevelTable.PriorityLevel);

        ListItem newItem = new ListItem(text, value);
        // ListItem equality compares both text and value, so an item identical to one already in
        // the list is skipped.
        if (this.PriorityIDFilter.Items.IndexOf(newItem) < 0)
          this.PriorityIDFilter.Items.Add(newItem);
      }
      // The selection is set before the "All" item is inserted, so the saved value is matched
      // against the real entries only.
      MiscUtils.SetSelectedValue(this.PriorityIDFilter, selectedValue);
      // "All" goes to the top with the value "--ANY--"; when no other item is selected, the
      // drop-down shows this first item.
      this.PriorityIDFilter.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:All", "velnelio"), "--ANY--"));
    }
    /// <summary>
    /// Same rebuild as the priority filter, using user records sorted by UserName0, with UserId0 as
    /// the value and the formatted user name as the text.
    /// </summary>
    protected virtual void PopulateuserIDFilter(string selectedValue, int maxItems)
    {
      WhereClause wc = new WhereClause();

      OrderBy orderBy = new OrderBy(false, true);
      orderBy.Add(BaseUsersTable.UserName0, OrderByItem.OrderDir.Asc);

      string noValueFormat = Page.GetResourceValue("Txt:Other", "velnelio");

      // Only populate the dropdown with the first maxItems items
      this.userIDFilter.Items.Clear();
      UsersRecord[] itemValues = BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems);
      foreach (UsersRecord itemValue in itemValues)
      {
        string value = null;
        if (itemValue.UserId0Specified)
          value = itemValue.UserId0.ToString();

        string text = noValueFormat;
        if (itemValue.UserId0Specified)
          text = itemValue.Format(BaseUsersTable.UserName0);

        ListItem newItem = new ListItem(text, value);
        if (this.userIDFilter.Items.IndexOf(newItem) < 0)
          this.userIDFilter.Items.Add(newItem);
      }
      MiscUtils.SetSelectedValue(this.userIDFilter, selectedValue);
      this.userIDFilter.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:All", "velnelio"), "--ANY--"));
    }

    /// <summary>
    /// Same drop-down filters as CreateWhereClause, without the search text. Each of these
    /// per-control variants leaves out the value of the control it is named after.
    /// </summary>
    public virtual WhereClause CreateWhereClause_BugsSummarySearchArea()
    {
      WhereClause wc = new WhereClause();
      if (MiscUtils.IsValueSelected(this.PriorityIDFilter))
      {
        wc.iAND(BugsSummaryTable.PriorityID, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(this.PriorityIDFilter, GetFromSession(this.PriorityIDFilter)), false, false);
      }
      if (MiscUtils.IsValueSelected(this.userIDFilter))
      {
        wc.iAND(BugsSummaryTable.UserId0, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(this.userIDFilter, GetFromSession(this.userIDFilter)), false, false);
      }
      return wc;
    }

    /// <summary>
    /// Search-text and user filters without the priority filter; like CreateWhereClause it strips
    /// "..." from the text box itself.
    /// </summary>
    public virtual WhereClause CreateWhereClause_PriorityIDFilter()
    {
      WhereClause wc = new WhereClause();
      if (MiscUtils.IsValueSelected(this.BugsSummarySearchArea))
      { 
        //Remove ... if they exist
        if(BugsSummarySearchArea.Text.StartsWith("..."))
          BugsSummarySearchArea.Text = BugsSummarySearchArea.Text.Substring(3, BugsSummarySearchArea.Text.Length - 3);
        if(BugsSummarySearchArea.Text.EndsWith("..."))
          BugsSummarySearchArea.Text = BugsSummarySearchArea.Text.Substring(0, BugsSummarySearchArea.Text.Length - 3);
        if (MiscUtils.IsValueSelected(this.BugsSummarySearchArea))
        {
          WhereClause BugsSummaryWhereClause = new WhereClause();
          BugsSummaryWhereClause.iOR(BugsSummaryTable.Description, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.BugsSummarySearchArea, GetFromSession(this.BugsSummarySearchArea)), true, false);            BugsSummaryWhereClause.iOR(BugsSummaryTable.Environment, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.BugsSummarySearchArea, GetFromSession(this.BugsSummarySearchArea)), true, false);
          wc.iAND(BugsSummaryWhereClause);
        }
      }
      if (MiscUtils.IsValueSelected(this.userIDFilter))
      {
        wc.iAND(BugsSummaryTable.UserId0, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(this.userIDFilter, GetFromSession(this.userIDFilter)), false, false);
      }
      return wc;
    }

    /// <summary>
    /// Search-text and priority filters without the user filter, otherwise built like
    /// CreateWhereClause_PriorityIDFilter.
    /// </summary>
    public virtual WhereClause CreateWhereClause_userIDFilter()
    {
      WhereClause wc = new WhereClause();
      if (MiscUtils.IsValueSelected(this.BugsSummarySearchArea))
      { 
        //Remove ... if they exist
        if(BugsSummarySearchArea.Text.StartsWith("..."))
          BugsSummarySearchArea.Text = BugsSummarySearchArea.Text.Substring(3, BugsSummarySearchArea.Text.Length - 3);
        if(BugsSummarySearchArea.Text.EndsWith("..."))
          BugsSummarySearchArea.Text = BugsSummarySearchArea.Text.Substring(0, BugsSummarySearchArea.Text.Length - 3);
        if (MiscUtils.IsValueSelected(this.BugsSummarySearchArea))
        {
          WhereClause BugsSummaryWhereClause = new WhereClause();
          BugsSummaryWhereClause.iOR(BugsSummaryTable.Description, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.BugsSummarySearchArea, GetFromSession(this.BugsSummarySearchArea)), true, false);            BugsSummaryWhereClause.iOR(BugsSummaryTable.Environment, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.BugsSummarySearchArea, GetFromSession(this.BugsSummarySearchArea)), true, false);
          wc.iAND(BugsSummaryWhereClause);
        }
      }
      if (MiscUtils.IsValueSelected(this.PriorityIDFilter))
      {
        wc.iAND(BugsSummaryTable.PriorityID, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(this.PriorityIDFilter, GetFromSession(this.PriorityIDFilter)), false, false);
      }
      return wc;
    }
    #endregion

    #region Methods related to State Management

        /// <summary>
        /// Reloads and rebinds only when the data changed, the page was refreshed or a reset was
        /// asked for, and no handler has set ErrorOnPage. The transaction is ended in every case.
        /// </summary>
        private void Control_PreRender(object sender, System.EventArgs e)
        {
            try {
                DbUtils.StartTransaction();

                if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
                    this.LoadData();
                    this.DataBind();
                } 
            }
            catch (Exception ex) {
                // Any load or bind failure, including the exception passed on by LoadData, is
                // shown to the user as a script alert instead of an error page.
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally {
                DbUtils.EndTransaction();
            }
        }

  
    /// <summary>
    /// Writes the filters, the sort order as XML, the paging values and the pending deletes to
    /// session. Control_Init reads the filters back on the next first request and the sort and
    /// paging values on every request; the edit handler sets ShouldSaveControlsToSession before it
    /// redirects.
    /// </summary>
    protected override void SaveControlsToSession()
    {
      base.SaveControlsToSession();
      
      // Save filter controls to values to session.
      this.SaveToSession(this.BugsSummarySearchArea, this.BugsSummarySearchArea.Text);
      this.SaveToSession(this.PriorityIDFilter, this.PriorityIDFilter.SelectedValue);
      this.SaveToSession(this.userIDFilter, this.userIDFilter.SelectedValue);

      // Save table control properties to the session.
      if (this.CurrentSortOrder != null)
        this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
      this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
      this.SaveToSession(this, "Page_Size", this.PageSize.ToString());
      // The pending delete list is written under its own key next to the paging values.
      this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
    }
    /// <summary>
    /// Writes the filter values under fixed "_Ajax" names without clearing them, so they stay
    /// available to the type-ahead WHERE clause built outside the normal page cycle.
    /// </summary>
    protected void SaveControlsToSession_Ajax()
    {
      // Save filter controls to values to session.
      this.SaveToSession("BugsSummarySearchArea_Ajax", this.BugsSummarySearchArea.Text);
      this.SaveToSession("PriorityIDFilter_Ajax", this.PriorityIDFilter.SelectedValue);
      this.SaveToSession("userIDFilter_Ajax", this.userIDFilter.SelectedValue);
      // The type-ahead WHERE clause reads this path back and uses it in its session keys, which
      // separates the filter values of different pages in the same session.
      HttpContext.Current.Session["AppRelatvieVirtualPath"] = this.Page.AppRelativeVirtualPath;
    }
    
    /// <summary>
    /// Removes every key that SaveControlsToSession writes, so values restored once in Control_Init
    /// are not applied again on later requests.
    /// </summary>
    protected override void ClearControlsFromSession()
    {
      base.ClearControlsFromSession();
      
      // Clear filter controls values from session.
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
    /// Runs after Init on postbacks that carry view state for this control, so these values replace
    /// the ones Control_Init restored from session. The sort order is stored here under
    /// "BugsSummaryTableControl_OrderBy", while session uses "Order_By".
    /// </summary>
    protected override void LoadViewState(object savedState)
    {
      base.LoadViewState(savedState);
        
      string orderByStr = (string)ViewState["BugsSummaryTableControl_OrderBy"];
      
      if (orderByStr != null && orderByStr.Length > 0 ) { 
        this.CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(orderByStr);
      }
      else { 
        this.CurrentSortOrder = new BaseClasses.Data.OrderBy(true, true);
      }
      // Paging values are only replaced when present, so the session or default values from
      // Control_Init stay otherwise.
      if (ViewState["Page_Index"] != null) 
        this.PageIndex = (int)ViewState["Page_Index"];
      if (ViewState["Page_Size"] != null) 
        this.PageSize = (int)ViewState["Page_Size"];
      // Assigned even when absent, so a missing entry clears any pending deletes.
      this.DeletedRecordIds = (string)ViewState["DeletedRecordIds"];
    }    

    /// <summary>
    /// The values go into ViewState before base.SaveViewState runs, so they are part of the state
    /// that method returns.
    /// </summary>
    protected override object SaveViewState()
    {
      if (this.CurrentSortOrder != null)
        ViewState["BugsSummaryTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
      ViewState["Page_Index"] = this.PageIndex;
      ViewState["Page_Size"] = this.PageSize; 
      ViewState["DeletedRecordIds"] = this.DeletedRecordIds;
      return (base.SaveViewState());
    }

    #endregion

    #region "Event Handlers"

    /// <summary>
    /// Only moves the page index and flags the change; Control_PreRender does the reload.
    /// </summary>
    public virtual void BugsSummaryPagination_FirstPage_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
      try {        
        this.PageIndex = 0;
        this.DataChanged = true;
      }
      catch (Exception ex) {
        this.Page.ErrorOnPage = true;
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }
            
    /// <summary>
    /// The last page index is not known until LoadData counts the records, so only a flag is set
    /// here, and LoadData turns it into TotalPages - 1. The flag is not kept in view state, so it
    /// lasts for this request only.
    /// </summary>
    public virtual void BugsSummaryPagination_LastPage_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
      try {        
        this.DisplayLastPage = true; 
        this.DataChanged = true;
      }
      catch (Exception ex) {
        this.Page.ErrorOnPage = true;
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }
            
    /// <summary>
    /// There is no upper bound here; LoadData moves an index past the last page back onto the last
    /// page.
    /// </summary>
    public virtual void BugsSummaryPagination_NextPage_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
      try {        
        this.PageIndex += 1;
        this.DataChanged = true;
      }
      catch (Exception ex) {
        this.Page.ErrorOnPage = true;
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }
            
    /// <summary>
    /// Reads the page size and the 1-based page number typed into the pagination control. Size "25"
    /// and page "3" give PageSize 25 and PageIndex 2. Text that is not numeric throws, and the
    /// error flag then blocks the reload in Control_PreRender.
    /// </summary>
    public virtual void BugsSummaryPagination_PageSizeButton_Click(object sender, System.EventArgs args) {
      try {        
        this.DataChanged = true;
        this.PageSize = Convert.ToInt32(this.BugsSummaryPagination.PageSize.Text);
        this.PageIndex = Convert.ToInt32(this.BugsSummaryPagination.CurrentPage.Text) - 1;
      }
      catch (Exception ex) {
        this.Page.ErrorOnPage = true;
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }
            
    /// <summary>
    /// The index is not moved below 0, and on the first page no reload is flagged.
    /// </summary>
    public virtual void BugsSummaryPagination_PreviousPage_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
      try {        
        if (this.PageIndex > 0) { 
          this.PageIndex -= 1;
          this.DataChanged = true;
        }
      }
      catch (Exception ex) {
        this.Page.ErrorOnPage = true;
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }
  
    /// <summary>
    /// A header click reverses the direction when the column is already in the sort order.
    /// Otherwise it replaces the whole sort order with this column ascending, so a click on a new
    /// column drops the previous sort.
    /// </summary>
    public virtual void AssignedLabel_Click(object sender, EventArgs args)
    {
      OrderByItem sd = CurrentSortOrder.Find(BugsSummaryTable.Assigned);
      if (sd != null) {
        sd.Reverse();
      }
      else {
        CurrentSortOrder.Reset();
        CurrentSortOrder.Add(BugsSummaryTable.Assigned, OrderByItem.OrderDir.Asc);
      }

      this.DataChanged = true;
    }
    
    /// <summary>
    /// Same reverse-or-replace toggle for the Date0 column.
    /// </summary>
    public virtual void DateLabel_Click(object sender, EventArgs args)
    {
      OrderByItem sd = CurrentSortOrder.Find(BugsSummaryTable.Date0);
      if (sd != null) {
        sd.Reverse();
      }
      else {
        CurrentSortOrder.Reset();
        CurrentSortOrder.Add(BugsSummaryTable.Date0, OrderByItem.OrderDir.Asc);
      }

      this.DataChanged = true;
    }
    
    /// <summary>
    /// Same reverse-or-replace toggle for the Description column.
    /// </summary>
    public virtual void DescriptionLabel_Click(object sender, EventArgs args)
    {
      OrderByItem sd = CurrentSortOrder.Find(BugsSummaryTable.Description);
      if (sd != null) {
        sd.Reverse();
      }
      else {
        CurrentSortOrder.Reset();
        CurrentSortOrder.Add(BugsSummaryTable.Description, OrderByItem.OrderDir.Asc);
      }

      this.DataChanged = true;
    }
    
    /// <summary>
    /// Same reverse-or-replace toggle for the Environment column.
    /// </summary>
    public virtual void EnvironmentLabel_Click(object sender, EventArgs args)
    {
      OrderByItem sd = CurrentSortOrder.Find(BugsSummaryTable.Environment);
      if (sd != null) {
        sd.Reverse();
      }
      else {
        CurrentSortOrder.Reset();
        CurrentSortOrder.Add(BugsSummaryTable.Environment, OrderByItem.OrderDir.Asc);
      }

      this.DataChanged = true;
    }
    
    /// <summary>
    /// Same reverse-or-replace toggle for the FixedBy column.
    /// </summary>
    public virtual void FixedByLabel_Click(object sender, EventArgs args)
    {
      OrderByItem sd = CurrentSortOrder.Find(BugsSummaryTable.FixedBy);
      if (sd != null) {
        sd.Reverse();
      }
      else {
        CurrentSortOrder.Reset();
        CurrentSortOrder.Add(BugsSummaryTable.FixedBy, OrderByItem.OrderDir.Asc);
      }

      this.DataChanged = true;
    }
    
    /// <summary>
    /// Same reverse-or-replace toggle for the PriorityID column.
    /// </summary>
    public virtual void PriorityIDLabel1_Click(object sender, EventArgs args)
    {
      OrderByItem sd = CurrentSortOrder.Find(BugsSummaryTable.PriorityID);
      if (sd != null) {
        sd.Reverse();
      }
      else {
        CurrentSortOrder.Reset();
        CurrentSortOrder.Add(BugsSummaryTable.PriorityID, OrderByItem.OrderDir.Asc);
      }

      this.DataChanged = true;
    }
    
    /// <summary>
    /// Same reverse-or-replace toggle for the StatusID column.
    /// </summary>
    public virtual void StatusIDLabel_Click(object sender, EventArgs args)
    {
      OrderByItem sd = CurrentSortOrder.Find(BugsSummaryTable.StatusID);
      if (sd != null) {
        sd.Reverse();
      }
      else {
        CurrentSortOrder.Reset();
        CurrentSortOrder.Add(BugsSummaryTable.StatusID, OrderByItem.OrderDir.Asc);
      }

      this.DataChanged = true;
    }
    
    /// <summary>
    /// Same reverse-or-replace toggle for the StepsToReproduce column.
    /// </summary>
    public virtual void StepsToReproduceLabel_Click(object sender, EventArgs args)
    {
      OrderByItem sd = CurrentSortOrder.Find(BugsSummaryTable.StepsToReproduce);
      if (sd != null) {
        sd.Reverse();
      }
      else {
        CurrentSortOrder.Reset();
        CurrentSortOrder.Add(BugsSummaryTable.StepsToReproduce, OrderByItem.OrderDir.Asc);
      }

      this.DataChanged = true;
    }
    
    /// <summary>
    /// Same reverse-or-replace toggle for the TaskID column.
    /// </summary>
    public virtual void TaskIDLabel_Click(object sender, EventArgs args)
    {
      OrderByItem sd = CurrentSortOrder.Find(BugsSummaryTable.TaskID);
      if (sd != null) {
        sd.Reverse();
      }
      else {
        CurrentSortOrder.Reset();
        CurrentSortOrder.Add(BugsSummaryTable.TaskID, OrderByItem.OrderDir.Asc);
      }

      this.DataChanged = true;
    }
    
    /// <summary>
    /// Same reverse-or-replace toggle for the TestCaseID column.
    /// </summary>
    public virtual void TestCaseIDLabel_Click(object sender, EventArgs args)
    {
      OrderByItem sd = CurrentSortOrder.Find(BugsSummaryTable.TestCaseID);
      if (sd != null) {
        sd.Reverse();
      }
      else {
        CurrentSortOrder.Reset();
        CurrentSortOrder.Add(BugsSummaryTable.TestCaseID, OrderByItem.OrderDir.Asc);
      }

      this.DataChanged = true;
    }
    
    /// <summary>
    /// Same reverse-or-replace toggle for the UserId0 column.
    /// </summary>
    public virtual void userIDLabel1_Click(object sender, EventArgs args)
    {
      OrderByItem sd = CurrentSortOrder.Find(BugsSummaryTable.UserId0);
      if (sd != null) {
        sd.Reverse();
      }
      else {
        CurrentSortOrder.Reset();
        CurrentSortOrder.Add(BugsSummaryTable.UserId0, OrderByItem.OrderDir.Asc);
      }

      this.DataChanged = true;
    }
    
    /// <summary>
    /// Asks for one blank row. LoadData then keeps the current rows with their edits instead of
    /// querying, and AddNewRecords puts the blank record at the top.
    /// </summary>
    public virtual void BugsSummaryAddButton_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
      try {
        DbUtils.StartTransaction();

        this.AddNewRecord = 1;
        this.DataChanged = true;
        Page.CommitTransaction(sender);
      }
      catch (Exception ex) {
        Page.RollBackTransaction(sender);
        this.Page.ErrorOnPage = true;
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally {
        DbUtils.EndTransaction();
      }
    }
            
    /// <summary>
    /// Deletion is deferred: the selected rows are hidden and their ids queued, and the database
    /// delete happens when SaveData runs on save. Having nothing selected throws, which shows an
    /// alert.
    /// </summary>
    public virtual void BugsSummaryDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
      try {
        DbUtils.StartTransaction();

        // Skipped on a page refresh, so a repeated post does not queue or hide rows again.
        if(!this.Page.IsPageRefresh)
        { 
          this.DeleteSelectedRecords(true);
        }
  
        Page.CommitTransaction(sender);
      }
      catch (Exception ex) {
        Page.RollBackTransaction(sender);
        this.Page.ErrorOnPage = true;
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally {
        DbUtils.EndTransaction();
      }
    }
            
    /// <summary>
    /// The "{PK}" placeholder in the URL is filled from the selected row by ModifyRedirectUrl. With
    /// no row selected an exception is thrown, so the alert is shown and no redirect happens.
    /// </summary>
    public virtual void BugsSummaryEditButton_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
      // Get the redirect URL.
      string url = "../BugsSummary/EditBugsSummaryPage.aspx?BugsSummary={PK}";
      bool bSuccess = true;
      string successArg = null;
      string failureArg = successArg;

      try {
        DbUtils.StartTransaction();

        // The control rewrites the URL first, then the page, so the page sees the URL with the
        // record values already filled in.
        url = this.ModifyRedirectUrl(url, "", false);
        url = Page.ModifyRedirectUrl(url, "", false);
        Page.CommitTransaction(sender);
      }
      catch (Exception ex) {
        Page.RollBackTransaction(sender);
        bSuccess = false;
        this.Page.ErrorOnPage = true;
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally {
        DbUtils.EndTransaction();
      }
      if(bSuccess) {
        this.Page.ShouldSaveControlsToSession = true;
        // Response.Redirect sits outside the try block, so the exception it raises to end the
        // request is not caught and reported as an error.
        this.Page.Response.Redirect(url);
      }
      else if (failureArg != null && !bSuccess) {
        this.Page.ShouldSaveControlsToSession = true;
        this.Page.CloseWindow(true);
      }
    }
            
    /// <summary>
    /// Sets ResetData on the control with ID "BugsSummaryTableControl" anywhere on the page. The
    /// next reload reads from the database and drops in-progress new rows, because AddNewRecords
    /// skips the rebuild when ResetData is set.
    /// </summary>
    public virtual void BugsSummaryRefreshButton_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
      try {        
        ((BugsSummaryTableControl)Page.FindControlRecursively("BugsSummaryTableControl")).ResetData = true;
      }
      catch (Exception ex) {
        this.Page.ErrorOnPage = true;
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }
            
    public virtual void BugsSummaryResetButton_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
      try {        
        this.PriorityIDFilter.ClearSelection();
        this.userIDFilter.ClearSelection();
        this.BugsSummarySearchArea.Text = "";
        // The sort order is cleared and then replaced from session if a saved one exists, or else
        // with a new default.
        this.CurrentSortOrder.Reset();

        // set the state of the hidden sort controls if they
        // exist on the page.
        if (InSession(this, "Order_By"))
          this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
        else
          this.CurrentSortOrder = new OrderBy(true, true);
        // The reload that follows builds its WHERE clause from the controls cleared above, so all
        // rows are shown again.
        this.DataChanged = true;
      }
      catch (Exception ex) {
        this.Page.ErrorOnPage = true;
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }
            
    /// <summary>
    /// Saves and deletes inside one transaction. After the commit, new rows are marked as existing
    /// and the pending deletes are cleared. If the commit throws, it is rolled back and these
    /// cleanup steps are skipped, so the flags and the queued ids are kept.
    /// </summary>
    public virtual void BugsSummarySaveButton_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
      try {
        DbUtils.StartTransaction();

        // Skipped on a page refresh so the same changes are not applied twice.
        if(!this.Page.IsPageRefresh)
        { 
          this.SaveData(); 
        }
        Page.CommitTransaction(sender);
        // recurse through all the rows and set IsNewRecord to false
        foreach (BugsSummaryTableControlRow recControl in this.GetRecordControls())
        {
          recControl.IsNewRecord = false;
        }
        // Cleared only after the commit, so a failed save keeps the queued deletes for the next
        // attempt.
        this.DeletedRecordIds = null;
      }
      catch (Exception ex) {
        Page.RollBackTransaction(sender);
        this.Page.ErrorOnPage = true;
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally {
        DbUtils.EndTransaction();
      }
    }
            
    /// <summary>
    /// Only flags the change; the query reads the search text from the controls during
    /// Control_PreRender.
    /// </summary>
    public virtual void BugsSummarySearchButton_Click(object sender, System.EventArgs args) {
      try {        
        this.DataChanged = true;
      }
      catch (Exception ex) {
        this.Page.ErrorOnPage = true;
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }
            
    /// <summary>
    /// A new selection only flags a reload; LoadData reads the value through CreateWhereClause.
    /// </summary>
    protected virtual void PriorityIDFilter_SelectedIndexChanged(object sender, EventArgs args) {
      this.DataChanged = true;
    }
    
    protected virtual void userIDFilter_SelectedIndexChanged(object sender, EventArgs args) {
      this.DataChanged = true;
    }
    
    #endregion

    #region Public Properties
    
    /// <summary>
    /// Not validated here; a value of 0 or less leaves TotalPages unchanged when TotalRecords is
    /// set.
    /// </summary>
    public int PageSize
    {
      get
      {
        return (this._PageSize);
      }
      set
      {
        this._PageSize = value;
      }
    }
    protected int _PageSize;
    
    /// <summary>
    /// 0-based page index; LoadData moves it back into the range 0 to TotalPages - 1.
    /// </summary>
    public int PageIndex
    {
      get
      {
        return (this._PageIndex);
      }
      set
      {
        this._PageIndex = value;
      }
    }
    protected int _PageIndex;
    
    /// <summary>
    /// Setting this also sets TotalPages to the ceiling of value / PageSize. Example: 0 records
    /// give 0 pages, 20 give 2 and 23 give 3. The page count is only updated when PageSize is
    /// positive.
    /// </summary>
    public int TotalRecords
    {
      get
      {
        return (this._TotalRecords);
      }
      set
      {
        if (this.PageSize > 0)
          this.TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(this.PageSize)));
        this._TotalRecords = value;
      }
    }
    protected int _TotalRecords;
    
    /// <summary>
    /// Derived through TotalRecords, though it can also be set directly; 0 means no results, and
    /// the pagination labels and buttons treat that case apart.
    /// </summary>
    public int TotalPages
    {
      get
      {
        return (this._TotalPages);
      }
      set
      {
        this._TotalPages = value;
      }
    }
    protected int _TotalPages;
    
    /// <summary>
    /// Request-only flag set by the last-page button and read by LoadData once the page count is
    /// known.
    /// </summary>
    public bool DisplayLastPage
    {
      get
      {
        return (this._DisplayLastPage);
      }
      set
      {
        this._DisplayLastPage = value;
      }
    }
    protected bool _DisplayLastPage;
    
    /// <summary>
    /// Set by the handlers and read by Control_PreRender to decide whether to reload and rebind.
    /// </summary>
    public bool DataChanged
    {
      get
      {
        return (this._DataChanged);
      }
      set
      {
        this._DataChanged = value;
      }
    }
    protected bool _DataChanged;
    
    /// <summary>
    /// Forces a reload and, in AddNewRecords, stops new rows from being rebuilt from their
    /// controls.
    /// </summary>
    public bool ResetData
    {
      get
      {
        return (this._ResetData);
      }
      set
      {
        this._ResetData = value;
      }
    }
    protected bool _ResetData;
    
    /// <summary>
    /// Number of blank rows to add on the next load; AddNewRecords resets it to 0.
    /// </summary>
    public int AddNewRecord
    {
      get
      {
        return (this._AddNewRecord);
      }
      set
      {
        this._AddNewRecord = value;
      }
    }
    protected int _AddNewRecord;

    /// <summary>
    /// The header handlers change this object in place, and SaveViewState writes it out as XML.
    /// </summary>
    public OrderBy CurrentSortOrder
    {
      get
      {
        return _CurrentSortOrder;
      }
      set
      {
        _CurrentSortOrder = value;
      }
    }
    protected OrderBy _CurrentSortOrder;
  
    /// <summary>
    /// Records in display order, new rows first; DataBind matches them to repeater items by
    /// position.
    /// </summary>
    public BugsSummaryRecord[] DataSource
    {
      get
      {
        return (this._DataSource);
      }
      set
      {
        this._DataSource = value;
      }
    }
    protected BugsSummaryRecord[] _DataSource = null;

    /// <summary>
    /// Each read searches the control tree by ID and casts the result; nothing is cached, so
    /// repeated reads search again.
    /// </summary>
    public System.Web.UI.WebControls.LinkButton AssignedLabel {
      get {
        return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "AssignedLabel");
      }
    }
    
    public System.Web.UI.WebControls.ImageButton BugsSummaryAddButton {
      get {
        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "BugsSummaryAddButton");
      }
    }
    
    public System.Web.UI.WebControls.ImageButton BugsSummaryDeleteButton {
      get {
        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "BugsSummaryDeleteButton");
      }
    }
    
    public System.Web.UI.WebControls.ImageButton BugsSummaryEditButton {
      get {
        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "BugsSummaryEditButton");
      }
    }
    
    /// <summary>
    /// Gives access to the paging buttons and the page, size and total labels that
    /// BindPaginationControls fills.
    /// </summary>
    public IPagination BugsSummaryPagination {
      get {
        return (IPagination)MiscUtils.FindControlRecursively(this, "BugsSummaryPagination");
      }
    }
    
    public System.Web.UI.WebControls.ImageButton BugsSummaryRefreshButton {
      get {
        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "BugsSummaryRefreshButton");
      }
    }
    
    public System.Web.UI.WebControls.ImageButton BugsSummaryResetButton {
      get {
        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "BugsSummaryResetButton");
      }
    }
    
    public System.Web.UI.WebControls.ImageButton BugsSummarySaveButton {
      get {
        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "BugsSummarySaveButton");
      }
    }
    
    public System.Web.UI.WebControls.TextBox BugsSummarySearchArea {
      get {
        return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "BugsSummarySearchArea");
      }
    }
    
    /// <summary>
    /// Its inner Button's Click event is the one Control_Init subscribes to.
    /// </summary>
    public IThemeButton BugsSummarySearchButton {
      get {
        return (IThemeButton)MiscUtils.FindControlRecursively(this, "BugsSummarySearchButton");
      }
    }
    
    public System.Web.UI.WebControls.Literal BugsSummaryTitle {
      get {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "BugsSummaryTitle");
      }
    }
    
    public System.Web.UI.WebControls.CheckBox BugsSummaryToggleAll {
      get {
        return (System.Web.UI.WebControls.CheckBox)MiscUtils.FindControlRecursively(this, "BugsSummaryToggleAll");
      }
    }
    
    public System.Web.UI.WebControls.Label BugsSummaryTotalItems {
      get {
        return (System.Web.UI.WebControls.Label)MiscUtils.FindControlRecursively(this, "BugsSummaryTotalItems");
      }
    }
    
    public System.Web.UI.WebControls.LinkButton DateLabel {
      get {
        return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "DateLabel");
      }
    }
    
    public System.Web.UI.WebControls.LinkButton DescriptionLabel {
      get {
        return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "DescriptionLabel");
      }
    }
    
    public System.Web.UI.WebControls.LinkButton EnvironmentLabel {
      get {
        return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "EnvironmentLabel");
      }
    }
    
    public System.Web.UI.WebControls.LinkButton FixedByLabel {
      get {
        return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "FixedByLabel");
      }
    }
    
    public System.Web.UI.WebControls.Literal ImageAttachmentLabel {
      get {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "ImageAttachmentLabel");
      }
    }
    
    public System.Web.UI.WebControls.Literal NoteLabel {
      get {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "NoteLabel");
      }
    }
    
    public System.Web.UI.WebControls.DropDownList PriorityIDFilter {
      get {
        return (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "PriorityIDFilter");
      }
    }
    
    public System.Web.UI.WebControls.Literal PriorityIDLabel {
      get {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "PriorityIDLabel");
      }
    }
    
    public System.Web.UI.WebControls.LinkButton PriorityIDLabel1 {
      get {
        return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "PriorityIDLabel1");
      }
    }
    
    public System.Web.UI.WebControls.LinkButton StatusIDLabel {
      get {
        return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "StatusIDLabel");
      }
    }
    
    public System.Web.UI.WebControls.LinkButton StepsToReproduceLabel {
      get {
        return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "StepsToReproduceLabel");
      }
    }
    
    public System.Web.UI.WebControls.LinkButton TaskIDLabel {
      get {
        return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "TaskIDLabel");
      }
    }
    
    public System.Web.UI.WebControls.LinkButton TestCaseIDLabel {
      get {
        return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "TestCaseIDLabel");
      }
    }
    
    public System.Web.UI.WebControls.DropDownList userIDFilter {
      get {
        return (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "userIDFilter");
      }
    }
    
    public System.Web.UI.WebControls.Literal userIDLabel {
      get {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "userIDLabel");
      }
    }
    
    public System.Web.UI.WebControls.LinkButton userIDLabel1 {
      get {
        return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "userIDLabel1");
      }
    }
    #endregion

    #region "Helper functions"

    /// <summary>
    /// Does nothing unless the URL holds arguments for this control. A "{" placeholder with no
    /// selected row throws; otherwise the record of the first checked row fills the URL through the
    /// four-argument overload.
    /// </summary>
    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt) {
      bool needToProcess = AreAnyUrlParametersForMe(url, arg);
      if (needToProcess) {
        BugsSummaryTableControlRow recControl = this.GetSelectedRecordControl();
        if (recControl == null && url.IndexOf("{") >= 0) {
          // There is no record selected, just return 
          throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "velnelio"));
        }

        BugsSummaryRecord rec = null;
        if (recControl != null) {
          rec = recControl.GetRecord();
        }
        return ModifyRedirectUrl(url, arg, rec, bEncrypt);
      }
      return url;
    }

    
    /// <summary>
    /// 0-based position of the first checked row in repeater order, or -1 when none is checked.
    /// </summary>
    public int GetSelectedRecordIndex()
    {
      int counter = 0;
      foreach (BugsSummaryTableControlRow recControl in this.GetRecordControls())
      {
        if (recControl.BugsSummaryRecordRowSelection.Checked)
          return counter;
        counter += 1;
      }
      return -1;
    }
  
    /// <summary>
    /// First checked row, or null when none is checked; callers such as ModifyRedirectUrl test for
    /// null.
    /// </summary>
    public BugsSummaryTableControlRow GetSelectedRecordControl()
    {
      BugsSummaryTableControlRow[] selectedList = this.GetSelectedRecordControls();
      if (selectedList.Length == 0)
      {
        return null;
      }
      
      return selectedList[0];
    }

    /// <summary>
    /// Rows in repeater order whose selection box is checked, hidden rows included; 25 is only the
    /// initial capacity.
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
      // Same typed-array conversion as for records, so the cast to the row array succeeds.
      return (BugsSummaryTableControlRow[])(selectedList.ToArray(Type.GetType("velnelio.UI.Controls.EditBugsSummaryTablePage.BugsSummaryTableControlRow")));
    }

    /// <summary>
    /// Throws when no row is selected. With deferDeletion the rows are only hidden and queued;
    /// without it each row is deleted at once and a full reload is flagged.
    /// </summary>
    public virtual void DeleteSelectedRecords(bool deferDeletion)
    { 
      // if deferDeletion is false the records are deleted from the database right away,
      // otherwise they are only marked for deletion.
      BugsSummaryTableControlRow[] recList = this.GetSelectedRecordControls();
      if (recList.Length == 0)
      {
        throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "velnelio"));
      }

      foreach (BugsSummaryTableControlRow recCtl in recList)
      {
        if (deferDeletion)
        {
          // New rows have no database record, so hiding them is enough and nothing is queued.
          if (!recCtl.IsNewRecord)
          {
            this.AddToDeletedRecordIds(recCtl);
          }
          // A hidden row is skipped by the save branch of SaveData and dropped by AddNewRecords,
          // and it is unchecked so later selection-based actions do not pick it up.
          recCtl.Visible = false;

          recCtl.BugsSummaryRecordRowSelection.Checked = false;
        }
        else
        {
          recCtl.Delete();
          DataChanged = true;
          ResetData = true;
        }
      }
    }

    /// <summary>
    /// Returns one row control for each repeater item in display order, including rows hidden by a
    /// deferred delete.
    /// </summary>
    public BugsSummaryTableControlRow[] GetRecordControls()
    {
      ArrayList recList = new ArrayList();
      Repeater rep = ((Repeater)this.FindControl("BugsSummaryTableControlRepeater"));

      foreach (RepeaterItem repItem in rep.Items)
      {
        BugsSummaryTableControlRow recControl = ((BugsSummaryTableControlRow)(repItem.FindControl("BugsSummaryTableControlRow")));
        recList.Add(recControl);
      }

      return (BugsSummaryTableControlRow[])(recList.ToArray(Type.GetType("velnelio.UI.Controls.EditBugsSummaryTablePage.BugsSummaryTableControlRow")));
    }

    #endregion

    #region "Helper Properties"
    
    /// <summary>
    /// Gives typed access to the application page's helpers; the cast throws when the control sits
    /// on a page of another type.
    /// </summary>
    public new velnelio.UI.BaseApplicationPage Page { 
      get { 
        return (velnelio.UI.BaseApplicationPage)base.Page;
      } 
    }
    #endregion
  } // class BaseBugsSummaryTableControl
} // namespace velnelio.UI.Controls.EditBugsSummaryTablePage
