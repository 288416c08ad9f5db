using System;

namespace testing.UI.Controls.SelectEditRolesPage {

/// <summary>
/// Edit-form control that shows one Roles record per page. Filters, search, pagination and
/// concurrency checking are all kept in this class.
/// </summary>
public class BaseRolesRecordControl : BaseApplicationRecordControl
{
        /// <summary>
        /// The handlers are attached here so that overrides of Control_Init, Control_Load and
        /// Control_PreRender take effect.
        /// </summary>
        public BaseRolesRecordControl()
        {
          this.Init += new System.EventHandler(this.Control_Init);
          this.Load += new System.EventHandler(this.Control_Load);
          this.PreRender += new System.EventHandler(this.Control_PreRender);
        }

        // To customize, override this method in RolesRecordControl.
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
          // Register the event handlers.

          this.RolesPagination.FirstPage.Click += new System.Web.UI.ImageClickEventHandler(this.RolesPagination_FirstPage_Click);
          this.RolesPagination.LastPage.Click += new System.Web.UI.ImageClickEventHandler(this.RolesPagination_LastPage_Click);
          this.RolesPagination.NextPage.Click += new System.Web.UI.ImageClickEventHandler(this.RolesPagination_NextPage_Click);
          this.RolesPagination.PageSizeButton.Click += new System.EventHandler(this.RolesPagination_PageSizeButton_Click);
          this.RolesPagination.PreviousPage.Click += new System.Web.UI.ImageClickEventHandler(this.RolesPagination_PreviousPage_Click);
          this.RoleFilter.SelectedIndexChanged += new System.EventHandler(this.RoleFilter_SelectedIndexChanged);
          this.UserIDFilter.SelectedIndexChanged += new System.EventHandler(this.UserIDFilter_SelectedIndexChanged);

          // Setup filters.
          if (!this.Page.IsPostBack && this.InSession(this.RoleFilter))
            {
              string sessionValue = this.GetFromSession(this.RoleFilter);
              if (sessionValue != null)
                {
                  // The value comes from SaveControlsToSession as "$v1$v2...". This only runs on
                  // the first request, before ClearControlsFromSession below removes the stored
                  // value.
                  string[] values = sessionValue.Split('$');
                  int count = 0;
                  foreach (string value in values)
                    {
                      // The saved string always begins with "$" (see SaveControlsToSession), so
                      // the first element after the split is empty and is skipped here. For
                      // example, "Admin" and "Clerk" are stored as "$Admin$Clerk", which splits
                      // into "", "Admin" and "Clerk", and only "Admin" and "Clerk" are added. An
                      // empty element later in the string is still added.
                      if (count != 0 || !(value.ToString().Equals("")))
                        {
                          this.RoleFilter.Items.Add(value);
                          this.RoleFilter.Items.FindByValue(value).Selected = true;
                        }
                      count++;
                    }
                  // Every item, including ones added above, is selected so that the restored
                  // filter takes effect on the first query.
                  foreach (System.Web.UI.WebControls.ListItem li1 in this.RoleFilter.Items)
                    {
                      li1.Selected = true;
                    }
                }
            }
          if (!this.Page.IsPostBack && this.InSession(this.RolesSearchArea))
            {
              this.RolesSearchArea.Text = this.GetFromSession(this.RolesSearchArea);
            }
          if (!this.Page.IsPostBack && this.InSession(this.UserIDFilter))
            {
              string sessionValue = this.GetFromSession(this.UserIDFilter);
              if (sessionValue != null)
                {
                  string[] values = sessionValue.Split('$');
                  int count = 0;
                  foreach (string value in values)
                    {
                      if (count != 0 || !(value.ToString().Equals("")))
                        {
                          this.UserIDFilter.Items.Add(value);
                          this.UserIDFilter.Items.FindByValue(value).Selected = true;
                        }
                      count++;
                    }
                  foreach (System.Web.UI.WebControls.ListItem li1 in this.UserIDFilter.Items)
                    {
                      li1.Selected = true;
                    }
                }
            }
          this.RolesCopyButton.Click += new System.Web.UI.ImageClickEventHandler(this.RolesCopyButton_Click);
          this.RolesDeleteButton.Click += new System.Web.UI.ImageClickEventHandler(this.RolesDeleteButton_Click);
          this.RolesNewButton.Click += new System.Web.UI.ImageClickEventHandler(this.RolesNewButton_Click);
          this.RolesRefreshButton.Click += new System.Web.UI.ImageClickEventHandler(this.RolesRefreshButton_Click);
          this.RolesResetButton.Click += new System.Web.UI.ImageClickEventHandler(this.RolesResetButton_Click);
          this.RolesSaveButton.Click += new System.Web.UI.ImageClickEventHandler(this.RolesSaveButton_Click);
          
          // Register the save button as a postback trigger.
          
          this.Page.RegisterPostBackTrigger(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RolesSaveButton"), BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "RolesRecordControlUpdatePanel"));
 
        
          // Setup user lookup control.
          System.Web.UI.AttributeCollection attrs = this.UserId1AddRecordLink.Attributes;
          // The popup page gets the UniqueID of UserId1 as Target and LastName as DFKA.
          attrs["RedirectUrl"] = attrs["RedirectUrl"] + "?Target=" + this.UserId1.UniqueID + "&DFKA=LastName";
          // The inline handler opens the add-user page in a new window and returns false, so a
          // normal click does not post back.
          this.UserId1AddRecordLink.Attributes["onClick"] = "window.open('" + this.UserId1AddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
          // This server handler runs only if a postback from this button reaches the server.
          this.UserId1AddRecordLink.Click += new System.Web.UI.ImageClickEventHandler(this.UserId1AddRecordLink_Click);
          this.RolesFilterButton.Button.Click += new System.EventHandler(this.RolesFilterButton_Click);
          this.RolesSearchButton.Button.Click += new System.EventHandler(this.RolesSearchButton_Click);

          this.Role.SelectedIndexChanged += new System.EventHandler(this.Role_SelectedIndexChanged);
          this.UserId1.SelectedIndexChanged += new System.EventHandler(this.UserId1_SelectedIndexChanged);

          // The sort order survives in session across visits. Page_Index is read with "0" as the
          // default. Both are read before ClearControlsFromSession removes Page_Index.
          if (this.InSession(this, "Order_By"))
            this.CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
          else
            this.CurrentSortOrder = new BaseClasses.Data.OrderBy(true, true);
          // Convert.ToInt32 throws if the stored value is not numeric.
          this.PageIndex = System.Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));
        
