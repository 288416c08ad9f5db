/*
 * Provides the edit form for one Task record. It loads the record from the id kept in view state,
 * or else from the "Task" query parameter, and shows its dates, description and assigned user in
 * text boxes and a user drop-down. On save it reads those controls back into the record and writes
 * it. The constructor wires Init, Load and PreRender. Init prepares the add-user popup link, and
 * PreRender reloads and rebinds inside a transaction after a refresh or save. SaveData runs
 * LoadData, the checksum test, Validate, GetUIData and Save in that order. IsNewRecord and
 * CheckSum are carried between postbacks in view state, and FormatSuggestions builds trimmed
 * type-ahead display strings.
 */
#region Using directives

using System;
using System.Collections;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Web.UI.WebControls;

using velnelio.Business;
using velnelio.Data;

#endregion

namespace velnelio.UI.Controls.EditTaskPage
{
  #region Class BaseTaskRecordControl

  ///
  /// Base class that encapsulates the user interface and presentation logic for the Task table.
  ///
  public class BaseTaskRecordControl : BaseApplicationRecordControl
  {
    /// <summary>
    /// Starts true and is cleared by DataBind once the bound record has been created; SaveViewState
    /// and LoadViewState carry it across postbacks, and Delete does nothing while it is true.
    /// </summary>
    protected bool _IsNewRecord = true;
    /// <summary>
    /// Handlers are attached here in the constructor so that they are registered before the page
    /// raises Init, Load and PreRender on this control.
    /// </summary>
    public BaseTaskRecordControl()
    {
      this.Init += new EventHandler(Control_Init);
      this.Load += new EventHandler(Control_Load);
      this.PreRender += new EventHandler(Control_PreRender);
    }

    /// <summary>
    /// RedirectUrl must be extended before onClick is built, because the onClick script copies its
    /// current value.
    /// </summary>
    protected virtual void Control_Init(object sender, System.EventArgs e)
    {
      AttributeCollection attributes = this.UserId1AddRecordLink.Attributes;
      // Appending to a missing attribute yields only the appended text, so an empty RedirectUrl
      // becomes "?Target=<drop-down UniqueID>&DFKA=UserName".
      attributes["RedirectUrl"] += "?Target=" + UserId1.UniqueID + "&DFKA=UserName";
      // The script opens the redirect URL in a new window and returns false, which stops the
      // browser from submitting the image button in the usual case.
      this.UserId1AddRecordLink.Attributes["onClick"] =
        "window.open('" +
        this.UserId1AddRecordLink.Attributes["RedirectUrl"] +
        "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";

      this.UserId1AddRecordLink.Click +=
        new System.Web.UI.ImageClickEventHandler(UserId1AddRecordLink_Click);
      this.UserId1.SelectedIndexChanged +=
        new EventHandler(UserId1_SelectedIndexChanged);
    }

    protected virtual void Control_Load(object sender, EventArgs e)
    {
    }

    /// Reads record from database and assigns it to DataSource field.
    public virtual void LoadData()
    {
      if (RecordUniqueId != null && RecordUniqueId.Length > 0) {
        this.DataSource = velnelio.Business.BaseTaskTable.GetRecord(this.RecordUniqueId, true);
        return;
      }

      // Check to see if a record was passed in through the URL.  If not, start a new record.
      WhereClause wc = CreateWhereClause();
      // The shown CreateWhereClause throws when the parameter is missing, so this new-record
      // branch is reached only when an override returns null or a clause with RunQuery false.
      if (wc == null || !wc.RunQuery)
      {
        this.DataSource = new velnelio.Business.TaskRecord();
        return;
      }

      // Retrieve the record and assign it to DataSource.
      TaskRecord[] recordList = BaseTaskTable.GetRecords(wc, null, 0, 2);
      if (recordList.Length == 0) {
        throw new Exception(Page.GetResourceValue("Err:NoRecRetrieved", "velnelio"));
      }
      // The record is fetched a second time by the XML form of its key, the same call used for the
      // view-state id above.
      this.DataSource = BaseTaskTable.GetRecord(recordList[0].GetID().ToXmlString(), true);
    }


