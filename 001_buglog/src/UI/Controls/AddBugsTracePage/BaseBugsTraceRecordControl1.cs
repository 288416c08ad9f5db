/*
 * Lets a user view and edit one bug-trace record in an ASP.NET form control, using text boxes, a
 * date box, a user-id label and four drop-down lists. At PreRender, inside a database transaction,
 * LoadData picks the record and DataBind fills the controls, but only on a page refresh or after
 * DataChanged or ResetData has been set. SaveData must run its steps in order: it reloads the
 * record, compares the checksum kept in view state to catch edits by another user, then calls
 * Validate, GetUIData and Save. The two user lists are filled from the users table sorted by last
 * name, while Priority and Status use fixed values. FormatSuggestions builds shortened type-ahead
 * text, and IsNewRecord, CheckSum and RecordUniqueId are carried across postbacks in view state.
 */
namespace buglog.UI.Controls.AddBugsTracePage
{

using System;


/// <summary>
/// Record control bound to a single Business.BugsTraceRecord; nearly every member is virtual, so a
/// derived control can replace any step of loading, binding or saving.
/// </summary>
public class BaseBugsTraceRecordControl1 : BaseApplicationRecordControl
{
        /// <summary>
        /// Wires three page lifecycle events: Init attaches the link and list handlers, Load is an
        /// empty hook, and PreRender does the actual loading and binding.
        /// </summary>
        public BaseBugsTraceRecordControl1()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }

        /// <summary>
        /// Runs at Init so the Click and SelectedIndexChanged handlers are attached before ASP.NET
        /// raises postback events for this request.
        /// </summary>
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {

            // setup dynamic links and push buttons on the control
            this.AssignedTo1AddRecordLink.Attributes["RedirectUrl"] = this.AssignedTo1AddRecordLink.Attributes["RedirectUrl"] + "?Target=" + this.AssignedTo1.UniqueID + "&DFKA=LastName";
            // The onClick script opens the built URL in a 900x700 window and returns false, which
            // stops the browser from posting the image button back. For example, a RedirectUrl of
            // "../Users/AddUsersPage.aspx" becomes that page plus "?Target=" and the list's
            // UniqueID and "&DFKA=LastName".
            this.AssignedTo1AddRecordLink.Attributes["onClick"] = "window.open('" + this.AssignedTo1AddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
            // The server Click handler runs only if the client script does not cancel the
            // postback.
            this.AssignedTo1AddRecordLink.Click += new System.Web.UI.ImageClickEventHandler(this.AssignedTo1AddRecordLink_Click);

            // setup dynamic links and push buttons on the control
            this.FixedBy1AddRecordLink.Attributes["RedirectUrl"] = this.FixedBy1AddRecordLink.Attributes["RedirectUrl"] + "?Target=" + this.FixedBy1.UniqueID + "&DFKA=LastName";
            // Same window script as for AssignedTo1, with the Target pointing at the FixedBy1
            // list.
            this.FixedBy1AddRecordLink.Attributes["onClick"] = "window.open('" + this.FixedBy1AddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
            this.FixedBy1AddRecordLink.Click += new System.Web.UI.ImageClickEventHandler(this.FixedBy1AddRecordLink_Click);

            // setup dropdown events
            this.AssignedTo1.SelectedIndexChanged += new System.EventHandler(this.AssignedTo1_SelectedIndexChanged);

            // Each list handler only re-applies the posted value to its own list; none of them
            // reloads data or saves.
            this.FixedBy1.SelectedIndexChanged += new System.EventHandler(this.FixedBy1_SelectedIndexChanged);

            this.Priority1.SelectedIndexChanged += new System.EventHandler(this.Priority1_SelectedIndexChanged);

            this.Status1.SelectedIndexChanged += new System.EventHandler(this.Status1_SelectedIndexChanged);

        }

        /// <summary>
        /// Empty hook that runs at Load; PreRender, not Load, is where data gets bound.
        /// </summary>
        protected virtual void Control_Load(object sender, System.EventArgs e)
        {
        }

        #region Methods
        
        /// <summary>
        /// Picks the DataSource in a fixed order: a record id already held in view state wins, then
        /// the "BugsTrace" query-string value, and with neither a blank new record is used. An id
        /// that matches no row throws.
        /// </summary>
        public virtual void LoadData()
        {
            
            if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
            {
                // RecordUniqueId is set by DataBind once a record exists, so later postbacks
                // reload by that key and no longer depend on the URL.
                this.DataSource = Business.BaseBugsTraceTable.GetRecord(this.RecordUniqueId, true);
                // Returning here skips the query string entirely, even if it now names a different
                // record.
                return;
            }
        
            // Check for Empty URL Parameters passed by the DataNavigator New Button
            BaseClasses.Data.WhereClause wc = this.CreateWhereClause();
            // CreateWhereClause returns null when the URL has no BugsTrace value, so an add-new
            // form starts from an empty record and no database query is made.
            if (wc == null || !wc.RunQuery)
            {
                // Initialize an empty Record, and do not run Query
                this.DataSource = new Business.BugsTraceRecord();
                return;
            }
        
            // Asks for page 0 with a page size of 2 and uses only the first row. An empty result
            // is reported through the "Err:NoRecRetrieved" resource text.
            Business.BugsTraceRecord[] recList = Business.BaseBugsTraceTable.GetRecords(wc, null, 0, 2);
            if (recList.Length == 0)
            {
                throw new Exception(Page.GetResourceValue("Err:NoRecRetrieved", "buglog"));
            }
        
            // DataSource holds the copy made by BaseRecord.Copy, not the element of the fetched
            // array.
            this.DataSource = (Business.BugsTraceRecord)BaseClasses.Data.BaseRecord.Copy(recList[0], false);

        }

