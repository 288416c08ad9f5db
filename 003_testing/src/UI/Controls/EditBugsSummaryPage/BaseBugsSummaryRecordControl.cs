#region "Imports"

using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

using testing.Business;
  
#endregion
  
namespace testing.UI.Controls.EditBugsSummaryPage
{
/// <summary>
/// This is the base record control for the edit page. It loads one BugsSummary record, binds it to
/// the form, and saves or deletes it. It uses a checksum to refuse saves over changes made by
/// others.
/// </summary>
public class BaseBugsSummaryRecordControl : BaseApplicationRecordControl
{
        public BaseBugsSummaryRecordControl()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }

        //To customize, override this method in BugsSummaryRecordControl.
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
            //To customize, override this method in BugsSummaryRecordControl.
            this.Assigned.SelectedIndexChanged += new EventHandler(Assigned_SelectedIndexChanged);
            this.FixedBy.SelectedIndexChanged += new EventHandler(FixedBy_SelectedIndexChanged);
            this.PriorityID.SelectedIndexChanged += new EventHandler(PriorityID_SelectedIndexChanged);
            this.StatusID.SelectedIndexChanged += new EventHandler(StatusID_SelectedIndexChanged);
        }

        //To customize, override this method in BugsSummaryRecordControl.
        protected virtual void Control_Load(object sender, System.EventArgs e)
        {
        }

        #region "Helper properties"
        
  /// <summary>
  /// A control starts out treated as new until DataBind sees an existing record.
  /// </summary>
  private bool _IsNewRecord = true;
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

  private bool _DataChanged = false;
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

  private bool _ResetData = false;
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

  /// <summary>
  /// This is the bound record's key as an XML string. It is kept in view state so that every
  /// postback can find the same row.
  /// </summary>
  public string RecordUniqueId
  {
    get
    {
      return (string)this.ViewState["BaseBugsSummaryRecordControl_Rec"];
    }
    set
    {
      this.ViewState["BaseBugsSummaryRecordControl_Rec"] = value;
    }
  }
  
  // store selected record's data end check sum values
  private BugsSummaryRecord _DataSource = null;
	public BugsSummaryRecord DataSource 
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

  private String _checkSum;
  public virtual String CheckSum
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
  private int _TotalPages = 1;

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
  private int _PageIndex = 0;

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
  private bool _DisplayLastPage = true; // default
        #endregion
        #region "Helper functions"
        
///////////////////////////////////////////////////////
// This method set data to the user interface controls.
///////////////////////////////////////////////////////
public virtual void LoadData()
{
	// A key already kept in view state takes precedence over the page address. Once a record is
	// bound, postbacks reload that same row.
	if(this.RecordUniqueId != null && this.RecordUniqueId.Length > 0) {
		this.DataSource = testing.Business.BaseBugsSummaryTable.GetRecord(this.RecordUniqueId, true);
		return;
	}

	WhereClause wc = this.CreateWhereClause();
	// When no query is to run, the form edits a new record. It is only written to the database
	// when the user submits.
	if(wc != null && wc.RunQuery) {
	// Retrieve the record from the database
		BugsSummaryRecord[] recList = testing.Business.BaseBugsSummaryTable.GetRecords(wc, null, 0, 2);
		// The address named a key that matches no row, for example a report deleted meanwhile.
		if(recList.Length == 0) {
		  throw new Exception(Page.GetResourceValue("Err:NoRecRetrieved", "testing"));
		}

		this.DataSource = testing.Business.BaseBugsSummaryTable.GetRecord(recList[0].GetID().ToXmlString(), true);
		return;
	}
	
	// Since no primary key value is avaliable, create a new record.
	// The record will be saved when the user submits the form.
	this.DataSource = new testing.Business.BugsSummaryRecord();
	return;
}

