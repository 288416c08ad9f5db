#region "Imports"
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using System.Text.RegularExpressions;

using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Data;
using BaseClasses.Web.UI.WebControls;

using buglog.Business;
#endregion

namespace buglog.UI.Controls.ShowUsersPage
{
// Base class for the UsersRecordControl control on the ShowUsersPage page.
// Do not modify this class. Instead override any method in UsersRecordControl.
public class BaseUsersRecordControl : BaseApplicationRecordControl
{
        /// <summary>
        /// Handlers are attached in the constructor, so they are in place before the Init event
        /// fires.
        /// </summary>
        public BaseUsersRecordControl()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }

        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
                // The click handler is attached during Init, before postback events are raised.
                this.UsersDialogEditButton.Click += new ImageClickEventHandler(UsersDialogEditButton_Click);
      
        }

        protected virtual void Control_Load(object sender, EventArgs e)
        {   
        }
        
        // read all of the values for this control from the database
        public virtual void LoadData()
        {
            // A stored RecordUniqueId takes precedence over the URL parameter.
            if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
            {
                this.DataSource = UsersTable.GetRecord(this.RecordUniqueId, true);
                return; // we are done.
            }

            // Since this single record control is used to create new record
            // as well as updating an exising one, it is possible for the record to not exist.
            // To support this scenario, we will create a new record if the query doesn't return
            // any rows.
             
            WhereClause wc = CreateWhereClause();
            if (wc == null || ! wc.RunQuery)
            {
                // Initialize an empty record
                this.DataSource = new UsersRecord();
                return; // we are done
            }
             
            // Retrieve the record from the database
            UsersRecord[] recList = UsersTable.GetRecords(wc, null, 0, 2);            
            // A query that finds no row raises an error rather than falling back to an empty
            // record.
            if (recList.Length == 0)
            {
                throw new Exception(Page.GetResourceValue("Err:NoRecRetrieved", "buglog"));
            }
            
            // Since it is possible that we now aren't searching on a primary key 
            // it is possible to get back more than one record.  To simulate old 
            // behavior we are just going to ignore extra rows...perhaps in the future 
            // we might change this if it is desirable
             
            this.DataSource = UsersTable.GetRecord(recList[0].GetID().ToXmlString(), true);
        }

        public override void DataBind()
        {
            // Bind the data to the UI.
            base.DataBind();

            // Make sure that the DataSource is initialized.
            if (this.DataSource == null)
              return;

            // Guard in case record was deleted.
            if (this.DataSource.GetCheckSumValue() != null)
            {
              // The checksum is only captured when none is held. The value from the first bind is
              // kept across postbacks through view state, so SaveData can detect changes made in
              // between.
              if (this.CheckSum == null || this.CheckSum.Trim().Length == 0)
              {
                this.CheckSum = DataSource.GetCheckSumValue().Value;
              }
            }
                        
        // Format the field's value for the UI.
        if (this.DataSource.DataRegistrationSpecified)
        {
          // Encoding happens before truncation, so the 100-character limit counts encoded text.
          // For example, "&" counts as the five characters of "&amp;".
          string formattedValue = this.DataSource.Format(UsersTable.DataRegistration);
                    formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
          // Truncate the text, if needed.
          
          if (formattedValue != null)
          {
            int maxLength = formattedValue.Length;
            
            if (maxLength > 100)
            {
              maxLength = 100;
            }
            
            // Longer values are clamped to 100 characters, and "..." is added, giving 103 in
            // total. A value of exactly 100 also gets the suffix, because the test is on the
            // clamped length.
            if (maxLength == 100)
            {
              formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, maxLength));
              formattedValue += "...";
            }
          }
          this.DataRegistration.Text = formattedValue;
        }
        else
        {
          // An unset field shows the column's default value, formatted.
          this.DataRegistration.Text = UsersTable.DataRegistration.Format(UsersTable.DataRegistration.DefaultValue);
        }

        if (this.DataRegistration.Text == null || this.DataRegistration.Text.Trim().Length == 0)
        {
          // Empty or whitespace-only text becomes a non-breaking space, so the Literal always
          // renders something.
          this.DataRegistration.Text = "&nbsp;";
        }
        // Format the field's value for the UI.
        if (this.DataSource.FirstNameSpecified)
        {
          // Same encoding, 100-character truncation and non-breaking-space fallback as
          // DataRegistration.
          string formattedValue = this.DataSource.Format(UsersTable.FirstName);
                    formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
          // Truncate the text, if needed.
          
          if (formattedValue != null)
          {
            int maxLength = formattedValue.Length;
            
            if (maxLength > 100)
            {
              maxLength = 100;
            }
            
            if (maxLength == 100)
            {
              formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, maxLength));
              formattedValue += "...";
            }
          }
          this.FirstName.Text = formattedValue;
        }
        else
        {
          this.FirstName.Text = UsersTable.FirstName.Format(UsersTable.FirstName.DefaultValue);
        }

        if (this.FirstName.Text == null || this.FirstName.Text.Trim().Length == 0)
        {
          this.FirstName.Text = "&nbsp;";
        }
        // Format the field's value for the UI.
        if (this.DataSource.LastNameSpecified)
        {
          // Same encoding, truncation and fallback rules as DataRegistration.
          string formattedValue = this.DataSource.Format(UsersTable.LastName);
                    formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
          // Truncate the text, if needed.
          
          if (formattedValue != null)
          {
            int maxLength = formattedValue.Length;
            
            if (maxLength > 100)
            {
              maxLength = 100;
            }
            
            if (maxLength == 100)
            {
              formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, maxLength));
              formattedValue += "...";
            }
          }
          this.LastName.Text = formattedValue;
        }
        else
        {
          this.LastName.Text = UsersTable.LastName.Format(UsersTable.LastName.DefaultValue);
        }

        if (this.LastName.Text == null || this.LastName.Text.Trim().Length == 0)
        {
          this.LastName.Text = "&nbsp;";
        }
        // Format the field's value for the UI.
        if (this.DataSource.PasswordSpecified)
        {
          // The stored password is never written to the page. A fixed mask is shown whatever its
          // length.
          this.Password.Text = "********";
        }
        else
        {
          this.Password.Text = "&nbsp;";
        }
        // Format the field's value for the UI.
        if (this.DataSource.RoleSpecified)
        {
          // Same encoding, truncation and fallback rules as DataRegistration.
          string formattedValue = this.DataSource.Format(UsersTable.Role);
                    formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
          // Truncate the text, if needed.
          
          if (formattedValue != null)
          {
            int maxLength = formattedValue.Length;
            
            if (maxLength > 100)
            {
              maxLength = 100;
            }
            
            if (maxLength == 100)
            {
              formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, maxLength));
              formattedValue += "...";
            }
          }
          this.Role.Text = formattedValue;
        }
        else
        {
          this.Role.Text = UsersTable.Role.Format(UsersTable.Role.DefaultValue);
        }

        if (this.Role.Text == null || this.Role.Text.Trim().Length == 0)
        {
          this.Role.Text = "&nbsp;";
        }
        // Format the field's value for the UI.
        if (this.DataSource.TesterEMailSpecified)
        {
          // Same encoding, truncation and fallback rules as DataRegistration.
          string formattedValue = this.DataSource.Format(UsersTable.TesterEMail);
                    formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
          // Truncate the text, if needed.
          
          if (formattedValue != null)
          {
            int maxLength = formattedValue.Length;
            
            if (maxLength > 100)
            {
              maxLength = 100;
            }
            
            if (maxLength == 100)
            {
              formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, maxLength));
              formattedValue += "...";
            }
          }
          this.TesterEMail.Text = formattedValue;
        }
        else
        {
          this.TesterEMail.Text = UsersTable.TesterEMail.Format(UsersTable.TesterEMail.DefaultValue);
        }

        if (this.TesterEMail.Text == null || this.TesterEMail.Text.Trim().Length == 0)
        {
          this.TesterEMail.Text = "&nbsp;";
        }
        // Format the field's value for the UI.
        if (this.DataSource.UserName0Specified)
        {
          // Same rules as DataRegistration. The UserName0 column is shown in the UserName1
          // Literal.
          string formattedValue = this.DataSource.Format(UsersTable.UserName0);
                    formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
          // Truncate the text, if needed.
          
          if (formattedValue != null)
          {
            int maxLength = formattedValue.Length;
            
            if (maxLength > 100)
            {
              maxLength = 100;
            }
            
            if (maxLength == 100)
            {
              formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, maxLength));
              formattedValue += "...";
            }
          }
          this.UserName1.Text = formattedValue;
        }
        else
        {
          this.UserName1.Text = UsersTable.UserName0.Format(UsersTable.UserName0.DefaultValue);
        }

        if (this.UserName1.Text == null || this.UserName1.Text.Trim().Length == 0)
        {
          this.UserName1.Text = "&nbsp;";
        }


        
            // reset the IsNewRecord flag.
            this.IsNewRecord = true;
            // Once the record exists, RecordUniqueId is set to its ID. Later LoadData calls then
            // take the primary-key path instead of reading the URL.
            if (this.DataSource.IsCreated)
            {
                this.IsNewRecord = false;
                this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
            }
        }

        /// <summary>
        /// The record is reloaded first so that its current checksum can be compared with the one
        /// captured when the page first bound. A mismatch means the row changed after it was
        /// displayed, and the save is refused. When CheckSum is null, the comparison is skipped.
        /// </summary>
        public virtual void SaveData()
        {
            // 1. Load the existing record from the database. Since we save the record and not the table,
            // this would prevent accidental updating of unrelated fields in a row.
            this.LoadData();

            // The checksum values do not match, so notify the user that they must  try to save again after recently loaded updates.
            if (this.DataSource.GetCheckSumValue() != null && this.CheckSum != null && this.CheckSum != DataSource.GetCheckSumValue().Value)
            {
                throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "buglog"));
            }
            // 2. Validate the data.  Override in UsersRecordControl to add custom validation.
            this.Validate();

            // 3. Set the values in the record with data from UI controls.  Override in UsersRecordControl to set additional fields.
            this.GetUIData();

            // 4. Save in the database.
            // We should not save the record if the data did not change. This
            // will save a database hit and avoid triggering any database triggers.
            if (DataSource.IsAnyValueChanged)
            {
                // Save record to database but do not commit.
                // Auto generated ids are available after saving for use by child (dependent) records.
                this.DataSource.Save();
            }
                        
            // Clearing CheckSum and setting ResetData makes PreRender reload and rebind. DataBind
            // then captures a fresh checksum, because it only fills an empty one.
            this.DataChanged = true;
            this.ResetData = true;
            this.CheckSum = "";
        }

        /// <summary>
        /// Empty here, so nothing is copied from the UI unless an override does it. In that case
        /// SaveData writes only when IsAnyValueChanged is true.
        /// </summary>
        public virtual void GetUIData()
        {
        }

        public virtual WhereClause CreateWhereClause()
        {
        // Clears any filter left on UsersTable.Instance, so only this clause applies.
        UsersTable.Instance.InnerFilter = null;
        WhereClause wc = new WhereClause();
  
        // Retrieve the record id from the URL parameter.
        string recId = ((System.Web.UI.Page)Page).Request.QueryString["Users"];
            
        // The "Users" query-string parameter is required. Without it the control cannot locate a
        // record.
        if (recId == null || recId.Length == 0)
        {
          // Get the error message from the application resource file.
          throw new Exception(Page.GetResourceValue("Err:UrlParamMissing", "buglog").Replace("{URL}", "Users"));
        }
        
        // Save the record id in the session for master-slave binding.
        HttpContext.Current.Session["SelectedID"] = recId;
            
        // The id may arrive as an XML key or as a raw UserId0 value. Both forms filter on UserId0.
        if (BaseClasses.Data.KeyValue.IsXmlKey(recId))
        {
          KeyValue pk = KeyValue.XmlToKey(recId);
          
          wc.iAND(UsersTable.UserId0, BaseFilter.ComparisonOperator.EqualsTo, pk.GetColumnValue(UsersTable.UserId0).ToString());
        }
        else
        {
          
            wc.iAND(UsersTable.UserId0, BaseFilter.ComparisonOperator.EqualsTo, recId);
          
          
          
        }

            return wc;
        }
          
        /// <summary>
        /// Returns an empty clause, so no search condition is added.
        /// </summary>
        public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
        {
        UsersTable.Instance.InnerFilter = null;
        WhereClause wc = new WhereClause();
  
        string searchString = (string)HttpContext.Current.Session["AppRelatvieVirtualPath"];

            return wc;
        }
          
        /// <summary>
        /// Formats one suggestion for type-ahead and adds it to resultList. It returns true only if
        /// a new entry was added. An item that is already in the list is not added again, and the
        /// method returns false for it. The mode strings are compared lower-cased, so their casing
        /// in settings does not matter.
        /// </summary>
        public virtual Boolean FormatSuggestions(string prefixText,string resultItem, int columnLength, String AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch,string AutoTypeAheadWordSeparators, ArrayList resultList)
        {
            
        
        // Case-insensitive position of the prefix in the item, or -1 when the prefix is absent.
        // Every later branch adjusts this index.
        int foundAt = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
        String resultString = null;
        Boolean isMatched = false;
        Boolean isItemAdded = false;
        

        //To search using Words
        if ((StringUtils.InvariantLCase(autoTypeAheadSearch)).Equals("wordsstartingwithsearchstring"))
        {
            // In word mode, a prefix that is not at position 0 must follow a word separator.
            // AutoTypeAheadWordSeparators is used as a regex fragment in front of the prefix text.
            if ((foundAt != 0))
            {
                
                    //To pick only  words that start with the search text
                    Regex wordSearchRegEx = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);

                    if (wordSearchRegEx.IsMatch(resultItem))
                    {
                        // The index is where the separator match begins, not where the prefix
                        // begins.
                        foundAt = wordSearchRegEx.Match(resultItem).Index;
                        isMatched = true;
                    }

                    //For some languages such as Japanese the words are not separated by empty spaces
                    if (foundAt >= 0 && resultItem[foundAt].ToString() != " ")
                    {
                        // Where words are not separated by spaces, \S* widens the match back to
                        // the start of the run of non-space characters.
                        Regex wordSearchRegEx2 = new Regex(@"\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                        if (wordSearchRegEx2.IsMatch(resultItem))
                        {
                            foundAt = wordSearchRegEx2.Match(resultItem).Index;
                            isMatched = true;
                        }
                    }

            }
        }

        //To search using Words starting with search text
        //OR
        //to search anywhere in the string
        if (foundAt == 0 || isMatched || (StringUtils.InvariantLCase(autoTypeAheadSearch)).Equals("anywhereinstring")  )
        {
   
                //To display Whole words that starting with search text
                if ((StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText)).Equals("atbeginningofmatchedstring"))
                {

                    //To check match at first index
                               
                    Regex firstWordMatch = new Regex(@"\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);

                    // In anywhere mode the start moves back to the beginning of the word that
                    // holds the first match.
                    if ((StringUtils.InvariantLCase(autoTypeAheadSearch)).Equals("anywhereinstring"))
                    {
                        if (firstWordMatch.IsMatch(resultItem))
                        {
                            foundAt = firstWordMatch.Match(resultItem).Index;
                            isMatched = true;
                        }
                    }

                    // Every output in this mode fits columnLength. For example, with a
                    // 50-character item, columnLength 20 and foundAt 10, the result is "..." + 14
                    // characters + "...", which is 20. With foundAt 0, the result is 17 characters
                    // + "...".
                    if ((resultItem.Length - (foundAt)) <= columnLength)//string length between search text and end of the string is not more than string length
                    {
                        if (foundAt == 0)//The entire string is less than the string length, So display the whole string
                        {
                            resultString = resultItem;
                        }
                        else//look for space
                        {
                            // The tail from the match onward already fits, so only a leading
                            // ellipsis is added.
                            resultString = "..." + resultItem.Substring(foundAt, (resultItem.Length - (foundAt)));
                        }
                    }
                    else//string length between search text and end of the string is more than string portion length
                    {
                        if (foundAt == 0)//First index is 0
                        {
                            resultString = resultItem.Substring(foundAt, (columnLength - 3)) + "...";
                        }
                        else
                        {
                            resultString = "..." + resultItem.Substring(foundAt, (columnLength - 6)) + "...";
                        }
                    }
                }
                else if ((StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText)).Equals("inmiddleofmatchedstring"))
                {
                    // Shows a window of columnLength characters around the match. For example,
                    // with columnLength 20, half is 10.
                    int halfColumnLength = (columnLength / 2);//Display from half length before and after the found text
                    if (resultItem.Length <= columnLength)
                    {
                        resultString = resultItem;
                    }
                    else if ((foundAt + prefixText.Length) == columnLength)
                    {
                        resultString = resultItem.Substring(0, columnLength) + "...";
                    }
                    else if (resultItem.Length - foundAt < (columnLength - halfColumnLength))
                    {
                        // The match lies within the last half-window, so the last columnLength
                        // characters are shown. For example, with length 50 and foundAt 45, this
                        // shows characters 30 to 49.
                        resultString = "..." + resultItem.Substring((resultItem.Length - (columnLength)), columnLength);
                    }
                    else if (foundAt <= halfColumnLength)
                    {
                        // The match lies within the first half-window, so the first columnLength
                        // characters are shown.
                        resultString = resultItem.Substring(0, columnLength) + "...";;
                    }
                    else
                    {
                        // Otherwise the window starts half a column before the match. For example,
                        // with foundAt 25 it shows "..." + characters 15 to 34 + "...".
                        resultString = "..." + resultItem.Substring((foundAt - halfColumnLength), columnLength) + "...";;
                    }

                }
                else if ((StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText)).Equals("atendofmatchedstring"))
                {


                    //To check for first space occurrence from the found string
                    Regex spaceRegEx = new Regex(@"\s", RegexOptions.IgnoreCase);
                    // The search starts one past the match, so foundAt moves to the first
                    // whitespace after it, which is the end of the matched word. When there is
                    // none, it moves to the end of the item.
                    if (spaceRegEx.IsMatch(resultItem, (foundAt + 1)))
                    {
                        foundAt = spaceRegEx.Match(resultItem, (foundAt + 1)).Index;
                    }
                    else
                    {
                        foundAt = resultItem.Length;
                    }

                    if (foundAt > resultItem.Length)
                    {
                        foundAt = resultItem.Length;
                    }

                    // The text up to the end of the matched word is shown from the start while it
                    // fits in columnLength. Otherwise the tail ending there is shown. For example,
                    // with columnLength 20 and the word ending at 30, this is "..." + characters
                    // 16 to 29 + "...".
                    if (foundAt <= columnLength)
                    {
                        if (foundAt == resultItem.Length)
                        {
                            resultString = resultItem.Substring(0, foundAt);
                        }
                        else
                        {
                            resultString = resultItem.Substring(0, foundAt) + "...";
                        }
                    }
                    else if (foundAt == resultItem.Length)
                    {
                        resultString = "..." + resultItem.Substring((foundAt - (columnLength - 3)), (columnLength - 3));
                    }
                    else
                    {
                        resultString = "..." + resultItem.Substring((foundAt - (columnLength - 6)), (columnLength - 6)) + "...";
                    }
                }

             
                // Position of the prefix in the shortened text. Both line-break searches begin
                // there.
                int foundText = resultString.IndexOf(prefixText, System.StringComparison.InvariantCultureIgnoreCase);
                if (foundText < 0) foundText = 0;
                //To check for line break occurrence after match found
                Regex lineFeedCarriageRetursRegEx = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase);
                int lineFeedCarriageRetursAt=-1;
                if (lineFeedCarriageRetursRegEx.IsMatch(resultString, foundText))
                {
                    lineFeedCarriageRetursAt = lineFeedCarriageRetursRegEx.Match(resultString, foundText).Index;
                }
                // The suggestion is cut at the first line break after the match, and a trailing
                // ellipsis is kept if the text had one.
                if (lineFeedCarriageRetursAt > -1)
                {
                    if (resultString.EndsWith("..."))
                    {
                        resultString = resultString.Substring(0, lineFeedCarriageRetursAt) + "...";
                    }
                    else
                    {
                        resultString = resultString.Substring(0, lineFeedCarriageRetursAt);
                    }
                }

                //To check for line break occurrence before match found
                Regex lineFeedCarriageRetursReverseRegEx = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
                // RightToLeft searches backward from the match, so this finds the last line break
                // before it.
                int lineFeedCarriageRetursReverseAt=-1;
                if (lineFeedCarriageRetursReverseRegEx.IsMatch(resultString, foundText))
                {
                    lineFeedCarriageRetursReverseAt = lineFeedCarriageRetursReverseRegEx.Match(resultString, foundText).Index;
                }
                if (lineFeedCarriageRetursReverseAt > -1)
                {
                    if (resultString.StartsWith("..."))
                    {
                        // Text up to and including that line break is dropped, and a leading
                        // ellipsis is kept.
                        resultString = "..." + resultString.Substring(lineFeedCarriageRetursReverseAt + lineFeedCarriageRetursReverseRegEx.Match(resultString, foundText).Length);
                    }
                    else
                    {
                        resultString = resultString.Substring(lineFeedCarriageRetursReverseAt + lineFeedCarriageRetursReverseRegEx.Match(resultString, foundText).Length);
                    }
                }


            //Add the result to the array list

                if (resultString != null && !resultList.Contains(resultString))
                {
                    resultList.Add(resultString);
                    isItemAdded = true;
                }

           
        }
        //return whether the result item was added to the result list or not
        return isItemAdded;
        
        }
    
        public virtual void Validate()
        {
        }
        
        /// <summary>
        /// A new record has no key, so there is nothing to delete. RecordUniqueId must hold an XML
        /// key.
        /// </summary>
        public virtual void Delete()
        {
            if (this.IsNewRecord)
                return;

            KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
            UsersTable.DeleteRecord(pk);
        }

        /// <summary>
        /// Loading and binding run inside one transaction that is always ended. Errors reach the
        /// user as a script alert instead of propagating.
        /// </summary>
        private void Control_PreRender(object sender, EventArgs e)
        {
            try
            {
                // Bind the data to the UI. We need to bind explicitely since we
                // don't use ASP.Net databound controls. The databind will retrieve the
                // data from the database 
                DbUtils.StartTransaction();

                // Nothing is reloaded while ErrorOnPage is set. Otherwise a reload happens only on
                // refresh or after a change or reset.
                if (!this.Page.ErrorOnPage)
                {
                    // Databind only if you have to.

                    if (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)
                    {
                        this.LoadData();
                        this.DataBind();
                    }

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

        /// <summary>
        /// IsNewRecord and CheckSum are stored as strings. An empty entry leaves the current value,
        /// so an empty CheckSum is not restored.
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            string isNewRecord = (string)this.ViewState["IsNewRecord"];
            if (isNewRecord != null && isNewRecord.Length > 0)
            {
                // Throws if the stored text is not "True" or "False".
                this.IsNewRecord = Boolean.Parse(isNewRecord);
            }
            string checkSum = (string)ViewState["CheckSum"];
            if (checkSum != null && checkSum.Length > 0)
            {
                this.CheckSum = checkSum;
            }
        }

        protected override object SaveViewState()
        {
            this.ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
            this.ViewState["CheckSum"] = this.CheckSum;
            return base.SaveViewState();
        }

        public virtual bool IsNewRecord
        {
            get
            {
                return (this._IsNewRecord);
            }
            set
            {
                this._IsNewRecord = value;
            }
        }
        private bool _IsNewRecord = true;

        public virtual bool DataChanged
        {
            get
            {
                return (this._DataChanged);
            }
            set
            {
                this._DataChanged = value;
            }
        }
        private bool _DataChanged = false;

        public virtual bool ResetData
        {
            get
            {
                return (this._ResetData);
            }
            set
            {
                this._ResetData = value;
            }
        }
        private bool _ResetData = false;

        /// <summary>
        /// Kept in view state, so the record key survives postbacks without the URL.
        /// </summary>
        public String RecordUniqueId
        {
            get
            {
                return ((string)this.ViewState["BaseUsersRecordControl_Rec"]);
            }
            set
            {
                this.ViewState["BaseUsersRecordControl_Rec"] = value;
            }
        }

        public UsersRecord DataSource
        {
            get
            {
                return (this._DataSource);
            }
            set
            {
                this._DataSource = value;
            }
        }
    
        private UsersRecord _DataSource = null;
    
        public virtual string CheckSum
        {
            get
            {
                return (this._checkSum);
            }
            set
            {
                this._checkSum = value;
            }
        }
        private string _checkSum;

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
        private int _TotalPages = 0;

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
        private int _PageIndex = 0;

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
        private bool _DisplayLastPage = false;
        
        // Get the Literal control
        public System.Web.UI.WebControls.Literal DataRegistration
        {
            get
            {
                // Each access searches the control tree by ID again.
                return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "DataRegistration")));
            }
        }
        
        // Get the Literal control
        public System.Web.UI.WebControls.Literal DataRegistrationLabel
        {
            get
            {
                return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "DataRegistrationLabel")));
            }
        }
        
        // Get the Literal control
        public System.Web.UI.WebControls.Literal FirstName
        {
            get
            {
                return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "FirstName")));
            }
        }
        
        // Get the Literal control
        public System.Web.UI.WebControls.Literal FirstNameLabel
        {
            get
            {
                return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "FirstNameLabel")));
            }
        }
        
        // Get the Literal control
        public System.Web.UI.WebControls.Literal LastName
        {
            get
            {
                return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "LastName")));
            }
        }
        
        // Get the Literal control
        public System.Web.UI.WebControls.Literal LastNameLabel
        {
            get
            {
                return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "LastNameLabel")));
            }
        }
        
        // Get the Literal control
        public System.Web.UI.WebControls.Literal Password
        {
            get
            {
                return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Password")));
            }
        }
        
        // Get the Literal control
        public System.Web.UI.WebControls.Literal PasswordLabel
        {
            get
            {
                return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "PasswordLabel")));
            }
        }
        
        // Get the Literal control
        public System.Web.UI.WebControls.Literal Role
        {
            get
            {
                return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Role")));
            }
        }
        
        // Get the Literal control
        public System.Web.UI.WebControls.Literal RoleLabel
        {
            get
            {
                return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RoleLabel")));
            }
        }
        
        // Get the Literal control
        public System.Web.UI.WebControls.Literal TesterEMail
        {
            get
            {
                return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "TesterEMail")));
            }
        }
        
        // Get the Literal control
        public System.Web.UI.WebControls.Literal TesterEMailLabel
        {
            get
            {
                return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "TesterEMailLabel")));
            }
        }
        
        // Get the Literal control
        public System.Web.UI.WebControls.Literal UserName1
        {
            get
            {
                return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "UserName1")));
            }
        }
        
        // Get the Literal control
        public System.Web.UI.WebControls.Literal UserNameLabel
        {
            get
            {
                return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "UserNameLabel")));
            }
        }
        
        // Get the ImageButton control
        public System.Web.UI.WebControls.ImageButton UsersDialogEditButton
        {
            get
            {
                return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "UsersDialogEditButton")));
            }
        }

        #region "Helper Properties"
        
        public Literal UsersTitle
        {
            get
            {
                return (Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "UsersTitle");
            }
        }
        
        #endregion
        /// <summary>
        /// {PK} in the URL is filled from the current record by ModifyRedirectUrl. If that fails,
        /// the transaction is rolled back, an alert is shown and no redirect happens.
        /// </summary>
        public virtual void UsersDialogEditButton_Click(object sender, ImageClickEventArgs args)
        {
            // The button is in a banner or nav bar

            string url = "../Users/EditUsersPage.aspx?Users={PK}";
            string confirmMessage = null;
            Boolean success = true;
            
              
            
            try
            {
              DbUtils.StartTransaction();
              
               
                url = this.ModifyRedirectUrl(url, "",false);
                url = Page.ModifyRedirectUrl(url, "",false);
              
                 
              
              
              this.Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                this.Page.RollBackTransaction(sender);
                success = false;
                this.Page.ErrorOnPage = true;
                
                    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                    return;
                
            }
            finally
            {
                DbUtils.EndTransaction();
            }

          
            if (success)
            {
                this.Page.ShouldSaveControlsToSession = true; 
                      
               
                // The redirect runs after the finally block, so the transaction is already ended.
                this.Page.Response.Redirect(url);
                
            }
          if (confirmMessage != null && !success)
          {
            this.Page.ShouldSaveControlsToSession = true; 
                      
            this.Page.CloseWindow(true);
          }
        }
        /// <summary>
        /// Errors from GetRecord are swallowed. A missing record only raises an error when the URL
        /// still contains "{" placeholders.
        /// </summary>
        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
                UsersRecord rec = null;
                try
                {
                  rec = this.GetRecord();
                }catch{}

                if (rec == null && url.IndexOf("{") >= 0)
                {
                    // Localization.
                    throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "buglog"));
                }
                
                return ModifyRedirectUrl(url, arg, rec,bEncrypt);
            
        }

        /// <summary>
        /// Prefers the bound DataSource, then falls back to the stored key, and otherwise throws.
        /// </summary>
        public UsersRecord GetRecord()
        {
            
            if (this.DataSource != null)
            {
                return this.DataSource;
            }
            
            if (this.RecordUniqueId != null)
            {
                return UsersTable.GetRecord(this.RecordUniqueId, true);
            }

            // Localization.
            throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "buglog"));
        }


        /// <summary>
        /// Hides the base Page with a direct cast. Hosting the control on a page that is not a
        /// BaseApplicationPage raises InvalidCastException.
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
