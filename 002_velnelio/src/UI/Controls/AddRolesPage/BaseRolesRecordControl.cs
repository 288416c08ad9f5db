using System;
using System.Collections;
using System.Web;
using System.Web.UI.WebControls;
using BaseClasses.Data;
using BaseClasses.Utils;

namespace velnelio.UI.Controls.AddRolesPage
{
  #region RolesRecordControl Class

  /// <summary>
  /// Base class that was auto-generated to represent the RolesRecordControl control.
  /// </summary>
  public class BaseRolesRecordControl : BaseApplicationRecordControl
  {
    public BaseRolesRecordControl()
    {
      // PreRender does the reload and rebind. Init wires the add-user button and the list events.
      this.Init += new EventHandler(Control_Init);
      this.Load += new EventHandler(Control_Load);
      this.PreRender += new EventHandler(Control_PreRender);
    }

    #region GetRecord Method & DataSource property


    /// <summary>
    /// SaveData sets this so PreRender reloads and rebinds.
    /// </summary>
    private bool _DataChanged = false;
    /// <summary>
    /// This read/write property specifies that this record's data has changed, and the 
    /// record needs to be 
    /// reloaded from the database before displaying.
    /// </summary>
    /// <value>A bool value specifying if the content of the current record control should be reloaded from the database.</value>
    public virtual bool DataChanged
    {
      get { return this._DataChanged; }
      set { this._DataChanged = value; }
    }

    private bool _ResetData = false;
    /// <summary>
    /// This read/write property specifies that the content of the query string parameter has changed, 
    /// and the data should be re-calculated before being displayed.
    /// This property is also set to true right after the data is saved to the database.
    /// </summary>
    /// <value>A bool value specifying that the query string parameter has changed.</value>
    public virtual bool ResetData
    {
      get { return this._ResetData; }
      set { this._ResetData = value; }
    }

    /// <summary>
    /// This is a read/write property that turns on or off whether a new record is going to be created or
    /// an existing one modified.
    /// </summary>
    private bool _IsNewRecord = true;
    
    /// <summary>
    /// This is a read/write property that turns on or off whether a new record is going to be created or
    /// an existing one modified.
    /// </summary>
    /// <value>A bool value specifying whether we're creating a new record, or modifying an existing one.</value>
    public virtual bool IsNewRecord
    {
      get { return this._IsNewRecord; }
      set { this._IsNewRecord = value; }
    }

    /// <summary>
    /// This property is used to uniquely identify a specific record being editted.
    /// It's an XML string that specifies the value for each primary key column in 
    /// the record of this table.
    /// </summary>
    public string RecordUniqueId
    {
      get
      {
        // Kept in view state so it survives postbacks. It is null until DataBind sees a stored
        // record.
        return (string)this.ViewState["BaseRolesRecordControl_Rec"];
      }
      set
      {
        this.ViewState["BaseRolesRecordControl_Rec"] = value;
      }
    }

    /// <summary>
    /// Null until LoadData or a caller sets it, and DataBind returns early while it is null.
    /// </summary>
    private velnelio.Business.RolesRecord  _DataSource;