///////////////////////////////////////////////////////
// Populate data from the data source onto the page's
// user interface (UI) controls.
// This method is called by OnInit and OnLoad only when the 
// the page is opened for the first time (Page.IsPostBack = false)
// or when the developer explicity calls this function.
///////////////////////////////////////////////////////
public override void DataBind()
{
    base.DataBind();
    
    if (this.DataSource == null)
    {
      return;
    }
    
    // For checking if data source has changed
    if(this.DataSource.GetCheckSumValue() != null) {
      // Only the first bind stores the checksum. Later binds keep it, so SaveData can still detect
      // a change made by another user since the form was first shown. SaveData empties it so the
      // next bind takes a fresh value.
      if (this.CheckSum == null || this.CheckSum.Trim().Length == 0) {
        this.CheckSum = this.DataSource.GetCheckSumValue().Value;
      }
    }

    // Format dropdown lists before the actual call to DBbind() so that they are visible if autopostback is turned on.
    if (this.DataSource.AssignedSpecified) {
      // Each list is filled with at most 100 rows from its lookup table.
      this.PopulateAssignedDropDownList(this.DataSource.Assigned.ToString(), 100);
    } else {
      // A record not yet created shows the column's default value. An existing record with no
      // value gets only the Please Select item chosen.
      if (!this.DataSource.IsCreated) {
        this.PopulateAssignedDropDownList(testing.Business.BaseBugsSummaryTable.Assigned.DefaultValue, 100);
      } else {
        this.PopulateAssignedDropDownList(null , 100);
      }
    }

    // The current culture's short date pattern is passed to the client scripts with single quotes
    // removed, because a quote would end the JavaScript string. For example, "M/d/yyyy" is passed
    // as "m/d/yyyy".
    Date1.Attributes.Add("onfocus", "toggleEnableDisableDateFormatter(this, '" + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("'", "").ToLower() + "');");

    Date1.Attributes.Add("onblur", "presubmitDateValidation(this, '" + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("'", "").ToLower() + "');");

    if (this.DataSource.Date0Specified) {
      string formattedValue = this.DataSource.Format(testing.Business.BugsSummaryTable.Date0);
      this.Date1.Text = formattedValue;
    } else {
      this.Date1.Text = testing.Business.BugsSummaryTable.Date0.Format(testing.Business.BugsSummaryTable.Date0.DefaultValue);
    }

    if (this.DataSource.DescriptionSpecified) {
      string formattedValue = this.DataSource.Format(testing.Business.BugsSummaryTable.Description);
      this.Description.Text = formattedValue;
    } else {
      this.Description.Text = testing.Business.BugsSummaryTable.Description.Format(testing.Business.BugsSummaryTable.Description.DefaultValue);
    }

    if (this.DataSource.EnvironmentSpecified) {
      string formattedValue = this.DataSource.Format(testing.Business.BugsSummaryTable.Environment);
      this.Environment.Text = formattedValue;
    } else {
      this.Environment.Text = testing.Business.BugsSummaryTable.Environment.Format(testing.Business.BugsSummaryTable.Environment.DefaultValue);
    }

    if (this.DataSource.FixedBySpecified) {
      this.PopulateFixedByDropDownList(this.DataSource.FixedBy.ToString(), 100);
    } else {
      if (!this.DataSource.IsCreated) {
        this.PopulateFixedByDropDownList(testing.Business.BaseBugsSummaryTable.FixedBy.DefaultValue, 100);
      } else {
        this.PopulateFixedByDropDownList(null , 100);
      }
    }

    if (this.DataSource.NoteSpecified) {
      string formattedValue = this.DataSource.Format(testing.Business.BugsSummaryTable.Note);
      this.Note.Value = formattedValue;
      // The editor language follows the current UI culture in both branches.
      this.Note.DefaultLanguage = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
    } else {
      this.Note.DefaultLanguage = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
      this.Note.Value = testing.Business.BugsSummaryTable.Note.Format(testing.Business.BugsSummaryTable.Note.DefaultValue);
    }

    if (this.DataSource.PriorityIDSpecified) {
      this.PopulatePriorityIDDropDownList(this.DataSource.PriorityID.ToString(), 100);
    } else {
      if (!this.DataSource.IsCreated) {
        this.PopulatePriorityIDDropDownList(testing.Business.BaseBugsSummaryTable.PriorityID.DefaultValue, 100);
      } else {
        this.PopulatePriorityIDDropDownList(null , 100);
      }
    }

    if (this.DataSource.StatusIDSpecified) {
      this.PopulateStatusIDDropDownList(this.DataSource.StatusID.ToString(), 100);
    } else {
      if (!this.DataSource.IsCreated) {
        this.PopulateStatusIDDropDownList(testing.Business.BaseBugsSummaryTable.StatusID.DefaultValue, 100);
      } else {
        this.PopulateStatusIDDropDownList(null , 100);
      }
    }

    if (this.DataSource.StepsToReproduceSpecified) {
      string formattedValue = this.DataSource.Format(testing.Business.BugsSummaryTable.StepsToReproduce);
      this.StepsToReproduce.Text = formattedValue;
    } else {
      this.StepsToReproduce.Text = testing.Business.BugsSummaryTable.StepsToReproduce.Format(testing.Business.BugsSummaryTable.StepsToReproduce.DefaultValue);
    }
    // The current user's ID is shown here. GetUIData writes it back to UserId0 on every save, so
    // the last user to save is recorded.
    this.UserId1.Text = this.Page.SystemUtils.GetUserID();

    // IsNewRecord and RecordUniqueId are set only for a record that exists in the database. A new
    // record keeps no key, so later loads and Delete do not try to find it.
    this.IsNewRecord = true;
    if (this.DataSource.IsCreated) {
      this.IsNewRecord = false;
      this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
    }
}
//////////////////////////////////////////////
// This method saves the data into the database.
// This method should be moved to the Business class.
///////////////////////////////////////////////
public virtual void SaveData()
{
	// Reload the data source to ensure that we have the latest copy of data.
	this.LoadData();

  // For checking if data source has changed
  if(this.DataSource.GetCheckSumValue() != null && this.CheckSum != null && this.CheckSum != this.DataSource.GetCheckSumValue().Value) {
    // The checksum kept from the first bind is compared with the record just reloaded. A mismatch
    // means the row changed after this form was shown, so the save stops here and nothing from the
    // form is parsed or written.
    throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "testing"));
  }

	// Validate runs before any form value is copied into the record.
	this.Validate();
	this.GetUIData();
	// Save runs only when a parsed value differs from the reloaded record. The flags below are set
	// either way.
	if(this.DataSource.IsAnyValueChanged) {
		this.DataSource.Save();
	}
	// These flags make Control_PreRender reload the record and rebind the form. This happens even
	// when no value changed and nothing was saved.
	this.DataChanged = true;
	this.ResetData = true;
	// Emptied so the rebind in PreRender records the checksum of the row as just saved. Otherwise
	// the next save on this form would compare against the old value and be refused.
	this.CheckSum = "";
}
///////////////////////////////////////////////////
// This method set data transfer object's properties
// (BugsSummaryRecord domain object) with 
// the value of the UI controls.
///////////////////////////////////////////////////
public virtual void GetUIData()
{
    this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.Assigned), testing.Business.BugsSummaryTable.Assigned);
    this.DataSource.Parse(this.Date1.Text, testing.Business.BugsSummaryTable.Date0);
    this.DataSource.Parse(this.Description.Text, testing.Business.BugsSummaryTable.Description);
    this.DataSource.Parse(this.Environment.Text, testing.Business.BugsSummaryTable.Environment);
    this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.FixedBy), testing.Business.BugsSummaryTable.FixedBy);
    // The image is replaced only when a file with a name and a non-zero length was posted.
    // Otherwise the stored attachment stays as it is.
    if (this.ImageAttachment.PostedFile != null && this.ImageAttachment.PostedFile.FileName.Length > 0 && this.ImageAttachment.PostedFile.ContentLength > 0) {
      this.DataSource.Parse(MiscUtils.GetFileContent(this.ImageAttachment.PostedFile), testing.Business.BugsSummaryTable.ImageAttachment);
    }
    this.DataSource.Parse(this.Note.Value, testing.Business.BugsSummaryTable.Note);
    this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.PriorityID), testing.Business.BugsSummaryTable.PriorityID);
    this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.StatusID), testing.Business.BugsSummaryTable.StatusID);
    this.DataSource.Parse(this.StepsToReproduce.Text, testing.Business.BugsSummaryTable.StepsToReproduce);
    // The literal's text is HTML-decoded before it is parsed into UserId0, so the saved value is
    // the plain user ID.
    this.DataSource.Parse(HttpUtility.HtmlDecode(this.UserId1.Text), testing.Business.BugsSummaryTable.UserId0);
}
        #endregion
        #region "Methods to query custom data sources for the various list controls and bound controls"
        
