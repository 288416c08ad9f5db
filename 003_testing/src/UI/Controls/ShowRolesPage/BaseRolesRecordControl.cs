#region "Imports"

using System;
using System.Web;
using System.Web.UI;
using System.Collections;
using System.Text.RegularExpressions;
using BaseClasses;
using BaseClasses.Web.UI.WebControls;
using BaseClasses.Utils;
using BaseClasses.Data;


using testing.Business;
using testing.Data;
#endregion

namespace testing.UI.Controls.ShowRolesPage
{
// Base class for the RolesRecordControl control on the ShowRolesPage page.
// Do not modify this class. Instead override any method in RolesRecordControl.
public class BaseRolesRecordControl : BaseApplicationRecordControl
{
        // *****************************************************************
  //  The ~ShowRoles.aspx page uses the RolesRecordControl
  //  to display the Roles table record's detail.
  //
  //  Here are commonly used methods to overwrite in RolesRecordControl:
  //
  //	- Control_Init (C#) or Page_Init(VB)
  //	  You can initialize the page before this control gets loaded.
  //	  Here is also where you would change in which modes the page is displayed.
  //
  //  - Control_Load (C#) or Page_Load(VB)
  //	  This method is called after this control's controls get initialized but before the
  //	  changes to the user interface made by Validate, Save, or Delete gets displayed.
  //
  //  - Validate
  //	  Overwrite this method to perform custom record-level validation.
  //
  //  - Control_PreRender (C#) or Page_PreRender (VB)
  //	  You can put the page-specific code here which gets executed every time
  //	  the page is displayed regardless how it got displayed.
  //
  //  - GetUIData
  //	  This method gets called before the Validate method when the record gets
  //	  saved or deleted. Rarely need to override this method.
  //
  //  - SaveData
  //	  Overwrite this method to perform custom actions when the record gets
  //	  saved or deleted. Rarely need to override this method.
  //
  //  - CreateWhereClause
  //	  It creates the meat of the SQL select statement.
  //
  //  - Please see the end of this file for misc. event handlers.
  //
  //
  //

	public BaseRolesRecordControl()
	{
	  // Handlers are wired in the constructor so that overrides in RolesRecordControl are the ones
	  // called.
	  this.Init += new EventHandler(Control_Init);
	  this.Load += new EventHandler(Control_Load);
	  this.PreRender += new EventHandler(Control_PreRender);
	}

	// To customize, override this method in RolesRecordControl.
	protected virtual void Control_Init(object sender, EventArgs e)
	{
	  // Register the event handlers.
	  this.RolesDialogEditButton.Click += new ImageClickEventHandler(RolesDialogEditButton_Click);
	  // UserId1 is a LinkButton whose click opens the linked user's page.
	  this.UserId1.Click += new EventHandler(UserId1_Click);
	}

	// To customize, override this method in RolesRecordControl.
	protected virtual void Control_Load(object sender, EventArgs e)
	{
	}

#region "Public Properties"

	// Indicates whether this record is new.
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
	bool _IsNewRecord = true;

	// Indicates that the data has been changed.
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
	private bool _DataChanged = false;

	// Indicates whether data grids on the page need to be reset.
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
	private bool _ResetData = false;

	// Gets the current instance of the record. It is better to use DataSource property,
	// which is simpler to access.
	public string RecordUniqueId
	{
	  get
	  {
		// Kept in view state so the record key survives postbacks.
		return (string) ViewState["BaseRolesRecordControl_Rec"];
	  }
	  set
	  {
		ViewState["BaseRolesRecordControl_Rec"] = (string) value;
	  }
	}

	// Gets the data object associated to this record control. 
	public testing.Business.RolesRecord DataSource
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
	private testing.Business.RolesRecord _DataSource = null;
	
	// Returns the translated text for the RolesDialogEditButton localizable string.
	public System.Web.UI.WebControls.ImageButton RolesDialogEditButton
	{
	  get
	  {
		return (System.Web.UI.WebControls.ImageButton) BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RolesDialogEditButton");
	  }
	}

