#region

using System;
using System.Collections;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;
using buglog.Business;

#endregion

namespace buglog.UI.Controls.EditUsersPage
{
  /// <summary>
  /// Edits one Users row. It loads the row by key, binds it to the form, writes changes back after
  /// a checksum check, and reloads it in PreRender after a save.
  /// </summary>
  public class BaseUsersRecordControl : BaseApplicationRecordControl
  {
    
        private bool _DataChanged = false;

        private bool _ResetData = false;

        /// <summary>
        /// Control_PreRender is private and wired here, so subclasses can override Init and Load
        /// but cannot replace the reload-and-rebind step.
        /// </summary>
        public BaseUsersRecordControl()
        {
            this.Init += new EventHandler(this.Control_Init);
            this.Load += new EventHandler(this.Control_Load);
            this.PreRender += new EventHandler(this.Control_PreRender);
        }
  
        // To customize, override this method in UsersRecordControl.
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
      // setup handler for filter DropDownLists
      this.Role.SelectedIndexChanged += new EventHandler(this.Role_SelectedIndexChanged);
    }

    // To customize, override this method in UsersRecordControl.
    protected virtual void Control_Load(object sender, System.EventArgs e)
    {
    }

    // Read data from database. To customize, override this method in UsersRecordControl.
    public virtual void LoadData()
    {
      // An id already held in ViewState takes precedence over the URL, so postbacks keep working
      // on the same record.
      if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0) {
        this.DataSource = UsersTable.GetRecord(this.RecordUniqueId, true);
        return;
      }


      // Create the where clause
      WhereClause wc = this.CreateWhereClause();
      // With the default CreateWhereClause this branch is not reached for a missing URL parameter,
      // because that method throws first.
      if (wc == null || ! wc.RunQuery) {
        // No search/filter performed, init as a new record.
        this.DataSource = new UsersRecord();
        return;
      }

      // Retrieve the record
      UsersRecord[] recList = UsersTable.GetRecords(wc, null, 0, 2);
      if (recList.Length == 0) {
        throw new Exception(Page.GetResourceValue("Err:NoRecRetrieved", "buglog"));
      }

