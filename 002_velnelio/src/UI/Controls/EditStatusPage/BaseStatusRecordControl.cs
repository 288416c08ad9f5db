using System;
using System.Text.RegularExpressions;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI; 
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Web.UI.WebControls;
using BaseClasses.Utils;
using velnelio.Business;


namespace velnelio.UI.Controls.EditStatusPage 
{
// 
//To add custom methods to this user control, edit the StatusRecordControl Control class instead. 
//It is found in this same file.  
// 
public class BaseStatusRecordControl : BaseApplicationRecordControl
{ 
    

         
        #region "Private variables"
        private bool _DataChanged = false; 
        private bool _ResetData = false; 
        private StatusRecord _DataSource = null; 
        private string _checkSum;
        private int _TotalPages;
        private int _PageIndex;
        private bool _IsNewRecord = true;
        private bool _DisplayLastPage = false; 
        #endregion
    
  
        //'; 
//' This event occurs during initialization of the control.
//' 
public BaseStatusRecordControl()
{ 
            // Handlers are bound to virtual methods, so overrides in StatusRecordControl run
            // on these events.
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
   
            this.PreRender += new EventHandler(Control_PreRender);
    
} 

protected virtual void Control_Init(object sender, System.EventArgs e)
{ 
} 
 
#region "Events" 
 
 
//' 
//' Page Load event  
//' 
protected virtual void Control_Load(object sender, System.EventArgs e)
{ 
} 

#endregion

#region "Helper Properties"
#region "ChildControlsDefined"
 
private bool _ChildControlsDefined;

protected bool ChildControlsDefined
{
  get { return this._ChildControlsDefined; }
  set { this._ChildControlsDefined = value; }
}

#endregion
#endregion


#region "Helper Functions"

public virtual void LoadData()
{
  // An id kept in ViewState by an earlier DataBind wins over the URL parameter.
  if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
  {
      this.DataSource = BaseStatusTable.GetRecord(this.RecordUniqueId, true);
      return;
  }

  // No RecordUniqueId: look the record up from the URL parameter
  
  BaseClasses.Data.WhereClause wc = this.CreateWhereClause();
  // A null or non-running clause gives a new, unsaved record. The base CreateWhereClause here
  // never returns null: it throws when the parameter is missing.
  if (wc == null || wc.RunQuery == false)
  {
    this.DataSource = new StatusRecord();
    return;
  }

    // At most two rows are requested. Only the first is used, and it is reloaded through GetRecord
    // by its id.
    StatusRecord[] recList = BaseStatusTable.GetRecords(wc, null, 0, 2);
    if (recList.Length == 0)
    {
        throw new Exception(Page.GetResourceValue("Err:NoRecRetrieved", "velnelio"));
    }
    this.DataSource = BaseStatusTable.GetRecord(recList[0].GetID().ToXmlString(), true);



}

public override void DataBind()
{
    base.DataBind();

    // Make sure that the DataSource is initialized.
    if (this.DataSource == null)
    {
        return;
    }

    // Store the checksum so that changes by other users can be detected on save.
    if (this.DataSource.GetCheckSumValue() != null)
    {
        // The checksum is only captured when empty. Across postbacks the value from the first
        // display is kept through ViewState, and that is the value SaveData compares against.
        if (this.CheckSum == null || this.CheckSum.Trim().Length == 0)
        {
            this.CheckSum = this.DataSource.GetCheckSumValue().Value;
        }
    }
  
    // For each field, check to see if a value is specified.  If a value is specified,
    // then format the value for display.  If no value is specified, use the default value (formatted).
  
    if (this.DataSource.StatusSpecified)
    {
        string formattedValue = this.DataSource.Format(BaseStatusTable.Status);
        this.Status.Text = formattedValue;
    }
      else
    {
        this.Status.Text = BaseStatusTable.Status.Format(BaseStatusTable.Status.DefaultValue);
    }

    // A record not yet in the database keeps IsNewRecord true and gets no id. Once created, its id
    // is stored so later loads skip the URL lookup.
    this.IsNewRecord = true;
    if ((this.DataSource.IsCreated))
    {
        this.IsNewRecord = false;
        this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
    }

}


/// <summary>
/// The order matters. The record is reloaded from the database, then the checksums are compared,
/// then Validate runs, and only then are the page values copied in. The checksum test therefore
/// reads the record as just loaded, not as edited.
/// </summary>
public virtual void SaveData()
{
  // 1. Load the existing record from the database. Since we save the entire record, this ensures 
  // that fields that are not displayed also properly initialized.
  this.LoadData();
  
  // 2. Validate the data.  Override in a derived class to add custom validation.

  // This is not the id field, but one with the "Check if modified by others" attribute set. Check if this field's value was changed by another user.
  if ((this.DataSource.GetCheckSumValue() != null) &&
          this.CheckSum != null && this.CheckSum != this.DataSource.GetCheckSumValue().Value)
  {
    throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "velnelio"));
  }