	// Returns the translated text for the RolesTitle localizable string.
	public System.Web.UI.WebControls.Literal RolesTitle
	{
	  get
	  {
		return (System.Web.UI.WebControls.Literal) BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RolesTitle");
	  }
	}

	// Returns the translated text for the RoleLabel localizable string.
	public System.Web.UI.WebControls.Literal RoleLabel
	{
	  get
	  {
		return (System.Web.UI.WebControls.Literal) BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RoleLabel");
	  }
	}

	// Returns the translated text for the Role field.
	public System.Web.UI.WebControls.Literal Role
	{
	  get
	  {
		return (System.Web.UI.WebControls.Literal) BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Role");
	  }
	}

	// Returns the translated text for the UserIDLabel localizable string.
	public System.Web.UI.WebControls.Literal UserIDLabel
	{
	  get
	  {
		return (System.Web.UI.WebControls.Literal) BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "UserIDLabel");
	  }
	}

	// Returns the translated text for the UserId1 field.
	public System.Web.UI.WebControls.LinkButton UserId1
	{
	  get
	  {
		return (System.Web.UI.WebControls.LinkButton) BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "UserId1");
	  }
	}

	// To customize, override this method in RolesRecordControl.
	public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
	{
	  testing.Business.RolesRecord rec = null;
	  
	  try
	  {
		rec = this.GetRecord();
	  }
	  catch (Exception)
	  {
		// This will happen when the record is being inserted.
	  }
	  // A URL with placeholders needs a record to fill them from. Without one this throws, rather
	  // than redirecting to an unfilled URL.
	  if (rec == null && url.IndexOf("{") >= 0)
		// Localization.
		throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "testing"));

	  return ModifyRedirectUrl(url, arg, rec, bEncrypt);
	}

#endregion

