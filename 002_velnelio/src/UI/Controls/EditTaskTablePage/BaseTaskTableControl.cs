/*
 * Drives an editable, paged and filtered grid of task records. The search box, started-date range
 * and user dropdown become a WhereClause, LoadData counts the matches and fetches one page of
 * TaskRecord rows into DataSource, and DataBind hands each record to a TaskTableControlRow in a
 * repeater. The button and label handlers do not reload anything themselves; they only change
 * PageIndex, the sort order, AddNewRecord or the DataChanged/ResetData flags. Control_PreRender
 * then runs LoadData and DataBind inside a transaction. Paging, sort order and pending deletions
 * travel in view state, and filter values are copied to session so that the AJAX type-ahead
 * (GetAutoCompletionList_TaskSearchArea with FormatSuggestions) can filter its suggestions.
 */
#region Using directives

using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

using velnelio.Business;

using velnelio.UI;

#endregion

namespace velnelio.UI.Controls.EditTaskTablePage
{
// 
// Base Class for TaskTableControl Control
// 
public class BaseTaskTableControl : BaseApplicationTableControl
{
        /// <summary>
        /// The three handlers follow the page life cycle. Control_Init restores state and wires the
        /// buttons, Control_Load runs before any click handlers, and Control_PreRender runs after
        /// them, so it can act on the flags those handlers set.
        /// </summary>
        public BaseTaskTableControl()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }
        #region 'Utility Properties'

        /// <summary>
        /// Rows marked for deferred deletion, stored as a comma-separated list of bracketed
        /// RecordUniqueId values such as "[7],[9]". Null or empty means nothing is pending. The
        /// value is carried in view state and session until SaveData deletes the rows.
        /// </summary>
        public string DeletedRecordIds {
            get {
                return this._DeletedRecordIds;
            }
            set {
                this._DeletedRecordIds = value;
            }
        }

#region foreign key definition


/// <summary>
/// Rebuilds the user dropdown from up to maxItems user records, sorted by user name. It then
/// selects selectedValue and puts the localized "all" entry, whose value is "--ANY--", at the top.
/// </summary>
protected virtual void PopulateUserIDFilter(string selectedValue, int maxItems)
{
    // setup the where and order by clause (what will be displayed, how will it be sorted)
    BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();
    BaseClasses.Data.OrderBy orderBy = new BaseClasses.Data.OrderBy(false, true);
    
      // Sorting by user name ascending is the display order of the dropdown; entries are not
      // reordered later.
      orderBy.Add(velnelio.Business.BaseUsersTable.UserName0, OrderByItem.OrderDir.Asc);



    // pull the data from the table
    string foreignValue = Page.GetResourceValue("Txt:Other", "velnelio");

    // clear the items in the control
    UserIDFilter.Items.Clear();

    // retrieved the records (up to the maxItems) and populate the 
    // items of the control
    foreach (velnelio.Business.UsersRecord itemValue in BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems))
    {
        // create the new item 
        // get the underlying value (UserId)
        string itemValueString = null;
        // A user record without a UserId0 value gets the localized "Txt:Other" text and a null
        // item value, instead of a formatted user name.
        string itemTextString = foreignValue;
        if (itemValue.UserId0Specified == true) {
            itemValueString = itemValue.UserId0.ToString();
            itemTextString = itemValue.Format(velnelio.Business.BaseUsersTable.UserName0);
        }
        
        // The item text comes from the record's own Format of the user name column, so the
        // dropdown shows the same text as the grid.
        ListItem newItem = new ListItem(itemTextString, itemValueString);

        // check if the item is already there
        if (UserIDFilter.Items.IndexOf(newItem) < 0)
        {
            // ListItem equality compares both text and value, so only exact duplicates are
            // skipped. Two users who share a display name but have different ids both appear.
            UserIDFilter.Items.Add(newItem);
        }
    }

