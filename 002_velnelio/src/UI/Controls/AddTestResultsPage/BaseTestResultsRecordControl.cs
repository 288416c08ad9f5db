#region "Imports"

using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections;
using System.Text.RegularExpressions;
using System.Net.Mail;
using System.Web.Script.Serialization;
using System.Security.Cryptography;
using FredCK.FCKeditorV2;
using AjaxControlToolkit;
using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using velnelio.Business;

#endregion

namespace velnelio.UI.Controls.AddTestResultsPage
{
#region "Class BaseTestResultsRecordControl"

/// <summary>
/// Provides a base implementation for the TestResultsRecordControl control.
/// </summary>
/// <remarks>
/// The BaseTestResultsRecordControl class defines event handlers and methods that encapsulate
/// functionality specific to the TestResultsRecordControl control. Typically,
/// since ASP.NET pages does not natively support inheritance, this code resides in the  
/// user control itself. This approach of defining the  
/// control logic in a base class is there for advanced developers 
/// who wish to further extend the functionality provided by the
/// framework.
/// </remarks>
  public class BaseTestResultsRecordControl : BaseApplicationRecordControl
  {
        #region "Constructors and other initializators"

    public BaseTestResultsRecordControl()
    {
      // Init and Load call virtual methods so subclasses can extend them. PreRender stays private.
      this.Init += new EventHandler(Control_Init);
      this.Load += new EventHandler(Control_Load);
      this.PreRender += new EventHandler(Control_PreRender);
    } // constructor

    protected virtual void Control_Init(object sender, System.EventArgs e)
    {
    } // Control_Init
    
    protected virtual void Control_Load(object sender, EventArgs e)
    {
    } // Control_Load

    #endregion

        #region "Public Methods"

    public virtual void LoadData()
    {
      // An id kept in ViewState from an earlier DataBind takes priority over the query string.
      if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0) {
        this.DataSource = BaseTestResultsTable.GetRecord(this.RecordUniqueId, true);
        return;
      }

      // Since this is a row in the data table, perform a search by primary key (the ID column being the primary key)
      WhereClause wc = this.CreateWhereClause();
      // With no key in the address, a blank record is used and the control acts as an add form.
      if (wc == null || wc.RunQuery == false) {
        // No Primary Key specified so create a new record.
        this.DataSource = new TestResultsRecord();
        return;
      }
      // Retrieve the record from the database
      TestResultsRecord[] recList = BaseTestResultsTable.GetRecords(wc, null, 0, 2);
      // A key was given but matched no row, so this is treated as an error rather than as a new
      // record.
      if (recList.Length == 0) {
        throw new Exception(Page.GetResourceValue("Err:NoRecRetrieved", "velnelio"));
      }

      this.DataSource = (TestResultsRecord)recList[0].Copy(false);
    }

    public override void DataBind()
    {
      base.DataBind();

      // Make sure that the DataSource is initialized.
      if (this.DataSource == null) {
        return;
      }
        
      // CheckSum is filled only while empty. The value taken at first display then survives
      // postbacks through ViewState, and SaveData compares it with the freshly loaded record.
      if (this.DataSource.GetCheckSumValue() != null) {
        if (this.CheckSum == null || this.CheckSum.Trim().Length == 0) {
          this.CheckSum = this.DataSource.GetCheckSumValue().Value;
        }
      }

      // For each field, check to see if a value is specified.  
      // If a value is specified, then format the value for display.  
      // If no value is specified, use the default value (formatted).
        
      if (this.DataSource.TestResultSpecified) {
        string formattedValue = this.DataSource.Format(BaseTestResultsTable.TestResult);
        this.TestResult.Text = formattedValue;
      }
      else
      {  this.TestResult.Text = BaseTestResultsTable.TestResult.Format(BaseTestResultsTable.TestResult.DefaultValue);
      }

      // A record counts as existing only when IsCreated. Its id is then stored so later postbacks
      // and Delete use it.
      this.IsNewRecord = true;
          
      // Setup the edit and delete buttons.
      if (this.DataSource.IsCreated) {
        this.IsNewRecord = false;
        this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
      }
    }

