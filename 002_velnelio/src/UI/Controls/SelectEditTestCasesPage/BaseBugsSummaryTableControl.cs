#region "Imports"

using System;
using System.Collections;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BaseClasses;
using BaseClasses.Web.UI.WebControls;
using BaseClasses.Data;
using BaseClasses.Utils;
using velnelio.Business;
using velnelio.Data;

#endregion

namespace velnelio.UI.Controls.SelectEditTestCasesPage
{ 
#region "Class BaseBugsSummaryTableControl"

/// <summary>
/// This is the bugs grid for the current test case. Paging, sort and deferred deletions are kept in
/// view state across postbacks and in session across redirects.
/// </summary>
public class BaseBugsSummaryTableControl: BaseApplicationTableControl
{
        #region "Constructor"

  public BaseBugsSummaryTableControl()
  {
    this.Init += new EventHandler(Control_Init);
    this.Load += new EventHandler(Control_Load);
    this.PreRender += new EventHandler(Control_PreRender);
  }

  protected virtual void Control_Init(object sender, System.EventArgs e)
  {
    // Setup the pagination events.
    this.BugsSummaryPagination.FirstPage.Click += new ImageClickEventHandler(BugsSummaryPagination_FirstPage_Click);
    this.BugsSummaryPagination.LastPage.Click += new ImageClickEventHandler(BugsSummaryPagination_LastPage_Click);
    this.BugsSummaryPagination.NextPage.Click += new ImageClickEventHandler(BugsSummaryPagination_NextPage_Click);
    this.BugsSummaryPagination.PageSizeButton.Click += new EventHandler(BugsSummaryPagination_PageSizeButton_Click);
    this.BugsSummaryPagination.PreviousPage.Click += new ImageClickEventHandler(BugsSummaryPagination_PreviousPage_Click);

    // Setup the sorting events.
    this.DateLabel.Click += new EventHandler(DateLabel_Click);
    this.userIDLabel2.Click += new EventHandler(userIDLabel2_Click);
    this.PriorityIDLabel1.Click += new EventHandler(PriorityIDLabel1_Click);
    this.StatusIDLabel.Click += new EventHandler(StatusIDLabel_Click);
    this.AssignedLabel.Click += new EventHandler(AssignedLabel_Click);
    this.FixedByLabel.Click += new EventHandler(FixedByLabel_Click);
    this.DescriptionLabel.Click += new EventHandler(DescriptionLabel_Click);
    this.EnvironmentLabel.Click += new EventHandler(EnvironmentLabel_Click);
    this.StepsToReproduceLabel.Click += new EventHandler(StepsToReproduceLabel_Click);
    this.TaskIDLabel2.Click += new EventHandler(TaskIDLabel2_Click);
    // Setup the button events.
    this.BugsSummaryAddButton.Click += new ImageClickEventHandler(BugsSummaryAddButton_Click);
    this.BugsSummaryEditButton.Click += new ImageClickEventHandler(BugsSummaryEditButton_Click);
    this.BugsSummaryDeleteButton.Click += new ImageClickEventHandler(BugsSummaryDeleteButton_Click);
    this.BugsSummaryRefreshButton.Click += new ImageClickEventHandler(BugsSummaryRefreshButton_Click);

    this.BugsSummaryResetButton.Click += new ImageClickEventHandler(BugsSummaryResetButton_Click);

    // Sort order, page size and page index saved to session before a redirect are applied once
    // here and then cleared. Without saved values the defaults are page size 10 and page index 0.
    // On a postback, LoadViewState runs after Init and overrides these values from view state.
    if (InSession(this, "Order_By"))
    {
        this.CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
    }
    else
    {
        this.CurrentSortOrder = new OrderBy(true, true);
    }
    this.PageSize = Convert.ToInt32(GetFromSession(this, "Page_Size", "10"));
    this.PageIndex = Convert.ToInt32(GetFromSession(this, "Page_Index", "0"));
    ClearControlsFromSession();

  }
  


protected virtual void Control_Load(object sender, EventArgs e)
{

      // The four-argument CreateWhereClause reads this session key, spelled as it is here.
      SaveControlsToSession_Ajax();

   // When the confirm returns false, the click does not post back.
   BugsSummaryDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "velnelio") + "'));");
}

        #endregion

  #region "Methods"

    
  public virtual void LoadData()
  {
    try
    {
      WhereClause wc = this.CreateWhereClause();
      if (wc != null && wc.RunQuery == false) 
      {
        // Initialize an empty array of records
        ArrayList alist = new ArrayList(0);
        // Type.GetType with a name that is not assembly-qualified only looks in the calling
        // assembly and mscorlib, so the record type has to resolve from there.
        this.DataSource = (BugsSummaryRecord[])(alist.ToArray(Type.GetType("velnelio.Business.BugsSummaryRecord")));

        AddNewRecords();
        return;
      }

      OrderBy orderBy = CreateOrderBy();

      GetPageSize();

      // This runs after GetPageSize because assigning TotalRecords derives TotalPages from the
      // current PageSize.
      this.TotalRecords = BugsSummaryTable.GetRecordCount(wc);
      if (this.TotalPages > 0 && this.PageIndex >= 0)
      {
        // The page index is clamped once the total is known. With 3 pages, an index of 5, or a
        // request for the last page, becomes 2. With 0 pages the index falls back to 0.
        if (this.DisplayLastPage || this.PageIndex >= this.TotalPages)
          this.PageIndex = this.TotalPages - 1;
      }
      else
        this.PageIndex = 0;

      if (this.TotalRecords <= 0)
      { // No records matching the query were found.

        // Initialize an empty array of records
        ArrayList alist = new ArrayList(0);
        this.DataSource = (BugsSummaryRecord[])(alist.ToArray(Type.GetType("velnelio.Business.BugsSummaryRecord")));
      }
      else 
      {
        // When a row is being added, the page is rebuilt from the posted rows instead of being
        // requeried, so edits not yet saved in existing rows are kept.
        if (this.AddNewRecord > 0) 
        {
            // Get the records from the posted data
            ArrayList postdataAlist = new ArrayList(0);
            // Only existing rows are collected here. New rows are rebuilt from their input fields
            // by AddNewRecords, and including them here would duplicate them.
            foreach (BugsSummaryTableControlRow rc in this.GetRecordControls())
            {
              if (! rc.IsNewRecord)
              {
                // GetUIData runs after GetRecord so the posted field values overwrite the stored
                // ones on the record that is shown again.
                rc.DataSource = rc.GetRecord();
                rc.GetUIData();
                postdataAlist.Add(rc.DataSource);
              }
            }
            this.DataSource = (BugsSummaryRecord[])(postdataAlist.ToArray(Type.GetType("velnelio.Business.BugsSummaryRecord")));
        }
        else
        {
          this.DataSource = BugsSummaryTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
        }
      }

      // This runs on every path, including an empty result, so the add button still produces a row
      // when no bugs match.
      AddNewRecords();
    }
    catch (Exception ex)
    {
      throw ex;
    }

  }

  /// <summary>
  /// Foreign-key values are prefetched before the rows bind. Nothing is bound while DataSource is
  /// null.
  /// </summary>
  public override void DataBind()
  {
    base.DataBind();
    if (this.DataSource == null)
      return;
    this.PreFetchForeignKeyValues();
    this.BindPaginationControls();

    // Bind the buttons for BugsSummaryTableControl
    Repeater rep = ((Repeater)this.FindControl("BugsSummaryTableControlRepeater"));
    rep.DataSource = this.DataSource;
    rep.DataBind();

    int index = 0;
    foreach(RepeaterItem repItem in rep.Items)
    {
      // Loop through all rows in the table, set its DataSource and call DataBind().
      BugsSummaryTableControlRow recControl = ((BugsSummaryTableControlRow)(repItem.FindControl("BugsSummaryTableControlRow")));
      // The repeater was bound to this same array, so item n corresponds to element n.
      recControl.DataSource = this.DataSource[index];
      recControl.DataBind();
      // Rows marked for deferred deletion stay in DataSource but are hidden again after each bind.
      // SaveData still needs their row controls in order to delete them.
      recControl.Visible = ! this.InDeletedRecordIds(recControl);
      index += 1;
    }

  }
  public void PreFetchForeignKeyValues() {

    if (this.DataSource == null)
      return;
    this.Page.PregetDfkaRecords(BugsSummaryTable.UserId0, this.DataSource);
    this.Page.PregetDfkaRecords(BugsSummaryTable.PriorityID, this.DataSource);
    this.Page.PregetDfkaRecords(BugsSummaryTable.StatusID, this.DataSource);
    this.Page.PregetDfkaRecords(BugsSummaryTable.Assigned, this.DataSource);
    this.Page.PregetDfkaRecords(BugsSummaryTable.FixedBy, this.DataSource);
    this.Page.PregetDfkaRecords(BugsSummaryTable.TaskID, this.DataSource);
  }

  protected virtual void BindPaginationControls()
  {
    // Bind the buttons for BugsSummaryPagination
    this.BugsSummaryPagination.FirstPage.Enabled = ! (this.PageIndex == 0);
    this.BugsSummaryPagination.LastPage.Enabled = ! (this.PageIndex == this.TotalPages - 1);
    // When there are 0 pages, PageIndex 0 does not equal TotalPages - 1, which is -1, so the
    // buttons have to be disabled explicitly.
    if (this.TotalPages == 0) {
        this.BugsSummaryPagination.LastPage.Enabled = false;
    }
    this.BugsSummaryPagination.NextPage.Enabled = ! (this.PageIndex == this.TotalPages - 1);
    if (this.TotalPages == 0) {
        this.BugsSummaryPagination.NextPage.Enabled = false;
    }
    this.BugsSummaryPagination.PreviousPage.Enabled = !(this.PageIndex == 0);
    if (this.TotalPages > 0)
    {
      // The displayed page number is 1-based. Index 0 shows "1", and "0" is shown only when there
      // are no pages.
      this.BugsSummaryPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
    }
    else
    {
      BugsSummaryPagination.CurrentPage.Text = "0";
    }
    this.BugsSummaryPagination.PageSize.Text = this.PageSize.ToString();

    this.BugsSummaryTotalItems.Text = this.TotalRecords.ToString();
    this.BugsSummaryPagination.TotalItems.Text = this.TotalRecords.ToString();
    this.BugsSummaryPagination.TotalPages.Text = this.TotalPages.ToString();
  }

  /// <summary>
  /// Rows in the deleted list are deleted. Other hidden rows are neither saved nor deleted; these
  /// are new rows removed before saving. ResetData then makes PreRender requery and stops
  /// AddNewRecords from carrying unsaved new rows forward.
  /// </summary>
  public virtual void SaveData()
  {
    foreach (BugsSummaryTableControlRow recCtl in this.GetRecordControls())
    {
      if (this.InDeletedRecordIds(recCtl))
      {
        recCtl.Delete();
      }
      else if (recCtl.Visible)
      {
        recCtl.SaveData();
      }
    }
    this.DataChanged = true;
    this.ResetData = true;
  }

  public virtual OrderBy CreateOrderBy()
  {
      return this.CurrentSortOrder;
  }
  public virtual WhereClause CreateWhereClause()
  {
    BugsSummaryTable.Instance.InnerFilter = null;
    WhereClause wc = new WhereClause();
    
    // Retrieve the record id from the parent record control.
    // If the record id cannot be determined, do not populate the grid.

    TestCasesRecordControl rfkc = (TestCasesRecordControl)Page.FindControlRecursively("TestCasesRecordControl");
    // This requires a TestCasesRecordControl on the page, and throws if it has no record.
    TestCasesRecord rec = rfkc.GetRecord();
    if (rec == null) {
      throw new Exception(Page.GetResourceValue("Err:ParentNotInitialized", "velnelio"));
    }
    // A test case that has not been saved has no TestCaseID. RunQuery false then makes LoadData
    // show only the new rows.
    if (rec.TestCaseIDSpecified) 
      wc.iAND(BugsSummaryTable.TestCaseID, BaseFilter.ComparisonOperator.EqualsTo, rec.TestCaseID.ToString());
    else {
      wc.RunQuery = false;
      return wc ;
    }

    return wc;
  }

  /// <summary>
  /// This filters by the session "SelectedID", given either as an XML key or as a plain id. When it
  /// is absent, the clause has no condition.
  /// </summary>
  public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
  {
    BugsSummaryTable.Instance.InnerFilter = null;
    WhereClause wc = new WhereClause();

    string searchExpr = (String) System.Web.HttpContext.Current.Session["AppRelatvieVirtualPath"];

    string strSelectedId = (string) HttpContext.Current.Session["SelectedID"];
	if (strSelectedId != null)
	{	
		if (KeyValue.IsXmlKey(strSelectedId))
		{
			KeyValue pkValue = KeyValue.XmlToKey (strSelectedId);
			wc.iAND(BugsSummaryTable.TestCaseID, BaseFilter.ComparisonOperator.EqualsTo, pkValue.GetColumnValue(TestCasesTable.TestCaseID).ToString());
		}
		else
			wc.iAND(BugsSummaryTable.TestCaseID, BaseFilter.ComparisonOperator.EqualsTo, strSelectedId);
	}

    return wc;
  }

  /// <summary>
  /// This builds the display text for one type-ahead suggestion. The mode strings are compared in
  /// lower case. Both AutoTypeAheadWordSeparators and prefixText are placed into the regular
  /// expressions as they are, so any regex syntax in them acts as pattern syntax.
  /// </summary>
  public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, 
    string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, 
    ArrayList resultList)
  {

    int foundAt = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
    string finalString = null;
    bool wordMatch = false;
    bool matchFound = false;
	
	if ((StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring")) && (foundAt != 0))
	{
        // First look for matches starting with a separator
        Regex separatorRegEx = 
             new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), 
                        RegexOptions.IgnoreCase);

        if (separatorRegEx.IsMatch(resultItem) == true)
        {
            // Found a word match
            foundAt = separatorRegEx.Match(resultItem).Index;
            wordMatch = true;
        }

        // For Eg. A search for "hog" in the string "Ad hoc requests" does not hit any of the above Regular
        // Expressions. Most languages do not have valid separators before the last word in a sentence.
        if (foundAt >= 0 && resultItem[foundAt] != ' ')
        {
          Regex wordRegEx = 
               new Regex(@"\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), 
               RegexOptions.IgnoreCase);

          if (wordRegEx.IsMatch(resultItem) == true)
          {
              // Found a word match
              foundAt = wordRegEx.Match(resultItem).Index;
              wordMatch = true;
          }
        }
	}

	if ((foundAt == 0) || (wordMatch == true) 
		|| (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring")))
	{
		// The String Begins with the search word OR the search mode is set to match all occurances 
		// Indirectly it means that none of the above REGEX were able to find a match even though
		// there is a match in the string.

		// One of the 3 options have matched
		// 1. The String starts with the search text
		// 2. A word within a stting starts with the search text. Search mode equals WordsStartingWithSearchString
		// 3. The Search String appears in the resultItem. Search mode equals anywhereinstring

		if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
		{
            Regex regEx = 
                  new Regex(@"\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
            if ((StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") &&		
                (regEx.IsMatch(resultItem) == true)))
            {
               foundAt = regEx.Match(resultItem).Index;
               wordMatch = true;
            }

 			// For example, with columnLength 20, an item of 50 characters and a match at 10, 40
 			// characters remain. That is more than 20, so the result is "..." plus 14 characters
 			// plus "...", which is 20 in total. A match at 0 gives 17 characters plus "...".
 			if ((resultItem.Length - foundAt) <= columnLength)
			{
				if (foundAt == 0)
					finalString = resultItem;
				else
					finalString = "..." + resultItem.Substring(foundAt, (resultItem.Length - foundAt));
			}
			else
			{
				if (foundAt == 0)
					finalString = resultItem.Substring(foundAt, (columnLength - 3)) + "...";
				else
					finalString = "..." + resultItem.Substring(foundAt, (columnLength - 6)) + "...";
			}
		}
		else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
		{
    
			// With columnLength 20, mid is 10. For a 100-character item with a match at 30, the
			// result is "..." plus characters 20 to 39 plus "...", which puts the match near the
			// centre.
			int mid = columnLength / 2;
			if(resultItem.Length <= columnLength)
				finalString = resultItem;
			else if ((foundAt + prefixText.Length) == columnLength)
				finalString = resultItem.Substring(0, columnLength) + "...";
			else if (((resultItem.Length - foundAt) < (columnLength - mid)))
				finalString = "..." + resultItem.Substring((resultItem.Length - columnLength), columnLength);
			else if (foundAt <= mid)
				finalString = resultItem.Substring(0, columnLength) + "...";
			else
				finalString = "..." + resultItem.Substring((foundAt - mid), columnLength) + "...";

					
		}
		else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
		{
            Regex regEx = 
                  new Regex(@"\s", RegexOptions.IgnoreCase);

            // The cut point moves from the match start to the next whitespace after it, or to the
            // end of the item, so the whole matched word is shown. For example, with a length of
            // 50, a column of 20 and whitespace at 30, the result is "..." plus characters 16 to
            // 29 plus "...".
            if (regEx.IsMatch(resultItem, foundAt + 1))
            {
                foundAt = regEx.Match(resultItem, foundAt + 1).Index;
            }
            else
            {
                foundAt = resultItem.Length;
            }

           
            if (foundAt > resultItem.Length)
                foundAt = resultItem.Length;

			if (foundAt <= columnLength) 
            {

				if (foundAt == resultItem.Length)
					finalString = resultItem.Substring(0, foundAt);
				else
					finalString = resultItem.Substring(0, foundAt) + "...";
			}
			else
			{
				if (foundAt == resultItem.Length)
					finalString = "..." + resultItem.Substring((foundAt - (columnLength - 3)), (columnLength - 3));
				else
					finalString = "..." + resultItem.Substring((foundAt - (columnLength - 6)), (columnLength - 6)) + "...";
			}
				
		}

		// The text is trimmed to the single line that holds the match: everything from the first
		// line break after the match onward is dropped, and so is everything up to the last line
		// break before it. Any "..." markers are kept.
		int idx = finalString.IndexOf(prefixText, System.StringComparison.InvariantCultureIgnoreCase);
		if (idx < 0)
			idx = 0;

		Regex lfRegExp = 
			new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase);
		int at = -1;
		
		if (lfRegExp.IsMatch(finalString, idx))
		{
			// Found a word match
			at = lfRegExp.Match(finalString, idx).Index;
		}

        if (at > -1) 
		{
            if (finalString.EndsWith("..."))
                finalString = finalString.Substring(0, at) + "...";
            else
                finalString = finalString.Substring(0, at);
        }
          

		Regex lfRegExpBegin = 
			new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
		int atMin = -1;
		
		if (lfRegExpBegin.IsMatch(finalString, idx))
		{
			// Found a word match
			atMin = lfRegExpBegin.Match(finalString, idx).Index;
		}

        if (atMin > -1)
          if (finalString.StartsWith("..."))
            finalString = "..." + finalString.Substring(atMin + lfRegExpBegin.Match(finalString, idx).Length);
          else
            finalString = finalString.Substring(atMin + lfRegExpBegin.Match(finalString, idx).Length);
     
		// The same display text is never added twice, and true is returned only when something new
		// was added.
		if ((finalString != null) && (!resultList.Contains(finalString)))
		{
			resultList.Add(finalString);
            matchFound = true;
		}
			
	}
    return matchFound;
  }

  protected virtual void GetPageSize()
  {
    if (this.BugsSummaryPagination.PageSize.Text.Length > 0) {
    }
  }

  /// <summary>
  /// Unless ResetData is set, each visible new row is turned back into a record from its inputs, so
  /// it survives the reload. An empty text box or no selection leaves that field unset. DataSource
  /// must already be assigned, which LoadData does on every path.
  /// </summary>
  protected virtual void AddNewRecords()
  {
    ArrayList newRecordList = new ArrayList();

    // Loop though all the record control and create a record for
    // each row in the result set, only if ressetdata is false.

	if (this.ResetData == false) 
	{
		Repeater rep = ((Repeater)this.FindControl("BugsSummaryTableControlRepeater"));
		foreach(RepeaterItem repItem in rep.Items)
		{
		  BugsSummaryTableControlRow recCtl = ((BugsSummaryTableControlRow)repItem.FindControl("BugsSummaryTableControlRow"));
		  if (!recCtl.Visible)
		  { 
			continue; 
		  }
		  if (recCtl.IsNewRecord)
		  {
			BugsSummaryRecord rec = new BugsSummaryRecord();
			    if (recCtl.Date1.Text != "") {
			      rec.Parse(recCtl.Date1.Text, BugsSummaryTable.Date0);
			    }
			    if (MiscUtils.IsValueSelected(recCtl.UserId2)) {
			      rec.Parse(recCtl.UserId2.SelectedItem.Value, BugsSummaryTable.UserId0);
			    }
			    if (MiscUtils.IsValueSelected(recCtl.PriorityID)) {
			      rec.Parse(recCtl.PriorityID.SelectedItem.Value, BugsSummaryTable.PriorityID);
			    }
			    if (MiscUtils.IsValueSelected(recCtl.StatusID)) {
			      rec.Parse(recCtl.StatusID.SelectedItem.Value, BugsSummaryTable.StatusID);
			    }
			    if (MiscUtils.IsValueSelected(recCtl.Assigned)) {
			      rec.Parse(recCtl.Assigned.SelectedItem.Value, BugsSummaryTable.Assigned);
			    }
			    if (MiscUtils.IsValueSelected(recCtl.FixedBy)) {
			      rec.Parse(recCtl.FixedBy.SelectedItem.Value, BugsSummaryTable.FixedBy);
			    }
			    if (recCtl.Description.Text != "") {
			      rec.Parse(recCtl.Description.Text, BugsSummaryTable.Description);
			    }
			    if (recCtl.Environment.Text != "") {
			      rec.Parse(recCtl.Environment.Text, BugsSummaryTable.Environment);
			    }
			    if (recCtl.StepsToReproduce.Text != "") {
			      rec.Parse(recCtl.StepsToReproduce.Text, BugsSummaryTable.StepsToReproduce);
			    }
			    if (recCtl.Note.Value != "") {
			      rec.Parse(recCtl.Note.Value, BugsSummaryTable.Note);
			    }
			    if (MiscUtils.IsValueSelected(recCtl.TaskID1)) {
			      rec.Parse(recCtl.TaskID1.SelectedItem.Value, BugsSummaryTable.TaskID);
			    }
			newRecordList.Add(rec);
		  }
		}
	}

    // Add any new record created to the list.
    for (int i = 1; i<=this.AddNewRecord; i++)
    {
      // Insert the new record at the begining of the list.
      newRecordList.Insert(0, new BugsSummaryRecord());
    }
    // The counter is cleared here so a later call in the same request does not add the blank rows
    // a second time.
    this.AddNewRecord = 0;

    // Add all the new records to the begining of the DataSource
    if (newRecordList.Count > 0)
    {
      ArrayList finalList = new ArrayList((object[])this.DataSource);
      finalList.InsertRange(0, newRecordList);
	  this.DataSource = (BugsSummaryRecord[])(finalList.ToArray(Type.GetType("velnelio.Business.BugsSummaryRecord")));	

    }
  }

  /// <summary>
  /// The format is "[id],[id]". New rows have no stored id and are left out.
  /// </summary>
  public void AddToDeletedRecordIds(BugsSummaryTableControlRow rec)
  {
    if (rec.IsNewRecord) 
    {
      return;
    }

    if (this.DeletedRecordIds != null && this.DeletedRecordIds.Length > 0)
    {
      this.DeletedRecordIds += ",";
    }

    this.DeletedRecordIds += "[" + rec.RecordUniqueId + "]";
  }

  private bool InDeletedRecordIds(BugsSummaryTableControlRow rec)
  {
    if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0)
      return false;

    // Each id is matched with its brackets, so id 1 does not match the entry "[12]". The list
    // "[1],[12]" matches both 1 and 12.
    return (this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
  }


        #endregion

        #region "Event Handlers"



    public string DeletedRecordIds
    {
        get { return this._DeletedRecordIds; }
        set { this._DeletedRecordIds = value; }
    }
    private string _DeletedRecordIds = null;
  private int _PageSize;
  private int _PageIndex; 
  private int _TotalRecords;
  private int _TotalPages;
  private bool _DisplayLastPage;
  private bool _DataChanged = false;
  private bool _ResetData = false;
  private int _AddNewRecord = 0;
  private OrderBy _CurrentSortOrder = null;
  private BugsSummaryRecord[] _DataSource = null;

	/// <summary>
	/// Data is reloaded only when no handler reported an error and something changed, a reset was
	/// requested or the page was refreshed. A failure here is shown as an alert rather than failing
	/// the request.
	/// </summary>
	private void Control_PreRender(object sender, System.EventArgs e)
	{
	  try
	  {
            DbUtils.StartTransaction();

            if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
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

  /// <summary>
  /// The keys match the ones Control_Init reads. Order_By is skipped when there is no sort order.
  /// </summary>
  protected override void SaveControlsToSession()
  {
    // Call the base class method so that the ViewState is also saved to session var.
    base.SaveControlsToSession();

    // Update the session for each property.
    if (this.CurrentSortOrder != null)
    {
      SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
    }
    SaveToSession(this, "Page_Index", this.PageIndex.ToString());
    SaveToSession(this, "Page_Size", this.PageSize.ToString());
    SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
  }

  protected void SaveControlsToSession_Ajax()
  {
     HttpContext.Current.Session["AppRelatvieVirtualPath"] = Page.AppRelativeVirtualPath;
  }

    protected override void ClearControlsFromSession()
    {
        base.ClearControlsFromSession();

        RemoveFromSession(this, "Order_By");
        RemoveFromSession(this, "Page_Index");
        RemoveFromSession(this, "Page_Size");
        RemoveFromSession(this, "DeletedRecordIds");
    }

    /// <summary>
    /// A missing or empty saved sort falls back to the default OrderBy. The page index and size are
    /// only replaced when view state holds them.
    /// </summary>
    protected override void LoadViewState(object savedState)
    {
        base.LoadViewState(savedState);

        string orderByStr = (string)ViewState["BugsSummaryTableControl_OrderBy"];

        if (orderByStr != null && orderByStr.Length > 0)
        {
            this.CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(orderByStr);
        }
        else
        {
            this.CurrentSortOrder = new OrderBy(true, true);
        }

        if (ViewState["Page_Index"] != null)
            this.PageIndex = (int)ViewState["Page_Index"];
        if (ViewState["Page_Size"] != null)
            this.PageSize = (int)ViewState["Page_Size"];
        this.DeletedRecordIds = (String)ViewState["DeletedRecordIds"];
        
    }

    /// <summary>
    /// These entries must be written before base.SaveViewState() runs, because anything added to
    /// ViewState after that call is not persisted for the next postback.
    /// </summary>
    protected override object SaveViewState()
    {

        if (CurrentSortOrder != null)
        {
            ViewState["BugsSummaryTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
        }

        ViewState["Page_Index"] = this.PageIndex;
        ViewState["Page_Size"] = this.PageSize;
        ViewState["DeletedRecordIds"] = this.DeletedRecordIds;

        return (base.SaveViewState());
    }

  public virtual void BugsSummaryPagination_FirstPage_Click(object sender, ImageClickEventArgs args)
  {
    try
    {
      this.PageIndex = 0;

      // True if any data in the test page was changed. This is set when the user clicks on a sortable
      // column label, when pagination buttons are clicked, or when rows are added, deleted or changed.
      this.DataChanged = true;

    }
    catch (Exception ex) // All exceptions should be caught at the event delegate's level and passed to the error handler.
    {
      this.Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }

  }

  public virtual void BugsSummaryPagination_LastPage_Click(object sender, ImageClickEventArgs args)
  {
    try
    {
      // The last index is not known until LoadData counts the records, so only a flag is set here.
      this.DisplayLastPage = true;

      // True if any data in the test page was changed. This is set when the user clicks on a sortable
      // column label, when pagination buttons are clicked, or when rows are added, deleted or changed.
      this.DataChanged = true;

    }
    catch (Exception ex) // All exceptions should be caught at the event delegate's level and passed to the error handler.
    {
      this.Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }

  }

  public virtual void BugsSummaryPagination_NextPage_Click(object sender, ImageClickEventArgs args)
  {
    try
    {
      // No upper bound is checked here; LoadData brings an index past the end back to the last
      // page.
      this.PageIndex = this.PageIndex + 1;

      // True if any data in the test page was changed. This is set when the user clicks on a sortable
      // column label, when pagination buttons are clicked, or when rows are added, deleted or changed.
      this.DataChanged = true;

    }
    catch (Exception ex) // All exceptions should be caught at the event delegate's level and passed to the error handler.
    {
      this.Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }

  }

  public virtual void BugsSummaryPagination_PageSizeButton_Click(object sender, EventArgs args)
  {
    try
    {
      // True if any data in the test page was changed. This is set when the user clicks on a sortable
      // column label, when pagination buttons are clicked, or when rows are added, deleted or changed.
      this.DataChanged = true;

      this.PageSize = Convert.ToInt32(this.BugsSummaryPagination.PageSize.Text);
      // CurrentPage is 1-based, hence the minus 1. Text that is not a number throws here and ends
      // up as an alert. LoadData clamps an index that is out of range.
      this.PageIndex = Convert.ToInt32(this.BugsSummaryPagination.CurrentPage.Text) - 1;
    }
    catch (Exception ex) // All exceptions should be caught at the event delegate's level and passed to the error handler.
    {
      this.Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }

  }

  public virtual void BugsSummaryPagination_PreviousPage_Click(object sender, ImageClickEventArgs args)
  {
    try
    {
      // True if any data in the test page was changed. This is set when the user clicks on a sortable
      // column label, when pagination buttons are clicked, or when rows are added, deleted or changed.
      if (this.PageIndex > 0)
      {
        this.PageIndex = this.PageIndex - 1;
        this.DataChanged = true;
      }

    }
    catch (Exception ex) // All exceptions should be caught at the event delegate's level and passed to the error handler.
    {
      this.Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }

  }

  /// <summary>
  /// Clicking the column that is already sorted flips its direction. Any other column replaces the
  /// whole sort with that column ascending. The handlers below do the same for their own columns.
  /// </summary>
  public virtual void DateLabel_Click(object sender, EventArgs args)
  {
            // Take the current sort expression and toggle it.
      OrderByItem item = this.CurrentSortOrder.Find(BugsSummaryTable.Date0);
      if (item != null)
      {
          item.Reverse();
      }
      else
      {
          // Try to reverse the sort order and start over.
          this.CurrentSortOrder.Reset();
          this.CurrentSortOrder.Add(BugsSummaryTable.Date0, OrderByItem.OrderDir.Asc);
      }

    // True if any data in the test page was changed. This is set when the user clicks on a sortable
    // column label, when pagination buttons are clicked, or when rows are added, deleted or changed.
    this.DataChanged = true;

  }

  public virtual void userIDLabel2_Click(object sender, EventArgs args)
  {
            // Take the current sort expression and toggle it.
      OrderByItem item = this.CurrentSortOrder.Find(BugsSummaryTable.UserId0);
      if (item != null)
      {
          item.Reverse();
      }
      else
      {
          // Try to reverse the sort order and start over.
          this.CurrentSortOrder.Reset();
          this.CurrentSortOrder.Add(BugsSummaryTable.UserId0, OrderByItem.OrderDir.Asc);
      }

    // True if any data in the test page was changed. This is set when the user clicks on a sortable
    // column label, when pagination buttons are clicked, or when rows are added, deleted or changed.
    this.DataChanged = true;

  }

  public virtual void PriorityIDLabel1_Click(object sender, EventArgs args)
  {
            // Take the current sort expression and toggle it.
      OrderByItem item = this.CurrentSortOrder.Find(BugsSummaryTable.PriorityID);
      if (item != null)
      {
          item.Reverse();
      }
      else
      {
          // Try to reverse the sort order and start over.
          this.CurrentSortOrder.Reset();
          this.CurrentSortOrder.Add(BugsSummaryTable.PriorityID, OrderByItem.OrderDir.Asc);
      }

    // True if any data in the test page was changed. This is set when the user clicks on a sortable
    // column label, when pagination buttons are clicked, or when rows are added, deleted or changed.
    this.DataChanged = true;

  }

  public virtual void StatusIDLabel_Click(object sender, EventArgs args)
  {
            // Take the current sort expression and toggle it.
      OrderByItem item = this.CurrentSortOrder.Find(BugsSummaryTable.StatusID);
      if (item != null)
      {
          item.Reverse();
      }
      else
      {
          // Try to reverse the sort order and start over.
          this.CurrentSortOrder.Reset();
          this.CurrentSortOrder.Add(BugsSummaryTable.StatusID, OrderByItem.OrderDir.Asc);
      }

    // True if any data in the test page was changed. This is set when the user clicks on a sortable
    // column label, when pagination buttons are clicked, or when rows are added, deleted or changed.
    this.DataChanged = true;

  }

  public virtual void AssignedLabel_Click(object sender, EventArgs args)
  {
            // Take the current sort expression and toggle it.
      OrderByItem item = this.CurrentSortOrder.Find(BugsSummaryTable.Assigned);
      if (item != null)
      {
          item.Reverse();
      }
      else
      {
          // Try to reverse the sort order and start over.
          this.CurrentSortOrder.Reset();
          this.CurrentSortOrder.Add(BugsSummaryTable.Assigned, OrderByItem.OrderDir.Asc);
      }

    // True if any data in the test page was changed. This is set when the user clicks on a sortable
    // column label, when pagination buttons are clicked, or when rows are added, deleted or changed.
    this.DataChanged = true;

  }

  public virtual void FixedByLabel_Click(object sender, EventArgs args)
  {
            // Take the current sort expression and toggle it.
      OrderByItem item = this.CurrentSortOrder.Find(BugsSummaryTable.FixedBy);
      if (item != null)
      {
          item.Reverse();
      }
      else
      {
          // Try to reverse the sort order and start over.
          this.CurrentSortOrder.Reset();
          this.CurrentSortOrder.Add(BugsSummaryTable.FixedBy, OrderByItem.OrderDir.Asc);
      }

    // True if any data in the test page was changed. This is set when the user clicks on a sortable
    // column label, when pagination buttons are clicked, or when rows are added, deleted or changed.
    this.DataChanged = true;

  }

  public virtual void DescriptionLabel_Click(object sender, EventArgs args)
  {
            // Take the current sort expression and toggle it.
      OrderByItem item = this.CurrentSortOrder.Find(BugsSummaryTable.Description);
      if (item != null)
      {
          item.Reverse();
      }
      else
      {
          // Try to reverse the sort order and start over.
          this.CurrentSortOrder.Reset();
          this.CurrentSortOrder.Add(BugsSummaryTable.Description, OrderByItem.OrderDir.Asc);
      }

    // True if any data in the test page was changed. This is set when the user clicks on a sortable
    // column label, when pagination buttons are clicked, or when rows are added, deleted or changed.
    this.DataChanged = true;

  }

  public virtual void EnvironmentLabel_Click(object sender, EventArgs args)
  {
            // Take the current sort expression and toggle it.
      OrderByItem item = this.CurrentSortOrder.Find(BugsSummaryTable.Environment);
      if (item != null)
      {
          item.Reverse();
      }
      else
      {
          // Try to reverse the sort order and start over.
          this.CurrentSortOrder.Reset();
          this.CurrentSortOrder.Add(BugsSummaryTable.Environment, OrderByItem.OrderDir.Asc);
      }

    // True if any data in the test page was changed. This is set when the user clicks on a sortable
    // column label, when pagination buttons are clicked, or when rows are added, deleted or changed.
    this.DataChanged = true;

  }

  public virtual void StepsToReproduceLabel_Click(object sender, EventArgs args)
  {
            // Take the current sort expression and toggle it.
      OrderByItem item = this.CurrentSortOrder.Find(BugsSummaryTable.StepsToReproduce);
      if (item != null)
      {
          item.Reverse();
      }
      else
      {
          // Try to reverse the sort order and start over.
          this.CurrentSortOrder.Reset();
          this.CurrentSortOrder.Add(BugsSummaryTable.StepsToReproduce, OrderByItem.OrderDir.Asc);
      }

    // True if any data in the test page was changed. This is set when the user clicks on a sortable
    // column label, when pagination buttons are clicked, or when rows are added, deleted or changed.
    this.DataChanged = true;

  }

 

  public virtual void TaskIDLabel2_Click(object sender, EventArgs args)
  {
            // Take the current sort expression and toggle it.
      OrderByItem item = this.CurrentSortOrder.Find(BugsSummaryTable.TaskID);
      if (item != null)
      {
          item.Reverse();
      }
      else
      {
          // Try to reverse the sort order and start over.
          this.CurrentSortOrder.Reset();
          this.CurrentSortOrder.Add(BugsSummaryTable.TaskID, OrderByItem.OrderDir.Asc);
      }

    // True if any data in the test page was changed. This is set when the user clicks on a sortable
    // column label, when pagination buttons are clicked, or when rows are added, deleted or changed.
    this.DataChanged = true;

  }

  public virtual void BugsSummaryAddButton_Click(object sender, ImageClickEventArgs args)
  {
    try
    {
      DbUtils.StartTransaction();

      // The row appears when PreRender calls LoadData.
      this.AddNewRecord = 1;
      this.DataChanged = true;

      this.Page.CommitTransaction(sender);
    }
    catch (Exception ex) // All exceptions should be caught at the event delegate's level and passed to the error handler.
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

  public virtual void BugsSummaryEditButton_Click(object sender, ImageClickEventArgs args)
  {
    string url = "../BugsSummary/EditBugsSummaryPage.aspx?BugsSummary={PK}";
    bool shouldRedirect = true;

    try
    {
      DbUtils.StartTransaction();

      url = this.ModifyRedirectUrl(url, "", false);
      url = this.Page.ModifyRedirectUrl(url, "", false);

      this.Page.CommitTransaction(sender);
    }
    catch (Exception ex) // All exceptions should be caught at the event delegate's level and passed to the error handler.
    {
      this.Page.RollBackTransaction(sender);
      shouldRedirect = false;
      this.Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }

    // The redirect stays outside the try block on purpose. Response.Redirect(url) ends the
    // response by throwing ThreadAbortException, and inside the try the catch would turn that into
    // an error alert and a rollback. ShouldSaveControlsToSession is set first so the sort and
    // paging state is written to session and Control_Init can restore it when the user comes back.
    if (shouldRedirect)
    {
      this.Page.ShouldSaveControlsToSession = true;
      this.Page.Response.Redirect(url);
    }

  }

  public virtual void BugsSummaryDeleteButton_Click(object sender, ImageClickEventArgs args)
  {
    try
    {
      DbUtils.StartTransaction();

      // Nothing is marked when the page reports a refresh, so a resubmitted request does not act
      // on the selection again.
      if (!this.Page.IsPageRefresh)
      {
        this.DeleteSelectedRecords(true);
      }

      this.Page.CommitTransaction(sender);
    }
    catch (Exception ex) // All exceptions should be caught at the event delegate's level and passed to the error handler.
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
  /// Both the parent record and this grid are reset. Unsaved new rows are dropped and PreRender
  /// reloads.
  /// </summary>
  public virtual void BugsSummaryRefreshButton_Click(object sender, ImageClickEventArgs args)
  {
    try
    {
      ((TestCasesRecordControl)this.Page.FindControlRecursively("TestCasesRecordControl")).ResetData = true;
      ((BugsSummaryTableControl)this.Page.FindControlRecursively("BugsSummaryTableControl")).ResetData = true;
    }
    catch (Exception ex) // All exceptions should be caught at the event delegate's level and passed to the error handler.
    {
      this.Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }

  }

  public virtual void BugsSummaryResetButton_Click(object sender, ImageClickEventArgs args)
  {
    try
    {
      // When no sort order is in session, the default ascending OrderBy is used again.
      this.CurrentSortOrder.Reset();
      if (InSession(this, "Order_By"))
      {
        this.CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
      }
      else
      {
        this.CurrentSortOrder = new OrderBy(true, true);
      }

      this.DataChanged = true;
    }
    catch (Exception ex) // All exceptions should be caught at the event delegate's level and passed to the error handler.
    {
      this.Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }

  }

  public int PageSize
  {
    get { return this._PageSize; }
    set { this._PageSize = value; }
  }

  public int PageIndex
  {
    get { return this._PageIndex; }
    set { this._PageIndex = value; }
  }

  /// <summary>
  /// Setting TotalRecords also recomputes TotalPages from PageSize, so PageSize must be final
  /// before this is assigned. For example, 25 records at size 10 gives 3 pages, and 0 records gives
  /// 0 pages. When PageSize is 0 or less, TotalPages keeps its previous value.
  /// </summary>
  public int TotalRecords
  {
    get { return this._TotalRecords; }
    set
    {
      if (this.PageSize > 0)
      {
        this.TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(this.PageSize)));
      }
      this._TotalRecords = value;
    }
  }

  public int TotalPages
  {
    get { return this._TotalPages; }
    set { this._TotalPages = value; }
  }

  public bool DisplayLastPage
  {
    get { return this._DisplayLastPage; }
    set { this._DisplayLastPage = value; }
  }

  public bool DataChanged
  {
    get { return this._DataChanged; }
    set { this._DataChanged = value; }
  }

  public bool ResetData
  {
    get { return this._ResetData; }
    set { this._ResetData = value; }
  }

  public int AddNewRecord
  {
    get { return this._AddNewRecord; }
    set { this._AddNewRecord = value; }
  }

  public OrderBy CurrentSortOrder
  {
    get { return this._CurrentSortOrder; }
    set { this._CurrentSortOrder = value; }
  }

  public BugsSummaryRecord[] DataSource
  {
    get { return this._DataSource; }
    set { this._DataSource = value; }
  }

  /// <summary>
  /// Each of these properties finds its control by ID on every access and caches nothing.
  /// </summary>
  public Label BugsSummaryTotalItems
  {
    get
    {
        return ((Label)(MiscUtils.FindControlRecursively(this, "BugsSummaryTotalItems")));
    }
  }

  public IPagination BugsSummaryPagination
  {
    get
    {
        return ((IPagination)(MiscUtils.FindControlRecursively(this, "BugsSummaryPagination")));
    }
  }

  public ImageButton BugsSummaryAddButton
  {
    get
    {
        return ((ImageButton)(MiscUtils.FindControlRecursively(this, "BugsSummaryAddButton")));
    }
  }

  public ImageButton BugsSummaryEditButton
  {
    get
    {
        return ((ImageButton)(MiscUtils.FindControlRecursively(this, "BugsSummaryEditButton")));
    }
  }

  public ImageButton BugsSummaryDeleteButton
  {
    get
    {
        return ((ImageButton)(MiscUtils.FindControlRecursively(this, "BugsSummaryDeleteButton")));
    }
  }

  public ImageButton BugsSummaryRefreshButton
  {
    get
    {
        return ((ImageButton)(MiscUtils.FindControlRecursively(this, "BugsSummaryRefreshButton")));
    }
  }

  public ImageButton BugsSummaryResetButton
  {
    get
    {
        return ((ImageButton)(MiscUtils.FindControlRecursively(this, "BugsSummaryResetButton")));
    }
  }

  public CheckBox BugsSummaryToggleAll
  {
    get
    {
        return ((CheckBox)(MiscUtils.FindControlRecursively(this, "BugsSummaryToggleAll")));
    }
  }

  public LinkButton DateLabel
  {
    get
    {
        return ((LinkButton)(MiscUtils.FindControlRecursively(this, "DateLabel")));
    }
  }

  public LinkButton userIDLabel2
  {
    get
    {
        return ((LinkButton)(MiscUtils.FindControlRecursively(this, "userIDLabel2")));
    }
  }

  public LinkButton PriorityIDLabel1
  {
    get
    {
        return ((LinkButton)(MiscUtils.FindControlRecursively(this, "PriorityIDLabel1")));
    }
  }

  public LinkButton StatusIDLabel
  {
    get
    {
        return ((LinkButton)(MiscUtils.FindControlRecursively(this, "StatusIDLabel")));
    }
  }

  public LinkButton AssignedLabel
  {
    get
    {
        return ((LinkButton)(MiscUtils.FindControlRecursively(this, "AssignedLabel")));
    }
  }

  public LinkButton FixedByLabel
  {
    get
    {
        return ((LinkButton)(MiscUtils.FindControlRecursively(this, "FixedByLabel")));
    }
  }

  public LinkButton DescriptionLabel
  {
    get
    {
        return ((LinkButton)(MiscUtils.FindControlRecursively(this, "DescriptionLabel")));
    }
  }

  public LinkButton EnvironmentLabel
  {
    get
    {
        return ((LinkButton)(MiscUtils.FindControlRecursively(this, "EnvironmentLabel")));
    }
  }

  public LinkButton StepsToReproduceLabel
  {
    get
    {
        return ((LinkButton)(MiscUtils.FindControlRecursively(this, "StepsToReproduceLabel")));
    }
  }

  public Literal NoteLabel
  {
    get
    {
        return ((Literal)(MiscUtils.FindControlRecursively(this, "NoteLabel")));
    }
  }

  public LinkButton TaskIDLabel2
  {
    get
    {
        return ((LinkButton)(MiscUtils.FindControlRecursively(this, "TaskIDLabel2")));
    }
  }

  /// <summary>
  /// Only URLs that carry parameters for this control are changed. The first checked row supplies
  /// the key, and a URL that still has a "{" placeholder with no row checked throws.
  /// </summary>
  public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
  {
    // Call ModifyRedirectUrl fo the base record control and pass in 
    // the primary key of the selected record for the BugsSummaryTableControl.
    
    bool needSelection = this.AreAnyUrlParametersForMe(url, arg);

    if (needSelection)
    {
      BugsSummaryTableControlRow selectedRecordControl = this.GetSelectedRecordControl();
      if (selectedRecordControl == null && url.IndexOf("{") >= 0)
      {
          throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "velnelio"));
      }
      
      BugsSummaryRecord selectedRecord = null;
      if (selectedRecordControl != null)
      {
        selectedRecord = selectedRecordControl.GetRecord();
      }

      return this.ModifyRedirectUrl(url, arg, selectedRecord, bEncrypt);
    }
    return url;
  }

  /// <summary>
  /// The index counts every row, hidden ones included. It is -1 when none is checked.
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

  public BugsSummaryTableControlRow GetSelectedRecordControl()
  {
    BugsSummaryTableControlRow[] selectedRows = GetSelectedRecordControls();
    if (selectedRows.Length == 0)
    {
      return null;
    }
    else
      return selectedRows[0];
  }

  /// <summary>
  /// Checked rows are returned in row order. Rows hidden by deferred deletion were unchecked, so
  /// they do not appear.
  /// </summary>
  public BugsSummaryTableControlRow[] GetSelectedRecordControls()
  {
    ArrayList selectedList  = new ArrayList(25);
    foreach (BugsSummaryTableControlRow recControl in this.GetRecordControls())
    {
      if (recControl.BugsSummaryRecordRowSelection.Checked)
      {
        selectedList.Add(recControl);
      }
    }
    return (BugsSummaryTableControlRow[])(selectedList.ToArray(Type.GetType("velnelio.UI.Controls.SelectEditTestCasesPage.BugsSummaryTableControlRow")));
  }

  /// <summary>
  /// With deferDeletion set, rows are only hidden and unchecked, and stored rows are listed for
  /// SaveData to delete later. New rows are simply dropped because they are never saved. Without
  /// it, each row is deleted at once and the grid is reloaded. Throws when no row is checked.
  /// </summary>
  public virtual void DeleteSelectedRecords(bool deferDeletion)
  {
    BugsSummaryTableControlRow[] recList = this.GetSelectedRecordControls();

    if (recList.Length == 0)
    {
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
        recCtl.Visible = false;

        // Reset the selection on the deleted rows
        recCtl.BugsSummaryRecordRowSelection.Checked = false;
      }
      else
      {
        recCtl.Delete();
        this.DataChanged = true;
        this.ResetData = true;
      }
    }
  }

  /// <summary>
  /// There is one row control per repeater item, including hidden rows.
  /// </summary>
  public BugsSummaryTableControlRow[] GetRecordControls()
  {
    ArrayList recList = new ArrayList();
    Repeater rep = ((Repeater)this.FindControl("BugsSummaryTableControlRepeater"));

    foreach (RepeaterItem repItem in rep.Items)
    {
      BugsSummaryTableControlRow recControl = (BugsSummaryTableControlRow)repItem.FindControl("BugsSummaryTableControlRow");
      recList.Add(recControl); 
    }

    return (BugsSummaryTableControlRow[])(recList.ToArray(Type.GetType("velnelio.UI.Controls.SelectEditTestCasesPage.BugsSummaryTableControlRow")));
  }

	public BaseApplicationPage Page
	{
		get {
			return ((BaseApplicationPage)base.Page);
		}
	}

  #endregion


}

#endregion

} // namespace velnelio.UI.Controls.SelectEditTestCasesPage
