#region "Imports"

using System;
using System.Collections;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;
using testing.Business;

#endregion

namespace testing.UI.Controls.EditRolesTablePage
{
// Base class for the RolesTableControl control on the EditRolesTablePage page.
public class BaseRolesTableControl : BaseApplicationTableControl
{
        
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
        private RolesRecord[] _DataSource;

        public BaseRolesTableControl()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }

        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
            // Register the event handlers.
            this.RolesPagination.FirstPage.Click += new ImageClickEventHandler(RolesPagination_FirstPage_Click);
            this.RolesPagination.LastPage.Click += new ImageClickEventHandler(RolesPagination_LastPage_Click);
            this.RolesPagination.NextPage.Click += new ImageClickEventHandler(RolesPagination_NextPage_Click);
            this.RolesPagination.PageSizeButton.Click += new EventHandler(RolesPagination_PageSizeButton_Click);
            this.RolesPagination.PreviousPage.Click += new ImageClickEventHandler(RolesPagination_PreviousPage_Click);
            this.RoleLabel1.Click += new EventHandler(RoleLabel1_Click);
            this.UserIDLabel1.Click += new EventHandler(UserIDLabel1_Click);
            this.RolesAddButton.Click += new ImageClickEventHandler(RolesAddButton_Click);
            this.RolesDeleteButton.Click += new ImageClickEventHandler(RolesDeleteButton_Click);
            this.RolesEditButton.Click += new ImageClickEventHandler(RolesEditButton_Click);
            this.RolesRefreshButton.Click += new ImageClickEventHandler(RolesRefreshButton_Click);
            this.RolesResetButton.Click += new ImageClickEventHandler(RolesResetButton_Click);
            this.RolesSaveButton.Click += new ImageClickEventHandler(RolesSaveButton_Click);
            // The save button is registered as a full postback trigger, so clicking it posts the
            // whole page instead of doing a partial update inside the update panel.
            this.Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "RolesSaveButton"), MiscUtils.GetParentControlObject(this, "RolesTableControlUpdatePanel"));
            this.RolesSearchButton.Button.Click += new EventHandler(RolesSearchButton_Click);
            this.RoleFilter.SelectedIndexChanged += new EventHandler(RoleFilter_SelectedIndexChanged);
            this.UserIDFilter.SelectedIndexChanged += new EventHandler(UserIDFilter_SelectedIndexChanged);

            // Setup the filter and search controls from the session.
            if (!this.Page.IsPostBack && this.InSession(this.RoleFilter))
            {
                this.RoleFilter.Items.Add(new ListItem(this.GetFromSession(this.RoleFilter), this.GetFromSession(this.RoleFilter)));
                this.RoleFilter.SelectedValue = this.GetFromSession(this.RoleFilter);
            }
            if (!this.Page.IsPostBack && this.InSession(this.RolesSearchArea))
            {
                this.RolesSearchArea.Text = this.GetFromSession(this.RolesSearchArea);
            }
            if (!this.Page.IsPostBack && this.InSession(this.UserIDFilter))
            {
                this.UserIDFilter.Items.Add(new ListItem(this.GetFromSession(this.UserIDFilter), this.GetFromSession(this.UserIDFilter)));
                this.UserIDFilter.SelectedValue = this.GetFromSession(this.UserIDFilter);
            }

            // Restore sort order and paging from the session.
            if (this.InSession(this, "Order_By"))
            {
                this.CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
            }
            else
            {
                this.CurrentSortOrder = new OrderBy(true, true);
            }

            this.PageSize = Convert.ToInt32(this.GetFromSession(this, "Page_Size", "10"));
            this.PageIndex = Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));

            // Session values are read once and then removed, so they affect only the first load
            // after returning to the page.
            this.ClearControlsFromSession();
        }

        protected virtual void Control_Load(object sender, EventArgs e)
        {
            // These keys are written on every load because the type-ahead overload of
            // CreateWhereClause cannot reach the controls. It reads the filter values back from
            // session using these names.
            SaveControlsToSession_Ajax();

            // Show confirmation message on Click
            this.RolesDeleteButton.Attributes.Add("onClick", "return (confirm('" + this.Page.GetResourceValue("DeleteConfirm", "testing") + "'));");
        }

        // To customize, override this method in RolesTableControl.
        public virtual void LoadData()
        {
            try
            {
                WhereClause wc = this.CreateWhereClause();
                if (wc != null && !wc.RunQuery)
                {
                    // Initialize an empty array of records
                    ArrayList alist = new ArrayList(0);
                    // When the where clause says not to run the query, the table shows only
                    // requested new rows and no database call is made.
                    this.DataSource = (RolesRecord[])alist.ToArray(typeof(RolesRecord));

                    this.AddNewRecords();
                    
                    return;
                }

                // Retrieve the sorting clause.
                OrderBy orderBy = this.CreateOrderBy();

                // Retrieve the total count of records from database.
                this.GetPageSize();
            
                // Assigning TotalRecords also recomputes TotalPages through the property setter.
                // The page index clamp just below relies on that value, so this assignment has to
                // come first.
                this.TotalRecords = BaseRolesTable.GetRecordCount(wc);  // pass record count to total records               
                
                // Clamp the requested page into range. With no pages, or a negative index, the
                // index becomes 0. If the last page was asked for, or the index is past the end,
                // it becomes the last page. For example, index 5 with 3 pages becomes 2. This is
                // also what keeps the Next button from running past the end.
                if (this.TotalPages <= 0 || this.PageIndex < 0) 
                {
                    this.PageIndex = 0; // Empty resultsets have page index 0;
                }
                else if (this.DisplayLastPage || this.PageIndex >= this.TotalPages) 
                {
                    this.PageIndex = this.TotalPages - 1;
                }
                
                // No matching rows means an empty list. The query is skipped, but pending new rows
                // are still added below.
                if (this.TotalRecords <= 0)
                {
                    // Initialize an empty array of records
                    ArrayList alist = new ArrayList(0);
                    this.DataSource = (RolesRecord[])alist.ToArray(typeof(RolesRecord));
                }
                else if (this.AddNewRecord > 0) {
                    // Load data from viewstate
                    ArrayList alist = new ArrayList(0);
                    foreach (RolesTableControlRow recCtl in this.GetRecordControls()) {
                        if (!recCtl.IsNewRecord) {
                            recCtl.DataSource = recCtl.GetRecord();
                            recCtl.GetUIData();
                            alist.Add(recCtl.DataSource);
                        }
                    }
                    
                    this.DataSource = (RolesRecord[])alist.ToArray(typeof(RolesRecord));
                }
                else
                {
                    // Only PageSize records are fetched at a time in order
                    // to conserve memory.
                    this.DataSource = BaseRolesTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
                }
                this.AddNewRecords();
            }
            catch (Exception ex)
            {
                // This rethrows the error. Control_PreRender catches it and shows it as an alert.
                throw ex;
            }
        }
        
        // To customize, override this method in RolesTableControl.
        public override void DataBind()
        {
          base.DataBind();

          // Make sure that the DataSource is initialized.
          if (this.DataSource == null) {
            return;
          }

          // Important! Call PreFetchForeignKeyValues to prevent excessive database calls.
          PreFetchForeignKeyValues();

          BindPaginationControls();
          // Each filter list is refilled with at most 500 values. The current selection, or else
          // the remembered session value, is reselected after the refill.
          this.PopulateRoleFilter(MiscUtils.GetSelectedValue(RoleFilter, this.GetFromSession(RoleFilter)), 500);
          this.PopulateUserIDFilter(MiscUtils.GetSelectedValue(UserIDFilter, this.GetFromSession(UserIDFilter)), 500);

          // Bind the repeater with the list of records to expand the UI.
          Repeater rep = (Repeater)this.FindControl("RolesTableControlRepeater");
          rep.DataSource = this.DataSource;
          rep.DataBind();

          int index = 0;
          foreach (RepeaterItem repItem in rep.Items)
          {
            // Set the DataSource of each row and bind it.
            RolesTableControlRow recControl = (RolesTableControlRow)repItem.FindControl("RolesTableControlRow");
            // Repeater items are created from DataSource in order, so the item index lines up with
            // the array index.
            recControl.DataSource = this.DataSource[index];
            recControl.DataBind();
            // Rows marked for deferred deletion stay in the repeater, so their data posts back,
            // but they are hidden until the save commits or the list is cleared.
            recControl.Visible = !this.InDeletedRecordIds(recControl);
            index++;
          }
        }
        
        public void PreFetchForeignKeyValues() {
				if (this.DataSource == null) {
				
					return;
				}
                			
				this.Page.PregetDfkaRecords(BaseRolesTable.UserId0, this.DataSource);
		}
			
			
        protected virtual void BindPaginationControls()
        {
          // Set Pagination label
          
		  RolesPagination.FirstPage.Enabled = !(this.PageIndex == 0);
		  // When there are no pages, PageIndex 0 is not equal to TotalPages - 1, which is -1.
		  // Without the override below, Last and Next would stay enabled.
		  RolesPagination.LastPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
		  if (this.TotalPages == 0) {
			RolesPagination.LastPage.Enabled = false;
		  }
		  RolesPagination.NextPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
		  if (this.TotalPages == 0) {
			RolesPagination.NextPage.Enabled = false;
		  }
		  RolesPagination.PreviousPage.Enabled = !(this.PageIndex == 0);
		  if (this.TotalPages > 0) {
			RolesPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
		  } else {
             // An empty table shows page 0 of 0 instead of page 1.
             RolesPagination.CurrentPage.Text = "0";
		  }
              RolesPagination.PageSize.Text = this.PageSize.ToString();
              RolesTotalItems.Text = this.TotalRecords.ToString();
              RolesPagination.TotalItems.Text = this.TotalRecords.ToString();
              RolesPagination.TotalPages.Text = this.TotalPages.ToString();
        }
        
        
        // Save each row of the table, deleting the rows marked for deletion.
        // To customize, override this method in RolesTableControl.
        public virtual void SaveData()
          {
			foreach (RolesTableControlRow recCtl in this.GetRecordControls())
			{
				// Deleted rows are hidden, so the deletion check must run before the Visible check
				// below. Otherwise those rows would be skipped and never deleted.
				if (InDeletedRecordIds(recCtl))
                {
					recCtl.Delete();
					continue;
				}

				if (recCtl.Visible) {
					recCtl.SaveData();
				}
			}
            
            // Reset the data in the control to read it back from the database next time.
            // If a new value was added to a lookup table it will now show up in the list as well.
            this.DataChanged = true;
            // Both flags force Control_PreRender to reload from the database, which drops the
            // deleted rows and picks up any new lookup values.
            this.ResetData = true;
            
          }

        // This creates the sort order.  
        public virtual OrderBy CreateOrderBy()
        {
          return CurrentSortOrder;
        }

        // This is called whenever the control needs to compose the WHERE clause.
        public virtual WhereClause CreateWhereClause()
        {
          // Set inner filter in the table class
          RolesTable.Instance.InnerFilter = null;
          WhereClause wc = new WhereClause();
          // Compose the WHERE clause consiting of:
          // 1. Static clause defined at design time.
          // 2. User selected search criteria.

          if (MiscUtils.IsValueSelected(this.RoleFilter)) {
            wc.iAND(BaseRolesTable.Role, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(this.RoleFilter, this.GetFromSession(this.RoleFilter)), false, false);
          }
          
          if (MiscUtils.IsValueSelected(this.RolesSearchArea)) {
          
            // FormatSuggestions wraps cut-off suggestions in "...". Picking one puts that marker
            // into the box, so it is stripped before searching. For example, "...admin" becomes
            // "admin".
            if(this.RolesSearchArea.Text.StartsWith("...")) {
              this.RolesSearchArea.Text = this.RolesSearchArea.Text.Substring(3, this.RolesSearchArea.Text.Length-3);
            }
              
            if(this.RolesSearchArea.Text.EndsWith("...")) {
              this.RolesSearchArea.Text = this.RolesSearchArea.Text.Substring(0, this.RolesSearchArea.Text.Length-3);
            }

            // The box is checked again because stripping the markers can leave it empty. For
            // example, "..." alone becomes "".
            if(MiscUtils.IsValueSelected(RolesSearchArea)) {
              WhereClause autoCompleteWhereClause = new WhereClause();
              autoCompleteWhereClause.iOR(BaseRolesTable.Role, BaseFilter.ComparisonOperator.Contains,MiscUtils.GetSelectedValue(this.RolesSearchArea, this.GetFromSession(this.RolesSearchArea)), true, false);
              wc.iAND(autoCompleteWhereClause);
            }
          }
          if (MiscUtils.IsValueSelected(UserIDFilter)) {
            wc.iAND(BaseRolesTable.UserId0, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(this.UserIDFilter, this.GetFromSession(this.UserIDFilter)), false, false);
          }
          return wc;
        }
        
        // Create a where clause for the filter RolesSearchArea.
        // To customize, override this method in RolesTableControl.
        public virtual WhereClause CreateWhereClause(string searchText, 
                                             string fromSearchControl, 
                                             string AutoTypeAheadSearch, 
                                             string AutoTypeAheadWordSeparators)
        {
          // Set inner filter in the table class
          RolesTable.Instance.InnerFilter = null;
          WhereClause wc = new WhereClause();
          // Compose the WHERE clause consiting of:
          // 1. Static clause defined at design time.
          // 2. User selected search criteria.
          
          string appRelVirtPath = (string)HttpContext.Current.Session["AppRelatvieVirtualPath"];
          // The key combines the session id, the page path stored by SaveControlsToSession_Ajax
          // and the filter name. It has to match the way SaveToSession builds it, or the filter is
          // silently ignored.
          string RoleFilterSelectedValue = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + appRelVirtPath + "RoleFilter_Ajax"];
          
          if (MiscUtils.IsValueSelected(RoleFilterSelectedValue)) {
            wc.iAND(BaseRolesTable.Role, BaseFilter.ComparisonOperator.EqualsTo, RoleFilterSelectedValue, false, false);
          }
          
          if (MiscUtils.IsValueSelected(searchText) && fromSearchControl == "RolesSearchArea") {
            string autoCompleteText = searchText;
            if(searchText.StartsWith("...")) {
              autoCompleteText = searchText.Substring(3, searchText.Length-3);
            }
             
            if(searchText.EndsWith("...")) {
              autoCompleteText = searchText.Substring(0, searchText.Length-3);
            }

            autoCompleteText = autoCompleteText.Trim();
            
            if(MiscUtils.IsValueSelected(searchText)) {
              WhereClause autoCompleteWhereClause = new WhereClause();
              // In word-start mode, a role matches if it starts with the text, or if the text
              // follows one of the separators. This is the same mode FormatSuggestions later
              // checks with a regular expression.
              if(StringUtils.InvariantLCase(AutoTypeAheadSearch).Equals("wordsstartingwithsearchstring"))
              {
                autoCompleteWhereClause.iOR(BaseRolesTable.Role, BaseFilter.ComparisonOperator.StartsWith,autoCompleteText, true, false);
                autoCompleteWhereClause.iOR(BaseRolesTable.Role, BaseFilter.ComparisonOperator.Contains,AutoTypeAheadWordSeparators + autoCompleteText, true, false);
              }
              else
              {
                autoCompleteWhereClause.iOR(BaseRolesTable.Role, BaseFilter.ComparisonOperator.Contains,autoCompleteText, true, false);
              }
              wc.iAND(autoCompleteWhereClause);
            }
          }
          
          string UserIDFilterSelectedValue = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + appRelVirtPath + "UserIDFilter_Ajax"];
          
          if (MiscUtils.IsValueSelected(UserIDFilterSelectedValue)) {
            wc.iAND(BaseRolesTable.UserId0, BaseFilter.ComparisonOperator.EqualsTo, UserIDFilterSelectedValue, false, false);
          }
          return wc; 
        }
        
        // Get autocomplete suggestions for RolesSearchArea.
        // To customize, override this method in RolesTableControl.
        public virtual string[] GetAutoCompletionList_RolesSearchArea(string prefixText, int count)
        {
          ArrayList result = new ArrayList();
          ArrayList uniqueValues = new ArrayList();
          int rowNumber=0;
          
          // Make use of autocompletion defaults provided at design time. To disable this, simply use a new instance of the WhereClause class.
          WhereClause wc = CreateWhereClause(prefixText, "RolesSearchArea", "WordsStartingWithSearchString", "[^a-zA-Z0-9]");;
          // Retrieve the table records and add to result list
          while(result.Count < count && rowNumber < 5) {
            RolesRecord[] rec = BaseRolesTable.GetRecords(wc, null, rowNumber, 100);
            String tmp="";
            foreach(RolesRecord rc in rec) 
            {
              if(result.Count >= count) {
                break;
              }
              
              tmp = rc.Format(BaseRolesTable.Role);
              
              // The database match is rechecked in memory without regard to case. Only rows that
              // really contain the prefix are passed on for formatting.
              if(StringUtils.InvariantUCase(tmp).Contains(StringUtils.InvariantUCase(prefixText)))
              {
                // The width limit is 50 characters. The formatter adds to result itself and skips
                // duplicates, so the return value is not needed here.
                bool bSuggestionFormattingSucceeded = FormatSuggestions(prefixText, tmp, 50, "AtBeginningOfMatchedString", "WordsStartingWithSearchString", "[^a-zA-Z0-9]", result);
              }
            }
            // A short batch means the query has no more rows, so the next batch would be empty.
            if(rec.Length < 100) {
              break; // It is not possible that there are more records
            }
            rowNumber++;
          }         
          
          // Sort the values alphabetically before returning them
          result.Sort();
          string[] returnArray = new string[result.Count];
          Array.Copy(result.ToArray(), returnArray, result.Count);
          return returnArray;
        }
        
        // Formats the input result item into suggestions. Returns true if the match was successful, else returns false.
        // To customize, override this method in RolesTableControl.
        public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
        {
          int currentMatch = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
          string formattedText = null;
          bool formattedWithWordSeparator = false;
          bool formattedWithoutWordSeparator = false;
            
          // In word-start mode, a match that is not at position 0 counts only if it follows a
          // separator. The index moves to the start of the word that holds the match.
          if(StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && (currentMatch != 0))
          {
            Regex regex = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
            if(regex.IsMatch(resultItem))
            {
              currentMatch = regex.Match(resultItem).Index;
              formattedWithWordSeparator = true;
            }
            
            if(currentMatch >= 0 && resultItem[currentMatch].ToString() != " ")
            {
              Regex regex1 = new Regex(@"\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
              if(regex1.IsMatch(resultItem))
              {
                currentMatch = regex1.Match(resultItem).Index;
                formattedWithWordSeparator = true;
              }
            }
          }
            
          // A suggestion is formatted only if the match is at the start, follows a word separator,
          // or anywhere-in-string mode is in use. Anything else returns false and adds nothing.
          if((currentMatch == 0) || formattedWithWordSeparator || (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring")))
          {
            if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
            {
              Regex regex = new Regex(@"\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
              if((StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring")) && regex.IsMatch(resultItem))
              {
                currentMatch = regex.Match(resultItem).Index;
                formattedWithoutWordSeparator = true;
              }
              // Fit the text to columnLength, marking cuts with "...". With 50 and an 80-character
              // item, a match at 0 gives the first 47 characters plus "...". A match at 40 leaves
              // 40 characters, which fit after a leading "...". A match at 20 gives "..." plus 44
              // characters plus "...".
              if((resultItem.Length-currentMatch) <= columnLength)
              {
                if(currentMatch == 0)
                {
                  formattedText = resultItem;
                }
                else
                {
                  formattedText = "..." + resultItem.Substring(currentMatch, resultItem.Length-currentMatch);
                }
              }
              else
              {
                if(currentMatch == 0)
                {
                  formattedText = resultItem.Substring(currentMatch, columnLength-3) + (@"...");
                }
                else
                {
                  formattedText = (@"...") + resultItem.Substring(currentMatch, columnLength-6) + (@"...");
                }
              }
            }
            else if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
            {
              // Middle mode tries to centre the match. With a column length of 50, the match is
              // placed about 25 characters in.
              int desiredPosition = columnLength/2;
              
              if(resultItem.Length <= columnLength)
              {
                formattedText = resultItem;
              }
              else if(currentMatch + prefixText.Length == columnLength)
              {
                formattedText = resultItem.Substring(0, columnLength) + "...";
              }
              else if((resultItem.Length - currentMatch) < (columnLength - desiredPosition))
              {
                formattedText = (@"...") + resultItem.Substring(resultItem.Length-columnLength, columnLength);
              }
              else if(currentMatch <= desiredPosition)
              {
                formattedText = resultItem.Substring(0, columnLength) + (@"...");
              }
              else
              {
                formattedText = (@"...") + resultItem.Substring(currentMatch - desiredPosition, columnLength) + (@"...");
              }
            }
            else if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
            {
              // End mode extends the cut to the next whitespace after the match, or to the end of
              // the text, so the word holding the match is shown whole.
              Regex regex = new Regex(@"\s", RegexOptions.IgnoreCase);
              if(regex.IsMatch(resultItem, currentMatch+1))
              {
                currentMatch = regex.Match(resultItem, currentMatch+1).Index;
              }
              else
              {
                currentMatch = resultItem.Length;
              }
              if(currentMatch > resultItem.Length)
              {
                currentMatch = resultItem.Length;
              }
              if(currentMatch <= columnLength)
              {
                if(currentMatch == resultItem.Length)
                {
                  formattedText = resultItem.Substring(0, currentMatch);
                }
                else
                {
                  formattedText = resultItem.Substring(0, currentMatch) + (@"...");
                }
              }
              else
              {
                if(currentMatch == resultItem.Length)
                {
                  formattedText = (@"...") + resultItem.Substring(currentMatch - (columnLength-3), columnLength - 3);
                }
                else
                {
                  formattedText = (@"...") + resultItem.Substring(currentMatch - (columnLength-6), columnLength - 6) + (@"...");
                }
              }      
            }
              
            // The following steps cut the suggestion down to the single line that holds the match.
            // Text after the first line break past the match is dropped, and so is text before the
            // last line break ahead of it. Any "..." marker is kept.
            int indexOfMatch = formattedText.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
            if(indexOfMatch < 0) indexOfMatch = 0;
            
            Regex newLineMatch = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase);
            int firstIndexOfNewLine = -1;
            if(newLineMatch.IsMatch(formattedText, indexOfMatch))
            {
              firstIndexOfNewLine = newLineMatch.Match(formattedText, indexOfMatch).Index;
            }
            if(firstIndexOfNewLine > -1)
            {
              if(formattedText.EndsWith("..."))
              {
                formattedText = formattedText.Substring(0, firstIndexOfNewLine) + (@"...");
              }
              else
              {
                formattedText = formattedText.Substring(0, firstIndexOfNewLine);
              }
            }
              
            Regex rightToLeftNewLineMatch = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
            int firstIndexOfNewLineAfterMatch = -1;
            if(rightToLeftNewLineMatch.IsMatch(formattedText, indexOfMatch))
            {
              firstIndexOfNewLineAfterMatch = rightToLeftNewLineMatch.Match(formattedText, indexOfMatch).Index;
            }
            if(firstIndexOfNewLineAfterMatch > -1)
            {
              if(formattedText.StartsWith("..."))
              {
                formattedText = (@"...") + formattedText.Substring(firstIndexOfNewLineAfterMatch + rightToLeftNewLineMatch.Match(formattedText, indexOfMatch).Length);
              }
              else
              {
                formattedText = formattedText.Substring(firstIndexOfNewLineAfterMatch + rightToLeftNewLineMatch.Match(formattedText, indexOfMatch).Length);
              }
            }
              
            // The same formatted text from different records is added only once. A duplicate
            // returns false.
            if((formattedText != null) && !resultList.Contains(formattedText))
            {
              resultList.Add(formattedText);
              return true;
            }    
          }
          return false;
        }
        
        
        // Called by LoadData() to optimize the loading
        protected virtual void GetPageSize()
        {
            if (this.RolesPagination.PageSize.Text.Length > 0)
            {
            }
        }
        
        
        // Adds the new records entered on the page and any requested
        // empty records to the DataSource.
        protected virtual void AddNewRecords()
        {
            // Builds the list of rows to put in front of the stored records. The visible unsaved
            // rows the user already has are collected first, unless ResetData asks for a clean
            // reload, which discards them. Then AddNewRecord blank records are inserted at the
            // front. For example, two pending new rows plus AddNewRecord = 1 give the order:
            // blank, new1, new2, then the stored records.
            var newRecords = new System.Collections.ArrayList();
            
            if(!this.ResetData)
            {               
				Repeater rep = (Repeater)this.FindControl("RolesTableControlRepeater");

				foreach (RepeaterItem r in rep.Items)
				{
					RolesTableControlRow row = (RolesTableControlRow)r.FindControl("RolesTableControlRow");
					
					if(row.Visible && row.IsNewRecord) 
					{
						var record = new RolesRecord();

						if (MiscUtils.IsValueSelected(row.Role))
                        {
                            record.Parse(row.Role.SelectedItem.Value, BaseRolesTable.Role);
                        }

						if (MiscUtils.IsValueSelected(row.UserId1))
                        {
                            record.Parse(row.UserId1.SelectedItem.Value, BaseRolesTable.UserId0);
                        }

                        newRecords.Add(record);
                    }
                }
            }
            
            // Add any new record to the array stored in the DataSource property.
            for (int i = 1; i <= this.AddNewRecord; i++)
            {
                newRecords.Insert(0, new RolesRecord());
            }
            
            // IMPORTANT! Set AddNewRecord to zero to prevent 
            // adding more records during round trips to the server.
            this.AddNewRecord = 0;
                
            // Add any new records to the DataSource.            
            if (newRecords.Count > 0)
            {               
                // DataSource must already be set when this runs. Every path through LoadData
                // assigns it before calling this method.
                var finalList = new System.Collections.ArrayList(this.DataSource);
                finalList.InsertRange(0, newRecords);
                
                this.DataSource = (RolesRecord[])finalList.ToArray(typeof(RolesRecord));
            }
        }

        // Keeps track of the record ids for records that have been deleted
        // but not committed to the database yet.  These records will
        // be hidden from display until they are commited to the database.
        // The user has a chance to recover these records by clicking
        // the reset button.
        public void AddToDeletedRecordIds(RolesTableControlRow rec)
        {
            // Rows that were never saved have no database id to delete. They are only hidden by
            // the caller.
            if (rec.IsNewRecord) {
                return;
            }
            
            if (this.DeletedRecordIds != null && this.DeletedRecordIds.Length > 0) {
                this.DeletedRecordIds += ",";
            }

            // Ids are stored bracketed and comma separated, for example "[3],[12]". The brackets
            // make the lookup below match whole ids only, so id 1 does not match inside "[12]".
            this.DeletedRecordIds +=  "[" + rec.RecordUniqueId + "]";
        }
        
        
        // Can be used to determine if a record is marked for deletion, but not
        // yet committed to the database.
        private bool InDeletedRecordIds(RolesTableControlRow rec)
        {
            if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0) {
                return false;
            }

            // The lookup is a substring search on the bracketed form built in
            // AddToDeletedRecordIds, so both methods must keep the same format.
            return (this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);

        }

        public string DeletedRecordIds
        {
            get
            {
                return _DeletedRecordIds;
            }

            set
            {
                _DeletedRecordIds = value;
            }
        }
        

        // Fill the RoleFilter list.
        protected virtual void PopulateRoleFilter(string selectedValue, int maxItems)
        {
            WhereClause wc=new WhereClause();
            OrderBy orderBy = new OrderBy(false, true);
            
            orderBy.Add(BaseRolesTable.Role, OrderByItem.OrderDir.Asc);
            
            string[] values = BaseRolesTable.GetValues(BaseRolesTable.Role, wc, orderBy, maxItems);   
            this.RoleFilter.Items.Clear();
            foreach (string value in values)
            {
                string formattedValue;
                if (BaseRolesTable.Role.IsColumnValueTypeBoolean())
                {
                    formattedValue = value;
                }
                else
                {
                    formattedValue = BaseRolesTable.Role.Format(value);
                }
                var newItem = new ListItem(formattedValue, value);
                this.RoleFilter.Items.Add(newItem);
            }
            
            MiscUtils.SetSelectedValue(this.RoleFilter, selectedValue);
            // The "All" entry is inserted after reselecting, at index 0, so it always sits at the
            // top of the list.
            this.RoleFilter.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:All", "testing") , "--ANY--"));
        }
        // Fill the UserIDFilter list.
        protected virtual void PopulateUserIDFilter(string selectedValue, int maxItems)
        {
            WhereClause wc=new WhereClause();
            OrderBy orderBy = new OrderBy(false, true);
            
            orderBy.Add(BaseUsersTable.LastName, OrderByItem.OrderDir.Asc);
            
            string NullString = Page.GetResourceValue("Txt:Other", "testing");
            this.UserIDFilter.Items.Clear();
            
            UsersRecord[] recordList = BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems);
            foreach (UsersRecord itemValue in recordList)
            {
                string value = null;
                string text = NullString;
                if (itemValue.UserId0Specified)
                {
                    value = itemValue.UserId0.ToString();
                    text = itemValue.Format(BaseUsersTable.LastName);
                }

                var newItem = new ListItem(text, value);
                // Users without an id share the same text and a null value. The IndexOf check on
                // text and value keeps only one such entry, along with any other exact duplicate.
                if (this.UserIDFilter.Items.IndexOf(newItem) < 0)
                {
                    this.UserIDFilter.Items.Add(newItem);
                }
            }
            
            MiscUtils.SetSelectedValue(this.UserIDFilter, selectedValue);
            this.UserIDFilter.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:All", "testing") , "--ANY--"));
        }
        
        // Create a where clause for the filter RoleFilter.
        // To customize, override this method in RolesTableControl.
        public virtual WhereClause CreateWhereClause_RoleFilter()
        {
          WhereClause wc = new WhereClause();
          // Compose the WHERE clause consiting of:
          // 1. Static clause defined at design time.
          // 2. User selected search criteria.

          if (MiscUtils.IsValueSelected(RolesSearchArea)) {
          
            if(RolesSearchArea.Text.StartsWith("...")) {
              RolesSearchArea.Text = RolesSearchArea.Text.Substring(3, RolesSearchArea.Text.Length-3);
            }
            
            if(RolesSearchArea.Text.EndsWith("...")) {
              RolesSearchArea.Text = RolesSearchArea.Text.Substring(0, RolesSearchArea.Text.Length-3);
            }
            
            if(MiscUtils.IsValueSelected(RolesSearchArea)) {
              WhereClause filterWhereClause = new WhereClause();
              filterWhereClause.iOR(BaseRolesTable.Role, BaseFilter.ComparisonOperator.Contains,MiscUtils.GetSelectedValue(RolesSearchArea, this.GetFromSession(RolesSearchArea)), true, false);
              wc.iAND(filterWhereClause);
            }
          }
          if (MiscUtils.IsValueSelected(UserIDFilter)) {
            wc.iAND(BaseRolesTable.UserId0, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(UserIDFilter, this.GetFromSession(UserIDFilter)), false, false);
          }
          
          return wc;
        }
        // Create a where clause for the filter RolesSearchArea.
        // To customize, override this method in RolesTableControl.
        public virtual WhereClause CreateWhereClause_RolesSearchArea()
        {
          WhereClause wc = new WhereClause();
          // Compose the WHERE clause consiting of:
          // 1. Static clause defined at design time.
          // 2. User selected search criteria.

          if (MiscUtils.IsValueSelected(RoleFilter)) {
            wc.iAND(BaseRolesTable.Role, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(RoleFilter, this.GetFromSession(RoleFilter)), false, false);
          }
          if (MiscUtils.IsValueSelected(UserIDFilter)) {
            wc.iAND(BaseRolesTable.UserId0, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(UserIDFilter, this.GetFromSession(UserIDFilter)), false, false);
          }
          
          return wc;
        }
        // Create a where clause for the filter UserIDFilter.
        // To customize, override this method in RolesTableControl.
        public virtual WhereClause CreateWhereClause_UserIDFilter()
        {
          WhereClause wc = new WhereClause();
          // Compose the WHERE clause consiting of:
          // 1. Static clause defined at design time.
          // 2. User selected search criteria.

          if (MiscUtils.IsValueSelected(RoleFilter)) {
            wc.iAND(BaseRolesTable.Role, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(RoleFilter, this.GetFromSession(RoleFilter)), false, false);
          }
          if (MiscUtils.IsValueSelected(RolesSearchArea)) {
          
            if(RolesSearchArea.Text.StartsWith("...")) {
              RolesSearchArea.Text = RolesSearchArea.Text.Substring(3, RolesSearchArea.Text.Length-3);
            }
            
            if(RolesSearchArea.Text.EndsWith("...")) {
              RolesSearchArea.Text = RolesSearchArea.Text.Substring(0, RolesSearchArea.Text.Length-3);
            }
            
            if(MiscUtils.IsValueSelected(RolesSearchArea)) {
              WhereClause filterWhereClause = new WhereClause();
              filterWhereClause.iOR(BaseRolesTable.Role, BaseFilter.ComparisonOperator.Contains,MiscUtils.GetSelectedValue(RolesSearchArea, this.GetFromSession(RolesSearchArea)), true, false);
              wc.iAND(filterWhereClause);
            }
          }
          
          return wc;
        }
        
        private void Control_PreRender(object sender, EventArgs e)
        {
            try
            {
                DbUtils.StartTransaction();

                // Data is reloaded only when something asked for it. When ErrorOnPage is set, the
                // reload is skipped so the values the user typed stay on screen alongside the
                // alert.
                if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || 
                    this.DataChanged || 
                    this.ResetData))
                {
                    this.LoadData();
                    this.DataBind();
                }
            }
            catch (Exception ex)
            {
                // Any failure while loading or binding is shown as a script alert, not an error
                // page. EndTransaction still runs in the finally block.
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }
        
        protected override void SaveControlsToSession()
        {
            base.SaveControlsToSession();

            // Save filter controls to values to session.
            
            this.SaveToSession(this.RoleFilter, this.RoleFilter.SelectedValue);
            this.SaveToSession(this.RolesSearchArea, this.RolesSearchArea.Text);
            this.SaveToSession(this.UserIDFilter, this.UserIDFilter.SelectedValue);
            
            
            // Save table control properties to the session.
            if (this.CurrentSortOrder != null)
            {
                this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
            }
            
            this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
            this.SaveToSession(this, "Page_Size", this.PageSize.ToString());
            // Pending deletions go to session together with paging, but ClearControlsFromSession
            // removes them on the next init.
            this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
        }
        
        protected void SaveControlsToSession_Ajax()
        {
            this.SaveToSession("RoleFilter_Ajax", this.RoleFilter.SelectedValue);
            this.SaveToSession("RolesSearchArea_Ajax", this.RolesSearchArea.Text);
            this.SaveToSession("UserIDFilter_Ajax", this.UserIDFilter.SelectedValue);
            
            // This stores the page path used as part of the session keys that the type-ahead
            // overload of CreateWhereClause reads.
            HttpContext.Current.Session["AppRelatvieVirtualPath"] = this.Page.AppRelativeVirtualPath;
        }

        protected override void ClearControlsFromSession()
        {
            base.ClearControlsFromSession();

            // Clear filter controls values from session.
            
            this.RemoveFromSession(this.RoleFilter);
            this.RemoveFromSession(this.RolesSearchArea);
            this.RemoveFromSession(this.UserIDFilter);
            
            // Clear table properties from the session.
            this.RemoveFromSession(this, "Order_By");
            // Remove this line if you want to maintain current page index
            // across visits to the parent page. 
            this.RemoveFromSession(this, "Page_Index");
            // Remove this line if you want to maintain page size settings
            // across visits to the parent page. 
            this.RemoveFromSession(this, "Page_Size");
            this.RemoveFromSession(this, "DeletedRecordIds");
        }
        
        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            
            // On postback, sort, paging and pending deletions come back from view state. This
            // keeps them in step with the rows posted back in the repeater.
            string orderByStr = (string)ViewState["RolesTableControl_OrderBy"];
                
            if (orderByStr != null && orderByStr.Length > 0)
            {
                this.CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(orderByStr);
            }
            else 
            {
                this.CurrentSortOrder = new OrderBy(true, true);
            }
            
            if (this.ViewState["Page_Index"] != null)
                this.PageIndex = (int)this.ViewState["Page_Index"];
            
            if (this.ViewState["Page_Size"] != null)
                this.PageSize = (int)this.ViewState["Page_Size"];

            this.DeletedRecordIds = (string)this.ViewState["DeletedRecordIds"];

        }
        
        protected override object SaveViewState()
        {
            // These are written before base.SaveViewState so they are part of the saved state.
            if (this.CurrentSortOrder != null)
            {
                this.ViewState["RolesTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
            }

            this.ViewState["Page_Index"] = this.PageIndex;
            this.ViewState["Page_Size"] = this.PageSize;

            this.ViewState["DeletedRecordIds"] = this.DeletedRecordIds;

            return (base.SaveViewState());
        }
        #region Event Handlers
        // event handler for FirstPage button
        // Put any pre-processing code in RolesPagination_FirstPage_Click
        // of the lowest class in the table hierarchy. For example, to add code to RolesTableControl, 
        // open RolesTableControl.cs, and add code to the method RolesPagination_FirstPage_Click there.
        public virtual void RolesPagination_FirstPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try
            {
              
                this.PageIndex = 0;
                this.DataChanged = true;
            }
            catch (Exception ex)
            {
                this.Page.ErrorOnPage = true;
              
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }
        // event handler for LastPage button
        // Put any pre-processing code in RolesPagination_LastPage_Click
        // of the lowest class in the table hierarchy. For example, to add code to RolesTableControl, 
        // open RolesTableControl.cs, and add code to the method RolesPagination_LastPage_Click there.
        public virtual void RolesPagination_LastPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try
            {
              
                // The last page is not known until the record count is read, so only a flag is set
                // here. LoadData then picks the index.
                this.DisplayLastPage = true;
                this.DataChanged = true;
            }
            catch (Exception ex)
            {
                this.Page.ErrorOnPage = true;
              
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }
        // event handler for NextPage button
        // Put any pre-processing code in RolesPagination_NextPage_Click
        // of the lowest class in the table hierarchy. For example, to add code to RolesTableControl, 
        // open RolesTableControl.cs, and add code to the method RolesPagination_NextPage_Click there.
        public virtual void RolesPagination_NextPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try
            {
              
                // No upper bound is applied here. LoadData moves an index past the end back to the
                // last page.
                this.PageIndex = this.PageIndex + 1;
                this.DataChanged = true;
            }
            catch (Exception ex)
            {
                this.Page.ErrorOnPage = true;
              
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }
        // event handler for PageSizeButton button
        // Put any pre-processing code in RolesPagination_PageSizeButton_Click
        // of the lowest class in the table hierarchy. For example, to add code to RolesTableControl, 
        // open RolesTableControl.cs, and add code to the method RolesPagination_PageSizeButton_Click there.
        public virtual void RolesPagination_PageSizeButton_Click(object sender, System.EventArgs args)
        {
            try
            {
              
                this.DataChanged = true;
                this.PageSize = Convert.ToInt32(this.RolesPagination.PageSize.Text);
                // The page box is 1-based, while PageIndex is 0-based. Text that is not a number
                // makes Convert throw, which is reported as an alert. Out-of-range pages are
                // clamped in LoadData.
                this.PageIndex = Convert.ToInt32(this.RolesPagination.CurrentPage.Text) - 1;
            }
            catch (Exception ex)
            {
                this.Page.ErrorOnPage = true;
              
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }
        // event handler for PreviousPage button
        // Put any pre-processing code in RolesPagination_PreviousPage_Click
        // of the lowest class in the table hierarchy. For example, to add code to RolesTableControl, 
        // open RolesTableControl.cs, and add code to the method RolesPagination_PreviousPage_Click there.
        public virtual void RolesPagination_PreviousPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try
            {
              
                if (PageIndex > 0)
                {
                    this.PageIndex = this.PageIndex - 1;
                    this.DataChanged = true;
                }
            }
            catch (Exception ex)
            {
                this.Page.ErrorOnPage = true;
              
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }
        // event handler for RoleLabel1 link
        // Put any pre-processing code in RoleLabel1_Click
        // of the lowest class in the table hierarchy. For example, to add code to RolesTableControl, 
        // open RolesTableControl.cs, and add code to the method RoleLabel1_Click there.
        public virtual void RoleLabel1_Click(object sender, System.EventArgs args)
        {
            // Clicking the column that is already sorted reverses its direction. Clicking any
            // other column replaces the whole sort with that column in ascending order.
            OrderByItem sd = this.CurrentSortOrder.Find(BaseRolesTable.Role);
            if (sd != null)
                sd.Reverse();
            else
            {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(BaseRolesTable.Role, OrderByItem.OrderDir.Asc);
            }
            this.DataChanged = true;
        }
        // event handler for UserIDLabel1 link
        // Put any pre-processing code in UserIDLabel1_Click
        // of the lowest class in the table hierarchy. For example, to add code to RolesTableControl, 
        // open RolesTableControl.cs, and add code to the method UserIDLabel1_Click there.
        public virtual void UserIDLabel1_Click(object sender, System.EventArgs args)
        {
            OrderByItem sd = this.CurrentSortOrder.Find(BaseRolesTable.UserId0);
            if (sd != null)
                sd.Reverse();
            else
            {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(BaseRolesTable.UserId0, OrderByItem.OrderDir.Asc);
            }
            this.DataChanged = true;
        }
        // event handler for Add Button
        // Put any pre-processing code in RolesAddButton_Click
        // of the lowest class in the table hierarchy. For example, to add code to RolesTableControl, 
        // open RolesTableControl.cs, and add code to the method RolesAddButton_Click there.
        public virtual void RolesAddButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try
            {
              
                DbUtils.StartTransaction();
                
                // Add a new empty row to the table.
                this.AddNewRecord = 1;
                this.DataChanged = true;

                // Adding a row touches no data, but the handler still follows the same commit and
                // rollback pattern as the other buttons.
                this.Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;
              
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
           
        }
        // event handler for Button with Confirmation
        // Put any pre-processing code in RolesDeleteButton_Click
        // of the lowest class in the table hierarchy. For example, to add code to RolesTableControl, 
        // open RolesTableControl.cs, and add code to the method RolesDeleteButton_Click there.
        public virtual void RolesDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try
            {
              
                DbUtils.StartTransaction();
                
                // A refresh repeats the last postback. Skipping here keeps the same selection from
                // being marked for deletion again.
                if (!this.Page.IsPageRefresh)
                {
                    // This performs a deferred deletion: the selected rows are hidden
                    // and deleted from the database when the table is saved.
                    this.DeleteSelectedRecords(true);
                }
                
                Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;
              
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }
        // event handler for Edit Button
        // Put any pre-processing code in RolesEditButton_Click
        // of the lowest class in the table hierarchy. For example, to add code to RolesTableControl, 
        // open RolesTableControl.cs, and add code to the method RolesEditButton_Click there.
        public virtual void RolesEditButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            // The {PK} placeholder is filled from the selected row by ModifyRedirectUrl. If no row
            // is selected, that call throws, and the error alert is shown instead of redirecting.
            var url = "../Roles/EditRolesPage.aspx?Roles={PK}";
            var success = true;
            string navControl = null;
              
            try
            {
              
                DbUtils.StartTransaction();
                url = this.ModifyRedirectUrl(url, "", false);
                url = this.Page.ModifyRedirectUrl(url, "", false);
                
                
                this.Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                this.Page.RollBackTransaction(sender);
                success = false;
                this.Page.ErrorOnPage = true;
              
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
            // The redirect is kept outside the try block. Response.Redirect(url) ends the request
            // by throwing ThreadAbortException, and inside the try the catch would report that as
            // an error and roll back.
            if (success) {
                Page.ShouldSaveControlsToSession = true;
                this.Page.Response.Redirect(url);
            }
            else
            {
                if (navControl != null && !success)
                {
                    Page.ShouldSaveControlsToSession = true;
                    Page.CloseWindow(true);
                }
            }
        }
        // event handler for Button without Layout
        // Put any pre-processing code in RolesRefreshButton_Click
        // of the lowest class in the table hierarchy. For example, to add code to RolesTableControl, 
        // open RolesTableControl.cs, and add code to the method RolesRefreshButton_Click there.
        public virtual void RolesRefreshButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try
            {
              
                ((RolesTableControl)this.Page.FindControlRecursively("RolesTableControl")).ResetData = true;
            }
            catch (Exception ex)
            {
                this.Page.ErrorOnPage = true;
              
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }
        // event handler for Button without Layout
        // Put any pre-processing code in RolesResetButton_Click
        // of the lowest class in the table hierarchy. For example, to add code to RolesTableControl, 
        // open RolesTableControl.cs, and add code to the method RolesResetButton_Click there.
        public virtual void RolesResetButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try
            {
              

                // Clear all the search controls first.
                this.RoleFilter.ClearSelection();
                this.UserIDFilter.ClearSelection();
                this.RolesSearchArea.Text = "";
                // Recover all sorting and paging back to original state.
                this.CurrentSortOrder.Reset();
                
                if (this.InSession(this, "Order_By"))
                {
                    this.CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
                }
                else 
                {
                    this.CurrentSortOrder = new OrderBy(true, true);
                }
                
                this.DataChanged = true;
            }
            catch (Exception ex)
            {
                this.Page.ErrorOnPage = true;
              
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }
        // event handler for Save Button
        // Put any pre-processing code in RolesSaveButton_Click
        // of the lowest class in the table hierarchy. For example, to add code to RolesTableControl, 
        // open RolesTableControl.cs, and add code to the method RolesSaveButton_Click there.
        public virtual void RolesSaveButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try
            {
              
                DbUtils.StartTransaction();
                
                // A browser refresh reposts the same form. Skipping the save avoids writing the
                // same changes a second time.
                if (!this.Page.IsPageRefresh)
                {
                    SaveData();
                }

                this.Page.CommitTransaction(sender);

                // After the commit, the saved rows are no longer new. AddNewRecords and deferred
                // deletion then treat them as stored records.
                foreach(RolesTableControlRow recCtl in this.GetRecordControls())
                {
                  recCtl.IsNewRecord = false;
                }

                // The pending deletions were committed above, so the list is emptied. Otherwise
                // the rows would stay hidden and would be deleted again on the next save.
                this.DeletedRecordIds = null;
            }
            catch (Exception ex)
            {
                this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;
              
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
       }
        //event handler for Search
        // Put any pre-processing code in RolesSearchButton_Click
        // of the lowest class in the table hierarchy. For example, to add code to RolesTableControl, 
        // open RolesTableControl.cs, and add code to the method RolesSearchButton_Click there.
        public virtual void RolesSearchButton_Click(object sender, System.EventArgs args)
        {
            try
            {
              
                this.DataChanged = true;
            }
            catch (Exception ex)
            {
                this.Page.ErrorOnPage = true;
              
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }
        // event handler for RoleFilter
        protected virtual void RoleFilter_SelectedIndexChanged(object sender, System.EventArgs args)
        {
          this.DataChanged = true;
        }
        // event handler for UserIDFilter
        protected virtual void UserIDFilter_SelectedIndexChanged(object sender, System.EventArgs args)
        {
          this.DataChanged = true;
        }
        #endregion

        #region "Properties"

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
                if (this.PageSize > 0)
                {
                    // TotalPages is derived here and nowhere else in this class, so PageSize must
                    // already hold its final value before TotalRecords is assigned. For example,
                    // 23 records with a page size of 10 give Ceiling(2.3) = 3 pages. With a page
                    // size of 0 or less, TotalPages keeps whatever value it had before.
                    this.TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(this.PageSize)));
                }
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

        public RolesRecord[] DataSource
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

        #endregion
        
#region "Helper Properties"
        
        /// <summary>
        /// Each helper property searches the control tree on every access, so repeated use in loops
        /// costs a search each time.
        /// </summary>
        public DropDownList RoleFilter {
            get {
                return (DropDownList)MiscUtils.FindControlRecursively(this, "RoleFilter");
            }
        }

        public Literal RoleLabel {
            get {
                return (Literal)MiscUtils.FindControlRecursively(this, "RoleLabel");
            }
        }

        public LinkButton RoleLabel1 {
            get {
                return (LinkButton)MiscUtils.FindControlRecursively(this, "RoleLabel1");
            }
        }

        public ImageButton RolesAddButton {
            get {
                return (ImageButton)MiscUtils.FindControlRecursively(this, "RolesAddButton");
            }
        }

        public ImageButton RolesDeleteButton {
            get {
                return (ImageButton)MiscUtils.FindControlRecursively(this, "RolesDeleteButton");
            }
        }

        public ImageButton RolesEditButton {
            get {
                return (ImageButton)MiscUtils.FindControlRecursively(this, "RolesEditButton");
            }
        }

        public IPagination RolesPagination {
            get {
                return (IPagination)MiscUtils.FindControlRecursively(this, "RolesPagination");
            }
        }

        public ImageButton RolesRefreshButton {
            get {
                return (ImageButton)MiscUtils.FindControlRecursively(this, "RolesRefreshButton");
            }
        }

        public ImageButton RolesResetButton {
            get {
                return (ImageButton)MiscUtils.FindControlRecursively(this, "RolesResetButton");
            }
        }

        public ImageButton RolesSaveButton {
            get {
                return (ImageButton)MiscUtils.FindControlRecursively(this, "RolesSaveButton");
            }
        }

        public TextBox RolesSearchArea {
            get {
                return (TextBox)MiscUtils.FindControlRecursively(this, "RolesSearchArea");
            }
        }

        public IThemeButton RolesSearchButton {
            get {
                return (IThemeButton)MiscUtils.FindControlRecursively(this, "RolesSearchButton");
            }
        }

        public Literal RolesTitle {
            get {
                return (Literal)MiscUtils.FindControlRecursively(this, "RolesTitle");
            }
        }

        public CheckBox RolesToggleAll {
            get {
                return (CheckBox)MiscUtils.FindControlRecursively(this, "RolesToggleAll");
            }
        }

        public Label RolesTotalItems {
            get {
                return (Label)MiscUtils.FindControlRecursively(this, "RolesTotalItems");
            }
        }

        public DropDownList UserIDFilter {
            get {
                return (DropDownList)MiscUtils.FindControlRecursively(this, "UserIDFilter");
            }
        }

        public Literal UserIDLabel {
            get {
                return (Literal)MiscUtils.FindControlRecursively(this, "UserIDLabel");
            }
        }

        public LinkButton UserIDLabel1 {
            get {
                return (LinkButton)MiscUtils.FindControlRecursively(this, "UserIDLabel1");
            }
        }

#endregion

        #region "Methods"
        
        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
            bool needToProcess = AreAnyUrlParametersForMe(url, arg);
            if (needToProcess)
            {
                var recCtl = this.GetSelectedRecordControl();
                // A URL that still holds a {...} placeholder cannot be completed without a record,
                // so a missing selection is an error only in that case.
                if (recCtl == null && url.IndexOf("{") >= 0)
                {
                    // A record must be selected to fill in the URL parameters.
                    throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "testing"));
                }

                testing.Business.RolesRecord rec = null;
                
                if(recCtl != null)
                {
                  rec = recCtl.GetRecord();
                }

                return this.ModifyRedirectUrl(url, arg, rec, bEncrypt);
            }
            return url;
        }

        public int GetSelectedRecordIndex()
        {
          int counter = 0;
      foreach (RolesTableControlRow recControl in this.GetRecordControls())
            {
        if (recControl.RolesRecordRowSelection.Checked)
              {
          return counter;
        }
        counter += 1;
            }
      return -1;
        }
        
        public RolesTableControlRow GetSelectedRecordControl()
        {
      RolesTableControlRow[] selectedList = this.GetSelectedRecordControls();
      if (selectedList.Length == 0)
      {
        return null;
      }
      else
      {
                // Only the first checked row, in repeater order, is used when a single record is
                // needed.
                return selectedList[0];
            }
        }

        public RolesTableControlRow[] GetSelectedRecordControls()
        {
      
      ArrayList selectedList = new ArrayList(25);
      foreach (RolesTableControlRow recControl in this.GetRecordControls())
            {
        if (recControl.RolesRecordRowSelection.Checked)
              {
          selectedList.Add(recControl);
        }
            }
      
            return (RolesTableControlRow[])selectedList.ToArray(typeof(RolesTableControlRow));
      
        }
        
        public virtual void DeleteSelectedRecords(bool deferDeletion)
    {
      
      RolesTableControlRow[] recList = this.GetSelectedRecordControls();
      
      if (recList.Length == 0)
      {
        // Deleting with nothing selected is an error. The click handler shows it as an alert.
        throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "testing"));
      }

            foreach (RolesTableControlRow recCtl in recList)
            {
                if (deferDeletion)
                {
                    // Unsaved rows are only hidden. AddToDeletedRecordIds would ignore them
                    // anyway, and AddNewRecords drops hidden new rows on the next load.
                    if (!recCtl.IsNewRecord)
                    {
                        this.AddToDeletedRecordIds(recCtl);
                    }
                    recCtl.Visible = false;

                    // The selection is cleared so the hidden row does not count as selected in
                    // later actions such as Edit.
                    recCtl.RolesRecordRowSelection.Checked = false;
                }
                else
                {
                  
                    recCtl.Delete();

                    // Reset the data in the control to read it back from the database
                    // next time.
                    // If a new value was added to a lookup table it will now show up in the
                    // list as well.
                    this.DataChanged = true;
                    this.ResetData = true;
                }
            }

    }

        public RolesTableControlRow[] GetRecordControls()
        {
            ArrayList recControlList = new ArrayList();

            Repeater rep = (Repeater)this.FindControl("RolesTableControlRepeater");

            foreach (RepeaterItem repItem in rep.Items)
            {
				RolesTableControlRow recControl = (RolesTableControlRow)repItem.FindControl("RolesTableControlRow");

                recControlList.Add(recControl);
            }
            
            return (RolesTableControlRow[])recControlList.ToArray(typeof(RolesTableControlRow));
        }
        
        /// <summary>
        /// This hides Control.Page, so calls made through this class reach the application page's
        /// own members.
        /// </summary>
        public BaseApplicationPage Page { get { return ((BaseApplicationPage)base.Page); } }
        #endregion
}
    
} // namespace testing.UI.Controls.EditRolesTablePage
