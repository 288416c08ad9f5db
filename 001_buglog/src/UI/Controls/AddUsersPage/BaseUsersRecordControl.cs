/*
 * Backs a form for a single Users record: it loads the record, shows its columns in text boxes and
 * a role drop-down, writes edits back and can delete the record. The record is picked by a
 * RecordUniqueId kept in view state or, failing that, by the "Users" query-string parameter that
 * CreateWhereClause turns into a key filter; with neither, a blank record is used.
 * Control_PreRender calls LoadData then DataBind inside a database transaction, and DataBind
 * stores the record's XML key in RecordUniqueId and its checksum in CheckSum, both carried across
 * postbacks in view state. SaveData reloads the record, compares checksums to detect edits by
 * another user, copies the UI values in through GetUIData and saves. FormatSuggestions trims one
 * candidate string for type-ahead display and appends it to a shared result list.
 */
namespace buglog.UI.Controls.AddUsersPage
{
    #region "Imports"

    using System;
    using System.Web.UI.WebControls;
    using System.IO;
    using System.Collections;
    using Microsoft.VisualBasic;
    using System.Xml.XPath;
    using System.Xml.Xsl;
    using System.Xml.Serialization;

    using BaseClasses.Data;
    using BaseClasses.Data.SqlProvider;
    using BaseClasses.Utils;

    using buglog.Data;
    using BaseClasses;
    using BaseClasses.Web.UI.WebControls;

    using buglog.Business;

    #endregion



    #region "Helper Functions"

    // Generated class buglog.UI.Controls.AddUsersPage.BaseUsersRecordControl
    public class BaseUsersRecordControl : BaseApplicationRecordControl
    {
        #region "Constructors"

        /// <summary>
        /// Wires the page life-cycle events to this control's handlers, so loading and binding
        /// happen in PreRender rather than when the control is built.
        /// </summary>
        public BaseUsersRecordControl()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }

        /// <summary>
        /// Runs at Init, before view state is restored. This is where the role list's
        /// selection-change handler is attached.
        /// </summary>
        protected virtual void Control_Init(System.Object sender, System.EventArgs e)
        {
            // The Role getter looks the control up by ID on each access. The handler is therefore
            // bound to whatever DropDownList has ID "Role" under this control.
            Role.SelectedIndexChanged += new EventHandler(this.Role_SelectedIndexChanged);
            // To customize, override this method in UsersRecordControl.
        }

        protected virtual void Control_Load(System.Object sender, System.EventArgs e)
        {
            // To customize, override this method in UsersRecordControl.
        }

        /// <summary>
        /// Sets DataSource in one of three ways: by the key kept in view state, by the query-string
        /// filter, or as a new empty record. It throws when the filter finds no row.
        /// </summary>
        public virtual void LoadData()
        {
            // RecordUniqueId is set by DataBind once a stored record is bound. On later postbacks
            // the record is fetched straight by that key and the query string is not read.
            if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
            {
                this.DataSource = UsersTable.GetRecord(this.RecordUniqueId, true);
                return ;
            }
            WhereClause wc = this.CreateWhereClause();
            // A null clause means the URL carried no "Users" id. This is the add-new case, so an
            // unsaved UsersRecord becomes the data source.
            if (wc == null || ! wc.RunQuery)
            {
                this.DataSource = new UsersRecord();
                return ;
            }
            // Load the UsersRecord object. It will be the first one in the result set form the query above.
            UsersRecord[] recList = UsersTable.GetRecords(wc, null, 0, 2);
            // The query above asks for page 0 with a page size of 2, so at most two rows return.
            // Only the first is used, and an empty result raises the resource error
            // "Err:NoRecRetrieved".
            if (recList.Length == 0)
            {
                throw new Exception(Page.GetResourceValue("Err:NoRecRetrieved", "buglog"));
            }
            // The control works on a copy made by BaseRecord.Copy, not on the array element
            // returned by the query.
            this.DataSource = (UsersRecord)BaseRecord.Copy(recList[0], false);
        }