public virtual WhereClause CreateWhereClause()
{
    testing.Business.BugsSummaryTable.Instance.InnerFilter = null;
    WhereClause wc = new WhereClause();
    // CreateWhereClause() Compose the WHERE clause consiting of:
    // 1. Static clause defined at design time.
    // 2. User selected search criteria.

    string tmpstr;
    // The page address must carry a BugsSummary parameter. Without it no record can be chosen, and
    // loading fails with a resource message naming that parameter.
    tmpstr = Page.Request.QueryString["BugsSummary"];
    if(tmpstr == null || tmpstr.Length == 0)
    {
      throw new Exception(Page.GetResourceValue("Err:UrlParamMissing", "testing").Replace("{URL}", "BugsSummary"));
    }

    // The raw parameter is also kept in session under SelectedID, and it is stored before it is
    // parsed.
    HttpContext.Current.Session["SelectedID"] = tmpstr;
    // The parameter may be an XML-encoded key or a plain BugId value. Both end up as one equality
    // filter on BugId.
    if(KeyValue.IsXmlKey(tmpstr))
    {
	    KeyValue pkValue = KeyValue.XmlToKey(tmpstr);
      wc.iAND(testing.Business.BaseBugsSummaryTable.BugId, BaseFilter.ComparisonOperator.EqualsTo, pkValue.GetColumnValue(testing.Business.BaseBugsSummaryTable.BugId).ToString());
    }
    else
    {
      wc.iAND(testing.Business.BaseBugsSummaryTable.BugId, BaseFilter.ComparisonOperator.EqualsTo, tmpstr);
	  }

    return wc;
}

      public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
      {
        testing.Business.BugsSummaryTable.Instance.InnerFilter = null;
        WhereClause wc = new WhereClause();
        // Compose the WHERE clause consiting of:
        // 1. Static clause defined at design time.
        // 2. User selected search criteria.

        string connDesc = (string)HttpContext.Current.Session["AppRelatvieVirtualPath"];

        return wc;
      }

      public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
      {
        // This is the case-insensitive position of the prefix within the item, or -1 when the
        // prefix does not occur.
        int val = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
        String str = null;
        bool isFirstCharSpace = false;
        bool isMatchFound = false;

        // just for matching whole words beginning with search string
        if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring")) {
          // In word-start mode, a match that is not at position 0 counts only when it follows one
          // of the word separators.
          if (val != 0) {
            Regex r = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
            if (r.IsMatch(resultItem)) {
              val = r.Match(resultItem).Index;
              isFirstCharSpace = true;
            }

            if (val >= 0 && resultItem[val].ToString() != " ") {
              Regex r1 = new Regex(@"\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
              if (r1.IsMatch(resultItem)) {
                val = r1.Match(resultItem).Index;
                isFirstCharSpace = true;
              }
            }
          }
        }

        // An item is kept only when the match starts the text or a word, or when matches anywhere
        // in the string are allowed.
        if ((val == 0 || isFirstCharSpace) || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
        {
          if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
          {
            //Starts With Case
            Regex r2 = new Regex(@"\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
            if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && r2.IsMatch(resultItem))
            {
              val = r2.Match(resultItem).Index;
              isFirstCharSpace = true;
            }

            if ((resultItem.Length - val) <= columnLength)
            {
              if (val == 0)
              {
                str = resultItem;
              }
              else
              {
                str = "..." + resultItem.Substring(val, resultItem.Length - val);
              }
            }
            else
            {
              if (val == 0)
              {
                // With the match at the start, only a trailing ellipsis is added, so columnLength
                // - 3 characters are kept.
                str = resultItem.Substring(val, columnLength - 3) + "...";
              }
              else
              {
                // Leading and trailing ellipses take six of the columnLength characters. For
                // example, "The quick brown fox" with the match at 4 and columnLength 10 gives
                // "...quic...".
                str = "..." + resultItem.Substring(val, columnLength - 6) + "...";
              }
            }
          }
          else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
          {
            //In Middle
            int columnLength_tmpstr = columnLength / 2;
            if (resultItem.Length <= columnLength)
            {
              str = resultItem;
            }
            else if (val + prefixText.Length == columnLength)
            {
              str = resultItem.Substring(0, columnLength) + "...";
            }
            else if ((resultItem.Length - val) < (columnLength - columnLength_tmpstr))
            {
              str = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
            }
            else if (val <= columnLength_tmpstr)
            {
              str = resultItem.Substring(0, columnLength) + "...";
            }
            else
            {
              str = "..." + resultItem.Substring(val - columnLength_tmpstr, columnLength) + "...";
            }
          }
          else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
          {
            //Ends With Case 
            Regex r3 = new Regex(@"\s", RegexOptions.IgnoreCase);
            if (r3.IsMatch(resultItem, val + 1))
            {
              val = r3.Match(resultItem, val + 1).Index;
            }
            else
            {
              val = resultItem.Length;
            }

            if (val > resultItem.Length)
            {
              val = resultItem.Length;
            }

            if (val <= columnLength)
            {
              if (val == resultItem.Length)
              {
                str = resultItem.Substring(0, val);
              }
              else
              {
                str = resultItem.Substring(0, val) + "...";
              }
            }
            else
            {
              if (val == resultItem.Length)
              {
                str = "..." + resultItem.Substring(val - (columnLength - 3), columnLength - 3);
              }
              else
              {
                str = "..." + resultItem.Substring(val - (columnLength - 6), columnLength - 6) + "...";
              }
            }
          }

          /* begin of postprocessing step which ensures (as long as feasible) that the search text is not section-wise*/
          int	index = str.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
          if (index < 0) index = 0;

          // The suggestion is cut at the first line break after the prefix, and below at the last
          // break before it. This keeps the text on the prefix's own line.
          Regex r4 = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase);
          int newLineIndex = -1;
          if (r4.IsMatch(str, index))
            newLineIndex = r4.Match(str, index).Index;

          if (newLineIndex > -1) { // cut off starting with newline if found before search string
            if (str.EndsWith("..."))
              str = str.Substring(0, newLineIndex) + "...";
            else
              str = str.Substring(0, newLineIndex);

          }

          Regex r5 = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase|RegexOptions.RightToLeft);

          newLineIndex = -1;
          if (r5.IsMatch(str, index))
            newLineIndex = r5.Match(str, index).Index;

          if (newLineIndex > -1) {  // cut off up to newline if found after search string
            if (str.StartsWith("..."))
              str = "..." + str.Substring(newLineIndex + r5.Match(str, index).Length);
            else
              str = str.Substring(newLineIndex + r5.Match(str, index).Length);
          }
          /* end of postprocessing step which ensures that the search text is not section-wise*/
           

          if (str != null && !resultList.Contains(str))
          {
            // Duplicate suggestions are skipped. True is returned only when a new one is added.
            resultList.Add(str);
            isMatchFound = true;
          }          
        }
        return isMatchFound;
      }
      #endregion
        #region "Methods related to user list control (DropDownList, ListBox, RadioButtonList, or CheckBoxList)"