        /// <summary>
        /// Pushes the current DataSource into the controls after the base binding runs. It does
        /// nothing more when LoadData has not set a record.
        /// </summary>
        public override void DataBind()
        {
            base.DataBind();
                    
            // Make sure that the DataSource is initialized.
            if (this.DataSource == null)
                return;

            // The checksum is captured only while CheckSum is empty. On a postback the value
            // restored from view state is kept, so SaveData compares against the version the user
            // first saw.
            if (this.DataSource.GetCheckSumValue() != null)
            {
                if (this.CheckSum == null || this.CheckSum.Trim().Length == 0)
                {
                    this.CheckSum = this.DataSource.GetCheckSumValue().Value;
                }
            }

            // For the Select, Radio, and CheckBoxList controls, populate the 
            // items in the list before setting the selected value.

            if (this.DataSource.AssignedToSpecified)
            {
                // Lists are filled before a value is selected. A stored value selects itself, an
                // existing record with no value selects nothing, and a new record selects the
                // column default. 100 caps how many users are read.
                PopulateAssignedTo1DropDownList(this.DataSource.AssignedTo.ToString(),
                    100);
            }
            else
            {
                // IsCreated tells a record that exists in the database apart from one built in
                // memory by LoadData.
                if (DataSource.IsCreated)
                {
                    this.PopulateAssignedTo1DropDownList(null,
                        100);
                }
                else
                {
                    this.PopulateAssignedTo1DropDownList(Business.BaseBugsTraceTable.AssignedTo.DefaultValue,
                        100);
                }
            }

            // Format and display those columns that are not hidden in this view,
            // and have a corresponding web server control defined.

            
            if (DataSource.BugDescriptionSpecified)
            {
                // Text fields show the stored value formatted by its column; when the field is not
                // specified they show the column's formatted default.
                string formattedValue = this.DataSource.Format(Business.BaseBugsTraceTable.BugDescription);
                this.BugDescription1.Text = formattedValue;
            }
            else
            {
                this.BugDescription1.Text = Business.BaseBugsTraceTable.BugDescription.Format(Business.BaseBugsTraceTable.BugDescription.DefaultValue);
            }
                    
            // Data2 is never filled from the record. It always shows today's short date, and
            // GetUIData parses it back into Data0, so each save stores the date of that save.
            this.Data2.Text = Business.BaseBugsTraceTable.Data0.Format(System.DateTime.Now.ToShortDateString());
            
            if (DataSource.EnviromentSpecified)
            {
                string formattedValue = this.DataSource.Format(Business.BaseBugsTraceTable.Enviroment);
                this.Enviroment1.Text = formattedValue;
            }
            else
            {
                this.Enviroment1.Text = Business.BaseBugsTraceTable.Enviroment.Format(Business.BaseBugsTraceTable.Enviroment.DefaultValue);
            }
            

            // Same three-way choice as AssignedTo1: stored value, no selection for an existing
            // record, or the column default for a new one.
            if (this.DataSource.FixedBySpecified)
            {
                PopulateFixedBy1DropDownList(this.DataSource.FixedBy.ToString(),
                    100);
            }
            else
            {
                if (DataSource.IsCreated)
                {
                    this.PopulateFixedBy1DropDownList(null,
                        100);
                }
                else
                {
                    this.PopulateFixedBy1DropDownList(Business.BaseBugsTraceTable.FixedBy.DefaultValue,
                        100);
                }
            }
                    
            if (DataSource.NoteSpecified)
            {
                string formattedValue = this.DataSource.Format(Business.BaseBugsTraceTable.Note);
                this.Note1.Text = formattedValue;
            }
            else
            {
                this.Note1.Text = Business.BaseBugsTraceTable.Note.Format(Business.BaseBugsTraceTable.Note.DefaultValue);
            }

            // Priority and Status hold strings, so the stored value is passed straight to the
            // populate method.
            if (this.DataSource.PrioritySpecified)
            {
                this.PopulatePriority1DropDownList(this.DataSource.Priority,
                    100);
            }
            else
            {
                if (DataSource.IsCreated)
                {
                    this.PopulatePriority1DropDownList(null,
                        100);
                }
                else
                {
                    this.PopulatePriority1DropDownList(Business.BaseBugsTraceTable.Priority.DefaultValue,
                        100);
                }
            }

            if (this.DataSource.StatusSpecified)
            {
                this.PopulateStatus1DropDownList(this.DataSource.Status,
                    100);
            }
            else
            {
                if (DataSource.IsCreated)
                {
                    this.PopulateStatus1DropDownList(null,
                        100);
                }
                else
                {
                    this.PopulateStatus1DropDownList(Business.BaseBugsTraceTable.Status.DefaultValue,
                        100);
                }
            }
            
            if (DataSource.StepsToReproduceSpecified)
            {
                string formattedValue = this.DataSource.Format(Business.BaseBugsTraceTable.StepsToReproduce);
                this.StepsToReproduce1.Text = formattedValue;
            }
            else
            {
                this.StepsToReproduce1.Text = Business.BaseBugsTraceTable.StepsToReproduce.Format(Business.BaseBugsTraceTable.StepsToReproduce.DefaultValue);
            }

            // UserId2 is refreshed with the current user's id on every bind; GetUIData
            // HTML-decodes the label text and stores it in UserId0.
            UserId2.Text = Page.SystemUtils.GetUserID();
            
            // IsNewRecord is reset to true first and then cleared for a record that exists. Delete
            // and the view-state round trip depend on this value.
            IsNewRecord = true;
            if (this.DataSource.IsCreated)
            {
                IsNewRecord = false;
                
                // The key is stored as XML so that LoadData can reload it through GetRecord and
                // Delete can parse it with XmlToKey.
                RecordUniqueId = this.DataSource.GetID().ToXmlString();
                    
            }

        }
        