    //Validate data
    Validate();

  
  // 2. Set the values in the record with data from UI controls.  Override in a derived class to get additional fields 
  GetUIData();

  // 3. Save in the database.
  // We should not save the record if the data did not change. This
  // will save a database hit and avoid triggering any database triggers.
  if (this.DataSource.IsAnyValueChanged)
  {
    // Save record to database but do not commit.
    // Auto generated ids are available after saving for use by child (dependent) records.

      DataSource.Save();
  }
  this.DataChanged = true;
  this.ResetData = true;
  // Clearing the checksum lets the next DataBind capture the saved record's value. A non-empty
  // value would be kept as it is.
  this.CheckSum = "";
}

public virtual void GetUIData()
{
DataSource.Parse(Status.Text, BaseStatusTable.Status);

}

public virtual BaseClasses.Data.WhereClause CreateWhereClause()
{
    // This function creates a WhereClause based on the query-string and 
    // form parameters received with the page request.
    // It is called when this control's LoadData method is called.

  StatusTable.Instance.InnerFilter = null;
  WhereClause wc = new WhereClause();
  // Retrieve the record id from the URL parameter.

  string recId = this.Page.Request.QueryString["Status"];
  // This page needs an existing record. Without the parameter the load fails instead of starting a
  // new record.
  if (recId == null || recId.Length == 0)
  {
    // 'Status' URL parameter missing
    // This page should be loaded with some record context.
    throw new Exception(Page.GetResourceValue("Err:UrlParamMissing", "velnelio").Replace("{URL}", "Status"));
  }

  // Accepts either the XML key form or the bare StatusID value.
  if (BaseClasses.Data.KeyValue.IsXmlKey(recId))
  {
    KeyValue pk = KeyValue.XmlToKey(recId);
    wc.iAND(BaseStatusTable.StatusID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, pk.GetColumnValue(BaseStatusTable.StatusID).ToString());
  }
  else
  {
    wc.iAND(BaseStatusTable.StatusID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, recId);
  }
  return wc;
}


/// <summary>
/// Returns an empty clause whatever the arguments. Search text and type-ahead settings add no
/// conditions here.
/// </summary>
public virtual BaseClasses.Data.WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
{
    // This function creates a WhereClause based on the query-string and 
    // form parameters received with the page request.
    // It is called when this control's LoadData method is called.

  StatusTable.Instance.InnerFilter = null;
  WhereClause wc = new WhereClause();
  

  string appRelativeVirtualPath = ((string)(HttpContext.Current.Session["AppRelatvieVirtualPath"]));
  return wc;
}