/// <summary>
/// This is a hook for overrides. SaveData calls it after the reload and before the form values are
/// read.
/// </summary>
public virtual void Validate()
{
}
///////////////////////////////////////////////////////
// This method is executed when the user clicks
// the delete button.
///////////////////////////////////////////////////////
public virtual void Delete() {
	// check if this is a new record
	if(this.IsNewRecord) {
		// A record that was never saved has no key, so there is nothing to delete.
		return;
	}
	// RecordUniqueId holds the XML key stored by DataBind for an existing record.
	KeyValue pk=KeyValue.XmlToKey(this.RecordUniqueId);
	testing.Business.BaseBugsSummaryTable.DeleteRecord(pk);
}
        #endregion
        #region "Control lifecylcle methods"
        
private void Control_PreRender(object sender, System.EventArgs e)
{
    try
    {
      // Loading and binding in PreRender run inside a transaction. The finally block always ends
      // it, even when the load throws.
      DbUtils.StartTransaction();

      // Reload and rebind only on a refresh, after a save or when a reset is asked for, and never
      // when the page has an error. This way the values a user typed survive a failed save.
      if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
      {
        this.LoadData();
        this.DataBind();
      }
    }
    catch(Exception ex)
    {
      // Errors from the reload, such as a missing record or a missing address parameter, reach the
      // user as a script alert rather than an error page.
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
}

protected override void LoadViewState(object savedState)
{
	base.LoadViewState(savedState);
	// IsNewRecord and CheckSum travel through view state as strings. A missing or empty entry
	// leaves the current value in place.
	string isNewRecord = (string)this.ViewState["IsNewRecord"];
	if(isNewRecord != null && isNewRecord.Length > 0)
		this.IsNewRecord = Boolean.Parse(isNewRecord);
  string myCheckSum = (string)this.ViewState["CheckSum"];
  if(myCheckSum != null && myCheckSum.Length > 0)
    this.CheckSum = myCheckSum;
}

///////////////////////////////////////////////////////
// This method is called before the page is unloaded.
// Save the state of the controls to the ViewState object.
///////////////////////////////////////////////////////

protected override object SaveViewState()
{
	// These are written before base.SaveViewState so that they are part of the state it saves.
	this.ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
  this.ViewState["CheckSum"] = this.CheckSum;

	return base.SaveViewState();
}
        #endregion
        #region "Methods to query custom data sources for the various list controls and bound controls"
        
public virtual WhereClause CreateWhereClause_AssignedDropDownList()
{
  WhereClause wc = new WhereClause();
  // Write code here to customize the where clause
  // that populates all items in the dropdown.
  return wc;
}

public virtual WhereClause CreateWhereClause_FixedByDropDownList()
{
  WhereClause wc = new WhereClause();
  // Write code here to customize the where clause
  // that populates all items in the dropdown.
  return wc;
}

public virtual WhereClause CreateWhereClause_PriorityIDDropDownList()
{
  WhereClause wc = new WhereClause();
  // Write code here to customize the where clause
  // that populates all items in the dropdown.
  return wc;
}

public virtual WhereClause CreateWhereClause_StatusIDDropDownList()
{
  WhereClause wc = new WhereClause();
  // Write code here to customize the where clause
  // that populates all items in the dropdown.
  return wc;
}

// Fill the Assigned list.
protected virtual void PopulateAssignedDropDownList(string selectedValue, int maxItems)
{
  WhereClause wc = CreateWhereClause_AssignedDropDownList();
  OrderBy orderBy = new OrderBy(false, true);
  orderBy.Add(testing.Business.BaseUsersTable.LastName, OrderByItem.OrderDir.Asc);
  this.Assigned.Items.Clear();
  foreach (testing.Business.UsersRecord itemValue in testing.Business.BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems))
  {
    // Create the item and add to the list.
    string cvalue = null;
    string fvalue = null;
    // A row without UserId0 gives an item with null text and value.
    if (itemValue.UserId0Specified) {
      cvalue = itemValue.UserId0.ToString();
      fvalue = itemValue.Format(testing.Business.BaseUsersTable.LastName);
    }
    ListItem item = new ListItem(fvalue, cvalue);
    this.Assigned.Items.Add(item);
  }

  if (selectedValue != null &&
    selectedValue.Length > 0 &&
    MiscUtils.SetSelectedValue(this.Assigned, selectedValue) == false &&
    MiscUtils.SetSelectedValue(this.Assigned, testing.Business.BugsSummaryTable.Assigned.Format(selectedValue)) == false) {
    // The selected item was not found in the list.
    // It could be a foreign key value that points to a deleted record.
    // Get the text to be displayed on the item by formatting the selected value.
    string fvalue = testing.Business.BugsSummaryTable.Assigned.Format(selectedValue);
    ListItem item = new ListItem(fvalue, selectedValue);
    item.Selected = true;
    // The Please Select item is inserted at index 0 afterwards, so this recovered item ends up
    // second.
    this.Assigned.Items.Insert(0, item);
  }
  // Add the --PLEASE SELECT-- item.
  this.Assigned.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "testing"), "--PLEASE_SELECT--"));
}

