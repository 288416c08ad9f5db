/*
 * The control shows one Status record read-only. It loads the record by a stored unique id, or
 * else through a where clause built from the "Status" query-string parameter, then binds the
 * Status and StatusID values into literal child controls. IsNewRecord and CheckSum round-trip
 * through view state; SaveData uses CheckSum to detect edits made by another user since the last
 * load. At PreRender, the control reloads and rebinds when the page is refreshed or data has
 * changed. The edit image button redirects to an edit page with the record key substituted, and
 * FormatSuggestions builds shortened type-ahead display strings.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text.RegularExpressions;
using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Data;
using BaseClasses.Web.UI.WebControls;
using testing.Business;
using BaseClasses.Resources;

namespace testing.UI.Controls.ShowStatusPage
{
  // Base class for the StatusRecordControl control on the ShowStatusPage page.
  // Do not modify this class. Instead override any method in StatusRecordControl.
  public class BaseStatusRecordControl : BaseApplicationRecordControl
  {
        public BaseStatusRecordControl()
        {
            // Control_Init is virtual and attaches the edit button's Click handler, so an override
            // that skips the base call loses that wiring.
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            // Control_PreRender is private, so the reload-and-rebind step at PreRender cannot be
            // overridden in the derived class.
            this.PreRender += new EventHandler(Control_PreRender);
        }
        

      // To customize, override this method in StatusRecordControl.
      protected virtual void Control_Init(object sender, System.EventArgs e)
      {
        // Register the event handlers.
          this.StatusDialogEditButton.Click += new ImageClickEventHandler(this.StatusDialogEditButton_Click);
      }

      // To customize, override this method in StatusRecordControl.
      protected virtual void Control_Load(object sender, EventArgs e)
      {
      }

    

    #region Properties

    /// <summary>
    /// Defaults to true. DataBind clears it once the bound record IsCreated, view state carries it
    /// across postbacks, and Delete does nothing while it is true.
    /// </summary>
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
    private bool _IsNewRecord = true;

    
    /// <summary>
    /// SaveData sets this to true, and Control_PreRender then reloads and rebinds the record.
    /// </summary>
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

    /// <summary>
    /// SaveData sets this alongside DataChanged; either one makes Control_PreRender reload.
    /// </summary>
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

    
    // To customize, override this method in StatusRecordControl.
    public virtual void LoadData()
    {
      // The id is checked first because DataBind stores it in view state after binding a created
      // record, so later postbacks load by key instead of by query string.
      if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
      {
        this.DataSource = StatusTable.GetRecord(this.RecordUniqueId, true);
        return;
      }

      // Since this is a dependent table, there must be a where clause passed through Post Back URL
      WhereClause wc = CreateWhereClause();
      // A null clause or one with RunQuery false yields an empty StatusRecord, which DataBind
      // shows with column defaults while IsNewRecord stays true.
      if (wc == null || !wc.RunQuery)
      {
        this.DataSource = new StatusRecord();
        return;
      }

      // Retrieve the record and throw an exception if for some reason it is not found.
      // We should not get 0 records or > 1 record.
      StatusRecord[] recList = StatusTable.GetRecords(wc, null, 0, 2);
		// At most two rows are fetched. Zero rows throws, and with two the first is used.
		if (recList.Length == 0)
		{
			throw new Exception(Page.GetResourceValue("Err:NoRecRetrieved", "testing"));
		}

      // The record is fetched again by its key, so both load paths end with a record obtained
      // through GetRecord.
      this.DataSource = StatusTable.GetRecord(recList[0].GetID().ToXmlString(), true);
    }

    /// <summary>
    /// The record DataBind reads. It is null until LoadData runs or a caller assigns it, and
    /// GetRecord prefers it over a fetch.
    /// </summary>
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
    private StatusRecord _DataSource = null;

    

    // To customize, override this method in StatusRecordControl.
    public override void DataBind()
    {
      // When DataSource is null, the method returns right after the base bind and leaves the
      // literal texts as they were.
      base.DataBind();

      // Make sure that the DataSource is initialized.
      if (this.DataSource == null)
      {
        return;
      }

      // Check to see if the CheckSum is set. If not, this is probably the first time the page is being rendered, so set the CheckSum.
      if (this.DataSource.GetCheckSumValue() != null)
      {
        // CheckSum is only filled when empty, so a value restored from view state on postback
        // survives a rebind. SaveData blanks it so the next bind takes the saved record's
        // checksum.
        if (this.CheckSum == null || this.CheckSum.Trim().Length == 0)
        {
          this.CheckSum = this.DataSource.GetCheckSumValue().Value;
        }
      }

      // For the Literal control, set Text.
      if (this.DataSource.StatusSpecified)
      {
        // The length test runs on the HTML-encoded text. A 150-character value becomes its first
        // 100 encoded characters plus "...", and a value of exactly 100 also gets "..." appended.
        string formattedValue = this.DataSource.Format(StatusTable.Status);
          formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
          if (formattedValue != null)
          {
              int maxLength = formattedValue.Length;
              if (maxLength > 100)
              {
                  maxLength = 100;
              }
              if (maxLength == 100)
              {
                  formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, maxLength));
                  formattedValue += "...";
              }
          }
        this.Status.Text = formattedValue;
      }
      else
      {
          // When the record has no Status value, the column's default value is formatted instead.
          this.Status.Text = StatusTable.Status.Format(StatusTable.Status.DefaultValue);
      }

      if (this.Status.Text == null || this.Status.Text.Trim().Length == 0)
      {
        // A non-breaking space entity keeps the literal from rendering as empty markup.
        this.Status.Text = "&nbsp;";
      }

      // For the Literal control, set Text.
      if (this.DataSource.StatusIDSpecified)
      {
        // Same encode-and-truncate rule as Status, applied to the StatusID column.
        string formattedValue = this.DataSource.Format(StatusTable.StatusID);
          formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
          if (formattedValue != null)
          {
              int maxLength = formattedValue.Length;
              if (maxLength > 100)
              {
                  maxLength = 100;
              }
              if (maxLength == 100)
              {
                  formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, maxLength));
                  formattedValue += "...";
              }
          }
        this.StatusID.Text = formattedValue;
      }
      else
      {
          this.StatusID.Text = StatusTable.StatusID.Format(StatusTable.StatusID.DefaultValue);
      }

      if (this.StatusID.Text == null || this.StatusID.Text.Trim().Length == 0)
      {
        this.StatusID.Text = "&nbsp;";
      }

      // This flag is reset on every bind and then cleared, with RecordUniqueId set from the
      // record's XML key, only for a record that already exists.
      this.IsNewRecord = true;

      if (this.DataSource.IsCreated)
      {
        this.IsNewRecord = false;
        string s = this.DataSource.GetID().ToXmlString();
        this.RecordUniqueId = s;
      }
    }
    #endregion

    #region Save, Validate, Delete, and GetUIData methods

    // To customize, override this method in StatusRecordControl.
    public virtual void SaveData()
    {
      // This re-loads the data from the database so that the data can be checked
      // to see if it has been modified by another user since the last time the data was loaded.
      this.LoadData();

      // LoadData has just re-read the record. A stored checksum that differs from the fresh one
      // throws before any UI values are gathered, and the check is skipped if either side is null.
      if (this.DataSource.GetCheckSumValue() != null && this.CheckSum != null && this.CheckSum != this.DataSource.GetCheckSumValue().Value)
      {
          throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "testing"));
      }

      // Validate runs before GetUIData, and Save only runs if a value actually changed. Both hooks
      // are empty here and meant for overrides.
      this.Validate();
      this.GetUIData();

      // If any of the values are different, then commit.
      if (this.DataSource.IsAnyValueChanged)
      {
        this.DataSource.Save();
      }

      // These flags make PreRender reload and rebind, and the blank CheckSum lets that bind store
      // the new checksum.
      this.DataChanged = true;
      this.ResetData = true;
        
      // The check sum gets reset after the save so that a new check sum is calculated.
      this.CheckSum = "";
    }

    // To customize, override this method in StatusRecordControl.
    public virtual void GetUIData()
    {
    }

    public virtual WhereClause CreateWhereClause()
    {
      // InnerFilter on the shared StatusTable.Instance is cleared before the clause is built.
      StatusTable.Instance.InnerFilter = null;
      WhereClause wc = new WhereClause();

      // Get the identifier of the selected item in Post Back URL.
      string recId = Page.Request.QueryString["Status"];

      // A missing or empty "Status" parameter throws, with {URL} in the resource text replaced by
      // "Status".
      if (recId == null || recId.Length == 0)
      {
        // Throw an exception if the key in the post back URL is not present.
        throw new Exception(Page.GetResourceValue("Err:UrlParamMissing", "testing").Replace("{URL}", "Status"));
      }

      // Save the id of the selected record to session
      HttpContext.Current.Session["SelectedID"] = recId;
                
      // Parse the key of the selected record from Post Back URL.
      if (KeyValue.IsXmlKey(recId))
      {
        // An XML key has its StatusID column value extracted; any other string is compared to
        // StatusID as it stands.
        KeyValue pkValue = KeyValue.XmlToKey(recId);
        // Dependent Load: Create the foreign key of the selected master record.       
        wc.iAND(StatusTable.StatusID, BaseFilter.ComparisonOperator.EqualsTo, pkValue.GetColumnValue(StatusTable.StatusID).ToString());
      }
      else
      {
        wc.iAND(StatusTable.StatusID, BaseFilter.ComparisonOperator.EqualsTo, recId);
      }
      return (wc);
    }

    /// <summary>
    /// This overload clears InnerFilter and returns an empty WhereClause, whatever its arguments
    /// are.
    /// </summary>
    public virtual WhereClause CreateWhereClause(String searchText, String fromSearchControl, String AutoTypeAheadSearch, String AutoTypeAheadWordSeparators)
    {
      StatusTable.Instance.InnerFilter = null;
      WhereClause wc = new WhereClause();
      string AppRelativeVirtualPath = (string) HttpContext.Current.Session["AppRelatvieVirtualPath"];
      return (wc);
    }

    /// <summary>
    /// Returns true only when a new display string is added to resultList; an item already in the
    /// list adds nothing. index starts as the case-insensitive position of prefixText in
    /// resultItem, or -1.
    /// </summary>
    public virtual Boolean FormatSuggestions(String prefixText, String resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList) 
    {
      int index = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
      string outString = null;
      bool wordsStartingWithSearchString = false;
      bool addItemToAutoTypeAheadResult = false;
      System.Text.RegularExpressions.Regex reg;
      System.Text.RegularExpressions.Match match;

      // AutoTypeAheadWordSeparators is joined into the pattern as raw regex text, so it must be
      // valid regex. The match index lands on the separator before the prefix.
      if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && index != 0)
      {
        reg = new System.Text.RegularExpressions.Regex(AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        if (reg.IsMatch(resultItem))
        {
          match = reg.Match(resultItem);
          index = match.Index;
          wordsStartingWithSearchString = true;
        }
        // The index >= 0 test guards the character access when the prefix was not found. A \S*
        // prefix then moves the match back to the start of the non-space run before the separator.
        if (index >= 0 && resultItem[index].ToString() != " ")
        {
          reg = new System.Text.RegularExpressions.Regex(@"\S*" + AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
          if (reg.IsMatch(resultItem))
          {
            match = reg.Match(resultItem);
            index = match.Index;
            wordsStartingWithSearchString = true;
          }
        }
      }
		
      // Items that fail all three tests are skipped, outString stays null, and the method returns
      // false.
      if (index == 0 || wordsStartingWithSearchString || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
      {
        if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
        {
          reg = new System.Text.RegularExpressions.Regex(@"\S*" + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);

          if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && reg.IsMatch(resultItem))
          {
            match = reg.Match(resultItem);
            index = match.Index;
            wordsStartingWithSearchString = true;
          }

          // With columnLength 20 and a 30-character item, a match at index 0 gives 17 characters
          // plus "..." (20 in all). A match at 5 leaves 25 characters, so the result is "..." plus
          // 14 characters plus "...".
          if ((resultItem.Length - index) <= columnLength)
          {
            if (index == 0)
            {
              outString = resultItem;
            }
            else
            {
              outString = "..." + resultItem.Substring(index, resultItem.Length-index);
            }
          }
          else
          {
            if (index == 0)
            {
              outString = resultItem.Substring(index, columnLength - 3) + "...";
            }
            else
            {
              outString = "..." + resultItem.Substring(index, columnLength - 6) + "...";
            }
          }
        }
        else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
        {
          // With columnLength 20 (colLenby2 10), a 50-character item, a 3-character prefix and
          // index 30, the first three tests fail. The result is "..." plus Substring(20, 20) plus
          // "...", a window starting 10 characters before the match.
          int colLenby2 = columnLength/2;
          if (resultItem.Length <= columnLength)
          {
            outString = resultItem;
          }
          else if ((index + prefixText.Length) == columnLength)
          {
            outString = resultItem.Substring(0, columnLength) + "...";
          }
          else if (resultItem.Length - index < (columnLength - colLenby2))
          {
            outString = "..." + resultItem.Substring(resultItem.Length-columnLength, columnLength);
          }
          else if (index <= colLenby2)
          {
            outString = resultItem.Substring(0, columnLength)+ "...";
          }
          else
          {
            outString = "..." + resultItem.Substring(index-colLenby2, columnLength) + "...";
          }
        }
        else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
        {
          // Index moves to the first whitespace after the match start, which is the end of the
          // matched word, or to the item's length. With length 40, columnLength 20 and whitespace
          // at 30, the result is "..." plus Substring(16, 14) plus "...".
          reg = new System.Text.RegularExpressions.Regex(@"\s", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
          if (reg.IsMatch(resultItem, index+1))
          {
            index = reg.Match(resultItem, index+1).Index;
          }
          else
          {
            index = resultItem.Length;
          }

          if (index > resultItem.Length)
          {
            index = resultItem.Length;
          }

          if (index <= columnLength)
          {
            if (index == resultItem.Length)
            {
              outString = resultItem.Substring(0, index);
            }
            else
            {
              outString = resultItem.Substring(0, index) + "...";
            }
          }
          else
          {
            if (index == resultItem.Length)
            {
              outString = "..." + resultItem.Substring(index-(columnLength-3), columnLength-3);
            }
            else
            {
              outString = "..." + resultItem.Substring(index-(columnLength-6), columnLength-6) + "...";
            }
          }
        }

        int found;
        // The shortened string is cut at the first line break after the match, keeping a trailing
        // "..." if one was there. found falls back to 0 when the prefix was cut away.
        found = outString.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
        if (found < 0) found = 0;
        reg = new System.Text.RegularExpressions.Regex(@"(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        int fndNewLineString = -1;
        if (reg.IsMatch(outString, found))
        {
          match = reg.Match(outString, found);
          fndNewLineString = match.Index;
        }
        if (fndNewLineString > -1)
        {
          if (outString.EndsWith("..."))
          {
            outString = outString.Substring(0, fndNewLineString) + "...";
          }
          else outString = outString.Substring(0, fndNewLineString);
        }

        // The right-to-left search finds the last line break before the match, and the text up to
        // and including it is dropped, two characters for \r\n. A leading "..." is kept.
        reg = new System.Text.RegularExpressions.Regex(@"(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.RightToLeft);
        fndNewLineString = -1;
        if (reg.IsMatch(outString, found))
        {
          match = reg.Match(outString, found);
          fndNewLineString = match.Index;
        }
        if (fndNewLineString > -1)
        {
          if (outString.StartsWith("..."))
          {
            outString = "..." + outString.Substring(fndNewLineString + reg.Match(outString, found).Length);
          }
          else outString = outString.Substring(fndNewLineString + reg.Match(outString, found).Length);
        }

        // The Contains check stops the same display string from being added twice.
        if (outString != null && !resultList.Contains(outString))
        {
          resultList.Add(outString);
          addItemToAutoTypeAheadResult = true;
        }
      }
      return (addItemToAutoTypeAheadResult);
    }

    // To customize, override this method in StatusRecordControl.
    public virtual void Validate()
    {
    }

    /// <summary>
    /// An unsaved record is never deleted. Otherwise the key is parsed back from the XML string
    /// stored in RecordUniqueId.
    /// </summary>
    public virtual void Delete()
    {
      if (this.IsNewRecord)
      {
        return;
      }

      KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
      StatusTable.DeleteRecord(pk);

    }

    private void Control_PreRender(object sender, System.EventArgs e)
    {
        try
        {
            // The reload runs inside a transaction that EndTransaction always closes. It is
            // skipped when an earlier handler set ErrorOnPage, and any failure is shown as a
            // script alert instead of propagating.
            DbUtils.StartTransaction();

            if (!this.Page.ErrorOnPage)
            {
                if (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)
                {
                    // Re-load the data and update the web controls if necessary.
                    this.LoadData();
                    this.DataBind();
                }
            }
        }
        catch (Exception ex)
        {
            BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
            DbUtils.EndTransaction();
        }
    }

  #endregion

  #region State Management

    /// <summary>
    /// Only non-empty stored strings are applied, so missing entries leave IsNewRecord true and
    /// CheckSum null.
    /// </summary>
    protected override void LoadViewState(object savedState)
    {
        base.LoadViewState(savedState);
        string isNewRecord = (string) ViewState["IsNewRecord"];
        if (isNewRecord != null && isNewRecord.Length > 0)
        {
            this.IsNewRecord = Boolean.Parse(isNewRecord);
        }
        string point = (string) ViewState["CheckSum"];
        if (point != null && point.Length > 0)
        {
            this.CheckSum = point;
        }
    }

    /// <summary>
    /// Both values are written into ViewState before base.SaveViewState runs; writing them after
    /// would leave them out of the saved state.
    /// </summary>
    protected override object SaveViewState()
    {
      // Write code for saving the primitive properties of the custom control.
      this.ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
      this.ViewState["CheckSum"] = this.CheckSum;
      return (base.SaveViewState());
    }
    #endregion

    #region Event Handlers

      public virtual void StatusDialogEditButton_Click(object sender, ImageClickEventArgs args)
      {
          
          // {PK} is replaced with the current record's key by the ModifyRedirectUrl calls below.
          string url = @"../Status/EditStatusPage.aspx?Status={PK}";

          bool shouldRedirect = true;

          string __nextUrl = null;
            string targetUrl = __nextUrl;
          
          
          
          try
          {
              DbUtils.StartTransaction();

              // The control rewrites the URL first, then the page. A failure in either rolls back,
              // cancels the redirect and sets ErrorOnPage, which also stops the PreRender reload.
              url = this.ModifyRedirectUrl(url, "", false);
          
              url = this.Page.ModifyRedirectUrl(url, "", false);

              this.Page.CommitTransaction(sender);
          }
          catch (Exception ex)
          {
              this.Page.RollBackTransaction(sender);
              shouldRedirect = false;

              this.Page.ErrorOnPage = true;
                
              BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
          finally
          {
              DbUtils.EndTransaction();
          }
          
          if (shouldRedirect)
          {
              this.Page.ShouldSaveControlsToSession = true;
              
              // Response.Redirect with its default arguments ends the current response, so the
              // redirect is issued after the transaction has been closed.
              this.Page.Response.Redirect(url);
          }
          else if (targetUrl != null && shouldRedirect == false)
          {
              this.Page.ShouldSaveControlsToSession = true;
              this.Page.CloseWindow(true);
          }
          }
    #endregion

  #region Helper Properties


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
    /// <summary>
    /// Paging defaults are one page, index 0 and the last page not forced.
    /// </summary>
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
    private bool _DisplayLastPage = false;
    
    /// <summary>
    /// Each get repeats a recursive search of the child tree for the ID, so callers using it often
    /// may keep it in a local.
    /// </summary>
    public System.Web.UI.WebControls.Literal Status
    {
      get
      {
          return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "Status");
      }
    }

        /// <summary>
        /// The Click handler attached in Control_Init is found through this recursive lookup, so
        /// the button must have this ID in the markup.
        /// </summary>
        public System.Web.UI.WebControls.ImageButton StatusDialogEditButton
        {
            get
            {
                return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "StatusDialogEditButton");
            }
        }
        

    public System.Web.UI.WebControls.Literal StatusID
    {
      get
      {
          return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "StatusID");
      }
    }

    public System.Web.UI.WebControls.Literal StatusIDLabel
    {
      get
      {
          return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "StatusIDLabel");
      }
    }

    public System.Web.UI.WebControls.Literal StatusLabel
    {
      get
      {
          return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "StatusLabel");
      }
    }


    public System.Web.UI.WebControls.Literal StatusTitle
    {
      get
      {
          return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "StatusTitle");
      }
    }
  #endregion

    #region GetFieldValues methods
    

    // To customize, override this method in StatusRecordControl.
    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
    {
      // Replace the PK field ids if found.
      StatusRecord rec = null;
      // Any exception from GetRecord is swallowed, leaving rec null.
      try
      {
        rec = this.GetRecord();
      }
      catch (Exception)
      {
      }

      // A null record is only an error when the URL still has "{" placeholders to fill; otherwise
      // the URL goes to the four-argument overload with a null record.
      if (rec == null && url.IndexOf("{") >= 0)
      {
        // Localization.
        throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "testing"));
      }
      
      return this.ModifyRedirectUrl(url, arg, rec, bEncrypt);
    }

    /// <summary>
    /// The lookup order is the bound DataSource, then a fetch by RecordUniqueId, and if neither is
    /// available an exception.
    /// </summary>
    public StatusRecord GetRecord()
    {
      if (this.DataSource != null)
      {
        return this.DataSource;
      }
      
      if (this.RecordUniqueId != null)
      {
        return StatusTable.GetRecord(this.RecordUniqueId, true);
      }
      
      // Localization.
      throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "testing"));
    }
      
    #endregion

  #region Properties

    public BaseApplicationPage Page
    {
      get
      {
        // The cast throws InvalidCastException if the hosting page does not derive from
        // BaseApplicationPage.
        return ((BaseApplicationPage)base.Page);
      }
    }
    
    public string RecordUniqueId
    {
      get
      {
        // Kept in ViewState under a control-specific key, so unlike DataSource it survives
        // postbacks and lets LoadData fetch by key.
        return (string)this.ViewState["BaseStatusRecordControl_Rec"];
      }
      set
      {
        this.ViewState["BaseStatusRecordControl_Rec"] = value;
      }
    }
    /// <summary>
    /// Carried across postbacks by SaveViewState and LoadViewState and compared in SaveData.
    /// </summary>
    private string _checkSum = null;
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
    
  #endregion

  }
}
