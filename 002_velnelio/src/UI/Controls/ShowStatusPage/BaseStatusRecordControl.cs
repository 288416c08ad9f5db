/*
 * Shows one status record read-only and offers an image button that sends the user to that
 * record's edit page. LoadData picks the record by the key kept in view state, or else by the
 * Status query parameter through CreateWhereClause. DataBind then writes the formatted, shortened
 * status text into the Status literal and stores the record's key and checksum. Control_PreRender
 * reloads and rebinds inside a database transaction only after a refresh, a save or a reset, while
 * SaveData checks the stored checksum before writing and IsNewRecord and CheckSum travel through
 * view state. FormatSuggestions is a separate helper that trims a matched item for type-ahead
 * lists.
 */
#region Using directives

using System;
using BaseClasses.Data;
using BaseClasses.Utils;
using velnelio.Business;
using velnelio.UI;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;
using System.Text.RegularExpressions;
using BaseClasses;

#endregion

namespace velnelio.UI.Controls.ShowStatusPage
{

#region "BaseStatusRecordControl Class"

  /// <summary>
  /// Provides a base class for StatusRecordControl class.
  /// </summary>
  public class BaseStatusRecordControl : BaseApplicationRecordControl
  {
        #region "Field Declarations"

    /// <summary>
    /// SaveData sets both flags, and Control_PreRender reads them to decide whether to reload and
    /// rebind the record.
    /// </summary>
    private bool _DataChanged = false;
    private bool _ResetData = false;

    /// <summary>
    /// Record being shown; it is null until LoadData runs and is not kept in view state, so every
    /// request that binds or saves must load it again.
    /// </summary>
    private StatusRecord _DataSource = null;
    /// <summary>
    /// Checksum of the record as first bound; DataBind fills it only while it is empty, so across
    /// postbacks it keeps the value the user saw, and SaveData compares it with the current
    /// database value.
    /// </summary>
    private string _checkSum = null;

      /// <summary>
      /// Paging values held only for the TotalPages, PageIndex and DisplayLastPage properties.
      /// </summary>
      private int _TotalPages;
      private int _PageIndex;
      private bool _DisplayLastPage = false;

    /// <summary>
    /// Starts true; DataBind sets it false once a created record is bound, and Delete does nothing
    /// while it is still true.
    /// </summary>
    private bool _IsNewRecord = true;

        #endregion

        #region "Constructors"

    /// <summary>
    /// The handlers run in page life-cycle order, and Control_Init attaches the edit button's click
    /// handler, so the button has to be in the control tree by Init.
    /// </summary>
    public BaseStatusRecordControl()
    {
      this.Init += new EventHandler(Control_Init);
      this.Load += new EventHandler(Control_Load);
      this.PreRender += new EventHandler(Control_PreRender);
    }

    protected virtual void Control_Init(System.Object sender, System.EventArgs e)
    {
      // The handler is attached at Init so that it is in place before ASP.NET raises postback
      // events for the button.
      this.StatusDialogEditButton.Click += new ImageClickEventHandler(StatusDialogEditButton_Click);
    }

    protected virtual void Control_Load(System.Object sender, System.EventArgs e)
    {

      // NOTE: To customize the behavior of this web control, 
      //       choose Править Код from the Проект menu).

    }

        #endregion

        #region "Methods"