// Fill the FixedBy list.
protected virtual void PopulateFixedByDropDownList(string selectedValue, int maxItems)
{
  WhereClause wc = CreateWhereClause_FixedByDropDownList();
  OrderBy orderBy = new OrderBy(false, true);
  orderBy.Add(testing.Business.BaseUsersTable.LastName, OrderByItem.OrderDir.Asc);
  this.FixedBy.Items.Clear();
  foreach (testing.Business.UsersRecord itemValue in testing.Business.BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems))
  {
    // Create the item and add to the list.
    string cvalue = null;
    string fvalue = null;
    if (itemValue.UserId0Specified) {
      cvalue = itemValue.UserId0.ToString();
      fvalue = itemValue.Format(testing.Business.BaseUsersTable.LastName);
    }
    ListItem item = new ListItem(fvalue, cvalue);
    this.FixedBy.Items.Add(item);
  }

  if (selectedValue != null &&
    selectedValue.Length > 0 &&
    MiscUtils.SetSelectedValue(this.FixedBy, selectedValue) == false &&
    MiscUtils.SetSelectedValue(this.FixedBy, testing.Business.BugsSummaryTable.FixedBy.Format(selectedValue)) == false) {
    // The selected item was not found in the list.
    // It could be a foreign key value that points to a deleted record.
    // Get the text to be displayed on the item by formatting the selected value.
    string fvalue = testing.Business.BugsSummaryTable.FixedBy.Format(selectedValue);
    ListItem item = new ListItem(fvalue, selectedValue);
    item.Selected = true;
    this.FixedBy.Items.Insert(0, item);
  }
  // Add the --PLEASE SELECT-- item.
  this.FixedBy.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "testing"), "--PLEASE_SELECT--"));
}

