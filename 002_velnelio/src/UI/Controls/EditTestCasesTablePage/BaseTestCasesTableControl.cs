/*
 * Drives an editable, paged grid of test case records. Button, header and dropdown handlers mostly
 * set flags or change paging and sort. Control_PreRender then calls LoadData, which filters by the
 * search box and two dropdowns, counts matches, clamps the page index and fetches one page. It
 * then calls DataBind, which rebuilds the filter lists and binds one repeater row per record.
 * Deletes are deferred as bracketed ids in DeletedRecordIds and applied by SaveData on Save.
 * Paging, sort and pending deletions cross postbacks in view state, filters and paging also go
 * through session, and GetAutoCompletionList builds search suggestions.
 */
#region "Using"

using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text.RegularExpressions;

using BaseClasses;
using BaseClasses.Web.UI.WebControls;
using BaseClasses.Data;
using BaseClasses.Utils;
using velnelio.Business;
using velnelio.Data;

#endregion

namespace velnelio.UI.Controls.EditTestCasesTablePage
{

#region "BaseTestCasesTableControl Class"


/// <summary>
/// Base class for the TestCasesTableControl Class.
/// </summary>
/// <remarks>
/// This class is intended to be overridden in order to provide additional
/// set up and or database integration code to the TestCasesTableControl Class.
/// </remarks>
/// <seealso cref="TestCasesTableControl" />
public class BaseTestCasesTableControl : BaseApplicationTableControl
{
        #region "Constructor"

    /// <summary>
    /// Only wires the lifecycle handlers. Control_Init runs before view state is loaded,
    /// Control_Load before postback click events, and Control_PreRender after them. Handlers can
    /// therefore change paging, sort or flags and leave the reload to PreRender.
    /// </summary>
    public BaseTestCasesTableControl()
    {
        this.Init += new System.EventHandler(this.Control_Init);
        this.Load += new System.EventHandler(this.Control_Load);
        this.PreRender += new System.EventHandler(this.Control_PreRender);
    }
#endregion

#region "Event Handlers"

    /// <summary>
    /// Subscribes handlers to child controls found by id through the lookup properties below, then
    /// restores state saved in session. On a postback LoadViewState runs after this method and
    /// replaces the sort order, and PageIndex and PageSize when view state holds them, so
    /// view-state values win over the session values read here.
    /// </summary>
    protected virtual void Control_Init(object sender, System.EventArgs e)
    {
        // Pagination buttons are reached through the IPagination control; their handlers move
        // PageIndex or DisplayLastPage, or read the typed page size, and set DataChanged.
        this.TestCasesPagination.FirstPage.Click += new System.Web.UI.ImageClickEventHandler(this.TestCasesPagination_FirstPage_Click);
        this.TestCasesPagination.LastPage.Click += new System.Web.UI.ImageClickEventHandler(this.TestCasesPagination_LastPage_Click);
        this.TestCasesPagination.NextPage.Click += new System.Web.UI.ImageClickEventHandler(this.TestCasesPagination_NextPage_Click);
        this.TestCasesPagination.PageSizeButton.Click += new System.EventHandler(this.TestCasesPagination_PageSizeButton_Click);
        this.TestCasesPagination.PreviousPage.Click += new System.Web.UI.ImageClickEventHandler(this.TestCasesPagination_PreviousPage_Click);
        // Column header link buttons: each click toggles or replaces the sort on its own column.
        // The Repr steps header is a Literal, so it gets no handler and that column cannot be
        // sorted from its header.
        this.taskIDLabel1.Click += new System.EventHandler(this.taskIDLabel1_Click);
        this.TestCaseNameLabel.Click += new System.EventHandler(this.TestCaseNameLabel_Click);
        this.RequirementsLabel.Click += new System.EventHandler(this.RequirementsLabel_Click);
        this.PrerequisiteLabel.Click += new System.EventHandler(this.PrerequisiteLabel_Click);
        this.ExpectedResultLabel.Click += new System.EventHandler(this.ExpectedResultLabel_Click);
        this.TestResultLabel1.Click += new System.EventHandler(this.TestResultLabel1_Click);
        this.userIDLabel.Click += new System.EventHandler(this.userIDLabel_Click);
        // Toolbar buttons: Add puts a blank row on top, Edit redirects for the first checked row,
        // Delete hides checked rows until Save, and Save writes edits and pending deletions.
        this.TestCasesAddButton.Click += new System.Web.UI.ImageClickEventHandler(this.TestCasesAddButton_Click);
        this.TestCasesEditButton.Click += new System.Web.UI.ImageClickEventHandler(this.TestCasesEditButton_Click);
        this.TestCasesDeleteButton.Click += new System.Web.UI.ImageClickEventHandler(this.TestCasesDeleteButton_Click);
        this.TestCasesSaveButton.Click += new System.Web.UI.ImageClickEventHandler(this.TestCasesSaveButton_Click);

        // Register the controls for the validator 
        Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "TestCasesSaveButton"), MiscUtils.GetParentControlObject(this, "TestCasesTableControlUpdatePanel"));
        // Refresh sets ResetData, which discards unsaved new rows on reload; Reset clears both
        // filters, the search box and the sort.
        this.TestCasesRefreshButton.Click += new System.Web.UI.ImageClickEventHandler(this.TestCasesRefreshButton_Click);
        this.TestCasesResetButton.Click += new System.Web.UI.ImageClickEventHandler(this.TestCasesResetButton_Click);
        // The search button is a themed wrapper, so the click event is taken from its inner
        // Button.
        this.TestCasesSearchButton.Button.Click += new System.EventHandler(this.TestCasesSearchButton_Click);
        // Changing either dropdown only sets DataChanged; the new value is read from the control
        // by CreateWhereClause during the PreRender reload.
        this.taskIDFilter.SelectedIndexChanged += new System.EventHandler(this.taskIDFilter_SelectedIndexChanged);
        this.TestResultFilter.SelectedIndexChanged += new System.EventHandler(this.TestResultFilter_SelectedIndexChanged);

        // Restore data from session.
        if (!this.Page.IsPostBack && this.InSession(this.TestCasesSearchArea))
            this.TestCasesSearchArea.Text = this.GetFromSession(this.TestCasesSearchArea);
        // On a first request the dropdown has no items yet, so the saved value is added as a
        // temporary item whose text and value are both that value, which lets SelectedValue be
        // set. DataBind later clears and rebuilds the list and restores the selection through
        // MiscUtils.GetSelectedValue.
        if (!this.Page.IsPostBack && this.InSession(this.taskIDFilter))
        {
            this.taskIDFilter.Items.Add(new ListItem(this.GetFromSession(this.taskIDFilter), this.GetFromSession(this.taskIDFilter)));
            this.taskIDFilter.SelectedValue = this.GetFromSession(this.taskIDFilter);
        }
        // Same restoration for the test result dropdown, also limited to non-postback requests.
        if (!this.Page.IsPostBack && this.InSession(this.TestResultFilter))
        {
            this.TestResultFilter.Items.Add(new ListItem(this.GetFromSession(this.TestResultFilter), this.GetFromSession(this.TestResultFilter)));
            this.TestResultFilter.SelectedValue = this.GetFromSession(this.TestResultFilter);
        }
        // The sort order is kept in session as XML; when none is saved a fresh OrderBy(true, true)
        // is used, so the header click handlers have an object to call Find on.
        if (this.InSession(this, "Order_By"))
            this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
        else
            this.CurrentSortOrder = new OrderBy(true, true);

        // GetFromSession supplies the string default when nothing was saved: with no stored
        // entries PageSize becomes 10 and PageIndex 0.
        this.PageSize = Convert.ToInt32(this.GetFromSession(this, "Page_Size", "10"));
        this.PageIndex = Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));
        // Stored values are removed right after being read, so they restore the table once; a
        // later first visit starts from the defaults unless SaveControlsToSession writes them
        // again.
        this.ClearControlsFromSession();
    }

    /// <summary>
    /// Runs on every request, before postback events, so the autocomplete overload of
    /// CreateWhereClause, which reads filter values from session rather than from the dropdowns,
    /// sees the current selection.
    /// </summary>
    protected virtual void Control_Load(object sender, System.EventArgs e)
    {
        // Save data for Ajax Suggestion Providers //
        this.SaveControlsToSession_Ajax();
        // Adds a browser confirm dialog with a localized message; when the user cancels, the
        // script returns false and no postback, hence no deferred deletion, happens.
        this.TestCasesDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "velnelio") + "'));");
    }

#endregion


