/*
 * Loads, shows and saves one priority-level record through a single PriorityLevel text box on a
 * web form. During PreRender, inside a database transaction, it runs LoadData and then DataBind,
 * but only when the page has no error and it is a refresh or the DataChanged or ResetData flag is
 * set. LoadData picks the record by the RecordUniqueId kept in view state, then by the
 * PriorityLevel query-string key, and otherwise starts a blank record. SaveData reloads the row,
 * compares checksums to detect a change by someone else, parses the text box, saves, and sets the
 * flags so the next PreRender rebinds. IsNewRecord and CheckSum travel between postbacks in view
 * state.
 */
#region "Imports"

using System;
using System.Configuration;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;
using testing.Business;

#endregion
namespace testing.UI.Controls.AddPriorityLevelPage
{
#region "Class BasePriorityLevelRecordControl"

public class BasePriorityLevelRecordControl : BaseApplicationRecordControl
{
        #region "Event Handlers"

        public BasePriorityLevelRecordControl()
        {
            // Control_PreRender is private, so the reload step always runs, while the Init and
            // Load handlers are virtual and empty so subclasses can override them.
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }

        protected virtual void Control_Init(object sender, System.EventArgs e) {
        }

        protected virtual void Control_Load(object sender, System.EventArgs e)
        {
        
		}
		
		#endregion

    #region "Helper Properties"
    
  public virtual bool IsNewRecord {
    get {
      return _IsNewRecord;
    }
    set {
      _IsNewRecord = value;
    }
  }
  /// <summary>
  /// Defaults to true and turns false only when DataBind sees a row that already exists in the
  /// database; Delete does nothing while it is true.
  /// </summary>
  private bool _IsNewRecord = true;

  public virtual bool DataChanged {
    get {
      return _DataChanged;
    }
    set {
      _DataChanged = value;
    }
  }
  /// <summary>
  /// Only SaveData sets this. It is not kept in view state, so it lasts for one request, long
  /// enough to make PreRender reload.
  /// </summary>
  private bool _DataChanged = false;

  public virtual bool ResetData {
    get {
      return _ResetData;
    }
    set {
      _ResetData = value;
    }
  }
  private bool _ResetData = false;

 

  /// <summary>
  /// DataBind sets this to the record's key in XML form. LoadData prefers it over the query string,
  /// and Delete turns it back into a key.
  /// </summary>
  public string RecordUniqueId {
    get {
      return (string)this.ViewState["BasePriorityLevelRecordControl_Rec"];
    }
    set {
      this.ViewState["BasePriorityLevelRecordControl_Rec"] = value;
    }
  }

  public testing.Business.PriorityLevelRecord  DataSource {
    get {
      return _DataSource;
    }
    set {
      _DataSource = value;
    }
  }
  private testing.Business.PriorityLevelRecord  _DataSource = null;




  public virtual string CheckSum {
    get {
      return _checkSum;
    }
    set {
      _checkSum = value;
    }
  }
  /// <summary>
  /// DataBind fills this only while it is blank, so the checksum from the first bind survives
  /// postbacks through view state until SaveData clears it.
  /// </summary>
  private string _checkSum = "";

        public virtual int TotalPages
        {
            get
            {
                return _TotalPages;
            }
            set
            {
                _TotalPages = value;
            }
        }
      private int _TotalPages = 1;

      public virtual int PageIndex
      {
          get
          {
              return _PageIndex;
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
              return _DisplayLastPage;
          }
          set
          {
              _DisplayLastPage = value;
          }
      }
      private bool _DisplayLastPage = false;

  #region "Control Properties"

  
  public System.Web.UI.WebControls.TextBox PriorityLevel {
    get {
      // The control is searched for by ID on each access and is not cached.
      return ((System.Web.UI.WebControls.TextBox)(MiscUtils.FindControlRecursively(this, "PriorityLevel")));
    }
  }