        /// <summary>
        /// Saves the form into the database through the open transaction; callers are expected to
        /// commit or roll back. Any exception from the steps below stops the save before
        /// DataSource.Save runs.
        /// </summary>
        public virtual void SaveData()
        {
            // 1. Load the existing record from the database. Since we save the entire record, this ensures 
            // that fields that are not displayed also properly initialized.
            this.LoadData();
            
            // The concurrency check is made only when both checksums exist. If CheckSum is null or
            // the record has no checksum, the save goes ahead unchecked, and a mismatch throws
            // with "Err:RecChangedByOtherUser".
            if (this.DataSource.GetCheckSumValue() != null && this.CheckSum != null && this.CheckSum != this.DataSource.GetCheckSumValue().Value) 
                 throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "buglog"));
        
            // 2. Validate the data.  Override in the base class to add custom validation.
            this.Validate();

            // 3. Set the values in the record with data from UI controls.  Override in the base class to set the values.
            this.GetUIData();

            // 4. Save in the database.
            // We should not save the record if the data did not change. This
            // will save a database hit and avoid triggering any database triggers.
            if (this.DataSource.IsAnyValueChanged)
            {
                // Save record to database but do not commit.
                // Auto generated ids are available after saving for use by related records.
                // Do not commit so this transaction can be rolled back if any errors are encountered.
                DataSource.Save();
            }

            // 5. Set DataChanged to True.
            this.DataChanged = true;
            // 6. Remove this line if you want to load the data from the database rather than reloading from cache.
                this.ResetData = true;

            // Clearing CheckSum lets the next DataBind take the checksum of the record just saved
            // instead of the one from before the edit.
            this.CheckSum = "";
        }

        /// <summary>
        /// Copies every editable control into DataSource, parsing each value through its column
        /// definition. It relies on DataSource already being set, which SaveData ensures by calling
        /// LoadData first.
        /// </summary>
        public virtual void GetUIData()
        {
            // Each column of the table definition is checked for column type 19; finding one at
            // all is enough.
            BaseClasses.Data.ColumnList columns = Business.BaseBugsTraceRecord.TableUtils.TableDefinition.ColumnList;
            bool RESET_RECORD = false;
            foreach (BaseClasses.Data.BaseColumn col in columns)
            {
                if (col.ColumnType == (BaseClasses.Data.BaseColumn.ColumnTypes)19)
                {
                    RESET_RECORD = true;
                }
            }
            
            // When such a column exists, the loaded record is replaced by a blank one, so only the
            // fields parsed below carry values into the save.
            if (RESET_RECORD)
            {
                DataSource = new Business.BugsTraceRecord();
            }
            
            // Drop-down values are read from the posted request through
            // GetValueSelectedPageRequest rather than from the list's SelectedValue.
            DataSource.Parse(BaseClasses.Utils.MiscUtils.GetValueSelectedPageRequest(this.AssignedTo1), Business.BaseBugsTraceTable.AssignedTo);
            DataSource.Parse(this.BugDescription1.Text, 
                Business.BaseBugsTraceTable.BugDescription);
            DataSource.Parse(this.Data2.Text, 
                Business.BaseBugsTraceTable.Data0);
            DataSource.Parse(this.Enviroment1.Text, 
                Business.BaseBugsTraceTable.Enviroment);
            DataSource.Parse(BaseClasses.Utils.MiscUtils.GetValueSelectedPageRequest(this.FixedBy1), Business.BaseBugsTraceTable.FixedBy);
            DataSource.Parse(this.Note1.Text, 
                Business.BaseBugsTraceTable.Note);
            DataSource.Parse(BaseClasses.Utils.MiscUtils.GetValueSelectedPageRequest(this.Priority1), Business.BaseBugsTraceTable.Priority);
            DataSource.Parse(BaseClasses.Utils.MiscUtils.GetValueSelectedPageRequest(this.Status1), Business.BaseBugsTraceTable.Status);
            DataSource.Parse(this.StepsToReproduce1.Text, 
                Business.BaseBugsTraceTable.StepsToReproduce);
            // The label text is HTML-decoded before parsing, so encoded characters in the
            // displayed user id are turned back into plain text.
            DataSource.Parse(System.Web.HttpUtility.HtmlDecode(this.UserId2.Text), 
                Business.BaseBugsTraceTable.UserId0);
        }
    
        /// <summary>
        /// Builds the lookup filter from the "BugsTrace" query-string parameter, matching BugID by
        /// equality. It returns null when there is nothing to look up.
        /// </summary>
        public virtual BaseClasses.Data.WhereClause CreateWhereClause()
        {
            // Clears InnerFilter on BugsTraceTable.Instance so that no filter left from an earlier
            // use narrows this lookup.
            Business.BugsTraceTable.Instance.InnerFilter = null;
            BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();
                        
            // Retrieve the record id from the URL parameter.
            string recId = Page.Request.QueryString["BugsTrace"];
            // A missing or empty parameter means there is no current record; LoadData then starts
            // a blank one.
            if (recId == null || recId.Length == 0)
            {
                // There is no current record.
                return null;
            }
            // The raw id is also stored in the session under "SelectedID" before it is parsed.
            System.Web.HttpContext.Current.Session["SelectedID"] = recId;

            // An XML key has its BugID column value taken out; any other text is used as the BugID
            // as it stands. For example, "42" filters on BugID equal to 42.
            if (BaseClasses.Data.KeyValue.IsXmlKey(recId))
            {
                BaseClasses.Data.KeyValue pk = BaseClasses.Data.KeyValue.XmlToKey(recId);
                wc.iAND(Business.BaseBugsTraceTable.BugID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, pk.GetColumnValue(Business.BaseBugsTraceTable.BugID).ToString());
            }
            else
            {
                wc.iAND(Business.BaseBugsTraceTable.BugID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, recId);
            }
            return wc;
        }
        
        
        /// <summary>
        /// Returns a new where clause with no conditions, whatever the search arguments are.
        /// </summary>
        public virtual BaseClasses.Data.WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
        {
            Business.BugsTraceTable.Instance.InnerFilter = null;
            BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();
                        
            string AppRelativeVirtualPath = (string) System.Web.HttpContext.Current.Session["AppRelatvieVirtualPath"];
                    
            return wc;
        }
        
        /// <summary>
        /// Decides whether resultItem matches prefixText under the autoTypeAheadSearch mode. If it
        /// does, builds a display string of about columnLength characters, trims it at line breaks,
        /// and adds it to resultList. Returns true only when a new entry was added.
        /// </summary>
        public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, System.Collections.ArrayList resultList)
        {
        
            int startIndex;
            // Case-insensitive position of the prefix, or -1 if absent. For example, the prefix
            // "log" in "Login page" gives 0.
            startIndex = BaseClasses.Utils.StringUtils.InvariantLCase(resultItem).IndexOf(BaseClasses.Utils.StringUtils.InvariantLCase(prefixText));
            string formattedValue = null;
            bool MATCH_FOUND = false;
            bool ADDED_SUGGESTION = false;
            
            // Word-start mode needs the regex only when the prefix is not already at position 0.
            if ((BaseClasses.Utils.StringUtils.InvariantLCase(autoTypeAheadSearch)).Equals("wordsstartingwithsearchstring") && (startIndex != 0))
            {
                // AutoTypeAheadWordSeparators is placed into the pattern as-is, so characters with
                // regex meaning in it act as pattern syntax, while prefixText is matched literally.
                // The match finds the prefix right after a separator, that is, at a word start.
                System.Text.RegularExpressions.Regex myRegex = new System.Text.RegularExpressions.Regex(AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                // On a match, startIndex moves to where the separator plus prefix begins, and the
                // item counts as matched.
                if (myRegex.IsMatch(resultItem))
                {
                    startIndex = (myRegex.Match(resultItem)).Index;
                    MATCH_FOUND = true;
                }
                // If that position is not a space, a second pattern with a leading \S* moves the
                // start back to the first character of the non-space run before the separator.
                if (startIndex >= 0 && resultItem[startIndex].ToString() != " ")
                {
                    System.Text.RegularExpressions.Regex myRegex2 = new System.Text.RegularExpressions.Regex("\\S*" + AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    if (myRegex2.IsMatch(resultItem))
                    {
                        startIndex = (myRegex2.Match(resultItem)).Index;
                        MATCH_FOUND = true;
                    }
                }
            }
        
            // An item is accepted when the prefix is at the start, a word-start match was found,
            // or any position is allowed. Otherwise nothing is added and false is returned.
            if ((startIndex == 0) || MATCH_FOUND || (BaseClasses.Utils.StringUtils.InvariantLCase(autoTypeAheadSearch)).Equals("anywhereinstring"))
            {
                // "atbeginningofmatchedstring" shows the text starting at the match, with "..."
                // marking cut ends.
                if ((BaseClasses.Utils.StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText)).Equals("atbeginningofmatchedstring"))
                {
                    // In anywhere mode this pattern moves startIndex back to the start of the word
                    // that contains the prefix.
                    System.Text.RegularExpressions.Regex myRegex = new System.Text.RegularExpressions.Regex("\\S*" + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    if ((BaseClasses.Utils.StringUtils.InvariantLCase(autoTypeAheadSearch)).Equals("anywhereinstring"))
                    {
                        if (myRegex.IsMatch(resultItem))
                        {
                            startIndex = (myRegex.Match(resultItem)).Index;
                            MATCH_FOUND = true;
                        }
                    }
                    // When the rest of the item fits in columnLength, it is shown whole, behind a
                    // leading "..." if it does not start at 0.
                    if ((resultItem.Length - startIndex) <= columnLength)
                    {
                        if (startIndex == 0)
                        {    
                            formattedValue = resultItem;
                        }
                        else
                        {
                            formattedValue = "..." + resultItem.Substring(startIndex, (resultItem.Length - startIndex));
                        }    
                    }
                    else
                    {
                        // Too long: columnLength-3 characters leave room for one "...", and
                        // columnLength-6 for two. With columnLength 20 and start 0, this gives 17
                        // characters plus "...".
                        if (startIndex == 0)
                        {    
                            formattedValue = resultItem.Substring(startIndex, (columnLength-3)) + "...";
                        }
                        else
                        {
                            formattedValue = "..." + resultItem.Substring(startIndex, (columnLength-6)) + "...";
                        }
                    }
                
                } 
                else if ((BaseClasses.Utils.StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText)).Equals("inmiddleofmatchedstring"))
                {
        
                    // "inmiddleofmatchedstring" tries to centre the match. halfColumnLength is
                    // integer division, so 21 gives 10.
                    int halfColumnLength = columnLength / 2;
        
                    // Short items are shown whole. Otherwise the branches below test, in this
                    // order, whether the match ends exactly at columnLength, whether it lies near
                    // the end, and whether it lies near the start.
                    if (resultItem.Length <= columnLength)
                    {
                        formattedValue = resultItem;
                    }
                    else if ((startIndex + prefixText.Length) == columnLength)
                    {
                        formattedValue = resultItem.Substring(0, columnLength) + "...";
                    }
                    else if ((resultItem.Length - startIndex) < (columnLength - halfColumnLength))
                    {
                        // Match near the end: the last columnLength characters are shown behind a
                        // leading "...".
                        formattedValue = "..." + resultItem.Substring((resultItem.Length - columnLength), columnLength);
                    }
                    else if (startIndex <= halfColumnLength)
                    {    
                        formattedValue = resultItem.Substring(0, (columnLength)) + "...";
                    }
                    else
                    {
                        // Otherwise the window starts halfColumnLength before the match. With
                        // columnLength 20 and the match at 30 in a 50-character item, characters
                        // 20 to 39 are shown between two "...".
                        formattedValue = "..." + resultItem.Substring((startIndex - halfColumnLength), columnLength) + "...";
                    }                
                
                }
                else if ((BaseClasses.Utils.StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText)).Equals("atendofmatchedstring"))
                {
        
                    // "atendofmatchedstring" moves startIndex to the first whitespace after the
                    // match position, which is the end of the matched word, or to the item's
                    // length if there is none.
                    System.Text.RegularExpressions.Regex myRegex = new System.Text.RegularExpressions.Regex("\\s", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    if (myRegex.IsMatch(resultItem, startIndex+1))
                    {
                        startIndex = (myRegex.Match(resultItem, startIndex+1)).Index;
                    }
                    else 
                    {
                        startIndex = resultItem.Length;
                    }
        
                    if (startIndex > resultItem.Length)
                        startIndex = resultItem.Length;
        
                    // If the word ends within columnLength, the item is shown from its start up to
                    // that point, with "..." added when text was cut off after it.
                    if (startIndex <= columnLength)
                    {
                        if (startIndex == resultItem.Length)
                        {
                            formattedValue = resultItem.Substring(0, startIndex); 
                        }
                        else
                        {
                            formattedValue = resultItem.Substring(0, startIndex) + "...";
                        }
                    }
                    else
                    {
                        // Otherwise the text ending at the word end is shown. With columnLength 20
                        // and a word ending at 35 in a 50-character item, this is "..." plus
                        // characters 21 to 34 plus "...".
                        if (startIndex == resultItem.Length)
                        {
                            formattedValue = "..." + resultItem.Substring((startIndex - (columnLength - 3)), (columnLength-3));
                        }
                        else
                        {
                            formattedValue = "..." + resultItem.Substring((startIndex - (columnLength - 6)), (columnLength-6)) + "...";
                        }
                    }
        
                }
               
                
                // Search for New Line within formattedValue, and if found remove string
                int foundIndex = formattedValue.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
                // Line-break searches start at the prefix inside the shortened text, or at 0 if
                // the prefix no longer appears there.
                if (foundIndex < 0)
                    foundIndex = 0;
                System.Text.RegularExpressions.Regex myNewRegex = new System.Text.RegularExpressions.Regex("(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                int newLineIndex = -1;
                // The first line break after the match cuts off everything from that point on,
                // keeping a trailing "..." if the text had one. For example, "abc\ndef..." becomes
                // "abc...".
                if (myNewRegex.IsMatch(formattedValue, foundIndex))
                {
                    newLineIndex = (myNewRegex.Match(formattedValue, foundIndex)).Index;
                }
                if (newLineIndex > -1)
                {
                    if (formattedValue.EndsWith("..."))
                    {
                        formattedValue = formattedValue.Substring(0, newLineIndex) + "...";
                    }
                    else
                    {
                        formattedValue = formattedValue.Substring(0, newLineIndex);
                    }
                }    
                
                // Search for New Line within formattedValue in right to left direction, and if found remove string
                System.Text.RegularExpressions.Regex myNewRegex2 = new System.Text.RegularExpressions.Regex("(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.RightToLeft);
                // A right-to-left search from the same point finds the last line break before the
                // match.
                int newLineIndex2 = -1;
                if (myNewRegex2.IsMatch(formattedValue, foundIndex))
                {
                    newLineIndex2 = (myNewRegex2.Match(formattedValue, foundIndex)).Index;
                }
                if (newLineIndex2 > -1)
                {
                    if (formattedValue.StartsWith("..."))
                    {
                        // Everything up to and including that break is dropped; the match length
                        // is 1 for "\n" and 2 for "\r\n". A leading "..." is put back in front.
                        formattedValue = "..." + formattedValue.Substring(newLineIndex2+myNewRegex2.Match(formattedValue, foundIndex).Length);
                    }
                    else
                    {
                        formattedValue = formattedValue.Substring(newLineIndex2+myNewRegex2.Match(formattedValue, foundIndex).Length);
                    }
                }    
                            
                
                // Identical display strings are added only once, so two items that shorten to the
                // same text give a single suggestion.
                if (formattedValue != null && !resultList.Contains(formattedValue))
                {
                    resultList.Add(formattedValue);
                    ADDED_SUGGESTION = true;
                }
            }
            return ADDED_SUGGESTION;
        }
        

    /// <summary>
    /// Empty hook that SaveData calls after the checksum check and before GetUIData; an exception
    /// thrown here stops the save.
    /// </summary>
    public virtual void Validate()
    {
        // Override in base class to add record-level validation.
    }    
         
    /// <summary>
    /// Deletes the record. 
    /// </summary>
    public virtual void Delete()
    {
        // A record that was never saved has nothing to delete. Otherwise the key comes from
        // RecordUniqueId, which DataBind set when it bound an existing record.
        if (IsNewRecord)
        {
            return;
        }
        BaseClasses.Data.KeyValue pk = BaseClasses.Data.KeyValue.XmlToKey(this.RecordUniqueId);
        Business.BaseBugsTraceTable.DeleteRecord(pk);
    }    

        #endregion Methods
    
        #region Events

        /// <summary>
        /// Reloads and rebinds inside a database transaction that is ended whether or not an error
        /// occurs.
        /// </summary>
        private void Control_PreRender(object sender, System.EventArgs e)
        {
            try
            {
                try
                {
                    BaseClasses.Utils.DbUtils.StartTransaction();
                    // Rebinding is skipped when ErrorOnPage is set, so after a failed action the
                    // controls keep the values the user posted.
                    if(!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
                    {
                        this.LoadData();
                        this.DataBind();
                    }

                }
                catch (Exception ex)
                {
                    // Errors from loading or binding are shown as a browser alert and are not
                    // rethrown.
                    BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                }
            }
            finally
            {
                // EndTransaction runs even when the alert path was taken.
                BaseClasses.Utils.DbUtils.EndTransaction();
            }
        }
        #endregion
        

        #region ViewState

        /// <summary>
        /// The base call must come first, because it fills ViewState before the two values are read
        /// back.
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            
            string isNewRecord = (string)ViewState["IsNewRecord"];
            // Empty or missing strings leave the defaults in place; an empty CheckSum saved after
            // SaveData therefore comes back as null.
            if (isNewRecord != null && isNewRecord.Length > 0)
            {
                this.IsNewRecord = Boolean.Parse(isNewRecord);
            }

            string myCheckSum = (string)ViewState["CheckSum"];
            if (myCheckSum != null && myCheckSum.Length > 0)
            {
                this.CheckSum = myCheckSum;
            }
        }

        
        /// <summary>
        /// The values are written before base.SaveViewState so that they are included in the state
        /// it returns.
        /// </summary>
        protected override object SaveViewState()
        {
            ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
            ViewState["CheckSum"] = this.CheckSum;
            return base.SaveViewState();
        }
        
        #endregion

        #region "DropDownList event handling methods"

        
        /// <summary>
        /// Returns a where clause with no conditions, so the list takes users up to the maxItems
        /// limit. A derived control can override this to narrow the list.
        /// </summary>
        public virtual BaseClasses.Data.WhereClause CreateWhereClause_AssignedTo1DropDownList()
        {
            BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();

            return wc;
        }

        /// <summary>
        /// Rebuilds AssignedTo1 from the users table: the user id is the item value and the
        /// formatted last name is the text.
        /// </summary>
        protected virtual void PopulateAssignedTo1DropDownList(string selectedValue, int maxItems)
        {
            BaseClasses.Data.WhereClause wc = this.CreateWhereClause_AssignedTo1DropDownList();
            // Sorted by LastName ascending.
            BaseClasses.Data.OrderBy orderBy = new BaseClasses.Data.OrderBy(false, true);
            orderBy.Add(Business.BaseUsersTable.LastName, BaseClasses.Data.OrderByItem.OrderDir.Asc);
            
            // The list is cleared first, so repeated binds do not pile up duplicate items.
            this.AssignedTo1.Items.Clear();
            foreach (Business.UsersRecord itemValue in Business.BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems))
            {
                // Create the item and add to the list.
                string cvalue = null;
                string fvalue = null;
                // A user row without UserId0 still adds an item, with null text and value.
                if (itemValue.UserId0Specified)
                {
                    cvalue = itemValue.UserId0.ToString();
                    fvalue = itemValue.Format(Business.BaseUsersTable.LastName);
                }
                System.Web.UI.WebControls.ListItem item = new System.Web.UI.WebControls.ListItem(fvalue, cvalue);
                this.AssignedTo1.Items.Add(item);
            }

            if (selectedValue != null && selectedValue.Length > 0)
            {
                // The value is tried as given and then in its formatted form. If neither is in the
                // list, for example because the user fell beyond the first 100 rows, an item for
                // it is inserted at the top and selected, so the stored value is still shown.
                if (!BaseClasses.Utils.MiscUtils.SetSelectedValue(AssignedTo1, selectedValue) &&
                    !BaseClasses.Utils.MiscUtils.SetSelectedValue(AssignedTo1, Business.BaseBugsTraceTable.AssignedTo.Format(selectedValue)))
                {
                    string fvalue = Business.BaseBugsTraceTable.AssignedTo.Format(selectedValue);
                    System.Web.UI.WebControls.ListItem item = new System.Web.UI.WebControls.ListItem(fvalue, selectedValue);
                    item.Selected = true;
                    this.AssignedTo1.Items.Insert(0, item);
                }
            }
            // The "--PLEASE_SELECT--" placeholder is inserted last at index 0, so it always sits
            // above every other item, including one inserted for a missing value.
            this.AssignedTo1.Items.Insert(0, new System.Web.UI.WebControls.ListItem((Page.GetResourceValue("Txt:PleaseSelect", "buglog")), "--PLEASE_SELECT--"));
        }

        
        public virtual BaseClasses.Data.WhereClause CreateWhereClause_FixedBy1DropDownList()
        {
            BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();

            return wc;
        }

        /// <summary>
        /// Same filling and selection rules as PopulateAssignedTo1DropDownList, applied to
        /// FixedBy1.
        /// </summary>
        protected virtual void PopulateFixedBy1DropDownList(string selectedValue, int maxItems)
        {
            BaseClasses.Data.WhereClause wc = this.CreateWhereClause_FixedBy1DropDownList();
            BaseClasses.Data.OrderBy orderBy = new BaseClasses.Data.OrderBy(false, true);
            orderBy.Add(Business.BaseUsersTable.LastName, BaseClasses.Data.OrderByItem.OrderDir.Asc);
            
            this.FixedBy1.Items.Clear();
            foreach (Business.UsersRecord itemValue in Business.BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems))
            {
                // Create the item and add to the list.
                string cvalue = null;
                string fvalue = null;
                if (itemValue.UserId0Specified)
                {
                    cvalue = itemValue.UserId0.ToString();
                    fvalue = itemValue.Format(Business.BaseUsersTable.LastName);
                }
                System.Web.UI.WebControls.ListItem item = new System.Web.UI.WebControls.ListItem(fvalue, cvalue);
                this.FixedBy1.Items.Add(item);
            }

            if (selectedValue != null && selectedValue.Length > 0)
            {
                if (!BaseClasses.Utils.MiscUtils.SetSelectedValue(FixedBy1, selectedValue) &&
                    !BaseClasses.Utils.MiscUtils.SetSelectedValue(FixedBy1, Business.BaseBugsTraceTable.FixedBy.Format(selectedValue)))
                {
                    string fvalue = Business.BaseBugsTraceTable.FixedBy.Format(selectedValue);
                    System.Web.UI.WebControls.ListItem item = new System.Web.UI.WebControls.ListItem(fvalue, selectedValue);
                    item.Selected = true;
                    this.FixedBy1.Items.Insert(0, item);
                }
            }
            this.FixedBy1.Items.Insert(0, new System.Web.UI.WebControls.ListItem((Page.GetResourceValue("Txt:PleaseSelect", "buglog")), "--PLEASE_SELECT--"));
        }

        
        public virtual BaseClasses.Data.WhereClause CreateWhereClause_Priority1DropDownList()
        {
            BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();

            return wc;
        }

        /// <summary>
        /// Priority uses a fixed list of four values, so maxItems has no effect here. The selection
        /// and placeholder rules match the user lists.
        /// </summary>
        protected virtual void PopulatePriority1DropDownList(string selectedValue, int maxItems)
        {

            this.Priority1.Items.Clear();
            this.Priority1.Items.Add(new System.Web.UI.WebControls.ListItem("Critical", "Critical"));
            this.Priority1.Items.Add(new System.Web.UI.WebControls.ListItem("High", "High"));
            this.Priority1.Items.Add(new System.Web.UI.WebControls.ListItem("Medum", "Medum"));
            this.Priority1.Items.Add(new System.Web.UI.WebControls.ListItem("Low", "Low"));
            if(selectedValue != null && selectedValue.Length > 0)
            {
                if(!BaseClasses.Utils.MiscUtils.SetSelectedValue(Priority1, selectedValue) &&
                    !BaseClasses.Utils.MiscUtils.SetSelectedValue(Priority1, Business.BaseBugsTraceTable.Priority.Format(selectedValue)))
                {
                    string fvalue = Business.BaseBugsTraceTable.Priority.Format(selectedValue);
                    System.Web.UI.WebControls.ListItem item = new System.Web.UI.WebControls.ListItem(fvalue, selectedValue);
                    item.Selected = true;
                    this.Priority1.Items.Insert(0, item);
                }
            }
            this.Priority1.Items.Insert(0, new System.Web.UI.WebControls.ListItem((Page.GetResourceValue("Txt:PleaseSelect", "buglog")), "--PLEASE_SELECT--"));
        }        
        
        public virtual BaseClasses.Data.WhereClause CreateWhereClause_Status1DropDownList()
        {
            BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();

            return wc;
        }

        /// <summary>
        /// Status uses a fixed list of three values; selection and placeholder handling are the
        /// same as for Priority.
        /// </summary>
        protected virtual void PopulateStatus1DropDownList(string selectedValue, int maxItems)
        {

            this.Status1.Items.Clear();
            this.Status1.Items.Add(new System.Web.UI.WebControls.ListItem("Open", "Open"));
            this.Status1.Items.Add(new System.Web.UI.WebControls.ListItem("Fixed", "Fixed"));
            this.Status1.Items.Add(new System.Web.UI.WebControls.ListItem("Closed", "Closed"));
            if(selectedValue != null && selectedValue.Length > 0)
            {
                if(!BaseClasses.Utils.MiscUtils.SetSelectedValue(Status1, selectedValue) &&
                    !BaseClasses.Utils.MiscUtils.SetSelectedValue(Status1, Business.BaseBugsTraceTable.Status.Format(selectedValue)))
                {
                    string fvalue = Business.BaseBugsTraceTable.Status.Format(selectedValue);
                    System.Web.UI.WebControls.ListItem item = new System.Web.UI.WebControls.ListItem(fvalue, selectedValue);
                    item.Selected = true;
                    this.Status1.Items.Insert(0, item);
                }
            }
            this.Status1.Items.Insert(0, new System.Web.UI.WebControls.ListItem((Page.GetResourceValue("Txt:PleaseSelect", "buglog")), "--PLEASE_SELECT--"));
        }        
        
        /// <summary>
        /// Server-side handler for the add-user image button: it builds the redirect URL to the
        /// users add page inside a transaction, then redirects.
        /// </summary>
        public virtual void AssignedTo1AddRecordLink_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
        
            string url = "../Users/AddUsersPage.aspx";
            bool bSuccess = true;
            string callBackFunctionName =null;
        
            try
            {
                BaseClasses.Utils.DbUtils.StartTransaction();
                
                // The control's ModifyRedirectUrl fills in record values and the page's fills in
                // page-level values. The control's version throws only for URLs that contain "{"
                // when no record is available.
                url = this.ModifyRedirectUrl(url, "",  false);                
                url = Page.ModifyRedirectUrl(url, "",  false);
             
                Page.CommitTransaction(sender);
            }
            catch(Exception ex)
            {
                // On failure the transaction is rolled back and ErrorOnPage is set, which also
                // keeps the next PreRender from rebinding.
                Page.RollBackTransaction(sender);
                bSuccess = false;
                Page.ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                BaseClasses.Utils.DbUtils.EndTransaction();
            }
        
            if (bSuccess)
            {
                Page.ShouldSaveControlsToSession = true;
                // The redirect happens after the finally block, so the transaction has already
                // ended. Controls are flagged to be saved to the session first.
                this.Page.Response.Redirect(url);
            }
            else if (callBackFunctionName != null && !bSuccess)
            {
                Page.ShouldSaveControlsToSession = true;
                Page.CloseWindow(true);
            }
        }            
        
        /// <summary>
        /// Same behaviour as AssignedTo1AddRecordLink_Click, reached from the FixedBy1 add-user
        /// button.
        /// </summary>
        public virtual void FixedBy1AddRecordLink_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
        
            string url = "../Users/AddUsersPage.aspx";
            bool bSuccess = true;
            string callBackFunctionName =null;
        
            try
            {
                BaseClasses.Utils.DbUtils.StartTransaction();
                
                url = this.ModifyRedirectUrl(url, "",  false);                
                url = Page.ModifyRedirectUrl(url, "",  false);
             
                Page.CommitTransaction(sender);
            }
            catch(Exception ex)
            {
                Page.RollBackTransaction(sender);
                bSuccess = false;
                Page.ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                BaseClasses.Utils.DbUtils.EndTransaction();
            }
        
            if (bSuccess)
            {
                Page.ShouldSaveControlsToSession = true;
                this.Page.Response.Redirect(url);
            }
            else if (callBackFunctionName != null && !bSuccess)
            {
                Page.ShouldSaveControlsToSession = true;
                Page.CloseWindow(true);
            }
        }            
        
        /// <summary>
        /// Re-selects the posted value; if it is not among the list items, an item for it is
        /// inserted at the top and selected.
        /// </summary>
        protected virtual void AssignedTo1_SelectedIndexChanged(object sender, System.EventArgs args)
        {
            // Make sure selected value is set.
            string selectedValue =  BaseClasses.Utils.MiscUtils.GetValueSelectedPageRequest(this.AssignedTo1);
            if(selectedValue != null && selectedValue.Length > 0)
            {
                if(!BaseClasses.Utils.MiscUtils.SetSelectedValue(AssignedTo1, selectedValue) &&
                    !BaseClasses.Utils.MiscUtils.SetSelectedValue(AssignedTo1, Business.BaseBugsTraceTable.AssignedTo.Format(selectedValue)))
                {
                    string fvalue = Business.BaseBugsTraceTable.AssignedTo.Format(selectedValue);
                    System.Web.UI.WebControls.ListItem item = new System.Web.UI.WebControls.ListItem(fvalue, selectedValue);
                    item.Selected = true;
                    this.AssignedTo1.Items.Insert(0, item);
                }
            }
        }                    
        
        /// <summary>
        /// Same re-selection rule for FixedBy1.
        /// </summary>
        protected virtual void FixedBy1_SelectedIndexChanged(object sender, System.EventArgs args)
        {
            // Make sure selected value is set.
            string selectedValue =  BaseClasses.Utils.MiscUtils.GetValueSelectedPageRequest(this.FixedBy1);
            if(selectedValue != null && selectedValue.Length > 0)
            {
                if(!BaseClasses.Utils.MiscUtils.SetSelectedValue(FixedBy1, selectedValue) &&
                    !BaseClasses.Utils.MiscUtils.SetSelectedValue(FixedBy1, Business.BaseBugsTraceTable.FixedBy.Format(selectedValue)))
                {
                    string fvalue = Business.BaseBugsTraceTable.FixedBy.Format(selectedValue);
                    System.Web.UI.WebControls.ListItem item = new System.Web.UI.WebControls.ListItem(fvalue, selectedValue);
                    item.Selected = true;
                    this.FixedBy1.Items.Insert(0, item);
                }
            }
        }                    
        
        /// <summary>
        /// Same re-selection rule for Priority1.
        /// </summary>
        protected virtual void Priority1_SelectedIndexChanged(object sender, System.EventArgs args)
        {
            // Make sure selected value is set.
            string selectedValue =  BaseClasses.Utils.MiscUtils.GetValueSelectedPageRequest(this.Priority1);
            if(selectedValue != null && selectedValue.Length > 0)
            {
                if(!BaseClasses.Utils.MiscUtils.SetSelectedValue(Priority1, selectedValue) &&
                    !BaseClasses.Utils.MiscUtils.SetSelectedValue(Priority1, Business.BaseBugsTraceTable.Priority.Format(selectedValue)))
                {
                    string fvalue = Business.BaseBugsTraceTable.Priority.Format(selectedValue);
                    System.Web.UI.WebControls.ListItem item = new System.Web.UI.WebControls.ListItem(fvalue, selectedValue);
                    item.Selected = true;
                    this.Priority1.Items.Insert(0, item);
                }
            }
        }                    
        
        /// <summary>
        /// Same re-selection rule for Status1.
        /// </summary>
        protected virtual void Status1_SelectedIndexChanged(object sender, System.EventArgs args)
        {
            // Make sure selected value is set.
            string selectedValue =  BaseClasses.Utils.MiscUtils.GetValueSelectedPageRequest(this.Status1);
            if(selectedValue != null && selectedValue.Length > 0)
            {
                if(!BaseClasses.Utils.MiscUtils.SetSelectedValue(Status1, selectedValue) &&
                    !BaseClasses.Utils.MiscUtils.SetSelectedValue(Status1, Business.BaseBugsTraceTable.Status.Format(selectedValue)))
                {
                    string fvalue = Business.BaseBugsTraceTable.Status.Format(selectedValue);
                    System.Web.UI.WebControls.ListItem item = new System.Web.UI.WebControls.ListItem(fvalue, selectedValue);
                    item.Selected = true;
                    this.Status1.Items.Insert(0, item);
                }
            }
        }        
        #endregion
        
        #region Properties
        
        

        /// <summary>
        /// True until DataBind sees an existing record; kept across postbacks by SaveViewState and
        /// LoadViewState.
        /// </summary>
        public virtual bool IsNewRecord
        {
            get
            {
                return _IsNewRecord;
            }
            set
            {
                _IsNewRecord = value;
            }
        }
        private bool _IsNewRecord = true;

        /// <summary>
        /// Set by SaveData so that PreRender reloads and rebinds. It is not saved in view state, so
        /// it starts false on each request.
        /// </summary>
        public virtual bool DataChanged
        {
            get
            {
                return _DataChanged;
            }
            set
            {
                _DataChanged = value;
            }
        }
        private bool _DataChanged = false;

        /// <summary>
        /// Also set by SaveData and also read by PreRender to force a reload; like DataChanged, it
        /// lasts only for the current request.
        /// </summary>
        public virtual bool ResetData
        {
            get
            {
                return _ResetData;
            }
            set
            {
                _ResetData = value;
            }
        }
        private bool _ResetData = false;
        
        /// <summary>
        /// Stored directly in ViewState under its own key. It is the first source LoadData checks,
        /// and the key that Delete removes.
        /// </summary>
        public string RecordUniqueId
        {
            get
            {
                return (string)ViewState["BaseBugsTraceRecordControl1_Rec"];
            }
            set
            {
                ViewState["BaseBugsTraceRecordControl1_Rec"] = value;
            }
        }
        
        /// <summary>
        /// Plain per-request field, not kept in view state; LoadData rebuilds it on each request
        /// that needs it.
        /// </summary>
        public Business.BugsTraceRecord DataSource
        {
            get
            {
                return _DataSource;
            }
            set
            {
                _DataSource = value;
            }
        }
        private Business.BugsTraceRecord _DataSource;
        
        /// <summary>
        /// Hidden Label webcontrol that holds a value for optimistic concurrency control check.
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
        /// <summary>
        /// Round-tripped through view state and compared by SaveData with the record's current
        /// checksum.
        /// </summary>
        private string _checkSum;
        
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
        private int _TotalPages;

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
        private int _PageIndex;
        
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
        private bool _DisplayLastPage;
        
        #endregion

        
        #region Helper Properties
        
        /// <summary>
        /// Each helper property searches the control tree by ID on every access, with no caching,
        /// and casts the result to the expected control type.
        /// </summary>
        public System.Web.UI.WebControls.DropDownList AssignedTo1
        {
            get
            {
                return ((System.Web.UI.WebControls.DropDownList)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "AssignedTo1")));
            }
        }
        
        public System.Web.UI.WebControls.ImageButton AssignedTo1AddRecordLink
        {
            get
            {
                return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "AssignedTo1AddRecordLink")));
            }
        }
        
        public System.Web.UI.WebControls.Literal AssignedToLabel1
        {
            get
            {
                return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "AssignedToLabel1")));
            }
        }
        
        public System.Web.UI.WebControls.TextBox BugDescription1
        {
            get
            {
                return ((System.Web.UI.WebControls.TextBox)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "BugDescription1")));
            }
        }
        
        public System.Web.UI.WebControls.Literal BugDescriptionLabel1
        {
            get
            {
                return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "BugDescriptionLabel1")));
            }
        }
        
        public System.Web.UI.WebControls.Literal BugsTraceTitle1
        {
            get
            {
                return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "BugsTraceTitle1")));
            }
        }
        
        public System.Web.UI.WebControls.TextBox Data2
        {
            get
            {
                return ((System.Web.UI.WebControls.TextBox)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Data2")));
            }
        }
        
        public System.Web.UI.WebControls.Literal DataLabel1
        {
            get
            {
                return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "DataLabel1")));
            }
        }
        
        public System.Web.UI.WebControls.TextBox Enviroment1
        {
            get
            {
                return ((System.Web.UI.WebControls.TextBox)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Enviroment1")));
            }
        }
        
        public System.Web.UI.WebControls.Literal EnviromentLabel1
        {
            get
            {
                return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "EnviromentLabel1")));
            }
        }
        
        public System.Web.UI.WebControls.DropDownList FixedBy1
        {
            get
            {
                return ((System.Web.UI.WebControls.DropDownList)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "FixedBy1")));
            }
        }
        
        public System.Web.UI.WebControls.ImageButton FixedBy1AddRecordLink
        {
            get
            {
                return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "FixedBy1AddRecordLink")));
            }
        }
        
        public System.Web.UI.WebControls.Literal FixedByLabel1
        {
            get
            {
                return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "FixedByLabel1")));
            }
        }
        
        public System.Web.UI.WebControls.TextBox Note1
        {
            get
            {
                return ((System.Web.UI.WebControls.TextBox)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Note1")));
            }
        }
        
        public System.Web.UI.WebControls.Literal NoteLabel1
        {
            get
            {
                return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "NoteLabel1")));
            }
        }
        
        public System.Web.UI.WebControls.DropDownList Priority1
        {
            get
            {
                return ((System.Web.UI.WebControls.DropDownList)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Priority1")));
            }
        }
        
        public System.Web.UI.WebControls.Literal PriorityLabel1
        {
            get
            {
                return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "PriorityLabel1")));
            }
        }
        
        public System.Web.UI.WebControls.DropDownList Status1
        {
            get
            {
                return ((System.Web.UI.WebControls.DropDownList)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Status1")));
            }
        }
        
        public System.Web.UI.WebControls.Literal StatusLabel1
        {
            get
            {
                return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "StatusLabel1")));
            }
        }
        
        public System.Web.UI.WebControls.TextBox StepsToReproduce1
        {
            get
            {
                return ((System.Web.UI.WebControls.TextBox)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "StepsToReproduce1")));
            }
        }
        
        public System.Web.UI.WebControls.Literal StepsToReproduceLabel1
        {
            get
            {
                return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "StepsToReproduceLabel1")));
            }
        }
        
        /// <summary>
        /// A Label rather than a TextBox, so the user id it shows comes only from DataBind and is
        /// not typed by the user.
        /// </summary>
        public System.Web.UI.WebControls.Label UserId2
        {
            get
            {
                return ((System.Web.UI.WebControls.Label)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "UserId2")));
            }
        }
        

        #endregion

        #region Helper Methods
        
        /// <summary>
        /// Modifies the redirect URL to add the querystring parameters to pass record ids and other info.
        /// </summary>
        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
            // Errors from GetRecord are swallowed. Because GetRecord never returns null, rec is
            // null here only when it threw.
            Business.BugsTraceRecord rec = null;
            
            try
            {
                rec = this.GetRecord();
            }
            catch (Exception)
            {
            }
            
            // Only URLs with a "{" placeholder need record data, so only those fail with
            // "Err:RecDataSrcNotInitialized".
            if (rec == null && url.IndexOf("{") >= 0)
            {
                throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "buglog"));
            }
            
            // Hands the record to the base overload that takes a record, which fills the
            // placeholders.
            return ModifyRedirectUrl(url, arg, rec, bEncrypt);
        }

        /// <summary>
        /// Never returns null: without a DataSource it returns a new blank record, which is not
        /// stored.
        /// </summary>
        public Business.BugsTraceRecord GetRecord()
        {
            if (this.DataSource != null)
            {
                return this.DataSource;
            }
            else
            {
                return new Business.BugsTraceRecord();
            }
        }

        /// <summary>
        /// Hides the base Page with a BaseApplicationPage cast, so this control can be hosted only
        /// on a page of that type.
        /// </summary>
        public new BaseApplicationPage Page
        {
            get
            {
                return (BaseApplicationPage)base.Page;
            }
        }
        
        #endregion
    }
}