        /// <summary>
        /// Pushes DataSource into the controls. Each text box gets the record's formatted value if
        /// that column is specified, else the column's formatted default. The DataRegistration box
        /// is always set to today's short date, whatever the record holds. It returns early when
        /// LoadData has not run or left DataSource null.
        /// </summary>
        public override void DataBind()
        {
            base.DataBind();
            // Make sure that the DataSource is initialized.
            if (this.DataSource == null)
            {
                return ;
            }
            // The checksum is captured only when CheckSum is empty. The value from the first bind
            // is kept until SaveData clears it, and SaveData compares against it to spot changes
            // made elsewhere.
            if (this.DataSource.GetCheckSumValue() != null)
            {
                if (this.CheckSum == null || this.CheckSum.Trim().Length == 0)
                {
                    this.CheckSum = this.DataSource.GetCheckSumValue().Value;
                }
            }

            // For the DataRegistration record column
            DataRegistration.Text = UsersTable.DataRegistration.Format(System.DateTime.Now.ToShortDateString());

            // For the FirstName record column
            if (this.DataSource.FirstNameSpecified)
            {
                // The formatted record value is written to the box. GetUIData later parses the box
                // text back into the same column.
                string FirstNameValue = this.DataSource.Format(UsersTable.FirstName);
                this.FirstName.Text = FirstNameValue;
            }
            else
            {
                this.FirstName.Text = UsersTable.FirstName.Format(UsersTable.FirstName.DefaultValue);
            }

            // For the LastName record column
            if (this.DataSource.LastNameSpecified)
            {
                string LastNameValue = this.DataSource.Format(UsersTable.LastName);
                this.LastName.Text = LastNameValue;
            }
            else
            {
                this.LastName.Text = UsersTable.LastName.Format(UsersTable.LastName.DefaultValue);
            }

            // For the Password record column
            if (this.DataSource.PasswordSpecified)
            {
                string PasswordValue = this.DataSource.Format(UsersTable.Password);
                this.Password.Text = PasswordValue;
            }
            else
            {
                this.Password.Text = UsersTable.Password.Format(UsersTable.Password.DefaultValue);
            }

            // For the Role record column
            if (this.DataSource.RoleSpecified)
            {
                // The value 100 passes through as maxItems. The list is rebuilt from fixed items
                // and the given value is preselected.
                this.PopulateRoleDropDownList(this.DataSource.Role, 100);
            }
            else if (! this.DataSource.IsCreated)
            {
                // A record not yet created falls back to the column's default role.
                this.PopulateRoleDropDownList(UsersTable.Role.DefaultValue, 100);
            }
            else
            {
                // A stored record with no role gets no preselection, so the "please select" entry
                // added last shows first.
                this.PopulateRoleDropDownList(null, 100);
            }

            // For the TesterEMail record column
            if (this.DataSource.TesterEMailSpecified)
            {
                string TesterEMailValue = this.DataSource.Format(UsersTable.TesterEMail);
                this.TesterEMail.Text = TesterEMailValue;
            }
            else
            {
                this.TesterEMail.Text = UsersTable.TesterEMail.Format(UsersTable.TesterEMail.DefaultValue);
            }

            // For the UserName record column
            if (this.DataSource.UserName0Specified)
            {
                string UserName1Value = this.DataSource.Format(UsersTable.UserName0);
                this.UserName1.Text = UserName1Value;
            }
            else
            {
                this.UserName1.Text = UsersTable.UserName0.Format(UsersTable.UserName0.DefaultValue);
            }

            // The record counts as new unless it already exists in storage. In that case its
            // primary key is serialized to XML and kept in view state for LoadData and Delete on
            // later requests.
            this.IsNewRecord = true;
            if (this.DataSource.IsCreated)
            {
                this.IsNewRecord = false;
                this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
            }
            // To customize, override this method in UsersRecordControl.
        }

