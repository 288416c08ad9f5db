/*
 * Binds one bug-summary record to an edit form made of text boxes, drop-down lists, a file upload
 * and a rich-text editor, and writes the form back to the database. LoadData picks the record from
 * the id kept in ViewState, from the BugsSummary query-string value, or as a new blank record.
 * DataBind copies that record into the controls and fills the four lookup lists. SaveData reloads
 * the row, compares checksums, pulls the form values in through GetUIData and saves. PreRender
 * reloads and rebinds inside a transaction when the page is refreshed or a save has set
 * DataChanged or ResetData. IsNewRecord and CheckSum survive postbacks through ViewState, and
 * FormatSuggestions trims a matched string to fit a type-ahead column.
 */
#region "Imports"

using System;
using System.Globalization;
using System.Collections;
using System.Threading;
using System.Web.UI.WebControls;
using BaseClasses.Data;
using BaseClasses.Utils;
using testing.Business;
using FredCK.FCKeditorV2;

#endregion

namespace testing.UI.Controls.AddBugsSummaryPage
{
using System.Web;
  

/// <summary>
/// Holds the state of the form for one request: the bound record in DataSource, the flags that
/// steer PreRender, and properties that look up the child controls by ID. Most steps are virtual,
/// so subclasses can replace them.
/// </summary>
public class BaseBugsSummaryRecordControl : BaseApplicationRecordControl
{
        public BaseBugsSummaryRecordControl()
        {
            // The lifecycle handlers are attached in the constructor so they are in place before
            // the control's Init, Load and PreRender events fire.
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }

        protected virtual void Control_Init(System.Object sender, System.EventArgs e)
        {
            // The change handlers are attached during Init so that change events raised on a
            // postback, which fire after Load, reach them.
            this.Assigned.SelectedIndexChanged += new EventHandler(this.Assigned_SelectedIndexChanged);
            this.FixedBy.SelectedIndexChanged += new EventHandler(this.FixedBy_SelectedIndexChanged);
            this.PriorityID.SelectedIndexChanged += new EventHandler(this.PriorityID_SelectedIndexChanged);
            this.StatusID.SelectedIndexChanged += new EventHandler(this.StatusID_SelectedIndexChanged);
            
        }
    
      /// <summary>
      /// Nothing is loaded here; reloading and binding happen in Control_PreRender.
      /// </summary>
      protected virtual void Control_Load(System.Object sender, System.EventArgs e)
      {
      }

      /// <summary>
      /// Sets DataSource only and touches no control. The order of checks matters: an id kept in
      /// ViewState from an earlier bind wins, then the filter built from the query string, and
      /// otherwise a blank record.
      /// </summary>
      public virtual void LoadData()
      {
        if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
        {
          // A stored id means this control already bound a created record, so that row is fetched
          // directly and the query string is not read again.
          this.DataSource = BugsSummaryTable.GetRecord(this.RecordUniqueId, true);
          
          return;
        }

      
        BaseClasses.Data.WhereClause wc = this.CreateWhereClause();
        // CreateWhereClause returns null when the URL has no BugsSummary value, and a clause that
        // does not run the query is treated the same way. For example, an add page opened without
        // an id gets an empty record.
        if (wc == null || ! wc.RunQuery)
        {
          // Initialize an empty record
          this.DataSource = new BugsSummaryRecord();
          
          return;
        }
        
        // Retrieve the record from the database
        BugsSummaryRecord[] recordList = BugsSummaryTable.GetRecords(wc, null, 0, 2);
        // At most two rows are requested and only the first is used. No rows at all raises an
        // exception with a localized message.
        if (recordList.Length == 0)
        {
          throw new Exception(Page.GetResourceValue("Err:NoRecRetrieved", "testing"));
        }
        
        // The first row is copied through BaseRecord.Copy, and the copy becomes DataSource.
        this.DataSource = (BugsSummaryRecord)(BaseClasses.Data.BaseRecord.Copy(recordList[0], false));
      }
      
