/*
 * Binds one bug-trace record to an edit form of text boxes and drop-downs, and writes the form
 * back to the database. Each request finds the record from the RecordUniqueId kept in view state
 * or, failing that, from the BugsTrace query-string value. LoadData puts the record in DataSource,
 * and DataBind copies its fields, or column defaults for an unsaved record, into the controls.
 * SaveData reloads the record, compares a checksum kept in view state to catch edits saved by
 * someone else, parses the controls back through GetUIData and saves only if a value changed.
 * PreRender reruns LoadData and DataBind when the save or reset flags are set, so the form never
 * shows the pre-save state.
 */
namespace buglog.UI.Controls.EditBugsTracePage
{
  #region Using directives

  using System;
  using System.Collections;
  using System.Web;
  using System.Web.Security;
  using System.Web.UI;
  using System.Web.UI.WebControls;
  using System.Web.UI.WebControls.WebParts;
  using System.Web.UI.HtmlControls;
  using System.Text.RegularExpressions;
  
  using BaseClasses;
  using BaseClasses.Data;
  using BaseClasses.Data.SqlProvider;
  using BaseClasses.Utils;
  
  using buglog.Business;
  using buglog.Data;
  
  #endregion

  
  /// <summary>
  /// The BaseBugsTraceRecordControl class is the base class for any custom logic in the
  ///  BugsTraceRecordControl class.
  /// </summary>
  public class BaseBugsTraceRecordControl1 : BaseApplicationRecordControl
  {
        #region Constructors
    
    /// <summary>
    /// Wires the page-lifecycle handlers. Init sets up the add-record links and drop-down events,
    /// and PreRender does the reload-and-bind work.
    /// </summary>
    public BaseBugsTraceRecordControl1()
    {
            // Init must be hooked here so the links and the SelectedIndexChanged handlers exist
            // before postback events are raised.
            this.Init += new EventHandler(Control_Init);
      this.Load += new EventHandler(this.Control_Load);
            this.PreRender += new EventHandler(this.Control_PreRender);
    }
    
        #endregion  //Constructors
    
        #region Event Handlers

    /// <summary>
    /// For each of the three user drop-downs, this appends the target control's UniqueID and a
    /// display-field name to the link's RedirectUrl attribute and makes the client click open that
    /// URL in a 900x700 window. It also subscribes the change handlers for all five drop-downs.
    /// </summary>
    protected virtual void Control_Init(object sender, EventArgs e)
    {
            // The popup page receives the UniqueID of AssignedTo1, so it can point back at this
            // drop-down.
            this.AssignedTo1AddRecordLink.Attributes["RedirectUrl"] +=  "?Target=" + this.AssignedTo1.UniqueID + "&DFKA=LastName";
                // The onClick script ends with "return false", which stops the browser from
                // posting the image button back. The server Click handler below therefore runs
                // only when the script does not.
                this.AssignedTo1AddRecordLink.Attributes["onClick"] = "window.open('" + 
                  this.AssignedTo1AddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
                
                    this.AssignedTo1AddRecordLink.Click += new ImageClickEventHandler(this.AssignedTo1AddRecordLink_Click);
            this.FixedBy1AddRecordLink.Attributes["RedirectUrl"] +=  "?Target=" + this.FixedBy1.UniqueID + "&DFKA=LastName";
                this.FixedBy1AddRecordLink.Attributes["onClick"] = "window.open('" + 
                  this.FixedBy1AddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
                
                    this.FixedBy1AddRecordLink.Click += new ImageClickEventHandler(this.FixedBy1AddRecordLink_Click);
            this.UserId2AddRecordLink.Attributes["RedirectUrl"] +=  "?Target=" + this.UserId2.UniqueID + "&DFKA=LastName";
                this.UserId2AddRecordLink.Attributes["onClick"] = "window.open('" + 
                  this.UserId2AddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
                
                    this.UserId2AddRecordLink.Click += new ImageClickEventHandler(this.UserId2AddRecordLink_Click);
            // Each drop-down's change handler re-selects or re-inserts the posted value, so a
            // value missing from the loaded list still survives the postback.
            this.AssignedTo1.SelectedIndexChanged += new EventHandler(this.AssignedTo1_SelectedIndexChanged);
            this.FixedBy1.SelectedIndexChanged += new EventHandler(this.FixedBy1_SelectedIndexChanged);
            this.Priority1.SelectedIndexChanged += new EventHandler(this.Priority1_SelectedIndexChanged);
            this.Status1.SelectedIndexChanged += new EventHandler(this.Status1_SelectedIndexChanged);
            this.UserId2.SelectedIndexChanged += new EventHandler(this.UserId2_SelectedIndexChanged);
    }

   
    /// <summary>
    /// Empty virtual hook for a subclass. Loading and binding happen in PreRender, not here.
    /// </summary>
    protected virtual void Control_Load(object sender, EventArgs e)
    {
    }
  
    

#region "Helper Properties"
  
    /// <summary>
    /// Hides the base Page with a cast to BaseApplicationPage, so GetResourceValue, ErrorOnPage and
    /// the transaction helpers are reachable. The cast throws InvalidCastException if the control
    /// sits on any other page type.
    /// </summary>
    public new BaseApplicationPage Page
    {
      get
      {
        return ((BaseApplicationPage)base.Page);
      }
    }

#endregion

    #endregion

    
    #region Public Methods

    
    /// <summary>
    /// Fills DataSource in one of three ways. A saved RecordUniqueId is fetched directly. A
    /// WhereClause that says not to run gives an empty new BugsTraceRecord. Otherwise the
    /// query-string key is queried, and an empty result throws the localized "no record" error.
    /// </summary>
    public virtual void LoadData()
    {
      // RecordUniqueId survives postbacks in view state, so after the first bind this branch skips
      // the query-string lookup.
      if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
      {
        // The boolean argument is passed through to the table's GetRecord as is.
        this.DataSource = BaseBugsTraceTable.GetRecord(this.RecordUniqueId, true);
        return;
      }
    
    // Since this is a row in the data table, perform a query to pull this records from the database.
      WhereClause wc = this.CreateWhereClause();
      
      // A null clause or RunQuery false means "show a blank record". This gives the insert form a
      // new, uncreated record.
      if (wc == null || !wc.RunQuery)
      {
        // The search criteria indicate that we should not run a query 
        //and that no records should be returned.
        this.DataSource = new BugsTraceRecord();
        return;
      }
      
      // Retrieve the record from the database. 
      BugsTraceRecord[] recList = BaseBugsTraceTable.GetRecords(wc, null, 0, 2);
      // Only the first row is used. The paging arguments 0 and 2 limit how many rows come back.
      if (recList.Length == 0)
      {
        throw new Exception(Page.GetResourceValue("Err:NoRecRetrieved", "buglog"));
      }

      // Re-reads the matched row by its XML-encoded ID through BugsTraceTable rather than keeping
      // the list entry.
      this.DataSource = BugsTraceTable.GetRecord(recList[0].GetID().ToXmlString(), true);
      
    }
      
