/*
 * Drives an edit form for one TestCases record: it loads the record, copies its fields into text
 * boxes, a rich-text editor and three drop-down lists, and writes the form back into the record on
 * save. In PreRender, LoadData then DataBind run whenever the page was refreshed or data was just
 * saved. LoadData takes the record from RecordUniqueId, which is kept in view state, or else from
 * the TestCases query-string key. SaveData reloads the record and compares it with the checksum
 * carried in view state, then GetUIData parses every control into DataSource before Save. Three
 * image buttons open add pages for the lookup tables, and FormatSuggestions builds type-ahead
 * display strings.
 */
#region "Imports"

using System;
using System.Web;
using System.Web.UI;
using System.Collections;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.ComponentModel;
using System.Text.RegularExpressions;
using BaseClasses.Utils;

using velnelio.Business;
using BaseClasses.Data;
    
using BaseClasses.Data.SqlProvider;
using BaseClasses.Web.UI.WebControls;

#endregion
	
namespace velnelio.UI.Controls.AddTestCasesPage
{
#region "Class BaseTestCasesRecordControl"

public class BaseTestCasesRecordControl  : BaseApplicationRecordControl
{
        public BaseTestCasesRecordControl()
        {
			// Init wires the add links and list handlers, Load is an empty hook, and PreRender
			// does the reload and rebind, so fresh data is bound after any postback event handlers
			// have run.
			this.Init += new System.EventHandler(this.Control_Init);
			this.Load += new System.EventHandler(this.Control_Load);
			this.PreRender += new System.EventHandler(this.Control_PreRender);
		}
        
		// To customize, override this method in TestCasesRecordControl.
		protected virtual void Control_Init(object sender, System.EventArgs e)
        {
            // 1. Set design-time properties for Add New Record button.
            taskIDAddRecordLink.Attributes["RedirectUrl"] += "?Target=" + taskID.UniqueID + "&DFKA=TaskID";
            // The RedirectUrl attribute gets a Target of this list's UniqueID plus a DFKA name.
            // The client onClick opens that URL in a 900x700 window and returns false, so the
            // browser does not post back when script runs.
            taskIDAddRecordLink.Attributes["onClick"] = "window.open('" + taskIDAddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
			// The server-side Click handler is still attached, so the button also works when the
			// client script does not cancel the postback.
			taskIDAddRecordLink.Click += new System.Web.UI.ImageClickEventHandler(taskIDAddRecordLink_Click);
            // 2. Set design-time properties for Add New Record button.
            TestResultAddRecordLink.Attributes["RedirectUrl"] += "?Target=" + TestResult.UniqueID + "&DFKA=TestResult";
            TestResultAddRecordLink.Attributes["onClick"] = "window.open('" + TestResultAddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
			TestResultAddRecordLink.Click += new System.Web.UI.ImageClickEventHandler(TestResultAddRecordLink_Click);
            // 3. Set design-time properties for Add New Record button.
            UserId1AddRecordLink.Attributes["RedirectUrl"] += "?Target=" + UserId1.UniqueID + "&DFKA=UserName";
            UserId1AddRecordLink.Attributes["onClick"] = "window.open('" + UserId1AddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
			UserId1AddRecordLink.Click += new System.Web.UI.ImageClickEventHandler(UserId1AddRecordLink_Click);
			// These handlers only re-select the posted value after a postback; they do not reload
			// data from the database.
			this.taskID.SelectedIndexChanged += new System.EventHandler(this.taskID_SelectedIndexChanged);
			this.TestResult.SelectedIndexChanged += new System.EventHandler(this.TestResult_SelectedIndexChanged);
			this.UserId1.SelectedIndexChanged += new System.EventHandler(this.UserId1_SelectedIndexChanged);
		}

		// To customize, override this method in TestCasesRecordControl.
		protected virtual void Control_Load(object sender, System.EventArgs e)
        {
		}

        public virtual void LoadData()
        {
			// A stored RecordUniqueId comes first. DataBind sets it once a record exists, so later
			// postbacks reload the same row by its key without reading the query string again.
			if (!String.IsNullOrEmpty(this.RecordUniqueId))
			{
				this.DataSource = TestCasesTable.GetRecord(this.RecordUniqueId, true);
				return;
			}

			// Load the data from the database using the Where Clause.
			WhereClause wc = CreateWhereClause();
        
			// With no TestCases query-string value, CreateWhereClause returns null, and the form
			// binds to a new, empty record for adding.
			if (wc == null || !wc.RunQuery){
				this.DataSource = new TestCasesRecord();
				return;
			}
        
			// Retrieve the record from the database.
			TestCasesRecord[] recList = TestCasesTable.GetRecords(wc, null, 0, 2);
            // Up to two rows are fetched. Zero rows is an error shown to the user through the
            // caller's catch; when rows exist, only the first is used.
            if (recList.Length == 0)
            {
                throw new Exception(Page.GetResourceValue("Err:NoRecRetrieved", "velnelio"));
            }

			this.DataSource = (TestCasesRecord)(recList[0].Copy(false));
        }