      /// <summary>
      /// Copies DataSource into the controls. Each lookup field follows three cases: the stored
      /// value if the record specifies it, the column default if the record is not yet created, and
      /// otherwise no selection beyond the placeholder. Text fields fall back to the formatted
      /// column default whenever the record has no value. The method ends by setting IsNewRecord
      /// and RecordUniqueId.
      /// </summary>
      public override void DataBind()
      {
        // The base binding runs first, so the explicit assignments below are the last to set each
        // control.
        base.DataBind();
        
        // Make sure that the DataSource is initialized.
        if (this.DataSource == null)
        {
          // Without a record nothing is bound, and the controls keep whatever they already show.
          return;
        }
        

        // We get the Text value from the DataSource, which is already formated 
        // for Culture of the user, and assign it to the control.

        if (this.DataSource.GetCheckSumValue() != null)
        {
          // A checksum is taken only when none is held yet. The value captured at the first bind
          // therefore survives later rebinds and is what SaveData compares against. SaveData
          // clears it after a save, so the next bind captures the saved row's checksum.
          if (this.CheckSum == null || this.CheckSum.Trim().Length == 0)
          {
            this.CheckSum = this.DataSource.GetCheckSumValue().Value;
          }
        }
        

        if (this.DataSource.AssignedSpecified)
        {
          // 100 caps how many user rows are loaded into the list.
          this.PopulateAssignedDropDownList(this.DataSource.Assigned.ToString(), 100);
        }
        else if (!this.DataSource.IsCreated)
        {
          this.PopulateAssignedDropDownList(BugsSummaryTable.Assigned.DefaultValue, 100);
        }
        else
        {
          this.PopulateAssignedDropDownList(null, 100);
        }

        // The current culture's short date pattern, with quotes removed and lowercased, is passed
        // to the client-side scripts on focus and blur. For example, "M/d/yyyy" becomes
        // "m/d/yyyy".
        this.Date1.Attributes.Add("onfocus", "toggleEnableDisableDateFormatter(this, '" + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("'", "").ToLower() + "');");
        this.Date1.Attributes.Add("onblur", "presubmitDateValidation(this, '" + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("'", "").ToLower() + "');");
        // The date box is set to today's date regardless of the record. Because GetUIData parses
        // this text into Date0, a save stores the date shown here.
        this.Date1.Text = BugsSummaryTable.Date0.Format(System.DateTime.Now.ToShortDateString());
        if (this.DataSource.DescriptionSpecified)
        {
          // Format renders the stored value for the current culture before it is shown.
          string formattedValue = this.DataSource.Format(BugsSummaryTable.Description);
          this.Description.Text = formattedValue;
        }
        else 
        {
          // With no stored description, the column default is formatted and shown instead.
          this.Description.Text = BugsSummaryTable.Description.Format(BugsSummaryTable.Description.DefaultValue);
        }
        if (this.DataSource.EnvironmentSpecified)
        {
          string formattedValue = this.DataSource.Format(BugsSummaryTable.Environment);
          this.Environment.Text = formattedValue;
        }
        else 
        {
          this.Environment.Text = BugsSummaryTable.Environment.Format(BugsSummaryTable.Environment.DefaultValue);
        }
        
        if (this.DataSource.FixedBySpecified)
        {
          this.PopulateFixedByDropDownList(this.DataSource.FixedBy.ToString(), 100);
        }
        else if (!this.DataSource.IsCreated)
        {
          this.PopulateFixedByDropDownList(BugsSummaryTable.FixedBy.DefaultValue, 100);
        }
        else
        {
          this.PopulateFixedByDropDownList(null, 100);
        }
        
      
    // Both branches set the editor's language to the current UI culture; only the source of the
    // value differs.
    if (this.DataSource.NoteSpecified)
    {
      string formattedValue = this.DataSource.Format(BugsSummaryTable.Note);
      this.Note.Value = formattedValue;
          this.Note.DefaultLanguage = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
        }
        else
        {
          this.Note.DefaultLanguage = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
          this.Note.Value = BugsSummaryTable.Note.Format(BugsSummaryTable.Note.DefaultValue);
        }
        
        if (this.DataSource.PriorityIDSpecified)
        {
          this.PopulatePriorityIDDropDownList(this.DataSource.PriorityID.ToString(), 100);
        }
        else if (!this.DataSource.IsCreated)
        {
          this.PopulatePriorityIDDropDownList(BugsSummaryTable.PriorityID.DefaultValue, 100);
        }
        else
        {
          this.PopulatePriorityIDDropDownList(null, 100);
        }
        
        if (this.DataSource.StatusIDSpecified)
        {
          this.PopulateStatusIDDropDownList(this.DataSource.StatusID.ToString(), 100);
        }
        else if (!this.DataSource.IsCreated)
        {
          this.PopulateStatusIDDropDownList(BugsSummaryTable.StatusID.DefaultValue, 100);
        }
        else
        {
          this.PopulateStatusIDDropDownList(null, 100);
        }
        
        if (this.DataSource.StepsToReproduceSpecified)
        {
          string formattedValue = this.DataSource.Format(BugsSummaryTable.StepsToReproduce);
          this.StepsToReproduce.Text = formattedValue;
        }
        else 
        {
          this.StepsToReproduce.Text = BugsSummaryTable.StepsToReproduce.Format(BugsSummaryTable.StepsToReproduce.DefaultValue);
        }
        
        // The literal shows the id returned by SystemUtils.GetUserID. GetUIData HTML-decodes this
        // text back into UserId0.
        this.UserId1.Text = this.Page.SystemUtils.GetUserID();
        // IsNewRecord starts as true and turns false only for a record that exists in the
        // database. That record's key is then stored in XML form in RecordUniqueId, so the next
        // LoadData fetches it directly.
        this.IsNewRecord = true;
        if (this.DataSource.IsCreated)
        {
          this.IsNewRecord = false;
          this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
        }

      }
      
      #region "Save, Delete and Other Methods"
      

/// <summary>
/// Runs in a fixed order: reload the current row, reject the save if its checksum differs from the
/// one captured at bind time, validate, copy the control values in, and save only if some value
/// changed. Setting DataChanged and ResetData makes PreRender reload and rebind afterwards.
/// </summary>
public virtual void SaveData()
    {
      // Reloading first gives a fresh DataSource and the row's current checksum to compare
      // against.
      LoadData();

      // The check is skipped when either checksum is missing, such as for a blank new record.
      if (this.DataSource.GetCheckSumValue() != null && this.CheckSum != null && 
        this.CheckSum != this.DataSource.GetCheckSumValue().Value)
      {
        throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", @"testing"));
      }
      
      this.Validate();
      this.GetUIData();
      if (this.DataSource.IsAnyValueChanged)
      {
        this.DataSource.Save();
      }
      this.DataChanged = true;
      this.ResetData = true;
      
      // Clearing the checksum lets the next DataBind capture the checksum of the row as saved.
      this.CheckSum = "";
    }
    
      
      
