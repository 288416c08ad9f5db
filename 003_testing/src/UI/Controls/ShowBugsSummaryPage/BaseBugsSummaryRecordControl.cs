namespace testing.UI.Controls.ShowBugsSummaryPage 
{
  #region Using directives

  using System;
	using System.Collections;
  using System.Web;
  using System.Web.UI;
  using System.Web.UI.WebControls;
  using System.Text.RegularExpressions;
	
  using BaseClasses;
  using BaseClasses.Utils;
  using BaseClasses.Data;
  using BaseClasses.Data.SqlProvider;
  using testing.Business;
  using BaseClasses.Web.UI.WebControls;
  
  using Utils = BaseClasses.Utils;
    
  #endregion

/// <summary>
/// BaseBugsSummaryRecordControl provides the base functionality for the "Record" panel on ShowBugsSummaryPage page.
/// Use the BaseBugsSummaryRecordControl to code event handlers and define methods that are inherited by or used by 
/// the ShowBugsSummaryPage.ascx control.
/// </summary>
public class BaseBugsSummaryRecordControl : BaseApplicationRecordControl
{
#region Private Memebers

	#region Variables
	
	private bool _DataChanged = false;
	private bool _ResetData = false;
	private bool _IsNewRecord = true;
	
	private BugsSummaryRecord _DataSource = null;
	
	private string _checkSum;
	
	private int _TotalPages;
	private int _PageIndex;
  private bool _DisplayLastPage = false;
	
	
	#endregion

#endregion

#region Public Events
	
	/// <summary>
	/// Lifecycle handlers are attached in the constructor so they are in place before ASP.NET
	/// raises Init. Control_Init and Control_Load are virtual hooks for the derived control.
	/// </summary>
	public BaseBugsSummaryRecordControl()
	{
		this.Init += new EventHandler(Control_Init);
		this.Load += new EventHandler(Control_Load);
		this.PreRender += new EventHandler(Control_PreRender);
	}

	/// <summary>
	/// Each click handler is wired on every request, including postbacks, so the button events fire
	/// after the controls are recreated.
	/// </summary>
	protected virtual void Control_Init(object sender, System.EventArgs e)
	{
		// To customize, override this method in BugsSummaryRecordControl.
		// Register event handlers.

    		// Setup the button events.
    	this.BugsSummaryDialogEditButton.Click += new ImageClickEventHandler(BugsSummaryDialogEditButton_Click);
    	this.Assigned.Click += new EventHandler(this.Assigned_Click);
    	this.FixedBy.Click += new EventHandler(this.FixedBy_Click);
    	this.PriorityID.Click += new EventHandler(this.PriorityID_Click);
    	this.StatusID.Click += new EventHandler(this.StatusID_Click);
    	this.UserId1.Click += new EventHandler(this.UserId1_Click);
	}

	protected virtual void Control_Load(object sender, EventArgs e)
	{			
		// To customize, override this method in BugsSummaryRecordControl.
		
		
	}

#endregion

#region Public Methods

	#region Data Handling Methods
	
	public virtual void LoadData()
	{
		// Get the record

		if(this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
		{
  		// An ID kept in ViewState wins over the URL. After the first postback the query string is
  		// no longer consulted for this panel.
  		this.DataSource = BaseBugsSummaryTable.GetRecord(this.RecordUniqueId, true);
  		return;
		}

		// The record identifier was not find. Try looking it up using the URL parameters.
		
		WhereClause wc = this.CreateWhereClause();
		// No usable clause means no record is identified, so the panel binds a blank new record.
		if(wc == null || wc.RunQuery == false)
		{			
			// No primary key info was passed through the URL and no search was conducted on this page.
			// You must create a new record.
			
			this.DataSource = new BugsSummaryRecord();
			return;
		}

		// Retrieve the record from the database

		BugsSummaryRecord[] recList = BaseBugsSummaryTable.GetRecords(wc, null, 0, 2);
		// Zero matches throws a localized error. PreRender catches it and shows it as an alert.
		if(recList.Length == 0)
		{
			throw new Exception(Page.GetResourceValue("Err:NoRecRetrieved", "testing"));
		}

		KeyValue pk = recList[0].GetID();

		// Just because we know the record id, 
		// refresh it so we have full access to any joined table columns
		
		this.DataSource = BaseBugsSummaryTable.GetRecord(pk.ToXmlString(), true);

    
    
	}

	public override void DataBind()
	{
		// The base class method sets all the user-designed databindings. 
		
		base.DataBind();
		
    // If there is no record currently loaded,
    // there is nothing to do.

    if (this.DataSource == null)
      return;

		// The checksum is captured only while CheckSum is empty. The value from the first load
		// then survives postbacks through ViewState, and SaveData compares it with the freshly
		// read record to detect a change made elsewhere in between.
		if(this.DataSource.GetCheckSumValue() != null)
		{
  		if(this.CheckSum == null || this.CheckSum.Trim().Length == 0)
	  	{
		  	this.CheckSum = this.DataSource.GetCheckSumValue().Value;
		  }
		}

	if (this.DataSource.AssignedSpecified)
	{
			string formattedValue = this.DataSource.Format(BugsSummaryTable.Assigned);
		this.Assigned.Text = formattedValue;
	}
	else			
	{
		this.Assigned.Text = BugsSummaryTable.Assigned.Format(BugsSummaryTable.Assigned.DefaultValue);
	}

    	if (this.DataSource.BugIdSpecified)
	{
		string formattedValue = this.DataSource.Format(BugsSummaryTable.BugId);
		// Encoding happens before the length is measured, so the 100-character limit counts
		// encoded characters. For example, "a<b" counts as 6 ("a&lt;b").
		formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
    if (formattedValue != null)
    {
      int visibleCharactersAllowed = formattedValue.Length;
      // Texts of 100 or more characters are cut to their first 100 and get "..." appended. Shorter
      // texts are shown whole.
      if (visibleCharactersAllowed > 100)
        visibleCharactersAllowed = 100;
      if (visibleCharactersAllowed == 100)
      {
        formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, visibleCharactersAllowed));
        formattedValue += "...";
      }
    }
		this.BugId.Text = formattedValue;
	}
	else			
	{
		this.BugId.Text = BugsSummaryTable.BugId.Format(BugsSummaryTable.BugId.DefaultValue);
	}

    // A blank literal is given a non-breaking space so the cell still renders content.
    if (this.BugId.Text == null || this.BugId.Text.Trim().Length == 0)
      this.BugId.Text = "&nbsp;";

    	if (this.DataSource.Date0Specified)
	{
		string formattedValue = this.DataSource.Format(BugsSummaryTable.Date0);
		formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
    if (formattedValue != null)
    {
      int visibleCharactersAllowed = formattedValue.Length;
      if (visibleCharactersAllowed > 100)
        visibleCharactersAllowed = 100;
      if (visibleCharactersAllowed == 100)
      {
        formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, visibleCharactersAllowed));
        formattedValue += "...";
      }
    }
		this.Date1.Text = formattedValue;
	}
	else			
	{
		this.Date1.Text = BugsSummaryTable.Date0.Format(BugsSummaryTable.Date0.DefaultValue);
	}

    if (this.Date1.Text == null || this.Date1.Text.Trim().Length == 0)
      this.Date1.Text = "&nbsp;";

    	if (this.DataSource.DescriptionSpecified)
	{
		string formattedValue = this.DataSource.Format(BugsSummaryTable.Description);
		formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
	
    if (formattedValue != null)
    {
      int displayWindowWidth = 100;
      int visibleCharactersAllowed = formattedValue.Length;
      if (visibleCharactersAllowed > 100)
        visibleCharactersAllowed = 100;

      // Values of 100 or more encoded characters become a link whose mouse-over calls
      // PageMethods.GetRecordFieldValue, after a 500 ms delay, to show the full column value in a
      // popup. The link text is the first 100 characters plus "...".
      if (formattedValue.Length >= displayWindowWidth)
      {
        // Backslashes in the record ID become four each ("a\b" becomes "a\\\\b"). The ID sits
        // inside two nested JavaScript string literals: delayRolloverPopup("...") and the escaped
        // \"...\" around the argument. Each level halves the backslashes, so the server-side
        // method gets the original single one.
        formattedValue = "<a OnClick='gPersist=true;' OnMouseOut='detailRolloverPopupClose();'" + "OnMouseOver='SaveMousePosition(event); delayRolloverPopup(" + "\"PageMethods.GetRecordFieldValue(" + "\\\"testing.Business.BugsSummaryTable, App_Code\\\"," + "\\\"" + this.DataSource.GetID().ToString().Replace("\\", "\\\\\\\\") + "\\\", " + "\\\"Description\\\", \\\"Description\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, visibleCharactersAllowed));
          
        if (visibleCharactersAllowed == 100)
          formattedValue += "...</a>";                    
        else
          formattedValue += "</a>";
      }
      else
      {
        if (visibleCharactersAllowed == 100)
        {
          formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, visibleCharactersAllowed));
          formattedValue += "...";
        }
      }
    }


		this.Description.Text = formattedValue;
	}
	else			
	{
		this.Description.Text = BugsSummaryTable.Description.Format(BugsSummaryTable.Description.DefaultValue);
	}

    if (this.Description.Text == null || this.Description.Text.Trim().Length == 0)
      this.Description.Text = "&nbsp;";

    	if (this.DataSource.EnvironmentSpecified)
	{
		string formattedValue = this.DataSource.Format(BugsSummaryTable.Environment);
		formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
	
    if (formattedValue != null)
    {
      int displayWindowWidth = 100;
      int visibleCharactersAllowed = formattedValue.Length;
      if (visibleCharactersAllowed > 100)
        visibleCharactersAllowed = 100;

      if (formattedValue.Length >= displayWindowWidth)
      {
        formattedValue = "<a OnClick='gPersist=true;' OnMouseOut='detailRolloverPopupClose();'" + "OnMouseOver='SaveMousePosition(event); delayRolloverPopup(" + "\"PageMethods.GetRecordFieldValue(" + "\\\"testing.Business.BugsSummaryTable, App_Code\\\"," + "\\\"" + this.DataSource.GetID().ToString().Replace("\\", "\\\\\\\\") + "\\\", " + "\\\"Environment\\\", \\\"Environment\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, visibleCharactersAllowed));
          
        if (visibleCharactersAllowed == 100)
          formattedValue += "...</a>";                    
        else
          formattedValue += "</a>";
      }
      else
      {
        if (visibleCharactersAllowed == 100)
        {
          formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, visibleCharactersAllowed));
          formattedValue += "...";
        }
      }
    }


		this.Environment.Text = formattedValue;
	}
	else			
	{
		this.Environment.Text = BugsSummaryTable.Environment.Format(BugsSummaryTable.Environment.DefaultValue);
	}

    if (this.Environment.Text == null || this.Environment.Text.Trim().Length == 0)
      this.Environment.Text = "&nbsp;";

	if (this.DataSource.FixedBySpecified)
	{
			string formattedValue = this.DataSource.Format(BugsSummaryTable.FixedBy);
		this.FixedBy.Text = formattedValue;
	}
	else			
	{
		this.FixedBy.Text = BugsSummaryTable.FixedBy.Format(BugsSummaryTable.FixedBy.DefaultValue);
	}

    if (this.DataSource.ImageAttachmentSpecified)
    {
      this.ImageAttachment.Attributes.Add("OnClick", "gPersist=true;");
      this.ImageAttachment.Attributes.Add("OnMouseOut", "detailRolloverPopupClose();");
      // Table name, record ID and column name are passed through Page.Encrypt before being placed
      // in the client-side GetImage call, and again for the image URL below.
      this.ImageAttachment.Attributes.Add("OnMouseOver", "SaveMousePosition(event);delayRolloverPopup(" +
        "\"PageMethods.GetImage(\\\"" + this.Page.Encrypt("BugsSummary") + "\\\", \\\"" + 
        this.Page.Encrypt(this.DataSource.GetID().ToString()) + "\\\", \\\"" + 
        this.Page.Encrypt("ImageAttachment") + 
        "\\\", \\\"Image Attachment\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);");
      this.ImageAttachment.ImageUrl = this.DataSource.FormatImageUrl(
          BugsSummaryTable.ImageAttachment, 
          this.Page.Encrypt("BugsSummary"), 
          this.Page.Encrypt("ImageAttachment"), 
          this.Page.Encrypt(this.DataSource.GetID().ToXmlString()), 
          20);
      this.ImageAttachment.Visible = true;
    }
    else
    {
      // With no attachment the image is hidden, so the stale URL and popup attributes of a
      // previous bind are not shown.
      this.ImageAttachment.Visible = false;
    }
    
      	if (this.DataSource.NoteSpecified)
	{
		string formattedValue = this.DataSource.Format(BugsSummaryTable.Note);
	
    if (formattedValue != null)
    {
      int displayWindowWidth = 100;
      int visibleCharactersAllowed = formattedValue.Length;
      if (visibleCharactersAllowed > 100)
      {
        visibleCharactersAllowed = 100;
        // In the Note column only texts longer than 100 characters are HTML-encoded. Shorter ones
        // reach the page as formatted.
        formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
      }
      
      if (formattedValue.Length >= displayWindowWidth)
      {
        formattedValue = "<a OnClick='gPersist=true;' OnMouseOut='detailRolloverPopupClose();'" + "OnMouseOver='SaveMousePosition(event); delayRolloverPopup(" + "\"PageMethods.GetRecordFieldValue(" + "\\\"testing.Business.BugsSummaryTable, App_Code\\\"," + "\\\"" + this.DataSource.GetID().ToString().Replace("\\", "\\\\\\\\") + "\\\", " + "\\\"Note\\\", \\\"Note\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, visibleCharactersAllowed));
          
        if (visibleCharactersAllowed == 100)
          formattedValue += "...</a>";                    
        else
        {
          formattedValue += "</a>";
          // A Note of exactly 100 characters keeps its popup link but is wrapped in a one-cell
          // table. Shorter notes are wrapped the same way in the branch below.
          formattedValue = "<table><tr><td>" + formattedValue + "</td></tr></table>";
        }
      }
      else
      {
        if (visibleCharactersAllowed == 100)
        {
          formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, visibleCharactersAllowed));
          formattedValue += "...";
        }
        else
        {
          formattedValue = "<table><tr><td>" + formattedValue + "</td></tr></table>";
        }
      }
    }


    this.Note.Text = formattedValue;
	}
	else			
	{
		this.Note.Text = BugsSummaryTable.Note.Format(BugsSummaryTable.Note.DefaultValue);
	}

    if (this.Note.Text == null || this.Note.Text.Trim().Length == 0)
      this.Note.Text = "&nbsp;";

	if (this.DataSource.PriorityIDSpecified)
	{
			string formattedValue = this.DataSource.Format(BugsSummaryTable.PriorityID);
		this.PriorityID.Text = formattedValue;
	}
	else			
	{
		this.PriorityID.Text = BugsSummaryTable.PriorityID.Format(BugsSummaryTable.PriorityID.DefaultValue);
	}

	if (this.DataSource.StatusIDSpecified)
	{
			string formattedValue = this.DataSource.Format(BugsSummaryTable.StatusID);
		this.StatusID.Text = formattedValue;
	}
	else			
	{
		this.StatusID.Text = BugsSummaryTable.StatusID.Format(BugsSummaryTable.StatusID.DefaultValue);
	}

    	if (this.DataSource.StepsToReproduceSpecified)
	{
		string formattedValue = this.DataSource.Format(BugsSummaryTable.StepsToReproduce);
		formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
	
    if (formattedValue != null)
    {
      int displayWindowWidth = 100;
      int visibleCharactersAllowed = formattedValue.Length;
      if (visibleCharactersAllowed > 100)
        visibleCharactersAllowed = 100;

      if (formattedValue.Length >= displayWindowWidth)
      {
        formattedValue = "<a OnClick='gPersist=true;' OnMouseOut='detailRolloverPopupClose();'" + "OnMouseOver='SaveMousePosition(event); delayRolloverPopup(" + "\"PageMethods.GetRecordFieldValue(" + "\\\"testing.Business.BugsSummaryTable, App_Code\\\"," + "\\\"" + this.DataSource.GetID().ToString().Replace("\\", "\\\\\\\\") + "\\\", " + "\\\"StepsToReproduce\\\", \\\"Steps To Reproduce\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, visibleCharactersAllowed));
          
        if (visibleCharactersAllowed == 100)
          formattedValue += "...</a>";                    
        else
          formattedValue += "</a>";
      }
      else
      {
        if (visibleCharactersAllowed == 100)
        {
          formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, visibleCharactersAllowed));
          formattedValue += "...";
        }
      }
    }


		this.StepsToReproduce.Text = formattedValue;
	}
	else			
	{
		this.StepsToReproduce.Text = BugsSummaryTable.StepsToReproduce.Format(BugsSummaryTable.StepsToReproduce.DefaultValue);
	}

    if (this.StepsToReproduce.Text == null || this.StepsToReproduce.Text.Trim().Length == 0)
      this.StepsToReproduce.Text = "&nbsp;";

	if (this.DataSource.UserId0Specified)
	{
			string formattedValue = this.DataSource.Format(BugsSummaryTable.UserId0);
		this.UserId1.Text = formattedValue;
	}
	else			
	{
		this.UserId1.Text = BugsSummaryTable.UserId0.Format(BugsSummaryTable.UserId0.DefaultValue);
	}

  
    // If this record was just created, declare that this is a new record

    this.IsNewRecord = true;
    // IsNewRecord is reset on every bind and cleared only for a record that exists in the
    // database. Storing its ID in RecordUniqueId makes later postbacks reload by key, and lets
    // Delete proceed.
    if (this.DataSource.IsCreated)
    {
      this.IsNewRecord = false;
      this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
    }

	}
		
	public virtual void SaveData()
	{
		// Load the record based on the record id stored on this panel.
		this.LoadData();

		if(this.DataSource.GetCheckSumValue() != null)
		{
		  // A null CheckSum skips the concurrency check entirely. Only a non-null value that
		  // differs from the stored record's checksum aborts the save.
		  if((this.CheckSum != null) && this.CheckSum != this.DataSource.GetCheckSumValue().Value)
		  {
   			throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "testing"));
  		}
  	} 
		
		// Validate is an empty hook here. Overrides run after the concurrency check and before
		// GetUIData copies UI values into the record.
		this.Validate();

		// Invoke the user-defined method which get any UI data which has not automatically 
		// updated to DataSource.

		this.GetUIData();

		// Save runs only when some value changed. DataChanged and ResetData are still set
		// afterwards, so PreRender reloads and rebinds either way.
		if(this.DataSource.IsAnyValueChanged)
		{
			this.DataSource.Save();
	
		}

		// Setting both flags makes PreRender reload and rebind from the database after a save.
		this.DataChanged = true;
		this.ResetData = true;
		
		// Clearing CheckSum makes the next DataBind, run from PreRender because ResetData is set,
		// take the checksum of the just-saved record. Otherwise a second save would compare
		// against the old value and throw.
		this.CheckSum="";

    	}
	
	public virtual void GetUIData()
	{
	}
	
	#endregion
	
	#region Search Filter Helper

  public virtual WhereClause CreateWhereClause()
  {
    // This CreateWhereClause is used for loading a single record
    
    BugsSummaryTable.Instance.InnerFilter = null;
    WhereClause wc = new WhereClause();

    // Get the primary key value from the page URL if it's not already loaded:

    string pk = Page.Request.QueryString["BugsSummary"];
    if (pk == null || pk.Length == 0)
      throw new Exception(Page.GetResourceValue("Err:UrlParamMissing", "testing").Replace("{URL}", "BugsSummary"));
    // The raw URL value is put in session under SelectedID before it is parsed.
    HttpContext.Current.Session["SelectedID"] = pk;
  
    // The key may arrive in KeyValue XML form or as a bare BugId value. Both become an equality
    // test on BugId.
    if (KeyValue.IsXmlKey(pk))
    {
      KeyValue pkValue = KeyValue.XmlToKey(pk);
      
      wc.iAND(BugsSummaryTable.BugId, BaseFilter.ComparisonOperator.EqualsTo, pkValue.GetColumnValue(BugsSummaryTable.BugId).ToString());
    }
    else
    {
      
      wc.iAND(BugsSummaryTable.BugId, BaseFilter.ComparisonOperator.EqualsTo, pk);
    }
    
    return wc;
  }

	public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, 
																							string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
  {
		BugsSummaryTable.Instance.InnerFilter = null;
    WhereClause wc = new WhereClause();
		
		String sWebRootDirectory = (String)HttpContext.Current.Session["AppRelatvieVirtualPath"];
    	
    
    
    return wc;
  }

	public virtual bool FormatSuggestions(string prefixText, string resultItem, 
			int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, 
			string AutoTypeAheadWordSeparators, System.Collections.ArrayList resultList)
	{
		// occur is the case-insensitive position of prefixText in resultItem, or -1 when absent.
		int occur = Utils.StringUtils.InvariantLCase(resultItem).IndexOf(Utils.StringUtils.InvariantLCase(prefixText));
		// As this is a whole word control,
		// only need to sure the resultItem is found. This is the only special 
		// processing for a whole word suggestion control.  
		string appendStr = null;
		bool result = false;
		bool foundWordMatch = false;

		// The word-start search runs only when the prefix is not already at position 0.
		// AutoTypeAheadWordSeparators goes into the pattern unescaped, so it must be valid regex
		// text (for example a character class). prefixText is escaped.
		if ((Utils.StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring")) &&
			(occur != 0))
		{ 
			System.Text.RegularExpressions.Regex autoTypeExp = new System.Text.RegularExpressions.Regex(AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), 
				System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			if (autoTypeExp.IsMatch(resultItem))
			{
				occur = autoTypeExp.Match(resultItem).Index;
				foundWordMatch = true;
			}
	
			// If the resultItem contains only 1 string, it will never match. So call them again
			if (occur >= 0 && resultItem[occur].ToString() != " ") 
			{
				System.Text.RegularExpressions.Regex autoTypeExp2 = new System.Text.RegularExpressions.Regex(@"\S*" + AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), 
					System.Text.RegularExpressions.RegexOptions.IgnoreCase);
				if (autoTypeExp2.IsMatch(resultItem)) 
				{
					occur = autoTypeExp2.Match(resultItem).Index;
					foundWordMatch = true;
				}
			}
			// Already store the matched index at occur, no need for locating it again.
		}
		
		// For the "WordsStartingWithSearchString", the occur could be other than 0. It is also OK.
		if ((occur == 0) || (foundWordMatch) || (Utils.StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring")))
		{
			if (Utils.StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
			{
				// We store it in a temp string tempResultItem. 
				System.Text.RegularExpressions.Regex autoTypeExp = new System.Text.RegularExpressions.Regex(@"\S*" + System.Text.RegularExpressions.Regex.Escape(prefixText), RegexOptions.IgnoreCase); 
				if ((Utils.StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring")) &&
					(autoTypeExp.IsMatch(resultItem)))
				{
					// Normally this should be occur == 0, but just in case, we still use the Regex.
					occur = autoTypeExp.Match(resultItem).Index; 
					foundWordMatch = true;
				}

				// Output is kept to columnLength characters including the "..." markers. With
				// columnLength 10: at occur 0 an item of 16 characters gives 7 characters + "...";
				// at a later occur it gives "..." + 4 characters + "...". columnLength must be at
				// least 6 on that path or Substring throws.
				if ((resultItem.Length - occur) <= columnLength) 
				{
					if (occur == 0)
						appendStr = resultItem;
					else
						appendStr = "..." + resultItem.Substring(occur, resultItem.Length - occur);
				}	
				else
				{
					if (occur == 0)
						appendStr = resultItem.Substring(occur, columnLength - 3) + "...";						
					else
						appendStr = "..." + resultItem.Substring(occur, columnLength - 6) + "...";    							
				}
			}
			else if (Utils.StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
			{
				// The middle mode centres the match around p = columnLength / 2. With columnLength
				// 10, an item of 30 characters and occur 15, this gives "..." + characters 10 to
				// 19 + "...".
				int p = columnLength / 2;
				if (resultItem.Length <= columnLength)
					appendStr = resultItem;
				else if ((occur + prefixText.Length) == columnLength)
					appendStr = resultItem.Substring(0, columnLength) + "...";
				else if ((resultItem.Length - occur) < (columnLength - p)) 
					appendStr = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
				else if (occur <= p)
					appendStr = resultItem.Substring(0, columnLength)+ "...";    
				else
					appendStr = "..." + resultItem.Substring(occur - p, columnLength) + "...";    
			}
			else if (Utils.StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring")) 
			{
				// occur moves to the first whitespace after the match start, so the matched word
				// is kept whole. Without one it moves to the end of the item.
				System.Text.RegularExpressions.Regex autoTypeExp3 = new System.Text.RegularExpressions.Regex(@"\s", System.Text.RegularExpressions.RegexOptions.IgnoreCase); 
							
				if (autoTypeExp3.IsMatch(resultItem, occur+1)) 
         occur = autoTypeExp3.Match(resultItem, occur + 1).Index;
        else // couldn't find sufficient data to pad to the left
          occur = resultItem.Length; // to get rid of any text to the right of the matched string

				if (occur > resultItem.Length) 
        {
					occur = resultItem.Length;
        }

				// The text is cut to end at occur. With columnLength 10, "hello world again" and
				// occur moved to 11, the result is "...orld...".
				if (occur <= columnLength) 
				{
					if (occur == resultItem.Length)
						appendStr = resultItem.Substring(0, occur);
					else
						appendStr = resultItem.Substring(0, occur) + "...";
				}
				else 
				{
					if (occur == resultItem.Length)
						appendStr = "..." + resultItem.Substring(occur - (columnLength - 3), columnLength - 3);
					else
						appendStr = "..." + resultItem.Substring(occur - (columnLength - 6), columnLength - 6) + "...";
				}
			}

			// Finds the prefix again in the shortened text. If truncation removed it, the newline
			// searches below start at 0.
			int Occur2 = appendStr.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
			if (Occur2 < 0) Occur2 = 0;

			// Consider return keys. do not display anything after the first return key in a string 
			System.Text.RegularExpressions.Regex returnKeyExp1 = new System.Text.RegularExpressions.Regex("(\r\n|\n)", RegexOptions.IgnoreCase);
			int pos1 = -1;
			if (returnKeyExp1.IsMatch(appendStr, Occur2))
				pos1 = returnKeyExp1.Match(appendStr, Occur2).Index;

			if (pos1 > -1) 
			{
				if (appendStr.EndsWith("..."))
					appendStr = appendStr.Substring(0, pos1) + "...";
				else
					appendStr = appendStr.Substring(0, pos1);
			}
				  
			// Consider return keys. do not display anything before the first return key in a string 
			System.Text.RegularExpressions.Regex returnKeyExp2 = new System.Text.RegularExpressions.Regex("(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
			int pos2 = -1;
			if (returnKeyExp2.IsMatch(appendStr, Occur2))
				pos2 = returnKeyExp2.Match(appendStr, Occur2).Index;

			if (pos2 > -1) 
      {
        if (appendStr.StartsWith("...")) 
					appendStr = "..." + appendStr.Substring(pos2 + returnKeyExp2.Match(appendStr, Occur2).Length);
        else
					appendStr = appendStr.Substring(pos2 + returnKeyExp2.Match(appendStr, Occur2).Length);
      }

			// Because our logic selects result from the middle,
			// we cannot compare myArrayList.Contains(itemName) -- what if there are
			// two middle part the same, but the other part is totally different?
			// We will use the tempResultItem to compare. This tempResultItem will 
			// not be save into the vector, but save into the returnList.
            // Do not include duplicated items!!
			if ((appendStr != null) && (!resultList.Contains(appendStr)))
			{
				resultList.Add(appendStr);
				result = true;
			}
		}
		// True only when a new entry was added to resultList. A non-matching or duplicate item
		// returns false.
		return result;
	}

  		
	public virtual void Validate()
  {      
  }
  
  public virtual void Delete()
  {
  	// IsNewRecord is restored from ViewState on postback. A panel showing a blank new record
  	// therefore never reaches DeleteRecord.
  	if (this.IsNewRecord == true) // there is no loaded record, can not delete. Simply return
  		return;

    KeyValue pk = KeyValue.XmlToKey(RecordUniqueId);
    BaseBugsSummaryTable.DeleteRecord(pk);
  }
	
	#endregion
	
	#region Event Handlers

	private void Control_PreRender(object sender, System.EventArgs e)
  {
    try
    {
      // Reading and binding share one transaction. Any failure, including the missing-record
      // exception from LoadData, becomes a client alert instead of an unhandled page error.
      DbUtils.StartTransaction();
    
      // Reload and rebind only when a change or refresh calls for it, and never after an earlier
      // handler flagged an error. That keeps the error state and user input on the page.
      if(!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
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

	#region ViewState Helpers
  
  protected override void LoadViewState(object savedState)
	{
		base.LoadViewState(savedState);
		// ViewState keeps IsNewRecord as the text "True"/"False". A missing or empty entry leaves
		// the default of true.
		string isNewRecord = (string)ViewState["IsNewRecord"];
		if (isNewRecord != null && isNewRecord.Length > 0)
		{
			this.IsNewRecord = Boolean.Parse(isNewRecord);
		}
		string orCheckSum = (string)ViewState["CheckSum"];
		// An empty stored checksum is not restored. CheckSum keeps its current value and DataBind
		// fills it again.
		if (orCheckSum != null && orCheckSum.Length > 0)
		{
			this.CheckSum = orCheckSum;
		}
	}

	protected override object SaveViewState()
	{
		// Stored as text and read back with Boolean.Parse in LoadViewState.
		ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
		ViewState["CheckSum"] = this.CheckSum;
		return base.SaveViewState();
	}
	#endregion
	#region RecordUniqueId

	public string RecordUniqueId
	{
		get
		{
			// The key is kept in this control's ViewState, so it lives only as long as postbacks
			// of this page.
			return (string)this.ViewState["BaseBugsSummaryRecordControl_Rec"];
		}

		set
		{
			this.ViewState["BaseBugsSummaryRecordControl_Rec"] = value;
		}
	}
	#endregion
	#endregion
	
	public virtual void BugsSummaryDialogEditButton_Click(object sender, ImageClickEventArgs args)
	{
		// Open the Edit Page.
		string url = "../BugsSummary/EditBugsSummaryPage.aspx?BugsSummary={PK}";
    bool redirect = true;
		bool   gotoUrl = true; 
		string gotoUrlPage = null;

		// To customize, modify the url.
		
		try
		{
			DbUtils.StartTransaction();
			// The control replaces the record tokens ({PK}, {BugsSummaryRecordControl:FK:...})
			// first, then the page applies its own changes. An exception from either cancels the
			// redirect and shows an alert.
			url = this.ModifyRedirectUrl(url, "", false);
			url = this.Page.ModifyRedirectUrl(url, "", false);
			
			// The transaction is committed once the URL is built, before the redirect ends the
			// response.
			this.Page.CommitTransaction(sender);
		}
		catch (Exception ex)
		{
			this.Page.RollBackTransaction(sender);
			redirect = false;
			this.Page.ErrorOnPage = true;
			
			Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
		}
		finally
		{
			DbUtils.EndTransaction();
		}
    
    if (redirect)
    {
      // Any custom code before redirection.
      // Save all user inputs to session because they would be needed in case user navigates back to this page.
      this.Page.ShouldSaveControlsToSession = true;
			// Redirect is called outside the try block, so the exception with which it ends the
			// response is not caught as a click error.
			Response.Redirect(url);
    }
		else
		{
			if (gotoUrlPage != null && gotoUrl)
			{
				// Save all user inputs to session because they would be needed in case user navigates back to this page.
				this.Page.ShouldSaveControlsToSession = true;
				this.Page.CloseWindow(true);
			}
		}
	}

	public virtual void Assigned_Click(object sender, EventArgs args)
	{
		// Open the Show Page for the selected record.
		string url = "../Users/ShowUsersPage.aspx?Users={BugsSummaryRecordControl:FK:FK_BugsSummary_Users_Assigned}";
   bool redirect = true;
		bool   gotoUrl = true; 
		string gotoUrlPage = null;

		// To customize, please modify the code here.
		
		try
		{
			DbUtils.StartTransaction();
			// Same flow as the edit button. The FK token is resolved from the current record, and
			// a record that cannot be loaded stops the navigation with an alert.
			url = this.ModifyRedirectUrl(url, "", false);
			url = this.Page.ModifyRedirectUrl(url, "", false);
			
			this.Page.CommitTransaction(sender);
		}
		catch (Exception ex)
		{
			this.Page.RollBackTransaction(sender);
			redirect = false;
			this.Page.ErrorOnPage = true;
			
			Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
		}
		finally
		{
			DbUtils.EndTransaction();
		}
    
    if (redirect)
    {
      // Any custom code before redirection.
      // Save all user inputs to session because they would be needed in case user navigates back to this page.
      this.Page.ShouldSaveControlsToSession = true;
			Response.Redirect(url);
    }
		else
		{
			if (gotoUrlPage != null && gotoUrl)
			{
				// Save all user inputs to session because they would be needed in case user navigates back to this page.
				this.Page.ShouldSaveControlsToSession = true;
				this.Page.CloseWindow(true);
			}
		}
	}

	public virtual void FixedBy_Click(object sender, EventArgs args)
	{
		// Open the Show Page for the selected record.
		string url = "../Users/ShowUsersPage.aspx?Users={BugsSummaryRecordControl:FK:FK_BugsSummary_BugsSummary_Fixed}";
   bool redirect = true;
		bool   gotoUrl = true; 
		string gotoUrlPage = null;

		// To customize, please modify the code here.
		
		try
		{
			DbUtils.StartTransaction();
			url = this.ModifyRedirectUrl(url, "", false);
			url = this.Page.ModifyRedirectUrl(url, "", false);
			
			this.Page.CommitTransaction(sender);
		}
		catch (Exception ex)
		{
			this.Page.RollBackTransaction(sender);
			redirect = false;
			this.Page.ErrorOnPage = true;
			
			Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
		}
		finally
		{
			DbUtils.EndTransaction();
		}
    
    if (redirect)
    {
      // Any custom code before redirection.
      // Save all user inputs to session because they would be needed in case user navigates back to this page.
      this.Page.ShouldSaveControlsToSession = true;
			Response.Redirect(url);
    }
		else
		{
			if (gotoUrlPage != null && gotoUrl)
			{
				// Save all user inputs to session because they would be needed in case user navigates back to this page.
				this.Page.ShouldSaveControlsToSession = true;
				this.Page.CloseWindow(true);
			}
		}
	}

	public virtual void PriorityID_Click(object sender, EventArgs args)
	{
		// Open the Show Page for the selected record.
		string url = "../PriorityLevel/ShowPriorityLevelPage.aspx?PriorityLevel={BugsSummaryRecordControl:FK:FK_BugsSummary_PriorityLevel}";
   bool redirect = true;
		bool   gotoUrl = true; 
		string gotoUrlPage = null;

		// To customize, please modify the code here.
		
		try
		{
			DbUtils.StartTransaction();
			url = this.ModifyRedirectUrl(url, "", false);
			url = this.Page.ModifyRedirectUrl(url, "", false);
			
			this.Page.CommitTransaction(sender);
		}
		catch (Exception ex)
		{
			this.Page.RollBackTransaction(sender);
			redirect = false;
			this.Page.ErrorOnPage = true;
			
			Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
		}
		finally
		{
			DbUtils.EndTransaction();
		}
    
    if (redirect)
    {
      // Any custom code before redirection.
      // Save all user inputs to session because they would be needed in case user navigates back to this page.
      this.Page.ShouldSaveControlsToSession = true;
			Response.Redirect(url);
    }
		else
		{
			if (gotoUrlPage != null && gotoUrl)
			{
				// Save all user inputs to session because they would be needed in case user navigates back to this page.
				this.Page.ShouldSaveControlsToSession = true;
				this.Page.CloseWindow(true);
			}
		}
	}

	public virtual void StatusID_Click(object sender, EventArgs args)
	{
		// Open the Show Page for the selected record.
		string url = "../Status/ShowStatusPage.aspx?Status={BugsSummaryRecordControl:FK:FK_BugsSummary_BugsSummary_Status}";
   bool redirect = true;
		bool   gotoUrl = true; 
		string gotoUrlPage = null;

		// To customize, please modify the code here.
		
		try
		{
			DbUtils.StartTransaction();
			url = this.ModifyRedirectUrl(url, "", false);
			url = this.Page.ModifyRedirectUrl(url, "", false);
			
			this.Page.CommitTransaction(sender);
		}
		catch (Exception ex)
		{
			this.Page.RollBackTransaction(sender);
			redirect = false;
			this.Page.ErrorOnPage = true;
			
			Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
		}
		finally
		{
			DbUtils.EndTransaction();
		}
    
    if (redirect)
    {
      // Any custom code before redirection.
      // Save all user inputs to session because they would be needed in case user navigates back to this page.
      this.Page.ShouldSaveControlsToSession = true;
			Response.Redirect(url);
    }
		else
		{
			if (gotoUrlPage != null && gotoUrl)
			{
				// Save all user inputs to session because they would be needed in case user navigates back to this page.
				this.Page.ShouldSaveControlsToSession = true;
				this.Page.CloseWindow(true);
			}
		}
	}

	public virtual void UserId1_Click(object sender, EventArgs args)
	{
		// Open the Show Page for the selected record.
		string url = "../Users/ShowUsersPage.aspx?Users={BugsSummaryRecordControl:FK:FK_BugsSummary_Users}";
   bool redirect = true;
		bool   gotoUrl = true; 
		string gotoUrlPage = null;

		// To customize, please modify the code here.
		
		try
		{
			DbUtils.StartTransaction();
			url = this.ModifyRedirectUrl(url, "", false);
			url = this.Page.ModifyRedirectUrl(url, "", false);
			
			this.Page.CommitTransaction(sender);
		}
		catch (Exception ex)
		{
			this.Page.RollBackTransaction(sender);
			redirect = false;
			this.Page.ErrorOnPage = true;
			
			Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
		}
		finally
		{
			DbUtils.EndTransaction();
		}
    
    if (redirect)
    {
      // Any custom code before redirection.
      // Save all user inputs to session because they would be needed in case user navigates back to this page.
      this.Page.ShouldSaveControlsToSession = true;
			Response.Redirect(url);
    }
		else
		{
			if (gotoUrlPage != null && gotoUrl)
			{
				// Save all user inputs to session because they would be needed in case user navigates back to this page.
				this.Page.ShouldSaveControlsToSession = true;
				this.Page.CloseWindow(true);
			}
		}
	}

	#endregion
	
	#region Helper Properties
  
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
	
	/// <summary>
	/// The LinkButton widget is mapped to the 'Assigned' column and manages
  /// navigation to a Show page for the associated foreign key value. To change the target Show page,
  /// right-click to access the Properties dialog.
	/// </summary>
	public System.Web.UI.WebControls.LinkButton Assigned 
	{
		get {
			// The control is searched for by ID on every access. The direct cast throws if a
			// control with this ID has a different type.
			return (System.Web.UI.WebControls.LinkButton)Utils.MiscUtils.FindControlRecursively(this, "Assigned");
		}
	}

	/// <summary>
	/// The Control mapped to the 'Assigned' column.
	/// </summary>
	public System.Web.UI.WebControls.Literal AssignedLabel 
	{
		get {
			return (System.Web.UI.WebControls.Literal)Utils.MiscUtils.FindControlRecursively(this, "AssignedLabel");
		}
	}

	/// <summary>
	/// The Literal widget is mapped to the 'BugId' column.
	/// </summary>
	public System.Web.UI.WebControls.Literal BugId 
	{
		get {
			return (System.Web.UI.WebControls.Literal)Utils.MiscUtils.FindControlRecursively(this, "BugId");
		}
	}

	/// <summary>
	/// The Control mapped to the 'BugId' column.
	/// </summary>
	public System.Web.UI.WebControls.Literal BugIdLabel 
	{
		get {
			return (System.Web.UI.WebControls.Literal)Utils.MiscUtils.FindControlRecursively(this, "BugIdLabel");
		}
	}

	/// <summary>
	/// The ImageButton.
	/// </summary>
	public System.Web.UI.WebControls.ImageButton BugsSummaryDialogEditButton
	{
		get {
			return (System.Web.UI.WebControls.ImageButton)Utils.MiscUtils.FindControlRecursively(this, "BugsSummaryDialogEditButton");
		}
	}

	/// <summary>
	/// The Label widget is associated with the panel 'BugsSummaryTitle'.
	/// </summary>
	public System.Web.UI.WebControls.Literal BugsSummaryTitle 
	{
		get {
			return (System.Web.UI.WebControls.Literal)Utils.MiscUtils.FindControlRecursively(this, "BugsSummaryTitle");
		}
	}

	/// <summary>
	/// The Literal widget is mapped to the 'Date0' column.
	/// </summary>
	public System.Web.UI.WebControls.Literal Date1 
	{
		get {
			return (System.Web.UI.WebControls.Literal)Utils.MiscUtils.FindControlRecursively(this, "Date1");
		}
	}

	/// <summary>
	/// The Control mapped to the 'Date0' column.
	/// </summary>
	public System.Web.UI.WebControls.Literal DateLabel 
	{
		get {
			return (System.Web.UI.WebControls.Literal)Utils.MiscUtils.FindControlRecursively(this, "DateLabel");
		}
	}

	/// <summary>
	/// The Literal widget is mapped to the 'Description' column.
	/// </summary>
	public System.Web.UI.WebControls.Literal Description 
	{
		get {
			return (System.Web.UI.WebControls.Literal)Utils.MiscUtils.FindControlRecursively(this, "Description");
		}
	}

	/// <summary>
	/// The Control mapped to the 'Description' column.
	/// </summary>
	public System.Web.UI.WebControls.Literal DescriptionLabel 
	{
		get {
			return (System.Web.UI.WebControls.Literal)Utils.MiscUtils.FindControlRecursively(this, "DescriptionLabel");
		}
	}

	/// <summary>
	/// The Literal widget is mapped to the 'Environment' column.
	/// </summary>
	public System.Web.UI.WebControls.Literal Environment 
	{
		get {
			return (System.Web.UI.WebControls.Literal)Utils.MiscUtils.FindControlRecursively(this, "Environment");
		}
	}

	/// <summary>
	/// The Control mapped to the 'Environment' column.
	/// </summary>
	public System.Web.UI.WebControls.Literal EnvironmentLabel 
	{
		get {
			return (System.Web.UI.WebControls.Literal)Utils.MiscUtils.FindControlRecursively(this, "EnvironmentLabel");
		}
	}

	/// <summary>
	/// The LinkButton widget is mapped to the 'FixedBy' column and manages
  /// navigation to a Show page for the associated foreign key value. To change the target Show page,
  /// right-click to access the Properties dialog.
	/// </summary>
	public System.Web.UI.WebControls.LinkButton FixedBy 
	{
		get {
			return (System.Web.UI.WebControls.LinkButton)Utils.MiscUtils.FindControlRecursively(this, "FixedBy");
		}
	}

	/// <summary>
	/// The Control mapped to the 'FixedBy' column.
	/// </summary>
	public System.Web.UI.WebControls.Literal FixedByLabel 
	{
		get {
			return (System.Web.UI.WebControls.Literal)Utils.MiscUtils.FindControlRecursively(this, "FixedByLabel");
		}
	}

	/// <summary>
	/// The Image widget is mapped to the 'ImageAttachment' column.
	/// </summary>
	public System.Web.UI.WebControls.Image ImageAttachment 
	{
		get {
			return (System.Web.UI.WebControls.Image)Utils.MiscUtils.FindControlRecursively(this, "ImageAttachment");
		}
	}

	/// <summary>
	/// The Control mapped to the 'ImageAttachment' column.
	/// </summary>
	public System.Web.UI.WebControls.Literal ImageAttachmentLabel 
	{
		get {
			return (System.Web.UI.WebControls.Literal)Utils.MiscUtils.FindControlRecursively(this, "ImageAttachmentLabel");
		}
	}

	/// <summary>
	/// The Literal widget is mapped to the 'Note' column.
	/// </summary>
	public System.Web.UI.WebControls.Literal Note 
	{
		get {
			return (System.Web.UI.WebControls.Literal)Utils.MiscUtils.FindControlRecursively(this, "Note");
		}
	}

	/// <summary>
	/// The Control mapped to the 'Note' column.
	/// </summary>
	public System.Web.UI.WebControls.Literal NoteLabel 
	{
		get {
			return (System.Web.UI.WebControls.Literal)Utils.MiscUtils.FindControlRecursively(this, "NoteLabel");
		}
	}

	/// <summary>
	/// The LinkButton widget is mapped to the 'PriorityID' column and manages
  /// navigation to a Show page for the associated foreign key value. To change the target Show page,
  /// right-click to access the Properties dialog.
	/// </summary>
	public System.Web.UI.WebControls.LinkButton PriorityID 
	{
		get {
			return (System.Web.UI.WebControls.LinkButton)Utils.MiscUtils.FindControlRecursively(this, "PriorityID");
		}
	}

	/// <summary>
	/// The Control mapped to the 'PriorityID' column.
	/// </summary>
	public System.Web.UI.WebControls.Literal PriorityIDLabel 
	{
		get {
			return (System.Web.UI.WebControls.Literal)Utils.MiscUtils.FindControlRecursively(this, "PriorityIDLabel");
		}
	}

	/// <summary>
	/// The LinkButton widget is mapped to the 'StatusID' column and manages
  /// navigation to a Show page for the associated foreign key value. To change the target Show page,
  /// right-click to access the Properties dialog.
	/// </summary>
	public System.Web.UI.WebControls.LinkButton StatusID 
	{
		get {
			return (System.Web.UI.WebControls.LinkButton)Utils.MiscUtils.FindControlRecursively(this, "StatusID");
		}
	}

	/// <summary>
	/// The Control mapped to the 'StatusID' column.
	/// </summary>
	public System.Web.UI.WebControls.Literal StatusIDLabel 
	{
		get {
			return (System.Web.UI.WebControls.Literal)Utils.MiscUtils.FindControlRecursively(this, "StatusIDLabel");
		}
	}

	/// <summary>
	/// The Literal widget is mapped to the 'StepsToReproduce' column.
	/// </summary>
	public System.Web.UI.WebControls.Literal StepsToReproduce 
	{
		get {
			return (System.Web.UI.WebControls.Literal)Utils.MiscUtils.FindControlRecursively(this, "StepsToReproduce");
		}
	}

	/// <summary>
	/// The Control mapped to the 'StepsToReproduce' column.
	/// </summary>
	public System.Web.UI.WebControls.Literal StepsToReproduceLabel 
	{
		get {
			return (System.Web.UI.WebControls.Literal)Utils.MiscUtils.FindControlRecursively(this, "StepsToReproduceLabel");
		}
	}

	/// <summary>
	/// The LinkButton widget is mapped to the 'UserId0' column and manages
  /// navigation to a Show page for the associated foreign key value. To change the target Show page,
  /// right-click to access the Properties dialog.
	/// </summary>
	public System.Web.UI.WebControls.LinkButton UserId1 
	{
		get {
			return (System.Web.UI.WebControls.LinkButton)Utils.MiscUtils.FindControlRecursively(this, "UserId1");
		}
	}

	/// <summary>
	/// The Control mapped to the 'UserId0' column.
	/// </summary>
	public System.Web.UI.WebControls.Literal userIDLabel 
	{
		get {
			return (System.Web.UI.WebControls.Literal)Utils.MiscUtils.FindControlRecursively(this, "userIDLabel");
		}
	}

	#endregion

	#region Helper Functions
	/// <summary>
	/// Modifies a redirect URL to pass the current record identifier and table access permissions
	/// </summary>
	/// <param name="url">The URL to modify</param>
  /// <param name="arg">An argument for the URL (from a custom event)</param>
  /// <param name="bEncrypt">Whether to encrypt data in the URL</param>
	/// <returns></returns>
	public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
	{
		BugsSummaryRecord rec = null;
		
    try
    {
      // A failure to get the record is swallowed here. It matters only when the URL has {...}
      // placeholders that need record data. For example, "../x.aspx?a=1" passes through even
      // without a record.
      rec = this.GetRecord();
    }
    catch (Exception)
    {
    }
    if ((rec == null) && (url.IndexOf("{") >= 0))
    {
      // Localization.
      throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "testing"));
    }
    return this.ModifyRedirectUrl(url, arg, rec, bEncrypt);
	}

	/// <summary>
	/// Gets the current record.
	/// </summary>
	/// <returns>The current record.</returns>
	/// <remarks>This method is based on the assumption that a record control
	/// references only one record at a time.</remarks>
  public BugsSummaryRecord GetRecord()
  {
    if(this.DataSource != null)
			return this.DataSource;
		
		// Without a bound record, the record is fetched by the ID kept in ViewState. If neither is
		// available, a localized error is thrown.
		if(this.RecordUniqueId != null)
		{
			return BaseBugsSummaryTable.GetRecord(this.RecordUniqueId, true);
		}
			
			
		// Localization.
		throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "testing"));
	}	
	
  /// <summary>
  /// Returns the current Page object
  /// </summary>
  /// <value>A strongly-typed version of the Page property. </value>
	public new BaseApplicationPage Page
	{
		get
		{
			// The cast throws if this control is placed on a page that does not derive from
			// BaseApplicationPage.
			return ((BaseApplicationPage)base.Page);
		}
	}
	#endregion
}
  
} // namespace testing.UI.Controls.ShowBugsSummaryPage
