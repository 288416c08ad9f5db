/*
 * Runs a paged, sortable and filterable grid of PriorityLevel records inside an ASP.NET Web Forms
 * control, and builds auto-complete suggestions for its search box. Init wires the child controls'
 * events and restores filter, search, sort and paging values left in session, then removes them.
 * Load copies the current filter and search values to separate session keys that the Ajax overload
 * of CreateWhereClause reads. Button and list handlers mostly set flags (DataChanged, ResetData,
 * AddNewRecord, PageIndex, DisplayLastPage), and PreRender, inside a transaction, runs LoadData
 * and then DataBind when a flag is set or the page is refreshed. Row deletions are deferred: ids
 * gather in DeletedRecordIds, which ViewState carries across postbacks, and the rows stay hidden
 * until SaveData deletes them and saves the visible rest.
 */
#region "Imports"

using System;
using System.Collections;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BaseClasses;
using BaseClasses.Configuration;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Utils;
using BaseClasses.Web.UI.WebControls;

using testing.Business;

#endregion

namespace testing.UI.Controls.EditPriorityLevelTablePage
{
#region "Class BasePriorityLevelTableControl"

  
//
// BasePriorityLevelTableControl class encapsulates all the data and database code used to 
// generate the PriorityLevel user interface.  It has helper methods to load the records, bind the
// pagination, sort, filter and search controls, and handle the button events of the PriorityLevelTable.
// 
//
public class BasePriorityLevelTableControl : BaseApplicationTableControl
{
        /// <summary>
        /// Hooks the three lifecycle handlers: Init restores state and wires events, Load backs up
        /// filter values for Ajax calls, and PreRender reloads and rebinds the grid when needed.
        /// </summary>
        public BasePriorityLevelTableControl()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }

        /// <summary>
        /// Wires every child control event and restores state that SaveControlsToSession put in
        /// session, then clears those keys so the stored state is consumed once.
        /// </summary>
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
            // Setup the pagination events.
            this.PriorityLevelPagination.FirstPage.Click += new ImageClickEventHandler(PriorityLevelPagination_FirstPage_Click);
            this.PriorityLevelPagination.LastPage.Click += new ImageClickEventHandler(PriorityLevelPagination_LastPage_Click);
            this.PriorityLevelPagination.NextPage.Click += new ImageClickEventHandler(PriorityLevelPagination_NextPage_Click);
            this.PriorityLevelPagination.PageSizeButton.Click += new EventHandler(PriorityLevelPagination_PageSizeButton_Click);
            this.PriorityLevelPagination.PreviousPage.Click += new ImageClickEventHandler(PriorityLevelPagination_PreviousPage_Click);
    
            // Setup the sorting events.
            this.PriorityLevelLabel1.Click += new EventHandler(PriorityLevelLabel1_Click);
    
