/*
 * Shows one TestCases record read-only and holds the concurrency checksum used when it is saved
 * back. LoadData picks the record from a stored key, from the "TestCases" URL parameter, or
 * creates a blank one. DataBind then formats each field into its Literal or LinkButton. Long text
 * fields are cut to 100 characters and wrapped in a link that opens a popup with the full value.
 * On PreRender the control reloads and rebinds whenever the page is refreshed or DataChanged or
 * ResetData is set, and view state carries IsNewRecord, CheckSum and RecordUniqueId across
 * postbacks.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;

using velnelio.Business;
using velnelio.Data;

namespace velnelio.UI.Controls.ShowTestCasesPage
{
/// <summary>
/// Record control for TestCases; child controls are looked up by ID on demand, and the record
/// itself is rebuilt each request from RecordUniqueId or the URL.
/// </summary>
public class BaseTestCasesRecordControl : BaseApplicationRecordControl
{
        /// <summary>
        /// Hooks the lifecycle handlers here so that Init, Load and PreRender run without any
        /// markup wiring; child click handlers are attached later in Control_Init.
        /// </summary>
        public BaseTestCasesRecordControl()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }

        /// <summary>
        /// Attaches the click handlers for the edit image button and the three drill-down link
        /// buttons; each one redirects to another page built from this record's key values.
        /// </summary>
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
        
            this.TestCasesDialogEditButton.Click += new ImageClickEventHandler(TestCasesDialogEditButton_Click);
            this.taskID.Click += new EventHandler(taskID_Click);
            this.TestResult.Click += new EventHandler(TestResult_Click);
            this.UserId1.Click += new EventHandler(UserId1_Click);

        }

        protected virtual void Control_Load(object sender, EventArgs e)
        {

        }

        
        /// <summary>
        /// Picks the record source in priority order: a key already stored in view state, then a
        /// URL where clause, then a new empty record. DataBind, SaveData and Control_PreRender all
        /// depend on DataSource being set here first.
        /// </summary>
        public virtual void LoadData()
        {
            // RecordUniqueId is set by DataBind once a saved record is shown, so on later
            // postbacks the record is reloaded directly by its XML key instead of re-reading the
            // URL.
            if (RecordUniqueId != null && RecordUniqueId.Length > 0)
            {
                // Load the Record based on the record id that was set earlier.
                this.DataSource = BaseTestCasesTable.GetRecord(this.RecordUniqueId, true);
                return;
            }

            // Load the Record from a where clause in the Url
            
            WhereClause wc = this.CreateWhereClause();
            // A missing or non-runnable where clause means there is no key to look up, so the
            // control shows an unsaved blank record and IsNewRecord stays true after DataBind.
            if (wc == null || !wc.RunQuery)
            {
                // No Primary Key specified - Create a new record.
                this.DataSource = new TestCasesRecord();
                return;
            }

            // Retrieve the record and stop if an error is returned.
            TestCasesRecord[] recList = BaseTestCasesTable.GetRecords(wc, null, 0, 2);
            // An empty result for a URL key is an error rather than a new record, because the
            // caller asked for a specific record that does not exist.
            if (recList.Length == 0)
            {
                throw new Exception(Page.GetResourceValue("Err:NoRecRetrieved", "velnelio") );
            }

            // Only the first match is used; its key is turned into XML and the record is fetched
            // again through GetRecord, the same call used for the RecordUniqueId path.
            BaseClasses.Data.KeyValue dataKey = recList[0].GetID();
            this.DataSource = BaseTestCasesTable.GetRecord(dataKey.ToXmlString(), true);
            return;
        }
        

        /// <summary>
        /// Copies every field of DataSource into its display control and records identity state;
        /// runs after LoadData, usually from Control_PreRender.
        /// </summary>
        public override void DataBind()
        {
            base.DataBind();

            // Make sure that the DataSource is initialized.
            if (this.DataSource == null)
            {
                return;
            }

            // The checksum is captured only while CheckSum is empty, so the value seen when the
            // record was first shown survives postbacks in view state and SaveData can compare it
            // with the current database value.
            if (this.DataSource.GetCheckSumValue() != null)
            {
                if (this.CheckSum == null || this.CheckSum.Trim().Length == 0)
                {
                    this.CheckSum = this.DataSource.GetCheckSumValue().Value;
                }
            }

            // Unset fields fall through to the column's formatted default value instead of the
            // record's value.
            if (this.DataSource.ExpectedResultSpecified)
            {
                string formattedValue = this.DataSource.Format(BaseTestCasesTable.ExpectedResult);
                // Encode each and every individual value.
                formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
    
                // The length test runs on the HTML-encoded text, so entities count in full: a
                // 98-character value holding one ampersand becomes 102 characters as "&amp;" and
                // is cut. Values of 100 or more encoded characters show their first 100 characters
                // plus "..." inside a popup link; a value of exactly 100 also gets the ellipsis.
                if (formattedValue != null) {
                
                    int maxLength = 100;
                    int trunctedLength = formattedValue.Length;
                    if(trunctedLength > 100) {
                      trunctedLength = 100;
                    }
                    if (formattedValue.Length >= maxLength) {
                      // The record ID sits inside a JavaScript string nested in another JavaScript
                      // string inside an HTML attribute, so each backslash in it is replaced by
                      // four to survive both levels of unescaping. The popup asks
                      // GetRecordFieldValue for the ExpectedResult column of this record.
                      formattedValue = "<a OnClick='gPersist=true;' OnMouseOut='detailRolloverPopupClose();'" +
        "OnMouseOver='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"velnelio.Business.TestCasesTable, App_Code\\\"," +
        "\\\"" + DataSource.GetID().ToString().Replace("\\", "\\\\\\\\") + "\\\", \\\"ExpectedResult\\\", \\\"Expected Result\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, trunctedLength));
                        if (trunctedLength == 100) {
                          formattedValue += "...</a>";
                        } else {
                          formattedValue += "</a>";
                        }
                      
                    } else if (trunctedLength ==  100) {
                      formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, trunctedLength));
                      formattedValue += "...";
                    }
              
      
                } 
                
                this.ExpectedResult.Text = formattedValue;

             } else
             {
             
                this.ExpectedResult.Text = BaseTestCasesTable.ExpectedResult.Format(BaseTestCasesTable.ExpectedResult.DefaultValue);
      
              }

              // A blank Literal is given a non-breaking space so that it still renders some
              // content; the same fallback follows each multi-line text field below.
              if(this.ExpectedResult.Text == null || this.ExpectedResult.Text.Trim().Length == 0)
              {
                  this.ExpectedResult.Text = "&nbsp;";
              }
            // Prerequisite uses the same encode, cut and popup-link rules as ExpectedResult, with
            // its own column name in the popup call.
            if (this.DataSource.PrerequisiteSpecified)
            {
                string formattedValue = this.DataSource.Format(BaseTestCasesTable.Prerequisite);
                // Encode each and every individual value.
                formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
    
                if (formattedValue != null) {
                
                    int maxLength = 100;
                    int trunctedLength = formattedValue.Length;
                    if(trunctedLength > 100) {
                      trunctedLength = 100;
                    }
                    if (formattedValue.Length >= maxLength) {
                      formattedValue = "<a OnClick='gPersist=true;' OnMouseOut='detailRolloverPopupClose();'" +
        "OnMouseOver='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"velnelio.Business.TestCasesTable, App_Code\\\"," +
        "\\\"" + DataSource.GetID().ToString().Replace("\\", "\\\\\\\\") + "\\\", \\\"Prerequisite\\\", \\\"Prerequisite\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, trunctedLength));
                        if (trunctedLength == 100) {
                          formattedValue += "...</a>";
                        } else {
                          formattedValue += "</a>";
                        }
                      
                    } else if (trunctedLength ==  100) {
                      formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, trunctedLength));
                      formattedValue += "...";
                    }
              
      
                } 
                
                this.Prerequisite.Text = formattedValue;

             } else
             {
             
                this.Prerequisite.Text = BaseTestCasesTable.Prerequisite.Format(BaseTestCasesTable.Prerequisite.DefaultValue);
      
              }

              if(this.Prerequisite.Text == null || this.Prerequisite.Text.Trim().Length == 0)
              {
                  this.Prerequisite.Text = "&nbsp;";
              }
            // Repro steps follow the popup-link rule for long values; shorter values are wrapped
            // in a one-cell table before display.
            if (this.DataSource.ReprStepsSpecified)
            {
             
                string formattedValue = this.DataSource.Format(BaseTestCasesTable.ReprSteps);
                if (formattedValue != null) {
    
                {
                
                    int maxLength = 100;
                    int trunctedLength = formattedValue.Length;
                    if(trunctedLength > 100) {
                      trunctedLength = 100;
                      formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
                    }
                    if (formattedValue.Length >= maxLength) {
                      formattedValue = "<a OnClick='gPersist=true;' OnMouseOut='detailRolloverPopupClose();'" +
        "OnMouseOver='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"velnelio.Business.TestCasesTable, App_Code\\\"," +
        "\\\"" + DataSource.GetID().ToString().Replace("\\", "\\\\\\\\") + "\\\", \\\"ReprSteps\\\", \\\"Repr Steps\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, trunctedLength));
                        if (trunctedLength == 100) {
                          formattedValue += "...</a>";
                        } else {
                          formattedValue += "</a>";
                          formattedValue = "<table><tr><td>" + formattedValue + "</td></tr></table>";                     
                        }
                      
                    } else if (trunctedLength ==  100) {
                      formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, trunctedLength));
                      formattedValue += "...";
                    } else {
                      formattedValue = "<table><tr><td>" + formattedValue + "</td></tr></table>";   
                    }
              
        
                } 
                
                }
                this.ReprSteps.Text = formattedValue;

             } else
             {
             
                this.ReprSteps.Text = BaseTestCasesTable.ReprSteps.Format(BaseTestCasesTable.ReprSteps.DefaultValue);
      
              }

              if(this.ReprSteps.Text == null || this.ReprSteps.Text.Trim().Length == 0)
              {
                  this.ReprSteps.Text = "&nbsp;";
              }
            // Requirements is formatted exactly like ExpectedResult: encoded, cut at 100
            // characters, and given a popup link when long.
            if (this.DataSource.RequirementsSpecified)
            {
                string formattedValue = this.DataSource.Format(BaseTestCasesTable.Requirements);
                // Encode each and every individual value.
                formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
    
                if (formattedValue != null) {
                
                    int maxLength = 100;
                    int trunctedLength = formattedValue.Length;
                    if(trunctedLength > 100) {
                      trunctedLength = 100;
                    }
                    if (formattedValue.Length >= maxLength) {
                      formattedValue = "<a OnClick='gPersist=true;' OnMouseOut='detailRolloverPopupClose();'" +
        "OnMouseOver='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"velnelio.Business.TestCasesTable, App_Code\\\"," +
        "\\\"" + DataSource.GetID().ToString().Replace("\\", "\\\\\\\\") + "\\\", \\\"Requirements\\\", \\\"Requirements\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, trunctedLength));
                        if (trunctedLength == 100) {
                          formattedValue += "...</a>";
                        } else {
                          formattedValue += "</a>";
                        }
                      
                    } else if (trunctedLength ==  100) {
                      formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, trunctedLength));
                      formattedValue += "...";
                    }
              
      
                } 
                
                this.Requirements.Text = formattedValue;

             } else
             {
             
                this.Requirements.Text = BaseTestCasesTable.Requirements.Format(BaseTestCasesTable.Requirements.DefaultValue);
      
              }

              if(this.Requirements.Text == null || this.Requirements.Text.Trim().Length == 0)
              {
                  this.Requirements.Text = "&nbsp;";
              }
            // The task reference is shown as the LinkButton's text, and clicking it runs
            // taskID_Click to open the related task page.
            if (this.DataSource.taskIDSpecified)
            {
                
                string formattedValue = this.DataSource.Format(BaseTestCasesTable.taskID);
                this.taskID.Text = formattedValue ;

             } else
             {
             
                this.taskID.Text = BaseTestCasesTable.taskID.Format(BaseTestCasesTable.taskID.DefaultValue);
      
              }

            // The test case name gets no popup link; an encoded value of 100 or more characters is
            // cut to 100 and "..." is appended.
            if (this.DataSource.TestCaseNameSpecified)
            {
                string formattedValue = this.DataSource.Format(BaseTestCasesTable.TestCaseName);
                // Encode each and every individual value.
                formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
    
                if (formattedValue != null) {
                
                    int trunctedLength = formattedValue.Length;
                    if(trunctedLength > 100) {
                      trunctedLength = 100;
                    }
                    if (trunctedLength ==  100) {
                      formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, trunctedLength));
                      formattedValue += "...";
                    }
              
      
                } 
                
                this.TestCaseName.Text = formattedValue;

             } else
             {
             
                this.TestCaseName.Text = BaseTestCasesTable.TestCaseName.Format(BaseTestCasesTable.TestCaseName.DefaultValue);
      
              }

              if(this.TestCaseName.Text == null || this.TestCaseName.Text.Trim().Length == 0)
              {
                  this.TestCaseName.Text = "&nbsp;";
              }
            // The test result and the user are also LinkButtons whose clicks drill down to their
            // own pages; their text is the formatted column value.
            if (this.DataSource.TestResultSpecified)
            {
                
                string formattedValue = this.DataSource.Format(BaseTestCasesTable.TestResult);
                this.TestResult.Text = formattedValue ;

             } else
             {
             
                this.TestResult.Text = BaseTestCasesTable.TestResult.Format(BaseTestCasesTable.TestResult.DefaultValue);
      
              }

            // The UserId1 button displays the UserId0 column.
            if (this.DataSource.UserId0Specified)
            {
                
                string formattedValue = this.DataSource.Format(BaseTestCasesTable.UserId0);
                this.UserId1.Text = formattedValue ;

             } else
             {
             
                this.UserId1.Text = BaseTestCasesTable.UserId0.Format(BaseTestCasesTable.UserId0.DefaultValue);
      
              }

            // A record counts as existing only once IsCreated is true; storing its XML key in
            // RecordUniqueId makes later LoadData calls skip the URL lookup, and Delete depends on
            // the same key.
            this.IsNewRecord = true;
            if (this.DataSource.IsCreated)
            {
                this.IsNewRecord = false;

                this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
            }
            
        }
      
        /// <summary>
        /// Save sequence: reload the stored record, check the checksum, validate, copy UI values,
        /// then save only if something changed. Any exception is left to the caller, which decides
        /// whether to commit or roll back the transaction.
        /// </summary>
        public virtual void SaveData()
        {
            // 1. Load the existing record from the database. Since we save the record and not
            // the individual fields, this will make sure that any fields that are not displayed
            // on the screen (hidden fields) will not get accidently overwritten
            LoadData();

            // Stop if the record was changed by another user in the meantime.
            if (this.DataSource.GetCheckSumValue() != null && this.CheckSum != null && this.CheckSum != this.DataSource.GetCheckSumValue().Value)
            {
                // The check is skipped when either checksum is null, for example when no checksum
                // survived view state because an empty string is never restored there.
                throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "velnelio"));
            }
            
            // 2. Validate the data.  Override in Control level to add additional validation.
            this.Validate();

            // 3. Set the values in the record with data from UI controls.  Override in Control level
            GetUIData();
            
            // 4. Save in the database.
            // We should not save the record if the data did not change. This
            // will save a database hit and avoid triggering any database triggers.
            if (this.DataSource.IsAnyValueChanged)
            {
                // Save record to database but do not commit.
                // Auto generated ids are available after saving for use by child (dependent) records.
                this.DataSource.Save();
            }
            
            // Setting both flags makes Control_PreRender reload and rebind, so the saved values
            // and any generated key appear on the page.
            DataChanged = true;
            ResetData = true;
      
            // Clearing the checksum lets the next DataBind capture the record's new checksum
            // instead of keeping the one from before the save.
            CheckSum = "";
      
        }

        /// <summary>
        /// Left empty because this control has no editable fields; derived controls override it to
        /// copy input values into DataSource.
        /// </summary>
        public virtual void GetUIData()
        {
        }

        
        /// <summary>
        /// Builds the key filter from the "TestCases" query-string value and throws when that value
        /// is missing, so LoadData never sees a null clause from this overload.
        /// </summary>
        public virtual WhereClause CreateWhereClause()
        {
            // Clears any inner filter left on the shared table instance by earlier work so it
            // cannot narrow this key lookup.
            TestCasesTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();
            // Retrieve the record id from the URL parameter.
            string recId = Page.Request.QueryString["TestCases"];
            if (recId == null || recId.Length == 0)
            {
                throw new Exception(Page.GetResourceValue("Err:UrlParamMissing", "velnelio").Replace("{URL}", "TestCases"));
            }
            
      // The raw parameter is also kept in session under "SelectedID" for other pages to read.
      System.Web.HttpContext.Current.Session["SelectedID"] = recId;
            // The parameter may be an XML-serialized key, from which only the TestCaseID column
            // value is taken, or a plain ID value used as it is.
            if(KeyValue.IsXmlKey(recId)){
                KeyValue pkValue = KeyValue.XmlToKey(recId);
                
                wc.iAND(BaseTestCasesTable.TestCaseID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, pkValue.GetColumnValue(BaseTestCasesTable.TestCaseID).ToString());
            } else {
                
                wc.iAND(BaseTestCasesTable.TestCaseID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, recId);
            }
            return wc;
        }
                          
            
        
        /// <summary>
        /// The search overload used by type-ahead always returns an empty where clause here, so it
        /// adds no filter.
        /// </summary>
        public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
        {
            TestCasesTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();
            string appRootPath = (String)System.Web.HttpContext.Current.Session["AppRelatvieVirtualPath"];

            return wc;
        }

      // This formatting has been implemented to work with the AutoCompleteExtender control.
      public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
      {
          // Case-insensitive position of the typed prefix in the candidate, or -1 when absent;
          // later steps may move it to the start of a word or to a match end. The method returns
          // true only when a new, non-duplicate display string is added to resultList.
          int searchIndex = BaseClasses.Utils.StringUtils.InvariantLCase(resultItem).IndexOf(BaseClasses.Utils.StringUtils.InvariantLCase(prefixText));
          string formattedResultItem = null;
          bool bWordsStartingWithSearchStringFound = false;
          bool bItemFound = false;

          // In words-starting mode a match that is not at position 0 must follow one of the word
          // separators. The separator text is inserted as raw regex, so it must be a valid pattern
          // fragment, while the prefix is escaped.
          if (BaseClasses.Utils.StringUtils.InvariantLCase(autoTypeAheadSearch) == "wordsstartingwithsearchstring" && searchIndex != 0)
          {
            // On a match, searchIndex moves to the separator itself. For "Load-test" with prefix
            // "test" and separators "-", "-test" matches at index 4.
            Regex startOfWordIndex = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
            if(startOfWordIndex.IsMatch(resultItem)) {
                searchIndex = startOfWordIndex.Match(resultItem).Index;
                bWordsStartingWithSearchStringFound = true;
            } 

            // When the character found is not a space, the index moves back to the start of the
            // non-space run: "\S*-test" matches "Load-test" from index 0.
            if(searchIndex >= 0 && resultItem[searchIndex].ToString() != " ")
            {
              Regex startOfWordSeparator = new Regex(@"\S*" +AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
              if(startOfWordSeparator.IsMatch(resultItem)) {
                  searchIndex = startOfWordSeparator.Match(resultItem).Index;
                  bWordsStartingWithSearchStringFound = true;
              } 
            }
          }

          // A candidate is kept only if the prefix starts the string, a word match was found, or
          // the mode is anywhere-in-string; otherwise the method returns false without touching
          // resultList.
          if(searchIndex == 0 || bWordsStartingWithSearchStringFound || BaseClasses.Utils.StringUtils.InvariantLCase(autoTypeAheadSearch) == "anywhereinstring")
          {


              // Start-anchored display: the shown text begins at the matched word and is cut to
              // columnLength characters, each "..." counting toward the limit.
              if (BaseClasses.Utils.StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText) == "atbeginningofmatchedstring")
              {
                  // In anywhere mode the index moves back to the start of the word that contains
                  // the prefix, so the display does not open in mid-word.
                  Regex startOfWordInRegex = new Regex(@"\S*" + Regex.Escape(prefixText),RegexOptions.IgnoreCase);
                  if(BaseClasses.Utils.StringUtils.InvariantLCase(autoTypeAheadSearch) == "anywhereinstring" && startOfWordInRegex.IsMatch(resultItem)) {
                      searchIndex = startOfWordInRegex.Match(resultItem).Index;
                      bWordsStartingWithSearchStringFound = true;
                  } 
            
                  // With columnLength 20, a 50-character item and searchIndex 10, the tail of 40
                  // does not fit, so the result is "..." plus 14 characters plus "...", exactly
                  // 20.
                  if ((resultItem.Length - searchIndex) <= columnLength)
                  {
                      if(searchIndex == 0) {
                        formattedResultItem = resultItem;
                      } else {
                        formattedResultItem = "..." +resultItem.Substring(searchIndex, resultItem.Length - searchIndex);
                      }
                  }
                  else 
                  {
                     
                      // At index 0 only a trailing ellipsis is needed, leaving columnLength-3
                      // characters of text.
                      if(searchIndex == 0) {
                        formattedResultItem = resultItem.Substring(searchIndex, columnLength-3) + "...";
                      } else {
                        formattedResultItem = "..." + resultItem.Substring(searchIndex, columnLength-6) + "...";
                      }
                  }
              }
              else if (BaseClasses.Utils.StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText) == "inmiddleofmatchedstring" )
              {
                  // Middle display: innerStart is half the column width, and the window is placed
                  // so that the match sits about that far from its left edge.
                  int innerStart = columnLength/2;
                  if (resultItem.Length <= columnLength)
                  {
                      formattedResultItem = resultItem;
                  }
                  else if ((searchIndex + prefixText.Length) == columnLength)
                  {
                      // When the prefix ends exactly at the column edge, the first columnLength
                      // characters already contain it.
                      formattedResultItem = resultItem.Substring(0, columnLength) + "...";
                  }
                  else if ((resultItem.Length - searchIndex) < (columnLength - innerStart))
                  {
                      // A match too close to the end to centre is shown in the last columnLength
                      // characters with a leading ellipsis.
                      formattedResultItem = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
                  }
                  else if (searchIndex <= innerStart)
                  {
                      formattedResultItem = resultItem.Substring(0, columnLength) + "...";
                  }
                  else
                  {
                      // With columnLength 20, innerStart 10, a 50-character item and searchIndex
                      // 30, the window is characters 20 to 39, with ellipses on both sides.
                      formattedResultItem = "..." + resultItem.Substring(searchIndex - innerStart, columnLength) + "...";
                  }
              }
              else if(BaseClasses.Utils.StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText) == "atendofmatchedstring")
              {
                  // End-anchored display: the index moves to the first whitespace after the match
                  // start, or to the string end, and the text shown ends there.
                  Regex whitespace = new Regex(@"\s",RegexOptions.IgnoreCase);
                  if(whitespace.IsMatch(resultItem, searchIndex+1)) {
                      searchIndex = whitespace.Match(resultItem, searchIndex+1).Index;
                  } else {
                      searchIndex = resultItem.Length;
                  }
                  if(searchIndex > resultItem.Length) {
                    searchIndex = resultItem.Length;
                  }
                  // If that end falls within the first columnLength characters, the text is shown
                  // from the start, with "..." only when more text follows.
                  if (searchIndex <= columnLength)
                  {
                      if (searchIndex == resultItem.Length)
                      {
                          formattedResultItem = resultItem.Substring(0, searchIndex);
                      }
                      else
                      {
                          formattedResultItem = resultItem.Substring(0, searchIndex) + "...";
                      }
                  }
                  else if( searchIndex == resultItem.Length ) {
                     // With the end at the string end, the last columnLength-3 characters are
                     // shown after a leading ellipsis.
                     formattedResultItem = "..." +resultItem.Substring(searchIndex - (columnLength-3), columnLength-3);
                  }
                  else if (searchIndex > columnLength)
                  {
                      // For a 40-character item whose match ends at whitespace index 30 with
                      // columnLength 20, this gives "..." plus characters 16 to 29 plus "...".
                      formattedResultItem = "..." + resultItem.Substring(searchIndex - (columnLength-6), columnLength - 6) + "...";
                  }
              } 
              // The match is searched again in the shortened text; position 0 is used when it was
              // cut off, so the line-break trimming below still has a starting point.
              int indexOfMatch = formattedResultItem.IndexOf(prefixText,StringComparison.InvariantCultureIgnoreCase);
              if(indexOfMatch < 0) indexOfMatch = 0;
              // Keeps only the line holding the match: text from the first break at or after the
              // match is dropped, and a trailing "..." is put back when it was there.
              Regex startRegex = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase);
              int indexOfBreak = -1;
              if(startRegex.IsMatch(formattedResultItem,indexOfMatch)) {
                  indexOfBreak = startRegex.Match(formattedResultItem,indexOfMatch).Index;
              }   
              if(indexOfBreak > -1) {
                  if(!formattedResultItem.EndsWith("...")) {
                      formattedResultItem = formattedResultItem.Substring(0,indexOfBreak);
                  } else {
                      formattedResultItem = formattedResultItem.Substring(0,indexOfBreak) + "...";
                  } 
              }
              
              // RightToLeft searches leftward from the match for the nearest preceding break and
              // drops everything through it; a leading "..." is preserved.
              Regex endRegex = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
              int indexOfEndBreak = -1;
              if(endRegex.IsMatch(formattedResultItem,indexOfMatch)) {
                 indexOfEndBreak = endRegex.Match(formattedResultItem,indexOfMatch).Index; 
              }  
              if(indexOfEndBreak > -1) {
                  if(formattedResultItem.StartsWith("...")) {
                    formattedResultItem = "..." + formattedResultItem.Substring(indexOfEndBreak+endRegex.Match(formattedResultItem,indexOfMatch).Length);
                  } else {
                    formattedResultItem = formattedResultItem.Substring(indexOfEndBreak+endRegex.Match(formattedResultItem,indexOfMatch).Length);
                  } 

              }                                      
              // Duplicates are not added twice, and an already present string returns false even
              // though the candidate matched.
              if (formattedResultItem != null && !resultList.Contains(formattedResultItem))
              {
                  resultList.Add(formattedResultItem);
                  bItemFound = true;
              }
          }
          return bItemFound;
       }
        
        /// <summary>
        /// Empty so SaveData always passes this step; derived controls override it and throw to
        /// stop the save.
        /// </summary>
        public virtual void Validate()
        {
            
        }

        /// <summary>
        /// Deletes by the XML key in RecordUniqueId; a new record has no stored row, so nothing is
        /// done for it.
        /// </summary>
        public virtual void Delete()
        {
            // if this is a new record, there is no need to delete
            if(this.IsNewRecord) {
                return;
            }
            
            BaseClasses.Data.KeyValue pk = BaseClasses.Data.KeyValue.XmlToKey(this.RecordUniqueId);
            BaseTestCasesTable.DeleteRecord(pk);
      
        }


        /// <summary>
        /// Refreshes the display late in the page cycle, after click handlers have run and may have
        /// set DataChanged or ResetData.
        /// </summary>
        private void Control_PreRender(object sender, EventArgs e)
        {
            try
            {
                DbUtils.StartTransaction();

                // No rebind happens after an error, so the failed state is left visible alongside
                // the alert.
                if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
                {
                    this.LoadData();
                    this.DataBind();
                }
            }
            catch (Exception ex)
            {
                // Failures are shown to the user as a script alert instead of being rethrown to
                // the page.
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }

        #region Overriden Methods
        /// <summary>
        /// Restores the values that SaveViewState stored as strings; empty or missing entries leave
        /// the defaults in place.
        /// </summary>
        protected override void LoadViewState(Object savedState)
        {
            base.LoadViewState(savedState);
            string isNewRecord = (String)ViewState["IsNewRecord"];
            if (isNewRecord != null && isNewRecord.Length > 0)
            {
                // IsNewRecord is stored as bool.ToString(), giving "True" or "False", which
                // Boolean.Parse reads back.
                this.IsNewRecord = Boolean.Parse(isNewRecord);
            }
            string myCheckSum = (String)ViewState["CheckSum"];
            if (myCheckSum != null && myCheckSum.Length > 0)
            {
                this.CheckSum = myCheckSum;
            }
        }

        /// <summary>
        /// Persists the flag and the checksum before the base state is serialized, so the next
        /// postback can restore them in LoadViewState.
        /// </summary>
        protected override Object SaveViewState()
        {
            ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
            ViewState["CheckSum"] = this.CheckSum;
            return base.SaveViewState();
        }
        #endregion


        #region Event Handlers

        /// <summary>
        /// The {PK} token is replaced with this record's key by the control-level and then the
        /// page-level URL rewriting before redirecting to the edit page. Rewriting runs inside a
        /// transaction, and any failure rolls it back, flags the page error and shows an alert
        /// instead of redirecting.
        /// </summary>
        public virtual void TestCasesDialogEditButton_Click(Object sender, ImageClickEventArgs args)
        {
            // 1. Load the button's (or link's) target URL
            string url = "../TestCases/EditTestCasesPage.aspx?TestCases={PK}";
            bool validateTab = true;

            // This will be set in case the button click didn't cause a postback operation and we needed
            // to reload the URL after processing the request.
            string deferredUrl = null;
            string deferredArgument = deferredUrl;

            try
            {
                DbUtils.StartTransaction();
                // Parse the drill down url and embeded the controls/expressions contained in it with their actual values.
                url = ModifyRedirectUrl(url, "",false);
                // Allow page level processing to modify the URL  
                url = Page.ModifyRedirectUrl(url, "",false);
                // Committed only after both rewrites succeed; an exception in either skips the
                // commit and goes to the rollback.
                Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                Page.RollBackTransaction(sender);
                validateTab = false;
                // Setting ErrorOnPage also stops Control_PreRender from rebinding on this request.
                Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }

            // 4. Now do the postback
            if (validateTab)
            {
                // Session saving is turned on before Response.Redirect, which ends the request, so
                // control values are kept for the next page.
                Page.ShouldSaveControlsToSession = true;
                Page.Response.Redirect(url);
            }
            else if (deferredArgument != null && !validateTab)
            {
                Page.ShouldSaveControlsToSession = true;
                Page.CloseWindow(true);
            }
        }
        
        /// <summary>
        /// Same flow as the edit button, but the URL token names the FK_TestCases_TaskID foreign
        /// key, so the target page receives the linked task's key.
        /// </summary>
        public virtual void taskID_Click(Object sender, EventArgs args)
        {
            // 1. Load the button's (or link's) target URL
            string url = "../Task/ShowTaskPage.aspx?Task={TestCasesRecordControl:FK:FK_TestCases_TaskID}";
            bool validateTab = true;

            // This will be set in case the button click didn't cause a postback operation and we needed
            // to reload the URL after processing the request.
            string deferredUrl = null;
            string deferredArgument = deferredUrl;

            try
            {
                DbUtils.StartTransaction();
                // Parse the drill down url and embeded the controls/expressions contained in it with their actual values.
                url = ModifyRedirectUrl(url, "",false);
                // Allow page level processing to modify the URL  
                url = Page.ModifyRedirectUrl(url, "",false);
                Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                Page.RollBackTransaction(sender);
                validateTab = false;
                Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }

            // 4. Now do the postback
            if (validateTab)
            {
                Page.ShouldSaveControlsToSession = true;
                Page.Response.Redirect(url);
            }
            else if (deferredArgument != null && !validateTab)
            {
                Page.ShouldSaveControlsToSession = true;
                Page.CloseWindow(true);
            }
        }
        
        /// <summary>
        /// Same flow, using the FK_TestCases_TestResult foreign key to open the linked test result.
        /// </summary>
        public virtual void TestResult_Click(Object sender, EventArgs args)
        {
            // 1. Load the button's (or link's) target URL
            string url = "../TestResults/ShowTestResultsPage.aspx?TestResults={TestCasesRecordControl:FK:FK_TestCases_TestResult}";
            bool validateTab = true;

            // This will be set in case the button click didn't cause a postback operation and we needed
            // to reload the URL after processing the request.
            string deferredUrl = null;
            string deferredArgument = deferredUrl;

            try
            {
                DbUtils.StartTransaction();
                // Parse the drill down url and embeded the controls/expressions contained in it with their actual values.
                url = ModifyRedirectUrl(url, "",false);
                // Allow page level processing to modify the URL  
                url = Page.ModifyRedirectUrl(url, "",false);
                Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                Page.RollBackTransaction(sender);
                validateTab = false;
                Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }

            // 4. Now do the postback
            if (validateTab)
            {
                Page.ShouldSaveControlsToSession = true;
                Page.Response.Redirect(url);
            }
            else if (deferredArgument != null && !validateTab)
            {
                Page.ShouldSaveControlsToSession = true;
                Page.CloseWindow(true);
            }
        }
        
        /// <summary>
        /// Same flow, using the FK_TestCases_UserID foreign key to open the linked user record.
        /// </summary>
        public virtual void UserId1_Click(Object sender, EventArgs args)
        {
            // 1. Load the button's (or link's) target URL
            string url = "../Users/ShowUsersPage.aspx?Users={TestCasesRecordControl:FK:FK_TestCases_UserID}";
            bool validateTab = true;

            // This will be set in case the button click didn't cause a postback operation and we needed
            // to reload the URL after processing the request.
            string deferredUrl = null;
            string deferredArgument = deferredUrl;

            try
            {
                DbUtils.StartTransaction();
                // Parse the drill down url and embeded the controls/expressions contained in it with their actual values.
                url = ModifyRedirectUrl(url, "",false);
                // Allow page level processing to modify the URL  
                url = Page.ModifyRedirectUrl(url, "",false);
                Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                Page.RollBackTransaction(sender);
                validateTab = false;
                Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }

            // 4. Now do the postback
            if (validateTab)
            {
                Page.ShouldSaveControlsToSession = true;
                Page.Response.Redirect(url);
            }
            else if (deferredArgument != null && !validateTab)
            {
                Page.ShouldSaveControlsToSession = true;
                Page.CloseWindow(true);
            }
        }

        #endregion
        
      
        /// <summary>
        /// Defaults to true and is changed by DataBind, LoadViewState and derived code; Delete
        /// skips any record still marked new.
        /// </summary>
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

        /// <summary>
        /// Request-scoped flag, not kept in view state; SaveData sets it so PreRender reloads the
        /// record.
        /// </summary>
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
        
        /// <summary>
        /// Kept in view state so the record key survives postbacks; it holds the XML form of the
        /// key produced by KeyValue.ToXmlString.
        /// </summary>
        public string RecordUniqueId
        {
            get
            {
                return (string)this.ViewState["BaseTestCasesRecordControl_Rec"];
            }
            set
            {
            ViewState["BaseTestCasesRecordControl_Rec"] = value;
            }
        }
        
        /// <summary>
        /// Rebuilt on every request by LoadData and never persisted; GetRecord falls back to
        /// RecordUniqueId while it is null.
        /// </summary>
        public TestCasesRecord DataSource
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

        
        /// <summary>
        /// Checksum of the record as first displayed; it round-trips through view state for the
        /// concurrency check in SaveData.
        /// </summary>
        public virtual string CheckSum
        {
            get
            {
                return _checkSum;
            }
            set
            {
                _checkSum = value;
            }
        }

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
  
        /// <summary>
        /// Each of these control properties calls FindControlRecursively again on every access and
        /// casts the result to the expected control type.
        /// </summary>
        public Literal ExpectedResult
        {
            get
            {
                return (Literal)(MiscUtils.FindControlRecursively(this, "ExpectedResult"));
            }
        }
        public Literal ExpectedResultLabel
        {
            get
            {
                return (Literal)(MiscUtils.FindControlRecursively(this, "ExpectedResultLabel"));
            }
        }
        public Literal Prerequisite
        {
            get
            {
                return (Literal)(MiscUtils.FindControlRecursively(this, "Prerequisite"));
            }
        }
        public Literal PrerequisiteLabel
        {
            get
            {
                return (Literal)(MiscUtils.FindControlRecursively(this, "PrerequisiteLabel"));
            }
        }
        public Literal ReprSteps
        {
            get
            {
                return (Literal)(MiscUtils.FindControlRecursively(this, "ReprSteps"));
            }
        }
        public Literal ReprStepsLabel
        {
            get
            {
                return (Literal)(MiscUtils.FindControlRecursively(this, "ReprStepsLabel"));
            }
        }
        public Literal Requirements
        {
            get
            {
                return (Literal)(MiscUtils.FindControlRecursively(this, "Requirements"));
            }
        }
        public Literal RequirementsLabel
        {
            get
            {
                return (Literal)(MiscUtils.FindControlRecursively(this, "RequirementsLabel"));
            }
        }
        public LinkButton taskID
        {
            get
            {
                return (LinkButton)(MiscUtils.FindControlRecursively(this, "taskID"));
            }
        }
        public Literal taskIDLabel
        {
            get
            {
                return (Literal)(MiscUtils.FindControlRecursively(this, "taskIDLabel"));
            }
        }
        public Literal TestCaseName
        {
            get
            {
                return (Literal)(MiscUtils.FindControlRecursively(this, "TestCaseName"));
            }
        }
        public Literal TestCaseNameLabel
        {
            get
            {
                return (Literal)(MiscUtils.FindControlRecursively(this, "TestCaseNameLabel"));
            }
        }
        public ImageButton TestCasesDialogEditButton
        {
            get
            {
                return (ImageButton)(MiscUtils.FindControlRecursively(this, "TestCasesDialogEditButton"));
            }
        }
        public Literal TestCasesTitle
        {
            get
            {
                return (Literal)(MiscUtils.FindControlRecursively(this, "TestCasesTitle"));
            }
        }
        public LinkButton TestResult
        {
            get
            {
                return (LinkButton)(MiscUtils.FindControlRecursively(this, "TestResult"));
            }
        }
        public Literal TestResultLabel
        {
            get
            {
                return (Literal)(MiscUtils.FindControlRecursively(this, "TestResultLabel"));
            }
        }
        public LinkButton UserId1
        {
            get
            {
                return (LinkButton)(MiscUtils.FindControlRecursively(this, "UserId1"));
            }
        }
        public Literal userIDLabel
        {
            get
            {
                return (Literal)(MiscUtils.FindControlRecursively(this, "userIDLabel"));
            }
        }
        /// <summary>
        /// Uses the current record to fill URL tokens. Errors while getting it are swallowed so
        /// that URLs without "{" tokens still work; a tokenized URL without a record throws a
        /// localized error.
        /// </summary>
        public override string ModifyRedirectUrl(string url, string arg,bool bEncrypt)
        {
            TestCasesRecord rec = null;
        
            try
            {
                rec = this.GetRecord();
            }
            catch (Exception)
            {
            }

            if (rec == null && url.IndexOf("{") >= 0)
            {
                // Localization.
                throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "velnelio"));
            }

            return ModifyRedirectUrl(url, arg, rec,bEncrypt);
        }

        /// <summary>
        /// Returns the record already loaded, otherwise fetches it by the stored key, and throws
        /// when neither is available.
        /// </summary>
        public velnelio.Business.TestCasesRecord GetRecord()
        {

            if (this.DataSource != null)
            {
                return this.DataSource;
            }
            
            if (null != this.RecordUniqueId)
            {
                return BaseTestCasesTable.GetRecord(this.RecordUniqueId, true);
            }
        
            // Localization.
            throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "velnelio"));
      
        }
        
        

        /// <summary>
        /// Hides the base Page property with a cast to BaseApplicationPage so resource lookups,
        /// transactions and redirect helpers are reachable; hosting the control on another page
        /// type makes the cast throw.
        /// </summary>
        public new BaseApplicationPage Page
        {
            get
            {
                return ((BaseApplicationPage)base.Page);
            }
        }

        /// <summary>
        /// Backing fields start from these defaults on every request; only the values written to
        /// view state carry across postbacks.
        /// </summary>
        private bool _DataChanged = false;
        private bool _ResetData = false;
        private TestCasesRecord _DataSource = null;
        private string _checkSum;
        private int _TotalPages;
        private int _PageIndex;
        private bool _DisplayLastPage = false;

        private bool _IsNewRecord = true;
}
  
}
