namespace velnelio.UI.Controls.BugsSummaryWebReport
{
  using System;
  using System.Web;
  using System.Web.UI.WebControls;
  using BaseClasses.Data;
  using BaseClasses.Utils;
  using velnelio.Business;

	
// 
/// <summary>
///  The BaseBugsSummaryTableControl class is the "Controller" part of the BugsSummaryTableControl control.
///	 It implements the basic functionality of the Controller part and is inherited from the
///	 BugsSummaryTableControl control where the control specific code is written.
///
/// The BugsSummaryTableControl control is used to display the content of a database table
/// called Bugs_Summary_WebReport and allow the users to modify and delete existing, as well as add
/// new records. Since the usual web database page will consist
/// of more than one record, the Repeater control is used
/// to create the list of records, i.e. an instance of the
/// BugsSummaryTableControlRow user control for each record.
///
/// Rather than inheriting from the BugsSummaryTableControlRow user control the
/// BugsSummaryTableControlRecord class is used for that purpose. Both the "Record"
/// and the "Row" class are inherited from the BaseBugsSummaryTableControlRecord
/// class which implements the record functionality such as the Delete and SaveData methods.
/// </summary>
  public class BaseBugsSummaryTableControl : BaseApplicationTableControl
  {
        public BaseBugsSummaryTableControl() {
      this.Init += new EventHandler(Control_Init);
      this.Load += new EventHandler(Control_Load);
      this.PreRender += new EventHandler(Control_PreRender);
    }

    /// <summary>
    /// Values saved to the session are read once here and then removed, so they apply only to the
    /// next request. The defaults are 500 rows per page and page 0.
    /// </summary>
    protected virtual void Control_Init(object sender, System.EventArgs e) {
      // restore the sort order stored in the session between posts
      if (InSession(this, "Order_By")) {
        this.CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
      } else {
        this.CurrentSortOrder = new OrderBy(true,true);
      }

      this.PageSize = Convert.ToInt32(GetFromSession(this, "Page_Size", "500"));
      this.PageIndex = Convert.ToInt32(GetFromSession(this, "Page_Index", "0"));
      ClearControlsFromSession();
    }

    protected virtual void Control_Load(object sender, System.EventArgs e)
    {
		SaveControlsToSession_Ajax();
    }

    public virtual void LoadData() {
      try {
        WhereClause wc = CreateWhereClause();
        // When the filter says not to query, only blank rows the user asked for are shown.
        if (wc != null && ! wc.RunQuery) {
          // initialize the DataSource with an empty array and return;
          System.Collections.ArrayList recArrayList = new System.Collections.ArrayList(0);
          // Type.GetType with a name that is not assembly-qualified searches only the calling
          // assembly and mscorlib, so this type must live in this assembly.
          DataSource = (BugsSummaryRecord[])(recArrayList.ToArray(Type.GetType("velnelio.Business.BugsSummaryRecord")));
          AddNewRecords();
          return;
        }

        OrderBy orderBy = CreateOrderBy();
        // Must run before TotalRecords is set, because that setter computes TotalPages from
        // PageSize.
        GetPageSize();
        TotalRecords = BaseBugsSummaryTable.GetRecordCount(wc);
        // The page index is clamped into range. For example, 1203 records at 500 per page give 3
        // pages, so a stored PageIndex of 5 becomes 2. With no pages or a negative index, it
        // becomes 0.
        if (this.TotalPages <= 0 || PageIndex < 0)
        {
          this.PageIndex=0;
        } else if (this.DisplayLastPage || this.PageIndex >= this.TotalPages) {
          this.PageIndex = this.TotalPages - 1;
        }

        if(TotalRecords <= 0) {
          // no records were found for this search condition, so create a
          // blank datasource to make sure that no record appear
          System.Collections.ArrayList recArrayList = new System.Collections.ArrayList(0);
          DataSource = (BugsSummaryRecord[])(recArrayList.ToArray(Type.GetType("velnelio.Business.BugsSummaryRecord")));
        } else if(AddNewRecord > 0) {
          // Get the blank records from the repeater. Then fill out the data
          // for records that have values in the DescriptiveField or have changed from the DataSource.
          System.Collections.ArrayList recArrayList = new System.Collections.ArrayList(0);
          BugsSummaryTableControlRow[] rowList = this.GetRecordControls();

          // Copy existing records
          foreach(BugsSummaryTableControlRow rowControl in rowList) {
            if (! rowControl.IsNewRecord) {
              // The stored record is loaded first, then the values in the row's controls are
              // applied on top of it.
              rowControl.DataSource = rowControl.GetRecord();
              rowControl.GetUIData();
              recArrayList.Add(rowControl.DataSource);
            }
          }
          DataSource = (BugsSummaryRecord[])(recArrayList.ToArray(Type.GetType("velnelio.Business.BugsSummaryRecord")));
        } else {
          DataSource = (BugsSummaryRecord[])(BaseBugsSummaryTable.GetRecords(wc, orderBy, PageIndex, PageSize));
        }

        AddNewRecords();
      } catch (Exception ex) {
        throw ex;
      }
    }

