#region Using directives
using System;
using System.Xml.XPath;
using System.Text.RegularExpressions;
using System.Collections;

using System.Web.UI;
using System.Web.UI.WebControls;

using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Web.UI.WebControls;
using BaseClasses.Data;

using BaseClasses.Resources;
using velnelio.Business;
using velnelio.Data;
using AjaxControlToolkit;
#endregion

namespace velnelio.UI.Controls.TestCasesWebReport
{
#region "Helper Functions"


#endregion

  
/// <summary>
/// Table control for the test case list. Sort order, page index, page size and pending deletions
/// travel between requests through both view state and session.
/// </summary>
public class BaseTestCasesTableControl : BaseApplicationTableControl
{
        #region "Constructor"

  public BaseTestCasesTableControl()
  {
    this.Init += new System.EventHandler(this.Control_Init);
    this.Load += new System.EventHandler(this.Control_Load);
    this.PreRender += new System.EventHandler(this.Control_PreRender);
  }

  protected virtual void Control_Init(System.Object sender, System.EventArgs e)
  {
    // The session values restored here are cleared again at the end of this method, so they only
    // carry state over from the request that saved them.
    if (InSession(this, "Order_By")) 
      this.CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
    else
      this.CurrentSortOrder = new OrderBy(true, true);
    // With no saved page size the table shows 500 rows per page and starts at page 0.
    this.PageSize = Convert.ToInt32(GetFromSession(this, "Page_Size", "500"));
    this.PageIndex = Convert.ToInt32(GetFromSession(this, "Page_Index", "0"));
    
    // This runs after the reads above; clearing first would make every request fall back to the
    // defaults.
    ClearControlsFromSession();
  }
  protected virtual void Control_Load(System.Object sender, System.EventArgs e)
  {
            // Stores this page's app-relative path under "AppRelatvieVirtualPath", the key the
            // search overload of CreateWhereClause reads back.
            SaveControlsToSession_Ajax();
  }
        #endregion

  #region "Clean Up Session Functions"
   
  #endregion
  
        #region "LoadData, DataBind methods"
  /// <summary>
  /// Builds DataSource for the current page, then puts rows added but not yet saved at the front.
  /// Errors are rethrown to the caller.
  /// </summary>
  public virtual void LoadData()
  {

    try {
      WhereClause wc = CreateWhereClause();
      // A where clause with RunQuery false gives an empty table with no database call, though
      // pending new rows are still added.
      if (wc != null && wc.RunQuery == false) {
        // Initialize an empty array of records
        ArrayList alist = new ArrayList(0);
        this.DataSource = (velnelio.Business.TestCasesRecord[])(alist.ToArray(Type.GetType("velnelio.Business.TestCasesRecord")));
        AddNewRecords();
        return;
      }

      OrderBy orderBy = CreateOrderBy();

      // Get the pagesize
      GetPageSize();

      // Get the total number of records (to be used by pagination)
      this.TotalRecords = velnelio.Business.BaseTestCasesTable.GetRecordCount(wc);

      // Clamps PageIndex into range. Example: 1,200 records at 500 per page is 3 pages, so index 7
      // becomes 2. With no pages the index is 0.
      if (this.TotalPages <= 0 || this.PageIndex < 0)
      {
        this.PageIndex = 0;
      }
      else if (this.DisplayLastPage || this.PageIndex >= this.TotalPages)
      {
        this.PageIndex = this.TotalPages - 1;
      }

      if (this.TotalRecords <= 0)
      {
        // No records were found. Initialize an empty array of records
        ArrayList alist = new ArrayList(0);
        this.DataSource = (velnelio.Business.TestCasesRecord[])(alist.ToArray(Type.GetType("velnelio.Business.TestCasesRecord")));
      }
      else
      {
        // While rows are being added, the rows already on screen are rebuilt from their UI values,
        // not reloaded, so unsaved edits stay visible.
        if (this.AddNewRecord > 0)
        {
          ArrayList alist = new ArrayList(0);
          foreach(TestCasesTableControlRow recControl in this.GetRecordControls())
          {
            // New rows are skipped here because AddNewRecords puts them back afterwards.
            if(!recControl.IsNewRecord)
            {
              recControl.DataSource = recControl.GetRecord();
              recControl.GetUIData();
              alist.Add(recControl.DataSource);
            }
          }
          this.DataSource = (velnelio.Business.TestCasesRecord[])(alist.ToArray(Type.GetType("velnelio.Business.TestCasesRecord")));
        }
        else
        {
          // Get the records from the database
          this.DataSource = velnelio.Business.BaseTestCasesTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
        }
      }

      //Add new record at UI
      AddNewRecords();
    
    } catch(Exception ex) {
      throw ex;
    }

  }