        /// <summary>
        /// Order matters here. The record is reloaded first, so the checksum check and the change
        /// test run against current stored data. Validate runs before any UI value is copied in.
        /// </summary>
        public virtual void SaveData()
        {
            this.LoadData();
            // The check runs only when the record and the control both have a checksum. A mismatch
            // means the stored row changed since this form was bound, and the save stops with
            // "Err:RecChangedByOtherUser".
            if (this.DataSource.GetCheckSumValue() != null && this.CheckSum != null && this.CheckSum != this.DataSource.GetCheckSumValue().Value)
            {
                throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "buglog"));
            }
            this.Validate();
            // This copies every bound control's text into DataSource, overwriting the freshly
            // loaded values.
            this.GetUIData();
            // Save is called only if parsing changed some value. The flags below are set either
            // way.
            if (this.DataSource.IsAnyValueChanged)
            {
                this.DataSource.Save();
            }
            // DataChanged and ResetData make Control_PreRender reload and rebind. Clearing
            // CheckSum lets that DataBind store the new record's checksum.
            this.DataChanged = true;
            this.ResetData = true;
            this.CheckSum = "";
            // To customize, override this method in UsersRecordControl.
        }

        /// <summary>
        /// Parses each control's text into the matching UsersRecord column of DataSource. The one
        /// exception is a password-mode box left blank, which is skipped.
        /// </summary>
        public virtual void GetUIData()
        {
            bool haveData = false;
            // get the data for all column types from the UI

            foreach (BaseColumn column in UsersRecord.TableUtils.TableDefinition.Columns)
            {
                // This scans the table definition for a file-typed column. Any such column makes
                // the loop set haveData.
                if (column.ColumnType == BaseColumn.ColumnTypes.File)
                {
                    haveData = true;
                }
            }

            // if any of the bound controls is a file upload control create an new record
            if (haveData)
            {
                // When a file column exists, DataSource is replaced by a new empty record before
                // parsing. The values loaded by LoadData are then not carried into the parsed
                // record.
                DataSource = new UsersRecord();
            }

            // For the DataRegistration record column
            DataSource.Parse(this.DataRegistration.Text, UsersTable.DataRegistration);

            // For the FirstName record column
            DataSource.Parse(this.FirstName.Text, UsersTable.FirstName);

            // For the LastName record column
            DataSource.Parse(this.LastName.Text, UsersTable.LastName);

            // For the Password record column
            if (this.Password.TextMode != TextBoxMode.Password || this.Password.Text.Trim() != "")
            {
                // A password-mode box posts back empty, so a blank entry is skipped to keep the
                // stored value. Text equal to the current formatted value is not parsed again, so
                // it does not count as a change.
                if (this.Password.Text.Trim() != this.DataSource.Format(UsersTable.Password))
                    DataSource.Parse(this.Password.Text, UsersTable.Password);
            }

            // For the Role record column
            DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(Role), 
                 UsersTable.Role);

            // For the TesterEMail record column
            DataSource.Parse(this.TesterEMail.Text, UsersTable.TesterEMail);

            // For the UserName record column
            DataSource.Parse(this.UserName1.Text, UsersTable.UserName0);
            // To customize, override this method in UsersRecordControl.
        }

        /// <summary>
        /// Builds the filter that picks the record from the "Users" query-string parameter, or
        /// returns null when the parameter is missing or empty. Clearing the table's InnerFilter
        /// first stops a filter left on the shared UsersTable instance from narrowing this query.
        /// </summary>
        public virtual WhereClause CreateWhereClause()
        {
            UsersTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();
            // Compose the WHERE clause consiting of:
            // 1. Static clause defined at design time.
            // 2. User defined filtering clause.
            // 3. Clauses for each of the column/control pair.
            // 4.Clauses for parent table relationships.

            // Retrieve the record id from the URL parameter.

            string recId = Page.Request.QueryString["Users"];

            if (recId == null || recId.Length == 0)
                return null;

            // The raw id is also stored in session under "SelectedID" for other code in the
            // session.
            System.Web.HttpContext.Current.Session["SelectedID"] = recId;

            // The id may be a serialized KeyValue, the form DataBind produces with ToXmlString, or
            // a bare value. In the XML case only the UserId0 column value is taken from the key.
            if (KeyValue.IsXmlKey(recId))
            {
                KeyValue pk = KeyValue.XmlToKey(recId);
                wc.iAND(UsersTable.UserId0, BaseFilter.ComparisonOperator.EqualsTo, 
                             pk.GetColumnValue(UsersTable.UserId0).ToString());
            }
            else
            {
                // A plain id is compared directly with UserId0 as a string.
                wc.iAND(UsersTable.UserId0, BaseFilter.ComparisonOperator.EqualsTo, recId);
            }

            return wc;
            // To customize, override this method in UsersRecordControl.
        }

        /// <summary>
        /// This search overload clears the table's InnerFilter and returns a WhereClause with no
        /// conditions added, whatever search text is passed.
        /// </summary>
        public virtual WhereClause CreateWhereClause(String searchText, 
                  String fromSearchControl, String AutoTypeAheadSearch, 
                  String AutoTypeAheadWordSeparators)
        {
            UsersTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();
            // Compose the WHERE clause consiting of:
            // 1. Static clause defined at design time.
            // 2. User defined filtering clause.
            // 3. Clauses for each of the column/control pair.
            // 4. Clauses for parent table relationships.

            string appRelativeVirtualPath = 
                ((string)System.Web.HttpContext.Current.Session["AppRelatvieVirtualPath"]);

            // To customize, override this method in UsersRecordControl.
            return wc;
        }

        /// <summary>
        /// Tries one candidate string against the typed prefix and, on a match, adds a trimmed
        /// display string to resultList. It returns true only when a new, not yet listed string was
        /// added. autoTypeAheadSearch picks the match rule and AutoTypeAheadDisplayFoundText picks
        /// the trimming. Both are compared case-insensitively against fixed words.
        /// </summary>
        public virtual bool FormatSuggestions(string prefixText, 
                string resultItem, int columnLength, 
                string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch,
                string AutoTypeAheadWordSeparators, System.Collections.ArrayList resultList)
        {
            int foundIndex;
            int suffixIndex;
            int prefixIndex;
            int substringStart;
            bool addResult = false;
            string resultString = null;
            bool found = false;

            // This is a case-insensitive position of the prefix, where 0 means the item starts
            // with it and -1 means it is absent.
            foundIndex = StringUtils.InvariantLCase(resultItem).IndexOf(
                StringUtils.InvariantLCase(prefixText));

            // In word-start mode, a match not at position 0 must follow a word separator.
            // AutoTypeAheadWordSeparators is used as a raw regex fragment placed before the
            // escaped prefix.
            if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring")
                    && (foundIndex != 0))
            {
                // For example, if the separator pattern matches a space, item "John Smith" with
                // prefix "sm" matches at index 4, the space.
                System.Text.RegularExpressions.Regex regex =
                            new System.Text.RegularExpressions.Regex(AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText),
                                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                if (regex.IsMatch(resultItem))
                {
                    // foundIndex now points at the separator, not the prefix. The regex match also
                    // sets found, so the item is accepted below even though foundIndex is not 0.
                    foundIndex = regex.Match(resultItem).Index;
                    found = true;
                }

                // foundIndex will be the index of the the found word separator, so I need to increment
                // it by 1 to account for the separator, unless the index of the search text was in the
                // first position, since there won't be a separator in that case.

                if (foundIndex >= 0 && resultItem[foundIndex].ToString() != " ")
                {
                    // When the separator found is not a space, the match is widened back over the
                    // preceding run of non-space characters. foundIndex then starts at that token.
                    System.Text.RegularExpressions.Regex nonSpaceWordSeparatorRegex =
                                new System.Text.RegularExpressions.Regex
                                    (@"\S*" + AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText),
                                        System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    if (nonSpaceWordSeparatorRegex.IsMatch(resultItem))
                    {
                        foundIndex = nonSpaceWordSeparatorRegex.Match(resultItem).Index;
                        found = true;
                    }
                }
            }

            // An item is used if it starts with the prefix, matched a word start, or the mode is
            // "anywhereinstring". In that last mode, even an item whose foundIndex is -1 is
            // accepted.
            if ((foundIndex == 0) || found || 
                StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
            {
                // The display keeps text from the match onward and marks cut ends with "...".
                if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals
                    ("atbeginningofmatchedstring"))
                {

                    // cut off the end of the resultString if needed

                    System.Text.RegularExpressions.Regex beginningStringRegex =
                                new System.Text.RegularExpressions.Regex
                                    (@"\S*" + System.Text.RegularExpressions.Regex.Escape(prefixText),
                                        System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                    if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals
                                ("anywhereinstring") &&
                                beginningStringRegex.IsMatch(resultItem))
                    {
                        // In anywhere mode, foundIndex moves back to the start of the non-space
                        // run before the first prefix match, so the display begins at a whole
                        // token.
                        foundIndex = beginningStringRegex.Match(resultItem).Index;
                        found = true;
                    }

                            // If the length of the string is shorter than the column being displayed in, leave it 
                            // be without a character count restriction.

                    if ((resultItem.Length - foundIndex) <= columnLength)
                    {
                        // The tail fits the column, and a match at 0 shows the whole item.
                        // Example: "John Smith", foundIndex 4, columnLength 20 gives "..." + "
                        // Smith".
                        if (foundIndex == 0)
                        {
                            resultString = resultItem;
                        }
                        else
                        {
                            resultString = "..." +
                                    resultItem.Substring(foundIndex, resultItem.Length - foundIndex);
                        }
                    }
                    else
                    {
                        if (foundIndex == 0)
                        {
                            // A long item matched at 0 keeps columnLength - 3 characters plus
                            // "...". Example: "Jonathan Smith" with columnLength 10 gives
                            // "Jonatha...", 10 characters in all.
                            resultString = 
                                    resultItem.Substring(foundIndex, columnLength - 3) + "...";
                        }
                        else
                        {
                            // Six characters are reserved for the leading and trailing "..."
                            // around the kept text.
                            resultString = "..." + resultItem.Substring(foundIndex, columnLength - 6) +
                                "...";
                        }
                    }
                }
                else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals
                    ("inmiddleofmatchedstring"))
                {

                    // This is half the column width. It sets how much text shows before the match
                    // when the window is centred on it.
                    int midColumnLength = columnLength / 2;

                    // The found string is shorter than the display length, 
                    // so set it to be displayed in full

                    if (resultItem.Length <= columnLength)
                    {
                        // Items that fit the column are shown whole, wherever the match is.
                        resultString = resultItem;
                    }
                    else
                    {

                        // the foundIndex is the end of the string, 
                        // so display the remaining characters

                        if ((foundIndex + prefixText.Length) == columnLength)
                        {
                            // A match ending exactly at the column boundary keeps the first
                            // columnLength characters.
                            resultString = resultItem.Substring(0, columnLength) + "...";
                        }
                        else
                        {

                            // the foundIndex is near the end of the string, 
                            // so display the remaining characters

                            if ((resultItem.Length - foundIndex) < (columnLength - midColumnLength))
                            {
                                // When fewer than about half a column remains after the match, the
                                // last columnLength characters are shown with a leading "...".
                                resultString = "..." + resultItem.Substring
                                        (resultItem.Length - columnLength, columnLength);
                            }
                            else
                            {

                                // the found index is near the beginning of the string, 
                                // so display just the first and last whole 
                                // characters of the string along with the "...''

                                if (foundIndex <= midColumnLength)
                                {
                                    // A match within the first half column keeps the start of the
                                    // item.
                                    resultString = resultItem.Substring(0, columnLength) + "...";
                                }
                                else
                                {

                                    // display the middle as desired

                                    resultString = "..." + resultItem.Substring
                                            (foundIndex - midColumnLength, columnLength) + "...";
                                }
                            }
                        }
                    }
                }
                else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals
                    ("atendofmatchedstring"))
                {

                    // cut off the beginning of the resultString if needed
                    // if the found index is at the end of the string, 
                    // display as much of its end as possible

                    System.Text.RegularExpressions.Regex whiteSpaceRegex = new 
                                System.Text.RegularExpressions.Regex(@"\s", 
                                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    // The display is cut at the first whitespace after the match start, so the
                    // matched word ends the shown text. Example: "Jonathan Smith Jr" with the
                    // match at 9 cuts at 14. With columnLength 20 that gives "Jonathan Smith...".
                    if (whiteSpaceRegex.IsMatch(resultItem, /* start looking here*/ foundIndex + 1))
                    {
                        foundIndex = whiteSpaceRegex.Match(resultItem, 
                                    /* start looking here*/ foundIndex + 1).Index;
                    }
                    else
                    {
                        // With no later whitespace the matched word runs to the end of the item,
                        // so the cut point is the item's length.
                        foundIndex = resultItem.Length;
                    }

                    // If this match was the last thing happening in the string, 
                    // foundIndex will be greater than the length of the string, 
                    // so in that case, set it equal to the length of the string itself

                    if (foundIndex > (resultItem.Length))
                    {
                        foundIndex = resultItem.Length;
                    }

                    // If the length of the string is shorter than the column being displayed in, or the 
                    // found string was at the end of the string, leave it be without a character count 
                    // restriction.

                    if (foundIndex <= columnLength)
                    {
                        // Only when the cut point is the item's end is no trailing "..." added.
                        if (foundIndex == resultItem.Length)
                        {
                            resultString = resultItem.Substring(0, foundIndex);
                        }
                        else
                        {
                            resultString = resultItem.Substring(0, foundIndex) + "...";
                        }
                    }
                    else
                    {
                        if (foundIndex == resultItem.Length)
                        {
                            // This keeps the columnLength - 3 characters ending at the cut point,
                            // after a leading "...".
                            resultString = "..." + resultItem.Substring(
                                    foundIndex - (columnLength - 3), columnLength - 3);
                        }
                        else
                        {
                            resultString = "..." + resultItem.Substring(
                                    foundIndex - (columnLength - 6), columnLength - 6) + "...";
                        }
                    }
                }

                // Go through and cut off any rows after the first enter if they are trying to put in more

                prefixIndex = resultString.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
                // The prefix is searched again, because trimming and the added dots shift
                // positions. If it is absent, the line search starts at 0.
                if (prefixIndex < 0) prefixIndex = 0;
                System.Text.RegularExpressions.Regex enterChar = new
                        System.Text.RegularExpressions.Regex(@"(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                suffixIndex = -1;
                // Only the line holding the prefix is kept. Everything from the first line break
                // at or after the prefix is dropped.
                if (enterChar.IsMatch(resultString, prefixIndex))
                {
                    suffixIndex = enterChar.Match(resultString, prefixIndex).Index;
                }
                if (suffixIndex > -1)
                {
                    if (resultString.EndsWith("..."))
                    {
                        // A trailing "..." from the trimming above is put back after the cut.
                        resultString = resultString.Substring(0, suffixIndex) + "...";
                    }
                    else
                    {
                        resultString = resultString.Substring(0, suffixIndex);
                    }
                }

                // Go through and cut off any rows before the the first enter if they are trying to put in more

                enterChar = new System.Text.RegularExpressions.Regex(
                        @"(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.RightToLeft);
                substringStart = -1;
                // With RightToLeft, the match searches leftward from prefixIndex, so it finds the
                // last line break before the prefix. Example: "line1\nabc" with prefix "abc" finds
                // "\n" at 5 and keeps "abc".
                if (enterChar.IsMatch(resultString, prefixIndex))
                {
                    substringStart = enterChar.Match(resultString, prefixIndex).Index;
                }
                if (substringStart > -1)
                {
                    if (resultString.StartsWith("..."))
                    {
                        // The break's own length, 1 or 2 characters, is skipped so no break
                        // character stays. A leading "..." is restored.
                        resultString = "..." + resultString.Substring
                                    (substringStart + enterChar.Match(resultString, prefixIndex).Length);
                    }
                    else
                    {
                        resultString = resultString.Substring
                                (substringStart + enterChar.Match(resultString, prefixIndex).Length);
                    }
                }
                // Duplicates are not added, so identical trimmed strings from different items
                // appear once in resultList.
                if (resultString != null && !resultList.Contains(resultString))
                {
                    resultList.Add(resultString);
                    addResult = true;
                }
            }

            // The result is false when the item was rejected or its display string was already
            // listed.
            return addResult;
        }

        public virtual void Validate()
        {
            // To customize, override this method in UsersRecordControl.
        }

        /// <summary>
        /// Deletes the stored row by the XML key DataBind saved in RecordUniqueId. It does nothing
        /// for a record that was never saved.
        /// </summary>
        public virtual void Delete()
        {
            if (this.IsNewRecord)
            {
                return ;
            }

            KeyValue pk = 
                    KeyValue.XmlToKey(this.RecordUniqueId);
            UsersTable.DeleteRecord(pk);
            // To customize, override this method in UsersRecordControl.
        }

        #endregion

        #region "Event Handlers"

        /// <summary>
        /// Runs after postback events such as a save, so the record is read and shown only once per
        /// request, after those events.
        /// </summary>
        private void Control_PreRender(object sender, System.EventArgs e)
        {
            try
            {
                // Loading and binding share one transaction. The finally block always ends it, on
                // success or on error.
                DbUtils.StartTransaction();

                // Rebinding is skipped when the page already reports an error, so the user's
                // posted input stays in the controls. It also needs a refresh, a save, or a reset
                // request.
                if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || 
                        this.DataChanged || this.ResetData))
                {
                    this.LoadData();
                    this.DataBind();
                }
            }
            catch (Exception ex)
            {
                // Errors, including the no-record and changed-by-another-user exceptions, are not
                // rethrown. They are shown in the browser as a script alert registered under
                // "BUTTON_CLICK_MESSAGE".
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }

        #endregion

        #region "Component Tabs"

        #endregion

        #region "ViewState"

        /// <summary>
        /// Restores the flags written by SaveViewState. Empty or missing entries leave the current
        /// values, so IsNewRecord stays true and CheckSum stays null.
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            // The flag travels as the text of bool.ToString and is read back with Boolean.Parse.
            string isNewRecord = (string)this.ViewState["IsNewRecord"];
            if (isNewRecord != null && isNewRecord.Length > 0)
            {
                this.IsNewRecord = Boolean.Parse(isNewRecord);
            }
            string myCheckSum = (string)this.ViewState["CheckSum"];
            if (myCheckSum != null && myCheckSum.Length > 0)
            {
                this.CheckSum = myCheckSum;
            }
        }

        /// <summary>
        /// Both values are written into ViewState before the base call serializes it, so they
        /// travel with the page to the next postback.
        /// </summary>
        protected override object SaveViewState()
        {
            this.ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
            this.ViewState["CheckSum"] = this.CheckSum;
            return base.SaveViewState();
        }

        #endregion

        #region "Populate Lookup Controls and JavaScript Functions"

        /// <summary>
        /// This returns an empty clause with no conditions. The role list itself is built from
        /// fixed items and does not use it.
        /// </summary>
        public virtual WhereClause CreateWhereClause_RoleDropDownList()
        {
            WhereClause wc = new WhereClause();
            // Create a where clause to filter result.

            // Create a custom WhereClause here.
            return wc;
        }
        
        /// <summary>
        /// Rebuilds the role list from four fixed entries and preselects selectedValue. maxItems is
        /// not read here.
        /// </summary>
        protected virtual void PopulateRoleDropDownList(string selectedValue, 
                   int maxItems)
        {
            // Clearing first keeps repeated binds from duplicating entries.
            Role.Items.Clear();

            Role.Items.Add(new ListItem("Tester", "Tester"));
            Role.Items.Add(new ListItem("Developer", "Developer"));
            Role.Items.Add(new ListItem("Admin", "Admin"));
            Role.Items.Add(new ListItem("Other", "Other"));
            
            

            // The value is tried as given and then in its formatted form. Only when neither
            // matches an existing item is an extra entry made, so a stored role outside the fixed
            // set still shows.
            if (selectedValue != null && selectedValue.Length > 0 && !MiscUtils.SetSelectedValue(Role, selectedValue) 
                    && !MiscUtils.SetSelectedValue(Role, UsersTable.Role.Format(selectedValue)))
            {
                // if it is not already there add it to the end.

                string dispVal = UsersTable.Role.Format(selectedValue);
                ListItem extraItem = new ListItem(dispVal, selectedValue);
                extraItem.Selected = true;
                // The extra item goes to index 0 and then moves to index 1 when the prompt is
                // inserted. For "QA" the order is prompt, QA, Tester, Developer, Admin, Other.
                Role.Items.Insert(0, extraItem);
            }

            // The prompt's value "--PLEASE_SELECT--" is what gets posted when no role is chosen.
            Role.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "buglog"), 
                "--PLEASE_SELECT--"));
        }

        /// <summary>
        /// Re-applies the posted role value after a selection change. It uses the same
        /// match-or-insert rule as PopulateRoleDropDownList, so a posted value missing from the
        /// list is added and selected.
        /// </summary>
        protected virtual void Role_SelectedIndexChanged(System.Object sender, System.EventArgs args)
        {
            // The value is read from the page request through MiscUtils, not from the control's
            // own selection.
            string selectedValue = MiscUtils.GetValueSelectedPageRequest(Role);
            if (selectedValue != null && selectedValue.Length > 0 && 
                    !MiscUtils.SetSelectedValue(Role, selectedValue) 
                    && !MiscUtils.SetSelectedValue(Role, UsersTable.Role.Format(selectedValue)))
            {
                // if it is not already there add it to the end.

                string dispVal = UsersTable.Role.Format(selectedValue);
                ListItem extraItem = new ListItem(dispVal, selectedValue);
                extraItem.Selected = true;
                Role.Items.Insert(0, extraItem);
            }
        }
          

        #endregion

        #region "Properties"



        /// <summary>
        /// This starts true for each new control instance. DataBind clears it for stored records,
        /// and view state carries it across postbacks.
        /// </summary>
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


        /// <summary>
        /// These two flags are not saved in view state, so each request starts with them false
        /// until SaveData sets them.
        /// </summary>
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
        /// The key is stored in ViewState, not a field, so it survives postbacks. LoadData uses it
        /// to skip the query-string lookup.
        /// </summary>
        public string RecordUniqueId
        {
            get
            {
                return (string)this.ViewState["BaseUsersRecordControl_Rec"];
            }
            set
            {
                this.ViewState["BaseUsersRecordControl_Rec"] = value;
            }
        }

        /// <summary>
        /// This casts the stored record. The backing field holds the current request's record only,
        /// and LoadData refills it.
        /// </summary>
        public UsersRecord DataSource
        {
            get
            {
                return (UsersRecord)this._DataSource;
            }
            set
            {
                this._DataSource = value;
            }
        }

        /// <summary>
        /// Defaults for a fresh control are a new record with nothing changed or pending reset.
        /// </summary>
        private bool _IsNewRecord = true;
        private bool _DataChanged = false;
        private bool _ResetData = false;
        private buglog.Business.UsersRecord _DataSource;
        private string _checkSum;
        /// <summary>
        /// This is the record checksum captured at bind time. It is null until bound, and SaveData
        /// sets it to "" so the next bind takes a new one.
        /// </summary>
        public virtual string CheckSum
        {
            get
            {
                return this._checkSum;
            }
            set
            {
                this._checkSum = value;
            }
        }

        private int _TotalPages;

        /// <summary>
        /// These three paging values are plain fields with no view-state storage. Nothing else in
        /// this control reads them.
        /// </summary>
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

        private int _PageIndex;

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

        private bool _DisplayLastPage;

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

        #region "Controls"
              

        /// <summary>
        /// Each control property searches the child tree by ID on every access and casts the
        /// result. A control whose ID is absent or of another type breaks the callers that use it.
        /// </summary>
        public System.Web.UI.WebControls.TextBox DataRegistration
        {
            get
            {
                return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "DataRegistration");
            }
        }

        public System.Web.UI.WebControls.Literal DataRegistrationLabel
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "DataRegistrationLabel");
            }
        }

        public System.Web.UI.WebControls.TextBox FirstName
        {
            get
            {
                return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "FirstName");
            }
        }

        public System.Web.UI.WebControls.Literal FirstNameLabel
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "FirstNameLabel");
            }
        }

        public System.Web.UI.WebControls.TextBox LastName
        {
            get
            {
                return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "LastName");
            }
        }

        public System.Web.UI.WebControls.Literal LastNameLabel
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "LastNameLabel");
            }
        }

        public System.Web.UI.WebControls.TextBox Password
        {
            get
            {
                return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "Password");
            }
        }

        public System.Web.UI.WebControls.Literal PasswordLabel
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "PasswordLabel");
            }
        }

        public System.Web.UI.WebControls.DropDownList Role
        {
            get
            {
                return  (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "Role");
            }
        }

        public System.Web.UI.WebControls.Literal RoleLabel
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "RoleLabel");
            }
        }

        public System.Web.UI.WebControls.TextBox TesterEMail
        {
            get
            {
                return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "TesterEMail");
            }
        }

        public System.Web.UI.WebControls.Literal TesterEMailLabel
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "TesterEMailLabel");
            }
        }

        public System.Web.UI.WebControls.TextBox UserName1
        {
            get
            {
                return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "UserName1");
            }
        }

        public System.Web.UI.WebControls.Literal UserNameLabel
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "UserNameLabel");
            }
        }

        public System.Web.UI.WebControls.Literal UsersTitle
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "UsersTitle");
            }
        }
        #endregion

        #region "Data Access"

        /// <summary>
        /// Fills record values into a redirect URL. A URL with "{" needs a record to fill
        /// placeholders and throws "Err:RecDataSrcNotInitialized" when none could be had.
        /// </summary>
        public override string ModifyRedirectUrl(string url, string arg, 
                  bool bEncrypt)
        {
            UsersRecord rec = null;
            try
            {
                // Exceptions from GetRecord are swallowed. GetRecord returns DataSource or a new
                // record, so rec stays null only when that call throws.
                rec = this.GetRecord();
            }
            catch (Exception)
            {
            }
            if (rec == null && url.IndexOf("{") >= 0)
            {
                throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "buglog"));
            }
            return this.ModifyRedirectUrl(url, arg, rec, bEncrypt);
        }

        /// <summary>
        /// When nothing is bound, this returns a new empty record instead of null. The new record
        /// is not stored in DataSource.
        /// </summary>
        public UsersRecord GetRecord()
        {
            if (this.DataSource != null)
            {
                return this.DataSource;
            }

          return new UsersRecord();
        }

        #endregion
      
        #region Page Class

        /// <summary>
        /// Hides the base Page property to expose it as BaseApplicationPage, which gives
        /// GetResourceValue, ErrorOnPage and IsPageRefresh used above. The cast fails when the
        /// hosting page is of another type.
        /// </summary>
        public new BaseApplicationPage  Page
        {
            get
            {
                return (BaseApplicationPage )base.Page;
            }
        }
        #endregion
    
    }
        #endregion

    #endregion

}
