/*
 * Edits one Roles row: it takes the role to show from the "Roles" query-string value, loads that
 * record into a role text box and a user drop-down, and writes edits back after an optimistic
 * checksum test. Control_Init restores the sort order and page index from session. On postback,
 * LoadViewState then overrides them with the values SaveViewState stored. Control_PreRender runs
 * LoadData and then DataBind inside a transaction when the page is refreshed or a save has set
 * DataChanged or ResetData. SaveData reloads the row, compares checksums, copies the UI values
 * back and saves. FormatSuggestions builds shortened type-ahead display strings.
 */
#region "Imports"

using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Text.RegularExpressions;

using velnelio;
using velnelio.Business;
using velnelio.Data;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

#endregion

namespace velnelio.UI.Controls.SelectEditRolesPage
{
/// <summary>
/// Shows one record at a time: the query result is treated as a list, and PageIndex picks which
/// entry is bound.
/// </summary>
public class BaseRolesRecordControl : BaseApplicationRecordControl
{
        #region "Constructor"

  /// <summary>
  /// Init, Load and PreRender are wired here so the base handlers run at each stage of the page
  /// lifecycle without further registration.
  /// </summary>
  public BaseRolesRecordControl()
  {
    this.Init += new EventHandler(Control_Init);
    this.Load += new EventHandler(Control_Load);
    this.PreRender += new EventHandler(Control_PreRender);
  }

        #endregion

        #region "Private Functions"

  /// <summary>
  /// Stays true until DataBind binds a record that already exists in the table.
  /// </summary>
  private bool _IsNewRecord  = true;
  /// <summary>
  /// Set by SaveData and read in Control_PreRender to force a reload and rebind after a save.
  /// </summary>
  private bool _DataChanged = false;
  private bool _ResetData = false;