    /// <summary>
    /// This property holds the data record displayed by this record control.
    /// </summary>
    public velnelio.Business.RolesRecord  DataSource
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
    /// This method is used to get or create an instance of the LogicLayer.RolesRecord class
    /// that will be used as a data source for this SmartControl.
    /// 
    /// The current implementation will try to initialize the DataSource field with an instance
    /// of the LogicLayer.RolesRecord, based on the RecordUniqueId value that was previously 
    /// saved in the view state.
    /// 
    /// If the DataSource does not exist, an Exception is thrown.
    /// </summary>
    /// <returns>A LogicLayer.RolesRecord object that can be used as a data source for this SmartControl.</returns>
    public velnelio.Business.RolesRecord GetRecord()
    {
      // Prefers the record already in memory, then loads by RecordUniqueId. With neither it
      // throws, and ModifyRedirectUrl catches that.
      if (this.DataSource != null) 
        return this.DataSource;
      
      if (this.RecordUniqueId != null)
        return velnelio.Business.BaseRolesTable.GetRecord(this.RecordUniqueId, true);
      
      throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "velnelio"));

    } // .GetRecord
		#endregion

    #region LoadData, DataBind methods

    /// <summary>
    /// This method is used to load the DataSource based on the RecordUniqueId, URL Parameters,
    /// Data may also be loaded based on other hints, such as Session variables, for example.
    /// 
    /// This method is normally called when the DataSource is first needed. Normally, the DataSource
    /// property is called by another method that needs its value.
    /// </summary>
    public virtual void LoadData()
    {
      // An empty id counts as absent. A stored id takes precedence over the address.
      if (this.RecordUniqueId != null && RecordUniqueId.Length > 0) {
        this.DataSource = velnelio.Business.BaseRolesTable.GetRecord(this.RecordUniqueId, true);
        return;
      }
      
      // Since this Record Control has no uniquie record id, it represents a new record
      // that hasn't been saved to the database. At this point, we'll attempt to locate the
      // corresponding record row in the table using the URL parameter. We can determine if
      // we have been passed with information to work with by checking the WhereClause object
      // reference, which appears in certain types of record and grid controls.

      WhereClause wc = this.CreateWhereClause();
      // Without a Roles parameter (adding) the clause is null and a blank record is started; with
      // one (copying) the record is read and saved as a new one.
      if (wc == null || ! wc.RunQuery) {
        // Initialize an empty record
        this.DataSource = new velnelio.Business.RolesRecord();
        return;
      }
      
      // Retrieve the record from the business tier
      velnelio.Business.RolesRecord [] recList = velnelio.Business.BaseRolesTable.GetRecords(wc, null, 0, 2);
      if (recList.Length == 0) {
        throw new Exception(Page.GetResourceValue("Err:NoRecRetrieved", "velnelio"));
      }
      
      
      
      // The first match is taken through BaseRecord.Copy, so saving adds a new record.
      this.DataSource = (velnelio.Business.RolesRecord)BaseRecord.Copy(recList[0], false);
    }
    
    /// <summary>
    /// This method is called after the LoadData is completed.
    /// At this point, the DataSource was already loaded, but it's content has not
    /// been used to populate the rest of the user interface controls.
    /// 
    /// Normally, when the DataSource is loaded, it would be time to also
    /// initialize the values of the controls, if they are not already initialized
    /// This step is normally accompanied by the 'Populate' methods.
    /// </summary>
    public override void DataBind()
    {
      base.DataBind();
      
      // Make sure that the DataSource has been loaded.
      if (this.DataSource == null) {
        return;
      }
      
      // Store the checksum of the record so that concurrent changes can be detected on save.
      if (this.DataSource.GetCheckSumValue() != null) {
        // Captured only when empty, so a rebind on a postback keeps the checksum from when the
        // record was first displayed. SaveData compares against that value.
        if (this.CheckSum == null || this.CheckSum.Trim().Length == 0) {
          this.CheckSum = this.DataSource.GetCheckSumValue().Value;
        }
      }
      
      // For enumeration and foreign key columns, this will refresh the drop-down list.
      
      
      // For required columns (already referenced), this just refreshes it.
      // For non-required enumerations, the dropdown must be populated before calling DataBind.

      // Show the Role text
            
      if (this.DataSource.RoleSpecified) {
        this.Role.Text = this.DataSource.Format(velnelio.Business.BaseRolesTable.Role);
      } else {
        // A record not yet created shows the column default.
        this.Role.Text = velnelio.Business.BaseRolesTable.Role.Format(velnelio.Business.BaseRolesTable.Role.DefaultValue);
      }

      // Update the values in the UserId1 list
            
      if (this.DataSource.UserId0Specified) {
        this.PopulateUserId1DropDownList(this.DataSource.UserId0.ToString(), 100);
      } else {
        if (! this.DataSource.IsCreated)
          this.PopulateUserId1DropDownList(velnelio.Business.BaseRolesTable.UserId0.DefaultValue, 100);
        else
          this.PopulateUserId1DropDownList(null, 100);
      }


      // A record that exists in the database is not new. Its key is kept so later postbacks load
      // it by id rather than from the address.
      this.IsNewRecord = true;
      if (this.DataSource.IsCreated) {
        this.IsNewRecord = false;
        this.RecordUniqueId = DataSource.GetID().ToXmlString();
      }
    }
		#endregion

    #region SaveData method

    /// <summary>
    /// This method populates the Business Rule Object with data from the user interface.
    /// 
    /// Before that, it makes sure the record was not changed by another user and performs validation.
    /// </summary>
    public virtual void SaveData()
    {
      // Reloading first means the checksum comparison sees the current stored row, and the posted
      // values are applied to that fresh copy rather than to an older one.
      this.LoadData();
      
      // Make sure the record was not changed by another user since it was displayed.
      if (this.DataSource.GetCheckSumValue() != null && this.CheckSum != null && this.CheckSum != this.DataSource.GetCheckSumValue().Value) {
        throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "velnelio"));
      }
      
      // Order matters here. Validate runs before GetUIData, so an override that throws stops the
      // save before any posted value is parsed into the record.
      this.Validate();
      this.GetUIData();
      
      if (this.DataSource.IsAnyValueChanged) {
        this.DataSource.Save();
      }

      this.DataChanged = true;
      this.ResetData = true;
      // Clearing the checksum lets the next DataBind capture the value of the row just saved.
      // DataChanged and ResetData make PreRender reload and rebind.
      this.CheckSum = "";
    } // .SaveData
    
    /// <summary>
    /// This method takes the data from the UI controls and populates a Business Rule
    /// object that can be used to save the record to the database.
    /// </summary>
    public virtual void GetUIData()
    {

      
      // Populate the Role column from Role
      this.DataSource.Parse(this.Role.Text, velnelio.Business.BaseRolesTable.Role);
      
      // Populate the UserId0 column from UserId1
      this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.UserId1), velnelio.Business.BaseRolesTable.UserId0);

    }
    
    /// <summary>
    /// This method returns the WhereClause used to find the primary record
    /// being controlled by this record control.
    /// </summary>
    /// <returns>WhereClause</returns>
    public virtual WhereClause CreateWhereClause()
    {
      // Clears any filter left on the table instance so it cannot narrow this lookup.
      velnelio.Business.RolesTable.Instance.InnerFilter = null;
      WhereClause wc = new WhereClause();
      // Retrieve the record id from the URL parameter
      
      string recId = Page.Request.QueryString["Roles"];
      if (recId == null || recId.Length == 0) {
        // A missing parameter is the add case: LoadData then starts a new, empty record.
        return null;
      }

      // The parameter may be an XML key or a bare RoleID value. Both end in an equality filter on
      // RoleID.
      if (KeyValue.IsXmlKey(recId)) {
        // Load the PK
        KeyValue pk = KeyValue.XmlToKey(recId);
               wc.iAND(velnelio.Business.BaseRolesTable.RoleID, BaseFilter.ComparisonOperator.EqualsTo, pk.GetColumnValue(velnelio.Business.BaseRolesTable.RoleID).ToString());
      } else {
        // Load the PK
        wc.iAND(velnelio.Business.BaseRolesTable.RoleID, BaseFilter.ComparisonOperator.EqualsTo, recId);
      }
      
      return wc;
    } // CreateWhereClause
    // CreateWhereClause with where clause logic
    /// <summary>
    /// This method returns the WhereClause used to obtain search suggestions from the database.
    /// </summary>
    /// <returns>WhereClause</returns>
    public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
    {
      // The search arguments are not applied, and the returned clause has no conditions.
      velnelio.Business.RolesTable.Instance.InnerFilter = null;
      WhereClause wc = new WhereClause();
      
      
      string appRelativeVirtualPath = (string)HttpContext.Current.Session["AppRelatvieVirtualPath"];

      return wc;
    } // CreateWhereClause
    	
    /// <summary>
    /// This method implements logic that determines whether to include the result item in the
    /// resultList ArrayList that contains the list of suggested strings.
    /// </summary>
    /// <returns>A boolean type. If true, the resutItem is included in the resultList</returns>
    public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
    {
        // Case-insensitive position of the prefix, -1 when absent. The item is shortened to fit
        // columnLength around the match, and line breaks near the match are trimmed. It is added
        // only if not already listed, and the method returns true only in that case.
        int strIndex = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
        string addResultItem = null;
        bool searchFoundInternalWord = false; 
        bool addStringToResults = false;
        
        if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring")
            && strIndex != 0) {
            // The separators and the escaped prefix are joined into one pattern. The separators
            // must therefore be regex syntax, typically a character class, and the prefix is read
            // as literal text.
            System.Text.RegularExpressions.Regex instance2 = new System.Text.RegularExpressions.Regex((AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText)), (System.Text.RegularExpressions.RegexOptions.IgnoreCase));
            if (instance2.IsMatch(resultItem)) {
                strIndex = instance2.Match(resultItem).Index;
                searchFoundInternalWord = true;
            }
            if (strIndex >= 0 && ! resultItem[strIndex].ToString().Equals(" ")) {
                // If the match position is not a space, the leading \S* moves the start back to
                // the beginning of the word that holds the separator.
                System.Text.RegularExpressions.Regex instance3 = new System.Text.RegularExpressions.Regex((@"\S*" + AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText)), 
                    (System.Text.RegularExpressions.RegexOptions.IgnoreCase));
                if (instance3.IsMatch(resultItem)) {
                    strIndex = instance3.Match(resultItem).Index;
                    searchFoundInternalWord = true;
                }
            }
        }
                
        // An item passes when the prefix starts the text or starts an inner word, or when the mode
        // is anywhere in string.
        if (strIndex == 0 || searchFoundInternalWord 
            || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring")) {
            if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring")) {
                                
                System.Text.RegularExpressions.Regex instance4 = new System.Text.RegularExpressions.Regex(@"\S*" + System.Text.RegularExpressions.Regex.Escape(prefixText), (System.Text.RegularExpressions.RegexOptions.IgnoreCase));

                if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring")
                    && instance4.IsMatch(resultItem)) {
                    strIndex = instance4.Match(resultItem).Index;
                    searchFoundInternalWord = true;
                }
                // With columnLength 20, a 50-character item matched at 10 gives "..." + 14
                // characters + "...", 20 in all. Matched at 0, it gives 17 characters + "...".
                if (resultItem.Length - strIndex <= columnLength) {
                    if (strIndex == 0) {
                        addResultItem = resultItem;
                    } else {
                        addResultItem = "..." + resultItem.Substring(strIndex, resultItem.Length - strIndex);
                    }
                } else {
                    if (strIndex == 0) {
                        addResultItem = resultItem.Substring(strIndex, columnLength - 3) + "...";
                    } else {
                        addResultItem = "..." + resultItem.Substring(strIndex, columnLength - 6) + "...";
                    }
                }
            } else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring")) {
                // With columnLength 20, halfLength is 10. A 60-character item matched at 30 shows
                // "..." + characters 20 to 39 + "...".
                int halfLength = columnLength / 2;
                if (resultItem.Length <= columnLength) {
                    addResultItem = resultItem;
                } else {
                    if (strIndex + prefixText.Length == columnLength) {
                        addResultItem = resultItem.Substring(0, columnLength) + "...";
                    } else {
                        if ((resultItem.Length - strIndex) < (columnLength - halfLength)) {
                            addResultItem = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
                        } else if (strIndex <= halfLength) {
                            addResultItem = resultItem.Substring(0, columnLength) + "...";
                        } else {
                            addResultItem = "..." + resultItem.Substring(strIndex - halfLength, columnLength) + "...";
                        }
                    }
                }
                
            } else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring")) {
                // Moves strIndex to the first whitespace after the match start, which is the end
                // of that word, or to the end of the item.
                System.Text.RegularExpressions.Regex matchPos = new System.Text.RegularExpressions.Regex(@"\s", (System.Text.RegularExpressions.RegexOptions.IgnoreCase));
                if (matchPos.IsMatch(resultItem, strIndex + 1)) {
                    strIndex = matchPos.Match(resultItem, strIndex + 1).Index;
                } else {
                    strIndex = resultItem.Length;
                }
                
                if (strIndex > resultItem.Length) {
                    strIndex = resultItem.Length;
                }
                // Text is kept up to that word end, and only its tail is shown when longer than
                // columnLength. With columnLength 20 and a word ending at 40 in a 60-character
                // item: "..." + characters 26 to 39 + "...".
                if (strIndex <= columnLength) {
                    if (strIndex == resultItem.Length) {
                        addResultItem = resultItem.Substring(0, strIndex);
                    } else {
                        addResultItem = resultItem.Substring(0, strIndex) + "...";
                    }
                } else {
                    if (strIndex == resultItem.Length) {
                        addResultItem = "..." + resultItem.Substring(strIndex - (columnLength - 3), columnLength - 3);
                    } else {
                        addResultItem = "..." + resultItem.Substring(strIndex - (columnLength - 6), columnLength - 6) + "...";
                    }
                }
            }
            
            // code to find carriage return in string and remove it if present
            int prefixPos = addResultItem.IndexOf(prefixText, System.StringComparison.InvariantCultureIgnoreCase);
            if (prefixPos < 0) prefixPos = 0;
            
            // find and replace first carriage return
            System.Text.RegularExpressions.Regex instance7 = new System.Text.RegularExpressions.Regex((@"(\r\n|\n)"), (System.Text.RegularExpressions.RegexOptions.IgnoreCase));
            int firstReturn = -1;
            // Cuts at the first line break after the prefix and keeps a trailing "..." marker.
            if (instance7.IsMatch(addResultItem, prefixPos)) {
                firstReturn = instance7.Match(addResultItem, prefixPos).Index;
            }
            if (firstReturn > -1 && addResultItem.EndsWith("...")) {
                addResultItem = addResultItem.Substring(0, firstReturn) + "...";
            } else if (firstReturn > -1){
                addResultItem = addResultItem.Substring(0, firstReturn);
            }
            
            // find and replace last carriage return
            System.Text.RegularExpressions.Regex instance8 = new System.Text.RegularExpressions.Regex((@"(\r\n|\n)"), (System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.RightToLeft));
            int lastReturn = -1;
            if (instance8.IsMatch(addResultItem, prefixPos)) {
                lastReturn = instance8.Match(addResultItem, prefixPos).Index;
            }
            if (lastReturn > -1 && addResultItem.StartsWith("...")) {
                addResultItem = "..." + addResultItem.Substring(lastReturn + instance8.Match(addResultItem, prefixPos).Length);
            } else if (lastReturn > -1) {
                addResultItem = addResultItem.Substring(lastReturn + instance8.Match(addResultItem, prefixPos).Length);
            }
            
            // code to add item to result list if doesn't already exist
            if (addResultItem != null && ! resultList.Contains(addResultItem)) {
                resultList.Add(addResultItem);
                addStringToResults = true;
            }
        }
        return addStringToResults; }
    
    /// <summary>
    /// Empty hook. SaveData calls it before GetUIData, and an override that throws stops the save.
    /// </summary>
    public virtual void Validate()
    {
    }

		#endregion

    #region Event handler methods

    protected virtual void Control_Init(object sender, EventArgs e)
    {
      // Pass the target list and display field to the pop-up add page.
      this.UserId1AddRecordLink.Attributes["RedirectUrl"] = this.UserId1AddRecordLink.Attributes["RedirectUrl"] + "?Target=" + this.UserId1.UniqueID + "&DFKA=UserName";
      // Returning false keeps the button from posting back. The add page opens in a new window
      // with Target, set to this list's UniqueID, and DFKA=UserName appended to RedirectUrl.
      this.UserId1AddRecordLink.Attributes["onClick"] = "window.open('" + this.UserId1AddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";

      this.UserId1AddRecordLink.Click += new System.Web.UI.ImageClickEventHandler(UserId1AddRecordLink_Click);
      this.UserId1.SelectedIndexChanged += new EventHandler(UserId1_SelectedIndexChanged);
    }

    protected virtual void Control_Load(object sender, EventArgs e)
    {
    }

    #endregion

    #region Other methods

    /// <summary>
    /// This method deletes the current record from the database.
    /// </summary>
    public virtual void Delete()
    {
      // A new record has nothing stored, so nothing is deleted. Otherwise RecordUniqueId must hold
      // the XML key set by DataBind.
      if (this.IsNewRecord) 
        return;
      
      
      KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
      velnelio.Business.BaseRolesTable.DeleteRecord(pk);
    }

    private void Control_PreRender(object sender, EventArgs e)
    {
      
      try {
        
        DbUtils.StartTransaction();


        // Rebinding is skipped when the page already has an error, so the values the user posted
        // stay in the controls. Exceptions become a script alert, and EndTransaction runs either
        // way.
        if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
          this.LoadData();
          this.DataBind();
        }

      } catch (Exception ex) {
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message); 
      } finally {
        DbUtils.EndTransaction();
      }
      
    }

    #region ViewState

    protected override void LoadViewState(object savedState)
    {
      base.LoadViewState(savedState);
      // Missing or empty entries leave the defaults in place: IsNewRecord stays true and CheckSum
      // stays null.
      string isNewRecord = (string)ViewState["IsNewRecord"];
      if (isNewRecord != null && isNewRecord.Length > 0) {
        this.IsNewRecord = Boolean.Parse(isNewRecord);
      }
      
      string sCheckSum = (string)this.ViewState["CheckSum"];
      if (sCheckSum != null && sCheckSum.Length > 0) {
        this.CheckSum = sCheckSum;
      }

    }

    protected override object SaveViewState()
    {
      ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
      
      // The control is rebuilt on every request, so the checksum and the new-record flag travel in
      // view state. Both are stored as strings before base.SaveViewState runs.
      ViewState["CheckSum"] = this.CheckSum;

      return base.SaveViewState();
    }

    #endregion

    private string _checkSum;
    public virtual string CheckSum
    {
      get { return _checkSum; }
      set { _checkSum = value; }
    }

    private int _TotalPages;
    public virtual int TotalPages
    {
      get { return _TotalPages; }
      set { _TotalPages = value; }
    }

    private int _PageIndex;
    public virtual int PageIndex
    {
      get { return _PageIndex; }
      set { _PageIndex = value; }
    }

    private bool _DisplayLastPage;
    public virtual bool DisplayLastPage
    {
      get { return _DisplayLastPage; }
      set { _DisplayLastPage = value; }
    }

    public virtual WhereClause CreateWhereClause_UserId1DropDownList()
    {
      WhereClause wc = new WhereClause();
      return wc;
    }

    /// <summary>
    /// Fills the 'UserId1' list with the proper data.
    /// </summary>
    protected virtual void PopulateUserId1DropDownList(string selectedValue, int maxItems)
    {
      // Setup the WHERE and the ORDER BY clause by calling the CreateWhereClause_UserId1DropDownList function.
      WhereClause wc = CreateWhereClause_UserId1DropDownList();
      OrderBy orderBy = new OrderBy(false, true);
      orderBy.Add(velnelio.Business.BaseUsersTable.UserName0, OrderByItem.OrderDir.Asc);

      // Refresh the list
      this.UserId1.Items.Clear();

      
      
      
      // At most maxItems users, ordered by UserName. Each item's value is UserId0 and its text is
      // the formatted UserName.
      velnelio.Business.UsersRecord [] itemValues = velnelio.Business.BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems);
      foreach (velnelio.Business.UsersRecord itemValue in itemValues) {
        string itemValueStr = null;
        string itemTextStr = null;
        if (itemValue.UserId0Specified) {
          itemValueStr = itemValue.UserId0.ToString();
          itemTextStr =  itemValue.Format(velnelio.Business.BaseUsersTable.UserName0); 

        }
        ListItem item = new ListItem(itemTextStr,itemValueStr);
        this.UserId1.Items.Add(item);
      }
      

      // Same fallback as the Role list. The inserted item's text comes from the Roles UserId0
      // format, not from a user's UserName.
      if (selectedValue != null && selectedValue.Length > 0 && 
          ! MiscUtils.SetSelectedValue(this.UserId1, selectedValue) && 
          ! MiscUtils.SetSelectedValue(this.UserId1, velnelio.Business.BaseRolesTable.UserId0.Format(selectedValue)) ) {
        
        // If no items are selected, then we need to add selectedValue to the list.
        // If RequiresLookup is set to false, we'll instead create a list item with a Value.
        // Otherwise we'll try to use the lookup value instead.
        

        string itemText = (string)velnelio.Business.BaseRolesTable.UserId0.Format(selectedValue);
        ListItem itemSelected = new ListItem(itemText, selectedValue);
        itemSelected.Selected = true;
        this.UserId1.Items.Insert(0, itemSelected);
      } 



      // check to see if we should add the --PLEASE_SELECT-- item
      
      {
        this.UserId1.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));
      }
    }
    
    public virtual void UserId1AddRecordLink_Click(object sender, System.Web.UI.ImageClickEventArgs args){
      string url = "";
      bool redirected = true;
      string argument = null;

      try {
        DbUtils.StartTransaction();
        // Check to see if we need to override the current redirect URL's return page parameter
        url = "../Users/AddUsersPage.aspx";
        // The control and then the page each fill placeholders in the URL. The control's version
        // needs a record only when the URL contains "{".
        url = this.ModifyRedirectUrl(url, "", false);
        url = Page.ModifyRedirectUrl(url, "", false);
        Page.CommitTransaction(sender);

      } catch (Exception ex) {
        // On failure ErrorOnPage is set, which makes PreRender skip rebinding, and no redirect
        // happens.
        Page.RollBackTransaction(sender);
        redirected = false;
        Page.ErrorOnPage = true;
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      } finally {
          DbUtils.EndTransaction();
      }
      if (redirected) {
        Page.ShouldSaveControlsToSession = true;
        // The redirect happens after finally, so the transaction has already ended.
        Page.Response.Redirect(url);
      } else {
        if (argument != null && ! redirected) {
          Page.ShouldSaveControlsToSession = true;
          Page.CloseWindow(true);
        }
      }
      
    }  

    protected virtual void UserId1_SelectedIndexChanged(object sender, EventArgs args)
    {

      
      // Set the currently selected value to the list
      string selectedValue = MiscUtils.GetValueSelectedPageRequest(this.UserId1);
      if(selectedValue != null && selectedValue.Length > 0 && 
        !MiscUtils.SetSelectedValue(this.UserId1, selectedValue) &&
        !MiscUtils.SetSelectedValue(this.UserId1, velnelio.Business.BaseRolesTable.UserId0.Format(selectedValue)) ) {
        
        string itemText = (string)velnelio.Business.BaseRolesTable.UserId0.Format(selectedValue);
        ListItem itemSelected = new ListItem(itemText, selectedValue);
        itemSelected.Selected = true;
        this.UserId1.Items.Insert(0, itemSelected);
      }
    }
    
    #endregion
    
		#region Special Properties

    public System.Web.UI.WebControls.TextBox Role { get {
        // The control is looked up by ID on every access, so the IDs here must match the markup.
        System.Web.UI.WebControls.TextBox ctrl = (System.Web.UI.WebControls.TextBox)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Role");
        return ctrl;
      } }
    public System.Web.UI.WebControls.Literal RoleLabel { get {
        System.Web.UI.WebControls.Literal ctrl = (System.Web.UI.WebControls.Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RoleLabel");
        return ctrl;
      } }
    public System.Web.UI.WebControls.Literal RolesTitle { get {
        System.Web.UI.WebControls.Literal ctrl = (System.Web.UI.WebControls.Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RolesTitle");
        return ctrl;
      } }
    public System.Web.UI.WebControls.DropDownList UserId1 { get {
        System.Web.UI.WebControls.DropDownList ctrl = (System.Web.UI.WebControls.DropDownList)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "UserId1");
        return ctrl;
      } }
    public System.Web.UI.WebControls.ImageButton UserId1AddRecordLink { get {
        System.Web.UI.WebControls.ImageButton ctrl = (System.Web.UI.WebControls.ImageButton)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "UserId1AddRecordLink");
        return ctrl;
      } }
    public System.Web.UI.WebControls.Literal UserIDLabel { get {
        System.Web.UI.WebControls.Literal ctrl = (System.Web.UI.WebControls.Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "UserIDLabel");
        return ctrl;
      } }
    #endregion
    
    
    #region Postback Data and Events
    
    /// <summary>
    /// This method returns the URL to this page (including query string parameters),
    /// and allows you to modify specific query string parameters by passing in new
    /// values.
    ///
    /// Note: If the record hasn't been initialized, it uses the QueryString collection.
    /// Otherwise, the record object provides all primary key values and the QueryString collection is ignored.
    /// </summary>
    /// <param name="url">The URL component (e.g. FileName.aspx) that you want to build on top of.</param>
    /// <param name="arg">A string argument that may be passed to the RaiseDataChanged event. You can read it from there.</param>
    /// <param name="bEncrypt">Whether to encrypt the URL or not. Valid values are true and false.</param>
    /// <returns>A string that contains the modified URL based on the current URL and its query string parameters</returns>
    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
    {

      velnelio.Business.RolesRecord rec = null;
      try {
        rec = this.GetRecord();
      } catch(Exception) {
        ;
      }
      // A failure to get the record is ignored unless the URL has "{" placeholders, which need
      // record values.
      if (rec == null && url.IndexOf("{") >= 0) {
        // Localized: Record is null...
        throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "velnelio"));
      }

      return this.ModifyRedirectUrl(url, arg, rec, bEncrypt);
    }
    #endregion
    


      #region Declared Page Accessor


      public new BaseApplicationPage Page
      {
          get
          {
          // The hosting page must derive from BaseApplicationPage, or this cast throws
          // InvalidCastException.
          return ((BaseApplicationPage)base.Page);
          }
      }
      #endregion

    
  } // .RolesRecordControl


#endregion
}
