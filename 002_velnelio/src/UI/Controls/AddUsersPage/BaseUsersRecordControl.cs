/*
 * Backs an add/edit form for one UsersRecord. LoadData chooses the record from RecordUniqueId,
 * then from the "Users" query-string id, and otherwise starts a blank record. DataBind copies that
 * record into child controls found by id. SaveData reloads the record, checks it against the
 * checksum captured at first bind, validates, copies control values back through GetUIData and
 * saves. PreRender then reloads and rebinds inside a database transaction. IsNewRecord and
 * CheckSum travel across postbacks in view state, and FormatSuggestions builds the truncated
 * display strings for type-ahead lists.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.Web;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Security.Cryptography;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Web.UI.WebControls;
using BaseClasses.Utils;
using Utils = BaseClasses.Utils;
using velnelio.Business;

// This class is where you can override or add Record Control
// properties and methods common to UsersRecordControl.

#pragma warning disable 1591

namespace velnelio.UI.Controls.AddUsersPage
{
/// <summary>
/// Holds a single UsersRecord in DataSource. Child controls are looked up by id on every access, so
/// nothing about them is cached between calls.
/// </summary>
public class BaseUsersRecordControl : BaseApplicationRecordControl
{


        /// <summary>
        /// Control_PreRender is private, so a subclass cannot replace the reload step. It can only
        /// change what happens there by overriding LoadData and DataBind, which that handler calls.
        /// </summary>
        public BaseUsersRecordControl()
        {

            this.Init += new System.EventHandler(this.Control_Init);
            this.Load += new System.EventHandler(this.Control_Load);
            this.PreRender += new System.EventHandler(this.Control_PreRender);

        }

        /// <summary>
        /// Role is resolved by id at this point, so the dropdown must already exist in the markup
        /// during Init. Otherwise adding the handler dereferences null and throws.
        /// </summary>
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {

            // To customize, override this method in UsersRecordControl.
            
            // Register enhancement handlers to synchronize suggest, edit
            // and date related controls.
            this.Role.SelectedIndexChanged += new System.EventHandler(this.Role_SelectedIndexChanged);

        }

        protected virtual void Control_Load(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// The key sources are tried in a fixed order: RecordUniqueId from view state first, then
        /// the query-string where clause, then a blank record. A form that has already saved or
        /// bound an existing record therefore keeps using that key even if the URL changes.
        /// </summary>
        public virtual void LoadData()
        {
          
            if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
            {
                // RecordUniqueId holds the XML key string that DataBind stored from
                // GetID().ToXmlString().
                this.DataSource = UsersTable.GetRecord(this.RecordUniqueId, true);
                return;
            }

            WhereClause wc = CreateWhereClause();
            // A null clause (no "Users" parameter in the URL) or a clause with RunQuery false
            // gives a fresh UsersRecord, so the form acts as an add form.
            if (wc == null || ! wc.RunQuery) 
            {
                this.DataSource = new UsersRecord();
                return;
            }
            // Only the first returned record is used. An empty result throws with a localized
            // message, which PreRender catches and shows as an alert.
            UsersRecord[] recList = UsersTable.GetRecords(wc, null, 0, 2);
            if (recList.Length == 0) {
                throw new Exception(Page.GetResourceValue("Err:NoRecRetrieved", "velnelio"));
            }
            
            this.DataSource = (UsersRecord)(recList[0].Copy(false));
        }

        /// <summary>
        /// Binding stops after base.DataBind when there is no data source. Otherwise it fills every
        /// field control and updates IsNewRecord and RecordUniqueId from the record.
        /// </summary>
        public override void DataBind()
        {
            base.DataBind();

            if (this.DataSource == null)
            {
                return;
            }
            // The checksum is captured only when none is held yet. Example: the first GET stores
            // the checksum X. On postback, LoadViewState restores X and later binds leave it
            // alone, so SaveData still compares against X. After a save clears it to "", the next
            // bind takes the new value.
            if (this.DataSource.GetCheckSumValue() != null)
            {
                if (this.CheckSum == null || this.CheckSum.Trim().Length == 0)
                {
                    this.CheckSum = this.DataSource.GetCheckSumValue().Value;
                }
            }

            // Populate the UI controls.
            if (this.DataSource.EmailAddressSpecified)
            {
                  // Each text field shows the record's formatted value when that column is
                  // specified. Otherwise it shows the column default, which is what a new blank
                  // record displays.
                  string tempStr = DataSource.Format(UsersTable.EmailAddress);
                  this.EmailAddress.Text = tempStr;
            }
            else
            {
                  this.EmailAddress.Text = UsersTable.EmailAddress.Format(UsersTable.EmailAddress.DefaultValue);
            }
            if (this.DataSource.FirstNameSpecified)
            {
                  string tempStr = DataSource.Format(UsersTable.FirstName);
                  this.FirstName.Text = tempStr;
            }
            else
            {
                  this.FirstName.Text = UsersTable.FirstName.Format(UsersTable.FirstName.DefaultValue);
            }
            if (this.DataSource.LastNameSpecified)
            {
                  string tempStr = DataSource.Format(UsersTable.LastName);
                  this.LastName.Text = tempStr;
            }
            else
            {
                  this.LastName.Text = UsersTable.LastName.Format(UsersTable.LastName.DefaultValue);
            }
            if (this.DataSource.PasswordSpecified)
            {
                  // A TextBox in Password mode does not render its Text back to the browser. A
                  // blank submission then comes back, and GetUIData treats that as "keep the
                  // stored password".
                  string tempStr = DataSource.Format(UsersTable.Password);
                  this.Password.Text = tempStr;
            }
            else
            {
                  this.Password.Text = UsersTable.Password.Format(UsersTable.Password.DefaultValue);
            }
            
            // The current culture's short date pattern is passed to the client scripts with single
            // quotes stripped, so it cannot end the JavaScript string literal, and lowercased. For
            // example, "M/d/yyyy" becomes "m/d/yyyy".
            this.RegistrationDate.Attributes.Add("onfocus","toggleEnableDisableDateFormatter(this, '" + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("'", "").ToLower() + "');");
            this.RegistrationDate.Attributes.Add("onblur","presubmitDateValidation(this, '" + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("'", "").ToLower() + "');"); 
            // The box is always filled with today's date, whatever the record holds. GetUIData
            // parses this text back into RegistrationDate on save.
            this.RegistrationDate.Text = UsersTable.RegistrationDate.Format(System.DateTime.Now.ToShortDateString());
                  

            // Role is a select / dropdown list control
            if (this.DataSource.RoleSpecified)
            {
                  // The record's own role is preselected. An unsaved record gets the column
                  // default, and a saved record with no role gets no preselection. At most 100
                  // values are loaded from the table.
                  PopulateRoleDropDownList(this.DataSource.Role, 100);
            }
            else
            {
               if (!this.DataSource.IsCreated)
               {
                    PopulateRoleDropDownList(UsersTable.Role.DefaultValue, 100);  
               }
               else
               {
                    PopulateRoleDropDownList(null, 100);
               }
            }
            if (this.DataSource.UserName0Specified)
            {
                  string tempStr = DataSource.Format(UsersTable.UserName0);
                  // The UserName0 column is shown in the control whose id is UserName1, and
                  // GetUIData reads it back the same way.
                  this.UserName1.Text = tempStr;
            }
            else
            {
                  this.UserName1.Text = UsersTable.UserName0.Format(UsersTable.UserName0.DefaultValue);
            }

            // Only a record that came from the database clears IsNewRecord. Its XML key is then
            // stored, so later LoadData and Delete calls work against that record.
            this.IsNewRecord = true;
            if (this.DataSource.IsCreated)
            {
                this.IsNewRecord = false;
                this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
            }
        }

        /// <summary>
        /// The steps must run in this order: reload, concurrency check, Validate, GetUIData, Save.
        /// Example: user A binds with checksum X and user B then saves, so the record's checksum
        /// becomes Y. A's save reloads Y, sees that it differs from X, and throws before any of A's
        /// values are copied.
        /// </summary>
        public virtual void SaveData()
        {
            // 1. Load the existing record from the database. Since we save the entire record back to the database,
            // we want to make sure to get any updates made by other users.
            this.LoadData();

            // Check for Concurrency
            if (this.DataSource.GetCheckSumValue() != null &&
                    this.CheckSum != null && this.CheckSum != this.DataSource.GetCheckSumValue().Value)
            {
                // The check is skipped when either checksum is null. A cleared CheckSum of "" is
                // not null, though, so it still takes part in the comparison.
                throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "velnelio"));
            }

            // 2. Validate the data.  Override in UsersRecordControl to add custom validation.
            this.Validate();

            // 3. Set the values in the record with data from UI controls.
            this.GetUIData();
            
            // 5. Save to the database.
            if (this.DataSource.IsAnyValueChanged)
            {
                // Save is called only when parsing changed at least one value. The flags below are
                // set regardless, so PreRender still reloads and rebinds.
                this.DataSource.Save();
            }
            // DataChanged and ResetData make Control_PreRender reload and rebind. Clearing
            // CheckSum lets that bind capture the saved record's new checksum.
            this.DataChanged = true;
            this.ResetData = true;
            this.CheckSum = "";   

        }

        /// <summary>
        /// Copies each control's text into DataSource through Parse, column by column. Any parse
        /// exception propagates to the caller.
        /// </summary>
        public virtual void GetUIData()
        {
            bool isEmptyRecord = false;
            
            // If DataSource is empty, start with a fresh DataSource for 
            // better handling of null column values and set IsEmptyRecord
            // to true.
            
            foreach (BaseColumn column in UsersRecord.TableUtils.TableDefinition.Columns)
            {
                if (column.ColumnType == BaseColumn.ColumnTypes.Identity)
                {
                    isEmptyRecord = true;
                }
            }
            
            if (isEmptyRecord)
            {
                 this.DataSource = new UsersRecord();
            }

            this.DataSource.Parse(this.EmailAddress.Text, UsersTable.EmailAddress);
            this.DataSource.Parse(this.FirstName.Text, UsersTable.FirstName);
            this.DataSource.Parse(this.LastName.Text, UsersTable.LastName);

            // The password is parsed only when the box is not in Password mode or holds non-blank
            // input, and the trimmed input differs from the formatted stored value. Example: a
            // Password-mode box left blank keeps the stored password unchanged.
            if (this.Password.TextMode != TextBoxMode.Password || this.Password.Text.Trim() != "")
            {
                 string oldValue = DataSource.Format(UsersTable.Password);
                 string newValue = this.Password.Text.Trim();
                 // Only update the Password with new value if the input has changed.
                 if (newValue != oldValue)
                 {
                      this.DataSource.Parse(this.Password.Text, UsersTable.Password);
                 }
            }

            this.DataSource.Parse(this.RegistrationDate.Text, UsersTable.RegistrationDate);
            // Role is a select / dropdown list control
            this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.Role), UsersTable.Role);

            this.DataSource.Parse(this.UserName1.Text, UsersTable.UserName0);
        }

        /// <summary>
        /// The filter is cleared on the shared UsersTable.Instance before building the clause, so
        /// an earlier filter does not narrow this lookup. A missing "Users" parameter returns null,
        /// which LoadData treats as a new record.
        /// </summary>
        public virtual WhereClause CreateWhereClause()
        {
            UsersTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();
            // Retrieve the record id from the URL parameter.
            string recId = Page.Request.QueryString["Users"];

            if (recId == null || recId.Length == 0)
            {
                return null;
            }
            
            
            
            // The raw id is also stored in the session under "SelectedID" before it is parsed.
            HttpContext.Current.Session["SelectedID"] = recId;
            // The parameter may be an XML key or a plain id, and both end up as a UserId0 equality
            // filter. Example: an XML key has its UserId0 column value extracted, while a plain
            // "42" is compared directly.
            if (KeyValue.IsXmlKey(recId))
            {
                KeyValue pkValue = KeyValue.XmlToKey(recId);
                
                wc.iAND(UsersTable.UserId0, BaseFilter.ComparisonOperator.EqualsTo, pkValue.GetColumnValue(UsersTable.UserId0).ToString());
                
            }
            else
            {
                
                wc.iAND(UsersTable.UserId0, BaseFilter.ComparisonOperator.EqualsTo, recId);
                
            }
            return wc;

        }

        /// This method performs a text search. This method is called from the BaseApplicationDataView's Button_Click
        /// and HyperlinkedText_Click methods.
        ///
        /// This implementation looks at this particular Record's database columns for searching,
        /// but you can customize the search by providing other where clauses.
        ///
        public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
        {
            // The search overload returns an empty where clause, so a text search adds no
            // conditions for this record.
            UsersTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();
            string appRelativeVirtualPath = (string)HttpContext.Current.Session["AppRelatvieVirtualPath"];
            return wc; 
        }

        /// <summary>
        /// Builds one display string for a type-ahead item and adds it to resultList. It returns
        /// true only when a new string was added. foundIndex starts as the case-insensitive
        /// position of prefixText, or -1 when prefixText is absent.
        /// </summary>
        public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
        {
            int foundIndex = (StringUtils.InvariantLCase(resultItem)).IndexOf(StringUtils.InvariantLCase(prefixText));
            string addTerm = null;
            bool newRec = false;
            bool rValue = false;
            if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && foundIndex != 0) 
            {
                // AutoTypeAheadWordSeparators is inserted as raw regex text ahead of the escaped
                // prefix. A match moves foundIndex to the start of that match, which is the
                // separator itself.
                Regex expr = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                if (expr.IsMatch(resultItem))
                {
                    foundIndex = expr.Match(resultItem).Index;
                    newRec = true;
                }

                // When the character at the match is not a space, the search is repeated with a
                // leading \S*. This moves foundIndex back to the start of the non-space run before
                // the prefix.
                if (foundIndex >= 0 && resultItem[foundIndex].ToString() != " ")
                {
                    expr = new Regex("\\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                    if (expr.IsMatch(resultItem))
                    {
                        foundIndex = expr.Match(resultItem).Index;
                        newRec = true;
                    }
                }
            }

            // Items are processed only if the prefix starts the item, a word match was found, or
            // the mode is anywhereinstring. Any other item returns false and adds nothing.
            if (foundIndex == 0 || newRec  || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
            {
                if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
                {
                    // In anywhereinstring mode, foundIndex moves back to the start of the word
                    // that contains the prefix.
                    Regex expr = new Regex("\\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                    if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring")) 
                    {
                        if (expr.IsMatch(resultItem))
                        {
                            foundIndex = expr.Match(resultItem).Index;
                            newRec = true;
                        }

                    }
                    // Example: item "Administrator account" (21 characters), prefix "adm",
                    // columnLength 10. Here foundIndex is 0 and 21 exceeds 10, so the result is
                    // the first 7 characters plus "...", giving "Adminis...". That is exactly 10
                    // characters.
                    if ((resultItem.Length - foundIndex ) <= columnLength)
                    {
                        if (foundIndex == 0) 
                        {
                            addTerm  = resultItem;
                        }
                        else 
                        {
                            addTerm  = "..." + resultItem.Substring(foundIndex , resultItem.Length - foundIndex);
                        }
                    }
                    else if (foundIndex == 0) 
                    {
                        addTerm  = resultItem.Substring(foundIndex , columnLength - 3) + "...";
                    }
                    else 
                    {
                        addTerm = "..." + resultItem.Substring(foundIndex , columnLength - 6) + "...";
                    }
                }
                else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
                {
                    // Example: item "The quick brown fox jumps" (25 characters), prefix "fox" at
                    // 16, columnLength 10, centre 5. No earlier case applies, so the result is
                    // "..." plus the 10 characters from index 11, giving "...rown fox j...".
                    int centerOfColumn = columnLength / 2;
                    if (resultItem.Length <= columnLength)
                    {
                        addTerm = resultItem; 
                    }
                    else if (foundIndex + prefixText.Length == columnLength) 
                    {
                        addTerm = resultItem.Substring(0, columnLength) + "...";        
                    }
                    else if (resultItem.Length - foundIndex < (columnLength - centerOfColumn))
                    {
                        addTerm = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);        
                    }
                    else if (foundIndex <= centerOfColumn)
                    {
                        addTerm = resultItem.Substring(0, columnLength) + "...";
                    }
                    else 
                    {
                        addTerm = "..." + resultItem.Substring(foundIndex - centerOfColumn, columnLength) + "...";
                    }
                }
                else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
                {
                    // The cut point moves to the first whitespace after the match start, or to the
                    // item's end. The shown text therefore ends with the whole matched word.
                    Regex expr = new Regex("\\s", RegexOptions.IgnoreCase);
                    if (expr.IsMatch(resultItem, foundIndex + 1))
                    {
                        foundIndex = expr.Match(resultItem, foundIndex + 1).Index;
                    }
                    else 
                    {
                        foundIndex = resultItem.Length;
                    }

                    if (foundIndex > resultItem.Length) 
                    {
                        foundIndex = resultItem.Length;
                    }
                    // A cut point inside columnLength shows the item's head, with "..." added when
                    // text follows. A cut point beyond it shows only the columnLength-3 or
                    // columnLength-6 characters ending at the cut point, with "..." marking each
                    // side that is dropped.
                    if (foundIndex <= columnLength) 
                    {
                        if (foundIndex == resultItem.Length) 
                        {
                            addTerm  = resultItem.Substring(0, foundIndex);
                        }
                        else 
                        {
                            addTerm  = resultItem.Substring(0, foundIndex) + "...";
                        }
                    }
                    else if (foundIndex == resultItem.Length )
                    {
                        addTerm  = "..." + resultItem.Substring(foundIndex - (columnLength - 3), columnLength - 3);
                    }
                    else
                    {
                        addTerm  = "..." + resultItem.Substring(foundIndex - (columnLength - 6), columnLength - 6) + "...";
                    }
                }
                // The text is then limited to the line that holds the prefix. A missing prefix
                // gives a search start of 0.
                int searchStringIndex = addTerm.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
                if (searchStringIndex < 0) searchStringIndex = 0;
                Regex carriageReturnExpr = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase);
                int fList = -1;
                // The first line break at or after the prefix cuts off the rest, and a trailing
                // "..." is kept if the text had one. Example: "Line one\nadmin\nmore" with prefix
                // "admin" becomes "Line one\nadmin".
                if (carriageReturnExpr.IsMatch(addTerm, searchStringIndex)) 
                {
                    fList = carriageReturnExpr.Match(addTerm, searchStringIndex).Index;
                }
                if  (fList > -1) 
                {
                    if (addTerm.EndsWith("..."))
                    {
                        addTerm = addTerm.Substring(0, fList) + "...";
                    }
                    else 
                    {
                        addTerm = addTerm.Substring(0, fList);
                    }            
                } 
                // The RightToLeft search looks for the nearest line break before the prefix and
                // drops everything up to and including it. Continuing the example, "Line
                // one\nadmin" becomes "admin", and a leading "..." is kept if the text had one.
                Regex carriageReturnExpr2 = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
                int lList = -1;
                if (carriageReturnExpr2.IsMatch(addTerm, searchStringIndex)) 
                {
                    lList = carriageReturnExpr2.Match(addTerm, searchStringIndex).Index;
                }
                if (lList > -1) 
                {
                    if (addTerm.StartsWith("...")) 
                    {
                        addTerm = "..." + addTerm.Substring(lList + carriageReturnExpr2.Match(addTerm, searchStringIndex).Length);
                    } 
                    else 
                    {
                        addTerm = addTerm.Substring(lList + carriageReturnExpr2.Match(addTerm, searchStringIndex).Length);
                    }
                }
                // A display string already in resultList is not added twice, so a duplicate item
                // returns false.
                if (addTerm != null && !resultList.Contains(addTerm)) 
                {
                    resultList.Add(addTerm);      
                    rValue = true;    
                }
                
            }
            return rValue;
        }

        /// <summary>
        /// SaveData calls this after the concurrency check and before GetUIData. An exception
        /// thrown here stops the save before any control value reaches the record.
        /// </summary>
        public virtual void Validate()
        {
            // To customize, override this method in UsersRecordControl.
        }
        
        // Create the delete method to execute the delete in the database.
        public virtual void Delete() 
        {
            // An unsaved record has nothing to delete. Otherwise the key is rebuilt from the XML
            // string that DataBind stored in RecordUniqueId.
            if(this.IsNewRecord){ return; }

            KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);

            UsersTable.DeleteRecord(pk);
        }

        /// <summary>
        /// Reloading and rebinding run inside a DbUtils transaction, and EndTransaction runs in
        /// finally whether or not an error occurs. An exception becomes a script alert registered
        /// under "BUTTON_CLICK_MESSAGE".
        /// </summary>
        private void Control_PreRender(object sender, System.EventArgs e)
        {
            try
            {
                DbUtils.StartTransaction();

                // There is no rebind when the page reports an error. The controls then keep what
                // the user posted instead of being overwritten from the database.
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
                Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }

        // To customize, override this method in UsersRecordControl.
        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            // The values come back as strings. An absent or empty entry leaves the field default
            // in place, which is true for IsNewRecord and null for CheckSum. "True" and "False"
            // parse because they are what bool.ToString wrote.
            string isNewRecord = (string)ViewState["IsNewRecord"];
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

        // To customize, override this method in UsersRecordControl.
        protected override object SaveViewState()
        {
            // Both values are written before base.SaveViewState is called, so they are included in
            // the state it returns.
            ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
            ViewState["CheckSum"] = this.CheckSum;
            return (base.SaveViewState());
        }

   

	    /// <summary>
	    /// An empty clause lets the dropdown list Role values without filtering, up to the maxItems
	    /// limit.
	    /// </summary>
	    public virtual WhereClause CreateWhereClause_RoleDropDownList()
        {
            WhereClause wc = new WhereClause();
           return wc;
        }

        /// <summary>
        /// The list is rebuilt from scratch with raw Role values in ascending order, each shown in
        /// its formatted text.
        /// </summary>
        protected virtual void PopulateRoleDropDownList(string selectedValue, int maxItems)
        {

            //  Setup the WHERE clause.
            WhereClause wc = CreateWhereClause_RoleDropDownList();

            OrderBy orderBy = new OrderBy(false, true);
            orderBy.Add(UsersTable.Role, OrderByItem.OrderDir.Asc);

			Role.Items.Clear();

		    // Retrieve all records and set the display value.
			foreach(string itemValue in UsersTable.GetValues(UsersTable.Role, wc, orderBy, maxItems))
			{
				string fvalue = UsersTable.Role.Format(itemValue);
				ListItem li = new ListItem(fvalue, itemValue);
				this.Role.Items.Add(li);
			}

			// A selected value that matches no item by raw or formatted text is inserted at the
			// top and selected. A stored role that is missing from the first maxItems values is
			// therefore still shown.
			if (selectedValue != null && selectedValue.Length > 0 && 
			        ! MiscUtils.SetSelectedValue(Role, selectedValue) && 
			        ! MiscUtils.SetSelectedValue(Role, UsersTable.Role.Format(selectedValue)))
			{
				string fvalue = UsersTable.Role.Format(selectedValue);
				ListItem li = new ListItem(fvalue, selectedValue);
				li.Selected = true;
				Role.Items.Insert(0, li);
			}
			// The prompt goes in last at index 0, so it always sits above every other item,
			// including one inserted just above. Its value is "--PLEASE_SELECT--".
			Role.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));
			
        }

        /// <summary>
        /// Re-applies the posted Role value. If it is not in the current items, it is inserted at
        /// index 0 and selected, which places it above the prompt.
        /// </summary>
        protected virtual void Role_SelectedIndexChanged(object sender, EventArgs args)
        {
            
            string selectedValue = MiscUtils.GetValueSelectedPageRequest(Role);
            
            if (selectedValue != null && selectedValue.Length > 0 && 
			        ! MiscUtils.SetSelectedValue(Role, selectedValue) && 
			        ! MiscUtils.SetSelectedValue(Role, UsersTable.Role.Format(selectedValue)))
			{
				string fvalue = UsersTable.Role.Format(selectedValue);
				ListItem li = new ListItem(fvalue, selectedValue);
				li.Selected = true;
				Role.Items.Insert(0, li);
			}
        }


		/// <summary>
		/// Starts true for a new instance and is carried across postbacks by SaveViewState and
		/// LoadViewState.
		/// </summary>
		public virtual bool IsNewRecord
		{
			get {
				return _IsNewRecord;
			}
			set {
				_IsNewRecord = value;
			}
		}
		private bool _IsNewRecord = true;
		
	
		/// <summary>
		/// SaveData sets this and Control_PreRender reads it. It is not kept in view state, so each
		/// request starts with false.
		/// </summary>
		public virtual bool DataChanged
		{
			get {
				return _DataChanged;
			}
			set {
				_DataChanged = value;
			}
		}
		private bool _DataChanged = false;
		
		/// <summary>
		/// Set alongside DataChanged by SaveData to ask for a reload, and likewise not kept in view
		/// state.
		/// </summary>
		public virtual bool ResetData
		{
			get {
				return _ResetData;
			}
			set {
				_ResetData = value;
			}
		}
		private bool _ResetData = false;
		
	
		// To customize, override this property in UsersRecordControl.
		public string RecordUniqueId
		{
			// Stored directly in view state, so the key survives postbacks. Null or empty makes
			// LoadData fall back to the query string.
			get {
				return (string)this.ViewState["BaseUsersRecordControl_Rec"];
			}
			set {
				this.ViewState["BaseUsersRecordControl_Rec"] = value;
			}
		}
	

	
		public UsersRecord DataSource
		{
			get {
				// A plain field that is not persisted. It stays null on each request until
				// LoadData, GetUIData or a caller sets it.
				return (UsersRecord)_DataSource;
			}
			set {
				_DataSource = value;
			}
		}
		private UsersRecord _DataSource = null;
		
	
		public virtual String CheckSum
		{
			// Holds the checksum captured at first bind. SaveData compares it with the reloaded
			// record's checksum, and view state carries it between requests.
			get {
				return (string)_checkSum;
			}
			set {
				_checkSum = value;
			}
		}
		private String _checkSum;
		
    
        // To customize, override this method in UsersRecordControl.
        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
            // Exceptions from GetRecord are swallowed, so rec stays null only when GetRecord
            // throws. A URL containing "{" placeholders then throws, because it needs a record to
            // fill them.
            UsersRecord rec = null;
            try { rec = GetRecord(); }
            catch (Exception) { }
            if (rec == null && url.IndexOf("{") >= 0)
            {
                throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "velnelio"));
            }
            return ModifyRedirectUrl(url, arg, rec, bEncrypt);
        }

        // To customize, override this method in UsersRecordControl.
        public UsersRecord GetRecord()
        {
            
            // Falls back to a new empty UsersRecord, so this method itself never returns null.
            if (this.DataSource != null)
            {
                return (UsersRecord)this.DataSource;
            }
            
        
            return new UsersRecord();
            
        }

	
		public virtual int TotalPages
		{
			get {
				return _TotalPages;
			}
			set {
				_TotalPages = value;
			}
		}
		/// <summary>
		/// Defaults to 1; these paging values are settable but not read by the code in this class.
		/// </summary>
		private int _TotalPages = 1;
	
		public virtual int PageIndex
		{
			get {
				return _PageIndex;
			}
			set {
				_PageIndex = value;
			}
		}
		private int _PageIndex = 0;
	
		public virtual bool DisplayLastPage
		{
			get {
				return _DisplayLastPage;
			}
			set {
				_DisplayLastPage = value;
			}
		}
		private bool _DisplayLastPage = true;
	

		/// Establish a shortcut to the Master Page.
        /// If Master Page is not of type ApplicationPage, then return the original Page as a ApplicationPage.
        ///
		/// The Page property is new in ASP.NET 2.0. We need to cast it to our base Page  (BaseApplicationPage).
		///
		public BaseApplicationPage Page
		{
			get {
				// A direct cast, so a page that does not derive from BaseApplicationPage throws
				// InvalidCastException.
				return ((BaseApplicationPage)base.Page);
			}
		}
	

	// Get a reference to the controls in the .ascx file. 
	// To customize, override these properties in UsersRecordControl.

	
        public TextBox EmailAddress
        {
            get {
                // Each control property repeats the recursive search on every access. A missing id
                // gives null, and a control of another type throws InvalidCastException.
                return (TextBox)MiscUtils.FindControlRecursively(this, "EmailAddress");
            }
        }
        
        public Literal EmailAddressLabel
        {
            get {
                return (Literal)MiscUtils.FindControlRecursively(this, "EmailAddressLabel");
            }
        }
        
        public TextBox FirstName
        {
            get {
                return (TextBox)MiscUtils.FindControlRecursively(this, "FirstName");
            }
        }
        
        public Literal FirstNameLabel
        {
            get {
                return (Literal)MiscUtils.FindControlRecursively(this, "FirstNameLabel");
            }
        }
        
        public TextBox LastName
        {
            get {
                return (TextBox)MiscUtils.FindControlRecursively(this, "LastName");
            }
        }
        
        public Literal LastNameLabel
        {
            get {
                return (Literal)MiscUtils.FindControlRecursively(this, "LastNameLabel");
            }
        }
        
        public TextBox Password
        {
            get {
                return (TextBox)MiscUtils.FindControlRecursively(this, "Password");
            }
        }
        
        public Literal PasswordLabel
        {
            get {
                return (Literal)MiscUtils.FindControlRecursively(this, "PasswordLabel");
            }
        }
        
        public TextBox RegistrationDate
        {
            get {
                return (TextBox)MiscUtils.FindControlRecursively(this, "RegistrationDate");
            }
        }
        
        public Literal RegistrationDateLabel
        {
            get {
                return (Literal)MiscUtils.FindControlRecursively(this, "RegistrationDateLabel");
            }
        }
        
        public DropDownList Role
        {
            get {
                return (DropDownList)MiscUtils.FindControlRecursively(this, "Role");
            }
        }
        
        public Literal RoleLabel
        {
            get {
                return (Literal)MiscUtils.FindControlRecursively(this, "RoleLabel");
            }
        }
        
        public TextBox UserName1
        {
            get {
                // The control id UserName1 is the one bound to the UserName0 column. Its label has
                // the id UserNameLabel.
                return (TextBox)MiscUtils.FindControlRecursively(this, "UserName1");
            }
        }
        
        public Literal UserNameLabel
        {
            get {
                return (Literal)MiscUtils.FindControlRecursively(this, "UserNameLabel");
            }
        }
        
        public Literal UsersTitle
        {
            get {
                return (Literal)MiscUtils.FindControlRecursively(this, "UsersTitle");
            }
        }
    }
  

}