    /// <summary>
    /// Choice order is the view-state key first, then the query-string filter, and otherwise a new
    /// unsaved record.
    /// </summary>
    public virtual void LoadData()
    {
      if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
      {
        // A key stored by an earlier DataBind wins, so postbacks reload the record bound before
        // without reading the URL again.
        this.DataSource = BaseStatusTable.GetRecord(this.RecordUniqueId, true);
        return;
      }

      // Load the record based on the Form's WhereClause

      WhereClause wc = this.CreateWhereClause();
      // A null filter, or one marked not to run, gives an unbound StatusRecord, which DataBind
      // then shows with the column's default value.
      if(wc == null || !wc.RunQuery)
      {
        // Initialize an empty record
        this.DataSource = new StatusRecord();
        return;
      }
        
      // Retrieve the record from the database
      StatusRecord[] recList = BaseStatusTable.GetRecords(wc, null, 0, 2);
      // With no matching row the exception ends the load; when LoadData runs from
      // Control_PreRender, the message appears as a script alert.
      if (recList.Length == 0)
      {
        // Signal that Loading is complete because there is nothing to load.
        throw new Exception(Page.GetResourceValue("Err:NoRecRetrieved", "velnelio"));
      }

      // The first match is fetched again by its own key, so DataSource comes from the same
      // GetRecord call the key path uses.
      this.DataSource = BaseStatusTable.GetRecord(recList[0].GetID().ToXmlString(), true);
    }

      /// <summary>
      /// Expects LoadData to have set DataSource; without it only the base binding runs and the
      /// fields and flags stay unchanged.
      /// </summary>
      public override void DataBind()
      {
        base.DataBind();
        
        // Make sure that the DataSource is initialized.
        if (this.DataSource == null)
        {
            return;
        }

      if (this.DataSource.GetCheckSumValue() != null)
      {
          // The checksum is taken only when none is held, so a value restored from view state
          // survives, and SaveData can notice changes made after the first display.
          if (this.CheckSum == null || this.CheckSum.Trim().Length == 0)
            this.CheckSum = this.DataSource.GetCheckSumValue().Value;
      }
      // For the Control

        if (this.DataSource.StatusSpecified)
        {
            // The text is encoded before it is measured, so entities count toward the limit.
            // Example: encoded text of 150 characters becomes its first 100 plus "...". Text of
            // exactly 100 also gets "..." though nothing is cut, and shorter text is shown whole.
            string formattedValue = this.DataSource.Format(BaseStatusTable.Status);
				formattedValue = HttpUtility.HtmlEncode(formattedValue);
				if (formattedValue != null)
            {
                int len = formattedValue.Length;
				if (len > 100)
				{
					len = 100;
				}
				if (len == 100)
                {
                    formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, len));
                    formattedValue += "...";
                }
            }
            this.Status.Text = formattedValue;
        }
        else
        {
          // With no value set, the column default is formatted and shown instead.
          this.Status.Text = BaseStatusTable.Status.Format(BaseStatusTable.Status.DefaultValue);
        }

        if(this.Status.Text == null || this.Status.Text.Trim().Length == 0)
        {
          // A non-breaking space stops the literal from rendering as nothing when the text is
          // blank.
          this.Status.Text = "&nbsp;";
        }

