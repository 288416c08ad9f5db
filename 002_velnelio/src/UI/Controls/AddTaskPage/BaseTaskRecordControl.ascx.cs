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
using System.Globalization;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

using velnelio.Business;
using velnelio.Data;


#endregion

namespace velnelio.UI.Controls.AddTaskPage
{
#region "Class BaseTaskRecordControl"

/// <summary>
/// Record control for one Task row. It loads the row named by the "Task" query-string key, binds it
/// to the date, description and user controls, and saves it back with a checksum concurrency check.
/// </summary>
public class BaseTaskRecordControl : BaseApplicationRecordControl
{
        #region "Constructor"

  public BaseTaskRecordControl()
  {
    // Setup the event handlers
    this.Init += new EventHandler(Control_Init);
    this.Load += new EventHandler(Control_Load);
    // PreRender runs after postback event handlers, so a save made in a handler is reloaded and
    // shown in the same response.
    this.PreRender += new EventHandler(Control_PreRender);
  }

        #endregion

        
  #region "Event Handlers"

  protected virtual void Control_Init(object sender, System.EventArgs e)
  {
    // Setup the pagestate

    System.Web.UI.AttributeCollection attrs;

    // Set up onclick for the add new link button of the foreign key field
    attrs = this.UserId1AddRecordLink.Attributes;
    // Passes the dropdown's UniqueID as Target and UserName as DFKA to the add-user page. The +=
    // appends to any RedirectUrl already set in markup.
    attrs["RedirectUrl"] += "?" + "Target" + "=" + UserId1.UniqueID + "&" + "DFKA" + "=" + "UserName";
    // The trailing "return false" cancels the postback when script runs, so the page opens in a
    // new window instead.
    this.UserId1AddRecordLink.Attributes["onClick"] = "window.open('" + this.UserId1AddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
    this.UserId1AddRecordLink.Click += new System.Web.UI.ImageClickEventHandler(UserId1AddRecordLink_Click);
    this.UserId1.SelectedIndexChanged += new System.EventHandler(this.UserId1_SelectedIndexChanged);
  }

  protected virtual void Control_Load(object sender, System.EventArgs e)
  {
  }

  /// <summary>
  /// Loads by RecordUniqueId when one is held, otherwise through the query-string filter. With no
  /// filter it binds an empty TaskRecord, which is how the add case starts.
  /// </summary>
  public virtual void LoadData()
  {
    if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
    {
      // Load the Record from the Database
      this.DataSource = velnelio.Business.BaseTaskTable.GetRecord(this.RecordUniqueId, true);
      return;
    }

    // Load the first record in the filtered set
    WhereClause wc = CreateWhereClause();
    if(wc == null || wc.RunQuery == false)
    {
      this.DataSource = new TaskRecord();
      // No search / filter clause defined. Do not show any records.
      return;
    }
    // Fetches at most 2 rows but binds only the first. It throws when the id matches nothing.
    TaskRecord[] recList = velnelio.Business.BaseTaskTable.GetRecords(wc, null, 0, 2);
    if (recList.Length == 0)
    {
        throw new Exception(Page.GetResourceValue("Err:NoRecRetrieved", "velnelio"));
    }
      
    this.DataSource = (TaskRecord)(BaseRecord.Copy(recList[0], false));
  }