#region "Public Methods"

	// To customize, override this method in RolesRecordControl.
	public virtual void LoadData()
	{
	  // A key kept in view state from an earlier bind wins over the page address. The address is
	  // only read until the record has been bound once.
	  if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
	  {
		this.DataSource = testing.Business.RolesTable.GetRecord(this.RecordUniqueId, true);
		return;
	  }
	  WhereClause wc = CreateWhereClause();
	  // With no usable filter, a fresh unsaved record is shown instead of querying.
	  if (wc == null || !wc.RunQuery)
	  {
		this.DataSource = new testing.Business.RolesRecord();
		return;
	  }

	  // Retrieve the record from the database.
	  testing.Business.RolesRecord[] recList = testing.Business.RolesTable.GetRecords(wc, null, 0, 2);
	  // A query that was asked for but matched nothing is an error rather than a blank record.
	  if (recList.Length == 0)
	  {
		// Localization.
		throw new Exception(Page.GetResourceValue("Err:NoRecRetrieved", "testing"));
	  }

	  // Only the first row is used. The record is read again by its key so that DataSource is the
	  // same kind of object the RecordUniqueId branch returns.
	  this.DataSource = testing.Business.RolesTable.GetRecord(recList[0].GetID().ToXmlString(), true);
	}
	
	public override void DataBind()
	{
	  base.DataBind();

	  // Make sure that the DataSource is initialized.
	  if (this.DataSource == null)
		  return;

	  if (DataSource.GetCheckSumValue() != null)
	  {
	 	// The checksum is taken only while it is empty. The value from the first load therefore
	 	// survives postbacks through view state, and SaveData compares against it.
	 	if (this.CheckSum == null || this.CheckSum.Trim().Length == 0)
	 		this.CheckSum = DataSource.GetCheckSumValue().Value;

	  }
	  // For the Literal fields, assign the values
	  // from the data source to the text property.

      if (DataSource.RoleSpecified)
      {
      	string tempCol;
      	tempCol = DataSource.Format(testing.Business.RolesTable.Role);
        tempCol = System.Web.HttpUtility.HtmlEncode(tempCol);
        if (tempCol!=null)
        {
           int maxChars = tempCol.Length;
           // The text is cut only after HTML encoding, so the 100-character limit counts encoded
           // characters.
           if (maxChars > 100)
              maxChars = 100;
           if (maxChars == 100)
           {
              tempCol = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(tempCol.Substring(0, maxChars));
              tempCol += "...";
           }
        }
        this.Role.Text = tempCol;
      }
      else
        this.Role.Text = testing.Business.RolesTable.Role.Format(testing.Business.RolesTable.Role.DefaultValue);
      // An empty Literal would render nothing; a non-breaking space keeps the field's layout.
      if (this.Role.Text == null || this.Role.Text.Trim().Length == 0)
          this.Role.Text = "&nbsp;";
      if (DataSource.UserId0Specified)
      {
      	string tempCol = DataSource.Format(testing.Business.RolesTable.UserId0);
      	this.UserId1.Text = tempCol;
      }
      else
        this.UserId1.Text = testing.Business.RolesTable.UserId0.Format(testing.Business.RolesTable.UserId0.DefaultValue);

      // Setup the navigational properties and controls.
      this.IsNewRecord = true;
      // Only a record that exists in the database gets a key. A new record leaves RecordUniqueId
      // as it was and stays flagged as new.
      if (DataSource.IsCreated)
      {
        this.IsNewRecord = false;
        this.RecordUniqueId = DataSource.GetID().ToXmlString();
      }
	}
	
	// To customize, override this method in RolesRecordControl.
	public virtual void SaveData()
	{
	  // 1. Load the existing record from the database. Since we save the entire record, this ensures 
	  //    that fields that are not displayed also properly initialized.
	  this.LoadData();
	  
	  // 2. Validate the data.  Override in RolesRecordControl to add custom validation.
	  if (this.DataSource.GetCheckSumValue() != null && this.CheckSum != null && this.CheckSum != this.DataSource.GetCheckSumValue().Value)
	  {
	    //The record has been changed by another user.
	    //Localization.
	    throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "testing"));
	  }
	  // The concurrency check above runs before Validate. A record changed elsewhere is rejected
	  // before custom validation or UI data are applied.
	  this.Validate();

	  // 3. Set the values in the record with data from UI controls.  Override in RolesRecordControl to set additional fields.
	  this.GetUIData();

	  // 4. Save in the database.
	  //    We should not save the record if the data did not change. This
	  //    will save a database hit and avoid triggering any database triggers.
	  if (this.DataSource.IsAnyValueChanged)
	  {
        // Save the record to the database.
        this.DataSource.Save();
	  }

	  // 5. Set the flag to cause the page to refresh its data sources.
	  this.DataChanged = true;
	  this.ResetData = true;
	  // Clearing the checksum lets the next DataBind pick up the value of the record just saved.
	  this.CheckSum = "";
	}

	// Retrieves data from UI controls. Override in RolesRecordControl to set additional fields.
	public virtual void GetUIData()
	{
	}

	// To customize, override this method in RolesRecordControl.
	public virtual WhereClause CreateWhereClause()
	{
	  // The shared table instance keeps its inner filter between queries. It is cleared so that no
	  // earlier filter narrows this one.
	  RolesTable.Instance.InnerFilter = null;
	  WhereClause wc = new WhereClause();

	  // Retrieve the record id from the URL parameter.
	  string recId = Page.Request.QueryString["Roles"];
	    
	  // A missing or empty Roles parameter is an error, not an empty result.
	  if (recId == null || recId.Length == 0)
	  {
	    // Localization.
	    throw new Exception(Page.GetResourceValue("Err:UrlParamMissing", "testing").Replace("{URL}", "Roles"));
	  }
	   
	  // Other code can read the selected id from session under SelectedID.
	  HttpContext.Current.Session["SelectedID"] = recId;
	    
	  // The parameter may be an XML key or a bare RoleID value. Both end up as an equality filter
	  // on RoleID.
	  if (KeyValue.IsXmlKey(recId))
	  {
	    // Convert the URL parameter to the join key and value.
	    KeyValue pk = KeyValue.XmlToKey(recId);

	    wc.iAND(RolesTable.RoleID, BaseFilter.ComparisonOperator.EqualsTo, pk.GetColumnValue(RolesTable.RoleID).ToString());
	  }
	  else
	  { wc.iAND(RolesTable.RoleID, BaseFilter.ComparisonOperator.EqualsTo, recId); }
	   
	  return wc;
	}
	
	// To customize, override this method in RolesRecordControl.
	public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
	{
	  RolesTable.Instance.InnerFilter = null;
	  WhereClause wc = new WhereClause();

	  String appRelativeVirtualPath = (string)HttpContext.Current.Session["AppRelatvieVirtualPath"];
	    	 
	  // no search


	  return wc;
	}
	   
	// To customize, override this method in RolesRecordControl.
	public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
	{
		bool returnValue = false;
		int itemIndex = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
		string newItem = null;
		bool searchFlag = false;
		bool searchForAtBeginningOrAnywhere = false;
		if(StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring"))
		{
			if(itemIndex != 0)
			{
				// The separator pattern and the prefix are joined as regular-expression text.
				// Separator characters therefore act as pattern syntax.
				Regex autoTypeAheadRegularExpression = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
				if(autoTypeAheadRegularExpression.IsMatch(resultItem))
				{
					itemIndex = autoTypeAheadRegularExpression.Match(resultItem).Index;
					searchFlag = true;
				}
				if(itemIndex >= 0 && resultItem[itemIndex].ToString() != " ")
				{
					Regex autoTypeAheadStartRegularExpression = new Regex("\\S*"  +AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
					if(autoTypeAheadStartRegularExpression.IsMatch(resultItem))
					{
						itemIndex = autoTypeAheadStartRegularExpression.Match(resultItem).Index;
						searchFlag = true;
					}
				}
			}
		}
		// Items matching none of these rules are not added, and the method returns false.
		if(itemIndex == 0 || searchFlag == true || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
		{
			if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
			{
				Regex regularExpression = new Regex("\\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
			    if(StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
				{
					if(regularExpression.IsMatch(resultItem))
					{
						itemIndex = regularExpression.Match(resultItem).Index;
						searchFlag = true;
					}
				}
				// Example with columnLength 20 and a 40-character item matched at index 5: 35 >
				// 20, so the result is "..." + 14 characters + "...", 20 in all. A match at index
				// 0 gives 17 characters + "...".
				if((resultItem.Length - itemIndex) <= columnLength)
				{
					if(itemIndex == 0)
						newItem = resultItem;
					else
						newItem = "..." +resultItem.Substring(itemIndex,(resultItem.Length - itemIndex));
				}
				else
				{
					if(itemIndex == 0)
						newItem = resultItem.Substring(itemIndex,(columnLength -3)) + "...";
					else
						newItem = "..." +resultItem.Substring(itemIndex,(columnLength -6)) + "...";
				}
			}
			else if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
			{	
				// With columnLength 20, characerHold is 10. A match at index 10 or less shows the
				// first 20 characters + "...". A match further in shows 20 characters starting 10
				// before it, wrapped in "...".
				int characerHold = columnLength / 2;
				if(resultItem.Length <= columnLength)
					newItem = resultItem;
				else
				{		
					if((itemIndex + prefixText.Length) == columnLength)
						newItem = resultItem.Substring(0,columnLength) + "...";
					else
					{
						if((resultItem.Length - itemIndex) < (columnLength - characerHold))
							newItem = "..." + resultItem.Substring(resultItem.Length-columnLength,columnLength);
						else
						{
							if(itemIndex <= characerHold)
								newItem = resultItem.Substring(0,columnLength) + "...";
							else
								newItem = "..." + resultItem.Substring(itemIndex - characerHold,columnLength) + "...";
						}
					}
				}
			}
			else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
			{
				// itemIndex moves to the first whitespace after the match start, so the shown text
				// ends at the end of the matched word. For "alpha beta gamma" with prefix "be" and
				// columnLength 20, the index becomes 10 and the result is "alpha beta...".
				Regex endRegularExpression = new Regex ("\\s", RegexOptions.IgnoreCase);
				if(endRegularExpression.IsMatch(resultItem, itemIndex + 1))
					itemIndex = endRegularExpression.Match(resultItem, itemIndex + 1).Index;
				else
					itemIndex = resultItem.Length;
				if(itemIndex > resultItem.Length)
					itemIndex = resultItem.Length;
				if(itemIndex <= columnLength)
				{
					if(itemIndex == resultItem.Length)
						newItem = resultItem.Substring(0,itemIndex);
					else
						newItem = resultItem.Substring(0,itemIndex) + "...";
				}
				else
				{
					if(itemIndex == resultItem.Length)
						newItem = "..." + resultItem.Substring(itemIndex - (columnLength -3),(columnLength -3));
					else
						newItem = "..." + resultItem.Substring(itemIndex - (columnLength -6),(columnLength -6)) + "...";
				}
			}
			// Text is cut at the first line break after the match, and everything before the last
			// line break ahead of the match is dropped. Existing "..." markers are kept.
			int indexnewline = newItem.IndexOf(prefixText, System.StringComparison.InvariantCultureIgnoreCase);
			if(indexnewline < 0) indexnewline = 0;
			Regex newlineRegExp = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase);
			int newlineMatchIndex = -1;
			if(newlineRegExp.IsMatch(newItem, indexnewline))
			{
				newlineMatchIndex = newlineRegExp.Match(newItem, indexnewline).Index;
			}
			if(newlineMatchIndex > -1)
			{
				if (newItem.EndsWith("..."))
				{
					newItem = newItem.Substring(0,newlineMatchIndex) + "...";
				}
				else
				{
					newItem = newItem.Substring(0,newlineMatchIndex);
				}
			}
			
			Regex reverseNewlineRegExp = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
			int reverseNewlineMatchIndex = -1;
			if(reverseNewlineRegExp.IsMatch(newItem, indexnewline))
			{
				reverseNewlineMatchIndex = reverseNewlineRegExp.Match(newItem, indexnewline).Index;
			}
			if (reverseNewlineMatchIndex > -1)
			{
				if(newItem.StartsWith("..."))
				{
					newItem = "..." + newItem.Substring(reverseNewlineMatchIndex+reverseNewlineRegExp.Match(newItem, indexnewline).Length);
				}
				else
				{
					newItem = newItem.Substring(reverseNewlineMatchIndex+reverseNewlineRegExp.Match(newItem, indexnewline).Length);
				}
			}
			// Duplicate suggestions are skipped. true is returned only when a new item was added.
			if(newItem != null && !resultList.Contains(newItem))
			{
				resultList.Add(newItem);
				returnValue = true;
			}
			return returnValue;
		}
		else
			return returnValue;
	}
	
	// To customize, override this method in RolesRecordControl.
	public virtual void Validate()
	{
	}

	// To customize, override this method in RolesRecordControl.
	public virtual void Delete()
	{
	  // 1. Load the existing record from the database.
	  if (this.IsNewRecord)
	  {
	    return; 
	  }
	  // The key comes from view state, which DataBind set when it bound an existing record.
	  KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);

	  // 2. Delete the record.
	  testing.Business.RolesTable.DeleteRecord(pk);
	}
#endregion

#region "Event Handler"

	private void Control_PreRender(object sender, EventArgs e)
	{
	  try
	  {
		DbUtils.StartTransaction();
	    // The control is rebound only on refresh or after a data change. It is never rebound when
	    // the page has an error, so the values the user entered stay visible.
	    if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
	    {
	      this.LoadData();
          this.DataBind(); 
	    }
	  }
      catch (Exception ex)
      {
        // Errors become a browser alert instead of an error page; the transaction is still ended
        // in finally.
        BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally
      {
        DbUtils.EndTransaction();
      }
	}

	protected override void LoadViewState(object savedState)
	{
	  base.LoadViewState(savedState);
	  // IsNewRecord and CheckSum are stored as strings. Empty values leave the defaults in place.
	  string isNewRecord = (string)ViewState["IsNewRecord"];
	  if (isNewRecord != null && isNewRecord.Length > 0)
	    this.IsNewRecord = Boolean.Parse(isNewRecord);
	  
	  string cks = (string)ViewState["CheckSum"];
      if (cks != null && cks.Length > 0)
      {
        this.CheckSum = cks;
      }
	}

	protected override object SaveViewState()
	{
	  ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
	  ViewState["CheckSum"] = this.CheckSum;
	  return base.SaveViewState();
	}

	public virtual void RolesDialogEditButton_Click(Object sender, ImageClickEventArgs args)
	{
	  // {PK} is filled from this control's record by ModifyRedirectUrl.
	  String url = "../Roles/EditRolesPage.aspx?Roles={PK}";
      bool bTransferOK = true;

      string transferHandler = null;

      try
      {
        DbUtils.StartTransaction();

        url = this.ModifyRedirectUrl(url, "", false);
        url = Page.ModifyRedirectUrl(url, "", false);        
		  		
        Page.CommitTransaction(sender);
      }
      catch (Exception ex)
      {
        Page.RollBackTransaction(sender);
        bTransferOK = false;
        // Setting ErrorOnPage stops PreRender from rebinding over the user's input.
        Page.ErrorOnPage = true;
        BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally
      {
        DbUtils.EndTransaction();
      }
      
      // The redirect comes after finally so the transaction is already ended. Response.Redirect
      // stops the rest of the response.
      if (bTransferOK)
      {
        Page.ShouldSaveControlsToSession = true;
        Page.Response.Redirect(url);
      }
      else
      {
        if (transferHandler != null)
        {
           Page.ShouldSaveControlsToSession = true;
    	   Page.CloseWindow(true);
        }
      }
	}

	public virtual void UserId1_Click(Object sender, EventArgs args)
	{
	  // The placeholder is filled by ModifyRedirectUrl before the redirect.
	  String url = "../Users/ShowUsersPage.aspx?Users={RolesRecordControl:FK:FK_Roles_Users}";
      bool bTransferOK = true;

      string transferHandler = null;

      try
      {
        DbUtils.StartTransaction();

        url = this.ModifyRedirectUrl(url, "", false);
        url = Page.ModifyRedirectUrl(url, "", false);        
		  		
        Page.CommitTransaction(sender);
      }
      catch (Exception ex)
      {
        Page.RollBackTransaction(sender);
        bTransferOK = false;
        Page.ErrorOnPage = true;
        BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally
      {
        DbUtils.EndTransaction();
      }
      
      if (bTransferOK)
      {
        Page.ShouldSaveControlsToSession = true;
        Page.Response.Redirect(url);
      }
      else
      {
        if (transferHandler != null)
        {
           Page.ShouldSaveControlsToSession = true;
    	   Page.CloseWindow(true);
        }
      }
	}

#endregion

#region "Helper Properties"
	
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
	private string _checkSum;
	
	// Used for paging in the grid.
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

	// Holds whether the tab control is displaying the last page.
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

#endregion

#region "Convenience Methods"

	public RolesRecord GetRecord()
	{
	  // A DataSource that is already set is returned without a database read. Otherwise
	  // RecordUniqueId must be set or this throws.
	  if (this.DataSource != null)
	  {
	    // If we already went through the trouble of retrieving the record,
	    // just use it rather than making a trip to the database.
	    return this.DataSource;
	  }
	  else if (this.RecordUniqueId != null)
	  {
		// Retrieve the record from the database.
		return testing.Business.RolesTable.GetRecord(this.RecordUniqueId, true);
      }
      else
	  {
		// Localization.
		throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "testing"));
	  }
	}
	
	public new BaseApplicationPage Page
	{
	  get
	  {
		// Throws InvalidCastException if the hosting page does not derive from
		// BaseApplicationPage.
		return ((BaseApplicationPage)base.Page);
	  }
	}

#endregion

}

  
// The RolesRecordControl control on the ShowRolesPage page.
// Override methods of BaseRolesRecordControl here to customize its behavior.
public class RolesRecordControl : BaseRolesRecordControl
{
	    /// <summary>
	    /// Customizations of BaseRolesRecordControl go in this class.
	    /// </summary>
	    public RolesRecordControl()
	  {
	  }
}
}