    /// Populates the UI controls.
    public override void DataBind()
    {
      // The base binding runs first, and a null DataSource leaves the controls as they are.
      base.DataBind();

      // Make sure that the DataSource is initialized.
      if (this.DataSource == null) {
        return;
      }

      // Store the record's CheckSum if it has not been set yet.
      if (this.DataSource.GetCheckSumValue() != null) {
        // The checksum is stored only while CheckSum is empty, so the value from the first load
        // survives postbacks and SaveData can compare it with the current database value.
        if (this.CheckSum == null || this.CheckSum.Trim().Length == 0) {
          this.CheckSum = this.DataSource.GetCheckSumValue().Value;
        }
      }

      // Populate the UI controls using the DataSource.

      // Populate data for the ExpectedEndDate field
      this.ExpectedEndDate.Attributes.Add(
        "onfocus", 
        "toggleEnableDisableDateFormatter(this, '" + 
        CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("'", "").ToLower() + 
        "');");
      // The short date pattern has its single quotes removed and is lowercased before it is passed
      // to the client scripts, so "M/d/yyyy" is sent as "m/d/yyyy".
      this.ExpectedEndDate.Attributes.Add(
        "onblur", 
        "presubmitDateValidation(this, '" + 
        CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("'", "").ToLower() + 
        "');");
      
      // When the record has no value for the field, the column's default value is formatted
      // instead, which is what a new record shows.
      if (this.DataSource.ExpectedEndDateSpecified)
      {
        string formattedValue = this.DataSource.Format(velnelio.Business.BaseTaskTable.ExpectedEndDate);
        this.ExpectedEndDate.Text = formattedValue;
      }
      else
      {
        this.ExpectedEndDate.Text = velnelio.Business.BaseTaskTable.ExpectedEndDate.Format(velnelio.Business.BaseTaskTable.ExpectedEndDate.DefaultValue);
      }
      
      // Populate data for the StartedDate field
      this.StartedDate.Attributes.Add(
        "onfocus", 
        "toggleEnableDisableDateFormatter(this, '" + 
        CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("'", "").ToLower() + 
        "');");
      this.StartedDate.Attributes.Add(
        "onblur", 
        "presubmitDateValidation(this, '" + 
        CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("'", "").ToLower() + 
        "');");
      
      if (this.DataSource.StartedDateSpecified)
      {
        string formattedValue = this.DataSource.Format(velnelio.Business.BaseTaskTable.StartedDate);
        this.StartedDate.Text = formattedValue;
      }
      else
      {
        this.StartedDate.Text = velnelio.Business.BaseTaskTable.StartedDate.Format(velnelio.Business.BaseTaskTable.StartedDate.DefaultValue);
      }
      
      // Populate data for the TaskDscription field
      if (this.DataSource.TaskDscriptionSpecified)
      {
        string formattedValue = this.DataSource.Format(velnelio.Business.BaseTaskTable.TaskDscription);
        this.TaskDscription.Text = formattedValue;
      }
      else
      {
        this.TaskDscription.Text = velnelio.Business.BaseTaskTable.TaskDscription.Format(velnelio.Business.BaseTaskTable.TaskDscription.DefaultValue);
      }
      
      // Populate data for the UserId1 field
      if (this.DataSource.UserId0Specified)
      {
        // Three cases choose the selection: the record's user id when it is set, the column
        // default for a record not yet created, and no selection for a created record without a
        // user. Each case loads at most 100 users.
        this.PopulateUserId1DropDownList(this.DataSource.UserId0.ToString(), 100);
      } else if (!this.DataSource.IsCreated) {
        this.PopulateUserId1DropDownList(velnelio.Business.BaseTaskTable.UserId0.DefaultValue, 100);
      } else {
        this.PopulateUserId1DropDownList(null, 100);
      }
      
      // A created record also stores its XML key in RecordUniqueId, so LoadData on the next
      // postback fetches it by id rather than from the URL.
      this.IsNewRecord = true;
      if (this.DataSource.IsCreated) {
        this.IsNewRecord = false;
        this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
      }
    }


    /// Saves the control with changes made by user.
    public virtual void SaveData()
    {
      // 1. Load the existing record from the database. Since we save the entire record, this ensures 
      // that fields that are not displayed also properly initialized.
      this.LoadData();

      // The checksum logic uses the hidden CheckSum field, which is set every time
      // the record is loaded or saved.
      if (this.DataSource.GetCheckSumValue() != null && this.CheckSum != null && 
                this.CheckSum != this.DataSource.GetCheckSumValue().Value) {
        // Thrown when the checksum saved at first bind differs from the freshly loaded one, so a
        // record changed elsewhere since it was shown is not overwritten.
        throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "velnelio"));
      }