  /// <summary>
  /// Binds the repeater to DataSource and then binds each row to the record at the same position.
  /// </summary>
  public override void DataBind()
  {
    base.DataBind();
     // DataSource is still null if LoadData has not run, for example when PreRender skipped it.
     if (this.DataSource == null)
        return;

    // Prefetch data for the next level in the hierarchy. This will enable one single request against the database for all the lookup
    // editable lists for all the records in this page.
    PreFetchForeignKeyValues();

    // Call databind on all Web controls on the page that can contain data (e.g. Pagination). The Web Controls that are declared
    // on the template file are not part of any container on the Web page and are not bound.
    BindPaginationControls();
    
    // Databind the repeater with the list of records expected to be displayed on the page.
    Repeater rep =(Repeater) this.FindControl("TestCasesTableControlRepeater");
    rep.DataSource = this.DataSource;
    rep.DataBind();
    int index = 0;
    foreach (RepeaterItem repItem in rep.Items)
    {
      // Loop through all rows in the table, set its DataSource and call DataBind().
       TestCasesTableControlRow recControl = (TestCasesTableControlRow)(repItem.FindControl("TestCasesTableControlRow"));
      // This relies on the repeater creating exactly one item per DataSource element, in the same
      // order.
      recControl.DataSource = this.DataSource[index];
      recControl.DataBind();
      // Rows marked for deferred deletion stay bound so they can be deleted on save, but they are
      // hidden.
      recControl.Visible = !InDeletedRecordIds(recControl);
      index++;
    }
  }


  /// <summary>
  /// Fetches the records behind the task, test result and user columns for the whole page at once,
  /// instead of once per row.
  /// </summary>
  public void PreFetchForeignKeyValues() {
    // This is just to prefetch for the next level.
    if (this.DataSource == null)
      return;

    
    Page.PregetDfkaRecords(BaseTestCasesTable.taskID, this.DataSource);
    Page.PregetDfkaRecords(BaseTestCasesTable.TestResult, this.DataSource);
    Page.PregetDfkaRecords(BaseTestCasesTable.UserId0, this.DataSource);
  }
  protected virtual void BindPaginationControls()
  {
    
    
  }
  #endregion
        
        #region "Methods to get the Where and Sort criterias and the search text"
  /// <summary>
  /// Deletes marked rows and saves the other visible ones, then sets flags so PreRender reloads
  /// from the database.
  /// </summary>
  public virtual void SaveData() {

    // Firstly, go through all rows in the grid and check
    // if any records were marked deleted - if so, delete them on the Save changes
    foreach (TestCasesTableControlRow recCtl in this.GetRecordControls())
    {
      // Marked rows are deleted even though they are hidden. Hidden rows that are not marked are
      // neither saved nor deleted.
      if (InDeletedRecordIds(recCtl))
      {
        //Delete the record
        recCtl.Delete();
      }
      else   
      {
        // save non-deleted records only...
        if (recCtl.Visible) recCtl.SaveData();
      }                           
    }
    this.DataChanged = true;
    this.ResetData = true;
  }


  public virtual OrderBy CreateOrderBy()
  {
    // By now, we should have the sortOrder object constructed
    // (that is loaded either from user clicks or from what was
    // saved from the database earlier)
    return this.CurrentSortOrder;
  }