#region "Helper Properties"

    /// <summary>
    /// Comma-separated list of bracketed row ids, such as [12],[15], for existing rows hidden by a
    /// deferred delete. It survives postbacks through view state and is applied, then cleared, by
    /// the Save button.
    /// </summary>
    public string DeletedRecordIds
    {
        get
        {
           return _DeletedRecordIds;
        }
        set
        {
           _DeletedRecordIds = value;
        }
    }
    
    
    /// <summary>
    /// Rows per page. The TotalRecords setter divides by it, so PageSize must be set before
    /// TotalRecords is assigned.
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
    /// Zero-based page number. Handlers may push it out of range (Next has no upper bound);
    /// LoadData clamps it after counting records.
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

    /// <summary>
    /// Setting the count also derives TotalPages by rounding up: 23 records with PageSize 10 gives
    /// 2.3, so 3 pages; 20 records gives exactly 2.
    /// </summary>
    public int TotalRecords
    {
        get
        {
            return this._TotalRecords;
        }
        set
        {
            // With PageSize 0 or below the division is skipped and TotalPages keeps its previous
            // value.
            if (this.PageSize > 0)
                this.TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(this.PageSize)));
            this._TotalRecords = value;
        }
    }

    /// <summary>
    /// Written by the TotalRecords setter and read by the clamping in LoadData and by
    /// BindPaginationControls.
    /// </summary>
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
    /// Set by the Last page button and acted on in LoadData once the count is known. It is not
    /// written to view state, so it applies only to the request in which it was set.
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
    /// Checked in Control_PreRender: when true the data is reloaded and rebound. Handlers set it
    /// after changing paging, sort, filters or rows.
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
    /// Also triggers a reload in PreRender, and in addition makes AddNewRecords discard unsaved new
    /// rows, so the table shows only stored data.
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
    /// Number of blank records to put at the top on the next LoadData; AddNewRecords consumes it
    /// and sets it back to 0. While it is positive and records match, LoadData rebuilds the page
    /// from the rows already shown instead of querying the page again.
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
    /// Mutable sort description: CreateOrderBy returns this same object, and the header click
    /// handlers change it in place.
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
    /// Records for the rows currently bound, with new unsaved records at the front. DataBind
    /// assigns DataSource[i] to the i-th repeater row, so the repeater must be bound from this same
    /// array.
    /// </summary>
    public TestCasesRecord[] DataSource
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

#endregion

#region "Helper Functions"

    /// <summary>
    /// The control properties below look up a child by id anywhere under this control on each
    /// access and cast it to the expected type; nothing is cached, so each use repeats the search.
    /// </summary>
    public System.Web.UI.WebControls.Literal TestCasesTitle
    {
        get
        {
            return ((System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "TestCasesTitle"));
        }
    }

    public System.Web.UI.WebControls.Label TestCasesTotalItems
    {
        get
        {
            return ((System.Web.UI.WebControls.Label)MiscUtils.FindControlRecursively(this, "TestCasesTotalItems"));
        }
    }

    public System.Web.UI.WebControls.TextBox TestCasesSearchArea
    {
        get
        {
            return ((System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "TestCasesSearchArea"));
        }
    }

    /// <summary>
    /// Cast to the IThemeButton interface; the click event lives on its Button member.
    /// </summary>
    public IThemeButton TestCasesSearchButton
    {
        get
        {
            return ((IThemeButton)MiscUtils.FindControlRecursively(this, "TestCasesSearchButton"));
        }
    }

    /// <summary>
    /// Filled by PopulatetaskIDFilter with task ids; its first item is the All entry with value
    /// --ANY--.
    /// </summary>
    public System.Web.UI.WebControls.DropDownList taskIDFilter
    {
        get
        {
            return ((System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "taskIDFilter"));
        }
    }

    public System.Web.UI.WebControls.Literal taskIDLabel
    {
        get
        {
            return ((System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "taskIDLabel"));
        }
    }

    /// <summary>
    /// Filled by PopulateTestResultFilter: item values are result ids, item texts the formatted
    /// result names.
    /// </summary>
    public System.Web.UI.WebControls.DropDownList TestResultFilter
    {
        get
        {
            return ((System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "TestResultFilter"));
        }
    }

    public System.Web.UI.WebControls.Literal TestResultLabel
    {
        get
        {
            return ((System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "TestResultLabel"));
        }
    }

    /// <summary>
    /// Pagination widget exposing the page buttons and the CurrentPage, PageSize, TotalItems and
    /// TotalPages text controls used by BindPaginationControls and the page-size handler.
    /// </summary>
    public IPagination TestCasesPagination
    {
        get
        {
            return ((IPagination)MiscUtils.FindControlRecursively(this, "TestCasesPagination"));
        }
    }

    public System.Web.UI.WebControls.ImageButton TestCasesAddButton
    {
        get
        {
            return ((System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "TestCasesAddButton"));
        }
    }   
    
    public System.Web.UI.WebControls.ImageButton TestCasesEditButton
    {
        get
        {
            return ((System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "TestCasesEditButton"));
        }
    }   
    
    public System.Web.UI.WebControls.ImageButton TestCasesDeleteButton
    {
        get
        {
            return ((System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "TestCasesDeleteButton"));
        }
    }   
    
    public System.Web.UI.WebControls.ImageButton TestCasesSaveButton
    {
        get
        {
            return ((System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "TestCasesSaveButton"));
        }
    }   
    
    public System.Web.UI.WebControls.ImageButton TestCasesRefreshButton
    {
        get
        {
            return ((System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "TestCasesRefreshButton"));
        }
    }   
    
    public System.Web.UI.WebControls.ImageButton TestCasesResetButton
    {
        get
        {
            return ((System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "TestCasesResetButton"));
        }
    }   

    public System.Web.UI.WebControls.CheckBox TestCasesToggleAll
    {
        get
        {
            return ((System.Web.UI.WebControls.CheckBox)MiscUtils.FindControlRecursively(this, "TestCasesToggleAll"));
        }
    }   

    /// <summary>
    /// Header link buttons from here to userIDLabel drive sorting; the click handler of each sorts
    /// by one TestCasesTable column.
    /// </summary>
    public System.Web.UI.WebControls.LinkButton taskIDLabel1
    {
        get
        {
            return ((System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "taskIDLabel1"));
        }
    }   

    public System.Web.UI.WebControls.LinkButton TestCaseNameLabel
    {
        get
        {
            return ((System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "TestCaseNameLabel"));
        }
    }   

    public System.Web.UI.WebControls.LinkButton RequirementsLabel
    {
        get
        {
            return ((System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "RequirementsLabel"));
        }
    }   

    public System.Web.UI.WebControls.LinkButton PrerequisiteLabel
    {
        get
        {
            return ((System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "PrerequisiteLabel"));
        }
    }   

    /// <summary>
    /// The Repr steps header is a Literal, not a LinkButton, so it raises no click and has no sort
    /// handler.
    /// </summary>
    public System.Web.UI.WebControls.Literal ReprStepsLabel
    {
        get
        {
            return ((System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "ReprStepsLabel"));
        }
    }   

    public System.Web.UI.WebControls.LinkButton ExpectedResultLabel
    {
        get
        {
            return ((System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "ExpectedResultLabel"));
        }
    }   

    public System.Web.UI.WebControls.LinkButton TestResultLabel1
    {
        get
        {
            return ((System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "TestResultLabel1"));
        }
    }   

    public System.Web.UI.WebControls.LinkButton userIDLabel
    {
        get
        {
            return ((System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "userIDLabel"));
        }
    }   
    
    /// <summary>
    /// Fills record placeholders in a redirect URL from the first checked row. The URL is returned
    /// unchanged when AreAnyUrlParametersForMe reports nothing for this control. Example: for
    /// ../TestCases/EditTestCasesPage.aspx?TestCases={PK} with no row checked, the brace test
    /// matches and an exception with the Err:NoRecSelected message is thrown, which the Edit
    /// handler turns into an alert.
    /// </summary>
    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
    {
        bool needToProcess = AreAnyUrlParametersForMe(url, arg);
        if (needToProcess)
        {

          TestCasesTableControlRow recCtl = this.GetSelectedRecordControl();
          if (recCtl == null && url.IndexOf("{") >= 0)
              // No record is selected, and a record was requested. Signal an error.
              throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "velnelio"));
          
          TestCasesRecord rec = null;
          // A URL without braces may go on with no row checked; the four-argument overload then
          // receives a null record.
          if (recCtl != null)
          {
              rec = recCtl.GetRecord();
          }
          return ModifyRedirectUrl(url, arg, rec, bEncrypt);
        }
        return url;
    }
    

    // Create a function that will return the index of selected item
    public int GetSelectedRecordIndex()
    {
              
        // Returns the zero-based position of the first checked row among all repeater rows, hidden
        // ones included, or -1 when none is checked. With three rows and only the second checked
        // the result is 1.
        int counter = 0;
        foreach (TestCasesTableControlRow recControl in this.GetRecordControls())
        {
            if (recControl.TestCasesRecordRowSelection.Checked)
            {
                return counter;
            }
            counter += 1;
        }
        return -1;
    }
     
    
    // Create a function that will return the selected item's TestCasesRecordControl
    public TestCasesTableControlRow GetSelectedRecordControl()
    {
        
        // Returns the first checked row in repeater order, or null when none is checked; callers
        // decide whether null is an error.
        TestCasesTableControlRow[] selectedList = this.GetSelectedRecordControls();
        if (selectedList.Length == 0)
        {
            return null;
        }
        else
        {
            return selectedList[0];
        }
    }

    // Create a function to return an array of selected records
    public TestCasesTableControlRow[] GetSelectedRecordControls()
    {
        
        // Collects checked rows in repeater order; 25 is only an initial capacity and the list
        // grows past it. Returns an empty array, not null, when nothing is checked.
        ArrayList selectedList = new ArrayList(25);
        foreach (TestCasesTableControlRow recControl in this.GetRecordControls())
            if (recControl.TestCasesRecordRowSelection.Checked)
                selectedList.Add(recControl);
        return (TestCasesTableControlRow[])selectedList.ToArray(typeof(TestCasesTableControlRow));
    }

    /// <summary>
    /// Deletes the checked rows, either at once or deferred until Save. Throws with the
    /// Err:NoRecSelected message when no row is checked, before any row is touched.
    /// </summary>
    public virtual void DeleteSelectedRecords(bool deferDeletion)
    {
        TestCasesTableControlRow[] recList = this.GetSelectedRecordControls();
        if (recList.Length == 0)
            // No record is selected! Signal an error.
            throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "velnelio"));
            
        foreach (TestCasesTableControlRow recCtl in recList)
        {   
             // Deferred: an existing row's id is appended to DeletedRecordIds and the row is
             // hidden; a new, never-saved row is only hidden, and AddNewRecords later skips it
             // because it takes visible new rows only.
             if (deferDeletion)
             {
                if (!recCtl.IsNewRecord)
                {
                    this.AddToDeletedRecordIds(recCtl);
                }
                recCtl.Visible = false;
                
                // Unchecking keeps the hidden row out of later selection-based actions such as
                // Edit and another Delete.
                recCtl.TestCasesRecordRowSelection.Checked = false;
             }
             else 
             {
             
                // Immediate path: the row deletes its record, and both flags make PreRender reload
                // the page without unsaved new rows.
                recCtl.Delete();
                this.DataChanged = true;
                this.ResetData = true;
             }
        }
     }

    // Create a function that will return an array of TestCasesRecordControl for currently shown records.
    public TestCasesTableControlRow[] GetRecordControls()
    {
        // Looks up the repeater by id and, in each repeater item, the row control by id, returning
        // them in display order. Hidden rows are included, so callers test Visible or
        // InDeletedRecordIds themselves.
        ArrayList recList = new ArrayList();
        Repeater rep = (Repeater)this.FindControl("TestCasesTableControlRepeater");

        foreach (RepeaterItem repItem in rep.Items)
        {
            TestCasesTableControlRow recControl = (TestCasesTableControlRow)repItem.FindControl("TestCasesTableControlRow");
            recList.Add(recControl);
        }

        return (TestCasesTableControlRow[])recList.ToArray(typeof(TestCasesTableControlRow));
    }

    /// <summary>
    /// Hides Control.Page with a typed view; the host page must derive from BaseApplicationPage or
    /// this explicit cast throws InvalidCastException.
    /// </summary>
    public BaseApplicationPage Page
    {
        get
        {
            return ((BaseApplicationPage)base.Page);
        }
    }

