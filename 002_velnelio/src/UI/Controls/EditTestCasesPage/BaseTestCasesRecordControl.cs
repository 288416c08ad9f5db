/*
 * Edits one test case record in an ASP.NET Web Forms control: text boxes, a rich-text editor and
 * three lookup dropdowns are filled from a TestCasesRecord and written back to it. In PreRender,
 * LoadData and then DataBind run whenever the page is refreshed or a save has set DataChanged or
 * ResetData. LoadData finds the record by the key kept in ViewState, or else by the TestCases
 * query-string value. DataBind copies fields into controls and stores the key and a checksum.
 * SaveData reloads the record and compares that checksum so it does not overwrite another user's
 * change, copies control values in through GetUIData, and saves only when a value changed.
 * ViewState carries IsNewRecord, CheckSum and the record key between postbacks, while the record
 * itself is read again on each request.
 */
using System;
using BaseClasses.Utils;
using System.Web.UI.WebControls;
using System.Collections;
using velnelio.UI.Controls.EditTestCasesPage;
using System.Web.UI.HtmlControls;

using BaseClasses.Data;
using velnelio.Business;
using System.Web.UI;

namespace velnelio.UI.Controls.EditTestCasesPage
{
/// <summary>
/// Base record control for the test case edit page; per the repeated notes, customisation goes in
/// the TestCasesRecordControl subclass by overriding the virtual members here.
/// </summary>
public class BaseTestCasesRecordControl : BaseApplicationRecordControl
{
        /// <summary>
        /// Hooks the page life-cycle events in the constructor so they are attached before Init
        /// fires; Init wires the links and dropdowns, and PreRender does the reload and bind.
        /// </summary>
        public BaseTestCasesRecordControl()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }

        /// <summary>
        /// Runs once per request, before ViewState is loaded, so the handlers attached here are in
        /// place when postback events are raised.
        /// </summary>
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
            // Setup the pagestate of the links
            this.taskIDAddRecordLink.Attributes["RedirectUrl"] += "?Target=" + this.taskID.UniqueID + "&DFKA=TaskID";
            // Uses the RedirectUrl value completed on the line above, so the two lines must stay
            // in this order. The script opens the add page in a new window and returns false,
            // which stops the browser from posting back; the server Click handler below runs only
            // when that script does not run.
            this.taskIDAddRecordLink.Attributes["onClick"] = "window.open('" + this.taskIDAddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
            // Server fallback for the same button: it redirects the whole page to the add page
            // instead of opening a popup.
            this.taskIDAddRecordLink.Click += new ImageClickEventHandler(taskIDAddRecordLink_Click);
            // Same popup setup for the test result lookup; Target carries this dropdown's
            // UniqueID, so the opened page is told which control on this page the new record
            // belongs to.
            this.TestResultAddRecordLink.Attributes["RedirectUrl"] += "?Target=" + this.TestResult.UniqueID + "&DFKA=TestResult";
            this.TestResultAddRecordLink.Attributes["onClick"] = "window.open('" + this.TestResultAddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
            this.TestResultAddRecordLink.Click += new ImageClickEventHandler(TestResultAddRecordLink_Click);
            // The user link passes UserId1's UniqueID with DFKA=UserName, while the other two
            // links pass the column name of their own dropdown.
            this.UserId1AddRecordLink.Attributes["RedirectUrl"] += "?Target=" + this.UserId1.UniqueID + "&DFKA=UserName";
            this.UserId1AddRecordLink.Attributes["onClick"] = "window.open('" + this.UserId1AddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
            this.UserId1AddRecordLink.Click += new ImageClickEventHandler(UserId1AddRecordLink_Click);