  /// <summary>
  /// Returns an empty where clause, so every test case is shown. The inner filter is cleared first
  /// so an earlier filter does not carry over.
  /// </summary>
  public virtual WhereClause CreateWhereClause()
  {
    velnelio.Business.TestCasesTable.Instance.InnerFilter = null;
    WhereClause wc = new WhereClause();
    
    return wc;
  }


  // Create a where clause for the quick search, including all searchable columns
  public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
  {
    // The session path is read but not yet used to add search conditions.
    velnelio.Business.TestCasesTable.Instance.InnerFilter = null;
    WhereClause wc = new WhereClause();

       string strSearchUrl = (string)System.Web.HttpContext.Current.Session["AppRelatvieVirtualPath"];

    return wc;
  }

  // Automatic Type Ahead - This portion returns the found list of items for Type Ahead to display
  // It returns a Boolean value indicating if the item should be added as a formatted element in the match list
  public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText,string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, System.Collections.ArrayList resultList)
  {
    // Case-insensitive position of the prefix. The search mode and display mode strings below are
    // also compared in lowercase.
    int idx = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
    string resultMatch = null;
    bool wordStart = false;
    bool resultAdded = false;

    // This "if" statement cleans up the results when the Search option is set to "WordsStartingWithSearchString)
    // Since the found string can start in the middle of a word, this bit of code finds the actual beginning
    // of the word and returns the complete first word
    if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && idx != 0)
    {
      // This bit of code addresses the instance where the column length corresponded to the beginning of the word
      // for instance if you have a column width =20 and a value in the column of "just a testing"
      // then a search for "a" will result in the second word "a" missing
      // to identify the "a" we must replace anything that is not at least a \S space character
      // this is the only string where a single character prefix will need the atbeginningofmatchedstring of inmiddle of matchedstring for the
      // "AutoTypeAheadDisplayFoundText" option to work properly.

      System.Text.RegularExpressions.Regex r2 = new System.Text.RegularExpressions.Regex(
        AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText),	System.Text.RegularExpressions.RegexOptions.IgnoreCase);
      if (r2.IsMatch(resultItem))
      {
        idx = r2.Match(resultItem).Index;
        wordStart = true;
      }

      if (idx >= 0 && resultItem[idx].ToString() != " ")
      {
        System.Text.RegularExpressions.Regex r3 = new System.Text.RegularExpressions.Regex(
          @"\S*" + AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        if (r3.IsMatch(resultItem))
          {
          idx = r3.Match(resultItem).Index;
          wordStart = true;
        }
      }
        } // eof cleanup if

