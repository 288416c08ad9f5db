/*
 * Provides the editor for a single Users record: it loads the record, shows its fields in text
 * boxes and a role drop-down, and writes edits back on save. LoadData picks the record from
 * RecordUniqueId in view state or from the "Users" query-string key, or uses a blank record.
 * DataBind fills the controls from that record. SaveData reloads the record, compares checksums,
 * copies the inputs back through GetUIData and saves. The PreRender handler reloads and rebinds
 * inside a transaction after a save, a reset or a page refresh. IsNewRecord and CheckSum are
 * carried between postbacks in view state.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Text.RegularExpressions;

using BaseClasses.Web.UI.WebControls;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Utils;

using velnelio.Business;

namespace velnelio.UI.Controls.EditUsersPage
{
/// <summary>
/// Holds the load, bind and save logic for the Users record; derived classes can override its
/// virtual members.
/// </summary>
public class BaseUsersRecordControl : BaseApplicationRecordControl
{
    #region Define Event Handlers for Page and Controls

	/// <summary>
	/// The PreRender handler is where a reload and rebind happen after a save, so all three events
	/// must be wired before the page lifecycle reaches them.
	/// </summary>
	public BaseUsersRecordControl()
	{
        this.Init += Control_Init;
        this.Load += Control_Load;
				this.PreRender += Control_PreRender;
	}

	protected virtual void Control_Init(object sender, System.EventArgs e)
    {
        										
				// The handler is attached during Init, so it is in place before ASP.NET raises
				// postback change events.
				this.Role.SelectedIndexChanged += new System.EventHandler(this.Role_SelectedIndexChanged);
				
	}

	protected virtual void Control_Load(object sender, System.EventArgs e)
    {
    }
    #endregion
	
	#region Base Methods 

	/// <summary>
	/// The key kept in view state wins over the URL, so a record shown earlier is reloaded by that
	/// same key. Without either key, DataSource becomes an empty UsersRecord and the form acts as a
	/// new-record form.
	/// </summary>
	public virtual void LoadData()
	{
		if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
		{
			this.DataSource = velnelio.Business.UsersTable.GetRecord(this.RecordUniqueId, true);
			return;
		}

		WhereClause wc = this.CreateWhereClause();
		if (wc == null || wc.RunQuery == false)
		{
			// No Primary Key was available either in the Query String or Post Vars.
			this.DataSource = new UsersRecord();
			return ;
		}

		// Retrieve the record and proceed depending on whether the record exists or not.
		UsersRecord[] recList = velnelio.Business.UsersTable.GetRecords(wc, null, 0, 2);
		// An empty result for a valid key means the record is gone, and this raises a localized
		// error instead of showing a blank form.
		if (recList.Length == 0)
			throw new Exception(Page.GetResourceValue("Err:NoRecRetrieved", "velnelio"));

        // The first match is fetched again by its key in XML form, the same path as the
        // RecordUniqueId branch above.
        this.DataSource = velnelio.Business.UsersTable.GetRecord(recList[0].GetID().ToXmlString(), true);

	}

  	
	/// <summary>
	/// base.DataBind runs first, then fields are copied only if a record exists. CheckSum is taken
	/// only while empty, so the value captured at first display survives postbacks and SaveData can
	/// compare against it.
	/// </summary>
	public override void DataBind()
	{
      	base.DataBind();

	    // Make sure that the DataSource is initialized.
		if (this.DataSource == null)
			return ;
		

		// Check to see if the IFormattable object implements a CheckSum Value and assign it to the hidden variable.
		if (this.DataSource.GetCheckSumValue() != null && (this.CheckSum == null || this.CheckSum.Trim().Length == 0))
			this.CheckSum = this.DataSource.GetCheckSumValue().Value;

		// Each field follows the same rule: a value present on the record is shown in its
		// formatted form; otherwise the column's formatted default is shown.
		if (this.DataSource.EmailAddressSpecified)
		{
					string formattedValue = this.DataSource.Format(velnelio.Business.UsersTable.EmailAddress);
			this.EmailAddress.Text = formattedValue;
		}
		else
			this.EmailAddress.Text = velnelio.Business.UsersTable.EmailAddress.Format(velnelio.Business.UsersTable.EmailAddress.DefaultValue);
		if (this.DataSource.FirstNameSpecified)
		{
					string formattedValue = this.DataSource.Format(velnelio.Business.UsersTable.FirstName);
			this.FirstName.Text = formattedValue;
		}
		else
			this.FirstName.Text = velnelio.Business.UsersTable.FirstName.Format(velnelio.Business.UsersTable.FirstName.DefaultValue);
		if (this.DataSource.LastNameSpecified)
		{
					string formattedValue = this.DataSource.Format(velnelio.Business.UsersTable.LastName);
			this.LastName.Text = formattedValue;
		}
		else
			this.LastName.Text = velnelio.Business.UsersTable.LastName.Format(velnelio.Business.UsersTable.LastName.DefaultValue);
        				if (this.DataSource.PasswordSpecified)
		{
					string formattedValue = this.DataSource.Format(velnelio.Business.UsersTable.Password);
			this.Password.Text = formattedValue;
		}
		else
			this.Password.Text = velnelio.Business.UsersTable.Password.Format(velnelio.Business.UsersTable.Password.DefaultValue);
  	          				// RegistrationDate.Attributes.Add(...) are put in just to maintain state since we disable/enable the text box if there is a custom date formatter on the client.
		RegistrationDate.Attributes.Add("onfocus", "toggleEnableDisableDateFormatter(this, '" + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("'", "").ToLower() + "');");
		// Both scripts receive the current culture's short date pattern with single quotes removed
		// and lowercased, so the en-US pattern "M/d/yyyy" is passed as "m/d/yyyy".
		RegistrationDate.Attributes.Add("onblur", "presubmitDateValidation(this, '" + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("'", "").ToLower() + "');");
		
		if (this.DataSource.RegistrationDateSpecified)
		{
					string formattedValue = this.DataSource.Format(velnelio.Business.UsersTable.RegistrationDate);
			this.RegistrationDate.Text = formattedValue;
		}
		else
			this.RegistrationDate.Text = velnelio.Business.UsersTable.RegistrationDate.Format(velnelio.Business.UsersTable.RegistrationDate.DefaultValue);
  	          		// Three cases apply: a stored role is selected, an existing record with no
  	          		// role gets no selection, and a new record gets the column default. At most
  	          		// 100 role values are loaded.
  	          		if (this.DataSource.RoleSpecified)
            this.PopulateRoleDropDownList(this.DataSource.Role, 100);
        else if (this.DataSource.IsCreated)
            this.PopulateRoleDropDownList(null, 100);
        else
				this.PopulateRoleDropDownList(velnelio.Business.UsersTable.Role.DefaultValue, 100);
  	          				// The UserName0 column is shown in the text box with ID UserName1.
  	          				if (this.DataSource.UserName0Specified)
		{
					string formattedValue = this.DataSource.Format(velnelio.Business.UsersTable.UserName0);
			this.UserName1.Text = formattedValue;
		}
		else
			this.UserName1.Text = velnelio.Business.UsersTable.UserName0.Format(velnelio.Business.UsersTable.UserName0.DefaultValue);
  	
        // An existing record also refreshes RecordUniqueId, so later LoadData, GetRecord and
        // Delete calls work on the same key.
        this.IsNewRecord = true;
        if (this.DataSource.IsCreated)
        {
            this.IsNewRecord = false;
            this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
        }

	}


	/// <summary>
	/// LoadData runs first, so the checksum compared next belongs to the row as it is stored now.
	/// The CheckSum kept from the first display differs from it when the row changed in between,
	/// and the save stops.
	/// </summary>
	public virtual void SaveData()
	{
      	this.LoadData();
      	
      	// If a checksum value exists and the record has been changed by another user then throw an error,
        // else allow the save operation to continue.      	
      	if (this.DataSource.GetCheckSumValue() != null && this.CheckSum != null && this.CheckSum != this.DataSource.GetCheckSumValue().Value)
    			throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "velnelio"));
    			
		// Validate runs before any input is copied, so an override that throws leaves the record
		// untouched.
		this.Validate();
  		this.GetUIData();

		// Save is skipped when parsing changed nothing.
		if (this.DataSource.IsAnyValueChanged)
        {
            this.DataSource.Save();
        }
		
        // These flags make the PreRender handler reload and rebind in this request.
        this.DataChanged = true; 
	  	this.ResetData = true;
    	// Clearing CheckSum lets the next DataBind capture the new stored checksum.
    	this.CheckSum = "";
    }

	/// <summary>
	/// Each input is parsed into its column on DataSource, so LoadData must have set DataSource
	/// first, as SaveData does.
	/// </summary>
	public virtual void GetUIData()
	{
											this.DataSource.Parse(EmailAddress.Text, UsersTable.EmailAddress);
                          						this.DataSource.Parse(FirstName.Text, UsersTable.FirstName);
                          						this.DataSource.Parse(LastName.Text, UsersTable.LastName);
                          																									// A password-mode box left blank keeps the stored
                          																									// password. Otherwise the entry is parsed only when
                          																									// it differs from the record's formatted password,
                          																									// so sending the same text back does not change the
                          																									// column.
                          																									if (this.Password.TextMode != TextBoxMode.Password || this.Password.Text.Trim() != "")
					{
											string originalPassword = this.DataSource.Format(velnelio.Business.UsersTable.Password);
						if (this.Password.Text.Trim() != originalPassword)
							this.DataSource.Parse(Password.Text, UsersTable.Password);
					}
                    						this.DataSource.Parse(RegistrationDate.Text, UsersTable.RegistrationDate);
                          										// The role is read from the posted request value
                          										// instead of the list's selection. The UserName1 box
                          										// text goes into the UserName0 column.
                          										this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(Role), UsersTable.Role);                          						this.DataSource.Parse(UserName1.Text, UsersTable.UserName0);
      }
  	
	/// <summary>
	/// Empty or missing entries leave the defaults: IsNewRecord stays true and CheckSum stays
	/// unset.
	/// </summary>
	protected override void LoadViewState(object savedState)
	{
		base.LoadViewState(savedState);
		string isNewRecord = (string)ViewState["IsNewRecord"];
		if (isNewRecord != null && isNewRecord.Length > 0)
            this.IsNewRecord = Boolean.Parse(isNewRecord);
		string orderBy = (string)ViewState["CheckSum"];
		if (orderBy != null && orderBy.Length > 0)
			this.CheckSum = orderBy;
		
  	}
	
	/// <summary>
	/// The entries are written before base.SaveViewState, so they are part of the state it returns.
	/// IsNewRecord is stored as "True" or "False", which Boolean.Parse reads back.
	/// </summary>
	protected override object SaveViewState()
	{
        ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
    		ViewState["CheckSum"] = this.CheckSum;  		
      return base.SaveViewState();
	}
    #endregion


    #region  WhereClause and Populate methods
	/// <summary>
	/// Clearing InnerFilter on the shared UsersTable instance stops an earlier filter from
	/// narrowing this lookup. A missing "Users" parameter throws, with {URL} replaced by "Users".
	/// The raw value is also put in the "SelectedID" session entry. An XML key gives its UserId0
	/// column; any other text is compared directly, so ?Users=5 filters on UserId0 = "5".
	/// </summary>
	public virtual WhereClause CreateWhereClause()
	{
		velnelio.Business.UsersTable.Instance.InnerFilter = null;
		WhereClause wc = new WhereClause();
		string pk0 = Page.Request.QueryString["Users"];
        
        if (pk0 == null || pk0.Length == 0)
        {
			throw new Exception(Page.GetResourceValue("Err:UrlParamMissing", "velnelio").Replace("{URL}", "Users"));
        }
        
        System.Web.HttpContext.Current.Session["SelectedID"] = pk0;
    
        if (KeyValue.IsXmlKey(pk0))
        {
	        KeyValue pkValue = KeyValue.XmlToKey(pk0);
	        wc.iAND(UsersTable.UserId0, BaseFilter.ComparisonOperator.EqualsTo, pkValue.GetColumnValue(UsersTable.UserId0).ToString());
        }
        else
        {
            wc.iAND(UsersTable.UserId0, BaseFilter.ComparisonOperator.EqualsTo, pk0);
        }
    
		return wc;
	}

    /// <summary>
    /// Returns a where clause with no conditions after clearing the shared table filter.
    /// </summary>
    public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
    {
      velnelio.Business.UsersTable.Instance.InnerFilter = null;
      WhereClause wc = new WhereClause();


      String appRelativeVirtualPath = (string)(System.Web.HttpContext.Current.Session["AppRelatvieVirtualPath"]);


      return wc;
    }
   // Format results of autoTypeAhead 
   public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
   {
      // This is the case-insensitive position of the prefix, or -1 when it is absent.
      int indexOfSearchString = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
      string formattedString = null;
      bool found = false;
      bool added = false;
      // In word-start mode with no match at position 0, the prefix must follow a separator. The
      // separator text is placed into the pattern as raw regex, and the match index points at the
      // separator.
      if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && indexOfSearchString != 0)
      {
        Regex wordRegex = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
        if (wordRegex.IsMatch(resultItem))
        {
          indexOfSearchString = wordRegex.Match(resultItem).Index;
          found = true;
        }
        // When that position is not a space, the search runs again with \S* in front, so the index
        // moves back to the start of that non-space run.
        if (indexOfSearchString >= 0 && resultItem[indexOfSearchString].ToString() != " ")
        {
          Regex wordRegex1 = new Regex("\\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
          if (wordRegex1.IsMatch(resultItem))
          {
            indexOfSearchString = wordRegex1.Match(resultItem).Index;
            found = true;
          }
        }
      }
      // The item is kept if the prefix starts it, a word-start match was found, or the mode
      // accepts a match anywhere.
      if (indexOfSearchString == 0 || found || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
      {
        // Trimming keeps the text from the match onward. A long tail is cut so the result is
        // columnLength characters long: with columnLength 20 and a match at 5 in a 40-character
        // item, the result is "..." + 14 characters + "...".
        if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
        {

          // In anywhere mode the index moves back to the start of the word that contains the first
          // match.
          Regex wordRegex11 = new Regex("\\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
          if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && wordRegex11.IsMatch(resultItem))
          {
            indexOfSearchString = wordRegex11.Match(resultItem).Index;
            found = true;
          }
          if (resultItem.Length - indexOfSearchString <= columnLength)
          {
            if (indexOfSearchString == 0)
              formattedString = resultItem;
            else
              formattedString = "..." + resultItem.Substring(indexOfSearchString, resultItem.Length - indexOfSearchString);
          }
          else if (indexOfSearchString == 0)
            formattedString = resultItem.Substring(indexOfSearchString, columnLength - 3) + "...";
          else
            formattedString = "..." + resultItem.Substring(indexOfSearchString, columnLength - 6) + "...";

        }
        else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
        {

          // The window is centred on the match using half of columnLength. With columnLength 20
          // (width 10), a 50-character item and a match at 30: 20 characters remain, which is not
          // below 10, and 30 exceeds 10, so the result is "..." + Substring(20, 20) + "...".
          int width = columnLength / 2;
          if (resultItem.Length <= columnLength)
            formattedString = resultItem;
          else if (indexOfSearchString + prefixText.Length == columnLength)
            formattedString = resultItem.Substring(0, columnLength) + "...";
          else if (resultItem.Length - indexOfSearchString < (columnLength - width))
            formattedString = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
          else if (indexOfSearchString <= width)
            formattedString = resultItem.Substring(0, columnLength) + "...";
          else
            formattedString = "..." + resultItem.Substring(indexOfSearchString - width, columnLength) + "...";
        }
        else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
        {

          // The index moves to the first whitespace after the match start, which is the end of the
          // matched word, or to the item's end.
          Regex wordRegexEnd = new Regex(@"\s", RegexOptions.IgnoreCase);
          if (wordRegexEnd.IsMatch(resultItem, indexOfSearchString + 1))
            indexOfSearchString = wordRegexEnd.Match(resultItem, indexOfSearchString + 1).Index;
          else
            indexOfSearchString = resultItem.Length;
          if (indexOfSearchString > resultItem.Length)
            indexOfSearchString = resultItem.Length;
          // The shown text ends at that point. With end 30, length 50 and columnLength 20, the
          // result is "..." + Substring(16, 14) + "...".
          if (indexOfSearchString <= columnLength)
          {
            if (indexOfSearchString == resultItem.Length)
              formattedString = resultItem.Substring(0, indexOfSearchString);
            else
              formattedString = resultItem.Substring(0, indexOfSearchString) + "...";
          }
          else if (indexOfSearchString == resultItem.Length)
            formattedString = "..." + resultItem.Substring(indexOfSearchString - (columnLength - 3), columnLength - 3);
          else
            formattedString = "..." + resultItem.Substring(indexOfSearchString - (columnLength - 6), columnLength - 6) + "...";



        }

        // Line breaks are cut relative to the prefix within the trimmed text; if the prefix is not
        // found there, position 0 is used.
        int SearchTextIndex = formattedString.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
        if (SearchTextIndex < 0) SearchTextIndex = 0;
        // The text stops at the first line break at or after the match, keeping a trailing "..."
        // that was there before.
        Regex wordRegexNewLine = new Regex(@"(\r\n|\n)");
        int newLineindex = -1;
        if (wordRegexNewLine.IsMatch(formattedString, SearchTextIndex))
          newLineindex = wordRegexNewLine.Match(formattedString, SearchTextIndex).Index;
        if (newLineindex > -1)
        {
          if (formattedString.EndsWith("..."))
            formattedString = (formattedString.Substring(0, newLineindex) + "...");
          else
            formattedString = (formattedString.Substring(0, newLineindex));
        }


        // Search for the characters Right to Left
        Regex wordRegexNewLineRightToLeft = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
        // A right-to-left search from the match finds the last line break before it. Everything up
        // to and including it (one or two characters) is dropped, and a leading "..." is kept.
        int newLineindexRightToLeft = -1;
        if (wordRegexNewLineRightToLeft.IsMatch(formattedString, SearchTextIndex))
          newLineindexRightToLeft = wordRegexNewLineRightToLeft.Match(formattedString, SearchTextIndex).Index;
        if (newLineindexRightToLeft > -1)
        {
          if (formattedString.StartsWith("..."))
            formattedString = ("..." + formattedString.Substring(newLineindexRightToLeft + wordRegexNewLineRightToLeft.Match(formattedString, SearchTextIndex).Length));
          else
            formattedString = (formattedString.Substring(newLineindexRightToLeft + wordRegexNewLineRightToLeft.Match(formattedString, SearchTextIndex).Length));
        }
        // Duplicates are not added twice. The return value tells the caller whether the list grew.
        if (formattedString != null)
          if (!resultList.Contains(formattedString))
          {
            resultList.Add(formattedString);
            added = true;
          }
      }
      return added;



   }
  
		
  	/// <summary>
  	/// This hook is empty here. SaveData calls it before reading inputs, and an override can throw
  	/// to block the save.
  	/// </summary>
  	public virtual void Validate()
	{
	}
  	
	/// <summary>
	/// A new record has nothing stored, so nothing is deleted. Otherwise the key is parsed from the
	/// XML in RecordUniqueId.
	/// </summary>
	public virtual void Delete()
	{
		if (this.IsNewRecord == true)
            return;

		KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
		velnelio.Business.UsersTable.DeleteRecord(pk);
	}

	#endregion

  #region Helper Properties
  
  /// <summary>
  /// Starts as true and becomes false only when DataBind sees a created record. It is carried
  /// across postbacks through view state.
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
  
  protected bool _IsNewRecord = true;
      
  /// <summary>
  /// Set by SaveData and read by the PreRender handler. It is not kept in view state, so it starts
  /// false on each request.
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
    
  protected bool _DataChanged = false;
      
  /// <summary>
  /// Like DataChanged, this forces a reload and rebind in PreRender during the current request
  /// only.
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
    
  protected  bool _ResetData = false;
  
  /// <summary>
  /// Stored directly in ViewState, so the record key survives postbacks without SaveViewState. It
  /// holds the XML form of the key.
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
  
  private UsersRecord _DataSource = null;
  /// <summary>
  /// Not persisted; LoadData rebuilds it on each request before binding or saving.
  /// </summary>
  public UsersRecord DataSource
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

  
  private string _checkSum;
  /// <summary>
  /// Carried between requests by SaveViewState and LoadViewState, and compared in SaveData.
  /// </summary>
  public virtual string CheckSum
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
  
	bool _DisplayLastPage;

	public virtual bool DisplayLastPage
	{
		get { return _DisplayLastPage; }
		set { _DisplayLastPage = value; }
	}
  #endregion
  
  #region Control Helper Properties
  
  /// <summary>
  /// Each control property searches the control tree by ID on every access and casts the result to
  /// the expected type.
  /// </summary>
  public System.Web.UI.WebControls.TextBox EmailAddress
  {
    get
    {
      return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "EmailAddress");
    }
  }
  	public System.Web.UI.WebControls.Literal EmailAddressLabel
	{
		get
		{
		  return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "EmailAddressLabel");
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

  public System.Web.UI.WebControls.TextBox RegistrationDate
  {
    get
    {
      return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "RegistrationDate");
    }
  }
  	public System.Web.UI.WebControls.Literal RegistrationDateLabel
	{
		get
		{
		  return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "RegistrationDateLabel");
		}
	}

  public System.Web.UI.WebControls.DropDownList Role
  {
    get
    {
      return (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "Role");
    }
  }
  	public System.Web.UI.WebControls.Literal RoleLabel
	{
		get
		{
		  return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "RoleLabel");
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
    
                    // Populate methods for the drop down lists on the search panel and main panel.
    public virtual WhereClause CreateWhereClause_RoleDropDownList()
	{
		// No conditions are set, so every distinct role value is eligible, up to the maxItems
		// limit.
		WhereClause wc = new WhereClause();
		
		return wc;
	}

                
	/// <summary>
	/// The handler returns early when the page has an error, or on a plain postback with no save or
	/// reset. A page refresh always reloads. Errors appear as a script alert, and EndTransaction in
	/// finally closes the transaction on every path.
	/// </summary>
	private void Control_PreRender(object sender, System.EventArgs e)
	{
        try
        {
            DbUtils.StartTransaction();

			if (Page.ErrorOnPage || (!Page.IsPageRefresh && this.DataChanged == false && this.ResetData == false))
				return ;
	
			this.LoadData();
			this.DataBind();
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
	/// Items show formatted role text and keep the raw value. The selection is tried by raw value,
	/// then by formatted text; if neither matches, a selected item for the value is inserted at the
	/// top. The "Please select" item, with value "--PLEASE_SELECT--", is inserted last so it always
	/// sits at index 0.
	/// </summary>
	protected virtual void PopulateRoleDropDownList(string selectedValue, int maxItems)
	{
		WhereClause wc = CreateWhereClause_RoleDropDownList();
		OrderBy orderBy = new OrderBy(false, true);
		orderBy.Add(velnelio.Business.UsersTable.Role, OrderByItem.OrderDir.Asc);
		
		this.Role.Items.Clear();
		foreach (string itemValue in velnelio.Business.UsersTable.GetValues(velnelio.Business.UsersTable.Role, wc, orderBy, maxItems))
		{
			string _ItemText = velnelio.Business.UsersTable.Role.Format(itemValue);
			ListItem item = new ListItem(_ItemText, itemValue);
			this.Role.Items.Add(item);
		}
		if (selectedValue != null && selectedValue.Length > 0)
        {
            if (!MiscUtils.SetSelectedValue(this.Role, selectedValue))
            if (!MiscUtils.SetSelectedValue(this.Role, velnelio.Business.UsersTable.Role.Format(selectedValue)))
            {
                string formattedValue = velnelio.Business.UsersTable.Role.Format(selectedValue);
                ListItem item = new ListItem(formattedValue, selectedValue);
                item.Selected = true;
                
                Role.Items.Insert(0, item);
            }
        }	
		this.Role.Items.Insert(
			0, 
			new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "velnelio"),"--PLEASE_SELECT--"));
	}
	
	// event handler for Role
	protected virtual void Role_SelectedIndexChanged(object sender, System.EventArgs args)
	{
	  	// Applies the posted value again, inserting a selected item for it when neither the raw
	  	// nor the formatted value exists in the list.
	  	string SelectedValue = MiscUtils.GetValueSelectedPageRequest(Role);
         // If the selected value is null then return immediately.
        if (SelectedValue != null && SelectedValue.Length > 0) 
        {
            // if the SetSelectedValue method fails then manually add the item to the list
            if (!MiscUtils.SetSelectedValue(this.Role, SelectedValue))
            if (!MiscUtils.SetSelectedValue(this.Role, velnelio.Business.UsersTable.Role.Format(SelectedValue)))
            {
                string formattedValue = velnelio.Business.UsersTable.Role.Format(SelectedValue);
                ListItem item = new ListItem(formattedValue, SelectedValue);
                item.Selected = true;           
                Role.Items.Insert(0, item);
            }
        }

	}
	/// <summary>
	/// Hides the base Page with the application page type, which provides GetResourceValue,
	/// ErrorOnPage and IsPageRefresh.
	/// </summary>
	public BaseApplicationPage Page {get { return ((BaseApplicationPage)base.Page); }}


	#region For securing pages.

    /// <summary>
    /// Failures from GetRecord are swallowed, so the record may be null. That is an error only when
    /// the URL has "{" placeholders that need record values; otherwise the call goes on with a null
    /// record.
    /// </summary>
    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
    {
        UsersRecord rec = null;

        try
        {
            rec = GetRecord();
        }
        catch (Exception)
        {
            // ignore
        }

        if (rec == null && url.IndexOf("{") >= 0)
            // Localization.
            throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "velnelio"));
				return ModifyRedirectUrl(url, arg, rec, bEncrypt);
    }
	
    /// <summary>
    /// The loaded DataSource comes first, then a fresh fetch by RecordUniqueId; with neither
    /// present, a localized error is thrown.
    /// </summary>
    public UsersRecord GetRecord()
    {
        if (this.DataSource != null)
            return this.DataSource;
        if (this.RecordUniqueId != null)
            return UsersTable.GetRecord(this.RecordUniqueId, true);
        throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "velnelio"));

    }
    #endregion
    

}
}