    public override void DataBind() {
      base.DataBind();

      // If the page request is not a post back from this control then
      // see if we should be loading values from the database for the DataSource.
      // If there is no record in the database then do not bother iterating thru the subcontrols.

      if(this.DataSource == null) {
        return;
      }
      // Runs before the repeater binds, so the rows can use the foreign-key values collected for
      // these columns.
      PreFetchForeignKeyValues();

      this.BindPaginationControls();


      Repeater rep = (Repeater)this.FindControl("BugsSummaryTableControlRepeater");
      rep.DataSource = this.DataSource;
      rep.DataBind();

      int index = 0;
      foreach(RepeaterItem item in rep.Items) {
        // Loop thru all rows in the table, set its DataSource and call DataBind().
        BugsSummaryTableControlRow recControl = (BugsSummaryTableControlRow)(item.FindControl("BugsSummaryTableControlRow"));
        // Repeater items are created in DataSource order, so the same index links each row to its
        // record.
        recControl.DataSource = this.DataSource[index];
        recControl.DataBind();
        // Rows marked for deferred deletion stay bound but hidden until SaveData deletes them.
        recControl.Visible = !this.InDeletedRecordIds(recControl);
        index += 1;
      }
    }

		
    public void PreFetchForeignKeyValues() {
      if(this.DataSource == null) {
        return;
      }
      this.Page.PregetDfkaRecords(BaseBugsSummaryTable.Assigned, this.DataSource);
      this.Page.PregetDfkaRecords(BaseBugsSummaryTable.FixedBy, this.DataSource);
      this.Page.PregetDfkaRecords(BaseBugsSummaryTable.PriorityID, this.DataSource);
      this.Page.PregetDfkaRecords(BaseBugsSummaryTable.StatusID, this.DataSource);
      this.Page.PregetDfkaRecords(BaseBugsSummaryTable.TaskID, this.DataSource);
      this.Page.PregetDfkaRecords(BaseBugsSummaryTable.TestCaseID, this.DataSource);
      this.Page.PregetDfkaRecords(BaseBugsSummaryTable.UserId0, this.DataSource);
    }
    
    //Bind controls that are not part of repeater
    protected virtual void BindPaginationControls() {

    }

    // Save data
    public virtual void SaveData() {
      foreach(BugsSummaryTableControlRow recCtl in this.GetRecordControls()) {
        // Hidden rows that are not marked for deletion are neither saved nor deleted.
        if(this.InDeletedRecordIds(recCtl)) {
          recCtl.Delete();
        } else if(recCtl.Visible) {
          recCtl.SaveData();
        }
      }
      // Both flags make PreRender reload from the database, so the table shows the saved state.
      this.DataChanged = true;
      this.ResetData = true;
    }

    public virtual OrderBy CreateOrderBy() {
      return CurrentSortOrder;
    }
    
    public virtual WhereClause CreateWhereClause() {
      velnelio.Business.BugsSummaryTable.Instance.InnerFilter = null;
      WhereClause wc = new WhereClause();
      return wc;
    }

    //Generated function that will be called in case of autocomplete dropdowns
    public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators) {
      velnelio.Business.BugsSummaryTable.Instance.InnerFilter = null;
      WhereClause wc = new WhereClause();

      // This key must match the one written in SaveControlsToSession_Ajax exactly.
      string AppRelativeVirtualPath = (string)HttpContext.Current.Session["AppRelatvieVirtualPath"];

      return wc;
    }