            // Setup the button events.
            this.PriorityLevelAddButton.Click += new ImageClickEventHandler(PriorityLevelAddButton_Click);
            this.PriorityLevelDeleteButton.Click += new ImageClickEventHandler(PriorityLevelDeleteButton_Click);
            this.PriorityLevelEditButton.Click += new ImageClickEventHandler(PriorityLevelEditButton_Click);
            this.PriorityLevelRefreshButton.Click += new ImageClickEventHandler(PriorityLevelRefreshButton_Click);
            this.PriorityLevelResetButton.Click += new ImageClickEventHandler(PriorityLevelResetButton_Click);
            this.PriorityLevelSaveButton.Click += new ImageClickEventHandler(PriorityLevelSaveButton_Click);
            // Registers the save button, looked up by id, as a postback trigger of the parent
            // control named PriorityLevelTableControlUpdatePanel through the page's own helper.
            Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "PriorityLevelSaveButton"), MiscUtils.GetParentControlObject(this, "PriorityLevelTableControlUpdatePanel"));
            // The search button is an IThemeButton wrapper, so the click is wired on its inner
            // Button.
            this.PriorityLevelSearchButton.Button.Click += new EventHandler(PriorityLevelSearchButton_Click);
    
            // Setup the filter and search events.
            this.PriorityLevelFilter.SelectedIndexChanged += new EventHandler(PriorityLevelFilter_SelectedIndexChanged);
        // Restores the filter on the first request only; on a postback the posted selection wins.
        // The session value is added as an item of its own so SelectedValue has a match to select;
        // DataBind later rebuilds the list and passes the current selection to
        // PopulatePriorityLevelFilter.
        if (!Page.IsPostBack && this.InSession(this.PriorityLevelFilter))
            {
                this.PriorityLevelFilter.Items.Add(new ListItem(this.GetFromSession(this.PriorityLevelFilter), this.GetFromSession(this.PriorityLevelFilter)));
                this.PriorityLevelFilter.SelectedValue = this.GetFromSession(this.PriorityLevelFilter);
            }
        // First request only, so a posted search text is never overwritten by the stored one.
        if (!Page.IsPostBack && this.InSession(this.PriorityLevelSearchArea))
            {
                this.PriorityLevelSearchArea.Text = this.GetFromSession(this.PriorityLevelSearchArea);
            }
            
    
    
            // Read the sort order from the session.
            if (this.InSession(this, "Order_By"))
            {
                this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
            }
            else
            {
                this.CurrentSortOrder = new OrderBy(true, true);
            }
    
            // Defaults are 10 rows per page and page 0 when session holds nothing; a stored value
            // that is not numeric makes Convert.ToInt32 throw. On a postback, LoadViewState runs
            // after Init and replaces these with the ViewState copies.
            this.PageSize = Convert.ToInt32(this.GetFromSession(this, "Page_Size", "10"));
            this.PageIndex = Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));
            // Must come after every read above, since it removes the filter, search, sort, paging
            // and DeletedRecordIds entries from session.
            this.ClearControlsFromSession();
        }
        
      /// <summary>
      /// Runs on every request, so the _Ajax session copies always reflect the latest posted filter
      /// and search values.
      /// </summary>
      protected virtual void Control_Load(object sender, EventArgs e)
      {
            // Backup the values of the controls to the Session.
            this.SaveControlsToSession_Ajax();
        
    
            // The confirm dialog's result is returned from onClick, so choosing Cancel stops the
            // postback and the delete handler never runs.
            this.PriorityLevelDeleteButton.Attributes.Add("onClick", 
                "return (confirm('" + this.Page.GetResourceValue("DeleteConfirm", "testing") + "'));");
      }

  #region "Helper properties"
  
      /// <summary>
      /// Comma-separated list of bracketed row ids, for example "[3],[7]". AddToDeletedRecordIds
      /// appends, InDeletedRecordIds tests, ViewState carries it across postbacks, and a successful
      /// save resets it to null.
      /// </summary>
      public string DeletedRecordIds
      {
          get
          {
              return (string)this._DeletedRecordIds;
          }
          
          set
          {
              this._DeletedRecordIds = value;
          }
      }
      
      private string _DeletedRecordIds;
      

      /// <summary>
      /// Rows per page; LoadData uses it for the page query and the TotalRecords setter divides by
      /// it.
      /// </summary>
      public int PageSize
      {
        get
        {
          return this._PageSize;
        }
      
        set
        {
          this._PageSize = value;
        }
      }

      /// <summary>
      /// Zero-based page number; handlers may push it out of range and LoadData clamps it once the
      /// record count is known.
      /// </summary>
      public int PageIndex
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

      public int TotalRecords
      {
        get
        {
          return this._TotalRecords;
        }
      
        // Also derives TotalPages by rounding up: 23 records at PageSize 10 give ceiling(2.3) = 3
        // pages. When PageSize is 0 or less TotalPages keeps its previous value, so PageSize must
        // be set before this setter runs.
        set
        {
          if (this.PageSize > 0)
            this.TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(this.PageSize)));

          this._TotalRecords = value;
        }
      }

      public int TotalPages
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

      /// <summary>
      /// Set by the Last button so that LoadData moves to the final page after counting; it is not
      /// kept in ViewState or session, so it lasts for one request.
      /// </summary>
      public bool DisplayLastPage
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
      /// Any handler that sets it makes PreRender run LoadData and DataBind; it is not persisted,
      /// so it starts false on each request.
      /// </summary>
      public bool DataChanged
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

      /// <summary>
      /// Also triggers a reload in PreRender; in addition, AddNewRecords then drops unsaved new
      /// rows instead of carrying them over.
      /// </summary>
      public bool ResetData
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
      /// Number of blank rows to insert at the top on the next LoadData; AddNewRecords sets it back
      /// to 0 after use.
      /// </summary>
      public int AddNewRecord
      {
        get
        {
          return this._AddNewRecord;
        }
      
        set
        {
          this._AddNewRecord = value;
        }
      }

      /// <summary>
      /// Returned by CreateOrderBy for the page query and persisted as XML in both session and
      /// ViewState.
      /// </summary>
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

      /// <summary>
      /// Records for the rows to bind, new rows first and then the current page; DataBind binds
      /// repeater item i to element i and does nothing while this is null.
      /// </summary>
      public PriorityLevelRecord[] DataSource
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

      /// <summary>
      /// Of these, only page index, page size, sort order and deleted ids survive a postback,
      /// through SaveViewState; the others live for one request.
      /// </summary>
      private int _PageSize;
      private int _PageIndex;
      private int _TotalRecords;
      private int _TotalPages;
      private bool _DisplayLastPage;
      private bool _DataChanged;
      private bool _ResetData;
      private int _AddNewRecord;
      private OrderBy _CurrentSortOrder;
      private PriorityLevelRecord[] _DataSource;
      
      // This is a shortcut helper to Page.FindControl
      public ImageButton PriorityLevelAddButton
      {
        get
        {
          // Every lookup property searches the control tree again on each access; a missing
          // control yields null, and a control of another type makes the cast throw.
          return (ImageButton)MiscUtils.FindControlRecursively(this, "PriorityLevelAddButton");
        }
      }

      // This is a shortcut helper to Page.FindControl
      public ImageButton PriorityLevelDeleteButton
      {
        get
        {
          return (ImageButton)MiscUtils.FindControlRecursively(this, "PriorityLevelDeleteButton");
        }
      }

      // This is a shortcut helper to Page.FindControl
      public ImageButton PriorityLevelEditButton
      {
        get
        {
          return (ImageButton)MiscUtils.FindControlRecursively(this, "PriorityLevelEditButton");
        }
      }

      // This is a shortcut helper to Page.FindControl
      public DropDownList PriorityLevelFilter
      {
        get
        {
          return (DropDownList)MiscUtils.FindControlRecursively(this, "PriorityLevelFilter");
        }
      }

      // This is a shortcut helper to Page.FindControl
      public Literal PriorityLevelLabel
      {
        get
        {
          return (Literal)MiscUtils.FindControlRecursively(this, "PriorityLevelLabel");
        }
      }

      // This is a shortcut helper to Page.FindControl
      public LinkButton PriorityLevelLabel1
      {
        get
        {
          return (LinkButton)MiscUtils.FindControlRecursively(this, "PriorityLevelLabel1");
        }
      }

      // This is a shortcut helper to Page.FindControl
      public IPagination PriorityLevelPagination
      {
        get
        {
          // Cast to the IPagination interface, so any control implementing it can serve as the
          // pager.
          return (IPagination)MiscUtils.FindControlRecursively(this, "PriorityLevelPagination");
        }
      }

      // This is a shortcut helper to Page.FindControl
      public ImageButton PriorityLevelRefreshButton
      {
        get
        {
          return (ImageButton)MiscUtils.FindControlRecursively(this, "PriorityLevelRefreshButton");
        }
      }

      // This is a shortcut helper to Page.FindControl
      public ImageButton PriorityLevelResetButton
      {
        get
        {
          return (ImageButton)MiscUtils.FindControlRecursively(this, "PriorityLevelResetButton");
        }
      }

      // This is a shortcut helper to Page.FindControl
      public ImageButton PriorityLevelSaveButton
      {
        get
        {
          return (ImageButton)MiscUtils.FindControlRecursively(this, "PriorityLevelSaveButton");
        }
      }

      // This is a shortcut helper to Page.FindControl
      public TextBox PriorityLevelSearchArea
      {
        get
        {
          return (TextBox)MiscUtils.FindControlRecursively(this, "PriorityLevelSearchArea");
        }
      }

      // This is a shortcut helper to Page.FindControl
      public IThemeButton PriorityLevelSearchButton
      {
        get
        {
          return (IThemeButton)MiscUtils.FindControlRecursively(this, "PriorityLevelSearchButton");
        }
      }

      // This is a shortcut helper to Page.FindControl
      public Literal PriorityLevelTitle
      {
        get
        {
          return (Literal)MiscUtils.FindControlRecursively(this, "PriorityLevelTitle");
        }
      }

      // This is a shortcut helper to Page.FindControl
      public CheckBox PriorityLevelToggleAll
      {
        get
        {
          return (CheckBox)MiscUtils.FindControlRecursively(this, "PriorityLevelToggleAll");
        }
      }

      // This is a shortcut helper to Page.FindControl
      public Label PriorityLevelTotalItems
      {
        get
        {
          return (Label)MiscUtils.FindControlRecursively(this, "PriorityLevelTotalItems");
        }
      }
  #endregion

    
  #region Custom Properties
  
    
  #endregion
  
  
  #region "Helper functions"
  
        /// <summary>
        /// Fills placeholders in a redirect URL from the first selected row's record, when the base
        /// helper reports parameters meant for this control; otherwise the URL is returned
        /// unchanged.
        /// </summary>
        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
    
            bool needToProcess = AreAnyUrlParametersForMe(url, arg);
            if (needToProcess)
            {
                // Takes the first checked row in display order when several are checked.
                PriorityLevelTableControlRow recCtl = this.GetSelectedRecordControl();
                // If there is no record selected then throw an error.
                if (recCtl == null && url.IndexOf("{") >= 0)
                {
                    // Localization.
                    throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "testing"));
                }
        
                PriorityLevelRecord rec = null;
                if (recCtl != null)
                {
                    rec = recCtl.GetRecord();
                }
                // rec stays null when nothing is selected; that path is reached only for URLs
                // without a "{" placeholder, since the check above throws for those.
                return ModifyRedirectUrl(url, arg, rec, bEncrypt);
            }
            return url;
        }

        /// <summary>
        /// Returns the zero-based position of the first checked row in repeater order, or -1 when
        /// no row is checked.
        /// </summary>
        public int GetSelectedRecordIndex()
        {
            int counter = 0;
            foreach (PriorityLevelTableControlRow rc in this.GetRecordControls())
            {
                if (rc.PriorityLevelRecordRowSelection.Checked)
                {
                    return counter;
                }
                counter += 1;
            }
            return -1;
        }

        /// <summary>
        /// Null when no row is checked; with several checked rows only the first one in display
        /// order is returned.
        /// </summary>
        public PriorityLevelTableControlRow GetSelectedRecordControl()
        {
        
            PriorityLevelTableControlRow[] selectedList = this.GetSelectedRecordControls();
            if (selectedList.Length == 0)
            {
                return null;
            }
            else
            {
                return selectedList[0];
            }
        }
    
        /// <summary>
        /// Collects checked rows in repeater order; the ArrayList is converted into a typed array
        /// by resolving the row type from its full name.
        /// </summary>
        public PriorityLevelTableControlRow[] GetSelectedRecordControls()
        {
        
            ArrayList selectedList = new ArrayList(25);
            foreach (PriorityLevelTableControlRow rc in this.GetRecordControls())
            {
                if (rc.PriorityLevelRecordRowSelection.Checked)
                {
                    selectedList.Add(rc);
                }
            }
            return (PriorityLevelTableControlRow[])(selectedList.ToArray(Type.GetType("testing.UI.Controls.EditPriorityLevelTablePage.PriorityLevelTableControlRow")));
        }

        /// <summary>
        /// With deferDeletion, rows are only hidden and their ids queued for SaveData; without it,
        /// each row is deleted at once and the grid is flagged for reload. Throws a localized error
        /// when no row is checked.
        /// </summary>
        public virtual void DeleteSelectedRecords(bool deferDeletion)
        {
        PriorityLevelTableControlRow[] recList = this.GetSelectedRecordControls();
            if (recList.Length == 0)
            {
                // Localization.
                throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "testing"));
            }
        
            foreach (PriorityLevelTableControlRow recCtl in recList)
            {
                if (deferDeletion)
                {
                    // A row that was never saved has no stored record, so it is only hidden;
                    // AddNewRecords skips it because it is not visible, and SaveData skips it for
                    // the same reason.
                    if (!recCtl.IsNewRecord)
                    {
                        
                          this.AddToDeletedRecordIds(recCtl);
                        
                    }
                    
                    recCtl.Visible = false;
                    
                    // Unchecked so the hidden row no longer counts in later selection lookups such
                    // as GetSelectedRecordControl.
                    recCtl.PriorityLevelRecordRowSelection.Checked = false;
                }
                else
                {
                
                    // Immediate deletion; setting both flags makes PreRender requery, and
                    // ResetData also discards unsaved new rows.
                    recCtl.Delete();
                    // Reload the grid
                    this.DataChanged = true;
                    this.ResetData = true;
                }
            }
        }

        /// <summary>
        /// Returns one entry per repeater item, in display order, found by the fixed id
        /// PriorityLevelTableControlRow inside each item.
        /// </summary>
        public PriorityLevelTableControlRow[] GetRecordControls()
        {
            ArrayList recCtlList = new ArrayList();
            Repeater recList = (Repeater)this.FindControl("PriorityLevelTableControlRepeater");

            foreach (RepeaterItem recItem in recList.Items)
            {
                PriorityLevelTableControlRow recCtl = (PriorityLevelTableControlRow)recItem.FindControl("PriorityLevelTableControlRow");
                recCtlList.Add(recCtl);
            }

            return (PriorityLevelTableControlRow[])recCtlList.ToArray(Type.GetType("testing.UI.Controls.EditPriorityLevelTablePage.PriorityLevelTableControlRow"));
        }

        /// <summary>
        /// Hides Control.Page with a typed view, so members such as GetResourceValue, ErrorOnPage
        /// and the transaction helpers can be used directly; any other page type makes the cast
        /// throw.
        /// </summary>
        public new BaseApplicationPage Page
        {
            get
            {
                return ((BaseApplicationPage)base.Page);
            }
        }



        /// <summary>
        /// Fills DataSource for the current page: builds filter and sort, counts matches, clamps
        /// PageIndex, then either queries a page or rebuilds the rows on screen, and finally
        /// prepends new rows through AddNewRecords.
        /// </summary>
        public virtual void LoadData()
        {
            try
            {
                WhereClause wc = this.CreateWhereClause();
                // A where clause that declines to run yields an empty grid without querying,
                // though pending new rows are still added.
                if (wc != null && wc.RunQuery == false)
                {
                    this.DataSource = new PriorityLevelRecord[0];
                    this.AddNewRecords();
                    return;
                }

                OrderBy orderBy = CreateOrderBy();

                this.GetPageSize();

                // Counting first matters: the setter recomputes TotalPages, which the clamp below
                // depends on.
                this.TotalRecords = PriorityLevelTable.GetRecordCount(wc);
                    
                // Example at PageSize 10 with 23 records: TotalPages is 3, so PageIndex 5 or the
                // Last button gives index 2; with 0 records TotalPages is 0 and index becomes 0.
                if (this.TotalPages <= 0 || this.PageIndex < 0)
                    this.PageIndex = 0;
                else if (this.DisplayLastPage || this.PageIndex >= this.TotalPages)
                    this.PageIndex = this.TotalPages - 1;

                if (this.TotalRecords <= 0)
                {
                    // No records match the filter criteria.
                    this.DataSource = new PriorityLevelRecord[0];
                }
                else if (this.AddNewRecord > 0)
                {
                    // Refresh the page. Get values from controls before we rebind the grid.
                    ArrayList list = new ArrayList(0);
                    foreach (PriorityLevelTableControlRow recCtl in this.GetRecordControls())
                    {
                        if (!recCtl.IsNewRecord)
                        {
                            // The row's DataSource is reset to its record before GetUIData runs,
                            // and that same object is then collected, so whatever GetUIData
                            // applies to it goes into the rebind.
                            recCtl.DataSource = recCtl.GetRecord();
    
                            recCtl.GetUIData();
                            list.Add(recCtl.DataSource);
                        }
                    }
                    this.DataSource = (PriorityLevelRecord[])list.ToArray(Type.GetType("testing.Business.PriorityLevelRecord"));
                }
                else
                {
                    // Fetches only the slice for PageIndex at PageSize rows, in CurrentSortOrder.
                    this.DataSource = PriorityLevelTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
                }

                // Runs after every branch so new rows sit above the fetched page; DataSource is
                // non-null here, which AddNewRecords needs.
                this.AddNewRecords();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Binds pagination, rebuilds the filter list keeping its selection, binds the repeater to
        /// DataSource and then binds each row control to the record at the same index.
        /// </summary>
        public override void DataBind()
        {
            base.DataBind();

            // Make sure that the DataSource is initialized.
            if (this.DataSource == null)
                return;

            this.BindPaginationControls();
    
            // Populate the filters
            PopulatePriorityLevelFilter(MiscUtils.GetSelectedValue(PriorityLevelFilter, GetFromSession(PriorityLevelFilter)), 500);
    
            // Add new rows as needed...
            Repeater rep = (Repeater)this.FindControl("PriorityLevelTableControlRepeater");
            rep.DataSource = this.DataSource ;
            rep.DataBind();
    
            int index = 0;
            foreach (RepeaterItem repItem in rep.Items)
            {
                // Loop through all rows in the table, set its DataSource and call DataBind().
                PriorityLevelTableControlRow recControl = (PriorityLevelTableControlRow)repItem.FindControl("PriorityLevelTableControlRow");

                // Index matching is valid because the repeater was just bound to this same array,
                // giving one item per record.
                recControl.DataSource = this.DataSource[index];
                recControl.DataBind();
                // Rows queued for deletion stay hidden across rebinds until Save removes them.
                recControl.Visible = !this.InDeletedRecordIds(recControl);
                index += 1;
            }
    
    
        }
              
    
        /// <summary>
        /// Enables navigation buttons from PageIndex and TotalPages. Example: PageIndex 0 with 3
        /// pages disables First and Previous and enables Next and Last; on page 3 (index 2) Next
        /// and Last are disabled.
        /// </summary>
        protected virtual void BindPaginationControls()
        {
            // Setup the pagination controls.

            // Bind the buttons for PriorityLevelTable pagination.
            this.PriorityLevelPagination.FirstPage.Enabled = !(this.PageIndex == 0);
            this.PriorityLevelPagination.LastPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
            // With zero pages the comparison above is against -1 and would leave Last enabled, so
            // it is disabled explicitly; the same holds for Next below.
            if(this.TotalPages == 0)
                this.PriorityLevelPagination.LastPage.Enabled = false;
            this.PriorityLevelPagination.NextPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
            if(this.TotalPages == 0)
                this.PriorityLevelPagination.NextPage.Enabled = false;
            this.PriorityLevelPagination.PreviousPage.Enabled = !(this.PageIndex == 0);
    
            // Bind the pagination labels.
            if (this.TotalPages > 0)
            {
                // Shown one-based, so index 0 displays "1"; an empty result shows "0".
                this.PriorityLevelPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
            }
            else
            {
                this.PriorityLevelPagination.CurrentPage.Text = "0";
            }
            this.PriorityLevelPagination.PageSize.Text = this.PageSize.ToString();
            PriorityLevelTotalItems.Text = this.TotalRecords.ToString();
            this.PriorityLevelPagination.TotalItems.Text = this.TotalRecords.ToString();
            this.PriorityLevelPagination.TotalPages.Text = this.TotalPages.ToString();
        }
    
        /// <summary>
        /// Deletes rows queued in DeletedRecordIds and saves every visible row; hidden rows that
        /// never had a saved record are in neither group and are skipped. Flags a full reload
        /// afterwards.
        /// </summary>
        public virtual void SaveData()
        {
            foreach (PriorityLevelTableControlRow recCtl in this.GetRecordControls())
            {
                // Checked before visibility because queued rows are hidden and would otherwise be
                // skipped.
                if (this.InDeletedRecordIds(recCtl))
                {
        
                    recCtl.Delete();
                }
                else if (recCtl.Visible) 
                {
        
                    recCtl.SaveData();
                }
            }
            this.DataChanged = true;
            this.ResetData = true;
        }
    
    
        /// <summary>
        /// Returns the CurrentSortOrder object itself, so changes made to the result also change
        /// the control's sort state.
        /// </summary>
        public virtual OrderBy CreateOrderBy()
        {
            return CurrentSortOrder;
        }
        
        /// <summary>
        /// Builds the main query filter: equality on the selected filter value, AND a Contains
        /// match on the search text.
        /// </summary>
        public virtual WhereClause CreateWhereClause()
        {
        // Clears any inner filter left on the shared table instance so it does not narrow this
        // query.
        PriorityLevelTable.Instance.InnerFilter = null;
        WhereClause wc = new WhereClause();
        
            // Create the filter for PriorityLevelFilter.
            if (MiscUtils.IsValueSelected(PriorityLevelFilter))
            {
                wc.iAND(PriorityLevelTable.PriorityLevel, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(PriorityLevelFilter, GetFromSession(PriorityLevelFilter)), false, false);
            }
            
            
            // Create the filter for PriorityLevelSearchArea.
            // TextBox based search criteria.
            if (MiscUtils.IsValueSelected(PriorityLevelSearchArea))            
            {
                // Suggestions from FormatSuggestions can begin or end with "..." when truncated;
                // the marker is removed and the cleaned text is written back to the text box.
                // Example: "...abc..." becomes "abc".
                if (this.PriorityLevelSearchArea.Text.StartsWith("..."))
                {
                    this.PriorityLevelSearchArea.Text = this.PriorityLevelSearchArea.Text.Substring(3, this.PriorityLevelSearchArea.Text.Length - 3);
                }
                if (this.PriorityLevelSearchArea.Text.EndsWith("..."))
                {
                    this.PriorityLevelSearchArea.Text = this.PriorityLevelSearchArea.Text.Substring(0, this.PriorityLevelSearchArea.Text.Length - 3);
                }
                // Checked again because stripping can leave nothing: a text of just "..." becomes
                // an empty string and adds no condition.
                if (MiscUtils.IsValueSelected(PriorityLevelSearchArea))
                {
                    WhereClause PriorityLevelSearchAreaWhereClause = new WhereClause();
                    PriorityLevelSearchAreaWhereClause.iOR(PriorityLevelTable.PriorityLevel, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(PriorityLevelSearchArea, GetFromSession(PriorityLevelSearchArea)), true, false);
        
                    
                    wc.iAND(PriorityLevelSearchAreaWhereClause);
                }
            }


            return wc;
        }
    
        /// <summary>
        /// Variant used by the auto-complete call, which reads the filter from the _Ajax session
        /// copy saved in Control_Load instead of from the control.
        /// </summary>
        public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
        {
            PriorityLevelTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();
            // Reads the app-relative page path that SaveControlsToSession_Ajax stored under this
            // key on the latest Load.
            string arvp = (string)System.Web.HttpContext.Current.Session["AppRelatvieVirtualPath"];

            // The key is composed of the session id, that page path and the control's _Ajax name.
            string val_PriorityLevelFilter = (string)(HttpContext.Current.Session[HttpContext.Current.Session.SessionID + arvp + "PriorityLevelFilter_Ajax"]);
            // Create the filter for PriorityLevelFilter.
            
            if (MiscUtils.IsValueSelected(val_PriorityLevelFilter))
            {
                wc.iAND(PriorityLevelTable.PriorityLevel, BaseFilter.ComparisonOperator.EqualsTo, val_PriorityLevelFilter, false, false);
            }
            // Create the filter for PriorityLevelSearchArea.
            // TextBox based search criteria.
            if (MiscUtils.IsValueSelected(searchText) && fromSearchControl == "PriorityLevelSearchArea")            
            {
                // Search text applies only when the call names PriorityLevelSearchArea as its
                // source. Leading or trailing "..." is removed and the result trimmed, so
                // "...high" gives "high".
                string delim = searchText;
                if (searchText.StartsWith("..."))
                {
                  delim = searchText.Substring(3, searchText.Length -3);
                }

                if (searchText.EndsWith("..."))
                {
                  delim = searchText.Substring(0, searchText.Length - 3);
                }
                delim = delim.Trim();
                if (MiscUtils.IsValueSelected(searchText))
                {
                    WhereClause PriorityLevelSearchAreaWhereClause = new WhereClause();
                    // In words-starting mode a value matches if it starts with the text, or if the
                    // Contains comparison finds AutoTypeAheadWordSeparators followed by the text;
                    // how that separator string acts inside Contains is left to the data layer.
                    // Any other mode uses a plain Contains.
                    if (StringUtils.InvariantLCase(AutoTypeAheadSearch).Equals("wordsstartingwithsearchstring"))
                    {
                        PriorityLevelSearchAreaWhereClause.iOR(PriorityLevelTable.PriorityLevel, BaseFilter.ComparisonOperator.StartsWith, delim, true, false);
                        PriorityLevelSearchAreaWhereClause.iOR(PriorityLevelTable.PriorityLevel, BaseFilter.ComparisonOperator.Contains, AutoTypeAheadWordSeparators + delim, true, false);
                    }
                    else
                    {
                        PriorityLevelSearchAreaWhereClause.iOR(PriorityLevelTable.PriorityLevel, BaseFilter.ComparisonOperator.Contains, delim, true, false);
                    }
                    wc.iAND(PriorityLevelSearchAreaWhereClause);
                }
            }


            return wc;
        }


        /// <summary>
        /// Returns up to count suggestions, sorted alphabetically, for values of PriorityLevel that
        /// match prefixText.
        /// </summary>
        public virtual string[] GetAutoCompletionList_PriorityLevelSearchArea(string prefixText, int count)
        {
            ArrayList resultList = new ArrayList();
            ArrayList uniqueList = new ArrayList();
    
            int loopCtr = 0;
            // Words-starting search with a separator class of any non-alphanumeric character; the
            // same class is used to format the suggestions below.
            WhereClause wc = CreateWhereClause(prefixText, "PriorityLevelSearchArea", "WordsStartingWithSearchString", "[^a-zA-Z0-9]");
            // Fetches pages of 100 records, at most 5 of them, so no more than 500 records are
            // scanned per call.
            while (resultList.Count < count && loopCtr < 5)
            {
                // loopCtr acts as the page index, so pass 0 reads records 0 to 99 and pass 1 reads
                // 100 to 199.
                PriorityLevelRecord [] itemList = PriorityLevelTable.GetRecords(wc, null, loopCtr, 100);
                string resultItem = "";
                
                
                foreach (PriorityLevelRecord rec in itemList)
                {
                    if (resultList.Count >= count)
                    {
                        break;
                    }
                    
                    resultItem = rec.Format(PriorityLevelTable.PriorityLevel);
                    
                    // Case-insensitive check that the formatted value still contains the prefix
                    // before formatting it.
                    if (StringUtils.InvariantUCase(resultItem).Contains(StringUtils.InvariantUCase(prefixText)))
                    {
                        // Adds the formatted suggestion, capped at 50 characters, to resultList,
                        // skipping duplicates; the boolean result is not needed here.
                        bool matchFound = FormatSuggestions(prefixText, resultItem, 50, "AtBeginningOfMatchedString", "WordsStartingWithSearchString", "[^a-zA-Z0-9]", resultList);
                    }
                }
        
    
                // A short page means the data ran out, so there is nothing further to fetch.
                if (itemList.Length < 100)
                    break;

                loopCtr += 1;
            }
            // Sorted with the default string comparer, so the returned order does not follow the
            // database order.
            resultList.Sort();

            // Return the string.
            string[] results = new string[resultList.Count];
            Array.Copy(resultList.ToArray(), results, resultList.Count);

            return results;
        }

        /// <summary>
        /// Formats one value as a suggestion no longer than columnLength and adds it to resultList
        /// unless present; returns true only when it was added. autoTypeAheadSearch decides whether
        /// the match is accepted, AutoTypeAheadDisplayFoundText decides which part of a long value
        /// is shown.
        /// </summary>
        public virtual bool FormatSuggestions(
            string prefixText, 
            string resultItem, 
            int columnLength,
            string AutoTypeAheadDisplayFoundText,
            string autoTypeAheadSearch,
            string AutoTypeAheadWordSeparators,
            ArrayList resultList)
        {
            // Case-insensitive position of the prefix, or -1 when absent.
            int pos = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
            string formattedSuggestion = null;
            bool wordSeparatorMatch = false;
            bool entryAddedToResultList = false;
            // When the prefix is not at the start, the match is moved to a word boundary: a
            // separator followed by the prefix sets pos to the separator's index.
            if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && pos != 0)
            {
              // prefixText is escaped before it is inserted into the pattern, so its characters
              // match literally.
              Regex delimWordBegin = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
              if (delimWordBegin.IsMatch(resultItem))
              {
                pos = delimWordBegin.Match(resultItem).Index;
                wordSeparatorMatch = true;
              }
              // If the boundary character is not a space, the match is widened back over the
              // preceding non-space run. Example: "High-Urgent" with prefix "urg" first matches
              // "-Urg" at 4, and the wider pattern then matches "High-Urg" at 0, so pos becomes 0.
              if (pos >= 0 && resultItem[pos].ToString() != " ")
              {
                Regex delimWordContains = new Regex("\\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                if (delimWordContains.IsMatch(resultItem))
                {
                  pos = delimWordContains.Match(resultItem).Index;              
                  wordSeparatorMatch = true;
                }
              }
            }
            // Accepted only when the prefix starts the value, begins a word, or the mode allows
            // matches anywhere; any other value adds nothing.
            if (pos == 0 || wordSeparatorMatch || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
            {
                // Shows text from the match onward. With columnLength 50: "Very high priority" and
                // prefix "hi" gives pos 4, at the space before "high", so the result is "... high
                // priority"; a value of 80 characters with pos 0 gives its first 47 characters
                // plus "...".
                if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
                {
                    Regex delimContains = new Regex("\\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                    if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && delimContains.IsMatch(resultItem))
                    {
                        pos = delimContains.Match(resultItem).Index;
                        wordSeparatorMatch = true;
                    }
                    if ((resultItem.Length - pos) <= columnLength)
                    {
                        if (pos == 0)
                        {
                            formattedSuggestion = resultItem;
                        }
                        else
                        {
                            formattedSuggestion = "..." + resultItem.Substring(pos, (resultItem.Length - pos));
                        }
                    }
                    else
                    {
                        if (pos == 0)
                        {
                            formattedSuggestion = resultItem.Substring(pos, (columnLength - 3)) + "...";
                        }
                        else
                        {
                            // Long value with a match inside: "..." plus 44 characters plus "..."
                            // totals exactly columnLength.
                            formattedSuggestion = "..." + resultItem.Substring(pos, (columnLength - 3) - 3) + "...";
                        }
                    }
                }
                else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
                {
                    // Puts the match near the middle; prefixPlacement is half the width, 25 for a
                    // width of 50.
                    int prefixPlacement = columnLength / 2;
                    if (resultItem.Length <= columnLength)
                    {
                        formattedSuggestion = resultItem;
                    }
                    else if ((pos + prefixText.Length) == columnLength)
                    {
                        formattedSuggestion = resultItem.Substring(0, columnLength) + "...";
                    }
                    else if ((resultItem.Length - pos) < (columnLength - prefixPlacement))
                    {
                        // A match near the end shows the last columnLength characters: a value of
                        // 80 characters with pos 70 leaves 10, under 25, so characters 30 to 79
                        // are shown.
                        formattedSuggestion = "..." + resultItem.Substring((resultItem.Length - columnLength), columnLength);
                    }
                    else if (pos <= prefixPlacement)
                    {
                        formattedSuggestion = resultItem.Substring(0, columnLength) + "...";
                    }
                    else
                    {
                        // Otherwise the window starts prefixPlacement characters before the match:
                        // pos 40 shows characters 15 to 64, with "..." on both sides.
                        formattedSuggestion = "..." + resultItem.Substring((pos - prefixPlacement), columnLength) + "...";
                    }
                }
                else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
                {
                    // Moves pos to the first whitespace after the match start, ending the
                    // suggestion at the end of the matched word: "Very high priority" with pos 4
                    // gives 9 and "Very high...".
                    Regex delim = new Regex("\\s", RegexOptions.IgnoreCase);
                    if (delim.IsMatch(resultItem, pos + 1))
                    {
                        pos = delim.Match(resultItem, pos + 1).Index;
                    }
                    else
                    {
                        pos = resultItem.Length;
                    }
              
                    if (pos > resultItem.Length)
                    {
                        pos = resultItem.Length;
                    }
              
                    // Fits within the width: the start is kept and "..." is added only if text was
                    // cut off after the word.
                    if (pos <= columnLength)
                    {
                        if (pos == resultItem.Length)
                        {
                            formattedSuggestion = resultItem.Substring(0, pos);
                        }
                        else
                        {
                            formattedSuggestion = resultItem.Substring(0, pos) + "...";
                        }
                    }
                    else
                    {
                        
                        // Too long: the window ends at pos and keeps columnLength minus 3 or minus
                        // 6 characters so the added markers keep the total at columnLength.
                        if (pos == resultItem.Length)
                        {
                            formattedSuggestion = "..." + resultItem.Substring((pos - (columnLength - 3)), (columnLength - 3));
                        }
                        else
                        {
                            formattedSuggestion = "..." + resultItem.Substring((pos - (columnLength - 6)), (columnLength - 6)) + "...";
                        }
                    }
                }
                
                // Line breaks are trimmed around the first occurrence of the prefix in the
                // suggestion; when the prefix is not found the search starts at 0.
                int lastDelimPos = formattedSuggestion.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
                if (lastDelimPos < 0) lastDelimPos = 0;
                // Remove the white space after the last matching delimiter character
                Regex delim_WS_EL = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase);
                int endWS_EL = -1;
                // Cuts the suggestion at the first line break after the prefix, keeping a trailing
                // "..." if the suggestion already ended with one.
                if (delim_WS_EL.IsMatch(formattedSuggestion, lastDelimPos))
                {
                    endWS_EL = delim_WS_EL.Match(formattedSuggestion, lastDelimPos).Index;
                }
          
                if (endWS_EL > -1)
                {
                    if (formattedSuggestion.EndsWith("..."))
                    {
                        formattedSuggestion = formattedSuggestion.Substring(0, endWS_EL) + "...";
                    }
                    else
                    {
                        formattedSuggestion = formattedSuggestion.Substring(0, endWS_EL);
                    }
                }
          
                // Remove the white space before the last matching delimiter character
                Regex delim_WS_lead_EL = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
                int beginWS_EL = -1;
                // The RightToLeft search finds the last line break before the prefix and drops
                // everything up to it. Example: "Low\nHigh urgency" with prefix "hi" matches at 0
                // above, then loses "Low\n" here, giving "High urgency".
                if (delim_WS_lead_EL.IsMatch(formattedSuggestion, lastDelimPos))
                {
                    beginWS_EL = delim_WS_lead_EL.Match(formattedSuggestion, lastDelimPos).Index;
                }
                if (beginWS_EL > -1)
                {
                    if (formattedSuggestion.StartsWith("..."))
                    {
                        formattedSuggestion = "..." + formattedSuggestion.Substring(beginWS_EL + delim_WS_lead_EL.Match(formattedSuggestion, lastDelimPos).Length);
                    }
                    else
                    {
                        formattedSuggestion = formattedSuggestion.Substring(beginWS_EL + delim_WS_lead_EL.Match(formattedSuggestion, lastDelimPos).Length);
                    }
                }
                
              
                // Duplicate suggestions, such as identical values from different records, are
                // added only once.
                if (formattedSuggestion != null && !resultList.Contains(formattedSuggestion))
                {
                    resultList.Add(formattedSuggestion);
                    entryAddedToResultList = true;
                }
            }
    
            return entryAddedToResultList;
        }
        
        protected virtual void GetPageSize()
        {
            // Go down the page size specified as a number.
            if (this.PriorityLevelPagination.PageSize.Text.Length > 0)
            {
            }
        }
        /// <summary>
        /// Prepends new-record rows to DataSource: first AddNewRecord blank records, then any
        /// visible unsaved rows from the previous render, then the fetched records. Example: two
        /// carried rows and AddNewRecord 1 give [blank, carried1, carried2, page rows...].
        /// </summary>
        protected virtual void AddNewRecords()
        {
            ArrayList newRecordList = new ArrayList();
            
            // Loop though all the record controls and if the record control 
            // is visible and a new record then add to the list.
            if (!this.ResetData)
            {
                // Skipped when ResetData is set, so a refresh or a save discards rows that were
                // added but not saved.
                foreach(PriorityLevelTableControlRow recControl in this.GetRecordControls())
                  {
                      if (recControl.Visible && recControl.IsNewRecord)
                      {
                          PriorityLevelRecord rec = new PriorityLevelRecord();
                    
                    // An empty box is left unparsed so the new record keeps its default value for
                    // that field.
                    if (recControl.PriorityLevel.Text != "") {
                        rec.Parse(recControl.PriorityLevel.Text, PriorityLevelTable.PriorityLevel);
                    }
                          newRecordList.Add(rec);
                      }
                  }
            }
            
            // Inserting each blank record at index 0 places them all ahead of the carried rows.
            for (int i = 1; i <= AddNewRecord; i++)
            {
                newRecordList.Insert(0, new PriorityLevelRecord());
            }
            
            // Now add any new records created due to Add button being clicked!
            this.AddNewRecord = 0;
            
            if (newRecordList.Count > 0)
            {
                // Get the DataSource.
                ArrayList ds = new ArrayList(this.DataSource);
                // Insert the new rows.
                ds.InsertRange(0, newRecordList);
                // Rebind the datasource to the grid.
                this.DataSource = (PriorityLevelRecord[])(ds.ToArray(Type.GetType("testing.Business.PriorityLevelRecord")));
            }
        }
    
        /// <summary>
        /// Appends the row's unique id in brackets, using a comma only after the first entry: null
        /// becomes "[3]", then "[3],[7]". Rows without a saved record are ignored.
        /// </summary>
        public void AddToDeletedRecordIds(PriorityLevelTableControlRow rec)
        {
            if (rec.IsNewRecord)
            {
                return;
            }
    
            if (this.DeletedRecordIds != null && this.DeletedRecordIds.Length > 0)
            {
                this.DeletedRecordIds += ",";
            }
    
            this.DeletedRecordIds += "[" + rec.RecordUniqueId + "]";
        }
    
        /// <summary>
        /// Brackets in the search keep "[1]" from matching inside "[12]"; an empty or null list
        /// means nothing is queued.
        /// </summary>
        private bool InDeletedRecordIds(PriorityLevelTableControlRow rec)
        {
            if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0)
            {
                return false;
            }
    
            return (this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
        }
    // Get the filter's data source.
    // Based on a set of criteria.
    
  
  protected virtual void PopulatePriorityLevelFilter(string selectedValue, int maxItems)
  {
    
    //Setup the WHERE clause.
    WhereClause wc = new WhereClause();


    // Lists distinct PriorityLevel values in ascending order, up to maxItems, taken from all rows
    // since the where clause is empty.
    OrderBy orderBy = new OrderBy(false, true);
    orderBy.Add(PriorityLevelTable.PriorityLevel, OrderByItem.OrderDir.Asc);

    string[] items = PriorityLevelTable.GetValues(PriorityLevelTable.PriorityLevel, wc, orderBy, maxItems);

    // The list is rebuilt from scratch each bind, which is why the selection is passed in and
    // restored below.
    PriorityLevelFilter.Items.Clear();

    foreach (string itemValue in items)
    {
      string itemText;
      // Boolean column values are shown as stored; other types use the column's display format,
      // while the raw value stays as the item value.
      if (PriorityLevelTable.PriorityLevel.IsColumnValueTypeBoolean()) {
          itemText = itemValue;
      }
      else {
          itemText = PriorityLevelTable.PriorityLevel.Format(itemValue);
      }

      ListItem item = new ListItem(itemText, itemValue);
      PriorityLevelFilter.Items.Add(item);
    }
 
    // Selection is restored before the "All" item goes in at position 0 with the value "--ANY--",
    // so that item is selected only if the stored value matches it.
    MiscUtils.SetSelectedValue(PriorityLevelFilter, selectedValue);

    PriorityLevelFilter.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:All", "testing"), "--ANY--"));
  }
    
    
        public virtual WhereClause CreateWhereClause_PriorityLevelFilter()
        {
        
            // Builds only the search-text condition of CreateWhereClause, without the filter's own
            // equality, stripping "..." markers the same way and writing the result back to the
            // text box.
            WhereClause wc = new WhereClause();
        
            // Create the filter for PriorityLevelSearchArea.
            // TextBox based search criteria.
            if (MiscUtils.IsValueSelected(PriorityLevelSearchArea))            
            {
                if (this.PriorityLevelSearchArea.Text.StartsWith("..."))
                {
                    this.PriorityLevelSearchArea.Text = this.PriorityLevelSearchArea.Text.Substring(3, this.PriorityLevelSearchArea.Text.Length - 3);
                }
                if (this.PriorityLevelSearchArea.Text.EndsWith("..."))
                {
                    this.PriorityLevelSearchArea.Text = this.PriorityLevelSearchArea.Text.Substring(0, this.PriorityLevelSearchArea.Text.Length - 3);
                }
                if (MiscUtils.IsValueSelected(PriorityLevelSearchArea))
                {
                    WhereClause PriorityLevelSearchAreaWhereClause = new WhereClause();
                    PriorityLevelSearchAreaWhereClause.iOR(PriorityLevelTable.PriorityLevel, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(PriorityLevelSearchArea, GetFromSession(PriorityLevelSearchArea)), true, false);
        
                    
                    wc.iAND(PriorityLevelSearchAreaWhereClause);
                }
            }


            return wc;
        }
    // Create a where clause for the filter PriorityLevelSearchArea.
    public virtual WhereClause CreateWhereClause_PriorityLevelSearchArea()
    {
    
        // Builds only the filter's equality condition, without the search text's own Contains
        // match.
        WhereClause wc = new WhereClause();
        
        // Create the filter for PriorityLevelFilter.
        if (MiscUtils.IsValueSelected(PriorityLevelFilter))
        {
            wc.iAND(PriorityLevelTable.PriorityLevel, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(PriorityLevelFilter, GetFromSession(PriorityLevelFilter)), false, false);
        }


        return wc;
    }

        /// <summary>
        /// Reloads and rebinds the grid once per request, after all event handlers have run, inside
        /// a transaction that is always ended. A handler that set ErrorOnPage blocks the reload, so
        /// the user's input stays on screen; errors here are shown as a script alert.
        /// </summary>
        private void Control_PreRender(object sender, EventArgs e)
        {
            try
            {
                DbUtils.StartTransaction();

                if (!Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
                {
                  this.LoadData();
                  this.DataBind();
                }
            }
            catch (Exception ex)
            {
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }

        // Save filter, sort and pagination values of PriorityLevelTableControl to the session.
        protected override void SaveControlsToSession()
        {
            // Call the base class to make sure everything else gets called.
            base.SaveControlsToSession();

            // Save filter controls to values to session.
            this.SaveToSession(this.PriorityLevelFilter, this.PriorityLevelFilter.SelectedValue);
            // Pairs with the restore in Control_Init, which reads these keys on the next load of
            // the control and then removes them.
            this.SaveToSession(this.PriorityLevelSearchArea, this.PriorityLevelSearchArea.Text);
            
            
            // Save the sorting, pagination information in the Session.
            if (this.CurrentSortOrder != null)
            {
                // The sort order is written only when one exists; Init falls back to the default
                // sort when the key is absent.
                this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
            }

            // Save table control properties to the session.
            this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
            this.SaveToSession(this, "Page_Size", this.PageSize.ToString());
            // Deleted ids are saved with the rest, though Init does not read this key back; on
            // postback ViewState restores them.
            this.SaveToSession(this, "DeletedRecordIds", DeletedRecordIds);
        }
        
        /// <summary>
        /// Writes the filter and search values under _Ajax keys and stores the page's app-relative
        /// path under AppRelatvieVirtualPath; the four-argument CreateWhereClause combines that
        /// path with the key names when it reads them back.
        /// </summary>
        protected void SaveControlsToSession_Ajax()
        {
          this.SaveToSession("PriorityLevelFilter_Ajax", this.PriorityLevelFilter.SelectedValue);
          this.SaveToSession("PriorityLevelSearchArea_Ajax", this.PriorityLevelSearchArea.Text);
          string arvp = ((TemplateControl)Page).AppRelativeVirtualPath;
          System.Web.HttpContext.Current.Session["AppRelatvieVirtualPath"] = arvp;
        }
        
        /// <summary>
        /// Removes the same keys that SaveControlsToSession writes; the _Ajax copies are left in
        /// place.
        /// </summary>
        protected override void ClearControlsFromSession()
        {
            // Call the base class to make sure everything else gets called.
            base.ClearControlsFromSession();

            // Clear filter controls values from the session.
            this.RemoveFromSession(this.PriorityLevelFilter);
            this.RemoveFromSession(this.PriorityLevelSearchArea);
            
            
            // Clear the sorting, pagination information in the Session.
            this.RemoveFromSession(this, "Order_By");
            this.RemoveFromSession(this, "Page_Index");
            this.RemoveFromSession(this, "Page_Size");
            this.RemoveFromSession(this, "DeletedRecordIds");
        }

        // Load data from ViewState into PriorityLevelTableControl
        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);

            // Restores the sort from its XML copy, falling back to a fresh default when none was
            // saved.
            string orderByStr = (string)ViewState["PriorityLevelTableControl_OrderBy"];
            if (orderByStr != null && orderByStr.Length > 0)
            {
                this.CurrentSortOrder = OrderBy.FromXmlString(orderByStr);
            }
            else
            {
                this.CurrentSortOrder = new OrderBy(true, true);
            }

            // Index and size are restored only when present, keeping the values Init read from
            // session otherwise.
            if (ViewState["Page_Index"] != null)
                this.PageIndex = (int)ViewState["Page_Index"];
            if (ViewState["Page_Size"] != null)
                this.PageSize = (int)ViewState["Page_Size"];
            // Null when nothing was saved, which InDeletedRecordIds treats as an empty list.
            this.DeletedRecordIds = (string)ViewState["DeletedRecordIds"];
        }

        // Save data from PriorityLevelTableControl into ViewState
        protected override object SaveViewState()
        {
            // Values are written before base.SaveViewState so they are part of the state that call
            // saves.
            if (this.CurrentSortOrder != null)
            {
                ViewState["PriorityLevelTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
            }

            ViewState["Page_Index"] = this.PageIndex;
            ViewState["Page_Size"] = this.PageSize;
            ViewState["DeletedRecordIds"] = this.DeletedRecordIds;

            return (base.SaveViewState());
        }

  #endregion

  #region "Event handlers"

        /// <summary>
        /// Every paging handler only adjusts state and sets DataChanged; the requery happens in
        /// PreRender, and any exception becomes a script alert with ErrorOnPage set.
        /// </summary>
        public virtual void PriorityLevelPagination_FirstPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try
            {
              this.PageIndex = 0;
              this.DataChanged = true;
            }
            catch (Exception ex)
            {
                Page.ErrorOnPage = true;
              
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }

        }
        public virtual void PriorityLevelPagination_LastPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try
            {
              // The final page index is chosen in LoadData after counting, so a stale TotalPages
              // is never used here.
              this.DisplayLastPage = true;
              this.DataChanged = true;
            }
            catch (Exception ex)
            {
                Page.ErrorOnPage = true;
              
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }

        }
        public virtual void PriorityLevelPagination_NextPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try
            {
              // May run past the last page; LoadData clamps the index once the count is known.
              this.PageIndex += 1;
              this.DataChanged = true;
            }
            catch (Exception ex)
            {
                Page.ErrorOnPage = true;
              
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }

        }
        public virtual void PriorityLevelPagination_PageSizeButton_Click(object sender, System.EventArgs args)
        {
            try
            {
              this.DataChanged = true;
              // Reads the pager's page size and one-based page number, so "3" becomes index 2;
              // non-numeric text throws and is shown as an alert.
              this.PageSize = Convert.ToInt32(this.PriorityLevelPagination.PageSize.Text);
              this.PageIndex = Convert.ToInt32(this.PriorityLevelPagination.CurrentPage.Text) - 1;
            }
            catch (Exception ex)
            {
                Page.ErrorOnPage = true;
              
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }

        }
        public virtual void PriorityLevelPagination_PreviousPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try
            {
              // Index is not lowered below 0, and nothing reloads when already on the first page.
              if (this.PageIndex > 0)
              {
                this.PageIndex -= 1;
                this.DataChanged = true;
              }
            }
            catch (Exception ex)
            {
                Page.ErrorOnPage = true;
              
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }

        }
        public virtual void PriorityLevelLabel1_Click(object sender, EventArgs args)
        {
        // Clicking the header reverses the direction when PriorityLevel is already in the sort;
        // otherwise the sort is replaced by PriorityLevel ascending.
        OrderByItem sd = CurrentSortOrder.Find(PriorityLevelTable.PriorityLevel);
        if (sd != null)
        {
          sd.Reverse();
        }
        else
        {
          CurrentSortOrder.Reset();
          CurrentSortOrder.Add(PriorityLevelTable.PriorityLevel, OrderByItem.OrderDir.Asc);
        }
      
              this.DataChanged = true;
        }
        public virtual void PriorityLevelAddButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try
            {
              DbUtils.StartTransaction();
              // Only requests one blank row; LoadData and AddNewRecords insert it during
              // PreRender.
              this.AddNewRecord = 1;
              this.DataChanged = true;
              this.Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                this.Page.RollBackTransaction(sender);
                Page.ErrorOnPage = true;
              
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }
        public virtual void PriorityLevelDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try
            {
              DbUtils.StartTransaction();
              // Skipped when the page reports a refresh, so a resubmitted delete is not queued
              // again; rows are only hidden here and removed in the database on Save.
              if (!this.Page.IsPageRefresh)
              {
                this.DeleteSelectedRecords(true);
              }
              this.Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                this.Page.RollBackTransaction(sender);
                Page.ErrorOnPage = true;
              
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }
        public virtual void PriorityLevelEditButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
        // {PK} in the template is filled from the first selected row by ModifyRedirectUrl, which
        // throws when no row is selected.
        string url = "../PriorityLevel/EditPriorityLevelPage.aspx?PriorityLevel={PK}";
        bool stayOnPageAfterOperationCompletes = true;
        string closePopupAfterOperationCompletes = null;
        string closePopupAndRedirectAfterOperationCompletes = closePopupAfterOperationCompletes;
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
                stayOnPageAfterOperationCompletes = false;
                Page.ErrorOnPage = true;
              
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
            // Redirects only when building the URL succeeded; ShouldSaveControlsToSession is set
            // first so filter, sort and paging state can be restored on return.
            if (stayOnPageAfterOperationCompletes)
            {
                this.Page.ShouldSaveControlsToSession = true;
                this.Page.Response.Redirect(url);
            }
            else if (closePopupAndRedirectAfterOperationCompletes != null && !stayOnPageAfterOperationCompletes)
            {
                this.Page.ShouldSaveControlsToSession = true;
                this.Page.CloseWindow(true);
            }
        }
        public virtual void PriorityLevelRefreshButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try
            {
              ((PriorityLevelTableControl)Page.FindControlRecursively("PriorityLevelTableControl")).ResetData = true;
            }
            catch (Exception ex)
            {
                Page.ErrorOnPage = true;
              
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }

        }
        public virtual void PriorityLevelResetButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try
            {
              // Clears filter, search and sort, then takes the sort order from session when one is
              // stored there, else a fresh default; DataChanged requeries with the cleared
              // criteria.
              this.PriorityLevelFilter.ClearSelection();
              this.PriorityLevelSearchArea.Text = "";
              this.CurrentSortOrder.Reset();
              
              // Load the sort order from the session.
              if (this.InSession(this, "Order_By"))
              {
                this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
              }
              else
              {
                this.CurrentSortOrder = new OrderBy(true, true);
              }

              this.DataChanged = true;
            }
            catch (Exception ex)
            {
                Page.ErrorOnPage = true;
              
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }

        }
        public virtual void PriorityLevelSaveButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try
            {
              DbUtils.StartTransaction();
              // SaveData is skipped when the page reports a refresh, so a resubmitted save does
              // not write or delete twice.
              if (!this.Page.IsPageRefresh)
              {   
                this.SaveData();
              }
              this.Page.CommitTransaction(sender);
              
              // Reset the IsNewRecord flag in the records.
              foreach (PriorityLevelTableControlRow recCtl in this.GetRecordControls())
              {
                // After commit the rows are marked as saved and the deletion queue is emptied, so
                // nothing is reinserted or deleted again. On failure these steps are skipped and
                // ErrorOnPage keeps PreRender from reloading the grid.
                recCtl.IsNewRecord = false;
              }
              this.DeletedRecordIds = null;
            }
            catch (Exception ex)
            {
                this.Page.RollBackTransaction(sender);
                Page.ErrorOnPage = true;
              
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }
        // Search button event handler
        public virtual void PriorityLevelSearchButton_Click(object sender, EventArgs args)
        {
            try
            {
                // Setting DataChanged is enough because CreateWhereClause reads the search box
                // again during the reload in PreRender.
                this.DataChanged = true;
            }
            catch (Exception ex)
            {
                Page.ErrorOnPage = true;
              
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }

        }
        protected virtual void PriorityLevelFilter_SelectedIndexChanged(object sender, EventArgs args)
        {
            // A new filter selection only flags a reload; LoadData applies it through
            // CreateWhereClause.
            this.DataChanged = true;
        }
  #endregion
}

#endregion

} // namespace testing.UI.Controls.EditPriorityLevelTablePage
