namespace testing.UI.Controls.EditPriorityLevelPage
{
#region Using Directives

using System;
    using System.Text.RegularExpressions;
    using System.Collections;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Xml.Serialization;
    using BaseClasses;    
    using BaseClasses.Data;
    using BaseClasses.Utils;
    using Business;

#endregion

/// <summary>
/// The "Row" UserControl class for the PriorityLevelTable data entry screen.
/// </summary>
public class BasePriorityLevelRecordControl : BaseApplicationRecordControl
{
    //  To customize, override this method in PriorityLevelRecordControl.
	public BasePriorityLevelRecordControl()
	{
		this.Init += new EventHandler(Control_Init);
		this.Load += new EventHandler(Control_Load);
		this.PreRender += new EventHandler(Control_PreRender);
	}

    //  To customize, override this method in PriorityLevelRecordControl.
	protected virtual void Control_Init(object sender, System.EventArgs e)
	{
	}

    //  To customize, override this method in PriorityLevelRecordControl.
	protected virtual void Control_Load(object sender, System.EventArgs e)
	{
	}

/// <summary>
/// Read all data from database and fill the UI.  
/// </summary>
/// <remarks>
/// To customize, override this method in PriorityLevelRecordControl.
/// </remarks>
	public virtual void LoadData()
	{
        // Load the Record based on PK or FK.
        if(this.RecordUniqueId != null && this.RecordUniqueId.Length > 0) {
            this.DataSource = BasePriorityLevelTable.GetRecord(this.RecordUniqueId, true);
            return;
        }

        WhereClause wc = this.CreateWhereClause();
        // Without a usable filter the screen shows an empty new record instead of querying.
        if (wc == null || ! wc.RunQuery) {
            this.DataSource = new PriorityLevelRecord();
            return;
        }

        // Retrieve the record from the database.
        PriorityLevelRecord[] recList = BasePriorityLevelTable.GetRecords(wc, null, 0, 2);
        // Only the first returned record is used. It is fetched again by its ID so it loads the
        // same way as the ID branch above.
        if (recList.Length == 0) {
            throw new Exception(Page.GetResourceValue("Err:NoRecRetrieved", "testing"));
        }

        this.DataSource = BasePriorityLevelTable.GetRecord(recList[0].GetID().ToXmlString(), true);
	}



/// <summary>
/// Populates the UI controls with the DataSource.
/// </summary>
/// <remarks>
/// This method should be overriden by the inheriting class
/// to set the UI controls to the desired values.
/// </remarks>
	public override void DataBind()
	{
		base.DataBind();

        // Make sure that the DataSource is initialized.
        if (this.DataSource == null) {
            return;
        }

        // Update the UI.
        if (this.DataSource.GetCheckSumValue() != null) {
            if (this.CheckSum == null || this.CheckSum.Trim().Length == 0) {
                this.CheckSum = this.DataSource.GetCheckSumValue().Value;
            }
        }

		// PriorityLevel
	    if (this.DataSource.PriorityLevelSpecified) {
			string formattedValue = this.DataSource.Format(BasePriorityLevelTable.PriorityLevel);
				this.PriorityLevel.Text = formattedValue;
		} else {
				this.PriorityLevel.Text = BasePriorityLevelTable.PriorityLevel.Format(BasePriorityLevelTable.PriorityLevel.DefaultValue);
		}

        // Setup the control to generate new record after the previous one was saved.

        this.IsNewRecord = true;
        if (this.DataSource.IsCreated) {
            this.IsNewRecord = false;
            this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
        }
	}

/// <summary>
/// Saves the data from the UI to the DataSource and to the Database (if appropriate).
/// </summary>
/// <remarks>
/// This method should be overriden by the inheriting class
/// to read the values of the UI controls.
/// </remarks>
	public virtual void SaveData()
	{
		// Reloads the current database copy so its checksum can be compared with the one kept from
		// the first display.
		this.LoadData();		
        
        // Record level validation.  
        // In case of concurrency issue because someone deleted the record after the page was rendered, this.DataSource will be null.
        if (this.DataSource.GetCheckSumValue() != null && this.CheckSum != null && this.CheckSum != this.DataSource.GetCheckSumValue().Value) {
            throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "testing"));
        }

		this.Validate();

		this.GetUIData();

        // Writes to the database only when a field value differs from the loaded record.
        if (this.DataSource.IsAnyValueChanged) {
            this.DataSource.Save();
		}

        // These are set even when nothing was saved, so PreRender reloads and rebinds. The empty
        // CheckSum lets that DataBind pick up the record's new checksum.
        this.DataChanged = true;
        this.ResetData = true;
        this.CheckSum = "";
	}

