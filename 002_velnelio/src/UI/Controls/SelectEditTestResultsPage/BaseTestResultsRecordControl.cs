#region "Using statements"    

using System;
using System.Collections;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls ;
using System.Text.RegularExpressions;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;
using BaseClasses.Web.UI.WebControls;
using Utils = BaseClasses.Utils;

using velnelio.Business;
using velnelio.UI;

#endregion

namespace velnelio.UI.Controls.SelectEditTestResultsPage
{
/// <summary>
/// Shows one TestResults row, chosen by the "TestResults" query-string value, for editing. Saves it
/// with a checksum comparison against the database row and can delete it.
/// </summary>
public class BaseTestResultsRecordControl : BaseApplicationRecordControl
{
        public BaseTestResultsRecordControl()
        {
            // Handlers are attached in the constructor, so they also run for derived controls such
            // as TestResultsRecordControl without further wiring.
            this.Init += new EventHandler(Control_Init);
            this.Load += new System.EventHandler(this.Control_Load);
            this.PreRender += new System.EventHandler(this.Control_PreRender);
        }

        /// <summary>
        /// Page_Index is read before ClearControlsFromSession removes it; swapping these steps
        /// would always leave PageIndex at 0. Without a stored Order_By the default OrderBy(true,
        /// true) is used.
        /// </summary>
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
            // Get the sorting expression and direction from the session.
            if (this.InSession(this, "Order_By"))
              this.CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
            else
              this.CurrentSortOrder = new OrderBy(true, true);
          