  protected virtual void Control_Init(object sender, EventArgs e)
  {
            // Appends the drop-down's UniqueID as Target and DFKA=UserName to the add-user URL, so
            // the pop-up page can tell which list and display field to update.
            this.UserId1AddRecordLink.Attributes["RedirectUrl"] = this.UserId1AddRecordLink.Attributes["RedirectUrl"] + "?Target=" + UserId1.UniqueID + "&DFKA=UserName";
    // The script opens the add page in a new window and returns false, which stops the browser
    // from posting back when the script runs.
    this.UserId1AddRecordLink.Attributes["onClick"] = "window.open('" + this.UserId1AddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
    this.UserId1AddRecordLink.Click += new ImageClickEventHandler(UserId1AddRecordLink_Click);
    this.UserId1.SelectedIndexChanged += new EventHandler(this.UserId1_SelectedIndexChanged);

    // Read Session
    if (this.InSession(this, "Order_By"))
    {
      // The session holds the sort order as XML. Without it, a default OrderBy is used.
      CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
    }
    else
    {
      CurrentSortOrder = new OrderBy(true, true);
    }
    // Defaults to the first entry when nothing is stored. On a postback, LoadViewState later
    // replaces this with the ViewState value.
    this.PageIndex = System.Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));
    // Removes Page_Index from the session right after reading it, so a stored index applies to one
    // request only. Order_By is kept.
    this.ClearControlsFromSession();
  }

  protected virtual void Control_Load(object sender, EventArgs e)
  {
            // Stores the page path under the session key that the search overload of
            // CreateWhereClause reads.
            SaveControlsToSession_Ajax();
    
  }


  /// <summary>
  /// The panel is shown first and hidden again when there is no query to run or no matching record,
  /// so an empty form is not displayed.
  /// </summary>
  public virtual void LoadData()
  {
    WhereClause wc = CreateWhereClause();

    Panel RolesRecordControlPanel = (Panel)Page.FindControlRecursively("RolesRecordControlPanel");

    if (RolesRecordControlPanel != null)
    {
      RolesRecordControlPanel.Visible = true;
    }

    if(wc == null || wc.RunQuery == false)
    {
      // An unsaved RolesRecord stands in, so DataBind still has an object and fills defaults.
      DataSource = new RolesRecord();

      if (RolesRecordControlPanel != null)
      {
        RolesRecordControlPanel.Visible = false;
      }
      return ;
    }

    // Each record counts as one page, so the record count becomes TotalPages.
    TotalPages = BaseRolesTable.GetRecordCount(wc);
    if (this.DisplayLastPage)
    {
      // DisplayLastPage jumps to the last record. For example, 4 matches give PageIndex 3.
      this.PageIndex = System.Convert.ToInt32(this.TotalPages) - 1;
    }
    OrderBy orderBy = CreateOrderBy();
        
    // Fetches up to MAX_BATCH_SIZE records starting at the table's minimum page number. PageIndex
    // then indexes into this array.
    RolesRecord[] recList= BaseRolesTable.GetRecords(wc, orderBy, BaseTable.MIN_PAGE_NUMBER, BaseTable.MAX_BATCH_SIZE);
    if (recList.Length == 0)
    {
      this.PageIndex=0;
      DataSource = new RolesRecord();
      // Clearing the stored id makes GetRecord and Delete treat the control as having no record.
      this.RecordUniqueId = null;
      if (RolesRecordControlPanel != null)
      {
        RolesRecordControlPanel.Visible = false;
      }
      return ;
    }
    // Clamps PageIndex into range. With 3 records and PageIndex 5, it becomes 2. A negative index
    // becomes 0.
    if (this.PageIndex >= recList.Length)
    {
      this.PageIndex = recList.Length - 1;
    }
    else if (this.PageIndex < 0)
    {
      this.PageIndex = 0;
        }

    // Reloads the chosen row by its key XML rather than binding the list entry directly.
    DataSource = BaseRolesTable.GetRecord(recList[this.PageIndex].GetID().ToXmlString(), true);
  }


        public override void DataBind() {
            base.DataBind();

            // Make sure that the DataSource is loaded.
            if (DataSource == null)
                return;

            // When a different record is now shown, the old checksum is cleared so the new
            // record's value is captured below.
            if (this.DataSource.IsCreated && this.DataSource.GetID().ToXmlString() != this.RecordUniqueId) this.CheckSum = ""; // another record is shown now
            if (DataSource.GetCheckSumValue() != null) {
                // The checksum is only taken when empty. The value from the first bind survives
                // postbacks through ViewState, and SaveData compares it with the database.
                if (this.CheckSum == null  || this.CheckSum.Trim().Length == 0)
                    this.CheckSum = DataSource.GetCheckSumValue().Value;
            }

                            if (DataSource.RoleSpecified)
                {
                        
                string Roleformattedvalue = DataSource.Format(BaseRolesTable.Role);
                    this.Role.Text = Roleformattedvalue;
                }
                        else {
                    // An unset Role shows the column's formatted default value.
                    this.Role.Text = BaseRolesTable.Role.Format(BaseRolesTable.Role.DefaultValue);
                }
                                      // Selects the stored user when set, the column default for
                                      // an unsaved record, or nothing. The list is limited to 100
                                      // users.
                                      if (DataSource.UserId0Specified)
              {
                
              PopulateUserId1DropDownList(DataSource.UserId0.ToString(),100);
            }
            else if (! DataSource.IsCreated)
            {
              PopulateUserId1DropDownList(BaseRolesTable.UserId0.DefaultValue,100);
            }
            else
            {
              PopulateUserId1DropDownList(null,100);
            }

        
      // The IsNewRecord flag and RecordUniqueId are recomputed on each bind, so Delete and
      // GetRecord follow the record that was last shown.
      this.IsNewRecord = true;
      if (DataSource.IsCreated)
      {
        this.IsNewRecord = false;
        this.RecordUniqueId = DataSource.GetID().ToXmlString();
      }
    }


        public virtual void SaveData()
        {
            // Reloads the row as it is now stored, so the checksum test compares against current
            // data.
            this.LoadData();

            // A mismatch means the row changed since it was first shown. The exception is raised
            // before any UI values are parsed, so nothing is written.
            if ((DataSource.GetCheckSumValue() != null) && this.CheckSum != null && this.CheckSum != DataSource.GetCheckSumValue().Value) {
                throw (new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "velnelio")));
                }

            Validate();

            this.GetUIData();

            

            // Saves only when parsing changed a field. The flags below still force a rebind either
            // way.
            if (DataSource.IsAnyValueChanged) {
                DataSource.Save();
            }
            DataChanged = true;
            ResetData = true;
            // Cleared so the next DataBind picks up the checksum of the saved row.
            CheckSum = "";

        }

        /// <summary>
        /// Copies the text box into Role and the posted drop-down value into UserId0, marking
        /// changed fields on DataSource.
        /// </summary>
        public virtual void GetUIData()
        {
                      DataSource.Parse(this.Role.Text, BaseRolesTable.Role);
                       
                                        DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(UserId1), BaseRolesTable.UserId0);
                        }

        public virtual OrderBy CreateOrderBy()
        {
            // Returns the order restored from session or ViewState. LoadData passes it to
            // GetRecords.
            return CurrentSortOrder; 

        }

        public virtual WhereClause CreateWhereClause()
        {
            // Resets the shared table instance's inner filter before building a new clause.
            RolesTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();
                        bool shouldFilter = false;
            
       if(shouldFilter){
        return wc;
      }

      // The Roles query-string value may be an XML key or a plain id. Either way it becomes a
      // RoleID equality test.
      String Rolevalue = (string)this.Page.Request.QueryString["Roles"];
      
      if(Rolevalue != null &&  Rolevalue.Length > 0)
        {
        // save the Roles URL parameter
          HttpContext.Current.Session["SelectedID"] = Rolevalue;

        if(KeyValue.IsXmlKey(Rolevalue))
        {
          KeyValue pk = KeyValue.XmlToKey(Rolevalue);
          
          // For an XML key, only the RoleID column value is taken from the parsed key.
          wc.iAND(BaseRolesTable.RoleID, BaseFilter.ComparisonOperator.EqualsTo, pk.GetColumnValue(BaseRolesTable.RoleID).ToString());
        }
        else
        {
          
          wc.iAND(BaseRolesTable.RoleID, BaseFilter.ComparisonOperator.EqualsTo, Rolevalue);
        }
        return wc;
      }

            // Without a Roles parameter, the clause has no condition. What LoadData does then
            // depends on the clause's RunQuery flag.
            return wc;
    }


  /// <summary>
  /// Clears the inner filter and returns a clause with no conditions. The search arguments do not
  /// change the result.
  /// </summary>
  public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
  {
    RolesTable.Instance.InnerFilter = null;
    WhereClause wc = new WhereClause();
    
    String referenceURL =(String) HttpContext.Current.Session["AppRelatvieVirtualPath"];
    
    return wc;
  }

  /// <summary>
  /// Builds a display string for one type-ahead match and adds it to resultList if it is new. It
  /// returns true only when a string was added. The match position decides which part of resultItem
  /// is shown within columnLength characters.
  /// </summary>
  public virtual bool FormatSuggestions(String prefixText, String resultItem, int columnLength, String AutoTypeAheadDisplayFoundText, String autoTypeAheadSearch, String AutoTypeAheadWordSeparators, ArrayList resultList)
  {
    bool isAnyMatchFound = false;
    // Gets a case-insensitive position of the prefix in the item, or -1 when absent.
    int valueIndex = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
    String autoTypeAheadSuggestion = null;
    bool isMatchFound = false;

    if((StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring")) && (valueIndex != 0))
    {
      // In word-start mode, finds the prefix right after one of the given separator patterns.
      Regex autoTypeAheadwordSeperators = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
      if(autoTypeAheadwordSeperators.IsMatch(resultItem))
      {
        valueIndex = autoTypeAheadwordSeperators.Match(resultItem).Index;
        isMatchFound = true;
      }

      if(valueIndex >= 0 && resultItem[valueIndex] != ' ')
      {
        // If the found position is not a space, \S* widens the match back to the start of the
        // token that contains it.
        Regex autoTypeAheadNWordSeperators = new Regex(@"\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
        if(autoTypeAheadNWordSeperators.IsMatch(resultItem))
        {
          valueIndex = autoTypeAheadNWordSeperators.Match(resultItem).Index;
          isMatchFound = true;
        }
      }
    }

    // Items that match at position 0, matched a word start, or are searched in anywhere mode go
    // on. Others add nothing.
    if((valueIndex == 0) || isMatchFound || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
    {
      if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
      {
        // In anywhere mode, moves valueIndex back to the start of the word holding the prefix. For
        // "Senior Administrator" and "adm", it becomes 7.
        Regex nonEmptyString = new Regex(@"\S*"+Regex.Escape(prefixText), RegexOptions.IgnoreCase);
        if(StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") &&
           (nonEmptyString.IsMatch(resultItem)))
        {
          valueIndex = nonEmptyString.Match(resultItem).Index;
          isMatchFound = true;
        }

        // Continuing the example with columnLength 10: 20-7=13 is more than 10, so the result is
        // "..." + Substring(7, 4) + "...", giving "...Admi...". The 6 subtracted leaves room for
        // both ellipses.
        if((resultItem.Length - valueIndex <= columnLength))
        {
          if(valueIndex == 0)
          {
            autoTypeAheadSuggestion = resultItem;
          }
          else
          {
            autoTypeAheadSuggestion = "..." + resultItem.Substring(valueIndex, (resultItem.Length - valueIndex));
          }
        }
        else
        { 
          if(valueIndex == 0)
            autoTypeAheadSuggestion = resultItem.Substring(valueIndex, columnLength - 3) + "...";
          else
            autoTypeAheadSuggestion = "..." + resultItem.Substring(valueIndex, columnLength - 6) + "...";
        }
      }
      else if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
      {
        // Centres a window of columnLength characters on the match, with half the width on each
        // side.
        int eachSideLength = columnLength/2;

        if(resultItem.Length <= columnLength)
        {
          autoTypeAheadSuggestion = resultItem;
        }
        else if((valueIndex + prefixText.Length) == columnLength)
        {
          autoTypeAheadSuggestion = resultItem.Substring(0, columnLength) +
                                    "...";
        }
        else if((resultItem.Length - valueIndex) < (columnLength - eachSideLength))
        {
          autoTypeAheadSuggestion = "..." + 
                                    resultItem.Substring(resultItem.Length - columnLength,
                                                         columnLength);
        }
        else if(valueIndex <= eachSideLength)
        {
          autoTypeAheadSuggestion = resultItem.Substring(0, columnLength) +
                                    "...";
        }
        else
        {
          // For an item of length 30, columnLength 10 and a match at 12, the result is "..." +
          // Substring(7, 10) + "...".
          autoTypeAheadSuggestion = "..." +
                                    resultItem.Substring(valueIndex - eachSideLength,
                                                         columnLength) +
                                    "...";
        }
      } 
      else if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
      {
        Regex whiteSpace = new Regex(@"\s",RegexOptions.IgnoreCase);
        // Extends valueIndex to the first whitespace after the match start, which is the end of
        // the matched word, or to the item's end.
        if(whiteSpace.IsMatch(resultItem,(valueIndex + 1)))
        {
          valueIndex = whiteSpace.Match(resultItem,(valueIndex + 1)).Index;
        }
        else
        {
          valueIndex = resultItem.Length;
        }

        if(valueIndex > (resultItem.Length))
        {
          valueIndex = resultItem.Length;
        }

        // For "Power user group" with "us" at 6, the whitespace is at 10. With columnLength 20, 10
        // ≤ 20 and is not the end, so the result is "Power user...".
        if(valueIndex <= columnLength)
        {
          if(valueIndex == resultItem.Length)
          {
            autoTypeAheadSuggestion = resultItem.Substring(0, valueIndex);
          }
          else
          {
            autoTypeAheadSuggestion = resultItem.Substring(0, valueIndex) + "...";
          }
        }
        else
        {
          if(valueIndex == resultItem.Length)
          {
            // When the word ends beyond columnLength, it shows the columnLength-3 characters
            // ending there, with a leading "...".
            autoTypeAheadSuggestion = "..." +
                                      resultItem.Substring(valueIndex - (columnLength - 3),
                                                           columnLength - 3);
          }
          else
          {
            autoTypeAheadSuggestion = "..." +
                                      resultItem.Substring(valueIndex - (columnLength - 6),
                                                           columnLength - 6) +
                                      "...";
          }
        } 
      }

      // To remove any new line characters in the AutoTypeAhead Suggestion
      int indexOfPrefixText = autoTypeAheadSuggestion.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
      // Newline trimming is measured from the prefix in the built string, or from 0 if the prefix
      // is not found there.
      if (indexOfPrefixText < 0) indexOfPrefixText = 0;
      Regex newLineMatch = new Regex(@"(\r\n|\n)",RegexOptions.IgnoreCase);
      int findNewLine = -1;

      if(newLineMatch.IsMatch(autoTypeAheadSuggestion, indexOfPrefixText))
      {
        findNewLine = newLineMatch.Match(autoTypeAheadSuggestion, indexOfPrefixText).Index;
      }

      if(findNewLine > -1)
      {
        if(autoTypeAheadSuggestion.EndsWith("..."))
        {
          // Cuts at the first newline after the prefix, keeping a trailing ellipsis if the string
          // had one.
          autoTypeAheadSuggestion = autoTypeAheadSuggestion.Substring(0, findNewLine) + "...";
        }
        else
        {
          autoTypeAheadSuggestion = autoTypeAheadSuggestion.Substring(0, findNewLine);
        }
      }

      // RightToLeft searches back from the prefix position, finding the last newline before it.
      Regex oneNewLineMatch = new Regex(@"(\r\n|\n)",RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
      int findOneNewLine = -1;
      if(oneNewLineMatch.IsMatch(autoTypeAheadSuggestion, indexOfPrefixText))
      {
        findOneNewLine = oneNewLineMatch.Match(autoTypeAheadSuggestion, indexOfPrefixText).Index;
      }

      if(findOneNewLine > -1)
      {
        if(autoTypeAheadSuggestion.StartsWith("..."))
        {
          // Drops everything up to and including that newline, so only the line holding the prefix
          // remains. A leading "..." is kept.
          autoTypeAheadSuggestion = "..." + autoTypeAheadSuggestion.Substring(findOneNewLine + oneNewLineMatch.Match(autoTypeAheadSuggestion, indexOfPrefixText).Length);
        }
        else
        {
          autoTypeAheadSuggestion = autoTypeAheadSuggestion.Substring(findOneNewLine + oneNewLineMatch.Match(autoTypeAheadSuggestion, indexOfPrefixText).Length);
        }
      }

      // Duplicate display strings are skipped, so several items that shorten to the same text add
      // one entry.
      if(autoTypeAheadSuggestion != null && !resultList.Contains(autoTypeAheadSuggestion))
      {
        resultList.Add(autoTypeAheadSuggestion);
        isAnyMatchFound =true;
      } 
    }
    return isAnyMatchFound; 
  }
  
  
        #region "Event Handlers"
        
        
        
        
        /// <summary>
        /// Builds the add-user URL inside a transaction. Any failure in ModifyRedirectUrl rolls
        /// back, shows an alert and cancels the redirect.
        /// </summary>
        public virtual void UserId1AddRecordLink_Click(object sender, ImageClickEventArgs args) {
      string url = "../Users/AddUsersPage.aspx";
      bool shouldRedirect = true;

      
      string errorMessage = null;
      try
      {
        DbUtils.StartTransaction();
        // The control's substitution runs first, then the page's, each on the previous result.
        url = this.ModifyRedirectUrl(url, "", false);
        url = this.Page.ModifyRedirectUrl(url, "", false);
        this.Page.CommitTransaction(sender);
        
      }
      catch (Exception ex)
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
      

      if(shouldRedirect)
      {
  
        // Saving control state to session before redirecting lets Control_Init restore the sort
        // order and page index on return.
        this.Page.ShouldSaveControlsToSession = true;
        this.Response.Redirect(url);
      }
      else
      {
        
        if (errorMessage != null)
        {
          this.Page.ShouldSaveControlsToSession = true;
          this.Page.CloseWindow(true);
        }
        
      }
    
        }
        
        
        /// <summary>
        /// The list holds at most 100 users, so a posted value outside it is added at the top and
        /// selected. Both the raw and the formatted value are tried first.
        /// </summary>
        protected virtual void UserId1_SelectedIndexChanged(object sender, EventArgs args) {
            // This code provides support for a List that is larger than the DropDownList. 
            // It adds the selected item into the empty list.
        
            string selectedValue = MiscUtils.GetValueSelectedPageRequest(UserId1);
            
            if (selectedValue != null && selectedValue.Length > 0 
            && !MiscUtils.SetSelectedValue(UserId1, selectedValue)
            && !MiscUtils.SetSelectedValue(UserId1, BaseRolesTable.UserId0.Format(selectedValue)))
            {
                string text = BaseRolesTable.UserId0.Format(selectedValue);
                ListItem item = new ListItem(text, selectedValue);
                item.Selected = true;
                UserId1.Items.Insert(0, item);

            }
            
        }
        
        
        
        #endregion
        
        


  public virtual void Validate()
  {
  }

  /// <summary>
  /// An unsaved record has nothing to delete. Otherwise, the key is rebuilt from the id stored in
  /// ViewState.
  /// </summary>
  public virtual void Delete()
  {
    if (this.IsNewRecord) return ;

    KeyValue pk = KeyValue.XmlToKey(RecordUniqueId);
    BaseRolesTable.DeleteRecord(pk);
  }

  private void Control_PreRender(object sender, System.EventArgs e)
  {
            try {
                DbUtils.StartTransaction();
                // Rebinding is skipped when a handler set ErrorOnPage, so the user's entered
                // values stay in the controls instead of being replaced by stored data.
                if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
                    this.LoadData();
                    this.DataBind();
                }
            }
            catch (Exception ex) {
                // Load or bind errors become a browser alert instead of an unhandled exception.
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }finally             {
                DbUtils.EndTransaction();
            }
  

  }








  /// <summary>
  /// Writes the sort order and page index that Control_Init reads back from the session.
  /// </summary>
  protected override void SaveControlsToSession()
  {
    // Call the base class to save controls in the UserControl
    base.SaveControlsToSession();
    
    // Save data to Session. This will be used to restore state if the user comes back to the same page
    if(CurrentSortOrder != null) 
    {
      this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
    }
    this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
  }

  protected void SaveControlsToSession_Ajax()
  {
    
    // The session key is spelled as the search overload of CreateWhereClause reads it.
    HttpContext.Current.Session["AppRelatvieVirtualPath"] = Page.AppRelativeVirtualPath;

  }

  /// <summary>
  /// Only Page_Index is removed from this control's data. Order_By stays in the session.
  /// </summary>
  protected override void  ClearControlsFromSession()
  {
    // Clear control values from Session
    base.ClearControlsFromSession();

    // Clear data that is saved in Session
    this.RemoveFromSession(this, "Page_Index");
  }

  /// <summary>
  /// Runs after Init on postback, so the values here take priority over those read from the
  /// session. Without stored ViewState, the sort order falls back to a new default OrderBy.
  /// </summary>
  protected override void LoadViewState(object savedState)
  {
    base.LoadViewState(savedState);
    this.CheckSum = (string)this.ViewState["CheckSum"];
    string isNewRecord = (string)this.ViewState["IsNewRecord"];
    if(isNewRecord != null && isNewRecord.Length > 0)
    {
      // Boolean.Parse reads the "True"/"False" text written by SaveViewState.
      this.IsNewRecord = Boolean.Parse(isNewRecord);
    }
    string orderByStr = (string)ViewState["RolesRecordControl_OrderBy"];
    if (orderByStr != null && orderByStr.Length > 0)
    {
      CurrentSortOrder = OrderBy.FromXmlString(orderByStr);
    }
    else
    {
      CurrentSortOrder = new OrderBy(true, true);
    }

    String pageIndex = (String) this.ViewState["Page_Index"];
    if(pageIndex != null)
    {
      this.PageIndex = Int32.Parse(pageIndex);
    }
  }


  /// <summary>
  /// These values are written before the base call so they are included in the saved state.
  /// </summary>
  protected override object SaveViewState()
  {
    this.ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
    this.ViewState["CheckSum"] = this.CheckSum;
    if(CurrentSortOrder != null) 
    {
      this.ViewState["RolesRecordControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
    }
    this.ViewState["Page_Index"] = this.PageIndex.ToString();
    return (base.SaveViewState());
  }
  
  public virtual void SaveDataOnPage()
  {
    // Skips saving on a page refresh, so a re-posted request does not save twice.
    if(!this.Page.IsPageRefresh)
    {
       this.SaveData();
    }
  }

  public virtual WhereClause CreateWhereClause_UserId1DropDownList()
  {
    // No condition: every user is eligible, limited by maxItems.
    return new WhereClause();
  }

  /// <summary>
  /// Rebuilds the user list, sorted by UserName0 ascending, from the first maxItems users. A
  /// selected value that is not in the list is added at the top, and the placeholder is inserted
  /// last so it sits above everything.
  /// </summary>
  protected virtual void PopulateUserId1DropDownList(string selectedValue, int maxItems)
  {
    WhereClause wc = CreateWhereClause_UserId1DropDownList();
    OrderBy orderBy = new OrderBy(false, true);
    orderBy.Add(BaseUsersTable.UserName0, OrderByItem.OrderDir.Asc);

    this.UserId1.Items.Clear();
    foreach (UsersRecord itemValue in BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems))
    {
      string cvalue = null;
      string fvalue = null;
      // A user without a UserId0 is still added, with null text and value.
      if (itemValue.UserId0Specified)
      {
        cvalue = itemValue.UserId0.ToString();
        fvalue = itemValue.Format(BaseUsersTable.UserName0);
      }

      ListItem newItem = new ListItem(fvalue, cvalue);
      this.UserId1.Items.Add(newItem);
    }

    // Add the selected value if it is not in the list.
    if (selectedValue != null && selectedValue.Length > 0
        && !MiscUtils.SetSelectedValue(this.UserId1, selectedValue)
        && !MiscUtils.SetSelectedValue(this.UserId1, BaseRolesTable.UserId0.Format(selectedValue)))
    {
      string fvalue = BaseRolesTable.UserId0.Format(selectedValue);
      ListItem item = new ListItem(fvalue, selectedValue);
      item.Selected = true;
      this.UserId1.Items.Insert(0, item);
    }

    this.UserId1.Items.Insert(0, new ListItem(this.Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));
  }

  /// <summary>
  /// Kept in ViewState, so the bound record's key survives postbacks while DataSource does not.
  /// </summary>
  public string RecordUniqueId
  {
    get
    {
      return (string)this.ViewState["BaseRolesRecordControl_Rec"];
    }
    set
    {
      this.ViewState["BaseRolesRecordControl_Rec"] = value;
    }
  }

  /// <summary>
  /// Not persisted. LoadData sets it on each request, and GetRecord falls back to RecordUniqueId
  /// when it is null.
  /// </summary>
  public RolesRecord DataSource
  {
    get
    {
      return _DataSource;
    }

    set
    {
      _DataSource = value;
    }
  }


  private RolesRecord _DataSource;

  public virtual bool IsNewRecord
  {
    get
    {
      return _IsNewRecord;
    }
    set
    {
      _IsNewRecord = value;
    }
  }

  public virtual bool DataChanged
  {
    set
    {
      _DataChanged = value;
    }
    
    get
    {
      return _DataChanged;
    }
  }

  public virtual bool ResetData
  {
    set
    {
      _ResetData = value;
    }
    
    get
    {
      return _ResetData;
    }
  }
  
  /// <summary>
  /// Persisted through SaveViewState and LoadViewState. SaveData compares it against the reloaded
  /// row.
  /// </summary>
  private string _checkSum;
  public virtual string CheckSum
  {
    set
    {
      _checkSum = value;
    }
    
    get
    {
      return _checkSum;
    }
  }

  /// <summary>
  /// Each access searches the child controls again by ID. A control of another type under that ID
  /// makes the cast throw.
  /// </summary>
  public TextBox Role
  {
    get
    {
      return ((TextBox)(this.FindControlRecursively("Role")));
    }
  }

  public Literal RoleLabel1
  {
    get
    {
      return ((Literal)(this.FindControlRecursively("RoleLabel1")));
    }
  }

  public Literal RolesTitle
  {
    get
    {
      return ((Literal)(this.FindControlRecursively("RolesTitle")));
    }
  }

  public DropDownList UserId1
  {
    get
    {
      return ((DropDownList)(this.FindControlRecursively("UserId1")));
    }
  }

  public ImageButton UserId1AddRecordLink
  {
    get
    {
      return ((ImageButton)(this.FindControlRecursively("UserId1AddRecordLink")));
    }
  }

  public Literal UserIDLabel1
  {
    get
    {
      return ((Literal)(this.FindControlRecursively("UserIDLabel1")));
    }
  }
/// <summary>
/// Holds the record count from LoadData, since each record is one page.
/// </summary>
private int _TotalPages;
public virtual int TotalPages
{
  set
  {
    _TotalPages = value;
  }

  get
  {
    return _TotalPages;
  }
}
/// <summary>
/// Zero-based index into the records LoadData fetches, clamped there to the valid range.
/// </summary>
private int _PageIndex;
public virtual int PageIndex
{
  set
  {
    _PageIndex = value;
  }

  get
  {
    return _PageIndex;
  }
}
/// <summary>
/// When true, LoadData shows the last matching record.
/// </summary>
private bool _DisplayLastPage;
public virtual bool DisplayLastPage
{
  set
  {
    _DisplayLastPage = value;
  }

  get
  {
    return _DisplayLastPage;
  }
}

private OrderBy _CurrentSortOrder;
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
    #region Add Record logic

    /// <summary>
    /// Errors from GetRecord are ignored. A URL containing "{" needs a record to fill in, so a
    /// missing record raises the NoRecSelected message.
    /// </summary>
    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt) {
        RolesRecord rec = null;

        try {
            rec = this.GetRecord();
        }
        catch (Exception) {
        }
        if (rec == null && url.IndexOf("{") >= 0) {
            throw (new Exception(this.Page.GetResourceValue("Err:NoRecSelected", "velnelio")));
        }

        return this.ModifyRedirectUrl(url, arg, rec, bEncrypt);
    }

    /// <summary>
    /// Prefers the in-memory DataSource, then reloads by RecordUniqueId, and returns null when
    /// neither is available.
    /// </summary>
    public RolesRecord GetRecord() {

        if (this.DataSource != null) {
            return this.DataSource;
        }

        if (this.RecordUniqueId != null) {
            return BaseRolesTable.GetRecord(this.RecordUniqueId, true);
        }

        return null;
    }

    /// <summary>
    /// Hides the base Page with a typed version. The cast throws if the control is hosted on
    /// another page type.
    /// </summary>
    new public velnelio.UI.BaseApplicationPage Page {
      get {
        return ((velnelio.UI.BaseApplicationPage)base.Page);
      }
    }
    #endregion

        #endregion




}

}