/// <summary>
/// Gets the data from the UI and puts it into the DataSource in preparation
/// for saving to the database.
/// </summary>
/// <remarks>
/// This method should be overriden by the inheriting class
/// to set the values in the DataSource from the UI controls.
/// </remarks>
	public virtual void GetUIData()
	{
	   // PriorityLevel.
       // Retrieve the value entered by the user on the PriorityLevel ASP:TextBox, and 
       // save it into the PriorityLevel field in DataSource DataSource.
       this.DataSource.Parse(this.PriorityLevel.Text, BasePriorityLevelTable.PriorityLevel);
	}

/// <summary>
/// Creates filter and/or sort expression to filter/sort the records displayed by DataList or DataGrid.
/// </summary>
/// <remarks>
/// Override this method in PriorityLevelRecordControl to customize the logic.
/// </remarks>
	public virtual WhereClause CreateWhereClause()
	{    
	    // 1. Setup the static filter for this page.
        PriorityLevelTable.Instance.InnerFilter = null;
        WhereClause wc = new WhereClause();


        // 2.2. Apply filter from query string called PriorityLevel
        string urlPriorityLevelValue = Page.Request.QueryString["PriorityLevel"];
        if (urlPriorityLevelValue == null || urlPriorityLevelValue.Length == 0) {
            throw new Exception(Page.GetResourceValue("Err:UrlParamMissing", "testing").Replace("{URL}", "PriorityLevel"));
        }
        System.Web.HttpContext.Current.Session["SelectedID"] = urlPriorityLevelValue;
        if (KeyValue.IsXmlKey(urlPriorityLevelValue)) {
            KeyValue pkValue = KeyValue.XmlToKey(urlPriorityLevelValue);
				wc.iAND(BasePriorityLevelTable.PriorityID, BaseFilter.ComparisonOperator.EqualsTo, 
					pkValue.GetColumnValue(BasePriorityLevelTable.PriorityID).ToString());
        } else {
				wc.iAND(BasePriorityLevelTable.PriorityID, BaseFilter.ComparisonOperator.EqualsTo, urlPriorityLevelValue);
        }

		return wc;
	}