  public System.Web.UI.WebControls.Literal PriorityLevelLabel {
    get {
      return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "PriorityLevelLabel")));
    }
  }
  
  public System.Web.UI.WebControls.Literal PriorityLevelTitle {
    get {
      return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "PriorityLevelTitle")));
    }
  }



        #endregion
  #endregion

  /// <summary>
  /// The result depends on the branch. A stored id fetches that row, a query-string filter copies
  /// the first row found, and no filter gives an unsaved blank record that later binds to the
  /// column default.
  /// </summary>
  public virtual void LoadData() {
    if(this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
      this.DataSource = BasePriorityLevelTable.GetRecord(this.RecordUniqueId, true);
    else {
      WhereClause wc = this.CreateWhereClause();
      if(wc != null && wc.RunQuery == true) {
        testing.Business.PriorityLevelRecord[] recList = BasePriorityLevelTable.GetRecords(wc, null, 0, 2);
        // A query-string key that matches no row is an error rather than a fall back to a blank
        // record.
        if(recList.Length == 0)
          throw new Exception(Page.GetResourceValue("Err:NoRecRetrieved", "testing"));
        this.DataSource = (testing.Business.PriorityLevelRecord)BaseRecord.Copy(recList[0], false);
      } else
        this.DataSource = new testing.Business.PriorityLevelRecord ();
    }
  }

  public override void DataBind() {
    // The base binding runs first, and a null DataSource then leaves the controls as they are.
    base.DataBind();
    
    if(this.DataSource == null)
      return;

  // For checksum functionality
    if(this.DataSource.GetCheckSumValue() != null)
      if(this.CheckSum == null || this.CheckSum.Trim().Length == 0)
        this.CheckSum = this.DataSource.GetCheckSumValue().Value;

    
    // Populate UI controls from respective column values
      

      if(this.DataSource.PriorityLevelSpecified) {
        // A value the record actually holds is shown formatted; otherwise the column's formatted
        // default is shown.
        string formattedValue = this.DataSource.Format(testing.Business.BasePriorityLevelTable.PriorityLevel);
        this.PriorityLevel.Text = formattedValue;
      } else
        this.PriorityLevel.Text = testing.Business.BasePriorityLevelTable.PriorityLevel.Format(testing.Business.BasePriorityLevelTable.PriorityLevel.DefaultValue);

    // Setting the IsNewRecord property
    this.IsNewRecord = true;
    // Only a record already in the database gets an id, so a blank record stays new and keeps no
    // RecordUniqueId.
    if(this.DataSource.IsCreated) {
      this.IsNewRecord = false;
      this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
    }
  }

  

  public virtual void SaveData() {
      // LoadData runs first so the checksum below comes from the row as it is now stored and not
      // from the earlier bind. If the stored CheckSum differs, another user changed the row in
      // between and the save stops with an error.
      this.LoadData();
      
      // For checksum functionality
      if(this.DataSource.GetCheckSumValue() != null && this.CheckSum != null && this.CheckSum != this.DataSource.GetCheckSumValue().Value)
        throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "testing"));
      // validate
      this.Validate();
      
      // get the UI data into the DataSource
      this.GetUIData();

      // Save data only if anything is modified
      if(this.DataSource.IsAnyValueChanged)
        this.DataSource.Save();

      // These flags make PreRender reload and rebind after the save. Clearing CheckSum lets
      // DataBind take the saved row's new checksum.
      this.DataChanged = true;
      this.ResetData = true;
      this.CheckSum = "";
  }
  public virtual void GetUIData() {
      bool systemException = false;
      
      // The loop stops at the first auto-increment column. If one exists, the text is parsed into
      // a new blank record instead of the loaded one.
      foreach (BaseColumn column in BasePriorityLevelRecord.TableUtils.TableDefinition.Columns)
      {
          if (column.ColumnType == BaseColumn.ColumnTypes.AutoIncrement)
          {
              systemException = true;  
              break;
          }
      }
      if (systemException)
      {
          this.DataSource = new testing.Business.PriorityLevelRecord();
      }
      this.DataSource.Parse(this.PriorityLevel.Text, testing.Business.BasePriorityLevelTable.PriorityLevel);
  }

  public virtual WhereClause CreateWhereClause() {
      // The table singleton's InnerFilter is cleared so no filter left over from earlier use is
      // applied to this lookup.
      testing.Business.PriorityLevelTable.Instance.InnerFilter = null;
      WhereClause wc = new WhereClause();
      
    string IdValue = Page.Request.QueryString["PriorityLevel"];
    // A missing or empty key returns null, which makes LoadData start a blank record.
    if(IdValue == null || IdValue.Length == 0)
      return null;

    HttpContext.Current.Session["SelectedID"] = IdValue;

    // An XML key has its PriorityID value extracted. A plain value is compared to PriorityID
    // directly, so ?PriorityLevel=5 gives PriorityID = "5".
    if(KeyValue.IsXmlKey(IdValue)) {
      KeyValue pkValue = KeyValue.XmlToKey(IdValue);
      wc.iAND(testing.Business.PriorityLevelTable.PriorityID, BaseFilter.ComparisonOperator.EqualsTo, pkValue.GetColumnValue(testing.Business.PriorityLevelTable.PriorityID).ToString());
    } else {
      wc.iAND(testing.Business.PriorityLevelTable.PriorityID, BaseFilter.ComparisonOperator.EqualsTo, IdValue.ToString());
    }
    return wc;
  }

  /// <summary>
  /// This overload ignores its search arguments and returns a WhereClause with no conditions.
  /// </summary>
  public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators) {
      testing.Business.PriorityLevelTable.Instance.InnerFilter = null;
      WhereClause wc = new WhereClause();

      string appRelativeVirtualPath = (string)HttpContext.Current.Session["AppRelatvieVirtualPath"];
      return wc;
  }

  /// <summary>
  /// This does nothing here. SaveData calls it after the checksum test and before GetUIData, so an
  /// override can stop the save by throwing.
  /// </summary>
  public virtual void Validate() { }
  
  public virtual void Delete() {
        if(this.IsNewRecord)
            return;
    
      // RecordUniqueId holds the XML key that DataBind stored for this saved record.
      KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
      testing.Business.PriorityLevelTable.DeleteRecord(pk);
  }

  #region "Helper Methods"

        /// <summary>
        /// Builds a display snippet of resultItem around prefixText, limited to columnLength and
        /// cut to the line that holds the match. The snippet is added to resultList only if it is
        /// not already there, and the return value tells whether it was added.
        /// </summary>
        public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, 
        string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch,   
                    string AutoTypeAheadWordSeparators, ArrayList resultList) 
        { 
            // This is a case-insensitive position found by lowercasing both strings, and it is -1
            // when there is no match.
            int matchedAt = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));  
            string stringTOSendToResult = null;
            bool patternNoMatched = false;
            bool matchAdded = false;
            if(StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && matchedAt != 0)
            {
                // The separators are used as a raw regex in front of the escaped prefix, so the
                // match index points at the separator character.
                System.Text.RegularExpressions.Regex patternToSearch = new System.Text.RegularExpressions.Regex(AutoTypeAheadWordSeparators+System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                if(patternToSearch.IsMatch(resultItem))
                {  
                    matchedAt = patternToSearch.Match(resultItem).Index; 
                    patternNoMatched = true;
                } 
                // When the separator is not a space, \S* backs up to the start of the word. For
                // "High-Priority", prefix "pri" and separators "[-]": IndexOf gives 5, "[-]pri"
                // matches at 4, and "\S*[-]pri" matches at 0.
                if(matchedAt >= 0 && resultItem[matchedAt].ToString() != " ")
                {
                    System.Text.RegularExpressions.Regex patternToSearchExtended = new System.Text.RegularExpressions.Regex(@"\S*" + AutoTypeAheadWordSeparators+System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    if(patternToSearchExtended.IsMatch(resultItem))
                    {  
                        matchedAt = patternToSearchExtended.Match(resultItem).Index; 
                        patternNoMatched = true;
                    } 
                }
            }
            // The item is accepted when it starts with the prefix, when a word pattern matched, or
            // in anywhere mode.
            if(matchedAt == 0 || patternNoMatched || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring")) 
            {
                if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
                {
                    
                    System.Text.RegularExpressions.Regex patternToSearch = new System.Text.RegularExpressions.Regex(@"\S*" + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    if(StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
                    {  
                        if(patternToSearch.IsMatch(resultItem))
                        {
                            matchedAt = patternToSearch.Match(resultItem).Index;
                            patternNoMatched = true;
                        }
                    }
                    // An example with columnLength 20 and an item of length 30: at matchedAt 12,
                    // 18 characters remain, which fit, giving "..." plus the last 18 characters.
                    // At matchedAt 5, the result is "..." plus 14 characters plus "...", which is
                    // 20 in total.
                    if(resultItem.Length-matchedAt <= columnLength) 
                    {
                        if(matchedAt == 0) 
                            stringTOSendToResult = resultItem;
                        else
                            stringTOSendToResult = "..."+resultItem.Substring(matchedAt, (resultItem.Length-matchedAt));
                    } 
                    else 
                    {   
                        if(matchedAt == 0) 
                            stringTOSendToResult =  resultItem.Substring(matchedAt, columnLength-3) + "...";
                        else
                            stringTOSendToResult = "..."+ resultItem.Substring(matchedAt, (columnLength-6)) + "...";
                    }
                }
                else if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
                {
                    // The window is centred on the match. With columnLength 20 and a length of 50,
                    // matchedAt 30 gives middle 10 and "..." + Substring(20, 20) + "...".
                    int middle = columnLength/2;
                    if(resultItem.Length <= columnLength) 
                        stringTOSendToResult = resultItem;
                    else if(matchedAt+prefixText.Length == columnLength)
                        stringTOSendToResult =  resultItem.Substring(0, columnLength) + "..."; 
                    else if((resultItem.Length-matchedAt) < (columnLength-middle)) 
                        stringTOSendToResult = "..."+ resultItem.Substring(resultItem.Length-columnLength, columnLength); 
                    else if(matchedAt <= middle) 
                        stringTOSendToResult =  resultItem.Substring(0, columnLength) +"...";
                    else 
                        stringTOSendToResult = "..."+ resultItem.Substring(matchedAt-middle, columnLength) + "...";
                }
                else if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
                {
                    // matchedAt moves to the first whitespace after the match start, which is the
                    // end of the matched word. For "Urgent priority" and columnLength 20 this
                    // gives "Urgent...".
                    System.Text.RegularExpressions.Regex patternToSearchStop = new System.Text.RegularExpressions.Regex(@"\s", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    if(patternToSearchStop.IsMatch(resultItem, matchedAt+1)) 
                        matchedAt = patternToSearchStop.Match(resultItem,matchedAt+1).Index;
                    else
                        matchedAt = resultItem.Length;
                    if(matchedAt > resultItem.Length) 
                        matchedAt = resultItem.Length;
                    if(matchedAt <= columnLength) 
                    {
                        if(matchedAt == resultItem.Length) 
                            stringTOSendToResult = resultItem.Substring (0, matchedAt);
                        else
                            stringTOSendToResult = resultItem.Substring (0, matchedAt) + "...";
                    } 
                    else 
                    {  
                        if(matchedAt == resultItem.Length) 
                            stringTOSendToResult = "..." + resultItem.Substring (matchedAt - (columnLength - 3), (columnLength-3));
                        else
                            stringTOSendToResult = "..." + resultItem.Substring (matchedAt - (columnLength - 6), (columnLength - 6)) + "...";
                    }
                }   
                // To retrieve text between Lines
                int StrForRegExMatch = stringTOSendToResult.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
                // This is the prefix's position inside the snippet, set to 0 if trimming removed
                // it, and both line-break searches start from it.
                if(StrForRegExMatch < 0) StrForRegExMatch = 0;
                // The snippet is cut at the first line break at or after the match, and a trailing
                // "..." is kept.
                System.Text.RegularExpressions.Regex getBackMatch = new System.Text.RegularExpressions.Regex(@"(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                int forBackMatch = -1;
                if(getBackMatch.IsMatch(stringTOSendToResult, StrForRegExMatch)) 
                    forBackMatch = getBackMatch.Match(stringTOSendToResult,StrForRegExMatch).Index; 
                if(forBackMatch > -1) 
                {   
                    if(stringTOSendToResult.EndsWith("...")) 
                        stringTOSendToResult = (stringTOSendToResult.Substring (0, forBackMatch) + "...");
                    else 
                        stringTOSendToResult = stringTOSendToResult.Substring (0, forBackMatch); 
                }

                // A right-to-left search from the match finds the last line break before it, and
                // the text after that break is kept, so only the matching line remains.
                System.Text.RegularExpressions.Regex getBackMatchFromRight = new System.Text.RegularExpressions.Regex(@"(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.RightToLeft);

                int forBackMatchFromRight = -1;
                if(getBackMatchFromRight.IsMatch(stringTOSendToResult, StrForRegExMatch)) 
                    forBackMatchFromRight = getBackMatchFromRight.Match(stringTOSendToResult,StrForRegExMatch).Index; 
                if(forBackMatchFromRight > -1) 
                {   
                    if(stringTOSendToResult.StartsWith("...")) 
                        stringTOSendToResult = ("..." + stringTOSendToResult.Substring (forBackMatchFromRight + getBackMatchFromRight.Match(stringTOSendToResult, StrForRegExMatch).Length));
                    else 
                        stringTOSendToResult = stringTOSendToResult.Substring (forBackMatchFromRight + getBackMatchFromRight.Match(stringTOSendToResult, StrForRegExMatch).Length); 
                }
                // to retrieve text between Lines end

                if(stringTOSendToResult != null && !resultList.Contains(stringTOSendToResult)) 
                {
                    // Contains is checked first, so the same snippet from several items is listed
                    // once.
                    resultList.Add(stringTOSendToResult);
                    matchAdded = true;
                }
            }
            return matchAdded; 
        }
  #endregion

  #region "Page Event Handlers"

  private void Control_PreRender(object sender, System.EventArgs e) {
      try {
        // Loading and binding run inside one transaction. EndTransaction in finally closes it even
        // after an error.
        DbUtils.StartTransaction();

        if(!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
              this.LoadData();
              this.DataBind();
        }
            }
            catch (Exception ex) {
              // Errors are shown to the user as a script alert instead of failing the page.
              MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            
            } finally {
              DbUtils.EndTransaction();
            }
  }

  #endregion       
  protected override void LoadViewState(object savedState){
    // The base state must load first, because the keys written in SaveViewState live in it. Empty
    // values keep the field defaults.
    base.LoadViewState(savedState);
    string isNewRecord = (string)this.ViewState["IsNewRecord"];
    if(isNewRecord != null && isNewRecord.Length > 0)
      this.IsNewRecord = Boolean.Parse(isNewRecord);
    string chkSum = (string)this.ViewState["CheckSum"];
    if(chkSum != null && chkSum.Length > 0)
      this.CheckSum = chkSum;
  }

  protected override object SaveViewState() {
    // These values are written before base.SaveViewState, so they are included in the state it
    // returns.
    this.ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
    this.ViewState["CheckSum"] = this.CheckSum;
    return base.SaveViewState();
  }
  
  // URL Expression methods

  public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
  {
      testing.Business.PriorityLevelRecord rec = null;      
      
      try {
        // Any error from GetRecord is ignored and leaves rec as null.
        rec = this.GetRecord();
      } catch(Exception) {
      }

      // A URL containing "{" needs a record to fill in values, so a missing one is an error.
      if(rec == null && url.IndexOf("{") >= 0)
        throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "testing"));

      return base.ModifyRedirectUrl(url, arg, rec, bEncrypt);
  }

  public testing.Business.PriorityLevelRecord GetRecord()
  {
      // When no data has been loaded, this returns a new unsaved record.
      if(this.DataSource != null)
        return this.DataSource;
    
      return new testing.Business.PriorityLevelRecord();
  }

  public new BaseApplicationPage Page
  {
      get
      {
          // Page is hidden here with a cast to BaseApplicationPage, so this control can use
          // GetResourceValue, ErrorOnPage and IsPageRefresh.
          return ((BaseApplicationPage)base.Page);
      }
  }
}

#endregion
}