        // The flag and key are refreshed from the bound record; a record that exists stores its
        // key in view state, and LoadData uses that key on the next request.
        this.IsNewRecord = true;
        if (this.DataSource.IsCreated)
        {
          this.IsNewRecord = false;
          this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
        }
      }

    /// <summary>
    /// Reloads the current row, refuses the save if its checksum no longer matches the one held
    /// since display, then runs Validate and GetUIData and writes only when some value changed.
    /// </summary>
    public virtual void SaveData()
    {

      this.LoadData();

      if (this.DataSource.GetCheckSumValue() != null)
      {
        if (this.CheckSum != null && this.CheckSum != this.DataSource.GetCheckSumValue().Value)
        {
          throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "velnelio"));
        }
      }

      this.Validate();
      this.GetUIData();

      if (this.DataSource.IsAnyValueChanged)
      {

        this.DataSource.Save();
      }

      // These flags make Control_PreRender reload and rebind, and the emptied checksum lets
      // DataBind take the saved record's new value.
      this.DataChanged = true;
      this.ResetData = true;

      // Reset the CheckSum value for the next round trip
      this.CheckSum = "";

    }

    public virtual void GetUIData()
    {

          // NOTE: To customize the behavior of this web form, 
          //       choose Править Код from the Проект menu).
        }

      /// <summary>
      /// Builds a single equality condition on StatusID from the Status query parameter, and throws
      /// when the parameter is absent or empty.
      /// </summary>
      public virtual WhereClause CreateWhereClause()
      {

          StatusTable.Instance.InnerFilter = null;
          WhereClause wc = new WhereClause();

          // NOTE: To customize the behavior of this web form, 
          //       choose Править Код from the Проект menu).
          String strParamValue = Page.Request.QueryString["Status"];

          // The Status query parameter is required. It may be an XML key or a raw
          // StatusID value.
          if (strParamValue == null || strParamValue.Length == 0)
            throw new Exception(Page.GetResourceValue("Err:UrlParamMissing", "velnelio").Replace("{URL}", "Status"));
            // Both branches add the same StatusID condition and differ only in how the value is
            // obtained.
            if (KeyValue.IsXmlKey(strParamValue))
          {
              KeyValue pk = KeyValue.XmlToKey(strParamValue);
              wc.iAND(BaseStatusTable.StatusID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, pk.GetColumnValue(BaseStatusTable.StatusID).ToString());
          }
         else
          {
              wc.iAND(BaseStatusTable.StatusID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, strParamValue);
          }
          return wc;
      }

      public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
      {

          StatusTable.Instance.InnerFilter = null;
          WhereClause wc = new WhereClause();

          // NOTE: To customize the behavior of this web form, 
          //       choose Править Код from the Проект menu).

          string relativeVirtualPath = (string)HttpContext.Current.Session["AppRelatvieVirtualPath"];

          return wc;
      }

      /// <summary>
      /// Tests whether resultItem matches prefixText in the chosen search mode, cuts the item to
      /// about columnLength characters around the match, and keeps only the line that holds the
      /// match. The result goes into resultList unless an equal string is already there. Returns
      /// true only when the item was added; mode names are compared in lower case.
      /// </summary>
      public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
      {
          // Case-insensitive position of the first occurrence, or -1 when absent; a match at
          // position 0 is accepted in every mode.
          int indexOfFirstInstance = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
          string formattedResultItem = null;
          bool isWordsStartingWithprefixText = false;
          bool isItemAlreadyInArray = false;
            
          // In word-start mode, a match that is not at position 0 counts only when it follows one
          // of the separators. AutoTypeAheadWordSeparators is used as regular-expression text,
          // prefixText as a literal string.
          if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && indexOfFirstInstance != 0)
          {
              Regex wordsStartingWithFilter = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
              if (wordsStartingWithFilter.IsMatch(resultItem))
              {
                  indexOfFirstInstance = wordsStartingWithFilter.Match(resultItem).Index;
                  isWordsStartingWithprefixText = true;
              }
              // When the separator match starts on a non-space character, the \S* pattern moves
              // the start back to the beginning of that run. Example: separators "[-]", item
              // "abc-def", prefix "def": the first pattern finds "-def" at 3, and the second finds
              // "abc-def" at 0.
              if (indexOfFirstInstance >= 0 && resultItem[indexOfFirstInstance].ToString() != " ")
              {
                  Regex wordsStartingWithFilter2 = new Regex(@"\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                  if (wordsStartingWithFilter2.IsMatch(resultItem))
                  {
                      indexOfFirstInstance = wordsStartingWithFilter2.Match(resultItem).Index;
                      isWordsStartingWithprefixText = true;
                  }
              }
          }

          // In word mode with no separator match, or in any other mode when the match is not at 0,
          // the item is skipped and false is returned.
          if (indexOfFirstInstance == 0 || isWordsStartingWithprefixText || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
          {

              if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
              {
                      Regex beginnigAtFirstMatchFilter = new Regex(@"\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                  // In anywhere mode the start moves back to the beginning of the word that
                  // contains the match.
                  if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && beginnigAtFirstMatchFilter.IsMatch(resultItem))
                  {
                      indexOfFirstInstance = beginnigAtFirstMatchFilter.Match(resultItem).Index;
                      isWordsStartingWithprefixText = true;
                  }
                  // Example with columnLength 20: a match at 5 in a 40-character item leaves 35
                  // characters, so 14 of them are shown between two "..." markers. A match at 20
                  // in a 30-character item leaves 10, so that tail is shown after a single "...".
                  if ((resultItem.Length - indexOfFirstInstance) <= columnLength)
                  {
                      if (indexOfFirstInstance == 0)
                      {
                          formattedResultItem = resultItem;
                      }
                      else
                      {
                          formattedResultItem = "..." + resultItem.Substring(indexOfFirstInstance, resultItem.Length - indexOfFirstInstance);
                      }
                  }
                  else
                  {
                      if (indexOfFirstInstance == 0)
                      {
                          formattedResultItem = resultItem.Substring(indexOfFirstInstance, columnLength - 3) + "...";
                      }
                      else
                      {
                          formattedResultItem = "..." + resultItem.Substring(indexOfFirstInstance, columnLength - 6) + "...";
                      }
                  }
              }
              else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
              {
                  // Example with columnLength 20 (half 10) and a 50-character item: a match at 30
                  // shows characters 20 to 39 between "..." markers. A match at 45 leaves only 5
                  // characters, fewer than 10, so the last 20 characters are shown after "...".
                  int halfLenth = columnLength / 2;
                  if (resultItem.Length <= columnLength)
                  {
                      formattedResultItem = resultItem;
                  }
                  else if ((indexOfFirstInstance + prefixText.Length) == columnLength)
                  {
                      formattedResultItem = resultItem.Substring(0, columnLength) + "...";
                  }
                  else if ((resultItem.Length - indexOfFirstInstance) < (columnLength - halfLenth))
                  {
                      formattedResultItem = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
                  }
                  else if (indexOfFirstInstance <= halfLenth)
                  {
                      formattedResultItem = resultItem.Substring(0, columnLength) + "...";
                  }
                  else
                  {
                      formattedResultItem = "..." + resultItem.Substring(indexOfFirstInstance - halfLenth, columnLength) + "...";
                  }
              }
              else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
              {
                  // The cut point moves to the first whitespace after the match start, or to the
                  // end of the item, so the matched word is shown whole.
                  Regex endOfWordBoundary = new Regex(@"\s", RegexOptions.IgnoreCase);
                  if (endOfWordBoundary.IsMatch(resultItem, indexOfFirstInstance + 1))
                  {
                      indexOfFirstInstance = endOfWordBoundary.Match(resultItem, indexOfFirstInstance + 1).Index;
                  }
                  else
                  {
                      indexOfFirstInstance = resultItem.Length;
                  }
                  if (indexOfFirstInstance > resultItem.Length)
                  {
                      indexOfFirstInstance = resultItem.Length;
                  }
                  // Example with columnLength 20: if the word ends at 30 in a 50-character item,
                  // the result is "..." plus characters 16 to 29 plus "...", 20 characters in all.
                  if (indexOfFirstInstance <= columnLength)
                  {
                      if (indexOfFirstInstance == resultItem.Length)
                      {
                          formattedResultItem = resultItem.Substring(0, indexOfFirstInstance);
                      }
                      else
                      {
                          formattedResultItem = resultItem.Substring(0, indexOfFirstInstance) + "...";
                      }
                  }
                  else
                      if (indexOfFirstInstance == resultItem.Length)
                      {
                          formattedResultItem = "..." + resultItem.Substring(indexOfFirstInstance - (columnLength - 3), columnLength - 3);
                      }
                      else
                      {
                          formattedResultItem = "..." + resultItem.Substring(indexOfFirstInstance - (columnLength - 6), columnLength - 6) + "...";
                      }
              }

              // The prefix position in the shortened text anchors the line-break searches; if the
              // prefix was cut away, 0 is used.
              int indexOfprefixText = formattedResultItem.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
              if (indexOfprefixText < 0) indexOfprefixText = 0;
              Regex firstLineBreak = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase);
              int firstLineBreakIndex = -1;

              // Everything from the first line break after the prefix onward is dropped, and a
              // trailing "..." is put back if the text had one.
              if (firstLineBreak.IsMatch(formattedResultItem, indexOfprefixText))
              {
                  firstLineBreakIndex = firstLineBreak.Match(formattedResultItem, indexOfprefixText).Index;
              }
              if (firstLineBreakIndex > -1) 
              {
                  if (formattedResultItem.EndsWith("..."))
                  {
                      formattedResultItem = formattedResultItem.Substring(0, firstLineBreakIndex) + "...";
                  }
                  else
                  {
                      formattedResultItem = formattedResultItem.Substring(0, firstLineBreakIndex);
                  }
              }

              // A right-to-left search from the prefix finds the last line break before it, and
              // text up to and including that break is dropped, with a leading "..." kept.
              // Together with the step above, only the matched line remains.
              Regex lastLineBreak = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
              int lastLineBreakIndex = -1;

              if (lastLineBreak.IsMatch(formattedResultItem, indexOfprefixText))
              {
                  lastLineBreakIndex = lastLineBreak.Match(formattedResultItem, indexOfprefixText).Index;
              }
              if (lastLineBreakIndex > -1) 
              {
                  if (formattedResultItem.StartsWith("..."))
                  {
                      formattedResultItem = "..." + formattedResultItem.Substring(lastLineBreakIndex + lastLineBreak.Match(formattedResultItem, indexOfprefixText).Length, formattedResultItem.Length - (lastLineBreakIndex + lastLineBreak.Match(formattedResultItem, indexOfprefixText).Length));
                  }
                  else
                  {
                      formattedResultItem = formattedResultItem.Substring(lastLineBreakIndex + lastLineBreak.Match(formattedResultItem, indexOfprefixText).Length, formattedResultItem.Length - (lastLineBreakIndex + lastLineBreak.Match(formattedResultItem, indexOfprefixText).Length));
                  }
              }

              // Items that shorten to the same text are added once, and a repeat returns false.
              if (formattedResultItem != null && !resultList.Contains(formattedResultItem))
              {
                  resultList.Add(formattedResultItem);
                  isItemAlreadyInArray = true;
              }
          }

          return isItemAlreadyInArray;
      }

      public virtual void Validate()
      {
        // NOTE: To customize the behavior of this web form, 
        //       choose Править Код from the Проект menu).
      }

        /// <summary>
        /// Does nothing for a record that was never saved; otherwise it deletes by the view-state
        /// key, so an earlier DataBind must have set RecordUniqueId.
        /// </summary>
        public virtual void Delete()
    {
      if (this.IsNewRecord)
      {
        return;
      }

      KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
      
      BaseStatusTable.DeleteRecord(pk);
      
    }


    private void Control_PreRender(object sender, System.EventArgs e)
    {
      try
      {
        DbUtils.StartTransaction();

        // Nothing reloads when the page is flagged in error, so values left after a failed action
        // stay on screen. Any exception becomes a script alert, and the finally block ends the
        // transaction in every case.
        if(!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) 
        {
          this.LoadData();
          this.DataBind();
        }
      }
      catch(Exception ex)
      {
        BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally
      {
        DbUtils.EndTransaction();
      }
    }

    /// <summary>
    /// Empty stored strings are ignored, so a checksum emptied by SaveData comes back as null until
    /// DataBind takes a fresh one.
    /// </summary>
    protected override void LoadViewState(object savedState)
    {
      base.LoadViewState(savedState);

      string isNewRecord = (string)this.ViewState["IsNewRecord"];
      if(isNewRecord != null && isNewRecord.Length > 0) 
      {
        this.IsNewRecord = Boolean.Parse(isNewRecord);
      }
      String checkSum = (String)this.ViewState["CheckSum"];
      if (checkSum != null && checkSum.Length > 0)
      {
        this.CheckSum = checkSum;
      }

    }

    protected override object SaveViewState()
    {
      this.ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
      this.ViewState["CheckSum"] = this.CheckSum;

      return base.SaveViewState();

    }

      /// <summary>
      /// Fills the {PK} placeholder through this control's ModifyRedirectUrl and then the page's,
      /// inside a transaction, and redirects. On failure it rolls back, flags the page in error so
      /// PreRender skips reloading, and shows the message as an alert instead.
      /// </summary>
      public virtual void StatusDialogEditButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
      {

          // NOTE: To customize the behavior of this web form, 
          //       choose Править Код from the Проект menu).
          string url = "../Status/EditStatusPage.aspx?Status={PK}";

          bool shouldRedirect = true;
          string exceptionMessage = "";

          try
          {
              DbUtils.StartTransaction();

              url = ModifyRedirectUrl(url, "", false);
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
              // Cache the current primarykey in SessionStorage.  This is needed when we return back from the Modify Record Process
              this.Page.ShouldSaveControlsToSession = true;
              this.Page.Response.Redirect(url);
          }
          else if (exceptionMessage != null && exceptionMessage != "" && !shouldRedirect)
          {
              this.Page.ShouldSaveControlsToSession = true;
              this.Page.CloseWindow(true);
          }
      }

        #endregion

        #region "Properties"


    // To customize, override this value in StatusRecordControl.cs.
    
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
    


    // To customize, override this value in StatusRecordControl.cs.
    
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

    /// <summary>
    /// XML form of the bound record's key, kept in view state so LoadData and Delete can find the
    /// record on postback.
    /// </summary>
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
      
      public System.Web.UI.WebControls.Literal Status
        {
            get
            {
                // Each access searches the control tree by ID; nothing is cached between calls.
                return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Status")));
            }
        }
        
        public System.Web.UI.WebControls.Literal StatusLabel
        {
            get
            {
                return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "StatusLabel")));
            }
        }
        
        public System.Web.UI.WebControls.ImageButton StatusDialogEditButton
        {
            get
            {
                return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "StatusDialogEditButton")));
            }
        }
        
        public System.Web.UI.WebControls.Literal StatusTitle
        {
            get
            {
                return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "StatusTitle")));
            }
        }
      

      /// <summary>
      /// Failures to get the record are ignored here; an exception follows only when none was found
      /// and the URL holds a "{" placeholder to fill.
      /// </summary>
      public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
      {
        // Modify the redirect url to include the PK of the record being redirected to.
        StatusRecord rec = null;
        try
        {
          rec = this.GetRecord();
        }
        catch(Exception){}

        if(rec == null && url.IndexOf("{") >= 0)
        {
          // Localization.
          throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "velnelio"));
        }
        
        return ModifyRedirectUrl(url, arg, rec, bEncrypt);
      }

      /// <summary>
      /// Prefers the loaded DataSource, then a fetch by the view-state key; with neither it throws,
      /// and ModifyRedirectUrl catches that.
      /// </summary>
      public StatusRecord GetRecord()
      {

        if(this.DataSource != null)
        {
          return this.DataSource;
        }
        if(this.RecordUniqueId != null)
        {
          return BaseStatusTable.GetRecord(this.RecordUniqueId, true);
        }
           // Localization.
         throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "velnelio"));
         
        
      }

      /// <summary>
      /// Hides Control.Page with the application page type so helpers such as GetResourceValue and
      /// ErrorOnPage can be reached; a host page of another type makes the cast throw.
      /// </summary>
      public new BaseApplicationPage Page
      {
        get
        {
          return ((BaseApplicationPage)base.Page);
        }
      }

        #endregion
      
}
  

#endregion
  
}