            // Setup the dropdown list events.
            this.taskID.SelectedIndexChanged += new EventHandler(taskID_SelectedIndexChanged);
            // These handlers only re-select the posted value; they do not save anything or rebind
            // the form.
            this.TestResult.SelectedIndexChanged += new EventHandler(TestResult_SelectedIndexChanged);
            this.UserId1.SelectedIndexChanged += new EventHandler(UserId1_SelectedIndexChanged);
        }

        /// <summary>
        /// Left empty on purpose so a subclass can override it; loading happens in PreRender
        /// instead, after postback events such as a save have run.
        /// </summary>
        protected virtual void Control_Load(object sender, EventArgs e)
        {
        }

        // To customize, override this method in TestCasesRecordControl.
        public virtual void LoadData()
        {
            // A stored key means this record was bound on an earlier request, so it is re-read by
            // that key and the query string is not consulted.
            if (RecordUniqueId != null && RecordUniqueId.Length > 0)
            {
                // The key is the XML form produced by GetID().ToXmlString() in DataBind.
                this.DataSource = velnelio.Business.BaseTestCasesTable.GetRecord(this.RecordUniqueId, true);
                return;
            }

            // Since this is a row in the data table, perform a query to retrieve this row.
            WhereClause wc = CreateWhereClause();
            // A null clause, or one marked not to run, gives an empty unsaved record; DataBind
            // then shows column defaults and IsNewRecord stays true.
            if (wc == null || wc.RunQuery == false)
            {
                this.DataSource = new velnelio.Business.TestCasesRecord();
                return;
            }

            // Only the first row returned is used. An empty result throws, and PreRender shows the
            // exception message as an alert.
            TestCasesRecord[] recList = velnelio.Business.BaseTestCasesTable.GetRecords(wc, null, 0, 2);
            if (recList.Length == 0)
                throw new Exception(Page.GetResourceValue("Err:NoRecRetrieved", "velnelio"));

            // The matching row is fetched again by its own key through GetRecord, the same call
            // used on the ViewState path above.
            this.DataSource = velnelio.Business.BaseTestCasesTable.GetRecord(recList[0].GetID().ToXmlString(), true);
        }

        // To customize, override this method in TestCasesRecordControl.
        public override void DataBind()
        {
            // The base binding runs first; everything below overwrites control values from
            // DataSource.
            base.DataBind();

            // Make sure that the DataSource is initialized.
            if (this.DataSource == null)
                return;

            // For each field, check to see if a value is specified.  If a value is specified,
            // then format the value accordingly.  Otherwise, set a default value.
            if (this.DataSource.GetCheckSumValue() != null)
            {
                // The checksum is taken only while none is held. Because it survives postbacks in
                // ViewState, the value from the first load is kept, and SaveData can tell if the
                // row changed after the user opened it.
                if (this.CheckSum == null || this.CheckSum.Trim().Length == 0)
                    this.CheckSum = this.DataSource.GetCheckSumValue().Value;
            }

            // Each field shows either its formatted value or the column default. An unspecified
            // field on an existing record therefore shows the default as well, unlike the
            // dropdowns below.
            if (this.DataSource.ExpectedResultSpecified)
            {
                string formattedValue = this.DataSource.Format(TestCasesTable.ExpectedResult);
                this.ExpectedResult.Text = formattedValue;
            }
            else
                this.ExpectedResult.Text = TestCasesTable.ExpectedResult.Format(TestCasesTable.ExpectedResult.DefaultValue);

            if (this.DataSource.PrerequisiteSpecified)
            {
                string formattedValue = this.DataSource.Format(TestCasesTable.Prerequisite);
                this.Prerequisite.Text = formattedValue;
            }
            else
                this.Prerequisite.Text = TestCasesTable.Prerequisite.Format(TestCasesTable.Prerequisite.DefaultValue);

            // The editor's language is set from the current UI culture on both branches; only the
            // source of the value differs.
            if (this.DataSource.ReprStepsSpecified)
            {
                string formattedValue = this.DataSource.Format(TestCasesTable.ReprSteps);
				
				this.ReprSteps.Value = formattedValue;
				
                this.ReprSteps.DefaultLanguage = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
            }
            else
            {
                this.ReprSteps.DefaultLanguage = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
                this.ReprSteps.Value = TestCasesTable.ReprSteps.Format(TestCasesTable.ReprSteps.DefaultValue);
            }

            if (this.DataSource.RequirementsSpecified)
            {
                string formattedValue = this.DataSource.Format(TestCasesTable.Requirements);
                this.Requirements.Text = formattedValue;
            }
            else
                this.Requirements.Text = TestCasesTable.Requirements.Format(TestCasesTable.Requirements.DefaultValue);

            // For dropdowns there are three cases: a stored value is selected, a new unsaved
            // record gets the column default, and an existing record with no value selects
            // nothing, which leaves the "please select" entry first. At most 100 lookup rows are
            // listed.
            if (this.DataSource.taskIDSpecified)
                this.PopulatetaskIDDropDownList(this.DataSource.taskID.ToString(), 100);
            else if (!this.DataSource.IsCreated)
                this.PopulatetaskIDDropDownList(TestCasesTable.taskID.DefaultValue, 100);
            else
                this.PopulatetaskIDDropDownList(null, 100);

            if (this.DataSource.TestCaseNameSpecified)
            {
                string formattedValue = this.DataSource.Format(TestCasesTable.TestCaseName);
                this.TestCaseName.Text = formattedValue;
            }
            else
                this.TestCaseName.Text = TestCasesTable.TestCaseName.Format(TestCasesTable.TestCaseName.DefaultValue);

            if (this.DataSource.TestResultSpecified)
                this.PopulateTestResultDropDownList(this.DataSource.TestResult.ToString(), 100);
            else if (!this.DataSource.IsCreated)
                this.PopulateTestResultDropDownList(TestCasesTable.TestResult.DefaultValue, 100);
            else
                this.PopulateTestResultDropDownList(null, 100);

            // The UserId1 dropdown is bound to the UserId0 column; GetUIData reads it back into
            // the same column.
            if (this.DataSource.UserId0Specified)
                this.PopulateUserId1DropDownList(this.DataSource.UserId0.ToString(), 100);
            else if (!this.DataSource.IsCreated)
                this.PopulateUserId1DropDownList(TestCasesTable.UserId0.DefaultValue, 100);
            else
                this.PopulateUserId1DropDownList(null, 100);



            // A record counts as new until the database has created it. Only then is its key
            // saved, so later postbacks reload it by key in LoadData and Delete has a key to work
            // with.
            this.IsNewRecord = true;
            if (this.DataSource.IsCreated)
            {
                this.IsNewRecord = false;
                this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
            }
        }
        // update the data in the DataSource
        // To customize, override this method in TestCasesRecordControl.
        public virtual void SaveData()
        {
            // 1. Load the existing record from the database. Since we save the entire record, this ensures 
            // that fields that are not displayed also properly initialized.
            this.LoadData();

            // the checksum value is the value of the timestamp of the database record when it was loaded.
            // if the checksum is specified, then ensure that the value did not change - if it did change 
            // abort the save operation before it can overwrite existing data.
            if (this.DataSource.GetCheckSumValue() != null)
            {
                // A null CheckSum skips the check. Any other value that differs from the freshly
                // loaded checksum means the row was changed since it was shown, so the save stops
                // before any data is written.
                if (this.CheckSum != null && this.CheckSum!= this.DataSource.GetCheckSumValue().Value)
                    throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "velnelio"));
            }

            // 2. Validate the data.  Override in TestCasesRecordControl to add custom validation.
            this.Validate();

            // 3. Set the values in the record with data from UI controls.  Override in TestCasesRecordControl to set additional fields.
            this.GetUIData();

            // 4. Save in the database.
            // We should not save the record if the data did not change.  This
            // will save a database hit and avoid triggering any database triggers.
            if (this.DataSource.IsAnyValueChanged)
            {
                // Save the record to the database.
                this.DataSource.Save();
            }

            // 5. Reset the UI if needed and set the DataChanged property to true 
            // to notify any Data Readers associated with this record.
            // It is important to do this after the record was saved.
            this.DataChanged = true;
            // Both flags make PreRender reload and rebind, so the page shows the saved values,
            // including anything the database set.
            this.ResetData = true;

            // do not save the state of this control to session in Page_PreRender event -
            // because it will not get reset - until the page is re-visited.
            this.CheckSum = "";
        }

        // To customize, override this method in TestCasesRecordControl.
        public virtual void GetUIData()
        {
           // Writes control values into the record that LoadData just read, so fields not on the
           // form keep their stored values. Parse takes display text and converts it into each
           // column's type.
           this.DataSource.Parse(this.ExpectedResult.Text, TestCasesTable.ExpectedResult);
           this.DataSource.Parse(this.Prerequisite.Text, TestCasesTable.Prerequisite);
           this.DataSource.Parse(this.ReprSteps.Value, TestCasesTable.ReprSteps);	
           this.DataSource.Parse(this.Requirements.Text, TestCasesTable.Requirements);
           // Dropdown values are read with GetValueSelectedPageRequest; the option value is the
           // raw key, not the display text, so Parse gets the key.
           this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.taskID), TestCasesTable.taskID);
           this.DataSource.Parse(this.TestCaseName.Text, TestCasesTable.TestCaseName);
           this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.TestResult), TestCasesTable.TestResult);
           // UserId1 maps to the UserId0 column, matching DataBind.
           this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.UserId1), TestCasesTable.UserId0);
        }

        // To customize, override this method in TestCasesRecordControl.
        public virtual BaseClasses.Data.WhereClause CreateWhereClause()
        {
            // Clears any filter left on the shared table instance so it cannot narrow this lookup.
            TestCasesTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();

			// Retrieve the record id from the URL parameter.
			string recId = Page.Request.QueryString["TestCases"];
			// A missing or empty TestCases parameter throws, with {URL} replaced by the parameter
			// name, so LoadData never runs an unfiltered query.
			if (recId == null || recId.Length == 0)
			{
                throw new Exception(Page.GetResourceValue("Err:UrlParamMissing", "velnelio").Replace("{URL}", "TestCases"));
			}

			// The raw parameter is also stored in session as SelectedID, and is overwritten on
			// every call.
			System.Web.HttpContext.Current.Session["SelectedID"] = recId;
            // The parameter may hold either an XML key or a bare ID. For an XML key, only its
            // TestCaseID column value is compared; otherwise the text is compared directly against
            // TestCaseID.
            if (KeyValue.IsXmlKey(recId))
            {
                // The ID may be an XML key.
                KeyValue pkValue = KeyValue.XmlToKey(recId);
                wc.iAND(TestCasesTable.TestCaseID, BaseFilter.ComparisonOperator.EqualsTo, pkValue.GetColumnValue(TestCasesTable.TestCaseID).ToString());
            }
            else
            {
                wc.iAND(TestCasesTable.TestCaseID, BaseFilter.ComparisonOperator.EqualsTo, recId);
            }
            // The clause has a single equality filter on TestCaseID, so LoadData expects at most
            // one row.
            return wc;

		}

        // To customize, override this method in TestCasesRecordControl.
		public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
		{
			// NOTE: This function is intended to be equivalent to the 
			// FormView's implementation of CreateWhereClause

			TestCasesTable.Instance.InnerFilter = null;
			// Returns an empty clause with no filter for search and type-ahead callers; a subclass
			// adds conditions when overriding.
			WhereClause wc = new WhereClause();
			// The session value read here is not applied to the clause.
			string ApplicationRelativeVirtualPath = (string)(System.Web.HttpContext.Current.Session["AppRelatvieVirtualPath"]);

			return wc;
		}

        // To customize, override this method in TestCasesRecordControl.
		public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
		{
			// format selection
			int matchIndex = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
			// Stays null unless one of the three display modes below sets it. On success the
			// method adds the text to resultList and returns true; a match already in the list, or
			// no match, returns false.
			string displayResultItem = null;
			bool prefixMatch = false;

			// In word-start mode a match that is not at position 0 must follow a separator.
			// AutoTypeAheadWordSeparators is used as raw regex text and is not escaped, while
			// prefixText is escaped. The match index found this way points at the separator, not
			// at the prefix.
			if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals(@"wordsstartingwithsearchstring") && matchIndex != 0)
			{
				System.Text.RegularExpressions.Regex prefixMatchRegex = new System.Text.RegularExpressions.Regex(AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
				if (prefixMatchRegex.IsMatch(resultItem))
				{
					matchIndex = prefixMatchRegex.Match(resultItem).Index;
					prefixMatch = true;
				}

				// account for the possibility of the first word of the phrase not being preceded by a space
				// ex: 'one two'
				if (matchIndex >= 0 && resultItem[matchIndex].ToString() != " ")
				{
					// If the character at the found index is not a space, the search is repeated,
					// allowing any run of non-space characters before the separator, and the index
					// moves to the start of that run. The matchIndex >= 0 guard stops a failed
					// IndexOf (-1) from being used as a character index.
					prefixMatchRegex = new System.Text.RegularExpressions.Regex(@"\S*" + AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
					if (prefixMatchRegex.IsMatch(resultItem))
					{
						matchIndex = prefixMatchRegex.Match(resultItem).Index;
						prefixMatch = true;
					}
				}
			}

			// A suggestion is accepted when it starts with the prefix, matched at a word start, or
			// the mode is anywhere-in-string. In anywhere mode a -1 from IndexOf can still reach
			// the display code.
			if (matchIndex == 0 || (prefixMatch) || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals(@"anywhereinstring"))
			{
				if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals(@"atbeginningofmatchedstring"))
				{
					// Beginning mode with anywhere search moves the index back to the start of the
					// word that contains the prefix. Example: "Login with valid password" with
					// prefix "valid" gives index 11, and \S* adds nothing because a space comes
					// before it.
					System.Text.RegularExpressions.Regex containsRegex = new System.Text.RegularExpressions.Regex(@"\S*" + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
					if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals(@"anywhereinstring") && containsRegex.IsMatch(resultItem))
					{
						matchIndex = containsRegex.Match(resultItem).Index;
						prefixMatch = true;
					}

					// Continuing that example with columnLength 20: 25 - 11 = 14 fits, so the text
					// becomes "...valid password". When it does not fit, 3 characters are reserved
					// for one ellipsis, or 6 when both ends are cut.
					if (resultItem.Length - matchIndex <= columnLength)
					{
						if (matchIndex == 0)
							displayResultItem = resultItem;
						else
							displayResultItem = @"..." + resultItem.Substring(matchIndex, resultItem.Length - matchIndex);
					}
					else
					{
						if (matchIndex == 0)
							displayResultItem = resultItem.Substring(matchIndex, columnLength-3) + @"...";
						else
							displayResultItem = @"..." + resultItem.Substring(matchIndex, columnLength-6) + @"...";
					}
				}
                else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals(@"inmiddleofmatchedstring"))
                {
                    // Middle mode centres the match in a window of columnLength characters.
                    // Example: the same item with columnLength 10 gives half 5; 11 + 5 is not 10,
                    // 25 - 11 = 14 is not below 5, and 11 > 5, so Substring(6, 10) gives "...with
                    // valid...".
                    int half = columnLength/2;
                    if (resultItem.Length <= columnLength)
                    {
                        displayResultItem = resultItem;
                    }
                    else
                    {
                        // Match ends exactly at the window's edge: keep the start. Tail shorter
                        // than the right half: show the last columnLength characters. Match near
                        // the start: keep the start. Otherwise centre on the match.
                        if (((matchIndex + prefixText.Length) == columnLength))
                            displayResultItem = resultItem.Substring(0, columnLength) + @"...";
                        else if ((resultItem.Length - matchIndex) < (columnLength - half))
                            displayResultItem = @"..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
                        else if (matchIndex <= half)
                            displayResultItem = resultItem.Substring(0, columnLength) + @"...";
                        else
                            displayResultItem = @"..." + resultItem.Substring(matchIndex - half, columnLength) + @"...";
                    }
                }
                else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals(@"atendofmatchedstring"))
                {
                    // End mode moves the index to the first whitespace after the match start, or
                    // to the end of the item, so the shown text ends at the end of the matched
                    // word.
                    System.Text.RegularExpressions.Regex endMatchRegex = new System.Text.RegularExpressions.Regex(@"\s", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    if (endMatchRegex.IsMatch(resultItem, matchIndex+1))
                    {
                        matchIndex = endMatchRegex.Match(resultItem, matchIndex + 1).Index;
                    }
                    else
                    {
                        matchIndex = resultItem.Length;
                    }

                    if (matchIndex > resultItem.Length)
                        matchIndex = resultItem.Length;

                    // Example: "Login with valid password", prefix at 11, next space at 16,
                    // columnLength 20; 16 fits and is not the end, so the result is "Login with
                    // valid...". Longer results keep only the columnLength - 3 (or - 6) characters
                    // before that index.
                    if (matchIndex <= columnLength)
                    {
                        if (matchIndex == resultItem.Length)
                            displayResultItem = resultItem.Substring(0, matchIndex);
                        else
                            displayResultItem = resultItem.Substring(0, matchIndex) + @"...";
                    }
                    else
                    {
                        if (matchIndex == resultItem.Length)
                            displayResultItem = @"..." + resultItem.Substring(matchIndex - (columnLength-3), columnLength-3);
                        else
                            displayResultItem = @"..." + resultItem.Substring(matchIndex - (columnLength - 6), columnLength - 6) + @"...";
                    }
                }

				// fix for when the match picked up is on a different line than the matched text
				int prefixIndex = displayResultItem.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
				// If the prefix was cut out of the display text, searches start from 0 instead.
				if (prefixIndex < 0) prefixIndex = 0;

				// split on newline
				System.Text.RegularExpressions.Regex newLineRegex = new System.Text.RegularExpressions.Regex(@"(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
				int newLineRegexSplitIndex = -1;
				// Cuts at the first line break after the prefix and keeps a trailing ellipsis if
				// there was one, so a multi-line value shows only the line with the match.
				if (newLineRegex.IsMatch(displayResultItem, prefixIndex))
					newLineRegexSplitIndex = newLineRegex.Match(displayResultItem, prefixIndex).Index;

				if (newLineRegexSplitIndex > -1)
				{
					if (displayResultItem.EndsWith(@"..."))
						displayResultItem = displayResultItem.Substring(0, newLineRegexSplitIndex) + @"...";
					else
						displayResultItem = displayResultItem.Substring(0, newLineRegexSplitIndex);
				}

				// truncate at the right
				System.Text.RegularExpressions.Regex newLineRegexReversed = new System.Text.RegularExpressions.Regex(@"(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.RightToLeft);
				int newLineRegexReversedSplitIndex = -1;
				// With RightToLeft, the search runs leftward from prefixIndex and finds the last
				// line break before the prefix. Text up to and including that break is dropped,
				// and a leading ellipsis is kept if present.
				if (newLineRegexReversed.IsMatch(displayResultItem, prefixIndex))
					newLineRegexReversedSplitIndex = newLineRegexReversed.Match(displayResultItem, prefixIndex).Index;

				if (newLineRegexReversedSplitIndex > -1)
				{
					if (displayResultItem.StartsWith(@"..."))
						displayResultItem = @"..." + displayResultItem.Substring(newLineRegexReversedSplitIndex + newLineRegexReversed.Match(displayResultItem, prefixIndex).Length);
					else
						displayResultItem = displayResultItem.Substring(newLineRegexReversedSplitIndex + newLineRegexReversed.Match(displayResultItem, prefixIndex).Length);
				}

				// add the page to the resultList if it was not already added
				if (displayResultItem != null && !(resultList.Contains(displayResultItem)))
				{
					// Duplicate display strings are rejected, so two items that shorten to the
					// same text yield only one suggestion.
					resultList.Add(displayResultItem);
					return true;
				}
			}
			return false;
		}

		// To customize, override this method in TestCasesRecordControl.
		public virtual void Validate()
		{
			// Override this method to perform custom record validation.
		}

		// To customize, override this method in TestCasesRecordControl.
		public virtual void Delete()
		{
            // A record that was never created has nothing to delete, so the call is a no-op.
            if (this.IsNewRecord)
                return;

            // Relies on RecordUniqueId holding the XML key that DataBind stores once the record
            // exists.
            KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
			velnelio.Business.BaseTestCasesTable.DeleteRecord(pk);

		}

		// event handler for PreRender
		private void Control_PreRender(object sender, EventArgs e)
		{
			// The reload runs inside a transaction that is always ended in finally, even when
			// LoadData throws.
			try {
				DbUtils.StartTransaction();
				// When an earlier handler flagged an error, the reload is skipped so the user's
				// entered values stay on screen instead of being replaced from the database.
				if (!this.Page.ErrorOnPage)
				{
					// A page refresh, a save (DataChanged) or a reset request triggers LoadData
					// and then DataBind, in that order, because DataBind reads the DataSource that
					// LoadData sets.
					if (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)
					{
						this.LoadData();
						this.DataBind();
					}
				}
			}
			catch (Exception ex)
			{
				// Report error to user - UI control.
				MiscUtils.RegisterJScriptAlert(this, @"BUTTON_CLICK_MESSAGE", ex.Message);
			}
			finally
			{
                DbUtils.EndTransaction();
			}
		}

		// Retrieve any state from ViewState.
		protected override void LoadViewState(object savedState)
		{
			// The base state is restored first; the custom values below are read back from the
			// same ViewState bag.
			base.LoadViewState(savedState);


			// IsNewRecord is stored as its ToString text; an absent or empty value leaves the
			// field default of true.
			string isNewRecord = (string)(ViewState["IsNewRecord"]);
			if (isNewRecord != null && isNewRecord.Length > 0)
				this.IsNewRecord = Boolean.Parse(isNewRecord);

			// An absent or empty checksum is not restored, so CheckSum stays null and SaveData
			// skips its concurrency check.
			string chksum = (string)(ViewState["CheckSum"]);
			if (chksum != null && chksum.Length > 0)
				this.CheckSum = chksum;

		}

		// override SaveViewState to add additional information about this control that needs to be saved
		// between consecutive web page requests.
		protected override object SaveViewState()
		{


			// Written before base.SaveViewState so these entries are included in the serialized
			// state; LoadViewState reads them back under the same keys.
			this.ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
			this.ViewState["CheckSum"] = this.CheckSum;

			return base.SaveViewState();
		}

        // To customize, override this method in TestCasesRecordControl.
        public virtual BaseClasses.Data.WhereClause CreateWhereClause_taskIDDropDownList()
        {
            // An empty clause lists every task, limited only by the maxItems count passed to the
            // populate method; an override can narrow it.
            WhereClause wc = new WhereClause();
            // Create a where clause to filter the foreign key values that are displayed in
            // taskID dropdownlist.

            return wc;
        }
        // To customize, override this method in TestCasesRecordControl.
        public virtual BaseClasses.Data.WhereClause CreateWhereClause_TestResultDropDownList()
        {
            WhereClause wc = new WhereClause();
            // Create a where clause to filter the foreign key values that are displayed in
            // TestResult dropdownlist.

            return wc;
        }
        // To customize, override this method in TestCasesRecordControl.
        public virtual BaseClasses.Data.WhereClause CreateWhereClause_UserId1DropDownList()
        {
            WhereClause wc = new WhereClause();
            // Create a where clause to filter the foreign key values that are displayed in
            // UserId1 dropdownlist.

            return wc;
        }

        /// <summary>
        /// Rebuilds the task dropdown and selects selectedValue. Final order: the placeholder, then
        /// any injected item, then the fetched rows sorted by TaskID.
        /// </summary>
        protected virtual void PopulatetaskIDDropDownList(string selectedValue, int maxItems)
        {
          // Setup the WHERE clause.
          WhereClause wc = CreateWhereClause_taskIDDropDownList();

          OrderBy orderBy = new OrderBy(false, true);
          orderBy.Add(TaskTable.TaskID, OrderByItem.OrderDir.Asc);

          // Items are cleared first so repeated binds in PreRender do not pile up duplicates.
          this.taskID.Items.Clear();
          foreach (TaskRecord itemValue in velnelio.Business.BaseTaskTable.GetRecords(wc, orderBy, 0, maxItems))
          {
              // Create the item and add to the list.
              string cvalue = null;
              string fvalue = null;
              // A row without a TaskID becomes an item with null text and value.
              if (itemValue.TaskIDSpecified)
              {
                  cvalue = itemValue.TaskID.ToString();
                  fvalue = itemValue.Format(TaskTable.TaskID);
              }
              ListItem item = new ListItem(fvalue, cvalue);
              this.taskID.Items.Add(item);
          }

		// setup the selected item.
		if (selectedValue != null && selectedValue.Length > 0)
		{
			// Selection is tried with the raw value, then with its formatted form. If neither
			// matches, for example because the task lies beyond the first maxItems rows, an item
			// is inserted for it and selected so the stored value is not lost.
			if (! MiscUtils.SetSelectedValue(taskID, selectedValue) && ! MiscUtils.SetSelectedValue(taskID, TestCasesTable.taskID.Format(selectedValue)))
			{
				string fvalue = TestCasesTable.taskID.Format(selectedValue);
				ListItem item = new ListItem(fvalue, selectedValue);
				item.Selected = true;
				this.taskID.Items.Insert(0, item);
			}
		}

        // Inserted last at index 0 so it is always the first item. Its value "--PLEASE_SELECT--"
        // stands for no choice when the form is read back.
        this.taskID.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));

        }
        /// <summary>
        /// Same pattern for test results: sorted and shown by the TestResult column, while the
        /// option value is TestResultID.
        /// </summary>
        protected virtual void PopulateTestResultDropDownList(string selectedValue, int maxItems)
        {
          // Setup the WHERE clause.
          WhereClause wc = CreateWhereClause_TestResultDropDownList();

          OrderBy orderBy = new OrderBy(false, true);
          orderBy.Add(TestResultsTable.TestResult, OrderByItem.OrderDir.Asc);

          this.TestResult.Items.Clear();
          foreach (TestResultsRecord itemValue in velnelio.Business.BaseTestResultsTable.GetRecords(wc, orderBy, 0, maxItems))
          {
              // Create the item and add to the list.
              string cvalue = null;
              string fvalue = null;
              if (itemValue.TestResultIDSpecified)
              {
                  cvalue = itemValue.TestResultID.ToString();
                  fvalue = itemValue.Format(TestResultsTable.TestResult);
              }
              ListItem item = new ListItem(fvalue, cvalue);
              this.TestResult.Items.Add(item);
          }

		// setup the selected item.
		if (selectedValue != null && selectedValue.Length > 0)
		{
			if (! MiscUtils.SetSelectedValue(TestResult, selectedValue) && ! MiscUtils.SetSelectedValue(TestResult, TestCasesTable.TestResult.Format(selectedValue)))
			{
				string fvalue = TestCasesTable.TestResult.Format(selectedValue);
				ListItem item = new ListItem(fvalue, selectedValue);
				item.Selected = true;
				this.TestResult.Items.Insert(0, item);
			}
		}

        this.TestResult.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));

        }
        /// <summary>
        /// Same pattern for users: sorted and shown by UserName0, with UserId0 as the option value.
        /// </summary>
        protected virtual void PopulateUserId1DropDownList(string selectedValue, int maxItems)
        {
          // Setup the WHERE clause.
          WhereClause wc = CreateWhereClause_UserId1DropDownList();

          OrderBy orderBy = new OrderBy(false, true);
          orderBy.Add(UsersTable.UserName0, OrderByItem.OrderDir.Asc);

          this.UserId1.Items.Clear();
          foreach (UsersRecord itemValue in velnelio.Business.BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems))
          {
              // Create the item and add to the list.
              string cvalue = null;
              string fvalue = null;
              if (itemValue.UserId0Specified)
              {
                  cvalue = itemValue.UserId0.ToString();
                  fvalue = itemValue.Format(UsersTable.UserName0);
              }
              ListItem item = new ListItem(fvalue, cvalue);
              this.UserId1.Items.Add(item);
          }

		// setup the selected item.
		if (selectedValue != null && selectedValue.Length > 0)
		{
			if (! MiscUtils.SetSelectedValue(UserId1, selectedValue) && ! MiscUtils.SetSelectedValue(UserId1, TestCasesTable.UserId0.Format(selectedValue)))
			{
				string fvalue = TestCasesTable.UserId0.Format(selectedValue);
				ListItem item = new ListItem(fvalue, selectedValue);
				item.Selected = true;
				this.UserId1.Items.Insert(0, item);
			}
		}

        this.UserId1.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));

        }
        // event handler for Add New ImageButton
        public virtual void taskIDAddRecordLink_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            // The relative path is resolved from this page's folder.
            string url = "../Task/AddTaskPage.aspx";
            bool shouldRedirect=true;
            string modalArg=null;
            string modalReturn = modalArg;
            try
            {
                BaseClasses.Utils.DbUtils.StartTransaction();
                // The URL passes through this control's ModifyRedirectUrl and then the page's.
                // Both run inside a transaction that is committed on success.
                url = ModifyRedirectUrl(url, "", false);
                url = Page.ModifyRedirectUrl(url, "", false);
                this.Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                // On failure the transaction is rolled back and the redirect is cancelled.
                // ErrorOnPage also stops PreRender from reloading, so the form keeps the user's
                // input, and the error is shown as a script alert.
                this.Page.RollBackTransaction(sender);
                shouldRedirect = false;
                this.Page.ErrorOnPage = true;
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                BaseClasses.Utils.DbUtils.EndTransaction();
            }
            if (shouldRedirect)
            {
                // Control values are saved to session before leaving, so the form can be restored
                // when the user returns.
                this.Page.ShouldSaveControlsToSession = true;
                this.Page.Response.Redirect(url);
            }
            else 
            {
                if (modalReturn != null && !shouldRedirect)
                {
                    this.Page.ShouldSaveControlsToSession = true;
                    this.Page.CloseWindow(true);
                }
            }
        

        }        
        // event handler for Add New ImageButton
        public virtual void TestResultAddRecordLink_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            // Same flow as the task button, targeting the test results add page.
            string url = "../TestResults/AddTestResultsPage.aspx";
            bool shouldRedirect=true;
            string modalArg=null;
            string modalReturn = modalArg;
            try
            {
                BaseClasses.Utils.DbUtils.StartTransaction();
                url = ModifyRedirectUrl(url, "", false);
                url = Page.ModifyRedirectUrl(url, "", false);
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
                BaseClasses.Utils.DbUtils.EndTransaction();
            }
            if (shouldRedirect)
            {
                this.Page.ShouldSaveControlsToSession = true;
                this.Page.Response.Redirect(url);
            }
            else 
            {
                if (modalReturn != null && !shouldRedirect)
                {
                    this.Page.ShouldSaveControlsToSession = true;
                    this.Page.CloseWindow(true);
                }
            }
        

        }        
        // event handler for Add New ImageButton
        public virtual void UserId1AddRecordLink_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            // Same flow as the task button, targeting the users add page.
            string url = "../Users/AddUsersPage.aspx";
            bool shouldRedirect=true;
            string modalArg=null;
            string modalReturn = modalArg;
            try
            {
                BaseClasses.Utils.DbUtils.StartTransaction();
                url = ModifyRedirectUrl(url, "", false);
                url = Page.ModifyRedirectUrl(url, "", false);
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
                BaseClasses.Utils.DbUtils.EndTransaction();
            }
            if (shouldRedirect)
            {
                this.Page.ShouldSaveControlsToSession = true;
                this.Page.Response.Redirect(url);
            }
            else 
            {
                if (modalReturn != null && !shouldRedirect)
                {
                    this.Page.ShouldSaveControlsToSession = true;
                    this.Page.CloseWindow(true);
                }
            }
        

        }        
        protected virtual void taskID_SelectedIndexChanged(object sender, EventArgs args)
        {
            // Reads the posted value, re-selects it, and inserts it as a selected item if the list
            // lacks it. This uses the same fallback as PopulatetaskIDDropDownList.
            string selectedValue = MiscUtils.GetValueSelectedPageRequest(this.taskID);
			if (selectedValue != null && selectedValue.Length > 0)
			{
                if (! MiscUtils.SetSelectedValue(this.taskID, selectedValue) && ! MiscUtils.SetSelectedValue(this.taskID, TestCasesTable.taskID.Format(selectedValue)))
				{
					string fvalue = TestCasesTable.taskID.Format(selectedValue);
					ListItem item = new ListItem(fvalue, selectedValue);
					item.Selected = true;
					this.taskID.Items.Insert(0, item);
				}
			}
        }
        protected virtual void TestResult_SelectedIndexChanged(object sender, EventArgs args)
        {
            // Same handling for the test result dropdown.
            string selectedValue = MiscUtils.GetValueSelectedPageRequest(this.TestResult);
			if (selectedValue != null && selectedValue.Length > 0)
			{
                if (! MiscUtils.SetSelectedValue(this.TestResult, selectedValue) && ! MiscUtils.SetSelectedValue(this.TestResult, TestCasesTable.TestResult.Format(selectedValue)))
				{
					string fvalue = TestCasesTable.TestResult.Format(selectedValue);
					ListItem item = new ListItem(fvalue, selectedValue);
					item.Selected = true;
					this.TestResult.Items.Insert(0, item);
				}
			}
        }
        protected virtual void UserId1_SelectedIndexChanged(object sender, EventArgs args)
        {
            // Same handling for the user dropdown, formatted with the UserId0 column.
            string selectedValue = MiscUtils.GetValueSelectedPageRequest(this.UserId1);
			if (selectedValue != null && selectedValue.Length > 0)
			{
                if (! MiscUtils.SetSelectedValue(this.UserId1, selectedValue) && ! MiscUtils.SetSelectedValue(this.UserId1, TestCasesTable.UserId0.Format(selectedValue)))
				{
					string fvalue = TestCasesTable.UserId0.Format(selectedValue);
					ListItem item = new ListItem(fvalue, selectedValue);
					item.Selected = true;
					this.UserId1.Items.Insert(0, item);
				}
			}
        }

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
    /// Starts true and is set false by DataBind once the record exists; it survives postbacks
    /// through ViewState.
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
    /// Set by SaveData and read by PreRender to force a reload; it is not saved in ViewState, so it
    /// lasts for a single request.
    /// </summary>
    private bool _DataChanged;

    public virtual bool ResetData {
        get {
            return _ResetData;
        }
        set {
            _ResetData = value;
        }
    }
    /// <summary>
    /// Also read by PreRender; set alongside DataChanged after a save.
    /// </summary>
    private bool _ResetData;
    
    public string RecordUniqueId { 
        get {
            // Held in ViewState so the record key survives postbacks; LoadData, Delete and
            // GetRecord all read it.
            return (string)ViewState["BaseTestCasesRecordControl_Rec"]; 
        }
        set {
            ViewState["BaseTestCasesRecordControl_Rec"] = value;
        }
    }

    public velnelio.Business.TestCasesRecord DataSource {
        get {
            return _DataSource;
        }
        set {
            _DataSource = value;
        }
    }
    /// <summary>
    /// Not persisted: LoadData sets it again on every request that needs the record.
    /// </summary>
    private velnelio.Business.TestCasesRecord _DataSource;
	    
    public virtual string CheckSum {
        get {
            return _checkSum;
        }
        set {
            _checkSum = value;
        }
    }
    /// <summary>
    /// Persisted through SaveViewState and LoadViewState; SaveData sets it to "" so the next
    /// DataBind takes the new checksum.
    /// </summary>
    private string _checkSum;

    public virtual int TotalPages {
        get {
            return _TotalPages;
        }
        set {
            _TotalPages = value;
        }
    }
    private int _TotalPages;
    
    public virtual int PageIndex {
        get {
            return _PageIndex;
        }
        set {
            _PageIndex = value;
        }
    }
    private int _PageIndex;

    public virtual bool DisplayLastPage {
        get {
            return _DisplayLastPage;
        }
        set {
            _DisplayLastPage = value;
        }
    }
    private bool _DisplayLastPage;


    public System.Web.UI.WebControls.TextBox ExpectedResult {
        get {
            // Each access searches the child controls again; the direct cast throws if a control
            // with this ID has another type.
            return ((System.Web.UI.WebControls.TextBox)(MiscUtils.FindControlRecursively(this, "ExpectedResult")));
        }
    }


    public System.Web.UI.WebControls.Literal ExpectedResultLabel {
        get {
            return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "ExpectedResultLabel")));
        }
    }


    public System.Web.UI.WebControls.TextBox Prerequisite {
        get {
            return ((System.Web.UI.WebControls.TextBox)(MiscUtils.FindControlRecursively(this, "Prerequisite")));
        }
    }


    public System.Web.UI.WebControls.Literal PrerequisiteLabel {
        get {
            return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "PrerequisiteLabel")));
        }
    }


    /// <summary>
    /// The repro steps field is a rich-text editor, so its content is read and written through
    /// Value instead of Text.
    /// </summary>
    public FredCK.FCKeditorV2.FCKeditor ReprSteps {
        get {
            return ((FredCK.FCKeditorV2.FCKeditor)(MiscUtils.FindControlRecursively(this, "ReprSteps")));
        }
    }


    public System.Web.UI.WebControls.Literal ReprStepsLabel {
        get {
            return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "ReprStepsLabel")));
        }
    }


    public System.Web.UI.WebControls.TextBox Requirements {
        get {
            return ((System.Web.UI.WebControls.TextBox)(MiscUtils.FindControlRecursively(this, "Requirements")));
        }
    }


    public System.Web.UI.WebControls.Literal RequirementsLabel {
        get {
            return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "RequirementsLabel")));
        }
    }


    public System.Web.UI.WebControls.DropDownList taskID {
        get {
            return ((System.Web.UI.WebControls.DropDownList)(MiscUtils.FindControlRecursively(this, "taskID")));
        }
    }


    public System.Web.UI.WebControls.ImageButton taskIDAddRecordLink {
        get {
            return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "taskIDAddRecordLink")));
        }
    }


    public System.Web.UI.WebControls.Literal taskIDLabel {
        get {
            return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "taskIDLabel")));
        }
    }


    public System.Web.UI.WebControls.TextBox TestCaseName {
        get {
            return ((System.Web.UI.WebControls.TextBox)(MiscUtils.FindControlRecursively(this, "TestCaseName")));
        }
    }


    public System.Web.UI.WebControls.Literal TestCaseNameLabel {
        get {
            return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "TestCaseNameLabel")));
        }
    }


    public System.Web.UI.WebControls.Literal TestCasesTitle {
        get {
            return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "TestCasesTitle")));
        }
    }


    public System.Web.UI.WebControls.DropDownList TestResult {
        get {
            return ((System.Web.UI.WebControls.DropDownList)(MiscUtils.FindControlRecursively(this, "TestResult")));
        }
    }


    public System.Web.UI.WebControls.ImageButton TestResultAddRecordLink {
        get {
            return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "TestResultAddRecordLink")));
        }
    }


    public System.Web.UI.WebControls.Literal TestResultLabel {
        get {
            return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "TestResultLabel")));
        }
    }


    public System.Web.UI.WebControls.DropDownList UserId1 {
        get {
            return ((System.Web.UI.WebControls.DropDownList)(MiscUtils.FindControlRecursively(this, "UserId1")));
        }
    }


    public System.Web.UI.WebControls.ImageButton UserId1AddRecordLink {
        get {
            return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "UserId1AddRecordLink")));
        }
    }


    public System.Web.UI.WebControls.Literal userIDLabel {
        get {
            return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "userIDLabel")));
        }
    }
  #endregion

  #region "Helper Functions"

    
    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
    {
        TestCasesRecord rec = null;

        try
        {
          // A missing record is tolerated here; GetRecord exceptions are swallowed and rec stays
          // null.
          rec = this.GetRecord();
        }
        catch (Exception){}
        // A '{' in the URL means it has placeholders that need record data, so a missing record is
        // an error only then.
        if (rec == null && url.IndexOf("{") >= 0)
          throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "velnelio"));

        // Hands off to the overload that takes the record, which may be null when the URL has no
        // placeholders.
        return ModifyRedirectUrl(url, arg, rec, bEncrypt);
    }

    public velnelio.Business.TestCasesRecord GetRecord()
    {

        // The bound record is preferred; otherwise the record is fetched by its stored key, and
        // with neither available an exception is thrown.
        if (this.DataSource != null)
            return this.DataSource;
        
        if (this.RecordUniqueId != null)
            return velnelio.Business.BaseTestCasesTable.GetRecord(this.RecordUniqueId, true);
        
        throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "velnelio"));
    }
    
    /// <summary>
    /// Hides Control.Page with the application page type so members such as GetResourceValue and
    /// ErrorOnPage can be reached; the cast throws if the hosting page is of another type.
    /// </summary>
    public new BaseApplicationPage Page {
        get {
            return ((BaseApplicationPage)base.Page);
        }
    }
  #endregion

}

  



}
