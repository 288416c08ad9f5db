#region "Imports"

using System;

using System.Collections;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Configuration;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Resources;
using BaseClasses.Utils;
using Utils = BaseClasses.Utils;
using BaseClasses.Web.UI.WebControls;

using testing.Business;
#endregion

namespace testing.UI.Controls.SearchEditRolesPage
{
/// <summary>
/// Record control for one role row at a time: the filters select a set of rows, and PageIndex picks
/// which of them is shown and edited.
/// </summary>
public class BaseRolesRecordControl : BaseApplicationRecordControl
{
        /// <summary>
        /// Hooks the lifecycle handlers. Init restores state and wires child events, Load saves the
        /// Ajax filter copies, and PreRender does the actual data load after all postback events
        /// have run.
        /// </summary>
        public BaseRolesRecordControl()
        {
          this.Init += new EventHandler(Control_Init);
          this.Load += new System.EventHandler(this.Control_Load);
					this.PreRender += new EventHandler(this.Control_PreRender);
        }

        /// <summary>
        /// Runs on every request. Restoring from session happens only on the first GET, so a
        /// postback keeps whatever the user posted instead of the stored values.
        /// </summary>
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
          // Setup the pagination events
          this.RolesPagination.FirstPage.Click += new ImageClickEventHandler(this.RolesPagination_FirstPage_Click);
          this.RolesPagination.LastPage.Click += new ImageClickEventHandler(this.RolesPagination_LastPage_Click);
          this.RolesPagination.NextPage.Click += new ImageClickEventHandler(this.RolesPagination_NextPage_Click);
          this.RolesPagination.PageSizeButton.Click += new EventHandler(this.RolesPagination_PageSizeButton_Click);
          this.RolesPagination.PreviousPage.Click += new ImageClickEventHandler(this.RolesPagination_PreviousPage_Click); 

          // Setup the filter and search events
          RoleFilter.SelectedIndexChanged += new EventHandler(this.RoleFilter_SelectedIndexChanged);
          UserIDFilter.SelectedIndexChanged += new EventHandler(this.UserIDFilter_SelectedIndexChanged);
          // Session holds the role filter as a '$'-joined string written by SaveControlsToSession.
          // For example, "$Admin$Guest" splits into "", "Admin" and "Guest", and the empty first
          // part is dropped.
          if (!this.Page.IsPostBack)
          {
  	        if (this.InSession(this.RoleFilter))
  	        {
                 
              object objRoleFilter= this.GetFromSession(this.RoleFilter);
              
              if (objRoleFilter != null)
              {
                  string strItemList = (String)objRoleFilter;
                  char [] delimeter = {'$'};
                  String[] SplitArray = strItemList.Split(delimeter);
                  int stringIndex = 0;
                  foreach (string item in SplitArray)
                  {
                      // Only the empty part at index 0, produced by the leading '$', is skipped;
                      // an empty part at any later index is still added.
                      if(stringIndex != 0 || !item.ToString().Equals("") ) 
                      {    
                        RoleFilter.Items.Add(item);
                        RoleFilter.Items.FindByValue(item).Selected = true;
                      }
                      stringIndex++;
                  }
                  // Selects every item in the list box, not only the restored ones, so any items
                  // already present in the markup end up selected too.
                  foreach (ListItem con in RoleFilter.Items)
                  {
                      con.Selected = true;
                  }
              }
           }
          }
          // Restores the search text the user had typed before leaving the page.
          if (!this.Page.IsPostBack)
          {
            if (this.InSession(this.RolesSearchArea))
            {
               this.RolesSearchArea.Text = (String) this.GetFromSession(this.RolesSearchArea);
            }
          }
          // Same '$'-string restore as the role filter, applied to the user filter list box.
          if (!this.Page.IsPostBack)
          {
  	        if (this.InSession(this.UserIDFilter))
  	        {
                 
              object objUserIDFilter= this.GetFromSession(this.UserIDFilter);
              
              if (objUserIDFilter != null)
              {
                  string strItemList = (String)objUserIDFilter;
                  char [] delimeter = {'$'};
                  String[] SplitArray = strItemList.Split(delimeter);
                  int stringIndex = 0;
                  foreach (string item in SplitArray)
                  {
                      // Skips only the leading empty part caused by the '$' prefix.
                      if(stringIndex != 0 || !item.ToString().Equals("") ) 
                      {    
                        UserIDFilter.Items.Add(item);
                        UserIDFilter.Items.FindByValue(item).Selected = true;
                      }
                      stringIndex++;
                  }
                  foreach (ListItem con in UserIDFilter.Items)
                  {
                      con.Selected = true;
                  }
              }
           }
          }

          // Setup the button events.
          this.RolesCopyButton.Click += new ImageClickEventHandler(this.RolesCopyButton_Click);
          this.RolesDeleteButton.Click += new ImageClickEventHandler(this.RolesDeleteButton_Click);
          this.RolesNewButton.Click += new ImageClickEventHandler(this.RolesNewButton_Click);
          this.RolesRefreshButton.Click += new ImageClickEventHandler(this.RolesRefreshButton_Click);
          this.RolesResetButton.Click += new ImageClickEventHandler(this.RolesResetButton_Click);
          this.RolesSaveButton.Click += new ImageClickEventHandler(this.RolesSaveButton_Click);

