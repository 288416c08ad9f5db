/*
 * Binds a single Roles record to a user control that has two drop-down lists, Role and UserId1,
 * and writes the user's choices back to it. The record is found by a key kept in view state or,
 * failing that, by the "Roles" query-string value; with neither, a new blank record is bound. Init
 * wires the handlers. PreRender reloads and rebinds inside a database transaction after a refresh
 * or a save. SaveData reloads the record, checks the checksum kept in view state to catch edits by
 * others, parses the lists into DataSource and saves. FormatSuggestions is a separate
 * text-trimming helper for autocomplete results.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using BaseClasses.Utils;

namespace testing.UI.Controls.AddRolesPage
{

// Base class for the RolesRecordControl control on the AddRolesPage page.
// Do not modify this class. Instead override any method in RolesRecordControl.
public class BaseRolesRecordControl : BaseApplicationRecordControl
{
        /// <summary>
        /// Set by SaveData so that the next PreRender reloads and rebinds the record from the
        /// database.
        /// </summary>
        private bool _DataChanged;
        private bool _ResetData;
        private testing.Business.RolesRecord _DataSource;
        /// <summary>
        /// Checksum of the record as first bound. It is carried across postbacks in view state and
        /// compared against the database value in SaveData.
        /// </summary>
        private string _checkSum;
        /// <summary>
        /// Only stored and returned by its property in this class; nothing here reads it.
        /// </summary>
        private int _TotalPages;
        private int _PageIndex;
        private bool _DisplayLastPage;
        /// <summary>
        /// Starts as true, so before DataBind sees a created record the control counts as new, and
        /// Delete does nothing.
        /// </summary>
        private bool _IsNewRecord = true;

        #region "Constructors and other initializers"

        /// <summary>
        /// The handlers are attached here so they run in page lifecycle order: Init, then Load,
        /// then PreRender.
        /// </summary>
        public BaseRolesRecordControl(): base()
        {
            this.Init += new System.EventHandler(Control_Init);
            this.Load += new System.EventHandler(Control_Load);
            this.PreRender += new System.EventHandler(Control_PreRender);
        }

        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
            System.Web.UI.AttributeCollection attrs;
            attrs = this.UserId1AddRecordLink.Attributes;
            // Extends the popup URL with Target set to UserId1's client UniqueID and DFKA set to
            // "LastName". The page that is opened receives these values.
            attrs["RedirectUrl"] = attrs["RedirectUrl"] + "?" + "Target" + "=" + this.UserId1.UniqueID + "&" + "DFKA" + "=" + "LastName";
            // Opens the add-user page in a new window and returns false, which cancels the
            // browser's own postback for this click.
            this.UserId1AddRecordLink.Attributes["onClick"] = "window.open('"+ this.UserId1AddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); " + "return false;";
            this.UserId1AddRecordLink.Click += new System.Web.UI.ImageClickEventHandler(UserId1AddRecordLink_Click);
            this.Role.SelectedIndexChanged += new System.EventHandler(this.Role_SelectedIndexChanged);
            this.UserId1.SelectedIndexChanged += new System.EventHandler(this.UserId1_SelectedIndexChanged);
        }

        protected virtual void Control_Load(object sender, System.EventArgs e)
        {
        }

#endregion

        #region "Public Methods"
        /// <summary>
        /// Chooses the record in a fixed order: the view-state key first, then the query-string
        /// filter, and otherwise a new empty record.
        /// </summary>
        public virtual void LoadData()
        {
          // A key saved by an earlier DataBind takes priority, so postbacks fetch the same record
          // directly and do not depend on the URL.
          if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
          {
              this.DataSource = testing.Business.BaseRolesTable.GetRecord(this.RecordUniqueId, true);
              return;
          }

          BaseClasses.Data.WhereClause wc = this.CreateWhereClause();
          // A null clause means there is no "Roles" key in the URL, so the control shows an empty
          // record for adding.
          if (wc == null || ! wc.RunQuery) {
              this.DataSource = new testing.Business.RolesRecord();
              return;
          }

          // Retrieve the record from the database
          testing.Business.RolesRecord[] recList = testing.Business.BaseRolesTable.GetRecords(wc, null, 0, 2);
          // A key that matches no row is an error. The localized message reaches the user through
          // the PreRender alert.
          if (recList.Length == 0) {
              throw new System.Exception(Page.GetResourceValue("Err:NoRecRetrieved", "testing"));
          }

            // Only the first matching record is used, and the control binds to a copy of it.
            this.DataSource = (testing.Business.RolesRecord)(BaseClasses.Data.BaseRecord.Copy(recList[0], false));
        }


        // Populate the UI controls using the DataSource
        public override void DataBind()
        {
          // The base binding runs first. The field-specific population below then runs only when a
          // record exists.
          base.DataBind();

          // Make sure that the DataSource is initialized.
          if (this.DataSource == null) {
            // With no DataSource the lists are left as they are, unpopulated.
            return;
          }

              // The checksum is taken only while CheckSum is empty. The value from the first bind
              // therefore survives later postbacks, and SaveData can tell whether the row changed
              // since then.
              if (this.DataSource.GetCheckSumValue() != null && (this.CheckSum == null || this.CheckSum.Trim().Length == 0)) {
                  this.CheckSum = this.DataSource.GetCheckSumValue().Value;
              }

          // For each field, check to see if a value is specified.  If a value is specified,
          // then format the value for display.  If no value is specified, use the default value (formatted).

            if (this.DataSource.RoleSpecified) {
                  // The second argument caps the list at 100 entries.
                  this.PopulateRoleDropDownList(this.DataSource.Role,100);
              } else {
                  // no value was specified, use the default value (if there is one).
                  if (!this.DataSource.IsCreated) {
                      // A record not yet in the database preselects the column's default value.
                      this.PopulateRoleDropDownList(testing.Business.BaseRolesTable.Role.DefaultValue,100);
                  } else {
                      // An existing record with no Role selects nothing, so the list keeps the
                      // placeholder at the top.
                      this.PopulateRoleDropDownList(null,100);
                  }
            }

            // The stored UserId0 is converted to a string so it can match the list item values,
            // which are user ids.
            if (this.DataSource.UserId0Specified) {
                this.PopulateUserId1DropDownList(this.DataSource.UserId0.ToString(),100);
            } else {
                // no value was specified, use the default value (if there is one).
                if (!this.DataSource.IsCreated) {
                    this.PopulateUserId1DropDownList(testing.Business.BaseRolesTable.UserId0.DefaultValue,100);
                } else {
                    this.PopulateUserId1DropDownList(null,100);
                }
            }


          // see if this record is being created, or if it was retrieved from the database.
            this.IsNewRecord = true;

            // A record loaded from the database stores its key as XML. The next LoadData then
            // fetches it by key rather than through the query string.
            if (this.DataSource.IsCreated) {
              this.IsNewRecord = false;
              this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
            }
        }


        // Make sure that the DataSource is initialized before loading the values.
        public virtual void SaveData()
        {
            // Reloads the current database row so the checksum compared below is up to date.
            this.LoadData();

            // A mismatch is reported only when both checksums are present. A record that has no
            // checksum is never treated as changed by someone else.
            if (this.DataSource.GetCheckSumValue() != null && this.CheckSum  != null && this.CheckSum != this.DataSource.GetCheckSumValue().Value) {
                throw new System.Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "testing"));
            }

            // Validate is an empty hook here. Overrides can throw to stop the save before any
            // value is parsed.
            this.Validate();

            this.GetUIData();

            // Save is skipped when parsing changed no value.
            if (this.DataSource.IsAnyValueChanged) {
                this.DataSource.Save();
            }

            // These flags make PreRender reload and rebind. Clearing CheckSum lets that bind
            // record the checksum after the save.
            this.DataChanged = true;
            this.ResetData = true;
            this.CheckSum = "";
        }


        public virtual void GetUIData()
        {
            bool isCreatedOnServer = false;

            // Scans every column definition of the Roles table. If any column is computed,
            // DataSource is replaced below by a new empty record before the list values are parsed
            // into it.
            foreach (BaseClasses.Data.BaseColumn baseCol in testing.Business.BaseRolesRecord.TableUtils.TableDefinition.Columns) {
                if (baseCol.ColumnType == BaseClasses.Data.BaseColumn.ColumnTypes.Computed) {
                    isCreatedOnServer = true;
                }
            }
              if (isCreatedOnServer) 
              {
                  this.DataSource = new testing.Business.RolesRecord();
              }

            
            // Parses the value posted for the Role list, read from the request, into the Role
            // column. The UserId1 list feeds the UserId0 column.
            this.DataSource.Parse(BaseClasses.Utils.MiscUtils.GetValueSelectedPageRequest(this.Role), testing.Business.BaseRolesTable.Role);
            this.DataSource.Parse(BaseClasses.Utils.MiscUtils.GetValueSelectedPageRequest(this.UserId1), testing.Business.BaseRolesTable.UserId0);

        }


        public virtual BaseClasses.Data.WhereClause CreateWhereClause()
        {
            // Clears InnerFilter on the shared static RolesTable instance, so no filter left from
            // earlier use narrows this query.
            testing.Business.RolesTable.Instance.InnerFilter = null;
            BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();

            // The record key comes from the "Roles" query-string value. When it is missing or
            // empty, null is returned and LoadData binds a new record.
            string formUiStateKey = this.Page.Request.QueryString["Roles"];
            if (formUiStateKey == null || formUiStateKey.Length == 0)
              return null;

            // Also stores the key in session under "SelectedID".
            HttpContext.Current.Session["SelectedID"] = formUiStateKey;

            // An XML-form key is decoded and only its RoleID part is compared. Any other value is
            // compared to RoleID as plain text.
            if (BaseClasses.Data.KeyValue.IsXmlKey(formUiStateKey))
            {
                // Convert URL key into key value.
                BaseClasses.Data.KeyValue pkValue = BaseClasses.Data.KeyValue.XmlToKey(formUiStateKey);
                wc.iAND(testing.Business.BaseRolesTable.RoleID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, pkValue.GetColumnValue(testing.Business.BaseRolesTable.RoleID).ToString());
            } else {
                wc.iAND(testing.Business.BaseRolesTable.RoleID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, formUiStateKey);
            }


            return wc;
        }


        /// <summary>
        /// Clears the same table filter and returns an empty clause. The search arguments add no
        /// condition here, so nothing is filtered.
        /// </summary>
        public virtual BaseClasses.Data.WhereClause CreateWhereClause(string searchText, 
                                                                    string fromSearchControl,
                                                                    string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
        {
              testing.Business.RolesTable.Instance.InnerFilter = null;
              BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();
            

              string appRelativeVirtualPath = (string)HttpContext.Current.Session["AppRelatvieVirtualPath"];
              
              return wc;
        }


        // Called by the autocomplete service to display the formatted search results.
        public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, System.Collections.ArrayList resultList)
        {
            // Case-insensitive position of the prefix in the item, or -1 when the prefix does not
            // occur.
            int startIndex = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
            string formattedResultItem = null;
            bool MatchedWordSeparator = false;
            bool AddToList = false;

            // In the words-starting-with mode, a prefix that is not at position 0 may still match
            // at the start of a later word.
            if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring"))
            {
                if (startIndex != 0)
                {
                    // The separator text is put into the pattern unescaped, so callers pass a
                    // regex fragment. The prefix itself is escaped.
                    System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                if (regex.IsMatch(resultItem))
                {
                    // The index becomes the start of the whole match, which is the separator
                    // position, not the prefix.
                    startIndex = regex.Match(resultItem).Index;
                    MatchedWordSeparator = true;
                }

                // When that character is not a space, a retry with \S* moves the index back to the
                // start of the non-space run that holds the separator and prefix.
                if (startIndex >= 0 && resultItem[startIndex].ToString() != " ")
                {
                    System.Text.RegularExpressions.Regex anywhereExp = new System.Text.RegularExpressions.Regex(@"\S*" + AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    if (anywhereExp.IsMatch(resultItem))
                    {
                        startIndex = anywhereExp.Match(resultItem).Index;
                        MatchedWordSeparator = true;
                    }
                }
            }
            }
            

            // The item is formatted only when the prefix is at the start, was found after a
            // separator, or the mode is "anywhereinstring". Otherwise nothing is added and the
            // method returns false.
            if ((startIndex == 0) || MatchedWordSeparator == true || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
            {
                if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
                {
                    // In anywhere mode, \S* moves the start back to the beginning of the word that
                    // contains the prefix.
                    System.Text.RegularExpressions.Regex anywhereExp = new System.Text.RegularExpressions.Regex(@"\S*" + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && anywhereExp.IsMatch(resultItem))
                {
                    startIndex = anywhereExp.Match(resultItem).Index;
                    MatchedWordSeparator = true;
                }

                // If the text from startIndex fits in columnLength, it is shown whole, with a
                // leading "..." when it does not start the item.
                if ((resultItem.Length - startIndex) <= columnLength)
                {
                    if (startIndex == 0)
                    {
                    formattedResultItem = resultItem;
                    }
                    else
                    {
                    formattedResultItem = "..." + resultItem.Substring(startIndex, resultItem.Length - startIndex);
                    }
                }
                else
                {
                    if (startIndex == 0)
                    {
                        // Three characters are kept for the trailing "...". For example, with
                        // columnLength 10, "abcdefghijklmno" at index 0 becomes "abcdefg...",
                        // which is 10 characters.
                        formattedResultItem = resultItem.Substring(startIndex, columnLength - 3) + "...";
                    }
                    else
                    {
                        // Both ends get "...", so 6 characters are reserved. With columnLength 10
                        // and startIndex 2, the result is "..." plus 4 characters plus "...".
                        formattedResultItem = "..." + resultItem.Substring(startIndex, columnLength - 6) + "...";
                    }
                }

            }
            else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
            {
                // Centres the match in a window of columnLength characters. For example, with
                // columnLength 20, item length 50 and startIndex 30, the last branch gives "..." +
                // Substring(20, 20) + "...", which puts the match 10 characters into the window.
                int columnLengthFromCenter = (columnLength / 2);

                if (resultItem.Length <= columnLength)
                {
                    formattedResultItem = resultItem;
                }
                else if ((startIndex + prefixText.Length) == columnLength)
                {
                    formattedResultItem = resultItem.Substring(0, columnLength) + "...";
                }
                else if ((resultItem.Length - startIndex) < (columnLength - columnLengthFromCenter))
                {
                    // A match close to the end shows the last columnLength characters of the item.
                    formattedResultItem = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
                }
                else if (startIndex <= columnLengthFromCenter)
                {
                    formattedResultItem = resultItem.Substring(0, columnLength) + "...";
                }
                else
                {
                    formattedResultItem = "..." + resultItem.Substring(startIndex - columnLengthFromCenter, columnLength) + "...";
                }
            }
            else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
            {
                // In this mode the shown text ends at the end of the word that holds the match,
                // found as the next whitespace after startIndex.
                System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"\s", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            // The search starts one past the match start. With no whitespace after it, the word
            // runs to the end of the item.
            if (regex.IsMatch(resultItem, (startIndex + 1)))
            {
                startIndex = regex.Match(resultItem, (startIndex + 1)).Index;
            }
            else
            {
                startIndex = resultItem.Length;
            }

            if (startIndex > resultItem.Length)
            {
                startIndex = resultItem.Length;
            }

            // For example, with "red apple pie" and prefix "app", startIndex 4 moves to the space
            // at 9. With columnLength 12 this gives "red apple...".
            if (startIndex <= columnLength)
            {
                if (startIndex == resultItem.Length)
                {
                    formattedResultItem = resultItem.Substring(0, startIndex);
                }
                else
                {
                    formattedResultItem = resultItem.Substring(0, startIndex) + "...";
                }
                }
            else
            {
                if (startIndex == resultItem.Length)
                {
                    // A word end beyond columnLength shows the last columnLength - 3 characters
                    // before it, after a leading "...". The next branch also adds "..." at the end
                    // and so keeps 6 characters for the marks.
                    formattedResultItem = "..." + resultItem.Substring((startIndex - (columnLength - 3)), (columnLength - 3));
                }
                else
                {
                    formattedResultItem = "..." + resultItem.Substring((startIndex - (columnLength - 6)), (columnLength - 6)) + "...";
                }
            }
        }

                int startFoundIndex;
                // Finds the prefix again inside the trimmed text. When it was cut out, position 0
                // is used.
                startFoundIndex = formattedResultItem.IndexOf(prefixText, System.StringComparison.InvariantCultureIgnoreCase);
                if (startFoundIndex < 0) startFoundIndex = 0;

                System.Text.RegularExpressions.Regex exp1 = new System.Text.RegularExpressions.Regex(@"(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                int exp1Index = -1;
                // Cuts the text at the first line break after the prefix, keeping a trailing "..."
                // when there was one.
                if (exp1.IsMatch(formattedResultItem, startFoundIndex))
                {
                    exp1Index = exp1.Match(formattedResultItem, startFoundIndex).Index;
                }

                if (exp1Index > -1)
                {
                    if (formattedResultItem.EndsWith("..."))
                    {
                        formattedResultItem = formattedResultItem.Substring(0, exp1Index) + "...";
                    }
                    else
                    {
                        formattedResultItem = formattedResultItem.Substring(0, exp1Index);
                    }
                }

                // RightToLeft from startFoundIndex finds the last line break before the prefix.
                // The text up to and including that break is then dropped, and a leading "..." is
                // kept.
                System.Text.RegularExpressions.Regex exp2 = new System.Text.RegularExpressions.Regex(@"(\r\n|\n)", (System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.RightToLeft));
                int exp2Index = -1;
                if (exp2.IsMatch(formattedResultItem, startFoundIndex))
                {
                    exp2Index = exp2.Match(formattedResultItem, startFoundIndex).Index;
                }

                if (exp2Index > -1)
                {
                    if (formattedResultItem.StartsWith("..."))
                    {
                        formattedResultItem = "..." + formattedResultItem.Substring((exp2Index + exp2.Match(formattedResultItem, startFoundIndex).Length));
                    }
                    else
                    {
                        formattedResultItem = formattedResultItem.Substring((exp2Index + exp2.Match(formattedResultItem, startFoundIndex).Length));
                    }
                }

                // Duplicate strings are not added again. The method returns true only when this
                // call added an entry.
                if (formattedResultItem != null && !(resultList.Contains(formattedResultItem)))
                {
                    resultList.Add(formattedResultItem);
                    AddToList = true;
                }
            }

            return AddToList;
        }
        
        

        // Validate data
        public virtual void Validate()
        {
        }
        
        
        // Delete records.
        public virtual void Delete()
        {
            // A new record has no database key, so there is nothing to delete.
            if (this.IsNewRecord) {
              return;
            }

            // RecordUniqueId holds the XML key set by DataBind. Here it is turned back into a key
            // value.
            BaseClasses.Data.KeyValue pk = BaseClasses.Data.KeyValue.XmlToKey(this.RecordUniqueId);
            testing.Business.BaseRolesTable.DeleteRecord(pk);

        }


#endregion

        #region "Event Handlers"

        private void Control_PreRender(object sender, System.EventArgs e)
        {
            try {
                DbUtils.StartTransaction();

                // Rebinding is skipped when an error is already flagged on the page. This keeps
                // the user's entries and the error visible.
                if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
                    this.LoadData();
                    this.DataBind();
                }
            } catch (Exception ex) {
                // Any failure is shown as a browser alert rather than an error page.
                // EndTransaction in the finally block runs in every case.
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
                DbUtils.EndTransaction();
            }
        }

#endregion

        #region "Page State Load/Save code"

        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);

            string isNewRecord = (string)ViewState["IsNewRecord"];
            // Empty or missing entries leave the defaults: IsNewRecord stays true and CheckSum
            // stays null.
            if (isNewRecord != null && isNewRecord.Length > 0) {
                this.IsNewRecord = bool.Parse(isNewRecord);
            }

            string orCheckSum = (string)ViewState["CheckSum"];
            if (orCheckSum != null && orCheckSum.Length > 0) {
                this.CheckSum = orCheckSum;
            }
        }

        protected override object SaveViewState()
        {
            // These entries are written before base.SaveViewState serializes the view state, so
            // they are included in it.
            ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
            ViewState["CheckSum"] = this.CheckSum;
            return (base.SaveViewState());
        }
        
#endregion

        #region "Methods handling data for the dropdowns on the page."

        /// <summary>
        /// An empty clause places no condition on the Role values. Overrides can add conditions to
        /// narrow the list.
        /// </summary>
        public virtual BaseClasses.Data.WhereClause CreateWhereClause_RoleDropDownList()
        {
            BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();
            // Customize by adding where clause items to the "wc" object.
            return wc;
        }

        public virtual BaseClasses.Data.WhereClause CreateWhereClause_UserId1DropDownList()
        {
            BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();
            // Customize by adding where clause items to the "wc" object.
            return wc;
        }


        // Fill the Role list.
        protected virtual void PopulateRoleDropDownList(string selectedValue, int maxItems)
        {
            BaseClasses.Data.WhereClause wc = this.CreateWhereClause_RoleDropDownList();
            // The Role column values are sorted ascending. Each value becomes an item value, and
            // its formatted form becomes the item text.
            BaseClasses.Data.OrderBy orderBy = new BaseClasses.Data.OrderBy(false, true);
            orderBy.Add(testing.Business.BaseRolesTable.Role, BaseClasses.Data.OrderByItem.OrderDir.Asc);

            Role.Items.Clear();

            foreach (string itemValue in testing.Business.BaseRolesTable.GetValues(testing.Business.BaseRolesTable.Role, wc, orderBy, maxItems)) {
                // Create the item and add to the list.
                string fvalue = testing.Business.BaseRolesTable.Role.Format(itemValue);
                ListItem li = new ListItem(fvalue, itemValue);
                this.Role.Items.Add(li);
            }

            // Matches the raw value first, then its formatted form. If neither is in the list, the
            // value is inserted at the top and selected, so a saved value never disappears from
            // view.
            if (selectedValue != null && selectedValue.Length > 0) {
                if (MiscUtils.SetSelectedValue(this.Role, selectedValue) == false) {
                  // if not found, try to match the formatted value.
                  if (MiscUtils.SetSelectedValue(this.Role, testing.Business.BaseRolesTable.Role.Format(selectedValue)) == false) {
                    // if that didn't work either, then manually add the value to ListItems
                      string itemText = testing.Business.BaseRolesTable.Role.Format(selectedValue);
                      ListItem li = new ListItem(itemText, selectedValue);
                      li.Selected = true;
                      Role.Items.Insert(0, li);
                  }
                }
            }


              // The "Please Select" item is inserted last at index 0, so it always comes before
              // any value inserted above. Its value is "--PLEASE_SELECT--".
              ListItem liOther = new ListItem(this.Page.GetResourceValue("Txt:PleaseSelect", "testing"), "--PLEASE_SELECT--");
              this.Role.Items.Insert(0, liOther);
        }


        // Fill the UserId1 list.
        protected virtual void PopulateUserId1DropDownList(string selectedValue, int maxItems)
        {
            BaseClasses.Data.WhereClause wc = this.CreateWhereClause_UserId1DropDownList();
            BaseClasses.Data.OrderBy orderBy = new BaseClasses.Data.OrderBy(false, true);
            // Users are listed by ascending LastName. The item text is the last name and the item
            // value is the user id.
            orderBy.Add(testing.Business.BaseUsersTable.LastName, BaseClasses.Data.OrderByItem.OrderDir.Asc);

            UserId1.Items.Clear();

            foreach (testing.Business.UsersRecord itemValue in testing.Business.BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems)) {
                // Create the item and add to the list.
                string cvalue = null;
                string fvalue = null;
                // A user record without UserId0 produces an item whose text and value are both
                // null.
                if (itemValue.UserId0Specified) {
                    cvalue = itemValue.UserId0.ToString();
                    fvalue = itemValue.Format(testing.Business.BaseUsersTable.LastName);
                }

                ListItem li = new ListItem(fvalue, cvalue);
                this.UserId1.Items.Add(li);
            }

            if (selectedValue != null && selectedValue.Length > 0) {
                if (MiscUtils.SetSelectedValue(this.UserId1, selectedValue) == false) {
                  // if not found, try to match the formatted value.
                  if (MiscUtils.SetSelectedValue(this.UserId1, testing.Business.BaseRolesTable.UserId0.Format(selectedValue)) == false) {
                    // if that didn't work either, then manually add the value to ListItems
                      string itemText = testing.Business.BaseRolesTable.UserId0.Format(selectedValue);
                      ListItem li = new ListItem(itemText, selectedValue);
                      li.Selected = true;
                      UserId1.Items.Insert(0, li);
                  }
                }
            }


              ListItem liOther = new ListItem(this.Page.GetResourceValue("Txt:PleaseSelect", "testing"), "--PLEASE_SELECT--");
              this.UserId1.Items.Insert(0, liOther);
        }

        /// <summary>
        /// Fills placeholders in the add-user URL, first through this control and then through the
        /// page, inside a transaction. A failure rolls back and shows an alert.
        /// </summary>
        public virtual void UserId1AddRecordLink_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            string url = "../Users/AddUsersPage.aspx";
            bool transactionNeedsRollback = true;
            string transactionUniqueId = null;
            try {
                DbUtils.StartTransaction();
                url = this.ModifyRedirectUrl(url, "", false);
                url = this.Page.ModifyRedirectUrl(url, "", false);

                this.Page.CommitTransaction(sender);
            } catch (Exception ex) {
                this.Page.RollBackTransaction(sender);
                transactionNeedsRollback = false;
                this.Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
                DbUtils.EndTransaction();
            }

            // The flag stays true only on success. In that case the control state is saved to
            // session and the browser goes to the add-user page.
            if (transactionNeedsRollback) {
                this.Page.ShouldSaveControlsToSession = true;
                this.Page.Response.Redirect(url);
            } else if (transactionUniqueId != null && transactionNeedsRollback == false) {
                this.Page.ShouldSaveControlsToSession = true;
                this.Page.CloseWindow(true);
            }
        }

      protected virtual void Role_SelectedIndexChanged(object sender, System.EventArgs args)
        {
              // As a precaution sake, check to see if this value was populated in the datasource.
              string selection = MiscUtils.GetValueSelectedPageRequest(this.Role);
              // Re-selects the posted value, using the same raw-then-formatted fallback as
              // PopulateRoleDropDownList.
              if (selection != null && selection.Length > 0) {
                  if (MiscUtils.SetSelectedValue(this.Role, selection) == false) {
                      // OK so we didn't find an exact match.  Maybe the formatted value matches.
                              if (MiscUtils.SetSelectedValue(this.Role, testing.Business.BaseRolesTable.Role.Format(selection)) == false) {
                          // Hmm, the value just isn't in here at all, what do we do?
                                  string itemText = testing.Business.BaseRolesTable.Role.Format(selection);
                          ListItem li = new ListItem(itemText, selection);
                          li.Selected = true;
                                  Role.Items.Insert(0, li);
                      }
                  }
              }
        }

      protected virtual void UserId1_SelectedIndexChanged(object sender, System.EventArgs args)
        {
              // As a precaution sake, check to see if this value was populated in the datasource.
              string selection = MiscUtils.GetValueSelectedPageRequest(this.UserId1);
              // The same re-selection as for Role, using the UserId0 format for the fallback.
              if (selection != null && selection.Length > 0) {
                  if (MiscUtils.SetSelectedValue(this.UserId1, selection) == false) {
                      // OK so we didn't find an exact match.  Maybe the formatted value matches.
                              if (MiscUtils.SetSelectedValue(this.UserId1, testing.Business.BaseRolesTable.UserId0.Format(selection)) == false) {
                          // Hmm, the value just isn't in here at all, what do we do?
                                  string itemText = testing.Business.BaseRolesTable.UserId0.Format(selection);
                          ListItem li = new ListItem(itemText, selection);
                          li.Selected = true;
                                  UserId1.Items.Insert(0, li);
                      }
                  }
              }
          }

        #endregion

        #region "Properties"
        
        public virtual bool IsNewRecord {
            get {
                return this._IsNewRecord;
            } set {
                    this._IsNewRecord = value;
            }
        }
        
        // To customize, override this method in RolesRecordControl.
        public virtual bool DataChanged {
            get {
                return this._DataChanged;
            } set {
                    this._DataChanged = value;
            }
        }
        
        // To customize, override this method in RolesRecordControl.
        public virtual bool ResetData {
            get {
                return this._ResetData;
            } set {
                    this._ResetData = value;
            }
        }
        
        /// <summary>
        /// Kept directly in view state, so it survives postbacks. It is null until DataBind binds a
        /// created record or a caller sets it.
        /// </summary>
        public string RecordUniqueId {
              get {
                  return ((string)(this.ViewState["BaseRolesRecordControl_Rec"]));
              }
              set {
                  this.ViewState["BaseRolesRecordControl_Rec"] = value;
              }
         }
        
        /// <summary>
        /// A plain field, so it is null at the start of each request until LoadData or a caller
        /// sets it.
        /// </summary>
        public testing.Business.RolesRecord DataSource {
            get {
                return this._DataSource;
            } set {
                    this._DataSource = value;
            }
        }
        
        public virtual string CheckSum {
            get {
                return this._checkSum;
            } set {
                    this._checkSum = value;
            }
        }
        
        public virtual int TotalPages {
            get {
                return this._TotalPages;
            } set {
                    this._TotalPages = value;
            }
        }
        
        public virtual int PageIndex {
            get {
                return this._PageIndex;
            } set {
                    this._PageIndex = value;
            }
        }
        
        public virtual bool DisplayLastPage {
            get {
                return this._DisplayLastPage;
            } set {
                    this._DisplayLastPage = value;
            }
        }
        
        /// <summary>
        /// Searched for through the control tree on every access. A missing control gives null.
        /// </summary>
        public System.Web.UI.WebControls.DropDownList Role {
            get{
                return ((System.Web.UI.WebControls.DropDownList)(MiscUtils.FindControlRecursively((System.Web.UI.Control)this, "Role")));
            }
        }
          
        public System.Web.UI.WebControls.Literal RoleLabel {
            get{
                return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively((System.Web.UI.Control)this, "RoleLabel")));
            }
        }
          
        public System.Web.UI.WebControls.Literal RolesTitle {
            get{
                return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively((System.Web.UI.Control)this, "RolesTitle")));
            }
        }
          
        public System.Web.UI.WebControls.DropDownList UserId1 {
            get{
                return ((System.Web.UI.WebControls.DropDownList)(MiscUtils.FindControlRecursively((System.Web.UI.Control)this, "UserId1")));
            }
        }
          
        public System.Web.UI.WebControls.Literal UserIDLabel {
            get{
                return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively((System.Web.UI.Control)this, "UserIDLabel")));
            }
        }

        public System.Web.UI.WebControls.ImageButton UserId1AddRecordLink {
            get{
                return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively((System.Web.UI.Control)this, "UserId1AddRecordLink")));
            }
        }

        /// <summary>
        /// Fills placeholders in the URL from the current record.
        /// </summary>
        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
            testing.Business.RolesRecord rec = null;
            try {
                rec = this.GetRecord();
            } catch (Exception ) {}

            // rec is null only when GetRecord threw. A URL with "{" placeholders then cannot be
            // filled, so a localized error is thrown.
            if (rec == null && url.IndexOf("{") >= 0) {
                // Localization.
                throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "testing"));
            }

            return this.ModifyRedirectUrl(url, arg, rec, bEncrypt);
        }

        public testing.Business.RolesRecord GetRecord()
        {
            
            // When nothing is loaded, a new empty record is returned rather than null.
            if (this.DataSource != null) {
                return this.DataSource;
            }
            
            return new testing.Business.RolesRecord();
            
        }

        public BaseApplicationPage Page {
            // Hides the base Page. The cast throws when the host page is not a
            // BaseApplicationPage.
            get { return ((BaseApplicationPage)base.Page); }
        }

        #endregion

}

  
}