#endregion
    
#region "Private Properties"

    /// <summary>
    /// Null or empty means no deletion is pending; the Save handler sets it back to null after a
    /// successful commit.
    /// </summary>
    private string _DeletedRecordIds;
    private int _PageSize;
    private int _PageIndex;
    private int _TotalRecords;
    private int _TotalPages;
    private bool _DisplayLastPage;

    /// <summary>
    /// Both flags start false on each request, because ASP.NET builds a new control instance for
    /// every request and they are not kept in view state.
    /// </summary>
    private bool _DataChanged = false;
    private bool _ResetData = false;
    
    /// <summary>
    /// AddNewRecord is likewise per request; the sort order is restored in Control_Init and
    /// LoadViewState.
    /// </summary>
    private int _AddNewRecord = 0;
    private OrderBy _CurrentSortOrder = null;
    private TestCasesRecord[] _DataSource = null;

#endregion

#region "Public Functions"

    /// <summary>
    /// Fills DataSource for the current page. The order of steps matters: PageSize before the
    /// count, the count before clamping PageIndex, and the clamped index before the page query.
    /// </summary>
    public virtual void LoadData()
    {
        try
        {
            WhereClause wc = this.CreateWhereClause();
            // When the clause reports RunQuery false, nothing is queried: DataSource becomes an
            // empty array and only new records are added.
            if (wc != null && !wc.RunQuery)
            {
                // Initialize an empty array of records
                ArrayList alist = new ArrayList(0);
                // Type.GetType with the full type name gives the element type, so ToArray returns
                // an array that can be cast to TestCasesRecord[].
                this.DataSource = (TestCasesRecord[])(alist.ToArray(Type.GetType("velnelio.Business.TestCasesRecord")));

                // Add any new record created to this DataSource
                this.AddNewRecords();
                return;
            }

            OrderBy orderBy = CreateOrderBy();

            // Called before the count because assigning TotalRecords divides by PageSize.
            this.GetPageSize();
            
            // Get the total number of records
            this.TotalRecords = TestCasesTable.GetRecordCount(wc);
            // Clamps the page index. With 23 records and PageSize 10, TotalPages is 3: a PageIndex
            // of 5, or any index when DisplayLastPage is set, becomes 2; with no matches
            // TotalPages is 0 and the index becomes 0.
            if (this.TotalPages <= 0 || this.PageIndex < 0)
            {
                this.PageIndex = 0;
            }
            else if (this.DisplayLastPage || this.PageIndex >= this.TotalPages)
            {
                this.PageIndex = this.TotalPages - 1;
            }

            
            // No matches gives an empty array; new records may still be added below.
            if (this.TotalRecords <= 0)
            {
                // No records match the selection criteria.
                ArrayList alist = new ArrayList(0);
                this.DataSource = (TestCasesRecord[])(alist.ToArray(Type.GetType("velnelio.Business.TestCasesRecord")));
            }
            else if (AddNewRecord > 0)
            {
                // While rows are being added, the page is not queried again: each existing row
                // re-reads its record and runs GetUIData on it, so values typed but not yet saved
                // are kept. New rows are skipped here because AddNewRecords rebuilds them from
                // their posted input, and rows hidden by a deferred delete are kept and hidden
                // again by DataBind.
                ArrayList recArrayList = new ArrayList(0);
                foreach (TestCasesTableControlRow recControl in this.GetRecordControls())
                {
                    if (!recControl.IsNewRecord)
                    {
                        recControl.DataSource = recControl.GetRecord();
                        recControl.GetUIData();
                        recArrayList.Add(recControl.DataSource);
                    }
               }
               this.DataSource = (TestCasesRecord[])(recArrayList.ToArray(Type.GetType("velnelio.Business.TestCasesRecord")));
            }
            else 
            {        
                // Get the records from the posted data
                this.DataSource = TestCasesTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
            }

            // Add any new record created to this DataSource
            this.AddNewRecords();
        }
        catch (Exception ex)
        {            
            throw ex;
        }
    }

    /// <summary>
    /// Binds everything after LoadData. Returns early, after base.DataBind, when DataSource is
    /// null, which leaves rows and pagination untouched.
    /// </summary>
    public override void DataBind()
    {
        base.DataBind();

        // Make sure that the DataSource is initialized.
        if (this.DataSource == null)
            return;

        // Runs once for the whole DataSource before any row is bound.
        this.PreFetchForeignKeyValues();

        // Setup the pagination controls.
        BindPaginationControls();

        // Populate the filters
        PopulatetaskIDFilter(MiscUtils.GetSelectedValue(this.taskIDFilter, this.GetFromSession(this.taskIDFilter)), 500);
        // Both filter lists are rebuilt with at most 500 options each; the value to keep selected
        // comes from MiscUtils.GetSelectedValue, given the control and its session value.
        PopulateTestResultFilter(MiscUtils.GetSelectedValue(this.TestResultFilter, this.GetFromSession(this.TestResultFilter)), 500);

        // Bind the repeater with the list of records to expand the UI.
        System.Web.UI.WebControls.Repeater rep = (System.Web.UI.WebControls.Repeater)(this.FindControl("TestCasesTableControlRepeater"));
        // The repeater creates one item per record, which keeps the index-based pairing in the
        // loop below aligned.
        rep.DataSource = this.DataSource;
        rep.DataBind();

        int index = 0;
        foreach (RepeaterItem repItem in rep.Items)
        {
            // Loop through all rows in the table, set its DataSource and call DataBind().
            TestCasesTableControlRow recControl = (TestCasesTableControlRow)(repItem.FindControl("TestCasesTableControlRow"));
            recControl.DataSource = this.DataSource[index];
            recControl.DataBind();
            // Rows whose id is in DeletedRecordIds are hidden again on each rebind until Save
            // clears the list.
            recControl.Visible = !this.InDeletedRecordIds(recControl);
            index += 1;
        }
    }
    
    /// <summary>
    /// Passes the taskID, TestResult and UserId0 columns with the current records to
    /// Page.PregetDfkaRecords; returns without calling it when DataSource is null.
    /// </summary>
    public void PreFetchForeignKeyValues() {
        if (this.DataSource == null) {
            return;
        }
        Page.PregetDfkaRecords(velnelio.Business.TestCasesTable.taskID, this.DataSource);
        Page.PregetDfkaRecords(velnelio.Business.TestCasesTable.TestResult, this.DataSource);
        Page.PregetDfkaRecords(velnelio.Business.TestCasesTable.UserId0, this.DataSource);
    }

    /// <summary>
    /// Enables page buttons and writes the counters. Example: PageIndex 0 of 3 pages disables First
    /// and Previous, enables Next and Last, and shows page 1.
    /// </summary>
    protected virtual void BindPaginationControls()
    {
        // Setup the pagination controls
        
        // Bind the buttons for TestCasesTableControl pagination
        this.TestCasesPagination.FirstPage.Enabled = !(this.PageIndex == 0);
        this.TestCasesPagination.LastPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
        // With no pages the comparison is against -1 and would leave Last enabled, so it is
        // switched off explicitly; the same applies to Next below.
        if (this.TotalPages == 0)
        {
            this.TestCasesPagination.LastPage.Enabled = false;
        }
        this.TestCasesPagination.NextPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
        if (this.TotalPages == 0)
        {
            this.TestCasesPagination.NextPage.Enabled = false; 
        }
        this.TestCasesPagination.PreviousPage.Enabled = !(this.PageIndex == 0);

        // Bind the pagination labels
        if (this.TotalPages > 0)
            this.TestCasesPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
        else
            this.TestCasesPagination.CurrentPage.Text = "0";
            
        // The page size is shown in the pager, and the record count both in the table header label
        // and in the pager.
        this.TestCasesPagination.PageSize.Text = this.PageSize.ToString();
        this.TestCasesTotalItems.Text = this.TotalRecords.ToString();
        this.TestCasesPagination.TotalItems.Text = this.TotalRecords.ToString();
        this.TestCasesPagination.TotalPages.Text = this.TotalPages.ToString();
    }

    /// <summary>
    /// Applies pending changes row by row, hidden rows included: rows listed in DeletedRecordIds
    /// are deleted, visible rows are saved, and hidden rows not in the list, such as new rows
    /// removed before saving, are skipped. Exceptions reach the Save handler, which rolls back.
    /// </summary>
    public virtual void SaveData()
    {
        foreach (TestCasesTableControlRow recCtl in this.GetRecordControls())
        {
            if (this.InDeletedRecordIds(recCtl))
            {
                recCtl.Delete();
            }
            else if (recCtl.Visible)
            {
                recCtl.SaveData();
            }

        }

        // Both flags force a reload from the database in PreRender without carrying unsaved new
        // rows over.
        this.DataChanged = true;
        this.ResetData = true;
    }

    /// <summary>
    /// Returns the live CurrentSortOrder rather than a copy, so changes made by the header handlers
    /// reach the next query.
    /// </summary>
    public virtual OrderBy CreateOrderBy() {
        return this.CurrentSortOrder;
    }

    /// <summary>
    /// Builds the main filter from the search box and both dropdowns. Conditions are ANDed
    /// together, and the search text itself is an OR over the test case name and requirements.
    /// </summary>
    public virtual WhereClause CreateWhereClause()
    {

        // Clears any inner filter on the TestCasesTable instance before a fresh clause is
        // composed.
        TestCasesTable.Instance.InnerFilter = null;
        WhereClause wc = new WhereClause();
        // Compose the WHERE clause consiting of:
        // 1. Static clause defined at design time.
        // 2. User selected search criteria.
        if (MiscUtils.IsValueSelected(this.TestCasesSearchArea))
        {
            // Suggestions from GetAutoCompletionList carry ... markers when truncated; they are
            // stripped here and the shortened text is written back into the box. Example: ...login
            // check becomes login check.
            if (this.TestCasesSearchArea.Text.StartsWith("..."))
            {
                this.TestCasesSearchArea.Text = this.TestCasesSearchArea.Text.Substring(3,this.TestCasesSearchArea.Text.Length-3);
            }
            if (this.TestCasesSearchArea.Text.EndsWith("..."))
            {
                this.TestCasesSearchArea.Text = this.TestCasesSearchArea.Text.Substring(0,this.TestCasesSearchArea.Text.Length-3);
            }
            // Stripping can empty the box (a lone ... becomes an empty string), so the value is
            // tested again before a condition is added.
            if (MiscUtils.IsValueSelected(this.TestCasesSearchArea))
            {
                WhereClause OR_wc1 = new WhereClause();
                OR_wc1.iOR(TestCasesTable.TestCaseName, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.TestCasesSearchArea, this.GetFromSession(this.TestCasesSearchArea)), true, false);
                OR_wc1.iOR(TestCasesTable.Requirements, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.TestCasesSearchArea, this.GetFromSession(this.TestCasesSearchArea)), true, false);
                wc.iAND(OR_wc1);
            }
        }
        // Each dropdown adds an equality condition only when MiscUtils.IsValueSelected accepts its
        // current selection.
        if (MiscUtils.IsValueSelected(this.taskIDFilter))
        {
              wc.iAND(TestCasesTable.taskID,BaseFilter.ComparisonOperator.EqualsTo,MiscUtils.GetSelectedValue(this.taskIDFilter, this.GetFromSession(this.taskIDFilter)), false, false);
        }
        if (MiscUtils.IsValueSelected(this.TestResultFilter))
        {
              wc.iAND(TestCasesTable.TestResult,BaseFilter.ComparisonOperator.EqualsTo,MiscUtils.GetSelectedValue(this.TestResultFilter, this.GetFromSession(this.TestResultFilter)), false, false);
        }


        return wc;
    }

    /// <summary>
    /// Autocomplete variant: the search text comes in as an argument and is used only when
    /// fromSearchControl names the search box. The dropdown values come from session entries rather
    /// than from the controls.
    /// </summary>
    public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
    {

        TestCasesTable.Instance.InnerFilter = null;
        WhereClause wc = new WhereClause();
        // The page path saved by SaveControlsToSession_Ajax; the key is spelled
        // AppRelatvieVirtualPath on both sides and must stay identical.
        string appRelativeVirtualPath = (string) HttpContext.Current.Session["AppRelatvieVirtualPath"];

        // Compose the WHERE clause consiting of:
        // 1. Static clause defined at design time.
        // 2. User selected search criteria.
        
        // Get the search criteria for the field TestCaseName
        if (MiscUtils.IsValueSelected(searchText) && fromSearchControl == "TestCasesSearchArea")
        {
            // Works on a copy, searchString, leaving searchText as passed; surrounding whitespace
            // is trimmed after the markers are handled.
            String searchString = searchText;
            if (searchText.StartsWith("..."))
            {
                searchString = searchText.Substring(3,searchText.Length-3);
            }
            if (searchText.EndsWith("..."))
            {
                searchString = searchText.Substring(0,searchText.Length-3);
            }
            searchString = searchString.Trim();

            if (MiscUtils.IsValueSelected(searchText))
            {
                WhereClause OR_wc2 = new WhereClause();
                // In word-start mode a column matches if it starts with the text or contains the
                // separator string followed by the text. Otherwise a plain contains match is used
                // for both columns.
                if (StringUtils.InvariantLCase(AutoTypeAheadSearch).Equals("wordsstartingwithsearchstring"))
                {
                    OR_wc2.iOR(TestCasesTable.TestCaseName, BaseFilter.ComparisonOperator.StartsWith, searchString, true, false);
                    OR_wc2.iOR(TestCasesTable.TestCaseName, BaseFilter.ComparisonOperator.Contains, AutoTypeAheadWordSeparators + searchString, true, false);
                    OR_wc2.iOR(TestCasesTable.Requirements, BaseFilter.ComparisonOperator.StartsWith, searchString, true, false);
                    OR_wc2.iOR(TestCasesTable.Requirements, BaseFilter.ComparisonOperator.Contains, AutoTypeAheadWordSeparators + searchString, true, false);
                } 
                else
                {
                    OR_wc2.iOR(TestCasesTable.TestCaseName, BaseFilter.ComparisonOperator.Contains, searchString, true, false);
                    OR_wc2.iOR(TestCasesTable.Requirements, BaseFilter.ComparisonOperator.Contains, searchString, true, false);
                }

                wc.iAND(OR_wc2);
            }
        }

        // The session key joins the session id, the saved page path and the filter name, so a
        // value stored under a different page path is not found.
        string taskIDFilterPreviousSelectedValue = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + appRelativeVirtualPath + "taskIDFilter_Ajax"];

        if (MiscUtils.IsValueSelected(taskIDFilterPreviousSelectedValue))
        {
              wc.iAND(TestCasesTable.taskID, BaseFilter.ComparisonOperator.EqualsTo, taskIDFilterPreviousSelectedValue, false, false);
        }

        string TestResultFilterPreviousSelectedValue = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + appRelativeVirtualPath + "TestResultFilter_Ajax"];

        if (MiscUtils.IsValueSelected(TestResultFilterPreviousSelectedValue))
        {
              wc.iAND(TestCasesTable.TestResult, BaseFilter.ComparisonOperator.EqualsTo, TestResultFilterPreviousSelectedValue, false, false);
        }


        return wc;
    }


    /// <summary>
    /// Produces up to count sorted suggestion strings for the search box. Records are read in pages
    /// of 100 using the word-start clause, and each record adds at most one suggestion, from its
    /// test case name or, failing that, its requirements text.
    /// </summary>
    public virtual string[] GetAutoCompletionList_TestCasesSearchArea(string prefixText, int count)
    { 
        ArrayList resultList = new ArrayList();
        const int MaxItemsToQueryFromDataBase = 100; // Number of search result from which (count of matches from) the displayed list is populated
        int index = 0;
    
        WhereClause wc = this.CreateWhereClause(prefixText, "TestCasesSearchArea", "WordsStartingWithSearchString", "[^a-zA-Z0-9]");
        // index is the page number passed to GetRecords, so at most pages 0 to 4, 500 records, are
        // read, stopping early once count suggestions exist.
        while (resultList.Count < count && index < 5)
        {
            TestCasesRecord[] recordList = TestCasesTable.GetRecords(wc, null, index, MaxItemsToQueryFromDataBase);
         
            String resultItem = "";
            foreach (TestCasesRecord rec in recordList)
            {
                if(resultList.Count >= count)
                {
                    break;
                }

                resultItem = rec.Format(TestCasesTable.TestCaseName);
                // Upper-casing both sides makes the containment test case-insensitive.
                if (StringUtils.InvariantUCase(resultItem).Contains(StringUtils.InvariantUCase(prefixText)))
                {
                    bool done = this.FormatSuggestions(prefixText, resultItem, 50,"AtBeginningOfMatchedString", "WordsStartingWithSearchString", "[^a-zA-Z0-9]", resultList);
                    if (done) 
                    {
                        // A new suggestion from the name skips the requirements text; when the
                        // name gives nothing new, the requirements are tried.
                        continue;
                    }
                }
                
                resultItem = rec.Format(TestCasesTable.Requirements);
                if (StringUtils.InvariantUCase(resultItem).Contains(StringUtils.InvariantUCase(prefixText)))
                { 
                    bool done = this.FormatSuggestions(prefixText, resultItem, 50,"AtBeginningOfMatchedString", "WordsStartingWithSearchString", "[^a-zA-Z0-9]", resultList);
                }
            }

            // Did DB have records beyond the ones queried? If not then this nested-loop termination
            // should be coupled with the one present in while condition.
            if (recordList.Length < MaxItemsToQueryFromDataBase)
            {
                break;
            }
            index += 1;
        }
        // Suggestions are sorted with the default string comparison before being copied into a
        // string array.
        resultList.Sort();
        string[] resultListAsArray = new string[resultList.Count];
        Array.Copy(resultList.ToArray(), resultListAsArray, resultList.Count);
        return resultListAsArray;
    }

    /// <summary>
    /// Turns one matching text into a display suggestion and appends it to resultList when not
    /// already present, returning true only when something was added. It finds where the match
    /// starts, may move that to the start of a word, cuts the text to columnLength characters with
    /// ... marking removed parts, then trims at line breaks around the match.
    /// </summary>
    public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength,string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
    {
        int pos = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
        string searchResult = null;
        bool addThisSuggestion = false;
        bool done = false;

        // Word-start mode with a match not at position 0: the match counts only where a separator
        // character precedes the text. With separators [^a-zA-Z0-9] and prefix log, Verify user
        // login finds the space at 11; in Catalog no separator precedes log, so nothing is added.
        if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && pos != 0)
        {
            // The prefix is escaped before it is placed into the pattern, so characters that are
            // special in regular expressions in the typed text are matched literally.
            Regex rgx = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
            if (rgx.IsMatch(resultItem))
            {
                pos = rgx.Match(resultItem).Index;
                addThisSuggestion = true;
            }
            // When the character found is not a space, the start moves back to the beginning of
            // the whole non-space token: in Verify user-login the match moves from the hyphen at
            // 11 to user at 7, giving ...user-login.
            if (pos >= 0 && resultItem[pos].ToString() != " ")
            {
                Regex rgx2 = new Regex("\\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                if (rgx2.IsMatch(resultItem))
                {
                    pos = rgx2.Match(resultItem).Index;
                    addThisSuggestion = true;
                }
            }
        }

        // A suggestion is built when the match is at the very start, a word-start match was found,
        // or the mode is anywhereinstring.
        if (pos == 0 || addThisSuggestion || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
        {
            // Shows the text from the match position. With columnLength 50, Verify user login
            // matched at 11 gives ... followed by the last 6 characters, " login". An 80-character
            // text matched at 0 gives its first 47 characters plus ...; matched at 10 it gives ...
            // plus 44 characters plus ..., 50 characters either way.
            if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
            {
                Regex rgx = new Regex("\\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                // In anywhereinstring mode the start moves back to the beginning of the token that
                // contains the match.
                if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && rgx.IsMatch(resultItem))
                {
                    pos = rgx.Match(resultItem).Index;
                    addThisSuggestion  = true;
                }
                if ((resultItem.Length - pos) <= columnLength)
                {
                    if (pos == 0)
                    {
                        searchResult = resultItem;
                    }
                    else
                    {
                        searchResult = "..." + resultItem.Substring(pos, resultItem.Length - pos);
                    }
                }
                else
                {
                    if (pos == 0)
                    {
                        searchResult = resultItem.Substring(pos, columnLength - 3) + "...";
                    }
                    else
                    {
                        searchResult = "..." + resultItem.Substring(pos, columnLength - 6) + "...";
                    }
                }
            }
            else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
            {
                // Keeps a window of columnLength characters with the match shift characters from
                // its left edge. Example: a 120-character text matched at 60 with columnLength 50
                // takes characters 35 to 84, with ... on both sides.
                int shift = columnLength / 2;
                if (resultItem.Length <= columnLength)
                {
                    searchResult = resultItem;
                }
                else if ((pos + prefixText.Length) == columnLength)
                {
                    searchResult = resultItem.Substring(0, columnLength) + "...";
                }
                else if ((resultItem.Length - pos) < (columnLength - shift))
                {
                    searchResult = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
                }
                else if (pos <= shift)
                {
                    searchResult = resultItem.Substring(0, columnLength) + "...";
                }
                else 
                {
                    searchResult = "..." + resultItem.Substring(pos - shift, columnLength) + "...";
                }
            }
            else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
            {
                // Moves pos to the first whitespace after the match start, or to the end of the
                // text, and shows the text up to there. Example: open login page, word-start
                // matched at 4, ends at the space at 10 and gives open login...
                Regex rgx = new Regex("\\s", RegexOptions.IgnoreCase);
                if (rgx.IsMatch(resultItem, pos + 1))
                { 
                    pos = rgx.Match(resultItem, pos + 1).Index;
                }
                else
                {
                    pos = resultItem.Length;
                }
                if (pos > resultItem.Length) 
                {
                    pos = resultItem.Length;
                }
                if (pos <= columnLength)
                {
                    if (pos == resultItem.Length)
                    {
                        searchResult = resultItem.Substring(0, pos);
                    }
                    else
                    {
                        searchResult = resultItem.Substring(0, pos) + "...";
                    }
                }
                else
                {
                    if (pos == resultItem.Length)
                    {
                        // Past columnLength the tail ending at pos is kept: 47 characters when pos
                        // is the end of the text, otherwise 44 characters plus a trailing ....
                        searchResult = "..." + resultItem.Substring(pos - (columnLength - 3), columnLength - 3);
                    }
                    else 
                    {
                        searchResult = "..." + resultItem.Substring(pos - (columnLength - 6), columnLength - 6) + "...";
                    }
                }
            }
            // See if new line break exists and remove remaining part.
            int pos2 = searchResult.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
            // pos2 is where the typed text appears in the built suggestion, or 0 when it is not
            // found; line breaks are searched forward and backward from there.
            if (pos2 < 0) pos2 = 0;
            Regex rgx2 = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase);

            int matchIndex = -1;
            // Cuts at the first line break after the match, keeping a trailing ... when the
            // suggestion had one.
            if (rgx2.IsMatch(searchResult, pos2))
            {
                matchIndex = rgx2.Match(searchResult, pos2).Index;
            }
            if (matchIndex > -1)
            {
                if (searchResult.EndsWith("..."))
                {
                    searchResult = searchResult.Substring(0, matchIndex) + "...";
                }
                else
                {
                    searchResult = searchResult.Substring(0, matchIndex);                    
                }
            }
            // See if new line break exists before current pos and remove the part of string before that.
            Regex rgx3 = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);

            matchIndex = -1;
            // The right-to-left search from pos2 finds the last line break before the match, and
            // everything up to and including it is dropped, keeping a leading .... Example: Step
            // one, newline, login check with prefix log is first built as ...one, newline, login
            // check and ends as ...login check.
            if (rgx3.IsMatch(searchResult, pos2))
            {
                matchIndex = rgx3.Match(searchResult, pos2).Index;
            }
            if (matchIndex > -1)
            {
                if (searchResult.StartsWith("..."))
                {
                    searchResult = "..." + searchResult.Substring(matchIndex + rgx3.Match(searchResult, pos2).Length);
                }
                else
                {
                    searchResult = searchResult.Substring(matchIndex + rgx3.Match(searchResult, pos2).Length);
                }
            }
            // A duplicate is not added, so done stays false and the caller may try another column
            // of the same record.
            if (searchResult != null && !resultList.Contains(searchResult))
            {
                resultList.Add(searchResult);
                done = true;
            }
        }
        return done;
    }


    protected virtual void GetPageSize()
    {
        if (this.TestCasesPagination.PageSize.Text.Length > 0)
        {
        }
    }

    /// <summary>
    /// Puts new, unsaved records in front of DataSource. Unless ResetData is set, each visible new
    /// row on screen is turned back into a record from its posted input, and then AddNewRecord
    /// blank records go ahead of those. Example: two new rows on screen and AddNewRecord 1 give
    /// blank, row 1, row 2, followed by the stored records.
    /// </summary>
    protected virtual void AddNewRecords()
    {

        ArrayList newRecordList = new ArrayList();

        // Loop though the controls in reverse order so the cloned records are in correct order
        if (!this.ResetData)
        {
        
            System.Web.UI.WebControls.Repeater rep = (System.Web.UI.WebControls.Repeater)(this.FindControl("TestCasesTableControlRepeater"));
            foreach (RepeaterItem repItem in rep.Items)
            {
                // Loop through all rows in the table, set its DataSource and call DataBind().
                TestCasesTableControlRow recControl = (TestCasesTableControlRow)(repItem.FindControl("TestCasesTableControlRow"));
                
                if (recControl.Visible && recControl.IsNewRecord)
                {
                    TestCasesRecord rec = new TestCasesRecord();
    
                    // Only fields with input are parsed, so empty boxes and unselected dropdowns
                    // stay unset on the new record. Dropdowns give their selected value, ReprSteps
                    // its Value, and the UserId1 control fills column UserId0.
                    if (MiscUtils.IsValueSelected(recControl.taskID))
                    {
                        rec.Parse(recControl.taskID.SelectedItem.Value, TestCasesTable.taskID);
                    }
                    if (recControl.TestCaseName.Text != "")
                    {
                        rec.Parse(recControl.TestCaseName.Text, TestCasesTable.TestCaseName);
                    }
                    if (recControl.Requirements.Text != "")
                    {
                        rec.Parse(recControl.Requirements.Text, TestCasesTable.Requirements);
                    }
                    if (recControl.Prerequisite.Text != "")
                    {
                        rec.Parse(recControl.Prerequisite.Text, TestCasesTable.Prerequisite);
                    }
                    if (recControl.ReprSteps.Value != "")
                    {
                        rec.Parse(recControl.ReprSteps.Value, TestCasesTable.ReprSteps);
                    }
                    if (recControl.ExpectedResult.Text != "")
                    {
                        rec.Parse(recControl.ExpectedResult.Text, TestCasesTable.ExpectedResult);
                    }
                    if (MiscUtils.IsValueSelected(recControl.TestResult))
                    {
                        rec.Parse(recControl.TestResult.SelectedItem.Value, TestCasesTable.TestResult);
                    }
                    if (MiscUtils.IsValueSelected(recControl.UserId1))
                    {
                        rec.Parse(recControl.UserId1.SelectedItem.Value, TestCasesTable.UserId0);
                    }
                    newRecordList.Add(rec);
                }
            }
        }
        

        // Add any new record to the list.
        for (int i = 1; i <= this.AddNewRecord; i++)
        {
            newRecordList.Insert(0, new TestCasesRecord());
        }
        // Reset so blank rows are added only on the request that asked for them.
        this.AddNewRecord = 0;

        // Finally , Add any new records to the DataSource.
        if (newRecordList.Count > 0)
        {
            // LoadData assigns DataSource on every path before calling this, so the ArrayList copy
            // has an array to start from.
            ArrayList finalList = new ArrayList(this.DataSource);
            finalList.InsertRange(0, newRecordList);

            this.DataSource = (TestCasesRecord[])(finalList.ToArray(Type.GetType("velnelio.Business.TestCasesRecord")));
        }
    }
  
    
    /// <summary>
    /// Appends the row's unique id in brackets, comma-separated: starting empty, ids 12 then 15
    /// give [12] and then [12],[15]. New rows are ignored.
    /// </summary>
    public void AddToDeletedRecordIds(TestCasesTableControlRow rec)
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
    /// Substring search on the bracketed id; the brackets keep id 1 from matching inside [12].
    /// </summary>
    private bool InDeletedRecordIds(TestCasesTableControlRow rec)
    {
      if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0)
      {
        return false;
      }

      return (this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
    }

    /// <summary>
    /// Rebuilds the task filter: it clears the list and loads up to maxItems task records ordered
    /// by TaskID ascending with no conditions. It adds one item per distinct text and value pair,
    /// restores the selection, and finally inserts the All item with value --ANY-- at the top.
    /// </summary>
    protected virtual void PopulatetaskIDFilter(string selectedValue, int maxItems)
    {
        //Setup the WHERE clause.
        WhereClause wc = new WhereClause();
      
        OrderBy orderBy = new OrderBy(false, true);
        orderBy.Add(TaskTable.TaskID, OrderByItem.OrderDir.Asc);
            
        string noValueFormat = Page.GetResourceValue("Txt:Other", "velnelio");

        this.taskIDFilter.Items.Clear();

        foreach (TaskRecord itemValue in TaskTable.GetRecords(wc, orderBy, 0, maxItems))
        {
            // Create the item and add to the list.
            string cvalue = null;
            string fvalue = noValueFormat;
            // Records without a TaskID show the Txt:Other resource text and carry a null value.
            if (itemValue.TaskIDSpecified)
            {
                cvalue = itemValue.TaskID.ToString();
                fvalue = itemValue.Format(TaskTable.TaskID);
            }

            ListItem item = new ListItem(fvalue, cvalue);
            // ListItem equality compares text and value, so identical entries are added once.
            if (this.taskIDFilter.Items.IndexOf(item) < 0)
                this.taskIDFilter.Items.Add(item);
        }
        MiscUtils.SetSelectedValue(this.taskIDFilter, selectedValue);

        this.taskIDFilter.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:All", "velnelio"), "--ANY--")); 
    }
    /// <summary>
    /// Same scheme for results: items are ordered by result text, the value is TestResultID and the
    /// text the formatted TestResult.
    /// </summary>
    protected virtual void PopulateTestResultFilter(string selectedValue, int maxItems)
    {
        //Setup the WHERE clause.
        WhereClause wc = new WhereClause();
      
        OrderBy orderBy = new OrderBy(false, true);
        orderBy.Add(TestResultsTable.TestResult, OrderByItem.OrderDir.Asc);
            
        string noValueFormat = Page.GetResourceValue("Txt:Other", "velnelio");

        this.TestResultFilter.Items.Clear();

        foreach (TestResultsRecord itemValue in TestResultsTable.GetRecords(wc, orderBy, 0, maxItems))
        {
            // Create the item and add to the list.
            string cvalue = null;
            string fvalue = noValueFormat;
            if (itemValue.TestResultIDSpecified)
            {
                cvalue = itemValue.TestResultID.ToString();
                fvalue = itemValue.Format(TestResultsTable.TestResult);
            }

            ListItem item = new ListItem(fvalue, cvalue);
            if (this.TestResultFilter.Items.IndexOf(item) < 0)
                this.TestResultFilter.Items.Add(item);
        }
        MiscUtils.SetSelectedValue(this.TestResultFilter, selectedValue);

        this.TestResultFilter.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:All", "velnelio"), "--ANY--")); 
    }
    /// <summary>
    /// Combines only the two dropdown conditions, leaving out the search box; the two methods after
    /// it likewise leave out their own control.
    /// </summary>
    public virtual WhereClause CreateWhereClause_TestCasesSearchArea()
    {
        WhereClause wc = new WhereClause();
        // Compose the WHERE clause consiting of:
        // 1. Static clause defined at design time.
        // 2. User selected search criteria.
        if (MiscUtils.IsValueSelected(this.taskIDFilter))
        {
              wc.iAND(TestCasesTable.taskID,BaseFilter.ComparisonOperator.EqualsTo,MiscUtils.GetSelectedValue(this.taskIDFilter, this.GetFromSession(this.taskIDFilter)), false, false);
        }
        if (MiscUtils.IsValueSelected(this.TestResultFilter))
        {
              wc.iAND(TestCasesTable.TestResult,BaseFilter.ComparisonOperator.EqualsTo,MiscUtils.GetSelectedValue(this.TestResultFilter, this.GetFromSession(this.TestResultFilter)), false, false);
        }
        return wc;
    }
    
    /// <summary>
    /// Search text and result filter, without the task filter; like CreateWhereClause it strips ...
    /// markers and writes the result back to the box.
    /// </summary>
    public virtual WhereClause CreateWhereClause_taskIDFilter()
    {
        WhereClause wc = new WhereClause();
        // Compose the WHERE clause consiting of:
        // 1. Static clause defined at design time.
        // 2. User selected search criteria.
        if (MiscUtils.IsValueSelected(this.TestCasesSearchArea))
        {
            if (this.TestCasesSearchArea.Text.StartsWith("..."))
            {
                this.TestCasesSearchArea.Text = this.TestCasesSearchArea.Text.Substring(3,this.TestCasesSearchArea.Text.Length-3);
            }
            if (this.TestCasesSearchArea.Text.EndsWith("..."))
            {
                this.TestCasesSearchArea.Text = this.TestCasesSearchArea.Text.Substring(0,this.TestCasesSearchArea.Text.Length-3);
            }
            if (MiscUtils.IsValueSelected(this.TestCasesSearchArea))
            {
                WhereClause OR_wc2 = new WhereClause();
                OR_wc2.iOR(TestCasesTable.TestCaseName, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.TestCasesSearchArea, this.GetFromSession(this.TestCasesSearchArea)), true, false);
                OR_wc2.iOR(TestCasesTable.Requirements, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.TestCasesSearchArea, this.GetFromSession(this.TestCasesSearchArea)), true, false);
                wc.iAND(OR_wc2);
            }
        }
        if (MiscUtils.IsValueSelected(this.TestResultFilter))
        {
              wc.iAND(TestCasesTable.TestResult,BaseFilter.ComparisonOperator.EqualsTo,MiscUtils.GetSelectedValue(this.TestResultFilter, this.GetFromSession(this.TestResultFilter)), false, false);
        }

        return wc;
    }
    
    /// <summary>
    /// Search text and task filter, without the result filter.
    /// </summary>
    public virtual WhereClause CreateWhereClause_TestResultFilter()
    {
        WhereClause wc = new WhereClause();
        // Compose the WHERE clause consiting of:
        // 1. Static clause defined at design time.
        // 2. User selected search criteria.
        if (MiscUtils.IsValueSelected(this.TestCasesSearchArea))
        {
            if (this.TestCasesSearchArea.Text.StartsWith("..."))
            {
                this.TestCasesSearchArea.Text = this.TestCasesSearchArea.Text.Substring(3,this.TestCasesSearchArea.Text.Length-3);
            }
            if (this.TestCasesSearchArea.Text.EndsWith("..."))
            {
                this.TestCasesSearchArea.Text = this.TestCasesSearchArea.Text.Substring(0,this.TestCasesSearchArea.Text.Length-3);
            }
            if (MiscUtils.IsValueSelected(this.TestCasesSearchArea))
            {
                WhereClause OR_wc2 = new WhereClause();
                OR_wc2.iOR(TestCasesTable.TestCaseName, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.TestCasesSearchArea, this.GetFromSession(this.TestCasesSearchArea)), true, false);
                OR_wc2.iOR(TestCasesTable.Requirements, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.TestCasesSearchArea, this.GetFromSession(this.TestCasesSearchArea)), true, false);
                wc.iAND(OR_wc2);
            }
        }
        if (MiscUtils.IsValueSelected(this.taskIDFilter))
        {
              wc.iAND(TestCasesTable.taskID,BaseFilter.ComparisonOperator.EqualsTo,MiscUtils.GetSelectedValue(this.taskIDFilter, this.GetFromSession(this.taskIDFilter)), false, false);
        }

        return wc;
    }
    #endregion

    /// <summary>
    /// Loads and binds inside a database transaction after the event handlers have run. The reload
    /// happens only when no handler flagged an error and the page is a refresh or DataChanged or
    /// ResetData is set. An exception is shown as a script alert, and EndTransaction runs in every
    /// case.
    /// </summary>
    private void Control_PreRender(object sender, System.EventArgs e)
    {
        //Bind data for the control.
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


#region "Events Handler"


    /// <summary>
    /// Writes filters, sort XML, page index and size, and pending deletions to session;
    /// Control_Init reads the filter, sort and paging values back on a later request and then
    /// clears them.
    /// </summary>
    protected override void SaveControlsToSession()
    {
        base.SaveControlsToSession();

        // Save filter controls to values to session.
        this.SaveToSession(this.TestCasesSearchArea, this.TestCasesSearchArea.Text);
        this.SaveToSession(this.taskIDFilter, this.taskIDFilter.SelectedValue);
        this.SaveToSession(this.TestResultFilter, this.TestResultFilter.SelectedValue);
        
        // Save table control properties to the session.
        if (this.CurrentSortOrder != null)
            this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
        // Saved as text; Control_Init converts them back with Convert.ToInt32.
        this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
        this.SaveToSession(this, "Page_Size", this.PageSize.ToString());

        this.SaveToSession(this, "DeletedRecordIds", DeletedRecordIds);
    }

    /// <summary>
    /// Called by Control_Load on each request; the page path also goes straight into the
    /// HttpContext session under AppRelatvieVirtualPath for the autocomplete where clause.
    /// </summary>
    protected void SaveControlsToSession_Ajax()
    {
        // Save filter controls to values to session.
        this.SaveToSession("TestCasesSearchArea_Ajax", this.TestCasesSearchArea.Text);
        this.SaveToSession("taskIDFilter_Ajax", this.taskIDFilter.SelectedValue);
        this.SaveToSession("TestResultFilter_Ajax", this.TestResultFilter.SelectedValue);
        HttpContext.Current.Session["AppRelatvieVirtualPath"] = this.Page.AppRelativeVirtualPath;
   }

    /// <summary>
    /// Removes what SaveControlsToSession wrote, including the base class entries through
    /// base.ClearControlsFromSession; Control_Init calls it right after restoring.
    /// </summary>
    protected override void ClearControlsFromSession()
    {
        base.ClearControlsFromSession();

        // Clear filter controls values from the session.
        this.RemoveFromSession(this.TestCasesSearchArea);
        this.RemoveFromSession(this.taskIDFilter);
        this.RemoveFromSession(this.TestResultFilter);

        // Clear table properties from the session.
      RemoveFromSession(this, "Order_By");

        RemoveFromSession(this, "Page_Index");
        RemoveFromSession(this, "Page_Size");

        RemoveFromSession(this, "DeletedRecordIds");
    }

    /// <summary>
    /// Restores per-postback state. The sort order is replaced in every case, with a fresh
    /// OrderBy(true, true) when none was stored, so it overrides the session value read in Init;
    /// page index and size change only when stored.
    /// </summary>
    protected override void LoadViewState(object savedState)
    {
        base.LoadViewState(savedState);

        string orderByStr = (string)ViewState["TestCasesTableControl_OrderBy"];
        if (orderByStr != null && orderByStr.Length > 0)
        {
            this.CurrentSortOrder = OrderBy.FromXmlString(orderByStr);
        }
        else
        {
            this.CurrentSortOrder = new OrderBy(true, true);
        }


        if (ViewState["Page_Index"] != null)
            this.PageIndex = (int)ViewState["Page_Index"];
        if (ViewState["Page_Size"] != null)
            this.PageSize = (int)ViewState["Page_Size"];

        // May be null, meaning no deletion is pending.
        this.DeletedRecordIds = (string)this.ViewState["DeletedRecordIds"];
    }

    /// <summary>
    /// Entries are written before base.SaveViewState so they are included in the saved state;
    /// PageIndex and PageSize are stored as ints and read back with an int cast.
    /// </summary>
    protected override object SaveViewState()
    {
        if (this.CurrentSortOrder != null)
             this.ViewState["TestCasesTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
      
        this.ViewState["Page_Index"] = this.PageIndex;
        this.ViewState["Page_Size"] = this.PageSize;
        this.ViewState["DeletedRecordIds"] = this.DeletedRecordIds;
        return (base.SaveViewState());
    }

    // Generate the event handling functions for pagination events.
    
    // event handler for ImageButton
    public virtual void TestCasesPagination_FirstPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
        try
        {
            // Only changes state; the reload with the new index happens in PreRender.
            this.PageIndex = 0;
            this.DataChanged = true;
        }
        catch (Exception ex)
        {
            Page.ErrorOnPage = true;

            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
    }

    // event handler for ImageButton
    public virtual void TestCasesPagination_LastPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
        try
        {
            // The last index is not known until LoadData counts records, so a flag is set instead
            // of PageIndex.
            this.DisplayLastPage = true;
            this.DataChanged = true;
        }
        catch (Exception ex)
        {
            Page.ErrorOnPage = true;

            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
    }

    // event handler for ImageButton
    public virtual void TestCasesPagination_NextPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
        try
        {
            // No upper bound here: on page 3 of 3 the index becomes 3 and LoadData clamps it back
            // to 2.
            this.PageIndex += 1;
            this.DataChanged = true;
        }
        catch (Exception ex)
        {
            Page.ErrorOnPage = true;

            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
    }

    // event handler for Button with Layout
    public virtual void TestCasesPagination_PageSizeButton_Click(object sender, System.EventArgs args)
    {
        try
        {
            // Both texts are typed by the user, and the current page is 1-based, so 3 becomes
            // PageIndex 2. Non-numeric text makes Convert.ToInt32 throw; the catch sets
            // ErrorOnPage, which stops the PreRender reload even though DataChanged was already
            // set.
            this.DataChanged = true;
            this.PageSize = Convert.ToInt32(this.TestCasesPagination.PageSize.Text);
            this.PageIndex = Convert.ToInt32(this.TestCasesPagination.CurrentPage.Text) - 1;
        }
        catch (Exception ex)
        {
            Page.ErrorOnPage = true;

            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
    }

    // event handler for ImageButton
    public virtual void TestCasesPagination_PreviousPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
        try
        {
            // Moves and reloads only when not already on the first page.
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

    // Generate the event handling functions for sorting events.
    
    // event handler for LinkButton
    public virtual void taskIDLabel1_Click(object sender, System.EventArgs args)
    {
        // A column already in the sort flips direction; any other column replaces the whole sort
        // with itself ascending. Example: if taskID is not yet sorted, the first click sorts by it
        // ascending and the second descending.
        OrderByItem sd = this.CurrentSortOrder.Find(TestCasesTable.taskID);

        if (sd != null)
        {
           sd.Reverse();
        }
        else
        {
           this.CurrentSortOrder.Reset();
           this.CurrentSortOrder.Add(TestCasesTable.taskID, OrderByItem.OrderDir.Asc);
        }

        this.DataChanged = true;
    }
    
    // event handler for LinkButton
    public virtual void TestCaseNameLabel_Click(object sender, System.EventArgs args)
    {
        // Same toggle-or-replace rule for TestCaseName.
        OrderByItem sd = this.CurrentSortOrder.Find(TestCasesTable.TestCaseName);

        if (sd != null)
        {
           sd.Reverse();
        }
        else
        {
           this.CurrentSortOrder.Reset();
           this.CurrentSortOrder.Add(TestCasesTable.TestCaseName, OrderByItem.OrderDir.Asc);
        }

        this.DataChanged = true;
    }
    
    // event handler for LinkButton
    public virtual void RequirementsLabel_Click(object sender, System.EventArgs args)
    {
        // Same rule for Requirements.
        OrderByItem sd = this.CurrentSortOrder.Find(TestCasesTable.Requirements);

        if (sd != null)
        {
           sd.Reverse();
        }
        else
        {
           this.CurrentSortOrder.Reset();
           this.CurrentSortOrder.Add(TestCasesTable.Requirements, OrderByItem.OrderDir.Asc);
        }

        this.DataChanged = true;
    }
    
    // event handler for LinkButton
    public virtual void PrerequisiteLabel_Click(object sender, System.EventArgs args)
    {
        // Same rule for Prerequisite.
        OrderByItem sd = this.CurrentSortOrder.Find(TestCasesTable.Prerequisite);

        if (sd != null)
        {
           sd.Reverse();
        }
        else
        {
           this.CurrentSortOrder.Reset();
           this.CurrentSortOrder.Add(TestCasesTable.Prerequisite, OrderByItem.OrderDir.Asc);
        }

        this.DataChanged = true;
    }
    
    // event handler for LinkButton
    public virtual void ExpectedResultLabel_Click(object sender, System.EventArgs args)
    {
        // Same rule for ExpectedResult.
        OrderByItem sd = this.CurrentSortOrder.Find(TestCasesTable.ExpectedResult);

        if (sd != null)
        {
           sd.Reverse();
        }
        else
        {
           this.CurrentSortOrder.Reset();
           this.CurrentSortOrder.Add(TestCasesTable.ExpectedResult, OrderByItem.OrderDir.Asc);
        }

        this.DataChanged = true;
    }
    
    // event handler for LinkButton
    public virtual void TestResultLabel1_Click(object sender, System.EventArgs args)
    {
        // Same rule for TestResult.
        OrderByItem sd = this.CurrentSortOrder.Find(TestCasesTable.TestResult);

        if (sd != null)
        {
           sd.Reverse();
        }
        else
        {
           this.CurrentSortOrder.Reset();
           this.CurrentSortOrder.Add(TestCasesTable.TestResult, OrderByItem.OrderDir.Asc);
        }

        this.DataChanged = true;
    }
    
    // event handler for LinkButton
    public virtual void userIDLabel_Click(object sender, System.EventArgs args)
    {
        // Same rule for column UserId0.
        OrderByItem sd = this.CurrentSortOrder.Find(TestCasesTable.UserId0);

        if (sd != null)
        {
           sd.Reverse();
        }
        else
        {
           this.CurrentSortOrder.Reset();
           this.CurrentSortOrder.Add(TestCasesTable.UserId0, OrderByItem.OrderDir.Asc);
        }

        this.DataChanged = true;
    }
    

    
    // event handler for ImageButton
    public virtual void TestCasesAddButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
      // Execute the following code block. 
      // If there is no open database transaction then a new database transaction is opened and any the modifications in the code block are committed to the database.
      // If there is an open database transaction then any modifications in the code block are added to the existing transaction.
      // If any exception occurs, then modifications in the code block are not committed to the database.
      try
      {
          // The transaction wraps only field assignments. The blank row is created by
          // AddNewRecords during the PreRender reload, and while records match, LoadData keeps the
          // rows already on screen because AddNewRecord is positive.
          DbUtils.StartTransaction();

          this.AddNewRecord = 1;
          this.DataChanged = true;
          
          this.Page.CommitTransaction(sender);
      }
      catch (Exception ex)
      {
          this.Page.RollBackTransaction(sender);
          this.Page.ErrorOnPage = true;

          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally
      {
          DbUtils.EndTransaction();
      }
    }
    
    // event handler for ImageButton
    public virtual void TestCasesEditButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
        // {PK} is filled from the first checked row by ModifyRedirectUrl, which throws when no row
        // is checked; the exception makes success false, shows an alert and skips the redirect.
        string url = "../TestCases/EditTestCasesPage.aspx?TestCases={PK}";

        string loadValidatorsForGroup = null;
        String wizardPanelToValidate = loadValidatorsForGroup;

        // Execute the following code block. 
        // If there is no open database transaction then a new database transaction is opened and any the modifications in the code block are committed to the database.
        // If there is an open database transaction then any modifications in the code block are added to the existing transaction.
        // If any exception occurs, then modifications in the code block are not committed to the database.
        bool success = true;
        try
        {
            DbUtils.StartTransaction();

            // Read redirect URL from the attribute
            url = this.ModifyRedirectUrl(url, "", false);
            // The page-level ModifyRedirectUrl receives the URL already processed by this control.
            url = this.Page.ModifyRedirectUrl(url, "", false);

            this.Page.CommitTransaction(sender);
        }
        catch (Exception ex)
        {              
            this.Page.RollBackTransaction(sender);
            success = false;
            this.Page.ErrorOnPage = true;

            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
            DbUtils.EndTransaction();
        }
        

        // Redirect to the processing page if the processing did not fail
        if (success)
        {
            this.Page.ShouldSaveControlsToSession = true;
            this.Page.Response.Redirect(url);
        }
        else if (wizardPanelToValidate != null && !success)
        {
            this.Page.ShouldSaveControlsToSession = true;
            this.Page.CloseWindow(true);
        }
    }
    
    // event handler for ImageButton
    public virtual void TestCasesDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
      // Execute the following code block. 
      // If there is no open database transaction then a new database transaction is opened and any the modifications in the code block are committed to the database.
      // If there is an open database transaction then any modifications in the code block are added to the existing transaction.
      // If any exception occurs, then modifications in the code block are not committed to the database.
      try
      {
          DbUtils.StartTransaction();
          
          // Skipped when Page.IsPageRefresh is true. Deletion is deferred, so nothing is removed
          // from the database until Save; no reload flag is set, and the hidden rows stay hidden
          // in this response.
          if (!this.Page.IsPageRefresh)
          {
              this.DeleteSelectedRecords(true);
          }
          
          this.Page.CommitTransaction(sender);
      }
      catch (Exception ex)
      {
          this.Page.RollBackTransaction(sender);
          this.Page.ErrorOnPage = true;

          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally
      {
          DbUtils.EndTransaction();
      }
    }
    
    // event handler for ImageButton
    public virtual void TestCasesSaveButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
      // Execute the following code block. 
      // If there is no open database transaction then a new database transaction is opened and any the modifications in the code block are committed to the database.
      // If there is an open database transaction then any modifications in the code block are added to the existing transaction.
      // If any exception occurs, then modifications in the code block are not committed to the database.
      try
      {
          DbUtils.StartTransaction();
          

          // SaveData runs only when the request is not a page refresh; the transaction is
          // committed either way.
          if (!this.Page.IsPageRefresh)
          {
              this.SaveData();
          }
          
          this.Page.CommitTransaction(sender);



          // After a successful commit every row counts as stored and the pending deletion list is
          // emptied, so neither is applied again. On an exception these lines are skipped and the
          // list is kept.
          foreach (TestCasesTableControlRow recCtl in this.GetRecordControls())
          {
              recCtl.IsNewRecord = false;
          }

          this.DeletedRecordIds = null;
      }
      catch (Exception ex)
      {
          this.Page.RollBackTransaction(sender);
          this.Page.ErrorOnPage = true;

          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally
      {
          DbUtils.EndTransaction();
      }
    }
    
    // event handler for ImageButton
    public virtual void TestCasesRefreshButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
        try
        {

            // Looks the table up by id on the page and sets ResetData, so the reload drops unsaved
            // new rows and shows stored data only.
            TestCasesTableControl ctl = (TestCasesTableControl)this.Page.FindControlRecursively("TestCasesTableControl");
            ctl.ResetData = true;

        }
        catch (Exception ex)
        {
            Page.ErrorOnPage = true;

            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
    }
    
    // event handler for ImageButton
    public virtual void TestCasesResetButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
        try
        {           

            // Clears both dropdown selections and the search text, then rebuilds the sort: a sort
            // saved in session under Order_By wins, otherwise the default OrderBy(true, true) is
            // used.
            this.taskIDFilter.ClearSelection();

            this.TestResultFilter.ClearSelection();

            this.TestCasesSearchArea.Text = "";          
            this.CurrentSortOrder.Reset();
            if (this.InSession(this, "Order_By"))
                this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
            else
                this.CurrentSortOrder = new OrderBy(true, true);
            this.DataChanged = true;

        }
        catch (Exception ex)
        {
            Page.ErrorOnPage = true;

            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
    }
    
    // event handler for ImageButton with Layout
    public virtual void TestCasesSearchButton_Click(object sender, System.EventArgs args)
    {
        try
        {

        // The search text is read from the box by CreateWhereClause during the reload, so marking
        // the data changed is enough.
        this.DataChanged = true; 
        }
        catch (Exception ex)
        {
            Page.ErrorOnPage = true;

            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
    }

    /// <summary>
    /// Triggers the reload with the new selection; the result dropdown handler below does the same.
    /// </summary>
    protected virtual void taskIDFilter_SelectedIndexChanged(object sender, System.EventArgs args)
    {
        this.DataChanged = true;
    }
    protected virtual void TestResultFilter_SelectedIndexChanged(object sender, System.EventArgs args)
    {
        this.DataChanged = true;
    }

#endregion

}
#endregion

}