    // add the '--ANY--'
    MiscUtils.SetSelectedValue(UserIDFilter, selectedValue);
    // The selection is applied before this insert. Inserting at index 0 moves positions but not
    // the Selected flag on the chosen ListItem, so the selection is kept.
    UserIDFilter.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:All", "velnelio") ,"--ANY--"));
}
#endregion


        /// <summary>
        /// Backing field for DeletedRecordIds; null until AddToDeletedRecordIds or LoadViewState
        /// sets it.
        /// </summary>
        private string _DeletedRecordIds;
        #endregion

        #region Public Member Functions
        /// <summary>
        /// Builds type-ahead suggestions for the search box. It reads task records 100 at a time,
        /// over at most 5 pages (500 records), and stops once count suggestions are collected or a
        /// page comes back short. For example, with count 10, if the first page yields 6
        /// suggestions and holds 100 rows, a second page is read to find the remaining 4.
        /// </summary>
        public virtual string[] GetAutoCompletionList_TaskSearchArea(string prefixText, int count)
        {
          
            System.Collections.ArrayList TaskSearchAreaValues = new System.Collections.ArrayList();
            int pageNum = 0;            
			
            // Uses the "words starting with" mode and the separator class "[^a-zA-Z0-9]". The
            // query matches descriptions that start with the prefix, or contain the separator text
            // followed by the prefix. The same mode and separator are passed to FormatSuggestions
            // below.
            WhereClause wc = this.CreateWhereClause(prefixText,"TaskSearchArea", "WordsStartingWithSearchString", "[^a-zA-Z0-9]");

            // Ends the loop when enough suggestions exist or when the fifth page (pageNum 4) has
            // been read.
            while( TaskSearchAreaValues.Count < count && pageNum < 5 ) { // We need to limit the rows retreived, so limiting to 5 pages

              // No order is given, so the records come back in whatever order the query returns
              // them. The final list is sorted afterwards.
              TaskRecord[] recs = velnelio.Business.BaseTaskTable.GetRecords(wc, null, pageNum, 100);
              pageNum++;
              string resultItem = "";
              foreach (TaskRecord rec in recs)
              {
                // Stops within a page as soon as the result list is full, so count is the exact
                // upper bound of the result.
                if (TaskSearchAreaValues.Count >= count) break;
                resultItem = rec.Format(velnelio.Business.BaseTaskTable.TaskDscription);
                // make sure the TaskDscription column is ucase because the IndexOf is case sensitive
                if (StringUtils.InvariantUCase(resultItem).Contains(StringUtils.InvariantUCase(prefixText)) == true) {
                  // Only descriptions that contain the prefix (upper-cased with the invariant
                  // culture on both sides) reach FormatSuggestions. That method may still add
                  // nothing, for example when the prefix sits in the middle of a word, or when the
                  // same snippet is already in the list.
                  FormatSuggestions(prefixText, resultItem, 50, "AtBeginningOfMatchedString", "WordsStartingWithSearchString", "[^a-zA-Z0-9]", TaskSearchAreaValues);
                }
              }

              // A page shorter than 100 rows is the last page of matches, so no further query is
              // made.
              if( recs.Length < 100) break; // need to limit the number of pages to look at
            }

            // Suggestions are sorted alphabetically with the default string comparer, not by their
            // position in the database.
            TaskSearchAreaValues.Sort();

            // Copies the ArrayList into a typed string array, which is the return type of the
            // method.
            string[] resultValues = new String[TaskSearchAreaValues.Count];
            Array.Copy(TaskSearchAreaValues.ToArray(), resultValues, TaskSearchAreaValues.Count);

            return resultValues;
          
        }


		 /// <summary>
		 /// Decides whether resultItem matches prefixText under the search mode
		 /// autoTypeAheadSearch. If it does, it cuts a snippet of about columnLength characters
		 /// around the match, marking cut ends with "...", and adds the snippet to resultList when
		 /// it is not already present. It returns true only when a new snippet was added. Matching
		 /// is case-insensitive throughout.
		 /// </summary>
		 public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators,System.Collections.ArrayList resultList)
        {
            // Position of the prefix in the lower-cased text, or -1 when it does not occur.
            int foundLocation = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
            string foundString = null;
            // Set when a regex has moved foundLocation to a word boundary. This lets a match that
            // is not at position 0 pass the gate below in word-start mode.
            bool pseudoFegex = false;
            bool wasMatched = false;

            // In word-start mode, a match that is not at the very start counts only if the prefix
            // follows a separator character. The regexes below check this.
            if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && foundLocation != 0)
            {

                // The separator class plus the escaped prefix matches the separator character
                // itself. For "foo bar" with prefix "bar", the match " bar" starts at 3, the
                // space, not at 4.
                Regex pseudoRegex = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                if (pseudoRegex.IsMatch(resultItem))
                {
                    // pseudoRegex matches the "$([^a-zA-Z0-9])prefixText" expressiom (which has matched value index location stored in .Match(resultItem).Index, then +1)

                    foundLocation = pseudoRegex.Match(resultItem).Index;
                    pseudoFegex = true;
                }

                // This reads resultItem at foundLocation, which is -1 when neither IndexOf nor
                // the regex found anything; then the character is not read.
                if (foundLocation >= 0 && resultItem[foundLocation].ToString() != " "){   // Found words in the MIDDLE of a sentance (attempt to mimic normal regular expressions)

                    // When the separator found is not a space, the leading \S* pulls the start
                    // back to the beginning of the whole non-blank token. For "Fix foo-bar" with
                    // prefix "bar", the first regex finds "-bar" at 7, and this one finds
                    // "foo-bar" at 4.
                    Regex pseudoRegex2 = new Regex(@"\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase); //previouse regex shows to take words out started, so need this to take out words that appear in the middle)
                    if (pseudoRegex2.IsMatch(resultItem))
                    {
                        // pseudoRegex matches the "$([^a-zA-Z0-9])prefixText" expressiom (which has matched value index location stored in .Match(resultItem).Index, then +1)

                        foundLocation = pseudoRegex2.Match(resultItem).Index;
                        // If neither regex matched, pseudoFegex stays false and the gate below
                        // rejects the item. For example, "rebar" with prefix "bar" has
                        // foundLocation 2, so it produces no suggestion in word-start mode.
                        pseudoFegex = true;
                    }
                }

            
            }

            // A snippet is made only for a match at position 0, a match placed by a regex, or any
            // match when the mode is "anywhereinstring".
            if ((foundLocation == 0) || (pseudoFegex == true ) || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
            {
                // "At beginning" display: the snippet starts at the match, or at the start of the
                // word that contains it.
                if( StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
                {
                    // \S* before the prefix walks back to the start of the word that contains it,
                    // so "anywhereinstring" snippets begin on a word start.
                    Regex matchedTextRegex2X = new Regex(@"\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);

                    // Only the "anywhereinstring" mode recomputes foundLocation here; word-start
                    // mode keeps the position found above.
                    if(StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring")) 
                    {
                        if (matchedTextRegex2X.IsMatch(resultItem)) // and then repeat the matchedText equalation because new InAnyplace provisions
                        {
                            // pseudoRegex matches the "$([^a-zA-Z0-9])prefixText" expressiom (which has matched value index location stored in .Match(resultItem).Index, then +1)
                            
                            foundLocation = matchedTextRegex2X.Match(resultItem).Index;
                            pseudoFegex = true;
                        }	
                    }

                // With columnLength 50 and an 80-character text, a match at 10 leaves 70
                // characters. The result is then "..." plus 44 characters plus "...", which is 50
                // in all. A match at 0 gives the first 47 characters plus "...". If 50 or fewer
                // characters remain, the text is kept to its end.
                if (resultItem.Length - foundLocation <= columnLength)
                    {
                        // remaining TaskDscription is less than the desired column length
                        if(foundLocation == 0) {
                            foundString = resultItem;
                        } else {
                            foundString = "..." + resultItem.Substring(foundLocation, resultItem.Length - foundLocation);
                        }
                    }
                    else
                    {
                        // remaining TaskDscription is more than the desired column length
                        if(foundLocation == 0) {
                            foundString = (resultItem.Substring(foundLocation,columnLength-3) + "...");
                        } else {
                            foundString = "..." + resultItem.Substring(foundLocation, (columnLength - 6)) + "...";
                        }
                    }
                       

                }
                else if( StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
                {
                    // "In middle" display, with half = 25 for a column of 50. Text up to 50
                    // characters is kept whole. A match in the last 25 characters shows the final
                    // 50, and a match at or before 25 shows the first 50. Otherwise the 50
                    // characters start 25 before the match. For example, a 100-character text with
                    // the match at 60 gives "..." plus characters 35 to 84 plus "...", which is 56
                    // characters.
                    int half = columnLength / 2;
                    if (resultItem.Length <= columnLength)
                    {
                        // entire TaskDscription fits within column
                        foundString = resultItem;
                    }
                    else if (foundLocation + prefixText.Length == columnLength)
                    {
                        // prefixText falls directly at end
                        foundString = resultItem.Substring(0, columnLength) + "...";
                    }
                    else if ((resultItem.Length - foundLocation) < (columnLength - half))
                    {
                        // prefixText occurs within last half column
                        foundString = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
                    }
                    else if (foundLocation <= half)
                    {
                        // prefixText falls directly at beginning or within first half of column
                        foundString = resultItem.Substring(0, columnLength) + "...";
                    }
                    else
                    {
                        // prefixText occurs with inner half of column
                        foundString = "..." + resultItem.Substring(foundLocation - half, columnLength) + "...";
                    }
                }
                else if( StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
                {

                    // "At end" display: the snippet ends at the end of the matched word. That is
                    // the first whitespace after the match, or the end of the text.
                    Regex matchedTextRegex2 = new Regex(@"\s", RegexOptions.IgnoreCase);
                    // The search starts one past the match start, so whitespace at the match
                    // position itself is skipped. For "Check the server logs" with prefix "serv",
                    // the match is at 10 and the space at 16 becomes the end.
                    if( matchedTextRegex2.IsMatch(resultItem, foundLocation+1)) 
                    {
                        foundLocation = matchedTextRegex2.Match(resultItem, foundLocation+1).Index;
                    } 
                    else 
                    {
                        // No whitespace after the match means the word runs to the end of the
                        // text.
                        foundLocation = resultItem.Length;
                    }

                    if(foundLocation > resultItem.Length) 
                    {
                        foundLocation = resultItem.Length;
                    }
                   
                    // If the end position fits in the column, everything from the start of the
                    // text is kept. "..." is added only when text follows, so the example above
                    // yields "Check the server...".
                    if (foundLocation <= columnLength)
                    {
                        // entire TaskDscription fits within column
                        if (foundLocation == resultItem.Length)
                        {
                            // The end position equals the text length here, so the whole text is
                            // kept with no marker.
                            foundString = resultItem.Substring(0, foundLocation);
                        }
                        else
                        {
                            // Text continues past the end of the word, so a trailing "..." shows
                            // that it was cut.
                            foundString = resultItem.Substring(0, foundLocation) + "...";
                        }
                    }
                    else if (foundLocation == resultItem.Length)
                    {
                        // prefixText falls directly at end
                        foundString = "..." + resultItem.Substring(foundLocation - (columnLength - 3), (columnLength - 3));
                    }
                    else
                    {
                        // prefixText occurs with other half of column
                        foundString = "..." + resultItem.Substring(foundLocation - (columnLength - 6), (columnLength - 6)) + "...";
                    }
                }


                // remove newline characters, i.e. display in a single line
                int matchedLocation = foundString.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
                // Position of the prefix inside the cut snippet, used as the anchor for the
                // newline trimming below. If the cut removed the prefix, 0 is used.
                if (matchedLocation < 0) matchedLocation = 0;
                // Cuts the snippet at the first line break at or after the prefix, so the
                // suggestion is a single line around the match.
                Regex newLineA = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase);
                int newLineMatch = -1;
                if (newLineA.IsMatch(foundString, matchedLocation))
                {
                    newLineMatch = newLineA.Match(foundString, matchedLocation).Index;
                }
                if (newLineMatch > -1)
                {
                    if (foundString.EndsWith("..."))
                    {
                        // Length minus (length minus newLineMatch) equals newLineMatch, so this
                        // keeps everything before the line break and keeps the trailing "..."
                        // marker.
                        foundString = foundString.Substring(0, foundString.Length - (foundString.Length - newLineMatch)) + "...";
                    }
                    else
                    {
                        foundString = foundString.Substring(0, foundString.Length - (foundString.Length - newLineMatch));
                    }
                }
                // RightToLeft searching from the prefix position finds the last line break before
                // the match. Everything up to and including that break is dropped, so
                // "...one\r\ntwo bar" becomes "...two bar".
                Regex newLineAR = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
                int newLineMatch2 = -1;
                if (newLineAR.IsMatch(foundString, matchedLocation))
                {
                    newLineMatch2 = newLineAR.Match(foundString, matchedLocation).Index;
                }
                if (newLineMatch2 > -1)
                {
                    if (foundString.StartsWith("..."))
                    {
                        // The matched break is skipped by its own length, which is 2 for "\r\n"
                        // and 1 for "\n", so no stray "\n" is left after a CRLF.
                        foundString = "..." + foundString.Substring(newLineMatch2 + newLineAR.Match(foundString, matchedLocation).Length);
                    }
                    else
                    {
                        foundString = foundString.Substring(newLineMatch2 + newLineAR.Match(foundString, matchedLocation).Length);
                    }
                }

                if (foundString != null)
                {

			                    // Duplicate snippets from different records collapse into one
			                    // suggestion, and they do not count toward the caller's limit.
			                    if (!resultList.Contains(foundString))
			                    {
				                    resultList.Add(foundString);
				                    // The return value reports only new additions; a snippet
				                    // already in the list returns false.
				                    wasMatched = true;
			                    }
                }
             }
			
			return wasMatched;
        }

        /// <summary>
        /// Fills DataSource for the current request. It builds the filter and returns an empty set
        /// when the filter says not to run the query. Otherwise it counts the matching records,
        /// clamps PageIndex, and then picks one of three sources: no records, the rows on screen
        /// (when new rows are being added), or one page from the database. In every case
        /// AddNewRecords then puts new rows in front.
        /// </summary>
        public virtual void LoadData()
        {
            try 
            {
                // Load from the database
                BaseClasses.Data.WhereClause wc = this.CreateWhereClause();

                // Metadata driven query optimization 
                if(wc != null && wc.RunQuery == false){
                    //User selected an Invalid combination (Control has Validator assosciated with it)
                    System.Collections.ArrayList mergedArrayList = new System.Collections.ArrayList(0);
                    // A zero-length TaskRecord array, so DataBind and AddNewRecords work on an
                    // empty but non-null DataSource.
                    this.DataSource  = (velnelio.Business.TaskRecord[])(mergedArrayList.ToArray(Type.GetType("velnelio.Business.TaskRecord")));
                    // Unsaved new rows and requested blank rows are still shown when the query is
                    // skipped.
                    AddNewRecords();
                    return;
                }

                OrderBy orderBy = this.CreateOrderBy();

                this.GetPageSize();

                // The TotalRecords setter also recomputes TotalPages from PageSize, so PageSize
                // must already be set at this point. For example, 23 records at 10 per page gives
                // 3 pages.
                this.TotalRecords = velnelio.Business.BaseTaskTable.GetRecordCount(wc);

                // A negative index, or no pages at all, goes to page 0. A Last click, or an index
                // past the end, goes to the last page. For example, index 5 with 3 pages becomes
                // 2, so an over-large index from Next or from session still shows a page.
                if(this.TotalPages <= 0 || this.PageIndex < 0) {
                  this.PageIndex = 0;
                } else if(this.DisplayLastPage || this.PageIndex >= this.TotalPages) {
                  this.PageIndex = this.TotalPages - 1;
                }

                if(this.TotalRecords <= 0) {
                    // no records found
                    System.Collections.ArrayList mergedArrayList = new System.Collections.ArrayList(0);
                    this.DataSource  = (velnelio.Business.TaskRecord[])(mergedArrayList.ToArray(Type.GetType("velnelio.Business.TaskRecord")));
                } 
                else if(this.AddNewRecord > 0)
                {
                    // if records were previously added, get the data from the UI
                    System.Collections.ArrayList mergedArrayList = new System.Collections.ArrayList(0);
                    foreach (TaskTableControlRow rc in this.GetRecordControls())
                    {
                        // New rows are skipped here because AddNewRecords collects them from the
                        // grid separately. Including them here would show each one twice.
                        if (rc.IsNewRecord == false)
                        {
                            // The row's own record is reloaded first, and GetUIData is then run on
                            // the row before the record is kept in the merged list.
                            rc.DataSource = rc.GetRecord();
                            rc.GetUIData();
                            mergedArrayList.Add(rc.DataSource);
                        }
                    }

                    this.DataSource  = (velnelio.Business.TaskRecord[])(mergedArrayList.ToArray(Type.GetType("velnelio.Business.TaskRecord")));
                } 
                else 
                {
                    // get the records from the database
                    this.DataSource = velnelio.Business.BaseTaskTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
                }

                // Runs after every branch above; it prepends both the unsaved new rows and the
                // blank rows requested by AddNewRecord.
                this.AddNewRecords();

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Pushes DataSource into the pagination controls, the user filter list and each repeater
        /// row. The repeater is bound first, so that its items exist before each row receives the
        /// record at the same index.
        /// </summary>
        public override void DataBind()
        {
            base.DataBind();

            // Make sure that the DataSource is initialized.
            if (this.DataSource == null) {
                // Without a DataSource nothing below can run, so binding stops after the base
                // call.
                return;
            }

            // Add data to other list controls
            this.PreFetchForeignKeyValues();
            this.BindPaginationControls();

            // Keeps the user filter's current choice, or the value saved in session when there is
            // none, while the list is refilled with up to 500 users.
            this.PopulateUserIDFilter(MiscUtils.GetSelectedValue(UserIDFilter, this.GetFromSession(UserIDFilter)), 500);

            // Load data for each record and table UI control.
            // Ordering is important because child controls get 
            // their parent ids from their parent UI controls.
            
            Repeater rep = (Repeater)this.FindControl("TaskTableControlRepeater");

            rep.DataSource = this.DataSource;
            // Binding the repeater creates one item per record, so the loop index below lines up
            // with DataSource.
            rep.DataBind();

            int index = 0;
            foreach (RepeaterItem repItem in rep.Items)
            {
                // Loop through all rows in the table, set its DataSource and call DataBind().
                TaskTableControlRow recControl = (TaskTableControlRow)repItem.FindControl("TaskTableControlRow");
                recControl.DataSource = this.DataSource[index];
                recControl.DataBind();
                // Rows marked for deferred deletion are bound but hidden. They stay hidden until
                // SaveData deletes them or the list of pending deletions is cleared.
                recControl.Visible = !this.InDeletedRecordIds(recControl);
                index++;
            }
        }

        /// <summary>
        /// Runs before the rows are bound. It hands the page the UserId0 column and every record in
        /// DataSource in one call.
        /// </summary>
        public void PreFetchForeignKeyValues() {
            if (this.DataSource == null) return;

            this.Page.PregetDfkaRecords(velnelio.Business.BaseTaskTable.UserId0, this.DataSource);
            
        }

        /// <summary>
        /// Enables each pager button from PageIndex and TotalPages. For example, page index 0 of 3
        /// disables First and Previous and enables Next and Last.
        /// </summary>
        protected virtual void BindPaginationControls()
        {
          // Setup the pagination controls

          // Bind the buttons for TaskTableControl pagination
          this.TaskPagination.FirstPage.Enabled = !(this.PageIndex == 0);
          this.TaskPagination.LastPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
          // With zero pages, PageIndex 0 is not equal to TotalPages - 1 (-1), so Last would stay
          // enabled without this extra check.
          if (this.TotalPages == 0) {
            this.TaskPagination.LastPage.Enabled = false;
          }
          this.TaskPagination.NextPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
          if (this.TotalPages == 0) {
            this.TaskPagination.NextPage.Enabled = false;
          }
          this.TaskPagination.PreviousPage.Enabled = !(this.PageIndex == 0);

          // Bind the TaskTableControl pagination labels

          if(this.TotalPages > 0) {
            // The page number is shown 1-based. It shows "0" when there are no pages.
            this.TaskPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
          }
          else {
            this.TaskPagination.CurrentPage.Text = "0";
          }
          this.TaskPagination.PageSize.Text = this.PageSize.ToString();
          // The total count appears both in the table header label and in the pager.
          TaskTotalItems.Text = this.TotalRecords.ToString();
          this.TaskPagination.TotalItems.Text = this.TotalRecords.ToString();
          this.TaskPagination.TotalPages.Text = this.TotalPages.ToString();
        }
        /// <summary>
        /// Applies the grid to the database. Rows marked for deferred deletion are deleted, and
        /// visible rows save themselves. Hidden rows that are not marked, such as new rows removed
        /// before saving, are skipped. Both flags are then set so that PreRender reloads from the
        /// database and drops the grid's new rows.
        /// </summary>
        public virtual void SaveData()
        {
            foreach (TaskTableControlRow recCtl in this.GetRecordControls())
            {
                // The deletion check comes first, because a hidden pending-deletion row is also
                // not visible and would otherwise be skipped.
                if (this.InDeletedRecordIds(recCtl))
                {
                    recCtl.Delete();
                }
                else if(recCtl.Visible)
                {   
                    recCtl.SaveData();
                }
            }

            this.DataChanged = true;
            this.ResetData = true;
        }

        /// <summary>
        /// The sort order is not built here; it is the one restored in Control_Init or
        /// LoadViewState and changed by the column-label clicks.
        /// </summary>
        public virtual OrderBy CreateOrderBy() {

            return CurrentSortOrder;

        }

        /// <summary>
        /// Combines the active filters with AND: description contains the search text, started date
        /// within the from/to range, and user equals the selected id. Each control adds a condition
        /// only when it holds a value.
        /// </summary>
        public virtual WhereClause CreateWhereClause() 
        {
            // Clears any inner filter left on the shared TaskTable instance, so that only this
            // clause limits the query.
            velnelio.Business.TaskTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();

             if (MiscUtils.IsValueSelected(TaskSearchArea)) {
                  // Strip of the ...'s
                  if (TaskSearchArea.Text.StartsWith("...")) {
                    // Suggestions carry "..." markers, so a picked suggestion such as "...server
                    // logs..." is stripped back to "server logs". The stripped text is written
                    // back into the box.
                    TaskSearchArea.Text = TaskSearchArea.Text.Substring(3, TaskSearchArea.Text.Length - 3);
                  }
                  if (TaskSearchArea.Text.EndsWith("...")) {
                    TaskSearchArea.Text = TaskSearchArea.Text.Substring(0, TaskSearchArea.Text.Length - 3);
                  }

                  // only add if there is anything to search on - blank maybe used to intentionally return no search results
                  // Replicate for extra column + column + delimiter
                  if (MiscUtils.IsValueSelected(TaskSearchArea)) {
                    // The value is checked again after stripping. A box holding only "..." becomes
                    // empty and adds no search condition.
                    WhereClause filterWhereClause = new WhereClause();
                    // Contains is a substring match, so the condition applies anywhere in the
                    // description, unlike the word-start rule used for suggestions.
                    filterWhereClause.iOR(velnelio.Business.BaseTaskTable.TaskDscription, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(TaskSearchArea, this.GetFromSession(TaskSearchArea)), true, false);
                    
                    wc.iAND(filterWhereClause);
                  }
                }

            if (MiscUtils.IsValueSelected(StartedDateFromFilter)) {
                    string startedDateFromFilterDateValue = MiscUtils.GetSelectedValue(StartedDateFromFilter, this.GetFromSession(StartedDateFromFilter));
                    // The entered value is parsed, and its time is then replaced by midnight, so
                    // the whole from-day is included whatever time was typed.
                    DateTime startedDateFromFilterDate = DateParser.ParseDate(startedDateFromFilterDateValue, "G");
                    startedDateFromFilterDateValue = startedDateFromFilterDate.ToShortDateString() + " 00:00:00";
                    wc.iAND(velnelio.Business.BaseTaskTable.StartedDate, BaseFilter.ComparisonOperator.Greater_Than_Or_Equal, startedDateFromFilterDateValue, false, false);
                  }
            if (MiscUtils.IsValueSelected(StartedDateToFilter)) {
                    string startedDateToFilterDateValue = MiscUtils.GetSelectedValue(StartedDateToFilter, this.GetFromSession(StartedDateToFilter));
                    // The to-date is set to 23:59:59, so records started at any time on that day
                    // still match.
                    startedDateToFilterDateValue = DateParser.ParseDate(startedDateToFilterDateValue, "G").ToShortDateString() + " 23:59:59";
                    wc.iAND(velnelio.Business.BaseTaskTable.StartedDate, BaseFilter.ComparisonOperator.Less_Than_Or_Equal, startedDateToFilterDateValue, false, false);
                  }
            if (MiscUtils.IsValueSelected(UserIDFilter)) {
                // Exact match on the user id value taken from the dropdown, or from session when
                // the dropdown has no selection.
                wc.iAND(velnelio.Business.BaseTaskTable.UserId0, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(UserIDFilter, this.GetFromSession(UserIDFilter)), false, false);
            }
      
      
            return wc;
        }



        /// <summary>
        /// Filter for the type-ahead query. The search text is matched against descriptions, and
        /// the date and user filters are read from session entries, not from the page's controls.
        /// The session keys combine the session id, the path stored under "AppRelatvieVirtualPath"
        /// and the filter name; SaveControlsToSession_Ajax writes those values on each Load.
        /// </summary>
        public virtual BaseClasses.Data.WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)  {
        velnelio.Business.TaskTable.Instance.InnerFilter = null;
              //
              // Create a where clause for the filter.
              BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();

              string AppRelatvieVirtualPath = (string)HttpContext.Current.Session["AppRelatvieVirtualPath"];

              // FilterText
              BaseClasses.Data.WhereClause whereClause_TaskSearchArea = null;
              // The search condition is added only when the request comes from the
              // "TaskSearchArea" box and carries text.
              if (MiscUtils.IsValueSelected(searchText) && fromSearchControl == "TaskSearchArea")
              {

                  string searchTextValue = searchText;
                  // Strip of the ...'s
                  if (searchText.StartsWith("..."))
                  {
                    searchTextValue = searchText.Substring(3, searchText.Length - 3);
                  }
                  if (searchTextValue.EndsWith("..."))
                  {
                    searchTextValue = searchTextValue.Substring(0, searchTextValue.Length - 3);
                  }
                  // Spaces left after removing the "..." markers are trimmed so that they do not
                  // become part of the search.
                  searchTextValue = searchTextValue.Trim();

                  // only add if there is anything to search on - blank maybe used to intentionally return no search results
                  if ( MiscUtils.IsValueSelected(searchText) ) {

                    whereClause_TaskSearchArea = new BaseClasses.Data.WhereClause();

                    // Word-start mode matches descriptions that start with the text, or that
                    // contain the separator string directly followed by the text. Other modes use
                    // a plain contains match.
                    if(StringUtils.InvariantLCase(AutoTypeAheadSearch).Equals("wordsstartingwithsearchstring")){
                        whereClause_TaskSearchArea.iOR(velnelio.Business.BaseTaskTable.TaskDscription, BaseFilter.ComparisonOperator.Starts_With, searchTextValue, true, false);
                        whereClause_TaskSearchArea.iOR(velnelio.Business.BaseTaskTable.TaskDscription, BaseFilter.ComparisonOperator.Contains, (AutoTypeAheadWordSeparators + searchTextValue), true, false);
                    } else {
                        whereClause_TaskSearchArea.iOR(velnelio.Business.BaseTaskTable.TaskDscription, BaseFilter.ComparisonOperator.Contains, searchTextValue, true, false);
                    }

                    // The OR group is joined to the date and user conditions with AND, so the
                    // suggestions respect the other filters as well.
                    wc.iAND(whereClause_TaskSearchArea);
                  }
                }

                // Same midnight-to-end-of-day widening as the page filter, applied to the value
                // saved from the from-date box.
                string StartedDateFromFilter_Ajax = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + AppRelatvieVirtualPath + "StartedDateFromFilter_Ajax"];
                if (MiscUtils.IsValueSelected(StartedDateFromFilter_Ajax)) {

                string StartedDateFromFilter_AjaxValue = StartedDateFromFilter_Ajax;
                DateTime StartedDateFromFilter_AjaxDate = DateParser.ParseDate(StartedDateFromFilter_AjaxValue,"G");
                StartedDateFromFilter_AjaxValue = StartedDateFromFilter_AjaxDate.ToShortDateString() + " 00:00:00";
                wc.iAND(velnelio.Business.BaseTaskTable.StartedDate, BaseFilter.ComparisonOperator.Greater_Than_Or_Equal, StartedDateFromFilter_AjaxValue, false, false);
                }

                string StartedDateToFilter_Ajax = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + AppRelatvieVirtualPath + "StartedDateToFilter_Ajax"];
                if (MiscUtils.IsValueSelected(StartedDateToFilter_Ajax)) {

                string StartedDateToFilter_AjaxValue = StartedDateToFilter_Ajax;
                DateTime StartedDateToFilter_AjaxDate = DateParser.ParseDate(StartedDateToFilter_AjaxValue,"G");
                StartedDateToFilter_AjaxValue = StartedDateToFilter_AjaxDate.ToShortDateString() + " 23:59:59";
                wc.iAND(velnelio.Business.BaseTaskTable.StartedDate, BaseFilter.ComparisonOperator.Less_Than_Or_Equal, StartedDateToFilter_AjaxValue, false, false);
                }

                // The user id saved from the dropdown is compared for equality, as in the page
                // filter.
                string UserIDFilter_Ajax = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + AppRelatvieVirtualPath + "UserIDFilter_Ajax"];
                if (MiscUtils.IsValueSelected(UserIDFilter_Ajax)) {
                wc.iAND(velnelio.Business.BaseTaskTable.UserId0, BaseFilter.ComparisonOperator.EqualsTo, UserIDFilter_Ajax, false, false);
                }
      
		
		
                return wc;

        }

        protected virtual void GetPageSize()
        {
            //
            // Retreive the PageSize from the TaskTable control.
            //
            if (this.TaskPagination.PageSize.Text.Length > 0)  {
            }
        }

        /// <summary>
        /// Puts new rows at the front of DataSource. Unless ResetData is set, each visible new row
        /// in the grid is rebuilt as a TaskRecord from its non-empty fields. Then AddNewRecord
        /// blank records go in front of those. For example, two unsaved rows plus AddNewRecord 1
        /// gives [blank, row1, row2] ahead of the loaded records.
        /// </summary>
        protected virtual void AddNewRecords()
        {
            ArrayList newRecordList = new ArrayList();

            // loop through all the repeated controls looking for new records
            if (!this.ResetData)
            {
                Repeater rep = ((Repeater)this.FindControl("TaskTableControlRepeater"));

                foreach (RepeaterItem repItem in rep.Items)
                {
                    // Loop through all rows in the table, set its DataSource and call DataBind().
                    TaskTableControlRow recControl = (TaskTableControlRow)repItem.FindControl("TaskTableControlRow");

                    // Hidden new rows are dropped here, so deleting a new row before saving leaves
                    // it out of the next load.
                    if ((recControl.Visible) && (recControl.IsNewRecord))
                    {
                        velnelio.Business.TaskRecord rec = new velnelio.Business.TaskRecord();

                        // Empty fields are not parsed, so their values stay as a new TaskRecord
                        // sets them.
                        if (recControl.StartedDate.Text != "") {
                          rec.Parse(recControl.StartedDate.Text, velnelio.Business.BaseTaskTable.StartedDate);
                        }

                        if (recControl.TaskDscription.Text != "") {
                          rec.Parse(recControl.TaskDscription.Text, velnelio.Business.BaseTaskTable.TaskDscription);
                        }

                        if (recControl.ExpectedEndDate.Text != "") {
                          rec.Parse(recControl.ExpectedEndDate.Text, velnelio.Business.BaseTaskTable.ExpectedEndDate);
                        }

                        // The user is parsed only when the row's dropdown has a selection.
                        if (MiscUtils.IsValueSelected(recControl.UserId1)) {
                            rec.Parse(recControl.UserId1.SelectedItem.Value, velnelio.Business.BaseTaskTable.UserId0);
                        }


                        newRecordList.Add(rec);
                    }
                }
            }

            // add the new records from Session["EditRecords"]
            for (int c = 1; c <= this.AddNewRecord; c++)
            {
                // Each blank record goes to index 0, in front of the rows taken from the grid.
                newRecordList.Insert(0, new velnelio.Business.TaskRecord());
            }
            // The counter is reset so that the blank rows are added only once, and not again on
            // the next load.
            this.AddNewRecord = 0;

            // add the new records to the DataSource
            if (newRecordList.Count > 0)
            {
                // LoadData sets DataSource on every path before calling this, so the list starts
                // from the loaded or merged records.
                System.Collections.ArrayList finalList = new System.Collections.ArrayList(this.DataSource);
                finalList.InsertRange(0, newRecordList);
                this.DataSource = (velnelio.Business.TaskRecord[])(finalList.ToArray(Type.GetType("velnelio.Business.TaskRecord")));
            }
        }

        /// <summary>
        /// Marks a row for deferred deletion by appending its id in brackets. New rows are ignored
        /// because they have no database record. For example, null becomes "[7]", and then
        /// "[7],[9]".
        /// </summary>
        public void AddToDeletedRecordIds(TaskTableControlRow rec)
        {
            if (rec.IsNewRecord) {
                return;
            }

            if (this.DeletedRecordIds != null && this.DeletedRecordIds.Length > 0) {
                this.DeletedRecordIds += ",";
            }

            this.DeletedRecordIds += "["+ rec.RecordUniqueId + "]";
        }

        private bool InDeletedRecordIds(TaskTableControlRow rec)
        {
            if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0) {
                return false;
            }

            // The brackets make the search exact per id, so id 1 does not match inside "[12]".
            return (this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
        }

        #endregion

        #region Public Properties

        public int PageSize {
          get {
            return this._PageSize;
          }
          set {
            this._PageSize = value;
          }
        }
        private int _PageSize;

        public int PageIndex {
          get {
            return this._PageIndex;
          }
          set {
            this._PageIndex = value;
          }
        }
        private int _PageIndex;

        /// <summary>
        /// When PageSize is positive, setting the total also sets TotalPages to the ceiling of
        /// total divided by page size; with PageSize 0, TotalPages keeps its old value.
        /// </summary>
        public int TotalRecords {
          get {
            return this._TotalRecords;
          }
          set {
            if (this.PageSize > 0) {
              this.TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(this.PageSize)));
            }
            this._TotalRecords = value;
          }
        }
        private int _TotalRecords;

        public int TotalPages {
          get {
            return this._TotalPages;
          }
          set {
            this._TotalPages = value;
          }
        }
        private int _TotalPages;
        
        /// <summary>
        /// Set only by the Last button and read by the page clamp in LoadData. It is not stored in
        /// view state, so it lasts for one request.
        /// </summary>
        public bool DisplayLastPage {
          get {
            return this._DisplayLastPage;
          }
          set
          {
            this._DisplayLastPage = value;
          }
        }
        private bool _DisplayLastPage;
        
        /// <summary>
        /// Set by handlers to ask Control_PreRender to reload and rebind on this request.
        /// </summary>
        public bool DataChanged {
          get {
            return this._DataChanged;
          }
          set
          {
            this._DataChanged = value;
          }
        }
        private bool _DataChanged;
        
        /// <summary>
        /// Also makes PreRender reload. In addition, it tells AddNewRecords to discard the new rows
        /// still shown in the grid.
        /// </summary>
        public bool ResetData {
          get {
            return this._ResetData;
          }
          set
          {
            this._ResetData = value;
          }
        }
        private bool _ResetData;
        
        /// <summary>
        /// Number of blank rows to add on the next LoadData. The Add button sets it to 1 and
        /// AddNewRecords resets it to 0.
        /// </summary>
        public int AddNewRecord {
          get {
            return this._AddNewRecord;
          }
          set
          {
            this._AddNewRecord = value;
          }
        }
        private int _AddNewRecord = 0;

        public BaseClasses.Data.OrderBy CurrentSortOrder {
          get {
            return this._CurrentSortOrder;
          }
          set {
            this._CurrentSortOrder = value;
          }
        }
        private BaseClasses.Data.OrderBy _CurrentSortOrder;

        public velnelio.Business.TaskRecord[] DataSource {
            get {
                return this._DataSource;
            }
            set {
                this._DataSource = value;
            }
        }
        private velnelio.Business.TaskRecord[] _DataSource = null;

        
        /// <summary>
        /// Each of these control properties searches the control tree by id on every access;
        /// nothing is cached.
        /// </summary>
        public System.Web.UI.WebControls.Literal TaskTitle {
          get {
            return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "TaskTitle")));
          }
        }

        public System.Web.UI.WebControls.Label TaskTotalItems {
          get {
            return ((System.Web.UI.WebControls.Label)(MiscUtils.FindControlRecursively(this, "TaskTotalItems")));
          }
        }

        public System.Web.UI.WebControls.TextBox TaskSearchArea {
          get {
            return ((System.Web.UI.WebControls.TextBox)(MiscUtils.FindControlRecursively(this, "TaskSearchArea")));
          }
        }

        public IThemeButton TaskSearchButton {
          get {
            return ((IThemeButton)(MiscUtils.FindControlRecursively(this, "TaskSearchButton")));
          }
        }

        public System.Web.UI.WebControls.TextBox StartedDateFromFilter {
          get {
            return ((System.Web.UI.WebControls.TextBox)(MiscUtils.FindControlRecursively(this, "StartedDateFromFilter")));
          }
        }

        public System.Web.UI.WebControls.TextBox StartedDateToFilter {
          get {
            return ((System.Web.UI.WebControls.TextBox)(MiscUtils.FindControlRecursively(this, "StartedDateToFilter")));
          }
        }

        public System.Web.UI.WebControls.Literal StartedDateLabel {
          get {
            return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "StartedDateLabel")));
          }
        }

        public System.Web.UI.WebControls.DropDownList UserIDFilter {
          get {
            return ((System.Web.UI.WebControls.DropDownList)(MiscUtils.FindControlRecursively(this, "UserIDFilter")));
          }
        }

        public System.Web.UI.WebControls.Literal UserIDLabel {
          get {
            return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "UserIDLabel")));
          }
        }

        public IThemeButton TaskFilterButton {
          get {
            return ((IThemeButton)(MiscUtils.FindControlRecursively(this, "TaskFilterButton")));
          }
        }

        public IPagination TaskPagination {
          get {
            return ((IPagination)(MiscUtils.FindControlRecursively(this, "TaskPagination")));
          }
        }

        public System.Web.UI.WebControls.ImageButton TaskAddButton {
          get {
            return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "TaskAddButton")));
          }
        }

        public System.Web.UI.WebControls.ImageButton TaskEditButton {
          get {
            return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "TaskEditButton")));
          }
        }

        public System.Web.UI.WebControls.ImageButton TaskDeleteButton {
          get {
            return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "TaskDeleteButton")));
          }
        }

        public System.Web.UI.WebControls.ImageButton TaskSaveButton {
          get {
            return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "TaskSaveButton")));
          }
        }

        public System.Web.UI.WebControls.ImageButton TaskRefreshButton {
          get {
            return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "TaskRefreshButton")));
          }
        }

        public System.Web.UI.WebControls.ImageButton TaskResetButton {
          get {
            return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "TaskResetButton")));
          }
        }

        public System.Web.UI.WebControls.CheckBox TaskToggleAll {
          get {
            return ((System.Web.UI.WebControls.CheckBox)(MiscUtils.FindControlRecursively(this, "TaskToggleAll")));
          }
        }

        public System.Web.UI.WebControls.LinkButton StartedDateLabel1 {
          get {
            return ((System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "StartedDateLabel1")));
          }
        }

        public System.Web.UI.WebControls.LinkButton TaskDscriptionLabel {
          get {
            return ((System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "TaskDscriptionLabel")));
          }
        }

        public System.Web.UI.WebControls.LinkButton ExpectedEndDateLabel {
          get {
            return ((System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "ExpectedEndDateLabel")));
          }
        }

        public System.Web.UI.WebControls.LinkButton UserIDLabel1 {
          get {
            return ((System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "UserIDLabel1")));
          }
        }

        /// <summary>
        /// Hides the base Page property and casts it to BaseApplicationPage, so the resource,
        /// transaction and redirect helpers of the application page can be used.
        /// </summary>
        public new BaseApplicationPage Page {
          get {
            return ((BaseApplicationPage)base.Page);
          }
        }
        #endregion

    #region Helper Functions
        
        /// <summary>
        /// Fills URL placeholders from the record in the first checked row, when the URL has
        /// parameters for this control. If no row is checked and the URL contains "{", a localized
        /// error is thrown. Without a "{", the URL is passed on with a null record.
        /// </summary>
        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
            bool needToProcess = AreAnyUrlParametersForMe(url, arg);
            if (needToProcess)
            {
                TaskTableControlRow recCtl = this.GetSelectedRecordControl();
                if(recCtl == null && url.IndexOf("{") >= 0) {
                  // Localization.
                  throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "velnelio"));
                }

                velnelio.Business.TaskRecord rec = null;
                if(recCtl != null)
                {
                  rec = recCtl.GetRecord();
                }
                return ModifyRedirectUrl(url, arg, rec, bEncrypt);
            }
            return url;
        }
       
        /// <summary>
        /// Returns the 0-based position of the first checked row in repeater order, or -1 when none
        /// is checked.
        /// </summary>
        public int GetSelectedRecordIndex()
        {
            int counter = 0;
            foreach (TaskTableControlRow recControl in GetRecordControls())
            {
                if (recControl.TaskRecordRowSelection.Checked)
                {
                    return counter;
                }
                counter += 1;
            }
            return -1;
        }

        /// <summary>
        /// Only the first checked row is used, so with several checked rows the edit goes to the
        /// topmost one.
        /// </summary>
        public TaskTableControlRow GetSelectedRecordControl()
        {
            TaskTableControlRow[] selectedRows = GetSelectedRecordControls();
            if (selectedRows.Length == 0)
                return null;
            else
                return selectedRows[0];
        }

        /// <summary>
        /// All rows whose selection box is checked, in repeater order.
        /// </summary>
        public TaskTableControlRow[] GetSelectedRecordControls()
        {
            ArrayList selectedControls = new ArrayList(25);
            foreach (TaskTableControlRow recControl in GetRecordControls())
            {
                if (recControl.TaskRecordRowSelection.Checked)
                {
                    selectedControls.Add(recControl);
                }
            }
            return (TaskTableControlRow[])selectedControls.ToArray(Type.GetType("velnelio.UI.Controls.EditTaskTablePage.TaskTableControlRow"));
        }

        /// <summary>
        /// Throws a localized error when no row is checked. In deferred mode each checked row is
        /// hidden and unchecked, and existing rows are recorded in DeletedRecordIds so that
        /// SaveData deletes them later. Otherwise each row is deleted at once and a reload is
        /// requested.
        /// </summary>
        public virtual void DeleteSelectedRecords(bool deferDeletion)
        {
            TaskTableControlRow[] recList = this.GetSelectedRecordControls();

            if (recList.Length == 0)
            {
                // Localization.
                throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "velnelio"));
            }

            foreach (TaskTableControlRow recCtl in recList)
            {
                if(deferDeletion == true) {
                    // we don't want to delete the new records, just remove the extra row by setting ResetData = true
                    if (!recCtl.IsNewRecord)
                    {
                        this.AddToDeletedRecordIds(recCtl);
                    }
                    // Hiding also removes new rows, since AddNewRecords and SaveData both skip
                    // hidden rows.
                    recCtl.Visible = false;
                    // Unchecking keeps a hidden row from being picked up by later selection, edit
                    // or delete actions.
                    recCtl.TaskRecordRowSelection.Checked = false;
                } else {
                    recCtl.Delete();
                    this.DataChanged = true;
                    this.ResetData = true;
                }
            }
        }

        
        /// <summary>
        /// Collects the row control of every repeater item, hidden ones included.
        /// </summary>
        public TaskTableControlRow[] GetRecordControls()
        {
            ArrayList recList = new ArrayList();
            Repeater rep = (Repeater)FindControl("TaskTableControlRepeater");

            foreach (RepeaterItem repItem in rep.Items)
            {
                // Loop through all rows in the table, set its DataSource and call DataBind().
                TaskTableControlRow recControl = (TaskTableControlRow)repItem.FindControl("TaskTableControlRow");
                recList.Add(recControl);
            }

            return (TaskTableControlRow[])recList.ToArray(Type.GetType("velnelio.UI.Controls.EditTaskTablePage.TaskTableControlRow"));
        }

            #endregion 
    
    #region Overrides

        /// <summary>
        /// Saves the filter values, sort order (as XML), page index, page size and pending
        /// deletions to session. Control_Init reads them back and then clears them.
        /// </summary>
        protected override void SaveControlsToSession()
        {
            // Call the base method
            base.SaveControlsToSession();

            // Save filter controls to values to session.
            this.SaveToSession(this.TaskSearchArea, this.TaskSearchArea.Text);
            this.SaveToSession(this.StartedDateFromFilter, this.StartedDateFromFilter.Text);
            this.SaveToSession(this.StartedDateToFilter, this.StartedDateToFilter.Text);
            this.SaveToSession(this.UserIDFilter, this.UserIDFilter.SelectedValue);

            // Save table control properties to the session.
            if (this.CurrentSortOrder != null) {
              this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
            }
            this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
            this.SaveToSession(this, "Page_Size", this.PageSize.ToString());

            this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
        }

        /// <summary>
        /// Runs on every Load. The filter values and the app-relative path stored here are the
        /// inputs that CreateWhereClause reads for the type-ahead query.
        /// </summary>
        protected void SaveControlsToSession_Ajax()
        {
          // Save filter controls to values to session.
          this.SaveToSession("TaskSearchArea_Ajax", this.TaskSearchArea.Text);
          this.SaveToSession("StartedDateFromFilter_Ajax", this.StartedDateFromFilter.Text);
          this.SaveToSession("StartedDateToFilter_Ajax", this.StartedDateToFilter.Text);
          this.SaveToSession("UserIDFilter_Ajax", this.UserIDFilter.SelectedValue);

          HttpContext.Current.Session["AppRelatvieVirtualPath"] = this.Page.AppRelativeVirtualPath;
        }

        /// <summary>
        /// Removes every entry that SaveControlsToSession writes, so restored state is used only
        /// once.
        /// </summary>
        protected override void ClearControlsFromSession()
        {
            // Call the base method
            base.ClearControlsFromSession();

            // Clear filter controls values from session.
            this.RemoveFromSession(this.TaskSearchArea);
            this.RemoveFromSession(this.StartedDateFromFilter);
            this.RemoveFromSession(this.StartedDateToFilter);
            this.RemoveFromSession(this.UserIDFilter);

            // Clear table properties from the session.
            this.RemoveFromSession(this, "Order_By");
            this.RemoveFromSession(this, "Page_Index");
            this.RemoveFromSession(this, "Page_Size");
            this.RemoveFromSession(this, "DeletedRecordIds");
        }

        /// <summary>
        /// On postback, restores the sort order (from XML, or a fresh OrderBy when none was saved),
        /// the page index and size when present, and the pending deletions. This runs after
        /// Control_Init, so these values replace the ones read from session.
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            string orderByStr = (string)ViewState["TaskTableControl_OrderBy"];

            if (orderByStr != null && orderByStr.Length > 0)
            {
                this.CurrentSortOrder = OrderBy.FromXmlString(orderByStr);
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

        /// <summary>
        /// The values are written to ViewState before base.SaveViewState is called, so they are
        /// serialized with it.
        /// </summary>
        protected override object SaveViewState()
        {
            if (this.CurrentSortOrder != null) {
                this.ViewState["TaskTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
            }
            this.ViewState["Page_Index"] = this.PageIndex;
            this.ViewState["Page_Size"] = this.PageSize;

            this.ViewState["DeletedRecordIds"] = this.DeletedRecordIds;

            return (base.SaveViewState());
        }

            #endregion
    
    #region Event Handlers

        /// <summary>
        /// Wires the pager, sort-label, button and dropdown events. On the first request it
        /// restores the filter values from session. It then restores the sort order and paging from
        /// session, defaulting to 10 rows on page 0, and finally clears that session state.
        /// </summary>
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
         
            // Register the event handlers.

            this.TaskPagination.FirstPage.Click += new System.Web.UI.ImageClickEventHandler(this.TaskPagination_FirstPage_Click);
            this.TaskPagination.LastPage.Click += new System.Web.UI.ImageClickEventHandler(this.TaskPagination_LastPage_Click);
            this.TaskPagination.NextPage.Click += new System.Web.UI.ImageClickEventHandler(this.TaskPagination_NextPage_Click);
            this.TaskPagination.PageSizeButton.Click += new System.EventHandler(this.TaskPagination_PageSizeButton_Click);
            this.TaskPagination.PreviousPage.Click += new System.Web.UI.ImageClickEventHandler(this.TaskPagination_PreviousPage_Click);
            this.StartedDateLabel1.Click += new System.EventHandler(this.StartedDateLabel1_Click);
            this.TaskDscriptionLabel.Click += new System.EventHandler(this.TaskDscriptionLabel_Click);
            this.ExpectedEndDateLabel.Click += new System.EventHandler(this.ExpectedEndDateLabel_Click);
            this.UserIDLabel1.Click += new System.EventHandler(this.UserIDLabel1_Click);
            this.TaskAddButton.Click += new System.Web.UI.ImageClickEventHandler(this.TaskAddButton_Click);
            this.TaskEditButton.Click += new System.Web.UI.ImageClickEventHandler(this.TaskEditButton_Click);
            this.TaskDeleteButton.Click += new System.Web.UI.ImageClickEventHandler(this.TaskDeleteButton_Click);
            this.TaskSaveButton.Click += new System.Web.UI.ImageClickEventHandler(this.TaskSaveButton_Click);


          // Added AJAX support
          Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "TaskSaveButton"), MiscUtils.GetParentControlObject(this, "TaskTableControlUpdatePanel"));

            this.TaskRefreshButton.Click += new System.Web.UI.ImageClickEventHandler(this.TaskRefreshButton_Click);
            this.TaskResetButton.Click += new System.Web.UI.ImageClickEventHandler(this.TaskResetButton_Click);
            this.TaskSearchButton.Button.Click += new System.EventHandler(this.TaskSearchButton_Click);
            this.TaskFilterButton.Button.Click += new System.EventHandler(this.TaskFilterButton_Click);
            UserIDFilter.SelectedIndexChanged += new EventHandler(UserIDFilter_SelectedIndexChanged);
            // Setup the filter and search events.
            if (!this.Page.IsPostBack && this.InSession(this.TaskSearchArea))
                this.TaskSearchArea.Text = this.GetFromSession(this.TaskSearchArea);
            if (!this.Page.IsPostBack && this.InSession(this.StartedDateFromFilter))
                this.StartedDateFromFilter.Text = this.GetFromSession(this.StartedDateFromFilter);
            if (!this.Page.IsPostBack && this.InSession(this.StartedDateToFilter))
                this.StartedDateToFilter.Text = this.GetFromSession(this.StartedDateToFilter);
            if (!this.Page.IsPostBack && this.InSession(this.UserIDFilter))
            {
                // A placeholder item holding the saved value as both text and value lets
                // SelectedValue be set before the list is filled. PopulateUserIDFilter later
                // replaces the items.
                this.UserIDFilter.Items.Add(new ListItem(this.GetFromSession(this.UserIDFilter), this.GetFromSession(this.UserIDFilter)));
                this.UserIDFilter.SelectedValue = this.GetFromSession(this.UserIDFilter);
            }

            if (this.InSession(this, "Order_By")) {
              this.CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
            } else {
              this.CurrentSortOrder = new OrderBy(true, true);
            }

            // These defaults apply when the session has no entry. On postback LoadViewState
            // overrides them. The ClearControlsFromSession call that follows makes the session
            // values one-shot.
            this.PageSize = Convert.ToInt32(this.GetFromSession(this, "Page_Size", "10"));
            this.PageIndex = Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));

            // Clear the table control state from session.
                this.ClearControlsFromSession();
            
        }

        /// <summary>
        /// Adds a confirm prompt to the delete button, so the postback only happens when the user
        /// confirms, and saves the filter values for the type-ahead service.
        /// </summary>
        protected virtual void Control_Load(object sender, System.EventArgs e)
        {
            // Show confirmation message on Click
            this.TaskDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "velnelio") + "'));");
             SaveControlsToSession_Ajax();
        }

        /// <summary>
        /// Reloads and rebinds only when no handler reported an error, and when the page was
        /// refreshed, data changed or a reset was requested. Errors become a script alert, and the
        /// transaction is ended in every case.
        /// </summary>
        private void Control_PreRender(object sender, System.EventArgs e)
        {
            try
            {
                DbUtils.StartTransaction();

                if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
                {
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
        
        public virtual void TaskPagination_FirstPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            
            try
            {
                // Going to the first page needs no clamp; LoadData fetches page 0.
                this.PageIndex = 0;
                this.DataChanged = true;
            }
            catch (Exception ex)
            {
                this.Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }

        public virtual void TaskPagination_LastPage_Click(object sender, System.Web.UI.ImageClickEventArgs args) 
        {
            try
            {
                // The last page index is not known until LoadData counts the records, so only the
                // flag is set here.
                this.DisplayLastPage = true;
                this.DataChanged = true;
            }
            catch (Exception ex)
            {
                this.Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }

        public virtual void TaskPagination_NextPage_Click(object sender, System.Web.UI.ImageClickEventArgs args) 
        {
            try
            {
                // Moving past the end is clamped to the last page by LoadData.
                this.PageIndex += 1;
                this.DataChanged = true;
            }
            catch (Exception ex)
            {
                this.Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }

        public virtual void TaskPagination_PageSizeButton_Click(object sender, System.EventArgs args) 
        {
            try
            {
                this.DataChanged = true;
                // A non-numeric value in the pager boxes throws here. The error sets ErrorOnPage,
                // which also stops the reload in PreRender. The page number box is 1-based, hence
                // the minus one.
                this.PageSize = Convert.ToInt32(this.TaskPagination.PageSize.Text);
                this.PageIndex = Convert.ToInt32(this.TaskPagination.CurrentPage.Text) - 1;
            }
            catch (Exception ex)
            {
                this.Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }

        public virtual void TaskPagination_PreviousPage_Click(object sender, System.Web.UI.ImageClickEventArgs args) 
        {
            try
            {
                // On the first page the click does nothing, and no reload is requested.
                if(this.PageIndex > 0) {
                    this.PageIndex -= 1;
                    this.DataChanged = true;
                }
            }
            catch (Exception ex)
            {
                this.Page.ErrorOnPage = true;
                
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }

        public virtual void StartedDateLabel1_Click(object sender, System.EventArgs args) 
        {
            OrderByItem newSortOrder = null;

            // A second click on the same column reverses its direction. A click on another column
            // resets the order to that column alone, ascending. For example, Started, then Started
            // again, gives descending; a later Description click gives Description ascending only.
            newSortOrder = this.CurrentSortOrder.Find(velnelio.Business.BaseTaskTable.StartedDate);
            if (newSortOrder != null)
            {
                newSortOrder.Reverse();
            }
            else
            {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(velnelio.Business.BaseTaskTable.StartedDate, OrderByItem.OrderDir.Asc);
            }

            this.DataChanged = true;

        }

        public virtual void TaskDscriptionLabel_Click(object sender, System.EventArgs args) 
        {
            OrderByItem newSortOrder = null;

            // Same toggle rule as the started-date label, applied to the description column.
            newSortOrder = this.CurrentSortOrder.Find(velnelio.Business.BaseTaskTable.TaskDscription);
            if (newSortOrder != null)
            {
                newSortOrder.Reverse();
            }
            else
            {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(velnelio.Business.BaseTaskTable.TaskDscription, OrderByItem.OrderDir.Asc);
            }

            this.DataChanged = true;

        }

        public virtual void ExpectedEndDateLabel_Click(object sender, System.EventArgs args) 
        {
            OrderByItem newSortOrder = null;

            // Same toggle rule, applied to the expected end date column.
            newSortOrder = this.CurrentSortOrder.Find(velnelio.Business.BaseTaskTable.ExpectedEndDate);
            if (newSortOrder != null)
            {
                newSortOrder.Reverse();
            }
            else
            {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(velnelio.Business.BaseTaskTable.ExpectedEndDate, OrderByItem.OrderDir.Asc);
            }

            this.DataChanged = true;

        }

        public virtual void UserIDLabel1_Click(object sender, System.EventArgs args) 
        {
            OrderByItem newSortOrder = null;

            // Same toggle rule, applied to the user id column, so users are ordered by id value.
            newSortOrder = this.CurrentSortOrder.Find(velnelio.Business.BaseTaskTable.UserId0);
            if (newSortOrder != null)
            {
                newSortOrder.Reverse();
            }
            else
            {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(velnelio.Business.BaseTaskTable.UserId0, OrderByItem.OrderDir.Asc);
            }

            this.DataChanged = true;

        }

        public virtual void TaskAddButton_Click(object sender, System.Web.UI.ImageClickEventArgs args) 
        {
            try
            {
                DbUtils.StartTransaction();
              
                    // note: for a control to be executed, it must be visible and enabled
                
                        this.AddNewRecord = 1;
                        // One blank row is requested. LoadData then rebuilds the page from the
                        // grid and puts the row on top.
                        this.DataChanged = true;
                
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

        /// <summary>
        /// Redirects to the edit page. The "{PK}" placeholder in the URL is filled from the first
        /// checked row by ModifyRedirectUrl, and the page's own ModifyRedirectUrl is applied after
        /// that.
        /// </summary>
        public virtual void TaskEditButton_Click(object sender, System.Web.UI.ImageClickEventArgs args) 
        {
            // This call will redirect the browser to the URL specified.

                string url ="../Task/EditTaskPage.aspx?" + "Task" + "=" + "{PK}";
                bool redirected = true;
                string browserUrl = null;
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
                // On failure no redirect happens, and the error is shown as an alert.
                redirected = false;

                this.Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
                // If no client script for this, redirect to a new page (this page).
                    if (redirected) {
                            // keep the controls in the session since we are navigating away from this page.
                            this.Page.ShouldSaveControlsToSession = true;

                            // The redirect is made after the transaction has ended and outside the
                            // try block. Session saving is switched on first, so the filters and
                            // paging can be restored on return.
                            this.Page.Response.Redirect(url);
                        } else {
                            // close this window
                            if (browserUrl != null && !redirected) {
                            this.Page.ShouldSaveControlsToSession = true;
                            this.Page.CloseWindow(true);
                            }
                         }
        }

        public virtual void TaskDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args) 
        {
            try
            {
                DbUtils.StartTransaction();
              
                    // note: for a control to be executed, it must be visible and enabled
                
                        if (!this.Page.IsPageRefresh) {
                            // Deletion is deferred, so the rows are only hidden until Save. The
                            // page-refresh check stops a repeated request from marking rows again.
                            this.DeleteSelectedRecords(true);
                        }
                    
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

        public virtual void TaskSaveButton_Click(object sender, System.Web.UI.ImageClickEventArgs args) 
        {
            try
            {
                DbUtils.StartTransaction();
              
                    // note: for a control to be executed, it must be visible and enabled
                
                        if (!this.Page.IsPageRefresh)
                        {
                            // The page-refresh check keeps a repeated request from saving a second
                            // time.
                            this.SaveData();
                        }
                    
                   this.Page.CommitTransaction(sender);

                   // After the commit, every row counts as existing and the pending deletions are
                   // cleared. If saving threw, the rollback path leaves both as they were.
                   foreach (TaskTableControlRow recControl in this.GetRecordControls())
                    {
                        recControl.IsNewRecord = false;
                    }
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

        public virtual void TaskRefreshButton_Click(object sender, System.Web.UI.ImageClickEventArgs args) 
        {
            try
            {
          
                ((velnelio.UI.Controls.EditTaskTablePage.TaskTableControl)(this.Page.FindControlRecursively("TaskTableControl"))).ResetData = true;
            
            }
            catch (Exception ex)
            {
                this.Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }

        public virtual void TaskResetButton_Click(object sender, System.Web.UI.ImageClickEventArgs args) 
        {
            try
            {
                
                // Empties every filter and restores the sort order from session, or uses a fresh
                // default order. Paging is not changed.
                this.UserIDFilter.ClearSelection();
                this.TaskSearchArea.Text = "";
                this.StartedDateFromFilter.Text = "";
                this.StartedDateToFilter.Text = "";
                this.CurrentSortOrder.Reset();
                if (this.InSession(this, "Order_By")) {
                  this.CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
                } else {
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

        public virtual void TaskSearchButton_Click(object sender, System.EventArgs args) 
        {
            try
            {
                // The search text is read again from the box in CreateWhereClause, so a reload
                // request is all that is needed.
                this.DataChanged = true;
            }
            catch (Exception ex)
            {
                this.Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }

        public virtual void TaskFilterButton_Click(object sender, System.EventArgs args) 
        {
            try
            {
                // As with search, the date and user filters are read from their controls when
                // LoadData builds the clause.
                this.DataChanged = true;
            }
            catch (Exception ex)
            {
                this.Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }

        protected virtual void UserIDFilter_SelectedIndexChanged(object sender, EventArgs args)
        {
            // Changing the user filter requests a reload, so the grid follows the new choice on
            // this postback.
            this.DataChanged = true;
        }
    #endregion
            /// <summary>
            /// Builds the date-range and user conditions of CreateWhereClause, without the
            /// search-text condition.
            /// </summary>
            public virtual BaseClasses.Data.WhereClause CreateWhereClause_TaskSearchArea()
          {
            // Create a where clause for all foreign key fields used in the Filter.
            BaseClasses.Data.WhereClause foreign = new BaseClasses.Data.WhereClause();

                    if (MiscUtils.IsValueSelected(StartedDateFromFilter)) {
                    string StartedDateFromFilter_Ajax = MiscUtils.GetSelectedValue(StartedDateFromFilter, this.GetFromSession(StartedDateFromFilter));
                    DateTime StartedDateFromFilter_AjaxDate = DateParser.ParseDate(StartedDateFromFilter_Ajax,"G");
                    StartedDateFromFilter_Ajax = StartedDateFromFilter_AjaxDate.ToShortDateString() + " 00:00:00";
                    foreign.iAND(velnelio.Business.BaseTaskTable.StartedDate, BaseFilter.ComparisonOperator.Greater_Than_Or_Equal, StartedDateFromFilter_Ajax, false, false);
                  }
                  
                 if (MiscUtils.IsValueSelected(StartedDateToFilter)) {
                    string StartedDateToFilter_Ajax = MiscUtils.GetSelectedValue(StartedDateToFilter, this.GetFromSession(StartedDateToFilter));
                    StartedDateToFilter_Ajax = DateParser.ParseDate(StartedDateToFilter_Ajax,"G").ToShortDateString() + " 23:59:59";
                    foreign.iAND(velnelio.Business.BaseTaskTable.StartedDate, BaseFilter.ComparisonOperator.Less_Than_Or_Equal, StartedDateToFilter_Ajax, false, false);
                  }
                  
                 if (MiscUtils.IsValueSelected(UserIDFilter)) {
                    foreign.iAND(velnelio.Business.BaseTaskTable.UserId0, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(UserIDFilter, this.GetFromSession(UserIDFilter)), false, false);
                  }
 
            return foreign;
        }
             /// <summary>
             /// Builds the search-text and date-range conditions of CreateWhereClause, without the
             /// user condition. Like CreateWhereClause, it strips "..." markers from the search box
             /// and writes the result back into it.
             /// </summary>
             public virtual BaseClasses.Data.WhereClause CreateWhereClause_UserIDFilter()
          {
            // Create a where clause for all foreign key fields used in the Filter.
            BaseClasses.Data.WhereClause foreign = new BaseClasses.Data.WhereClause();

                      if (MiscUtils.IsValueSelected(TaskSearchArea)) {
                                                    // Strip of the ...'s
                          if (TaskSearchArea.Text.StartsWith("...")) {
                            TaskSearchArea.Text = TaskSearchArea.Text.Substring(3, TaskSearchArea.Text.Length - 3);
                          }
                          if (TaskSearchArea.Text.EndsWith("...")) {
                            TaskSearchArea.Text = TaskSearchArea.Text.Substring(0, TaskSearchArea.Text.Length - 3);
                          }

                          // only add if there is anything to search on - blank maybe used to intentionally return no search results
                          // Replicate for extra column + column + delimiter
                          if (MiscUtils.IsValueSelected(TaskSearchArea)) {
                            WhereClause filterWhereClause = new WhereClause();
                            filterWhereClause.iOR(velnelio.Business.BaseTaskTable.TaskDscription, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(TaskSearchArea, this.GetFromSession(TaskSearchArea)), true, false);
                            
                            foreign.iAND(filterWhereClause);
                          }
                        }
                        if (MiscUtils.IsValueSelected(StartedDateFromFilter)) {
                    string StartedDateFromFilter_Ajax = MiscUtils.GetSelectedValue(StartedDateFromFilter, this.GetFromSession(StartedDateFromFilter));
                    DateTime StartedDateFromFilter_AjaxDate = DateParser.ParseDate(StartedDateFromFilter_Ajax,"G");
                    StartedDateFromFilter_Ajax = StartedDateFromFilter_AjaxDate.ToShortDateString() + " 00:00:00";
                    foreign.iAND(velnelio.Business.BaseTaskTable.StartedDate, BaseFilter.ComparisonOperator.Greater_Than_Or_Equal, StartedDateFromFilter_Ajax, false, false);
                  }
                  
                 if (MiscUtils.IsValueSelected(StartedDateToFilter)) {
                    string StartedDateToFilter_Ajax = MiscUtils.GetSelectedValue(StartedDateToFilter, this.GetFromSession(StartedDateToFilter));
                    StartedDateToFilter_Ajax = DateParser.ParseDate(StartedDateToFilter_Ajax,"G").ToShortDateString() + " 23:59:59";
                    foreign.iAND(velnelio.Business.BaseTaskTable.StartedDate, BaseFilter.ComparisonOperator.Less_Than_Or_Equal, StartedDateToFilter_Ajax, false, false);
                  }

            return foreign;
        }
    }
}
