/*
 * Shows test result records in a paged, sortable ASP.NET table whose rows can be added, edited,
 * marked for deletion and saved. Event handlers only set state such as PageIndex, DataChanged,
 * ResetData, AddNewRecord or DisplayLastPage, and the PreRender handler then runs LoadData and
 * DataBind inside one database transaction. LoadData counts the records, clamps the page index,
 * and then fetches one page, keeps the rows already shown, or uses an empty list, and always puts
 * unsaved new rows in front. Deletions can be deferred: row ids build up in DeletedRecordIds,
 * which travels in view state, hides rows on bind and is acted on by SaveData. FormatSuggestions
 * builds the shortened text shown for one type-ahead suggestion.
 */
#region "Imports"

using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;
using System.Text.RegularExpressions;

using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Data;


using velnelio.Business;
using velnelio.UI;

#endregion

  
namespace velnelio.UI.Controls.ShowTestResultsTablePage
{
#region "Class BaseTestResultsTableControl"

public class BaseTestResultsTableControl : BaseApplicationTableControl
{
        public BaseTestResultsTableControl()
  {
    // The base handlers are subscribed here, so they run before any handler a derived constructor
    // adds, such as the pagination Init handler.
    this.Init += new EventHandler(Control_Init);
    this.Load += new EventHandler(Control_Load);
    this.PreRender += new EventHandler(Control_PreRender);
  }

        // To customize, override this method in TestResultsTableControl.
  protected virtual void Control_Init(object sender, System.EventArgs e)
  {
    // 1. Setup the sorting events.
    if (InSession(this, "Order_By"))
      this.CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
    else
      this.CurrentSortOrder = new OrderBy(true, true);
    
    // 2. Setup the pagination properties.
    this.PageSize = Convert.ToInt32(GetFromSession(this, "Page_Size", "10"));
    // With nothing in session the page size is 10 and the page index is 0. On a postback,
    // LoadViewState runs after Init and replaces these with the view-state values.
    this.PageIndex = Convert.ToInt32(GetFromSession(this, "Page_Index", "0")); 
  
    // The session values are removed once read, so they apply to a single Init only.
    this.ClearControlsFromSession();
  }
  
        // To customize, override this method in TestResultsTableControl.
  protected virtual void Control_Load(object sender, EventArgs e)
  {
    // Stores the page path under the session key "AppRelatvieVirtualPath", which the search
    // overload of CreateWhereClause reads.
    this.SaveControlsToSession_Ajax();
  }
  
  /// <summary>
  /// Fills DataSource for the next DataBind, choosing among an empty result, the rows already shown
  /// (while new rows are being added) and one page from the table, then adds the pending new rows
  /// through AddNewRecords.
  /// </summary>
  public virtual void LoadData()
  {
    try {
    
    WhereClause wc = CreateWhereClause();
    // A where clause that asks not to run the query gives an empty table that holds only new rows.
    if (wc != null && !wc.RunQuery) {
      // Initialize an empty array of records
      ArrayList alist = new ArrayList(0);
      // ArrayList.ToArray(Type) builds an array of the record type, so the cast to
      // TestResultsRecord[] succeeds even when the list is empty.
      this.DataSource = (TestResultsRecord[])(alist.ToArray(Type.GetType("velnelio.Business.TestResultsRecord")));
      // Add new records via viewstate . Otherewise it will get wiped out with postback.
      this.AddNewRecords();
      return;
    }
    OrderBy orderBy = CreateOrderBy();
  
    // GetPageSize must run before TotalRecords is set, because the TotalRecords setter divides by
    // PageSize.
    GetPageSize();
    this.TotalRecords = BaseTestResultsTable.GetRecordCount(wc);
    // Clamps the index. With no pages or a negative index it goes to 0; on a Last Page request or
    // past the end it goes to the last page. Example: PageIndex 5 with 3 pages becomes 2.
    if (this.TotalPages <= 0 || this.PageIndex < 0)
      this.PageIndex = 0;
    else if (this.DisplayLastPage || this.PageIndex >= this.TotalPages)
      this.PageIndex = this.TotalPages - 1;
    
    if (TotalRecords <= 0) {
      // No records were returned.
    
      // Initialize an empty array of records
      ArrayList alist = new ArrayList(0);
      this.DataSource = (TestResultsRecord[])(alist.ToArray(Type.GetType("velnelio.Business.TestResultsRecord")));
    
    } else if (AddNewRecord > 0) {
      // Get the existing records (including edits) if a new record is being added.
      ArrayList alist = new ArrayList(0);
      // While rows are being added the table is not queried again. Each existing row rebuilds its
      // record with the user's unsaved edits (GetRecord, then GetUIData), so the edits survive.
      // New rows are skipped here because AddNewRecords adds them back.
      foreach (velnelio.UI.Controls.ShowTestResultsTablePage.TestResultsTableControlRow ctl in this.GetRecordControls()) {
        if (!ctl.IsNewRecord) {
      ctl.DataSource = ctl.GetRecord();
      ctl.GetUIData();
       alist.Add(ctl.DataSource);
        }
      }
      this.DataSource = (TestResultsRecord[])(alist.ToArray(Type.GetType("velnelio.Business.TestResultsRecord")));
    }
    else {
      // Fetches only the rows of the current page, sorted by CreateOrderBy.
      this.DataSource = BaseTestResultsTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
    }
    
    // Add new records via viewstate . Otherewise it will get wiped out with postback.
    this.AddNewRecords();
  
    } catch (Exception ex) {
      throw ex;
    }
  }
  