            // A missing Page_Index falls back to "0", the first matching record.
            this.PageIndex = System.Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));
            this.ClearControlsFromSession();
        }

        protected virtual void Control_Load(object sender, System.EventArgs e)
        {
          
                // Ajax requests read the page path back under this same session key in the search
                // overload of CreateWhereClause.
                this.SaveControlsToSession_Ajax();
              
        }

        

        /// <summary>
        /// Each matching record counts as one page. LoadData fetches the first batch of up to
        /// MAX_BATCH_SIZE matches, clamps PageIndex into range and re-reads the selected row by its
        /// key.
        /// </summary>
        public virtual void LoadData()
        {
            WhereClause wc = this.CreateWhereClause();
            System.Web.UI.WebControls.Panel panel = 
                ((System.Web.UI.WebControls.Panel )this.Page.FindControlRecursively("TestResultsRecordControlPanel"));
            if ( panel != null) panel.Visible = true;

            // With no query to run, DataSource becomes a new empty record and the panel is hidden,
            // so DataBind still has an object to bind.
            if (wc == null || wc.RunQuery == false)
            { 
                this.DataSource = new velnelio.Business.TestResultsRecord();
                if ( panel!= null) panel.Visible = false;
                return;
            }

            // TotalPages is the number of matches. For example, with 5 matches and DisplayLastPage
            // set, PageIndex becomes 4.
            this.TotalPages = BaseTestResultsTable.GetRecordCount( wc );
                
            if ( this.DisplayLastPage == true )
              this.PageIndex = this.TotalPages - 1;

            OrderBy orderBy = this.CreateOrderBy();

            TestResultsRecord[] recList = BaseTestResultsTable.GetRecords(wc, orderBy, BaseTable.MIN_PAGE_NUMBER, BaseTable.MAX_BATCH_SIZE);
            
            // On no match, PageIndex and RecordUniqueId are reset so no key from an earlier record
            // is carried forward.
            if (recList.Length == 0)
            {
              this.PageIndex = 0;
              this.DataSource = new TestResultsRecord();
              this.RecordUniqueId = null;
              if ( panel!= null) panel.Visible = false;
              return;
            }

            // we need to select page (last or to be selected by ID)
            if (this.PageIndex >= recList.Length)
            {
              this.PageIndex = recList.Length - 1;
            }
            else if (this.PageIndex < 0)
            {
              this.PageIndex = 0;
            }
          
            this.DataSource = BaseTestResultsTable.GetRecord(recList[this.PageIndex].GetID().ToXmlString(), true);
        }

        public override void DataBind()
        {
            base.DataBind();
            if (this.DataSource == null) return;

            // Make sure that the DataSource is initialized.
            if (this.DataSource.IsCreated && this.DataSource.GetID().ToXmlString() != this.RecordUniqueId) this.CheckSum = ""; // another record is shown now
            if (this.DataSource.GetCheckSumValue()  != null)
            {
                if (this.CheckSum == null || this.CheckSum.Trim().Length == 0)
                {
                    this.CheckSum = DataSource.GetCheckSumValue().Value;
                }
            }

              // For the Edit section:
              // ---------------------
              // For each column in table, we render a user interface. The user interface can be
              // on the label, if used in read-only mode or on the input control: textbox, 
              // checkbox, dropdown etc.
              // 

              if ( this.DataSource.TestResultSpecified )
              {
                  
                        string formattedValue = this.DataSource.Format(BaseTestResultsTable.TestResult);
                        this.TestResult.Text = formattedValue;
                      
                  
              }
              else
              {
                this.TestResult.Text = 
                    BaseTestResultsTable.TestResult.Format(BaseTestResultsTable.TestResult.DefaultValue);
              }
            // Once the information is set on the user interface (UI), we execute any logic that should run on the UI.
            this.IsNewRecord = true;
            if (this.DataSource.IsCreated)
            {
              this.IsNewRecord = false;
            
              this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
            }
        }
      
        /// <summary>
        /// The order matters: reload the row, compare checksums, validate, copy the UI values, then
        /// save only if something changed. Copying UI values before the reload would lose them.
        /// </summary>
        public virtual void SaveData()
        {
            // 1. Load the existing record from the database. Since we save the record, the record
            // cannot be new anymore.
            this.LoadData();

            // The checksum logic checks whether the record has been modified since its last load.
            if (this.DataSource.GetCheckSumValue() != null && this.CheckSum != null && this.CheckSum != this.DataSource.GetCheckSumValue().Value)
            {
              // A differing checksum means the row was saved elsewhere after it was displayed. The
              // exception stops the save before any UI value is applied. The check is skipped when
              // either checksum is null.
              throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "velnelio"));
            }

            // 2. Validate the data.
            this.Validate();

            // 3. Set the values in the record with data from UI controls (Edit section only).
            this.GetUIData();

            // 4. Save in the database.
            // We should not save the record if the data did not change. This
            // will save a database hit and update the time stamp.
            if (this.DataSource.IsAnyValueChanged)
                this.DataSource.Save();

            // 5. Set DataChanged to true. This is needed so when the record is rebound, the data
            // will be reloaded from the database instead from the viewstate.
            this.DataChanged = true;
            // Together with DataChanged, this makes Control_PreRender reload and rebind the saved
            // row instead of keeping the posted values.
            this.ResetData = true;

            // Clear out checksum.
            this.CheckSum = "";
        }

        /// <summary>
        /// Copies the edited text into the record. The record's change tracking decides whether
        /// SaveData writes anything.
        /// </summary>
        public virtual void GetUIData()
        {
              
                      this.DataSource.Parse(this.TestResult.Text, BaseTestResultsTable.TestResult);
                    
              
        }
      
        public virtual OrderBy CreateOrderBy()
        {
          return this.CurrentSortOrder;
        }

        /// <summary>
        /// Filters on TestResultID using the "TestResults" query-string value. A missing or empty
        /// value returns a WhereClause with no conditions.
        /// </summary>
        public virtual WhereClause CreateWhereClause()
        {
            
            // Reset the InnerFilter.
            TestResultsTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();

            
            // Add any other user defined code.
            bool conditionToIgnoreForUrl2 = false;
            if (conditionToIgnoreForUrl2)
            { 
                return wc;
            }

            const string paramName1 = "TestResults";
            string test_results_test_result_id = this.Page.Request.QueryString[paramName1];
          
                if (test_results_test_result_id != null && test_results_test_result_id.Length > 0)
                {
                    
          
          // Save this url for picking it up later for ajax requests
          HttpContext.Current.Session["SelectedID"] = test_results_test_result_id;
          
                  // The value may be an XML key string, the same form RecordUniqueId holds, or a
                  // raw ID. Both forms end up as an equality filter on TestResultID.
                  if (KeyValue.IsXmlKey(test_results_test_result_id))
                  {
                      KeyValue pkValue = KeyValue.XmlToKey(test_results_test_result_id);
                      wc.iAND(BaseTestResultsTable.TestResultID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, pkValue.GetColumnValue(BaseTestResultsTable.TestResultID).ToString());
                    }
                    else
                    {
                        wc.iAND(BaseTestResultsTable.TestResultID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, test_results_test_result_id);
                    }
                    return wc;
                }
            
            return wc;
        }

        /// <summary>
        /// The search arguments are not used, and the returned clause has no conditions.
        /// </summary>
        public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
        {
            // Reset the InnerFilter.
            TestResultsTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();
                   
            string appRelativeVirtualPath = (string) HttpContext.Current.Session["AppRelatvieVirtualPath"];
            
  

            return wc;
        }

        #region "FormatSuggestions Method"
        /// <summary>
        /// Builds the display text for one type-ahead item around the match of prefixText, trimmed
        /// toward columnLength with "..." marks. It returns true only when a new string was added
        /// to resultList, and false for a duplicate or no match.
        /// </summary>
        public virtual Boolean FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
        {
            //Change this part to use with Contains clause
            int foundAt = (StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText)));
            string formattedSuggestionString = null;
            Boolean foundInWord = false;
            Boolean encounteredError = false;

            // code to check is any word separator characters is defined
            // and if any word separator character is in the string
            // then search accordingly
            if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && foundAt != 0)
            {

                // Search for the word beginning with the searched string
                // can be described as " prefixText" after a word separator
                Regex wordsepSearchRegex = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                if (wordsepSearchRegex.IsMatch(resultItem))
                {
                    foundAt = wordsepSearchRegex.Match(resultItem).Index;
                    foundInWord = true;
                }

                // Search for the last word beginning with the searched string
                // this cab be described as "word prefixText" at the end of the string
                // get the last character of the result found
                // check if the last character is not the blank space
                // if the last character is not a blank space
                // the search for the last occurence of word beginning
                // with the prefixText 
                string resultChar = foundAt >= 0 ? resultItem[foundAt].ToString() : " ";
                if (resultChar != " ")
                {
                    Regex wordSearchRegex = new Regex("\\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                    if (wordSearchRegex.IsMatch(resultItem))
                    {
                        foundAt = wordSearchRegex.Match(resultItem).Index;
                        foundInWord = true;
                    }
                }
            }

            // The item is formatted only when the match starts the text, starts a word, or the
            // mode is anywhere-in-string.
            if (foundAt == 0 || foundInWord || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
            {
                // if the search is set for Anywhere in String
                // search for the matching string not only at the
                // beginning of string
                Regex searchPrefixRegex;

                // Display the suggestions at the beginning of the found string
                if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
                {
                    searchPrefixRegex = new Regex("\\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                    if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && searchPrefixRegex.IsMatch(resultItem))
                    {
                        foundAt = searchPrefixRegex.Match(resultItem).Index;
                        foundInWord = true;
                    }

                    // The text fits when the part from the match onward is at most columnLength
                    // characters.
                    if (resultItem.Length - foundAt <= columnLength)
                    {
                        if (foundAt == 0)
                        {
                            formattedSuggestionString = resultItem;
                        }
                        else
                        {
                            formattedSuggestionString = "..." + resultItem.Substring(foundAt, (resultItem.Length - foundAt));
                        }
                    }
                    else
                    {
                        // Example: columnLength 20 and foundAt 0 give the first 17 characters plus
                        // "...". A later match gives "..." plus 14 characters plus "...", 20
                        // characters in all.
                        if (foundAt == 0)
                        {
                            formattedSuggestionString = resultItem.Substring(foundAt, columnLength - 3) + "...";
                        }
                        else
                        {
                            formattedSuggestionString = "..." + resultItem.Substring(foundAt, (columnLength - 6)) + "...";
                        }
                    }
                }

                // Display the suggestions in between the found string
                else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
                {
                    // Half the width is the pivot. With columnLength 20, a match at or before
                    // index 10 shows the first 20 characters, and a later match at 30 shows the
                    // window starting at index 20 between dots.
                    int dotEncountered = columnLength / 2;
                    if (resultItem.Length <= columnLength)
                    {
                        formattedSuggestionString = resultItem;
                    }
                    else if ((foundAt + prefixText.Length) == columnLength)
                    {
                        formattedSuggestionString = resultItem.Substring(0, columnLength) + "...";
                    }
                    else if ((resultItem.Length - foundAt) < (columnLength - dotEncountered))
                    {
                        formattedSuggestionString = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
                    }
                    else if (foundAt <= dotEncountered)
                    {
                        formattedSuggestionString = resultItem.Substring(0, columnLength) + "...";
                    }
                    else
                    {
                        formattedSuggestionString = "..." + resultItem.Substring(foundAt - dotEncountered, columnLength) + "...";
                    }//end of else here
                }

                // Display the suggestions at the end of the found string
                else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
                {
                    // In end mode, foundAt moves to the next whitespace after the match, or to the
                    // end of the text, so the shown text ends on a word boundary.
                    searchPrefixRegex = new Regex("\\s", RegexOptions.IgnoreCase);
                    if (searchPrefixRegex.IsMatch(resultItem, (foundAt + 1)))
                    {
                        foundAt = searchPrefixRegex.Match(resultItem, (foundAt + 1)).Index;
                    }
                    else
                    {
                        foundAt = resultItem.Length;
                    }

                    if (foundAt > resultItem.Length)
                    {
                        foundAt = resultItem.Length;
                    }

                    // Example: columnLength 20 with a boundary at 35 that is not the end of the
                    // text gives "..." plus characters 21 to 34 plus "...".
                    if (foundAt <= columnLength)
                    {
                        if (foundAt == resultItem.Length)
                        {
                            formattedSuggestionString = resultItem.Substring(0, foundAt);
                        }
                        else
                        {
                            formattedSuggestionString = resultItem.Substring(0, foundAt) + "...";
                        }
                    }
                    else
                    {
                        if (foundAt == resultItem.Length)
                        {
                            formattedSuggestionString = "..." + resultItem.Substring(foundAt - (columnLength - 3), (columnLength - 3));
                        }
                        else
                        {
                            formattedSuggestionString = "..." + resultItem.Substring(foundAt - (columnLength - 6), (columnLength - 6)) + "...";
                        }
                    }
                }


                // eliminate any line breaks in the formatted string
                // eliminate if any line break is encountered towards the
                // end of the formatted string i.e. after the prefixText
                // matching. The line break could be before or after the "..."
                int searchStringStart = formattedSuggestionString.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
                if (searchStringStart < 0) searchStringStart = 0;
                // The text is cut at the first line break after the match, and a trailing "..." is
                // kept if it was present.
                Regex downwardLineBreakRegex = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase);
                int downwardLineBreak = -1;
                if (downwardLineBreakRegex.IsMatch(formattedSuggestionString, searchStringStart))
                {
                    downwardLineBreak = downwardLineBreakRegex.Match(formattedSuggestionString, searchStringStart).Index;
                }
                if (downwardLineBreak > -1)
                {
                    if (formattedSuggestionString.EndsWith("..."))
                    {
                        formattedSuggestionString = formattedSuggestionString.Substring(0, downwardLineBreak) + "...";
                    }
                    else
                    {
                        formattedSuggestionString = formattedSuggestionString.Substring(0, downwardLineBreak);
                    }
                }

                // eliminate if any line breaks is encoutered towards then
                // beginning of the formatted string i.e. before the prefixText
                // matching. The line break could be before or after the "..."
                Regex upwardLineBreakRegex = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
                // Searching right to left from the match finds the last line break before it. The
                // text up to and including that break is dropped, and a leading "..." is kept.
                int upwardLineBreak = -1;
                if (upwardLineBreakRegex.IsMatch(formattedSuggestionString, searchStringStart))
                {
                    upwardLineBreak = upwardLineBreakRegex.Match(formattedSuggestionString, searchStringStart).Index;
                }
                if (upwardLineBreak > -1)
                {
                    if (formattedSuggestionString.StartsWith("..."))
                    {
                        formattedSuggestionString = "..." + formattedSuggestionString.Substring(upwardLineBreak + (upwardLineBreakRegex.Match(formattedSuggestionString, searchStringStart)).Length);
                    }
                    else
                    {
                        formattedSuggestionString = formattedSuggestionString.Substring(upwardLineBreak + (upwardLineBreakRegex.Match(formattedSuggestionString, searchStringStart)).Length);
                    }
                }

                if (formattedSuggestionString != null)
                {
                    if (!resultList.Contains(formattedSuggestionString))
                    {
                        resultList.Add(formattedSuggestionString);
                        encounteredError = true;
                    }
                    else
                    {
                        encounteredError = false;
                    }
                }
            }

            return encounteredError;
        }
        #endregion

        public virtual void Validate()
        {
            // Add custom validation here.
        }

        /// <summary>
        /// Does nothing for a record not yet in the database. Otherwise the key comes from the
        /// RecordUniqueId stored in ViewState.
        /// </summary>
        public virtual void Delete()
        {
            if (this.IsNewRecord == true) return;

            KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);

            BaseTestResultsTable.DeleteRecord(pk);
        }

        
        /// <summary>
        /// Reloads and rebinds only after a save or reset, or on a page refresh, and never when the
        /// page reports an error, so input from a failed postback stays on screen. Exceptions are
        /// shown as an alert, and the transaction is always ended.
        /// </summary>
        private void Control_PreRender(object sender, System.EventArgs e)
        {
            try
            {
              DbUtils.StartTransaction();

              if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged == true || this.ResetData == true))
              {
                  this.LoadData();
                  this.DataBind();
              }
            }
            catch (Exception ex)
            {
                Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }

        // These properties provide a strongly typed interface for this user control. Other user controls
        // or pages can set this property and control the behavior of this control.

        #region "Ajax support methods"

        protected override void SaveControlsToSession()
        {
          base.SaveControlsToSession();

          // Order_By is written only when a sort order exists, so a null order never replaces a
          // stored one.
          if (this.CurrentSortOrder != null)
          {
            this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
          }

          // Save pagination state to session.
          this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
        }

        protected void SaveControlsToSession_Ajax()
        {
          HttpContext.Current.Session["AppRelatvieVirtualPath"] = this.Page.AppRelativeVirtualPath;
        }

        /// <summary>
        /// Only Page_Index is removed here; Order_By is left in session for the next Control_Init.
        /// </summary>
        protected override void ClearControlsFromSession()
        {
          base.ClearControlsFromSession();

          // Clear pagination state from session.
          this.RemoveFromSession(this, "Page_Index");
        }
        
        /// <summary>
        /// The ViewState keys read here must match those written in SaveViewState. Without a stored
        /// order, the same default as Control_Init is used.
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
          base.LoadViewState(savedState);

          string isNewRecord = (string)this.ViewState["IsNewRecord"];
          if (isNewRecord != null && isNewRecord.Length > 0)
            this.IsNewRecord = Boolean.Parse(isNewRecord);

          this.CheckSum = (string)this.ViewState["CheckSum"];

          string orderByStr = (string)ViewState["TestResultsRecordControl_OrderBy"];
          string pageIndex = (string)ViewState["Page_Index"];
          if (pageIndex != null )
            this.PageIndex = int.Parse(pageIndex);

          if (orderByStr != null && orderByStr.Length > 0)
          {
            this.CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString( orderByStr );
          }
          else
          {
            this.CurrentSortOrder = new OrderBy(true, true);
          }
        }
        
        protected override object SaveViewState()
        {
          ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
          ViewState["CheckSum"] = this.CheckSum;
          ViewState["Page_Index"] = this.PageIndex.ToString();

          if (this.CurrentSortOrder != null)
          {
            ViewState["TestResultsRecordControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
          }

          return (base.SaveViewState());
        }
        

        #endregion

        #region "Helper functions"

        /// <summary>
        /// No save happens when the page reports a refresh, so a repeated post does not apply the
        /// same edit again.
        /// </summary>
        public virtual void SaveDataOnPage()
        {
            if (!this.Page.IsPageRefresh)
            {
                this.SaveData();
            }
        }

        
        public virtual bool IsNewRecord
        {
          get
          {
            return this._IsNewRecord;
          }
          set
          {
            this._IsNewRecord = value;
          }
        }
        private bool _IsNewRecord = true;

        public virtual bool DataChanged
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
        private bool _DataChanged = false;

        public virtual bool ResetData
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
        private bool _ResetData = false;

        /// <summary>
        /// Holds the record key as an XML key string in ViewState, so Delete and GetRecord can find
        /// the row on a postback.
        /// </summary>
        public string RecordUniqueId
        {
          get
          {
            return (string)this.ViewState["BaseTestResultsRecordControl_Rec"];
          }
          set
          {
            this.ViewState["BaseTestResultsRecordControl_Rec"] = value;
          }
        }

        public TestResultsRecord DataSource
        {
          get
          {
            return (TestResultsRecord )this._DataSource;
          }
          set
          {
            this._DataSource = value;
          }
        }
        private TestResultsRecord _DataSource = null;
        
        public virtual string CheckSum
        {
          get
          {
            return this._checkSum;
          }
          set
          {
            this._checkSum = value;
          }
        }

        /// <summary>
        /// An empty string counts as "no checksum yet" in DataBind.
        /// </summary>
        private string _checkSum = "";
        public virtual int TotalPages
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

        private int _TotalPages = 0;

        public virtual int PageIndex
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

        private int _PageIndex = 0;

        public virtual bool DisplayLastPage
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

        private bool _DisplayLastPage = false;
        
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
        
        private OrderBy _CurrentSortOrder = null;
        
        /// <summary>
        /// Each access searches the control tree again; the result is null when no control has that
        /// ID.
        /// </summary>
        public System.Web.UI.WebControls.TextBox TestResult
        {
          get
          {
            return ((System.Web.UI.WebControls.TextBox)Utils.MiscUtils.FindControlRecursively(this, "TestResult"));
          }
        }
      
        public System.Web.UI.WebControls.Literal TestResultLabel1
        {
          get
          {
            return ((System.Web.UI.WebControls.Literal)Utils.MiscUtils.FindControlRecursively(this, "TestResultLabel1"));
          }
        }
      
        public System.Web.UI.WebControls.Literal TestResultsTitle
        {
          get
          {
            return ((System.Web.UI.WebControls.Literal)Utils.MiscUtils.FindControlRecursively(this, "TestResultsTitle"));
          }
        }
      

        #region "EventArg functions"
                

        

        /// <summary>
        /// A "{" in the URL marks placeholders that need a record. A failure while getting the
        /// record is ignored here and becomes the NoRecSelected error only in that case.
        /// </summary>
        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
            // Create the dependent record. If there is no depednent record, implement this
            // method to output the url. See Help for some samples.
            TestResultsRecord rec = null;

            try
            {
                rec = this.GetRecord();
            }
            catch (Exception)
            { }

                if (rec == null && url.IndexOf("{") >= 0)
                {
                    // Localization.
                    throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "velnelio"));
                }

            return ModifyRedirectUrl(url, arg, rec, bEncrypt);
        }

        /// <summary>
        /// Uses the loaded DataSource first, then the key held in ViewState, and returns null when
        /// neither is present.
        /// </summary>
        public TestResultsRecord GetRecord()
        {
            if (this.DataSource != null)
                return this.DataSource;
            if (this.RecordUniqueId != null)
                return BaseTestResultsTable.GetRecord(this.RecordUniqueId, true);
            
            return null;
        }

        #endregion

            /// <summary>
            /// The cast throws if the hosting page does not derive from BaseApplicationPage.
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