      /// <summary>
      /// Copies each control's value into DataSource by calling Parse with the matching table
      /// column.
      /// </summary>
      public virtual void GetUIData()
      {
        // If the DataSource has any column of the type we can't modify, then we load the data.
        bool dataLoaded = false;
        // Any auto-increment column in the table definition sets dataLoaded.
        foreach (BaseClasses.Data.BaseColumn col in BugsSummaryRecord.TableUtils.TableDefinition.Columns)
        {
          if (col.ColumnType == BaseClasses.Data.BaseColumn.ColumnTypes.AutoIncrement) 
          {
            dataLoaded = true;
          }
        }
        if (dataLoaded)
        {
          // When dataLoaded is set, DataSource is replaced with a fresh record before parsing. The
          // values below then go into that new record rather than the loaded one.
          this.DataSource = new BugsSummaryRecord();
        }

        
        // Drop-down values are read from the request with MiscUtils.GetValueSelectedPageRequest,
        // not from the list's SelectedValue.
        this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.Assigned), BugsSummaryTable.Assigned);
        
        
        this.DataSource.Parse(this.Date1.Text, BugsSummaryTable.Date0);
        
        
        this.DataSource.Parse(this.Description.Text, BugsSummaryTable.Description);
        
        
        this.DataSource.Parse(this.Environment.Text, BugsSummaryTable.Environment);
        
        
        this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.FixedBy), BugsSummaryTable.FixedBy);
        
        
  		// The attachment is parsed only when the upload has a posted file with a name and a
  		// nonzero length. An empty upload parses nothing into that column.
  		if (this.ImageAttachment.PostedFile != null && this.ImageAttachment.PostedFile.FileName.Length > 0 && this.ImageAttachment.PostedFile.ContentLength > 0)
  		{
  		  this.DataSource.Parse(MiscUtils.GetFileContent(this.ImageAttachment.PostedFile), BugsSummaryTable.ImageAttachment);
  		}
  		
        
        this.DataSource.Parse(this.Note.Value, BugsSummaryTable.Note);
      
        
        this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.PriorityID), BugsSummaryTable.PriorityID);
        
        
        this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.StatusID), BugsSummaryTable.StatusID);
        
        
        this.DataSource.Parse(this.StepsToReproduce.Text, BugsSummaryTable.StepsToReproduce);
        
        
        // The literal's text is HTML-decoded before it is parsed as the user id.
        this.DataSource.Parse(System.Web.HttpUtility.HtmlDecode(this.UserId1.Text), BugsSummaryTable.UserId0);
        

      }

      #endregion
      
      
      #region "Helper Properties"
      
      /// <summary>
      /// Defaults to true, so a control that has not bound a created record treats itself as new.
      /// It is stored in ViewState as a string by SaveViewState.
      /// </summary>
      private bool _IsNewRecord = true;
      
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
      /// Set by SaveData; together with ResetData it makes PreRender reload and rebind.
      /// </summary>
      private bool _DataChanged;
      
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

      /// <summary>
      /// Set by SaveData; either this flag or DataChanged is enough to trigger a reload in
      /// PreRender.
      /// </summary>
      private bool _ResetData;
      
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
      /// Kept in ViewState, so it survives postbacks, and LoadData prefers it over the query
      /// string. It holds the record key in XML form, set by DataBind and read by Delete.
      /// </summary>
      public string RecordUniqueId
      {
        get
        {
          return ((string)(this.ViewState["BaseBugsSummaryRecordControl_Rec"]));
        }
        set
        {
          this.ViewState["BaseBugsSummaryRecordControl_Rec"] = value;
        }
      }

      /// <summary>
      /// The record being shown or edited. It is null until LoadData runs, and both LoadData and
      /// GetUIData replace it outright.
      /// </summary>
      private BugsSummaryRecord _DataSource;
      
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
      /// Checksum of the row as first bound. It round-trips through ViewState and is compared in
      /// SaveData.
      /// </summary>
      private String _checkSum;
      
      public virtual String CheckSum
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

      

      /// <summary>
      /// Each control property calls MiscUtils.FindControlRecursively with a fixed ID on every
      /// access and casts the result, so nothing is cached. The IDs here must match the child
      /// controls' IDs, and a control of another type makes the cast throw.
      /// </summary>
      public System.Web.UI.WebControls.DropDownList Assigned
      {
        get
        {
          return ((System.Web.UI.WebControls.DropDownList)(MiscUtils.FindControlRecursively(this, "Assigned")));
        }
      }
      
      public System.Web.UI.WebControls.Literal AssignedLabel
      {
        get
        {
          return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "AssignedLabel")));
        }
      }
      
      public System.Web.UI.WebControls.Literal BugsSummaryTitle
      {
        get
        {
          return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "BugsSummaryTitle")));
        }
      }
      
      public System.Web.UI.WebControls.TextBox Date1
      {
        get
        {
          return ((System.Web.UI.WebControls.TextBox)(MiscUtils.FindControlRecursively(this, "Date1")));
        }
      }
      
      public System.Web.UI.WebControls.Literal DateLabel
      {
        get
        {
          return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "DateLabel")));
        }
      }
      
      public System.Web.UI.WebControls.TextBox Description
      {
        get
        {
          return ((System.Web.UI.WebControls.TextBox)(MiscUtils.FindControlRecursively(this, "Description")));
        }
      }
      
      public System.Web.UI.WebControls.Literal DescriptionLabel
      {
        get
        {
          return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "DescriptionLabel")));
        }
      }
      
      public System.Web.UI.WebControls.TextBox Environment
      {
        get
        {
          return ((System.Web.UI.WebControls.TextBox)(MiscUtils.FindControlRecursively(this, "Environment")));
        }
      }
      
      public System.Web.UI.WebControls.Literal EnvironmentLabel
      {
        get
        {
          return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "EnvironmentLabel")));
        }
      }
      
      public System.Web.UI.WebControls.DropDownList FixedBy
      {
        get
        {
          return ((System.Web.UI.WebControls.DropDownList)(MiscUtils.FindControlRecursively(this, "FixedBy")));
        }
      }
      
      public System.Web.UI.WebControls.Literal FixedByLabel
      {
        get
        {
          return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "FixedByLabel")));
        }
      }
      
      public System.Web.UI.WebControls.FileUpload ImageAttachment
      {
        get
        {
          return ((System.Web.UI.WebControls.FileUpload)(MiscUtils.FindControlRecursively(this, "ImageAttachment")));
        }
      }
      
      public System.Web.UI.WebControls.Literal ImageAttachmentLabel
      {
        get
        {
          return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "ImageAttachmentLabel")));
        }
      }
      
      
    /// <summary>
    /// Note is a rich-text editor control, so it is read and written through Value rather than
    /// Text.
    /// </summary>
    public FCKeditor Note
    {
      get
      {
        return ((FCKeditor)(MiscUtils.FindControlRecursively(this, "Note")));
      }
    }
    
      
      public System.Web.UI.WebControls.Literal NoteLabel
      {
        get
        {
          return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "NoteLabel")));
        }
      }
      
      public System.Web.UI.WebControls.DropDownList PriorityID
      {
        get
        {
          return ((System.Web.UI.WebControls.DropDownList)(MiscUtils.FindControlRecursively(this, "PriorityID")));
        }
      }
      
      public System.Web.UI.WebControls.Literal PriorityIDLabel
      {
        get
        {
          return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "PriorityIDLabel")));
        }
      }
      
      public System.Web.UI.WebControls.DropDownList StatusID
      {
        get
        {
          return ((System.Web.UI.WebControls.DropDownList)(MiscUtils.FindControlRecursively(this, "StatusID")));
        }
      }
      
      public System.Web.UI.WebControls.Literal StatusIDLabel
      {
        get
        {
          return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "StatusIDLabel")));
        }
      }
      
      public System.Web.UI.WebControls.TextBox StepsToReproduce
      {
        get
        {
          return ((System.Web.UI.WebControls.TextBox)(MiscUtils.FindControlRecursively(this, "StepsToReproduce")));
        }
      }
      
      public System.Web.UI.WebControls.Literal StepsToReproduceLabel
      {
        get
        {
          return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "StepsToReproduceLabel")));
        }
      }
      
      /// <summary>
      /// UserId1 is a Literal: DataBind fills it and GetUIData reads it back.
      /// </summary>
      public System.Web.UI.WebControls.Literal UserId1
      {
        get
        {
          return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "UserId1")));
        }
      }
      
      public System.Web.UI.WebControls.Literal userIDLabel
      {
        get
        {
          return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "userIDLabel")));
        }
      }
      

      /// <summary>
      /// Passes the bound record to the base overload so it can fill placeholders in the redirect
      /// URL. Exceptions from GetRecord are swallowed, so rec stays null only when GetRecord
      /// throws. A URL containing "{" with no record then raises a localized error.
      /// </summary>
      public override string ModifyRedirectUrl(string url, string arg, Boolean bEncrypt)
      {
        testing.Business.BugsSummaryRecord rec = null;
        
        try 
        {
            rec = this.GetRecord();
        } 
        catch (Exception)
        {
        }
        if (rec == null && url.IndexOf("{") >= 0)
        {
            // Localization.
            throw new Exception(this.Page.GetResourceValue("Err:RecDataSrcNotInitialized", "testing"));        
        }
        return ModifyRedirectUrl(url, arg, rec, bEncrypt);
      }

      /// <summary>
      /// Does not return null: without a DataSource it returns a new blank record, which is not
      /// stored in DataSource.
      /// </summary>
      public BugsSummaryRecord GetRecord()
      {
        
        if (this.DataSource != null)
        {
          return this.DataSource;
        }
        
        return new BugsSummaryRecord();
      }
      /// <summary>
      /// Hides Control.Page with the application page type so that resource lookups, SystemUtils
      /// and ErrorOnPage are reachable. The cast throws if the control is hosted on any other page
      /// type.
      /// </summary>
      new public BaseApplicationPage Page
	  {
		  get
		  {
		  	return ((BaseApplicationPage)base.Page);
		  }
	  }

    
      #endregion
    

      #region "Methods to set/get the default values for the filter web control fields"

    /// <summary>
    /// Builds the filter from the BugsSummary query-string value, which is either a key in XML form
    /// or a plain BugId. It returns null when the value is missing or empty, and LoadData treats
    /// null as a new record. Before returning a clause, it clears the table's InnerFilter and
    /// stores the raw id in Session["SelectedID"].
    /// </summary>
    public virtual BaseClasses.Data.WhereClause CreateWhereClause()
    {
        // Comment out the next line to create a where clause based on the filter web control
        BugsSummaryTable.Instance.InnerFilter = null;

        // Create the where clause
        BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();

  
        // Retrieve the record id from the URL parameter
        string recId= this.Page.Request.QueryString["BugsSummary"];

        if (recId == null || recId.Length == 0)
        {
          // There is no update filter, don't initialize any value on the page.
          return null;
        }

        HttpContext.Current.Session["SelectedID"] = recId;

        // An XML key is unpacked and only its BugId column is used. Any other text is compared
        // with BugId exactly as given.
        if (KeyValue.IsXmlKey(recId))
        {
          KeyValue pkValue = KeyValue.XmlToKey(recId);
          wc.iAND(BugsSummaryTable.BugId, BaseFilter.ComparisonOperator.EqualsTo, pkValue.GetColumnValue(BugsSummaryTable.BugId).ToString());
        }
        else
        {
        
				// The record id is not an XML encoded primary key: use it as the plain 
				// record id to formulate the where clause.
				wc.iAND(BugsSummaryTable.BugId, BaseFilter.ComparisonOperator.EqualsTo, recId);
        }

        return wc;
    }
  
    /// <summary>
    /// Clears the table's InnerFilter and returns a where clause with no conditions added.
    /// </summary>
    public virtual BaseClasses.Data.WhereClause CreateWhereClause(string searchText, string fromSearchControl, String AutoTypeAheadSearch, String AutoTypeAheadWordSeparators)
    {
        // Comment out the next line to create a where clause based on the filter web control
        BugsSummaryTable.Instance.InnerFilter = null;

        // Create the where clause
        BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();

        string curApplicationRelativeUrl = (string)System.Web.HttpContext.Current.Session["AppRelatvieVirtualPath"];

        

        return wc;
    }

    /// <summary>
    /// Trims resultItem into a type-ahead suggestion around the first match of prefixText and adds
    /// it to resultList if it is not already there. It returns true only when this call added an
    /// entry. autoTypeAheadSearch chooses where a match may occur (start of string, start of a
    /// word, or anywhere). AutoTypeAheadDisplayFoundText chooses which part of a long item stays
    /// visible within columnLength characters.
    /// </summary>
    public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, 
                                          String AutoTypeAheadDisplayFoundText, String autoTypeAheadSearch, 
                                          String AutoTypeAheadWordSeparators, System.Collections.ArrayList resultList)
        {
            // Case-insensitive position of the prefix: -1 when it is absent and 0 when the item
            // starts with it.
            int matchPos = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
            string resElement = null;
            bool bRegexFoundMatch = false, bElementAdded = false ;

            // Word-start mode applies when the item does not begin with the prefix. The separators
            // are inserted into the pattern as raw regex, while the prefix is escaped.
            if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring"))
            {
                if (matchPos != 0)
                {          
                  System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);  
                
                  if (regex.IsMatch(resultItem))
                  { 
                    // matchPos becomes the start of the separator, not of the prefix. For example,
                    // with separators "[ ]", prefix "bar" and item "foo bar", the match is at
                    // index 3, the space.
                    matchPos = regex.Match(resultItem).Index;
                    bRegexFoundMatch = true;                  
                  }

                //For multi-word matched string the above regex does not work, for such cases following regex will help matching
                if (matchPos >= 0 && resultItem[matchPos].ToString() != " ")
                {
                  // This pattern extends the match backwards over non-space characters, so
                  // matchPos moves to the start of the run that holds the separator and the
                  // prefix.
                  System.Text.RegularExpressions.Regex regex2 = new System.Text.RegularExpressions.Regex(@"\S*" + AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                 
                   if (regex2.IsMatch(resultItem))
                   {
                     matchPos = regex2.Match(resultItem).Index;
                     bRegexFoundMatch = true;
                   }
                }
              }       
            }
             
            // The item is processed only for a match at the start, a regex match, or anywhere
            // mode. Otherwise nothing is added and false is returned.
            if ((matchPos == 0) || (bRegexFoundMatch) || 
                (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring")))
            {        
                //Pick word starting with '.' (or anything which has same pattern) regardless of separator
                //Eg: prefixText will be .aspx for resultItem=First.aspx, .aspx will be selected.                                      
                System.Text.RegularExpressions.Regex regexSearch;

                // Beginning mode keeps the text from the start of the word holding the match, with
                // "..." where text is cut. For example, with columnLength 10, item "alpha beta
                // gamma delta" and the match at 6, 16 characters remain, which is more than 10.
                // The result is "..." plus 4 characters plus "...", giving "...beta...".
                if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
                {
                  regexSearch = new System.Text.RegularExpressions.Regex(@"\S*" + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                  if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
                  {
                    if (regexSearch.IsMatch(resultItem))
                    {
                      // In anywhere mode, matchPos is recomputed as the start of the non-space run
                      // before the prefix. For "alpha betagamma" with prefix "gamma", that gives
                      // 6.
                      matchPos = regexSearch.Match(resultItem).Index;
                      bRegexFoundMatch = true;
                    }
                  }
                  
                  // The rest of the item fits, so it is kept whole, with a leading "..." only when
                  // text before the match is dropped.
                  if ((resultItem.Length - matchPos) <= columnLength)                  
                  {
                    if (matchPos == 0)
                    {
                      resElement = resultItem;
                    }
                    else
                    {
                      resElement = "..." + resultItem.Substring(matchPos,(resultItem.Length - matchPos));                      
                    }
                  }
                  else
                  {
                    if (matchPos == 0)
                    {
                      resElement = resultItem.Substring(matchPos,(columnLength - 3)) + "...";
                    }
                    else
                    {
                      resElement = "..." + resultItem.Substring(matchPos,(columnLength - 6)) + "...";                      
                    }
                  }
                }
                else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
                { 
                  // Middle mode keeps a window of columnLength characters with sectionLength =
                  // columnLength/2 characters of context before the match. For example, with
                  // columnLength 10, an item of 30 characters, the match at 12 and a prefix of
                  // length 3: 15 is not 10, 18 remaining is not under 5, and 12 is over 5. The
                  // window therefore starts at 7, giving "..." plus characters 7 to 16 plus "...".
                  int sectionLength = (columnLength/2);

                  if (resultItem.Length <= columnLength)
                  {
                    resElement=resultItem;
                  }
                  else
                  if ((matchPos+prefixText.Length) == columnLength)
                  {
                    resElement= resultItem.Substring(0, columnLength) + "...";
                  }
                  else 
                  if ((resultItem.Length - matchPos) < (columnLength - sectionLength))              
                  {
                    // The match lies near the end, so the last columnLength characters are shown.
                    resElement = "..."+ resultItem.Substring(resultItem.Length - columnLength ,columnLength);
                  }
                  else
                  if (matchPos <= sectionLength)
                  {
                    resElement = resultItem.Substring(0, columnLength) + "...";
                  }
                  else
                  {
                    resElement = "..." + resultItem.Substring((matchPos - sectionLength), columnLength) + "...";
                  }                   
                
                }
                else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
                {                                                                      
                  // End mode keeps text up to the first whitespace after the match, or up to the
                  // end of the item. For example, with columnLength 10, item "one two three four"
                  // and the match at 8, the next whitespace is at 13. That is over 10 and not the
                  // end, so the result is "..." plus the 4 characters from 9 plus "...".
                  System.Text.RegularExpressions.Regex regex3 = new System.Text.RegularExpressions.Regex(@"\s",System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                
                  if (regex3.IsMatch(resultItem, matchPos + 1))
                  {
                    matchPos = regex3.Match(resultItem, matchPos + 1).Index;
                  }
                  else
                  {
                    matchPos = resultItem.Length;                    
                  }
                  
                  if (matchPos > resultItem.Length)
                  {
                    matchPos = resultItem.Length;
                  }
                  
                  if (matchPos <= columnLength)
                  {
                    if (matchPos == resultItem.Length)
                    {
                      resElement = resultItem.Substring(0, matchPos);
                    }
                    else
                    {
                      resElement = resultItem.Substring(0,matchPos) + "...";
                    }
                  }
                  else
                  {
                    if (matchPos == resultItem.Length)
                    {
                      resElement = "..." + resultItem.Substring((matchPos - (columnLength - 3)), (columnLength - 3));
                    }
                    else
                    {
                      resElement = "..." + resultItem.Substring((matchPos - (columnLength - 6)), (columnLength - 6)) + "...";
                    }
                  }
                }

                // The prefix's position in the trimmed text, or 0 if the trim cut it away, anchors
                // the line trimming below.
                int vCaseOccurance = resElement.IndexOf(prefixText,System.StringComparison.InvariantCultureIgnoreCase);
                if (vCaseOccurance < 0) vCaseOccurance = 0;
                //Modifications for numberOfLinesToShowMatchedLines
                //Check if result element has new line after match string, if so trim all chracters after new line
                System.Text.RegularExpressions.Regex regexFindNewLineSearch = new System.Text.RegularExpressions.Regex("(\r\n|\n)",System.Text.RegularExpressions.RegexOptions.IgnoreCase);                
                int indexForNewLine = -1;
                
                // Drops the text after the first line break that follows the anchor, keeping a
                // trailing "..." if there was one. A multi-line item then shows only the line with
                // the match.
                if(regexFindNewLineSearch.IsMatch(resElement, vCaseOccurance))               
                {                  
                  indexForNewLine = regexFindNewLineSearch.Match(resElement, vCaseOccurance).Index;
                }
                
                if (indexForNewLine > -1)                               
                {                  
                  if (resElement.EndsWith("..."))
                  {
                    resElement=resElement.Substring(0, indexForNewLine) + "...";
                  }
                  else
                  {
                    resElement=resElement.Substring(0, indexForNewLine);
                  }
                }
                
                //Check if result element has new line before match string, if so trim all chracters before new line
                System.Text.RegularExpressions.Regex regexFindBackwardNewLineSearch = new System.Text.RegularExpressions.Regex("(\r\n|\n)",System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.RightToLeft);                
                int indexForLastNewLine = -1;

                // With RightToLeft, the search starts at the anchor and goes backwards to find the
                // last line break before the match. Text up to and including that break is
                // dropped, and a leading "..." is kept.
                if(regexFindBackwardNewLineSearch.IsMatch(resElement, vCaseOccurance))               
                {                  
                  indexForLastNewLine = regexFindBackwardNewLineSearch.Match(resElement,vCaseOccurance).Index;
                }
                
                if (indexForLastNewLine > -1)
                {
                  if (resElement.StartsWith("..."))
                  {    
                    resElement = "..." + resElement.Substring(indexForLastNewLine + regexFindBackwardNewLineSearch.Match(resElement,vCaseOccurance).Length);
                  }
                  else
                  {
                    resElement = resElement.Substring(indexForLastNewLine + regexFindBackwardNewLineSearch.Match(resElement,vCaseOccurance).Length);
                  }
                }
                  
                //End of Modifications for numberOfLinesToShowMatchedLines
                if (resElement != null && resultList.Contains(resElement) == false)
                {
                  // Duplicates are skipped; only a newly added entry sets the return value to
                  // true.
                  resultList.Add(resElement);
                  bElementAdded = true; 
                }
            }       
           
            return bElementAdded;
      }
           
      /// <summary>
      /// Empty hook called by SaveData before GetUIData. An override can throw to stop the save
      /// before any value is parsed.
      /// </summary>
      public virtual void Validate()
      {
      }
      
      /// <summary>
      /// Does nothing for a record that was never created. Otherwise it rebuilds the key from the
      /// XML id kept in ViewState and deletes that row.
      /// </summary>
      public virtual void Delete()
      {
        if (this.IsNewRecord)
        {
          return;
        }

        BaseClasses.Data.KeyValue pk = BaseClasses.Data.KeyValue.XmlToKey(this.RecordUniqueId);
            
        BugsSummaryTable.DeleteRecord(pk);
      }
      #endregion
        
          
      /// <summary>
      /// Reloads and rebinds only when the page has no error and the request is a refresh or a save
      /// set DataChanged or ResetData. The work runs between StartTransaction and EndTransaction,
      /// and the finally block ends the transaction even when something throws. Any exception is
      /// shown as a script alert instead of propagating.
      /// </summary>
      private void Control_PreRender(object sender, EventArgs e)
        {
          try
          {
            try
            {
              DbUtils.StartTransaction();
              
              if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
              {
                this.LoadData();
                this.DataBind();
              }
            }
            catch (Exception ex)
            {
              MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
          }
          finally
          {
            DbUtils.EndTransaction();
          }
        }

        /// <summary>
        /// Restores the IsNewRecord and CheckSum values written by SaveViewState. A missing or
        /// empty entry leaves the current value, so IsNewRecord keeps its default of true.
        /// </summary>
        protected override void LoadViewState(Object savedState)
        {
          base.LoadViewState(savedState);
          
          string isNewRecord = (string)this.ViewState["IsNewRecord"];
          if (isNewRecord != null && isNewRecord.Length > 0)
          {
            this.IsNewRecord = Boolean.Parse(isNewRecord);
          }

  
          String chksum = (String)this.ViewState["CheckSum"];
          if (chksum != null && chksum.Length > 0)
          {
            this.CheckSum = chksum;
          }

        }

        /// <summary>
        /// Both values are written before base.SaveViewState so they are part of the saved state.
        /// IsNewRecord is stored as "True" or "False", which Boolean.Parse reads back.
        /// </summary>
        protected override Object SaveViewState()
        {
          this.ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
          
          this.ViewState["CheckSum"] = this.CheckSum; 
          
          return base.SaveViewState();
        }
        
        
      #region "Methods to set/get the Text/SelectedValue/Checked/ImageUrl properties of web controls"

      /// <summary>
      /// Each lookup list gets a where clause with no conditions, so the rows offered are limited
      /// only by maxItems. Overriding one of these methods narrows that list.
      /// </summary>
      public virtual BaseClasses.Data.WhereClause CreateWhereClause_AssignedDropDownList()
      {
        BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();


        return wc;
      }

      public virtual BaseClasses.Data.WhereClause CreateWhereClause_FixedByDropDownList()
      {
        BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();


        return wc;
      }

      public virtual BaseClasses.Data.WhereClause CreateWhereClause_PriorityIDDropDownList()
      {
        BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();


        return wc;
      }

      public virtual BaseClasses.Data.WhereClause CreateWhereClause_StatusIDDropDownList()
      {
        BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();


        return wc;
      }

      /// <summary>
      /// Rebuilds the Assigned list from UsersTable, ordered by LastName, with UserId0 as each
      /// value and LastName as each text, up to maxItems rows. A selected value not found in the
      /// list is tried again in formatted form. If that also fails, it is inserted at the top as
      /// its own selected item, so an existing assignment stays visible.
      /// </summary>
      protected virtual void PopulateAssignedDropDownList(string selectedValue, int maxItems)
      {
        WhereClause wc = this.CreateWhereClause_AssignedDropDownList();
        BaseClasses.Data.OrderBy orderBy = new BaseClasses.Data.OrderBy(false, true);
        orderBy.Add(UsersTable.LastName, OrderByItem.OrderDir.Asc);

        this.Assigned.Items.Clear();
        foreach (UsersRecord itemValue in UsersTable.GetRecords(wc, orderBy, 0, maxItems))
        {
          // Create the item and add to the list.
          string cvalue = null;
          string fvalue = null;
          // A user row without an id produces an item whose text and value are both null.
          if (itemValue.UserId0Specified)
          {
            cvalue = itemValue.UserId0.ToString();
            fvalue = itemValue.Format(UsersTable.LastName);
          }

          ListItem item = new ListItem(fvalue, cvalue);
          this.Assigned.Items.Add(item);
        }

        if (selectedValue != null && 
          selectedValue.Length > 0 &&
          !MiscUtils.SetSelectedValue(this.Assigned, selectedValue) &&
          !MiscUtils.SetSelectedValue(this.Assigned, BugsSummaryTable.Assigned.Format(selectedValue)))
        {
          string fvalue = BugsSummaryTable.Assigned.Format(selectedValue);
          ListItem item = new ListItem(fvalue, selectedValue);
          item.Selected = true;
          this.Assigned.Items.Insert(0, item);
        }

        // Inserted at index 0 after every other item, so the placeholder always ends up first,
        // above any value inserted above.
        this.Assigned.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "testing"), "--PLEASE_SELECT--"));
      }

      /// <summary>
      /// Follows the same steps as PopulateAssignedDropDownList, for the FixedBy list over the same
      /// users.
      /// </summary>
      protected virtual void PopulateFixedByDropDownList(string selectedValue, int maxItems)
      {
        WhereClause wc = this.CreateWhereClause_FixedByDropDownList();
        BaseClasses.Data.OrderBy orderBy = new BaseClasses.Data.OrderBy(false, true);
        orderBy.Add(UsersTable.LastName, OrderByItem.OrderDir.Asc);

        this.FixedBy.Items.Clear();
        foreach (UsersRecord itemValue in UsersTable.GetRecords(wc, orderBy, 0, maxItems))
        {
          // Create the item and add to the list.
          string cvalue = null;
          string fvalue = null;
          if (itemValue.UserId0Specified)
          {
            cvalue = itemValue.UserId0.ToString();
            fvalue = itemValue.Format(UsersTable.LastName);
          }

          ListItem item = new ListItem(fvalue, cvalue);
          this.FixedBy.Items.Add(item);
        }

        if (selectedValue != null && 
          selectedValue.Length > 0 &&
          !MiscUtils.SetSelectedValue(this.FixedBy, selectedValue) &&
          !MiscUtils.SetSelectedValue(this.FixedBy, BugsSummaryTable.FixedBy.Format(selectedValue)))
        {
          string fvalue = BugsSummaryTable.FixedBy.Format(selectedValue);
          ListItem item = new ListItem(fvalue, selectedValue);
          item.Selected = true;
          this.FixedBy.Items.Insert(0, item);
        }

        this.FixedBy.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "testing"), "--PLEASE_SELECT--"));
      }

      /// <summary>
      /// Same steps, using PriorityLevelTable ordered by PriorityLevel, with PriorityID as each
      /// value and the level as each text.
      /// </summary>
      protected virtual void PopulatePriorityIDDropDownList(string selectedValue, int maxItems)
      {
        WhereClause wc = this.CreateWhereClause_PriorityIDDropDownList();
        BaseClasses.Data.OrderBy orderBy = new BaseClasses.Data.OrderBy(false, true);
        orderBy.Add(PriorityLevelTable.PriorityLevel, OrderByItem.OrderDir.Asc);

        this.PriorityID.Items.Clear();
        foreach (PriorityLevelRecord itemValue in PriorityLevelTable.GetRecords(wc, orderBy, 0, maxItems))
        {
          // Create the item and add to the list.
          string cvalue = null;
          string fvalue = null;
          if (itemValue.PriorityIDSpecified)
          {
            cvalue = itemValue.PriorityID.ToString();
            fvalue = itemValue.Format(PriorityLevelTable.PriorityLevel);
          }

          ListItem item = new ListItem(fvalue, cvalue);
          this.PriorityID.Items.Add(item);
        }

        if (selectedValue != null && 
          selectedValue.Length > 0 &&
          !MiscUtils.SetSelectedValue(this.PriorityID, selectedValue) &&
          !MiscUtils.SetSelectedValue(this.PriorityID, BugsSummaryTable.PriorityID.Format(selectedValue)))
        {
          string fvalue = BugsSummaryTable.PriorityID.Format(selectedValue);
          ListItem item = new ListItem(fvalue, selectedValue);
          item.Selected = true;
          this.PriorityID.Items.Insert(0, item);
        }

        this.PriorityID.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "testing"), "--PLEASE_SELECT--"));
      }

      /// <summary>
      /// Same steps, using StatusTable ordered by Status, with StatusID as each value and the
      /// status text as each item text.
      /// </summary>
      protected virtual void PopulateStatusIDDropDownList(string selectedValue, int maxItems)
      {
        WhereClause wc = this.CreateWhereClause_StatusIDDropDownList();
        BaseClasses.Data.OrderBy orderBy = new BaseClasses.Data.OrderBy(false, true);
        orderBy.Add(StatusTable.Status, OrderByItem.OrderDir.Asc);

        this.StatusID.Items.Clear();
        foreach (StatusRecord itemValue in StatusTable.GetRecords(wc, orderBy, 0, maxItems))
        {
          // Create the item and add to the list.
          string cvalue = null;
          string fvalue = null;
          if (itemValue.StatusIDSpecified)
          {
            cvalue = itemValue.StatusID.ToString();
            fvalue = itemValue.Format(StatusTable.Status);
          }

          ListItem item = new ListItem(fvalue, cvalue);
          this.StatusID.Items.Add(item);
        }

        if (selectedValue != null && 
          selectedValue.Length > 0 &&
          !MiscUtils.SetSelectedValue(this.StatusID, selectedValue) &&
          !MiscUtils.SetSelectedValue(this.StatusID, BugsSummaryTable.StatusID.Format(selectedValue)))
        {
          string fvalue = BugsSummaryTable.StatusID.Format(selectedValue);
          ListItem item = new ListItem(fvalue, selectedValue);
          item.Selected = true;
          this.StatusID.Items.Insert(0, item);
        }

        this.StatusID.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "testing"), "--PLEASE_SELECT--"));
      }