  /// <summary>
  /// Row i of the repeater receives DataSource[i], so the repeater items and the array must stay in
  /// the same order and have the same length. Rows whose ids are in DeletedRecordIds are bound but
  /// hidden.
  /// </summary>
  public override void DataBind()
  {
    base.DataBind();
    // When DataSource is null, only the base binding runs, and the pagination and rows are left as
    // they were.
    if(this.DataSource != null) {
  
    this.BindPaginationControls();
  
    Repeater rep;
        TestResultsTableControlRow ctl;
    
    rep = (Repeater)this.FindControl("TestResultsTableControlRepeater");
    rep.DataSource = this.DataSource;
    rep.DataBind();
    int i = 0;
    foreach (RepeaterItem repItem in rep.Items) {
    
      // Loop through all rows in the table, set its DataSource and call DataBind().
      ctl = (TestResultsTableControlRow)(repItem.FindControl("TestResultsTableControlRow"));
      ctl.DataSource = this.DataSource[i];
      ctl.DataBind();
      ctl.Visible = !this.InDeletedRecordIds(ctl);
      i += 1;
    }
  
    }
  }
  
  /// <summary>
  /// Empty hook; the derived class overrides it to fill the pager.
  /// </summary>
  protected virtual void BindPaginationControls()
  {
    
  }
  
  /// <summary>
  /// Deletes the rows marked for deferred deletion and saves each visible row. Rows hidden for
  /// another reason are neither saved nor deleted.
  /// </summary>
  public virtual void SaveData()
  {
    foreach (TestResultsTableControlRow ctl in this.GetRecordControls())
    {
      // Delete the record if its marked as deleted.
      if (this.InDeletedRecordIds(ctl)) 
        ctl.Delete();
      else if (ctl.Visible)
        ctl.SaveData();
    }
  
    this.DataChanged = true;
    // ResetData makes the next LoadData reload from the table, and it makes AddNewRecords drop
    // unsaved new rows instead of carrying them over.
    this.ResetData = true;
  }
  
  public virtual OrderBy CreateOrderBy()
  {
    
    // The stored sort order is returned as it is, so headers that change CurrentSortOrder change
    // the next query.
    return CurrentSortOrder;
    
  }
  
  /// <summary>
  /// Clears the table's InnerFilter and adds no conditions, so the count and the page cover the
  /// whole table.
  /// </summary>
  public virtual WhereClause CreateWhereClause()
  {
  
    // By default this will clear the filter.
    TestResultsTable.Instance.InnerFilter = null;
    WhereClause wc = new WhereClause();
    return wc;
  }
  