		// Populate the UI controls using the DataSource
		public override void DataBind()
		{
			// Returning on a null DataSource leaves every control as it was; this happens when
			// DataBind runs before LoadData.
			base.DataBind();

			//Make sure that the DataSource is initialized.
			if (this.DataSource == null) {
				return;
			}
   			
            // The checksum is only captured when none is held yet. The value read when the form
            // was first shown therefore survives postbacks through view state, and SaveData can
            // detect edits made by others since then.
            if (this.DataSource.GetCheckSumValue() != null && (this.CheckSum == null || this.CheckSum.Trim().Length == 0)) {
                this.CheckSum = this.DataSource.GetCheckSumValue().Value;
            }


			// For TextBox and HTMLEditor control...
			if (this.DataSource.ExpectedResultSpecified) {
			    // Every field follows one rule: a value set on the record is formatted from the
			    // record, and otherwise the column's default value is formatted, so a new record
			    // shows its defaults.
			    string formattedValue = this.DataSource.Format(TestCasesTable.ExpectedResult);
				this.ExpectedResult.Text = formattedValue;
            } else {
				this.ExpectedResult.Text = TestCasesTable.ExpectedResult.Format(TestCasesTable.ExpectedResult.DefaultValue);
			}




			// For TextBox and HTMLEditor control...
			if (this.DataSource.PrerequisiteSpecified) {
			    string formattedValue = this.DataSource.Format(TestCasesTable.Prerequisite);
				this.Prerequisite.Text = formattedValue;
            } else {
				this.Prerequisite.Text = TestCasesTable.Prerequisite.Format(TestCasesTable.Prerequisite.DefaultValue);
			}




			// For TextBox and HTMLEditor control...
			if (this.DataSource.ReprStepsSpecified) {
			    string formattedValue = this.DataSource.Format(TestCasesTable.ReprSteps);
				this.ReprSteps.Value = formattedValue;
		        // The editor's language follows the UI culture of the current request thread in
		        // both branches.
		        this.ReprSteps.DefaultLanguage = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
            } else {
		        this.ReprSteps.DefaultLanguage = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
				this.ReprSteps.Value = TestCasesTable.ReprSteps.Format(TestCasesTable.ReprSteps.DefaultValue);
			}




			// For TextBox and HTMLEditor control...
			if (this.DataSource.RequirementsSpecified) {
			    string formattedValue = this.DataSource.Format(TestCasesTable.Requirements);
				this.Requirements.Text = formattedValue;
            } else {
				this.Requirements.Text = TestCasesTable.Requirements.Format(TestCasesTable.Requirements.DefaultValue);
			}


            // Populate the dropdown based on the dependancies and
            // reselect the current value of this record.
			if (this.DataSource.taskIDSpecified) {
			    // For each list, a set value is selected. A record not yet created uses the column
			    // default, and an existing record with no value selects nothing. 100 caps the
			    // number of lookup rows loaded.
			    PopulatetaskIDDropDownList(this.DataSource.taskID.ToString(), 100);
            } else if (!this.DataSource.IsCreated) {
                PopulatetaskIDDropDownList((string)TestCasesTable.taskID.DefaultValue, 100);
            } else {
                PopulatetaskIDDropDownList(null, 100);
            }

			// For TextBox and HTMLEditor control...
			if (this.DataSource.TestCaseNameSpecified) {
			    string formattedValue = this.DataSource.Format(TestCasesTable.TestCaseName);
				this.TestCaseName.Text = formattedValue;
            } else {
				this.TestCaseName.Text = TestCasesTable.TestCaseName.Format(TestCasesTable.TestCaseName.DefaultValue);
			}


            // Populate the dropdown based on the dependancies and
            // reselect the current value of this record.
			if (this.DataSource.TestResultSpecified) {
			    PopulateTestResultDropDownList(this.DataSource.TestResult.ToString(), 100);
            } else if (!this.DataSource.IsCreated) {
                PopulateTestResultDropDownList((string)TestCasesTable.TestResult.DefaultValue, 100);
            } else {
                PopulateTestResultDropDownList(null, 100);
            }


            // Populate the dropdown based on the dependancies and
            // reselect the current value of this record.
			if (this.DataSource.UserId0Specified) {
			    PopulateUserId1DropDownList(this.DataSource.UserId0.ToString(), 100);
            } else if (!this.DataSource.IsCreated) {
                PopulateUserId1DropDownList((string)TestCasesTable.UserId0.DefaultValue, 100);
            } else {
                PopulateUserId1DropDownList(null, 100);
            }


			// Setup the Buttons...
			IsNewRecord = true;
			if (this.DataSource.IsCreated) {
				IsNewRecord = false;
				// The key is kept as XML text. LoadData and Delete turn it back into a key, and it
				// moves the form from add mode to edit mode.
				RecordUniqueId = this.DataSource.GetID().ToXmlString();
    		}


    			
		}

        public virtual void SaveData()
        {
			// Reloading first gives a current copy of the row for the concurrency check and for
			// applying the form values.
			LoadData();
			// If the stored checksum differs from the current one, another change has been saved
			// since the form was shown, and the save is refused. With no checksum on either side
			// the check is skipped.
			if (this.DataSource.GetCheckSumValue() != null && this.CheckSum != null && this.CheckSum != this.DataSource.GetCheckSumValue().Value) {
                throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "velnelio"));
            }

            Validate();
            GetUIData();