// Fill the PriorityID list.
protected virtual void PopulatePriorityIDDropDownList(string selectedValue, int maxItems)
{
  WhereClause wc = CreateWhereClause_PriorityIDDropDownList();
  OrderBy orderBy = new OrderBy(false, true);
  orderBy.Add(testing.Business.BasePriorityLevelTable.PriorityLevel, OrderByItem.OrderDir.Asc);
  this.PriorityID.Items.Clear();
  foreach (testing.Business.PriorityLevelRecord itemValue in testing.Business.BasePriorityLevelTable.GetRecords(wc, orderBy, 0, maxItems))
  {
    // Create the item and add to the list.
    string cvalue = null;
    string fvalue = null;
    if (itemValue.PriorityIDSpecified) {
      cvalue = itemValue.PriorityID.ToString();
      fvalue = itemValue.Format(testing.Business.BasePriorityLevelTable.PriorityLevel);
    }
    ListItem item = new ListItem(fvalue, cvalue);
    this.PriorityID.Items.Add(item);
  }

  if (selectedValue != null &&
    selectedValue.Length > 0 &&
    MiscUtils.SetSelectedValue(this.PriorityID, selectedValue) == false &&
    MiscUtils.SetSelectedValue(this.PriorityID, testing.Business.BugsSummaryTable.PriorityID.Format(selectedValue)) == false) {
    // The selected item was not found in the list.
    // It could be a foreign key value that points to a deleted record.
    // Get the text to be displayed on the item by formatting the selected value.
    string fvalue = testing.Business.BugsSummaryTable.PriorityID.Format(selectedValue);
    ListItem item = new ListItem(fvalue, selectedValue);
    item.Selected = true;
    this.PriorityID.Items.Insert(0, item);
  }
  // Add the --PLEASE SELECT-- item.
  this.PriorityID.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "testing"), "--PLEASE_SELECT--"));
}