    /// <summary>
    /// Copies DataSource into the controls after base.DataBind. Each text field shows the formatted
    /// stored value, or the formatted column default when the value is unspecified. Each drop-down
    /// gets the stored value, the column default for an unsaved record, or nothing for a saved
    /// record with an empty field.
    /// </summary>
    public override void DataBind()
    {
      base.DataBind();

      // Make sure that the DataSource is initialized.
      if (this.DataSource == null)
      {
        // With no record loaded, the controls keep whatever they held, and IsNewRecord and
        // RecordUniqueId stay as they were.
        return;
      }

      // Populate the CheckSum value.
      if (this.DataSource.GetCheckSumValue() != null)
      {
        // The checksum is only filled when empty, so across postbacks it keeps the value first
        // shown to the user. SaveData clears it after saving, so the next bind picks up the new
        // value.
        if (this.CheckSum == null || this.CheckSum.Trim().Length == 0)
        {
          this.CheckSum = this.DataSource.GetCheckSumValue().Value;
        }
      }
      
      // For the AssignedTo field, populate the drop-down list.
      if (this.DataSource.AssignedToSpecified)
      {
        // A value of 100 caps how many user rows are loaded into the list. A stored user outside
        // that set is still shown through the extra-item fallback in the populate method.
        this.PopulateAssignedTo1DropDownList(this.DataSource.AssignedTo.ToString(), 100);
      }
      else if (!this.DataSource.IsCreated) {
      
        // Runs only for a record not yet in the database, so a new bug starts with the column's
        // default assignee.
        this.PopulateAssignedTo1DropDownList(BugsTraceTable.AssignedTo.DefaultValue, 100);
      
      }
      else {
      
        // A saved record with no assignee leaves only the "please select" entry chosen.
        this.PopulateAssignedTo1DropDownList(null, 100);
      }
      
      
      
      // Populate the BugDescription controls for this record.

      if (this.DataSource.BugDescriptionSpecified)
      {
            // Format renders the stored value through the column's own display formatting, not
            // ToString.
            BugDescription1.Text = this.DataSource.Format(BugsTraceTable.BugDescription);
      }
      else
      {
        this.BugDescription1.Text = BugsTraceTable.BugDescription.Format(BugsTraceTable.BugDescription.DefaultValue);
      }
      
      
      
      // Populate the Data field for this record.

      if (this.DataSource.Data0Specified)
      {
            Data2.Text = this.DataSource.Format(BugsTraceTable.Data0);
      }
      else
      {
        this.Data2.Text = BugsTraceTable.Data0.Format(BugsTraceTable.Data0.DefaultValue);
      }
      
      
      
      // Populate the Enviroment control for this record.

      if (this.DataSource.EnviromentSpecified)
      {
            Enviroment1.Text = this.DataSource.Format(BugsTraceTable.Enviroment);
      }
      else
      {
        this.Enviroment1.Text = BugsTraceTable.Enviroment.Format(BugsTraceTable.Enviroment.DefaultValue);
      }
      
      
      
      // For the FixedBy field, populate the drop-down list.
      if (this.DataSource.FixedBySpecified)
      {
        this.PopulateFixedBy1DropDownList(this.DataSource.FixedBy.ToString(), 100);
      }
      else if (!this.DataSource.IsCreated) {
      
        this.PopulateFixedBy1DropDownList(BugsTraceTable.FixedBy.DefaultValue, 100);
      
      }
      else {
      
        this.PopulateFixedBy1DropDownList(null, 100);
      }
      
      
      
      // Populate the Note controls for this record.

      if (this.DataSource.NoteSpecified)
      {
            Note1.Text = this.DataSource.Format(BugsTraceTable.Note);
      }
      else
      {
        this.Note1.Text = BugsTraceTable.Note.Format(BugsTraceTable.Note.DefaultValue);
      }
      
      
      
      // For the Priority field, populate the drop-down list.
      if (this.DataSource.PrioritySpecified)
      {
        // Priority and Status are passed as the stored strings, without ToString, and matched
        // against the fixed option values.
        this.PopulatePriority1DropDownList(this.DataSource.Priority, 100);
      }
      else if (!this.DataSource.IsCreated) {
      
        this.PopulatePriority1DropDownList(BugsTraceTable.Priority.DefaultValue, 100);
      
      }
      else {
      
        this.PopulatePriority1DropDownList(null, 100);
      }
      
      
      
      // For the Status field, populate the drop-down list.
      if (this.DataSource.StatusSpecified)
      {
        this.PopulateStatus1DropDownList(this.DataSource.Status, 100);
      }
      else if (!this.DataSource.IsCreated) {
      
        this.PopulateStatus1DropDownList(BugsTraceTable.Status.DefaultValue, 100);
      
      }
      else {
      
        this.PopulateStatus1DropDownList(null, 100);
      }
      
      
      
      // Populate the StepsToReproduce controls for this record.

      if (this.DataSource.StepsToReproduceSpecified)
      {
            StepsToReproduce1.Text = this.DataSource.Format(BugsTraceTable.StepsToReproduce);
      }
      else
      {
        this.StepsToReproduce1.Text = BugsTraceTable.StepsToReproduce.Format(BugsTraceTable.StepsToReproduce.DefaultValue);
      }
      
      
      
      // For the UserId field, populate the drop-down list.
      if (this.DataSource.UserId0Specified)
      {
        this.PopulateUserId2DropDownList(this.DataSource.UserId0.ToString(), 100);
      }
      else if (!this.DataSource.IsCreated) {
      
        this.PopulateUserId2DropDownList(BugsTraceTable.UserId0.DefaultValue, 100);
      
      }
      else {
      
        this.PopulateUserId2DropDownList(null, 100);
      }
      
          // Starts from "new" and flips to false only for a record that exists in the database. It
          // also stores the record's XML ID, so the next postback loads by ID.
          this.IsNewRecord = true;
      if (this.DataSource.IsCreated)
      {
                this.IsNewRecord = false;
                this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
      }
      
    }