    public virtual void SaveData()
    {
      // 1. Load the existing record from the database. Since we save the entire record, this ensures 
      // that fields that are not displayed also properly initialized.
      this.LoadData();
    
      // The checksum is a hidden value that is stored in the HTML.
      // It is used to ensure that you are saving the values
      // that the user has changed and to avoid collisions where
      // two users are updating the same record.  If this value does not match
      // then there is a concurrency error and the changes by the current user are rejected.
      if (this.DataSource.GetCheckSumValue() != null && this.CheckSum != null && this.CheckSum != this.DataSource.GetCheckSumValue().Value) {
        throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "velnelio"));
      }

      // 2. Validate the data.  Overload within your .aspx page for added functionality.
      this.Validate();

      // 4. Set the values in the record with data from UI controls.  Again, overload for added functionality.
      this.GetUIData();

      // 5. Save the record to the database.
      if (this.DataSource.IsAnyValueChanged) {
        // Save runs only when a value changed, so an unchanged form issues no write.
        this.DataSource.Save();
      }

      // 5. Refresh all user interface controls with values from record.
      this.DataChanged = true;

      // ResetData makes Control_PreRender reload and rebind, so the screen shows the stored
      // values.
      this.ResetData = true;
    
      // Reset the CheckSum so that if you press save again it does not force a concurrency validation.  
      // If the save is successful, a new checksum will be generated and the record will be displayed
      // on the users screen.
      this.CheckSum = "";
    }

    public virtual void GetUIData()
    {
      bool recordCreatedInGetUIData = false;
      // If the table definition has any Timestamp column, the loaded record is replaced by a new
      // TestResultsRecord. Only TestResult is then carried over from the form.
      foreach (BaseColumn col in TestResultsRecord.TableUtils.TableDefinition.Columns) {
        if (col.ColumnType == BaseClasses.Data.BaseColumn.ColumnTypes.Timestamp) {
          recordCreatedInGetUIData = true;
        }
      }
      if (recordCreatedInGetUIData) {
        this.DataSource = new TestResultsRecord();
      }
      this.DataSource.Parse(this.TestResult.Text, BaseTestResultsTable.TestResult);

    }
    
    public virtual WhereClause CreateWhereClause()
    {
      // Clean up the hashtable if it exists to prevent leakage.
      TestResultsTable.Instance.InnerFilter = null;
      WhereClause wc = new WhereClause();
      string tableName = "TestResults";
      String qsKey = Page.Request.QueryString[tableName];

      // Retrieve the record id from the URL parameter.
      if (qsKey == null || qsKey.Length == 0 ) {
        return null;
      }
      // store key info in session like web grids
      HttpContext.Current.Session["SelectedID"] = qsKey;

      // The query value may be an XML-serialized key or a plain TestResultID value. Both become
      // the same equality filter.
      if (BaseClasses.Data.KeyValue.IsXmlKey(qsKey)) {
        KeyValue pkValue = KeyValue.XmlToKey(qsKey);
        wc.iAND(BaseTestResultsTable.TestResultID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, pkValue.GetColumnValue(BaseTestResultsTable.TestResultID).ToString());
        return wc;
      }
      wc.iAND(BaseTestResultsTable.TestResultID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, qsKey);
      return wc;
    }

    // Use this overload of the CreateWhereClause method in order to search records based on the filter criteria.
    public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
    {
      // Clean up the hashtable if it exists to prevent leakage.
      TestResultsTable.Instance.InnerFilter = null;
      WhereClause wc = new WhereClause();
      string appRelativeVirtualPath = (string)HttpContext.Current.Session["AppRelatvieVirtualPath"];
      return wc;
    }
  
    public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
    {
      // A case-insensitive position, or -1 when prefixText is not in resultItem.
      int index = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
      String resultItemText = null;
      bool bMatch = false;
      bool suggestionFound = false;  

      // need to do this step for search which is "Words Starting With Search Text" and which doesn't have text at the beginning of matched string
      if ((StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring")) && (index != 0)) {
        Regex regExPattern = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
        if  (regExPattern.IsMatch(resultItem)) {
          index = regExPattern.Match(resultItem).Index;
          bMatch = true;
        }
          
        //if there is still not a match, then we need to look for a word with any number of whitepace characters preceding it
        if  (index >= 0 && resultItem[index].ToString() != " ") {
          regExPattern = new Regex("\\S*" + AutoTypeAheadWordSeparators +  Regex.Escape(prefixText), RegexOptions.IgnoreCase);
          if  (regExPattern.IsMatch(resultItem)) {
            index = regExPattern.Match(resultItem).Index;
            bMatch = true;
          }
        }
      }

      
      // An item is accepted when the text starts with the prefix, when a word-start regex matched,
      // or when in anywhere mode.
      if ((index == 0) || (bMatch == true) || (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))) {
        // need to do this step for search which is "Words Starting With Search Text" and with and without text at the beginning of matched string
        if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring")) {
          Regex regExPattern = new Regex("\\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
          if ((StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring")) && regExPattern.IsMatch(resultItem))
          {
            index = regExPattern.Match(resultItem).Index;
            bMatch = true;
          }

          // The ellipses count toward columnLength. With columnLength 20, a 30-character item and
          // index 0, this gives 17 characters plus "...". With index 5, 25 characters remain, so
          // the result is "..." plus 14 characters plus "...", which is 20 in total.
          if ((resultItem.Length - index) <= columnLength) {
            if (index == 0) {
              resultItemText = resultItem;
            }
            else {
              resultItemText = "..." + resultItem.Substring(index, resultItem.Length - index);
            }
          }
          else {
            if (index == 0) {
              resultItemText = resultItem.Substring(index, columnLength - 3) + "...";
            }
            else {
              resultItemText = "..." + resultItem.Substring(index, columnLength - 6) + "...";
            }
          }
        }
        else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring")) {
          //calculate the middle of the columnLength -- this is where we want the found text to be
          int middleColumnLength = columnLength / 2;

          //full length of item is less then the longest allowed we place
          if (resultItem.Length <= columnLength) {
            resultItemText = resultItem;
          }
          //index of item is at the end of the result item, there has to be the search text at the end, we check for when the whole 
          else if ((index + prefixText.Length) == columnLength) {
            resultItemText = resultItem.Substring(0, columnLength) + "...";
          }
          //special case when index is around the last 3 characters
          else if ((resultItem.Length - index) < (columnLength - middleColumnLength)) {
            resultItemText = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
          }
          //special case when index is around the first 3 character
          else if (index <= middleColumnLength) {
            resultItemText = resultItem.Substring(0, columnLength) + "...";
            //normal case
          }
          else {
            // The window starts middleColumnLength before the match. With index 40 and
            // columnLength 20, it shows characters 30 through 49.
            resultItemText = "..." + resultItem.Substring(index - middleColumnLength, columnLength) + "...";
          }
        }
        else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring")) {
          // For end display, index moves to the first whitespace after the match start, or to the
          // end of the text. The word containing the match is then shown whole.
          Regex regExPattern = new Regex(@"\s", RegexOptions.IgnoreCase);

          //if phrase was found at beginning of matched text, we need to look for a word with any number of whitepace characters succeeding it, and display it as the part of matched text
          if  (regExPattern.IsMatch(resultItem, index + 1)) {
            index = regExPattern.Match(resultItem, index + 1).Index;
          }
          //no more whitespace characters left, that means the end of the result item has come
          else {
            index = resultItem.Length;
          }

          //index is more then length -- this can happend by extending the index by the length of the serach text
          if (index > resultItem.Length) {
            index = resultItem.Length;
          }

          // If the end position fits, the text is shown from the start. Otherwise the trailing
          // characters before index are shown. With columnLength 20 and index 50 at the end of the
          // text, that is "..." plus characters 33 through 49.
          if (index <= columnLength) {
            if (index == resultItem.Length) {
              resultItemText = resultItem.Substring(0, index);
            }
            else {
              resultItemText = resultItem.Substring(0, index) + "...";
            }
          }
          else {
            if (index == resultItem.Length) {
              resultItemText = "..." + resultItem.Substring(index - (columnLength - 3), columnLength - 3);
            }
            else {
              resultItemText = "..." + resultItem.Substring(index - (columnLength - 6), columnLength - 6) + "...";
            }
          }
        }

        // The prefix is located again inside the shortened text, so line breaks are judged
        // relative to the visible match.
        int indexPrefixWhenRegex = resultItemText.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
        if (indexPrefixWhenRegex < 0) indexPrefixWhenRegex = 0;

        Regex regSearchEndOfLine = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase);
        int indexRegSearchEndOfLine = -1;
        // The suggestion is cut at the first line break after the match, keeping a trailing
        // ellipsis if there was one.
        if (regSearchEndOfLine.IsMatch(resultItemText, indexPrefixWhenRegex)) {
          indexRegSearchEndOfLine = regSearchEndOfLine.Match(resultItemText, indexPrefixWhenRegex).Index; 
        }
        if (indexRegSearchEndOfLine > -1) {
          if (resultItemText.EndsWith("...")) {
            resultItemText = resultItemText.Substring(0, indexRegSearchEndOfLine) + "...";
          }
          else {
            resultItemText = resultItemText.Substring(0, indexRegSearchEndOfLine);
          }
        }

        // RightToLeft finds the last line break before the match. Everything up to and including
        // it is dropped, keeping a leading ellipsis.
        Regex regSearchBeginningOfLine = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase|RegexOptions.RightToLeft);
        int indexRegSearchBeginningOfLine = -1;
        if (regSearchBeginningOfLine.IsMatch(resultItemText, indexPrefixWhenRegex)) {
          indexRegSearchBeginningOfLine = regSearchBeginningOfLine.Match(resultItemText, indexPrefixWhenRegex).Index; 
        }              
        if (indexRegSearchBeginningOfLine > -1) {
          if (resultItemText.StartsWith("...")) {
            resultItemText = "..." + resultItemText.Substring(indexRegSearchBeginningOfLine + regSearchBeginningOfLine.Match(resultItemText, indexPrefixWhenRegex).Length);
          }
          else {
            resultItemText = resultItemText.Substring(indexRegSearchBeginningOfLine + regSearchBeginningOfLine.Match(resultItemText, indexPrefixWhenRegex).Length);
          }
        }

        // Duplicates are skipped. True is returned only when a new entry was added.
        if ((resultItemText != null) && (!resultList.Contains(resultItemText))) {
          resultList.Add(resultItemText);
          suggestionFound = true;
        }
      }
      return suggestionFound;
    }

    public virtual void Validate()
    {
    }

    public virtual void Delete()
    {
      // A record that was never stored has nothing to delete.
      if (this.IsNewRecord) {
        return;
      }

      // RecordUniqueId holds the XML key written by DataBind.
      KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
      BaseTestResultsTable.DeleteRecord(pk);
    }

        #endregion

        #region "Event Handlers"

    private void Control_PreRender(object sender, System.EventArgs e)
    {
      try {
        // The reload runs inside a transaction that is always ended. Any exception is shown as a
        // script alert and does not propagate.
        DbUtils.StartTransaction();

        // Reloading happens only when the page has no error, so a failed save keeps the user's
        // typed text on screen.
        if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
          this.LoadData();
          this.DataBind();
        }
      }
      catch (Exception ex) {
        BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally {
        DbUtils.EndTransaction();
      }
    }

        #endregion
  
  #region Utility Functions

    /// <summary>
    /// Only non-empty ViewState values replace the defaults, so a missing entry leaves IsNewRecord
    /// true and CheckSum empty.
    /// </summary>
    protected override void LoadViewState(object savedState)
    {
      base.LoadViewState(savedState);
      string isNewRecord = (string)ViewState["IsNewRecord"];
      if (isNewRecord != null && isNewRecord.Length > 0) {
        this.IsNewRecord = Boolean.Parse(isNewRecord);
      }
      string orCheckSum = (string)ViewState["CheckSum"];
      if (orCheckSum != null && orCheckSum.Length > 0) {
        this.CheckSum = orCheckSum;
      }
    }

    protected override object SaveViewState()
    {
      // IsNewRecord is stored as text and read back with Boolean.Parse.
      ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
      ViewState["CheckSum"] = this.CheckSum;
      return base.SaveViewState();
    }
    
    public virtual bool IsNewRecord
    {
      get { return this._IsNewRecord; }
      set { this._IsNewRecord = value; }
    }
      private bool _IsNewRecord = true;
   
    public virtual bool DataChanged
    {
      get { return this._DataChanged;}
      set { this._DataChanged = value; }
    }
      private bool _DataChanged = false;

    public virtual bool ResetData
    {
      get { return this._ResetData; }
      set { this._ResetData = value; }
    }
      private bool _ResetData = false;

    public String RecordUniqueId
    {
      // Kept in ViewState so the record identity survives postbacks. DataChanged and ResetData are
      // plain fields and start false on every request.
      get { return ((string)(this.ViewState["BaseTestResultsRecordControl_Rec"])); }
      set { this.ViewState["BaseTestResultsRecordControl_Rec"] = value; }
    }
    
    public TestResultsRecord DataSource
    {
      get { return this._DataSource; }
      set { this._DataSource = value; }
    }
      private TestResultsRecord _DataSource = null;
      public virtual string CheckSum
    {
      get { return this._checkSum; }
      set { this._checkSum = value; }
    }
      private string _checkSum = "";

    public virtual int TotalPages
    {
      get { return this._TotalPages; }
      set { this._TotalPages = value; }
    }
      private int _TotalPages = -1;
    
    public virtual int PageIndex
    {
      get { return this._PageIndex;}
      set { this._PageIndex = value; }
    }
      private int _PageIndex = -1;

    public virtual bool DisplayLastPage
    {
      get { return this._DisplayLastPage; }
      set { this._DisplayLastPage = value; }
    }
      private bool _DisplayLastPage = false;

  #endregion

  #region "Helper Properties"