/// <summary>
/// Builds the text shown for one type-ahead suggestion and adds it to resultList. Mode strings are
/// compared lower-cased. Returns true only when a string not already in the list was added.
/// </summary>
public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
{
    // This funciton Format the Suggestion List that would be displayed to the user
    // based on the User Preferences
    
    int startIndex = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
    string displayString = null;
    bool startPositionFound = false;
    bool stringFound = false;
    if ((StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring")) && !(startIndex == 0))
    {
        // The separators are joined as regex syntax and the prefix as literal text.
        Regex expr_01 = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
        if (expr_01.IsMatch(resultItem))
        {
            startIndex = expr_01.Match(resultItem).Index;
            startPositionFound = true;
        }
        if (startIndex >= 0 && !(resultItem[startIndex].ToString() == " "))
        {
            Regex expr_ReWordSeparator = new Regex(@"\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
            if (expr_ReWordSeparator.IsMatch(resultItem))
            {
                startIndex = expr_ReWordSeparator.Match(resultItem).Index;
                startPositionFound = true;
            }
        }
    }
    if (startIndex == 0 || startPositionFound == true || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
    {
        if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
        {
            Regex expr_02 = new Regex(@"\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
            if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
            {
                if (expr_02.IsMatch(resultItem))
                {
                    startIndex = expr_02.Match(resultItem).Index;
                    startPositionFound = true;
                }
            }
            // For example, a 50-character item with columnLength 20 and a match at 10 leaves 40
            // characters, so the result is "..." + 14 characters + "...", which is 20. A match at
            // 0 gives 17 characters + "...".
            if ((resultItem.Length - startIndex) <= columnLength)
            {
                if (startIndex == 0)
                {
                    displayString = resultItem;
                }
                else
                {
                    displayString = "..." + resultItem.Substring((startIndex), resultItem.Length - startIndex);
                }
            }
            else
            {
                if (startIndex == 0)
                {
                    displayString = resultItem.Substring(startIndex, columnLength - 3) + "...";
                }
                else
                { 
                    displayString = "..." + resultItem.Substring((startIndex), columnLength - 6) + "...";
                }
            }
        }
        else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
        {
            // With columnLength 20 the half is 10. A match at 30 in a 60-character item shows
            // "..." + characters 20 to 39 + "...".
            int middleOfStringLength = (columnLength / 2);
            if (resultItem.Length <= columnLength)
            {
                displayString = resultItem;
            }
                //partial text is at the end of string
            else if ((startIndex + prefixText.Length) == columnLength)
            {
                displayString = resultItem.Substring(0, columnLength) + "...";
            }
            else if ((resultItem.Length - startIndex) < (columnLength - middleOfStringLength))
            {
                displayString = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
            }
            else if (startIndex <= middleOfStringLength)
            {
                 displayString = resultItem.Substring(0, columnLength) + "...";
            }
            else
            {
                 displayString = "..." + resultItem.Substring(startIndex - middleOfStringLength, columnLength) + "...";
            }
        }
        else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
        {
            // The cut point moves to the first whitespace after the match start, or to the end of
            // the item if there is none.
            Regex expr_03 = new Regex(@"\s", RegexOptions.IgnoreCase);
            if (expr_03.IsMatch(resultItem, startIndex + 1))
            {
                startIndex = expr_03.Match(resultItem, startIndex + 1).Index;
            }
            else
            {
                startIndex = resultItem.Length;
            }
            if (startIndex > resultItem.Length)
            {
                startIndex = resultItem.Length;
            }
            if (startIndex <= columnLength)
            {
                if (startIndex == resultItem.Length)
                {
                    displayString = resultItem.Substring(0, (startIndex));
                }
                else
                {
                    displayString = resultItem.Substring(0, (startIndex)) + "...";
                }
            }
            else
            {
                // For example, a 40-character item with a space at 30 and columnLength 20 gives
                // "..." + characters 16 to 29 + "...", ending just before the space.
                if (startIndex == resultItem.Length)
                {
                    displayString = "..." + resultItem.Substring((startIndex - (columnLength - 3)), columnLength - 3);
                }
                else
                {
                    displayString = "..." + resultItem.Substring((startIndex - (columnLength - 6)), columnLength - 6) + "...";
                }
            }
        }
        // Keeps only the line holding the match. Text is cut at the first line break after it and
        // dropped up to the last break before it, keeping any "..." markers.
        int tempIndex = displayString.IndexOf(prefixText,StringComparison.InvariantCultureIgnoreCase);
        if (tempIndex < 0) tempIndex = 0;
        Regex lookForNewLine = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase);
        int newLineIndex = -1;
        if (lookForNewLine.IsMatch(displayString, tempIndex))
        {
            newLineIndex = lookForNewLine.Match(displayString, tempIndex).Index;
        }
        if (newLineIndex > -1)
        {
            if (displayString.EndsWith("..."))
            {
                displayString = displayString.Substring(0, newLineIndex) + "...";
            }
            else
            {
                displayString = displayString.Substring(0, newLineIndex);
            }
        }
        Regex lookForRightToLeftNewLine = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
        int rightToLeftNewLineIndex = -1;
        if (lookForRightToLeftNewLine.IsMatch(displayString, tempIndex))
        {
            rightToLeftNewLineIndex = lookForRightToLeftNewLine.Match(displayString, tempIndex).Index;
        }
        if (rightToLeftNewLineIndex > -1)
        {
            if (displayString.StartsWith("..."))
            {
                displayString = "..." + displayString.Substring(rightToLeftNewLineIndex + lookForRightToLeftNewLine.Match(displayString, tempIndex).Length);
            }
            else
            {
                displayString = displayString.Substring(rightToLeftNewLineIndex + lookForRightToLeftNewLine.Match(displayString, tempIndex).Length);
            }
        }
        // A suggestion already in the list is not added again.
        if ((displayString != null ) && (!resultList.Contains(displayString)))
        {
            resultList.Add(displayString);
            stringFound = true;
        }
    }
    return stringFound;
}

public virtual void Validate()
{
    // override this method to perform custom validation. Throw an exception if the data is not valid.
}

public virtual void Delete()
{
  // A new record has no stored id, so nothing is deleted.
  if (this.IsNewRecord == true)
  {
    return;
  }

  // This will delete the current record from the database
  KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
  BaseStatusTable.DeleteRecord(pk);
}
#endregion 
  
#region "Event Handlers" 
 


//' 
//' This event is raised after the control is loaded (after its children are loaded) 
//' 

private void Control_PreRender(object sender, System.EventArgs e)
{
    try
    {
        
        BaseClasses.Utils.DbUtils.StartTransaction();
      
      // Data is reloaded and rebound only after a refresh, a save or a reset, and never when the
      // page shows an error, so the entered values stay visible.
      if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || 
                this.DataChanged || 
                this.ResetData))
      {
        this.LoadData();
        this.DataBind();
      }
    }
    catch (Exception ex)
    {
      // Any error while loading or binding is shown as a script alert rather than raised.
      // EndTransaction in finally runs in every case.
      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
}
#endregion 
  
#region "SaveState and LoadState"

    
protected override void LoadViewState(object savedState)
{
    base.LoadViewState(savedState);
    
    string isNewRecord = (string)ViewState["IsNewRecord"];
    // Only non-empty stored values replace the defaults. SaveViewState writes IsNewRecord as
    // "True" or "False" for Boolean.Parse.
    if (isNewRecord != null && isNewRecord.Length > 0)
    {
        this.IsNewRecord = Boolean.Parse(isNewRecord);
    }
    
    string checkSum = (string)(this.ViewState["CheckSum"]);
    if (checkSum != null  && checkSum.Length > 0)
    {
        this.CheckSum = checkSum;
    }
}


protected override object SaveViewState()
{
    // These are written before base.SaveViewState so that they are part of the state it returns.
    ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
        ViewState["CheckSum"] = this.CheckSum;
    return base.SaveViewState();
}



#endregion
  

    #region "Properties"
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


    public string RecordUniqueId
    {
        get
        {
            return (string)this.ViewState["BaseStatusRecordControl_Rec"];
        }
        set
        {
            this.ViewState["BaseStatusRecordControl_Rec"] = value;
        }
    }


    public StatusRecord DataSource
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
        get {
            return this._checkSum;
        }
        set {
            this._checkSum = value;
        }
    }

    public virtual int TotalPages
    {
        get { return this._TotalPages; }
        set { this._TotalPages = value; }
    }

    public virtual int PageIndex
    {
        get { return this._PageIndex; }
        set { this._PageIndex = value; }
    }

    public virtual bool DisplayLastPage
    {
        get { return this._DisplayLastPage; }
        set { this._DisplayLastPage = value; }
    }
    
    #endregion 

  #region "Shortcut Properties"

  
  /// <summary>
  /// The control is looked up by its ID on every read rather than kept in a field.
  /// </summary>
  public System.Web.UI.WebControls.TextBox Status
  {
    get
    {
      return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(
         this, "Status");
    }
  }
  

  
  public System.Web.UI.WebControls.Literal StatusLabel
  {
    get
    {
      return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(
         this, "StatusLabel");
    }
  }
  

  
  public System.Web.UI.WebControls.Literal StatusTitle
  {
    get
    {
      return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(
         this, "StatusTitle");
    }
  }
  
  #endregion
  
    #region "Helper Methods"

    #region Update Methods
    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
    {
        StatusRecord rec = null;
        try
        {
            rec = GetRecord();
        }
        catch (Exception)
        {
        }
        
        // Errors from GetRecord are swallowed. Only a URL containing "{" placeholders needs a
        // record, and it fails without one.
        if (rec == null && url.IndexOf("{") >= 0)
        {
            throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "velnelio"));
        }
        return ModifyRedirectUrl(url, arg, rec, bEncrypt);
    }
    
    public StatusRecord GetRecord()
    {
        
        if (this.DataSource != null)
        {
            return this.DataSource;
        }

        // Without a loaded record this falls back to the ViewState id. With neither, it throws.
        if (this.RecordUniqueId != null)
        {
            return BaseStatusTable.GetRecord(this.RecordUniqueId, true);
        }
        throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "velnelio"));
                
    }

    /// <summary>
    /// Hides Control.Page with a cast, so the host page must be a BaseApplicationPage.
    /// </summary>
    public BaseApplicationPage Page
    {
        get
        {
            return ((BaseApplicationPage)base.Page);
        }
    }
    #endregion
    

  #endregion

}

#region "Section 2: Place your customizations here."

    

/// <summary>
/// Customization class. Overrides placed here change this record control without editing the base
/// class.
/// </summary>
public class StatusRecordControl : BaseStatusRecordControl
{
        // The BaseStatusRecordControl implements the LoadData, DataBind and other
        // methods to load and display the data in a record control.

        // This is the ideal place to add your code customizations. For example, you can override the LoadData, 
        // CreateWhereClause, DataBind, SaveData, GetUIData, and Validate methods.

    

}



#endregion
  

}