  public override void DataBind()
  {
    base.DataBind();

    // Make sure that the DataSource is initialized
    if (this.DataSource == null) {
      return;
    }

      
    // For each field, check to see if a value is specified.  If a value is specified, then format the value approrpiately
    // otherwise set it to the default value if specified.  If not set the corresponding TextBox.Text property to an empty
    // string.
    

    // Set the value for CheckSum

    if (this.DataSource.GetCheckSumValue() != null) {
      // Keeps the checksum captured at first load. Overwriting it on every rebind would hide edits
      // made by others between load and save.
      if (this.CheckSum == null || this.CheckSum.Trim().Length == 0)
        this.CheckSum = this.DataSource.GetCheckSumValue().Value;
    }
      

    // Set the value for ExpectedEndDate
    ExpectedEndDate.Attributes.Add("onfocus", "toggleEnableDisableDateFormatter(this, '" + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("'", "").ToLower() + "');");
    ExpectedEndDate.Attributes.Add("onblur", "presubmitDateValidation(this, '" + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("'", "").ToLower() + "');");
    // An unset date shows the column default, formatted, rather than an empty box.
    if (this.DataSource.ExpectedEndDateSpecified) 
    {
      string formattedValue = this.DataSource.Format(velnelio.Business.BaseTaskTable.ExpectedEndDate);
      this.ExpectedEndDate.Text = formattedValue;
    }
    else
    {
      this.ExpectedEndDate.Text = velnelio.Business.BaseTaskTable.ExpectedEndDate.Format(velnelio.Business.BaseTaskTable.ExpectedEndDate.DefaultValue);
    }

    // Set the value for StartedDate
    StartedDate.Attributes.Add("onfocus", "toggleEnableDisableDateFormatter(this, '" + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("'", "").ToLower() + "');");
    StartedDate.Attributes.Add("onblur", "presubmitDateValidation(this, '" + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("'", "").ToLower() + "');");
    if (this.DataSource.StartedDateSpecified) 
    {
      string formattedValue = this.DataSource.Format(velnelio.Business.BaseTaskTable.StartedDate);
      this.StartedDate.Text = formattedValue;
    }
    else
    {
      this.StartedDate.Text = velnelio.Business.BaseTaskTable.StartedDate.Format(velnelio.Business.BaseTaskTable.StartedDate.DefaultValue);
    }

    // Set the value for TaskDscription
    if (this.DataSource.TaskDscriptionSpecified) 
    {
      string formattedValue = this.DataSource.Format(velnelio.Business.BaseTaskTable.TaskDscription);
      this.TaskDscription.Text = formattedValue;
    }
    else
    {
      this.TaskDscription.Text = velnelio.Business.BaseTaskTable.TaskDscription.Format(velnelio.Business.BaseTaskTable.TaskDscription.DefaultValue);
    }

    // Set the value for UserId1
    
    if (this.DataSource.UserId0Specified) {
      // 100 caps the users loaded. A selected user beyond that cap is inserted separately by
      // PopulateUserId1DropDownList.
      PopulateUserId1DropDownList(this.DataSource.UserId0.ToString(), 100); 
    } else {
      // A new record preselects the column default. A saved record with no user gets no selection.
      if (!this.DataSource.IsCreated)
        PopulateUserId1DropDownList(velnelio.Business.BaseTaskTable.UserId0.DefaultValue, 100);
      else
        PopulateUserId1DropDownList(null, 100);
    }

      
    // Setup the IsNewRecord flag
    IsNewRecord = true;

    // If this is an existing record then set the recordUniqueId to the result from GetID()
    if (this.DataSource.IsCreated)
    {
      IsNewRecord = false;
      // Holding the key makes later postbacks reload by id instead of by query string.
      RecordUniqueId = this.DataSource.GetID().ToXmlString();
    }
	
  }

  public virtual void SaveData()
  {
    // Important! If the data in the database changes between the time the Page loads and the
    // time when the Save button is clicked, your changes will overwrite the new changes.  To
    // prevent this, the Page employs optimistic concurrency. The LoadData method, which is 
    // automatically called when the Page is loaded, saves a CheckSum value that is the concatenation
    // of all columns in the table.  A CheckSum value is like a signature for the data in the table.
    // Therefore, if a row is changed between the time you load the page and the time when you 
    // click on Save, the application will detect this by recalculating the CheckSum and raise
    // a concurrency error, instead of saving the record.

    LoadData();
    // This must follow LoadData, so the checksum kept since first load is compared against the row
    // as it is now.
    if (this.DataSource.GetCheckSumValue() != null) 
    {
      if (this.CheckSum != null && this.CheckSum != this.DataSource.GetCheckSumValue().Value) 
      {
        throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "velnelio"));
        }
    }