#endregion

      #region "Handlers for DropDownList Web controls"

      /// <summary>
      /// Re-applies the posted selection without rebuilding the list. A posted value not found,
      /// either as is or formatted, is added at the top and selected, as in the populate method.
      /// </summary>
      protected virtual void Assigned_SelectedIndexChanged(Object sender, EventArgs args)
      {
        String selectedValue = MiscUtils.GetValueSelectedPageRequest(this. Assigned);

        if (selectedValue != null && 
          selectedValue.Length > 0 &&
          !MiscUtils.SetSelectedValue(this.Assigned, selectedValue) &&
          !MiscUtils.SetSelectedValue(this.Assigned, BugsSummaryTable.Assigned.Format(selectedValue)))
        {
          string fvalue = BugsSummaryTable.Assigned.Format(selectedValue);
          ListItem item = new ListItem(fvalue, selectedValue);
          item.Selected = true;
          this.Assigned.Items.Insert(0, item);
        }
      }
        
      /// <summary>
      /// Same handling as Assigned_SelectedIndexChanged, for the FixedBy list.
      /// </summary>
      protected virtual void FixedBy_SelectedIndexChanged(Object sender, EventArgs args)
      {
        String selectedValue = MiscUtils.GetValueSelectedPageRequest(this. FixedBy);

        if (selectedValue != null && 
          selectedValue.Length > 0 &&
          !MiscUtils.SetSelectedValue(this.FixedBy, selectedValue) &&
          !MiscUtils.SetSelectedValue(this.FixedBy, BugsSummaryTable.FixedBy.Format(selectedValue)))
        {
          string fvalue = BugsSummaryTable.FixedBy.Format(selectedValue);
          ListItem item = new ListItem(fvalue, selectedValue);
          item.Selected = true;
          this.FixedBy.Items.Insert(0, item);
        }
      }
        
      /// <summary>
      /// Same handling as Assigned_SelectedIndexChanged, for the PriorityID list.
      /// </summary>
      protected virtual void PriorityID_SelectedIndexChanged(Object sender, EventArgs args)
      {
        String selectedValue = MiscUtils.GetValueSelectedPageRequest(this. PriorityID);

        if (selectedValue != null && 
          selectedValue.Length > 0 &&
          !MiscUtils.SetSelectedValue(this.PriorityID, selectedValue) &&
          !MiscUtils.SetSelectedValue(this.PriorityID, BugsSummaryTable.PriorityID.Format(selectedValue)))
        {
          string fvalue = BugsSummaryTable.PriorityID.Format(selectedValue);
          ListItem item = new ListItem(fvalue, selectedValue);
          item.Selected = true;
          this.PriorityID.Items.Insert(0, item);
        }
      }
        
      /// <summary>
      /// Same handling as Assigned_SelectedIndexChanged, for the StatusID list.
      /// </summary>
      protected virtual void StatusID_SelectedIndexChanged(Object sender, EventArgs args)
      {
        String selectedValue = MiscUtils.GetValueSelectedPageRequest(this. StatusID);

        if (selectedValue != null && 
          selectedValue.Length > 0 &&
          !MiscUtils.SetSelectedValue(this.StatusID, selectedValue) &&
          !MiscUtils.SetSelectedValue(this.StatusID, BugsSummaryTable.StatusID.Format(selectedValue)))
        {
          string fvalue = BugsSummaryTable.StatusID.Format(selectedValue);
          ListItem item = new ListItem(fvalue, selectedValue);
          item.Selected = true;
          this.StatusID.Items.Insert(0, item);
        }
      }
        
      #endregion
}

}