public System.Web.UI.WebControls.TextBox TestResult
{
  get {
    // The control is searched for recursively on each access.
    return ((System.Web.UI.WebControls.TextBox)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "TestResult")));
  }
}

public System.Web.UI.WebControls.Literal TestResultLabel
{
  get {
    return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "TestResultLabel")));
  }
}

public System.Web.UI.WebControls.Literal TestResultsTitle
{
  get {
    return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "TestResultsTitle")));
  }
}

      public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
      {
          TestResultsRecord rec = null;

          try
          {
              // A failure while getting the record leaves rec null.
              rec = this.GetRecord();
          }
          catch (Exception)
          {
          }

          // A URL containing "{" is filled from record fields, so it cannot be built without a
          // record.
          if (rec == null && url.IndexOf("{") >= 0)
          {           
              // this means that the record could not be loaded and the URL that
              // we are trying to redirect to is parametrized with the record fields.

              throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "velnelio"));
          }

          return ModifyRedirectUrl(url, arg, rec, bEncrypt);
      }

      
     /// <summary>
     /// An empty new record is returned instead of null when no DataSource is set.
     /// </summary>
     public TestResultsRecord GetRecord()
          {
              if (this.DataSource != null)
              {
                  return this.DataSource;
              }
                  else
                  {
                      return new TestResultsRecord();
                  }
          
      }



/// <summary>
/// The cast gives access to GetResourceValue, ErrorOnPage and IsPageRefresh on the application
/// page.
/// </summary>
public velnelio.UI.BaseApplicationPage Page
{
  get {
    return ((velnelio.UI.BaseApplicationPage)(base.Page));
  }
}

#endregion
    } // class BaseTestResultsRecordControl

#endregion

} // namespace velnelio.UI.Controls.AddTestResultsPage