			// Save is called only when parsing changed a value, but the flags below are set either
			// way.
			if (this.DataSource.IsAnyValueChanged) {
			    this.DataSource.Save();
			}
			// DataChanged and ResetData make PreRender reload and rebind. The empty CheckSum lets
			// that DataBind capture the checksum of the row as it stands after the save.
			this.DataChanged = true;
			this.ResetData = true;
			this.CheckSum = "";
		}

        public virtual void GetUIData()
        {
			bool reloaded = false;
			// If any column of the table has the column-type enum value 19, the loaded record is
			// dropped and a new TestCasesRecord receives the parsed values instead.
			foreach (BaseColumn column in TestCasesRecord.TableUtils.TableDefinition.Columns) {
				if (column.ColumnType == (BaseColumn.ColumnTypes)19) {
					reloaded = true;
				}
			}
			if (reloaded) {
				DataSource = new TestCasesRecord();
			}
			this.DataSource.Parse(this.ExpectedResult.Text , TestCasesTable.ExpectedResult);
			this.DataSource.Parse(this.Prerequisite.Text , TestCasesTable.Prerequisite);
			this.DataSource.Parse(this.ReprSteps.Value , TestCasesTable.ReprSteps);
			this.DataSource.Parse(this.Requirements.Text , TestCasesTable.Requirements);
			// Each drop-down value is read through MiscUtils.GetValueSelectedPageRequest rather
			// than from the list's SelectedValue. The drop-down named UserId1 maps to the UserId0
			// column.
			this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.taskID) , TestCasesTable.taskID);
			this.DataSource.Parse(this.TestCaseName.Text , TestCasesTable.TestCaseName);
			this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.TestResult) , TestCasesTable.TestResult);
			this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.UserId1) , TestCasesTable.UserId0);

				
        }

		public virtual BaseClasses.Data.WhereClause CreateWhereClause()
        {
			// Clearing the table's InnerFilter before building the clause keeps any filter set
			// earlier from narrowing this lookup.
			TestCasesTable.Instance.InnerFilter = null;
			WhereClause wc = new WhereClause();
			// Retrieve the record id from the URL parameter.
			string recId = Page.Request.QueryString["TestCases"];
			if (recId == null || recId.Length == 0) {
				return null;
			}

			// The requested id is also stored in session under SelectedID.
			HttpContext.Current.Session["SelectedID"] = recId;

			// The id can arrive as an XML key, from which the TestCaseID column value is taken, or
			// as a raw TestCaseID value. Either way it becomes an equality filter on that column.
			if (KeyValue.IsXmlKey(recId)) {
				KeyValue pkValue = KeyValue.XmlToKey(recId);
				wc.iAND(TestCasesTable.TestCaseID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, pkValue.GetColumnValue(TestCasesTable.TestCaseID).ToString());
			} else {
				wc.iAND(TestCasesTable.TestCaseID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, recId);
			}

			return wc;
		}
		
		public virtual BaseClasses.Data.WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
        {
			TestCasesTable.Instance.InnerFilter = null;
	        WhereClause wc  = new WhereClause();
			string baseURL = (string)HttpContext.Current.Session["AppRelatvieVirtualPath"];
			// The search-based overload returns an empty clause, so it filters nothing.
			return wc;
		}	
		
		public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, System.Collections.ArrayList resultList)
		{
			

			// The search is case-insensitive because both strings are lowercased invariantly.
			// posStart is the first index of prefixText in resultItem, or -1.
			int posStart = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
			string suggestionValue = null;
			bool foundWord = false;
			bool foundMatch = false;
			
			// In word-start mode a match past index 0 is looked for after a word separator.
			// AutoTypeAheadWordSeparators is used as a regex fragment and is not escaped, while
			// prefixText is escaped.
			if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && posStart != 0) {
				
				Regex regExp = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
				if (regExp.IsMatch(resultItem.ToString())) {
					posStart = regExp.Match(resultItem).Index;
					foundWord = true;
				}
				// When the separator match does not start on a space, the search is repeated with
				// any leading run of non-whitespace included, so posStart moves back to the start
				// of that word.
				if (posStart >= 0 && resultItem[posStart].ToString() != " ") {
					Regex regExp1 = new Regex(@"\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
					if (regExp1.IsMatch(resultItem.ToString())) {
						posStart = regExp1.Match(resultItem).Index;
						foundWord = true;
					}
				}
				
			}
			

			// A suggestion is built when the text starts with the prefix, a word match was found,
			// or anywhere mode is on. Otherwise nothing is added and the method returns false.
			if (posStart == 0 || foundWord == true || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring")) {
				
				if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring")) {
					// Example for start mode, anywhere search: prefix "ab", item "xx abc def",
					// columnLength 20. The regex finds "abc" at 3, and 10-3=7 fits in 20, so the
					// result is "...abc def".
					Regex regExpBeginning = new Regex(@"\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
					if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && regExpBeginning.IsMatch(resultItem.ToString())) {
						posStart = regExpBeginning.Match(resultItem).Index;
						foundWord = true;
					}

					// The ellipses are counted in the width: 3 characters when only one side is
					// cut, 6 when both are.
					if (resultItem.Length - posStart <= columnLength) {
						if (posStart == 0) {
							suggestionValue = resultItem;
						} else {
							suggestionValue = "..." + resultItem.Substring(posStart, resultItem.Length - posStart);
						}
					} else {
						if (posStart == 0) {
							suggestionValue = resultItem.Substring(posStart, columnLength - 3) + "...";
						} else {
							suggestionValue = "..." + resultItem.Substring(posStart, columnLength - 6) + "...";
						}
					} 
				} else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring")) {
					// Middle mode tries to centre the match. Example: columnLength 10 (half 5), a
					// 30-character item with the match at 12 and prefix length 2. 14 is not 10, 18
					// is not below 5, and 12 is over 5, so the result is "..." + Substring(7,10) +
					// "...".
					int halfColumnLengthVar = columnLength / 2;
					

					if (resultItem.Length <= columnLength) {
						suggestionValue = resultItem;
					} else {
						if ((posStart + prefixText.Length) == columnLength) {
							suggestionValue = resultItem.Substring(0, columnLength) + "...";
						} else if (resultItem.Length - posStart < (columnLength - halfColumnLengthVar)) {
							suggestionValue = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
						} else if (posStart <= halfColumnLengthVar) {
							suggestionValue = resultItem.Substring(0, columnLength) + "...";
						} else {
							suggestionValue = "..." + resultItem.Substring(posStart - halfColumnLengthVar, columnLength) + "...";
						}
					} 
				
				} else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring")) {
					
					// End mode moves posStart to the first whitespace after the match start, or to
					// the end of the text. The text up to that point is kept, cut from the left to
					// fit columnLength.
					Regex regExEnd = new Regex("\\s", RegexOptions.IgnoreCase);
					if (regExEnd.IsMatch(resultItem, posStart + 1)) {
						posStart = regExEnd.Match(resultItem, posStart + 1).Index;
					} else {
						posStart = resultItem.Length;
					}
					
					if (posStart > resultItem.Length) {
						posStart = resultItem.Length;
					}

					if (posStart <= columnLength) {
						if (posStart == resultItem.Length) {
							suggestionValue = resultItem.Substring(0, posStart);
						} else {
							suggestionValue = resultItem.Substring(0, posStart) + "...";
						}
					} else {
						if (posStart == resultItem.Length) {
							suggestionValue = "..." + resultItem.Substring(posStart - (columnLength - 3), (columnLength -3));
						} else {
							suggestionValue = "..." + resultItem.Substring(posStart - (columnLength - 6),(columnLength - 6)) + "...";
						} 
					}
				}
				
				// The newline trimming below is anchored at the prefix's position inside the built
				// suggestion, or at 0 if the prefix no longer appears.
				int posOfSearchString = suggestionValue.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
				if (posOfSearchString < 0) posOfSearchString = 0;
				
				Regex regExpNew = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase);
				int posOfStartLine = -1;
				
				// Everything from the first line break at or after the prefix is dropped, and a
				// trailing "..." is kept if there was one.
				if (regExpNew.IsMatch(suggestionValue, posOfSearchString)) {
					posOfStartLine = regExpNew.Match(suggestionValue, posOfSearchString).Index;
				}

				if (posOfStartLine > -1) {
					if (suggestionValue.EndsWith("...")) {
						suggestionValue = suggestionValue.Substring(0, posOfStartLine) + "...";
					} else {
						suggestionValue = suggestionValue.Substring(0, posOfStartLine);
					}
				}

				// The right-to-left search from the prefix position finds the last line break
				// before it. The text up to and including that break is removed, and a leading
				// "..." is kept.
				Regex regExpNewStartLine = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
				
				int posOfEndLine = -1;
				
				if (regExpNewStartLine.IsMatch(suggestionValue, posOfSearchString)) {
					posOfEndLine = regExpNewStartLine.Match(suggestionValue, posOfSearchString).Index;
				}

				if (posOfEndLine > -1) {
					if (suggestionValue.StartsWith("...")) {
						suggestionValue = "..."  + suggestionValue.Substring(posOfEndLine + regExpNewStartLine.Match(suggestionValue, posOfSearchString).Length);
					} else {
						suggestionValue =  suggestionValue.Substring(posOfEndLine + regExpNewStartLine.Match(suggestionValue, posOfSearchString).Length);
					} 
				}
							
				
				// Duplicate suggestions are not added twice. foundMatch is true only when a new
				// string was added to resultList.
				if (suggestionValue != null && !resultList.Contains(suggestionValue)) {
					resultList.Add(suggestionValue);
					foundMatch = true;
				}
				
			} 
			return foundMatch;
		}
		

        /// <summary>
        /// Empty hook called by SaveData before the form values are parsed.
        /// </summary>
        public virtual void Validate()
        {
		}

		public virtual void Delete()
		{
			// A record that was never saved has no key, so there is nothing to delete.
			if (IsNewRecord){
				return;
			}
			
			// Get the RecordControl's record that needs to be deleted
			KeyValue pkValue = KeyValue.XmlToKey(RecordUniqueId);
			
			TestCasesTable.DeleteRecord(pkValue);

		}


		private void Control_PreRender(object sender, System.EventArgs e)
        {
		    // The reload runs inside a database transaction that is always ended. A failure
		    // appears as a JavaScript alert instead of an error page.
		    try {
                DbUtils.StartTransaction();
                // Rebinding is skipped after an error so the user's entries stay in the controls.
                // A normal postback without refresh or save does not rebind either.
                if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
					LoadData();
					DataBind();
				}
            } catch (Exception ex) {
                // Report a JavaScript alert to notify the end user of the system error
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
                DbUtils.EndTransaction();
            }
		}


        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            // IsNewRecord and CheckSum travel in view state as strings; an empty or missing value
            // leaves the current field unchanged.
            string isNewRecord = (string)ViewState["IsNewRecord"];
            if (isNewRecord != null && isNewRecord.Length > 0) {
                IsNewRecord = Boolean.Parse(isNewRecord);
            }
            string checkSum = (string)ViewState["CheckSum"];
            if (checkSum != null && checkSum.Length > 0) {
                this.CheckSum = checkSum;
            }
        }

        protected override object SaveViewState()
        {
            // This view state is written before base.SaveViewState, so the values are part of the
            // state it returns.
            ViewState["IsNewRecord"] = IsNewRecord.ToString();
            ViewState["CheckSum"] = this.CheckSum;
            return (base.SaveViewState());
        }

		public virtual BaseClasses.Data.WhereClause CreateWhereClause_taskIDDropDownList()
        { 
			// Each lookup list starts with an empty clause, which loads all rows up to maxItems.
			// These methods are the places to narrow the lists.
			WhereClause wc = new WhereClause();
            return wc;
		}

		public virtual BaseClasses.Data.WhereClause CreateWhereClause_TestResultDropDownList()
        { 
			WhereClause wc = new WhereClause();
            return wc;
		}




		public virtual BaseClasses.Data.WhereClause CreateWhereClause_UserId1DropDownList()
        { 
			WhereClause wc = new WhereClause();
            return wc;
		}


		/// <summary>
		/// Loads up to maxItems Task rows in ascending TaskID order, uses TaskID as both value and
		/// formatted text, and then restores selectedValue.
		/// </summary>
		protected virtual void PopulatetaskIDDropDownList(string selectedValue, int maxItems)
        {
			// Setup the WHERE clause.
			WhereClause wc = CreateWhereClause_taskIDDropDownList();
			OrderBy orderBy = new OrderBy(false, true);
			orderBy.Add(TaskTable.TaskID, OrderByItem.OrderDir.Asc);

			this.taskID.Items.Clear();
			TaskRecord[] itemValues = TaskTable.GetRecords(wc, orderBy, 0, maxItems);
			foreach (TaskRecord itemValue in itemValues) {
				// Create the item and add to the list.
				string cvalue = null;
				string fvalue = null;
				// A row without TaskID still gets a list item, with null text and value.
				if (itemValue.TaskIDSpecified) {
					cvalue = itemValue.TaskID.ToString();
					fvalue = itemValue.Format(TaskTable.TaskID);
				}
				ListItem item = new ListItem(fvalue, cvalue);
				this.taskID.Items.Add(item);
			}

			// Set the selected value.
			if (selectedValue != null && selectedValue.Length > 0) {
				// Try to select the value normally
				if (!MiscUtils.SetSelectedValue(this.taskID , selectedValue)) {
					// If not found, try to select the formatted value
					if (!MiscUtils.SetSelectedValue(this.taskID , TestCasesTable.taskID.Format(selectedValue))) {
			            // Desired selection was not found in list
						string fvalue = TestCasesTable.taskID.Format(selectedValue);
						// If the wanted value is in neither raw nor formatted form among the
						// loaded rows, for example because of the maxItems cap, it is inserted at
						// the top and selected so the record's value is not lost.
						ListItem item = new ListItem(fvalue, selectedValue);
						item.Selected = true;
						this.taskID.Items.Insert(0, item);
		        	}
				}
	        }
			// The "please select" entry is inserted last at index 0, so it always comes first,
			// even above an inserted missing value. Its value is "--PLEASE_SELECT--".
			this.taskID.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));
	    }
		/// <summary>
		/// Same pattern as the task list: the value is TestResultID, while the text and the sort
		/// order come from the TestResult column.
		/// </summary>
		protected virtual void PopulateTestResultDropDownList(string selectedValue, int maxItems)
        {
			// Setup the WHERE clause.
			WhereClause wc = CreateWhereClause_TestResultDropDownList();
			OrderBy orderBy = new OrderBy(false, true);
			orderBy.Add(TestResultsTable.TestResult, OrderByItem.OrderDir.Asc);

			this.TestResult.Items.Clear();
			TestResultsRecord[] itemValues = TestResultsTable.GetRecords(wc, orderBy, 0, maxItems);
			foreach (TestResultsRecord itemValue in itemValues) {
				// Create the item and add to the list.
				string cvalue = null;
				string fvalue = null;
				if (itemValue.TestResultIDSpecified) {
					cvalue = itemValue.TestResultID.ToString();
					fvalue = itemValue.Format(TestResultsTable.TestResult);
				}
				ListItem item = new ListItem(fvalue, cvalue);
				this.TestResult.Items.Add(item);
			}

			// Set the selected value.
			if (selectedValue != null && selectedValue.Length > 0) {
				// Try to select the value normally
				if (!MiscUtils.SetSelectedValue(this.TestResult , selectedValue)) {
					// If not found, try to select the formatted value
					if (!MiscUtils.SetSelectedValue(this.TestResult , TestCasesTable.TestResult.Format(selectedValue))) {
			            // Desired selection was not found in list
						string fvalue = TestCasesTable.TestResult.Format(selectedValue);
						ListItem item = new ListItem(fvalue, selectedValue);
						item.Selected = true;
						this.TestResult.Items.Insert(0, item);
		        	}
				}
	        }
			this.TestResult.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));
	    }



		/// <summary>
		/// Same pattern: the value is UserId0 and the text is UserName0, sorted by name; the
		/// selection is matched through TestCasesTable.UserId0.
		/// </summary>
		protected virtual void PopulateUserId1DropDownList(string selectedValue, int maxItems)
        {
			// Setup the WHERE clause.
			WhereClause wc = CreateWhereClause_UserId1DropDownList();
			OrderBy orderBy = new OrderBy(false, true);
			orderBy.Add(UsersTable.UserName0, OrderByItem.OrderDir.Asc);

			this.UserId1.Items.Clear();
			UsersRecord[] itemValues = UsersTable.GetRecords(wc, orderBy, 0, maxItems);
			foreach (UsersRecord itemValue in itemValues) {
				// Create the item and add to the list.
				string cvalue = null;
				string fvalue = null;
				if (itemValue.UserId0Specified) {
					cvalue = itemValue.UserId0.ToString();
					fvalue = itemValue.Format(UsersTable.UserName0);
				}
				ListItem item = new ListItem(fvalue, cvalue);
				this.UserId1.Items.Add(item);
			}

			// Set the selected value.
			if (selectedValue != null && selectedValue.Length > 0) {
				// Try to select the value normally
				if (!MiscUtils.SetSelectedValue(this.UserId1 , selectedValue)) {
					// If not found, try to select the formatted value
					if (!MiscUtils.SetSelectedValue(this.UserId1 , TestCasesTable.UserId0.Format(selectedValue))) {
			            // Desired selection was not found in list
						string fvalue = TestCasesTable.UserId0.Format(selectedValue);
						ListItem item = new ListItem(fvalue, selectedValue);
						item.Selected = true;
						this.UserId1.Items.Insert(0, item);
		        	}
				}
	        }
			this.UserId1.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));
	    }


		public virtual void taskIDAddRecordLink_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
	    	// retrieve the redirect URL
		    String redirect = @"../Task/AddTaskPage.aspx";
			// redirectArgument and jQueryCallBack stay null in this handler, so only the redirect
			// branch below can run.
			bool bRedirect = true;
			string redirectArgument = null;
            string jQueryCallBack = redirectArgument;
			try {
			    DbUtils.StartTransaction();
				// The URL passes through the control's ModifyRedirectUrl and then the page's, so
				// placeholders can be filled from this record and from the page.
				redirect = ModifyRedirectUrl(redirect, "", false);
				redirect = Page.ModifyRedirectUrl(redirect, "", false);

				this.Page.CommitTransaction(sender);
		    } catch (Exception ex) {
				// On failure the transaction is rolled back, no redirect happens, and ErrorOnPage
				// stops PreRender from rebinding over the user's input.
				this.Page.RollBackTransaction(sender);
				bRedirect = false;
				this.Page.ErrorOnPage = true;

                // Report a JavaScript alert to notify the end user of the system error
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
				DbUtils.EndTransaction();
			}

			// redirect to another page
			if (bRedirect) {
				// The form's control values are saved to session before leaving, so they can be
				// restored when the user returns.
				this.Page.ShouldSaveControlsToSession = true;
				this.Page.Response.Redirect(redirect);
			} else if (jQueryCallBack != null && !bRedirect) {
				this.Page.ShouldSaveControlsToSession = true;
				this.Page.CloseWindow(true);
			}

        }
		public virtual void TestResultAddRecordLink_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
	    	// retrieve the redirect URL
		    String redirect = @"../TestResults/AddTestResultsPage.aspx";
			bool bRedirect = true;
			string redirectArgument = null;
            string jQueryCallBack = redirectArgument;
			try {
			    DbUtils.StartTransaction();
				redirect = ModifyRedirectUrl(redirect, "", false);
				redirect = Page.ModifyRedirectUrl(redirect, "", false);

				this.Page.CommitTransaction(sender);
		    } catch (Exception ex) {
				this.Page.RollBackTransaction(sender);
				bRedirect = false;
				this.Page.ErrorOnPage = true;

                // Report a JavaScript alert to notify the end user of the system error
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
				DbUtils.EndTransaction();
			}

			// redirect to another page
			if (bRedirect) {
				this.Page.ShouldSaveControlsToSession = true;
				this.Page.Response.Redirect(redirect);
			} else if (jQueryCallBack != null && !bRedirect) {
				this.Page.ShouldSaveControlsToSession = true;
				this.Page.CloseWindow(true);
			}

        }


		public virtual void UserId1AddRecordLink_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
	    	// retrieve the redirect URL
		    String redirect = @"../Users/AddUsersPage.aspx";
			bool bRedirect = true;
			string redirectArgument = null;
            string jQueryCallBack = redirectArgument;
			try {
			    DbUtils.StartTransaction();
				redirect = ModifyRedirectUrl(redirect, "", false);
				redirect = Page.ModifyRedirectUrl(redirect, "", false);

				this.Page.CommitTransaction(sender);
		    } catch (Exception ex) {
				this.Page.RollBackTransaction(sender);
				bRedirect = false;
				this.Page.ErrorOnPage = true;

                // Report a JavaScript alert to notify the end user of the system error
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
				DbUtils.EndTransaction();
			}

			// redirect to another page
			if (bRedirect) {
				this.Page.ShouldSaveControlsToSession = true;
				this.Page.Response.Redirect(redirect);
			} else if (jQueryCallBack != null && !bRedirect) {
				this.Page.ShouldSaveControlsToSession = true;
				this.Page.CloseWindow(true);
			}

        }

		// 'change' event handler
		protected virtual void taskID_SelectedIndexChanged(object sender, System.EventArgs args)
        {
			// Try to reselect the value.
			string currentSelection = MiscUtils.GetValueSelectedPageRequest(this.taskID);
			// After a postback the posted value is selected again, and it is inserted and selected
			// at the top if the list does not contain it in raw or formatted form.
			if (currentSelection != null && currentSelection.Length > 0) {
				// Try to select the value normally
				if (!MiscUtils.SetSelectedValue(this.taskID , currentSelection)) {
					// If not found, try to select the formatted value
					if (!MiscUtils.SetSelectedValue(this.taskID , TestCasesTable.taskID.Format(currentSelection))) {
			            // Desired selection was not found in list
						string fvalue = TestCasesTable.taskID.Format(currentSelection);
						ListItem item = new ListItem(fvalue, currentSelection);
						item.Selected = true;
						this.taskID.Items.Insert(0, item);
		        	}
				}
	        }
		}
		// 'change' event handler
		protected virtual void TestResult_SelectedIndexChanged(object sender, System.EventArgs args)
        {
			// Try to reselect the value.
			string currentSelection = MiscUtils.GetValueSelectedPageRequest(this.TestResult);
			if (currentSelection != null && currentSelection.Length > 0) {
				// Try to select the value normally
				if (!MiscUtils.SetSelectedValue(this.TestResult , currentSelection)) {
					// If not found, try to select the formatted value
					if (!MiscUtils.SetSelectedValue(this.TestResult , TestCasesTable.TestResult.Format(currentSelection))) {
			            // Desired selection was not found in list
						string fvalue = TestCasesTable.TestResult.Format(currentSelection);
						ListItem item = new ListItem(fvalue, currentSelection);
						item.Selected = true;
						this.TestResult.Items.Insert(0, item);
		        	}
				}
	        }
		}


		// 'change' event handler
		protected virtual void UserId1_SelectedIndexChanged(object sender, System.EventArgs args)
        {
			// Try to reselect the value.
			string currentSelection = MiscUtils.GetValueSelectedPageRequest(this.UserId1);
			if (currentSelection != null && currentSelection.Length > 0) {
				// Try to select the value normally
				if (!MiscUtils.SetSelectedValue(this.UserId1 , currentSelection)) {
					// If not found, try to select the formatted value
					if (!MiscUtils.SetSelectedValue(this.UserId1 , TestCasesTable.UserId0.Format(currentSelection))) {
			            // Desired selection was not found in list
						string fvalue = TestCasesTable.UserId0.Format(currentSelection);
						ListItem item = new ListItem(fvalue, currentSelection);
						item.Selected = true;
						this.UserId1.Items.Insert(0, item);
		        	}
				}
	        }
		}



        /// <summary>
        /// Set by SaveData so that PreRender reloads and rebinds after a save.
        /// </summary>
        private bool _DataChanged = false;
		public virtual bool DataChanged {
		    get {
		        return this._DataChanged;
		    }
		    set {
		        this._DataChanged = value;
		    }
		}
        private bool _ResetData = false;
		public virtual bool ResetData {
		    get {
		        return this._ResetData;
		    }
		    set {
		        this._ResetData = value;
		    }
		}


        public string RecordUniqueId
        {
            get
            {
                // The key of the record being edited, kept in view state so it lasts across
                // postbacks. LoadData checks it before the query string.
                return ((string)(this.ViewState["BaseTestCasesRecordControl_Rec"]));
            }
            set
            {
                this.ViewState["BaseTestCasesRecordControl_Rec"] = value;
            }
        }

        /// <summary>
        /// The record being shown or edited. LoadData replaces it on each reload, and GetUIData may
        /// replace it as well.
        /// </summary>
        private TestCasesRecord _DataSource = null;
		public TestCasesRecord DataSource
		{
		    get {
		        return this._DataSource;
		    }
		    set {
		        this._DataSource = value;
		    }
		}

        /// <summary>
        /// Starts true, and DataBind sets it false once a created record is bound. Delete does
        /// nothing while it is true.
        /// </summary>
        private bool _IsNewRecord = true;
		public virtual bool IsNewRecord {
		    get {
		        return this._IsNewRecord;
		    }
		    set {
		        this._IsNewRecord = value;
		    }
		}

        /// <summary>
        /// The row checksum seen when the form was first bound. It travels in view state, is
        /// compared in SaveData, and is cleared after a save.
        /// </summary>
        private string _checkSum;
		public virtual string CheckSum {
			get {
				return this._checkSum;
			}
			set {
				this._checkSum = value;
			}
		}

        private int _TotalPages;
		public virtual int TotalPages {
		    get {
		        return this._TotalPages;
		    }
		    set {
		        this._TotalPages = value;
		    }
		}
		
        private int _PageIndex = 0;

		public virtual int PageIndex {
		    get {
		        return this._PageIndex;
		    }
		    set {
		        this._PageIndex = value;
		    }
		}

        private bool _DisplayLastPage = false;
		public virtual bool DisplayLastPage {
		    get {
		        return this._DisplayLastPage;
		    }
		    set {
		        this._DisplayLastPage = value;
		    }
		}


	    // Controls

        public System.Web.UI.WebControls.TextBox ExpectedResult {
            // Each control property below finds its child by ID with a recursive search on every
            // read and casts the result to the expected control type.
            get {
                return (System.Web.UI.WebControls.TextBox)(MiscUtils.FindControlRecursively(this, "ExpectedResult"));
            }
        }
        public System.Web.UI.WebControls.Literal ExpectedResultLabel {
            get {
                return (System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "ExpectedResultLabel"));
            }
        }

        public System.Web.UI.WebControls.TextBox Prerequisite {
            get {
                return (System.Web.UI.WebControls.TextBox)(MiscUtils.FindControlRecursively(this, "Prerequisite"));
            }
        }
        public System.Web.UI.WebControls.Literal PrerequisiteLabel {
            get {
                return (System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "PrerequisiteLabel"));
            }
        }

        public FredCK.FCKeditorV2.FCKeditor ReprSteps {
            get {
                return (FredCK.FCKeditorV2.FCKeditor)(MiscUtils.FindControlRecursively(this, "ReprSteps"));
            }
        }
        public System.Web.UI.WebControls.Literal ReprStepsLabel {
            get {
                return (System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "ReprStepsLabel"));
            }
        }

        public System.Web.UI.WebControls.TextBox Requirements {
            get {
                return (System.Web.UI.WebControls.TextBox)(MiscUtils.FindControlRecursively(this, "Requirements"));
            }
        }
        public System.Web.UI.WebControls.Literal RequirementsLabel {
            get {
                return (System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "RequirementsLabel"));
            }
        }

		// The DropDownList control.
        public System.Web.UI.WebControls.DropDownList taskID {
            get {
                return (System.Web.UI.WebControls.DropDownList)(MiscUtils.FindControlRecursively(this, "taskID"));
            }
        }
        public System.Web.UI.WebControls.ImageButton taskIDAddRecordLink {
            get {
                return (System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "taskIDAddRecordLink"));
            }
        }
        public System.Web.UI.WebControls.Literal taskIDLabel {
            get {
                return (System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "taskIDLabel"));
            }
        }

        public System.Web.UI.WebControls.TextBox TestCaseName {
            get {
                return (System.Web.UI.WebControls.TextBox)(MiscUtils.FindControlRecursively(this, "TestCaseName"));
            }
        }
        public System.Web.UI.WebControls.Literal TestCaseNameLabel {
            get {
                return (System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "TestCaseNameLabel"));
            }
        }

        public System.Web.UI.WebControls.Literal TestCasesTitle {
            get {
                return (System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "TestCasesTitle"));
            }
        }


		// The DropDownList control.
        public System.Web.UI.WebControls.DropDownList TestResult {
            get {
                return (System.Web.UI.WebControls.DropDownList)(MiscUtils.FindControlRecursively(this, "TestResult"));
            }
        }
        public System.Web.UI.WebControls.ImageButton TestResultAddRecordLink {
            get {
                return (System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "TestResultAddRecordLink"));
            }
        }
        public System.Web.UI.WebControls.Literal TestResultLabel {
            get {
                return (System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "TestResultLabel"));
            }
        }



		// The DropDownList control.
        public System.Web.UI.WebControls.DropDownList UserId1 {
            get {
                return (System.Web.UI.WebControls.DropDownList)(MiscUtils.FindControlRecursively(this, "UserId1"));
            }
        }
        public System.Web.UI.WebControls.ImageButton UserId1AddRecordLink {
            get {
                return (System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "UserId1AddRecordLink"));
            }
        }
        public System.Web.UI.WebControls.Literal userIDLabel {
            get {
                return (System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "userIDLabel"));
            }
        }


		// Methods on RecordControl

        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
			// Any exception from GetRecord is swallowed, and rec stays null.
			TestCasesRecord rec = null;
            try {
                rec = GetRecord();
            } catch (Exception) {
            }
            // An exception is thrown only when no record is available and the URL has "{"
            // placeholders that need record values.
            if (rec == null && url.IndexOf("{") >= 0) {
                throw (new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "velnelio")));
            }
            return ModifyRedirectUrl(url, arg, rec, bEncrypt);
		}

		public TestCasesRecord GetRecord()
        {

			// Returns the bound record, or a new empty record when nothing is bound, so the result
			// is never null.
			if (this.DataSource != null) {
				return this.DataSource;
			}
			
			return new TestCasesRecord();
			
		}
	
        public BaseApplicationPage Page
        {
            get {
                // The base Page is cast to BaseApplicationPage for the app-specific members used
                // here, such as GetResourceValue, ErrorOnPage and the transaction calls.
                return ((BaseApplicationPage)base.Page);
            }
        }
}

#endregion
	
} // namespace velnelio.UI.Controls.AddTestCasesPage
