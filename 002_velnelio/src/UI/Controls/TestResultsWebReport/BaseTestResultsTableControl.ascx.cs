using System;
using System.Web.UI;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;
using velnelio.Business;


namespace velnelio.UI.Controls.TestResultsWebReport
{
#region "BaseTestResultsTableControl Class"

/// <summary>
/// Paged, sortable table of TestResultsTableControlRow rows. Sort order, page and pending deletions
/// are kept in view state, and in session between pages.
/// </summary>
public class BaseTestResultsTableControl : BaseApplicationTableControl
{
        public BaseTestResultsTableControl()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }
  
        // To customize, override this method in TestResultsTableControl.

        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
			// Session values written by SaveControlsToSession are read here and then cleared, so
			// they apply only to the first request after they were stored.
			if (this.InSession(this, "Order_By"))
            	this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
			else 	
            	this.CurrentSortOrder = new OrderBy(true, true);
            // Page size defaults to 500 and page index to 0 when the session has none. A
            // non-numeric value makes Convert.ToInt32 throw.
            this.PageSize = Convert.ToInt32(this.GetFromSession(this, "Page_Size", "500"));
            this.PageIndex = Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));
            this.ClearControlsFromSession();
        }        
        
        // To customize, override this method in TestResultsTableControl.
        protected virtual void Control_Load(object sender, System.EventArgs e)
        {
			// CreateWhereClause for type-ahead search reads this session entry.
			SaveControlsToSession_Ajax();
		}

        // Read data from database. To customize, override this method in TestResultsTableControl.
        public virtual void LoadData()
        {
            try
            {
                WhereClause wc = this.CreateWhereClause();

                // A clause that says not to run the query yields an empty table, apart from any
                // new rows.
                if(wc != null && !wc.RunQuery)
                {
                    // Initialize an empty array of records
                    ArrayList alist = new ArrayList(0);
                    // Type.GetType returns null for an unknown name, and ToArray then throws, so
                    // this string must follow the record class's full name.
                    this.DataSource = (TestResultsRecord[])(alist.ToArray(Type.GetType("velnelio.Business.TestResultsRecord")));
                    this.AddNewRecords();
                    return;
                }

                OrderBy orderBy = this.CreateOrderBy();

                // GetPageSize must run first, because setting TotalRecords computes TotalPages
                // from PageSize. For example, 1,201 records at 500 per page give 3 pages.
                this.GetPageSize();
                this.TotalRecords = BaseTestResultsTable.GetRecordCount(wc);
                // A last-page request or an index past the end moves to index TotalPages-1. With
                // no pages or a negative index, the table shows page 0.
                if(this.TotalPages > 0 && this.PageIndex >= 0) 
				{
					if (this.DisplayLastPage || this.PageIndex >= this.TotalPages) {
                   		this.PageIndex = this.TotalPages-1;
					}
                } 
                else 
				{
                    this.PageIndex = 0;
                }


                if(this.TotalRecords <= 0) {
                    // No records matched the query. Return an empty array.
                    ArrayList alist = new ArrayList(0);
                    this.DataSource = (TestResultsRecord[])(alist.ToArray(Type.GetType("velnelio.Business.TestResultsRecord")));
                } else if(this.AddNewRecord > 0) {
                    // Get the current records and append new records for "phantom records"
                    ArrayList recList = new ArrayList(0);
                    // While blank rows are being added, the page is rebuilt from the row controls
                    // instead of queried again, so unsaved edits on existing rows are kept. New
                    // rows are added back by AddNewRecords.
                    foreach (TestResultsTableControlRow recControl in this.GetRecordControls())
                    {
                        if(!recControl.IsNewRecord)
                        {
                            recControl.DataSource = recControl.GetRecord();
                            recControl.GetUIData();
                            recList.Add(recControl.DataSource);
                        }
					}
                    this.DataSource = (TestResultsRecord[])(recList.ToArray(Type.GetType("velnelio.Business.TestResultsRecord")));
				}
				else {
					// PageIndex is zero-based, matching the TotalPages-1 clamp above.
					this.DataSource = BaseTestResultsTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
				}

				// Add phantom records only under certain conditions
				this.AddNewRecords();
			}
			catch (Exception ex) {
				throw ex;
			}
        }
       
        // Populate the UI controls using the DataSource. To customize, override this method in TestResultsTableControl.
        public override void DataBind()
        {
            base.DataBind();

            if(this.DataSource == null)
                return;

			this.BindPaginationControls();

            // Setup the repeater control.
            Repeater rep = (Repeater)FindControl("TestResultsTableControlRepeater");
            rep.DataSource = this.DataSource;
            rep.DataBind();

            int index = 0;
            foreach(RepeaterItem repItem in rep.Items)
            {
                // Loop through all rows in the table, set its DataSource and call DataBind().
                TestResultsTableControlRow recControl = (TestResultsTableControlRow)repItem.FindControl("TestResultsTableControlRow");
                // Repeater items follow DataSource order, so index pairs each row control with its
                // record.
                recControl.DataSource = this.DataSource[index];
                recControl.DataBind();
				// Rows with a pending deferred deletion stay in the list but are hidden.
				recControl.Visible = !this.InDeletedRecordIds(recControl);
				index += 1;
			}

        }


		// To customize, override this method in TestResultsTableControl.
		protected virtual void BindPaginationControls()
		{
		}
		
        // Update all the controls in the table having row level DataSource. 
        // To customize, override this method in TestResultsTableControl.
        public virtual void SaveData()
        {
            // Iterate and save all the rows.    
            foreach (TestResultsTableControlRow recCtl in this.GetRecordControls())
            {
				// First, delete any rows that were marked for deletion.
				if (this.InDeletedRecordIds(recCtl)) {
					// Logic for deleting the row.
					recCtl.Delete();
	
				} else if (recCtl.Visible) {
                	// Deleted rows are handled before saves. Rows that are hidden but not listed
                	// as deleted, such as new rows removed with deferred deletion, are skipped.
                	recCtl.SaveData();
				}
			}

            // Set even when no row changed, so PreRender always reloads after a save.
            this.DataChanged = true;
            this.ResetData = true;
        }

        // Creates a BaseClasses.Data.OrderBy object to be used by LoadData function. 
        // Override in TestResultsTableControl to provide custom OrderBy object.
        public virtual OrderBy CreateOrderBy()
        {
            return this.CurrentSortOrder;
        }

        // Override in TestResultsTableControl.
        public virtual WhereClause CreateWhereClause()
        {
            // Clearing InnerFilter drops any filter left on the shared table instance, and an
            // empty clause matches every record.
            TestResultsTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();

            return wc;

        }
        
        // Create Where clause for TestResultsOptionsListConnection1.
        public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
        {
            TestResultsTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();

            string strSearchText = (string)Context.Session["AppRelatvieVirtualPath"];

			return wc;
		}
		
        // This method is used by autocomplete functionality.
        public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList) 
		{
			// Matching ignores case. indexValue is -1 when the prefix does not occur.
			int indexValue = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
			bool bMatched = false;
			bool bAdded = false;

			// Default case (this is set as default in the UI text file).
			// When the search field is set to search beginning of string only, this generates a Sql query like where SearchField like '<strSearchText>%'.
			if(StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && indexValue != 0)
			{
				// The separator pattern and the prefix form one regular expression, so this finds
				// the prefix right after a separator inside the item.
				Regex regex = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
				if(regex.IsMatch(resultItem)) 
				{
					indexValue = regex.Match(resultItem).Index;
					bMatched = true;
				}

				// When the character at the match is not a space, the match is widened back over
				// the non-space characters before the separator.
				if(indexValue >= 0 && resultItem[indexValue].ToString() != " ")
				{
					regex = new Regex(@"\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
					if(regex.IsMatch(resultItem)) 
					{
						indexValue = regex.Match(resultItem).Index;
						bMatched = true;
					}
				}
			}

			string stringToDisplay = null;
			// OR this case (should not be set in UI text file but if raw data is accesible.)
			// When the Search field is set to search anywhere in string text, this generates the following Sql query: where SearchField like '%<strSearchText>%'.
			if(indexValue == 0 || bMatched || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
			{
				if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
				{
					Regex regex = new Regex(@"\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
					if(StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && regex.IsMatch(resultItem)) 
					{
						indexValue = regex.Match(resultItem).Index;
						bMatched = true;
					}

					// columnLength includes the added "...": a match at 0 keeps columnLength-3
					// characters, and any other match keeps columnLength-6. For example,
					// columnLength 20 with a 50-character item matched at 10 gives "..." + 14
					// characters + "...", 20 in all.
					if((resultItem.Length - indexValue) <= columnLength)
					{
						if(indexValue == 0)
							stringToDisplay = resultItem;
						else
							stringToDisplay = "..." + resultItem.Substring(indexValue, resultItem.Length - indexValue);
					}
					else
					{
						if(indexValue == 0)
							stringToDisplay = resultItem.Substring(indexValue, columnLength - 3) + "...";
						else
							stringToDisplay = "..." + resultItem.Substring(indexValue, columnLength - 6) + "...";
					}
				}
				else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
				{
					// A window of columnLength characters is centered on the match. For example,
					// columnLength 20 with a 60-character item matched at 30 gives "..." +
					// characters 20 to 39 + "...".
					int middleLength = (columnLength/2);
					if(resultItem.Length <= columnLength)
						stringToDisplay = resultItem;
					else if ((indexValue + prefixText.Length) == columnLength)
						stringToDisplay = resultItem.Substring(0, columnLength) + "...";
					else if ((resultItem.Length - indexValue) < (columnLength - middleLength))
						stringToDisplay = "..." + resultItem.Substring(resultItem.Length-columnLength, columnLength);
					else if (indexValue <= middleLength)
						stringToDisplay = resultItem.Substring(0, columnLength) + "...";
					else
						stringToDisplay = "..." + resultItem.Substring(indexValue - middleLength, columnLength) + "...";
				}
				else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
				{
					// Set the index value to the first occurrence of white space.
					Regex regex = new Regex(@"\s", RegexOptions.IgnoreCase);
					// The display ends at the first whitespace after the match start, or at the
					// item's end if there is none.
					if(regex.IsMatch(resultItem, indexValue+1))
						indexValue = regex.Match(resultItem, indexValue+1).Index;
					else
						indexValue = resultItem.Length;

					if(indexValue > resultItem.Length)
						indexValue = resultItem.Length;

					// If that end point fits, the text is shown from the start. Otherwise only the
					// last columnLength-3 characters before it are kept, or columnLength-6 when
					// "..." goes on both sides.
					if(indexValue <= columnLength)
					{
						if(indexValue == resultItem.Length)
							stringToDisplay = resultItem.Substring(0, indexValue);
						else
							stringToDisplay = resultItem.Substring(0, indexValue) + "...";
					}
					else
					{
						if(indexValue == resultItem.Length)
							stringToDisplay = "..." + resultItem.Substring(indexValue-(columnLength-3), (columnLength-3));
						else
							stringToDisplay = "..." + resultItem.Substring(indexValue-(columnLength-6), (columnLength-6)) + "...";
					}
				}
		
				// Make sure the String contains the search parameter if the that parameter was removed due back when the string was truncated.
				int strSearchIndex = stringToDisplay.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
				if(strSearchIndex < 0) strSearchIndex = 0;

				// Handle the case when there are new line characters. When inserted into the treeview control
				// these characters cause problems and the treeview will not display anything.
				Regex rgx = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase);
				// Text is cut at the first line break after the search text, and a trailing "..."
				// is kept if there was one.
				int startIndex = -1;
				if(rgx.IsMatch(stringToDisplay, strSearchIndex))
					startIndex = rgx.Match(stringToDisplay, strSearchIndex).Index;

				if(startIndex > -1)
				{
					if(stringToDisplay.EndsWith("..."))
						stringToDisplay = stringToDisplay.Substring(0, startIndex) + "...";
					else
						stringToDisplay = stringToDisplay.Substring(0, startIndex);
				}

				// These lines will take care of new line characters when they occur before the search string.
				rgx = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
				// A line break before the search text drops everything up to and including it, and
				// a leading "..." is kept if there was one.
				int prevIndex = -1;
				if(rgx.IsMatch(stringToDisplay, strSearchIndex))
					prevIndex = rgx.Match(stringToDisplay, strSearchIndex).Index;

				if(prevIndex > -1)
				{
					if(stringToDisplay.StartsWith("..."))
						stringToDisplay = "..." + stringToDisplay.Substring(prevIndex + rgx.Match(stringToDisplay, strSearchIndex).Length);
					else
						stringToDisplay = stringToDisplay.Substring(prevIndex + rgx.Match(stringToDisplay, strSearchIndex).Length);
				}

				// Don't add text that has already been added.
				if(stringToDisplay != null && !resultList.Contains(stringToDisplay))
				{
					// Duplicates are not added; the return value tells the caller whether this
					// item added an entry.
					resultList.Add(stringToDisplay);
					bAdded = true;
				}
			}

			return bAdded;
        }

        // To customize, override this method in TestResultsTableControl.

        protected virtual void GetPageSize()
        {
        }
        
        // This method loads a data set from session into the TestResultsRecord.DataSource
        protected virtual void AddNewRecords()
        {
            // The resulting order is: AddNewRecord blank records first, then unsaved new rows
            // still on screen, then the loaded records.
            ArrayList newRecordList = new ArrayList();

            // Loop though all the record controls and if the record control
            // does not have a unique record id set, then create a record 
            // and add to the DataSource.
			if(!this.ResetData)
			{
				// Unless a reload was requested, visible new rows are carried over with their
				// TestResult text so they survive the rebind.
				Repeater rep = (Repeater)FindControl("TestResultsTableControlRepeater");
				
				foreach(RepeaterItem repItem in rep.Items)
				{
					TestResultsTableControlRow recControl  = (TestResultsTableControlRow)repItem.FindControl("TestResultsTableControlRow");
					if (recControl.Visible && recControl.IsNewRecord)
					{
						// Create the new record and add to the DataSource
						TestResultsRecord rec = new TestResultsRecord();
						
						
		                if (recControl.TestResult.Text != "") {
		                  rec.Parse(recControl.TestResult.Text, BaseTestResultsTable.TestResult);
		                }

						newRecordList.Add(rec);
					}
				}
			}

            // Insert blank records in the list to simulate adding new records.
            for(int i=1; i<=this.AddNewRecord; i++)
            {
                newRecordList.Insert(0, new TestResultsRecord());
            }

            // The counter is reset so the same blank rows are not added again on the next load.
            this.AddNewRecord = 0;

            // Add any new record to the DataSource.
            if (newRecordList.Count > 0) {
                // Convert the DataSource to arraylist, add the elements of newRecordList end then convert back to array
                ArrayList finalList = new ArrayList(this.DataSource);
                // DataSource must already be set, and LoadData always assigns it before calling
                // here.
                finalList.InsertRange(0, newRecordList);
                this.DataSource = (TestResultsRecord[])finalList.ToArray(Type.GetType("velnelio.Business.TestResultsRecord"));
            }
        }

		// This method is called whenever a new record is deleted.
		// This method just records the RecordUniqueId of the record deleted.
        public void AddToDeletedRecordIds(TestResultsTableControlRow rec)
        {
            // New records are not even saved, do not need to be tracked for deletion.
            if (rec.IsNewRecord)
                return;
		    
            // Keys are stored as "[id1],[id2]". The brackets stop one key from matching inside a
            // longer one in InDeletedRecordIds.
            if (this.DeletedRecordIds != null && this.DeletedRecordIds.Length > 0)
                this.DeletedRecordIds += ",";

            this.DeletedRecordIds += "[" + rec.RecordUniqueId + "]";
        }
		    
		// Determines whether a record with particular recordUnqiueId is present in the deleted items collection.
        private bool InDeletedRecordIds(TestResultsTableControlRow rec)
        {
            // With no pending deletions, no row is hidden or deleted.
            if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0)
                return false;

            return (this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
        }

        private string _DeletedRecordIds;
        public string DeletedRecordIds
        {
            get
            {
                return this._DeletedRecordIds;
            }
            set
            {
                this._DeletedRecordIds = value;
            }
        }
		

        private void Control_PreRender(object sender, System.EventArgs e)
        {
            try
            {
                DbUtils.StartTransaction();

                // Same rule as the row: reload only when the page has no error and there is a
                // refresh or a change flag. Errors become an alert, and the transaction always
                // ends.
                if(!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
                {
                    this.LoadData();
                    this.DataBind();                     
                } 
            }
            catch(Exception ex)
            {
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }
        
        // To customize, override this method in TestResultsTableControl.
        protected override void SaveControlsToSession()
        {
            // Keys written here must match those read in Control_Init and removed in
            // ClearControlsFromSession.
            base.SaveControlsToSession();

            // Save current state of the table in the session.
        if (this.CurrentSortOrder != null)
            this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
        this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
        this.SaveToSession(this, "Page_Size", this.PageSize.ToString());

        this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);

		}
		
		protected void SaveControlsToSession_Ajax()
		{
							// Required for AJAX support
		Context.Session["AppRelatvieVirtualPath"] = this.Page.AppRelativeVirtualPath;
		}

        // To customize, override this method in TestResultsTableControl.
        protected override void ClearControlsFromSession()
        {
            base.ClearControlsFromSession();
		
            // Clear the table's state from session.
            this.RemoveFromSession(this, "Order_By");
            this.RemoveFromSession(this, "Page_Index");
            this.RemoveFromSession(this, "Page_Size");

            this.RemoveFromSession(this, "DeletedRecordIds");
        }

        // To customize, override this method in TestResultsTableControl.
        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
		
            // With no stored sort order, a default OrderBy is used, as in Control_Init.
            string orderByStr = (string)ViewState["TestResultsTableControl_OrderBy"];
            if(orderByStr != null && orderByStr.Length > 0)
                this.CurrentSortOrder = OrderBy.FromXmlString(orderByStr);
			else 
            	this.CurrentSortOrder = new OrderBy(true, true);

            // SaveViewState stores these as boxed ints, and the casts rely on that type.
            if(this.ViewState["Page_Index"] != null)
                this.PageIndex = (int)this.ViewState["Page_Index"];
            if(this.ViewState["Page_Size"] != null)
                this.PageSize = (int)this.ViewState["Page_Size"];

			// Null simply means there are no pending deletions.
			this.DeletedRecordIds = (string)this.ViewState["DeletedRecordIds"];
        }

        // To customize, override this method in TestResultsTableControl.
        protected override object SaveViewState()
        {
            if (this.CurrentSortOrder != null)
                this.ViewState["TestResultsTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
            this.ViewState["Page_Index"] = this.PageIndex;
            this.ViewState["Page_Size"] = this.PageSize;

	    	this.ViewState["DeletedRecordIds"] = this.DeletedRecordIds;

            return base.SaveViewState();
        }

        private int _PageSize;
        public int PageSize
        {
            get
            {
                return this._PageSize;
            }
            set
            {
                this._PageSize = value;
            }
        }

        private int _PageIndex;
        public int PageIndex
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

        private int _TotalRecords = 0;
        public int TotalRecords
        {
            get
            {
                return this._TotalRecords;
            }
            set
            {
                // With PageSize 0, TotalPages is left unchanged. For example, at 500 per page,
                // 1,000 records give 2 pages and 1,001 give 3.
                if(this.PageSize > 0)
                    this.TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(this.PageSize)));
                this._TotalRecords = value;
            }
        }

        private int _TotalPages;
        public int TotalPages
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

        private bool _DisplayLastPage;
        public bool DisplayLastPage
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

        private bool _DataChanged = false;
        public bool DataChanged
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

        private bool _ResetData = false;
        public bool ResetData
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
        /// Number of blank rows that AddNewRecords puts first on the next load; it is reset to 0
        /// there.
        /// </summary>
        private int _AddNewRecord = 0;
        public int AddNewRecord
        {
            get
            {
                return this._AddNewRecord;
            }
            set
            {
                this._AddNewRecord = value;
            }
        }
        
        private OrderBy _CurrentSortOrder = null;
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

        private TestResultsRecord[] _DataSource = null;
        //  This is a strongly typed DataSource. 
        public new TestResultsRecord[] DataSource
        {
            get
            {
                return (TestResultsRecord[])this._DataSource;
            }
            set
            {
                this._DataSource = value;
            }
        }

		public System.Web.UI.WebControls.Literal TestResultsTitle {
			get {
				return (System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "TestResultsTitle"));
			}
		}

		public System.Web.UI.WebControls.Label TestResultsTotalItems {
			get {
				return (System.Web.UI.WebControls.Label)(MiscUtils.FindControlRecursively(this, "TestResultsTotalItems"));
			}
		}

		public System.Web.UI.WebControls.Literal TestResultLabel1 {
			get {
				return (System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "TestResultLabel1"));
			}
		}

		// To customize, override this method in TestResultsTableControl
		public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
		{
			// URLs without parameters for this table are returned unchanged.
			bool alteredRedirectUrl = this.AreAnyUrlParametersForMe(url, arg);
			if(alteredRedirectUrl) 
			{
				TestResultsTableControlRow recCtl = this.GetSelectedRecordControl();
				// With no selected row, a URL holding "{" placeholders cannot be filled and
				// throws; otherwise rec stays null.
				if (recCtl == null && url.IndexOf("{") >= 0)
					// Localization.
					throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "velnelio"));

				Business.TestResultsRecord rec = null;
				if (recCtl != null)
					rec = recCtl.GetRecord();

				return this.ModifyRedirectUrl(url, arg, rec, bEncrypt);
			}
			return url;
		}

        // Based on the current values in the control, creates a where clause that would determine the Selected Row.
		public TestResultsTableControlRow GetSelectedRecordControl()
		{
			// For multi select, return null
			return null;
		}

        // Based on the current values in the control, creates a where clause that would determine
        // the list of Selected Row(s).
        public TestResultsTableControlRow[] GetSelectedRecordControls()
		{
			ArrayList selectedList = new ArrayList(0);
			return (TestResultsTableControlRow[])selectedList.ToArray(Type.GetType("velnelio.UI.Controls.TestResultsWebReport.TestResultsTableControlRow"));
		}

        // Delete the records selected by the end use using the check box selection.
        public virtual void DeleteSelectedRecords(bool deferDeletion)
        {
            TestResultsTableControlRow[] recList = this.GetSelectedRecordControls();
            if(recList.Length == 0) 
				// Localization.
					throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "velnelio"));

            foreach(TestResultsTableControlRow recCtl in recList)
            {
				// Deferred deletion hides the row and queues its key for SaveData. New rows are
				// only hidden, since they were never stored.
				if (deferDeletion) {
					// This functionality is turned on by setting the deferDeletion flag to true on the table.
					// In this case, row gets hidden from view, but is not actually deleted from the database.
					// This will only occur after the record is committed to the database with "CommitAll" button
					if (!recCtl.IsNewRecord)
						this.AddToDeletedRecordIds(recCtl);
					recCtl.Visible = false;
				} else {
					// This logic immediately deletes the record from the database.
                	recCtl.Delete();
                	// Immediate deletion makes PreRender reload the page of records.
                	this.DataChanged = true;
                	this.ResetData = true;
				}
            }
        }

        // Get the rows in the GridView control.
        public TestResultsTableControlRow[] GetRecordControls()
        {
            ArrayList recList = new ArrayList();
            Repeater rep = (Repeater)FindControl("TestResultsTableControlRepeater");

            // Row controls come back in repeater order, which is the same order as DataSource.
            foreach (RepeaterItem repItem in rep.Items)
            {
                TestResultsTableControlRow recControl  = (TestResultsTableControlRow)repItem.FindControl("TestResultsTableControlRow");
                recList.Add(recControl);
            }

            return (TestResultsTableControlRow[])recList.ToArray(Type.GetType("velnelio.UI.Controls.TestResultsWebReport.TestResultsTableControlRow"));
        }

				
				/// <summary>
				/// Hides the base Page with a typed one. The cast throws if the hosting page does
				/// not derive from BaseApplicationPage.
				/// </summary>
				public new BaseApplicationPage Page {
						get {
							return ((BaseApplicationPage)base.Page);
						}
					}
				
			}
		
#endregion  //Class TestResultsTableControl

}