// Fill the StatusID list.
protected virtual void PopulateStatusIDDropDownList(string selectedValue, int maxItems)
{
  WhereClause wc = CreateWhereClause_StatusIDDropDownList();
  OrderBy orderBy = new OrderBy(false, true);
  orderBy.Add(testing.Business.BaseStatusTable.Status, OrderByItem.OrderDir.Asc);
  this.StatusID.Items.Clear();
  foreach (testing.Business.StatusRecord itemValue in testing.Business.BaseStatusTable.GetRecords(wc, orderBy, 0, maxItems))
  {
    // Create the item and add to the list.
    string cvalue = null;
    string fvalue = null;
    if (itemValue.StatusIDSpecified) {
      cvalue = itemValue.StatusID.ToString();
      fvalue = itemValue.Format(testing.Business.BaseStatusTable.Status);
    }
    ListItem item = new ListItem(fvalue, cvalue);
    this.StatusID.Items.Add(item);
  }

  if (selectedValue != null &&
    selectedValue.Length > 0 &&
    MiscUtils.SetSelectedValue(this.StatusID, selectedValue) == false &&
    MiscUtils.SetSelectedValue(this.StatusID, testing.Business.BugsSummaryTable.StatusID.Format(selectedValue)) == false) {
    // The selected item was not found in the list.
    // It could be a foreign key value that points to a deleted record.
    // Get the text to be displayed on the item by formatting the selected value.
    string fvalue = testing.Business.BugsSummaryTable.StatusID.Format(selectedValue);
    ListItem item = new ListItem(fvalue, selectedValue);
    item.Selected = true;
    this.StatusID.Items.Insert(0, item);
  }
  // Add the --PLEASE SELECT-- item.
  this.StatusID.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "testing"), "--PLEASE_SELECT--"));
}

protected virtual void Assigned_SelectedIndexChanged(object sender, System.EventArgs args)
{
  string selectedValue = MiscUtils.GetValueSelectedPageRequest(this.Assigned);
  // On a postback the posted value is selected again. A value missing from the list is added back
  // so the choice is not lost.
  if (selectedValue != null &&
    selectedValue.Length > 0 &&
    MiscUtils.SetSelectedValue(this.Assigned, selectedValue) == false &&
    MiscUtils.SetSelectedValue(this.Assigned, testing.Business.BugsSummaryTable.Assigned.Format(selectedValue)) == false) {
    // The selected item was not found in the list.
    // It could be a foreign key value that points to a deleted record.
    // Get the text to be displayed on the item by formatting the selected value.
    string fvalue = testing.Business.BugsSummaryTable.Assigned.Format(selectedValue);
    ListItem item = new ListItem(fvalue, selectedValue);
    item.Selected = true;
    this.Assigned.Items.Insert(0, item);
  }
}

protected virtual void FixedBy_SelectedIndexChanged(object sender, System.EventArgs args)
{
  string selectedValue = MiscUtils.GetValueSelectedPageRequest(this.FixedBy);
  if (selectedValue != null &&
    selectedValue.Length > 0 &&
    MiscUtils.SetSelectedValue(this.FixedBy, selectedValue) == false &&
    MiscUtils.SetSelectedValue(this.FixedBy, testing.Business.BugsSummaryTable.FixedBy.Format(selectedValue)) == false) {
    // The selected item was not found in the list.
    // It could be a foreign key value that points to a deleted record.
    // Get the text to be displayed on the item by formatting the selected value.
    string fvalue = testing.Business.BugsSummaryTable.FixedBy.Format(selectedValue);
    ListItem item = new ListItem(fvalue, selectedValue);
    item.Selected = true;
    this.FixedBy.Items.Insert(0, item);
  }
}

protected virtual void PriorityID_SelectedIndexChanged(object sender, System.EventArgs args)
{
  string selectedValue = MiscUtils.GetValueSelectedPageRequest(this.PriorityID);
  if (selectedValue != null &&
    selectedValue.Length > 0 &&
    MiscUtils.SetSelectedValue(this.PriorityID, selectedValue) == false &&
    MiscUtils.SetSelectedValue(this.PriorityID, testing.Business.BugsSummaryTable.PriorityID.Format(selectedValue)) == false) {
    // The selected item was not found in the list.
    // It could be a foreign key value that points to a deleted record.
    // Get the text to be displayed on the item by formatting the selected value.
    string fvalue = testing.Business.BugsSummaryTable.PriorityID.Format(selectedValue);
    ListItem item = new ListItem(fvalue, selectedValue);
    item.Selected = true;
    this.PriorityID.Items.Insert(0, item);
  }
}