        // Only matches at the start, at a word start, or in "anywhereinstring" mode are shown.
        if (idx == 0 || wordStart || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
        {
    
      // This bit of code can be utilized to print also the characters preceding the found string.
      // It addresses the instance where the found string is at the end of the column and we don't utilze the full columnlength space for display
      // e.g. if the column is 20 characters long nad we find a macth at the end, only the last 20 charactesr were returned from the query,
      // and the match may be at mid point of the string

      // Since the string might start in the middle of a word and end in the middle of another word producing an incomplete result
      // this bit of code chops off the incomplete word from both ends of the string
      // while preserving the attached characters - "....and9you..." -
      if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
           {
        // now we need to slice the string for display
        // this section cuts off the portion of the string in front of the last word

        System.Text.RegularExpressions.Regex r10 = new System.Text.RegularExpressions.Regex(
          @"\S*" + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);

        if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && r10.IsMatch(resultItem))
             {
          idx = r10.Match(resultItem).Index;
          wordStart = true;
        }

        // Example: with a length of 40, column length 20 and idx 25, the 15-character tail fits
        // and becomes "..." plus that tail.
        if ((resultItem.Length - idx) <= columnLength)
               {
          if (idx == 0)
                       resultMatch = resultItem;
          else
            resultMatch = "..." + resultItem.Substring(idx, resultItem.Length - idx);
        }
        else
        {
          // here we have 2 options.
          // option 1 - this is the first hit on this record (idx = 0), which means we just need to reuturn the string from the beginning
          if (idx == 0)
            resultMatch = resultItem.Substring(idx, columnLength - 3) + "...";
          // option 2 - this is not the first hit in this record (idx != 0), which means we need to adjust the begining of the match string to
          // make sure we return a full length string that contains the last search hit
          else
            resultMatch = "..." + resultItem.Substring(idx, columnLength - 6) + "...";
        } // eof else
      } // eof AtBeginningOfMatchedString
      // This version provides the search text in the middle of the display
      else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
      {
        // Centers the match. With column length 20, the window starts 10 characters before the
        // match.
        int shift = columnLength / 2;
        if (resultItem.Length <= columnLength)
        {
          resultMatch = resultItem;
        }
        else if ((idx + prefixText.Length) == columnLength)
        {
          resultMatch = resultItem.Substring(0, columnLength) + "...";
        }
        else if ((resultItem.Length - idx) < (columnLength - shift))
        {
          resultMatch = "..." + resultItem.Substring(resultItem.Length - columnLength , columnLength);
        }
        else if (idx <= shift)
        {
          resultMatch = resultItem.Substring(0, columnLength) + "...";
        }
        else
        {
          resultMatch = "..." + resultItem.Substring(idx - shift, columnLength) + "...";
        }
      }
      else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
      {
        System.Text.RegularExpressions.Regex r4 = new System.Text.RegularExpressions.Regex(
          @"\s", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        // Extends the display to the end of the word that contains the match, or to the end of the
        // string if no whitespace follows.
        if (r4.IsMatch(resultItem, idx + 1))
        {
          idx = r4.Match(resultItem, idx + 1).Index;
        }
        else
        {
          idx = resultItem.Length;
        }

        if (idx > resultItem.Length)
          idx = resultItem.Length;

        if (idx <= columnLength)
        {
          if (idx == resultItem.Length)
          {
            resultMatch = resultItem.Substring(0, idx);
          }
          else
          {
            resultMatch = resultItem.Substring(0, idx) + "...";
          }
        }
        else if (idx == resultItem.Length)
        {
          // Example: column length 20 and idx 50 takes the 17 characters that end at idx, after a
          // leading "...".
          resultMatch = "..." + resultItem.Substring(idx - (columnLength-3), (columnLength-3));
        }
        else
        {
          resultMatch = "..." + resultItem.Substring(idx - (columnLength - 6), (columnLength-6)) + "...";
        }
           }

      // This section removes any newlines at the front or end of the string - for display purposes
      int strStart = resultMatch.IndexOf(prefixText, System.StringComparison.InvariantCultureIgnoreCase);
      if (strStart < 0) strStart = 0;
      System.Text.RegularExpressions.Regex newlineF = new System.Text.RegularExpressions.Regex(
        @"(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
      int endAtNewLineF = -1;
      // Cuts the display at the first line break after the match.
      if (newlineF.IsMatch(resultMatch, strStart))
      {
        endAtNewLineF = newlineF.Match(resultMatch, strStart).Index;
      }
      if (endAtNewLineF > -1)
      {
        if(resultMatch.EndsWith("..."))
          resultMatch = resultMatch.Substring(0,endAtNewLineF) + "...";
        else
          resultMatch = resultMatch.Substring(0,endAtNewLineF);
      }

      System.Text.RegularExpressions.Regex newlineB = new System.Text.RegularExpressions.Regex(
        @"(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase|System.Text.RegularExpressions.RegexOptions.RightToLeft);
      int beginAtNewLineB = -1;
      // Drops everything up to the last line break before the match.
      if (newlineB.IsMatch(resultMatch, strStart))
      {
        beginAtNewLineB = newlineB.Match(resultMatch, strStart).Index;
      }
      if (beginAtNewLineB > -1)
      {
        if(resultMatch.StartsWith("..."))
          resultMatch = "..." + resultMatch.Substring(beginAtNewLineB + newlineB.Match(resultMatch, strStart).Length);
        else
          resultMatch = resultMatch.Substring(beginAtNewLineB + newlineB.Match(resultMatch, strStart).Length);
      }

      // Add the slimmed down version to the named list if it isn't already there
      // Add to name list after replacing \r\n with blank space
      if ((resultMatch != null) && (!resultList.Contains(resultMatch)))
      {
        resultList.Add(resultMatch);
        resultAdded = true;
      }
      }   // eof trim if

     return resultAdded;
  } // eof function
  #endregion

  
  #region "Get and Set Properties (PageSize, PageIndex, TotalRecords)"
  // This function is called from LoadData() to explicitly determine the pagesize.
  // This function may be overriden to provide a different pagesize for this Table
  protected virtual void GetPageSize()
  {
    // null implementation since the default value is being picked up from session
  }

  /// <summary>
  /// Puts unsaved new rows at the front of DataSource: first those already on screen, unless
  /// ResetData is set, then AddNewRecord blank records.
  /// </summary>
  protected virtual void AddNewRecords()
  {
    ArrayList newRecordList = new ArrayList();
    // Loop though the controls collection of the Repeater and look for previous added records (not saved)
    if(!this.ResetData)
    {
      // Get Existing added records not saved to DB
      Repeater rep = (Repeater)(this.FindControl("TestCasesTableControlRepeater"));
      foreach (RepeaterItem repItem in rep.Items)
      {
        TestCasesTableControlRow recControl = (TestCasesTableControlRow)(repItem.FindControl("TestCasesTableControlRow"));
        if (recControl.Visible && recControl.IsNewRecord)
        {
          velnelio.Business.TestCasesRecord rec = new velnelio.Business.TestCasesRecord();
          // Empty fields are left unparsed so the record keeps its defaults.
          if(recControl.taskID.Text != "")
          {
            rec.Parse(recControl.taskID.Text, BaseTestCasesTable.taskID);
          }
          if(recControl.TestCaseName.Text != "")
          {
            rec.Parse(recControl.TestCaseName.Text, BaseTestCasesTable.TestCaseName);
          }
          if(recControl.Requirements.Text != "")
          {
            rec.Parse(recControl.Requirements.Text, BaseTestCasesTable.Requirements);
          }
          if(recControl.Prerequisite.Text != "")
          {
            rec.Parse(recControl.Prerequisite.Text, BaseTestCasesTable.Prerequisite);
          }
          if(recControl.ReprSteps.Text != "")
          {
            rec.Parse(recControl.ReprSteps.Text, BaseTestCasesTable.ReprSteps);
          }
          if(recControl.ExpectedResult.Text != "")
          {
            rec.Parse(recControl.ExpectedResult.Text, BaseTestCasesTable.ExpectedResult);
          }
          if(recControl.TestResult.Text != "")
          {
            rec.Parse(recControl.TestResult.Text, BaseTestCasesTable.TestResult);
          }
          if(recControl.UserId1.Text != "")
          {
            rec.Parse(recControl.UserId1.Text, BaseTestCasesTable.UserId0);
          }
          newRecordList.Add(rec);
        }
      }
    }

    for(int i=1;i<=this.AddNewRecord;i++)
    {
      // Blank records go in front of the rows that were already pending.
      newRecordList.Insert(0, new TestCasesRecord());
    }
    // Reset so later loads in the same request do not add the blanks again.
    this.AddNewRecord = 0;
    if (newRecordList.Count > 0) 
    {
      ArrayList existingList = new ArrayList( this.DataSource );
      existingList.InsertRange(0, newRecordList);
      this.DataSource = (velnelio.Business.TestCasesRecord[])(existingList.ToArray(Type.GetType("velnelio.Business.TestCasesRecord")));
    }
  }

  #endregion
  
  #region "Methods to get the value for buttons"

  #endregion
  
  #region "Methods for Session Management"

  /// <summary>
  /// Adds a row's id, as "[id]" in a comma-separated list, to the ids deleted on save. New rows are
  /// skipped because they are not in the database yet.
  /// </summary>
  public void AddToDeletedRecordIds(TestCasesTableControlRow rec)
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

  private bool InDeletedRecordIds(TestCasesTableControlRow rec)
  {
    if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0)
    {
      return false;
    }

    // The brackets stop one id from matching inside another, so "[1]" does not match "[12]".
    return (this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
  }

  private string _DeletedRecordIds;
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


  /// <summary>
  /// Reloads and rebinds inside a transaction when the page is refreshed or the data or reset flags
  /// are set. Errors are shown to the user as a script alert and are not thrown.
  /// </summary>
  private void Control_PreRender(object sender, System.EventArgs e)
  {
    try
    {
            DbUtils.StartTransaction();
            
      // When the page already has an error, nothing is reloaded, so the submitted values stay on
      // screen.
      if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
      {
        this.LoadData();
        this.DataBind();
      }
    }
    catch(Exception ex)
    {
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
  }

  protected override void SaveControlsToSession()
  {
    base.SaveControlsToSession();
    
    // Save table control properties to the session
    if (this.CurrentSortOrder != null)
      SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
    SaveToSession(this, "Page_Index", this.PageIndex.ToString());
    SaveToSession(this, "Page_Size", this.PageSize.ToString());
    
    SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
  }

   protected void SaveControlsToSession_Ajax()
   {
     System.Web.HttpContext.Current.Session["AppRelatvieVirtualPath"] = this.Page.AppRelativeVirtualPath;

   }    

  protected override void ClearControlsFromSession()
  {
    base.ClearControlsFromSession();

    // Clear table properties from the session
    RemoveFromSession(this, "Order_By");
    
  
    RemoveFromSession(this, "Page_Index");
    RemoveFromSession(this, "Page_Size");
    
    RemoveFromSession(this, "DeletedRecordIds");

  }

  /// <summary>
  /// A missing sort order in view state falls back to the default OrderBy. Missing page values keep
  /// what Control_Init set.
  /// </summary>
  protected override void LoadViewState(object savedState)
  {
    base.LoadViewState(savedState);

    string orderByStr = (string)ViewState["TestCasesTableControl_OrderBy"];
    if (orderByStr != null && orderByStr.Length > 0)
      this.CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(orderByStr);
    else
      this.CurrentSortOrder = new OrderBy(true, true);

    if (ViewState["Page_Index"] != null)
      this.PageIndex = ((int)(ViewState["Page_Index"]));
    if (ViewState["Page_Size"] != null)
      this.PageSize = ((int)(ViewState["Page_Size"]));
    
    DeletedRecordIds = (string)ViewState["DeletedRecordIds"];

  }

  protected override object SaveViewState()
  {
    if (this.CurrentSortOrder != null)
      ViewState["TestCasesTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
    ViewState["Page_Index"] = this.PageIndex;
    ViewState["Page_Size"] = this.PageSize;
    
    ViewState["DeletedRecordIds"] = this.DeletedRecordIds;
    return (base.SaveViewState());
  }
  #endregion
  #region "Properties"
 
  private int _PageSize;
  private int _PageIndex;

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
    
  
  private int _TotalRecords;
  private int _TotalPages;
  private bool _DisplayLastPage;

  public int TotalRecords
  {
    get
    {
      return this._TotalRecords;
    }
    set
    {
      // TotalPages is updated only when PageSize is positive, so PageSize must be set before
      // TotalRecords. Example: 1,001 records at 500 per page gives 3 pages.
      if (PageSize > 0)
        this.TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(PageSize)));
      this._TotalRecords = value;
    }
  }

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

  public bool DisplayLastPage {
    get {
      return _DisplayLastPage;
    }
    set {
      _DisplayLastPage = value;
    }
  }

  private bool _DataChanged;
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

  
  private bool _ResetData;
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

  private int _AddNewRecord;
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

  
          private OrderBy _CurrentSortOrder;
  public OrderBy CurrentSortOrder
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

  
  private velnelio.Business.TestCasesRecord[] _DataSource;
  public velnelio.Business.TestCasesRecord[] DataSource
  {
    get
    {
        return this._DataSource;
    }
    set
    {
        this._DataSource = value;
    }
  }

  

  // Label properties...

  
  public System.Web.UI.WebControls.Literal TestCasesTitle
  {
    get
    {
      return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "TestCasesTitle")));
    }
  }
  
  public System.Web.UI.WebControls.Label TestCasesTotalItems
  {
    get
    {
      return ((System.Web.UI.WebControls.Label)(MiscUtils.FindControlRecursively(this, "TestCasesTotalItems")));
    }
  }
  
  public System.Web.UI.WebControls.Literal taskIDLabel1
  {
    get
    {
      return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "taskIDLabel1")));
    }
  }
  
  public System.Web.UI.WebControls.Literal TestCaseNameLabel
  {
    get
    {
      return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "TestCaseNameLabel")));
    }
  }
  
  public System.Web.UI.WebControls.Literal RequirementsLabel
  {
    get
    {
      return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "RequirementsLabel")));
    }
  }
  
  public System.Web.UI.WebControls.Literal PrerequisiteLabel
  {
    get
    {
      return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "PrerequisiteLabel")));
    }
  }
  
  public System.Web.UI.WebControls.Literal ReprStepsLabel
  {
    get
    {
      return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "ReprStepsLabel")));
    }
  }
  
  public System.Web.UI.WebControls.Literal ExpectedResultLabel
  {
    get
    {
      return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "ExpectedResultLabel")));
    }
  }
  
  public System.Web.UI.WebControls.Literal TestResultLabel1
  {
    get
    {
      return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "TestResultLabel1")));
    }
  }
  
  public System.Web.UI.WebControls.Literal userIDLabel
  {
    get
    {
      return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "userIDLabel")));
    }
  }
  #endregion
  #region "Methods to do the action"
  /// <summary>
  /// Fills URL parameters from the selected row. This throws if the URL has "{" placeholders and no
  /// row is selected.
  /// </summary>
  public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
  {
      bool argsFound = AreAnyUrlParametersForMe(url, arg);
      if (argsFound) {
            TestCasesTableControlRow recCtl = this.GetSelectedRecordControl();
            if (recCtl == null && url.IndexOf("{") >= 0)
                  // The URL contains parameters but no item is selected
                  throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "velnelio"));

            velnelio.Business.TestCasesRecord rec = null;
            if (recCtl != null)
                  rec = recCtl.GetRecord();
            return ModifyRedirectUrl(url, arg, rec, bEncrypt);
      } else {
            return url;
      }
  }

  /// <summary>
  /// There is no row selection here, so this always returns null.
  /// </summary>
  public TestCasesTableControlRow GetSelectedRecordControl()
  {
    return null;
  }

  public TestCasesTableControlRow[] GetSelectedRecordControls()
  {
    return new TestCasesTableControlRow[]{};
  }

  // Get all the records in the view state and delete them.
  public virtual void DeleteSelectedRecords(bool deferDeletion)
  {
    // Because no rows can be selected, this always throws.
    TestCasesTableControlRow[] recList = this.GetSelectedRecordControls();
    if (recList.Length == 0)
      throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "velnelio"));

    foreach (TestCasesTableControlRow recCtl in recList)
    {
      // A deferred deletion only hides the row and records its id; SaveData does the actual
      // delete.
      if (deferDeletion)
      {
        //If the record is new, it does not need to be tracked for deletion because it does
        //not exist yet in the database.
        if (!recCtl.IsNewRecord)
        {
          this.AddToDeletedRecordIds(recCtl);
        }
          
        //Hide the row so that the user sees it as deleted.
        recCtl.Visible = false;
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
  /// Returns the row controls in repeater order, which is also DataSource order after binding.
  /// </summary>
  public TestCasesTableControlRow[] GetRecordControls()
  {
    ArrayList recCtlList = new ArrayList();    
    Repeater rep = (Repeater)(this.FindControl("TestCasesTableControlRepeater"));
    foreach (RepeaterItem repItem in rep.Items)
    {
      TestCasesTableControlRow recControl = (TestCasesTableControlRow)(repItem.FindControl("TestCasesTableControlRow"));
      recCtlList.Add(recControl);
    }

    return (TestCasesTableControlRow[])(recCtlList.ToArray(Type.GetType("velnelio.UI.Controls.TestCasesWebReport.TestCasesTableControlRow")));
  }        
  #endregion
  #region convenience properties

  /// <summary>
  /// Hides the base Page property so page helpers can be called without a cast.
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

}