    /// <summary>
    /// Order matters. The record is reloaded first so fields not on the form keep their stored
    /// values. The checksum is compared before any parsing, then Validate runs, then the form
    /// values are parsed, and Save runs only when a value differs.
    /// </summary>
    public virtual void SaveData()
    {
            // 1. Load the existing record from the database. Since we save the entire record, this ensures 
            // that fields that are not displayed also properly initialized.
      this.LoadData();
      
            // The checksum logic is used to ensure that if the user modifies the current record
            // and some other user has already saved modifications to the same record, then 
            // we throw an optimistic concurrency exception.
            if (this.DataSource.GetCheckSumValue() != null 
                && this.CheckSum != null 
                && this.CheckSum != this.DataSource.GetCheckSumValue().Value)
            {
        // Thrown when the checksum from view state no longer matches the database row, meaning
        // another save happened after this form was bound. Nothing is written.
        throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "buglog"));
            }
      
      // Validate the data before saving.
      this.Validate();
      
      // 2. Retrieve the data that the user has entered.
      this.GetUIData();
      // Skipping Save when nothing changed avoids a write that would change only the checksum.
      if (this.DataSource.IsAnyValueChanged)
      {
      // 3. Save the modified fields to the database.
        this.DataSource.Save();
      }

      // Force the current tab to reload its data from the database, 
      // to avoid showing stale data.
          this.DataChanged = true;
          // Together with DataChanged, this makes Control_PreRender call LoadData and DataBind
          // again on this request.
          this.ResetData = true;