protected virtual void StatusID_SelectedIndexChanged(object sender, System.EventArgs args)
{
  string selectedValue = MiscUtils.GetValueSelectedPageRequest(this.StatusID);
  if (selectedValue != null &&
    selectedValue.Length > 0 &&
    MiscUtils.SetSelectedValue(this.StatusID, selectedValue) == false &&
    MiscUtils.SetSelectedValue(this.StatusID, testing.Business.BugsSummaryTable.StatusID.Format(selectedValue)) == false) {
    // The selected item was not found in the list.
    // It could be a foreign key value that points to a deleted record.
    // Get the text to be displayed on the item by formatting the selected value.
    string fvalue = testing.Business.BugsSummaryTable.StatusID.Format(selectedValue);
    ListItem item = new ListItem(fvalue, selectedValue);
    item.Selected = true;
    this.StatusID.Items.Insert(0, item);
  }
}
        #endregion

      public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
      {
        BugsSummaryRecord rec = null;

        try
        {
          rec = this.GetRecord();
        }
        catch (Exception)
        {
        }

        // A lookup failure is ignored unless the URL holds a brace placeholder. Such a placeholder
        // needs record values to be filled in.
        if (rec == null && url.IndexOf("{") >= 0)
        {
          throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "testing"));
        }

        return ModifyRedirectUrl(url, arg, rec, bEncrypt);
     }

      public testing.Business.BugsSummaryRecord GetRecord()
      {

        // A loaded DataSource is used first, then the key from view state. With neither, the
        // method throws.
        if (this.DataSource != null)
        {
          return this.DataSource;
        }
        else if (this.RecordUniqueId != null)
        {
          return testing.Business.BaseBugsSummaryTable.GetRecord(this.RecordUniqueId, true);
        }

        throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "testing"));
      }

                  public new BaseApplicationPage Page
      {
        get
        {
          // The hosting page must derive from BaseApplicationPage, or this cast throws
          // InvalidCastException.
          return ((BaseApplicationPage)base.Page);
        }
      }
      
            public System.Web.UI.WebControls.DropDownList Assigned
      {
        get
        {
          // Each access searches the control tree by ID, and nothing is cached between calls.
          return (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "Assigned");
        }
      }
      
      public System.Web.UI.WebControls.Literal AssignedLabel
      {
        get
        {
          return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "AssignedLabel");
        }
      }
      
      public System.Web.UI.WebControls.Literal BugsSummaryTitle
      {
        get
        {
          return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "BugsSummaryTitle");
        }
      }
      
            public System.Web.UI.WebControls.TextBox Date1
      {
        get
        {
          return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "Date1");
        }
      }
      
      public System.Web.UI.WebControls.Literal DateLabel
      {
        get
        {
          return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "DateLabel");
        }
      }
      
            public System.Web.UI.WebControls.TextBox Description
      {
        get
        {
          return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "Description");
        }
      }
      
      public System.Web.UI.WebControls.Literal DescriptionLabel
      {
        get
        {
          return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "DescriptionLabel");
        }
      }
      
            public System.Web.UI.WebControls.TextBox Environment
      {
        get
        {
          return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "Environment");
        }
      }
      
      public System.Web.UI.WebControls.Literal EnvironmentLabel
      {
        get
        {
          return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "EnvironmentLabel");
        }
      }
      
            public System.Web.UI.WebControls.DropDownList FixedBy
      {
        get
        {
          return (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "FixedBy");
        }
      }
      
      public System.Web.UI.WebControls.Literal FixedByLabel
      {
        get
        {
          return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "FixedByLabel");
        }
      }
      
            public System.Web.UI.WebControls.FileUpload ImageAttachment
      {
        get
        {
          return (System.Web.UI.WebControls.FileUpload)MiscUtils.FindControlRecursively(this, "ImageAttachment");
        }
      }
      
      public System.Web.UI.WebControls.Literal ImageAttachmentLabel
      {
        get
        {
          return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "ImageAttachmentLabel");
        }
      }
      
            public FredCK.FCKeditorV2.FCKeditor Note
      {
        get
        {
          return (FredCK.FCKeditorV2.FCKeditor)MiscUtils.FindControlRecursively(this, "Note");
        }
      }
      
      public System.Web.UI.WebControls.Literal NoteLabel
      {
        get
        {
          return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "NoteLabel");
        }
      }
      
            public System.Web.UI.WebControls.DropDownList PriorityID
      {
        get
        {
          return (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "PriorityID");
        }
      }
      
      public System.Web.UI.WebControls.Literal PriorityIDLabel
      {
        get
        {
          return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "PriorityIDLabel");
        }
      }
      
            public System.Web.UI.WebControls.DropDownList StatusID
      {
        get
        {
          return (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "StatusID");
        }
      }
      
      public System.Web.UI.WebControls.Literal StatusIDLabel
      {
        get
        {
          return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "StatusIDLabel");
        }
      }
      
            public System.Web.UI.WebControls.TextBox StepsToReproduce
      {
        get
        {
          return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "StepsToReproduce");
        }
      }
      
      public System.Web.UI.WebControls.Literal StepsToReproduceLabel
      {
        get
        {
          return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "StepsToReproduceLabel");
        }
      }
      
            public System.Web.UI.WebControls.Literal UserId1
      {
        get
        {
          return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "UserId1");
        }
      }
      
      public System.Web.UI.WebControls.Literal userIDLabel
      {
        get
        {
          return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "userIDLabel");
        }
      }
      

    }
}