    // Call Validate to fire any Custom Validators that are defined
    this.Validate();

    // Read the webcontrols data into the DataSource
    this.GetUIData();
      
    // Save the record
    
    // Check to see if there has been a change in the current values of the fields compared to the database?
    // if not, do not save the record - this will avoid concurrent updates from overwriting changes
    
    if (this.DataSource.IsAnyValueChanged) 
    {
      this.DataSource.Save();
    }
      
          
    // These flags make PreRender reload and rebind the saved row. Clearing CheckSum lets that
    // rebind capture the new checksum.
    this.DataChanged = true;
    this.ResetData = true;
    this.CheckSum = "";
      
  }

  /// <summary>
  /// When the table has any binary column, the record is replaced by a fresh TaskRecord before
  /// parsing. Only the four fields below are then set on it.
  /// </summary>
  public virtual void GetUIData()
  {
    bool hasBinaryField = false;
    foreach(BaseColumn col in BaseTaskRecord.TableUtils.TableDefinition.Columns)
    {
      if(col.ColumnType == BaseColumn.ColumnTypes.Binary)
      {
        hasBinaryField = true;
        break;
      }
    }
    if(hasBinaryField)
    {
      // Creating a new record creates the record instance with the correct binary stubs
      this.DataSource = new TaskRecord();
    }
    
    this.DataSource.Parse(this.ExpectedEndDate.Text, velnelio.Business.BaseTaskTable.ExpectedEndDate);
    this.DataSource.Parse(this.StartedDate.Text, velnelio.Business.BaseTaskTable.StartedDate);
    this.DataSource.Parse(this.TaskDscription.Text, velnelio.Business.BaseTaskTable.TaskDscription);
    // Reads the posted value from the request. The "Please Select" item posts "--PLEASE_SELECT--".
    this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.UserId1), velnelio.Business.BaseTaskTable.UserId0);
  }

  /// <summary>
  /// Returns null when the address has no Task parameter, and LoadData treats that as a new record.
  /// The id may be an XML key or a raw TaskID value.
  /// </summary>
  public virtual WhereClause CreateWhereClause()
  {
    
    // Clears the table instance's InnerFilter so a filter set elsewhere does not narrow this
    // lookup.
    velnelio.Business.TaskTable.Instance.InnerFilter = null;
    WhereClause wc = new WhereClause();

    string recId = Page.Request.QueryString["Task"];

    // Load the record based on the record id
    if(recId == null || recId.Length == 0) return null;
    // Save current record id in session
    HttpContext.Current.Session["SelectedID"] = recId;
    if(KeyValue.IsXmlKey(recId))
    {
    
      KeyValue pkValue = KeyValue.XmlToKey(recId);
      wc.iAND(velnelio.Business.BaseTaskTable.TaskID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, pkValue.GetColumnValue(velnelio.Business.BaseTaskTable.TaskID).ToString());
    }
    else
    {
      wc.iAND(velnelio.Business.BaseTaskTable.TaskID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, recId);
    }
      
    return wc;
  }
      
  public virtual BaseClasses.Data.WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
  {
    
    velnelio.Business.TaskTable.Instance.InnerFilter = null;
    BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();
    string searchType = (string)HttpContext.Current.Session["AppRelatvieVirtualPath"];

    return wc;
  }

  /// <summary>
  /// Builds the display text for one type-ahead hit, trimmed to about columnLength characters with
  /// "..." marking cut text. It adds that text to resultList unless it is already there, and
  /// returns true only when it adds it. Matching ignores case.
  /// </summary>
  public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
  {
    // Try to match the results from the result items starting from the beginning of each word
    int startAt = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
    string strTemp = null;
    bool search = false;
    bool retVal = false;
      
    // Display text that matches query from the very beginning of each word.
    if(StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && startAt != 0)
    {
      Regex reg = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
      if(reg.IsMatch(resultItem))
      {
       startAt = reg.Match(resultItem).Index;
       search = true;
      }

      if(startAt >= 0 && resultItem[startAt].ToString() != " ") 
      {
        Regex reg1 = new Regex(@"\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
        if(reg1.IsMatch(resultItem))
        {
          startAt = reg1.Match(resultItem).Index;
          search = true;
        }
      }
    }

    // A hit counts when the prefix starts the string, when a word-start match was found, or when
    // the mode is anywhereinstring.
    if(startAt == 0 || search == true || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
    {
      // at the beginning of the whole string
      if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
      {
        Regex reg1 = new Regex(@"\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
        if(StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
        {
          if(reg1.IsMatch(resultItem))
          {
            startAt = reg1.Match(resultItem).Index;
            search = true;
          }
        }
        // Room for each ellipsis comes out of columnLength. With columnLength 20 and a
        // 30-character item, a match at 0 gives 17 characters plus "...", and a match at 5 gives
        // "..." plus 14 characters plus "...".
        if((resultItem.Length - startAt) <= columnLength)
        {
          if(startAt == 0)
          {//if startAt==0 and length is less than columnLength then no point displaying this ellipse
            strTemp = resultItem;
          }
          else
          {
            strTemp = "..." + resultItem.Substring(startAt, resultItem.Length - startAt);
          }
        }
        else
        {
          if(startAt == 0)
          {
            strTemp = resultItem.Substring(startAt, columnLength - 3) + "...";
          }
          else
          {
            strTemp = "..." + resultItem.Substring(startAt, columnLength - 6) + "...";
          }
        }
      }
      else if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
      {
        // Centres the match. With columnLength 20, endLength is 10, so a match at 40 in a long
        // item shows "..." plus characters 30 to 49 plus "...".
        int endLength = (columnLength/2);
        if(resultItem.Length <= columnLength)
        {
          strTemp = resultItem;
        }
        else if(startAt + prefixText.Length == columnLength) 
        {
          strTemp = resultItem.Substring(0, columnLength) + "...";
        }
        else if((resultItem.Length - startAt) < (columnLength - endLength))
        {
          strTemp = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
        }
        else if(startAt <= endLength)
        { // we must show ... at the end of the string.
          strTemp = resultItem.Substring(0, columnLength) + "...";
        }
        else
        {
          strTemp = "..." + resultItem.Substring(startAt - endLength, columnLength) + "...";
        }
      }
      else if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
      {
        // Extends the cut to the first whitespace after the match start, so the matched word shows
        // whole. With no whitespace, the cut falls at the end of the string.
        Regex reg1 = new Regex(@"\s", RegexOptions.IgnoreCase);
        if(reg1.IsMatch(resultItem, (startAt + 1)))
        {
          startAt = reg1.Match(resultItem,(startAt + 1)).Index;
        }
        else
        {
          startAt = resultItem.Length;
        }
        if(startAt > resultItem.Length)
        {
          startAt = resultItem.Length;
        }
        if(startAt <= columnLength)
        {
          if(startAt == resultItem.Length)
          {//if End is the length of the resultItem string no sense adding ... at the end
            strTemp = resultItem.Substring(0, startAt);
          }
          else
          {
            strTemp = resultItem.Substring(0, startAt)+ "...";
          }
        }
        else 
        {
          if(startAt == resultItem.Length)
          {
            strTemp = "..." + resultItem.Substring(startAt-(columnLength-3), columnLength-3);
          }
          else
          {
            strTemp = "..." + resultItem.Substring(startAt-(columnLength-6), columnLength-6) + "...";
          }
        }
      }

      //in strTemp we have after search string can contain new line characters - we will remove those characters 
      //before returning the resultitem
      int prefixFrom = strTemp.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
      if(prefixFrom < 0) prefixFrom = 0;
      Regex removeLnCh = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase);
      int removeLnChfrom = -1;
      //search for ln cahr after prefix text
      if(removeLnCh.IsMatch(strTemp, prefixFrom))
      {
        removeLnChfrom = removeLnCh.Match(strTemp, prefixFrom).Index;
      }
      // Keeps the trailing "..." when the text is cut at a line break after the match.
      if(removeLnChfrom > -1)
      {
        if(strTemp.EndsWith("..."))
        {
          strTemp = strTemp.Substring(0, removeLnChfrom) + "...";
        }
        else
        {
          strTemp = strTemp.Substring(0, removeLnChfrom);
        }
      }
      //search for ln char in strTemp hetting to the prefiix text right to left
      removeLnCh = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
      removeLnChfrom = -1;
      //search for ln cahr after prefix text
      if(removeLnCh.IsMatch(strTemp, prefixFrom))
      {
        removeLnChfrom = removeLnCh.Match(strTemp, prefixFrom).Index;
      }
      if(removeLnChfrom > -1)
      {
        //search for ln cahr after prefix text
        if(strTemp.StartsWith("..."))
        {
          // Adding the match length skips the newline itself, whether it is one character or two.
          strTemp = "..." + strTemp.Substring(removeLnChfrom + removeLnCh.Match(strTemp, prefixFrom).Length);
        }
        else
        {
          strTemp = strTemp.Substring(removeLnChfrom + removeLnCh.Match(strTemp, prefixFrom).Length);
        }
      }

      // Identical texts from different records yield a single suggestion.
      if(strTemp != null && !resultList.Contains(strTemp))
      {
        resultList.Add(strTemp);
        retVal = true;
      }
    }
    return retVal;
  }

  public virtual void Validate()
  {
  }

  /// <summary>
  /// A record that was never saved has no key, so there is nothing to delete.
  /// </summary>
  public virtual void Delete()
  {
    if(this.IsNewRecord)
      return;
    BaseClasses.Data.KeyValue pkValue = BaseClasses.Data.KeyValue.XmlToKey(this.RecordUniqueId);
    velnelio.Business.BaseTaskTable.DeleteRecord(pkValue);
  }

  /// <summary>
  /// Reload and rebind run inside a transaction, and EndTransaction runs either way. Any exception
  /// becomes a script alert rather than a failed page.
  /// </summary>
  private void Control_PreRender(object sender, System.EventArgs e)
  {
    try
    {  
      DbUtils.StartTransaction();
      // Skipped when the page already has an error, so the values the user typed stay in the
      // controls.
      if(!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) 
      {
        this.LoadData();
        this.DataBind();
      }
        
    }
    catch(Exception ex)
    {
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
    
  }

      
  /// <summary>
  /// Empty stored values are ignored, so the defaults (new record, empty checksum) remain.
  /// </summary>
  protected override void LoadViewState(object savedState)
  {
    base.LoadViewState(savedState);
    string isNewRecord = (string) ViewState["IsNewRecord"];
    if(isNewRecord != null && isNewRecord.Length > 0) {
      this.IsNewRecord = Boolean.Parse(isNewRecord);
    }
    string sCheckSum = (string)ViewState["CheckSum"];
    if(sCheckSum != null && sCheckSum.Length > 0) {
      this.CheckSum = sCheckSum;
    }
  }

  /// <summary>
  /// IsNewRecord and CheckSum round-trip through view state, so the first-load checksum survives to
  /// the save postback.
  /// </summary>
  protected override object SaveViewState() 
  {
    ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
    ViewState["CheckSum"] = this.CheckSum;
    return (base.SaveViewState());
  }
      

  
  
    
  public virtual WhereClause CreateWhereClause_UserId1DropDownList()
  {
        
    WhereClause wc = new WhereClause();
    // Create a where clause to filter data for the lookup
    return wc;
  }

  /// <summary>
  /// Rebuilds the list on each bind. It loads up to maxItems users ordered by user name, puts the
  /// selected value first if it is not among them, then puts "Please Select" at index 0 above
  /// everything.
  /// </summary>
  protected virtual void PopulateUserId1DropDownList(string selectedValue, int maxItems)
  {
    WhereClause wc = CreateWhereClause_UserId1DropDownList();
    OrderBy orderBy = new OrderBy(false, true);
      
    orderBy.Add(velnelio.Business.BaseUsersTable.UserName0, OrderByItem.OrderDir.Asc);

    UserId1.Items.Clear();
    foreach (UsersRecord itemValue in velnelio.Business.BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems))
    {
      // Create the item and add to the list.
      string cvalue = null;
      string fvalue = null;
      // A user with no id yields an item with null text and value.
      if (itemValue.UserId0Specified) {
        cvalue = itemValue.UserId0.ToString();
        fvalue = itemValue.Format(velnelio.Business.BaseUsersTable.UserName0);
      }
      ListItem item = new ListItem(fvalue, cvalue);
      UserId1.Items.Add(item);
    }
      

    // Setup the selected item.
    if (selectedValue != null && selectedValue.Length > 0) {
      // Tries the raw value, then its formatted form, before adding it as a new item.
      if(!MiscUtils.SetSelectedValue(UserId1, selectedValue) && !MiscUtils.SetSelectedValue(UserId1, velnelio.Business.BaseTaskTable.UserId0.Format(selectedValue))) {
        string fvalue = velnelio.Business.BaseTaskTable.UserId0.Format(selectedValue);
        ListItem item = new ListItem(fvalue, selectedValue);
        item.Selected = true;
        UserId1.Items.Insert(0, item);
      }
    }
      
	  
    // Add a Please Select item                 
    UserId1.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));
      
  }
      
  public virtual void UserId1AddRecordLink_Click(object sender, ImageClickEventArgs args)
  {
    string url = "../Users/AddUsersPage.aspx";
    bool retVal = true;
    string sStackTrace = null;
    try
    {
      DbUtils.StartTransaction();
      // The control's URL substitution runs first, then the page's.
      url = this.ModifyRedirectUrl(url, "", false);
      url = this.Page.ModifyRedirectUrl(url, "", false);
        
      this.Page.CommitTransaction(sender);
    }
    catch(Exception ex)
    {
      this.Page.RollBackTransaction(sender);
      retVal = false;
      this.Page.ErrorOnPage = true;
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally 
    {
      DbUtils.EndTransaction();
    }
    // The redirect stays outside the try. Response.Redirect(url) ends the response with a thread
    // abort, which the catch would otherwise treat as a failure.
    if(retVal)
    {
      this.Page.ShouldSaveControlsToSession = true;
      Response.Redirect(url);
    }
    else if (sStackTrace != null && !retVal)
    {
      this.Page.ShouldSaveControlsToSession = true;
      this.Page.CloseWindow(true);
    }
  }
      
  protected virtual void UserId1_SelectedIndexChanged(object sender, EventArgs args)
  {
    // When the DropDownList value changes, check to see if 
    // we need to reselect the current value. If so, the current
    // value may be outside the values loaded in the dropdown 
    // based on the 'maximum items in dropdown' value. Hence
    // append the missing value explicitly to ensure it is
    // re-selected.
    string sNewSel = MiscUtils.GetValueSelectedPageRequest(UserId1);
    if (sNewSel != null && sNewSel.Length > 0)
    {
      if (!MiscUtils.SetSelectedValue(UserId1, sNewSel) && !MiscUtils.SetSelectedValue(UserId1, velnelio.Business.BaseTaskTable.UserId0.Format(sNewSel))) 
      {
        string sNewFValue = velnelio.Business.BaseTaskTable.UserId0.Format(sNewSel);
        ListItem itm = new ListItem(sNewFValue,sNewSel);
        itm.Selected = true;
        UserId1.Items.Insert(0, itm);
      }
    }
  }
      

  #endregion

  #region "Properties"
      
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
  private bool _IsNewRecord =  true;
      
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
  /// Kept in view state so it survives postbacks. It is null until an existing record has been
  /// bound.
  /// </summary>
  public string RecordUniqueId
  {
    get
    {
      return(string)this.ViewState["BaseTaskRecordControl_Rec"];
    }
    set
    {
      this.ViewState["BaseTaskRecordControl_Rec"] = value;
    }
  }
  
  public TaskRecord DataSource
  {
    get
    {
      return (TaskRecord)this._DataSource;
    }
    set
    {
      this._DataSource = value;
    }
  }
  private TaskRecord _DataSource = null;
    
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
  private string _checkSum = "";
  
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
  private int _TotalPages = 1;
  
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
  

  /// <summary>
  /// GetRecord failures are ignored here. The only hard stop is a URL containing "{" placeholders
  /// with no record to fill them.
  /// </summary>
  public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
  {
    TaskRecord rec = null;
    try
    {
      rec = this.GetRecord();
    }
    catch(Exception)
    {
      // The record may not be available; fall through.
    }
    if (rec == null && url.IndexOf("{") >= 0)
    {
      throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "velnelio"));
    }
    return ModifyRedirectUrl(url, arg, rec, bEncrypt);
  }

  public TextBox ExpectedEndDate
  {
    get
    {
      return (TextBox)MiscUtils.FindControlRecursively(this, "ExpectedEndDate");
    }
  }

  public Literal ExpectedEndDateLabel
  {
    get
    {
      return (Literal)MiscUtils.FindControlRecursively(this, "ExpectedEndDateLabel");
    }
  }

  public TextBox StartedDate
  {
    get
    {
      return (TextBox)MiscUtils.FindControlRecursively(this, "StartedDate");
    }
  }

  public Literal StartedDateLabel
  {
    get
    {
      return (Literal)MiscUtils.FindControlRecursively(this, "StartedDateLabel");
    }
  }

  public TextBox TaskDscription
  {
    get
    {
      return (TextBox)MiscUtils.FindControlRecursively(this, "TaskDscription");
    }
  }

  public Literal TaskDscriptionLabel
  {
    get
    {
      return (Literal)MiscUtils.FindControlRecursively(this, "TaskDscriptionLabel");
    }
  }

  public Literal TaskTitle
  {
    get
    {
      return (Literal)MiscUtils.FindControlRecursively(this, "TaskTitle");
    }
  }

  public DropDownList UserId1
  {
    get
    {
      return (DropDownList)MiscUtils.FindControlRecursively(this, "UserId1");
    }
  }

  public ImageButton UserId1AddRecordLink
  {
    get
    {
      return (ImageButton)MiscUtils.FindControlRecursively(this, "UserId1AddRecordLink");
    }
  }

  public Literal UserIDLabel
  {
    get
    {
      return (Literal)MiscUtils.FindControlRecursively(this, "UserIDLabel");
    }
  }

  /// <summary>
  /// Never returns null. With no DataSource it returns a new, empty record.
  /// </summary>
  public TaskRecord GetRecord()
  {
    if (this.DataSource != null)
      return this.DataSource;
    return new TaskRecord();
  }

  /// <summary>
  /// Hides Control.Page with the application page type so its helpers can be called without casts.
  /// </summary>
  public BaseApplicationPage Page
  {
    get
    {
      return ((BaseApplicationPage)base.Page);
    }
  }

  #endregion
}
#endregion
     
  
public class TaskRecordControl : BaseTaskRecordControl
{
  // This is the Record User Control Class where you can add any
  // customization for the TaskRecordControl.

  // The BaseTaskRecordControl class implements the LoadData, DataBind and
  // other methods to load and display the data in the record control.

  #region "Class Declaration"

  public TaskRecordControl()
  {
  }

  #endregion

  #region "Customizable Code Section"
  #endregion

}
}