      // An empty checksum lets the following DataBind take the freshly saved row's checksum
      // instead of keeping the old one.
      this.CheckSum = "";

    }
    
    /// <summary>
    /// Pushes each control's text into the matching column of DataSource through Parse. Drop-downs
    /// are read with GetValueSelectedPageRequest, so the value the browser posted is used, not only
    /// the list's server-side selection. It must run after LoadData, because it writes into the
    /// loaded record.
    /// </summary>
    public virtual void GetUIData()
    {
      // A posted "--PLEASE_SELECT--" value is handed to Parse like any other string; this method
      // does not screen it out.
      this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.AssignedTo1), BugsTraceTable.AssignedTo);
      
      this.DataSource.Parse(this.BugDescription1.Text, BugsTraceTable.BugDescription);
      
      this.DataSource.Parse(this.Data2.Text, BugsTraceTable.Data0);
      
      this.DataSource.Parse(this.Enviroment1.Text, BugsTraceTable.Enviroment);
      
      this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.FixedBy1), BugsTraceTable.FixedBy);
      
      this.DataSource.Parse(this.Note1.Text, BugsTraceTable.Note);
      
      this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.Priority1), BugsTraceTable.Priority);
      
      this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.Status1), BugsTraceTable.Status);
      
      this.DataSource.Parse(this.StepsToReproduce1.Text, BugsTraceTable.StepsToReproduce);
      
      this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.UserId2), BugsTraceTable.UserId0);
      
    }
    
    /// <summary>
    /// Builds the single-row filter from the "BugsTrace" query-string parameter. It accepts either
    /// an XML key or a raw BugID. The table's InnerFilter is cleared first so an earlier filter
    /// cannot narrow this lookup.
    /// </summary>
    public virtual WhereClause CreateWhereClause()
    {
      WhereClause wc;
      BugsTraceTable.Instance.InnerFilter = null;
      wc = new WhereClause();
      // Compose the WHERE clause consiting of:
      // 1. Static clause defined at design time.
      // 2. User selected filter criteria.
      // 3. User selected search criteria.

      // Retrieve the record id from the URL parameter.
      string recId = Page.Request.QueryString["BugsTrace"];
      
      // Without the parameter there is no way to know which bug to show, so the localized error
      // gets "BugsTrace" substituted for its {URL} placeholder.
      if (recId == null || recId.Length == 0)
      {
        // This page does not have sufficient information
        // to display the currently selected record.
        throw new Exception(Page.GetResourceValue("Err:UrlParamMissing", "buglog").Replace("{URL}", "BugsTrace"));
      }

      // The raw parameter is also stored in the session under "SelectedID" before any parsing, so
      // other pages can read it even if the key later fails to match.
      System.Web.HttpContext.Current.Session["SelectedID"] = recId;

      // The record id may be passed as an XML key. Extract the column value from it.
      if (KeyValue.IsXmlKey(recId))
      {
        KeyValue pkValue = KeyValue.XmlToKey(recId);
        // For an XML key, only the BugID column value is pulled out and compared with EqualsTo.
        // For example, a key holding BugID 17 becomes the condition BugID = "17".
        wc.iAND(BaseBugsTraceTable.BugID, BaseFilter.ComparisonOperator.EqualsTo, pkValue.GetColumnValue(BaseBugsTraceTable.BugID).ToString());
      }
      else
      {
        wc.iAND(BaseBugsTraceTable.BugID, BaseFilter.ComparisonOperator.EqualsTo, recId);
      }
      
      return (wc);
    }
  
    /// <summary>
    /// The search-text overload ignores all four arguments. It only clears InnerFilter and returns
    /// an empty clause, which is the hook for a subclass to add conditions.
    /// </summary>
    public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
    {
      WhereClause wc;
      BugsTraceTable.Instance.InnerFilter = null;
      wc = new WhereClause(); 

      return (wc);
    }

    /// <summary>
    /// Builds one type-ahead suggestion from resultItem that fits columnLength characters, marking
    /// cut-off ends with "...". The text is placed by the display mode (at beginning, in middle or
    /// at end of the match) and cut at any line break around the prefix. It returns true only when
    /// a suggestion not already in resultList was added.
    /// </summary>
    public virtual bool FormatSuggestions(string prefixText, string resultItem, int  columnLength,  string AutoTypeAheadDisplayFoundText, string  autoTypeAheadSearch, string AutoTypeAheadWordSeparators, System.Collections.ArrayList resultList)
    {
      // A case-insensitive position of the prefix, or -1 when absent. For prefix "bug" in "Login
      // bug found", this gives 6.
      int startIndex = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
      string suggestedText = null;
      bool regexIsMatch = false;
      bool  isResultItemAdded = false;
      
      // In words-starting mode, a match not at position 0 must follow a word separator.
      // AutoTypeAheadWordSeparators is used as a raw regex fragment, while the prefix is escaped.
      if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && startIndex != 0)
      {
        Regex startRegex = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
        
        if (startRegex.IsMatch(resultItem))
        {
          // The match index points at the separator, not at the prefix itself.
          startIndex = startRegex.Match(resultItem).Index;
          regexIsMatch = true;
        }
        // When the separator position is not a space, a second pattern extends the match back over
        // the non-space run before the separator, so the suggestion starts at the beginning of
        // that token.
        if (startIndex >= 0 && resultItem[startIndex].ToString()  != " ")
        {
          Regex startRegex1 = new Regex(@"\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
          if (startRegex1.IsMatch(resultItem))
          {
            startIndex = startRegex1.Match(resultItem).Index;
            regexIsMatch = true;
          }
        }
      }

      // A prefix found mid-word in words-starting mode, with no separator match, fails this test,
      // and the method returns false without adding anything.
      if (startIndex == 0 || regexIsMatch || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
      {
        if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
        {
          // In anywhere mode, the start is moved back to the beginning of the non-space run
          // holding the prefix, so the suggestion starts at a word boundary.
          Regex startRegex = new Regex(@"\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
          
          if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && startRegex.IsMatch(resultItem))
          {
            startIndex = startRegex.Match(resultItem).Index;
            regexIsMatch = true;
          }
          
          // For "Login bug found" (length 15), start 6 and columnLength 10: 15 - 6 = 9 fits, so
          // the result is "...bug found".
          if ((resultItem.Length - startIndex) <= columnLength)
          {
            if (startIndex == 0)
            {
              suggestedText = resultItem;
            }
            else
            {
              suggestedText = "..." + resultItem.Substring(startIndex, resultItem.Length - startIndex) ;
            }
          }
          else if (startIndex == 0)
          {
            // Three characters are kept free for the trailing "...". When both ends are cut, six
            // characters are kept free, which assumes columnLength of at least 6.
            suggestedText = resultItem.Substring(startIndex, columnLength - 3) + "...";
          }
          else
          {
            suggestedText = "..." + resultItem.Substring(startIndex,  columnLength - 6) + "...";
          }
        }
        else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
        {
          // Tries to place the match near the middle. With columnLength 10, middleValue is 5. For
          // "Login bug found" with start 6, none of the earlier tests hold, so the last branch
          // takes Substring(1, 10) and gives "...ogin bug f...".
          int middleValue = (columnLength/2);
          
          if (resultItem.Length <= columnLength)
          {
            suggestedText = resultItem;
          }
          else if ((startIndex+prefixText.Length) == columnLength)
          {
            suggestedText = resultItem.Substring(0, columnLength) + "...";
          }
          else if ((resultItem.Length - startIndex) < (columnLength - middleValue))
          {
            suggestedText =  "..." + resultItem.Substring(resultItem.Length - columnLength , columnLength);
          }
          else if ((startIndex)  <= middleValue)
          {
            suggestedText = resultItem.Substring(0 , columnLength) + "...";
          }
          else
          {
                 suggestedText =  "..." + resultItem.Substring(startIndex - middleValue, columnLength) + "...";
          }

        }
        else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
        {
          // Moves the end point to the first whitespace after the match start, so the suggestion
          // ends on a whole word. For "Login bug found" with start 6, the space at 9 gives "Login
          // bug...".
          Regex spaceRegex = new Regex(@"\s", RegexOptions.IgnoreCase);
          if (spaceRegex.IsMatch(resultItem, startIndex + 1))
          {
            startIndex = spaceRegex.Match(resultItem, startIndex + 1).Index;
          }
          else
          {
            startIndex = resultItem.Length;
          }
          if (startIndex > resultItem.Length)
          {
            startIndex = resultItem.Length;
          }
          if (startIndex <= columnLength)
          {
            if (startIndex == resultItem.Length)
            {
              suggestedText = resultItem.Substring(0,startIndex);
            }
            else
            {
              suggestedText =  resultItem.Substring(0,startIndex) + "...";
            }
          }
          else
          {
            if (startIndex == resultItem.Length)
            {
                  // The end is shown and the front is cut: the last columnLength - 3 characters
                  // before the end point, after "...".
                  suggestedText = "..." + resultItem.Substring(startIndex - (columnLength -3), (columnLength -3));
            }
            else
            {
                suggestedText = "..." + resultItem.Substring(startIndex - (columnLength - 6) , (columnLength - 6)) + "...";
            }
          }
        }
        
        // Line breaks are searched for from the prefix's place in the trimmed text. If the prefix
        // was cut away, the search starts at 0.
        int indexOfPrefixText = suggestedText.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
        if (indexOfPrefixText < 0) indexOfPrefixText = 0;
        
        Regex lineBreakRegex1 = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase);
        int  lineBreakIndex = -1;
        
        // Keeps only the line holding the prefix. The first break at or after the prefix ends the
        // text, and a trailing "..." is put back if there was one.
        if (lineBreakRegex1.IsMatch(suggestedText, indexOfPrefixText))
        {
          lineBreakIndex = lineBreakRegex1.Match(suggestedText, indexOfPrefixText).Index;
        }
        if (lineBreakIndex > -1)
        {
          if (suggestedText.EndsWith("..."))
          {
            suggestedText =  suggestedText.Substring(0 , lineBreakIndex) + "...";
          }
          else
          {
            suggestedText = suggestedText.Substring(0 , lineBreakIndex);
          }
        }
        // With RightToLeft, Match searches leftward from indexOfPrefixText, so this finds the last
        // break before the prefix. The text up to and including it is dropped, and a leading "..."
        // is kept.
        Regex lineBreakRegex2 = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
        int lineBreakIndex2 = -1;
        if (lineBreakRegex2.IsMatch(suggestedText, indexOfPrefixText))
        {
          lineBreakIndex2 = lineBreakRegex2.Match(suggestedText, indexOfPrefixText).Index;
        }
        
        if (lineBreakIndex2 > -1)
        {
          if (suggestedText.StartsWith("..."))
          {
            suggestedText =  "..." + suggestedText.Substring(lineBreakIndex2 + lineBreakRegex2.Match(suggestedText, indexOfPrefixText).Length);
          }
          else
          {
            suggestedText = suggestedText.Substring(lineBreakIndex2 + lineBreakRegex2.Match(suggestedText, indexOfPrefixText).Length);
          }
        }
        
        // Duplicate suggestions are skipped, so two result rows that trim to the same text add
        // only one entry.
        if (suggestedText != null  && !resultList.Contains(suggestedText) )
        {
          resultList.Add(suggestedText);
          isResultItemAdded = true;
        }
      }
      return isResultItemAdded;
    }
    
    /// <summary>
    /// Empty virtual hook. SaveData calls it after the checksum test and before GetUIData, so an
    /// exception thrown from an override stops the save.
    /// </summary>
    public virtual void Validate()
    {
    }
  
    /// <summary>
    /// A new record has nothing stored yet, so it returns at once. Otherwise it rebuilds the key
    /// from RecordUniqueId and deletes that row. The key is set only by DataBind, or by
    /// LoadViewState through view state.
    /// </summary>
    public virtual void Delete() {
      
      if(this.IsNewRecord)
        return;

      KeyValue pk = KeyValue.XmlToKey(RecordUniqueId);
      BaseBugsTraceTable.DeleteRecord(pk);
    }

    #endregion


    #region Control Event Handlers

    /// <summary>
    /// Runs late in each request and reloads and rebinds inside a transaction only when no error
    /// was flagged and a refresh, save or reset asks for it. A failure becomes a browser alert
    /// instead of an error page, and EndTransaction runs in every case.
    /// </summary>
    private void Control_PreRender(object sender, EventArgs e)
    {
      try
      {
        DbUtils.StartTransaction();

        // Skipping the reload when ErrorOnPage is set keeps what the user typed on screen after a
        // failed action.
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
    
    #endregion
    
    #region ViewState

    /// <summary>
    /// Calls the base first so ViewState is loaded, then restores IsNewRecord and CheckSum. A
    /// missing or empty entry leaves the field's default value in place.
    /// </summary>
    protected override void LoadViewState(object savedState)
    {
      base.LoadViewState(savedState);
      string isNewRecord = (string)ViewState["IsNewRecord"];
      if (isNewRecord != null  && isNewRecord.Length > 0) {
        // The stored text is the Boolean.ToString output written in SaveViewState, "True" or
        // "False", which Boolean.Parse reads back.
        this.IsNewRecord = Boolean.Parse(isNewRecord);
      }
      string currentCheckSum = (string)this.ViewState["CheckSum"];
      if (currentCheckSum != null && currentCheckSum.Length > 0)
      { 
        this.CheckSum = currentCheckSum; 
      }
    }

    /// <summary>
    /// Both values are written before base.SaveViewState runs, so they are part of the state it
    /// returns.
    /// </summary>
    protected override object SaveViewState() {
      this.ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
      this.ViewState["CheckSum"] = this.CheckSum;
      return (base.SaveViewState());
    }

    #endregion
    

    #region CreateWhereClause Functions


    /// <summary>
    /// Returns an empty clause, so the drop-down lists users without a filter. Override it to
    /// narrow the choices.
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
    

    #endregion
    

    #region PopulateDropDownList Functions

    /// <summary>
    /// Rebuilds the AssignedTo list from the Users table, sorted by LastName ascending and capped
    /// at maxItems rows. The value of each item is UserId0 and its text is the formatted LastName.
    /// The requested value is then selected, and "please select" is put on top.
    /// </summary>
    protected virtual void PopulateAssignedTo1DropDownList(string selectedValue, int maxItems)
    {
      // Setup the WHERE clause.
      WhereClause wc = CreateWhereClause_AssignedTo1DropDownList();
      
          // The two flags are passed through to the OrderBy constructor as they stand.
          OrderBy orderBy = new OrderBy(false, true);
          orderBy.Add(UsersTable.LastName, OrderByItem.OrderDir.Asc);

          this.AssignedTo1.Items.Clear();
      foreach (UsersRecord itemValue in UsersTable.GetRecords(wc, orderBy, 0, maxItems))
      {
        // Create the item and add to the list.
        string cvalue = null;
        string fvalue = null;
        // A user row without UserId0 still adds an item, with null text and value.
        if (itemValue.UserId0Specified)
        {
          cvalue = itemValue.UserId0.ToString();
                fvalue = itemValue.Format(UsersTable.LastName);
        }
        
            ListItem newItem = new ListItem(fvalue, cvalue);
            this.AssignedTo1.Items.Add(newItem);
        
      }
      
      // Setup the selected item.
      
      if (selectedValue  != null && selectedValue.Length > 0 && MiscUtils.SetSelectedValue(AssignedTo1, selectedValue) == false && MiscUtils.SetSelectedValue(AssignedTo1, BugsTraceTable.AssignedTo.Format(selectedValue)) == false)
      {
        string displayFormat = BugsTraceTable.AssignedTo.Format(selectedValue);
        ListItem extraItem = new ListItem(displayFormat, selectedValue);
        extraItem.Selected = true;
        this.AssignedTo1.Items.Insert(0, extraItem);
      }
      
      // Add a Choose One entry at the top of the list.
      
            this.AssignedTo1.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "buglog"), "--PLEASE_SELECT--"));
    }
    
    protected virtual void PopulateFixedBy1DropDownList(string selectedValue, int maxItems)
    {
      // Setup the WHERE clause.
      WhereClause wc = CreateWhereClause_FixedBy1DropDownList();
      
          OrderBy orderBy = new OrderBy(false, true);
          orderBy.Add(UsersTable.LastName, OrderByItem.OrderDir.Asc);

          this.FixedBy1.Items.Clear();
      foreach (UsersRecord itemValue in UsersTable.GetRecords(wc, orderBy, 0, maxItems))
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
      
      if (selectedValue  != null && selectedValue.Length > 0 && MiscUtils.SetSelectedValue(FixedBy1, selectedValue) == false && MiscUtils.SetSelectedValue(FixedBy1, BugsTraceTable.FixedBy.Format(selectedValue)) == false)
      {
        string displayFormat = BugsTraceTable.FixedBy.Format(selectedValue);
        ListItem extraItem = new ListItem(displayFormat, selectedValue);
        extraItem.Selected = true;
        this.FixedBy1.Items.Insert(0, extraItem);
      }
      
      // Add a Choose One entry at the top of the list.
      
            this.FixedBy1.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "buglog"), "--PLEASE_SELECT--"));
    }
    
    /// <summary>
    /// The Priority list is a fixed set of options. maxItems does not affect it, and the
    /// selected-value fallback works as in the user lists.
    /// </summary>
    protected virtual void PopulatePriority1DropDownList(string selectedValue, int maxItems)
    {

          this.Priority1.Items.Clear();
      // Setup the static list items.
      {
          this.Priority1.Items.Add(new ListItem("Critical", "Critical"));
          this.Priority1.Items.Add(new ListItem("High", "High"));
          this.Priority1.Items.Add(new ListItem("Medum", "Medum"));
          this.Priority1.Items.Add(new ListItem("Low", "Low"));
      }

      // Setup the selected item.
      
      if (selectedValue  != null && selectedValue.Length > 0 && MiscUtils.SetSelectedValue(Priority1, selectedValue) == false && MiscUtils.SetSelectedValue(Priority1, BugsTraceTable.Priority.Format(selectedValue)) == false)
      {
        string displayFormat = BugsTraceTable.Priority.Format(selectedValue);
        ListItem extraItem = new ListItem(displayFormat, selectedValue);
        extraItem.Selected = true;
        this.Priority1.Items.Insert(0, extraItem);
      }

      // Add a Choose One entry at the top of the list.
      
            this.Priority1.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "buglog"), "--PLEASE_SELECT--"));
    }
    
    /// <summary>
    /// The Status list is a fixed set of options, built the same way as Priority.
    /// </summary>
    protected virtual void PopulateStatus1DropDownList(string selectedValue, int maxItems)
    {

          this.Status1.Items.Clear();
      // Setup the static list items.
      {
          this.Status1.Items.Add(new ListItem("Open", "Open"));
          this.Status1.Items.Add(new ListItem("Fixed", "Fixed"));
          this.Status1.Items.Add(new ListItem("Closed", "Closed"));
      }

      // Setup the selected item.
      
      if (selectedValue  != null && selectedValue.Length > 0 && MiscUtils.SetSelectedValue(Status1, selectedValue) == false && MiscUtils.SetSelectedValue(Status1, BugsTraceTable.Status.Format(selectedValue)) == false)
      {
        string displayFormat = BugsTraceTable.Status.Format(selectedValue);
        ListItem extraItem = new ListItem(displayFormat, selectedValue);
        extraItem.Selected = true;
        this.Status1.Items.Insert(0, extraItem);
      }

      // Add a Choose One entry at the top of the list.
      
            this.Status1.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "buglog"), "--PLEASE_SELECT--"));
    }
    
    protected virtual void PopulateUserId2DropDownList(string selectedValue, int maxItems)
    {
      // Setup the WHERE clause.
      WhereClause wc = CreateWhereClause_UserId2DropDownList();
      
          OrderBy orderBy = new OrderBy(false, true);
          orderBy.Add(UsersTable.LastName, OrderByItem.OrderDir.Asc);

          this.UserId2.Items.Clear();
      foreach (UsersRecord itemValue in UsersTable.GetRecords(wc, orderBy, 0, maxItems))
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
      
      if (selectedValue  != null && selectedValue.Length > 0 && MiscUtils.SetSelectedValue(UserId2, selectedValue) == false && MiscUtils.SetSelectedValue(UserId2, BugsTraceTable.UserId0.Format(selectedValue)) == false)
      {
        string displayFormat = BugsTraceTable.UserId0.Format(selectedValue);
        ListItem extraItem = new ListItem(displayFormat, selectedValue);
        extraItem.Selected = true;
        this.UserId2.Items.Insert(0, extraItem);
      }
      
      // Add a Choose One entry at the top of the list.
      
            this.UserId2.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "buglog"), "--PLEASE_SELECT--"));
    }
    

    #endregion

    #region Add Record Modal Popup Code

    /// <summary>
    /// Server side of the add-user link: it resolves the relative add-user URL through this
    /// control's and the page's ModifyRedirectUrl inside a transaction. On success it asks for the
    /// form's controls to be saved to the session and redirects. On failure it rolls back, flags
    /// ErrorOnPage and shows the message as an alert.
    /// </summary>
    public virtual void AssignedTo1AddRecordLink_Click(object sender, ImageClickEventArgs args)
    {
            string targetUrl = "../Users/AddUsersPage.aspx";
            bool  success = true;
            string javascript =  null;

      try
      {
        DbUtils.StartTransaction();

        // The control's override throws if the URL has "{" placeholders and no record can be
        // found. That error lands in the catch below.
        targetUrl = this.ModifyRedirectUrl(targetUrl, "", false);
                targetUrl = Page.ModifyRedirectUrl(targetUrl, "", false);
              
              Page.CommitTransaction(sender);
      
      }
      catch (Exception ex)
      {
        Page.RollBackTransaction(sender);
        success = false;
        // ErrorOnPage also stops Control_PreRender from reloading, so the form keeps the user's
        // input.
        Page.ErrorOnPage = true;
                
                // Report the error message to the end user.
                    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
      finally
      {
        DbUtils.EndTransaction();
      }
            if (success)
            {
                // Set before the redirect so the entered values can be brought back on return.
                Page.ShouldSaveControlsToSession = true;
              
                Page.Response.Redirect(targetUrl);
            }
            else if (javascript != null && !success) {
        Page.ShouldSaveControlsToSession=true;
        Page.CloseWindow(true);
      }
      
    }  
    
    /// <summary>
    /// Same flow as the AssignedTo link, for the FixedBy drop-down.
    /// </summary>
    public virtual void FixedBy1AddRecordLink_Click(object sender, ImageClickEventArgs args)
    {
            string targetUrl = "../Users/AddUsersPage.aspx";
            bool  success = true;
            string javascript =  null;

      try
      {
        DbUtils.StartTransaction();

        targetUrl = this.ModifyRedirectUrl(targetUrl, "", false);
                targetUrl = Page.ModifyRedirectUrl(targetUrl, "", false);
              
              Page.CommitTransaction(sender);
      
      }
      catch (Exception ex)
      {
        Page.RollBackTransaction(sender);
        success = false;
        Page.ErrorOnPage = true;
                
                // Report the error message to the end user.
                    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
      finally
      {
        DbUtils.EndTransaction();
      }
            if (success)
            {
                Page.ShouldSaveControlsToSession = true;
              
                Page.Response.Redirect(targetUrl);
            }
            else if (javascript != null && !success) {
        Page.ShouldSaveControlsToSession=true;
        Page.CloseWindow(true);
      }
      
    }  
    
    /// <summary>
    /// Same flow as the AssignedTo link, for the UserId drop-down.
    /// </summary>
    public virtual void UserId2AddRecordLink_Click(object sender, ImageClickEventArgs args)
    {
            string targetUrl = "../Users/AddUsersPage.aspx";
            bool  success = true;
            string javascript =  null;

      try
      {
        DbUtils.StartTransaction();

        targetUrl = this.ModifyRedirectUrl(targetUrl, "", false);
                targetUrl = Page.ModifyRedirectUrl(targetUrl, "", false);
              
              Page.CommitTransaction(sender);
      
      }
      catch (Exception ex)
      {
        Page.RollBackTransaction(sender);
        success = false;
        Page.ErrorOnPage = true;
                
                // Report the error message to the end user.
                    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
      finally
      {
        DbUtils.EndTransaction();
      }
            if (success)
            {
                Page.ShouldSaveControlsToSession = true;
              
                Page.Response.Redirect(targetUrl);
            }
            else if (javascript != null && !success) {
        Page.ShouldSaveControlsToSession=true;
        Page.CloseWindow(true);
      }
      
    }  
    
    #endregion
    
    #region Selected Index Changed Event Handlers

    /// <summary>
    /// Runs on a postback where the selection changed. It applies the same raw-then-formatted
    /// matching as the populate method and inserts a selected extra item at the top when the posted
    /// value is not in the current list. Unlike the populate method, it does not re-add "please
    /// select".
    /// </summary>
    protected virtual void AssignedTo1_SelectedIndexChanged(object sender, EventArgs args)
    {
      // Force the text of the item in the Drop Down List to be equal to the 
      // selected value rather than the matching value. The value is what links
      // to the value in the database; the text is only for presentation.

      
      string selectedValue = MiscUtils.GetValueSelectedPageRequest(this.AssignedTo1);

      if (selectedValue != null && selectedValue.Length > 0 && MiscUtils.SetSelectedValue(this.AssignedTo1, selectedValue) == false && MiscUtils.SetSelectedValue(this.AssignedTo1, BugsTraceTable.AssignedTo.Format(selectedValue)) == false)
      {
        string displayFormat = BugsTraceTable.AssignedTo.Format(selectedValue);
        ListItem extraItem = new ListItem(displayFormat, selectedValue);
        extraItem.Selected = true;
        this.AssignedTo1.Items.Insert(0, extraItem);
      }
      

    }
    
    protected virtual void FixedBy1_SelectedIndexChanged(object sender, EventArgs args)
    {
      // Force the text of the item in the Drop Down List to be equal to the 
      // selected value rather than the matching value. The value is what links
      // to the value in the database; the text is only for presentation.

      
      string selectedValue = MiscUtils.GetValueSelectedPageRequest(this.FixedBy1);

      if (selectedValue != null && selectedValue.Length > 0 && MiscUtils.SetSelectedValue(this.FixedBy1, selectedValue) == false && MiscUtils.SetSelectedValue(this.FixedBy1, BugsTraceTable.FixedBy.Format(selectedValue)) == false)
      {
        string displayFormat = BugsTraceTable.FixedBy.Format(selectedValue);
        ListItem extraItem = new ListItem(displayFormat, selectedValue);
        extraItem.Selected = true;
        this.FixedBy1.Items.Insert(0, extraItem);
      }
      

    }
    
    protected virtual void Priority1_SelectedIndexChanged(object sender, EventArgs args)
    {
      // Force the text of the item in the Drop Down List to be equal to the 
      // selected value rather than the matching value. The value is what links
      // to the value in the database; the text is only for presentation.

      
      string selectedValue = MiscUtils.GetValueSelectedPageRequest(this.Priority1);

      if (selectedValue != null && selectedValue.Length > 0 && MiscUtils.SetSelectedValue(this.Priority1, selectedValue) == false && MiscUtils.SetSelectedValue(this.Priority1, BugsTraceTable.Priority.Format(selectedValue)) == false)
      {
        string displayFormat = BugsTraceTable.Priority.Format(selectedValue);
        ListItem extraItem = new ListItem(displayFormat, selectedValue);
        extraItem.Selected = true;
        this.Priority1.Items.Insert(0, extraItem);
      }
      

    }
    
    protected virtual void Status1_SelectedIndexChanged(object sender, EventArgs args)
    {
      // Force the text of the item in the Drop Down List to be equal to the 
      // selected value rather than the matching value. The value is what links
      // to the value in the database; the text is only for presentation.

      
      string selectedValue = MiscUtils.GetValueSelectedPageRequest(this.Status1);

      if (selectedValue != null && selectedValue.Length > 0 && MiscUtils.SetSelectedValue(this.Status1, selectedValue) == false && MiscUtils.SetSelectedValue(this.Status1, BugsTraceTable.Status.Format(selectedValue)) == false)
      {
        string displayFormat = BugsTraceTable.Status.Format(selectedValue);
        ListItem extraItem = new ListItem(displayFormat, selectedValue);
        extraItem.Selected = true;
        this.Status1.Items.Insert(0, extraItem);
      }
      

    }
    
    protected virtual void UserId2_SelectedIndexChanged(object sender, EventArgs args)
    {
      // Force the text of the item in the Drop Down List to be equal to the 
      // selected value rather than the matching value. The value is what links
      // to the value in the database; the text is only for presentation.

      
      string selectedValue = MiscUtils.GetValueSelectedPageRequest(this.UserId2);

      if (selectedValue != null && selectedValue.Length > 0 && MiscUtils.SetSelectedValue(this.UserId2, selectedValue) == false && MiscUtils.SetSelectedValue(this.UserId2, BugsTraceTable.UserId0.Format(selectedValue)) == false)
      {
        string displayFormat = BugsTraceTable.UserId0.Format(selectedValue);
        ListItem extraItem = new ListItem(displayFormat, selectedValue);
        extraItem.Selected = true;
        this.UserId2.Items.Insert(0, extraItem);
      }
      

    }
    


    #endregion


  #region Properties








    /// <summary>
    /// Starts true. DataBind sets it to false once a stored record is bound, and view state carries
    /// it across postbacks, where Delete reads it.
    /// </summary>
    public virtual bool IsNewRecord
    {
      get
      {
        return (this._IsNewRecord);
      }
      set
      {
        this._IsNewRecord = value;
      }
    }
    
    private bool _IsNewRecord = true;

    /// <summary>
    /// Set by SaveData. Together with ResetData and IsPageRefresh, it makes Control_PreRender
    /// reload and rebind. Neither flag is in view state, so each starts false on every request.
    /// </summary>
    public virtual bool DataChanged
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
    
    public virtual bool ResetData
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
    
    private bool _DataChanged = false;
    private bool _ResetData = false;


    /// <summary>
    /// Kept in view state under its own key, so the bound record's XML ID survives postbacks.
    /// LoadData, GetRecord and Delete rely on it.
    /// </summary>
    public string RecordUniqueId
    {
      get
      {
        return ((string)(this.ViewState["BaseBugsTraceRecordControl1_Rec"]));
      }
      set
      {
        this.ViewState["BaseBugsTraceRecordControl1_Rec"] = value;
      }
    }

    /// <summary>
    /// Held only in a field. Each request starts with null until LoadData or a caller sets it, and
    /// GetRecord then falls back to RecordUniqueId.
    /// </summary>
    public BugsTraceRecord DataSource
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

    private BugsTraceRecord _DataSource = null;

    // To customize, override this property in your CustomControl class.
    public virtual string CheckSum
    {
      get
      {
        return (this._checkSum);
      }
      set
      {
        this._checkSum = value;
      }
    }

    private string _checkSum;
    
    public virtual int  TotalPages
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

    private int _TotalPages = 0;
    
    public virtual int  PageIndex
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

    private int _PageIndex = 0; // 1st page
    
    public virtual bool DisplayLastPage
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

    private bool _DisplayLastPage = false;

    /// <summary>
    /// Each control accessor looks its control up by ID through MiscUtils.FindControlRecursively on
    /// every access. Nothing is cached, and the cast throws if the found control has another type.
    /// </summary>
    public DropDownList AssignedTo1
    {
      get
      {
        return ((DropDownList)MiscUtils.FindControlRecursively(this, "AssignedTo1"));
      }
    }

    public ImageButton AssignedTo1AddRecordLink
    {
      get
      {
        return ((ImageButton)MiscUtils.FindControlRecursively(this, "AssignedTo1AddRecordLink"));
      }
    }

    public Literal AssignedToLabel1
    {
      get
      {
        return ((Literal)MiscUtils.FindControlRecursively(this, "AssignedToLabel1"));
      }
    }

    public TextBox BugDescription1
    {
      get
      {
        return ((TextBox)MiscUtils.FindControlRecursively(this, "BugDescription1"));
      }
    }
    
    public Literal BugDescriptionLabel1
    {
      get
      {
        return ((Literal)MiscUtils.FindControlRecursively(this, "BugDescriptionLabel1"));
      }
    }
    
    public Literal BugsTraceTitle1
    {
      get
      {
        return ((Literal)MiscUtils.FindControlRecursively(this, "BugsTraceTitle1"));
      }
    }
    
    public TextBox Data2
    {
      get
      {
        return ((TextBox)MiscUtils.FindControlRecursively(this, "Data2"));
      }
    }
    
    public Literal DataLabel1
    {
      get
      {
        return ((Literal)MiscUtils.FindControlRecursively(this, "DataLabel1"));
      }
    }
    
    public TextBox Enviroment1
    {
      get
      {
        return ((TextBox)MiscUtils.FindControlRecursively(this, "Enviroment1"));
      }
    }
    
    public Literal EnviromentLabel1
    {
      get
      {
        return ((Literal)MiscUtils.FindControlRecursively(this, "EnviromentLabel1"));
      }
    }
    
    public DropDownList FixedBy1
    {
      get
      {
        return ((DropDownList)MiscUtils.FindControlRecursively(this, "FixedBy1"));
      }
    }

    public ImageButton FixedBy1AddRecordLink
    {
      get
      {
        return ((ImageButton)MiscUtils.FindControlRecursively(this, "FixedBy1AddRecordLink"));
      }
    }

    public Literal FixedByLabel1
    {
      get
      {
        return ((Literal)MiscUtils.FindControlRecursively(this, "FixedByLabel1"));
      }
    }
    
    public TextBox Note1
    {
      get
      {
        return ((TextBox)MiscUtils.FindControlRecursively(this, "Note1"));
      }
    }
    
    public Literal NoteLabel1
    {
      get
      {
        return ((Literal)MiscUtils.FindControlRecursively(this, "NoteLabel1"));
      }
    }
    
    public DropDownList Priority1
    {
      get
      {
        return ((DropDownList)MiscUtils.FindControlRecursively(this, "Priority1"));
      }
    }

    public Literal PriorityLabel1
    {
      get
      {
        return ((Literal)MiscUtils.FindControlRecursively(this, "PriorityLabel1"));
      }
    }
    
    public DropDownList Status1
    {
      get
      {
        return ((DropDownList)MiscUtils.FindControlRecursively(this, "Status1"));
      }
    }

    public Literal StatusLabel1
    {
      get
      {
        return ((Literal)MiscUtils.FindControlRecursively(this, "StatusLabel1"));
      }
    }
    
    public TextBox StepsToReproduce1
    {
      get
      {
        return ((TextBox)MiscUtils.FindControlRecursively(this, "StepsToReproduce1"));
      }
    }
    
    public Literal StepsToReproduceLabel1
    {
      get
      {
        return ((Literal)MiscUtils.FindControlRecursively(this, "StepsToReproduceLabel1"));
      }
    }
    
    public DropDownList UserId2
    {
      get
      {
        return ((DropDownList)MiscUtils.FindControlRecursively(this, "UserId2"));
      }
    }

    public ImageButton UserId2AddRecordLink
    {
      get
      {
        return ((ImageButton)MiscUtils.FindControlRecursively(this, "UserId2AddRecordLink"));
      }
    }

    public Literal UserIDLabel1
    {
      get
      {
        return ((Literal)MiscUtils.FindControlRecursively(this, "UserIDLabel1"));
      }
    }
    

    #endregion


    #region ModifyRedirect and DataBinding Functions

    /// <summary>
    /// Fetches the record before rewriting a redirect URL. A failed fetch is swallowed and matters
    /// only when the URL holds "{" placeholders that need record values. In that case the localized
    /// "not initialized" error is thrown; otherwise the URL goes to the four-argument overload with
    /// a possibly null record.
    /// </summary>
    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
    {
      BugsTraceRecord rec = null;
      try
      {
        rec = this.GetRecord();
      }
      catch (Exception) { }
      
      if (rec == null && url.IndexOf("{") >= 0)
      {
        // Localized text: Err:RecDataSrcNotInitialized=Record DataSource control is not initialized.
        throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "buglog"));
      }
      
      return ModifyRedirectUrl(url, arg, rec, bEncrypt);
    }

    /// <summary>
    /// Prefers the loaded DataSource. Otherwise it reads by RecordUniqueId without caching the
    /// result, and it throws the localized error when neither is available.
    /// </summary>
    public BugsTraceRecord  GetRecord()
    {
      if (this.DataSource != null)
      {
        return this.DataSource;
      }

      if (this.RecordUniqueId != null) {

        return BaseBugsTraceTable.GetRecord(this.RecordUniqueId, true);
      }

      // Localized text: Err:RetrieveRec=Unable to retrieve the data for the record.
      throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "buglog"));
    }

    #endregion

    
  }
  
}
