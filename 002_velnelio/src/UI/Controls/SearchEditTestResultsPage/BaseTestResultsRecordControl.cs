using System;
using System.Web;
using System.Web.UI.WebControls;
using BaseClasses.Data;
using BaseClasses.Utils;
using velnelio.Business;

namespace velnelio.UI.Controls.SearchEditTestResultsPage
{

#region "Section 1: Place your customizations here."



#endregion  //End of customizable content

	// Base class for the TestResultsRecordControl control.
	public class BaseTestResultsRecordControl : BaseApplicationRecordControl
	{
		/// <summary>
		/// Each handler is wired here, so a subclass overriding one of them keeps it on the event
		/// without registering it again.
		/// </summary>
		public BaseTestResultsRecordControl()
		{
			this.Init += new EventHandler(Control_Init);
			this.Load += new System.EventHandler(this.Control_Load);
			this.PreRender += new EventHandler(this.Control_PreRender);
		}

		protected virtual void Control_Init(object sender, System.EventArgs e)
		{
			//Restore previous sorting from Session
			if (this.InSession(this, "Order_By"))
			{
				// The sort order is restored from Session first. On a postback, LoadViewState runs
				// after Init and replaces it with the order kept in ViewState.
				this.CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
			}
			else
			{
				this.CurrentSortOrder = new BaseClasses.Data.OrderBy(true, true);
			}
			// The page index falls back to 0 when Session has no entry. It is then removed by
			// ClearControlsFromSession, so a stored index is read only once.
			this.PageIndex = Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));
			ClearControlsFromSession();
		}

		protected virtual void Control_Load(object sender, System.EventArgs e)
		{
            this.SaveControlsToSession_Ajax();
        }

		public virtual void LoadData()
		{
			// This may be overridden in the TestResultsRecordControl to construct a 
			// more complex or custom query.

			BaseClasses.Data.WhereClause wc = this.CreateWhereClause();
			// The panel is searched for across the whole page, not only inside this control. If it
			// is not found, its visibility is simply left alone.
			Panel r = (Panel)this.Page.FindControlRecursively("TestResultsRecordControlPanel");

			if (r != null)
				r.Visible = true;

			// check that RunQuery is not set to false in the passed in where clause, wc.
			if (wc == null || wc.RunQuery == false)
			{
				// Skip the query and return no records found
				this.DataSource = new velnelio.Business.TestResultsRecord();

				if (r != null)
					r.Visible = false;
				return;
			}

			// Retrieve the total count of records
			TotalPages = velnelio.Business.TestResultsTable.GetRecordCount(wc);

			// Set return to last page logic
			if (this.DisplayLastPage)
			{
				// One record counts as one page here. For example, with 7 matching records,
				// showing the last page selects index 6.
				this.PageIndex = TotalPages - 1;
			}

			// Retrieve the records starting at the first page
			BaseClasses.Data.OrderBy orderBy = this.CreateOrderBy();

			// Only the first batch is fetched, and PageIndex indexes into that array. A record
			// beyond MAX_BATCH_SIZE therefore cannot be selected.
			TestResultsRecord[] recs = velnelio.Business.TestResultsTable.GetRecords(wc, orderBy, BaseTable.MIN_PAGE_NUMBER, BaseTable.MAX_BATCH_SIZE);

			if (recs.Length == 0)
			{
				this.PageIndex = 0;
				this.DataSource = new velnelio.Business.TestResultsRecord();
				this.RecordUniqueId = null;

				if (r != null)
					r.Visible = false;
			}
			else
			{
				// The index is clamped into the array. With 3 records, an index of 5 becomes 2 and
				// an index of -1 becomes 0.
				if (this.PageIndex >= recs.Length)
				{
					this.PageIndex = recs.Length - 1;
				}
				else if (this.PageIndex < 0)
				{
					this.PageIndex = 0;
				}

                // The record is fetched again by its own key, so DataSource is a single record
                // loaded by ID and not the array element.
                this.DataSource = velnelio.Business.TestResultsTable.GetRecord(recs[this.PageIndex].GetID().ToXmlString(), true);
			}
		}

		public override void DataBind()
		{
			base.DataBind();

			// Make sure that the DataSource is initialized.
			if (this.DataSource == null)
			{
				return;
			}

			// Keep the CheckSum of the record to detect concurrency violations.
			if (this.DataSource.IsCreated && this.DataSource.GetID().ToXmlString() != this.RecordUniqueId) this.CheckSum = ""; // another record is shown now
			if (this.DataSource.GetCheckSumValue() != null)
			{
				// The checksum is taken only when none is held yet. The value from the first bind
				// then stays in place for the comparison in SaveData until SaveData clears it.
				if (this.CheckSum == null || this.CheckSum.Trim().Length == 0)
				{
					this.CheckSum = this.DataSource.GetCheckSumValue().Value;
				}
			}

			// Populate all of the controls 
			// and format the value for display if needed

			if (this.DataSource.TestResultSpecified)
			{
				string formattedValue = this.DataSource.Format(velnelio.Business.TestResultsTable.TestResult);
				this.TestResult.Text = formattedValue;
			}
			else
			{
				// When the record has no value, the column's default is shown, formatted the same
				// way as a stored value.
				this.TestResult.Text = velnelio.Business.TestResultsTable.TestResult.Format(velnelio.Business.TestResultsTable.TestResult.DefaultValue);
			}

			// Determine if this is a new record or existing record.

			this.IsNewRecord = true;

			if (this.DataSource.IsCreated)
			{
				this.IsNewRecord = false;

				// RecordUniqueId is set only for stored records, so Delete and GetRecord can find
				// the row again on a later request.
				this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
			}

		}

		public virtual void SaveData()
		{
            // The record is reread before saving so that its current checksum reflects what is
            // stored now, not what was loaded earlier.
            this.LoadData();

			// If either checksum is missing the check is skipped. If both exist and differ, the
			// save is refused because the stored record changed after this user loaded it.
			if (this.DataSource.GetCheckSumValue() != null && 
                this.CheckSum != null &&
				this.CheckSum != this.DataSource.GetCheckSumValue().Value)
			{
				throw new Exception(
					Page.GetResourceValue("Err:RecChangedByOtherUser","velnelio"));
			}

			//Put validations in here that will throw an exception if validation fails.
			this.Validate();

			// Populate the record with user data
			this.GetUIData();		

			// Save is called only when parsing actually changed a value, which avoids a write for
			// an unchanged form.
			if (this.DataSource.IsAnyValueChanged)
			{
				this.DataSource.Save();
			}
			
			// These flags make PreRender reload and rebind. Clearing CheckSum lets that rebind
			// capture the checksum of the newly saved version.
			this.DataChanged = true;
			this.ResetData = true;
			this.CheckSum = "";
		}

		public virtual void GetUIData()
		{	
                this.DataSource.Parse(TestResult.Text, velnelio.Business.TestResultsTable.TestResult);
		}
		
		public virtual BaseClasses.Data.OrderBy CreateOrderBy()
		{
            
			return CurrentSortOrder;
		}
		
		public virtual BaseClasses.Data.WhereClause CreateWhereClause()
		{
			// The filter on the shared table instance is reset before composing the clause, so an
			// earlier filter does not carry into this query.
			velnelio.Business.TestResultsTable.Instance.InnerFilter = null;
			BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();
			// CreateWhereClause() Compose the WHERE clause consiting of:
			// 1. Static clause defined at design time.
			// 2. User defined filter criteria.
			// 3. Dynamic clause passed in by the parent page.
			// Use wc.iAND(...) or wc.iOR(...) to construct the where clause.
            bool shouldFilter = false;

            if (shouldFilter)
            {
                return wc;
            }

            // Without a TestResults key in the query string, the clause keeps RunQuery false.
            // LoadData then shows no record and hides the panel.
            wc.RunQuery = false;

            string keyValue = this.Page.Request.QueryString["TestResults"];
            if (keyValue != null && keyValue.Length > 0)
            {
                // The raw key is kept in Session under "SelectedID" whether or not it is in XML
                // key form.
                HttpContext.Current.Session["SelectedID"] = keyValue;

                // The key may arrive either as an XML key or as a plain ID value. Only the
                // TestResultID column is used in both cases.
                if (KeyValue.IsXmlKey(keyValue))
                {
                    KeyValue pkValue = KeyValue.XmlToKey(keyValue);
                    wc.iAND(TestResultsTable.TestResultID, BaseFilter.ComparisonOperator.EqualsTo, pkValue.GetColumnValue(TestResultsTable.TestResultID).ToString());
                }
                else
                {
                    wc.iAND(TestResultsTable.TestResultID, BaseFilter.ComparisonOperator.EqualsTo, keyValue);
                }
                return wc;
            }
            return wc;
        }
        
        public virtual BaseClasses.Data.WhereClause CreateWhereClause(String searchText, String fromSearchControl, String AutoTypeAheadSearch, String AutoTypeAheadWordSeparators)
		{
			velnelio.Business.TestResultsTable.Instance.InnerFilter = null;
			BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();

			// Compose the WHERE clause consiting of:
			// 1. Static clause defined at design time.
			// 2. User defined filter criteria.
			// 3. Dynamic clause passed in by the parent page.
			// Use wc.iAND(...) or wc.iOR(...) to construct the where clause.
			string AppRelativeVirtualPath = (string)(HttpContext.Current.Session["AppRelatvieVirtualPath"]);
			return wc;
		}

		// Formats the suggestion to show the message or text that was found in the column.
		// The AutoTypeAheadSearch design property will either be EntireStringStartsWithSearchString,
		// WordsStartingWithSearchString, or AnywhereInString.  The AutoTypeAheadWordSeparators design
		// property will specify any characters that should in addition to spaces indicate word breaks
		// to determine when words start within a string.
		
		// The AutoTypeAheadDisplayFoundText design property determines where in the suggestion the
		// string searched for is placed.
		// AtBeginningOfMatchedString - if there is room, "...text searched for is placed here"
		// either followed by "..." or the rest of the string.
		// InMiddleOfMatchedString - the text...searched...for is placed in the middle of the string
		// AtEndOfMatchedString - "the text starts here...text searched for".
		public virtual bool FormatSuggestions(String prefixText, String resultItem, int columnLength, String AutoTypeAheadDisplayFoundText, String autoTypeAheadSearch, String AutoTypeAheadWordSeparators, System.Collections.ArrayList resultList)
		{
			bool result = false;

			// See if the search string is found in the message.  Use case insensitive comparison.
			int matchIndex = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
			String displayItem = null;
			bool foundMatchInMiddleOfWord = false;

			// If the match is not at the beginning, look for it at the beginning of a word.
			if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && matchIndex != 0)
			{
				System.Text.RegularExpressions.Regex separatorAndPrefix = 
					new System.Text.RegularExpressions.Regex(AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText),
						System.Text.RegularExpressions.RegexOptions.IgnoreCase);
				// The separators are placed into a regular expression as given, and the prefix is
				// escaped. Characters with a regex meaning in the separators act as pattern syntax.
				if (separatorAndPrefix.IsMatch(resultItem))
				{
					matchIndex = separatorAndPrefix.Match(resultItem).Index;
					foundMatchInMiddleOfWord = true;
				}

				// A word separator other than a space may follow non-space characters of the same word.
				if (matchIndex >= 0 && resultItem[matchIndex].ToString() != " ")
				{
					System.Text.RegularExpressions.Regex nonSpacesBeforeSeparatorAndPrefix = 
						new System.Text.RegularExpressions.Regex("\\S*" + AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText),
							System.Text.RegularExpressions.RegexOptions.IgnoreCase);
					if (nonSpacesBeforeSeparatorAndPrefix.IsMatch(resultItem))
					{
						matchIndex = nonSpacesBeforeSeparatorAndPrefix.Match(resultItem).Index;
						foundMatchInMiddleOfWord = true;
					}
				}
			}

			if (matchIndex == 0 || foundMatchInMiddleOfWord ||
				StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
			{
				// Format the text to display.
				if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
				{
					// The text found should be at the beginning of the result if possible.
					System.Text.RegularExpressions.Regex nonSpacesAndPrefix = 
						new System.Text.RegularExpressions.Regex("\\S*" + System.Text.RegularExpressions.Regex.Escape(prefixText),
							System.Text.RegularExpressions.RegexOptions.IgnoreCase);
					if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") &&
						nonSpacesAndPrefix.IsMatch(resultItem))
					{
						matchIndex = nonSpacesAndPrefix.Match(resultItem).Index;
						foundMatchInMiddleOfWord = true;
					}
					// The length check is on the text from the match to the end. For example, with
					// columnLength 20, a 30-character item matched at 0 shows its first 17
					// characters plus "...". Matched at 5, it shows "..." plus 14 characters plus
					// "...", 20 in total.
					if (resultItem.Length - matchIndex <= columnLength)
					{
						if (matchIndex == 0)
						{
							displayItem = resultItem;
						}
						else
						{
							displayItem = "..." + resultItem.Substring(matchIndex, resultItem.Length - matchIndex);
						}
					}
					else if (matchIndex == 0)
					{
						displayItem = resultItem.Substring(matchIndex, columnLength - 3) + "...";
					}
					else
					{
						displayItem = "..." + resultItem.Substring(matchIndex, columnLength - 6) + "...";
					}
				}
				else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
				{
					// Put the text found in the middle of the value.
					int halfOfColumnLength = columnLength / 2;
					// The match is centred by starting halfOfColumnLength characters before it,
					// unless the item already fits or the match lies near either end.
					if (resultItem.Length <= columnLength)
					{
						displayItem = resultItem;
					}
					else if (matchIndex + prefixText.Length == columnLength)
					{
						displayItem = resultItem.Substring(0, columnLength) + "...";
					}
					else if (resultItem.Length - matchIndex < (columnLength - halfOfColumnLength))
					{
						displayItem = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
					}
					else if (matchIndex <= halfOfColumnLength)
					{
						displayItem = resultItem.Substring(0, columnLength) + "...";
					}
					else
					{
						displayItem = "..." + resultItem.Substring(matchIndex - halfOfColumnLength, columnLength) + "...";
					}
				}
				else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
				{
					System.Text.RegularExpressions.Regex whiteSpace = 
						new System.Text.RegularExpressions.Regex("\\s",
							System.Text.RegularExpressions.RegexOptions.IgnoreCase);
					// The cut point moves to the first whitespace after the match start, so the
					// suggestion ends with the whole matched word. Without whitespace it runs to
					// the end of the item.
					if (whiteSpace.IsMatch(resultItem, matchIndex + 1))
					{
						matchIndex = whiteSpace.Match(resultItem, matchIndex + 1).Index;
					}
					else
					{
						matchIndex = resultItem.Length;
					}
					if (matchIndex > resultItem.Length)
					{
						matchIndex = resultItem.Length;
					}
					if (matchIndex <= columnLength)
					{
						if (matchIndex == resultItem.Length)
						{
							displayItem = resultItem.Substring(0, matchIndex);
						}
						else
						{
							displayItem = resultItem.Substring(0, matchIndex) + "...";
						}
					}
					else if (matchIndex == resultItem.Length)
					{
						// For example, with columnLength 20, a word ending at position 30 of a
						// 40-character item yields "..." plus the 14 characters before 30 plus
						// "...".
						displayItem = "..." + resultItem.Substring(matchIndex - (columnLength - 3), columnLength - 3);
					}
					else
					{
						displayItem = "..." + resultItem.Substring(matchIndex - (columnLength - 6), columnLength - 6) + "...";
					}
				}

				// Remove any line breaks, first looking right of the match.
				int displayMatchStartIndex = displayItem.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
				if (displayMatchStartIndex < 0) displayMatchStartIndex = 0;
				System.Text.RegularExpressions.Regex lineTerminator = 
					new System.Text.RegularExpressions.Regex("(\r\n|\n)",
						System.Text.RegularExpressions.RegexOptions.IgnoreCase);
				int carriageControlIndex = -1;
				if (lineTerminator.IsMatch(displayItem, displayMatchStartIndex))
				{
					carriageControlIndex = lineTerminator.Match(displayItem, displayMatchStartIndex).Index;
				}
				if (carriageControlIndex > -1)
				{
					if (displayItem.EndsWith("..."))
					{
						displayItem = displayItem.Substring(0, carriageControlIndex) + "...";
					}
					else
					{
						displayItem = displayItem.Substring(0, carriageControlIndex);
					}
				}

				// Then look left of the match.
				System.Text.RegularExpressions.Regex lineTerminatorMovingRightToLeft = 
					new System.Text.RegularExpressions.Regex("(\r\n|\n)",
						System.Text.RegularExpressions.RegexOptions.IgnoreCase |
						System.Text.RegularExpressions.RegexOptions.RightToLeft);
				int leftCarriageControlIndex = -1;
				if (lineTerminatorMovingRightToLeft.IsMatch(displayItem, displayMatchStartIndex))
				{
					leftCarriageControlIndex = lineTerminatorMovingRightToLeft.Match(displayItem, displayMatchStartIndex).Index;
				}
				if (leftCarriageControlIndex > -1)
				{
					if (displayItem.StartsWith("..."))
					{
						displayItem = "..." + displayItem.Substring(leftCarriageControlIndex + 
							lineTerminatorMovingRightToLeft.Match(displayItem, displayMatchStartIndex).Length);
					}
					else
					{
						displayItem = displayItem.Substring(leftCarriageControlIndex + 
							lineTerminatorMovingRightToLeft.Match(displayItem, displayMatchStartIndex).Length);
					}
				}

				// Check if an equivalent suggestion has already been added to the list.
				if (displayItem != null && resultList.Contains(displayItem) == false)
				{
					resultList.Add(displayItem);
					result = true;
				}
			}
			return result;

		}

        // Validate data.
        // You can place the validation logic in LoadData, Get UIData, SaveData, or register it in SaveRecordButton_Click.
        // You can also place it directly here if you include a call to it in the overridden Validation_Config class SaveRecord
        public virtual void Validate()
        {
        }
		
		public virtual void Delete()
		{
			// If this is a new record it cannot be deleted.
			if (this.IsNewRecord)
			{
				// A record that was never stored has no key, so there is nothing to delete.
				return;
			}

			// Translate the RecordUniqueId to its KeyValue and delete the record.
			KeyValue pkValue = KeyValue.XmlToKey(this.RecordUniqueId);
			velnelio.Business.TestResultsTable.DeleteRecord(pkValue);
		}

		private void Control_PreRender(object sender, System.EventArgs e)
		{
			try
			{
                // Reload and rebind run inside a transaction that is always ended in finally, even
                // when they throw.
                DbUtils.StartTransaction();

				// Data is reloaded only when no error is already shown and there is a refresh or a
				// pending change. Otherwise, values posted by the user remain in the controls.
				if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged == true || this.ResetData == true))
				{
    				this.LoadData();
			    	this.DataBind();
				}
                
            }
            catch (Exception ex)
            {
                // A failure here becomes a script alert on the page instead of an unhandled
                // exception.
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
		}

		protected override void SaveControlsToSession()
		{

			// Let the base class handle any common functionality.
			base.SaveControlsToSession();

			if (this.CurrentSortOrder != null)
			{
			  	// Sort order and page index go to Session so that Control_Init can restore them on
			  	// the next visit.
			  	this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
			}
			this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());			
		}

        protected void SaveControlsToSession_Ajax()
        {
            // The session key is spelled "AppRelatvieVirtualPath". The second CreateWhereClause
            // overload reads the same spelling, so both must stay identical.
            HttpContext.Current.Session["AppRelatvieVirtualPath"] = this.Page.AppRelativeVirtualPath;
        }

		protected override void ClearControlsFromSession()
		{

			// Let the base class handle any common functionality.
			base.ClearControlsFromSession();

			// Clear the controls from Session
			this.RemoveFromSession(this, "Page_Index");
		}

		protected override void LoadViewState(object savedState)
		{
			base.LoadViewState(savedState);
			string isNewRecord = (string)ViewState["IsNewRecord"];
			if (isNewRecord != null && isNewRecord.Length > 0)
				this.IsNewRecord = System.Boolean.Parse(isNewRecord);

			string sPageIndex = (string)ViewState["Page_Index"];
			if (sPageIndex != null)
				this.PageIndex = Int32.Parse(sPageIndex);

			string checkSum = (string)ViewState["CheckSum"];
			if (checkSum != null && checkSum.Length > 0)
				this.CheckSum = checkSum;

			// Read the order by columns
			string orderBy;
			orderBy = (string)ViewState["TestResultsRecordControl_OrderBy"];
			if (orderBy != null && orderBy.Length > 0)
			{
				this.CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(
					(string) orderBy);
			}
			else
			{
				this.CurrentSortOrder = new BaseClasses.Data.OrderBy(true, true);
}
		}

		protected override object SaveViewState()
		{

			// The values are placed in ViewState before base.SaveViewState runs, so they are part
			// of the saved state.
			ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
			ViewState["CheckSum"] = this.CheckSum;
			ViewState["Page_Index"] = this.PageIndex.ToString();
			

			// Save the sort by order information.
			if (this.CurrentSortOrder != null)
			{
				ViewState["TestResultsRecordControl_OrderBy"] =
					this.CurrentSortOrder.ToXmlString();
			}
			return base.SaveViewState();
		}

		public virtual void SaveDataOnPage()
		{
			// A refresh of an already posted page does not save, so resubmitting the same form
			// does not write the record twice.
			if (this.Page.IsPageRefresh == false)
				this.SaveData();
		}
		
		// ------------------------------------------------
		// Public event handlers
		//-------------------------------------------------


		// To customize, override this method in BaseTestResultsRecordControl. 
		// Returns a marker to indicate whether or not a new record has been created.
		// True for a new record, False for a pre-existing record.
		public virtual bool IsNewRecord
		{
			get
			{
				return this._IsNewRecord;
			}
			set
			{
				this._IsNewRecord=value;
			}
		}
		private bool _IsNewRecord = true;

		// To customize, override this method in TestResultsRecordControl.
		// Tracks any changes in DataSource (TestResultsRecord) after it has been initially loaded.  
		// True for a record that has been updated, False for a newly created record.
		public virtual bool DataChanged
		{
			get
			{
				return this._DataChanged;
			}
			set
			{
				this._DataChanged=value;
			}
		}
		private bool _DataChanged = false;


		// this boolean variable to used to see if the record has been set to null, such as
		// after a record commit, when in batch update mode
		// To customize, override this method in BaseTestResultsRecordControl.
		public virtual bool ResetData
		{
			get
			{
				return this._ResetData;
			}
			set
			{
				this._ResetData=value;
			}
		}
		private bool _ResetData = false;

		// Store and retrieve the UniqueId of the record to the viewstate
		public string RecordUniqueId
		{
			get
			{
				return (string)ViewState["BaseTestResultsRecordControl_Rec"];
			}
			set
			{
				ViewState["BaseTestResultsRecordControl_Rec"] = value;
			}
		}

		// To customize, override this method in TestResultsRecordControl.
		// Returns the data from the control.
		// (The records from the database are populated to the form, placed in the server
		// controls, when the user clicks on the edit, view, or add button.)
		// DataSource contains the information from the server controls.
		// TestResultsRecord is the data structure that encapsulates the data from the database.
		public velnelio.Business.TestResultsRecord DataSource
		{
			get
			{
				return this._DataSource;
			}
			set
			{
				this._DataSource=value;
			}
		}
		private velnelio.Business.TestResultsRecord _DataSource = null;
     
     
		// Store the CheckSum value to detect concurrency violations.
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
		private string _checkSum; 

		// Store the TotalRecords value to be used when the parent page's Navigator Custom control
		// hosted by a Panel control becomes invisible (after Select operation the detail pages)
		// and there is a need to pass the total page number (e.g. in DataChanged event handler)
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
		private int _TotalPages = 0;

		// Store the current page index in ViewState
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

		// Track sort state
        public BaseClasses.Data.OrderBy CurrentSortOrder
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
		private BaseClasses.Data.OrderBy _CurrentSortOrder;

		// ------------------------------------------------
		// Custom properties
		// ------------------------------------------------

		// Access to the TextBox server control
		public System.Web.UI.WebControls.TextBox TestResult
		{
			get
			{
				// The control is looked up on every access, and the result is null if no control
				// has that ID.
				return (System.Web.UI.WebControls.TextBox) MiscUtils.FindControlRecursively(this, "TestResult") ;
			}
		}
		
		// Access to the Literal server control
		public System.Web.UI.WebControls.Literal TestResultLabel1
		{
			get
			{
				return (System.Web.UI.WebControls.Literal) MiscUtils.FindControlRecursively(this, "TestResultLabel1") ;
			}
		}
		
		// Access to the Literal server control
		public System.Web.UI.WebControls.Literal TestResultsTitle
		{
			get
			{
				return (System.Web.UI.WebControls.Literal) MiscUtils.FindControlRecursively(this, "TestResultsTitle") ;
			}
		}
		
		// Calls ModifyRedirectUrl to redirect to a new url
		// Site Navigation on a detail control is implmeneted slightly differently
		// then on a Search Control
		// When SiteNavigation is handled on the search page, a paramater which 
		// includes 'select=true|false' is passed, which just gets inserted into a querystring
		// When it is handled in the detail control, it is a full redirect url, with the parameter
		// definition seperated by ';', which is beause ModifyRedirectUrl is expecting a
		// parameter and not a querystring.  
		// The Select record paramater is removed, because it is being handled during 
		// the Page_Load for that specific type of control
		public override String ModifyRedirectUrl(string url, string arg, bool bEncrypt)
		{
			velnelio.Business.TestResultsRecord rec = null;
			try
            {
				// Any failure to get the record is ignored here. Only the check below decides
				// whether the redirect can proceed.
				rec = this.GetRecord();
			}
			catch (Exception)
			{
			}
			// A "{" in the URL means it expects values from a record, so a missing record is
			// reported as none selected.
			if (rec == null && url.IndexOf(@"{") >= 0)
			{
				throw new Exception(
					Page.GetResourceValue("Err:NoRecSelected", "velnelio"));
			}
			return ModifyRedirectUrl(url, arg, rec, bEncrypt);
		}
		
		// returns the data record associated with the currently active item.
		public velnelio.Business.TestResultsRecord GetRecord()
		{

			// The loaded DataSource is preferred. Otherwise the record is reread by the key kept
			// in ViewState, and null is returned when neither exists.
			if (this.DataSource != null)
				return this.DataSource;

			if (this.RecordUniqueId != null)
			{
				return velnelio.Business.TestResultsTable.GetRecord(this.RecordUniqueId, true);
			}
			return null;
		}

		public new velnelio.UI.BaseApplicationPage Page
		{
			get
			{
				// The cast fails with an exception if this control is hosted on a page that is not
				// a BaseApplicationPage.
				return ((velnelio.UI.BaseApplicationPage)base.Page);
			}
		}
	}
}