/// <summary>
/// Creates filter and/or sort expression to filter/sort the records displayed by DataList or DataGrid.
/// </summary>
/// <remarks>
/// Override this method in PriorityLevelRecordControl to customize the logic.
/// </remarks>
	public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
	{    
	    // 1. Setup the static filter for this page.
       PriorityLevelTable.Instance.InnerFilter = null;
       WhereClause wc = new WhereClause();


	
		string appPath = (string)System.Web.HttpContext.Current.Session["AppRelatvieVirtualPath"];
		return wc;
	}

	public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
	{
        int indexOfMatch = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));       
        bool add = false;
        bool added = false;
        string suggestion = null;

        // In word-start mode, a match inside a word counts only if it follows one of the separator
        // characters.
        if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals(StringUtils.InvariantLCase("WORDSSTARTINGWITHSEARCHSTRING"))) {
            if (indexOfMatch != 0) {
                Regex r = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                if (r.IsMatch(resultItem)) {
                    indexOfMatch = r.Match(resultItem).Index;
                    add = true;
                }
				if (indexOfMatch >= 0 && resultItem[indexOfMatch].ToString() != " ") {
					Regex r1 = new Regex("\\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
					if(r1.IsMatch(resultItem)) {
						indexOfMatch = r1.Match(resultItem).Index;
						add = true;
					}
				}
            }
        }
        if (indexOfMatch == 0 || add == true || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring")) {
            if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring")) {
                Regex r = new Regex("\\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring")) {
                    if (r.IsMatch(resultItem)) {
                        indexOfMatch = r.Match(resultItem).Index;
                       add = true;
                    }
                }              
                // The cut always fits columnLength by reserving 3 characters per ellipsis. For
                // "High priority item" (18 characters), a match at 5 and columnLength 10, 13
                // characters remain, so the result is "..." + "prio" + "...", which is 10
                // characters.
                if (resultItem.Length - indexOfMatch <= columnLength) {
                    if (indexOfMatch == 0) {
                        suggestion = resultItem;
                    } else 
                        suggestion = "..." + resultItem.Substring(indexOfMatch, resultItem.Length - indexOfMatch);
                } else {
                    if (indexOfMatch == 0) 
                        suggestion = resultItem.Substring(indexOfMatch, columnLength - 3) + "...";
                    else 
                        suggestion = "..." + resultItem.Substring(indexOfMatch, columnLength - 6) + "...";
                }
            } else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring")) {
                // Centres the window on the match. With columnLength 20, halfColumnLength is 10,
                // so a match at 30 shows characters 20 to 39 between ellipses.
                int halfColumnLength = columnLength / 2;
                if (resultItem.Length <= columnLength) {
                    suggestion = resultItem;
                } else if (indexOfMatch + prefixText.Length == columnLength) {
                    suggestion = resultItem.Substring(0, columnLength) + "...";
                } else  if ((resultItem.Length - indexOfMatch) < (columnLength - halfColumnLength)) {
                    suggestion = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
                } else  if (indexOfMatch <= halfColumnLength) {
                    suggestion = resultItem.Substring(0, columnLength) + "...";
                } else {
                    suggestion = "..." + resultItem.Substring(indexOfMatch - halfColumnLength, columnLength) + "...";
                }
            } else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring")) {
                // Moves indexOfMatch to the first whitespace after the start of the match, so the
                // text ends with the word that contains the match.
                Regex whiteSpaceRegex = new Regex("\\s", RegexOptions.IgnoreCase);
                if (whiteSpaceRegex.IsMatch(resultItem, indexOfMatch + 1)) {
                    indexOfMatch = whiteSpaceRegex.Match(resultItem, indexOfMatch + 1).Index;
                } else {
                    indexOfMatch = resultItem.Length;
                }
                if (indexOfMatch > resultItem.Length) {
                    indexOfMatch = resultItem.Length;
                }
                if (indexOfMatch <= columnLength) {
                    if (indexOfMatch == resultItem.Length) {
                        suggestion = resultItem.Substring(0, indexOfMatch);
                    } else {
                        suggestion = resultItem.Substring(0, indexOfMatch) + "...";
                    }
                } else {
                    if (indexOfMatch == resultItem.Length) {
                        suggestion = "..." + resultItem.Substring(indexOfMatch - (columnLength - 3), columnLength - 3);
                    } 
                    else
                        suggestion = "..." + resultItem.Substring(indexOfMatch - (columnLength - 6), columnLength - 6) + "...";                            
               }
            }
                            
            // Remove additional new lines, if any
            int indexOfpreFix = suggestion.IndexOf(prefixText, System.StringComparison.InvariantCultureIgnoreCase);
            if (indexOfpreFix < 0) indexOfpreFix = 0;
            Regex newLineRegexStart = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase);
            int indexOfNewLineStart = -1;

            if (newLineRegexStart.IsMatch(suggestion, indexOfpreFix)) {
                indexOfNewLineStart = newLineRegexStart.Match(suggestion, indexOfpreFix).Index;
            }
            if (indexOfNewLineStart > -1) {
                if (suggestion.EndsWith("...")) {
                    suggestion = suggestion.Substring(0, indexOfNewLineStart) + "...";
                } else suggestion = suggestion.Substring(0, indexOfNewLineStart);
            }
                
                        
            Regex newLineRegexEnd = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
            int indexOfNewLineEnd = -1;

            if (newLineRegexEnd.IsMatch(suggestion, indexOfpreFix))
                indexOfNewLineEnd = newLineRegexEnd.Match(suggestion, indexOfpreFix).Index;

            if (indexOfNewLineEnd > -1) {
                if (suggestion.StartsWith("...")) {
                    int offset = newLineRegexEnd.Match(suggestion, indexOfpreFix).Length;
                    suggestion = "..." + suggestion.Substring(indexOfNewLineEnd + offset);
                } else {
                    int offset = newLineRegexEnd.Match(suggestion, indexOfpreFix).Length;
                    suggestion = suggestion.Substring(indexOfNewLineEnd + offset);
                }
            }                                   

            if (suggestion != null) {
                if(resultList.Contains(suggestion)==false) { resultList.Add(suggestion);
                    added = true;
                }
            }
        }
        return added;
	}

    //  To customize, override this method in PriorityLevelRecordControl.
	public virtual void Validate()
	{
	}

/// <summary>
/// Delete the current record in the DataSource from the database.
/// </summary>
/// <remarks>
/// This method should be overriden by the inheriting class
/// to delete the record to from the database.
/// </remarks>
	public virtual void Delete()
	{
        // A record that was never created has nothing to delete.
        if (this.IsNewRecord == true) {
            return;
        }

        KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
		BasePriorityLevelTable.DeleteRecord(pk);
	}

	private void Control_PreRender(object sender, System.EventArgs e)
	{
        // The transaction is opened before the early return and closed in finally, so every path
        // ends it.
        try {		
            DbUtils.StartTransaction();
            // Reloading is skipped after an error so the user's entered values stay on screen. It
            // happens only on refresh or after a save, delete or reset.
            if (this.Page.ErrorOnPage || (! this.Page.IsPageRefresh && ! this.DataChanged && ! this.ResetData) ) {
                return;
            }

            this.LoadData();
            this.DataBind();
        } catch (Exception ex) {
            // Failures become a browser alert instead of an error page.
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        } finally {
            DbUtils.EndTransaction();
        }
	}

	protected override void LoadViewState(object savedState)
	{
		base.LoadViewState(savedState);
		string isNewRecord = (string)ViewState["IsNewRecord"];
		// Empty entries are ignored and the defaults stay. The text being parsed comes from
		// bool.ToString in SaveViewState.
		if (isNewRecord != null && isNewRecord.Length > 0) 
		   this.IsNewRecord = Boolean.Parse(isNewRecord);

		string checkSum = (string)ViewState["CheckSum"];
		if (checkSum != null && checkSum.Length > 0) {
			this.CheckSum = checkSum;
		}

	}

	protected override object SaveViewState()
	{
		// Written before base.SaveViewState so the values are included in the saved state.
		ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
		ViewState["CheckSum"] = this.CheckSum;
        return base.SaveViewState();
	}

	public virtual bool IsNewRecord
	{
		get { return _IsNewRecord; }
		set { _IsNewRecord = value; }
	}
	private bool _IsNewRecord = true;

