/*
 * Shows one row of the priority level table at a time in an editable text box, with a list box
 * filter, a search box, pagination and buttons to save, delete, copy, add, refresh and reset. The
 * filter and search controls feed CreateWhereClause. LoadData counts the matching rows, fetches
 * one sorted batch and picks the row at PageIndex, and DataBind pushes that row into the controls.
 * Most button handlers save the current row or set DataChanged or ResetData, and PreRender then
 * reloads and rebinds inside a transaction. Page index, sort order, checksum and record id survive
 * postbacks in view state, while filter and search values pass through session.
 */
using System;
using System.Data;
using System.Collections;
using System.Data.Common;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Utils;
using testing.Business;
 

namespace testing.UI.Controls.SelectEditPriorityLevelPage
{
// 'Record' class that is used in the 'PriorityLevelRecordControl'.
// All database related code is here. 

public class BasePriorityLevelRecordControl
        : BaseApplicationRecordControl
{
        /// <summary>
        /// The three lifecycle handlers are hooked in the constructor so they are attached before
        /// the Init event fires. Because the handlers are virtual, a derived class can replace
        /// their bodies without rewiring them.
        /// </summary>
        public BasePriorityLevelRecordControl()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }

        // To customize, override this method in PriorityLevelRecordControl.
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
            // Register the event handlers.
            
          this.PriorityLevelPagination.FirstPage.Click += new System.Web.UI.ImageClickEventHandler(PriorityLevelPagination_FirstPage_Click) ;
        
          // Event wiring happens in Init so the handlers exist before ASP.NET raises postback
          // events, which come after Load. Each pagination image button gets its own handler, and
          // the page size button uses a plain EventHandler instead of an ImageClickEventHandler.
          this.PriorityLevelPagination.LastPage.Click += new System.Web.UI.ImageClickEventHandler(PriorityLevelPagination_LastPage_Click) ;
        
          this.PriorityLevelPagination.NextPage.Click += new System.Web.UI.ImageClickEventHandler(PriorityLevelPagination_NextPage_Click) ;
        
          this.PriorityLevelPagination.PageSizeButton.Click += new EventHandler(PriorityLevelPagination_PageSizeButton_Click) ;
        
          this.PriorityLevelPagination.PreviousPage.Click += new System.Web.UI.ImageClickEventHandler(PriorityLevelPagination_PreviousPage_Click) ;
        
          // Changing the list box selection only sets DataChanged. The new selection is read
          // later, when PreRender rebuilds the where clause through LoadData.
          this.PriorityLevelFilter.SelectedIndexChanged += new System.EventHandler(PriorityLevelFilter_SelectedIndexChanged) ;

            // restore the filter values
            if (!Page.IsPostBack && this.InSession(this.PriorityLevelFilter))
            {
                // The stored string has the form "$A$B", as built by SaveControlsToSession.
                // Splitting on '$' gives "", "A" and "B". The check below skips the empty first
                // piece, so A and B are added as items and selected.
                string filter = this.GetFromSession(this.PriorityLevelFilter);
                
                if (filter != null)
                {
                    string[] values = filter.Split('$');
                    int index = 0;
                    foreach (string v in values)
                    {
                        // Only the first piece is skipped when it is empty; an empty value later
                        // in the string would still be added as an item.
                        if (index != 0 || !v.ToString().Equals(""))
                        {
                            this.PriorityLevelFilter.Items.Add(v);
                            this.PriorityLevelFilter.Items.FindByValue(v).Selected = true;
                        }
                        
                        ++index;
                    }

                    // Every item is then selected, so the list starts with all restored values
                    // chosen. When DataBind runs, PopulatePriorityLevelFilter clears and refills
                    // the list.
                    foreach (ListItem itm in this.PriorityLevelFilter.Items)
                    {
                        itm.Selected = true;
                    }
                }
            }
          // restore the filter values
          if (!Page.IsPostBack && this.InSession(this.PriorityLevelSearchArea))
          {
              // The search text is restored the same way: only on a first, non-postback request,
              // and only when session holds a value.
              PriorityLevelSearchArea.Text = this.GetFromSession(this.PriorityLevelSearchArea);
          }

          // The record action buttons are wired here as well. The delete button also gets a
          // client-side confirm in Control_Load.
          this.PriorityLevelCopyButton.Click += new System.Web.UI.ImageClickEventHandler(PriorityLevelCopyButton_Click) ;
        
          this.PriorityLevelDeleteButton.Click += new System.Web.UI.ImageClickEventHandler(PriorityLevelDeleteButton_Click) ;
          
          this.PriorityLevelNewButton.Click += new System.Web.UI.ImageClickEventHandler(PriorityLevelNewButton_Click) ;
        
          this.PriorityLevelRefreshButton.Click += new System.Web.UI.ImageClickEventHandler(PriorityLevelRefreshButton_Click) ;
        
          this.PriorityLevelResetButton.Click += new System.Web.UI.ImageClickEventHandler(PriorityLevelResetButton_Click) ;
        
          this.PriorityLevelSaveButton.Click += new System.Web.UI.ImageClickEventHandler(PriorityLevelSaveButton_Click) ;
        
