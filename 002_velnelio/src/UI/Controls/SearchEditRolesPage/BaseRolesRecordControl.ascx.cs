using System;
using System.Collections;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Web.UI.WebControls;
using BaseClasses.Web.UI.HtmlControls;

using velnelio.Business;
using velnelio.Data;
using velnelio.UI;


namespace velnelio.UI.Controls.SearchEditRolesPage
{
// Base class for the RolesRecordControl control on the SearchEditRolesPage page.
// Do not modify this class. Instead override any method in RolesRecordControl.
public class BaseRolesRecordControl : velnelio.UI.BaseApplicationRecordControl
{
    private bool _DataChanged;
    private bool _ResetData;
    private RolesRecord _DataSource;
    private string _checkSum;
    private int _TotalPages;
    private int _PageIndex;
    private bool _DisplayLastPage;
    private OrderBy _CurrentSortOrder;
    private bool _IsNewRecord = true;
  
        public BaseRolesRecordControl()
        {
      this.Init += new EventHandler(Control_Init);
      this.Load += new EventHandler(Control_Load);
      this.PreRender += new EventHandler(Control_PreRender);
    }

    
    protected virtual void Control_Init(object sender, System.EventArgs e)
    {
      // The target control and display field are appended as query arguments. The onClick script
      // opens the add page in a popup and returns false, so the browser does not post the button
      // back.
      this.UserId1AddRecordLink.Attributes["RedirectUrl"] += "?Target=" + this.UserId1.UniqueID + "&DFKA=UserName";
      this.UserId1AddRecordLink.Attributes["onClick"] =
        "window.open('" + UserId1AddRecordLink.Attributes["RedirectUrl"] +
        "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
      this.UserId1AddRecordLink.Click += new
        System.Web.UI.ImageClickEventHandler(this.UserId1AddRecordLink_Click);
      this.UserId1.SelectedIndexChanged += new
       EventHandler(UserId1_SelectedIndexChanged);





      // Sort order and page index are read from session before ClearControlsFromSession removes
      // Page_Index, so this order must be kept.
      if (this.InSession(this, "Order_By"))
        this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
      else
        this.CurrentSortOrder =  new OrderBy(true, true);

      this.PageIndex = Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));
      ClearControlsFromSession();
    }

    protected virtual void Control_Load(object sender, System.EventArgs e)
    {
      // The overload of CreateWhereClause that takes search text reads this session key.
      SaveControlsToSession_Ajax();
    }

    public virtual void LoadData()
    {
      WhereClause wc = this.CreateWhereClause();
      Panel panel = (Panel)this.Page.FindControlRecursively("RolesRecordControlPanel");

      if (panel != null)
      {
        panel.Visible = true;
      }

      if (wc == null || !wc.RunQuery)
      {
        this.DataSource = new RolesRecord();
        if (panel != null)
        {
          panel.Visible = false;
        }
        return;
      }

      // Retrieve the total count of records
      this.TotalPages = BaseRolesTable.GetRecordCount(wc);
      // TotalPages holds a record count here. With 0 records this gives -1, which the empty-list
      // branch below resets to 0.
      if (this.DisplayLastPage)
        this.PageIndex = this.TotalPages - 1;

      OrderBy orderBy = CreateOrderBy();

      // Only one batch from the first page is fetched. PageIndex indexes records inside that
      // batch, not pages.
      RolesRecord[] recList = BaseRolesTable.GetRecords(wc, orderBy, BaseTable.MIN_PAGE_NUMBER, BaseTable.MAX_BATCH_SIZE);

      if (recList.Length == 0)
      {
        this.PageIndex = 0;
        this.DataSource = new RolesRecord();
        this.RecordUniqueId = null;

        if (panel != null)
        {
          panel.Visible = false;
        }
        return ;
      }

      // Set the PageIndex
      if (this.PageIndex >= recList.Length )
        this.PageIndex = recList.Length - 1;

      else if (this.PageIndex < 0 ) this.PageIndex = 0;
      // The record is fetched again by its key rather than used straight from the list.
      this.DataSource = BaseRolesTable.GetRecord(recList[this.PageIndex].GetID().ToXmlString(), true);
    }

    
    public override void DataBind()
    {
      base.DataBind();

      // Make sure that the DataSource is initialized.
      if (this.DataSource == null)
        return;

      if (this.DataSource.IsCreated && this.DataSource.GetID().ToXmlString() != this.RecordUniqueId) this.CheckSum = ""; // another record is shown now
      if (this.DataSource.GetCheckSumValue() != null)
      {
        if (this.CheckSum == null || this.CheckSum.Trim().Length == 0)
        {
          // The checksum is taken only when none is held yet, so later rebinds keep the value from
          // when the record was first shown. SaveData compares against that value.
          this.CheckSum = this.DataSource.GetCheckSumValue().Value;
        }
      }

      // For Each control, set its value.
      if (this.DataSource.RoleSpecified)
        this.Role.Text = this.DataSource.Format(BaseRolesTable.Role);
      else
        this.Role.Text = BaseRolesTable.Role.Format(BaseRolesTable.Role.DefaultValue);
    
      if (this.DataSource.UserId0Specified)
      {
        // At most 100 users are listed. A stored user outside that list is still inserted as the
        // selected item.
        this.PopulateUserId1DropDownList(this.DataSource.UserId0.ToString(), 100);
      }
      else if (this.DataSource.IsCreated)
      {
        // A saved role with no user gets no selection. Only an unsaved record falls back to the
        // column default.
        this.PopulateUserId1DropDownList(null, 100);
      }
      else
      {
        this.PopulateUserId1DropDownList(BaseRolesTable.UserId0.DefaultValue, 100);
      }
    


      // This is recomputed on every bind. RecordUniqueId is set only for records that exist, and
      // Delete relies on both.
      this.IsNewRecord = true;
      if (this.DataSource.IsCreated)
      {
        this.IsNewRecord = false;
        this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
      }
    }
    
    public virtual void SaveData()
    {
      // 1. Load the existing record from the database. Since we save the record id in the session,
      // we can use this value to load the record from the database.
      this.LoadData();

      // 2. Validate the data. We just call the Validate method of the DataSource.
      //   (the DataSource is an instance of BaseRolesRecord class and Validate method is implemented in the
      //    BaseRolesRecord class). However if you need to do  some custom validation, please check the comments
      //    in the Validate method of BaseRolesTable class.
      
      if (this.DataSource.GetCheckSumValue() != null && this.CheckSum != null &&
          this.CheckSum != this.DataSource.GetCheckSumValue().Value)
      {
        // The checksum held since the first bind is compared with the freshly reloaded record's. A
        // mismatch means the row changed since it was shown, so the save is refused before any UI
        // value is parsed into the record.
        throw new Exception(this.Page.GetResourceValue("Err:RecChangedByOtherUser", "velnelio"));
      }
      
      this.Validate();


      // 3.  Set the values in the record with data from UI controls.
      //     
      
      this.GetUIData();

      // 4.  Save in the database.
      //     We should not save the record if the data did not change. This
      //     will save a database hit and avoid triggering any database triggers.
      
      if (this.DataSource.IsAnyValueChanged)
      {
              // Unchanged records are not saved, which avoids a database write and any triggers.
              this.DataSource.Save();
      }

      // These two flags make Control_PreRender reload and rebind, so the form shows what the
      // database now holds.
      DataChanged = true;
      ResetData = true; 
      // Clearing the checksum lets the rebind in PreRender take the saved record's new checksum.
      // Otherwise the next save would compare against the old one and be refused.
      CheckSum = "";
    }

    public virtual void GetUIData()
    {
      this.DataSource.Parse(this.Role.Text, BaseRolesTable.Role);
      
      this.DataSource.Parse(BaseClasses.Utils.MiscUtils.GetValueSelectedPageRequest(this.UserId1), BaseRolesTable.UserId0);
      
    }
    
    public virtual OrderBy CreateOrderBy()
    {
      return CurrentSortOrder;
    }

    public virtual WhereClause CreateWhereClause()
    {
      
      RolesTable.Instance.InnerFilter = null;
      WhereClause wc = new WhereClause();

      // Compose the WHERE clause consiting of:
      // 1. Static clause defined at design time.
      // 2. User selected search criteria.
      // 3. User selected filter criteria.

      //  Declaring the Boolean variable ShowRecord and setting it to true by default.
      //  It is the responsibility of each WHERE clause builder to set this variable to false if anything
      //  happens that causes the query to know that it shouldn't return any records.
      // e.g. "ToBeReturned" = false;
      bool ShowRecord = true;

      if (ShowRecord == false)
        return wc;

      // With no Roles parameter nothing is added and RunQuery stays false. LoadData then binds a
      // blank record and hides the panel.
      wc.RunQuery = false;

      // Retrieve the record id from the URL parameter.
      string recId = this.Page.Request.QueryString["Roles"];
      if (recId != null && recId.Length != 0)
      {
        // The raw parameter is kept in session under SelectedID whenever it is present.
        System.Web.HttpContext.Current.Session["SelectedID"] = recId;
        // The parameter may be an XML key or a plain RoleID value, and both become the same
        // equality filter.
        if (KeyValue.IsXmlKey(recId))
        {
          KeyValue pkValue = KeyValue.XmlToKey(recId);
          wc.iAND(BaseRolesTable.RoleID, BaseFilter.ComparisonOperator.EqualsTo, pkValue.GetColumnValue(BaseRolesTable.RoleID).ToString());
        }
        else
        {
          wc.iAND(BaseRolesTable.RoleID, BaseFilter.ComparisonOperator.EqualsTo, recId);
        }
        return wc;
      }
  
      return wc;
    }

    public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
    {
      string pageTableName = (string)System.Web.HttpContext.Current.Session["AppRelatvieVirtualPath"];

      RolesTable.Instance.InnerFilter = null;
      WhereClause wc = new WhereClause();
      return wc;
    }

    /// <summary>
    /// Formats one suggestion around the prefix and fits it into columnLength characters. It adds
    /// the result to resultList unless it is already there, and returns true only when it was
    /// added.
    /// </summary>
    public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
    {
      bool itemWillBeAdded = false;
      // The comparison is case-insensitive through invariant lower-casing. A result of 0 means the
      // item starts with the prefix.
      int indexFoundAt = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
      string formattedItem = null; 

      // intialize bWordFound flag since we need to know if a valid match
      // was found in any of the 'words' in the resultItem
      bool bWordFound = false;

      // If the match is not found at the start of the string then see if any "word" in the string starts with the prefixText
      if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals(StringUtils.InvariantLCase("WordsStartingWithSearchString")) && indexFoundAt != 0) //need to look for words separated by word separators
      {
        // first look for a word with word separator as a space...
        Regex re = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
        if (re.IsMatch(resultItem)) 
        {
          indexFoundAt = re.Match(resultItem).Index;
          bWordFound = true;
        }

        // unless prefix text begins with a space then there could be a match in the
        // middle of word but it is nto the first word in case prefix text is
        // someth like acd and we have a value like "2 accidents in nyc" -- the "ac" is
        // in the middle of the first word
        if (indexFoundAt >= 0 && resultItem[indexFoundAt].ToString() != " ")
        {
          // The match is widened back to the start of the word that holds it.
          Regex re2 = new Regex("\\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
          if (re2.IsMatch(resultItem))
          {
            indexFoundAt = re2.Match(resultItem).Index;
            bWordFound = true;
          }
        }
      }
      // An item is kept when it starts with the prefix, a word match was found, or the mode is
      // AnywhereInString.
      if (indexFoundAt == 0  || bWordFound ||  StringUtils.InvariantLCase(autoTypeAheadSearch).Equals(StringUtils.InvariantLCase("AnywhereInString")))
      {
        if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals(StringUtils.InvariantLCase("AtBeginningOfMatchedString")))
        {
              Regex r = new Regex("\\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
              if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals(StringUtils.InvariantLCase("AnywhereInString")) && r.IsMatch(resultItem))
              {
                    indexFoundAt = r.Match(resultItem).Index;
                    bWordFound = true;
              }
              // Example with columnLength 20 and a 30-character item: a match at 0 gives the first
              // 17 characters plus "...". A match at 5 gives "..." plus 14 characters plus "...",
              // which is 20 in both cases.
              if ((resultItem.Length - indexFoundAt) <= columnLength)
              {
               if (indexFoundAt == 0)
                 formattedItem = resultItem;
               else
                 formattedItem = "..." + resultItem.Substring(indexFoundAt, (resultItem.Length - indexFoundAt));
              }
              else
              {
               if (indexFoundAt == 0)
                 formattedItem = resultItem.Substring(indexFoundAt, columnLength - 3) + "...";
               else
                 formattedItem = "..." + resultItem.Substring(indexFoundAt, columnLength - 6) + "...";
              }
        }
        else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals(StringUtils.InvariantLCase("InMiddleOfMatchedString")))
        {
              // Example with columnLength 20 and a 40-character item matched at 15: the text is
              // "..." plus characters 5 to 24 plus "...", which centres the match.
              int columnHalfWidth = columnLength/2;
              if (resultItem.Length <= columnLength)
               formattedItem = resultItem;
              else if (indexFoundAt + prefixText.Length == columnLength)
               formattedItem = resultItem.Substring(0, columnLength) + "...";
              else if (resultItem.Length - indexFoundAt < (columnLength - columnHalfWidth))
                 formattedItem = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
              else if (indexFoundAt <= (columnHalfWidth))
               formattedItem = resultItem.Substring(0, columnLength) + "...";
              else
               formattedItem = "..." + resultItem.Substring(indexFoundAt - columnHalfWidth, columnLength) + "...";
        }
        else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals(StringUtils.InvariantLCase("AtEndOfMatchedString")))
        {
              Regex r = new Regex("\\s", RegexOptions.IgnoreCase);
              // The end of the match moves to the next whitespace after it, or to the end of the
              // item, so whole words are kept.
              if (r.IsMatch(resultItem, indexFoundAt+1)) // looking for a space after the "ac" and extracting the preceding characters instead of just the prefixText length
               indexFoundAt = r.Match(resultItem, indexFoundAt + 1).Index;
              else 
               indexFoundAt = resultItem.Length;
              if (indexFoundAt > resultItem.Length)
               indexFoundAt = resultItem.Length;
              if (indexFoundAt <= columnLength)
              {
               if (indexFoundAt == resultItem.Length)
                 formattedItem = resultItem.Substring(0, indexFoundAt);
               else
                 formattedItem = resultItem.Substring(0, indexFoundAt) + "...";
              }
              else
              {
               // Example with columnLength 20 and a word ending at 30 inside longer text: the
               // output is "..." plus the 14 characters before 30 plus "...".
               if (indexFoundAt == resultItem.Length)
                 formattedItem = "..." + resultItem.Substring(indexFoundAt - (columnLength - 3), columnLength - 3);
               else
                 formattedItem = "..." + resultItem.Substring(indexFoundAt - (columnLength - 6), columnLength - 6) + "...";
              }
        }

        // Find the prefix text in the formatted item
        int indexOfPrefixText = formattedItem.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
        if (indexOfPrefixText < 0) indexOfPrefixText = 0;

        // If there are any carriage returns/line feeds display text only up to those characters
        // Search for carriage returns/line feeds before prefix text
        Regex rcr = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase);
        int indexOfCRLF = -1;
        // Text is cut at the first line break at or after the match, and a trailing "..." is kept.
        if (rcr.IsMatch(formattedItem, indexOfPrefixText))
               indexOfCRLF = rcr.Match(formattedItem, indexOfPrefixText).Index;
               
        // Only display upto carriage return/line feed
        if (indexOfCRLF > -1)
        {
              if (formattedItem.EndsWith("..."))
               formattedItem = formattedItem.Substring(0, indexOfCRLF) + "...";
            else
               formattedItem = formattedItem.Substring(0, indexOfCRLF) ;
        }
        // Look for Carriage Return and Line Feeds after prefix text
        Regex rcr2 = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase|RegexOptions.RightToLeft);
        int indexOfCRLF2 = -1;
        // The right-to-left search finds the last line break before the match. Text up to and
        // including it is dropped.
        if (rcr2.IsMatch(formattedItem, indexOfPrefixText))
               indexOfCRLF2 = rcr2.Match(formattedItem, indexOfPrefixText).Index;

        // Only display text starting from Index of Lastcarriage return/line feed
        if (indexOfCRLF2 > -1)
        {
              if (formattedItem.StartsWith("..."))
               formattedItem = "..." + formattedItem.Substring(indexOfCRLF2 + rcr2.Match(formattedItem, indexOfPrefixText).Length);
            else
               formattedItem = formattedItem.Substring(indexOfCRLF2 + rcr2.Match(formattedItem, indexOfPrefixText).Length);
        }

        // Duplicate display strings are skipped, so two items that format alike appear once.
        if (formattedItem != null && !resultList.Contains(formattedItem))
        {
              resultList.Add(formattedItem);
              itemWillBeAdded = true;
        }
     }
     return itemWillBeAdded;
   }

    public virtual void Validate()
    {
    }

    public virtual void  Delete()
    {
      // An unsaved record has nothing to delete, and RecordUniqueId may be empty.
      if (this.IsNewRecord)
      {
        return;
      }

      KeyValue pkValue = KeyValue.XmlToKey(this.RecordUniqueId);
      BaseRolesTable.DeleteRecord(pkValue);
    }

    private void Control_PreRender(object sender, System.EventArgs e)
    {
      try
      {
        DbUtils.StartTransaction();

        // Data is reloaded only after a refresh or a save, and never when an error is on the page.
        // Otherwise the controls keep the values the user posted.
        if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
        {
          this.LoadData();
          this.DataBind();
        }
      }
      catch(Exception ex)
      {
        // Any failure while loading or binding is shown as a browser alert instead of breaking the
        // page. The finally block still ends the transaction.
        BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally
      {
        DbUtils.EndTransaction();
      }
    }

    protected override void SaveControlsToSession()
    {
      // Call the base methods to save sorting, pagination, and searching info in session.
      base.SaveControlsToSession();

      // Save table control properties to the session.
      if (this.CurrentSortOrder != null)
        this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
      this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
    }

     protected void SaveControlsToSession_Ajax()
   {
     //save the name of the .aspx file from AppRelativeVirtualPath. This may include parent directory(s). For example, if the aspx file.
     //resides in a subdirectory called velnelioare there will be "velnelioare" prepended to  the Request.AppRelativeCurrentExecutionFilePath. See AppRelativeVirtualPath documentation .
     string pagename = this.Page.AppRelativeVirtualPath;
     System.Web.HttpContext.Current.Session.Add("AppRelatvieVirtualPath", pagename);
   }
    protected override void ClearControlsFromSession()
    {
      // Call the base methods to clear sorting, pagination, and search info from session.
      base.ClearControlsFromSession();

      // Clear table properties from session.
      this.RemoveFromSession(this, "Page_Index");
    }
    
    protected override void LoadViewState(object savedState)
    {
      base.LoadViewState(savedState);
      string isNewRecord = (string)this.ViewState["IsNewRecord"];
      if (isNewRecord != null && isNewRecord.Length > 0)
      {
        this.IsNewRecord = Boolean.Parse(isNewRecord);
      }

      string checkSum = (string)this.ViewState["CheckSum"];
      if (checkSum != null)
        this.CheckSum = checkSum;

	  //restore PageIndex
      string currentPageIndex = (string)ViewState["Page_Index"];
      if (currentPageIndex != null)
        this.PageIndex = Int32.Parse(currentPageIndex);

      // Retrieve the sort expression and sort direction from the ViewState.
      string orderBy = (string)ViewState["RolesRecordControl_OrderBy"];      
      if (orderBy != null && orderBy.Length > 0)
      {
        this.CurrentSortOrder = OrderBy.FromXmlString(orderBy);
      }
      else
      {
        this.CurrentSortOrder =  new OrderBy(true, true);
      }
    }

    protected override object SaveViewState()
    {
      this.ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
      this.ViewState["CheckSum"] = this.CheckSum;
      this.ViewState["Page_Index"] = this.PageIndex.ToString();
       
      // Save the current sort expression and direction to the ViewState.
      if (this.CurrentSortOrder != null)
        this.ViewState["RolesRecordControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();

      return (base.SaveViewState());
    }

    public virtual void SaveDataOnPage()
    {
      // A repeated submit from a browser refresh is not saved a second time.
      if (!this.Page.IsPageRefresh)
        this.SaveData();
    }
    
    public virtual WhereClause CreateWhereClause_UserId1DropDownList()
    {
      WhereClause wc= new WhereClause();
      return wc;
    }

    protected virtual void PopulateUserId1DropDownList(string selectedValue, int maxItems)
    {
      // Setup the WHERE clause.
      WhereClause wc = CreateWhereClause_UserId1DropDownList();

      OrderBy orderBy = new OrderBy(false, true);
      orderBy.Add(BaseUsersTable.UserName0, OrderByItem.OrderDir.Asc);
      // The list is rebuilt on every bind. A user without UserId0 yields an item with null text
      // and value.
      this.UserId1.Items.Clear();
      UsersRecord[] itemValues = BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems);

      foreach (UsersRecord itemValue in itemValues)
      {
        string value = null;
        string text = null;

        if (itemValue.UserId0Specified)
        {
          value = itemValue.UserId0.ToString();
          text = itemValue.Format(BaseUsersTable.UserName0);
        }

        ListItem item = new ListItem(text, value);
        this.UserId1.Items.Add(item);
      }

      if (selectedValue != null && selectedValue.Length > 0)
      {
        // The raw value is tried first, then its formatted form. If neither is listed, the value
        // is added at the top so the current link stays visible.
        if (!BaseClasses.Utils.MiscUtils.SetSelectedValue(this.UserId1, selectedValue) &&
          !BaseClasses.Utils.MiscUtils.SetSelectedValue(this.UserId1, BaseRolesTable.UserId0.Format(selectedValue)))
        {
          // The value does not exist in the list.
          string formattedValue = BaseRolesTable.UserId0.Format(selectedValue);

          ListItem selItem = new ListItem(formattedValue, selectedValue); selItem.Selected = true;
          this.UserId1.Items.Insert(0, selItem);
        }
      }
      // This is inserted last so the prompt always sits first, above any item inserted for a
      // missing value.
      this.UserId1.Items.Insert(0, new ListItem(this.Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));
    }
    
    public virtual void UserId1AddRecordLink_Click(object sender, ImageClickEventArgs args)
    {
      string url = "../Users/AddUsersPage.aspx";
      
          bool continuedRedirect = true;
       string closePopupEventHandlerFound = null;
       string closePopup = closePopupEventHandlerFound;
              try
              {
                      DbUtils.StartTransaction();
                      
                      // This throws when the URL has a placeholder and no record is available. The
                      // catch then cancels the redirect and shows the message.
                      url = this.ModifyRedirectUrl(url, "", false);
                      url = this.Page.ModifyRedirectUrl(url, "", false);
                      this.Page.CommitTransaction(sender);
                  }
              catch (Exception ex)
              {
                      this.Page.RollBackTransaction(sender);
                      
                       continuedRedirect = false;
                      this.Page.ErrorOnPage = true;
                      
                       BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                  }
              finally
              {
                      DbUtils.EndTransaction();
              }

              if (continuedRedirect)
              {
            // Ensure that controls are not cleared from the session
                  this.Page.ShouldSaveControlsToSession = true;
                  
                  this.Page.Response.Redirect(url);
            }
            else if (closePopup != null && !continuedRedirect)
            {
                  this.Page.ShouldSaveControlsToSession = true;
                  this.Page.CloseWindow(true);
              }
          }

    protected virtual void UserId1_SelectedIndexChanged(object sender, System.EventArgs args)
    {
      string fkValue = BaseClasses.Utils.MiscUtils.GetValueSelectedPageRequest(this.UserId1);
      if (fkValue != null && fkValue.Length > 0)
      {
        // This uses the same fallback as PopulateUserId1DropDownList, so a value posted from the
        // popup appears even when it is not in the loaded list.
        if (!BaseClasses.Utils.MiscUtils.SetSelectedValue(this.UserId1, fkValue) &&
          !BaseClasses.Utils.MiscUtils.SetSelectedValue(this.UserId1, BaseRolesTable.UserId0.Format(fkValue)))
        {
          // The value does not exist in the list. Add new item with the value in it.
          string formattedValue = BaseRolesTable.UserId0.Format(fkValue);

          ListItem selItem = new ListItem(formattedValue, fkValue); selItem.Selected = true;
          this.UserId1.Items.Insert(0, selItem);
        }
      }
    }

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

    public string RecordUniqueId
    {
      get
      {
        // This is held in ViewState so the record key survives postbacks when DataSource is
        // rebuilt.
        return (string)this.ViewState["BaseRolesRecordControl_Rec"];
      }

      set
      {
        this.ViewState["BaseRolesRecordControl_Rec"] = value;
      }
    }

    public RolesRecord DataSource
    {
      get
      {
        return (RolesRecord)this._DataSource;
      }

      set
      {
          this._DataSource = value;
      }
    }
    
    #region "Properties"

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

    public OrderBy CurrentSortOrder
    {
      get
      {
        return this._CurrentSortOrder;
      }
      set
      {
        this._CurrentSortOrder = value;
      }
    }

    public TextBox Role
    {
      get
      {
        return ((TextBox)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Role"));
      }
    }

    public Literal RoleLabel1
    {
      get
      {
        return ((Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RoleLabel1"));
      }
    }

    public Literal RolesTitle
    {
      get
      {
        return ((Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RolesTitle"));
      }
    }

    public DropDownList UserId1
    {
      get
      {
        return ((DropDownList)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "UserId1"));
      }
    }

    public ImageButton UserId1AddRecordLink
    {
      get
      {
        return ((ImageButton)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "UserId1AddRecordLink"));
      }
    }

    public Literal UserIDLabel1
    {
      get
      {
        return ((Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "UserIDLabel1"));
      }
    }

    #endregion
  
    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
    {
      RolesRecord rec = null;



      try
      {
        // A failure to load the record is treated as having no record.
        rec = this.GetRecord();
      }
      catch (Exception)
      {
      }
      // Only URLs with "{" placeholders need a record to substitute.
      if (rec == null && url.IndexOf("{") >= 0)
      {
        throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "velnelio"));
      }

      return this.ModifyRedirectUrl(url, arg, rec, bEncrypt);
    }

    
    public RolesRecord GetRecord()
    {
      
      // The in-memory record is preferred. Otherwise the key kept in ViewState reloads it across
      // postbacks.
      if (this.DataSource != null)
        return this.DataSource;
      
      if (this.RecordUniqueId != null)
        return BaseRolesTable.GetRecord(this.RecordUniqueId, true);
      
      return null;
    }

    public new BaseApplicationPage Page
    {
      get
      {
        return ((BaseApplicationPage)base.Page);
      }
    }


}
  
  
// Default implementation for the RolesRecordControl control on the SearchEditRolesPage page.
// Override any method from the BaseRolesRecordControl here.
public class RolesRecordControl : BaseRolesRecordControl
{
public RolesRecordControl()
{
    this.Init += new System.EventHandler(this.RolesSaveButton_Init);
}

protected virtual void RolesSaveButton_Init(object sender, System.EventArgs e)
{
    this.RolesSaveButton.Click += new System.Web.UI.ImageClickEventHandler(this.RolesSaveButton_Click);
}

/// <summary>
/// The Save button: saves the shown record in one transaction; a re-posted save is not run again.
/// </summary>
public virtual void RolesSaveButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
{
    try
    {
        BaseClasses.Utils.DbUtils.StartTransaction();
        if (!this.Page.IsPageRefresh)
        {
            this.SaveData();
        }
        this.Page.CommitTransaction(sender);
    }
    catch (System.Exception ex)
    {
        this.Page.RollBackTransaction(sender);
        this.Page.ErrorOnPage = true;
        BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
        BaseClasses.Utils.DbUtils.EndTransaction();
    }
}

public System.Web.UI.WebControls.ImageButton RolesSaveButton
{
    get
    {
        return (System.Web.UI.WebControls.ImageButton)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RolesSaveButton");
    }
}
}


}