      // 2. Validate the data.
      this.Validate();   // This method is defined in this class

      // 3. Set the values in the record with data from UI controls.
      this.GetUIData();

      // 4. Save in the database.
      //    We should not save the record if the data did not change.  This
      // will save a database hit and avoid triggering any database triggers.
      if (this.DataSource.IsAnyValueChanged)
      {
        // Save record to database but do not commit.
        // Auto generated ids are available after saving for use by child (dependent) records.
        this.DataSource.Save();
      }

      // 5. Tell the page that record has changes to refresh itself.
      this.DataChanged = true;
      // Together with DataChanged, this makes the PreRender handler reload and rebind, and that
      // rebind stores a fresh checksum because the next step leaves CheckSum empty.
      this.ResetData = true;

      // 6. Reset CheckSum so that further modification from the same client are not stopped.  Otherwise, only the 
      // first update will work.
      this.CheckSum = "";
    }
    
    /// <summary>
    /// Copies control values into DataSource, so LoadData must have set DataSource first. The user
    /// id comes from the value MiscUtils takes from the drop-down for the current request.
    /// </summary>
    public virtual void GetUIData()
    {
      	  	    this.DataSource.Parse((this.ExpectedEndDate.Text), velnelio.Business.BaseTaskTable.ExpectedEndDate);
      	  	    this.DataSource.Parse((this.StartedDate.Text), velnelio.Business.BaseTaskTable.StartedDate);
      	  	    this.DataSource.Parse((this.TaskDscription.Text), velnelio.Business.BaseTaskTable.TaskDscription);
              this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.UserId1), velnelio.Business.BaseTaskTable.UserId0);
    }

    /// Creates a where clause to be used to get a record from the database.
    public virtual WhereClause CreateWhereClause()
    {
      // Clears the inner filter on the shared TaskTable instance so that the lookup below is not
      // narrowed by it.
      TaskTable.Instance.InnerFilter = null;
      WhereClause wc = new WhereClause();
      // Retrieve the record id from the URL parameter.

      string recId = Page.Request.QueryString["Task"];

      // A missing or empty "Task" parameter throws the "Err:UrlParamMissing" text with its {URL}
      // placeholder replaced by "Task".
      if (recId == null || recId.Length == 0) {
        throw new Exception(Page.GetResourceValue("Err:UrlParamMissing", "velnelio").Replace("{URL}", "Task"));
      }

      // Save each key value in Session to populate the search text if user does AdvanceSearch Later.
      HttpContext.Current.Session["SelectedID"] = recId;

      // An XML-form key is parsed and its TaskID column value is compared; any other string is
      // compared directly as the TaskID.
      if (KeyValue.IsXmlKey(recId)) {

        KeyValue pkValue = KeyValue.XmlToKey(recId);
        wc.iAND(velnelio.Business.BaseTaskTable.TaskID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, pkValue.GetColumnValue(velnelio.Business.BaseTaskTable.TaskID).ToString());
      } else {
        wc.iAND(velnelio.Business.BaseTaskTable.TaskID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, recId);
      }

      return (wc);
    }

    /// <summary>
    /// Clears the same inner filter and returns a WhereClause with no conditions added, whatever
    /// the search arguments are.
    /// </summary>
    public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
    {
      TaskTable.Instance.InnerFilter = null;
      WhereClause wc = new WhereClause();
      string appRelativeVirtualPath = (string)HttpContext.Current.Session["AppRelatvieVirtualPath"];
      return wc;
    }
    /// <summary>
    /// Returns true only when a display string was built and added to resultList, so an entry
    /// already in the list is not added twice. index starts as the case-insensitive position of
    /// prefixText in resultItem, and -1 means no match.
    /// </summary>
    public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
    {
      int index = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
      string newResultItem = null;
      bool bMatched = false;
      bool bAddItem = false;
      // In the words-starting mode, a match that is not at position 0 is searched again as a
      // separator pattern followed by the escaped prefix. The \S* form then moves index back to
      // the start of the run of non-space characters before that match.
      if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && index != 0)
      {
        Regex regularExpressionObject = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
        if (regularExpressionObject.IsMatch(resultItem))
        {
          index = regularExpressionObject.Match(resultItem).Index;
          bMatched = true;
        }

        if (index >= 0 && resultItem[index].ToString() != " ")
        {
          regularExpressionObject = new Regex(@"\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
          if (regularExpressionObject.IsMatch(resultItem))
          {
            index = regularExpressionObject.Match(resultItem).Index;
            bMatched = true;
          }
        }
      }
      // Items matching at position 0, items matched by the word search, and every item in the
      // "anywhereinstring" mode go on to be trimmed to columnLength characters.
      if (index == 0 || bMatched || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
      {
        if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
        {
          Regex regularExpressionObject = new Regex(@"\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
          if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && regularExpressionObject.IsMatch(resultItem))
          {
            index = regularExpressionObject.Match(resultItem).Index;
            bMatched = true;
          }

          // For example "Project alpha review" (20 chars) with prefix "alpha" found at 8 and
          // columnLength 10: 20-8=12 exceeds 10 and index is not 0, so the result is "..." +
          // Substring(8,4) + "...", giving "...alph...".
          if ((resultItem.Length - index) <= columnLength)
          {
            if (index == 0)
            {
              newResultItem = resultItem;
            }
            else
            {
              newResultItem = "..." + resultItem.Substring(index, resultItem.Length - index);
            }
          }
          else if (index == 0)
          {
            newResultItem = resultItem.Substring(index, columnLength - 3) + "...";
          }
          else
          {
            newResultItem = "..." + resultItem.Substring(index, columnLength - 6) + "...";
          }
        }
        else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
        {
          // Keeps the match near the centre of the window. With columnLength 10, HalfOfColumn is
          // 5, and a 20-char item matched at 12 by a 3-char prefix reaches the last branch, giving
          // "..." + Substring(7,10) + "...".
          int HalfOfColumn = columnLength / 2;

          if (resultItem.Length <= columnLength)
          {
            newResultItem = resultItem;
          }
          else if ((index + prefixText.Length) == columnLength)
          {
            newResultItem = resultItem.Substring(0, columnLength) + "...";
          }
          else if ((resultItem.Length - index) < (columnLength - HalfOfColumn))
          {
            newResultItem = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
          }
          else if (index <= HalfOfColumn)
          {
            newResultItem = resultItem.Substring(0, columnLength) + "...";
          }
          else
          {
            newResultItem = "..." + resultItem.Substring(index - HalfOfColumn, columnLength) + "...";
          }
        }
        else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
        {
          // Moves index to the first whitespace found from index+1, or to the end of the item, so
          // that the window ends after the matched word.
          Regex regularExpressionObject = new Regex(@"\s", RegexOptions.IgnoreCase);
          if (regularExpressionObject.IsMatch(resultItem, index + 1))
          {
            index = regularExpressionObject.Match(resultItem, index + 1).Index;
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
              newResultItem = resultItem.Substring(0, index);
            }
            else
            {
              newResultItem = resultItem.Substring(0, index) + "...";
            }
          }
          else if (index == resultItem.Length)
          {
            // Using the 20-char example with index 8, the next whitespace is at 13. That exceeds
            // columnLength 10 and is not the end, so the result is "..." + Substring(9,4) + "...",
            // giving "...lpha...".
            newResultItem = "..." + resultItem.Substring(index - (columnLength - 3), (columnLength - 3));
          }
          else
          {
            newResultItem = "..." + resultItem.Substring(index - (columnLength - 6), (columnLength - 6)) + "...";
          }
        }
        // pStart falls back to 0 when the trimmed text no longer contains the prefix, so the
        // newline checks then scan from its start.
        int pStart = newResultItem.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
        if (pStart < 0) pStart = 0;
        Regex newLineRegularExpressionObject = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase);
        int newLineCharIndex = -1;
        // Cuts the text at the first line break at or after the prefix, and keeps the trailing
        // "..." marker if the text had one.
        if (newLineRegularExpressionObject.IsMatch(newResultItem, pStart))
        {
          newLineCharIndex = newLineRegularExpressionObject.Match(newResultItem, pStart).Index;
        }
        if (newLineCharIndex > -1)
        {
          if (newResultItem.EndsWith("..."))
          {
            newResultItem = newResultItem.Substring(0, newLineCharIndex) + "...";
          }
          else
          {
            newResultItem = newResultItem.Substring(0, newLineCharIndex);
          }
        }

        // With RightToLeft, the match is searched leftward from pStart, so it finds the last line
        // break before the prefix. The text up to and including that break is dropped, and a
        // leading "..." is kept.
        Regex rNLR2L = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
        int nLCI2 = -1;
        if (rNLR2L.IsMatch(newResultItem, pStart))
        {
          nLCI2 = rNLR2L.Match(newResultItem, pStart).Index;
        }
        if (nLCI2 > -1)
        {
          if (newResultItem.StartsWith("..."))
          {
            newResultItem = "..." + newResultItem.Substring(nLCI2 + rNLR2L.Match(newResultItem, pStart).Length);
          }
          else
          {
            newResultItem = newResultItem.Substring(nLCI2 + rNLR2L.Match(newResultItem, pStart).Length);
          }
        }

        if (newResultItem != null && !resultList.Contains(newResultItem))
        {
          resultList.Add(newResultItem);
          bAddItem = true;
        }
      }
      return bAddItem;
    }
      

    /// <summary>
    /// Validates the data.
    /// </summary>

    public virtual void Validate() {
    }

    /// <summary>
    /// Does nothing for a record not yet created. Otherwise it parses RecordUniqueId as an XML key
    /// and deletes that row.
    /// </summary>
    public virtual void Delete()
    {
      if (this.IsNewRecord) {
        return;
      }

      KeyValue pk = KeyValue.XmlToKey(RecordUniqueId);
      velnelio.Business.BaseTaskTable.DeleteRecord(pk);
    }

		/// <summary>
		/// Rebinding is skipped when the page already has an error, so the values the user posted
		/// stay in the controls. Any exception from loading or binding is shown as a script alert,
		/// and the transaction is ended in every case.
		/// </summary>
		private void Control_PreRender(object sender, EventArgs e)
		{
			try {
				DbUtils.StartTransaction();

        if (!Page.ErrorOnPage && (Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
          this.LoadData();
          this.DataBind();
        }

			} catch (Exception ex) {
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message );
			} finally {
				DbUtils.EndTransaction();
			}
		}

    /// <summary>
    /// Only non-empty stored strings are applied, so the field defaults stay in place when view
    /// state holds nothing.
    /// </summary>
    protected override void LoadViewState(object savedState)
    {
      base.LoadViewState(savedState);
      string isNewRecord = (string) ViewState["IsNewRecord"];
      if(isNewRecord != null && isNewRecord.Length > 0) {
        this.IsNewRecord = System.Boolean.Parse(isNewRecord);
      }
      string sCheckSum = (string) ViewState["CheckSum"];
      if (sCheckSum != null && sCheckSum.Length > 0) {
        this.CheckSum = sCheckSum;
      }
    }
    
    /// <summary>
    /// The two values are written before base.SaveViewState runs, so they are included in the state
    /// it returns.
    /// </summary>
    protected override object SaveViewState()
    {
      ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
      ViewState["CheckSum"] = this.CheckSum;
      return (base.SaveViewState());
    }

    /// <summary>
    /// Returns a WhereClause with no conditions added; an override can narrow the users offered in
    /// the drop-down.
    /// </summary>
    public virtual WhereClause CreateWhereClause_UserId1DropDownList()
    {
      WhereClause wc = new WhereClause();
      return wc;
    }

    /// <summary>
    /// Lists up to maxItems users in ascending user-name order, with the formatted user name as the
    /// text and the user id as the value. The old items are cleared first, so repeated binds do not
    /// duplicate entries.
    /// </summary>
    protected virtual void PopulateUserId1DropDownList(string selectedValue, int maxItems)
    {
      WhereClause wc = CreateWhereClause_UserId1DropDownList(); 
      
      OrderBy orderBy = new OrderBy(false, true);
      orderBy.Add(velnelio.Business.BaseUsersTable.UserName0, OrderByItem.OrderDir.Asc);
      
      this.UserId1.Items.Clear();
      foreach (velnelio.Business.UsersRecord itemValue in velnelio.Business.BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems))
      {
        // Create the item and add to the list.
        string cvalue = null;
        // A user whose id is not set is added with null text and value.
        string fvalue = null;
        if (itemValue.UserId0Specified) {
          cvalue = itemValue.UserId0.ToString();
          fvalue = itemValue.Format(velnelio.Business.BaseUsersTable.UserName0);
        }

        ListItem item = new ListItem(fvalue, cvalue);
        this.UserId1.Items.Add(item);
      }

      

      // Setup the selected item.
      if (selectedValue != null &&
          selectedValue.Length > 0 &&
          !MiscUtils.SetSelectedValue(this.UserId1, selectedValue) &&
          !MiscUtils.SetSelectedValue(this.UserId1, velnelio.Business.BaseTaskTable.UserId0.Format(selectedValue))) {
        // Reached only when the selected value matches no item by its raw or formatted form. For
        // example, a user beyond the first 100 is inserted selected at the top, so the current
        // assignment is still shown.
        string fvalue = velnelio.Business.BaseTaskTable.UserId0.Format(selectedValue);
        ListItem extraItem = new ListItem(fvalue, selectedValue);
        extraItem.Selected = true;
        this.UserId1.Items.Insert(0, extraItem);
      }

      // Add the Please Select item.              
      {
        // Inserted at index 0 after the extra item, so the "--PLEASE_SELECT--" entry always ends
        // up first.
        this.UserId1.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));   
      }
    }
    /// <summary>
    /// The URL for the add-user page passes through this control's ModifyRedirectUrl and then the
    /// page's, inside a transaction. The browser is redirected only when no exception occurred;
    /// otherwise the transaction is rolled back, the page is flagged in error and the message is
    /// shown as an alert.
    /// </summary>
    public virtual void UserId1AddRecordLink_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
      string url = "../Users/AddUsersPage.aspx";
      bool hasErrorOnPage = true;
      string tab = null;
      try {
        DbUtils.StartTransaction();
        url = ModifyRedirectUrl(url, "", false );
        url = Page.ModifyRedirectUrl(url, "", false );
        Page.CommitTransaction(sender);
      } catch (Exception ex) {
        Page.RollBackTransaction(sender);
        hasErrorOnPage = false;
        Page.ErrorOnPage = true;

        BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message );
        
      } finally {
        DbUtils.EndTransaction();
      }
      if(hasErrorOnPage) {
        Page.ShouldSaveControlsToSession = true;
        this.Page.Response.Redirect(url);
      } else if (tab != null && !hasErrorOnPage) {
        Page.ShouldSaveControlsToSession = true;
        Page.CloseWindow(true);
      }
    }

    
    /// <summary>
    /// Repeats the selection step of PopulateUserId1DropDownList for the posted value, inserting it
    /// selected at the top when no listed item matches it.
    /// </summary>
    protected virtual void UserId1_SelectedIndexChanged(object sender, System.EventArgs args)
    {
      string selectedValue = MiscUtils.GetValueSelectedPageRequest(this.UserId1);
      if (selectedValue != null &&
          selectedValue.Length > 0 &&
          !MiscUtils.SetSelectedValue(this.UserId1, selectedValue) &&
          !MiscUtils.SetSelectedValue(this.UserId1, velnelio.Business.BaseTaskTable.UserId0.Format(selectedValue))) {
        string fvalue = velnelio.Business.BaseTaskTable.UserId0.Format(selectedValue);
        ListItem extraItem = new ListItem(fvalue, selectedValue);
        extraItem.Selected = true;
        this.UserId1.Items.Insert(0, extraItem);
      }
      
    }


      #region Section 2

    /// End of Event handler Declarations for Buttons and Links.  Begin Utility Functions.

    public virtual bool IsNewRecord {
      get {
        return this._IsNewRecord;
      }
      set {
        this._IsNewRecord = value;
      }
    }

    protected bool _DataChanged = false;
    protected bool _ResetData = false;

    public virtual bool DataChanged {
      get {
        return this._DataChanged;
      }
      set {
        this._DataChanged = value;
      }
    }

    public virtual bool ResetData {
      get {
        return this._ResetData;
      }
      set {
        this._ResetData = value;
      }
    }

    /// <summary>
    /// Stored in view state, unlike DataSource, so it survives postbacks and lets LoadData, Delete
    /// and GetRecord find the record again.
    /// </summary>
    public string RecordUniqueId {
      get {
        return (string)this.ViewState["BaseTaskRecordControl_Rec"];
      }
      set {
        this.ViewState["BaseTaskRecordControl_Rec"] = value;
      }
    }

    /// <summary>
    /// Holds the record only for the current request; it is rebuilt by LoadData on each request
    /// that needs it.
    /// </summary>
    protected TaskRecord _DataSource = null;

    public TaskRecord DataSource {
      get {
        return this._DataSource;
      }
      set {
        this._DataSource = value;
      }
    }

    protected string _checkSum = null;

    public virtual string CheckSum {
      get {
        return this._checkSum;
      }
      set {
        this._checkSum = value;
      }
    }

    #endregion
  
    #region Section 3

    /// Declarations for the pagination support.
    
    protected int _TotalPages;
    protected int _PageIndex;
    protected bool _DisplayLastPage = false;

    public virtual int TotalPages {
      get {
        return this._TotalPages;
      }
      set {
        this._TotalPages = value;
      }
    }

    public virtual int PageIndex {
      get {
        return this._PageIndex;
      }
      set {
        this._PageIndex = value;
      }
    }

    public virtual bool DisplayLastPage {
      get {
        return this._DisplayLastPage;
      }
      set {
        this._DisplayLastPage = value;
      }
    }

    #endregion
  
    #region Section 5
    
    /// <summary>
    /// Each access searches the control tree again by id. A control missing from the tree gives
    /// null, and a control of another type makes the cast throw.
    /// </summary>
    public System.Web.UI.WebControls.TextBox ExpectedEndDate {
      get {
        return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "ExpectedEndDate");
      }
    }
  
    
    public System.Web.UI.WebControls.Literal ExpectedEndDateLabel {
      get {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "ExpectedEndDateLabel");
      }
    }  


    public System.Web.UI.WebControls.TextBox StartedDate {
      get {
        return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "StartedDate");
      }
    }
  
    
    public System.Web.UI.WebControls.Literal StartedDateLabel {
      get {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "StartedDateLabel");
      }
    }  


    public System.Web.UI.WebControls.TextBox TaskDscription {
      get {
        return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "TaskDscription");
      }
    }
  
    
    public System.Web.UI.WebControls.Literal TaskDscriptionLabel {
      get {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "TaskDscriptionLabel");
      }
    }  


    public System.Web.UI.WebControls.Literal TaskTitle {
      get {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "TaskTitle");
      }
    }
  
    public System.Web.UI.WebControls.DropDownList UserId1 {
      get {
        return (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "UserId1");
      }
    }
    public System.Web.UI.WebControls.ImageButton UserId1AddRecordLink {
      get {
        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "UserId1AddRecordLink");
      }
    }
    


    public System.Web.UI.WebControls.Literal UserIDLabel {
      get {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "UserIDLabel");
      }
    }  



    /// Generate redirect url by appending data source key to argument and adding modified arg to header URL
    /// <param name="url">Redirection target URL.</param>
    /// <param name="bEncrypt">Should the querystring be encyrpted?</param>
    /// <returns>A string that contains generated redirection target URL.</returns>
    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt) 
    {
      TaskRecord rec = null;

      try {
        rec = GetRecord();
      
      } catch {
      }

      if (rec == null && url.IndexOf("{") >= 0) {
        throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "velnelio"));
      }
      return ModifyRedirectUrl(url, arg, rec, bEncrypt);
    }
    /// <summary>
    /// Prefers the bound DataSource, then the record fetched by RecordUniqueId, and throws the
    /// "Err:RetrieveRec" text when neither is available.
    /// </summary>
    public TaskRecord GetRecord()
    {
      if (this.DataSource != null) {
        return this.DataSource;
      }
      else if (this.RecordUniqueId != null) {
        return BaseTaskTable.GetRecord(this.RecordUniqueId, true);
      }
      throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "velnelio"));
    }
    
    /// <summary>
    /// Hides the inherited Page with a cast to BaseApplicationPage, so hosting this control on
    /// another page type makes any access throw an invalid cast exception.
    /// </summary>
    public new BaseApplicationPage Page {
      get {
        return ((BaseApplicationPage)base.Page);
      }
    }

    #endregion
    }
  
  #endregion

  #region Class TaskRecordControl

  ///
  /// ChildTable UI class that encapsulates the user interface and presentation logic for the Task table.
  ///
  public class TaskRecordControl : BaseTaskRecordControl
  {
  }
  
  #endregion
}