      // Retrieve the actual record so that it is part of the current context.
      // This will also retrieve the related records on demand as the need arises.
      this.DataSource = UsersTable.GetRecord(recList[0].GetID().ToXmlString(), true);
    }

    // Populate the UI controls using the DataSource
    // To customize, override this method in UsersRecordControl.
    public override void DataBind()
    {
            // A null DataSource leaves the controls as they are. CheckSum below is filled only
            // when empty, so the value from the first display (restored from ViewState) is what
            // SaveData compares against.
            base.DataBind();

            if (this.DataSource == null){return;}
              
            // Check if this record uses Optimistic Locking
            if (this.DataSource.GetCheckSumValue() != null) { if(this.CheckSum == null || this.CheckSum.Trim().Length == 0) { this.CheckSum = this.DataSource.GetCheckSumValue().Value; }}

      // DataRegistration
            if ((DataSource.DataRegistrationSpecified)) { string formattedValue = this.DataSource.Format(UsersTable.DataRegistration);  this.DataRegistration.Text = formattedValue; } else  this.DataRegistration.Text = UsersTable.DataRegistration.Format(UsersTable.DataRegistration.DefaultValue);
            // FirstName
            if ((DataSource.FirstNameSpecified)) { string formattedValue = this.DataSource.Format(UsersTable.FirstName);  this.FirstName.Text = formattedValue; } else  this.FirstName.Text = UsersTable.FirstName.Format(UsersTable.FirstName.DefaultValue);
            // LastName
            if ((DataSource.LastNameSpecified)) { string formattedValue = this.DataSource.Format(UsersTable.LastName);  this.LastName.Text = formattedValue; } else  this.LastName.Text = UsersTable.LastName.Format(UsersTable.LastName.DefaultValue);
            // Password
            if ((DataSource.PasswordSpecified)) { string formattedValue = this.DataSource.Format(UsersTable.Password);  this.Password.Text = formattedValue; } else  this.Password.Text = UsersTable.Password.Format(UsersTable.Password.DefaultValue);
            // Role
            if ((this.DataSource.RoleSpecified)) { this.PopulateRoleDropDownList(this.DataSource.Role, 100); } else if (!this.DataSource.IsCreated){ this.PopulateRoleDropDownList(UsersTable.Role.DefaultValue, 100);} else {this.PopulateRoleDropDownList(null, 100);}
            // TesterEMail
            if ((DataSource.TesterEMailSpecified)) { string formattedValue = this.DataSource.Format(UsersTable.TesterEMail);  this.TesterEMail.Text = formattedValue; } else  this.TesterEMail.Text = UsersTable.TesterEMail.Format(UsersTable.TesterEMail.DefaultValue);
            // UserName
            if ((DataSource.UserName0Specified)) { string formattedValue = this.DataSource.Format(UsersTable.UserName0);  this.UserName1.Text = formattedValue; } else  this.UserName1.Text = UsersTable.UserName0.Format(UsersTable.UserName0.DefaultValue);
    
            // Initialize the record status (new/existing)
            this.IsNewRecord = true;
            // Storing the key in RecordUniqueId makes later LoadData calls fetch by id instead of
            // reading the URL again.
            if (this.DataSource.IsCreated){ this.IsNewRecord = false; this.RecordUniqueId = this.DataSource.GetID().ToXmlString(); }
    }

        // Save data to database. To customize, override this method in UsersRecordControl.
        public virtual void SaveData()
    {
      // 1. Load the existing record from the database. Since we save the entire record, this ensures 
      // that fields that are not displayed also properly initialized.
      this.LoadData();

      // Make sure the record was not changed by another user since it was displayed.
      if (this.DataSource.GetCheckSumValue() != null && this.CheckSum != null && this.CheckSum != this.DataSource.GetCheckSumValue().Value) {
        // Nothing has been parsed or saved at this point, so the stored row is left untouched.
        throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "buglog"));
      }
      
      // 2. Validate the data. Override in UsersRecordControl to add custom validation.
      this.Validate();

      // 3. Set the values in the record with data from UI controls. Override in UsersRecordControl to set additional fields.
      this.GetUIData();

		// 4. Save in the database.
      // We should not save the record if the data did not change. This
      // will save a database hit and avoid triggering any database triggers.
      if (this.DataSource.IsAnyValueChanged) { 
        // Save data into the database. If the user is in Insert screen, and clicked the Save
        // Changes button, we should get insert a new record.
				this.DataSource.Save();
      }

      // These flags make Control_PreRender reload and rebind, even when Save was skipped because
      // no value changed. Clearing CheckSum lets the next DataBind take the new checksum.
      this.DataChanged = true;
      this.ResetData = true;
      // Clear the existing CheckSum value.
      this.CheckSum = "";
    }

		// Retrieve data from UI controls to the record. To customize, override this method in UsersRecordControl.
		public virtual void GetUIData()
		{
						// Every editable field is parsed back into the record. Fields the form
						// does not show keep the values loaded by LoadData.
						this.DataSource.Parse(this.DataRegistration.Text, UsersTable.DataRegistration);
						this.DataSource.Parse(this.FirstName.Text, UsersTable.FirstName);
						this.DataSource.Parse(this.LastName.Text, UsersTable.LastName);
						// update password only if it has been changed
						if (this.Password.TextMode != TextBoxMode.Password || this.Password.Text.Trim() != "") {
							// A blank masked password box keeps the stored password. A value equal
							// to the current formatted one is not parsed again either.
							string formattedValue = this.DataSource.Format(UsersTable.Password);
							if (this.Password.Text.Trim() != formattedValue) {
								this.DataSource.Parse(this.Password.Text, UsersTable.Password);
							}
						}
						this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.Role), UsersTable.Role);
						this.DataSource.Parse(this.TesterEMail.Text, UsersTable.TesterEMail);
						this.DataSource.Parse(this.UserName1.Text, UsersTable.UserName0);
		}

		// Create a where clause for the primary key.
    // The returned values will be used to read initial recorddata.
    // To customize, override this method in UsersRecordControl.
    public virtual WhereClause CreateWhereClause()
    {
        // Clears any filter left on the shared UsersTable instance so it cannot narrow this key
        // lookup.
        UsersTable.Instance.InnerFilter = null;
        WhereClause wc = new WhereClause();  
        // Retreive the record id from the URL parameter.
        string recId = Page.Request.QueryString["Users"];

        // The exception propagates to Control_PreRender, which shows its message as a script
        // alert.
        if (recId == null || recId.Length == 0) {
          throw new Exception(Page.GetResourceValue("Err:UrlParamMissing", "buglog").Replace("{URL}", "Users"));
        }
        // The session value is written before the key is parsed, so it is set even if the lookup
        // later fails.
        HttpContext.Current.Session["SelectedID"] =  recId;

        // Accepts either the XML key form produced by ToXmlString or a plain id; both become an
        // equality test on UserId0.
        if (KeyValue.IsXmlKey(recId)) {
          KeyValue pkValue = KeyValue.XmlToKey(recId);
        // UserId
        wc.iAND(UsersTable.UserId0, BaseFilter.ComparisonOperator.EqualsTo, pkValue.GetColumnValue(UsersTable.UserId0).ToString());
        } else { // Simple Primary Key
        wc.iAND(UsersTable.UserId0, BaseFilter.ComparisonOperator.EqualsTo, recId);
        }
        return wc;
    }

		// Create a where clause for the Master/Detail relationship in the Master table.
    // It will be used to retrieve the master record to be used in this Users record.
    // To customize, override this method in UsersRecordControl.
    public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, 
                                                 string AutoTypeAheadSearch, 
                                                 string AutoTypeAheadWordSeparators)
    {
        // Adds no conditions; the search arguments are not used here.
        UsersTable.Instance.InnerFilter = null;
        WhereClause wc = new WhereClause();        
        string AppRelPath = (string)HttpContext.Current.Session["AppRelatvieVirtualPath"];
       return wc;


    }

    // Returns true if string was formatted and added to resultList; otherwise returns false.
    // To customize, override this method in UsersRecordControl.
    public virtual bool FormatSuggestions(string prefixText, string resultItem, 
                                          int columnLength, 
                                          string AutoTypeAheadDisplayFoundText,
                                          string autoTypeAheadSearch,
                                          string AutoTypeAheadWordSeparators,
                                          ArrayList resultList)
    {
      // Case-insensitive position of the prefix, or -1 when it does not occur at all.
      int matchIndex = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
      String s = null;
      bool regexMatch = false;
      bool wasAdded = false;

      // Word-start mode when the prefix is not at position 0. The separators string is spliced in
      // as raw regex, so it must be a valid pattern.
      if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && matchIndex != 0) {
        Regex re = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);

        if (re.IsMatch(resultItem)) { 
          matchIndex = re.Match(resultItem).Index; 
          regexMatch = true;
        }

        if (matchIndex >= 0 && resultItem[matchIndex].ToString() != " ") {
          // Widens the match back to the start of its non-space run. With item "foo-bar", prefix
          // "bar" and separators "[-]", the first match is at 3 and this moves it to 0.
          Regex re2 = new Regex(@"\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);

          if (re2.IsMatch(resultItem)) { 
            matchIndex = re2.Match(resultItem).Index;   
            regexMatch = true;
          }
        }
      }
      
      // Accepted when the prefix starts the item, a word match was found, or any position is
      // allowed.
      if (matchIndex == 0 || regexMatch || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring")) { 
        // display found text at beginning of column
        if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring")) {
          // In anywhere mode this moves matchIndex back to the start of the word containing the
          // prefix.
          Regex regex = new Regex(@"\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
          
          if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") 
              && regex.IsMatch(resultItem)) 
          { 
            matchIndex = regex.Match(resultItem).Index; 
            regexMatch = true;
          }

          // Shows text from the match onward. With columnLength 20, length 30 and matchIndex 5, 25
          // chars remain, giving "..." + 14 chars + "...", 20 in all. columnLength must be at
          // least 6.
          if ((resultItem.Length - matchIndex) <= columnLength) { 
            if (matchIndex == 0) { 
                s = resultItem; 
            } else { 
                s = "..." + resultItem.Substring(matchIndex, resultItem.Length - matchIndex);
            }
          } else { 
            if (matchIndex == 0) { 
                s = resultItem.Substring(matchIndex, columnLength-3) + "...";
            } else { 
                s = "..." + resultItem.Substring(matchIndex, columnLength-6) + "...";
            }
          }
        }
        // display found text in the middle of column
        else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring")) {
          // columnLength / 2
          int columnLengthOverTwo = columnLength / 2;

          if (resultItem.Length <= columnLength) { 
            s = resultItem;
          } else { 
            if ((matchIndex + prefixText.Length) == columnLength) {
                s = resultItem.Substring(0, columnLength) + "...";
            } else { 
                // Near the end the last columnLength characters are shown. Length 50, columnLength
                // 20, matchIndex 42: 8 < 10, so Substring(30, 20) is used.
                if ((resultItem.Length - matchIndex) < (columnLength - columnLengthOverTwo)) { 
                    s = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
                } else { 
                    if (matchIndex <= columnLengthOverTwo) { 
                        s = resultItem.Substring(0, columnLength) + "...";
                    } else {         
                        // Length 50, columnLength 20, matchIndex 30: Substring(20, 20) with
                        // ellipses on both sides.
                        s = "..." + resultItem.Substring(matchIndex-columnLengthOverTwo, columnLength) + "...";
                    }
                }
            }
          }
        }
        // display found text at end of column
        else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring")) {
          // Moves matchIndex to the first whitespace after the match start, or to the end, so the
          // shown text ends with the matched word. Item "alpha beta gamma", prefix "be",
          // columnLength 10: whitespace at 10 gives "alpha beta...".
          Regex regex2 = new Regex(@"\s", RegexOptions.IgnoreCase);

          if (regex2.IsMatch(resultItem, matchIndex+1)) {
            matchIndex = regex2.Match(resultItem, matchIndex+1).Index;
          } else {
            matchIndex = resultItem.Length;
          }
  
          if (matchIndex > resultItem.Length) {
            matchIndex = resultItem.Length;
          }

          if (matchIndex <= columnLength) { 
            if (matchIndex == resultItem.Length) { 
                s = resultItem.Substring(0, matchIndex);
            } else { 
                s = resultItem.Substring(0, matchIndex) + "...";
            }
          } else { 
            if (matchIndex == resultItem.Length) { 
                s = "..." + resultItem.Substring(matchIndex-(columnLength-3), columnLength-3);
            } else { 
                s = "..." + resultItem.Substring(matchIndex-(columnLength-6), columnLength-6) + "...";
            }
          }
        }

        // Keeps only the line holding the prefix: text after the next line break is cut, then text
        // before the previous one. If the prefix was trimmed out of s, both searches start at 0.
        int sIndexOfPrefixText = s.IndexOf(prefixText, System.StringComparison.InvariantCultureIgnoreCase);
        if (sIndexOfPrefixText < 0) sIndexOfPrefixText = 0;
        Regex regexCRLF = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase);
        int regexCRLFMatchIndex = -1;
        
        if (regexCRLF.IsMatch(s, sIndexOfPrefixText)) {
          regexCRLFMatchIndex = regexCRLF.Match(s, sIndexOfPrefixText).Index;
        }

        if (regexCRLFMatchIndex > -1) {
          if (s.EndsWith("...")) { 
            s = s.Substring(0, regexCRLFMatchIndex) + "...";
          } else {
            s = s.Substring(0, regexCRLFMatchIndex);
          }
        }
        
        // RightToLeft with a start index finds the nearest break before the prefix. Match length
        // is used because "\r\n" is two characters.
        Regex regexCRLFRight = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
        int regexCRLFRightMatchIndex = -1;

        if (regexCRLFRight.IsMatch(s, sIndexOfPrefixText)) {
          regexCRLFRightMatchIndex = regexCRLFRight.Match(s, sIndexOfPrefixText).Index;
        }

        if (regexCRLFRightMatchIndex > -1) {
          if (s.StartsWith("...")) { 
            s = "..." + s.Substring(regexCRLFRightMatchIndex + regexCRLFRight.Match(s, sIndexOfPrefixText).Length);
          } else {
            s = s.Substring(regexCRLFRightMatchIndex + regexCRLFRight.Match(s, sIndexOfPrefixText).Length);
          }
        }

        // Duplicate suggestions are dropped; true is returned only when s was newly added.
        if (s != null) { 
          if (!resultList.Contains(s)) {
            resultList.Add(s);
            wasAdded = true;
          }
        }
      }
      
      return wasAdded;
    }

    // Verify data validity. To customize, override this method in UsersRecordControl.
    public virtual void Validate()
    {
    }

		// Delete record from database. To customize, override this method in UsersRecordControl.
    public virtual void Delete()
    {
			// A new record has no key, so nothing is deleted.
			if (this.IsNewRecord) { return; }

			// Expects RecordUniqueId in the XML key form that DataBind stores; it is not checked
			// with IsXmlKey as CreateWhereClause does.
			KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);

			UsersTable.DeleteRecord(pk);

    }

        /// <summary>
        /// Rebinds after a refresh, save or reset inside a transaction. Rebinding is skipped when
        /// the page reports an error, so posted values are not overwritten with reloaded ones. Any
        /// exception, including the ones thrown by LoadData, becomes a script alert. EndTransaction
        /// runs in every case.
        /// </summary>
        private void Control_PreRender(object sender, System.EventArgs e)
        {
            try {
                DbUtils.StartTransaction();

                if (!this.Page.ErrorOnPage) {
                    if (this.Page.IsPageRefresh || this.DataChanged || this.ResetData) {
                        // Re-load the data and update the web page if necessary.
                        this.LoadData();
                        this.DataBind();
                    }
                }
            } catch (Exception ex) {
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
                DbUtils.EndTransaction();
            }
        }

        /// <summary>
        /// Empty or missing ViewState entries keep the defaults: IsNewRecord true and CheckSum
        /// null. The empty CheckSum written after SaveData is therefore not restored.
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            string isNewRecord = (string)ViewState["IsNewRecord"];
            if (isNewRecord != null && isNewRecord.Length > 0) {
                this.IsNewRecord = Boolean.Parse(isNewRecord);
            }
            string myCheckSum = (string)ViewState["CheckSum"];
            if (myCheckSum != null && myCheckSum.Length > 0) {
                this.CheckSum = myCheckSum;
            }
        }

        protected override object SaveViewState()
        {
            // Written before base.SaveViewState so both values are part of the returned state.
            ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
            ViewState["CheckSum"] = this.CheckSum;
            return base.SaveViewState();
        }
    
        public virtual bool IsNewRecord {
            get {
                return _IsNewRecord;
                
          }
            set {
                _IsNewRecord = value;
            }
        }
        
        /// <summary>
        /// DataChanged and ResetData are not kept in ViewState and start false on every request.
        /// </summary>
        public virtual bool DataChanged {
            get {
                return _DataChanged;
                
          }
            set {
                _DataChanged = value;
            }
        }
        
        public virtual bool ResetData {
            get {
                return _ResetData;
                
          }
            set {
                _ResetData = value;
            }
        }
        
        /// <summary>
        /// Kept in ViewState under its own key so the record identity survives postbacks.
        /// </summary>
        public string RecordUniqueId {
            get {
                return (string)ViewState["BaseUsersRecordControl_Rec"];
          }
            set {
                ViewState["BaseUsersRecordControl_Rec"] = value;
            }
        }
        
        private bool _IsNewRecord = true;
        
        private UsersRecord _DataSource = null;
       public UsersRecord DataSource {
            get {
                return _DataSource;
                }
            set {
                _DataSource = value;
            }
        }
        
        private  string _checkSum;
        public virtual string CheckSum {
            get {
                return _checkSum; 
          }
            set {
                _checkSum = value;
            }
        }
        
        private int _TotalPages = 0;

        public virtual int TotalPages {
            get {
                return _TotalPages; 
          }
            set {
                _TotalPages = value;
            }
        }
        
        private int _PageIndex = 0;

        public virtual int PageIndex {
            get {
                return _PageIndex; 
          }
            set {
                _PageIndex = value;
            }
        }
        
        private bool _DisplayLastPage = false;

        public virtual bool DisplayLastPage {
            get {
                return _DisplayLastPage; 
          }
            set {
                _DisplayLastPage = value;
            }
        }
        /// <summary>
        /// Control properties search the control tree again on every access.
        /// </summary>
        public System.Web.UI.WebControls.TextBox DataRegistration {
            get {
                return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "DataRegistration"); 
            }
        }
        public System.Web.UI.WebControls.Literal DataRegistrationLabel {
            get {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "DataRegistrationLabel"); 
            }
        }
        public System.Web.UI.WebControls.TextBox FirstName {
            get {
                return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "FirstName"); 
            }
        }
        public System.Web.UI.WebControls.Literal FirstNameLabel {
            get {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "FirstNameLabel"); 
            }
        }
        public System.Web.UI.WebControls.TextBox LastName {
            get {
                return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "LastName"); 
            }
        }
        public System.Web.UI.WebControls.Literal LastNameLabel {
            get {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "LastNameLabel"); 
            }
        }
        public System.Web.UI.WebControls.TextBox Password {
            get {
                return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "Password"); 
            }
        }
        public System.Web.UI.WebControls.Literal PasswordLabel {
            get {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "PasswordLabel"); 
            }
        }
        public System.Web.UI.WebControls.DropDownList Role {
            get {
                return (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "Role"); 
            }
        }
        public System.Web.UI.WebControls.Literal RoleLabel {
            get {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "RoleLabel"); 
            }
        }
        
        // To customize, override this method in UsersRecordControl.
        public virtual WhereClause CreateWhereClause_RoleDropDownList()
        {
            return new WhereClause();
        }

        // To customize, override this method in UsersRecordControl.
         protected virtual void PopulateRoleDropDownList(string selectedValue, int maxItems)
        {
        // A fixed list of four roles. The list is rebuilt on each call, so earlier inserted items
        // do not accumulate.
        this.Role.Items.Clear();
				this.Role.Items.Add(new ListItem("Tester", "Tester"));
				this.Role.Items.Add(new ListItem("Developer", "Developer"));
				this.Role.Items.Add(new ListItem("Admin", "Admin"));
				this.Role.Items.Add(new ListItem("Other", "Other"));
	
        // if the selectedValue is not present in item list, select the first item.
        if (selectedValue != null && selectedValue.Length > 0 && !MiscUtils.SetSelectedValue(this.Role, selectedValue)) {
        
          // The value may be formatted. Match using formatted value.
          if (!MiscUtils.SetSelectedValue(this.Role, UsersTable.Role.Format(selectedValue))) {
           // No match found, make this the first item in the list.
           string formattedValue = UsersTable.Role.Format(selectedValue);
           // A stored value outside the list is added as the first selected item rather than
           // silently replaced by another role.
           ListItem newItem = new ListItem(formattedValue, selectedValue);
           newItem.Selected = true;
           this.Role.Items.Insert(0, newItem);
          }
      }

    
        // allow (none) selection
        this.Role.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "buglog"), "--PLEASE_SELECT--"));
    }
    /// <summary>
    /// Applies the same fallback as PopulateRoleDropDownList to the posted value.
    /// </summary>
    protected virtual void Role_SelectedIndexChanged(Object sender, EventArgs args)
    {
      // check if the selected value still exists, and insert formatted value if necessary
      string val = MiscUtils.GetValueSelectedPageRequest(this.Role);
      if (val != null && val.Length > 0 && !MiscUtils.SetSelectedValue(this.Role, val)) {
        // The value may be formatted. Match using formatted value.
        if (!MiscUtils.SetSelectedValue(this.Role, UsersTable.Role.Format(val))) {
          // No match found, make this the first item in the list.
          string text = UsersTable.Role.Format(val);
          ListItem newItem = new ListItem(text, val);
          newItem.Selected = true;
          this.Role.Items.Insert(0, newItem);
        }
      }
    }
        public System.Web.UI.WebControls.TextBox TesterEMail {
            get {
                return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "TesterEMail"); 
            }
        }
        public System.Web.UI.WebControls.Literal TesterEMailLabel {
            get {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "TesterEMailLabel"); 
            }
        }
        public System.Web.UI.WebControls.TextBox UserName1 {
            get {
                return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "UserName1"); 
            }
        }
        public System.Web.UI.WebControls.Literal UserNameLabel {
            get {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "UserNameLabel"); 
            }
        }
        // To customize, override this method in UsersRecordControl.
        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
            UsersRecord rec = null;
      // A failed record lookup is ignored here. Only a URL containing "{" requires a record; any
      // other URL goes on with a null record.
      try { rec = this.GetRecord(); } catch (Exception) {} 
            if (rec == null && url.IndexOf("{") >= 0) {
                throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "buglog"));
            }

            return this.ModifyRedirectUrl(url, arg, rec, bEncrypt);
        }
        /// <summary>
        /// Prefers the in-memory record, then reloads by RecordUniqueId, and throws when neither is
        /// available.
        /// </summary>
        public UsersRecord GetRecord()
        {

            if (this.DataSource != null) {
                return this.DataSource;
            }
            
            if (this.RecordUniqueId != null) {
                return UsersTable.GetRecord(this.RecordUniqueId, true);
            }

            // Localized: No way to get the current record!
            throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "buglog"));
        }

        public System.Web.UI.WebControls.Literal UsersTitle {
            get {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "UsersTitle"); 
            }
        }
    
        
        /// <summary>
        /// Hides Control.Page with a cast that fails if the hosting page is not a
        /// BaseApplicationPage.
        /// </summary>
        public BaseApplicationPage Page {
            get {
                return ((BaseApplicationPage)base.Page);
            }
        }
    }
  
}