// To customize, override this property in PriorityLevelRecordControl.
public virtual bool DataChanged
	{
		get { return _DataChanged; }
		set { _DataChanged = value; }
	}
	private bool _DataChanged = false;

    // To customize, override this property in PriorityLevelRecordControl.
	public virtual bool ResetData
	{
		get { return this._ResetData; }
		set { this._ResetData = value; }
	}
	private bool _ResetData = false;
	/// <summary>
	/// Kept in view state so the record identity survives postbacks. DataSource is not kept, so it
	/// is null after a postback until LoadData runs.
	/// </summary>
	public string RecordUniqueId
	{
		get
		{
		    return (string)this.ViewState["BasePriorityLevelRecordControl_Rec"];
		}
		set
		{
			this.ViewState["BasePriorityLevelRecordControl_Rec"] = value;
		}
	}
	public PriorityLevelRecord DataSource
	{
		get { return (PriorityLevelRecord)this._DataSource; }
		set { this._DataSource = value; }
	}
	private PriorityLevelRecord _DataSource = null;
	public virtual string CheckSum
	{
		get { return _checkSum; }
		set { _checkSum = value; }
	}
	private string _checkSum = "";

	// Code for pagination.
	public virtual int TotalPages
	{
		get{ return _TotalPages;}
		set{ _TotalPages = value;}
	}
	private int _TotalPages = 1;

	public virtual int PageIndex
	{
		get{ return _PageIndex;}
		set{ _PageIndex = value;}
	}
	private int _PageIndex = 0;

	public virtual bool DisplayLastPage
	{
		get{ return this._DisplayLastPage; }
		set{ this._DisplayLastPage = value; }
	}
	private bool _DisplayLastPage = true;

    /// <summary>
    /// The control is looked up by ID on every access. The result is null if no control with that
    /// ID exists.
    /// </summary>
    public TextBox PriorityLevel {
        get {
            return (TextBox)(MiscUtils.FindControlRecursively(this, "PriorityLevel"));
        }
    }
    public Literal PriorityLevelLabel {
        get {
            return (Literal)(MiscUtils.FindControlRecursively(this, "PriorityLevelLabel"));
        }
    }
    public Literal PriorityLevelTitle {
        get {
            return (Literal)(MiscUtils.FindControlRecursively(this, "PriorityLevelTitle"));
        }
    }





	public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
	{
        PriorityLevelRecord rec = null;
        
        // A failed lookup is ignored. The method throws only when the URL holds a "{" placeholder
        // that needs record values.
        try {
            rec = this.GetRecord();
        } catch (Exception) {}
        
		if (rec == null && url.IndexOf("{") >= 0)
		    // Localization.
		    throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "testing"));
		
		return ModifyRedirectUrl(url, arg, rec, bEncrypt);
	}

    /// <summary>
    /// Prefers the record already in memory, then fetches by RecordUniqueId, and otherwise throws.
    /// </summary>
    public PriorityLevelRecord GetRecord()
    {
        
        if (this.DataSource != null)
            return this.DataSource;
            
        if (this.RecordUniqueId != null)
            return BasePriorityLevelTable.GetRecord(this.RecordUniqueId, true);
         
        // Localization.
        throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "testing"));
    }

	/// <summary>
	/// A direct cast, so hosting this control on a page that does not derive from
	/// BaseApplicationPage throws InvalidCastException.
	/// </summary>
	public BaseApplicationPage Page
	{
		get { return ((BaseApplicationPage)base.Page); }
	}
}

    /// <summary>
  /// Strongly typed "Row" user control class for the PriorityLevelTable record.
  /// </summary>
  /// <remarks>
  /// To customize, add your changes to PriorityLevelRecordControl class.
  /// </remarks>
  public  class PriorityLevelRecordControl : BasePriorityLevelRecordControl
  {
	public PriorityLevelRecordControl()
	{
    } 
  }
}