          // Clean up session
          this.ClearControlsFromSession();
        }
        
        // To customize, override this method in RolesRecordControl.
        protected virtual void Control_Load(object sender, System.EventArgs e)
        {
            // These single values are read back by the four-argument CreateWhereClause overload
            // under keys built from the session ID, the path stored in SaveControlsToSession_Ajax
            // and the "_Ajax" name. Saving them on every Load keeps the type-ahead query in step
            // with the filters currently shown.
            this.SaveControlsToSession_Ajax();
          // Show confirmation message on Click
          this.RolesDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "testing") + "'));");
        }               

        // This method is called by Control_PreRender and SaveData, if
        // the data for the current record needs to be reloaded.
        // To customize, override this method in RolesRecordControl.
        public virtual void LoadData()
        {
            // Build the WhereClause to determine the record to be retrieved.
            BaseClasses.Data.WhereClause wc = this.CreateWhereClause();



            // The panel is looked up on the page and may be absent. Every use checks for null.
            System.Web.UI.WebControls.Panel panel = (System.Web.UI.WebControls.Panel)Page.FindControlRecursively("RolesRecordControlPanel");
            if (panel != null)
            {
                panel.Visible = true;
            }

            // if the WC is null, display no data.
            if (wc == null || wc.RunQuery == false)
            {
              // With no query to run, an empty record is bound and the panel is hidden.
              this.DataSource = new testing.Business.RolesRecord();
              if (panel != null)
              {
                  panel.Visible = false;
              }
              return;
            }

            // Retrieve the total count of records (for pagination)
            this.TotalPages = testing.Business.BaseRolesTable.GetRecordCount(wc);

            // Adjust current page, in case we are Display last page.
            if (this.DisplayLastPage) {
              // With one record per page, the page count is the record count. For 0 records this
              // gives -1, which the empty-list branch below resets to 0.
              this.PageIndex = this.TotalPages-1;
            }

            // Create the OrderBy clause
            BaseClasses.Data.OrderBy orderByClause = this.CreateOrderBy();
      
            // Only the first MAX_BATCH_SIZE records are fetched. PageIndex is clamped to this list
            // below, so it never passes MAX_BATCH_SIZE - 1.
            testing.Business.RolesRecord[] recList = testing.Business.BaseRolesTable.GetRecords(wc, orderByClause, BaseClasses.Data.BaseTable.MIN_PAGE_NUMBER, BaseClasses.Data.BaseTable.MAX_BATCH_SIZE);


            // Check to see if the records exist
            if (recList.Length == 0)
            {
                // With no matching records, the index is reset, a blank record is bound and the
                // key is cleared.
                this.PageIndex = 0;
                this.DataSource = new  testing.Business.RolesRecord(); // get a dummy empty record
                this.RecordUniqueId = null;

                if (panel != null)
                {
                    panel.Visible = false;
                }

                return;
            }

            // Next Page increments PageIndex without a bound, so the limit is applied here.
            if (this.PageIndex >= recList.Length)
            {
                this.PageIndex = recList.Length-1;
            }
            else if (this.PageIndex < 0) { 
                this.PageIndex = 0;
            }

            // The record at PageIndex is re-read by its key so that DataSource holds the full
            // record.
            this.DataSource =  testing.Business.BaseRolesTable.GetRecord(recList[this.PageIndex].GetID().ToXmlString(), true);
            
        }
        

        // To customize, override this method in RolesRecordControl.
        public override void DataBind()
        {
            base.DataBind();

            // Make sure that the DataSource is initialized.
            if (this.DataSource == null) {
                return;
            }

            // A checksum is only taken when CheckSum is blank, so it keeps the value from when the
            // record was first shown. SaveData compares that value with a freshly loaded copy to
            // detect edits by another user.
            if (this.DataSource.IsCreated && this.DataSource.GetID().ToXmlString() != this.RecordUniqueId) this.CheckSum = ""; // another record is shown now
            if (this.DataSource.GetCheckSumValue() != null)
            {
                if (this.CheckSum == null || CheckSum.Trim().Length == 0)
                {
                    this.CheckSum = this.DataSource.GetCheckSumValue().Value;
                }
            }

            // Pagination state depends on TotalPages and PageIndex, which LoadData sets.
            this.BindPaginationControls();

		  // Setup the filter controls.

    System.Collections.ArrayList RoleFilterList = null;

    // The session string keeps its leading empty element here, unlike in Control_Init.
    if (this.GetFromSession(this.RoleFilter) != null) {
    	RoleFilterList = new System.Collections.ArrayList();
    	string[] lst = this.GetFromSession(this.RoleFilter).Split('$');
    	foreach (string s in lst){
    		RoleFilterList.Add(s);
    	}
    }

   	// Up to 500 distinct filter entries are loaded. The selection is taken from the list box, with
   	// the session list passed as the second argument.
   	this.PopulateRoleFilter((BaseClasses.Utils.MiscUtils.GetSelectedValueList(this.RoleFilter, RoleFilterList)), 500);



    System.Collections.ArrayList UserIDFilterList = null;

    if (this.GetFromSession(this.UserIDFilter) != null) {
    	UserIDFilterList = new System.Collections.ArrayList();
    	string[] lst = this.GetFromSession(this.UserIDFilter).Split('$');
    	foreach (string s in lst){
    		UserIDFilterList.Add(s);
    	}
    }

   	this.PopulateUserIDFilter((BaseClasses.Utils.MiscUtils.GetSelectedValueList(this.UserIDFilter, UserIDFilterList)), 500);

            // Setup the dropdowns 
    
        if (this.DataSource.RoleSpecified) {
            // The selected value is the record's own Role. An unsaved record gets the column
            // default. A saved record with no Role gets no selection. Up to 100 items are listed.
            this.PopulateRoleDropDownList(this.DataSource.Role, 100);
        } else if (!this.DataSource.IsCreated) {
          this.PopulateRoleDropDownList(testing.Business.BaseRolesTable.Role.DefaultValue, 100);
        } else {
          this.PopulateRoleDropDownList(null, 100);
        }
        if (this.DataSource.UserId0Specified) {
            this.PopulateUserId1DropDownList(this.DataSource.UserId0.ToString(), 100);
        } else if (!this.DataSource.IsCreated) {
          this.PopulateUserId1DropDownList(testing.Business.BaseRolesTable.UserId0.DefaultValue, 100);
        } else {
          this.PopulateUserId1DropDownList(null, 100);
        }
            // Load the Record Id of the loaded record so that it is accessible on the client
            // This is needed throughout the lifetime of this control, so it is stored in 
            // in the ViewState.
            
            // In new record state, the RecordUniqueId is blank to
            // reflect that the Data Source does not currently have a "working" record
            // which has a Unique key associated with it.
            this.IsNewRecord = true;
            // Only a record that exists in the database gets a key. For a new record
            // RecordUniqueId is not changed here, and IsNewRecord stays true so Delete does
            // nothing.
            if (this.DataSource.IsCreated) {
              this.IsNewRecord = false;
              this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
            }
    }
        
        protected virtual void BindPaginationControls() 
        {
            // Setup the pagination controls
            
            // Bind the buttons for RolesRecordControl pagination
            this.RolesPagination.FirstPage.Enabled = !(this.PageIndex == 0);
            // If the first part of the && fails, the last-page test alone decides. For example,
            // with TotalPages 0 and PageIndex 0, 0 == -1 is false, which would enable the button,
            // so the check below disables it.
            this.RolesPagination.LastPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
            if (TotalPages == 0) {
              this.RolesPagination.LastPage.Enabled = false; // effectively disable if there are no pages.
            }
            this.RolesPagination.NextPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
            if (TotalPages == 0) {
              this.RolesPagination.NextPage.Enabled = false; // effectively disable if there are no pages.
            }
            this.RolesPagination.PreviousPage.Enabled = !(this.PageIndex == 0);

            // Bind the pagination labels
            if (this.TotalPages > 0) {
                // The label is 1-based: index 0 of 5 pages shows "1" of "5".
                this.RolesPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
            } else {
                this.RolesPagination.CurrentPage.Text = "0";
            }
            this.RolesPagination.TotalPages.Text = this.TotalPages.ToString();
    
        }

        // To customize, override this method in RolesRecordControl.
        // This method is called by SaveDataOnPage, if
        // the data for the current record needs to be saved.
        public virtual void SaveData()
        {
            // 1. Load the existing record from the database. Since we save the entire record, this ensures 
            // that fields that are not displayed also properly initialized.
            this.LoadData();

            // Check to see if the record was changed by another user.
            if (this.DataSource.GetCheckSumValue() != null && this.CheckSum != null &&
                CheckSum != this.DataSource.GetCheckSumValue().Value)
            {
                // The exception carries a localized message. Each button handler catches it, rolls
                // back the transaction and shows the message in an alert. Nothing is written
                // because Save has not run yet.
                throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "testing"));
            }

            // 2. Validate the data.  Override Validate in RolesRecordControl to add custom validation.
            this.Validate();

            // 3. Set the values in the record with data from UI controls.  Override in RolesRecordControl to set additional fields.
            this.GetUIData();

            // 4. Save in the database.
            // We should not save the record if the data did not change. This
            // will save a database hit and avoid triggering any database triggers.
            if (this.DataSource.IsAnyValueChanged) {
            	this.DataSource.Save();
            }


            // Set DataChanged to true so that the Data Source is re-populated before Save and Postback events.
            this.DataChanged = true;
            // Together with DataChanged, this makes Control_PreRender reload and rebind the saved
            // record instead of keeping the posted form values.
            this.ResetData = true;
            // Blanking the checksum lets the next DataBind take the checksum of the record as just
            // saved, so the next save is not reported as a conflict.
            this.CheckSum = "";
        }

        // To customize, override this method in RolesRecordControl.
        public virtual void GetUIData()
        {

            // Values are read from the posted request rather than from control state and parsed
            // into the Role and UserId0 columns.
            this.DataSource.Parse(BaseClasses.Utils.MiscUtils.GetValueSelectedPageRequest(Role), testing.Business.BaseRolesTable.Role);



            this.DataSource.Parse(BaseClasses.Utils.MiscUtils.GetValueSelectedPageRequest(UserId1), testing.Business.BaseRolesTable.UserId0);

		}


        public virtual BaseClasses.Data.OrderBy CreateOrderBy()
        {
            //  The CurrentSortOrder is initialized in Control_Init.
            
            return  this.CurrentSortOrder;
        }

        // To customize, override this method in RolesRecordControl.
        public virtual BaseClasses.Data.WhereClause CreateWhereClause()
        {
            // The table instance is shared, so its inner filter is cleared before every query.
            testing.Business.RolesTable.Instance.InnerFilter = null;
            BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();



            // Compose the WHERE clause consisting of:
            // 1. User selected filter criteria.
            // 2. User selected search criteria.


            // 1. Add filter expressions to the where clause.

		    // Compose the Where clause for filter RoleFilter
            if (BaseClasses.Utils.MiscUtils.IsValueSelected(this.RoleFilter)) {
              // iterate through the list items and add them to where clause
              BaseClasses.Data.WhereClause whereClauseRoleFilter = new BaseClasses.Data.WhereClause();

              
              // Building dynamic criteria.
              // Checking if there are more than 1 item in the Listbox & whether any item in the list box is 'Any' or 'Pleaseselect. 
              // Any - means that the user would select and see all the records 
              // end result is that if from 'Any' if more than 1 items are selected, uncount the 'Any'
              int count = 0;
              // Counts the selected items so that the "All" or "Please select" entries can be
              // dropped when real values are selected too.
              foreach (System.Web.UI.WebControls.ListItem li in this.RoleFilter.Items) {
                 if (li.Selected) {
                      count++;
                 }
              }

              foreach (System.Web.UI.WebControls.ListItem li in this.RoleFilter.Items) {
                   if(li.Selected){
                      // For example, with "--ANY--" and "Admin" both selected the count is 2.
                      // "--ANY--" is deselected, and the clause becomes Role = 'Admin'. The
                      // deselection changes the list box itself, so it also shows on the rendered
                      // page.
                      if(li.Value == "--ANY--" || li.Value == "--PLEASE_SELECT--"){
                         if(count>1)
                            li.Selected = false;
                      }
                   }
                   // Each remaining selected value adds an equality term. The terms are ORed
                   // together and then ANDed into the main clause.
                   if (li.Selected) {
                        whereClauseRoleFilter.iOR(testing.Business.BaseRolesTable.Role, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, li.Value, false, false);
                   }
              }



              // Add where clause to the main wC
              wc.iAND(whereClauseRoleFilter);

            }






		    // Compose the Where clause for search RolesSearchArea
		    if (BaseClasses.Utils.MiscUtils.IsValueSelected(this.RolesSearchArea)) {
		      // Clean up Text on the Server
		      if (this.RolesSearchArea.Text.StartsWith("..."))
		        this.RolesSearchArea.Text = this.RolesSearchArea.Text.Substring(3, this.RolesSearchArea.Text.Length-3);
		      // Suggestions are shown with "..." markers, so a picked suggestion such as
		      // "...Manager" is searched as "Manager". The cleaned text is written back to the
		      // text box.
		      if (this.RolesSearchArea.Text.EndsWith("..."))
		        this.RolesSearchArea.Text = this.RolesSearchArea.Text.Substring(0, this.RolesSearchArea.Text.Length-3);
		    }
		    // Checked again because removing the markers can leave the text empty.
		    if (BaseClasses.Utils.MiscUtils.IsValueSelected(this.RolesSearchArea)) {
		        
              BaseClasses.Data.WhereClause whereClauseRolesSearchArea = new BaseClasses.Data.WhereClause();
              // The search is a Contains match on Role.
              whereClauseRolesSearchArea.iOR(testing.Business.BaseRolesTable.Role, BaseClasses.Data.BaseFilter.ComparisonOperator.Contains, BaseClasses.Utils.MiscUtils.GetSelectedValue(this.RolesSearchArea, this.GetFromSession(this.RolesSearchArea)), true, false );



              // Add where clause to the main wC
              wc.iAND(whereClauseRolesSearchArea);

          }




		    // Compose the Where clause for filter UserIDFilter
            if (BaseClasses.Utils.MiscUtils.IsValueSelected(this.UserIDFilter)) {
              // iterate through the list items and add them to where clause
              BaseClasses.Data.WhereClause whereClauseUserIDFilter = new BaseClasses.Data.WhereClause();

              
              // Building dynamic criteria.
              // Checking if there are more than 1 item in the Listbox & whether any item in the list box is 'Any' or 'Pleaseselect. 
              // Any - means that the user would select and see all the records 
              // end result is that if from 'Any' if more than 1 items are selected, uncount the 'Any'
              int count = 0;
              foreach (System.Web.UI.WebControls.ListItem li in this.UserIDFilter.Items) {
                 if (li.Selected) {
                      count++;
                 }
              }

              foreach (System.Web.UI.WebControls.ListItem li in this.UserIDFilter.Items) {
                   if(li.Selected){
                      if(li.Value == "--ANY--" || li.Value == "--PLEASE_SELECT--"){
                         if(count>1)
                            li.Selected = false;
                      }
                   }
                   if (li.Selected) {
                        whereClauseUserIDFilter.iOR(testing.Business.BaseRolesTable.UserId0, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, li.Value, false, false);
                   }
              }



              // Add where clause to the main wC
              wc.iAND(whereClauseUserIDFilter);

            }



            // Return the filtered where clause if any filter is in use
            bool filteringOn = false;

            // A filter counts as in use if it has a value now or one saved in session. Then the
            // filtered clause is returned even if it has no terms.
            if (BaseClasses.Utils.MiscUtils.IsValueSelected(this.RoleFilter) || this.InSession(this.RoleFilter))
               filteringOn = true;


            if (BaseClasses.Utils.MiscUtils.IsValueSelected(this.RolesSearchArea) || this.InSession(this.RolesSearchArea))
               filteringOn = true;


            if (BaseClasses.Utils.MiscUtils.IsValueSelected(this.UserIDFilter) || this.InSession(this.UserIDFilter))
               filteringOn = true;






            // The query-string key is used only when no filter or search is in use.
            if (filteringOn)
              return wc;
            

            // A record key on the query string ("Roles") selects that single record. It is also
            // stored in session under "SelectedID".
            String sRecordUniqueId = Page.Request.QueryString["Roles"];
            if (sRecordUniqueId != null && sRecordUniqueId.Length > 0) {
              // Page is being called with a key.  Build a where clause using key instead of what was passed in.
              System.Web.HttpContext.Current.Session["SelectedID"] = sRecordUniqueId;
              // The key may arrive as an XML key or as the plain RoleID value. Both forms produce
              // the same equality test on RoleID.
              if (BaseClasses.Data.KeyValue.IsXmlKey(sRecordUniqueId)) {
                BaseClasses.Data.KeyValue pkValue = BaseClasses.Data.KeyValue.XmlToKey(sRecordUniqueId);
                wc.iAND(testing.Business.BaseRolesTable.RoleID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, pkValue.GetColumnValue(testing.Business.BaseRolesTable.RoleID).ToString());
              } else {
                wc.iAND(testing.Business.BaseRolesTable.RoleID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, sRecordUniqueId);
              }
              return wc;
            }

            // With no filters and no key, the empty clause selects all records.
            return wc;
        }

		    /// <summary>
		    /// This overload builds the type-ahead query. Filter values come only from session keys
		    /// written by SaveControlsToSession_Ajax, not from the controls on the page.
		    /// </summary>
		    public virtual BaseClasses.Data.WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
	    {
            testing.Business.RolesTable.Instance.InnerFilter = null;
            BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();
		      // The code below formats the received search text for use when querying the data store
		      // - Words Starting With Search String - finds items starting with the search term, or containing a word separator followed by the search term
		      // - Others find items that contain the search term

    // Add filter expressions to the where clause.
          string appRelativeVirtualPath = (string) System.Web.HttpContext.Current.Session["AppRelatvieVirtualPath"];

    // Compose the Where clause for filter RoleFilter
          string filterRoleFilter = (string) System.Web.HttpContext.Current.Session[System.Web.HttpContext.Current.Session.SessionID + appRelativeVirtualPath + "RoleFilter_Ajax"];
          // Only a single Role value is applied, matched by equality.
          if (BaseClasses.Utils.MiscUtils.IsValueSelected(filterRoleFilter)) {
            wc.iAND(testing.Business.BaseRolesTable.Role, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, filterRoleFilter, false, false);   
          }






			    // Compose the Where clause for search RolesSearchArea

          string searchRolesSearchArea;

          // Search text counts only when it comes from RolesSearchArea. The "..." markers that
          // suggestions add are removed before querying.
          if (BaseClasses.Utils.MiscUtils.IsValueSelected(searchText) && fromSearchControl == "RolesSearchArea") {

              // Clean up Text on the Server
              searchRolesSearchArea = searchText;
              if (searchText.StartsWith("..."))
                searchRolesSearchArea = searchText.Substring(3, searchText.Length-3);
              if (searchText.EndsWith("..."))
                searchRolesSearchArea = searchText.Substring(0, searchText.Length-3);
              searchRolesSearchArea = searchRolesSearchArea.Trim();

            if (BaseClasses.Utils.MiscUtils.IsValueSelected(searchText))
            {
              BaseClasses.Data.WhereClause whereClauseRolesSearchArea = new BaseClasses.Data.WhereClause();

              // In word-start mode, a row matches when Role starts with the text or contains a
              // separator followed by the text. The two terms are ORed.
              if (BaseClasses.Utils.StringUtils.InvariantLCase(AutoTypeAheadSearch).Equals("wordsstartingwithsearchstring")) {
                whereClauseRolesSearchArea.iOR(testing.Business.BaseRolesTable.Role, BaseClasses.Data.BaseFilter.ComparisonOperator.StartsWith, searchRolesSearchArea, true, false);
                whereClauseRolesSearchArea.iOR(testing.Business.BaseRolesTable.Role, BaseClasses.Data.BaseFilter.ComparisonOperator.Contains, AutoTypeAheadWordSeparators + searchRolesSearchArea, true, false);
              } else {
                // Any other mode matches the text anywhere in Role.
                whereClauseRolesSearchArea.iOR(testing.Business.BaseRolesTable.Role, BaseClasses.Data.BaseFilter.ComparisonOperator.Contains, searchRolesSearchArea, true, false);
              }

              // Add where clause to the main wC
              wc.iAND(whereClauseRolesSearchArea);

          }

        }




    // Compose the Where clause for filter UserIDFilter
          string filterUserIDFilter = (string) System.Web.HttpContext.Current.Session[System.Web.HttpContext.Current.Session.SessionID + appRelativeVirtualPath + "UserIDFilter_Ajax"];
          if (BaseClasses.Utils.MiscUtils.IsValueSelected(filterUserIDFilter)) {
            wc.iAND(testing.Business.BaseRolesTable.UserId0, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, filterUserIDFilter, false, false);   
          }

            return wc;
        }

            
    public virtual string[] GetAutoCompletionList_RolesSearchArea(string prefixText, int count)
    {
        System.Collections.ArrayList itemList = new System.Collections.ArrayList();
        int pageIndex = 0;
        // "[^a-zA-Z0-9]" treats any non-alphanumeric character as a word separator.
        BaseClasses.Data.WhereClause wc = this.CreateWhereClause(prefixText, "RolesSearchArea", "WordsStartingWithSearchString", "[^a-zA-Z0-9]");
        // At most 5 pages of 100 records (500 records) are scanned. Scanning stops earlier once
        // count suggestions are collected or a page comes back short.
        while (itemList.Count < count && pageIndex < 5) {
          testing.Business.RolesRecord[] recList = testing.Business.BaseRolesTable.GetRecords(wc, null, pageIndex, 100);
          string searchItem = "";
          foreach (testing.Business.RolesRecord rec in recList)
          {
              if (itemList.Count >= count) {
                break;
              }
              // search for an item that whose string starts with the given search text:
              searchItem = rec.Format(testing.Business.BaseRolesTable.Role);
              // This case-insensitive check skips records whose formatted Role does not contain
              // the typed text, before any suggestion formatting.
              if (BaseClasses.Utils.StringUtils.InvariantUCase(searchItem).Contains(BaseClasses.Utils.StringUtils.InvariantUCase(prefixText)))
              {
                  // Each suggestion is cut to 50 characters with "..." markers. Duplicates are
                  // left out by FormatSuggestions.
                  bool dupFound = FormatSuggestions(prefixText, searchItem, 50, "AtBeginningOfMatchedString", "WordsStartingWithSearchString", "[^a-zA-Z0-9]", itemList);
              }
          }
          // A page with fewer than 100 records is the last one.
          if (recList.Length < 100) {
            // there are no more pages to retrieve, so break out of looping
            break;
          }
          pageIndex++;
        }
        // Suggestions are returned in sort order, not database order.
        itemList.Sort();
        string[] resultList = new string[itemList.Count];
        System.Array.Copy(itemList.ToArray(), resultList, itemList.Count);
        return resultList;
    }

    public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, System.Collections.ArrayList resultList)
    {
            // The position of the search text is found case-insensitively. It is -1 when the text
            // is not in the item.
            int startPos = BaseClasses.Utils.StringUtils.InvariantLCase(resultItem).IndexOf(BaseClasses.Utils.StringUtils.InvariantLCase(prefixText));
            string prefix = null;
            bool matchFound = false;
            bool isItemAdded = false;

            // In word-start mode, a match that is not at position 0 is moved to the start of a
            // word. For "Sys-Admin" with prefix "adm", IndexOf gives 4. r1 ("[^a-zA-Z0-9]adm")
            // matches "-Adm" at 3. Because '-' is not a space, r2 also takes the preceding
            // non-space run "Sys", so startPos ends up at 0 and the whole item is shown.
            if (BaseClasses.Utils.StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && startPos != 0) {
              // search for the prefix text as a string that starts with one of the word separator characters
              // Match chars like [\s,], and then add an addition char in a separate test if required.
              // This way we find the correct start position on the first character only when the word starts with a symbol
              System.Text.RegularExpressions.Regex r1 = new System.Text.RegularExpressions.Regex(AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
              if (r1.IsMatch(resultItem)) {
                startPos = r1.Match(resultItem).Index;
                matchFound = true;
              }
              // When the character at the match is a symbol rather than a space, r2 steps back
              // over the non-space characters before it. This keeps symbols such as "(" inside the
              // displayed suggestion.
              if (startPos >= 0 && resultItem[startPos].ToString() != " ") {
                // if the the match was not a space, then add an additional non-match symbol to the start pos
                // This ensures that symbols like the ( character get included in the match string
                System.Text.RegularExpressions.Regex r2 = new System.Text.RegularExpressions.Regex(@"\S*" + AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                if (r2.IsMatch(resultItem)) {
                  startPos = r2.Match(resultItem).Index;
                  matchFound = true;
                }
              }
            }

            // An item becomes a suggestion if the text is at its start, a word-start match was
            // found above, or the mode is "anywhereinstring".
            if (startPos == 0 || matchFound || BaseClasses.Utils.StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring")) {
              // The item begins with the search text, it is therefore a suggestion (or we are in Anywhere In String mode)
              if (BaseClasses.Utils.StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring")) {
                // At the beginning of the matched string - matching chars beyond the matched string and replace with ...
                System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(@"\S*" + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                if (BaseClasses.Utils.StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && r.IsMatch(resultItem)) {
                  // find all characters, then match with the previous match to ensure we start at the word
                  startPos = r.Match(resultItem).Index;
                  matchFound = true;
                }
                // The display is limited to columnLength characters, counting the "..." markers.
                // With 50 and an 80-character item, a match at 0 gives the first 47 characters
                // plus "...". A match at 10 gives "..." plus 44 characters plus "...". Both are 50
                // in total.
                if (resultItem.Length - startPos <= columnLength) {
                  if (startPos == 0) {
                    prefix = resultItem;
                  } else {
                    prefix = "..." + resultItem.Substring(startPos, resultItem.Length - startPos);
                  }
                } else {
                  if (startPos == 0) {
                    prefix = resultItem.Substring(startPos, columnLength-3) + "...";
                    } else {
                    prefix = "..." + resultItem.Substring(startPos, columnLength-6) + "...";
                  }
                }
              } else if (BaseClasses.Utils.StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring")) {
                // In the middle of the matched string - matching chars before and after the matched string and replace with ..
                int centerAdjust = columnLength / 2;
                // The item is shown whole when it fits within columnLength. The remaining branches
                // centre the match in the window.
                if (resultItem.Length <= columnLength) {
                  prefix = resultItem;
                } else if (startPos + prefixText.Length == columnLength) {
                  // item is at the end of the string
                  prefix = resultItem.Substring(0, columnLength) + "...";
                } else if (resultItem.Length - startPos < (columnLength - centerAdjust)) {
                  // item is at the end of string
                  prefix = "..." + resultItem.Substring(resultItem.Length-columnLength, columnLength);
                } else if (startPos <= centerAdjust) {
                  // item is at the beginning of the string
                  prefix = resultItem.Substring(0,columnLength) + "...";
                } else {
                  prefix = "..." + resultItem.Substring(startPos-(centerAdjust), columnLength) + "...";
                }
              } else if (BaseClasses.Utils.StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring")) {
                // At the end of the matched string (i.e. at the next occurrence of a word separator char after the matched string) 
                // - removing chars after the matched string and appending with ..
                // Find next blank space
                System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(@"\s", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                // The cut point is the first whitespace after the match start. When there is none,
                // the item runs to its end.
                if (r.IsMatch(resultItem, startPos + 1)) {
                  startPos = r.Match(resultItem, startPos + 1).Index;
                } else {
                  startPos = resultItem.Length;
                }
                if (startPos > resultItem.Length) {
                  startPos = resultItem.Length;
                }
                // A cut point within columnLength keeps the text from the start. Otherwise only
                // the last columnLength characters before the cut are kept, with room left for the
                // "..." markers.
                if (startPos <= columnLength) {
                  if (startPos == resultItem.Length){
                    prefix = resultItem.Substring(0, startPos);
                  } else {
                    prefix = resultItem.Substring(0, startPos) + "...";
                  }
                } else {
                  if (startPos == resultItem.Length) {
                    prefix = "..." + resultItem.Substring(startPos-(columnLength-3), columnLength-3);
                  } else {
                    prefix = "..." +  resultItem.Substring(startPos-(columnLength-6), columnLength-6) + "...";
                  }
                }
              }
              // Find if there is any newline characters before or after the matched string, and set the prefix start / end position accordingly
              int prefixStartPos = prefix.IndexOf(prefixText, System.StringComparison.InvariantCultureIgnoreCase);
              if (prefixStartPos < 0) prefixStartPos = 0;
              // The suggestion is cut at the first line break after the match, keeping a trailing
              // "..." if there was one. Multi-line values therefore show only the line that
              // matched.
              System.Text.RegularExpressions.Regex rn = new System.Text.RegularExpressions.Regex(@"(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
              int newLineChar = -1;
              if (rn.IsMatch(prefix, prefixStartPos)) {
                  newLineChar = rn.Match(prefix, prefixStartPos).Index;
              }
              if (newLineChar > -1) {
                if (prefix.EndsWith("...")) {
                  prefix = prefix.Substring(0, newLineChar)+"...";
                } else {
                  prefix = prefix.Substring(0, newLineChar);
                }
              }
              // With RightToLeft, the search runs backwards from the match, so the suggestion
              // starts after the last line break before the match. A leading "..." is kept.
              System.Text.RegularExpressions.Regex rp = new System.Text.RegularExpressions.Regex(@"(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase|System.Text.RegularExpressions.RegexOptions.RightToLeft);
              newLineChar = -1;
              if (rp.IsMatch(prefix, prefixStartPos)) {
                  newLineChar = rp.Match(prefix, prefixStartPos).Index;
              }
              if (newLineChar > -1) {
                if (prefix.StartsWith("...")) {
                  prefix = "..." + prefix.Substring(newLineChar+rp.Match(prefix, prefixStartPos).Length);
                } else {
                  prefix = prefix.Substring(newLineChar+rp.Match(prefix, prefixStartPos).Length);
                }
              }
              // Duplicate display strings are added only once. The return value is true only when
              // this call added an item.
              if (prefix != null && !resultList.Contains(prefix))
              {
                  resultList.Add(prefix);
                  isItemAdded = true;
              }
            }
            return isItemAdded;
    }

    protected virtual void PopulateRoleFilter(System.Collections.ArrayList selectedValue, int maxItems)
    {
        BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();



        BaseClasses.Data.OrderBy orderBy = new BaseClasses.Data.OrderBy(false, true);

        orderBy.Add(testing.Business.BaseRolesTable.Role, BaseClasses.Data.OrderByItem.OrderDir.Asc);
        // Up to maxItems Role values, in ascending order.
        string[] valueList = testing.Business.BaseRolesTable.GetValues(testing.Business.BaseRolesTable.Role, wc, orderBy, maxItems);

        this.RoleFilter.Items.Clear();
        foreach (string itemValue in valueList)
        {
              string itemText;
              // Boolean columns show the raw value. Other columns use the column's formatting.
              if (testing.Business.BaseRolesTable.Role.IsColumnValueTypeBoolean()) {
                  itemText = itemValue;
              } else {
                itemText = testing.Business.BaseRolesTable.Role.Format(itemValue);
              }
              System.Web.UI.WebControls.ListItem li = new System.Web.UI.WebControls.ListItem(itemText, itemValue);
              this.RoleFilter.Items.Add(li);
        }




        BaseClasses.Utils.MiscUtils.SetSelectedValue(this.RoleFilter, (selectedValue));

        
        // The "All" entry is value "--ANY--", which the where-clause builders drop when other
        // items are selected.
        this.RoleFilter.Items.Insert(0, new System.Web.UI.WebControls.ListItem(Page.GetResourceValue("Txt:All", "testing"), "--ANY--"));
        // "All" is selected only when the restored selection is empty.
        if ((this.RoleFilter.SelectedValue == null || this.RoleFilter.SelectedValue.Trim() == "")) {
            this.RoleFilter.SelectedValue = "--ANY--";
        }
    }
    protected virtual void PopulateUserIDFilter(System.Collections.ArrayList selectedValue, int maxItems)
    {
        BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();



        BaseClasses.Data.OrderBy orderBy = new BaseClasses.Data.OrderBy(false, true);

        orderBy.Add(testing.Business.BaseUsersTable.LastName, BaseClasses.Data.OrderByItem.OrderDir.Asc);

        string otherDisplayText = Page.GetResourceValue("Txt:Other", "testing");
        this.UserIDFilter.Items.Clear();
        // Users are listed by LastName, up to maxItems.
        foreach (testing.Business.UsersRecord rec in testing.Business.BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems))
        {
            string itemValue = null;
            string itemText = otherDisplayText;
            // A record without UserId0 gets the localized "Other" text and a null value.
            if (rec.UserId0Specified)
            {
                itemValue = rec.UserId0.ToString();
               itemText = rec.Format(testing.Business.BaseUsersTable.LastName);
            }
            System.Web.UI.WebControls.ListItem li = new System.Web.UI.WebControls.ListItem(itemText, itemValue);
            // ListItem equality compares text and value, so the "Other" item and any duplicate
            // name/ID pair are added only once.
            if (this.UserIDFilter.Items.IndexOf(li) < 0) {
                this.UserIDFilter.Items.Add(li);
            }
        }




        // Previous selections are restored before "All" is inserted, so "All" is selected only
        // when nothing else is.
        BaseClasses.Utils.MiscUtils.SetSelectedValue(this.UserIDFilter, (selectedValue));

        
        this.UserIDFilter.Items.Insert(0, new System.Web.UI.WebControls.ListItem(Page.GetResourceValue("Txt:All", "testing"), "--ANY--"));
        if ((this.UserIDFilter.SelectedValue == null || this.UserIDFilter.SelectedValue.Trim() == "")) {
            this.UserIDFilter.SelectedValue = "--ANY--";
        }
    }

    /// <summary>
    /// Builds the clause for the Role filter list from the other controls only: the search text and
    /// the user filter. Like CreateWhereClause, it deselects "--ANY--" in the list and strips "..."
    /// from the search box.
    /// </summary>
    public virtual BaseClasses.Data.WhereClause CreateWhereClause_RoleFilter()
    {
           BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();



            // For the dependent dropdown RoleFilter, add the search text of RolesSearchArea to the where clause. 

            if (BaseClasses.Utils.MiscUtils.IsValueSelected(this.RolesSearchArea)) {
            // Clean up Text on the Server
                if (this.RolesSearchArea.Text.StartsWith("..."))
                    this.RolesSearchArea.Text = this.RolesSearchArea.Text.Substring(3, this.RolesSearchArea.Text.Length-3);
                if (this.RolesSearchArea.Text.EndsWith("..."))
                    this.RolesSearchArea.Text = this.RolesSearchArea.Text.Substring(0, this.RolesSearchArea.Text.Length-3);
            }
            if (BaseClasses.Utils.MiscUtils.IsValueSelected(this.RolesSearchArea)) {

                BaseClasses.Data.WhereClause whereClauseRolesSearchArea = new BaseClasses.Data.WhereClause();
                whereClauseRolesSearchArea.iOR(testing.Business.RolesTable.Role, BaseClasses.Data.BaseFilter.ComparisonOperator.Contains, BaseClasses.Utils.MiscUtils.GetSelectedValue(this.RolesSearchArea, GetFromSession(this.RolesSearchArea)), true, false );



                // Add where clause to the main wC
                wc.iAND(whereClauseRolesSearchArea);
            } 




            // For the dependent dropdown RoleFilter, iterate through the selected items of parent drop down List box UserIDFilter and add it to the where clause. 

            if (BaseClasses.Utils.MiscUtils.IsValueSelected(this.UserIDFilter)) {
              // iterate through the list items and add them to where clause
              BaseClasses.Data.WhereClause whereClauseUserIDFilter = new BaseClasses.Data.WhereClause();

              
              // Building dynamic criteria.
              // Checking if there are more than 1 item in the Listbox & whether any item in the list box is 'Any' or 'Pleaseselect. 
              // Any - means that the user would select and see all the records 
              // end result is that if from 'Any' if more than 1 items are selected, uncount the 'Any'
              int count = 0;
              foreach (System.Web.UI.WebControls.ListItem li in this.UserIDFilter.Items) {
                 if (li.Selected) {
                      count++;
                 }
              }

              foreach (System.Web.UI.WebControls.ListItem li in this.UserIDFilter.Items) {
                   if(li.Selected){
                      if(li.Value == "--ANY--" || li.Value == "--PLEASE_SELECT--"){
                         if(count>1)
                            li.Selected = false;
                      }
                   }
                   if (li.Selected) {
                        whereClauseUserIDFilter.iOR(testing.Business.BaseRolesTable.UserId0, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, li.Value, false, false);
                   }
              }



              // Add where clause to the main wC
              wc.iAND(whereClauseUserIDFilter);

            }




            return wc;
        }
    /// <summary>
    /// Builds the clause for the search box from the two filter lists only. It deselects "--ANY--"
    /// the same way as CreateWhereClause.
    /// </summary>
    public virtual BaseClasses.Data.WhereClause CreateWhereClause_RolesSearchArea()
    {
           BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();



            // For the dependent control RolesSearchArea, iterate through the selected items of parent drop down List box RoleFilter and add it to the where clause. 

            if (BaseClasses.Utils.MiscUtils.IsValueSelected(this.RoleFilter)) {
              // iterate through the list items and add them to where clause
              BaseClasses.Data.WhereClause whereClauseRoleFilter = new BaseClasses.Data.WhereClause();

              
              // Building dynamic criteria.
              // Checking if there are more than 1 item in the Listbox & whether any item in the list box is 'Any' or 'Pleaseselect. 
              // Any - means that the user would select and see all the records 
              // end result is that if from 'Any' if more than 1 items are selected, uncount the 'Any'
              int count = 0;
              foreach (System.Web.UI.WebControls.ListItem li in this.RoleFilter.Items) {
                 if (li.Selected) {
                      count++;
                 }
              }

              foreach (System.Web.UI.WebControls.ListItem li in this.RoleFilter.Items) {
                   if(li.Selected){
                      if(li.Value == "--ANY--" || li.Value == "--PLEASE_SELECT--"){
                         if(count>1)
                            li.Selected = false;
                      }
                   }
                   if (li.Selected) {
                        whereClauseRoleFilter.iOR(testing.Business.BaseRolesTable.Role, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, li.Value, false, false);
                   }
              }



              // Add where clause to the main wC
              wc.iAND(whereClauseRoleFilter);

            }




            // For the dependent control RolesSearchArea, iterate through the selected items of parent drop down List box UserIDFilter and add it to the where clause. 

            if (BaseClasses.Utils.MiscUtils.IsValueSelected(this.UserIDFilter)) {
              // iterate through the list items and add them to where clause
              BaseClasses.Data.WhereClause whereClauseUserIDFilter = new BaseClasses.Data.WhereClause();

              
              // Building dynamic criteria.
              // Checking if there are more than 1 item in the Listbox & whether any item in the list box is 'Any' or 'Pleaseselect. 
              // Any - means that the user would select and see all the records 
              // end result is that if from 'Any' if more than 1 items are selected, uncount the 'Any'
              int count = 0;
              foreach (System.Web.UI.WebControls.ListItem li in this.UserIDFilter.Items) {
                 if (li.Selected) {
                      count++;
                 }
              }

              foreach (System.Web.UI.WebControls.ListItem li in this.UserIDFilter.Items) {
                   if(li.Selected){
                      if(li.Value == "--ANY--" || li.Value == "--PLEASE_SELECT--"){
                         if(count>1)
                            li.Selected = false;
                      }
                   }
                   if (li.Selected) {
                        whereClauseUserIDFilter.iOR(testing.Business.BaseRolesTable.UserId0, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, li.Value, false, false);
                   }
              }



              // Add where clause to the main wC
              wc.iAND(whereClauseUserIDFilter);

            }




            return wc;
        }
    /// <summary>
    /// Builds the clause for the user filter list from the Role filter and the search text. It
    /// leaves out the user filter's own selection.
    /// </summary>
    public virtual BaseClasses.Data.WhereClause CreateWhereClause_UserIDFilter()
    {
           BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();



            // For the dependent dropdown UserIDFilter, iterate through the selected items of parent drop down List box RoleFilter and add it to the where clause. 

            if (BaseClasses.Utils.MiscUtils.IsValueSelected(this.RoleFilter)) {
              // iterate through the list items and add them to where clause
              BaseClasses.Data.WhereClause whereClauseRoleFilter = new BaseClasses.Data.WhereClause();

              
              // Building dynamic criteria.
              // Checking if there are more than 1 item in the Listbox & whether any item in the list box is 'Any' or 'Pleaseselect. 
              // Any - means that the user would select and see all the records 
              // end result is that if from 'Any' if more than 1 items are selected, uncount the 'Any'
              int count = 0;
              foreach (System.Web.UI.WebControls.ListItem li in this.RoleFilter.Items) {
                 if (li.Selected) {
                      count++;
                 }
              }

              foreach (System.Web.UI.WebControls.ListItem li in this.RoleFilter.Items) {
                   if(li.Selected){
                      if(li.Value == "--ANY--" || li.Value == "--PLEASE_SELECT--"){
                         if(count>1)
                            li.Selected = false;
                      }
                   }
                   if (li.Selected) {
                        whereClauseRoleFilter.iOR(testing.Business.BaseRolesTable.Role, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, li.Value, false, false);
                   }
              }



              // Add where clause to the main wC
              wc.iAND(whereClauseRoleFilter);

            }






            // Compose the Where clause for search RolesSearchArea
            if (BaseClasses.Utils.MiscUtils.IsValueSelected(this.RolesSearchArea)) {
            // Clean up Text on the Server
                if (this.RolesSearchArea.Text.StartsWith("..."))
                    this.RolesSearchArea.Text = this.RolesSearchArea.Text.Substring(3, this.RolesSearchArea.Text.Length-3);
                if (this.RolesSearchArea.Text.EndsWith("..."))
                    this.RolesSearchArea.Text = this.RolesSearchArea.Text.Substring(0, this.RolesSearchArea.Text.Length-3);
            }
            if (BaseClasses.Utils.MiscUtils.IsValueSelected(this.RolesSearchArea)) {

                BaseClasses.Data.WhereClause whereClauseRolesSearchArea = new BaseClasses.Data.WhereClause();
                whereClauseRolesSearchArea.iOR(testing.Business.RolesTable.Role, BaseClasses.Data.BaseFilter.ComparisonOperator.Contains, BaseClasses.Utils.MiscUtils.GetSelectedValue(this.RolesSearchArea, GetFromSession(this.RolesSearchArea)), true, false );



              // Add where clause to the main wC
              wc.iAND(whereClauseRolesSearchArea);
            } 





            return wc;
        }
    


        // This method is called by SaveData before the record is saved in the database.
        // Add your custom validation to this method.
        public virtual void Validate()
        {
       

        }

        public virtual void Delete()
        {
          // An unsaved record has nothing to delete and no key.
          if (this.IsNewRecord) {
            return ;
          }

          // The key comes from view state and was set by DataBind for the last loaded record.
          BaseClasses.Data.KeyValue pk = BaseClasses.Data.KeyValue.XmlToKey(this.RecordUniqueId);
          testing.Business.BaseRolesTable.DeleteRecord(pk);

        }
        
        /// <summary>
        /// This is the only place outside SaveData where LoadData and DataBind run together.
        /// </summary>
        private void Control_PreRender(object sender, System.EventArgs e)
        {
            // Read data from database. Binding of data to UI controls should be done in the DataBind() method
            try {
              // Open connection for database operations
              BaseClasses.Utils.DbUtils.StartTransaction();
              
              // Nothing is reloaded when a handler has set ErrorOnPage, so the user's input stays
              // on screen next to the error alert.
              if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
                  // Load data from the database and overwrite the user-entered data.
                  // We must disregard whatever data user entered this time.
                  this.LoadData();
                  this.DataBind();
              }
            } catch (System.Exception ex) {
                
                // The error only becomes an alert; ErrorOnPage is not set here. EndTransaction in
                // finally runs on both paths.
                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
                // Close database connection
                BaseClasses.Utils.DbUtils.EndTransaction();
            }

        }  
        protected override void SaveControlsToSession()
        {

            // Save filter controls to values to session
            base.SaveControlsToSession();

            System.Collections.ArrayList selectedValues;

          
            selectedValues = BaseClasses.Utils.MiscUtils.GetSelectedValueList(this.RoleFilter, null);
            string RoleFilter_item = "";
            if (selectedValues != null){
              foreach (string selectedValue in selectedValues) {
                  // Every value gets a "$" in front. "Admin" and "Clerk" become "$Admin$Clerk",
                  // and no selection becomes "".
                  RoleFilter_item = RoleFilter_item + "$" + selectedValue;
              }
            }

            // This is read back by Control_Init on the next first-time load.
            this.SaveToSession(this.RoleFilter, RoleFilter_item);



            this.SaveToSession(this.RolesSearchArea, this.RolesSearchArea.Text);


            selectedValues = BaseClasses.Utils.MiscUtils.GetSelectedValueList(this.UserIDFilter, null);
            string UserIDFilter_item = "";
            if (selectedValues != null){
              foreach (string selectedValue in selectedValues) {
                  UserIDFilter_item = UserIDFilter_item + "$" + selectedValue;
              }
            }

            this.SaveToSession(this.UserIDFilter, UserIDFilter_item);

            // Save table control properties to the session
            if (this.CurrentSortOrder != null)
              this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
            // Page_Index is saved along with the filters. Order_By is saved only when a sort order
            // exists.
            this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
        }

        protected void SaveControlsToSession_Ajax ()
        {
        
          // SelectedValue holds only the first selected item, so the type-ahead query sees at most
          // one value per filter list even when several are selected.
          this.SaveToSession("RoleFilter_Ajax", this.RoleFilter.SelectedValue);
          this.SaveToSession("RolesSearchArea_Ajax", this.RolesSearchArea.Text);
          this.SaveToSession("UserIDFilter_Ajax", this.UserIDFilter.SelectedValue);   
        
          // The type-ahead overload builds its session keys from this path.
          System.Web.HttpContext.Current.Session["AppRelatvieVirtualPath"] = this.Page.AppRelativeVirtualPath; 
        }

        protected override void ClearControlsFromSession()
        {
            base.ClearControlsFromSession();

            // Clear filter controls values from session
            this.RemoveFromSession(this.RoleFilter);
            // Order_By is not removed, so the sort order persists across visits while filters and
            // the page index are used once.
            this.RemoveFromSession(this.RolesSearchArea);
            this.RemoveFromSession(this.UserIDFilter);

            // Clear table properties from the session
            this.RemoveFromSession(this, "Page_Index");
        }
    
        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState); 
            string checkSum = (string)this.ViewState["CheckSum"];
            if (checkSum != null && checkSum.Length > 0) this.CheckSum = checkSum;
            
            // Boolean.Parse accepts only "True" or "False", ignoring case. That is the form
            // written by SaveViewState.
            string isNewRecord = (string)this.ViewState["IsNewRecord"];
            if (isNewRecord != null && isNewRecord.Length > 0)
              this.IsNewRecord = Boolean.Parse(isNewRecord);

            // Load view state for pagination control.
            string pageIndex = (string)this.ViewState["Page_Index"];
            // Int32.Parse throws on a non-numeric value. A missing entry keeps the current
            // PageIndex.
            if (pageIndex != null)
                this.PageIndex = Int32.Parse((string)pageIndex);

            // If no sort order was saved, the same default as in Control_Init is used.
            string orderByStr = (string)ViewState["RolesRecordControl_OrderBy"];
            if (orderByStr != null && orderByStr.Length > 0)
            {
                this.CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(orderByStr);
            }
            else
            {
                this.CurrentSortOrder = new BaseClasses.Data.OrderBy(true, true);
            }

        }     
       
        /// <summary>
        /// IsNewRecord, CheckSum, PageIndex and the sort order are written as strings and read back
        /// in LoadViewState.
        /// </summary>
        protected override object SaveViewState()
        {
            // Save record state and check sum
            this.ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
            this.ViewState["CheckSum"] = this.CheckSum;

            this.ViewState["Page_Index"] = this.PageIndex.ToString();

            if (this.CurrentSortOrder != null)
                this.ViewState["RolesRecordControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();

            return (base.SaveViewState());
        }
        
        /// <summary>
        /// Every navigation and save handler goes through this method, so edits are saved before
        /// moving.
        /// </summary>
        public virtual void SaveDataOnPage()
        {
            // A browser refresh re-posts the last request. Skipping the save then keeps a replay
            // from saving twice.
            if (!this.Page.IsPageRefresh)
              this.SaveData();
        }
        
        // Handlers for Pagination events
        // To customize, override these methods in RolesRecordControl.

        public virtual void RolesPagination_FirstPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            // If SaveDataOnPage throws, PageIndex stays unchanged and ErrorOnPage stops PreRender
            // from reloading. The user stays on the edited record.
            try {
                // Open database connection
                BaseClasses.Utils.DbUtils.StartTransaction();
                
                // Save changes made to the data
                this.SaveDataOnPage();
                
                // go to the first page of the data source
                this.PageIndex = 0;
                this.DataChanged = true;
                
                this.Page.CommitTransaction(sender);
            } catch (Exception ex) {
                this.Page.RollBackTransaction(sender);  
                this.Page.ErrorOnPage = true;
                
                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
                BaseClasses.Utils.DbUtils.EndTransaction();
            }
        }
        public virtual void RolesPagination_LastPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try {
                // Open database connection
                BaseClasses.Utils.DbUtils.StartTransaction();
                
                // Save changes made to the data
                this.SaveDataOnPage();
                
                // Display last record for the Data Source
                this.DisplayLastPage = true;
                // LoadData turns DisplayLastPage into PageIndex = TotalPages - 1.
                this.DataChanged = true;
                
                this.Page.CommitTransaction(sender);
            } catch (Exception ex) {
                this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;
                
                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
                BaseClasses.Utils.DbUtils.EndTransaction();
            }
        }
        public virtual void RolesPagination_NextPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try {
                // Open database connection
                BaseClasses.Utils.DbUtils.StartTransaction();
                
                // Save changes made to the data
                this.SaveDataOnPage();
                
                // go to the next page of the data source
                this.PageIndex += 1;
                // The new index is clamped in LoadData.
                this.DataChanged = true;
                
                this.Page.CommitTransaction(sender);
            } catch (Exception ex) {
                this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;
                
                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
                BaseClasses.Utils.DbUtils.EndTransaction();
            }
        }
	    public virtual void RolesPagination_PageSizeButton_Click(object sender, System.EventArgs args)
        {
            try {
                // Open database connection
                BaseClasses.Utils.DbUtils.StartTransaction();
                
                // Save changes made to the data, but only if the data source not empty
                if (this.RecordUniqueId != null)
                    this.SaveDataOnPage();
                
                // Repopulate the datasource with the new page size
                this.DataChanged = true;
                // The typed page number is 1-based. Non-numeric text throws a FormatException,
                // which is caught and shown as an alert.
                this.PageIndex = System.Convert.ToInt32(this.RolesPagination.CurrentPage.Text)-1;
                
                this.Page.CommitTransaction(sender);
            } catch (Exception ex) {
                this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;
                
                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
                BaseClasses.Utils.DbUtils.EndTransaction();
            }
        }
        /// <summary>
        /// The decrement and reload happen only when PageIndex is above 0.
        /// </summary>
        public virtual void RolesPagination_PreviousPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try {
                // Open database connection
                BaseClasses.Utils.DbUtils.StartTransaction();
                
                // Save changes made to the data
                this.SaveDataOnPage();
                
                // go to the previous page of the data source
                if (this.PageIndex > 0) {
                    this.PageIndex -= 1;
                    this.DataChanged = true;
                }

                this.Page.CommitTransaction(sender);
            } catch (Exception ex) {
                this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;
                
                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
                BaseClasses.Utils.DbUtils.EndTransaction();
            }
        }
        
        // Event Handlers for the filters. To Customize these methods, 
        // override the methods in RolesRecordControl.

        // Call these events on the SelectedIndex change events of their respective controls
        protected virtual void RoleFilter_SelectedIndexChanged(object sender, System.EventArgs args)
        {
            // A changed filter makes PreRender reload the record with the new where clause.
            this.DataChanged = true;
        }
        protected virtual void UserIDFilter_SelectedIndexChanged(object sender, System.EventArgs args)
        {
            this.DataChanged = true;
        }




        // To customize, override this method in RolesRecordControl.
        public virtual BaseClasses.Data.WhereClause CreateWhereClause_RoleDropDownList()
        {
            // By default, we return all records.
            // Customize this code to filter this dropdown list on other conditions.
            BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();

            return wc;
        }

        // To customize, override this method in RolesRecordControl.
        public virtual BaseClasses.Data.WhereClause CreateWhereClause_UserId1DropDownList()
        {
            // By default, we return all records.
            // Customize this code to filter this dropdown list on other conditions.
            BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();

            return wc;
        }


        protected virtual void PopulateRoleDropDownList(string selectedValue, int maxItems)
        {
            //  Setup the WHERE and the ORDER BY clause by calling the CreateWhereClause_RoleDropDownList function.
            // (You can customize the where clause, if you want the dropdown to contain a subset of related records.)
            BaseClasses.Data.WhereClause wc = this.CreateWhereClause_RoleDropDownList();

            // By default, we sort by the display column.
            // You can optimize the performance by changing the ORDER BY clause to reference an
            // an indexed table column.
            BaseClasses.Data.OrderBy orderBy = new BaseClasses.Data.OrderBy(false, true);
            orderBy.Add(testing.Business.RolesTable.Role, BaseClasses.Data.OrderByItem.OrderDir.Asc);

            this.Role.Items.Clear();
            // Up to maxItems Role values are listed, in ascending order.
            foreach (string itemValue in testing.Business.BaseRolesTable.GetValues(testing.Business.BaseRolesTable.Role, wc, orderBy, maxItems))
            {
                string itemText = testing.Business.BaseRolesTable.Role.Format(itemValue);
                System.Web.UI.WebControls.ListItem li = new System.Web.UI.WebControls.ListItem(itemText, itemValue);
                this.Role.Items.Add(li);
            }
            
            // If a selected value was chosen, and it is not in the list of selectable values because 
            // it does not meet the filter requirement, then add it in!
				if ((selectedValue != null && selectedValue.Length > 0) && !BaseClasses.Utils.MiscUtils.SetSelectedValue(Role, selectedValue) && !BaseClasses.Utils.MiscUtils.SetSelectedValue(Role, testing.Business.BaseRolesTable.Role.Format(selectedValue)) ) { 
					// A selected value that is not in the list is added, for example one beyond
					// the maxItems limit. Both the raw and the formatted value are tried first.
					string[] itemText = { testing.Business.BaseRolesTable.Role.Format(selectedValue)};

					System.Web.UI.WebControls.ListItem li = new System.Web.UI.WebControls.ListItem(itemText[0], selectedValue);
                    li.Selected = true;

					// The item goes in at index 0, and "Please select" is then inserted above it.
					this.Role.Items.Insert(0, li); 
				}
            
            // add --Please select-- item using localized resource text
            this.Role.Items.Insert(0, new System.Web.UI.WebControls.ListItem(Page.GetResourceValue("Txt:PleaseSelect", "testing"), "--PLEASE_SELECT--"));
        }

        protected virtual void PopulateUserId1DropDownList(string selectedValue, int maxItems)
        {
            //  Setup the WHERE and the ORDER BY clause by calling the CreateWhereClause_UserId1DropDownList function.
            // (You can customize the where clause, if you want the dropdown to contain a subset of related records.)
            BaseClasses.Data.WhereClause wc = this.CreateWhereClause_UserId1DropDownList();

            // By default, we sort by the display column.
            // You can optimize the performance by changing the ORDER BY clause to reference an
            // an indexed table column.
            BaseClasses.Data.OrderBy orderBy = new BaseClasses.Data.OrderBy(false, true);
            orderBy.Add(testing.Business.UsersTable.LastName, BaseClasses.Data.OrderByItem.OrderDir.Asc);

            this.UserId1.Items.Clear();
            foreach (testing.Business.UsersRecord rec in testing.Business.BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems))
            {
                string itemValue = null;
                string itemText = null;
                // A user record without UserId0 adds an item with null text and value.
                if (rec.UserId0Specified) {
                  itemValue = rec.UserId0.ToString();
                  itemText = rec.Format(testing.Business.BaseUsersTable.LastName);
                }
                System.Web.UI.WebControls.ListItem li = new System.Web.UI.WebControls.ListItem(itemText, itemValue);
                this.UserId1.Items.Add(li);
            }
            
            // If a selected value was chosen, and it is not in the list of selectable values because 
            // it does not meet the filter requirement, then add it in!
				if ((selectedValue != null && selectedValue.Length > 0) && !BaseClasses.Utils.MiscUtils.SetSelectedValue(UserId1, selectedValue) && !BaseClasses.Utils.MiscUtils.SetSelectedValue(UserId1, testing.Business.BaseRolesTable.UserId0.Format(selectedValue)) ) { 
					string[] itemText = { testing.Business.BaseRolesTable.UserId0.Format(selectedValue)};

					System.Web.UI.WebControls.ListItem li = new System.Web.UI.WebControls.ListItem(itemText[0], selectedValue);
                    li.Selected = true;

					// As with Role, a selected user missing from the list is added at the top.
					this.UserId1.Items.Insert(0, li); 
				}
            
            // add --Please select-- item using localized resource text
            this.UserId1.Items.Insert(0, new System.Web.UI.WebControls.ListItem(Page.GetResourceValue("Txt:PleaseSelect", "testing"), "--PLEASE_SELECT--"));
                    }
        
    
        public virtual void RolesCopyButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            // "{PK}" is replaced by ModifyRedirectUrl with the current record's key. Without a
            // record, ModifyRedirectUrl throws.
            string url = "../Roles/AddRolesPage.aspx?Roles={PK}";
            bool buttonClickSucceeded = true;

            try {
                // Open database connection
                BaseClasses.Utils.DbUtils.StartTransaction();

                // The control rewrites the URL first, then the page.
                url = this.ModifyRedirectUrl(url, "",false);

                // Construct the final url from url components
                url = this.Page.ModifyRedirectUrl(url, "", false);

                this.Page.CommitTransaction(sender);
            } catch (Exception ex) {
                this.Page.RollBackTransaction(sender);
                buttonClickSucceeded = false;
                this.Page.ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
                BaseClasses.Utils.DbUtils.EndTransaction();
            }

            // The redirect is outside the try because Response.Redirect(url) ends the response
            // with a ThreadAbortException. Inside the try, that would be caught and reported as a
            // failure.
            if (buttonClickSucceeded) {
                // Make sure all succeeded
                this.Page.ShouldSaveControlsToSession = true;
                // The flag set above asks the page to keep control state in session before
                // leaving.
                this.Page.Response.Redirect(url);
            }
        }
            
        public virtual void RolesDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try {
                // Open database connection
                BaseClasses.Utils.DbUtils.StartTransaction();
                
                // Skipped on a browser refresh, so a replayed delete does nothing.
                if (!this.Page.IsPageRefresh) {
                    
                    // A localized error is raised when there is no loaded record and no key to
                    // fetch one.
                    if (this.GetRecord() == null)
                    {
                        throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "testing"));
                    }
                    
                    
                    
                    
                    
                    this.Delete();
                    
                    // Setting DataChanged to true to reload the data source
                    // This causes the grid to reset its current page to the first page,
                    // after it is refreshed.
                    this.DataChanged = true;
                    this.ResetData = true;
                }
                this.Page.CommitTransaction(sender);
            } catch (Exception ex) {
                this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
                BaseClasses.Utils.DbUtils.EndTransaction();
            }
            
        }
            
        public virtual void RolesNewButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            string url = "../Roles/AddRolesPage.aspx";
            bool buttonClickSucceeded = true;

            try {
                // Open database connection
                BaseClasses.Utils.DbUtils.StartTransaction();

                url = this.ModifyRedirectUrl(url, "",false);

                // Construct the final url from url components
                url = this.Page.ModifyRedirectUrl(url, "", false);

                this.Page.CommitTransaction(sender);
            } catch (Exception ex) {
                this.Page.RollBackTransaction(sender);
                buttonClickSucceeded = false;
                this.Page.ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
                BaseClasses.Utils.DbUtils.EndTransaction();
            }

            if (buttonClickSucceeded) {
                // Make sure all succeeded
                this.Page.ShouldSaveControlsToSession = true;
                this.Page.Response.Redirect(url);
            }
        }
            
        /// <summary>
        /// Sets ResetData on the record control found on the page, so PreRender reloads it from the
        /// database.
        /// </summary>
        public virtual void RolesRefreshButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try {
                // Open database connection
                BaseClasses.Utils.DbUtils.StartTransaction();
                
                ((RolesRecordControl)this.Page.FindControlRecursively("RolesRecordControl")).ResetData = true;



                this.Page.CommitTransaction(sender);
            } catch (Exception ex) {
                this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;
                
                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
                BaseClasses.Utils.DbUtils.EndTransaction();
            }
        }
            
        /// <summary>
        /// Filter selections and search text are cleared in the controls; their session copies are
        /// not touched here.
        /// </summary>
        public virtual void RolesResetButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try {
                // Open database connection
                BaseClasses.Utils.DbUtils.StartTransaction();
                
                                
                foreach (System.Web.UI.WebControls.ListItem li in this.RoleFilter.Items)
                  li.Selected = false;


                this.RolesSearchArea.Text = "";


                foreach (System.Web.UI.WebControls.ListItem li in this.UserIDFilter.Items)
                  li.Selected = false;


                // Clearing the key and the filters lets the where clause fall back to the query
                // string, or to all records.
                this.RecordUniqueId = null;
                this.DataChanged = true;
                this.Page.CommitTransaction(sender);
            } catch (Exception ex) {
                this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;
                
                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
                BaseClasses.Utils.DbUtils.EndTransaction();
            }
        }
            
        /// <summary>
        /// A save that throws, including the concurrency check, is rolled back and shown as an
        /// alert.
        /// </summary>
        public virtual void RolesSaveButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try {
                // Open database connection
                BaseClasses.Utils.DbUtils.StartTransaction();
                
                this.SaveDataOnPage();
                
                this.Page.CommitTransaction(sender);
            } catch (Exception ex) {
                this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;
                
                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
                BaseClasses.Utils.DbUtils.EndTransaction();
            }
        }
        
        /// <summary>
        /// This runs only if a postback reaches the server. The inline onClick set in Control_Init
        /// returns false first.
        /// </summary>
        public virtual void UserId1AddRecordLink_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
          string url = "../Users/AddUsersPage.aspx";
          bool buttonClickSucceeded = true;

          try {
              // Open database connection
              BaseClasses.Utils.DbUtils.StartTransaction();

              url = this.ModifyRedirectUrl(url, "",false);

              // Construct the final url from url components
              url = this.Page.ModifyRedirectUrl(url, "", false);

              this.Page.CommitTransaction(sender);
          } catch (Exception ex) {
              this.Page.RollBackTransaction(sender);
              buttonClickSucceeded = false;
              this.Page.ErrorOnPage = true;

              BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          } finally {
              BaseClasses.Utils.DbUtils.EndTransaction();
          }

          if (buttonClickSucceeded) {
              // Make sure all succeeded
              this.Page.ShouldSaveControlsToSession = true;
              this.Page.Response.Redirect(url);
          }
        }
      
        /// <summary>
        /// Filtering happens on reload. The handler only sets DataChanged.
        /// </summary>
        public virtual void RolesFilterButton_Click(object sender, System.EventArgs args)
	    {
            try {
                // Open database connection
                BaseClasses.Utils.DbUtils.StartTransaction();



                this.DataChanged = true;



            this.Page.CommitTransaction(sender);
            } catch (Exception ex) {
                this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;
                
                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
                BaseClasses.Utils.DbUtils.EndTransaction();
            }
        }
            
        public virtual void RolesSearchButton_Click(object sender, System.EventArgs args)
	    {
            try {
                // Open database connection
                BaseClasses.Utils.DbUtils.StartTransaction();


                this.DataChanged = true;



            this.Page.CommitTransaction(sender);
            } catch (Exception ex) {
                this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;
                
                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
                BaseClasses.Utils.DbUtils.EndTransaction();
            }
        }
            

        protected virtual void Role_SelectedIndexChanged(object sender, System.EventArgs args)
        {
          string postedValue = BaseClasses.Utils.MiscUtils.GetValueSelectedPageRequest(Role);
      			// A posted value that is not in the list is added at the top and selected, so the
      			// choice survives the postback.
      			if ((postedValue != null && postedValue.Length > 0) && !BaseClasses.Utils.MiscUtils.SetSelectedValue(Role, postedValue) && !BaseClasses.Utils.MiscUtils.SetSelectedValue(Role, testing.Business.BaseRolesTable.Role.Format(postedValue))) { 
      				string[] itemText = { testing.Business.BaseRolesTable.Role.Format(postedValue)};

      				System.Web.UI.WebControls.ListItem li = new System.Web.UI.WebControls.ListItem(itemText[0], postedValue);
                  li.Selected = true;

      				this.Role.Items.Insert(0, li); 
      			}
        }
        protected virtual void UserId1_SelectedIndexChanged(object sender, System.EventArgs args)
        {
          string postedValue = BaseClasses.Utils.MiscUtils.GetValueSelectedPageRequest(UserId1);
      			// This is the same re-add logic for the user dropdown.
      			if ((postedValue != null && postedValue.Length > 0) && !BaseClasses.Utils.MiscUtils.SetSelectedValue(UserId1, postedValue) && !BaseClasses.Utils.MiscUtils.SetSelectedValue(UserId1, testing.Business.BaseRolesTable.UserId0.Format(postedValue))) { 
      				string[] itemText = { testing.Business.BaseRolesTable.UserId0.Format(postedValue)};

      				System.Web.UI.WebControls.ListItem li = new System.Web.UI.WebControls.ListItem(itemText[0], postedValue);
                  li.Selected = true;

      				this.UserId1.Items.Insert(0, li); 
      			}
        }


        /// <summary>
        /// Property: IsNewRecord - Stores whether this is a new record setting.
        /// </summary>
        public virtual bool IsNewRecord {
          get {
            return this._IsNewRecord;
          }
          set {
            this._IsNewRecord = value;
          }
        }
        /// <summary>
        /// A new control starts in the new-record state until DataBind finds a saved record.
        /// </summary>
        private bool _IsNewRecord = true;
        /// <summary>
        /// Property: DataChanged - Set to true whenever the data in the control must be refreshed from database.
        /// </summary>
        public virtual bool DataChanged {
            get {
                return _DataChanged;
            }
            set {
                _DataChanged = value;
            }
        }
        private bool _DataChanged = false;

        /// <summary>
        /// Property: ResetData - Set to true whenever the data in the control must be refreshed from database.
        /// </summary>
        public virtual bool ResetData {
            get {
                return _ResetData;
            }
            set {
                _ResetData = value;
            }
        }
        private bool _ResetData = false;



        public String RecordUniqueId {
          // For internal use, to allow population of read only drop downs.
            get {
                // The key is kept in view state, so it outlives the request in which the record
                // was loaded.
                return (String)this.ViewState["BaseRolesRecordControl_Rec"];
            }
            
            set {
                this.ViewState["BaseRolesRecordControl_Rec"] = value;
            }
        }
        /// <summary>
        /// Property: DataSource - Stores the current data item.
        /// </summary>
        public testing.Business.RolesRecord DataSource {
            get {
                return this._DataSource;
            }
            set {
                this._DataSource = value;
            }
        }
        private testing.Business.RolesRecord _DataSource = null;


        /// <summary>
        /// Property: CheckSum - Stores the check sum value of the last time the record was saved.
        /// If another user changed the record, then the two check sum's will not match. An error is shown.
        /// </summary>
        public virtual string CheckSum {
            // Blank means no checksum has been taken yet. DataBind then sets one from the loaded
            // record.
            get {
                return _checkSum;
            }
            set {
                _checkSum = value;
            }
        }
        
        
        private string _checkSum;

        /// <summary>
        /// Property: TotalPages - Keeps track of the total number of pages. This is used by pagination.
        /// </summary>
        public virtual int TotalPages {
            get {
                return (_TotalPages);
            }
            set {
                _TotalPages = value;
            }
        }
        private int _TotalPages;
        
        /// <summary>
        /// Property: PageIndex - Keeps track of current page index. 
        /// </summary>
        public virtual int PageIndex {
            get {
                return (_PageIndex);
            }
            set {
                _PageIndex = value;
            }
        }
        private int _PageIndex;
        
        /// <summary>
        /// Property: DisplayLastPage - When true, the last page is displayed next time data is loaded.
        /// </summary>
        public virtual bool DisplayLastPage {
            get {
                return (_DisplayLastPage);
            }
            set {
                _DisplayLastPage = value;
            }
        }
        private bool _DisplayLastPage = false;

        /// <summary>
        /// Property: CurrentSortOrder - Keeps track of the current sorting field & direction. 
        /// </summary>
        public BaseClasses.Data.OrderBy CurrentSortOrder {
            get {
                return _CurrentSortOrder;
            }
            set {
                _CurrentSortOrder = value;
            }
        }
        private BaseClasses.Data.OrderBy _CurrentSortOrder;

        /// <summary>
        /// Property getter for Role
        /// </summary>
        public System.Web.UI.WebControls.DropDownList Role {
            get {
                // Each access searches the control tree again. The result is null when no control
                // has this ID.
                return ((System.Web.UI.WebControls.DropDownList)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Role")));
            }
        }

        /// <summary>
        /// Property getter for RoleFilter
        /// </summary>
        public System.Web.UI.WebControls.ListBox RoleFilter {
            get {
                return ((System.Web.UI.WebControls.ListBox)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RoleFilter")));
            }
        }

        /// <summary>
        /// Property getter for RoleLabel
        /// </summary>
        public System.Web.UI.WebControls.Literal RoleLabel {
            get {
                return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RoleLabel")));
            }
        }

        /// <summary>
        /// Property getter for RoleLabel1
        /// </summary>
        public System.Web.UI.WebControls.Literal RoleLabel1 {
            get {
                return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RoleLabel1")));
            }
        }

        /// <summary>
        /// Property getter for RolesCopyButton
        /// </summary>
        public System.Web.UI.WebControls.ImageButton RolesCopyButton {
            get {
                return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RolesCopyButton")));
            }
        }

        /// <summary>
        /// Property getter for RolesDeleteButton
        /// </summary>
        public System.Web.UI.WebControls.ImageButton RolesDeleteButton {
            get {
                return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RolesDeleteButton")));
            }
        }

        /// <summary>
        /// Property getter for RolesFilterButton
        /// </summary>
        public IThemeButton RolesFilterButton {
            get {
                return ((IThemeButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RolesFilterButton")));
            }
        }

        /// <summary>
        /// Property getter for RolesNewButton
        /// </summary>
        public System.Web.UI.WebControls.ImageButton RolesNewButton {
            get {
                return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RolesNewButton")));
            }
        }

        /// <summary>
        /// Property getter for RolesPagination
        /// </summary>
        public IPaginationShort RolesPagination {
            get {
                return ((IPaginationShort)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RolesPagination")));
            }
        }

        /// <summary>
        /// Property getter for RolesRefreshButton
        /// </summary>
        public System.Web.UI.WebControls.ImageButton RolesRefreshButton {
            get {
                return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RolesRefreshButton")));
            }
        }

        /// <summary>
        /// Property getter for RolesResetButton
        /// </summary>
        public System.Web.UI.WebControls.ImageButton RolesResetButton {
            get {
                return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RolesResetButton")));
            }
        }

        /// <summary>
        /// Property getter for RolesSaveButton
        /// </summary>
        public System.Web.UI.WebControls.ImageButton RolesSaveButton {
            get {
                return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RolesSaveButton")));
            }
        }

        /// <summary>
        /// Property getter for RolesSearchArea
        /// </summary>
        public System.Web.UI.WebControls.TextBox RolesSearchArea {
            get {
                return ((System.Web.UI.WebControls.TextBox)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RolesSearchArea")));
            }
        }

        /// <summary>
        /// Property getter for RolesSearchButton
        /// </summary>
        public IThemeButton RolesSearchButton {
            get {
                return ((IThemeButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RolesSearchButton")));
            }
        }

        /// <summary>
        /// Property getter for RolesTitle
        /// </summary>
        public System.Web.UI.WebControls.Literal RolesTitle {
            get {
                return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RolesTitle")));
            }
        }

        /// <summary>
        /// Property getter for UserId1
        /// </summary>
        public System.Web.UI.WebControls.DropDownList UserId1 {
            get {
                return ((System.Web.UI.WebControls.DropDownList)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "UserId1")));
            }
        }

        /// <summary>
        /// Property getter for UserId1AddRecordLink
        /// </summary>
        public System.Web.UI.WebControls.ImageButton UserId1AddRecordLink {
            get {
                return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "UserId1AddRecordLink")));
            }
        }

        /// <summary>
        /// Property getter for UserIDFilter
        /// </summary>
        public System.Web.UI.WebControls.ListBox UserIDFilter {
            get {
                return ((System.Web.UI.WebControls.ListBox)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "UserIDFilter")));
            }
        }

        /// <summary>
        /// Property getter for UserIDLabel
        /// </summary>
        public System.Web.UI.WebControls.Literal UserIDLabel {
            get {
                return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "UserIDLabel")));
            }
        }

        /// <summary>
        /// Property getter for UserIDLabel1
        /// </summary>
        public System.Web.UI.WebControls.Literal UserIDLabel1 {
            get {
                return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "UserIDLabel1")));
            }
        }

    /// <summary>
    /// Exceptions from GetRecord are swallowed. An error is raised only when the URL has a "{"
    /// placeholder and no record is available.
    /// </summary>
    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt) 
    { 
    // Update the redirect url with any parameters from this control


        testing.Business.RolesRecord rec = null;

        
        try {
           rec = this.GetRecord();
        } catch (Exception) {
        }
        

        // Any "{" in the URL counts as a placeholder that needs a record.
        if (rec == null && url.IndexOf("{") >= 0) {
            // Localize the exception
            throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "testing"));
        }

        return ModifyRedirectUrl(url, arg, rec, bEncrypt);
    }

    /// <summary>
    /// The bound DataSource is returned first. Otherwise the record is fetched by the key in view
    /// state. Returns null when neither exists.
    /// </summary>
    public testing.Business.RolesRecord GetRecord() {
      if (this.DataSource != null) {
        return this.DataSource;
      }
      
        if (this.RecordUniqueId != null)
        {
            return testing.Business.BaseRolesTable.GetRecord(this.RecordUniqueId, true);
        }
      return null;
    }

        /// <summary>
        /// Get the parent Page class for this User Control
        /// </summary>
        public BaseApplicationPage Page {
            // This cast throws if the control is hosted on a page that is not a
            // BaseApplicationPage.
            get {
                return ((BaseApplicationPage)(base.Page));
            }
        }
    }   //   End of class BaseRolesRecordControl
}    //   End of namespace
