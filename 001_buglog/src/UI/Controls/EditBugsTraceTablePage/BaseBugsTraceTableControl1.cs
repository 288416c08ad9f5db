/*
 * Runs an editable, paged, sortable and filterable grid of BugsTrace records on an ASP.NET page.
 * Control_Init wires the pager, sort-header, button and filter events, and restores sort order,
 * page size and page index from session. The click handlers mostly just change state such as
 * PageIndex, CurrentSortOrder, AddNewRecord, DataChanged or ResetData. Control_PreRender then
 * reloads, but only when the page has no error and a refresh or one of those flags asks for it:
 * LoadData fills DataSource from BugsTraceTable, and DataBind pushes it into the repeater rows,
 * filters and pager. Deleted rows are held in DeletedRecordIds until SaveData runs inside the save
 * button's transaction.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text.RegularExpressions;
using BaseClasses;
using BaseClasses.Web.UI.WebControls;
using BaseClasses.Data;
using BaseClasses.Utils;

using buglog.Business;
using buglog.Data;

namespace buglog.UI.Controls.EditBugsTraceTablePage
{
#region BaseBugsTraceTableControl1

/// <summary>
/// Base table control whose virtual members name BugsTraceTableControl1 as the place to override
/// them. Every row it handles is cast to BugsTraceTableControl1Row, found by id inside the
/// BugsTraceTableControl1Repeater items. State that lasts across postbacks (sort, page index, page
/// size, pending deletions) goes through view state. The flags DataChanged, ResetData,
/// DisplayLastPage and AddNewRecord last for a single request.
/// </summary>
public class BaseBugsTraceTableControl1 : BaseApplicationTableControl
{
        /// <summary>
        /// Subscribes the lifecycle handlers, so on each request Control_Init runs first, then
        /// Control_Load, then Control_PreRender, where the data is actually loaded and bound.
        /// </summary>
        public BaseBugsTraceTableControl1()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }

        // To customize, override this method in BugsTraceTableControl1.
        protected virtual void Control_Init(object sender, EventArgs e)
        {
            // Setup the pagination events.
            this.BugsTracePagination1.FirstPage.Click += new ImageClickEventHandler(BugsTracePagination1_FirstPage_Click);
            this.BugsTracePagination1.LastPage.Click += new ImageClickEventHandler(BugsTracePagination1_LastPage_Click);
            this.BugsTracePagination1.NextPage.Click += new ImageClickEventHandler(BugsTracePagination1_NextPage_Click);
            // The page-size button raises a plain Click, so it takes an EventHandler; the other
            // pager buttons are image buttons and use ImageClickEventHandler.
            this.BugsTracePagination1.PageSizeButton.Click += new EventHandler(BugsTracePagination1_PageSizeButton_Click);
            this.BugsTracePagination1.PreviousPage.Click += new ImageClickEventHandler(BugsTracePagination1_PreviousPage_Click);

            // Setup the sorting events.
            this.AssignedToLabel2.Click += new EventHandler(AssignedToLabel2_Click);
            // Each sortable column header is a LinkButton. Its handler either flips the direction
            // of that column in CurrentSortOrder or replaces the whole sort with that column
            // ascending. See AssignedToLabel2_Click.
            this.BugDescriptionLabel1.Click += new EventHandler(BugDescriptionLabel1_Click);
            this.DataLabel1.Click += new EventHandler(DataLabel1_Click);
            this.EnviromentLabel1.Click += new EventHandler(EnviromentLabel1_Click);
            this.FixedByLabel2.Click += new EventHandler(FixedByLabel2_Click);
            this.NoteLabel1.Click += new EventHandler(NoteLabel1_Click);
            this.PriorityLabel1.Click += new EventHandler(PriorityLabel1_Click);
            this.StatusLabel1.Click += new EventHandler(StatusLabel1_Click);
            this.StepsToReproduceLabel1.Click += new EventHandler(StepsToReproduceLabel1_Click);
            this.UserIDLabel1.Click += new EventHandler(UserIDLabel1_Click);

            // Setup the button events.
            this.BugsTraceAddButton1.Click += new ImageClickEventHandler(BugsTraceAddButton1_Click);
            this.BugsTraceDeleteButton1.Click += new ImageClickEventHandler(BugsTraceDeleteButton1_Click);
            this.BugsTraceEditButton1.Click += new ImageClickEventHandler(BugsTraceEditButton1_Click);
            this.BugsTraceRefreshButton1.Click += new ImageClickEventHandler(BugsTraceRefreshButton1_Click);
            this.BugsTraceResetButton1.Click += new ImageClickEventHandler(BugsTraceResetButton1_Click);
                        this.BugsTraceSaveButton1.Click += new ImageClickEventHandler(BugsTraceSaveButton1_Click);
              
              // Passes the save button and its enclosing BugsTraceTableControl1UpdatePanel, both
              // found by searching the control tree, to Page.RegisterPostBackTrigger.
              Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "BugsTraceSaveButton1"), MiscUtils.GetParentControlObject(this, "BugsTraceTableControl1UpdatePanel"));
              

            // Setup the filter buttons.
            this.AssignedToFilter1.SelectedIndexChanged += new EventHandler(AssignedToFilter1_SelectedIndexChanged);
            this.FixedByFilter1.SelectedIndexChanged += new EventHandler(FixedByFilter1_SelectedIndexChanged);
            // On the first request only, a filter value left in session is added to the list as an
            // item before it is selected. Assigning a SelectedValue that is not among the items
            // fails, so adding it first lets the value be restored even if that user is gone from
            // the Users table. DataBind rebuilds the list later anyway.
            if (!this.Page.IsPostBack && this.InSession(this.AssignedToFilter1))
            {
                // fix the problem when the item in the drop down for specific session is removed from the underlying table
                this.AssignedToFilter1.Items.Add(new ListItem(this.GetFromSession(this.AssignedToFilter1), this.GetFromSession(this.AssignedToFilter1)));
                this.AssignedToFilter1.SelectedValue = this.GetFromSession(this.AssignedToFilter1);
            }
            // Same session restore as above, for the FixedBy filter.
            if (!this.Page.IsPostBack && this.InSession(this.FixedByFilter1))
            {
                // fix the problem when the item in the drop down for specific session is removed from the underlying table
                this.FixedByFilter1.Items.Add(new ListItem(this.GetFromSession(this.FixedByFilter1), this.GetFromSession(this.FixedByFilter1)));
                this.FixedByFilter1.SelectedValue = this.GetFromSession(this.FixedByFilter1);
            }
            // Setup the pagination settings.
            
            if (this.InSession(this, "Order_By"))
                this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
            else
                this.CurrentSortOrder = new OrderBy(true, true);
            // Session holds these values as strings. A missing page size defaults to 10 and a
            // missing index to 0. Convert.ToInt32 throws a FormatException on non-numeric text. On
            // a postback, LoadViewState runs after Init and replaces these values with the ones
            // kept in view state.
            this.PageSize = Convert.ToInt32(this.GetFromSession(this, "Page_Size", "10"));
            this.PageIndex = Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));
            // Clear the values saved in session for this control.
            this.ClearControlsFromSession();
        }

        // Read data from database.
        // To customize, override this method in BugsTraceTableControl1.
        protected virtual void Control_Load(object sender, EventArgs e)
        {
            // Show confirmation message on Click
            this.SaveControlsToSession_Ajax();
            // Before this, SaveControlsToSession_Ajax stores the current filter selections under
            // the _Ajax keys and the page path, which the four-argument CreateWhereClause reads.
            // The delete button gets a browser confirm with the localized DeleteConfirm text. If
            // the user declines, onClick returns false, the postback does not happen, and
            // BugsTraceDeleteButton1_Click never runs.
            this.BugsTraceDeleteButton1.Attributes.Add("onClick", "return (confirm('" +  Page.GetResourceValue("DeleteConfirm", "buglog") + "'));");
        }

        /// <summary>
        /// Fills DataSource for the current page and then lets AddNewRecords put new rows ahead of
        /// it. Only Control_PreRender calls this, and only when a refresh, DataChanged or ResetData
        /// asks for a reload. The data comes from one of three places: an empty array when the
        /// where clause says not to query, the rows rebuilt from posted values while a new row is
        /// being added, or one page read from BugsTraceTable with the current sort.
        /// </summary>
        public virtual void LoadData()
        {
          
            try
            {
                WhereClause wc = this.CreateWhereClause();

                // A null clause falls through to the normal query. Only a non-null clause with
                // RunQuery false takes this short path, which skips the record count, so
                // TotalRecords and TotalPages keep their earlier values.
                if (wc != null && !wc.RunQuery)
                {
                    // Initialize an empty array of records
                    ArrayList alist = new ArrayList(0);
                    // A zero-length typed array, not null. DataBind returns early on a null
                    // DataSource, so an empty array still lets the pager and the filters bind.
                    this.DataSource = (BugsTraceRecord[])(alist.ToArray(Type.GetType("buglog.Business.BugsTraceRecord")));

                    // Add new records.
                    this.AddNewRecords();

                    return;
                }

                OrderBy orderBy = this.CreateOrderBy();

                this.GetPageSize();
                // Setting TotalRecords also recomputes TotalPages from PageSize in its setter, so
                // the clamping below sees the new page count. Example: 23 records with PageSize 10
                // gives ceiling(2.3) = 3 pages.
                this.TotalRecords = BugsTraceTable.GetRecordCount(wc);
                // Clamps PageIndex into range. With no pages or a negative index it becomes 0. A
                // Last click (DisplayLastPage) or an index past the end becomes TotalPages - 1.
                // Example: PageIndex 5 with 3 pages becomes 2; with 0 records it becomes 0.
                if (this.TotalPages <= 0 || this.PageIndex < 0)
                {
                    this.PageIndex = 0;
                }
                else if (this.DisplayLastPage || this.PageIndex >= this.TotalPages)
                {
                    this.PageIndex = this.TotalPages - 1;
                }

                if (this.TotalRecords <= 0)
                {
                    // Initialize an empty array of records
                    ArrayList alist = new ArrayList(0);
                    this.DataSource = (BugsTraceRecord[])(alist.ToArray(Type.GetType("buglog.Business.BugsTraceRecord")));
                }
                else if (this.AddNewRecord > 0)
                {
                    // Get the records from the posted data
                    ArrayList postdata = new ArrayList(0);
                    // While Add is pending, the existing rows are rebuilt from the posted form
                    // values instead of being reread from the database, so edits the user has not
                    // saved stay on screen. Rows already marked new are skipped here because
                    // AddNewRecords collects them itself.
                    foreach (BugsTraceTableControl1Row rc in this.GetRecordControls())
                    {
                        if (!rc.IsNewRecord)
                        {
                            // The row's record is set as its DataSource before GetUIData is
                            // called, so GetUIData works on that record, and the record is then
                            // added to the posted list.
                            rc.DataSource = rc.GetRecord();
                            rc.GetUIData();
                            postdata.Add(rc.DataSource);
                        }
                    }
                    this.DataSource = (BugsTraceRecord[])(postdata.ToArray(Type.GetType("buglog.Business.BugsTraceRecord")));
                }
                else
                {
                    // Get the records from the database
                    this.DataSource = BugsTraceTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
                }

                // Add new records.
                this.AddNewRecords();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // Populate the UI controls using the DataSource.
        // To customize, override this method in BugsTraceTableControl1.
        public override void DataBind()
        {
            // base.DataBind runs first. If LoadData has not filled DataSource in this request, the
            // method stops, and the pager, filters and repeater keep what view state restored.
            base.DataBind();
            if (this.DataSource == null)
            {
                return;
            }

            // Setup the pre-fetch relationships.
            this.PreFetchForeignKeyValues();

            this.BindPaginationControls();

            // Populate the filters.
                              this.PopulateAssignedToFilter1(MiscUtils.GetSelectedValue(AssignedToFilter1, GetFromSession(AssignedToFilter1)), 500);
                              // Both filter lists are rebuilt from at most 500 Users rows. The
                              // value to keep selected comes from MiscUtils.GetSelectedValue,
                              // which is given the dropdown and the session value.
                              this.PopulateFixedByFilter1(MiscUtils.GetSelectedValue(FixedByFilter1, GetFromSession(FixedByFilter1)), 500);
             // Populate the repeater control.
            Repeater repeater = (Repeater)this.FindControl("BugsTraceTableControl1Repeater");

            // Bind the repeater with the list of records to expand the UI.
            repeater.DataSource = this.DataSource;
            // Binding the repeater creates one item per record. The loop below then binds each row
            // control to the record at the same position, which relies on repeater items staying
            // in DataSource order.
            repeater.DataBind();

            int index = 0;
            foreach (RepeaterItem repItem in repeater.Items)
            {
                // Loop through all rows in the table, set its DataSource and call DataBind().
                BugsTraceTableControl1Row recControl = (BugsTraceTableControl1Row)repItem.FindControl("BugsTraceTableControl1Row");

                recControl.DataSource = this.DataSource[index];
                recControl.DataBind();
                // Rows whose id is in DeletedRecordIds stay hidden after each rebind, so a
                // deletion that has not been saved yet stays invisible across reloads until Save
                // runs.
                recControl.Visible = !this.InDeletedRecordIds(recControl);
                index++;
            }
        }

        //  To customize, override this method in BugsTraceTableControl1.
        public void PreFetchForeignKeyValues()
        {
            if (this.DataSource == null) { return; }
            // Passes the loaded records to Page.PregetDfkaRecords once for each of the AssignedTo,
            // FixedBy and UserId0 columns, before the rows bind.
            this.Page.PregetDfkaRecords(BugsTraceTable.AssignedTo, this.DataSource);
            this.Page.PregetDfkaRecords(BugsTraceTable.FixedBy, this.DataSource);
            this.Page.PregetDfkaRecords(BugsTraceTable.UserId0, this.DataSource);
        }


        // Populate the pagination controls.
        // To customize, override this method in BugsTraceTableControl1.
        protected virtual void BindPaginationControls()
        {
            // Populate the first/previous buttons.
			this.BugsTracePagination1.FirstPage.Enabled = (this.PageIndex != 0 );
			// First and Previous are disabled on page index 0. Next and Last are disabled on index
			// TotalPages - 1.
			this.BugsTracePagination1.PreviousPage.Enabled = (this.PageIndex != 0 );
            // Populate the last/next buttons.
			this.BugsTracePagination1.NextPage.Enabled = (this.PageIndex != this.TotalPages - 1 );
            this.BugsTracePagination1.LastPage.Enabled = (this.PageIndex != this.TotalPages - 1 );
			
            // With zero pages, TotalPages - 1 is -1, which PageIndex 0 never equals, so the tests
            // above would leave Next and Last enabled. These two checks disable them explicitly.
            if (this.TotalPages == 0) {
				this.BugsTracePagination1.LastPage.Enabled = false;
			}
            if (this.TotalPages == 0) {
				this.BugsTracePagination1.NextPage.Enabled = false;
			}
            // Populate the page index textbox.
            if (this.TotalPages > 0)
            {
                // The page box is one-based, so PageIndex 2 shows "3". With no pages it shows "0".
                // BugsTracePagination1_PageSizeButton_Click subtracts 1 when it reads this box
                // back.
                this.BugsTracePagination1.CurrentPage.Text =(this.PageIndex + 1).ToString();
            }
            else
            {
                this.BugsTracePagination1.CurrentPage.Text = "0";
            }

            // Populate the page size textbox.
            this.BugsTracePagination1.PageSize.Text = this.PageSize.ToString();

            // Populate the count labels.
            this.BugsTraceTotalItems1.Text = this.TotalRecords.ToString();
            // The record count is shown both in the table header label and in the pager, next to
            // the page count.
            this.BugsTracePagination1.TotalItems.Text = this.TotalRecords.ToString();
            this.BugsTracePagination1.TotalPages.Text = this.TotalPages.ToString();
        }

        // Saves the data to the database.
        // To customize, override this method in BugsTraceTableControl1.
        public virtual void SaveData()
        {
            // Walks every row in repeater order inside the caller's transaction. Rows queued in
            // DeletedRecordIds are deleted even though they are hidden. Other rows are saved only
            // if visible, so rows hidden as new and never queued are dropped. Afterwards
            // DataChanged and ResetData force PreRender to reload, and ResetData also stops
            // AddNewRecords from carrying the new rows forward.
            foreach (BugsTraceTableControl1Row recControl in this.GetRecordControls())
            {
                // Save record to database but do not commit. 
                // Auto generated ids are available after saving for use by child (dependent) records.
                if (this.InDeletedRecordIds(recControl))
                {
                    recControl.Delete();
                }
                else
                {
                    if (recControl.Visible) { recControl.SaveData(); }
                }
              

            }
            
            
            
            			this.DataChanged = true;
						this.ResetData = true;
        }

        // To customize, override this method in BugsTraceTableControl1.
        public virtual OrderBy CreateOrderBy()
        {
            // Returns the CurrentSortOrder object itself, so a caller that changes it changes the
            // control's sort state too.
            return CurrentSortOrder;
        }

        // To customize, override this method in BugsTraceTableControl1.
        public virtual WhereClause CreateWhereClause()
        {
            // Clears BugsTraceTable.Instance.InnerFilter, then ANDs an equality test on AssignedTo
            // and one on FixedBy, each added only when MiscUtils.IsValueSelected reports a
            // selection in that dropdown. With neither selected the clause has no conditions.
            BugsTraceTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();
            // Create the filter for AssignedToFilter1.
            if (MiscUtils.IsValueSelected(AssignedToFilter1))
            {
              // Create instance of WhereClause class.
              
              wc.iAND(BugsTraceTable.AssignedTo, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(AssignedToFilter1, GetFromSession(AssignedToFilter1)), false, false);
            }

            // Create the filter for FixedByFilter1.
            if (MiscUtils.IsValueSelected(FixedByFilter1))
            {
              // Create instance of WhereClause class.
              
              wc.iAND(BugsTraceTable.FixedBy, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(FixedByFilter1, GetFromSession(FixedByFilter1)), false, false);
            }
            return wc;
        }

        /// <summary>
        /// Adds the same two equality tests as the overload above. The values come from session
        /// instead of the dropdowns, under a key made of the session id, the path stored in
        /// session["AppRelatvieVirtualPath"], and the filter name with "_Ajax". So it depends on
        /// SaveControlsToSession_Ajax having run on an earlier load in this session.
        /// </summary>
        public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl , string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
        {
            BugsTraceTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();
            string conn_obj = (string)System.Web.HttpContext.Current.Session["AppRelatvieVirtualPath"];
                        string strWhereClauseAssignedToFilter1 = (string)System.Web.HttpContext.Current.Session[System.Web.HttpContext.Current.Session.SessionID + conn_obj + "AssignedToFilter1_Ajax"];
      if (MiscUtils.IsValueSelected(strWhereClauseAssignedToFilter1)) {
          
                      
                wc.iAND(BugsTraceTable.AssignedTo, BaseFilter.ComparisonOperator.EqualsTo, strWhereClauseAssignedToFilter1, false, false);
            }
            string strWhereClauseFixedByFilter1 = (string)System.Web.HttpContext.Current.Session[System.Web.HttpContext.Current.Session.SessionID + conn_obj + "FixedByFilter1_Ajax"];
      if (MiscUtils.IsValueSelected(strWhereClauseFixedByFilter1)) {
          
                      
                wc.iAND(BugsTraceTable.FixedBy, BaseFilter.ComparisonOperator.EqualsTo, strWhereClauseFixedByFilter1, false, false);
            }
            
      return wc;
        }
                                     
        // Get the filter's list items with partal string
                // To customize, override this method in BugsTraceTableControl1.
        public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText , string autoTypeAheadSearch , string AutoTypeAheadWordSeparators, System.Collections.ArrayList resultList)
        {
          // Decides whether resultItem matches prefixText under the search mode in
          // autoTypeAheadSearch, shapes a display string of about columnLength characters with
          // "..." where text was cut, trims it to the line that holds the match, and adds it to
          // resultList. Mode names are compared after invariant lower-casing. Returns true only
          // when a new entry was added. Here foundIndex is the plain case-insensitive position of
          // the prefix, or -1.
          int foundIndex = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
          string resultText = null;
          bool bRegExFound = false;
          bool suggestionAdded = false;
          
          if(StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring"))
          {
            // In wordsstartingwithsearchstring mode, a match that is not at position 0 counts only
            // when the prefix follows a separator matched by AutoTypeAheadWordSeparators. That
            // argument is placed into the pattern as raw regex text; only the prefix is escaped.
            if(foundIndex != 0)
            {
              Regex reg = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                
              if (reg.IsMatch(resultItem)) 
              {
                foundIndex = reg.Match(resultItem).Index;
                bRegExFound = true;
              }
              // If the position is not on a space, the pattern is widened with \S* so that
              // foundIndex moves back to the start of the non-space run before the separator.
              // Example: separators "[-]" and prefix "bar" in "foo-bar" first match at 3 ('-');
              // then \S*[-]bar matches from 0, so foundIndex becomes 0.
              if (foundIndex >= 0 && resultItem[foundIndex] != (char)32)
              {
                Regex reg1 = new Regex(@"\S*" + AutoTypeAheadWordSeparators +  Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                if (reg1.IsMatch(resultItem)) 
                {
                  foundIndex = reg1.Match(resultItem).Index;
                  bRegExFound = true;
                }
              }
              
            }
          }
          
          // The formatting below runs for a match at position 0, a separator match found above, or
          // any item in anywhereinstring mode. Otherwise nothing is added and false is returned.
          if( foundIndex == 0 || bRegExFound ||StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") )
          {
            // atbeginningofmatchedstring shows the text from the match onward. In anywhereinstring
            // mode, foundIndex is first moved back to the start of the word that holds the prefix.
            // If the rest fits in columnLength it is shown in full, with a leading "..." when the
            // front was cut. Example: columnLength 10, "hello world", match at 6: 5 characters
            // remain, giving "...world".
            if((StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring")))
            {
              Regex rs1 = new Regex(@"\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
              if( StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && rs1.IsMatch(resultItem) ) 
              {
                foundIndex = rs1.Match(resultItem).Index;
                bRegExFound = true;
              }
              if(resultItem.Length - foundIndex <= columnLength)
              {
                if(foundIndex == 0)
                {
                  resultText = resultItem;
                }
                else
                {
                  resultText = "..." + resultItem.Substring(foundIndex , (resultItem.Length - foundIndex));
                }
              }
              else
              {
                if(foundIndex == 0)
                {
                  // Cutting to columnLength - 3 (one "..." ) or columnLength - 6 (two) keeps the
                  // display at columnLength characters. Example: columnLength 10 on
                  // "abcdefghijklmnop" with a match at 0 gives "abcdefg...".
                  resultText = resultItem.Substring(foundIndex , columnLength - 3) + "...";
                }
                else
                {
                  resultText = "..." + resultItem.Substring(foundIndex , columnLength - 6) + "...";
                }
              }
            }
            else if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
            {
              // inmiddleofmatchedstring shows a columnLength-wide window and tries to keep the
              // match near its middle, using half the width (displayLength) as the offset.
              // Example: columnLength 10, a 30-character item, a 3-character match at 15: the
              // match is neither near the end nor within 5 of the start, so the window is
              // characters 10 to 19 with "..." on both sides.
              int displayLength = columnLength/2;
              
              if(resultItem.Length <= columnLength)
              {
                resultText = resultItem;
              }
              else if(foundIndex + prefixText.Length == columnLength)
              {
                resultText = resultItem.Substring( 0 , columnLength) + "...";
              }
              else if( (resultItem.Length - foundIndex) < (columnLength - displayLength))
              {
                // When the match lies in the last columnLength - displayLength characters, the
                // window is simply the final columnLength characters, with "..." only in front.
                resultText = "..." + resultItem.Substring( resultItem.Length - columnLength , columnLength);
              }
              else if(foundIndex <= displayLength)
              {
                resultText = resultItem.Substring( 0 , columnLength) + "...";
              }
              else
              {
                resultText = "..." + resultItem.Substring( foundIndex - displayLength, columnLength) + "...";
              }
            }
            else if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
            {
              // atendofmatchedstring moves foundIndex to the first whitespace after the match
              // start (the end of the matched word), or to the end of the item if there is none.
              // The display then ends at that point. Example: columnLength 20, "alpha betagamma
              // delta", match at 6: the space at 15 is within 20, so the result is "alpha
              // betagamma...".
              Regex rs = new Regex(@"\s", RegexOptions.IgnoreCase);
              if( rs.IsMatch(resultItem, foundIndex + 1) )
              {
                foundIndex = rs.Match(resultItem, foundIndex + 1).Index;
              }
              else
              {
                foundIndex = resultItem.Length;
              }
              if(foundIndex > resultItem.Length)
              {
                foundIndex = resultItem.Length;
              }
              
              if(foundIndex <= columnLength)
              {
                if(foundIndex == resultItem.Length)
                {
                  resultText = resultItem.Substring(0, foundIndex);
                }
                else
                {
                  resultText = resultItem.Substring(0 , foundIndex) + "...";
                }
              }
              else
              {
                if(foundIndex == resultItem.Length)
                {
                  // When the end of the word lies beyond columnLength, only the last columnLength
                  // - 3 (or - 6, with dots on both sides) characters before it are shown, with
                  // "..." in front.
                  resultText = "..." + resultItem.Substring(foundIndex -(columnLength - 3) , columnLength - 3);
                }
                else
                {
                  resultText = "..." + resultItem.Substring( foundIndex- (columnLength - 6) , columnLength - 6) + "...";
                }
              }
            }
                        
            // Cuts the shaped text down to the single line that holds the match. If the prefix is
            // no longer found in the shaped text, for example because it was cut off, position 0
            // is used. The first line break at or after that position ends the text, and a
            // trailing "..." is kept if there was one.
            int indexOfFoundString = resultText.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
            if (indexOfFoundString < 0) indexOfFoundString = 0;
            Regex r = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase);
            int indexNextLine = -1;
            if (r.IsMatch(resultText, indexOfFoundString)) 
            {
              indexNextLine = r.Match(resultText, indexOfFoundString).Index;
            }
            if(indexNextLine > -1)
            {
              if(resultText.EndsWith("..."))
              {
                resultText = resultText.Substring(0 , indexNextLine) + "...";
              }
              else
              {
                resultText = resultText.Substring(0 , indexNextLine);
              }
            }
            
            // RightToLeft makes Match search backward from indexOfFoundString, so it finds the
            // nearest line break before the match. The break's length (1 for \n, 2 for \r\n) is
            // skipped so the text starts just after it, and a leading "..." is kept if there was
            // one.
            Regex r1 = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
            int indexPreviousLine = -1;

            if (r1.IsMatch(resultText, indexOfFoundString)) 
            {
              indexPreviousLine = r1.Match(resultText, indexOfFoundString).Index;
            }
            if(indexPreviousLine > -1)
            {
              if(resultText.StartsWith("..."))
              {
                resultText = "..." + resultText.Substring(indexPreviousLine + r1.Match(resultText, indexOfFoundString).Length); 
              }
              else
              {
                resultText = resultText.Substring(indexPreviousLine + r1.Match(resultText, indexOfFoundString).Length); 
              }
            }
            
            // ArrayList.Contains compares strings by value. Two items that shape to the same text
            // give one suggestion, and the call for the second one returns false.
            if(resultText != null && !resultList.Contains(resultText))
            {
              resultList.Add(resultText);
              suggestionAdded = true;
            }
          }
          
          return suggestionAdded;
        }
            
        protected virtual void GetPageSize()
        {
            if (this.BugsTracePagination1.PageSize.Text.Length > 0)
            {
            }
        }

        /// <summary>
        /// Unless ResetData is set, every visible row still marked new gets a fresh BugsTraceRecord
        /// built from its inputs, so rows typed in but not saved survive a reload. Only non-empty
        /// text boxes and dropdowns with a selection are parsed into the record. Hidden new rows,
        /// such as those removed by a deferred delete, are skipped and vanish.
        /// </summary>
        protected virtual void AddNewRecords()
        {
            ArrayList newRecordList = new ArrayList();
            
            // Loop though the controls, find the new record rows and call SaveData() on each one. 
            if (!this.ResetData)
            {
                // Loop through the rows in the Repeater.
                Repeater rep = (Repeater)this.FindControl("BugsTraceTableControl1Repeater");
                
                foreach (RepeaterItem repItem in rep.Items)
                {
                    BugsTraceTableControl1Row recControl = (BugsTraceTableControl1Row)repItem.FindControl("BugsTraceTableControl1Row");

                    if (recControl.Visible && recControl.IsNewRecord)
                    {
                        BugsTraceRecord rec = new BugsTraceRecord();
                        
                        
                        						if (MiscUtils.IsValueSelected(recControl.AssignedTo1)) {
							rec.Parse(recControl.AssignedTo1.SelectedItem.Value, BugsTraceTable.AssignedTo);
						}
						if (recControl.BugDescription1.Text != "") {
							rec.Parse(recControl.BugDescription1.Text, BugsTraceTable.BugDescription);
						}
						if (recControl.Data2.Text != "") {
							rec.Parse(recControl.Data2.Text, BugsTraceTable.Data0);
						}
						if (recControl.Enviroment1.Text != "") {
							rec.Parse(recControl.Enviroment1.Text, BugsTraceTable.Enviroment);
						}
						if (MiscUtils.IsValueSelected(recControl.FixedBy1)) {
							rec.Parse(recControl.FixedBy1.SelectedItem.Value, BugsTraceTable.FixedBy);
						}
						if (recControl.Note1.Text != "") {
							rec.Parse(recControl.Note1.Text, BugsTraceTable.Note);
						}
						if (MiscUtils.IsValueSelected(recControl.Priority1)) {
							rec.Parse(recControl.Priority1.SelectedItem.Value, BugsTraceTable.Priority);
						}
						if (MiscUtils.IsValueSelected(recControl.Status1)) {
							rec.Parse(recControl.Status1.SelectedItem.Value, BugsTraceTable.Status);
						}
						if (recControl.StepsToReproduce1.Text != "") {
							rec.Parse(recControl.StepsToReproduce1.Text, BugsTraceTable.StepsToReproduce);
						}
						if (MiscUtils.IsValueSelected(recControl.UserId2)) {
							rec.Parse(recControl.UserId2.SelectedItem.Value, BugsTraceTable.UserId0);
						}
						
						
						newRecordList.Add(rec);
					}
				}
            }
            
            // Add any new record to the list.
            for (int count = 1; count <= this.AddNewRecord; count++)
            {
                // Each pending blank record is inserted at index 0, ahead of the rebuilt new rows.
                // For example, with AddNewRecord 1 and two rows in progress, the blank row ends up
                // on top.
                newRecordList.Insert(0, new BugsTraceRecord());
            }
            // The counter is cleared so that one Add click adds one blank row, and later reloads
            // in this request add no more.
            this.AddNewRecord = 0;
            
              
            // Finally , add any new records to the DataSource.
            if ( newRecordList.Count > 0 )
            {
                // Every path through LoadData sets DataSource before calling this method. The
                // loaded page is copied into a list, and the new records are inserted in front of
                // it.
                ArrayList finalList = new ArrayList(this.DataSource);
                finalList.InsertRange(0, newRecordList);

                this.DataSource = (BugsTraceRecord[])(finalList.ToArray(Type.GetType("buglog.Business.BugsTraceRecord")));
            }
        }

        /// <summary>
        /// Appends the row's RecordUniqueId in square brackets, separated by commas. Example:
        /// deleting rows with ids 5 and then 9 gives "[5],[9]". Rows flagged IsNewRecord are not
        /// recorded.
        /// </summary>
        public void AddToDeletedRecordIds(BugsTraceTableControl1Row rec)
        {
            if (rec.IsNewRecord)
            {
                return;
            }

            if (this.DeletedRecordIds != null && this.DeletedRecordIds.Length > 0)
            {
                this.DeletedRecordIds += ",";
            }

            this.DeletedRecordIds += "[" + rec.RecordUniqueId + "]";
        }

        private bool InDeletedRecordIds(BugsTraceTableControl1Row rec)
        {
            if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0)
            {
                return false;
            }

            // The brackets make the substring test match whole entries only: "[1]" is not found
            // inside "[12]". A null or empty list means nothing is pending.
            return (this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >=0);
        }

        /// <summary>
        /// Comma-separated list of bracketed row ids marked for deletion but not yet deleted. It is
        /// kept through SaveViewState and LoadViewState, applied by SaveData, and cleared only
        /// after a save commits.
        /// </summary>
        public string DeletedRecordIds
        {
            get
            {
                return (string)this._DeletedRecordIds;
            }
        
            set
            {
                this._DeletedRecordIds = value;
            }
        }

    
  	// Fill the AssignedToFilter1 list.
		// To customize, override this method in BugsTraceTableControl1.
		protected virtual void PopulateAssignedToFilter1(string selectedValue, int maxItems)
		{
			// Setup the WHERE clause.
			WhereClause wc = new WhereClause();
			// Lists at most maxItems Users rows sorted by LastName ascending. Each item's value is
			// the user id and its text is the formatted LastName. A user with no id gets the
			// localized Txt:Other text and a null value. ListItemCollection.IndexOf matches on
			// both text and value, so exact duplicates are dropped. The "--ANY--" item is inserted
			// at index 0 after the selection has been applied.
			OrderBy orderBy = new OrderBy(false, true);
			orderBy.Add(UsersTable.LastName, OrderByItem.OrderDir.Asc);
			string noValueFormat = Page.GetResourceValue("Txt:Other", "buglog");
			AssignedToFilter1.Items.Clear();
			foreach (UsersRecord itemValue in UsersTable.GetRecords(wc, orderBy, 0, maxItems))
			{

				// Create the item and add to the list.
				string cvalue = null;
				string fvalue = noValueFormat;
				if (itemValue.UserId0Specified) {
					cvalue = itemValue.UserId0.ToString();
					fvalue = itemValue.Format(UsersTable.LastName);
				}
				ListItem item = new ListItem(fvalue, cvalue);
				if (AssignedToFilter1.Items.IndexOf(item) < 0) {
					AssignedToFilter1.Items.Add(item);
				}
			}

			// Set the selected value.
			MiscUtils.SetSelectedValue(AssignedToFilter1, selectedValue);

			// Add the --ANY-- item.
			AssignedToFilter1.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:All", "buglog"), "--ANY--"));
		}
  

  	// Fill the FixedByFilter1 list.
		// To customize, override this method in BugsTraceTableControl1.
		protected virtual void PopulateFixedByFilter1(string selectedValue, int maxItems)
		{
			// Setup the WHERE clause.
			WhereClause wc = new WhereClause();
			// Same build as PopulateAssignedToFilter1, filling FixedByFilter1 from the same Users
			// query.
			OrderBy orderBy = new OrderBy(false, true);
			orderBy.Add(UsersTable.LastName, OrderByItem.OrderDir.Asc);
			string noValueFormat = Page.GetResourceValue("Txt:Other", "buglog");
			FixedByFilter1.Items.Clear();
			foreach (UsersRecord itemValue in UsersTable.GetRecords(wc, orderBy, 0, maxItems))
			{

				// Create the item and add to the list.
				string cvalue = null;
				string fvalue = noValueFormat;
				if (itemValue.UserId0Specified) {
					cvalue = itemValue.UserId0.ToString();
					fvalue = itemValue.Format(UsersTable.LastName);
				}
				ListItem item = new ListItem(fvalue, cvalue);
				if (FixedByFilter1.Items.IndexOf(item) < 0) {
					FixedByFilter1.Items.Add(item);
				}
			}

			// Set the selected value.
			MiscUtils.SetSelectedValue(FixedByFilter1, selectedValue);

			// Add the --ANY-- item.
			FixedByFilter1.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:All", "buglog"), "--ANY--"));
		}
  
    	// Create a where clause for the AssignedToFilter1 filter.
		// To customize, override this method in BugsTraceTableControl1.
		public virtual WhereClause CreateWhereClause_AssignedToFilter1()
		{
			// A clause tied to the AssignedTo filter that restricts BugsTrace by the other filter
			// only: when FixedByFilter1 has a selection, it adds an equality test on FixedBy.
			WhereClause wc = new WhereClause();

			// Add a WHERE clause.
			if (MiscUtils.IsValueSelected(FixedByFilter1)) {
				// Create instance of WhereClause class.
				
				wc.iAND(BugsTraceTable.FixedBy, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(FixedByFilter1, GetFromSession(FixedByFilter1)), false, false);
			}

			return wc;
		}
  
    	// Create a where clause for the FixedByFilter1 filter.
		// To customize, override this method in BugsTraceTableControl1.
		public virtual WhereClause CreateWhereClause_FixedByFilter1()
		{
			// The mirror of CreateWhereClause_AssignedToFilter1: when AssignedToFilter1 has a
			// selection, it adds an equality test on AssignedTo.
			WhereClause wc = new WhereClause();

			// Add a WHERE clause.
			if (MiscUtils.IsValueSelected(AssignedToFilter1)) {
				// Create instance of WhereClause class.
				
				wc.iAND(BugsTraceTable.AssignedTo, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(AssignedToFilter1, GetFromSession(AssignedToFilter1)), false, false);
			}

			return wc;
		}


        private void Control_PreRender(object sender, EventArgs e)
        {
            
            // Read data from database. Page.IsPageRefresh can be used to determine if
            // data needs to be loaded from the database.
            
            try
            {
                DbUtils.StartTransaction();
                // Reloads and rebinds only when no handler set ErrorOnPage and a page refresh,
                // DataChanged or ResetData asks for it. Otherwise the rows keep what view state
                // restored. The load runs inside a DbUtils transaction that the finally block
                // always ends. An exception becomes a JavaScript alert instead of breaking the
                // page.
                if (!this.Page.ErrorOnPage && (Page.IsPageRefresh || this.DataChanged || this.ResetData)) {  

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

        // Store data used when re-rendering the control.
        // To customize, override this method in BugsTraceTableControl1.
        protected override void SaveControlsToSession()
        {
            // Call the base class method.
            base.SaveControlsToSession();

            // Save filter controls to values to session.
            this.SaveToSession(this.AssignedToFilter1, this.AssignedToFilter1.SelectedValue);
            // Writes the filter selections, the sort order as XML, the page index, the page size
            // and the pending deleted ids to session. Control_Init on the next request reads the
            // sort order, page size and index back and then clears all of them.
            this.SaveToSession(this.FixedByFilter1, this.FixedByFilter1.SelectedValue);



            if (this.CurrentSortOrder != null)
            {
                this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
            }
            this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
            this.SaveToSession(this, "Page_Size", this.PageSize.ToString());
            this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
        }

        // Store data used when re-rendering the control for Ajax call.
        protected void SaveControlsToSession_Ajax()
        {
            // Runs on every Load. The stored values and the page's AppRelativeVirtualPath are what
            // the four-argument CreateWhereClause reads back.
            this.SaveToSession("AssignedToFilter1_Ajax", this.AssignedToFilter1.SelectedValue);
            this.SaveToSession("FixedByFilter1_Ajax", this.FixedByFilter1.SelectedValue);
            // Save connection's virtual path
            HttpContext.Current.Session["AppRelatvieVirtualPath"] = this.Page.AppRelativeVirtualPath;
        }

        // Remove the data stored in session for this control.
        // To customize, override this method in BugsTraceTableControl1.
        protected override void ClearControlsFromSession()
        {
            // Call the base class method.
            base.ClearControlsFromSession();
            
			
            // Clear filter controls values from session.
            this.RemoveFromSession(this.AssignedToFilter1);
            this.RemoveFromSession(this.FixedByFilter1);

            this.RemoveFromSession(this, "Order_By");
            this.RemoveFromSession(this, "Page_Index");
            this.RemoveFromSession(this, "Page_Size");
            // Clears the same entries SaveControlsToSession writes. Control_Init calls this right
            // after reading them, so each saved set is used only once.
            this.RemoveFromSession(this, "DeletedRecordIds");
        }

        // To customize, override this method in BugsTraceTableControl1.
        protected override void LoadViewState(object savedState)
        {
            // Runs only on postback, after Init, so the view-state values here replace the sort
            // order, page index and page size that Control_Init took from session. A missing or
            // empty sort string gives a new default OrderBy(true, true). DeletedRecordIds is taken
            // as is, so it may be null.
            base.LoadViewState(savedState);

            string orderByStr = (string)ViewState["BugsTraceTableControl1_OrderBy"];

            if (orderByStr != null && orderByStr.Length > 0)
            {
                this.CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(orderByStr);
            }
            else
            {
                this.CurrentSortOrder = new OrderBy(true, true);
            }
            
            if (ViewState["Page_Index"] != null)
                this.PageIndex = (int)ViewState["Page_Index"];
            
            if (ViewState["Page_Size"] != null)
                this.PageSize = (int)ViewState["Page_Size"];
           
            this.DeletedRecordIds = (string)ViewState["DeletedRecordIds"];
        }

        // To customize, override this method in BugsTraceTableControl1.
        protected override object SaveViewState()
        {
            // Writes the sort order, page index, page size and pending deletions into ViewState
            // before base.SaveViewState runs, so they are included in the saved state. A null sort
            // order is not written.
            if (this.CurrentSortOrder != null)
            {
                ViewState["BugsTraceTableControl1_OrderBy"] = this.CurrentSortOrder.ToXmlString();
            }
            
            ViewState["Page_Index"] = this.PageIndex;
            ViewState["Page_Size"] = this.PageSize;
            ViewState["DeletedRecordIds"] = this.DeletedRecordIds;
            
            return base.SaveViewState();
        }

        // Event handler for FirsPageButton Button.
        
        public virtual void BugsTracePagination1_FirstPage_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                			// Moves to the first page and asks PreRender to reload.
                			this.PageIndex = 0;
						this.DataChanged = true;
            }
            catch (Exception ex)
            {
                this.Page.ErrorOnPage = true;
                    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }
        

        // Event handler for LastPageButton Button.
        
        public virtual void BugsTracePagination1_LastPage_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                			// Only marks the request. LoadData turns DisplayLastPage into
                			// TotalPages - 1 once the record count is known.
                			this.DisplayLastPage = true;
						this.DataChanged = true;
            }
            catch (Exception ex)
            {
                this.Page.ErrorOnPage = true;
                    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }
        

        // Event handler for NextPageButton Button.
        
        public virtual void BugsTracePagination1_NextPage_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                			// The index may move past the last page. LoadData then clamps it to
                			// TotalPages - 1.
                			this.PageIndex++;
						this.DataChanged = true;
            }
            catch (Exception ex)
            {
                this.Page.ErrorOnPage = true;
                    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }
        
        public virtual void BugsTracePagination1_PageSizeButton_Click(object sender, EventArgs args)
        {
             try
            {

                this.DataChanged = true;
                // Reads both pager boxes. The one-based page number becomes a zero-based index, so
                // "3" gives 2. Non-numeric text throws a FormatException. The catch sets
                // ErrorOnPage, which stops the PreRender reload even though DataChanged was
                // already set.
                this.PageSize =Convert.ToInt32(this.BugsTracePagination1.PageSize.Text);
                this.PageIndex = Convert.ToInt32(this.BugsTracePagination1.CurrentPage.Text) - 1;
            }
            catch (Exception ex)
            {
                this.Page.ErrorOnPage = true;
                    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }
        

        // Event handler for PreviousPageButton Button.
        
        public virtual void BugsTracePagination1_PreviousPage_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                			// Decrements, and asks for a reload, only above 0. Clicking Previous
                			// on the first page changes nothing.
                			if (this.PageIndex > 0) {
							this.PageIndex--;
							this.DataChanged = true;
						}
            }
            catch (Exception ex)
            {
                this.Page.ErrorOnPage = true;
                    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }

        // Event handler for LinkButton.
        
        public virtual void AssignedToLabel2_Click(object sender, EventArgs args)
        {
          
            // Look for the SortExpression in existing sort list
            OrderByItem sortExpr = this.CurrentSortOrder.Find(BugsTraceTable.AssignedTo);
            // Clicking a header already in the sort list flips that column's direction. Clicking
            // any other header clears the sort and sorts by that column ascending. For example,
            // clicking AssignedTo twice gives ascending and then descending.
            if (sortExpr != null)
            {
                // If found, reverse the sort direction.
                sortExpr.Reverse();
            }
            else
            {
                // If not found, reset the sort list and add this sort expression.
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(BugsTraceTable.AssignedTo, OrderByItem.OrderDir.Asc);
            }
            this.DataChanged = true;
        }
    

        // Event handler for LinkButton.
        
        public virtual void BugDescriptionLabel1_Click(object sender, EventArgs args)
        {
          
            // Look for the SortExpression in existing sort list
            OrderByItem sortExpr = this.CurrentSortOrder.Find(BugsTraceTable.BugDescription);
            // Same flip-or-replace sort rule as AssignedToLabel2_Click, for the BugDescription
            // column.
            if (sortExpr != null)
            {
                // If found, reverse the sort direction.
                sortExpr.Reverse();
            }
            else
            {
                // If not found, reset the sort list and add this sort expression.
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(BugsTraceTable.BugDescription, OrderByItem.OrderDir.Asc);
            }
            this.DataChanged = true;
        }
    

        // Event handler for LinkButton.
        
        public virtual void DataLabel1_Click(object sender, EventArgs args)
        {
          
            // Look for the SortExpression in existing sort list
            OrderByItem sortExpr = this.CurrentSortOrder.Find(BugsTraceTable.Data0);
            // Same flip-or-replace sort rule, for the Data0 column.
            if (sortExpr != null)
            {
                // If found, reverse the sort direction.
                sortExpr.Reverse();
            }
            else
            {
                // If not found, reset the sort list and add this sort expression.
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(BugsTraceTable.Data0, OrderByItem.OrderDir.Asc);
            }
            this.DataChanged = true;
        }
    

        // Event handler for LinkButton.
        
        public virtual void EnviromentLabel1_Click(object sender, EventArgs args)
        {
          
            // Look for the SortExpression in existing sort list
            OrderByItem sortExpr = this.CurrentSortOrder.Find(BugsTraceTable.Enviroment);
            if (sortExpr != null)
            {
                // If found, reverse the sort direction.
                sortExpr.Reverse();
            }
            else
            {
                // If not found, reset the sort list and add this sort expression.
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(BugsTraceTable.Enviroment, OrderByItem.OrderDir.Asc);
            }
            this.DataChanged = true;
        }
    

        // Event handler for LinkButton.
        
        public virtual void FixedByLabel2_Click(object sender, EventArgs args)
        {
          
            // Look for the SortExpression in existing sort list
            OrderByItem sortExpr = this.CurrentSortOrder.Find(BugsTraceTable.FixedBy);
            if (sortExpr != null)
            {
                // If found, reverse the sort direction.
                sortExpr.Reverse();
            }
            else
            {
                // If not found, reset the sort list and add this sort expression.
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(BugsTraceTable.FixedBy, OrderByItem.OrderDir.Asc);
            }
            this.DataChanged = true;
        }
    

        // Event handler for LinkButton.
        
        public virtual void NoteLabel1_Click(object sender, EventArgs args)
        {
          
            // Look for the SortExpression in existing sort list
            OrderByItem sortExpr = this.CurrentSortOrder.Find(BugsTraceTable.Note);
            if (sortExpr != null)
            {
                // If found, reverse the sort direction.
                sortExpr.Reverse();
            }
            else
            {
                // If not found, reset the sort list and add this sort expression.
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(BugsTraceTable.Note, OrderByItem.OrderDir.Asc);
            }
            this.DataChanged = true;
        }
    

        // Event handler for LinkButton.
        
        public virtual void PriorityLabel1_Click(object sender, EventArgs args)
        {
          
            // Look for the SortExpression in existing sort list
            OrderByItem sortExpr = this.CurrentSortOrder.Find(BugsTraceTable.Priority);
            // Same flip-or-replace sort rule, for the Priority column.
            if (sortExpr != null)
            {
                // If found, reverse the sort direction.
                sortExpr.Reverse();
            }
            else
            {
                // If not found, reset the sort list and add this sort expression.
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(BugsTraceTable.Priority, OrderByItem.OrderDir.Asc);
            }
            this.DataChanged = true;
        }
    

        // Event handler for LinkButton.
        
        public virtual void StatusLabel1_Click(object sender, EventArgs args)
        {
          
            // Look for the SortExpression in existing sort list
            OrderByItem sortExpr = this.CurrentSortOrder.Find(BugsTraceTable.Status);
            if (sortExpr != null)
            {
                // If found, reverse the sort direction.
                sortExpr.Reverse();
            }
            else
            {
                // If not found, reset the sort list and add this sort expression.
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(BugsTraceTable.Status, OrderByItem.OrderDir.Asc);
            }
            this.DataChanged = true;
        }
    

        // Event handler for LinkButton.
        
        public virtual void StepsToReproduceLabel1_Click(object sender, EventArgs args)
        {
          
            // Look for the SortExpression in existing sort list
            OrderByItem sortExpr = this.CurrentSortOrder.Find(BugsTraceTable.StepsToReproduce);
            if (sortExpr != null)
            {
                // If found, reverse the sort direction.
                sortExpr.Reverse();
            }
            else
            {
                // If not found, reset the sort list and add this sort expression.
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(BugsTraceTable.StepsToReproduce, OrderByItem.OrderDir.Asc);
            }
            this.DataChanged = true;
        }
    

        // Event handler for LinkButton.
        
        public virtual void UserIDLabel1_Click(object sender, EventArgs args)
        {
          
            // Look for the SortExpression in existing sort list
            OrderByItem sortExpr = this.CurrentSortOrder.Find(BugsTraceTable.UserId0);
            // Same flip-or-replace sort rule, for the UserId0 column.
            if (sortExpr != null)
            {
                // If found, reverse the sort direction.
                sortExpr.Reverse();
            }
            else
            {
                // If not found, reset the sort list and add this sort expression.
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(BugsTraceTable.UserId0, OrderByItem.OrderDir.Asc);
            }
            this.DataChanged = true;
        }
    

        
        public virtual void BugsTraceAddButton1_Click(object sender, ImageClickEventArgs args)
        {
                        try {
				DbUtils.StartTransaction();
			
			
                            // One blank row is requested. During the PreRender reload, LoadData
                            // rebuilds the existing rows from posted values and AddNewRecords puts
                            // the blank row on top.
                            this.AddNewRecord = 1; 
                            this.DataChanged = true;
				Page.CommitTransaction(sender);
			} 
			catch (Exception ex) {
				Page.RollBackTransaction(sender);
				Page.ErrorOnPage = true;
				MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			} 
			finally {
				DbUtils.EndTransaction();
			}
        }
        
        public virtual void BugsTraceDeleteButton1_Click(object sender, ImageClickEventArgs args)
        {
                        try {
				DbUtils.StartTransaction();
			
			      // Deferred deletion: the selected rows are hidden and queued, and nothing leaves
			      // the database until Save. Skipped when Page.IsPageRefresh is true. With no row
			      // checked, DeleteSelectedRecords throws Err:NoRecSelected, which the catch shows
			      // as an alert.
			      if (!this.Page.IsPageRefresh) {this.DeleteSelectedRecords(true);}
                
		
				Page.CommitTransaction(sender);
			} 
			catch (Exception ex) {
				Page.RollBackTransaction(sender);
				Page.ErrorOnPage = true;
				MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			} 
			finally {
				DbUtils.EndTransaction();
			}
        }
        
        public virtual void BugsTraceEditButton1_Click(object sender, ImageClickEventArgs args)
        {
            string url;
            bool shouldRedirect = true;
            string errorMessage = null;
            
                        // {PK} is a placeholder that ModifyRedirectUrl fills from the checked
                        // row's record. When no row is checked and the URL holds "{", the override
                        // below throws, the catch shows the message, and shouldRedirect becomes
                        // false.
                        url = "../bugsTrace/EditBugsTracePage.aspx?BugsTrace={PK}";
            try
            {
                DbUtils.StartTransaction();
             
                url = this.ModifyRedirectUrl(url, "",false);
				url = Page.ModifyRedirectUrl(url, "",false);
				Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                Page.RollBackTransaction(sender);
                shouldRedirect = false;
                Page.ErrorOnPage = true;
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
            
            // The redirect happens after the transaction has ended. Response.Redirect(url) ends
            // the response, so no rendering follows it.
            if (shouldRedirect)
            {
				this.Page.ShouldSaveControlsToSession = true;
                this.Page.Response.Redirect(url);
            }
            else if (errorMessage != null && ! shouldRedirect)
            {
				this.Page.ShouldSaveControlsToSession = true;
                Page.CloseWindow(true);
            }
        }
        
        public virtual void BugsTraceRefreshButton1_Click(object sender, ImageClickEventArgs args)
        {

			try {
				// Finds the control named BugsTraceTableControl1 on the page and sets its
				// ResetData. PreRender then reloads from the database, and AddNewRecords drops new
				// rows that were not saved. Rows queued for deletion stay hidden.
				BugsTraceTableControl1 ctl = (BugsTraceTableControl1)Page.FindControlRecursively("BugsTraceTableControl1");
               
						ctl.ResetData = true;
			} catch (Exception ex) {
				this.Page.ErrorOnPage = true;
				MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
		}
        
        public virtual void BugsTraceResetButton1_Click(object sender, ImageClickEventArgs args)
        {
      
            try
            {
				
                // Clear the filters.
                
				this.AssignedToFilter1.ClearSelection();
				// Clears both filter selections and the sort order. The sort is then restored from
				// session if an Order_By entry exists; otherwise a new default OrderBy is used.
				// DataChanged makes PreRender reload with the cleared filters.
				this.FixedByFilter1.ClearSelection();
				
                
					// Reset the sort columns and order.
					this.CurrentSortOrder.Reset(); 
                    if (this.InSession(this, "Order_By"))
                        this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
                    else
                        this.CurrentSortOrder = new OrderBy(true, true);

					this.DataChanged = true;
			} catch (Exception ex) {
				this.Page.ErrorOnPage = true;
				MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
		}
        
        public virtual void BugsTraceSaveButton1_Click(object sender, ImageClickEventArgs args)
        {
						// Update the database.
			try {
				DbUtils.StartTransaction();
			
			// Skipped when Page.IsPageRefresh is true. SaveData sets DataChanged and ResetData, so
			// PreRender reloads from the database.
			if (!this.Page.IsPageRefresh) {this.SaveData();}
                
		
				Page.CommitTransaction(sender);
				
				// Clear controls from session.
				#region Clear Controls From Session
				
				foreach (BugsTraceTableControl1Row recCtl in this.GetRecordControls())
				{
					// Runs only after the commit succeeds. If saving fails, the rollback leaves
					// the rows' new flags and DeletedRecordIds as they were, so the user can try
					// again.
					recCtl.IsNewRecord = false;
				}
				this.DeletedRecordIds = null; 
				#endregion
			} 
			catch (Exception ex) {
				Page.RollBackTransaction(sender);
				Page.ErrorOnPage = true;
				MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			} 
			finally {
				DbUtils.EndTransaction();
			}
        }
        
        protected virtual void AssignedToFilter1_SelectedIndexChanged(object sender, EventArgs args)
        {
            // Any change of filter forces a reload. The new selection reaches the query because
            // CreateWhereClause reads the dropdown.
            this.DataChanged = true;
        }
        
        protected virtual void FixedByFilter1_SelectedIndexChanged(object sender, EventArgs args)
        {
            this.DataChanged = true;
        }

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

        public int TotalRecords
        {
            get
            {
                return this._TotalRecords;
            }
        
            set
            {
                // TotalPages is recomputed only when PageSize is positive; otherwise it keeps its
                // earlier value. Example: 20 records at size 10 gives 2 pages, and 0 records gives
                // 0 pages, which sends LoadData back to index 0 and makes the pager show "0".
                if (this.PageSize > 0)
                    this.TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(this.PageSize)));
                this._TotalRecords = value;
            }
        }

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

        /// <summary>
        /// Set by the Last button and read by LoadData. It is not saved to view state or session,
        /// so it lasts for one request.
        /// </summary>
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

        /// <summary>
        /// Set by the handlers during a postback. PreRender reloads when it is true. It is not
        /// saved, so it starts false on each request.
        /// </summary>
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

        /// <summary>
        /// Like DataChanged, it forces a reload. It also tells AddNewRecords not to carry forward
        /// new rows that were not saved.
        /// </summary>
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
        /// Number of blank records AddNewRecords inserts on its next call. While it is above 0,
        /// LoadData rebuilds the existing rows from posted values instead of querying.
        /// </summary>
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

        public BugsTraceRecord[]  DataSource
        {
            get
            {
                return (BugsTraceRecord[]) this._DataSource;
            }
        
            set
            {
                this._DataSource = value;
            }
        }

        private string _DeletedRecordIds;
        private int _PageSize;
        private int _PageIndex;
        private int _TotalRecords;
        private int _TotalPages;
        private bool _DisplayLastPage;
        private bool _DataChanged;
        private bool _ResetData;
        private int _AddNewRecord;
        private OrderBy _CurrentSortOrder;
        private BugsTraceRecord[]   _DataSource;

        // Properties.
        
        public System.Web.UI.WebControls.DropDownList AssignedToFilter1
        {
            // Each control property searches the control tree with
            // MiscUtils.FindControlRecursively on every access and casts the result, so repeated
            // use inside a method repeats the search.
            get { return ((System.Web.UI.WebControls.DropDownList)(MiscUtils.FindControlRecursively(this, "AssignedToFilter1"))); }
        }
        
        public System.Web.UI.WebControls.LinkButton AssignedToLabel2
        {
            get { return ((System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "AssignedToLabel2"))); }
        }
        
        public System.Web.UI.WebControls.Literal AssignedToLabel3
        {
            get { return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "AssignedToLabel3"))); }
        }
        
        public System.Web.UI.WebControls.LinkButton BugDescriptionLabel1
        {
            get { return ((System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "BugDescriptionLabel1"))); }
        }
        
        public System.Web.UI.WebControls.ImageButton BugsTraceAddButton1
        {
            get { return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "BugsTraceAddButton1"))); }
        }
        
        public System.Web.UI.WebControls.ImageButton BugsTraceDeleteButton1
        {
            get { return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "BugsTraceDeleteButton1"))); }
        }
        
        public System.Web.UI.WebControls.ImageButton BugsTraceEditButton1
        {
            get { return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "BugsTraceEditButton1"))); }
        }
        
        /// <summary>
        /// The pager is used through the IPagination interface, which supplies the First, Last,
        /// Next, Previous and PageSize buttons and the page, size and count text fields.
        /// </summary>
        public IPagination BugsTracePagination1
        {
            get { return ((IPagination)(MiscUtils.FindControlRecursively(this, "BugsTracePagination1"))); }
        }
        
        public System.Web.UI.WebControls.ImageButton BugsTraceRefreshButton1
        {
            get { return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "BugsTraceRefreshButton1"))); }
        }
        
        public System.Web.UI.WebControls.ImageButton BugsTraceResetButton1
        {
            get { return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "BugsTraceResetButton1"))); }
        }
        
        public System.Web.UI.WebControls.ImageButton BugsTraceSaveButton1
        {
            get { return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "BugsTraceSaveButton1"))); }
        }
        
        public System.Web.UI.WebControls.Literal BugsTraceTitle1
        {
            get { return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "BugsTraceTitle1"))); }
        }
        
        public System.Web.UI.WebControls.CheckBox BugsTraceToggleAll1
        {
            get { return ((System.Web.UI.WebControls.CheckBox)(MiscUtils.FindControlRecursively(this, "BugsTraceToggleAll1"))); }
        }
        
        public System.Web.UI.WebControls.Label BugsTraceTotalItems1
        {
            get { return ((System.Web.UI.WebControls.Label)(MiscUtils.FindControlRecursively(this, "BugsTraceTotalItems1"))); }
        }
        
        public System.Web.UI.WebControls.LinkButton DataLabel1
        {
            get { return ((System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "DataLabel1"))); }
        }
        
        public System.Web.UI.WebControls.LinkButton EnviromentLabel1
        {
            get { return ((System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "EnviromentLabel1"))); }
        }
        
        public System.Web.UI.WebControls.DropDownList FixedByFilter1
        {
            get { return ((System.Web.UI.WebControls.DropDownList)(MiscUtils.FindControlRecursively(this, "FixedByFilter1"))); }
        }
        
        public System.Web.UI.WebControls.LinkButton FixedByLabel2
        {
            get { return ((System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "FixedByLabel2"))); }
        }
        
        public System.Web.UI.WebControls.Literal FixedByLabel3
        {
            get { return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "FixedByLabel3"))); }
        }
        
        public System.Web.UI.WebControls.LinkButton NoteLabel1
        {
            get { return ((System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "NoteLabel1"))); }
        }
        
        public System.Web.UI.WebControls.LinkButton PriorityLabel1
        {
            get { return ((System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "PriorityLabel1"))); }
        }
        
        public System.Web.UI.WebControls.LinkButton StatusLabel1
        {
            get { return ((System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "StatusLabel1"))); }
        }
        
        public System.Web.UI.WebControls.LinkButton StepsToReproduceLabel1
        {
            get { return ((System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "StepsToReproduceLabel1"))); }
        }
        
        public System.Web.UI.WebControls.LinkButton UserIDLabel1
        {
            get { return ((System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "UserIDLabel1"))); }
        }
        

        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
                      // Only URLs that AreAnyUrlParametersForMe accepts are processed. A URL
                      // holding "{" with no checked row throws the localized Err:NoRecSelected.
                      // Otherwise the first checked row's record, or null, is passed to the
                      // four-argument ModifyRedirectUrl.
                      bool needToProcess = AreAnyUrlParametersForMe(url, arg);
			if (needToProcess)
			{
				BugsTraceTableControl1Row recCtl = this.GetSelectedRecordControl();
				if (recCtl == null && url.IndexOf("{") >= 0) {
					// localization
					throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "buglog"));
				}

                BugsTraceRecord rec = null;
				if (recCtl != null)
				{
					rec = recCtl.GetRecord();
				}
				return this.ModifyRedirectUrl(url, arg, rec ,bEncrypt);
		   }
			return url;
		}
        
        public int GetSelectedRecordIndex()
        {
            // Zero-based position of the first checked row in repeater order, counting hidden
            // rows, or -1 when no row is checked.
            int counter = 0;
            foreach (BugsTraceTableControl1Row recControl in this.GetRecordControls())
            {
                if (recControl.BugsTraceRecordRowSelection1.Checked)
                {
                    return counter;
                }
                
                counter += 1;
            }
            return -1;
        }
        
        public BugsTraceTableControl1Row GetSelectedRecordControl()
        {
        
            BugsTraceTableControl1Row[] selectedList = this.GetSelectedRecordControls();
            
            // Returns null when nothing is checked; otherwise the first checked row. The edit
            // redirect uses only this row when several are checked.
            if (selectedList.Length == 0)
            {
              return null;
            }
            
            return selectedList[0];
        }
        
        public BugsTraceTableControl1Row[] GetSelectedRecordControls()
        {
        
            // Collects the checked rows in repeater order without looking at Visible. This is why
            // deferred deletion unchecks the rows it hides.
            ArrayList selectedList = new ArrayList(25);
            foreach (BugsTraceTableControl1Row recControl in this.GetRecordControls())
            {
                if (recControl.BugsTraceRecordRowSelection1.Checked)
                {
                    selectedList.Add(recControl);
                }
            }
            return (BugsTraceTableControl1Row[])(selectedList.ToArray(Type.GetType("buglog.UI.Controls.EditBugsTraceTablePage.BugsTraceTableControl1Row")));
        }

        // To customize, override this method in BugsTraceTableControl1.
		public virtual void DeleteSelectedRecords(bool deferDeletion)
        {
           
            // An empty selection throws the localized Err:NoRecSelected. With deferDeletion,
            // existing rows are queued in DeletedRecordIds for SaveData, and all selected rows are
            // hidden; new rows vanish on reload because AddNewRecords skips hidden rows. Without
            // it, each row is deleted at once and a full reload is requested.
            BugsTraceTableControl1Row[] recList = this.GetSelectedRecordControls();

            if (recList.Length == 0)
            {
                // Localization.
                throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "buglog"));
            }

            // Loop thru the Repeater's Items collection and find selected items.
            foreach (BugsTraceTableControl1Row recControl in recList)
            {
                if (deferDeletion)
                {
                    if (!recControl.IsNewRecord)
                    {
                        this.AddToDeletedRecordIds(recControl);
                    }

                    recControl.Visible = false;
                    // Unchecked so that a later delete or edit, which reads only the checkboxes,
                    // does not pick up a row that is already hidden.
                    recControl.BugsTraceRecordRowSelection1.Checked = false;
                }
                else
                {
                   
                    recControl.Delete();
                    		this.DataChanged = true;
						this.ResetData = true;
                    
                }
            }
        }
        
        public BugsTraceTableControl1Row[] GetRecordControls()
        {
        
            ArrayList recCtlList = new ArrayList();
            
            // Returns one row control per repeater item, in item order, hidden rows included.
            // Callers check Visible or InDeletedRecordIds themselves.
            Repeater rep = (Repeater)(this.FindControl("BugsTraceTableControl1Repeater"));
            
            foreach (RepeaterItem repItem in rep.Items)
            {
                BugsTraceTableControl1Row recControl = (BugsTraceTableControl1Row)repItem.FindControl("BugsTraceTableControl1Row");
                recCtlList.Add(recControl);
            }
            return (BugsTraceTableControl1Row[])(recCtlList.ToArray(Type.GetType("buglog.UI.Controls.EditBugsTraceTablePage.BugsTraceTableControl1Row")));
        }

        
        /// <summary>
        /// Hides Control.Page with a view typed as BaseApplicationPage, which is what the calls to
        /// GetResourceValue, the transaction methods and ErrorOnPage need. The cast throws
        /// InvalidCastException if the hosting page is of another type.
        /// </summary>
        public BaseApplicationPage Page
        {
          get
          {
            return ((BaseApplicationPage)base.Page);
          }
        }  
}
  
#endregion
  

}