  /// <summary>
  /// Also clears InnerFilter and adds no condition from its search arguments. It reads the path
  /// that Control_Load stored in session.
  /// </summary>
  public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
  {
  
    // By default this will clear the filter.
    TestResultsTable.Instance.InnerFilter = null;
    WhereClause wc = new WhereClause();
    string tmpURL = (string)HttpContext.Current.Session["AppRelatvieVirtualPath"];

    return wc;
  }
  /// <summary>
  /// Builds the display text for resultItem matched against prefixText, at most about columnLength
  /// characters, and adds it to resultList. It returns true only when the text was new to the list.
  /// The modes are the lowercase strings compared below.
  /// </summary>
  public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, System.Collections.ArrayList resultList)
  {
    // This is a case-insensitive position; it is -1 when the prefix does not occur.
    int startIndex = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
    string displayItem = null;
    bool matched = false ;
    bool addFlag = false;

    if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring"))
    {
      if (startIndex != 0)
      {
        // The separator text is inserted into the pattern unescaped, so the caller supplies it as
        // a regex fragment. The match index points at the separator, not at the prefix.
        Regex rgx2 = new Regex( AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
        if (rgx2.IsMatch(resultItem))
        {
          startIndex = rgx2.Match(resultItem).Index;
          matched = true;
        }
        // When the separator is not a space, the start moves back over the word it is joined to.
        // Example: "foo-bar" with prefix "bar" and separator "[-]" gives index 3 from rgx2, and
        // then 0 from rgx3.
        if (startIndex >= 0 && resultItem[startIndex].ToString() != " ")
        {
          Regex rgx3 = new Regex(@"\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
          if (rgx3.IsMatch(resultItem))
          {
            startIndex = rgx3.Match(resultItem).Index;
            matched = true;
          }
        }
      }
    }

    // Only a prefix at the start, a word match, or the "anywhere" mode produces a suggestion;
    // otherwise the result is false.
    if (startIndex == 0 ||  matched || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
    {

      if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
      {
        // In "anywhere" mode the start moves back to the beginning of the word that contains the
        // prefix.
        Regex rgx5 = new Regex(@"\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
        if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
        {
          if (rgx5.IsMatch(resultItem))
          {
            startIndex = rgx5.Match(resultItem).Index;
          }
        }
        // The text from the start onward is kept when it fits. Otherwise it is cut so that the
        // ellipses still fit. Example: 50 characters, start 10, columnLength 20 gives "..." plus
        // 14 characters plus "...", which is 20 characters.
        if ((resultItem.Length - startIndex) <= columnLength)
        {
          if (startIndex == 0)
          {
            displayItem = resultItem;
          }
          else
          {
            displayItem = "..." + resultItem.Substring(startIndex, resultItem.Length - startIndex);
          }
        }
        else
        {
          if (startIndex == 0)
          {
            displayItem = resultItem.Substring(startIndex, columnLength - 3) + "...";
          }
          else
          {
            displayItem = "..." + resultItem.Substring(startIndex, columnLength - 6) + "...";
          }
        }
      }
      else if( StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
      {
        // Tries to put the match near the middle of the window. Example: length 50, start 30,
        // columnLength 20 shows "..." plus characters 20 to 39 plus "...". With start 45, the last
        // 20 characters are shown after "...".
        int allowedStringLength = columnLength / 2;
        if (resultItem.Length <= columnLength)
        {
          displayItem = resultItem;
        }
        else
        {
          if (startIndex + prefixText.Length == columnLength)
          {
            displayItem = resultItem.Substring(0, columnLength) + "...";
          }
          else
            if (resultItem.Length - startIndex < (columnLength - allowedStringLength))
          {
            displayItem = "..." + resultItem.Substring(resultItem.Length - columnLength);
          }
          else
          {
            if (startIndex <= allowedStringLength)
            {
              displayItem =  resultItem.Substring(0, columnLength) + "...";
            }
            else
            {
              displayItem = "..." + resultItem.Substring(startIndex - allowedStringLength, columnLength) + "...";
            }
          }
        }
      }
      else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
      {
        // Moves the start to the first whitespace after the match start, which is the end of the
        // word, or to the end of the string. Example: "alpha beta gamma" with start 6 becomes 10
        // and shows "alpha beta...".
        Regex endMatch = new Regex(@"\s", RegexOptions.IgnoreCase);
        if (endMatch.IsMatch(resultItem, startIndex + 1))
          startIndex = endMatch.Match(resultItem, startIndex + 1).Index;
        else
          startIndex = resultItem.Length;

        if (startIndex > resultItem.Length)
          startIndex = resultItem.Length;

        if (startIndex <= columnLength)
        {

          if (startIndex == resultItem.Length)
          {
            displayItem = resultItem.Substring(0, startIndex);
          }
          else
          {
            displayItem = resultItem.Substring(0, startIndex) + "...";
          }
        }
        else
        {
          // When the word ends past columnLength, the window ends at the word's end, and the
          // leading part is replaced by "...".
          if (startIndex == resultItem.Length)
          {
            displayItem = "..." + resultItem.Substring((startIndex - (columnLength - 3)), columnLength - 3);
          }
          else
          {
            displayItem = "..." + resultItem.Substring((startIndex - (columnLength - 6)), columnLength - 6) + "...";
          }
        }
      }

      // Finds the match inside the shortened text, so that line breaks can be cut relative to it;
      // it falls back to 0.
      int indexItem = displayItem.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
      if (indexItem < 0) indexItem = 0;
      Regex rgxNewLine = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase);
      int  startNewLine = -1;
      if (rgxNewLine.IsMatch(displayItem, indexItem))
      {
        startNewLine = rgxNewLine.Match(displayItem, indexItem).Index;
      }


      // Cuts at the first line break after the match and keeps a trailing "..." if there was one.
      if (startNewLine > -1)
      {
        if (displayItem.EndsWith("..."))
        {
          displayItem = displayItem.Substring(0, startNewLine) + "...";
        }
        else
        {
          displayItem = displayItem.Substring(0, startNewLine);
        }
      }


      // Searching right to left from the match finds the last line break before it. The text up to
      // and including that break is dropped. The break's length is 2 for "\r\n" and 1 for "\n".
      Regex rgxReverseNewLine = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
      int startReverseNewLine = -1;
      if (rgxReverseNewLine.IsMatch(displayItem, indexItem))
      {
        startReverseNewLine = rgxReverseNewLine.Match(displayItem, indexItem).Index;
      }
      if (startReverseNewLine > -1)
      {
        if (displayItem.StartsWith("..."))
        {
           displayItem = "..." + displayItem.Substring(startReverseNewLine + (rgxReverseNewLine.Match(displayItem, indexItem).Length));
        }
        else
        {
           displayItem = displayItem.Substring(startReverseNewLine + (rgxReverseNewLine.Match(displayItem, indexItem).Length));
        }
      }


      // Duplicates are not added a second time, so equal texts from different records appear once.
      if (displayItem != null && !resultList.Contains(displayItem))
      {
        resultList.Add(displayItem);
        addFlag = true;
      }
    }
    return addFlag;

  }

        // To customize, override this method in TestResultsTableControl.
  protected virtual void GetPageSize()
  {
    // For Ajax functionality, the list uses this function to get the page size. 
  }
  
  /// <summary>
  /// Puts unsaved new rows in front of DataSource. Unless ResetData is set, each visible new row in
  /// the repeater becomes a fresh record, holding its TestResult text when it is not empty; hidden
  /// new rows are dropped. AddNewRecord blank records then go on top. Example: two carried rows and
  /// AddNewRecord 1 give [blank, row1, row2, page records...].
  /// </summary>
  protected virtual void AddNewRecords()
  {
    ArrayList newRecordList = new ArrayList();
    
    // The reason we check which records are new is because a manual insert may have occured
    if (!this.ResetData)
    {

    Repeater rep = (Repeater)this.FindControl("TestResultsTableControlRepeater");
    foreach (RepeaterItem repItem in rep.Items)
    {
        TestResultsTableControlRow tmpCtl = (TestResultsTableControlRow)(repItem.FindControl("TestResultsTableControlRow"));
      if (tmpCtl.Visible && tmpCtl.IsNewRecord)
      {
        TestResultsRecord rec = new TestResultsRecord();
        if (tmpCtl.TestResult.Text != "") {
          rec.Parse(tmpCtl.TestResult.Text, BaseTestResultsTable.TestResult);
        }
        newRecordList.Add(rec);
      }
    }
    }
  
    // Add any new record to the list.
    for (int i = 1; i <= this.AddNewRecord; i++)
    {
      // Inserting at 0 each time puts every blank record above the carried-over new rows.
      newRecordList.Insert(0, new TestResultsRecord()); 
    }
    // The counter is reset so that a later reload in the same request does not add the blanks
    // again.
    this.AddNewRecord = 0;
    
    // Finally , Add any new records to the DataSource.
    if (newRecordList.Count > 0)
    {
      // LoadData sets DataSource on every path before calling this, so the copy starts from the
      // current records.
      ArrayList finalList = new ArrayList(this.DataSource);
      finalList.InsertRange(0, newRecordList);
  
      this.DataSource = (TestResultsRecord[])(finalList.ToArray(Type.GetType("velnelio.Business.TestResultsRecord")));
    }
    
  }
  
  /// <summary>
  /// Marks a row for deferred deletion. New rows have no stored record and are skipped. Ids are
  /// bracketed and joined with commas, for example "[5],[9]".
  /// </summary>
  public void AddToDeletedRecordIds(velnelio.UI.Controls.ShowTestResultsTablePage.TestResultsTableControlRow rec)
  {
    if (rec.IsNewRecord) { 
      return;
    }

    if (this.DeletedRecordIds != null && this.DeletedRecordIds.Length > 0) {
      this.DeletedRecordIds += ",";
    }
    this.DeletedRecordIds += "[" + rec.RecordUniqueId + "]";
  }
  
  private bool InDeletedRecordIds(velnelio.UI.Controls.ShowTestResultsTablePage.TestResultsTableControlRow rec)
  {
    if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0)
      return false;
    
    // The brackets make the substring test match whole ids only: "[1]" is not found in "[11]".
    return (this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
  }
  /// <summary>
  /// Kept across postbacks in view state and also written to session by SaveControlsToSession.
  /// </summary>
  private string _DeletedRecordIds;
  public string DeletedRecordIds
  {
    get {
      return _DeletedRecordIds;
    }
    set {
      _DeletedRecordIds = value;
    }
  }
  
  /// <summary>
  /// Rows per page; 0 leaves TotalPages unchanged when TotalRecords is set.
  /// </summary>
  private int _PageSize;
  public int PageSize
  {
    get {
      return this._PageSize;
    }
    set {
      this._PageSize = value; 
    }
  }
  
  /// <summary>
  /// This is a zero-based page number. Handlers may push it out of range; LoadData clamps it.
  /// </summary>
  private int _PageIndex;
  public int PageIndex
  {
    get {
      return this._PageIndex;
    }
    set {
      this._PageIndex = value; 
    }
  }
  
  private int _TotalRecords;
  public int TotalRecords
  {
    get {
      return this._TotalRecords;
    }
    set {
      // TotalPages is the ceiling of records divided by page size. Example: 23 records with page
      // size 10 gives 3 pages. It is not recomputed if PageSize changes later.
      if (this.PageSize > 0)
        this.TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(this.PageSize)));
      
      this._TotalRecords = value;
    }
  }
  
  private int _TotalPages;
  public int TotalPages
  {
    get {
      return this._TotalPages;
    }
    set {
      this._TotalPages = value; 
    }
  }
  
  /// <summary>
  /// Set by the Last Page handler; LoadData then goes to the last page once it knows TotalPages.
  /// </summary>
  private bool _DisplayLastPage;
  public bool DisplayLastPage
  {
    get {
      return this._DisplayLastPage;
    }
    set {
      this._DisplayLastPage = value; 
    }
  }
  
  /// <summary>
  /// Reloads and rebinds only when no error has been flagged and the page was refreshed or a
  /// handler asked for it. Any exception is shown as a script alert instead of being thrown, and
  /// the transaction is ended in every case.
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
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally {
      DbUtils.EndTransaction();
    }
  }
  
  /// <summary>
  /// Set by handlers and SaveData to ask PreRender to reload the data.
  /// </summary>
  private bool _DataChanged = false;
  public bool DataChanged
  {
    get {
      return this._DataChanged;
    }
    set {
      this._DataChanged = value;
    }
  }
  
  /// <summary>
  /// Besides triggering a reload, this stops AddNewRecords from carrying over unsaved new rows.
  /// </summary>
  private bool _ResetData = false;
  public bool ResetData
  {
    get {
      return this._ResetData;
    }
    set {
      this._ResetData = value;
    }
  }
  /// <summary>
  /// Number of blank rows to add on the next load; AddNewRecords sets it back to 0.
  /// </summary>
  private int _AddNewRecord = 0;
  public int AddNewRecord
  {
    get {
      return this._AddNewRecord;
    }
    set {
      this._AddNewRecord = value;
    }
  }
  /// <summary>
  /// Set during Init from session and again in LoadViewState; otherwise a new OrderBy(true, true).
  /// </summary>
  private OrderBy _CurrentSortOrder = null;
  public OrderBy CurrentSortOrder
  {
    get {
      return this._CurrentSortOrder;
    }
    set {
      this._CurrentSortOrder = value;
    }
  }
  /// <summary>
  /// The records bound to the repeater; element i belongs to repeater item i.
  /// </summary>
  private TestResultsRecord[] _DataSource = null;
  public  TestResultsRecord[] DataSource
  {
      get {
        return this._DataSource;
      }
      set {
        this._DataSource = value;
      }
  }
  
  #region "Helper Properties"
  
  /// <summary>
  /// Each helper property searches the control tree on every access; nothing is cached.
  /// </summary>
  public Literal TestResultLabel1
  {
    get {
      return ((Literal)(MiscUtils.FindControlRecursively(this, "TestResultLabel1")));
    }
  }
  
  public Literal TestResultsTitle
  {
    get {
      return ((Literal)(MiscUtils.FindControlRecursively(this, "TestResultsTitle")));
    }
  }
  
  public CheckBox TestResultsToggleAll
  {
    get {
      return ((CheckBox)(MiscUtils.FindControlRecursively(this, "TestResultsToggleAll")));
    }
  }
  
  public Label TestResultsTotalItems
  {
    get {
      return ((Label)(MiscUtils.FindControlRecursively(this, "TestResultsTotalItems")));
    }
  }
  
  #endregion
  
  #region "Methods for generation a control's events"

  /// <summary>
  /// Acts only when the URL has parameters for this control, using the first selected row. A URL
  /// containing "{" with no row selected raises the "Err:NoRecSelected" message; otherwise the
  /// overload receives the record, or null.
  /// </summary>
  public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
  {
    bool needToProcess = AreAnyUrlParametersForMe(url, arg);
    if (needToProcess) {
      TestResultsTableControlRow recCtl = this.GetSelectedRecordControl();
      if (recCtl == null && url.IndexOf("{") >= 0)
      {
        throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "velnelio"));
      }
  
      TestResultsRecord rec = null;
      if (recCtl != null)
      {
        rec = recCtl.GetRecord();
      }
      return ModifyRedirectUrl(url, arg, rec, bEncrypt);
    }
    return url;
  }

  #endregion
  
  
  
  /// <summary>
  /// Counts every row, hidden ones included, and returns the position of the first checked row, or
  /// -1 when none is checked.
  /// </summary>
  public int GetSelectedRecordIndex()
  {
    int counter = 0;
    foreach (TestResultsTableControlRow recCtl in GetRecordControls())
    {
      if (recCtl.TestResultsRecordRowSelection.Checked) 
      {
        return counter;
      }
      counter += 1;
    }
    return -1;
  }  
  
  /// <summary>
  /// Returns the first checked row in repeater order, or null.
  /// </summary>
  public TestResultsTableControlRow GetSelectedRecordControl()
  {
    TestResultsTableControlRow[] selectedList = this.GetSelectedRecordControls();
    if (selectedList.Length == 0) 
      return null;
    else
      return selectedList[0];
  }

  public TestResultsTableControlRow[] GetSelectedRecordControls()
  {
    
    // The 25 is only the starting capacity; any number of rows can be selected.
    ArrayList selectedList = new ArrayList(25);
    foreach (TestResultsTableControlRow recControl in GetRecordControls())
    {
      if (recControl.TestResultsRecordRowSelection.Checked)
      {
        selectedList.Add(recControl);
      }
    }
    return (TestResultsTableControlRow[])(selectedList.ToArray(Type.GetType("velnelio.UI.Controls.ShowTestResultsTablePage.TestResultsTableControlRow")));
  }
  
  /// <summary>
  /// Throws when nothing is selected. Deferred mode hides each row and records its id until
  /// SaveData, and unchecks it so it is not selected again. Otherwise each row is deleted at once
  /// and a full reload is requested.
  /// </summary>
  public virtual void DeleteSelectedRecords(bool deferDeletion)
  {
    TestResultsTableControlRow[] recList = this.GetSelectedRecordControls();
    if (recList.Length == 0) {
      throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "velnelio"));
    }
    
    foreach (TestResultsTableControlRow recCtl in recList)
    {
      if (deferDeletion) 
      {
        if (!recCtl.IsNewRecord) {
          this.AddToDeletedRecordIds(recCtl);
        }
        recCtl.Visible = false;
        
        recCtl.TestResultsRecordRowSelection.Checked = false;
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
  /// Returns every row control in repeater order, including hidden and new rows.
  /// </summary>
  public TestResultsTableControlRow[]  GetRecordControls()
  {
    ArrayList recList = new ArrayList();
    Repeater rep = (Repeater)this.FindControl("TestResultsTableControlRepeater");
  
    foreach (RepeaterItem repItem in rep.Items)
    {
      TestResultsTableControlRow recControl = (TestResultsTableControlRow)repItem.FindControl("TestResultsTableControlRow");
      recList.Add(recControl);
    }
  
    return (TestResultsTableControlRow[])recList.ToArray(Type.GetType("velnelio.UI.Controls.ShowTestResultsTablePage.TestResultsTableControlRow"));
  }

  /// <summary>
  /// Narrows the hosting page so that members such as ErrorOnPage and GetResourceValue can be used;
  /// any other page type fails the cast.
  /// </summary>
  public new BaseApplicationPage Page
  {
    get {
      return ((BaseApplicationPage)base.Page);
    }
  }
  
  #region "Sorting methods"
  
  /// <summary>
  /// Writes the sort order, paging and deferred deletions to session. Control_Init reads the sort
  /// and paging back once and then clears them.
  /// </summary>
  protected override void SaveControlsToSession()
  {
    // Call the base class
    base.SaveControlsToSession();
  
    // Save filter controls to values to session.
    
    if (this.CurrentSortOrder != null)
      this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
  
    this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
    this.SaveToSession(this, "Page_Size", this.PageSize.ToString());
  
    this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
  }
  
  protected void SaveControlsToSession_Ajax()
  {
    HttpContext.Current.Session["AppRelatvieVirtualPath"] = this.Page.AppRelativeVirtualPath;

  }

  /// <summary>
  /// Removes the same keys that SaveControlsToSession writes.
  /// </summary>
  protected override void ClearControlsFromSession()
  {
    // Call the base class
    base.ClearControlsFromSession();
    
    // Clear filter controls values from session.
    this.RemoveFromSession(this, "Order_By");
    this.RemoveFromSession(this, "Page_Index");
    this.RemoveFromSession(this, "Page_Size");
  
    this.RemoveFromSession(this, "DeletedRecordIds");
  }
  
  /// <summary>
  /// On a postback this runs after Init, so view-state values replace those read from session.
  /// Paging is replaced only when it is present; the sort order falls back to the default.
  /// </summary>
  protected override void LoadViewState(object savedState)
  {
    base.LoadViewState(savedState);
    string orderByStr = (string)ViewState["TestResultsTableControl_OrderBy"];

    if (orderByStr != null && orderByStr.Length > 0)
      this.CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(orderByStr);
    else
      this.CurrentSortOrder = new OrderBy(true, true);
    
    if (ViewState["Page_Index"] != null)
      this.PageIndex = (int)ViewState["Page_Index"];
    if (ViewState["Page_Size"] != null)
      this.PageSize = (int)ViewState["Page_Size"];

    this.DeletedRecordIds = (string)this.ViewState["DeletedRecordIds"];
  }

  /// <summary>
  /// The values are written before the base call so that they are part of the state it saves.
  /// </summary>
  protected override object SaveViewState()
  {
    if (this.CurrentSortOrder != null) {
      this.ViewState["TestResultsTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
    }
    ViewState["Page_Index"] = this.PageIndex;
      ViewState["Page_Size"] = this.PageSize;

    this.ViewState["DeletedRecordIds"] = this.DeletedRecordIds;
    return (base.SaveViewState());
  }
  
  #endregion

}

#endregion
  

  


#region "Class TestResultsTableControl"

/// <summary>
/// Adds the pager wiring on top of the base table logic: each button changes the paging state and
/// sets DataChanged so that PreRender reloads.
/// </summary>
public class TestResultsTableControl : BaseTestResultsTableControl
{
        // The BaseTestResultsTableControl implements code for a ASP.NET user control that
        // participates in handling events to display a table.
        // Write your modifications in this class.

        public TestResultsTableControl()
        {
            // Added after the base constructor's handlers, so this runs after Control_Init.
            this.Init += new System.EventHandler(this.TestResultsPagination_Init);
        }

        // Registers the handlers of the TestResultsPagination's buttons.
        protected virtual void TestResultsPagination_Init(object sender, System.EventArgs e)
        {
            // The pager is looked up by id, so a control named "TestResultsPagination" must be
            // present when Init runs.
            this.TestResultsPagination.FirstPage.Click += new System.Web.UI.ImageClickEventHandler(this.TestResultsPagination_FirstPage_Click);
            this.TestResultsPagination.LastPage.Click += new System.Web.UI.ImageClickEventHandler(this.TestResultsPagination_LastPage_Click);
            this.TestResultsPagination.NextPage.Click += new System.Web.UI.ImageClickEventHandler(this.TestResultsPagination_NextPage_Click);
            this.TestResultsPagination.PageSizeButton.Click += new System.EventHandler(this.TestResultsPagination_PageSizeButton_Click);
            this.TestResultsPagination.PreviousPage.Click += new System.Web.UI.ImageClickEventHandler(this.TestResultsPagination_PreviousPage_Click);
        }

        protected override void BindPaginationControls()
        {
            // Set the pagination controls; with no pages, Last and Next are off and the page shows 0.
            this.TestResultsPagination.FirstPage.Enabled = ! (this.PageIndex == 0);
            this.TestResultsPagination.LastPage.Enabled = this.TotalPages > 0 && ! (this.PageIndex == this.TotalPages - 1);
            this.TestResultsPagination.NextPage.Enabled = this.TotalPages > 0 && ! (this.PageIndex == this.TotalPages - 1);
            this.TestResultsPagination.PreviousPage.Enabled = ! (this.PageIndex == 0);
            // Example: with 3 pages and PageIndex 2, Next and Last are disabled and "3" is shown.
            this.TestResultsPagination.CurrentPage.Text = this.TotalPages > 0 ? (this.PageIndex + 1).ToString() : "0";
            this.TestResultsPagination.PageSize.Text = this.PageSize.ToString();
            this.TestResultsPagination.TotalItems.Text = this.TotalRecords.ToString();
            this.TestResultsPagination.TotalPages.Text = this.TotalPages.ToString();
        }

        // Handler for the TestResultsPagination's First Page event.
        public virtual void TestResultsPagination_FirstPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            // Goes to page index 0 and asks for a reload.
            this.PageIndex = 0;
            this.DataChanged = true;
        }

        // Handler for the TestResultsPagination's Last Page event: LoadData goes to the last page once it knows TotalPages.
        public virtual void TestResultsPagination_LastPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            this.DisplayLastPage = true;
            this.DataChanged = true;
        }

        // Handler for the TestResultsPagination's Next Page event; LoadData clamps an index past the end.
        public virtual void TestResultsPagination_NextPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            // Example: PageIndex 2 with 3 pages becomes 3, and LoadData brings it back to 2.
            this.PageIndex += 1;
            this.DataChanged = true;
        }

        // Handler for the TestResultsPagination's PageSizeButton event: takes the typed page size and page number.
        public virtual void TestResultsPagination_PageSizeButton_Click(object sender, System.EventArgs args)
        {
            try {
                this.DataChanged = true;
                // Both values come from the pager's text boxes. Non-numeric text throws, and the
                // catch sets ErrorOnPage, which stops the PreRender reload.
                this.PageSize = System.Convert.ToInt32(this.TestResultsPagination.PageSize.Text);
                // The typed page number starts at 1, so "3" becomes index 2.
                this.PageIndex = System.Convert.ToInt32(this.TestResultsPagination.CurrentPage.Text) - 1;
            }
            catch (System.Exception ex) {
                this.Page.ErrorOnPage = true;
                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }

        // Handler for the TestResultsPagination's Previous Page event.
        public virtual void TestResultsPagination_PreviousPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            // On the first page this does nothing and no reload is requested.
            if (this.PageIndex > 0) {
                this.PageIndex -= 1;
                this.DataChanged = true;
            }
        }

        /// <summary>
        /// Looked up again on every access.
        /// </summary>
        public velnelio.UI.IPagination TestResultsPagination
        {
            get {
                return (velnelio.UI.IPagination)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "TestResultsPagination"));
            }
        }

}

#endregion


}
