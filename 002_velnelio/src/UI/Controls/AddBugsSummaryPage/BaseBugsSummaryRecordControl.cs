/*
 * Binds one bugs-summary row to an add/edit form and writes the user's input back to the database.
 * The form has seven lookup drop-downs, several text fields, a rich text note and a file upload.
 * The constructor hooks Init, Load and PreRender. Control_Init sets up the add-record popup
 * buttons and the drop-down change handlers, and PreRender calls LoadData and then DataBind when
 * the page is refreshed or when DataChanged or ResetData is set, as SaveData does. LoadData takes
 * DataSource from RecordUniqueId, else from the BugsSummary query-string value, else from a fresh
 * record; SaveData reloads the row, rejects the save if its checksum differs from the one kept in
 * view state, copies posted values in through GetUIData and saves. IsNewRecord, CheckSum and
 * RecordUniqueId survive postbacks in view state, while DataSource is rebuilt on every request.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Web.Caching;

using FredCK.FCKeditorV2;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Web.UI.WebControls;

using velnelio.Business;
using velnelio.Data;

namespace velnelio.UI.Controls.AddBugsSummaryPage
{
#region "BaseBugsSummaryRecordControl Class"

  
//
// Base class for the bugs summary record control on the AddBugsSummary page.
// Do not modify this class. Instead override any method in a derived class.
//
public class BaseBugsSummaryRecordControl : BaseApplicationRecordControl
{        
        // To customize, override this method in a derived class.
  public BaseBugsSummaryRecordControl()
  {
    // The page raises Init, Load and PreRender in that order, so Control_Init runs before any data
    // is loaded. Control_PreRender, the step that reloads and rebinds, runs after the postback
    // event handlers such as the add-record clicks.
    this.Init += new EventHandler(Control_Init);
    this.Load += new EventHandler(Control_Load);
    this.PreRender += new EventHandler(Control_PreRender);
  }

  // To customize, override this method in a derived class.
  protected virtual void Control_Init(object sender, System.EventArgs e)
  {
  
            // The markup supplies the base RedirectUrl, and this line appends the popup's
            // arguments to it. Target carries the UniqueID of the drop-down that should receive
            // the new value, and DFKA names the display column. Example: a RedirectUrl of "X.aspx"
            // becomes "X.aspx?Target=" plus the Assigned list's UniqueID plus "&DFKA=UserName".
            AssignedAddRecordLink.Attributes.Add("RedirectUrl", AssignedAddRecordLink.Attributes["RedirectUrl"] + "?Target=" + this.Assigned.UniqueID + "&DFKA=UserName");
            // The client click opens the extended URL in a new 900 by 700 window. It returns
            // false, which cancels the button's normal form submit, so the server-side Click
            // handler wired on the next line runs only when this script does not.
            AssignedAddRecordLink.Attributes["onClick"] = "window.open('" + AssignedAddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
            AssignedAddRecordLink.Click += new ImageClickEventHandler(this.AssignedAddRecordLink_Click);
            // FixedBy uses the same Users lookup as Assigned, so its DFKA is also UserName.
            FixedByAddRecordLink.Attributes.Add("RedirectUrl", FixedByAddRecordLink.Attributes["RedirectUrl"] + "?Target=" + this.FixedBy.UniqueID + "&DFKA=UserName");
            FixedByAddRecordLink.Attributes["onClick"] = "window.open('" + FixedByAddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
            FixedByAddRecordLink.Click += new ImageClickEventHandler(this.FixedByAddRecordLink_Click);
            // Each DFKA matches the column that the matching Populate method shows as item text:
            // PriorityLevel here, then Status, TaskID, TestCaseName and UserName below.
            PriorityIDAddRecordLink.Attributes.Add("RedirectUrl", PriorityIDAddRecordLink.Attributes["RedirectUrl"] + "?Target=" + this.PriorityID.UniqueID + "&DFKA=PriorityLevel");
            PriorityIDAddRecordLink.Attributes["onClick"] = "window.open('" + PriorityIDAddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
            PriorityIDAddRecordLink.Click += new ImageClickEventHandler(this.PriorityIDAddRecordLink_Click);
            StatusIDAddRecordLink.Attributes.Add("RedirectUrl", StatusIDAddRecordLink.Attributes["RedirectUrl"] + "?Target=" + this.StatusID.UniqueID + "&DFKA=Status");
            StatusIDAddRecordLink.Attributes["onClick"] = "window.open('" + StatusIDAddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
            StatusIDAddRecordLink.Click += new ImageClickEventHandler(this.StatusIDAddRecordLink_Click);
            TaskIDAddRecordLink.Attributes.Add("RedirectUrl", TaskIDAddRecordLink.Attributes["RedirectUrl"] + "?Target=" + this.TaskID.UniqueID + "&DFKA=TaskID");
            TaskIDAddRecordLink.Attributes["onClick"] = "window.open('" + TaskIDAddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
            TaskIDAddRecordLink.Click += new ImageClickEventHandler(this.TaskIDAddRecordLink_Click);
            TestCaseIDAddRecordLink.Attributes.Add("RedirectUrl", TestCaseIDAddRecordLink.Attributes["RedirectUrl"] + "?Target=" + this.TestCaseID.UniqueID + "&DFKA=TestCaseName");
            TestCaseIDAddRecordLink.Attributes["onClick"] = "window.open('" + TestCaseIDAddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
            TestCaseIDAddRecordLink.Click += new ImageClickEventHandler(this.TestCaseIDAddRecordLink_Click);
            UserId1AddRecordLink.Attributes.Add("RedirectUrl", UserId1AddRecordLink.Attributes["RedirectUrl"] + "?Target=" + this.UserId1.UniqueID + "&DFKA=UserName");
            UserId1AddRecordLink.Attributes["onClick"] = "window.open('" + UserId1AddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
            UserId1AddRecordLink.Click += new ImageClickEventHandler(this.UserId1AddRecordLink_Click);
            // These handlers put the posted selection back after a postback. They use the same
            // value-then-formatted-value matching that the Populate methods use, so a posted value
            // missing from the list still shows as selected.
            this.Assigned.SelectedIndexChanged += new EventHandler(this.Assigned_SelectedIndexChanged);
            this.FixedBy.SelectedIndexChanged += new EventHandler(this.FixedBy_SelectedIndexChanged);
            this.PriorityID.SelectedIndexChanged += new EventHandler(this.PriorityID_SelectedIndexChanged);
            this.StatusID.SelectedIndexChanged += new EventHandler(this.StatusID_SelectedIndexChanged);
            this.TaskID.SelectedIndexChanged += new EventHandler(this.TaskID_SelectedIndexChanged);
            this.TestCaseID.SelectedIndexChanged += new EventHandler(this.TestCaseID_SelectedIndexChanged);
            this.UserId1.SelectedIndexChanged += new EventHandler(this.UserId1_SelectedIndexChanged);
  }

  // To customize, override this method in a derived class.
  protected virtual void Control_Load(object sender, EventArgs e)
  {
  }

  // Read data from database. To customize, override this method in a derived class.
  public virtual void LoadData()
  {   
    // RecordUniqueId is set by DataBind once the row exists, so on postbacks the stored key wins
    // over the URL. The row is then fetched by key, and CreateWhereClause is not consulted.
    if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0){
      this.DataSource = BaseBugsSummaryTable.GetRecord(this.RecordUniqueId, true);
      return;
    }

    // Get the WhereClause for the record identified in the URL.
    WhereClause wc = this.CreateWhereClause();
    // A null clause means the URL carried no BugsSummary value. In that case, and when the clause
    // is marked not to run, the form starts on an unsaved record that DataBind fills with column
    // defaults.
    if (wc == null || wc.RunQuery == false)
    {
      // No record is identified, so start a new one.
      this.DataSource = new BugsSummaryRecord();       
      return;
    }

    // Asks for page 0 with a page size of 2 and no ordering, so at most two rows come back. Only
    // the first one is used.
    BugsSummaryRecord[] recList = BaseBugsSummaryTable.GetRecords(wc, null, 0, 2);
    // An empty result means the URL named a BugId that no row has. The user then sees the
    // localized Err:NoRecRetrieved text, which PreRender shows as a script alert.
    if (recList.Length == 0)
    {   
       // This should never happen.
       throw new Exception(Page.GetResourceValue("Err:NoRecRetrieved", "velnelio"));
    }

    // DataSource is set from the result of BaseRecord.Copy on the first row, not from the returned
    // row itself.
    this.DataSource = (BugsSummaryRecord) BaseRecord.Copy(recList[0], false);
  }

  // Populate the UI controls.
  // To customize, override this method in a derived class.
  public override void DataBind()
  {  
    // base.DataBind runs first. Without a DataSource there is nothing to show, so the controls
    // keep whatever they held.
    base.DataBind();
    if (this.DataSource == null)
    {
      return;
    }

    // The checksum is captured only while CheckSum is empty, so the value from the first bind is
    // carried through view state across later postbacks. SaveData compares the database's current
    // value against it, and clears it after a save so the next bind takes the new one.
    if(this.DataSource.GetCheckSumValue() != null)
    {
      if (this.CheckSum == null || this.CheckSum.Trim().Length == 0)
      {
         this.CheckSum = DataSource.GetCheckSumValue().Value;
      }
    }

    // For each field, check to see if a value is specified.  If a value is specified,
    // then format the value for display.  If no value is specified, then check to see
    // if the record has been created.  If not then set a default value.

    if ( DataSource.AssignedSpecified)
    {
        // Drop-downs have three cases: a stored value is selected; a record not yet created gets
        // the column default; and a created record with no value gets only the Please Select
        // entry. The 100 caps how many lookup rows each list loads.
        this.PopulateAssignedDropDownList(this.DataSource.Assigned.ToString(), 100);
    }
    else
    { 
      if (! this.DataSource.IsCreated)
      {
        this.PopulateAssignedDropDownList(BaseBugsSummaryTable.Assigned.DefaultValue, 100);
      }
      else
      {
        this.PopulateAssignedDropDownList(null, 100);
      }
    }


    // Gives the date box client-side hooks that receive the culture's short date pattern with
    // single quotes removed and in lower case. Example: "M/d/yyyy" becomes "m/d/yyyy". Removing
    // quotes keeps the JavaScript string literal built here from ending early.
    this.Date1.Attributes.Add("onfocus", "toggleEnableDisableDateFormatter(this, '" + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("'", "").ToLower() + "');");
    this.Date1.Attributes.Add("onblur", "presubmitDateValidation(this, '" + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("'", "").ToLower() + "');");

    // Text fields show the stored value when it is specified, and otherwise the formatted column
    // default. Unlike the drop-downs, this does not check IsCreated, so a saved row with an empty
    // date also shows the default.
    if ( DataSource.Date0Specified)
    {
      string formattedValue = DataSource.Format(BaseBugsSummaryTable.Date0);
      this.Date1.Text = formattedValue;
    }
    else
    {
        this.Date1.Text = BaseBugsSummaryTable.Date0.Format(BaseBugsSummaryTable.Date0.DefaultValue);
    }

    if ( DataSource.DescriptionSpecified)
    {
      string formattedValue = DataSource.Format(BaseBugsSummaryTable.Description);
      this.Description.Text = formattedValue;
    }
    else
    {
        this.Description.Text = BaseBugsSummaryTable.Description.Format(BaseBugsSummaryTable.Description.DefaultValue);
    }

    if ( DataSource.EnvironmentSpecified)
    {
      string formattedValue = DataSource.Format(BaseBugsSummaryTable.Environment);
      this.Environment.Text = formattedValue;
    }
    else
    {
        this.Environment.Text = BaseBugsSummaryTable.Environment.Format(BaseBugsSummaryTable.Environment.DefaultValue);
    }

    if ( DataSource.FixedBySpecified)
    {
        this.PopulateFixedByDropDownList(this.DataSource.FixedBy.ToString(), 100);
    }
    else
    { 
      if (! this.DataSource.IsCreated)
      {
        this.PopulateFixedByDropDownList(BaseBugsSummaryTable.FixedBy.DefaultValue, 100);
      }
      else
      {
        this.PopulateFixedByDropDownList(null, 100);
      }
    }


    // The Note editor is an FCKeditor, so its content goes in Value rather than Text. Both
    // branches set its DefaultLanguage from the current thread's UI culture name.
    if ( DataSource.NoteSpecified)
    {
      string formattedValue = DataSource.Format(BaseBugsSummaryTable.Note);
      this.Note.Value = formattedValue;
      this.Note.DefaultLanguage = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
    }
    else
    {
      this.Note.DefaultLanguage = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
      this.Note.Value = BaseBugsSummaryTable.Note.Format(BaseBugsSummaryTable.Note.DefaultValue);
    }

    if ( DataSource.PriorityIDSpecified)
    {
        this.PopulatePriorityIDDropDownList(this.DataSource.PriorityID.ToString(), 100);
    }
    else
    { 
      if (! this.DataSource.IsCreated)
      {
        this.PopulatePriorityIDDropDownList(BaseBugsSummaryTable.PriorityID.DefaultValue, 100);
      }
      else
      {
        this.PopulatePriorityIDDropDownList(null, 100);
      }
    }


    if ( DataSource.StatusIDSpecified)
    {
        this.PopulateStatusIDDropDownList(this.DataSource.StatusID.ToString(), 100);
    }
    else
    { 
      if (! this.DataSource.IsCreated)
      {
        this.PopulateStatusIDDropDownList(BaseBugsSummaryTable.StatusID.DefaultValue, 100);
      }
      else
      {
        this.PopulateStatusIDDropDownList(null, 100);
      }
    }


    if ( DataSource.StepsToReproduceSpecified)
    {
      string formattedValue = DataSource.Format(BaseBugsSummaryTable.StepsToReproduce);
      this.StepsToReproduce.Text = formattedValue;
    }
    else
    {
        this.StepsToReproduce.Text = BaseBugsSummaryTable.StepsToReproduce.Format(BaseBugsSummaryTable.StepsToReproduce.DefaultValue);
    }

    if ( DataSource.TaskIDSpecified)
    {
        this.PopulateTaskIDDropDownList(this.DataSource.TaskID.ToString(), 100);
    }
    else
    { 
      if (! this.DataSource.IsCreated)
      {
        this.PopulateTaskIDDropDownList(BaseBugsSummaryTable.TaskID.DefaultValue, 100);
      }
      else
      {
        this.PopulateTaskIDDropDownList(null, 100);
      }
    }


    if ( DataSource.TestCaseIDSpecified)
    {
        this.PopulateTestCaseIDDropDownList(this.DataSource.TestCaseID.ToString(), 100);
    }
    else
    { 
      if (! this.DataSource.IsCreated)
      {
        this.PopulateTestCaseIDDropDownList(BaseBugsSummaryTable.TestCaseID.DefaultValue, 100);
      }
      else
      {
        this.PopulateTestCaseIDDropDownList(null, 100);
      }
    }


    // The record's UserId0 column feeds the UserId1 control. GetUIData writes UserId1 back into
    // UserId0, so the two names must stay paired.
    if ( DataSource.UserId0Specified)
    {
        this.PopulateUserId1DropDownList(this.DataSource.UserId0.ToString(), 100);
    }
    else
    { 
      if (! this.DataSource.IsCreated)
      {
        this.PopulateUserId1DropDownList(BaseBugsSummaryTable.UserId0.DefaultValue, 100);
      }
      else
      {
        this.PopulateUserId1DropDownList(null, 100);
      }
    }

    // IsNewRecord is reset on every bind and is cleared only for a row that exists in the
    // database. Storing that row's XML key in RecordUniqueId makes the next LoadData fetch by key
    // and lets Delete find the row.
    this.IsNewRecord = true;
    if (this.DataSource.IsCreated)
    {
      this.IsNewRecord = false;
      this.RecordUniqueId = this.DataSource.GetID().ToXmlString();     
    }

  }

  // Save data to database
  // To customize, override this method in a derived class.
  public virtual void SaveData()
  {
    // LoadData runs first so that DataSource, and with it GetCheckSumValue, reflects the row as it
    // is now in the database. Comparing that to CheckSum, which was captured when the form was
    // first bound, detects an edit made in between and stops the save with a localized error.
    LoadData(); 
    if(this.DataSource.GetCheckSumValue() != null)
    {
      // Any non-null CheckSum that differs from the current value raises the error; a null
      // CheckSum skips the check.
      if (this.CheckSum != null && this.CheckSum != this.DataSource.GetCheckSumValue().Value)
      {
          throw new Exception(this.Page.GetResourceValue("Err:RecChangedByOtherUser", "velnelio"));
      }
    }

    // Validate is an empty hook in this class. It runs before the form values are copied in, so an
    // override sees the reloaded record rather than the user's edits.
    this.Validate();
    this.GetUIData();   

    // Save is skipped when parsing left every field unchanged, so an untouched form causes no
    // database write.
    if (this.DataSource.IsAnyValueChanged)
    {
      this.DataSource.Save();
    }

    // These flags make Control_PreRender reload and rebind after the save. Clearing CheckSum lets
    // that DataBind capture the checksum of the row as saved.
    this.DataChanged = true;
    this.ResetData = true;
    this.CheckSum = "";
  }

    // Update record based on form fields.
    // To customize, override this method in a derived class.
  public virtual void GetUIData()
  {  
    // Check to see if any of the columns are of the type BIT
    // If yes, then the unchecked checkboxes are not sent with the
    // page request and this causes the unchecked state to be not
    // saved. Start off with fresh DataSource so new values are
    // populated.

    bool hasBoolCols = false;
    // Scans every column of the table definition. A single Boolean column is enough to replace
    // DataSource.
    foreach (BaseColumn col in BugsSummaryRecord.TableUtils.TableDefinition.Columns)
    {
      if (col.ColumnType == BaseColumn.ColumnTypes.Boolean)
        hasBoolCols = true;
    }

    // When this happens, the record that SaveData just loaded and checked is dropped, and only the
    // fields parsed below are set on the new BugsSummaryRecord.
    if (hasBoolCols) 
      this.DataSource = new BugsSummaryRecord();


    // Drop-down values are read from the posted request through
    // MiscUtils.GetValueSelectedPageRequest rather than from SelectedValue. Text boxes use their
    // Text property.
    DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.Assigned), BaseBugsSummaryTable.Assigned);
    DataSource.Parse(this.Date1.Text, BaseBugsSummaryTable.Date0);
    DataSource.Parse(this.Description.Text, BaseBugsSummaryTable.Description);
    DataSource.Parse(this.Environment.Text, BaseBugsSummaryTable.Environment);
    DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.FixedBy), BaseBugsSummaryTable.FixedBy);

    // Only parse the attachment when a file was uploaded.
    if((this.ImageAttachment.PostedFile!=null)&&(this.ImageAttachment.PostedFile.FileName.Length>0)&&(this.ImageAttachment.PostedFile.ContentLength>0))
    {
              // MiscUtils.GetFileContent supplies the uploaded file's content for the
              // ImageAttachment column. With no upload, that column keeps whatever DataSource
              // already held.
              DataSource.Parse(MiscUtils.GetFileContent(this.ImageAttachment.PostedFile), BaseBugsSummaryTable.ImageAttachment);
    }
    // Reads the editor's Value, the same property DataBind filled.
    DataSource.Parse(this.Note.Value, BaseBugsSummaryTable.Note);
    DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.PriorityID), BaseBugsSummaryTable.PriorityID);
    DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.StatusID), BaseBugsSummaryTable.StatusID);
    DataSource.Parse(this.StepsToReproduce.Text, BaseBugsSummaryTable.StepsToReproduce);
    DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.TaskID), BaseBugsSummaryTable.TaskID);
    DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.TestCaseID), BaseBugsSummaryTable.TestCaseID);
    // The UserId1 control's posted value is stored into the UserId0 column, mirroring DataBind.
    DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.UserId1), BaseBugsSummaryTable.UserId0);
  }

    // Create the SQL WHERE clause to select the current record from the database table.
    // To customize, override this method in a derived class.
  public virtual WhereClause CreateWhereClause()
  {        
    // Clears InnerFilter on the shared BugsSummaryTable instance before a single-record lookup, so
    // no filter from elsewhere applies.
    BugsSummaryTable.Instance.InnerFilter = null;
    WhereClause wc = new WhereClause();
    // Retrieve the record id from the URL parameter.

    string recId = Page.Request.QueryString["BugsSummary"];

    // Without a BugsSummary parameter there is no clause, and LoadData starts a new record.
    if (recId == null || recId.Length == 0) 
    {     
      // There is no current record.
      return null;
    }

    // Every call with a non-empty parameter stores the raw value in session under SelectedID,
    // before any key parsing.
    System.Web.HttpContext.Current.Session["SelectedID"]=recId;

    // The parameter may be an XML-serialized key, which is the form DataBind writes into
    // RecordUniqueId, or a bare BugId. Example: "42" yields BugId = "42" directly, while a key
    // string is first parsed and its BugId column value extracted.
    if (KeyValue.IsXmlKey(recId)) 
    {
      // Get the key from the URL.
      KeyValue pkValue = KeyValue.XmlToKey(recId);
  
      // Only the BugId column is read from the parsed key, and the match is a single equality.
      wc.iAND(BaseBugsSummaryTable.BugId, BaseFilter.ComparisonOperator.EqualsTo, pkValue.GetColumnValue(BaseBugsSummaryTable.BugId).ToString());

  
    } 
    else 
    {
      // The URL parameter contains the actual value, not a key.
      wc.iAND(BaseBugsSummaryTable.BugId, BaseFilter.ComparisonOperator.EqualsTo, recId);

    }

    // The clause holds one equality condition on BugId.
    return wc;
  }

    // Create the search SQL WHERE clause to select all the records that meet the SearchText
    // To customize, override this method in a derived class.
  public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
  {        
    WhereClause wc = new WhereClause();
    // Set the InnerFilter to null so the master page header does not show any search criteria.
    BugsSummaryTable.Instance.InnerFilter = null;

    string AppRelativeVirtualPath = (string)System.Web.HttpContext.Current.Session["AppRelatvieVirtualPath"];

    // Returns a clause with no conditions, so a search through this method selects every record.
    return wc;
  }

    // Format the suggestion lists.
    // To customize, override this method in a derived class.
  public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
  {
    // isMatchFound stays false unless a new, distinct entry is added to resultList at the end.
    bool isMatchFound = false;
    // Case-insensitive position of the prefix in the candidate, or -1 when it is absent. Example:
    // "Login fails" with prefix "fail" gives 6.
    int position = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
    string  tempResultItem = null;
    bool isRegexFound = false;

    // In WordsStartingWithSearchString mode, a prefix that is not at index 0 counts only when it
    // follows a word separator. AutoTypeAheadWordSeparators is used as a raw regex fragment and is
    // not escaped, whereas the prefix is.
    if(StringUtils.InvariantLCase(autoTypeAheadSearch).Equals(StringUtils.InvariantLCase("WordsStartingWithSearchString")) && position != 0)
    {
        //The position is set based upon the regEx if previous position is not 0.
        Regex wordSeparatorRegex = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
        if(wordSeparatorRegex.IsMatch(resultItem))
        {
          // The match index points at the separator character, not at the prefix.
          position = wordSeparatorRegex.Match(resultItem).Index;
          isRegexFound = true;
        }
        // If the separator is not a space, position moves back to the start of the whole non-space
        // run. Example: "foo-bar", prefix "bar", separators "[-]": the first regex matches "-bar"
        // at 3, and the second matches "foo-bar" at 0, so position becomes 0.
        if(position >= 0 && resultItem[position].ToString() != " ")
        {
          Regex wordSeparatorRegex1 = new Regex(@"\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
          if(wordSeparatorRegex1.IsMatch(resultItem))
          {
            position = wordSeparatorRegex1.Match(resultItem).Index;
            isRegexFound = true;
          }
        }
    }

    // A candidate is formatted only if the prefix starts it, a regex matched, or the mode is
    // anywhereinstring. Otherwise tempResultItem stays null and nothing is added.
    if (position == 0 || isRegexFound || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
    {
      //Based upon the match position, the ResultList is formatted.
      if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals(StringUtils.InvariantLCase("atbeginningofmatchedstring")))
      {
        // In anywhereinstring mode the window starts at the beginning of the non-space run holding
        // the prefix, so a word is not shown cut in half.
        Regex matchedbeginningStringRegex = new Regex(@"\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
        if(StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && matchedbeginningStringRegex.IsMatch(resultItem))
        {
          position = matchedbeginningStringRegex.Match(resultItem).Index;
          isRegexFound = true;
        }
        // If the text from position to the end fits in columnLength, it is shown whole, with "..."
        // in front when it does not start the string.
        if((resultItem.Length - position) <= columnLength )
        {
          if (position == 0) 
          {
            tempResultItem = resultItem;
          } 
          else 
          {
            tempResultItem = "..." + resultItem.Substring(position,resultItem.Length - position);
          }
        } 
        else 
        {
          if (position == 0) 
          {
            // Truncation keeps the total at columnLength. Example: with a length of 10, a
            // 25-character item at position 0 gives 7 characters plus "...", and at position 5
            // gives "..." plus 4 characters plus "...". A columnLength below 6 would give
            // Substring a negative length, which throws.
            tempResultItem = resultItem.Substring(position,columnLength - 3) + "...";
          } 
          else
          {
            tempResultItem = "..." + resultItem.Substring(position,columnLength - 6) + "...";
          }
        }
      }
      else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals(StringUtils.InvariantLCase("inmiddleofmatchedstring")))
      {
        // Centres the match: middle is half the width. Example: width 20 and a 50-character item
        // give middle 10; a prefix at 30 falls into the last branch and shows characters 20 to 39
        // between ellipses, and a prefix at 45 leaves 5 characters, which is less than 10, so the
        // last 20 characters are shown.
        int middle = columnLength / 2;
        if (resultItem.Length <= columnLength) 
        {
          tempResultItem = resultItem;
        } 
        else if (position + prefixText.Length == columnLength) 
        {
          tempResultItem = resultItem.Substring(0,columnLength) + "...";
        } 
        else if (resultItem.Length - (position) < (columnLength - middle)) 
        {
          tempResultItem = "..." + resultItem.Substring(resultItem.Length-columnLength,columnLength);
        } 
        else if (position <= middle) 
        {
          tempResultItem = resultItem.Substring(0,columnLength) + "...";
        } 
        else 
        { 
          tempResultItem = "..." + resultItem.Substring(position-middle,columnLength) + "...";
        }
      }
      else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals(StringUtils.InvariantLCase("atendofmatchedstring")))
      {
        // Moves position to the first whitespace after the match start, or to the end of the
        // string, so the shown text ends at the end of the matched word.
        Regex matchedEndStringRegex = new Regex(@"\s", RegexOptions.IgnoreCase);
        if(matchedEndStringRegex.IsMatch(resultItem, position + 1))
        {
          position = matchedEndStringRegex.Match(resultItem, position + 1).Index;
        }
        else
        {
          position = resultItem.Length;
        }
        if(position > resultItem.Length)
        { 
          position = resultItem.Length;
        }
        // Example: "the quick brown fox", prefix "qui" at 4, width 30: the next whitespace is at
        // 9, which is at most 30 and not the end, so the result is "the quick...".
        if (position <= columnLength) 
        {
          if (position == resultItem.Length) 
          {
            tempResultItem = resultItem.Substring(0,position);
          } 
          else 
          {
            tempResultItem = resultItem.Substring(0,position) + "...";
          }
        } 
        else 
        {
          if (position == resultItem.Length) 
          {
            // When the word end is beyond the width, only the characters just before it are kept,
            // with "..." in front, and also behind unless the end of the string was reached.
            tempResultItem = "..." + resultItem.Substring(position - (columnLength - 3),columnLength - 3);
          } 
          else
          {
            tempResultItem = "..." + resultItem.Substring(position - (columnLength - 6),columnLength-6) + "...";
          }
        }
      }
      
      //Cutting the result at line breaks so as to display the results correctly.
      int startPos = tempResultItem.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
      // Truncation may have removed the prefix, so the line-break search then starts from 0.
      if (startPos < 0) startPos = 0;
      // Keeps only the line holding the prefix: cuts at the first \n or \r\n at or after the
      // prefix, and keeps a trailing "..." if the text had one.
      Regex forwardSearch = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase);
      int resPosition = -1;
      if(forwardSearch.IsMatch(tempResultItem,startPos))
      {
        resPosition = forwardSearch.Match(tempResultItem,startPos).Index;
      }
      if(resPosition > -1)
      {
         if(tempResultItem.EndsWith("..."))
         {
           tempResultItem = tempResultItem.Substring(0,resPosition) + "...";
         }
         else
         {
           tempResultItem = tempResultItem.Substring(0,resPosition);
         }
      }
        // With RightToLeft, the search from startPos finds the last line break before the prefix.
        // Text up to and including it is dropped, and a leading "..." is restored. Example:
        // "...line1\nabc def" with the prefix at 9 finds "\n" at 8 and gives "...abc def".
        Regex backwardSearch = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
        int resPosition1 = -1;
        if(backwardSearch.IsMatch(tempResultItem,startPos))
        {
          resPosition1 = backwardSearch.Match(tempResultItem,startPos).Index;
        }
        if(resPosition1 > -1)
        {
         if(tempResultItem.StartsWith("..."))
         {
           tempResultItem = "..." + tempResultItem.Substring(resPosition1 + backwardSearch.Match(tempResultItem,startPos).Length);
         }
         else
         {
           tempResultItem = tempResultItem.Substring(resPosition1 + backwardSearch.Match(tempResultItem,startPos).Length);
         }
        }
    }

    // Duplicates are not added again, so a candidate that formats to an existing entry returns
    // false.
    if(tempResultItem != null && !resultList.Contains(tempResultItem))
    {
      resultList.Add(tempResultItem);
      isMatchFound = true;
    }

    return isMatchFound;
  }

  // To customize, override this method in a derived class.
  public virtual void Validate() {}

  // To customize, override this method in a derived class.
  public virtual void Delete()
  {
    // A record that was never saved has no key, so there is nothing to delete.
    if (this.IsNewRecord) 
    {
      return;
    }       
    // RecordUniqueId holds the XML key that DataBind stored from the saved row.
    KeyValue pk = KeyValue.XmlToKey(RecordUniqueId);
    BaseBugsSummaryTable.DeleteRecord(pk);
  }

    // To customize, override this method in a derived class.
  private void Control_PreRender(object sender, System.EventArgs e)
  {
    // The reload runs inside a transaction that EndTransaction closes in every case. A failure
    // becomes a script alert rather than an exception escaping PreRender.
    try 
    { 
        DbUtils.StartTransaction();

        // Rebinding is skipped when the page has an error, because DataBind would overwrite the
        // values the user posted with the stored record.
        if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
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
  /// View state holds strings. IsNewRecord is parsed back with Boolean.Parse, and either value is
  /// restored only when its saved string is non-empty, so an empty saved CheckSum leaves the field
  /// as it was on the new instance.
  /// </summary>
  protected override void LoadViewState(object savedState)
  {
    base.LoadViewState(savedState);
    string isNewRecord = (string) ViewState["IsNewRecord"];
    if (isNewRecord != null && isNewRecord.Length > 0) 
    {
      this.IsNewRecord = Boolean.Parse(isNewRecord);
    }
    string isCheckSum = (string) ViewState["CheckSum"];
    if (isCheckSum != null && isCheckSum.Length > 0) 
    {
      this.CheckSum = isCheckSum;
    }
  }

  /// <summary>
  /// The two values are written into ViewState before base.SaveViewState runs, so they are included
  /// in the state that base call returns.
  /// </summary>
  protected override object SaveViewState()
  {  
    ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
    ViewState["CheckSum"] = this.CheckSum;
    return (base.SaveViewState());
  }

  // To customize, override this method in a derived class.
  public virtual WhereClause CreateWhereClause_AssignedDropDownList()
  {
    // An empty clause puts no limit on the Assigned list. An override can return a condition to
    // limit which users are offered.
    WhereClause wc = new WhereClause();
    return wc;
  }

  // To customize, override this method in a derived class.
  public virtual WhereClause CreateWhereClause_FixedByDropDownList()
  {
    WhereClause wc = new WhereClause();
    return wc;
  }

  // To customize, override this method in a derived class.
  public virtual WhereClause CreateWhereClause_PriorityIDDropDownList()
  {
    WhereClause wc = new WhereClause();
    return wc;
  }

  // To customize, override this method in a derived class.
  public virtual WhereClause CreateWhereClause_StatusIDDropDownList()
  {
    WhereClause wc = new WhereClause();
    return wc;
  }

  // To customize, override this method in a derived class.
  public virtual WhereClause CreateWhereClause_TaskIDDropDownList()
  {
    WhereClause wc = new WhereClause();
    return wc;
  }

  // To customize, override this method in a derived class.
  public virtual WhereClause CreateWhereClause_TestCaseIDDropDownList()
  {
    WhereClause wc = new WhereClause();
    return wc;
  }

  // To customize, override this method in a derived class.
  public virtual WhereClause CreateWhereClause_UserId1DropDownList()
  {
    WhereClause wc = new WhereClause();
    return wc;
  }

  // Fill the Assigned list.
  // To customize, override this method in a derived class.
  protected virtual void PopulateAssignedDropDownList(string selectedValue, int maxItems)
  {  
      
    // Builds the Assigned list from the Users table: up to maxItems rows sorted by user name, with
    // the user id as each item's value.
    WhereClause wc = CreateWhereClause_AssignedDropDownList();

    OrderBy orderBy = new OrderBy(false, true);
    // Items are sorted by the same user name column that each item displays.
    orderBy.Add(BaseUsersTable.UserName0, OrderByItem.OrderDir.Asc);


    // Clearing first means each bind rebuilds the list instead of appending to items restored from
    // view state.
    Assigned.Items.Clear();
    foreach (UsersRecord itemValue in BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems))
    {
      // Create the item and add to the list.
      string cvalue = null;
      string fvalue = null;
      // A user row without an id yields an item whose text and value are both null.
      if (itemValue.UserId0Specified)
      {
        cvalue = itemValue.UserId0.ToString();
        fvalue = itemValue.Format(BaseUsersTable.UserName0);
      }
      ListItem item = new ListItem(fvalue, cvalue);
      Assigned.Items.Add(item);
    }

    // Selection is tried with the raw value, then with the value formatted for the bug column. If
    // neither matches, for example because the row is past the first maxItems, a selected item for
    // the value is inserted at the top so the stored choice still shows.
    if (selectedValue != null && selectedValue.Length > 0)
    {
      if (! MiscUtils.SetSelectedValue(Assigned, selectedValue)) 
      {
        if (! MiscUtils.SetSelectedValue(Assigned, BaseBugsSummaryTable.Assigned.Format(selectedValue)))
        {
          string fvalue = BaseBugsSummaryTable.Assigned.Format(selectedValue);
          ListItem item = new ListItem(fvalue, selectedValue);
          item.Selected = true;
          Assigned.Items.Insert(0, item);
        }
      }
    }

    // The Please Select entry is inserted last at index 0, so it always comes first, ahead of any
    // inserted fallback item. GetUIData receives the "--PLEASE_SELECT--" value when the user picks
    // it.
    Assigned.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));
  }
  // Fill the FixedBy list.
  // To customize, override this method in a derived class.
  protected virtual void PopulateFixedByDropDownList(string selectedValue, int maxItems)
  {  
      
    // Same steps as the Assigned list: users sorted by name, with the bug's FixedBy column used to
    // format the fallback item.
    WhereClause wc = CreateWhereClause_FixedByDropDownList();

    OrderBy orderBy = new OrderBy(false, true);
    orderBy.Add(BaseUsersTable.UserName0, OrderByItem.OrderDir.Asc);


    FixedBy.Items.Clear();
    foreach (UsersRecord itemValue in BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems))
    {
      // Create the item and add to the list.
      string cvalue = null;
      string fvalue = null;
      if (itemValue.UserId0Specified)
      {
        cvalue = itemValue.UserId0.ToString();
        fvalue = itemValue.Format(BaseUsersTable.UserName0);
      }
      ListItem item = new ListItem(fvalue, cvalue);
      FixedBy.Items.Add(item);
    }

    if (selectedValue != null && selectedValue.Length > 0)
    {
      if (! MiscUtils.SetSelectedValue(FixedBy, selectedValue)) 
      {
        if (! MiscUtils.SetSelectedValue(FixedBy, BaseBugsSummaryTable.FixedBy.Format(selectedValue)))
        {
          string fvalue = BaseBugsSummaryTable.FixedBy.Format(selectedValue);
          ListItem item = new ListItem(fvalue, selectedValue);
          item.Selected = true;
          FixedBy.Items.Insert(0, item);
        }
      }
    }

    FixedBy.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));
  }
  // Fill the PriorityID list.
  // To customize, override this method in a derived class.
  protected virtual void PopulatePriorityIDDropDownList(string selectedValue, int maxItems)
  {  
      
    // Priority choices come from the priority level table, sorted by and displayed as
    // PriorityLevel, with PriorityID as each item's value.
    WhereClause wc = CreateWhereClause_PriorityIDDropDownList();

    OrderBy orderBy = new OrderBy(false, true);
    orderBy.Add(BasePriorityLevelTable.PriorityLevel, OrderByItem.OrderDir.Asc);


    PriorityID.Items.Clear();
    foreach (PriorityLevelRecord itemValue in BasePriorityLevelTable.GetRecords(wc, orderBy, 0, maxItems))
    {
      // Create the item and add to the list.
      string cvalue = null;
      string fvalue = null;
      if (itemValue.PriorityIDSpecified)
      {
        cvalue = itemValue.PriorityID.ToString();
        fvalue = itemValue.Format(BasePriorityLevelTable.PriorityLevel);
      }
      ListItem item = new ListItem(fvalue, cvalue);
      PriorityID.Items.Add(item);
    }

    // Uses the same three-step selection as the Assigned list: raw value, then formatted value,
    // then an inserted selected item.
    if (selectedValue != null && selectedValue.Length > 0)
    {
      if (! MiscUtils.SetSelectedValue(PriorityID, selectedValue)) 
      {
        if (! MiscUtils.SetSelectedValue(PriorityID, BaseBugsSummaryTable.PriorityID.Format(selectedValue)))
        {
          string fvalue = BaseBugsSummaryTable.PriorityID.Format(selectedValue);
          ListItem item = new ListItem(fvalue, selectedValue);
          item.Selected = true;
          PriorityID.Items.Insert(0, item);
        }
      }
    }

    PriorityID.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));
  }
  // Fill the StatusID list.
  // To customize, override this method in a derived class.
  protected virtual void PopulateStatusIDDropDownList(string selectedValue, int maxItems)
  {  
      
    // Status choices come from the status table, sorted by and displayed as the Status column.
    WhereClause wc = CreateWhereClause_StatusIDDropDownList();

    OrderBy orderBy = new OrderBy(false, true);
    orderBy.Add(BaseStatusTable.Status, OrderByItem.OrderDir.Asc);


    StatusID.Items.Clear();
    foreach (StatusRecord itemValue in BaseStatusTable.GetRecords(wc, orderBy, 0, maxItems))
    {
      // Create the item and add to the list.
      string cvalue = null;
      string fvalue = null;
      if (itemValue.StatusIDSpecified)
      {
        cvalue = itemValue.StatusID.ToString();
        fvalue = itemValue.Format(BaseStatusTable.Status);
      }
      ListItem item = new ListItem(fvalue, cvalue);
      StatusID.Items.Add(item);
    }

    if (selectedValue != null && selectedValue.Length > 0)
    {
      if (! MiscUtils.SetSelectedValue(StatusID, selectedValue)) 
      {
        if (! MiscUtils.SetSelectedValue(StatusID, BaseBugsSummaryTable.StatusID.Format(selectedValue)))
        {
          string fvalue = BaseBugsSummaryTable.StatusID.Format(selectedValue);
          ListItem item = new ListItem(fvalue, selectedValue);
          item.Selected = true;
          StatusID.Items.Insert(0, item);
        }
      }
    }

    StatusID.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));
  }
  // Fill the TaskID list.
  // To customize, override this method in a derived class.
  protected virtual void PopulateTaskIDDropDownList(string selectedValue, int maxItems)
  {  
      
    // Task items show the TaskID itself as their text, so value and text come from the same
    // column.
    WhereClause wc = CreateWhereClause_TaskIDDropDownList();

    OrderBy orderBy = new OrderBy(false, true);
    orderBy.Add(BaseTaskTable.TaskID, OrderByItem.OrderDir.Asc);


    TaskID.Items.Clear();
    foreach (TaskRecord itemValue in BaseTaskTable.GetRecords(wc, orderBy, 0, maxItems))
    {
      // Create the item and add to the list.
      string cvalue = null;
      string fvalue = null;
      if (itemValue.TaskIDSpecified)
      {
        cvalue = itemValue.TaskID.ToString();
        fvalue = itemValue.Format(BaseTaskTable.TaskID);
      }
      ListItem item = new ListItem(fvalue, cvalue);
      TaskID.Items.Add(item);
    }

    if (selectedValue != null && selectedValue.Length > 0)
    {
      if (! MiscUtils.SetSelectedValue(TaskID, selectedValue)) 
      {
        if (! MiscUtils.SetSelectedValue(TaskID, BaseBugsSummaryTable.TaskID.Format(selectedValue)))
        {
          string fvalue = BaseBugsSummaryTable.TaskID.Format(selectedValue);
          ListItem item = new ListItem(fvalue, selectedValue);
          item.Selected = true;
          TaskID.Items.Insert(0, item);
        }
      }
    }

    TaskID.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));
  }
  // Fill the TestCaseID list.
  // To customize, override this method in a derived class.
  protected virtual void PopulateTestCaseIDDropDownList(string selectedValue, int maxItems)
  {  
      
    // Test case items show TestCaseName and carry TestCaseID as their value.
    WhereClause wc = CreateWhereClause_TestCaseIDDropDownList();

    OrderBy orderBy = new OrderBy(false, true);
    orderBy.Add(BaseTestCasesTable.TestCaseName, OrderByItem.OrderDir.Asc);


    TestCaseID.Items.Clear();
    foreach (TestCasesRecord itemValue in BaseTestCasesTable.GetRecords(wc, orderBy, 0, maxItems))
    {
      // Create the item and add to the list.
      string cvalue = null;
      string fvalue = null;
      if (itemValue.TestCaseIDSpecified)
      {
        cvalue = itemValue.TestCaseID.ToString();
        fvalue = itemValue.Format(BaseTestCasesTable.TestCaseName);
      }
      ListItem item = new ListItem(fvalue, cvalue);
      TestCaseID.Items.Add(item);
    }

    if (selectedValue != null && selectedValue.Length > 0)
    {
      if (! MiscUtils.SetSelectedValue(TestCaseID, selectedValue)) 
      {
        if (! MiscUtils.SetSelectedValue(TestCaseID, BaseBugsSummaryTable.TestCaseID.Format(selectedValue)))
        {
          string fvalue = BaseBugsSummaryTable.TestCaseID.Format(selectedValue);
          ListItem item = new ListItem(fvalue, selectedValue);
          item.Selected = true;
          TestCaseID.Items.Insert(0, item);
        }
      }
    }

    TestCaseID.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));
  }
  // Fill the UserId1 list.
  // To customize, override this method in a derived class.
  protected virtual void PopulateUserId1DropDownList(string selectedValue, int maxItems)
  {  
      
    // UserId1 is filled from users like Assigned. Its fallback item is formatted with the bug's
    // UserId0 column, the column GetUIData writes to.
    WhereClause wc = CreateWhereClause_UserId1DropDownList();

    OrderBy orderBy = new OrderBy(false, true);
    orderBy.Add(BaseUsersTable.UserName0, OrderByItem.OrderDir.Asc);


    UserId1.Items.Clear();
    foreach (UsersRecord itemValue in BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems))
    {
      // Create the item and add to the list.
      string cvalue = null;
      string fvalue = null;
      if (itemValue.UserId0Specified)
      {
        cvalue = itemValue.UserId0.ToString();
        fvalue = itemValue.Format(BaseUsersTable.UserName0);
      }
      ListItem item = new ListItem(fvalue, cvalue);
      UserId1.Items.Add(item);
    }

    if (selectedValue != null && selectedValue.Length > 0)
    {
      if (! MiscUtils.SetSelectedValue(UserId1, selectedValue)) 
      {
        if (! MiscUtils.SetSelectedValue(UserId1, BaseBugsSummaryTable.UserId0.Format(selectedValue)))
        {
          string fvalue = BaseBugsSummaryTable.UserId0.Format(selectedValue);
          ListItem item = new ListItem(fvalue, selectedValue);
          item.Selected = true;
          UserId1.Items.Insert(0, item);
        }
      }
    }

    UserId1.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));
  }
  public virtual void AssignedAddRecordLink_Click(Object sender, ImageClickEventArgs args)
  {
    // The path is relative to this page's folder. Both ModifyRedirectUrl calls below may rewrite
    // it.
    string redirectUrl = "../Users/AddUsersPage.aspx";

    bool shouldRedirect = true;

    string errorMessage = null;

    try 
    { 
        // The URL rewriting runs inside a database transaction. It is committed on success and
        // rolled back on any exception.
        DbUtils.StartTransaction();

        
        // The control's override fills placeholders from this control's record first, then the
        // page does its own pass. A URL holding "{" with no record available throws here.
        redirectUrl = this.ModifyRedirectUrl(redirectUrl, "", false);
        redirectUrl = this.Page.ModifyRedirectUrl(redirectUrl, "", false);

        this.Page.CommitTransaction(sender);
    }
    catch(Exception ex)
    {
        // On failure no redirect happens, ErrorOnPage makes PreRender skip the rebind, and the
        // exception message is shown as a script alert.
        this.Page.RollBackTransaction(sender);
        shouldRedirect = false;
        this.Page.ErrorOnPage = true;
  
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
        // EndTransaction runs on both the success path and the failure path.
        DbUtils.EndTransaction();
    }        
    
    if (shouldRedirect)
    {
      // ShouldSaveControlsToSession is set before Response.Redirect, which ends the current
      // response.
      this.Page.ShouldSaveControlsToSession = true;
      this.Page.Response.Redirect(redirectUrl);
    }
    else
    {
      if (errorMessage != null)
      {            
        this.Page.ShouldSaveControlsToSession = true;
        this.Page.CloseWindow(true);
      }
    }
  }

  public virtual void FixedByAddRecordLink_Click(Object sender, ImageClickEventArgs args)
  {
    // Identical to the Assigned handler and sends the user to the same add-user page.
    string redirectUrl = "../Users/AddUsersPage.aspx";

    bool shouldRedirect = true;

    string errorMessage = null;

    try 
    { 
        DbUtils.StartTransaction();

        
        redirectUrl = this.ModifyRedirectUrl(redirectUrl, "", false);
        redirectUrl = this.Page.ModifyRedirectUrl(redirectUrl, "", false);

        this.Page.CommitTransaction(sender);
    }
    catch(Exception ex)
    {
        this.Page.RollBackTransaction(sender);
        shouldRedirect = false;
        this.Page.ErrorOnPage = true;
  
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
        DbUtils.EndTransaction();
    }        
    
    if (shouldRedirect)
    {
      this.Page.ShouldSaveControlsToSession = true;
      this.Page.Response.Redirect(redirectUrl);
    }
    else
    {
      if (errorMessage != null)
      {            
        this.Page.ShouldSaveControlsToSession = true;
        this.Page.CloseWindow(true);
      }
    }
  }

  public virtual void PriorityIDAddRecordLink_Click(Object sender, ImageClickEventArgs args)
  {
    // Same flow as the Assigned handler, but the target is the add page for priority levels.
    string redirectUrl = "../PriorityLevel/AddPriorityLevelPage.aspx";

    bool shouldRedirect = true;

    string errorMessage = null;

    try 
    { 
        DbUtils.StartTransaction();

        
        redirectUrl = this.ModifyRedirectUrl(redirectUrl, "", false);
        redirectUrl = this.Page.ModifyRedirectUrl(redirectUrl, "", false);

        this.Page.CommitTransaction(sender);
    }
    catch(Exception ex)
    {
        this.Page.RollBackTransaction(sender);
        shouldRedirect = false;
        this.Page.ErrorOnPage = true;
  
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
        DbUtils.EndTransaction();
    }        
    
    if (shouldRedirect)
    {
      this.Page.ShouldSaveControlsToSession = true;
      this.Page.Response.Redirect(redirectUrl);
    }
    else
    {
      if (errorMessage != null)
      {            
        this.Page.ShouldSaveControlsToSession = true;
        this.Page.CloseWindow(true);
      }
    }
  }

  public virtual void StatusIDAddRecordLink_Click(Object sender, ImageClickEventArgs args)
  {
    // Same flow, with the add page for statuses as the target.
    string redirectUrl = "../Status/AddStatusPage.aspx";

    bool shouldRedirect = true;

    string errorMessage = null;

    try 
    { 
        DbUtils.StartTransaction();

        
        redirectUrl = this.ModifyRedirectUrl(redirectUrl, "", false);
        redirectUrl = this.Page.ModifyRedirectUrl(redirectUrl, "", false);

        this.Page.CommitTransaction(sender);
    }
    catch(Exception ex)
    {
        this.Page.RollBackTransaction(sender);
        shouldRedirect = false;
        this.Page.ErrorOnPage = true;
  
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
        DbUtils.EndTransaction();
    }        
    
    if (shouldRedirect)
    {
      this.Page.ShouldSaveControlsToSession = true;
      this.Page.Response.Redirect(redirectUrl);
    }
    else
    {
      if (errorMessage != null)
      {            
        this.Page.ShouldSaveControlsToSession = true;
        this.Page.CloseWindow(true);
      }
    }
  }

  public virtual void TaskIDAddRecordLink_Click(Object sender, ImageClickEventArgs args)
  {
    // Same flow, with the add page for tasks as the target.
    string redirectUrl = "../Task/AddTaskPage.aspx";

    bool shouldRedirect = true;

    string errorMessage = null;

    try 
    { 
        DbUtils.StartTransaction();

        
        redirectUrl = this.ModifyRedirectUrl(redirectUrl, "", false);
        redirectUrl = this.Page.ModifyRedirectUrl(redirectUrl, "", false);

        this.Page.CommitTransaction(sender);
    }
    catch(Exception ex)
    {
        this.Page.RollBackTransaction(sender);
        shouldRedirect = false;
        this.Page.ErrorOnPage = true;
  
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
        DbUtils.EndTransaction();
    }        
    
    if (shouldRedirect)
    {
      this.Page.ShouldSaveControlsToSession = true;
      this.Page.Response.Redirect(redirectUrl);
    }
    else
    {
      if (errorMessage != null)
      {            
        this.Page.ShouldSaveControlsToSession = true;
        this.Page.CloseWindow(true);
      }
    }
  }

  public virtual void TestCaseIDAddRecordLink_Click(Object sender, ImageClickEventArgs args)
  {
    // Same flow, with the add page for test cases as the target.
    string redirectUrl = "../TestCases/AddTestCasesPage.aspx";

    bool shouldRedirect = true;

    string errorMessage = null;

    try 
    { 
        DbUtils.StartTransaction();

        
        redirectUrl = this.ModifyRedirectUrl(redirectUrl, "", false);
        redirectUrl = this.Page.ModifyRedirectUrl(redirectUrl, "", false);

        this.Page.CommitTransaction(sender);
    }
    catch(Exception ex)
    {
        this.Page.RollBackTransaction(sender);
        shouldRedirect = false;
        this.Page.ErrorOnPage = true;
  
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
        DbUtils.EndTransaction();
    }        
    
    if (shouldRedirect)
    {
      this.Page.ShouldSaveControlsToSession = true;
      this.Page.Response.Redirect(redirectUrl);
    }
    else
    {
      if (errorMessage != null)
      {            
        this.Page.ShouldSaveControlsToSession = true;
        this.Page.CloseWindow(true);
      }
    }
  }

  public virtual void UserId1AddRecordLink_Click(Object sender, ImageClickEventArgs args)
  {
    // Same flow and the same add-user page as the Assigned and FixedBy handlers.
    string redirectUrl = "../Users/AddUsersPage.aspx";

    bool shouldRedirect = true;

    string errorMessage = null;

    try 
    { 
        DbUtils.StartTransaction();

        
        redirectUrl = this.ModifyRedirectUrl(redirectUrl, "", false);
        redirectUrl = this.Page.ModifyRedirectUrl(redirectUrl, "", false);

        this.Page.CommitTransaction(sender);
    }
    catch(Exception ex)
    {
        this.Page.RollBackTransaction(sender);
        shouldRedirect = false;
        this.Page.ErrorOnPage = true;
  
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
        DbUtils.EndTransaction();
    }        
    
    if (shouldRedirect)
    {
      this.Page.ShouldSaveControlsToSession = true;
      this.Page.Response.Redirect(redirectUrl);
    }
    else
    {
      if (errorMessage != null)
      {            
        this.Page.ShouldSaveControlsToSession = true;
        this.Page.CloseWindow(true);
      }
    }
  }

  /// <summary>
  /// The value comes from the posted request, not from the list's own state. An empty or missing
  /// value leaves the list untouched.
  /// </summary>
  protected virtual void Assigned_SelectedIndexChanged(object sender, System.EventArgs args)
  {
    // This event handler ensures that the item selected in the drop down list is persisted across posts.

    string selectedValue = MiscUtils.GetValueSelectedPageRequest(this.Assigned);

    if (selectedValue != null  && selectedValue.Length > 0)
    {
      // If neither the raw value nor the formatted value matches an item, a selected item is
      // inserted at the top. Unlike the Populate methods, no Please Select entry is added here.
      if (! MiscUtils.SetSelectedValue(Assigned, selectedValue))
      {
        if (! MiscUtils.SetSelectedValue(Assigned, BaseBugsSummaryTable.Assigned.Format(selectedValue)))
        {
          string fvalue = BaseBugsSummaryTable.Assigned.Format(selectedValue);
          ListItem item = new ListItem(fvalue, selectedValue);
          item.Selected = true;
          Assigned.Items.Insert(0, item);
        }
      }
    }
  }

  /// <summary>
  /// Same handling as Assigned, for the FixedBy list.
  /// </summary>
  protected virtual void FixedBy_SelectedIndexChanged(object sender, System.EventArgs args)
  {
    // This event handler ensures that the item selected in the drop down list is persisted across posts.

    string selectedValue = MiscUtils.GetValueSelectedPageRequest(this.FixedBy);

    if (selectedValue != null  && selectedValue.Length > 0)
    {
      if (! MiscUtils.SetSelectedValue(FixedBy, selectedValue))
      {
        if (! MiscUtils.SetSelectedValue(FixedBy, BaseBugsSummaryTable.FixedBy.Format(selectedValue)))
        {
          string fvalue = BaseBugsSummaryTable.FixedBy.Format(selectedValue);
          ListItem item = new ListItem(fvalue, selectedValue);
          item.Selected = true;
          FixedBy.Items.Insert(0, item);
        }
      }
    }
  }

  /// <summary>
  /// Same handling, with the PriorityID column format used for the fallback text.
  /// </summary>
  protected virtual void PriorityID_SelectedIndexChanged(object sender, System.EventArgs args)
  {
    // This event handler ensures that the item selected in the drop down list is persisted across posts.

    string selectedValue = MiscUtils.GetValueSelectedPageRequest(this.PriorityID);

    if (selectedValue != null  && selectedValue.Length > 0)
    {
      if (! MiscUtils.SetSelectedValue(PriorityID, selectedValue))
      {
        if (! MiscUtils.SetSelectedValue(PriorityID, BaseBugsSummaryTable.PriorityID.Format(selectedValue)))
        {
          string fvalue = BaseBugsSummaryTable.PriorityID.Format(selectedValue);
          ListItem item = new ListItem(fvalue, selectedValue);
          item.Selected = true;
          PriorityID.Items.Insert(0, item);
        }
      }
    }
  }

  /// <summary>
  /// Same handling, with the StatusID column format used for the fallback text.
  /// </summary>
  protected virtual void StatusID_SelectedIndexChanged(object sender, System.EventArgs args)
  {
    // This event handler ensures that the item selected in the drop down list is persisted across posts.

    string selectedValue = MiscUtils.GetValueSelectedPageRequest(this.StatusID);

    if (selectedValue != null  && selectedValue.Length > 0)
    {
      if (! MiscUtils.SetSelectedValue(StatusID, selectedValue))
      {
        if (! MiscUtils.SetSelectedValue(StatusID, BaseBugsSummaryTable.StatusID.Format(selectedValue)))
        {
          string fvalue = BaseBugsSummaryTable.StatusID.Format(selectedValue);
          ListItem item = new ListItem(fvalue, selectedValue);
          item.Selected = true;
          StatusID.Items.Insert(0, item);
        }
      }
    }
  }

  /// <summary>
  /// Same handling, with the TaskID column format used for the fallback text.
  /// </summary>
  protected virtual void TaskID_SelectedIndexChanged(object sender, System.EventArgs args)
  {
    // This event handler ensures that the item selected in the drop down list is persisted across posts.

    string selectedValue = MiscUtils.GetValueSelectedPageRequest(this.TaskID);

    if (selectedValue != null  && selectedValue.Length > 0)
    {
      if (! MiscUtils.SetSelectedValue(TaskID, selectedValue))
      {
        if (! MiscUtils.SetSelectedValue(TaskID, BaseBugsSummaryTable.TaskID.Format(selectedValue)))
        {
          string fvalue = BaseBugsSummaryTable.TaskID.Format(selectedValue);
          ListItem item = new ListItem(fvalue, selectedValue);
          item.Selected = true;
          TaskID.Items.Insert(0, item);
        }
      }
    }
  }

  /// <summary>
  /// Same handling, with the TestCaseID column format used for the fallback text.
  /// </summary>
  protected virtual void TestCaseID_SelectedIndexChanged(object sender, System.EventArgs args)
  {
    // This event handler ensures that the item selected in the drop down list is persisted across posts.

    string selectedValue = MiscUtils.GetValueSelectedPageRequest(this.TestCaseID);

    if (selectedValue != null  && selectedValue.Length > 0)
    {
      if (! MiscUtils.SetSelectedValue(TestCaseID, selectedValue))
      {
        if (! MiscUtils.SetSelectedValue(TestCaseID, BaseBugsSummaryTable.TestCaseID.Format(selectedValue)))
        {
          string fvalue = BaseBugsSummaryTable.TestCaseID.Format(selectedValue);
          ListItem item = new ListItem(fvalue, selectedValue);
          item.Selected = true;
          TestCaseID.Items.Insert(0, item);
        }
      }
    }
  }

  /// <summary>
  /// Same handling. The fallback is formatted with the UserId0 column that this list maps to.
  /// </summary>
  protected virtual void UserId1_SelectedIndexChanged(object sender, System.EventArgs args)
  {
    // This event handler ensures that the item selected in the drop down list is persisted across posts.

    string selectedValue = MiscUtils.GetValueSelectedPageRequest(this.UserId1);

    if (selectedValue != null  && selectedValue.Length > 0)
    {
      if (! MiscUtils.SetSelectedValue(UserId1, selectedValue))
      {
        if (! MiscUtils.SetSelectedValue(UserId1, BaseBugsSummaryTable.UserId0.Format(selectedValue)))
        {
          string fvalue = BaseBugsSummaryTable.UserId0.Format(selectedValue);
          ListItem item = new ListItem(fvalue, selectedValue);
          item.Selected = true;
          UserId1.Items.Insert(0, item);
        }
      }
    }
  }

  /// <summary>
  /// Saved to view state by SaveViewState and restored by LoadViewState. DataBind resets it on each
  /// bind, and Delete returns early while it is true.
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

  /// <summary>
  /// Not kept in view state, so it lasts only for the current request. SaveData sets it, and
  /// PreRender reads it to decide whether to reload.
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

  /// <summary>
  /// Also per-request only. SaveData sets it together with DataChanged.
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

  /// <summary>
  /// Stored directly in ViewState under a fixed key. A non-empty value makes LoadData fetch that
  /// key instead of reading the URL.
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

  /// <summary>
  /// Held only in a field, so it is null at the start of each request until LoadData or GetUIData
  /// assigns it.
  /// </summary>
  public BugsSummaryRecord DataSource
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
  /// The checksum captured at first bind. It is round-tripped through view state and compared in
  /// SaveData.
  /// </summary>
  public virtual string CheckSum
  {
    get
    {
      return this._checkSum;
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
      return this._TotalPages;
    }

    set
    {
      this._TotalPages = value;
    }
  }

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

  private bool _DataChanged;
  private bool _ResetData;
  private BugsSummaryRecord _DataSource;
  private string _checkSum;
  private int _TotalPages;
  private int _PageIndex;
  private bool _DisplayLastPage;
  /// <summary>
  /// Starts true, so a control with no restored view state treats its record as new.
  /// </summary>
  private bool _IsNewRecord = true;

    // Get the drop down list that is of type "DropDownList"
  public System.Web.UI.WebControls.DropDownList Assigned
  {
    get
    {
      // Each access searches the control tree again by ID, and nothing is cached. The direct cast
      // throws if a control with this ID has a different type.
      return (DropDownList)MiscUtils.FindControlRecursively(this, "Assigned");
    }
  }
    // Get the add button that is associated with the drop down list.
  public System.Web.UI.WebControls.ImageButton AssignedAddRecordLink
  {
    get
    {
      // Control_Init reads and writes this button's attributes, so a button with this ID must be
      // in the markup when Init runs.
      return (ImageButton)MiscUtils.FindControlRecursively(this, "AssignedAddRecordLink");
    }
  }

  public System.Web.UI.WebControls.Literal AssignedLabel
  {
    get
    {
      return (Literal)MiscUtils.FindControlRecursively(this, "AssignedLabel");
    }
  }

  public  System.Web.UI.WebControls.Literal BugsSummaryTitle
  {
    get
    {
      return (Literal)MiscUtils.FindControlRecursively(this, "BugsSummaryTitle");
    }
  }

    // Get the text box that is of type "TextBox"
  public System.Web.UI.WebControls.TextBox Date1
  {
    get
    {
      // DataBind sets the onfocus and onblur date hooks on this box, and GetUIData parses its Text
      // into the Date0 column.
      return (TextBox)MiscUtils.FindControlRecursively(this, "Date1");
    }
  }

  public System.Web.UI.WebControls.Literal DateLabel
  {
    get
    {
      return (Literal)MiscUtils.FindControlRecursively(this, "DateLabel");
    }
  }

    // Get the text box that is of type "TextBox"
  public System.Web.UI.WebControls.TextBox Description
  {
    get
    {
      return (TextBox)MiscUtils.FindControlRecursively(this, "Description");
    }
  }

  public System.Web.UI.WebControls.Literal DescriptionLabel
  {
    get
    {
      return (Literal)MiscUtils.FindControlRecursively(this, "DescriptionLabel");
    }
  }

    // Get the text box that is of type "TextBox"
  public System.Web.UI.WebControls.TextBox Environment
  {
    get
    {
      return (TextBox)MiscUtils.FindControlRecursively(this, "Environment");
    }
  }

  public System.Web.UI.WebControls.Literal EnvironmentLabel
  {
    get
    {
      return (Literal)MiscUtils.FindControlRecursively(this, "EnvironmentLabel");
    }
  }

    // Get the drop down list that is of type "DropDownList"
  public System.Web.UI.WebControls.DropDownList FixedBy
  {
    get
    {
      return (DropDownList)MiscUtils.FindControlRecursively(this, "FixedBy");
    }
  }
    // Get the add button that is associated with the drop down list.
  public System.Web.UI.WebControls.ImageButton FixedByAddRecordLink
  {
    get
    {
      return (ImageButton)MiscUtils.FindControlRecursively(this, "FixedByAddRecordLink");
    }
  }

  public System.Web.UI.WebControls.Literal FixedByLabel
  {
    get
    {
      return (Literal)MiscUtils.FindControlRecursively(this, "FixedByLabel");
    }
  }

    // Get the Image Upload control
  public System.Web.UI.WebControls.FileUpload ImageAttachment
  {
    get
    {
      // GetUIData reads PostedFile from this control, and only when a named, non-empty file was
      // sent.
      return (FileUpload)MiscUtils.FindControlRecursively(this, "ImageAttachment");
    }
  }

  public System.Web.UI.WebControls.Literal ImageAttachmentLabel
  {
    get
    {
      return (Literal)MiscUtils.FindControlRecursively(this, "ImageAttachmentLabel");
    }
  }

    // Get the rich text editor
  public FredCK.FCKeditorV2.FCKeditor Note
  {
    get
    {
      // The cast targets the FCKeditor type, so the Note control must be that editor and not a
      // plain text box.
      return (FCKeditor)MiscUtils.FindControlRecursively(this, "Note");
    }
  }

  public System.Web.UI.WebControls.Literal NoteLabel
  {
    get
    {
      return (Literal)MiscUtils.FindControlRecursively(this, "NoteLabel");
    }
  }

    // Get the drop down list that is of type "DropDownList"
  public System.Web.UI.WebControls.DropDownList PriorityID
  {
    get
    {
      return (DropDownList)MiscUtils.FindControlRecursively(this, "PriorityID");
    }
  }
    // Get the add button that is associated with the drop down list.
  public System.Web.UI.WebControls.ImageButton PriorityIDAddRecordLink
  {
    get
    {
      return (ImageButton)MiscUtils.FindControlRecursively(this, "PriorityIDAddRecordLink");
    }
  }

  public System.Web.UI.WebControls.Literal PriorityIDLabel
  {
    get
    {
      return (Literal)MiscUtils.FindControlRecursively(this, "PriorityIDLabel");
    }
  }

    // Get the drop down list that is of type "DropDownList"
  public System.Web.UI.WebControls.DropDownList StatusID
  {
    get
    {
      return (DropDownList)MiscUtils.FindControlRecursively(this, "StatusID");
    }
  }
    // Get the add button that is associated with the drop down list.
  public System.Web.UI.WebControls.ImageButton StatusIDAddRecordLink
  {
    get
    {
      return (ImageButton)MiscUtils.FindControlRecursively(this, "StatusIDAddRecordLink");
    }
  }

  public System.Web.UI.WebControls.Literal StatusIDLabel
  {
    get
    {
      return (Literal)MiscUtils.FindControlRecursively(this, "StatusIDLabel");
    }
  }

    // Get the text box that is of type "TextBox"
  public System.Web.UI.WebControls.TextBox StepsToReproduce
  {
    get
    {
      return (TextBox)MiscUtils.FindControlRecursively(this, "StepsToReproduce");
    }
  }

  public System.Web.UI.WebControls.Literal StepsToReproduceLabel
  {
    get
    {
      return (Literal)MiscUtils.FindControlRecursively(this, "StepsToReproduceLabel");
    }
  }

    // Get the drop down list that is of type "DropDownList"
  public System.Web.UI.WebControls.DropDownList TaskID
  {
    get
    {
      return (DropDownList)MiscUtils.FindControlRecursively(this, "TaskID");
    }
  }
    // Get the add button that is associated with the drop down list.
  public System.Web.UI.WebControls.ImageButton TaskIDAddRecordLink
  {
    get
    {
      return (ImageButton)MiscUtils.FindControlRecursively(this, "TaskIDAddRecordLink");
    }
  }

  public System.Web.UI.WebControls.Literal TaskIDLabel
  {
    get
    {
      return (Literal)MiscUtils.FindControlRecursively(this, "TaskIDLabel");
    }
  }

    // Get the drop down list that is of type "DropDownList"
  public System.Web.UI.WebControls.DropDownList TestCaseID
  {
    get
    {
      return (DropDownList)MiscUtils.FindControlRecursively(this, "TestCaseID");
    }
  }
    // Get the add button that is associated with the drop down list.
  public System.Web.UI.WebControls.ImageButton TestCaseIDAddRecordLink
  {
    get
    {
      return (ImageButton)MiscUtils.FindControlRecursively(this, "TestCaseIDAddRecordLink");
    }
  }

  public System.Web.UI.WebControls.Literal TestCaseIDLabel
  {
    get
    {
      return (Literal)MiscUtils.FindControlRecursively(this, "TestCaseIDLabel");
    }
  }

    // Get the drop down list that is of type "DropDownList"
  public System.Web.UI.WebControls.DropDownList UserId1
  {
    get
    {
      // This control maps to the UserId0 column in both DataBind and GetUIData.
      return (DropDownList)MiscUtils.FindControlRecursively(this, "UserId1");
    }
  }
    // Get the add button that is associated with the drop down list.
  public System.Web.UI.WebControls.ImageButton UserId1AddRecordLink
  {
    get
    {
      return (ImageButton)MiscUtils.FindControlRecursively(this, "UserId1AddRecordLink");
    }
  }

  public System.Web.UI.WebControls.Literal userIDLabel
  {
    get
    {
      return (Literal)MiscUtils.FindControlRecursively(this, "userIDLabel");
    }
  }

  public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
  { 
        BugsSummaryRecord rec = null;

        try
        {
            // Any exception from GetRecord is swallowed, leaving rec null.
            rec = this.GetRecord();
        }
        catch (Exception)
        {
            // do nothing
        }

        // A "{" in the URL marks a placeholder that needs record data. If no record was available,
        // a localized error is thrown instead of building a URL.
        if (rec == null && url.IndexOf("{") >= 0)
        {
            // Localization.
            throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "velnelio"));
        }

        // Passes the record to the four-argument overload, which fills the placeholders.
        return this.ModifyRedirectUrl(url, arg, rec, bEncrypt);
   }

   public BugsSummaryRecord GetRecord()
   {
     // Falls back to an empty, unsaved BugsSummaryRecord when nothing is loaded, so callers such
     // as ModifyRedirectUrl always get an object.
     if (this.DataSource != null)
     {
       return this.DataSource;
     }
     
     return new BugsSummaryRecord();
   }

  public new BaseApplicationPage Page
  {
    get
    {
      // Hides the base Page property with a cast to BaseApplicationPage. Hosting this control on
      // any other page type makes every access throw InvalidCastException.
      return ((BaseApplicationPage)base.Page);
    }
  }
}
#endregion

}