    //Function for custom autocomplete
    public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, System.Collections.ArrayList resultList)
    {

      int index = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
      string finalItem = null;
      bool sepMatched = false;
      bool resultAdd = false;

      if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && index != 0)
      {
        // This branch is reached only when the prefix is not at position 0. The separators string
        // is used as a regex fragment, so a match gives the index of the separator that comes
        // before the prefix.
        System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        if (regex.IsMatch(resultItem))
        {
          index = regex.Match(resultItem).Index;
          sepMatched = true;
        }
        // When the separator match does not start on a space, the start moves back over the
        // non-space run before the separator. The displayed text then begins at the start of that
        // word.
        if (index >= 0 && resultItem[index].ToString() != " ")
        {
          regex = new System.Text.RegularExpressions.Regex(@"\S*" + AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
          if (regex.IsMatch(resultItem))
          {
            index = regex.Match(resultItem).Index;
            sepMatched = true;
          }
        }
      }
      if (index == 0 || sepMatched || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
      {
        if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
        {
          System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"\S*" + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);

          if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && regex.IsMatch(resultItem))
          {
            index = regex.Match(resultItem).Index;
            sepMatched = true;
          }

          // The result is cut to columnLength characters, counting the "..." markers. For example,
          // with columnLength 10 and a 25-character item, index 0 gives 7 characters plus "...",
          // and index 4 gives "..." plus 4 characters plus "...". columnLength must be at least 6,
          // or Substring gets a negative length.
          if ((resultItem.Length - index) <= columnLength)
          {
            if (index == 0)
            {
              finalItem = resultItem;
            }
            else
            {
              finalItem = "..." + resultItem.Substring(index, resultItem.Length - index);
            }
          }
          else
            if (index == 0)
          {
            finalItem = resultItem.Substring(index, (columnLength - 3)) + "...";
          }
          else
          {
            finalItem = "..." + resultItem.Substring(index, (columnLength - 6)) + "...";
          }
        }
        else
          if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
        {
          // The match is kept near the middle of the window. With columnLength 10, middleColWidth
          // is 5, so an index of 12 in a 40-character item shows "..." plus characters 7 to 16
          // plus "...".
          int middleColWidth = columnLength / 2;
          if (resultItem.Length <= columnLength)
          {
            finalItem = resultItem;
          }
          else if (index + prefixText.Length == columnLength)
          {
            finalItem = resultItem.Substring(0, columnLength) + "...";
          }
          else if (resultItem.Length - index < (columnLength - middleColWidth))
          {
            finalItem = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
          }
          else if (index <= middleColWidth)
          {
            finalItem = resultItem.Substring(0, columnLength) + "...";
          }
          else
          {
            finalItem = "..." + resultItem.Substring(index - middleColWidth, columnLength) + "...";
          }
        }
        else
          if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
        {
          // The shown text ends at the first whitespace after the match start. If there is none,
          // it ends at the end of the item. The text before that point is then cut to fit
          // columnLength.
          System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"\s", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
          if (regex.IsMatch(resultItem, index + 1))
          {
            index = regex.Match(resultItem, index + 1).Index; //take index of space
          }
          else
          {
            index = resultItem.Length;
          }

          if (index > resultItem.Length)
            index = resultItem.Length;

          if (index <= columnLength)
          {
            if (index == resultItem.Length)
            {
              finalItem = resultItem.Substring(0, index);
            }
            else
            {
              finalItem = resultItem.Substring(0, index) + "...";
            }
          }
          else
            if (index == resultItem.Length)
          {
            finalItem = "..." + resultItem.Substring(index - (columnLength - 3), (columnLength - 3));
          }
          else
          {
            finalItem = "..." + resultItem.Substring(index - (columnLength - 6), (columnLength - 6)) + "...";
          }
        }

        int startindex = finalItem.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
        if (startindex < 0) startindex = 0;


        // A suggestion must be a single line. The text is cut at the first line break after the
        // prefix, and "..." is kept if it was already there.
        System.Text.RegularExpressions.Regex newLine = new System.Text.RegularExpressions.Regex(@"(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        int newlineStartindex = -1;
        if (newLine.IsMatch(finalItem, startindex))
        {
          newlineStartindex = newLine.Match(finalItem, startindex).Index; //take index of \n
        }
        if (newlineStartindex > -1)
        {
          if (finalItem.EndsWith("..."))
          {
            finalItem = finalItem.Substring(0, newlineStartindex) + "...";
          }
          else
          {
            finalItem = finalItem.Substring(0, newlineStartindex);
          }
        }

        // RightToLeft searches backwards from startindex, so this finds the last line break before
        // the prefix. Everything up to and including it is dropped. The match length is 2 for
        // "\r\n" and 1 for "\n".
        System.Text.RegularExpressions.Regex newLineEnd = new System.Text.RegularExpressions.Regex(@"(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.RightToLeft);
        int newlineEndindex = -1;
        if (newLineEnd.IsMatch(finalItem, startindex))
        {
          newlineEndindex = newLineEnd.Match(finalItem, startindex).Index; //take index of \n
        }
        if (newlineEndindex > -1)
        {
          if (finalItem.StartsWith("..."))
          {
            finalItem = "..." + finalItem.Substring(newlineEndindex + newLineEnd.Match(finalItem, startindex).Length);
          }
          else
          {
            finalItem = finalItem.Substring(newlineEndindex + newLineEnd.Match(finalItem, startindex).Length);
          }
        }


        // Duplicates are skipped, so two items that shorten to the same text give one suggestion.
        // The method returns true only when it adds an entry.
        if (finalItem != null && !resultList.Contains(finalItem))
        {
          resultList.Add(finalItem);
          resultAdd = true;
        }
      }
    
      return resultAdd;
    }
    
    protected virtual void GetPageSize() {
      
    }

    /// <summary>
    /// Typed values in new rows must be read from the repeater here, before the new DataSource
    /// replaces it, or they would be lost on rebind.
    /// </summary>
    protected virtual void AddNewRecords() {
      // When new records are added to the table (AddNewRecord > 0) then when the DataSource is
      // populated, all existing records should be read from the table first.
      // Then the AddNewRecord blank records are to be added to the first
      // rows of DataSource, thus pushing the existing records further down.
      // This way new data blanks are shown first. Hence when the record controls
      // are iterated the data blanks will be bound to the first few rows and
      // rows towards the end will get populated with existing records.

      System.Collections.ArrayList recArrayList = new System.Collections.ArrayList();

      // After a save, ResetData is true and unsaved new rows are dropped instead of carried over.
      if (!this.ResetData) {
        // Get the blank records from the repeater. Then fill out the data
        // for records that have values in the DescriptiveField or have changed from the DataSource.
        Repeater rep = (Repeater)this.FindControl("BugsSummaryTableControlRepeater");

        foreach(RepeaterItem item in rep.Items) {
          // Loop thru all rows in the table, set its DataSource and call DataBind().
          BugsSummaryTableControlRow recControl = (BugsSummaryTableControlRow)(item.FindControl("BugsSummaryTableControlRow"));
          if (recControl.Visible && recControl.IsNewRecord) {
            velnelio.Business.BugsSummaryRecord rec = new velnelio.Business.BugsSummaryRecord();


            // Empty boxes are skipped, so Parse only ever sees text the user entered and the field
            // keeps its default otherwise.
            if (recControl.Assigned.Text != "") {
              rec.Parse(recControl.Assigned.Text, BaseBugsSummaryTable.Assigned);
            }
            if (recControl.Date1.Text != "") {
              rec.Parse(recControl.Date1.Text, BaseBugsSummaryTable.Date0);
            }
            if (recControl.Description.Text != "") {
              rec.Parse(recControl.Description.Text, BaseBugsSummaryTable.Description);
            }
            if (recControl.Environment.Text != "") {
              rec.Parse(recControl.Environment.Text, BaseBugsSummaryTable.Environment);
            }
            if (recControl.FixedBy.Text != "") {
              rec.Parse(recControl.FixedBy.Text, BaseBugsSummaryTable.FixedBy);
            }
            if (recControl.Note.Text != "") {
              rec.Parse(recControl.Note.Text, BaseBugsSummaryTable.Note);
            }
            if (recControl.PriorityID.Text != "") {
              rec.Parse(recControl.PriorityID.Text, BaseBugsSummaryTable.PriorityID);
            }
            if (recControl.StatusID.Text != "") {
              rec.Parse(recControl.StatusID.Text, BaseBugsSummaryTable.StatusID);
            }
            if (recControl.StepsToReproduce.Text != "") {
              rec.Parse(recControl.StepsToReproduce.Text, BaseBugsSummaryTable.StepsToReproduce);
            }
            if (recControl.TaskID.Text != "") {
              rec.Parse(recControl.TaskID.Text, BaseBugsSummaryTable.TaskID);
            }
            if (recControl.TestCaseID.Text != "") {
              rec.Parse(recControl.TestCaseID.Text, BaseBugsSummaryTable.TestCaseID);
            }
            if (recControl.UserId1.Text != "") {
              rec.Parse(recControl.UserId1.Text, BaseBugsSummaryTable.UserId0);
            }

            recArrayList.Add(rec);
          }
        }
      }

      // Add blanks for new records so that they are listed first
      for(int i=1; i <= this.AddNewRecord; i++) {
        recArrayList.Insert(0, new velnelio.Business.BugsSummaryRecord());
      }
      // Reset to 0 so a later call in the same request does not add the blanks again.
      this.AddNewRecord = 0;

      if(recArrayList.Count > 0) {
        // Add any old records as well
        System.Collections.ArrayList oldRecords = new System.Collections.ArrayList(this.DataSource);
        recArrayList.InsertRange(recArrayList.Count, oldRecords);
        this.DataSource = (BugsSummaryRecord[])(recArrayList.ToArray(Type.GetType("velnelio.Business.BugsSummaryRecord")));
      }
    }

    
        public void AddToDeletedRecordIds(BugsSummaryTableControlRow rec) {
          // A new row has no database record, so only hiding it is needed.
          if (rec.IsNewRecord) {
            return;
          }

          // The ids are kept as "[id1],[id2]". The brackets let a lookup match a whole id, so
          // "[1]" does not match inside "[11]".
          if (this.DeletedRecordIds != null && this.DeletedRecordIds.Length > 0) {
            this.DeletedRecordIds += ",";
          }
          
          this.DeletedRecordIds += "[" + rec.RecordUniqueId + "]";
        }

        private bool InDeletedRecordIds(BugsSummaryTableControlRow rec) {
          if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0) {
            return false;
          }

          // Used by DataBind to keep rows pending deletion hidden, and by SaveData to delete them
          // instead of saving.
          return (this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
        }

  // Public Properties

    public string DeletedRecordIds {
      get {
        return this._DeletedRecordIds;
      }
      set {
        this._DeletedRecordIds = value;
      }
    }

    private string _DeletedRecordIds;

    public int PageSize {
      get {
        return this._PageSize;
      }
      set {
        this._PageSize = value;
      }
    }

    private int _PageSize;
    public int PageIndex {
      get {
        return this._PageIndex;
      }
      set {
        this._PageIndex = value;
      }
    }

    private int _PageIndex;

    public int TotalRecords {
      get {
        return this._TotalRecords;
      }
      set {
        // TotalPages is recomputed only when PageSize is positive, otherwise it keeps its old
        // value. For example, 1001 records at 500 per page give Ceiling(2.002), which is 3 pages.
        if (this.PageSize > 0) {
          this.TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(this.PageSize)));
        }
        this._TotalRecords = value;
      }
    }

    private int _TotalRecords;

    public int TotalPages {
      get {
        return this._TotalPages;
      }
      set {
        this._TotalPages = value;
      }
    }

    private int _TotalPages;

    public bool DisplayLastPage {
      get {
        return this._DisplayLastPage;
      }
      set {
        this._DisplayLastPage = value;
      }
    }

    private bool _DisplayLastPage;

    public bool DataChanged {
      get {
        return this._DataChanged;
      }
      set {
        this._DataChanged = value;
      }
    }

    private bool _DataChanged;

    public bool ResetData {
      get {
        return this._ResetData;
      }
      set {
        this._ResetData = value;
      }
    }

    private bool _ResetData;

    public int AddNewRecord {
      get {
        return this._AddNewRecord;
      }
      set {
        this._AddNewRecord = value;
      }
    }

    private int _AddNewRecord;

    public OrderBy CurrentSortOrder {
      get {
        return this._CurrentSortOrder;
      }
      set {
        this._CurrentSortOrder = value;
      }
    }

    private OrderBy _CurrentSortOrder = null;

    public BugsSummaryRecord[] DataSource {
      get {
        return this._DataSource;
      }
      set {
        this._DataSource = value;
      }
    }

    private BugsSummaryRecord[] _DataSource = null;

	
  // Methods to find individual components


    public System.Web.UI.WebControls.Literal AssignedLabel {
      get {
        return (System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "AssignedLabel"));
      }
    }

    public System.Web.UI.WebControls.Literal BugsSummaryTitle {
      get {
        return (System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "BugsSummaryTitle"));
      }
    }

    public System.Web.UI.WebControls.Label BugsSummaryTotalItems {
      get {
        return (System.Web.UI.WebControls.Label)(MiscUtils.FindControlRecursively(this, "BugsSummaryTotalItems"));
      }
    }

    public System.Web.UI.WebControls.Literal DateLabel {
      get {
        return (System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "DateLabel"));
      }
    }

    public System.Web.UI.WebControls.Literal DescriptionLabel {
      get {
        return (System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "DescriptionLabel"));
      }
    }

    public System.Web.UI.WebControls.Literal EnvironmentLabel {
      get {
        return (System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "EnvironmentLabel"));
      }
    }

    public System.Web.UI.WebControls.Literal FixedByLabel {
      get {
        return (System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "FixedByLabel"));
      }
    }

    public System.Web.UI.WebControls.Literal ImageAttachmentLabel {
      get {
        return (System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "ImageAttachmentLabel"));
      }
    }

    public System.Web.UI.WebControls.Literal NoteLabel {
      get {
        return (System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "NoteLabel"));
      }
    }

    public System.Web.UI.WebControls.Literal PriorityIDLabel1 {
      get {
        return (System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "PriorityIDLabel1"));
      }
    }

    public System.Web.UI.WebControls.Literal StatusIDLabel {
      get {
        return (System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "StatusIDLabel"));
      }
    }

    public System.Web.UI.WebControls.Literal StepsToReproduceLabel {
      get {
        return (System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "StepsToReproduceLabel"));
      }
    }

    public System.Web.UI.WebControls.Literal TaskIDLabel {
      get {
        return (System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "TaskIDLabel"));
      }
    }

    public System.Web.UI.WebControls.Literal TestCaseIDLabel {
      get {
        return (System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "TestCaseIDLabel"));
      }
    }

    public System.Web.UI.WebControls.Literal userIDLabel1 {
      get {
        return (System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "userIDLabel1"));
      }
    }

    #region "Helper properties"
    
    public new BaseApplicationPage Page {
      get {
        return (BaseApplicationPage)base.Page;
      }
    }
    
    #endregion

        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
          bool needToProcess = AreAnyUrlParametersForMe(url, arg);
          if (needToProcess) 
          {
            BugsSummaryTableControlRow recCtl = this.GetSelectedRecordControl();
            // A "{" in the URL means it has record placeholders, which need a selected row.
            // Without placeholders, rec stays null.
            if (recCtl == null && url.IndexOf("{") >= 0) {
              // The URL contains parameters but no selected record exists
              throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "velnelio"));
            }
            
            velnelio.Business.BugsSummaryRecord rec = null;
            if (recCtl != null) {
              rec = recCtl.GetRecord();
            }
            return ModifyRedirectUrl(url, arg, rec, bEncrypt);
          }
          return url;
        }
  
        public BugsSummaryTableControlRow GetSelectedRecordControl() {
          return null;
        }
        
        public BugsSummaryTableControlRow[] GetSelectedRecordControls() {
  
          System.Collections.ArrayList selectedList = new System.Collections.ArrayList();
          return (BugsSummaryTableControlRow[])(selectedList.ToArray(Type.GetType("velnelio.UI.Controls.BugsSummaryWebReport.BugsSummaryTableControlRow")));
        }
        
        public virtual void DeleteSelectedRecords(bool deferDeletion) {

          BugsSummaryTableControlRow[] recList = this.GetSelectedRecordControls();
          // Deletion is refused with a message when nothing is selected.
          if (recList.Length == 0) {
            throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "velnelio"));
          }

          foreach(BugsSummaryTableControlRow recCtl in recList) {
            // A deferred deletion only records the id and hides the row. The database delete
            // happens in SaveData.
            if (deferDeletion) {
              if (! recCtl.IsNewRecord) {
                this.AddToDeletedRecordIds(recCtl);
              }
              // Hide the row so that the user does not see it anymore
              recCtl.Visible = false;
            } else {
              recCtl.Delete();
              this.DataChanged = true;
              this.ResetData = true;
            }
          }
        }

        /// <summary>
        /// The rows are returned in repeater order, which matches the DataSource order.
        /// </summary>
        public BugsSummaryTableControlRow[] GetRecordControls() {
          System.Collections.ArrayList recList = new System.Collections.ArrayList();

          Repeater rep = (Repeater)this.FindControl("BugsSummaryTableControlRepeater");

          foreach(RepeaterItem repItem in rep.Items)
          {
            BugsSummaryTableControlRow recControl = (BugsSummaryTableControlRow)(repItem.FindControl("BugsSummaryTableControlRow"));
            recList.Add(recControl);
          }

          return (BugsSummaryTableControlRow[])recList.ToArray(Type.GetType("velnelio.UI.Controls.BugsSummaryWebReport.BugsSummaryTableControlRow"));
        }

    
    private void Control_PreRender(object sender, System.EventArgs e) {
      try{
        // LoadData and DataBind run inside one transaction. The finally block ends it even when
        // loading fails.
        DbUtils.StartTransaction();
        // Reload and rebind the data unless there was an error on the page.

        if(!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
          this.LoadData();
          this.DataBind();
        }
      }
      catch (Exception ex) {
        // Errors are shown to the user as a script alert instead of being passed up the page.
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally{
        DbUtils.EndTransaction();
      }
    }

    
        protected override void SaveControlsToSession() {
          // Save filter controls to values to session

          base.SaveControlsToSession();

          // Save table control properties to the session
          if (this.CurrentSortOrder != null) {
            this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
          }
          this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
          this.SaveToSession(this, "Page_Size", this.PageSize.ToString());
          this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
		}
		 protected void SaveControlsToSession_Ajax() {
          HttpContext.Current.Session["AppRelatvieVirtualPath"] = this.Page.AppRelativeVirtualPath;
		}
        protected override void ClearControlsFromSession() {
          // Clear filter controls values from session.
          base.ClearControlsFromSession();

          // Clear table properties from the session.
          this.RemoveFromSession(this, "Order_By");
          this.RemoveFromSession(this, "Page_Index");
          this.RemoveFromSession(this, "Page_Size");
          this.RemoveFromSession(this, "DeletedRecordIds");
        }

        /// <summary>
        /// On a postback this runs after Init, so values from view state replace any that were
        /// restored from the session.
        /// </summary>
        protected override void LoadViewState(object savedState) {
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

          this.DeletedRecordIds = (string)this.ViewState["DeletedRecordIds"];

        }
        protected override object SaveViewState() {
          
          // The values must be written before base.SaveViewState serializes the view state, or
          // they are not kept.
          if (this.CurrentSortOrder != null) {
            this.ViewState["BugsSummaryTableControl_OrderBy"] = (string)(this.CurrentSortOrder.ToXmlString());
          }

          this.ViewState["Page_Index"] = this.PageIndex;
          this.ViewState["Page_Size"] = this.PageSize;
          this.ViewState["DeletedRecordIds"] = this.DeletedRecordIds;
          return base.SaveViewState();
        }
  }

	

// 
/// <summary>
///  The BugsSummaryTableControl class is the "view" part of the BugsSummaryTableControl control.
///	 It extends the BugsSummaryTableControl class (where most of the work is done) so that the
///	 control specific code is separated and thus custom code can be written
///	 without fear of being overwritten by generation.
/// The BugsSummaryTableControl control is used to display the content of a database table
/// called Bugs_Summary_WebReport and allow the users to modify and delete existing, as well as add
/// new records. Since the usual web database page will consist
/// of more than one record, the Repeater control is used
/// to create the list of records, i.e. an instance of the
/// BugsSummaryTableControlRow user control for each record.
/// </summary>
  public class BugsSummaryTableControl : BaseBugsSummaryTableControl
  {
        public BugsSummaryTableControl() {
    }

  }
  
} // namespace velnelio.UI.Controls.BugsSummaryWebReport