          // Finds the save button and its enclosing update panel by id anywhere under this control
          // and registers the button with the page as a postback trigger of that panel.
          Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "PriorityLevelSaveButton"), MiscUtils.GetParentControlObject(this, "PriorityLevelRecordControlUpdatePanel"));;
        
          // The filter and search buttons are IThemeButton wrappers, so the handler is attached to
          // their inner Button rather than to the wrapper.
          this.PriorityLevelFilterButton.Button.Click += new System.EventHandler(this.PriorityLevelFilterButton_Click);
        
          this.PriorityLevelSearchButton.Button.Click += new System.EventHandler(this.PriorityLevelSearchButton_Click);
        

            // restore pagination settings 
            if (this.InSession(this, "Order_By"))
                this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
            else
                this.CurrentSortOrder = new OrderBy(true, true);

            // Page_Index is read from session on every Init and defaults to "0". On postbacks
            // LoadViewState runs after Init and replaces it with the view state value when one is
            // present, so session decides only the index of a first request. Convert.ToInt32
            // throws on a non-numeric stored value.
            this.PageIndex = System.Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));
            
            // The filter, search and page index entries are removed right after being read, so
            // each stored value is consumed once. This override does not remove Order_By, which
            // keeps being read on later requests until it is overwritten.
            this.ClearControlsFromSession();
        }

        // To customize, override this method in PriorityLevelRecordControl.
        protected virtual void Control_Load(object sender, EventArgs e)
        {
            // Copies the first selected filter value, the search text and the page's app-relative
            // path into session on every load. The four-argument CreateWhereClause used by
            // auto-completion reads the filter back from session rather than from the control. The
            // delete button's onClick returns the result of a browser confirm dialog, so choosing
            // Cancel stops the postback.
            SaveControlsToSession_Ajax();  
            
            // Show confirmation message on Click
              this.PriorityLevelDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "testing") + "'));");
   
        }

        // Read data from database. To customize, override this method in PriorityLevelRecordControl.
        public virtual void LoadData()
        {
          // The filter is built first. A null clause, or one with RunQuery false, skips the query,
          // binds an empty record and hides the panel.
          WhereClause wc = this.CreateWhereClause();
          // The panel is looked up from the page rather than from this control and may be absent,
          // so every use below checks for null.
          Panel RecordPanel = (Panel)this.Page.FindControlRecursively("PriorityLevelRecordControlPanel");

            if ((wc != null) && wc.RunQuery)
            {
                // Retrieve the total record count from the database.
                this.TotalPages = BasePriorityLevelTable.GetRecordCount(wc);

                // Each page shows one record, so the record count serves directly as the page
                // count. DisplayLastPage moves to the last index: with 7 matching rows PageIndex
                // becomes 6, and with none it becomes -1 and is reset to 0 below.
                if (this.DisplayLastPage)
                {
                    this.PageIndex = this.TotalPages - 1;
                }
                
                OrderBy orderBy = this.CreateOrderBy();
                
                if (RecordPanel != null)
                {
                    RecordPanel.Visible = true;
                }

                // Retrieve the records and set the DataSource to the record at PageIndex (zero based).
                PriorityLevelRecord[] recList = BasePriorityLevelTable.GetRecords(wc, orderBy, BaseTable.MIN_PAGE_NUMBER, BaseTable.MAX_BATCH_SIZE);

                // When nothing matches, PageIndex falls back to 0, a fresh record is bound and
                // RecordUniqueId is cleared, so the previously shown row is no longer tracked.
                if (recList.Length == 0)
                {
                    this.PageIndex = 0;
                    this.DataSource = new PriorityLevelRecord();
                    this.RecordUniqueId = null;

                    if (RecordPanel != null)
                    {
                        RecordPanel.Visible = false;
                    }
                }
                else
                {
                    // The index is clamped to the fetched batch rather than to TotalPages. With 3
                    // rows fetched and PageIndex 5 it becomes 2, and a negative index becomes 0.
                    if (this.PageIndex >= recList.Length)
                    {
                        this.PageIndex = recList.Length - 1;
                    }
                    else if (this.PageIndex < 0)
                    {
                        this.PageIndex = 0;
                    }
                    
                    // Only the key of the chosen row is taken from the batch. The row itself is
                    // then fetched again by that key in XML form, with true as the second
                    // argument.
                    this.DataSource = BasePriorityLevelTable.GetRecord(recList[this.PageIndex].GetID().ToXmlString(), true);
                }
            }
            else
            {
                this.DataSource = new PriorityLevelRecord();

                if (RecordPanel != null)
                {
                    RecordPanel.Visible = false;
                }
            }
        }

        // Populate the UI controls using the DataSource.
        // To customize, override this method in PriorityLevelRecordControl.
        public override void DataBind()
        {
            base.DataBind();

            // Nothing is bound when no record was loaded, for example when PreRender skipped
            // LoadData on this request.
            if (this.DataSource == null)
                return;
            
          // When the loaded row differs from the one recorded in RecordUniqueId, the stored
          // checksum belongs to the old row. It is cleared so the next step can replace it.
          if (this.DataSource.IsCreated && this.DataSource.GetID().ToXmlString() != this.RecordUniqueId) this.CheckSum = ""; // another record is shown now
          // CheckSum is filled only while empty. The value taken when the row was first shown
          // therefore stays in view state across postbacks until SaveData compares it and clears
          // it.
          if (this.DataSource.GetCheckSumValue() != null)
          {
              if (this.CheckSum == null || this.CheckSum.Trim().Length == 0)
              {
                  this.CheckSum = this.DataSource.GetCheckSumValue().Value;
              }
          }
          
            // Populate all filters data.
            BindPaginationControls();
          
// The session filter string is split on '$', so "$A$B" gives the list "", "A" and "B", including
// the empty first entry. The list stays null when session holds nothing.
ArrayList PriorityLevelFilter_filter = null;
          string filter = this.GetFromSession(this.PriorityLevelFilter);                
                if (filter != null)
                {
                    PriorityLevelFilter_filter = new ArrayList();
                    string[] values = filter.Split('$');               
                    foreach (string v in values)
                    {
                       PriorityLevelFilter_filter.Add(v);
                    }
                }
            
            // The list box selection and the session list are both passed to
            // MiscUtils.GetSelectedValueList. Its result is reapplied after the list is rebuilt
            // from at most 500 distinct values.
            this.PopulatePriorityLevelFilter(MiscUtils.GetSelectedValueList(this.PriorityLevelFilter, PriorityLevelFilter_filter), 500);

            // Populate the field controls.
            
          if (this.DataSource.PriorityLevelSpecified)
          {
            // Format renders the stored value through the column's formatting. An unset field
            // shows the column's formatted default instead.
            string formattedValue = this.DataSource.Format(BasePriorityLevelTable.PriorityLevel);
            this.PriorityLevel.Text = formattedValue;
          }
          else
          {
            this.PriorityLevel.Text = BasePriorityLevelTable.PriorityLevel.Format(BasePriorityLevelTable.PriorityLevel.DefaultValue);
          }
          
            
            // A row counts as new unless the record reports IsCreated. Only then is its key saved
            // to RecordUniqueId, which lives in view state and is used by Delete and GetRecord.
            this.IsNewRecord = true;
            
            if (this.DataSource.IsCreated)
            {
                this.IsNewRecord = false;
                
                this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
            }
        }

        // To customize, override this method in PriorityLevelRecordControl.
        protected virtual void BindPaginationControls()
        {
            // Setup the pagination controls.
            
          // Bind the buttons for PriorityLevelPagination pagination.
              this.PriorityLevelPagination.FirstPage.Enabled = !(this.PageIndex == 0);
          
              // Buttons are enabled by comparing PageIndex with both ends. For PageIndex 0 and
              // TotalPages 3, First and Previous are off, Next and Last are on, and the text reads
              // 1 of 3.
              this.PriorityLevelPagination.LastPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
          
              // With no rows, TotalPages - 1 is -1, which PageIndex 0 never equals. Without these
              // explicit checks, Last and Next would stay enabled.
              if (this.TotalPages == 0)
              {
                    this.PriorityLevelPagination.LastPage.Enabled = false;
              }
          
              this.PriorityLevelPagination.NextPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
          
              if (this.TotalPages == 0)
              {
                    this.PriorityLevelPagination.NextPage.Enabled = false;
              }
          
              this.PriorityLevelPagination.PreviousPage.Enabled = !(this.PageIndex == 0);
          
              // The page number shown is one-based; with no rows it shows 0 instead of 1.
              if (this.TotalPages > 0)
              {
                    this.PriorityLevelPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
              }
              else
              {
                    this.PriorityLevelPagination.CurrentPage.Text = "0";
              }
          
              this.PriorityLevelPagination.TotalPages.Text = this.TotalPages.ToString();
          
        }

        /// <summary>
        /// This function loads all data and takes into account any changes in the UI.
        /// Eventually it will call DataBind so that all changes take place on the UI.
        /// 
        /// To customize this, override it in <see cref="PriorityLevelRecordControl"/>.
        /// </summary>
        public virtual void SaveData()
        {
          // 1. Load the existing record from the database. Since we save the entire record, this ensures 
          // that fields that are not displayed also properly initialized.
          this.LoadData();
        
          // The checksum logic checks to see if another user updated the record in between the
          // time it was read and when it is getting updated. There are different ways that this check can be done.
        
          // If 'CheckSum' field specified, the information in the hidden field is submitted and is checked 
          // with  the information in the database in the Update page method.

          if (this.DataSource.GetCheckSumValue() != null)
          {
            // A stored checksum that differs from the one just read means the row has changed
            // since it was shown. The save then stops with a localized error before anything is
            // written. A null stored checksum skips the check.
            if (this.CheckSum != null && this.CheckSum != this.DataSource.GetCheckSumValue().Value)
            {
              throw new System.Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "testing"));
            }
          }
        
          // 2. Validate the data.  Override in PriorityLevelRecordControl to add custom validation.
          this.Validate();
        
          // 3. Set the values in the record with data from UI controls.  Override in PriorityLevelRecordControl to set additional fields.
          this.GetUIData();

          // 4. Save in the database.
          // We should not save the record if the data did not change. This
          // will save a database hit and avoid triggering any database triggers.
          if (this.DataSource.IsAnyValueChanged)
          {
            // Save record to database but do not commit.

			DataSource.Save();
          }

          // Mark the data for reload
          DataChanged = true;
          // Both flags make PreRender reload and rebind. CheckSum is cleared so that DataBind then
          // takes the checksum of the saved row.
          ResetData = true;

          // Reset the CheckSum
          this.CheckSum = "";
        }

        /// <summary>
        /// Copies the text box back into the record through Parse against the column definition.
        /// Any exception from Parse propagates to the calling button handler, which rolls back and
        /// shows an alert.
        /// </summary>
        public virtual void GetUIData()
        {
          this.DataSource.Parse(this.PriorityLevel.Text, BasePriorityLevelTable.PriorityLevel);
        }

        
        /// <summary>
        /// Creates a BaseClasses.Data.OrderBy object that defines how the
        /// records will be sorted.  To customize the sort order, modify your
        /// PriorityLevelRecordControl class to override
        /// the CreateOrderBy method.  You may access many properties
        /// of the underlying data table that will be affected by this
        /// SortOrder clause by using the DataTable's
        /// static properties on the BasePriorityLevelTable class.
        /// </summary>
        public virtual OrderBy CreateOrderBy()
        {
          // Sorting comes entirely from CurrentSortOrder, which Control_Init restores from session
          // and LoadViewState restores from view state.
          return CurrentSortOrder;
        }

        /// <summary>
        /// Creates a WhereClause in order to restrict the data rows that will be
        /// displayed by this control.  To apply a filter on the grid, first drag
        /// the control onto the page.  Then, in the HTML source window,
        /// instantiate a WhereClause in PriorityLevelRecordControl.aspx.cs.  Set the RunQuery
        /// property of the 'where' to false if you want to prevent query 
        /// execution.
        /// 
        /// Then add an individual search clause. You may
        /// access the underlying data table's most common fields by using the
        /// static properties on the BasePriorityLevelTable class.
        /// </summary>
        /// <returns></returns>
        public virtual WhereClause CreateWhereClause()
        {
            // Clears any inner filter left on PriorityLevelTable.Instance before a fresh clause is
            // built.
            PriorityLevelTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();

            // Create a where clause for the filter specified by the user.
            
          // Create the filter PriorityLevelFilter
          if (MiscUtils.IsValueSelected(this.PriorityLevelFilter))
          {
            
            // Create where clause for the filter PriorityLevelFilter
            WhereClause wcPriorityLevelFilter = new WhereClause();
            
            // Selected items are counted first so the catch-all entries can be judged. With
            // "--ANY--" and one real value selected, the count is 2 and "--ANY--" is deselected,
            // leaving only the real value. When "--ANY--" is the only selection, it stays
            // selected.
            int selected=0;
            foreach (ListItem li in PriorityLevelFilter.Items)
            {
            	if (li.Selected) ++selected;
            }
            
            foreach (ListItem li in PriorityLevelFilter.Items)
            {
            	if (li.Selected)
            	{
                      if (li.Value == "--ANY--" || li.Value == "--PLEASE_SELECT--")
                      {
                          // The deselection changes the list box state itself, not only the query
                          // being built.
                          if(selected > 1) li.Selected = false;
                      }                        
                    }
                    
                  if (li.Selected)
                  { 
                       // Each remaining selected value is ORed in as an exact match, and the
                       // combined group is then ANDed onto the main clause.
                       wcPriorityLevelFilter.iOR(BasePriorityLevelTable.PriorityLevel, BaseFilter.ComparisonOperator.EqualsTo, li.Value, false, false);
                  }
                }
            
            wc.iAND(wcPriorityLevelFilter);
          }
          
        // Create the search 'PriorityLevelSearchArea
        if (MiscUtils.IsValueSelected(this.PriorityLevelSearchArea))
        {
          // Create where clause for the search 'PriorityLevelSearchArea
          if (PriorityLevelSearchArea.Text.StartsWith("..."))
              PriorityLevelSearchArea.Text =PriorityLevelSearchArea.Text.Substring(3, PriorityLevelSearchArea.Text.Length-3);
          // Strips leading and trailing "..." markers, such as those FormatSuggestions adds, and
          // writes the result back to the text box. For example, "...low..." becomes "low..." and
          // then "low".
          if (PriorityLevelSearchArea.Text.EndsWith("..."))
              PriorityLevelSearchArea.Text = PriorityLevelSearchArea.Text.Substring(0, PriorityLevelSearchArea.Text.Length-3);
            
          // The value is checked again because stripping can leave an empty text.
          if (MiscUtils.IsValueSelected(this.PriorityLevelSearchArea))
          {
            WhereClause wcPriorityLevelSearchArea = new WhereClause();

            // Matches rows whose priority level contains the text. MiscUtils.GetSelectedValue
            // receives the session value as well as the text box.
            wcPriorityLevelSearchArea.iOR(BasePriorityLevelTable.PriorityLevel, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.PriorityLevelSearchArea, this.GetFromSession(PriorityLevelSearchArea)), true, false);
            wc.iAND(wcPriorityLevelSearchArea);
          }
        }
        
          // Create the 'QueryString' filter on PriorityID
          bool run;
            // run is true when either the filter or the search has a value in the controls or in
            // session. In that case the query-string key is ignored.
            run=false;
          if (MiscUtils.IsValueSelected(this.PriorityLevelFilter) || this.InSession(this.PriorityLevelFilter))
          {
            run = true;
          }
            
          if (MiscUtils.IsValueSelected(this.PriorityLevelSearchArea) || this.InSession(this.PriorityLevelSearchArea))
          {
            run = true;
          }
          if (run)
          {
            return wc;
          }
                   // With no filter or search, the PriorityLevel query-string parameter selects a
                   // row by PriorityID and is also stored in Session["SelectedID"]. An XML key has
                   // its PriorityID column extracted; any other value is compared as it is.
                   string qsPriorityLevel =  this.Page.Request.QueryString["PriorityLevel"];
                   if (qsPriorityLevel != null && qsPriorityLevel.Length > 0)
                   {
                   HttpContext.Current.Session["SelectedID"] = qsPriorityLevel;                    // Apply the QueryString parameter as a filter to this datagrid.
                      if (BaseClasses.Data.KeyValue.IsXmlKey(qsPriorityLevel))
                      {
                          KeyValue pkValue = KeyValue.XmlToKey(qsPriorityLevel);
                          wc.iAND(BasePriorityLevelTable.PriorityID, BaseFilter.ComparisonOperator.EqualsTo, pkValue.GetColumnValue(BasePriorityLevelTable.PriorityID).ToString());
                      }
                      else
                      {
                          wc.iAND(BasePriorityLevelTable.PriorityID, BaseFilter.ComparisonOperator.EqualsTo, qsPriorityLevel);
                      }

            return wc;
        }
        
        else
        {
            // Without the parameter, no condition is added to the clause.
            return wc;
        }
        }
        

        /// <summary>
        /// Creates a WhereClause in order to restrict the data rows that will be
        /// displayed by this control.  To apply a filter on the grid, first drag
        /// the control onto the page.  Then, in the HTML source window,
        /// instantiate a WhereClause in PriorityLevelRecordControl.aspx.cs.  Set the RunQuery
        /// property of the 'where' to false if you want to prevent query 
        /// execution.
        /// 
        /// Then add an individual search clause. You may
        /// access the underlying data table's most common fields by using the
        /// static properties on the BasePriorityLevelTable class.
        /// </summary>
        /// <returns></returns>
        public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
        {
            // This overload serves auto-completion. It takes the filter from session rather than
            // from the list box, and the search text from its arguments.
            PriorityLevelTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();

            // Create a where clause for the filter: 'PriorityLevelFilter'.
            // If this field is appearing as a text input box. Otherwise
            // the block of code for dropdown/checkbox list control should be
            // used.
            string t = (string)HttpContext.Current.Session["AppRelatvieVirtualPath"];
            // The session key joins the session id, the stored app-relative path and a fixed
            // suffix. An unset value adds no condition.
            string f = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + t + "PriorityLevelFilter_Ajax"];

            if( MiscUtils.IsValueSelected(f))
            {
                wc.iAND(BasePriorityLevelTable.PriorityLevel, BaseFilter.ComparisonOperator.EqualsTo, f, false, false);
            }

            // The search applies only when the caller names PriorityLevelSearchArea as the source.
            if (MiscUtils.IsValueSelected(searchText) && fromSearchControl == "PriorityLevelSearchArea")
            {
                string searchToken = searchText;
                // Both trims start from searchText rather than searchToken. For "...low..." the
                // first gives "low...", and the second then replaces it with "...low". The result
                // is then trimmed of spaces.
                if (searchText.StartsWith("..."))
                {
                    searchToken = searchText.Substring(3, searchText.Length - 3);
                }
                
                if (searchText.EndsWith("..."))
                {
                    searchToken = searchText.Substring(0, searchText.Length - 3);
                }
                
                searchToken = searchToken.Trim();
                if (MiscUtils.IsValueSelected(searchText ))
                {
                    WhereClause wcPriorityLevelSearchArea = new WhereClause();

                    // Words-starting mode ORs two alternatives: the column begins with the token,
                    // or the column contains the separator argument followed by the token. The
                    // separator argument is prepended to the token exactly as given.
                    if (StringUtils.InvariantLCase(AutoTypeAheadSearch).Equals("wordsstartingwithsearchstring"))
                    {
                        wcPriorityLevelSearchArea.iOR(BasePriorityLevelTable.PriorityLevel, BaseFilter.ComparisonOperator.BeginsWith, searchToken, true, false);
                        wcPriorityLevelSearchArea.iOR(BasePriorityLevelTable.PriorityLevel, BaseFilter.ComparisonOperator.Contains, AutoTypeAheadWordSeparators + searchToken, true, false);
               
                    }
                    // "anywhereinstring"
                    else
                    {
                        // Any other mode matches the token anywhere in the column.
                        wcPriorityLevelSearchArea.iOR(BasePriorityLevelTable.PriorityLevel, BaseFilter.ComparisonOperator.Contains, searchToken, true, false);
                        
                    }

                        wc.iAND(wcPriorityLevelSearchArea);
                }
            }
            return wc;
        }

        // Return strings for auto completion functionality.
        public virtual string[] GetAutoCompletionList_PriorityLevelSearchArea(string prefixText, int count)
        {

            ArrayList matches = new ArrayList();

            // Reads up to five batches of 100 rows, passing the loop counter as the page argument,
            // so at most 500 rows are examined. The loop stops early once count suggestions are
            // collected or a batch returns fewer than 100 rows.
            int searchTime = 0;
            WhereClause wc = CreateWhereClause(prefixText, "PriorityLevelSearchArea", "WordsStartingWithSearchString", "[^a-zA-Z0-9]");         
            // Additional records are needed since some strings returned from database might be made up of more than one word and
            // result in duplicate strings after column values are properly parsed using string delimeters.
            while (matches.Count < count && searchTime < 5)
            {
                  // Retrieve the record list from the table.
                  PriorityLevelRecord[] recordList = BasePriorityLevelTable.GetRecords(wc, null, searchTime, 100);

            string textToFind = "";
            foreach (PriorityLevelRecord rec in recordList)
            {
                if (matches.Count >= count)
                {
                    break;
                }
                textToFind = rec.Format(BasePriorityLevelTable.PriorityLevel);

                // Each formatted value is checked again here for containing the prefix, ignoring
                // case, before FormatSuggestions shapes it. Duplicate suggestions are dropped
                // inside FormatSuggestions.
                if (StringUtils.InvariantUCase(textToFind).Contains(StringUtils.InvariantUCase(prefixText)))
                {
                    // Suggestions are cut to 50 characters, displayed from the start of the
                    // matched word, using the non-alphanumeric class as the word separator
                    // pattern.
                    bool addedToList = FormatSuggestions(prefixText, textToFind, 50, "AtBeginningOfMatchedString", "WordsStartingWithSearchString", "[^a-zA-Z0-9]", matches);
                }
            }

            // A batch shorter than 100 rows means the last page was reached.
            if (recordList.Length < 100)
             {
                        break;
             }

            searchTime++;
            }

            // Suggestions are sorted with the default comparer and then copied into a string array
            // of the same length.
            matches.Sort();

            string[] finalMatches = new string[matches.Count];

            Array.Copy(matches.ToArray(), finalMatches, matches.Count);

            return finalMatches;
        }

        public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
        {
                
            // Finds the prefix case-insensitively. index is -1 when the prefix is absent and 0
            // when the value starts with it, which counts as a match at once.
            int index = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
            string formattedResult = null;
            bool matched = false;
            bool found = false;

            if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring"))
                {
                    if (index != 0)
                    {
                	    // For a match inside the text, a regex looks for a separator character
                	    // followed by the escaped prefix, and index moves to the separator's
                	    // position. For "foo-bar" and prefix "bar", it matches "-bar" at 3.
                	    Regex regEx = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);

				        if (regEx.IsMatch(resultItem))
				        {
					        index = regEx.Match(resultItem).Index;
					        matched = true;
				        }                        

                        // When that position is not a space, the start moves back over the
                        // preceding non-space run: "\S*" plus the separator and the prefix matches
                        // all of "foo-bar" at 0. For "foobar" no separator precedes "bar", so
                        // matched stays false and no suggestion is made.
                        if (index >= 0 && resultItem[index].ToString() != " ")
                        {

                            Regex regExSpace = new Regex(@"\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                            if (regExSpace.IsMatch(resultItem))
				            {
					            index = regExSpace.Match(resultItem).Index;
					            matched = true;
				            }

                        }                        
                    }
                }

                // A suggestion is produced when the prefix starts the value, a word match was
                // found, or the mode is anywhere-in-string; otherwise found stays false.
                if (index == 0 || matched || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
                {
                    
                        if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
                        {
                            
                            // In anywhere mode, the start moves back to the beginning of the
                            // non-space run that holds the prefix.
                            Regex regBegExMatch = new Regex(@"\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);

                            if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
				            {
                                if (regBegExMatch.IsMatch(resultItem))
                                {
                                    index = regBegExMatch.Match(resultItem).Index;
                                    matched = true;
                                }
                            }

                            // With columnLength 50, an 80-character value with index 40 gives
                            // "..." plus its last 40 characters. With index 0 it gives the first
                            // 47 characters plus "...". With index 10 it gives "..." plus 44
                            // characters plus "...", 50 in total.
                            if (resultItem.Length - index <= columnLength)
                            {
                                if (index == 0)
                                {
                                    formattedResult = resultItem;
                                }
                                else
                                { 
                                    formattedResult = "..." + resultItem.Substring(index, resultItem.Length - index);
                                }
                            }
                            else
                            {
                                if (index == 0)
                                {
                                    formattedResult = resultItem.Substring(index, columnLength - 3) + "...";
                                }
                                else
                                {
                                    formattedResult = "..." + resultItem.Substring(index, columnLength - 6) + "...";
                                }
                            }
                        }
                        else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
                        {
                            // Middle mode centres the match in a window of columnLength, with
                            // displayMiddle 25 for a length of 50. Short values are shown whole,
                            // and matches near the end show the last 50 characters. Matches near
                            // the start show the first 50, and others start 25 characters before
                            // the match.
                            int displayMiddle = columnLength / 2;
                            if (resultItem.Length <= columnLength)
                            {
                                formattedResult = resultItem;
                            }
                            else if (index + prefixText.Length == columnLength)
                            {
                                formattedResult = resultItem.Substring(0, columnLength) + "...";
                            }
                            else if (resultItem.Length - index < (columnLength - displayMiddle))
                            {
                                formattedResult = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
                            }
                            else if (index <= displayMiddle)
                            {
                                formattedResult = resultItem.Substring(0, columnLength) + "...";
                            }
                            else
                            {
                                formattedResult = "..." + resultItem.Substring(index - displayMiddle, columnLength) + "...";
                            }
                        }
                        else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
                        {

                            // End mode extends index to the next whitespace after the match start,
                            // or to the end of the value, and shows the text up to that point.
                            // "high level" with index 0 ends at 4 and gives "high...". When that
                            // end lies past columnLength, a window ending there is shown with
                            // leading dots.
                            Regex regExEndOfColumn = new Regex(@"\s", RegexOptions.IgnoreCase);
                            if (regExEndOfColumn.IsMatch(resultItem, index + 1))
                            {
                               index = regExEndOfColumn.Match(resultItem, index + 1).Index;
                            }
                            else
                            {
                                index = resultItem.Length;
                            }
                            

                            if (index > resultItem.Length) index = resultItem.Length;
                            if (index <= columnLength)
                            {
                                if (index == resultItem.Length)
                                    formattedResult = resultItem.Substring(0, index);
                                else
                                    formattedResult = resultItem.Substring(0, index) + "...";
                            }
                            else
                            {
                                if (index == resultItem.Length)
                                {
                                    formattedResult = "..." + resultItem.Substring(index - (columnLength - 3), columnLength - 3);
                                }
                                else
                                {
                                    formattedResult = "..." + resultItem.Substring(index - (columnLength - 6), columnLength - 6) + "...";
                                }
                            }
                        }

                        // if matched text is not in the result then add another regex check to ensure that resultItem can be highligted.
                        int highlightMatch = formattedResult.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
                        // The position of the prefix in the shortened text anchors the line-break
                        // checks; when the prefix was cut away, 0 is used.
                        if (highlightMatch < 0) highlightMatch = 0;

                        // Cuts the suggestion at the first line break at or after that position,
                        // keeping a trailing "..." if there was one, so a multi-line value gives a
                        // single line.
                        Regex regexCheckTag = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase);
                        int charMatch = -1;

                        if (regexCheckTag.IsMatch(formattedResult, highlightMatch))
                        {
                            charMatch = regexCheckTag.Match(formattedResult, highlightMatch).Index;
                        }

                        if (charMatch > -1)
                        {
                            if (formattedResult.EndsWith("..."))
                            {
                                formattedResult = formattedResult.Substring(0, charMatch) + "...";
                            }
                            else
                            {
                                formattedResult = formattedResult.Substring(0, charMatch);
                            }
                        }

                        // A right-to-left search from the same position finds the last line break
                        // before it. Everything up to and including that break is removed, keeping
                        // a leading "...". For "a\nbar" and prefix "bar", the result is "bar".
                        Regex regexCheckTagBackwards = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
                        int charMatchBackwards = -1;

                        if (regexCheckTagBackwards.IsMatch(formattedResult, highlightMatch))
                        {
                            charMatchBackwards = regexCheckTagBackwards.Match(formattedResult, highlightMatch).Index;
                        }

                        if (charMatchBackwards > -1)
                        {
                            if (formattedResult.StartsWith("..."))
                            {
                                formattedResult = "..." + formattedResult.Substring(charMatchBackwards + regexCheckTagBackwards.Match(formattedResult, highlightMatch).Length);
                            }
                            else
                            {
                                formattedResult = formattedResult.Substring(charMatchBackwards + regexCheckTagBackwards.Match(formattedResult, highlightMatch).Length);
                            }
                        }

                        // Duplicates are skipped with a linear Contains over the list. found
                        // reports whether this call added an entry.
                        if (formattedResult != null && !resultList.Contains(formattedResult))
                        {
                            resultList.Add(formattedResult);
                            found = true;
                        }
                }
                return found;
        }

        protected virtual void PopulatePriorityLevelFilter(ArrayList selectedValue, int maxItems)
        {
            // Loads up to maxItems distinct priority level values, unfiltered and sorted
            // ascending, and replaces all existing list items with them.
            WhereClause wc = new WhereClause();            
            OrderBy orderBy = new OrderBy(false, true);
            orderBy.Add(BasePriorityLevelTable.PriorityLevel, OrderByItem.OrderDir.Asc);                        
             string[] distinctValues = BasePriorityLevelTable.GetValues(BasePriorityLevelTable.PriorityLevel, wc, orderBy, maxItems);
                
            this.PriorityLevelFilter.Items.Clear();
            foreach (string val in distinctValues)
            {
              string formattedList;
              // Boolean columns keep the raw value as display text, and other types use the column
              // format. The raw value remains the item value, which the where clause compares
              // against.
              if (BasePriorityLevelTable.PriorityLevel.IsColumnValueTypeBoolean())
              {
                formattedList = val;
              }
              else
              {
                formattedList = BasePriorityLevelTable.PriorityLevel.Format(val);
              }
              ListItem li = new ListItem(formattedList, val);
              this.PriorityLevelFilter.Items.Add(li);
            }
            // The selection is reapplied before the catch-all item is inserted at the top. The
            // catch-all's text comes from the Txt:All resource, and when nothing ends up selected,
            // "--ANY--" is chosen.
            MiscUtils.SetSelectedValue(PriorityLevelFilter, selectedValue);
                this.PriorityLevelFilter.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:All", "testing"), "--ANY--"));
                if (PriorityLevelFilter.SelectedValue == null || PriorityLevelFilter.SelectedValue.Trim() == "")
                {
                    PriorityLevelFilter.SelectedValue = "--ANY--";
                }
    }


        public virtual WhereClause CreateWhereClause_PriorityLevelFilter()
        {

            // Builds the clause for the filter list's own choices, so only the search text is used
            // and never the filter itself. Like CreateWhereClause, it strips "..." markers from
            // the text box as a side effect.
            WhereClause wc = new WhereClause();

            // Create where clause for the search 'PriorityLevelSearchArea
          if (MiscUtils.IsValueSelected(this.PriorityLevelSearchArea))
          {
          if (PriorityLevelSearchArea.Text.StartsWith("..."))
              PriorityLevelSearchArea.Text =PriorityLevelSearchArea.Text.Substring(3, PriorityLevelSearchArea.Text.Length-3);
          if (PriorityLevelSearchArea.Text.EndsWith("..."))
              PriorityLevelSearchArea.Text = PriorityLevelSearchArea.Text.Substring(0, PriorityLevelSearchArea.Text.Length-3);
            
          if (MiscUtils.IsValueSelected(this.PriorityLevelSearchArea))
          {
            WhereClause wcPriorityLevelSearchArea = new WhereClause();

            wcPriorityLevelSearchArea.iOR(BasePriorityLevelTable.PriorityLevel, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.PriorityLevelSearchArea, this.GetFromSession(PriorityLevelSearchArea)), true, false);
            wc.iAND(wcPriorityLevelSearchArea);
          }
          }        

            return wc;
        }

        public virtual WhereClause CreateWhereClause_PriorityLevelSearchArea()
        {

            // The counterpart for the search box: only the selected filter values are used, with
            // the same catch-all handling as in CreateWhereClause, including deselecting list
            // items.
            WhereClause wc = new WhereClause();

            // Create a where clause for the filter PriorityLevelFilter
          if (MiscUtils.IsValueSelected(this.PriorityLevelFilter))
          {
            
            // Create where clause for the filter PriorityLevelFilter
            WhereClause wcPriorityLevelFilter = new WhereClause();
            
            int selected=0;
            foreach (ListItem li in PriorityLevelFilter.Items)
            {
            	if (li.Selected) ++selected;
            }
            
            foreach (ListItem li in PriorityLevelFilter.Items)
            {
            	if (li.Selected)
            	{
                      if (li.Value == "--ANY--" || li.Value == "--PLEASE_SELECT--")
                      {
                          if(selected > 1) li.Selected = false;
                      }                        
                    }
                    
                  if (li.Selected)
                  { 
                       wcPriorityLevelFilter.iOR(BasePriorityLevelTable.PriorityLevel, BaseFilter.ComparisonOperator.EqualsTo, li.Value, false, false);
                  }

                }

            
            wc.iAND(wcPriorityLevelFilter);
          }
          

            return wc;
        }

        /// <summary>
        /// Validates the data.  Override in PriorityLevelRecordControl to add custom validation.
        /// The <see cref="SaveData"/> method calls this function before continuing
        ///  with its processing.  If the data is invalid, throw an exception.
        /// </summary>
        public virtual void Validate()
        {
        }

        public virtual void Delete()
        {

            // A row that was never saved has nothing to delete. Otherwise the key is rebuilt from
            // RecordUniqueId, the XML form that DataBind stores in view state, so deletion works
            // even when DataSource is not loaded.
            if (this.IsNewRecord)
            {
                return;
            }

            KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
            BasePriorityLevelTable.DeleteRecord(pk);
            
        }

        private void Control_PreRender(object sender, System.EventArgs e)
        {
            try
            {
                try
                {
                    // Loading and binding happen in PreRender, after the click handlers have set
                    // their flags, so one reload reflects every change made during the request.
                    // They run inside a transaction and are skipped when a handler has set
                    // ErrorOnPage.
                    DbUtils.StartTransaction();
                    if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
                    {
                        // Load and/or refresh the data if needed.  This will always be needed on the initial page load.
                        // This invokes the CreateWhereClause() on inheriting "Record" class.
                        
                        this.LoadData();
                        this.DataBind();
                    }
                }
                catch (Exception ex)
                {
                    // Failures during loading are shown as a script alert, and EndTransaction in
                    // the outer finally runs either way.
                    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                }
                    
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }

        protected override void SaveControlsToSession()
        {
            base.SaveControlsToSession();

            ArrayList selectedValuesPriorityLevelFilter;
            
            // Save filter controls to values.
            
                    selectedValuesPriorityLevelFilter = MiscUtils.GetSelectedValueList(this.PriorityLevelFilter,null);
                  {
              // Selected filter values are joined with a '$' before each one, so "A" and "B" give
              // "$A$B", and no selection gives an empty string. Control_Init and DataBind split
              // the string again.
              string val="";          
              if (selectedValuesPriorityLevelFilter != null)
              {
                  foreach (string value in selectedValuesPriorityLevelFilter)
                 {
                      val +="$" + value;
                 }                                       
              }            
              
              this.SaveToSession(this.PriorityLevelFilter, val);
              
          }
          
          // The search text, the sort order as XML and the page index are saved under this
          // control's keys. The sort order is written only when it is set.
          this.SaveToSession(this.PriorityLevelSearchArea, this.PriorityLevelSearchArea.Text);
          
            // Save table control properties to the session.

            if (this.CurrentSortOrder != null)
            {
                this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
            }
            this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
        }

        protected void SaveControlsToSession_Ajax()
        {
            
            // ListBox.SelectedValue yields only the first selected value, so auto-completion sees
            // one filter value even when several are selected.
            this.SaveToSession("PriorityLevelFilter_Ajax", this.PriorityLevelFilter.SelectedValue);
          
            this.SaveToSession("PriorityLevelSearchArea_Ajax", this.PriorityLevelSearchArea.Text);
          
            HttpContext.Current.Session["AppRelatvieVirtualPath"] = Page.AppRelativeVirtualPath;
        }

        protected override void ClearControlsFromSession()
        {
            // Called from Control_Init right after the stored values have been read.
            base.ClearControlsFromSession();

            // Clear filter controls values from the session.
          
          this.RemoveFromSession(this.PriorityLevelFilter);
          
          this.RemoveFromSession(this.PriorityLevelSearchArea);
          
            // Clear table properties from the session.
            this.RemoveFromSession(this, "Page_Index");
        }

        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            // Runs after Init on postbacks and overrides what Init restored from session. Empty
            // checksum and new-record values are ignored, so CheckSum stays null, which SaveData
            // treats as nothing to compare.
            string checkSum = (string)this.ViewState["CheckSum"];
            if (checkSum != null && checkSum.Length > 0) this.CheckSum = checkSum;

            string isNewRecord = (string)this.ViewState["IsNewRecord"];
            if (isNewRecord != null && isNewRecord.Length > 0)
            {
                this.IsNewRecord = Boolean.Parse(isNewRecord);
            }

            // SaveViewState writes Page_Index unconditionally, so on a postback this value
            // replaces the one from session. Int32.Parse throws on a malformed value.
            string pageIndex = (string)this.ViewState["Page_Index"];
            if (pageIndex != null)
                this.PageIndex = Int32.Parse(pageIndex);

            // A missing or empty sort order falls back to the same default that Control_Init uses.
            string orderBy = (string)this.ViewState["PriorityLevelRecordControl_OrderBy"];
            if (orderBy != null && orderBy.Length > 0)
                this.CurrentSortOrder = OrderBy.FromXmlString(orderBy);
            else
                this.CurrentSortOrder = new OrderBy(true, true);
        }

        protected override object SaveViewState()
        {
            // The values are placed in ViewState before base.SaveViewState runs, so they are
            // included in the saved state. CheckSum is stored even when it is empty.
            this.ViewState["IsNewRecord"] = this.IsNewRecord.ToString();

            this.ViewState["CheckSum"] = this.CheckSum;

            
            this.ViewState["Page_Index"] = this.PageIndex.ToString();

            if (this.CurrentSortOrder != null)
                this.ViewState["PriorityLevelRecordControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();

            return base.SaveViewState();
        }

        // event handler for SaveData button
        public virtual void SaveDataOnPage()
        {
            // Saves only when the page does not report IsPageRefresh. The pagination and save
            // handlers call this so edits in the text box are written before the view moves.
            if (this.Page.IsPageRefresh == false)
            {
                this.SaveData();
            }
        }
          
        public virtual void PriorityLevelPagination_FirstPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try
            {
                DbUtils.StartTransaction();

            	
            // The current row is saved before moving. A failed save rolls back, sets ErrorOnPage
            // so PreRender skips the reload, and shows the message as an alert.
            SaveDataOnPage();
            
                // Setting DataChanged makes PreRender reload the row at the new index.
                this.PageIndex = 0;
                this.DataChanged = true;
        
        		    this.Page.CommitTransaction(sender);
				}
                catch(Exception ex)
				{
					this.Page.RollBackTransaction(sender);
        		    this.Page.ErrorOnPage = true;
        		
					BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
				}
				finally
				{
	        		DbUtils.EndTransaction();
				}
        }
        
        public virtual void PriorityLevelPagination_LastPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try
            {
                DbUtils.StartTransaction();

            	
            SaveDataOnPage();
            
                // The last index is not known yet; LoadData derives it from TotalPages when
                // DisplayLastPage is set.
                this.DisplayLastPage = true;
                this.DataChanged = true;
        
        		    this.Page.CommitTransaction(sender);
				}
                catch(Exception ex)
				{
					this.Page.RollBackTransaction(sender);
        		    this.Page.ErrorOnPage = true;
        		
					BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
				}
				finally
				{
	        		DbUtils.EndTransaction();
				}
        }
        
        public virtual void PriorityLevelPagination_NextPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try
            {
                DbUtils.StartTransaction();

            	
            SaveDataOnPage();
            
                // There is no upper bound here. LoadData clamps an index past the end to the last
                // fetched row, and the Next button is disabled on the last page.
                PageIndex += 1;
                DataChanged = true;
        
        		    this.Page.CommitTransaction(sender);
				}
                catch(Exception ex)
				{
					this.Page.RollBackTransaction(sender);
        		    this.Page.ErrorOnPage = true;
        		
					BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
				}
				finally
				{
	        		DbUtils.EndTransaction();
				}
        }
        
        public virtual void PriorityLevelPagination_PageSizeButton_Click(object sender, System.EventArgs args)
        {
            try
            {
                DbUtils.StartTransaction();

            	   // The page number box acts as a jump target: text "3" sets PageIndex 2. A save
            	   // happens only while a row is being tracked. Non-numeric text makes
            	   // Convert.ToInt32 throw, which the catch turns into an alert after rolling
            	   // back.
            	   if (this.RecordUniqueId != null)
            	   {
            		   SaveDataOnPage();
            	    }
            	
            this.DataChanged = true;
            
                this.PageIndex = Convert.ToInt32(PriorityLevelPagination.CurrentPage.Text) - 1;
        
        		    this.Page.CommitTransaction(sender);
				}
                catch(Exception ex)
				{
					this.Page.RollBackTransaction(sender);
        		    this.Page.ErrorOnPage = true;
        		
					BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
				}
				finally
				{
	        		DbUtils.EndTransaction();
				}
        }
        
        public virtual void PriorityLevelPagination_PreviousPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try
            {
                DbUtils.StartTransaction();

            	
            SaveDataOnPage();
            
                // Decrements only above 0, and requests a reload only in that case.
                if (PageIndex > 0)
                {
                    PageIndex -=1;
                    DataChanged = true;
                }
        
        		    this.Page.CommitTransaction(sender);
				}
                catch(Exception ex)
				{
					this.Page.RollBackTransaction(sender);
        		    this.Page.ErrorOnPage = true;
        		
					BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
				}
				finally
				{
	        		DbUtils.EndTransaction();
				}
        }
        
        protected virtual void PriorityLevelFilter_SelectedIndexChanged(object sender, System.EventArgs args)
        {
            DataChanged = true;
        }
        
        public virtual void PriorityLevelCopyButton_Click(object sender, ImageClickEventArgs args)
        {
			// The {PK} placeholder makes ModifyRedirectUrl require a current record. When none is
			// available it throws NoRecSelected, which cancels the redirect and shows an alert.
			string url = "../PriorityLevel/AddPriorityLevelPage.aspx?PriorityLevel={PK}";
			
			bool redirect = true;
			string redirectUrl = null;
			string oldUrl = redirectUrl;
			
            try
            {
                DbUtils.StartTransaction();

                // The URL passes first through this control's ModifyRedirectUrl and then through
                // the page's, and both calls run inside the transaction.
                url = ModifyRedirectUrl(url, "", false);
			    url = Page.ModifyRedirectUrl(url, "", false);

        		    this.Page.CommitTransaction(sender);
			}
            catch(Exception ex)
			{
				this.Page.RollBackTransaction(sender);
				redirect = false;
    		    this.Page.ErrorOnPage = true;
    		
			BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
			finally
			{
        		DbUtils.EndTransaction();
			}
			
			// The redirect runs after the finally block, so the ThreadAbortException that
			// Response.Redirect raises does not reach the catch. ShouldSaveControlsToSession is
			// set on the page first.
			if (redirect)
			{
				this.Page.ShouldSaveControlsToSession = true;
				this.Page.Response.Redirect(url);
			}
			else if (oldUrl != null && !redirect)
			{
				this.Page.ShouldSaveControlsToSession = true;
				this.Page.CloseWindow(true);
			}
		}
		
        public virtual void PriorityLevelDeleteButton_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                DbUtils.StartTransaction();

            	
            // Skipped on a page refresh. DataSource is normally unset while click handlers run, so
            // GetRecord reloads the row from RecordUniqueId. When there is no record, the delete
            // aborts with a localized error.
            if (!Page.IsPageRefresh)
            {
                if (GetRecord() == null)
                {
                    throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "testing"));
                }
                
                
                this.Delete();
                
                // ResetData is set as well as DataChanged, so PreRender loads whichever row now
                // sits at PageIndex.
                DataChanged = true;
                ResetData = true;
            }
        
        		    this.Page.CommitTransaction(sender);
				}
                catch(Exception ex)
				{
					this.Page.RollBackTransaction(sender);
        		    this.Page.ErrorOnPage = true;
        		
					BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
				}
				finally
				{
	        		DbUtils.EndTransaction();
				}
        }
        
        public virtual void PriorityLevelNewButton_Click(object sender, ImageClickEventArgs args)
        {
			// Follows the same flow as the copy button, but the URL has no placeholder, so
			// ModifyRedirectUrl does not require a selected record.
			string url = "../PriorityLevel/AddPriorityLevelPage.aspx";
			
			bool redirect = true;
			string redirectUrl = null;
			string oldUrl = redirectUrl;
			
            try
            {
                DbUtils.StartTransaction();

                url = ModifyRedirectUrl(url, "", false);
			    url = Page.ModifyRedirectUrl(url, "", false);

        		    this.Page.CommitTransaction(sender);
			}
            catch(Exception ex)
			{
				this.Page.RollBackTransaction(sender);
				redirect = false;
    		    this.Page.ErrorOnPage = true;
    		
			BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
			finally
			{
        		DbUtils.EndTransaction();
			}
			
			if (redirect)
			{
				this.Page.ShouldSaveControlsToSession = true;
				this.Page.Response.Redirect(url);
			}
			else if (oldUrl != null && !redirect)
			{
				this.Page.ShouldSaveControlsToSession = true;
				this.Page.CloseWindow(true);
			}
		}
		
        public virtual void PriorityLevelRefreshButton_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                // Sets ResetData on the PriorityLevelRecordControl found by id on the page, so
                // PreRender reloads it.
                DbUtils.StartTransaction();

            	
            ((PriorityLevelRecordControl)this.Page.FindControlRecursively("PriorityLevelRecordControl")).ResetData = true;
        
        		    this.Page.CommitTransaction(sender);
				}
                catch(Exception ex)
				{
					this.Page.RollBackTransaction(sender);
        		    this.Page.ErrorOnPage = true;
        		
					BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
				}
				finally
				{
	        		DbUtils.EndTransaction();
				}
        }
        
        public virtual void PriorityLevelResetButton_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                DbUtils.StartTransaction();

            	
            // Clears the filter selection and the search text, and drops RecordUniqueId. PageIndex
            // is kept, so the next load shows the row at that index in the unfiltered list.
            this.PriorityLevelFilter.ClearSelection();
          
            this.PriorityLevelSearchArea.Text = "";
          
          this.RecordUniqueId = null;
          DataChanged = true;
        
        		    this.Page.CommitTransaction(sender);
				}
                catch(Exception ex)
				{
					this.Page.RollBackTransaction(sender);
        		    this.Page.ErrorOnPage = true;
        		
					BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
				}
				finally
				{
	        		DbUtils.EndTransaction();
				}
        }
        
        public virtual void PriorityLevelSaveButton_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                DbUtils.StartTransaction();

            	
            // Saves through SaveDataOnPage. A checksum conflict or a parse failure rolls the
            // transaction back and is shown as an alert.
            SaveDataOnPage();
        
        		    this.Page.CommitTransaction(sender);
				}
                catch(Exception ex)
				{
					this.Page.RollBackTransaction(sender);
        		    this.Page.ErrorOnPage = true;
        		
					BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
				}
				finally
				{
	        		DbUtils.EndTransaction();
				}
        }
        
        public virtual void PriorityLevelFilterButton_Click(object sender, EventArgs args)
        {

            try
            {
                DbUtils.StartTransaction();
            
            // This handler only flags a reload. PreRender then calls LoadData, whose
            // CreateWhereClause reads the posted filter and search values.
            DataChanged = true;

        		    this.Page.CommitTransaction(sender);
				}
                catch(Exception ex)
				{
					this.Page.RollBackTransaction(sender);
        		    this.Page.ErrorOnPage = true;
        		
					BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
				}
				finally
				{
	        		DbUtils.EndTransaction();
				}
        }
      
        public virtual void PriorityLevelSearchButton_Click(object sender, EventArgs args)
        {

            try
            {
                DbUtils.StartTransaction();
            
            DataChanged = true;

        		    this.Page.CommitTransaction(sender);
				}
                catch(Exception ex)
				{
					this.Page.RollBackTransaction(sender);
        		    this.Page.ErrorOnPage = true;
        		
					BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
				}
				finally
				{
	        		DbUtils.EndTransaction();
				}
        }
      
        
          /// <summary>
          /// DataChanged and ResetData start false on every request. They are set by the handlers,
          /// read in PreRender, and not kept in view state.
          /// </summary>
          private bool _DataChanged = false;

          /// <summary>
          /// Unlike those flags, IsNewRecord is written to view state in SaveViewState and read
          /// back in LoadViewState.
          /// </summary>
          private bool _IsNewRecord = true;
          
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
        
          private bool _ResetData = false;
        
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
             /// Holds the shown row's key in XML form directly in view state, so it survives
             /// postbacks without SaveViewState. GetRecord and Delete rebuild the row or its key
             /// from it.
             /// </summary>
             public string RecordUniqueId
             {
                 get
                 {
                     return (string)this.ViewState["BasePriorityLevelRecordControl_Rec"];
                 }
                 set
                 {
                     this.ViewState["BasePriorityLevelRecordControl_Rec"] = value;
                 }
             }
        

      /// <summary>
      /// The loaded row lasts only for the current request. LoadData sets it, and DataBind,
      /// SaveData and GetRecord read it.
      /// </summary>
      private PriorityLevelRecord _DataSource = null;

      public PriorityLevelRecord DataSource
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
      /// Checksum of the row as first displayed, carried in view state; DataBind fills it and
      /// SaveData compares it.
      /// </summary>
      private string _checkSum;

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

      /// <summary>
      /// The number of matching rows, which is also the page count because each page shows one row.
      /// Only LoadData sets it, so it is 0 until LoadData runs on each request.
      /// </summary>
      private int _TotalPages = 0;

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

      /// <summary>
      /// Zero-based index of the shown row within the filtered, sorted result. It is kept in view
      /// state and handed over through session.
      /// </summary>
      private int _PageIndex = 0;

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

      /// <summary>
      /// Set by the last-page handler and consumed by LoadData; it is not persisted.
      /// </summary>
      private bool _DisplayLastPage = false;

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

      /// <summary>
      /// Restored from session in Control_Init and from view state in LoadViewState, and null only
      /// before Control_Init assigns it.
      /// </summary>
      private BaseClasses.Data.OrderBy _CurrentSortOrder = null;

      public BaseClasses.Data.OrderBy CurrentSortOrder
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


        
      /// <summary>
      /// Each child control accessor searches this control's tree by id on every access and casts
      /// the result to the expected type, so renaming a control in the markup breaks the matching
      /// accessor.
      /// </summary>
      public System.Web.UI.WebControls.TextBox PriorityLevel {
        get {
            return (System.Web.UI.WebControls.TextBox)this.FindControlRecursively("PriorityLevel");
        }
      }

      public System.Web.UI.WebControls.ImageButton PriorityLevelCopyButton {
        get {
            return (System.Web.UI.WebControls.ImageButton)this.FindControlRecursively("PriorityLevelCopyButton");
        }
      }

      public System.Web.UI.WebControls.ImageButton PriorityLevelDeleteButton {
        get {
            return (System.Web.UI.WebControls.ImageButton)this.FindControlRecursively("PriorityLevelDeleteButton");
        }
      }

      public System.Web.UI.WebControls.ListBox PriorityLevelFilter {
        get {
            return (System.Web.UI.WebControls.ListBox)this.FindControlRecursively("PriorityLevelFilter");
        }
      }

      public IThemeButton PriorityLevelFilterButton {
        get {
            return (IThemeButton)this.FindControlRecursively("PriorityLevelFilterButton");
        }
      }

      public System.Web.UI.WebControls.Literal PriorityLevelLabel {
        get {
            return (System.Web.UI.WebControls.Literal)this.FindControlRecursively("PriorityLevelLabel");
        }
      }

      public System.Web.UI.WebControls.Literal PriorityLevelLabel1 {
        get {
            return (System.Web.UI.WebControls.Literal)this.FindControlRecursively("PriorityLevelLabel1");
        }
      }

      public System.Web.UI.WebControls.ImageButton PriorityLevelNewButton {
        get {
            return (System.Web.UI.WebControls.ImageButton)this.FindControlRecursively("PriorityLevelNewButton");
        }
      }

      /// <summary>
      /// The pagination control is reached through IPaginationShort, which exposes the First, Last,
      /// Next, Previous and page size buttons and the page text fields used by
      /// BindPaginationControls.
      /// </summary>
      public IPaginationShort PriorityLevelPagination {
        get {
            return (IPaginationShort)this.FindControlRecursively("PriorityLevelPagination");
        }
      }

      public System.Web.UI.WebControls.ImageButton PriorityLevelRefreshButton {
        get {
            return (System.Web.UI.WebControls.ImageButton)this.FindControlRecursively("PriorityLevelRefreshButton");
        }
      }

      public System.Web.UI.WebControls.ImageButton PriorityLevelResetButton {
        get {
            return (System.Web.UI.WebControls.ImageButton)this.FindControlRecursively("PriorityLevelResetButton");
        }
      }

      public System.Web.UI.WebControls.ImageButton PriorityLevelSaveButton {
        get {
            return (System.Web.UI.WebControls.ImageButton)this.FindControlRecursively("PriorityLevelSaveButton");
        }
      }

      public System.Web.UI.WebControls.TextBox PriorityLevelSearchArea {
        get {
            return (System.Web.UI.WebControls.TextBox)this.FindControlRecursively("PriorityLevelSearchArea");
        }
      }

      public IThemeButton PriorityLevelSearchButton {
        get {
            return (IThemeButton)this.FindControlRecursively("PriorityLevelSearchButton");
        }
      }

      public System.Web.UI.WebControls.Literal PriorityLevelTitle {
        get {
            return (System.Web.UI.WebControls.Literal)this.FindControlRecursively("PriorityLevelTitle");
        }
      }


      // The definition of strongly typed methods that were defined on the DataSource wrapper.
      
      public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
      {
          // Errors while loading the record are ignored, so URLs without placeholders still work.
          // When the URL contains "{" and no record was found, a localized NoRecSelected error is
          // thrown instead.
          PriorityLevelRecord rec = null;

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
            throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "testing"));
         }

          return base.ModifyRedirectUrl(url, arg, rec, bEncrypt);
      }

      public PriorityLevelRecord GetRecord()
      {
        
        // Prefers the row already loaded in this request. Otherwise it reloads the row from the
        // database by RecordUniqueId, and it returns null when neither is available.
        if (this.DataSource != null)
          return this.DataSource;
		
		// Load the record again from its unique id if no DataSource is set.
		if (RecordUniqueId != null)
		{
			return BasePriorityLevelTable.GetRecord(RecordUniqueId, true);
		}
        
        return null;
      }

      /// <summary>
      /// Hides Control.Page behind the application page type, so members such as GetResourceValue,
      /// CommitTransaction and ErrorOnPage are reachable. The cast throws if the control sits on
      /// another page type.
      /// </summary>
      public new BaseApplicationPage Page
      {
        get
        {
          return ((BaseApplicationPage)base.Page);
        }
      }
    }
  
}