          // Registers the save button against the RolesRecordControlUpdatePanel parent, via the
          // page's RegisterPostBackTrigger, for postbacks from inside that panel.
          this.Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this,"RolesSaveButton"),   MiscUtils.GetParentControlObject(this, "RolesRecordControlUpdatePanel"));

          // Page Redirect Events.
          this.UserId1AddRecordLink.Attributes["RedirectUrl"] = this.UserId1AddRecordLink.Attributes["RedirectUrl"] + "?Target=" + this.UserId1.UniqueID + "&DFKA=LastName";
          // Opens the add-user page in a new 900x700 window on the client. The trailing "return
          // false" cancels the image button's own postback, so UserId1AddRecordLink_Click runs
          // only if that script is bypassed.
          this.UserId1AddRecordLink.Attributes["onClick"] = "window.open('" + UserId1AddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
          this.UserId1AddRecordLink.Click += new ImageClickEventHandler(UserId1AddRecordLink_Click);

          // Setup Field's Events
      
          this.RolesFilterButton.Button.Click += new System.EventHandler(this.RolesFilterButton_Click);
        
      
          this.RolesSearchButton.Button.Click += new System.EventHandler(this.RolesSearchButton_Click);
        
        
          // Drop-down change handlers keep a posted value selectable even when it is missing from
          // the reloaded list.
          this.Role.SelectedIndexChanged += new EventHandler(this.Role_SelectedIndexChanged);
      
      
          this.UserId1.SelectedIndexChanged += new EventHandler(this.UserId1_SelectedIndexChanged);
      

          // Read the persistent settings.
          if (this.InSession(this, "Order_By"))
            {
              this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
            }
          else
            {
              this.CurrentSortOrder = new OrderBy(true, true);
          }
            // Reads the page index with "0" as the default, before ClearControlsFromSession wipes
            // the session entries. All reads above must stay ahead of that clear, or the stored
            // values would be lost.
            this.PageIndex = System.Convert.ToInt32(this.GetFromSession(this, "Page_Index", System.Convert.ToString(0)));

          // Clear the session settings if this control is reset.   
          this.ClearControlsFromSession();
        }

        // 'Page_Load' event handler on this page is used for obtaining
        // values for the controls. This method is called every time
        // the page reloads on the browser.
        protected virtual void Control_Load(object sender, System.EventArgs e)
        { 
          // Save the current control values to session.
          this.SaveControlsToSession_Ajax();
          // Adds a client-side confirm with the localized DeleteConfirm text; if the user cancels,
          // the delete postback never happens.
          this.RolesDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "testing") + "'));"); 
        }

        // 'LoadData()' method is called to populate the record that comes from
        // database into this control so that it can be displayed on web page.
        public virtual void LoadData()
        {
        // Builds the filter clause first; its RunQuery flag decides below whether any lookup
        // happens at all.
        BaseClasses.Data.WhereClause wc = this.CreateWhereClause();
        // Looks up the panel by ID across the whole page; it is shown by default and hidden again
        // on each no-data path.
        Panel panel = (Panel)this.Page.FindControlRecursively("RolesRecordControlPanel");
        
        if(panel != null)
        {
          panel.Visible = true;
        }

      // Retrieve the record and assign it to the internal member variable.
      if(wc == null || !wc.RunQuery)
      {
        // An uncreated RolesRecord makes DataBind treat the view as a new record and fill the
        // drop-downs with column defaults.
        DataSource = new RolesRecord();

        // Hide the panel if we do not have data.
        if(panel != null)
        {
           panel.Visible = false;
        }
        return;
      }
      // Get the total number of records.
      this.TotalPages = BaseRolesTable.GetRecordCount(wc);
      // If the Navigate controls were pressed, advance to the next page.
      if (this.DisplayLastPage)
      {
        // The Last-page button only sets DisplayLastPage, so the real index is computed here from
        // the count. For example, 7 matches give PageIndex 6.
        this.PageIndex = this.TotalPages - 1;
      }
      // Get the OrderBy clause.
      OrderBy orders = this.CreateOrderBy();
      // Fetches the first batch of matching rows, sorted by CreateOrderBy, up to MAX_BATCH_SIZE;
      // each row is one "page", so PageIndex indexes straight into this array.
      RolesRecord[] recList = BaseRolesTable.GetRecords(wc, orders, BaseTable.MIN_PAGE_NUMBER, BaseTable.MAX_BATCH_SIZE);
      // No match: reset the index and key so a later Delete or Copy cannot act on a stale record.
      if (recList.Length == 0)
      {
        PageIndex = 0;
        DataSource = new RolesRecord();
        this.RecordUniqueId = null;

        // Hide the panel if we do not have data.
        if(panel != null)
        {
           panel.Visible = false;
        }
        return;
      }
      // Clamps the index into the fetched batch. For example, with 3 rows and PageIndex 5 from a
      // repeated Next click, PageIndex becomes 2; a negative index becomes 0.
      if (this.PageIndex >= recList.Length)
      {
        this.PageIndex = recList.Length - 1;
      }
      else if (this.PageIndex < 0)
      {
        this.PageIndex = 0;
      }
      // Reloads the chosen row by its key in XML form so DataSource is a full record rather than
      // the batch entry.
      this.DataSource = BaseRolesTable.GetRecord(recList[this.PageIndex].GetID().ToXmlString(), true);
        }

        // This function sets the values of controls based on
        // the values in the record.
        public override void DataBind() 
        {
          // Calling the base class method to first bind all the custom controls
          base.DataBind(); 
        
          // Make sure that the DataSource is initialized.
          if (this.DataSource == null) {
            return;
          }

          // When a created record with a different key than the stored RecordUniqueId is now
          // shown, the old checksum is cleared so it is not compared against the wrong row.
          if (this.DataSource.IsCreated && this.DataSource.GetID().ToXmlString() != this.RecordUniqueId) this.CheckSum = ""; // another record is shown now
          // Captures the record's checksum only when none is held. The value from the first load
          // is kept across postbacks and compared in SaveData to detect changes by others.
          if (this.DataSource.GetCheckSumValue() != null) {
            if (this.CheckSum == null || this.CheckSum.Trim().Length == 0) {
              this.CheckSum = this.DataSource.GetCheckSumValue().Value;
            }
          }
     
          // Pagination state is set from PageIndex and TotalPages as they stand after LoadData.
          BindPaginationControls();

          // Populate the record display fields                 
          
          ArrayList roleFilterList = new ArrayList();
        
        
        //Retriving Selected Roles From the Session String Seperated by "$"

        object objRoleFilter = GetFromSession(RoleFilter);
        // Rebuilds the selected-role list from the session string; the split includes the empty
        // part before the leading '$'.
        if (objRoleFilter != null)
        {
            string strRoleFilterItemList = (String)objRoleFilter;
            char[] delimeter = { '$' };
            string[] strArrRoleItemList = strRoleFilterItemList.Split(delimeter);

            foreach (string item in strArrRoleItemList)
            {
                roleFilterList.Add(item);
            }

        }
          // Repopulates the role filter with up to 500 distinct roles and passes the current
          // selection so it survives the rebuild.
          PopulateRoleFilter(Utils.MiscUtils.GetSelectedValueList(this.RoleFilter, roleFilterList), 500);
        
        
        
        
          
        
        
        
          {
            ArrayList userIDFilterList = new ArrayList();
        
        
        //Retriving Selected UsersIDs From the Session String Seperated by "$"

        object objUserIDFilter = GetFromSession(UserIDFilter);
        // Same session lookup for the user filter, kept in its own block so its locals do not
        // clash with the role-filter ones.
        if (objUserIDFilter != null)
        {
            string strUserIDFilterItemList = (String)objUserIDFilter;
            char[] delimeter = { '$' };
            string[] strArrUserIDItemList = strUserIDFilterItemList.Split(delimeter);

            foreach (string item in strArrUserIDItemList)
            {
                userIDFilterList.Add(item);
            }

        }
          // Repopulates the user filter with up to 500 users and keeps the current selection.
          PopulateUserIDFilter(Utils.MiscUtils.GetSelectedValueList(this.UserIDFilter, userIDFilterList), 500);
        
        
        
        // Chooses the drop-down value: the record's role if set, the column default for an
        // uncreated record, otherwise nothing selected.
        if (DataSource.RoleSpecified)
        {
        
        this.PopulateRoleDropDownList(this.DataSource.Role, 100);
        }
        else
        {
          if (! DataSource.IsCreated) 
          {
            this.PopulateRoleDropDownList(((BaseColumn)testing.Business.BaseRolesTable.Role).DefaultValue, 100);
          }
          else 
          {
            this.PopulateRoleDropDownList(null, 100);
          }
        }
        
        // Same three-way choice for the user drop-down, with the numeric UserId0 converted to a
        // string to match the list values.
        if (DataSource.UserId0Specified)
        {
        
        this.PopulateUserId1DropDownList(this.DataSource.UserId0.ToString(), 100);
        }
        else
        {
          if (! DataSource.IsCreated) 
          {
            this.PopulateUserId1DropDownList(((BaseColumn)testing.Business.BaseRolesTable.UserId0).DefaultValue, 100);
          }
          else 
          {
            this.PopulateUserId1DropDownList(null, 100);
          }
        }
        // Defaults to new and flips to existing only for a created record, whose key is then kept
        // in view state for Delete and GetRecord.
        this.IsNewRecord = true;
        if (DataSource.IsCreated) {
                this.IsNewRecord = false;
                this.RecordUniqueId =  this.DataSource.GetID().ToXmlString();
              }
          }
        }

  // This function sets up the pagination controls for the current page.
  protected virtual void BindPaginationControls()
  {
    // Setup the pagination controls.
    RolesPagination.FirstPage.Enabled = (this.PageIndex != 0);
    // Compares against TotalPages - 1, which is -1 when nothing matched, so the extra TotalPages
    // == 0 checks below are needed to disable Last and Next then.
    RolesPagination.LastPage.Enabled = (this.PageIndex != this.TotalPages - 1);
    if(this.TotalPages == 0)
      RolesPagination.LastPage.Enabled = false;
    RolesPagination.NextPage.Enabled = (this.PageIndex != this.TotalPages - 1);
    if(this.TotalPages == 0)
      RolesPagination.NextPage.Enabled = false;
    RolesPagination.PreviousPage.Enabled = (this.PageIndex != 0);

    // Shows a 1-based page number, or "0" when there are no pages.
    if(this.TotalPages > 0)
      RolesPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
    else
      RolesPagination.CurrentPage.Text = "0";
    RolesPagination.TotalPages.Text = this.TotalPages.ToString();

  }
  // function will Update all record(s) with controls data in the current class.
  public virtual void SaveData()
  {
    // Reloads the current record from the database so the checksum comparison below sees its
    // latest state.
    this.LoadData();

    // Optimistic concurrency: if the stored checksum differs from the freshly loaded one, another
    // user changed the row and the save is refused with a localized message. A null CheckSum skips
    // the check.
    if (this.DataSource.GetCheckSumValue() != null && this.CheckSum != null && CheckSum != this.DataSource.GetCheckSumValue().Value)
    {
        throw (new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "testing")));  
    }
    // Validate is empty in this class; a derived class can override it to block the save by
    // throwing.
    this.Validate(); 
    // GetUIData must run after LoadData, because it parses posted values into the freshly loaded
    // DataSource.
    this.GetUIData();
    // Saves only when parsing changed some value, which avoids a write for an unchanged form.
    if(this.DataSource.IsAnyValueChanged)
    {
      this.DataSource.Save();
    }
    // Flags a reload for PreRender and clears the checksum so the next DataBind captures the saved
    // row's new checksum.
    this.DataChanged = true;
    this.ResetData = true;
    this.CheckSum = "";
  }

  // This function gets data from all the custom fields on the page.
  public virtual void GetUIData()
  {
    
      this.DataSource.Parse(Utils.MiscUtils.GetValueSelectedPageRequest(this.Role), testing.Business.BaseRolesTable.Role);
  

  

  



    
      this.DataSource.Parse(Utils.MiscUtils.GetValueSelectedPageRequest(this.UserId1), testing.Business.BaseRolesTable.UserId0);
  

  

  

}


  ///<summary>
  /// This function creates the OrderBy object from the values entered by the user.
  ///</summary>  
  public virtual BaseClasses.Data.OrderBy CreateOrderBy()
  {
    //Note:only simple column ordering is supported in the default implementation of this function.
    return this.CurrentSortOrder;
  }

  // This function creates the 'WhereClause' for the current record based on the 
  // user selections from the UI.
public virtual BaseClasses.Data.WhereClause CreateWhereClause()
  {
    // Clears the table's inner filter so a filter left over from an earlier call does not narrow
    // this query.
    RolesTable.Instance.InnerFilter = null;
    BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();
    

    // Selected roles are ORed with one another and the group is ANDed into the main clause.
    if (Utils.MiscUtils.IsValueSelected(this.RoleFilter) )
    {
    BaseClasses.Data.WhereClause roleFilterClause=new  BaseClasses.Data.WhereClause();
    int roleFilterSelectedCount=0;
      foreach (ListItem item in this.RoleFilter.Items)
      {
        if (item.Selected) {
                roleFilterSelectedCount++;
              }
      }
      // When "--ANY--" or "--PLEASE_SELECT--" is selected together with real values, it is
      // unselected and left out. For example, {--ANY--, Admin, Guest} gives Role = Admin OR Role =
      // Guest.
      foreach (ListItem listItem in this.RoleFilter.Items)
      {if (listItem.Selected)
            {
              if (listItem.Value  == "--ANY--" || listItem.Value  == "--PLEASE_SELECT--")
              {
              if (roleFilterSelectedCount > 1)
                {
                listItem.Selected = false;
                }
              }
            }
            if (listItem.Selected)
            {roleFilterClause.iOR(testing.Business.BaseRolesTable.Role, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, listItem.Value , false, false);}
      }
      wc.iAND(roleFilterClause);
    }
  

  
    // The search box adds a case-insensitive starts-with condition on Role.
    if (Utils.MiscUtils.IsValueSelected(this.RolesSearchArea) )
    {
        // Strips the "..." that suggestion entries carry, so a picked suggestion such as
        // "...Admin" searches for "Admin". The stripped text is written back into the box.
        if (RolesSearchArea.Text.StartsWith("..."))
        {RolesSearchArea.Text = RolesSearchArea.Text.Substring(3, RolesSearchArea.Text.Length - 3);}
        if (RolesSearchArea.Text.EndsWith("..."))
        {RolesSearchArea.Text = RolesSearchArea.Text.Substring(0, RolesSearchArea.Text.Length - 3);}
        // Rechecked because stripping "..." can leave the box empty.
        if (Utils.MiscUtils.IsValueSelected(this.RolesSearchArea) )
        {
    BaseClasses.Data.WhereClause searchClause=new  BaseClasses.Data.WhereClause();
      // Uses the box's value, with the session copy passed to GetSelectedValue alongside it.
      searchClause.iOR(testing.Business.BaseRolesTable.Role, BaseClasses.Data.BaseFilter.ComparisonOperator.Starts_With, Utils.MiscUtils.GetSelectedValue(this.RolesSearchArea, GetFromSession(this.RolesSearchArea)) , true, false);
      wc.iAND(searchClause);
        }
    }
  

  

  

  

  

  
    // Selected users are ORed on UserId0, with the same handling of "--ANY--" and
    // "--PLEASE_SELECT--" mixed with real values.
    if (Utils.MiscUtils.IsValueSelected(this.UserIDFilter) )
    {
    BaseClasses.Data.WhereClause userIDFilterClause=new  BaseClasses.Data.WhereClause();
    int userIDFilterSelectedCount=0;
      foreach (ListItem item1 in this.UserIDFilter.Items)
      {
        if (item1.Selected) {
                userIDFilterSelectedCount++;
              }
      }
      foreach (ListItem listItem1 in this.UserIDFilter.Items)
      {if (listItem1.Selected)
            {
              if (listItem1.Value  == "--ANY--" || listItem1.Value  == "--PLEASE_SELECT--")
              {
              if (userIDFilterSelectedCount > 1)
                {
                listItem1.Selected = false;
                }
              }
            }
            if (listItem1.Selected)
            {userIDFilterClause.iOR(testing.Business.BaseRolesTable.UserId0, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, listItem1.Value , false, false);}
      }
      wc.iAND(userIDFilterClause);
    }
    // A selection in any filter, or a stored session value for one, returns the clause with
    // RunQuery left as it is.
    if(Utils.MiscUtils.IsValueSelected(this.RoleFilter) || this.InSession(this.RoleFilter) || Utils.MiscUtils.IsValueSelected(this.RolesSearchArea) || this.InSession(this.RolesSearchArea) || Utils.MiscUtils.IsValueSelected(this.UserIDFilter) || this.InSession(this.UserIDFilter) )
    {
      return (wc);
    }
    // With no filter active, RunQuery is turned off; LoadData then shows a blank record unless the
    // query-string branch below changes things.
    wc.RunQuery = false;
  {
    // A "Roles" query-string value asks for one specific row by primary key.
    string tmpStr = Page.Request.QueryString["Roles"];
    if (tmpStr != null && tmpStr.Length > 0)
    {
      // Stores the requested key in session under "SelectedID".
      System.Web.HttpContext.Current.Session["SelectedID"] = tmpStr;
      // Accepts the key either as an XML key, reading its RoleID column, or as a raw RoleID value.
      if ( BaseClasses.Data.KeyValue.IsXmlKey(tmpStr) )
      {
        BaseClasses.Data.KeyValue pkValue = BaseClasses.Data.KeyValue.XmlToKey(tmpStr);
        wc.iAND(BaseRolesTable.RoleID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, pkValue.GetColumnValue(BaseRolesTable.RoleID).ToString());
      }else{
        wc.iAND(BaseRolesTable.RoleID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, tmpStr);
      }
      return (wc);
    }else{
    return(wc);
    }
  }
  }

  // This function creates the 'WhereClause' based on the input from the UI.
  public virtual BaseClasses.Data.WhereClause CreateWhereClause(string searchText , string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
  {
    RolesTable.Instance.InnerFilter = null;
    BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();
    //Code for searching
  String temp_Try_AppRelativeVirtualPath=(String) System.Web.HttpContext.Current.Session["AppRelatvieVirtualPath"];



// Reads the Ajax role value under a key made of the session ID, the stored path and the
// "RoleFilter_Ajax" name that SaveControlsToSession_Ajax passes to SaveToSession. Only a single
// selected value is used, as an equality on Role.
String temp_Try_RoleFilter=(String)  System.Web.HttpContext.Current.Session[System.Web.HttpContext.Current.Session.SessionID + temp_Try_AppRelativeVirtualPath+"RoleFilter_Ajax"];
if(Utils.MiscUtils.IsValueSelected(temp_Try_RoleFilter))
							wc.iAND(testing.Business.BaseRolesTable.Role, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, temp_Try_RoleFilter  , false, false);
  

  
    // The search condition applies only when the call says it comes from RolesSearchArea.
    if (Utils.MiscUtils.IsValueSelected(searchText)  && fromSearchControl=="RolesSearchArea")
    {
        string strSearchTextTemp;
        strSearchTextTemp = searchText;
        // Strips "..." like the control-based overload. For example, "...adm" becomes "adm", then
        // is trimmed.
        if (searchText.StartsWith("..."))
        {strSearchTextTemp = searchText.Substring(3, searchText.Length - 3);}
        if (searchText.EndsWith("..."))
        {strSearchTextTemp = searchText.Substring(0, searchText.Length - 3);}
        strSearchTextTemp = strSearchTextTemp.Trim();
        if (Utils.MiscUtils.IsValueSelected(searchText) )
        {
    BaseClasses.Data.WhereClause searchClause=new  BaseClasses.Data.WhereClause();
      // In words-starting mode the clause ORs a Contains match with a Starts_With match on the
      // separators followed by the text. Any other mode uses a plain starts-with on Role.
      if(StringUtils.InvariantLCase(AutoTypeAheadSearch).Equals("wordsstartingwithsearchstring")){
                searchClause.iOR(testing.Business.BaseRolesTable.Role, BaseClasses.Data.BaseFilter.ComparisonOperator.Contains, strSearchTextTemp, true, false);
		        searchClause.iOR(testing.Business.BaseRolesTable.Role, BaseClasses.Data.BaseFilter.ComparisonOperator.Starts_With, AutoTypeAheadWordSeparators+ strSearchTextTemp, true, false);							
        }
      else{
                searchClause.iOR(testing.Business.BaseRolesTable.Role, BaseClasses.Data.BaseFilter.ComparisonOperator.Starts_With, strSearchTextTemp, true, false);							
        }
      wc.iAND(searchClause);
        }
    }
  

  

  



// Adds the Ajax user value, if any, as an equality on UserId0, read the same way as the role
// value.
String temp_Try_UserIDFilter=(String)  System.Web.HttpContext.Current.Session[System.Web.HttpContext.Current.Session.SessionID + temp_Try_AppRelativeVirtualPath+"UserIDFilter_Ajax"];
if(Utils.MiscUtils.IsValueSelected(temp_Try_UserIDFilter))
							wc.iAND(testing.Business.BaseRolesTable.UserId0, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, temp_Try_UserIDFilter  , false, false);
  

  return (wc);
}
  
  
  
  
  

  // This method generates the list of the suggested words which might be shown
  // in the search control when the user is typing.
  public virtual string[] GetAutoCompletionList_RolesSearchArea(string prefixText, int count)
            {
              System.Collections.ArrayList resultList = new System.Collections.ArrayList();
              string interimSearchString;
              int i = 0;
              // Uses the session-based overload with words-starting mode and non-alphanumeric
              // characters as word separators.
              BaseClasses.Data.WhereClause wc = CreateWhereClause(prefixText, "RolesSearchArea", "WordsStartingWithSearchString", "[^a-zA-Z0-9]");
              // Reads at most 5 batches of 100 rows, so no more than 500 rows are scanned for one
              // keystroke.
              while (resultList.Count < count && i<5)
              {
                // The loop counter is passed as the page number, so each pass fetches the next 100
                // rows with no sort order.
                testing.Business.RolesRecord[] recs = BaseRolesTable.GetRecords(wc, null, i, 100);
                interimSearchString = "";
                foreach (testing.Business.RolesRecord rec in recs)
                {
                  if (resultList.Count >= count)
                  {
                    break;
                  }
                  interimSearchString = rec.Format(BaseRolesTable.Role);
                  // Case-insensitive containment check; rows that matched only through the
                  // database condition but lack the text are skipped.
                  if (StringUtils.InvariantUCase(interimSearchString).Contains(StringUtils.InvariantUCase(prefixText)))
                  {
                      FormatSuggestions(prefixText, interimSearchString, 50, "AtBeginningOfMatchedString", "WordsStartingWithSearchString", "[^a-zA-Z0-9]", resultList);
                  }
                }
                // A short batch means the rows are used up, so the loop stops early.
                if (recs.Length < 100)
                { break; }
                i++;
              }
              // Sorts the suggestions alphabetically and copies them into a string array for the
              // caller.
              resultList.Sort();
              string[] resultListArray = new string[resultList.Count];
              Array.Copy(resultList.ToArray(), resultListArray, resultList.Count);
              return resultListArray;
            }

    /// <summary>
    /// Builds one display string of at most columnLength characters around the match of prefixText
    /// in resultItem and adds it to resultList unless already there. Returns true only when a new
    /// entry was added.
    /// </summary>
    public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
      {
            // Case-insensitive first position of the typed text, or -1 when it does not occur.
            int foundAt = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
            string itemToBeDisplayed = null;
        
            bool foundAtWordBeginning = false;
            bool isSuggestionMade = false; 
            //Get the word which has the prefixText from the resultItem.
            if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && foundAt != 0)
            {
              Regex wordStartsWithRegex = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
              if (wordStartsWithRegex.IsMatch(resultItem))
              {
                  foundAt = wordStartsWithRegex.Match(resultItem).Index;
                  foundAtWordBeginning = true;
              }
              // When the separator found is not a space, the start moves back to the beginning of
              // the non-space run. For "Super-Admin" and "adm" the match "Super-Adm" starts at 0,
              // so the whole item is shown.
              if (foundAt >= 0 && resultItem[foundAt].ToString() != " ")
              {
                  Regex wordStartsWithRegex1 = new Regex(@"\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                  if (wordStartsWithRegex1.IsMatch(resultItem))
                  {
                      foundAt = wordStartsWithRegex1.Match(resultItem).Index;
                      foundAtWordBeginning = true;
                  }
              }
            }

            // Continues only for a match at the start, at a word beginning, or in anywhere mode;
            // otherwise nothing is added and false is returned.
            if(foundAt ==0 || foundAtWordBeginning || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
            {
            // Display mode "AtBeginningOfMatchedString" shows text from the match onward, with a
            // leading "..." when the match is not at position 0.
            if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
            {
                Regex wordStartsWithRegex = new Regex(@"\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                // In anywhere mode the start moves back to the beginning of the word that contains
                // the match.
                if( StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
                {
                if (wordStartsWithRegex.IsMatch(resultItem))
                {
                    foundAt = wordStartsWithRegex.Match(resultItem).Index;
                    foundAtWordBeginning = true;
                }
                }
                // Fits when the rest of the item is at most columnLength. For example, "Super
                // Admin" with the match at 5 gives "... Admin".
                if ((resultItem.Length - foundAt) <= columnLength)
                {
                    if (foundAt == 0)
                        itemToBeDisplayed = resultItem;
                    else
                        itemToBeDisplayed = "..." + resultItem.Substring(foundAt, resultItem.Length - foundAt);
                }
                else
                {
                    // Too long: cut so the result is exactly columnLength. With 50, the result is
                    // 47 characters plus "...", or "..." plus 44 characters plus "..." when the
                    // match is not at 0.
                    if (foundAt == 0)
                        itemToBeDisplayed = resultItem.Substring(foundAt, (columnLength - 3)) + "...";
                    else
                        itemToBeDisplayed = "..." + resultItem.Substring(foundAt, (columnLength - 6)) + "...";
                }
            }
            else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
            {
                // Display mode "InMiddleOfMatchedString" centres a columnLength window on the
                // match; half is 25 for a length of 50.
                int half = (int)(columnLength / 2);
                if (resultItem.Length <= columnLength)
                { itemToBeDisplayed = resultItem; }
                else if ((foundAt + prefixText.Length) == columnLength)
                { itemToBeDisplayed = resultItem.Substring(0, columnLength) + "..."; }
                else if ((resultItem.Length - foundAt) < (columnLength - half))
                { itemToBeDisplayed = "..." + resultItem.Substring((resultItem.Length - columnLength), columnLength); }
                else if (foundAt <= half)
                { itemToBeDisplayed = resultItem.Substring(0, columnLength) + "..."; }
                else
                { itemToBeDisplayed = "..." + resultItem.Substring((foundAt - half), columnLength) + "..."; }

            }
            else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
            {
                // Display mode "AtEndOfMatchedString" moves to the first whitespace after the
                // match start, or to the end of the item, and shows text up to that point.
                Regex wordEndsWithRegex = new Regex(@"\s", RegexOptions.IgnoreCase);
                if (wordEndsWithRegex.IsMatch(resultItem, (foundAt + 1)))
                {
                    foundAt = wordEndsWithRegex.Match(resultItem, (foundAt + 1)).Index;
                }
                else
                {
                    foundAt = resultItem.Length;
                }

                if (foundAt > resultItem.Length)
                { foundAt = resultItem.Length; }

                // Ends within the limit: show from the start, with "..." when the item goes on.
                // Otherwise show the last columnLength - 3 or columnLength - 6 characters before
                // the end point, with ellipses.
                if (foundAt <= columnLength)
                { 
                  if(foundAt == resultItem.Length)
                    itemToBeDisplayed = resultItem.Substring(0, foundAt);
                  else
                    itemToBeDisplayed = resultItem.Substring(0, foundAt) + "..."; 
                }
                else if (foundAt == resultItem.Length)
                { itemToBeDisplayed = "..." +  resultItem.Substring(foundAt - (columnLength - 3), (columnLength - 3)); }
                else
                { itemToBeDisplayed = "..." +  resultItem.Substring(foundAt - (columnLength - 6), (columnLength - 6)) + "..."; }
            }

            // Finds the typed text in the trimmed string as the anchor for cutting at line breaks;
            // 0 is used when it is no longer present.
            int indexOfSearchText = itemToBeDisplayed.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
            if (indexOfSearchText < 0) indexOfSearchText = 0;
            // Cuts the string at the first line break at or after the anchor, keeping a trailing
            // "..." marker if one was there.
            Regex findPreviousLineBreak = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase);
            int previousLineBreak = -1;
            if (findPreviousLineBreak.IsMatch(itemToBeDisplayed, indexOfSearchText))
            { previousLineBreak = findPreviousLineBreak.Match(itemToBeDisplayed, indexOfSearchText).Index; }
            if (previousLineBreak > -1)
            {
                if (itemToBeDisplayed.EndsWith("..."))
                {
                    itemToBeDisplayed = itemToBeDisplayed.Substring(0, previousLineBreak) + "...";
                }
                else
                {
                    itemToBeDisplayed = itemToBeDisplayed.Substring(0, previousLineBreak);
                }
            }
         
            // The right-to-left search from the anchor finds the last line break before the match.
            // Text up to and including it is dropped, and a leading "..." marker is kept if one
            // was there.
            Regex findNextLineBreak = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
            int nextLineBreak = -1;
            if (findNextLineBreak.IsMatch(itemToBeDisplayed, indexOfSearchText))
            { nextLineBreak = findNextLineBreak.Match(itemToBeDisplayed, indexOfSearchText).Index; }
            if (nextLineBreak > -1)
            {
                if (itemToBeDisplayed.StartsWith("..."))
                {   
                    itemToBeDisplayed = "..." + itemToBeDisplayed.Substring(nextLineBreak + findNextLineBreak.Match(itemToBeDisplayed, indexOfSearchText).Length);
                }
                else
                {
                    itemToBeDisplayed = itemToBeDisplayed.Substring(nextLineBreak + findNextLineBreak.Match(itemToBeDisplayed, indexOfSearchText).Length);
                }
            }
            
            // Skips duplicates so several rows with the same role give one suggestion.
            if (itemToBeDisplayed != null && !(resultList.Contains(itemToBeDisplayed)))
            {
                resultList.Add(itemToBeDisplayed);
                isSuggestionMade = true;
            }
        }
            return isSuggestionMade;
        }
  
  
  
  

  

  

   // The following code is for the multi select list style filter Role.
   protected virtual void PopulateRoleFilter(ArrayList selectedValue, int maxItems)
    {
      WhereClause wc = new WhereClause();
      OrderBy orderBy = new OrderBy(false, true);
      orderBy.Add(testing.Business.BaseRolesTable.Role, OrderByItem.OrderDir.Asc);

      // GetValues is given an empty where clause, so the list is not narrowed by the other
      // filters.
      string[] values = BaseRolesTable.GetValues(testing.Business.BaseRolesTable.Role, wc, orderBy, maxItems);
      this.RoleFilter.Items.Clear();
      foreach (string val in values)
      {
        string valueToShow;
        // Boolean columns show the raw value; other types show the column's formatted text, while
        // the raw value stays as the item value for filtering.
        if(testing.Business.BaseRolesTable.Role.IsColumnValueTypeBoolean())
        {
          valueToShow = val;
        }else{
          valueToShow = testing.Business.BaseRolesTable.Role.Format(val);
        }

    ListItem newItem = new ListItem(valueToShow, val);
    this.RoleFilter.Items.Add(newItem);

  }
      // Selection is restored before the "All" item is inserted.
      Utils.MiscUtils.SetSelectedValue(RoleFilter, selectedValue);

      // Add the All item to this list.
      this.RoleFilter.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:All", "testing"), "--ANY--"));
      // With no selection left, "--ANY--" is selected so the list always shows a choice.
      if (RoleFilter.SelectedValue == null || RoleFilter.SelectedValue.Trim() == "")
      {
        this.RoleFilter.SelectedValue = "--ANY--";

      }
    }
   // The following code is for the multi select list style filter UserID.
   protected virtual void PopulateUserIDFilter(ArrayList selectedValue, int maxItems)
    {
      WhereClause wc = new WhereClause();
      OrderBy orderBy = new OrderBy(false, true);
      orderBy.Add(testing.Business.BaseUsersTable.LastName, OrderByItem.OrderDir.Asc);

      string otherValue = Page.GetResourceValue("Txt:Other", "testing");
      this.UserIDFilter.Items.Clear();
    // Starts at row 0 with an empty where clause, so all users are candidates.
    foreach (testing.Business.UsersRecord itemValue in BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems))
    {
        string value = null;
        string text = otherValue;
      // A user without UserId0 is listed under the localized "Other" text with a null value.
      if (itemValue.UserId0Specified) 
      {
          value = itemValue.UserId0.ToString();
        text = itemValue.Format(BaseUsersTable.LastName);
      }
      ListItem newItem = new ListItem(text, value);
      // ListItem equality compares text and value, so a repeated "Other" entry, or another user
      // with the same name and ID, is added only once.
      if (this.UserIDFilter.Items.IndexOf(newItem) < 0) 
      {
        this.UserIDFilter.Items.Add(newItem);
      }
    }
      // Restores the selection, then adds "All" at the top as the fallback choice.
      Utils.MiscUtils.SetSelectedValue(UserIDFilter, selectedValue);

      // Add the All item to this list.
      this.UserIDFilter.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:All", "testing"), "--ANY--"));
      if (UserIDFilter.SelectedValue == null || UserIDFilter.SelectedValue.Trim() == "")
      {
        this.UserIDFilter.SelectedValue = "--ANY--";

      }
    }
  
  
  
  

  

  

  // This function creates the where clause based on the values selected
  // on the filter panel.
  public virtual BaseClasses.Data.WhereClause CreateWhereClause_RoleFilter()
  {
    BaseClasses.Data.WhereClause wc;
    wc = new BaseClasses.Data.WhereClause();
  

  
    // Same "..." stripping and starts-with search as CreateWhereClause; note that it rewrites the
    // search box text.
    if (Utils.MiscUtils.IsValueSelected(this.RolesSearchArea) )
    {
        if (RolesSearchArea.Text.StartsWith("..."))
        {RolesSearchArea.Text = RolesSearchArea.Text.Substring(3, RolesSearchArea.Text.Length - 3);}
        if (RolesSearchArea.Text.EndsWith("..."))
        {RolesSearchArea.Text = RolesSearchArea.Text.Substring(0, RolesSearchArea.Text.Length - 3);}
        if (Utils.MiscUtils.IsValueSelected(this.RolesSearchArea) )
        {
    BaseClasses.Data.WhereClause searchClause=new  BaseClasses.Data.WhereClause();
      searchClause.iOR(testing.Business.BaseRolesTable.Role, BaseClasses.Data.BaseFilter.ComparisonOperator.Starts_With, Utils.MiscUtils.GetSelectedValue(this.RolesSearchArea, GetFromSession(this.RolesSearchArea)) , true, false);
      wc.iAND(searchClause);
        }
    }
  
  
  
  

    // Selected users are ORed, with a mixed-in "--ANY--" or "--PLEASE_SELECT--" entry dropped.
    if (Utils.MiscUtils.IsValueSelected(this.UserIDFilter) )
    {
    BaseClasses.Data.WhereClause userIDFilterClause=new  BaseClasses.Data.WhereClause();
    int userIDFilterSelectedCount=0;
      foreach (ListItem item12 in this.UserIDFilter.Items)
      {
        if (item12.Selected) {
                userIDFilterSelectedCount++;
              }
      }
      foreach (ListItem listItem12 in this.UserIDFilter.Items)
      {if (listItem12.Selected)
            {
              if (listItem12.Value  == "--ANY--" || listItem12.Value  == "--PLEASE_SELECT--")
              {
              if (userIDFilterSelectedCount > 1)
                {
                listItem12.Selected = false;
                }
              }
            }
            if (listItem12.Selected)
            {userIDFilterClause.iOR(testing.Business.BaseRolesTable.UserId0, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, listItem12.Value , false, false);}
      }
      wc.iAND(userIDFilterClause);
    }
    return wc;
  }
  
  
  
  // This function creates the where clause based on the values selected
  // on the filter panel.
  public virtual BaseClasses.Data.WhereClause CreateWhereClause_RolesSearchArea()
  {
    BaseClasses.Data.WhereClause wc;
    wc = new BaseClasses.Data.WhereClause();
  

    // Same OR group over the selected roles, ANDed with the user group below.
    if (Utils.MiscUtils.IsValueSelected(this.RoleFilter) )
    {
    BaseClasses.Data.WhereClause roleFilterClause=new  BaseClasses.Data.WhereClause();
    int roleFilterSelectedCount=0;
      foreach (ListItem item1 in this.RoleFilter.Items)
      {
        if (item1.Selected) {
                roleFilterSelectedCount++;
              }
      }
      foreach (ListItem listItem1 in this.RoleFilter.Items)
      {if (listItem1.Selected)
            {
              if (listItem1.Value  == "--ANY--" || listItem1.Value  == "--PLEASE_SELECT--")
              {
              if (roleFilterSelectedCount > 1)
                {
                listItem1.Selected = false;
                }
              }
            }
            if (listItem1.Selected)
            {roleFilterClause.iOR(testing.Business.BaseRolesTable.Role, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, listItem1.Value , false, false);}
      }
      wc.iAND(roleFilterClause);
    }
  
  

  

  

  

  

  
    if (Utils.MiscUtils.IsValueSelected(this.UserIDFilter) )
    {
    BaseClasses.Data.WhereClause userIDFilterClause=new  BaseClasses.Data.WhereClause();
    int userIDFilterSelectedCount=0;
      foreach (ListItem item2 in this.UserIDFilter.Items)
      {
        if (item2.Selected) {
                userIDFilterSelectedCount++;
              }
      }
      foreach (ListItem listItem2 in this.UserIDFilter.Items)
      {if (listItem2.Selected)
            {
              if (listItem2.Value  == "--ANY--" || listItem2.Value  == "--PLEASE_SELECT--")
              {
              if (userIDFilterSelectedCount > 1)
                {
                listItem2.Selected = false;
                }
              }
            }
            if (listItem2.Selected)
            {userIDFilterClause.iOR(testing.Business.BaseRolesTable.UserId0, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, listItem2.Value , false, false);}
      }
      wc.iAND(userIDFilterClause);
    }
    return wc;
  }
  
  
  // This function creates the where clause based on the values selected
  // on the filter panel.
  public virtual BaseClasses.Data.WhereClause CreateWhereClause_UserIDFilter()
  {
    BaseClasses.Data.WhereClause wc;
    wc = new BaseClasses.Data.WhereClause();
  

    if (Utils.MiscUtils.IsValueSelected(this.RoleFilter) )
    {
    BaseClasses.Data.WhereClause roleFilterClause=new  BaseClasses.Data.WhereClause();
    int roleFilterSelectedCount=0;
      foreach (ListItem item3 in this.RoleFilter.Items)
      {
        if (item3.Selected) {
                roleFilterSelectedCount++;
              }
      }
      foreach (ListItem listItem3 in this.RoleFilter.Items)
      {if (listItem3.Selected)
            {
              if (listItem3.Value  == "--ANY--" || listItem3.Value  == "--PLEASE_SELECT--")
              {
              if (roleFilterSelectedCount > 1)
                {
                listItem3.Selected = false;
                }
              }
            }
            if (listItem3.Selected)
            {roleFilterClause.iOR(testing.Business.BaseRolesTable.Role, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, listItem3.Value , false, false);}
      }
      wc.iAND(roleFilterClause);
    }
  

    // Search condition with the same "..." stripping; it writes the stripped text back into the
    // box.
    if (Utils.MiscUtils.IsValueSelected(this.RolesSearchArea) )
    {
        if (RolesSearchArea.Text.StartsWith("..."))
        {RolesSearchArea.Text = RolesSearchArea.Text.Substring(3, RolesSearchArea.Text.Length - 3);}
        if (RolesSearchArea.Text.EndsWith("..."))
        {RolesSearchArea.Text = RolesSearchArea.Text.Substring(0, RolesSearchArea.Text.Length - 3);}
        if (Utils.MiscUtils.IsValueSelected(this.RolesSearchArea) )
        {
    BaseClasses.Data.WhereClause searchClause=new  BaseClasses.Data.WhereClause();
      searchClause.iOR(testing.Business.BaseRolesTable.Role, BaseClasses.Data.BaseFilter.ComparisonOperator.Starts_With, Utils.MiscUtils.GetSelectedValue(this.RolesSearchArea, GetFromSession(this.RolesSearchArea)) , true, false);
      wc.iAND(searchClause);
        }
    }
  
  

  

  

  

  

  return wc;
}
  
  // No validation is needed for this type of control.
  public virtual void Validate() {}
  // Deletes the record in the database and all the records that descends from this.
  public virtual void Delete() {
    // A new record has no row to delete, so nothing is done.
    if (IsNewRecord) {
      return;
    }
    // The key comes from RecordUniqueId, set by DataBind for a created record, not from the posted
    // form.
    BaseClasses.Data.KeyValue pkValue = BaseClasses.Data.KeyValue.XmlToKey(this.RecordUniqueId);
    BaseRolesTable.DeleteRecord(pkValue);
  }
  
    #region "Event Handlers"
    
    /// <summary>
    /// Reloads and rebinds after all postback events, in its own transaction. An exception here
    /// becomes a script alert instead of an error page.
    /// </summary>
    private void Control_PreRender(object sender, EventArgs e)
    {
      //Load data from each datasource and refresh the output controls (out enabled fields) based on current data values
      //Add client side alert for critical errors
        try
		{
		  DbUtils.StartTransaction();
		  // Skips the reload when a handler flagged an error, so the user's posted values stay on
		  // screen. Otherwise it reloads only on refresh or when DataChanged or ResetData is set.
		  if (!Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged == true || this.ResetData == true))
            {
              this.LoadData();
              this.DataBind();
            }
		  }
		catch(Exception ex) 
		{
    		Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
		}
		finally 
		{
			DbUtils.EndTransaction();
		}
    }

  /// <summary>
  /// Saves filter, search, sort and page state to session so Control_Init can restore it on the
  /// next GET of the page.
  /// </summary>
  protected override void SaveControlsToSession()
  {
    // Call the base method to save the controls on the user control.
    base.SaveControlsToSession();

    // Save Field Controls to Session
    
      ArrayList roleFilter_SelectedValue = Utils.MiscUtils.GetSelectedValueList(this.RoleFilter, null);
      // Each selected value is prefixed with '$'. For example, Admin and Guest give
      // "$Admin$Guest", and no selection gives "".
      string roleFilter_ValueStr = "";   

      if (roleFilter_SelectedValue != null)
      {
        foreach (string multiple_value in roleFilter_SelectedValue)
        {
          roleFilter_ValueStr = roleFilter_ValueStr + "$" + multiple_value;
        }
      } 

      this.SaveToSession(this.RoleFilter, roleFilter_ValueStr);
  

  

  

  
      this.SaveToSession(this.RolesSearchArea, this.RolesSearchArea.Text);
  

  

  
      // User filter selections are stored in the same '$' format.
      ArrayList userIDFilter_SelectedValue = Utils.MiscUtils.GetSelectedValueList(this.UserIDFilter, null);
      string userIDFilter_ValueStr = "";   

      if (userIDFilter_SelectedValue != null)
      {
        foreach (string multiple_value in userIDFilter_SelectedValue)
        {
          userIDFilter_ValueStr = userIDFilter_ValueStr + "$" + multiple_value;
        }
      } 

      this.SaveToSession(this.UserIDFilter, userIDFilter_ValueStr);
  

  

  


    // Save the sort state.
     if (this.CurrentSortOrder != null)
     {
        // The sort is stored as XML, which Control_Init reads back with OrderBy.FromXmlString.
        this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
     }
    
     // Page index is stored as a string and converted with Convert.ToInt32 in Control_Init.
     this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
  }

  //Saves controls to the session.
  protected void SaveControlsToSession_Ajax()
  {
    
    // Stores single-value copies under the "_Ajax" names; for a multi-select list SelectedValue
    // holds only the first selected item.
    this.SaveToSession("RoleFilter_Ajax", this.RoleFilter.SelectedValue);
  

  
    // Stores the raw search box text, which the session-based overload does not read.
    this.SaveToSession("RolesSearchArea_Ajax", this.RolesSearchArea.Text);
  

  
    this.SaveToSession("UserIDFilter_Ajax", this.UserIDFilter.SelectedValue);
  

  
    //This session variable is used to store the AppRelatvieVirtualPath value which can be accessed in static webmethods which does not have access to request context.

    System.Web.HttpContext.Current.Session["AppRelatvieVirtualPath"] = this.Page.AppRelativeVirtualPath;
  }

  // Clear all the search controls from session.
  protected override void ClearControlsFromSession()
  {
    // Call the base method to clear the controls from session.
    base.ClearControlsFromSession();

    // Clear the Field control session values.
    
    this.RemoveFromSession(this.RoleFilter);
  

  

  

  
    // Removes the role filter, search and user filter entries and the page index; the "Order_By"
    // entry is not removed here.
    this.RemoveFromSession(this.RolesSearchArea);
  

  

  

  
    this.RemoveFromSession(this.UserIDFilter);
  

  

  

    // Remove the persistent state.
    this.RemoveFromSession(this, "Page_Index");
  }

  /// <summary>
  /// Restores per-control state on postback. Values are stored as strings and parsed back, so
  /// SaveViewState and this method must use the same keys.
  /// </summary>
  protected override void LoadViewState(object savedState)
  {
    // Load Base state.
    base.LoadViewState(savedState);
    string checkSum = (string)this.ViewState["CheckSum"];
    // Only a non-empty checksum replaces the current one; an empty string saved after a save stays
    // as the field's earlier value.
    if (checkSum != null && checkSum.Length > 0) this.CheckSum = checkSum;
    
    string isNewRecord = (string)ViewState["IsNewRecord"];
    if (isNewRecord != null && isNewRecord.Length > 0)
    {
        this.IsNewRecord = Boolean.Parse(isNewRecord);
    }

    string pageIndex = (string)ViewState["Page_Index"];
    if (pageIndex != null)
    {
      // Int32.Parse throws on a non-numeric value; the value is the string written by
      // SaveViewState.
      this.PageIndex = Int32.Parse(pageIndex);
    }

    // Load view state of member variables.
    string orderByViewState = (string)ViewState["RolesRecordControl_OrderBy"];
    // Falls back to a fresh OrderBy when no sort was saved, matching Control_Init.
    if (orderByViewState != null && orderByViewState.Length > 0)
    {
      this.CurrentSortOrder = OrderBy.FromXmlString(orderByViewState);
    }else{
		this.CurrentSortOrder = new OrderBy(true, true);
    }
  }
  /// <summary>
  /// Writes the view-state fields that LoadViewState reads back; the sort is saved only when set.
  /// </summary>
  protected override object SaveViewState()
  {
    // Save IsNewRecord state
    ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
    
    // Save check sum state
    ViewState["CheckSum"] = this.CheckSum;

    ViewState["Page_Index"] = this.PageIndex.ToString();

    // Save view state of member variables

    if (this.CurrentSortOrder != null)
    {
      ViewState["RolesRecordControl_OrderBy"] = this.CurrentSortOrder.ToXmlString(); 

    }
    return base.SaveViewState();
  }
  /// <summary>
  /// A browser refresh reposts the last form; skipping the save then keeps the same edit from being
  /// applied twice.
  /// </summary>
  public virtual void SaveDataOnPage()
  {
    if (!this.Page.IsPageRefresh)
      this.SaveData();
  }
  /// <summary>
  /// Saves pending edits before moving, so page navigation does not lose changes; a save failure
  /// rolls back and keeps the current page.
  /// </summary>
  public virtual void RolesPagination_FirstPage_Click(object sender, ImageClickEventArgs args)
 {
    try
    {
              DbUtils.StartTransaction();

        this.SaveDataOnPage();
// Index 0 is the first record; DataChanged makes PreRender load it.
this.PageIndex = 0;
this.DataChanged = true;

     this.Page.CommitTransaction(sender); 
    
    }
    catch(Exception ex) 
    {
          this.Page.RollBackTransaction(sender);
          this.Page.ErrorOnPage = true;
    
      Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally 
    {
      DbUtils.EndTransaction();
    }
  }
  public virtual void RolesPagination_LastPage_Click(object sender, ImageClickEventArgs args)
 {
    try
    {
              DbUtils.StartTransaction();

        this.SaveDataOnPage();
// The index is resolved in LoadData from the record count, since TotalPages may change before the
// reload.
this.DisplayLastPage = true;
this.DataChanged = true;


     this.Page.CommitTransaction(sender); 
    
    }
    catch(Exception ex) 
    {
          this.Page.RollBackTransaction(sender);
          this.Page.ErrorOnPage = true;
    
      Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally 
    {
      DbUtils.EndTransaction();
    }
  }
  public virtual void RolesPagination_NextPage_Click(object sender, ImageClickEventArgs args)
 {
    try
    {
              DbUtils.StartTransaction();

        this.SaveDataOnPage();
// No upper-bound check here; LoadData clamps an index past the last row back to the last row.
this.PageIndex += 1;
this.DataChanged = true;


     this.Page.CommitTransaction(sender); 
    
    }
    catch(Exception ex) 
    {
          this.Page.RollBackTransaction(sender);
          this.Page.ErrorOnPage = true;
    
      Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally 
    {
      DbUtils.EndTransaction();
    }
  }
  /// <summary>
  /// Jumps to the page number typed in the pager. A non-numeric value makes Convert.ToInt32 throw,
  /// which rolls back and shows an alert.
  /// </summary>
  public virtual void RolesPagination_PageSizeButton_Click(object sender, EventArgs args)
 {
    try
    {
              DbUtils.StartTransaction();

      // Saves only when a record is loaded, as a blank new view has nothing to save.
      if (this.RecordUniqueId != null) {
        this.SaveDataOnPage();
      }
      this.DataChanged = true;
      // The pager shows 1-based numbers; for example, typing 4 sets PageIndex 3.
      this.PageIndex = System.Convert.ToInt32(this.RolesPagination.CurrentPage.Text) -1 ;


     this.Page.CommitTransaction(sender); 
    
    }
    catch(Exception ex) 
    {
          this.Page.RollBackTransaction(sender);
          this.Page.ErrorOnPage = true;
    
      Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally 
    {
      DbUtils.EndTransaction();
    }
  }
  public virtual void RolesPagination_PreviousPage_Click(object sender, ImageClickEventArgs args)
 {
    try
    {
              DbUtils.StartTransaction();

        this.SaveDataOnPage();
// Stays on page 0 instead of going negative, and only then flags a reload.
if (this.PageIndex > 0) {
  this.PageIndex -= 1;
  this.DataChanged = true;
}


     this.Page.CommitTransaction(sender); 
    
    }
    catch(Exception ex) 
    {
          this.Page.RollBackTransaction(sender);
          this.Page.ErrorOnPage = true;
    
      Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally 
    {
      DbUtils.EndTransaction();
    }
  }
    // 'RoleFilter_SelectedIndexChanged' is called when selection changes any one
    // of the Filter controls and sets the 'DataChanged' property to true.
    protected virtual void RoleFilter_SelectedIndexChanged(object sender, System.EventArgs args)
		{
			// Any filter selection change forces PreRender to reload with the new filter.
			this.DataChanged = true;
		}
    // 'UserIDFilter_SelectedIndexChanged' is called when selection changes any one
    // of the Filter controls and sets the 'DataChanged' property to true.
    protected virtual void UserIDFilter_SelectedIndexChanged(object sender, System.EventArgs args)
		{
			this.DataChanged = true;
		}

  // This function creates the where clause used to fill the Role drop down list.
  public virtual BaseClasses.Data.WhereClause CreateWhereClause_RoleDropDownList()
  {
    // Empty clause, so the drop-down lists every value up to its maxItems limit; derived classes
    // can narrow it.
    BaseClasses.Data.WhereClause wc;
    wc = new BaseClasses.Data.WhereClause();

    return wc;
  }
  // This function creates the where clause used to fill the UserId1 drop down list.
  public virtual BaseClasses.Data.WhereClause CreateWhereClause_UserId1DropDownList()
  {
    BaseClasses.Data.WhereClause wc;
    wc = new BaseClasses.Data.WhereClause();

    return wc;
  }
    // The following code is for the regular drop down list style filter Role.
   protected virtual void PopulateRoleDropDownList(string selectedValue, int maxItems)
	  {
      WhereClause wc = CreateWhereClause_RoleDropDownList();
      OrderBy orderBy = new OrderBy(false, true);
      orderBy.Add(testing.Business.BaseRolesTable.Role, OrderByItem.OrderDir.Asc);

      this.Role.Items.Clear();
      foreach (string itemValue in BaseRolesTable.GetValues(testing.Business.BaseRolesTable.Role, wc, orderBy, maxItems))
      {
        string value = (string) testing.Business.BaseRolesTable.Role.Format(itemValue);
        ListItem newItem = new ListItem(value, itemValue);
        this.Role.Items.Add(newItem);
      }

	  // When the value matches neither an item's value nor its formatted text, it is inserted at
	  // the top and selected, so the record's current value is still shown and posted back.
	  if ( selectedValue != null && selectedValue.Length>0 && ! Utils.MiscUtils.SetSelectedValue(this.Role, selectedValue) && ! Utils.MiscUtils.SetSelectedValue(this.Role, testing.Business.BaseRolesTable.Role.Format(selectedValue)))
	  {
         string selectedText = testing.Business.BaseRolesTable.Role.Format(selectedValue);
         ListItem newItem = new ListItem(selectedText, selectedValue);
         newItem.Selected = true;
         this.Role.Items.Insert(0, newItem);
      }
      // "Please select" goes above everything, including any inserted current value.
      this.Role.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "testing"), "--PLEASE_SELECT--"));
    }
    // The following code is for the regular drop down list style filter UserId.
   protected virtual void PopulateUserId1DropDownList(string selectedValue, int maxItems)
	  {
      // Fills the UserId1 drop-down with up to maxItems users sorted by last name, valued by
      // UserId0.
      WhereClause wc = CreateWhereClause_UserId1DropDownList();
      OrderBy orderBy = new OrderBy(false, true);
      orderBy.Add(testing.Business.BaseUsersTable.LastName, OrderByItem.OrderDir.Asc);

      this.UserId1.Items.Clear();
      foreach (testing.Business.UsersRecord itemValue in BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems))
      {
        // A user without UserId0 gives an item with null text and value.
        string value = null;
        string text = null;
        if (itemValue.UserId0Specified)
        {
          value = itemValue.UserId0.ToString();
          text = itemValue.Format(BaseUsersTable.LastName);
        }
        ListItem newItem = new ListItem(text, value);
        this.UserId1.Items.Add(newItem);
      }

	  // The current UserId0 is kept visible by inserting it at the top when neither the raw nor
	  // the formatted value is in the list.
	  if ( selectedValue != null && selectedValue.Length>0 && ! Utils.MiscUtils.SetSelectedValue(this.UserId1, selectedValue) && ! Utils.MiscUtils.SetSelectedValue(this.UserId1, testing.Business.BaseRolesTable.UserId0.Format(selectedValue)))
	  {
         string selectedText = testing.Business.BaseRolesTable.UserId0.Format(selectedValue);
         ListItem newItem = new ListItem(selectedText, selectedValue);
         newItem.Selected = true;
         this.UserId1.Items.Insert(0, newItem);
      }
      this.UserId1.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "testing"), "--PLEASE_SELECT--"));


    }
  public virtual void RolesCopyButton_Click(object sender, ImageClickEventArgs args)
 {
   // The {PK} placeholder is filled from the current record by ModifyRedirectUrl; with no record
   // it throws instead.
   string redirectUrl = "../Roles/AddRolesPage.aspx?Roles={PK}";
   bool noErrorOnPage = true;
   
   
   string argument = null;
   string ev = argument;
    try
    {
              DbUtils.StartTransaction();

            // The control-level and then the page-level ModifyRedirectUrl are applied in turn,
            // inside the transaction so a failure is reported as an alert.
            redirectUrl = this.ModifyRedirectUrl(redirectUrl, "", false);
            redirectUrl = Page.ModifyRedirectUrl(redirectUrl, "", false);

     this.Page.CommitTransaction(sender); 
    
    }
    catch(Exception ex) 
    {
          this.Page.RollBackTransaction(sender);
          noErrorOnPage = false;
    
          this.Page.ErrorOnPage = true;
    
      Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally 
    {
      DbUtils.EndTransaction();
    }
  // The redirect happens after the finally block has ended the transaction, and only when no
  // exception occurred.
  if(noErrorOnPage)
  {
    this.Page.ShouldSaveControlsToSession = true;
    this.Page.Response.Redirect(redirectUrl);
  }
  else if(ev != null)
  {
    this.Page.ShouldSaveControlsToSession = true;
    this.Page.CloseWindow(true);
  }
}
  /// <summary>
  /// Deletes the shown record and flags a reload; on a browser refresh the delete is skipped but
  /// the transaction is still committed.
  /// </summary>
  public virtual void RolesDeleteButton_Click(object sender, ImageClickEventArgs args)
  {
    try
    {
              DbUtils.StartTransaction();

      // A refresh repost would otherwise try to delete the same row again.
      if(! this.Page.IsPageRefresh)
      {
        // Check to make sure that the record that is being deleted is loaded in
        // the record control. The primary key is loaded from the url. If the record is not
        // loaded in the control then we should not be deleting the record. This is a safety
        // measures.
        if(this.GetRecord() == null)
        {
          // Refuses to delete when no record is loaded or stored in RecordUniqueId.
          throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "testing"));
        }

        // Both flags are set so PreRender reloads and moves on to whatever record now sits at
        // PageIndex.
        this.Delete();
        this.DataChanged = true;
        this.ResetData = true;

      

      }
     this.Page.CommitTransaction(sender); 
    
    }
    catch(Exception ex) 
    {
          this.Page.RollBackTransaction(sender);
          this.Page.ErrorOnPage = true;
    
      Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally 
    {
      DbUtils.EndTransaction();
    }
  }
  public virtual void RolesNewButton_Click(object sender, ImageClickEventArgs args)
 {
   // A plain URL with no placeholder, so ModifyRedirectUrl works even with no current record.
   string redirectUrl = "../Roles/AddRolesPage.aspx";
   bool noErrorOnPage = true;
   
   
   string argument = null;
   string ev = argument;
    try
    {
              DbUtils.StartTransaction();

            redirectUrl = this.ModifyRedirectUrl(redirectUrl, "", false);
            redirectUrl = Page.ModifyRedirectUrl(redirectUrl, "", false);

     this.Page.CommitTransaction(sender); 
    
    }
    catch(Exception ex) 
    {
          this.Page.RollBackTransaction(sender);
          noErrorOnPage = false;
    
          this.Page.ErrorOnPage = true;
    
      Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally 
    {
      DbUtils.EndTransaction();
    }
  if(noErrorOnPage)
  {
    this.Page.ShouldSaveControlsToSession = true;
    this.Page.Response.Redirect(redirectUrl);
  }
  else if(ev != null)
  {
    this.Page.ShouldSaveControlsToSession = true;
    this.Page.CloseWindow(true);
  }
}

  /// <summary>
  /// Sets ResetData on the control found under the ID "RolesRecordControl", which makes that
  /// control reload in PreRender. The cast fails with an exception, shown as an alert, if no such
  /// control is found.
  /// </summary>
  public virtual void RolesRefreshButton_Click(object sender, ImageClickEventArgs args)
  {
    try
    {
              DbUtils.StartTransaction();

          ((RolesRecordControl)this.Page.FindControlRecursively("RolesRecordControl")).ResetData = true;

     this.Page.CommitTransaction(sender); 
    
    }
    catch(Exception ex) 
    {
          this.Page.RollBackTransaction(sender);
          this.Page.ErrorOnPage = true;
    
      Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally 
    {
      DbUtils.EndTransaction();
    }
  }
  
  /// <summary>
  /// Clears both list boxes and the search text, then forgets the current record so PreRender
  /// reloads as an unfiltered, blank view.
  /// </summary>
  public virtual void RolesResetButton_Click(object sender, ImageClickEventArgs args)
  {
    try
    {
              DbUtils.StartTransaction();

          
            // Clear the filter and search controls.
      
      this.RoleFilter.ClearSelection();
  

  

  

  
      this.RolesSearchArea.Text = "";
  

  

  

  
      this.UserIDFilter.ClearSelection();
  

  

  
            // Clearing the key makes a later Delete or Copy use only a freshly loaded record.
            this.RecordUniqueId = null;
            this.DataChanged = true;

     this.Page.CommitTransaction(sender); 
    
    }
    catch(Exception ex) 
    {
          this.Page.RollBackTransaction(sender);
          this.Page.ErrorOnPage = true;
    
      Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally 
    {
      DbUtils.EndTransaction();
    }
  }
  /// <summary>
  /// Saves inside a transaction; SaveDataOnPage skips it on refresh, and a checksum conflict rolls
  /// back and shows its message.
  /// </summary>
  public virtual void RolesSaveButton_Click(object sender, ImageClickEventArgs args)
  {
    try
    {
              DbUtils.StartTransaction();

      this.SaveDataOnPage();

      
     this.Page.CommitTransaction(sender); 
    
    }
    catch(Exception ex) 
    {
          this.Page.RollBackTransaction(sender);
          this.Page.ErrorOnPage = true;
    
      Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally 
    {
      DbUtils.EndTransaction();
    }
  }
    // This is the event handler for the Add link for the 
    // field UserId1.
   public virtual void UserId1AddRecordLink_Click(object sender, ImageClickEventArgs args)
  {
   // Server-side path to the add-user page, reached only when the onClick script set in
   // Control_Init does not cancel the postback.
   string redirectUrl = "../Users/AddUsersPage.aspx";
   bool noErrorOnPage = true;
   
   
   string argument = null;
   string ev = argument;
    try
    {
              DbUtils.StartTransaction();

            redirectUrl = this.ModifyRedirectUrl(redirectUrl, "", false);
            redirectUrl = Page.ModifyRedirectUrl(redirectUrl, "", false);

     this.Page.CommitTransaction(sender); 
    
    }
    catch(Exception ex) 
    {
          this.Page.RollBackTransaction(sender);
          noErrorOnPage = false;
    
          this.Page.ErrorOnPage = true;
    
      Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally 
    {
      DbUtils.EndTransaction();
    }
  if(noErrorOnPage)
  {
    this.Page.ShouldSaveControlsToSession = true;
    this.Page.Response.Redirect(redirectUrl);
  }
  else if(ev != null)
  {
    this.Page.ShouldSaveControlsToSession = true;
    this.Page.CloseWindow(true);
  }
}
  
    // RolesFilterButton_Click handles the Click event of
    // the Button control.
    //
    public virtual void RolesFilterButton_Click(object sender, System.EventArgs args)
	{    
      try
    {
              DbUtils.StartTransaction();
      

      
      // Only flags a reload; CreateWhereClause reads the current selections during PreRender.
      this.DataChanged = true;

     this.Page.CommitTransaction(sender); 
    
    }
    catch(Exception ex) 
    {
          this.Page.RollBackTransaction(sender);
          this.Page.ErrorOnPage = true;
    
      Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally 
    {
      DbUtils.EndTransaction();
    }
  
    }
  
    // RolesSearchButton_Click handles the Click event of
    // the Button control.
    //
    public virtual void RolesSearchButton_Click(object sender, System.EventArgs args)
	{    
      try
    {
              DbUtils.StartTransaction();
      

      
      // Same as the filter button: the new search text is applied when PreRender reloads.
      this.DataChanged = true;

     this.Page.CommitTransaction(sender); 
    
    }
    catch(Exception ex) 
    {
          this.Page.RollBackTransaction(sender);
          this.Page.ErrorOnPage = true;
    
      Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally 
    {
      DbUtils.EndTransaction();
    }
  
    }
  
    // The SelectedIndexChanged event handler for field Role.
    protected virtual void Role_SelectedIndexChanged(object sender, System.EventArgs args)
	{
    
 // Reads the posted value from the request rather than the list, because the list may have been
 // rebuilt without it.
 string selectedValueOnWebPage = Utils.MiscUtils.GetValueSelectedPageRequest(this.Role);
 
 // If the posted value is not in the list, by raw or formatted value, it is inserted at the top
 // and selected so the user's choice is not lost.
 if (selectedValueOnWebPage != null && selectedValueOnWebPage.Length>0 && ! Utils.MiscUtils.SetSelectedValue(this.Role, selectedValueOnWebPage) && ! Utils.MiscUtils.SetSelectedValue(this.Role, testing.Business.BaseRolesTable.Role.Format(selectedValueOnWebPage)))
 {
     string selectedText = testing.Business.BaseRolesTable.Role.Format(selectedValueOnWebPage);
     ListItem newItem = new ListItem(selectedText, selectedValueOnWebPage);
     newItem.Selected = true;
     this.Role.Items.Insert(0, newItem);
    }
 


		}
  // The SelectedIndexChanged event handler for field UserId1.
    protected virtual void UserId1_SelectedIndexChanged(object sender, System.EventArgs args)
	{
    
 // Same keep-the-posted-value logic for the user drop-down, formatting with the UserId0 column.
 string selectedValueOnWebPage = Utils.MiscUtils.GetValueSelectedPageRequest(this.UserId1);
 
 if (selectedValueOnWebPage != null && selectedValueOnWebPage.Length>0 && ! Utils.MiscUtils.SetSelectedValue(this.UserId1, selectedValueOnWebPage) && ! Utils.MiscUtils.SetSelectedValue(this.UserId1, testing.Business.BaseRolesTable.UserId0.Format(selectedValueOnWebPage)))
 {
     string selectedText = testing.Business.BaseRolesTable.UserId0.Format(selectedValueOnWebPage);
     ListItem newItem = new ListItem(selectedText, selectedValueOnWebPage);
     newItem.Selected = true;
     this.UserId1.Items.Insert(0, newItem);
    }
 


		}

  #endregion

  
  #region "Helper Properties"
  
  /// <summary>
  /// Each helper property searches the control tree by ID on every access. A missing child gives
  /// null; a child of another type makes the cast throw.
  /// </summary>
  public System.Web.UI.WebControls.DropDownList Role
  {
    get {
        return (System.Web.UI.WebControls.DropDownList) MiscUtils.FindControlRecursively(this, "Role");
      }
    }
  public System.Web.UI.WebControls.ListBox RoleFilter
  {
    get {
        return (System.Web.UI.WebControls.ListBox) MiscUtils.FindControlRecursively(this, "RoleFilter");
      }
    }
  public System.Web.UI.WebControls.Literal RoleLabel
  {
    get {
        return (System.Web.UI.WebControls.Literal) MiscUtils.FindControlRecursively(this, "RoleLabel");
      }
    }
  public System.Web.UI.WebControls.Literal RoleLabel1
  {
    get {
        return (System.Web.UI.WebControls.Literal) MiscUtils.FindControlRecursively(this, "RoleLabel1");
      }
    }
  public System.Web.UI.WebControls.ImageButton RolesCopyButton
  {
    get {
        return (System.Web.UI.WebControls.ImageButton) MiscUtils.FindControlRecursively(this, "RolesCopyButton");
      }
    }
  public System.Web.UI.WebControls.ImageButton RolesDeleteButton
  {
    get {
        return (System.Web.UI.WebControls.ImageButton) MiscUtils.FindControlRecursively(this, "RolesDeleteButton");
      }
    }
  /// <summary>
  /// Returned as an interface so any themed button can be used; its inner Button raises the Click
  /// event.
  /// </summary>
  public BaseClasses.Web.UI.WebControls.IThemeButton RolesFilterButton
  {
    get {
        return (BaseClasses.Web.UI.WebControls.IThemeButton) MiscUtils.FindControlRecursively(this, "RolesFilterButton");
      }
    }
  public System.Web.UI.WebControls.ImageButton RolesNewButton
  {
    get {
        return (System.Web.UI.WebControls.ImageButton) MiscUtils.FindControlRecursively(this, "RolesNewButton");
      }
    }
  /// <summary>
  /// The pager is reached through an interface exposing the page buttons, page text fields and the
  /// page-size button.
  /// </summary>
  public BaseClasses.Web.UI.WebControls.IPaginationShort RolesPagination
  {
    get {
        return (BaseClasses.Web.UI.WebControls.IPaginationShort) MiscUtils.FindControlRecursively(this, "RolesPagination");
      }
    }
  public System.Web.UI.WebControls.ImageButton RolesRefreshButton
  {
    get {
        return (System.Web.UI.WebControls.ImageButton) MiscUtils.FindControlRecursively(this, "RolesRefreshButton");
      }
    }
  public System.Web.UI.WebControls.ImageButton RolesResetButton
  {
    get {
        return (System.Web.UI.WebControls.ImageButton) MiscUtils.FindControlRecursively(this, "RolesResetButton");
      }
    }
  public System.Web.UI.WebControls.ImageButton RolesSaveButton
  {
    get {
        return (System.Web.UI.WebControls.ImageButton) MiscUtils.FindControlRecursively(this, "RolesSaveButton");
      }
    }
  public System.Web.UI.WebControls.TextBox RolesSearchArea
  {
    get {
        return (System.Web.UI.WebControls.TextBox) MiscUtils.FindControlRecursively(this, "RolesSearchArea");
      }
    }
  public BaseClasses.Web.UI.WebControls.IThemeButton RolesSearchButton
  {
    get {
        return (BaseClasses.Web.UI.WebControls.IThemeButton) MiscUtils.FindControlRecursively(this, "RolesSearchButton");
      }
    }
  public System.Web.UI.WebControls.Literal RolesTitle
  {
    get {
        return (System.Web.UI.WebControls.Literal) MiscUtils.FindControlRecursively(this, "RolesTitle");
      }
    }
  public System.Web.UI.WebControls.DropDownList UserId1
  {
    get {
        return (System.Web.UI.WebControls.DropDownList) MiscUtils.FindControlRecursively(this, "UserId1");
      }
    }
  public System.Web.UI.WebControls.ImageButton UserId1AddRecordLink
  {
    get {
        return (System.Web.UI.WebControls.ImageButton) MiscUtils.FindControlRecursively(this, "UserId1AddRecordLink");
      }
    }
  public System.Web.UI.WebControls.ListBox UserIDFilter
  {
    get {
        return (System.Web.UI.WebControls.ListBox) MiscUtils.FindControlRecursively(this, "UserIDFilter");
      }
    }
  public System.Web.UI.WebControls.Literal UserIDLabel
  {
    get {
        return (System.Web.UI.WebControls.Literal) MiscUtils.FindControlRecursively(this, "UserIDLabel");
      }
    }
  public System.Web.UI.WebControls.Literal UserIDLabel1
  {
    get {
        return (System.Web.UI.WebControls.Literal) MiscUtils.FindControlRecursively(this, "UserIDLabel1");
      }
    }
  #endregion

  #region "Helper Functions"
   
  /// <summary>
  /// Fills placeholders in a redirect URL from the current record.
  /// </summary>
  public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
  {
    RolesRecord rec = null;
    
    
    
    // Load failures are swallowed, so an unreadable record counts as no record.
    try { rec = this.GetRecord(); }
    catch (Exception) {}
    // A URL with a "{" placeholder needs a record; without one the localized "no record selected"
    // error is thrown.
    if(rec == null && url.IndexOf("{") >= 0)
    {
      // Localization.
      throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "testing"));
    }

    return ModifyRedirectUrl(url, arg, rec, bEncrypt);
  }
  
    
  /// <summary>
  /// Prefers the record loaded this request; otherwise it loads from the key kept in view state,
  /// and returns null when neither exists.
  /// </summary>
  public RolesRecord GetRecord()
  {
    
    if(this.DataSource != null)
    {
      return this.DataSource;
    }

    // Load it from the Url Param: Roles
    if(this.RecordUniqueId != null)
    {
      return BaseRolesTable.GetRecord(this.RecordUniqueId, true);
    }

    
    return null;
  }
  #endregion
  #region "Properties"
  /// <summary>
  /// True for a blank view. Delete relies on it to skip the database call, and it survives
  /// postbacks through view state.
  /// </summary>
  public virtual bool IsNewRecord
    {
      get {
        return this._IsNewRecord;
      }
      set {
        this._IsNewRecord = value;
      }
    }

    /// <summary>
    /// Set by handlers to make PreRender reload and rebind; it is not kept in view state, so it
    /// lasts only for the current request.
    /// </summary>
    public virtual bool DataChanged
    {
      get {
        return this._DataChanged;
      }
      set {
        this._DataChanged = value;
      }
    }

    /// <summary>
    /// Like DataChanged, forces a reload in PreRender. The refresh button sets it from outside, and
    /// a successful save or delete sets it too.
    /// </summary>
    public virtual bool ResetData
    {
      get {
        return this._ResetData;
      }
      set {
        this._ResetData = value;
      }
    }


    /// <summary>
    /// Key of the shown record in XML form, kept directly in view state so Delete and GetRecord
    /// work on the postback after display.
    /// </summary>
    public string RecordUniqueId
    {
      get {
        return (string)this.ViewState["BaseRolesRecordControl_Rec"];
      }
      set {
        this.ViewState["BaseRolesRecordControl_Rec"] = value;
      }
    }

  /// <summary>
  /// The record loaded this request; it starts null and is set by LoadData.
  /// </summary>
  public testing.Business.RolesRecord DataSource
    {
      get {
        return (testing.Business.RolesRecord) this._DataSource;
      }
      set {
        this._DataSource = value;
      }
    }
    /// <summary>
    /// Checksum of the record as first displayed; SaveData compares it with the current row to
    /// detect concurrent edits.
    /// </summary>
    public virtual string CheckSum
    {
      get {

        return this._checkSum;
      }
      set {

        this._checkSum = value;
      }
    }

    /// <summary>
    /// Count of matching rows from LoadData; since each row is a page, this is also the page count.
    /// </summary>
    public virtual int TotalPages
    {
      get {

        return this._TotalPages;
      }
      set {

        this._TotalPages = value;
      }
    }

    /// <summary>
    /// 0-based index of the shown record within the matched rows; LoadData clamps it to the fetched
    /// batch.
    /// </summary>
    public virtual int PageIndex
    {
      get {

        return this._PageIndex;
      }
      set {

        this._PageIndex = value;
      }
    }

    /// <summary>
    /// Set by the Last button and read by LoadData to jump to the final row.
    /// </summary>
    public virtual bool DisplayLastPage
    {
      get {

        return this._DisplayLastPage;
      }
      set {

        this._DisplayLastPage = value;
      }
    }

    /// <summary>
    /// Sort used by CreateOrderBy; restored from session in Init and from view state on postback.
    /// </summary>
    public BaseClasses.Data.OrderBy CurrentSortOrder
    {
      get {
        return this._CurrentSortOrder;
      }
      set {
        this._CurrentSortOrder = value;
      }
    }
    /// <summary>
    /// Starts as true so a control that never binds a created record counts as new.
    /// </summary>
    private bool _IsNewRecord = true;

  

  private bool _DataChanged = false;
  private bool _ResetData = false;
  private testing.Business.RolesRecord _DataSource = null;
  /// <summary>
  /// Null until DataBind or LoadViewState sets it; a null value skips the concurrency check in
  /// SaveData.
  /// </summary>
  private string _checkSum;

  private int _TotalPages = 0;

  private int _PageIndex = 0;

  private bool _DisplayLastPage = false;
  private BaseClasses.Data.OrderBy _CurrentSortOrder = null;


  /// <summary>
  /// Hides the base Page property with the application page type, which provides the resource,
  /// transaction and redirect helpers used above.
  /// </summary>
  public BaseApplicationPage Page
  {
    get { return ((BaseApplicationPage)base.Page); }
  }


  #endregion
}
  
}
