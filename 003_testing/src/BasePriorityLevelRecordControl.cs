using System;using System.Data;using System.Configuration;using System.Collections;using System.Text.RegularExpressions;using System.Web;using System.Web.Security;using System.Web.UI;using System.Web.UI.WebControls;using System.Web.UI.WebControls.WebParts;using System.Web.UI.HtmlControls;using BaseClasses;using BaseClasses.Utils;using BaseClasses.Web.UI.WebControls;using BaseClasses.Data;using testing.UI;using testing.Business;namespace testing.UI.Controls.SearchEditPriorityLevelPage{
#region "BasePriorityLevelRecordControl class"
/// <summary>
/// The BasePriorityLevelRecordControl class encapsulates the user interface of a single record from this application.
/// It provides access to all the reference and primary table fields enabling retrieval and modification of the
/// underlying database record.
/// </summary>
/// <remarks>
/// BasePriorityLevelRecordControl class is designed to do all the basic tasks for Data Entry. Only those
/// properties and methods are documented. For other properties/methods please see BaseClasses.Web.UI.* classes.
/// </remarks>
#endregion
public class BasePriorityLevelRecordControl : BaseApplicationRecordControl
{
    private bool _DataChanged;
    private bool _ResetData;
    private testing.Business.PriorityLevelRecord _DataSource;
    private string _checkSum;
    private int _TotalPages;
    private int _PageIndex;
    private bool _DisplayLastPage;
    private OrderBy _CurrentSortOrder;
    /// <summary>
    /// A control counts as a new record until DataBind binds a created record.
    /// </summary>
    private bool _IsNewRecord = true;

    /// <summary>
    ///  Constructor. This sets up some event listeners that are fired on Init/Load/PreRender events. 
    /// </summary>
    public BasePriorityLevelRecordControl()
    {
        // add a listener for the OnInit event
        this.Init += new EventHandler(Control_Init);

        // add a listener for the OnLoad event
        this.Load += new EventHandler(Control_Load);

        // add a listener for the OnPreRender event
        this.PreRender += new EventHandler(Control_PreRender);
    }

    #region "Event Handlers"

    /// <summary>
    ///  Called when the Init event occurs that is when the control is loaded into the server's memory. 
    ///  This also sets up some event listeners for the pagination functions.
    /// </summary>
    protected virtual void Control_Init(object sender, System.EventArgs e)
    {
        // Handlers are attached in Init, so they are in place before ASP.NET raises postback
        // events later in the page lifecycle.
        PriorityLevelPagination.FirstPage.Click += new ImageClickEventHandler(PriorityLevelPagination_FirstPage_Click);
        PriorityLevelPagination.LastPage.Click += new ImageClickEventHandler(PriorityLevelPagination_LastPage_Click);
        PriorityLevelPagination.NextPage.Click += new ImageClickEventHandler(PriorityLevelPagination_NextPage_Click);
        PriorityLevelPagination.PageSizeButton.Click += new EventHandler(PriorityLevelPagination_PageSizeButton_Click);
        PriorityLevelPagination.PreviousPage.Click += new ImageClickEventHandler(PriorityLevelPagination_PreviousPage_Click);

        PriorityLevelFilter.SelectedIndexChanged += new EventHandler(PriorityLevelFilter_SelectedIndexChanged);

        // Saved filter values are restored only on the first request. On postbacks the list box
        // keeps its own posted state.
        if(!Page.IsPostBack && InSession(this.PriorityLevelFilter)){
            string arrValues = GetFromSession(this.PriorityLevelFilter);
            if(arrValues != null){
                // The session value is the "$"-joined string built in SaveControlsToSession, and
                // it always starts with "$". For example, "High" and "Low" are stored as
                // "$High$Low" and split into "", "High" and "Low". A value that itself contains
                // "$" comes back as two pieces.
                string[] arrSeparateValues = arrValues.Split(new char[] {'$'});
                int i=0;
                foreach (string arrSeparateValue in arrSeparateValues){
                    // Only the empty first piece produced by the leading "$" is skipped. Empty
                    // pieces later in the string are added as items.
                    if(i!=0 || !arrSeparateValue.ToString().Equals("")){
                        this.PriorityLevelFilter.Items.Add(arrSeparateValue);
                        this.PriorityLevelFilter.Items.FindByValue(arrSeparateValue).Selected = true;
                    }
                    i++;
                }
				// Every restored item ends up selected, not only the ones matched by FindByValue
				// above.
				foreach (ListItem item in this.PriorityLevelFilter.Items) {
					item.Selected = true;
				}
            }
        }		

        if(!Page.IsPostBack && InSession(this.PriorityLevelSearchArea)){            
            this.PriorityLevelSearchArea.Text = GetFromSession(this.PriorityLevelSearchArea);
        }

        PriorityLevelCopyButton.Click += new ImageClickEventHandler(PriorityLevelCopyButton_Click);
        PriorityLevelDeleteButton.Click += new ImageClickEventHandler(PriorityLevelDeleteButton_Click);
        PriorityLevelNewButton.Click += new ImageClickEventHandler(PriorityLevelNewButton_Click);
        PriorityLevelRefreshButton.Click += new ImageClickEventHandler(PriorityLevelRefreshButton_Click);
        PriorityLevelResetButton.Click += new ImageClickEventHandler(PriorityLevelResetButton_Click);
        PriorityLevelSaveButton.Click += new ImageClickEventHandler(PriorityLevelSaveButton_Click);
		 this.Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "PriorityLevelSaveButton"), MiscUtils.GetParentControlObject(this, "PriorityLevelRecordControlUpdatePanel"));

		PriorityLevelFilterButton.Button.Click += new EventHandler(PriorityLevelFilterButton_Click);
		
		PriorityLevelSearchButton.Button.Click += new EventHandler(PriorityLevelSearchButton_Click);
		
        // Without a saved sort, the default OrderBy(true, true) is used.
        if(InSession(this, "Order_By")){
            this.CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
        }else{
            this.CurrentSortOrder = new OrderBy(true, true);
        }

        // The page index defaults to 0. A stored value that is not a number makes Convert.ToInt32
        // throw.
        this.PageIndex = System.Convert.ToInt32(GetFromSession(this, "Page_Index", "0"));

        // The restored values are removed from session right after being read, so they apply to
        // one first request only. Order_By is not removed by ClearControlsFromSession, so a saved
        // sort stays available.
        ClearControlsFromSession();
    }

    /// <summary>
    ///  Called when the Load event occurs 
    /// </summary>
    protected virtual void Control_Load(object sender, System.EventArgs e)
    {
		// This runs on every Load, so the type-ahead lookup sees the current filter and search
		// text.
		this.SaveControlsToSession_Ajax();
		
        // Show confirmation message on Click
        this.PriorityLevelDeleteButton.Attributes.Add(
            "onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "testing") + "'));");
    }

    #endregion

    #region "Methods"

    /// <summary>
    /// Loads the control with data.
    /// </summary>
    public virtual void LoadData()
    {
        WhereClause wc = this.CreateWhereClause();

        Panel _recordControlPanel = (Panel)Page.FindControlRecursively("PriorityLevelRecordControlPanel");
        if (_recordControlPanel != null) {
            _recordControlPanel.Visible = true;
        }

        // CreateWhereClause sets RunQuery false whenever neither the filter nor the search box has
        // a value in the control or in session. That includes a request with only a record id in
        // the query string, so that case also ends here with an empty record and a hidden panel.
        if(wc == null || !wc.RunQuery){
            //if the code gets here, it means that a search is expected but the search returns no results.
            //we are returning here because we do not want to show any records in this case.          
            DataSource = new PriorityLevelRecord();
                
            // Hide the record control if there are no records available for display.
            if (_recordControlPanel != null){
                _recordControlPanel.Visible = false;
            }

            return;
        }
        
        // Each page shows one record, so the page count equals the record count. For example, 7
        // matching rows give TotalPages 7 and valid PageIndex values 0 to 6.
        TotalPages = BasePriorityLevelTable.GetRecordCount(wc);

        // With no matching rows this sets PageIndex to -1. The empty-list branch below then resets
        // it to 0.
        if(this.DisplayLastPage){
            PageIndex = TotalPages - 1;
        }
        OrderBy orderBy = CreateOrderBy();

        // Retrieve the record set according to the where clause
        PriorityLevelRecord[] recList = BasePriorityLevelTable.GetRecords(wc, orderBy, BaseTable.MIN_PAGE_NUMBER, BaseTable.MAX_BATCH_SIZE);
        // PageIndex indexes into the batch returned above, starting at MIN_PAGE_NUMBER with at
        // most MAX_BATCH_SIZE rows.
        if(recList.Length == 0)
        {
            // Reset the control for New mode
            this.PageIndex = 0;
            DataSource = new PriorityLevelRecord();
            RecordUniqueId = null;
            
            // Hide the record control if there are no records available for display.
            if (_recordControlPanel != null){
                _recordControlPanel.Visible = false;
            }
        }
        else
        {
            // Out-of-range indexes, for example from Next on the last record, are clamped. With 3
            // rows, 5 becomes 2 and -1 becomes 0.
            if(this.PageIndex >= recList.Length)
                this.PageIndex = recList.Length - 1;
            else if(this.PageIndex < 0)
                this.PageIndex = 0;
            
            // The row is read again by its key rather than taken from the list.
            string keyString = recList[this.PageIndex].GetID().ToXmlString();

            DataSource = BasePriorityLevelTable.GetRecord(
                keyString, true);
        }
    }

	/// <summary>
    /// Binds the controls to the record.
    /// </summary>
    public override void DataBind()
    {
        base.DataBind();
        
        if (this.DataSource == null) return;

        // The checksum is captured only while CheckSum is empty. The value from the first bind is
        // kept until SaveData clears it, and that kept value is what SaveData compares against.
        if (this.DataSource.IsCreated && this.DataSource.GetID().ToXmlString() != this.RecordUniqueId) this.CheckSum = ""; // another record is shown now
        if (this.DataSource.GetCheckSumValue() != null){
            if (this.CheckSum == null || this.CheckSum.Trim().Length == 0) {
                this.CheckSum = this.DataSource.GetCheckSumValue().Value;
            }
        }

        this.BindPaginationControls();
        
        ArrayList selectedList = null;
        string selectedValues = GetFromSession(this.PriorityLevelFilter);
        if(selectedValues != null){
            selectedList = new ArrayList();
            string[] selectionValues = selectedValues.Split(new char[]{'$'});
            foreach(string selectionValue in selectionValues){
                selectedList.Add(selectionValue);
            }
        }    
        // The filter list is rebuilt on every bind from at most 500 distinct values.
        PopulatePriorityLevelFilter(MiscUtils.GetSelectedValueList(PriorityLevelFilter, selectedList), 500);

        // Load the data into the UI

        // PriorityLevel

        if(this.DataSource.PriorityLevelSpecified) {
            // An unset value shows the formatted column default instead.
            string formattedValue = this.DataSource.Format(BasePriorityLevelTable.PriorityLevel);
            this.PriorityLevel.Text = formattedValue;
        } else
            this.PriorityLevel.Text = BasePriorityLevelTable.PriorityLevel.Format(BasePriorityLevelTable.PriorityLevel.DefaultValue);

        // The record counts as new unless it exists in the database. RecordUniqueId is changed
        // only for existing records.
        IsNewRecord = true;
        if (this.DataSource.IsCreated) {
            IsNewRecord = false;
            RecordUniqueId = this.DataSource.GetID().ToXmlString();
            
        }
    }

    /// <summary>
    /// Binds the Pagination controls.
    /// </summary>
    protected virtual void BindPaginationControls()
    {
        // Bind the buttons for PriorityLevelPagination pagination.
        this.PriorityLevelPagination.FirstPage.Enabled = !(this.PageIndex == 0);
        // With TotalPages 0 this comparison is against -1 and would enable the button, so the
        // check below disables it.
        this.PriorityLevelPagination.LastPage.Enabled = !(this.PageIndex == TotalPages - 1);
        if(TotalPages == 0 ) {
            this.PriorityLevelPagination.LastPage.Enabled = false;
        }
        this.PriorityLevelPagination.NextPage.Enabled = !(this.PageIndex == TotalPages - 1);
        if(TotalPages == 0 ) {
            this.PriorityLevelPagination.NextPage.Enabled = false;
        }
        this.PriorityLevelPagination.PreviousPage.Enabled = !(PageIndex == 0);

        if(TotalPages > 0){
            // The page is shown 1-based. For example, index 2 of 7 records shows "3" of "7", and
            // an empty result shows "0".
            PriorityLevelPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
        }else{
            PriorityLevelPagination.CurrentPage.Text = "0";
        }   
        this.PriorityLevelPagination.TotalPages.Text = TotalPages.ToString();
    }

    /// <summary>
    /// Saves the control with data.
    /// </summary>
    public virtual void SaveData()
    {
        // The record is reloaded from the database first, so the checksum comparison and the parse
        // of the UI value apply to the row at the current PageIndex.
        LoadData();
        
        // The check runs only when the record has a checksum and CheckSum is not null. A mismatch
        // throws before anything is parsed or saved, and the button handler rolls back and shows
        // the message.
        if (this.DataSource.GetCheckSumValue() != null)
            if (this.CheckSum != null && this.CheckSum != this.DataSource.GetCheckSumValue().Value) {
                throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "testing"));
            }
        
        // Validate runs before the UI values are parsed into the record.
        Validate();

        GetUIData();

        // The record is written only when a parsed value differs.
        if (this.DataSource.IsAnyValueChanged)
            this.DataSource.Save();
        
        // These flags make PreRender reload and rebind. Clearing CheckSum lets the next DataBind
        // capture the checksum of the saved row.
        this.DataChanged = true;
        
        this.ResetData = true;
        CheckSum = "";
    }

    /// <summary>
    /// Gets all the data from the controls
    /// </summary>
    public virtual void GetUIData()
    {
		
        // Load the data from the UI
        
        // PriorityLevel
        
        this.DataSource.Parse(this.PriorityLevel.Text, BasePriorityLevelTable.PriorityLevel);
    }

    /// <summary>
    /// The CreateOrderBy method returns an OrderBy object that specifies how the records are to be sorted.
    /// </summary>
    public virtual OrderBy CreateOrderBy()
    {
        return this.CurrentSortOrder;
    }

    /// <summary>
    /// The CreateWhereClause method creates a WhereClause instance that specifies
    /// how to filter records for the dataset.
    /// </summary>
    public virtual WhereClause CreateWhereClause()
    {
        // Clears any inner filter left on the table instance before this clause is built.
        PriorityLevelTable.Instance.InnerFilter = null;
        WhereClause wc = new WhereClause();
        
        if(MiscUtils.IsValueSelected(PriorityLevelFilter)) {
			// This functionality requires altering stored procedures or the table adapter
			WhereClause wc1 = new WhereClause();
			// The count is taken once, before any placeholder is deselected. So both placeholders
			// plus one real value give a count of 3, and both placeholders are dropped.
			// Deselecting also changes the list box itself.
			int numItemsSelected = 0;
			foreach (ListItem item in PriorityLevelFilter.Items) {
				if (item.Selected)
					numItemsSelected ++;
			}
			foreach (ListItem item in PriorityLevelFilter.Items) {
				if (item.Selected) {
	               // The "--ANY--" and "--PLEASE_SELECT--" placeholders are deselected only when
	               // more than one item is selected. When a placeholder is the only selection it
	               // stays selected and adds an equality condition for its own value. For example,
	               // "--ANY--" plus "High" gives a count of 2, "--ANY--" is dropped, and the
	               // clause is PriorityLevel = High.
	               if(item.Value == "--ANY--" || item.Value == "--PLEASE_SELECT--" ) {
					if(numItemsSelected > 1)
						item.Selected = false;
				   }
				}				
	           if (item.Selected)
					wc1.iOR(BasePriorityLevelTable.PriorityLevel, BaseFilter.ComparisonOperator.EqualsTo, item.Value, false, false);
			}		
			wc.iAND(wc1);
        };
   			
        if(MiscUtils.IsValueSelected(this.PriorityLevelSearchArea)) {
			    // Removes the "..." markers that FormatSuggestions puts around a suggestion,
			    // writing the stripped text back to the box. For example, "...Urgent..." becomes
			    // "Urgent".
			    if(this.PriorityLevelSearchArea.Text.StartsWith("...")) {
				    this.PriorityLevelSearchArea.Text = this.PriorityLevelSearchArea.Text.Substring(3, this.PriorityLevelSearchArea.Text.Length - 3);
				}
                
				if(this.PriorityLevelSearchArea.Text.EndsWith("...")){
				    this.PriorityLevelSearchArea.Text = this.PriorityLevelSearchArea.Text.Substring(0, this.PriorityLevelSearchArea.Text.Length - 3);
				}			
			
			// This is checked again after stripping, because text that was only markers, such as
			// "...", is now empty.
			if(MiscUtils.IsValueSelected(this.PriorityLevelSearchArea)) {
				WhereClause wc1 = new WhereClause();
				// This functionality requires altering stored procedures or the table adapter
				wc1.iOR(BasePriorityLevelTable.PriorityLevel, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.PriorityLevelSearchArea, GetFromSession(this.PriorityLevelSearchArea)), true, false);
				wc.iAND(wc1);
			}
        }
            
        bool searchPerformed = false;
        
        // A value kept only in session also counts as a search here, not just a value currently in
        // the control.
        if(MiscUtils.IsValueSelected(this.PriorityLevelFilter) || InSession(this.PriorityLevelFilter)){
            searchPerformed = true;
        }
        
        if(MiscUtils.IsValueSelected(this.PriorityLevelSearchArea) || InSession(this.PriorityLevelSearchArea)){
            searchPerformed = true;
        }
        
        // With no search, the query-string id is stored in session as "SelectedID". It is then
        // added as a PriorityID condition, either read from an XML key or used as the raw value.
        if(!searchPerformed){
           wc.RunQuery = false;
           
           // Retrieve the record id from the URL parameter.

            string recId = Page.Request.QueryString["PriorityLevel"];


           if (recId != null && recId.Length > 0) {
            
                // Save the record id to be used by the DataSource.SelectCommand event handler to bind this control.
                HttpContext.Current.Session["SelectedID"] = recId;            
    					
                if (KeyValue.IsXmlKey(recId)) {
                    // The key is in XML format since it contains characters that are not allowed in the URL
                    KeyValue pkValue = KeyValue.XmlToKey(recId);
                    
                    wc.iAND(BasePriorityLevelTable.PriorityID, BaseFilter.ComparisonOperator.EqualsTo, pkValue.GetColumnValue(BasePriorityLevelTable.PriorityID).ToString());
                } else {
                    // The URL parameter contains the actual value, not the encrypted URL
                        wc.iAND(BasePriorityLevelTable.PriorityID, BaseFilter.ComparisonOperator.EqualsTo, recId);
                }
                
               return wc;
           }
           else{
                return wc;
           }
        }
        
        return wc;
    }

    /// <summary>
    /// Create a where clause for the auto-complete popup search.
    /// </summary>
    public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
    {
        PriorityLevelTable.Instance.InnerFilter = null;
        WhereClause wc = new WhereClause();
        
        // This reads the application-relative path stored in SaveControlsToSession_Ajax. The key
        // is made of the session id, that path and the control name.
        string strAppPath = (string)HttpContext.Current.Session["AppRelatvieVirtualPath"];
        // Only one value is available here, the list box SelectedValue saved in Control_Load.
        // ListBox.SelectedValue gives the first selected item, so a multi-selection narrows
        // suggestions to that one value.
        string filterValue = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + strAppPath + "PriorityLevelFilter_Ajax"];

        // Apply global Filter for the table
        if(MiscUtils.IsValueSelected(filterValue))
            wc.iAND(BasePriorityLevelTable.PriorityLevel, BaseFilter.ComparisonOperator.EqualsTo, filterValue, false, false);
	         
        // Only requests from the search box add a text condition.
        if(MiscUtils.IsValueSelected(searchText) && fromSearchControl == "PriorityLevelSearchArea") {
                string searchTextTemp= searchText;

                if(searchText.StartsWith("...")) { 
                        searchTextTemp = searchText.Substring(3,(searchText.Length)-3);
                }
                if(searchText.EndsWith("...")) { 
                        searchTextTemp = searchText.Substring(0,(searchText.Length)-3);
                }
                searchTextTemp = searchTextTemp.Trim();
	            
                if(MiscUtils.IsValueSelected(searchText)) {
                    WhereClause wc1 = new WhereClause();
                    // This functionality requires altering stored procedures or the table adapter
                    if(StringUtils.InvariantLCase(AutoTypeAheadSearch).Equals("wordsstartingwithsearchstring")) {
                        wc1.iOR(BasePriorityLevelTable.PriorityLevel, BaseFilter.ComparisonOperator.Starts_With, searchTextTemp, true, false);
                        wc1.iOR(BasePriorityLevelTable.PriorityLevel, BaseFilter.ComparisonOperator.Contains, AutoTypeAheadWordSeparators + searchTextTemp, true, false);
                    }else {
                        wc1.iOR(BasePriorityLevelTable.PriorityLevel, BaseFilter.ComparisonOperator.Contains, searchTextTemp, true, false);
                    }
                    
                    wc.iAND(wc1);
                }
        }
        
        return wc;
    }

    /// <summary>
    /// Gets the list of automplete suggestions for PriorityLevelSearchArea. It uses the abstract method createWhereClause()
    /// to create the where clause for the Autocomplete search.
    /// </summary>
    public virtual string[] GetAutoCompletionList_PriorityLevelSearchArea(string prefixText, int count)
    {
        ArrayList resultList = new ArrayList();
        // Build the WhereClause/OrderBy and conduct the search.

        int pageIndex=0;

        // The searched text is passed as the separator string in word-start mode.
        WhereClause wc = this.CreateWhereClause(prefixText, "PriorityLevelSearchArea", "WordsStartingWithSearchString", "[^a-zA-Z0-9]");

        // At most 5 pages of 100 rows are scanned, which is 500 rows, and scanning stops once
        // count suggestions are collected.
        while(resultList.Count < count && pageIndex < 5) {

            PriorityLevelRecord[] tempList = BasePriorityLevelTable.GetRecords(wc, null, pageIndex, 100);
            
            string resultItem = "";
            foreach(PriorityLevelRecord rec in tempList) {
                if(resultList.Count >= count) {break;}
                resultItem = rec.Format(BasePriorityLevelTable.PriorityLevel);
               
                // The database match is checked again in memory, case-insensitively, before
                // formatting the suggestion to a width of 50.
                if(StringUtils.InvariantUCase(resultItem).Contains(StringUtils.InvariantUCase(prefixText))) {
                         bool wordMatStatus = this.FormatSuggestions(prefixText, resultItem, 50, "AtBeginningOfMatchedString", "WordsStartingWithSearchString", "[^a-zA-Z0-9]", resultList);
                }
        
            }
            // A page shorter than 100 rows is the last page.
            if(tempList.Length < 100) {break;}

            pageIndex ++;
        }

        // Suggestions are returned in alphabetical order, not in database order.
        resultList.Sort();


        // Format the results into the array and return.
        string[] suggestionsList = new string[resultList.Count];
        Array.Copy(resultList.ToArray(), suggestionsList, resultList.Count);
        return suggestionsList;
    }

    /// <summary>
    /// FormatSuggestions is used to pull out the text that matches seloectd text from the search suggestions list.
    /// </summary>
    public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
    {
        // This is the position of the prefix in the value, or -1 when it is absent. The caller
        // only passes values that contain it.
        int firstCharPos = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
        string newValue = null;
        bool regexWordStartMatch = false;
        bool suggestionAdded = false;
        
        if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && firstCharPos != 0) {
            // The pattern is the separator class followed by the prefix, so it finds a word that
            // starts with the prefix. For "Very urgent" and "urg" it matches " urg" at index 4.
            Regex rg = new Regex((AutoTypeAheadWordSeparators + Regex.Escape(prefixText)), RegexOptions.IgnoreCase);
            if (rg.IsMatch(resultItem)) {
                firstCharPos = rg.Match(resultItem).Index;
                regexWordStartMatch = true;
            }
            if(firstCharPos >= 0 && resultItem[firstCharPos].ToString() != " ") {   //word begins with one or more symbolic characters/ spaces other than " "
                Regex rg2 = new Regex(@"\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                if (rg2.IsMatch(resultItem)) {
                    firstCharPos = rg2.Match(resultItem).Index;
                    regexWordStartMatch = true;
                }     
            }
        }
		
              
        // The value becomes a suggestion when the prefix is at the start, at a word start, or
        // anywhere in anywhere mode.
        if( (firstCharPos == 0) || (regexWordStartMatch == true) || (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring")) ) {
            if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring")) {
                Regex r1 = new Regex(@"\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                if( (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring")) && (r1.IsMatch(resultItem)) ) {
                    firstCharPos = r1.Match(resultItem).Index;
                    regexWordStartMatch = true;
                }
                // With a width of 50: a value matched at 0 that fits is returned whole. A value
                // matched later gets a leading "...". For example, "Very urgent" matched at 4
                // gives "... urgent". A longer value is cut so the result is 50 characters: 47
                // characters plus "...", or "..." plus 44 characters plus "...".
                if((resultItem.Length - firstCharPos) <= columnLength) {
                    if(firstCharPos == 0) {
                        newValue = resultItem;
                    }else {
                        newValue = "..." + resultItem.Substring(firstCharPos, resultItem.Length - firstCharPos);
                    }
                } else {
                    if(firstCharPos == 0) {
                        newValue = resultItem.Substring(firstCharPos, columnLength-3) + "...";
                    }else {
                        newValue = "..." + resultItem.Substring(firstCharPos, columnLength-6) + "...";
                    }
                }
            }else if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring")) {
                int mid = columnLength/2;
                if(resultItem.Length <= columnLength) {
                    newValue = resultItem;
                } else if((firstCharPos + prefixText.Length) == columnLength) {
                    newValue = resultItem.Substring(0, columnLength) + "...";
                } else if((resultItem.Length - firstCharPos) < (columnLength - mid) ) {
                    newValue = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
                } else if(firstCharPos <= mid) {
                    newValue = resultItem.Substring(0, columnLength) + "...";
                } else {
                    newValue = "..." + resultItem.Substring(firstCharPos - mid, columnLength) + "...";
                }
                
            }else if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring")) {
                // At-end mode cuts at the first whitespace after the match start. For example,
                // "High priority task" with "pri" matched at 5 finds a space at 13 and gives "High
                // priority...".
                Regex rg1 = new Regex(@"\s", RegexOptions.IgnoreCase);
                if(rg1.IsMatch(resultItem, firstCharPos + 1)) {
                    firstCharPos = rg1.Match(resultItem, firstCharPos + 1).Index;
                } else {
                     firstCharPos = resultItem.Length;
                }
                if(firstCharPos > resultItem.Length) {
                   firstCharPos = resultItem.Length;
                }
                if(firstCharPos <= columnLength) {
                    if(firstCharPos == resultItem.Length) {
                        newValue = resultItem.Substring(0, firstCharPos);
                    }else {
                        newValue = resultItem.Substring(0, firstCharPos) + "...";
                    }
                } else {
                    if(firstCharPos == resultItem.Length) {
                        newValue = "..." + resultItem.Substring(firstCharPos - (columnLength-3), columnLength-3);
                    }else {
                        newValue = "..." + resultItem.Substring(firstCharPos - (columnLength-6), columnLength-6) + "...";
                    }
                }
            }
            


            int selectedStrPos = newValue.IndexOf(prefixText, System.StringComparison.InvariantCultureIgnoreCase );
            if (selectedStrPos < 0) selectedStrPos = 0;
            
            //trim anything that is below
            Regex reg_downtrim = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase);
            int cut_downtrim = -1;

            if (reg_downtrim.IsMatch(newValue, selectedStrPos))
            {
                cut_downtrim = reg_downtrim.Match(newValue, selectedStrPos).Index;
            }
            if(cut_downtrim > -1)
            {
                if(newValue.EndsWith("..."))
                {
                    newValue = newValue.Substring(0, cut_downtrim) + "...";
                }
                else
                {
                    newValue = newValue.Substring(0, cut_downtrim);
                }
                
            }

            //trim anything that is after the return or newline characters
            Regex reg_trim = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
            int cut_pos = -1;

            if (reg_trim.IsMatch(newValue, selectedStrPos))
            {
                cut_pos = reg_trim.Match(newValue, selectedStrPos).Index;
            }
            if(cut_pos > -1)
            {
                if(newValue.StartsWith("..."))
                {
                    newValue = "..." + newValue.Substring(cut_pos + reg_trim.Match(newValue, selectedStrPos).Length);
                }
                else
                {
                    newValue = newValue.Substring(cut_pos + reg_trim.Match(newValue, selectedStrPos).Length);
                }
                
            }
            // Format the results into the array and return.
            if(newValue != null && !(resultList.Contains(newValue)))
            {
                resultList.Add(newValue);
                suggestionAdded = true;
            }  
        }
        return suggestionAdded;
    }
    
    /// <summary>
    /// Populate the dynamic list in FilterPanel with sorted entries from a single column.
    /// Empty string is ignored, duplicate entries are combined.
    /// </summary>
    protected virtual void PopulatePriorityLevelFilter(ArrayList selectedValue, int maxItems)
    {
        WhereClause wc = new WhereClause();
        // The filter list shows distinct values in descending order, with at most maxItems
        // entries.
        OrderBy orderBy = new OrderBy(false, true);
        orderBy.Add(BasePriorityLevelTable.PriorityLevel, OrderByItem.OrderDir.Desc);

        string[] uniqueValues = BasePriorityLevelTable.GetValues(BasePriorityLevelTable.PriorityLevel, wc, orderBy, maxItems);
        this.PriorityLevelFilter.Items.Clear();
        foreach (string uniqueValue in uniqueValues) {
            string displayValue;
            // Boolean columns keep their raw values as display text. Other columns are formatted.
            if (BasePriorityLevelTable.PriorityLevel.IsColumnValueTypeBoolean()) {
                displayValue = uniqueValue;
            } else {
                displayValue = BasePriorityLevelTable.PriorityLevel.Format(uniqueValue);
            }
            ListItem item = new ListItem(displayValue, uniqueValue);
            this.PriorityLevelFilter.Items.Add(item);
        }

        // The selection is restored before the "All" item is inserted, so "All" is selected only
        // when nothing else is, through the check below.
        MiscUtils.SetSelectedValue(this.PriorityLevelFilter, selectedValue);
        
        // The "--ANY--" value of this top item is one of the placeholders that CreateWhereClause
        // skips when other items are also selected.
        PriorityLevelFilter.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:All", "testing"), "--ANY--"));
        if (PriorityLevelFilter.SelectedValue==null || PriorityLevelFilter.SelectedValue.Trim()==""){
            PriorityLevelFilter.SelectedValue="--ANY--";
        }
        
    }


    /// <summary>
    /// The CreateWhereClause_PriorityLevelFilter method is called when
    /// the column is populated with "dynamic" data. It uses the base
    /// object's CreateWhereClause method, but any overridden
    /// methods in the inheriting class are used as well.
    /// This method uses a WhereClause instance that only filters for data
    /// based on the previously selected values of the columns earlier in the filter with respect to this column.
    /// </summary>
    public virtual WhereClause CreateWhereClause_PriorityLevelFilter() {
    // This builds only the search-text part of CreateWhereClause, with the same stripping of
    // "...". Keep the two in step.
    WhereClause wc = new WhereClause();
        
        if(MiscUtils.IsValueSelected(this.PriorityLevelSearchArea)) {
			    if(this.PriorityLevelSearchArea.Text.StartsWith("...")) {
				    this.PriorityLevelSearchArea.Text = this.PriorityLevelSearchArea.Text.Substring(3, this.PriorityLevelSearchArea.Text.Length - 3);
				}
                
				if(this.PriorityLevelSearchArea.Text.EndsWith("...")){
				    this.PriorityLevelSearchArea.Text = this.PriorityLevelSearchArea.Text.Substring(0, this.PriorityLevelSearchArea.Text.Length - 3);
				}			
			
			if(MiscUtils.IsValueSelected(this.PriorityLevelSearchArea)) {
				WhereClause wc1 = new WhereClause();
				// This functionality requires altering stored procedures or the table adapter
				wc1.iOR(BasePriorityLevelTable.PriorityLevel, BaseFilter.ComparisonOperator.Contains, MiscUtils.GetSelectedValue(this.PriorityLevelSearchArea, GetFromSession(this.PriorityLevelSearchArea)), true, false);
				wc.iAND(wc1);
			}
        }
        
        return wc;
    }

    /// <summary>
    /// The CreateWhereClause_PriorityLevelSearchArea method is called when
    /// the column is populated with "dynamic" data. It uses the base
    /// object's CreateWhereClause method, but any overridden
    /// methods in the inheriting class are used as well.
    /// This method uses a WhereClause instance that only filters for data
    /// based on the previously selected values of the columns earlier in the filter with respect to this column.
    /// </summary>
    public virtual WhereClause CreateWhereClause_PriorityLevelSearchArea() {
    // This builds only the filter part of CreateWhereClause, with the same placeholder handling.
    WhereClause wc = new WhereClause();
        
        if(MiscUtils.IsValueSelected(this.PriorityLevelFilter)) {
			// This functionality requires altering stored procedures or the table adapter
			WhereClause wc1 = new WhereClause();
			int numItemsSelected = 0;
			foreach (ListItem item in PriorityLevelFilter.Items) {
				if (item.Selected)
					numItemsSelected ++;
			}
			foreach (ListItem item in PriorityLevelFilter.Items) {
				if (item.Selected) {
	               if(item.Value == "--ANY--" || item.Value == "--PLEASE_SELECT--" ) {
					if(numItemsSelected > 1)
						item.Selected = false;
				   }
				}				
	           if (item.Selected)
					wc1.iOR(BasePriorityLevelTable.PriorityLevel, BaseFilter.ComparisonOperator.EqualsTo, item.Value, false, false);
			}		
			wc.iAND(wc1);
        };
        
        return wc;
    }

    /// <summary>
    /// This method is called before the record is updated.
    /// </summary>
    public virtual void Validate()
    {
        // override this method to provide custom record validation for this control.
        // to stop the record from updating, throw a InvalidValueException exception with explained description of the problem.
    }
    
    /// <summary>
    /// Deletes the record. This method can be overriden to provide your own delete handling.
    /// </summary>
    public virtual void Delete()
    {
        // A record that was never saved has nothing to delete.
        if (IsNewRecord==true) {
            return; // Cannot delete new record
        }
        
        // RecordUniqueId holds the XML key set in DataBind, and it is kept in ViewState between
        // requests.
        KeyValue pkValue = KeyValue.XmlToKey(RecordUniqueId);
        BasePriorityLevelTable.DeleteRecord(pkValue);
    }

    /// <summary>
    /// Called when the PreRender event occurs, that is when the server is about to send the control down into HTML.
    /// </summary>
    private void Control_PreRender(object sender, System.EventArgs e)
    {
        try
        {
            DbUtils.StartTransaction();

            // The record is reloaded only when there is no error on the page. After a failed save,
            // the values the user typed stay on screen.
            if(!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
            {
                this.LoadData();
                this.DataBind();
            }
            }
    }
        catch(Exception ex)
        {
            // Errors raised here are shown as an alert but do not set ErrorOnPage.
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
            DbUtils.EndTransaction();
        }
    }

    /// <summary>
    /// This method saves the current state of the filter controls to the session.
    /// </summary>
    protected override void SaveControlsToSession()
    {
        // Call the base class method.
        base.SaveControlsToSession();
      
        // Save filter controls to values to session.
        
        ArrayList selectedValuesPriorityLevelFilter = MiscUtils.GetSelectedValueList(this.PriorityLevelFilter, null);		
            // Each value gets a "$" in front of it, so the stored string starts with "$".
            // Control_Init and DataBind split on that character.
            string selectedStrPriorityLevelFilter = "";
            if(selectedValuesPriorityLevelFilter != null){
                foreach(string selectedValPriorityLevelFilter in selectedValuesPriorityLevelFilter){
                    selectedStrPriorityLevelFilter = selectedStrPriorityLevelFilter + "$" + selectedValPriorityLevelFilter;
                }
            }

        SaveToSession(this.PriorityLevelFilter, selectedStrPriorityLevelFilter);
        SaveToSession(this.PriorityLevelSearchArea, this.PriorityLevelSearchArea.Text);
        
        if (this.CurrentSortOrder != null) {
            SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
        }
        
        SaveToSession(this, "Page_Index", this.PageIndex.ToString());
    }

	/// <summary>
    /// This method saves the filter values to the session for the auto-complete search.
    /// </summary>
    protected void SaveControlsToSession_Ajax()
    {
        // Save filter controls to values to session.
        
        SaveToSession("PriorityLevelFilter_Ajax", this.PriorityLevelFilter.SelectedValue);
        SaveToSession("PriorityLevelSearchArea_Ajax", this.PriorityLevelSearchArea.Text);
        
        // This path forms part of the session key that the type-ahead CreateWhereClause reads the
        // filter value from.
        HttpContext.Current.Session["AppRelatvieVirtualPath"] = Page.AppRelativeVirtualPath;
    }


    /// <summary>
    /// This method clears controls from the session.
    /// </summary>
    protected override void ClearControlsFromSession()
    {
        // Call the base class method.
        base.ClearControlsFromSession();
        
        // Clear value for control PriorityLevelFilter from Session.
        RemoveFromSession(this.PriorityLevelFilter);

        // Clear value for control PriorityLevelSearchArea from Session.
        RemoveFromSession(this.PriorityLevelSearchArea);
        
        RemoveFromSession(this, "Page_Index");
    }

    /// <summary>
    /// This method is called when the control needs to restore its state that was saved in SaveViewState method.
    /// </summary>
    /// <param name="savedState">The state of the control.</param>
    /// <remarks>BasePriorityLevelRecordControl class extends this method from \testing\UI\Controls\BaseApplicationRecordControl.cs class</remarks>
    protected override void LoadViewState(object savedState)
    {
        base.LoadViewState(savedState);
        string checkSum = (string)this.ViewState["CheckSum"];
        if (checkSum != null && checkSum.Length > 0) this.CheckSum = checkSum;
        
        // ViewState holds booleans and integers as strings, written by SaveViewState.
        string isNewRecord = (string)ViewState["IsNewRecord"];
        if(isNewRecord != null && isNewRecord.Length > 0)
            this.IsNewRecord = Boolean.Parse(isNewRecord);
        
        string pageIndex = (string)ViewState["Page_Index"];
        if(pageIndex != null)
            this.PageIndex = int.Parse(pageIndex);
        
        string sortOrder = (string)ViewState["PriorityLevelRecordControl_OrderBy"];
        // Without a saved sort, the default OrderBy(true, true) is used.
        if(sortOrder != null && sortOrder.Length > 0)
            this.CurrentSortOrder = OrderBy.FromXmlString(sortOrder);
        else
            this.CurrentSortOrder = new OrderBy(true, true);
    }

    /// <summary>
    /// This method is called when the control needs to save its current state.
    /// </summary>
    /// <returns>The state of the control</returns>
    /// <remarks>BasePriorityLevelRecordControl class extends this method from \testing\UI\Controls\BaseApplicationRecordControl.cs class</remarks>
    protected override object SaveViewState()
    {
        ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
        ViewState["CheckSum"] = this.CheckSum;
        ViewState["Page_Index"] = this.PageIndex.ToString();
                
        if (this.CurrentSortOrder != null) {
            ViewState["PriorityLevelRecordControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
        }
        
        return (base.SaveViewState());
    }

    /// <summary>
    /// Saves the data on the page unless the page is being refreshed.
    /// </summary>
    public virtual void SaveDataOnPage()
    {
        // When the page reports a refresh, the save is skipped, so a resubmitted request does not
        // save again.
        if (!this.Page.IsPageRefresh) {
            this.SaveData();
        }
    }

	/// <summary>
    /// Event handler for pagination control PriorityLevelPagination's First button's Click event.
	/// This event is fired when the corresponding button's Click event is fired.
    /// </summary>
    public virtual void PriorityLevelPagination_FirstPage_Click(object sender, ImageClickEventArgs args)
    {
        try
        {
            DbUtils.StartTransaction();
            // The current record is saved before the index moves. If the save fails, the
            // transaction rolls back and the page stays on the same record.
            this.SaveDataOnPage();
            
            this.PageIndex = 0;
            this.DataChanged = true;
            
            this.Page.CommitTransaction(sender);
        }
        catch(Exception ex)
        {
            Page.RollBackTransaction(sender);
            this.Page.ErrorOnPage = true;
            
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            
        }
        finally
        {
            DbUtils.EndTransaction();
        }
    }

    /// <summary>
    /// Event handler for pagination control PriorityLevelPagination's Last button's Click event.
	/// This event is fired when the corresponding button's Click event is fired.
    /// </summary>
    public virtual void PriorityLevelPagination_LastPage_Click(object sender, ImageClickEventArgs args)
    {
        try
        {
            DbUtils.StartTransaction();
            this.SaveDataOnPage();
            
            // The actual last index is worked out in LoadData from the record count.
            this.DisplayLastPage = true;
            this.DataChanged = true;
            
            this.Page.CommitTransaction(sender);
        }
        catch(Exception ex)
        {
            Page.RollBackTransaction(sender);
            this.Page.ErrorOnPage = true;
            
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            
        }
        finally
        {
            DbUtils.EndTransaction();
        }
    }

    /// <summary>
    /// Event handler for pagination control PriorityLevelPagination's Next button's Click event.
	/// This event is fired when the corresponding button's Click event is fired.
    /// </summary>
    public virtual void PriorityLevelPagination_NextPage_Click(object sender, ImageClickEventArgs args)
    {
        try
        {
            DbUtils.StartTransaction();
            this.SaveDataOnPage();
            
            // There is no upper bound here. LoadData clamps the index to the last record.
            this.PageIndex++;
            this.DataChanged = true;
            
            this.Page.CommitTransaction(sender);
        }
        catch(Exception ex)
        {
            Page.RollBackTransaction(sender);
            this.Page.ErrorOnPage = true;
            
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            
        }
        finally
        {
            DbUtils.EndTransaction();
        }
    }

    /// <summary>
    /// Event handler for pagination control PriorityLevelPagination's PageSize button's Click event.
	/// This event is fired when the corresponding button's Click event is fired.
    /// </summary>
    public virtual void PriorityLevelPagination_PageSizeButton_Click(object sender, EventArgs args)
    {
        try
        {
            DbUtils.StartTransaction();
            
            // The record is saved only when a record is loaded.
            if(this.RecordUniqueId != null)
                this.SaveDataOnPage();
            
            this.DataChanged = true;
            // The page box holds a 1-based number, so "3" becomes index 2. Non-numeric text
            // throws, and the error is shown as an alert.
            this.PageIndex = Convert.ToInt32(this.PriorityLevelPagination.CurrentPage.Text) - 1 ;            
            
            this.Page.CommitTransaction(sender);
        }
        catch(Exception ex)
        {
            Page.RollBackTransaction(sender);
            this.Page.ErrorOnPage = true;
            
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            
        }
        finally
        {
            DbUtils.EndTransaction();
        }
    }

    /// <summary>
    /// Event handler for pagination control PriorityLevelPagination's Previous button's Click event.
	/// This event is fired when the corresponding button's Click event is fired.
    /// </summary>
    public virtual void PriorityLevelPagination_PreviousPage_Click(object sender, ImageClickEventArgs args)
    {
        try
        {
            DbUtils.StartTransaction();
            this.SaveDataOnPage();
            
            // The index is never moved below 0, and no reload is requested when already on the
            // first record.
            if(PageIndex > 0) {
                this.PageIndex--;
                this.DataChanged = true;
            }
            
            this.Page.CommitTransaction(sender);
        }
        catch(Exception ex)
        {
            Page.RollBackTransaction(sender);
            this.Page.ErrorOnPage = true;
            
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            
        }
        finally
        {
            DbUtils.EndTransaction();
        }
    }

    /// <summary>
    /// This method is called when the value has changed for selection list PriorityLevelFilter.
	/// This event is fired when the corresponding control's SelectedIndexChanged event is fired.
    /// </summary>
    protected virtual void PriorityLevelFilter_SelectedIndexChanged(object sender, EventArgs args)
    {
        this.DataChanged = true;
    }

    /// <summary>
    /// Event handler for the button PriorityLevelCopyButton's Click event.
	/// This event is fired when the corresponding button's Click event is fired.
    /// </summary>
    public virtual void PriorityLevelCopyButton_Click(object sender, ImageClickEventArgs args)
    {
		
        // "{PK}" is replaced with the current record key. This makes ModifyRedirectUrl require a
        // record.
        String url = "../PriorityLevel/AddPriorityLevelPage.aspx?PriorityLevel={PK}";
        bool sucessfulRedirect = true;

		String clientScript = null;

        try
        {
            DbUtils.StartTransaction();
            
            // To produce valid transaction, all the database modification common 
            // for the entire application must be done from within Page class.
            // Any database modification in this method for the other scenarios, needs to be added to all other overloaded versions.

            url = ModifyRedirectUrl(url, "", false);
            url = this.Page.ModifyRedirectUrl(url, "", false);
            this.Page.CommitTransaction(sender);
        }
        catch (Exception ex)
        {
            Page.RollBackTransaction(sender);
            sucessfulRedirect = false;
            this.Page.ErrorOnPage = true;
            
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            
            }
        finally
        {
            DbUtils.EndTransaction();
        }
        
        // The redirect happens after the transaction has ended in finally and outside the try.
        // Control state is flagged for saving to session first, so the filter and search survive
        // the trip.
        if(sucessfulRedirect) {
            this.Page.ShouldSaveControlsToSession = true;
            this.Page.Response.Redirect(url);
        } else {
            if(clientScript != null && !sucessfulRedirect){
                this.Page.ShouldSaveControlsToSession = true;
                this.Page.CloseWindow(true);
            }
        }
    }

    /// <summary>
    /// Event handler for the button PriorityLevelDeleteButton's Click event.
	/// This event is fired when the corresponding button's Click event is fired.
    /// </summary>
    public virtual void PriorityLevelDeleteButton_Click(object sender, ImageClickEventArgs args)
    {
        try
        {
            DbUtils.StartTransaction();
            // On a page refresh nothing is deleted, but the transaction is still committed.
            if(!this.Page.IsPageRefresh){
                // Deleting with no current record is reported as an error and rolled back.
                if(this.GetRecord() == null) {
                    throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "testing"));
                }
                this.Delete();
                this.DataChanged = true;
                this.ResetData = true;
            }
            this.Page.CommitTransaction(sender);
        }
        catch (Exception ex)
        {
            Page.RollBackTransaction(sender);
            this.Page.ErrorOnPage = true;
            
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            
        }
        finally
        {
            DbUtils.EndTransaction();
        }
    }

    /// <summary>
    /// Event handler for the button PriorityLevelNewButton's Click event.
	/// This event is fired when the corresponding button's Click event is fired.
    /// </summary>
    public virtual void PriorityLevelNewButton_Click(object sender, ImageClickEventArgs args)
    {
		
        // This URL has no placeholder, so no current record is needed.
        String url = "../PriorityLevel/AddPriorityLevelPage.aspx";
        bool sucessfulRedirect = true;

		String clientScript = null;

        try
        {
            DbUtils.StartTransaction();
            
            // To produce valid transaction, all the database modification common 
            // for the entire application must be done from within Page class.
            // Any database modification in this method for the other scenarios, needs to be added to all other overloaded versions.

            url = ModifyRedirectUrl(url, "", false);
            url = this.Page.ModifyRedirectUrl(url, "", false);
            this.Page.CommitTransaction(sender);
        }
        catch (Exception ex)
        {
            Page.RollBackTransaction(sender);
            sucessfulRedirect = false;
            this.Page.ErrorOnPage = true;
            
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            
            }
        finally
        {
            DbUtils.EndTransaction();
        }
        
        if(sucessfulRedirect) {
            this.Page.ShouldSaveControlsToSession = true;
            this.Page.Response.Redirect(url);
        } else {
            if(clientScript != null && !sucessfulRedirect){
                this.Page.ShouldSaveControlsToSession = true;
                this.Page.CloseWindow(true);
            }
        }
    }

    /// <summary>
    /// Event handler for the button PriorityLevelRefreshButton's Click event.
	/// This event is fired when the corresponding button's Click event is fired.
    /// </summary>
    public virtual void PriorityLevelRefreshButton_Click(object sender, ImageClickEventArgs args)
    {
		
        // The record control is found by ID and cast. A missing or differently typed control
        // throws, and the error is shown as an alert.
        try
        {
            DbUtils.StartTransaction();
            
            // To produce valid transaction, all the database modification common 
            // for the entire application must be done from within Page class.
            // Any database modification in this method for the other scenarios, needs to be added to all other overloaded versions.

            ((testing.UI.Controls.SearchEditPriorityLevelPage.PriorityLevelRecordControl)this.Page.FindControlRecursively("PriorityLevelRecordControl")).ResetData = true;
            this.Page.CommitTransaction(sender);
    }
        catch (Exception ex)
        {
            Page.RollBackTransaction(sender);
            this.Page.ErrorOnPage = true;
            
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            
            }
        finally
        {
            DbUtils.EndTransaction();
        }
    }        

    /// <summary>
    /// Event handler for the button PriorityLevelResetButton's Click event.
	/// This event is fired when the corresponding button's Click event is fired.
    /// </summary>
    public virtual void PriorityLevelResetButton_Click(object sender, ImageClickEventArgs args)
    {
		
        try
        {
            DbUtils.StartTransaction();
            
            // The following reload builds its clause with no filter and no search text.
            this.PriorityLevelFilter.ClearSelection();
            this.PriorityLevelSearchArea.Text = "";
            this.RecordUniqueId = null;

            this.DataChanged = true;

            // To produce valid transaction, all the database modification common 
            // for the entire application must be done from within Page class.
            // Any database modification in this method for the other scenarios, needs to be added to all other overloaded versions.

            this.Page.CommitTransaction(sender);
        }
        catch (Exception ex)
        {
            Page.RollBackTransaction(sender);
            this.Page.ErrorOnPage = true;
            
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            
            }
        finally
        {
            DbUtils.EndTransaction();
        }
    }

    /// <summary>
    /// Event handler for the button PriorityLevelSaveButton's Click event.
	/// This event is fired when the corresponding button's Click event is fired.
    /// </summary>
    public virtual void PriorityLevelSaveButton_Click(object sender, ImageClickEventArgs args)
    {
		
        
        try
        {
            DbUtils.StartTransaction();

            // Save errors, including the checksum mismatch, are rolled back and shown as an alert.
            this.SaveDataOnPage();
            
            // To produce valid transaction, all the database modification common 
            // for the entire application must be done from within Page class.
            // Any database modification in this method for the other scenarios, needs to be added to all other overloaded versions.

            this.Page.CommitTransaction(sender);
        }
        catch (Exception ex)
        {
            Page.RollBackTransaction(sender);
            this.Page.ErrorOnPage = true;
            
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            
                } 
        finally
        {
            DbUtils.EndTransaction();
        }
    }

	/// <summary>
    /// Event handler for the button PriorityLevelFilterButton's Click event.
	/// This event is fired when the corresponding button's Click event is fired.
    /// </summary>
    public virtual void PriorityLevelFilterButton_Click(object sender, System.EventArgs args)
    {
		
		try
        {
            DbUtils.StartTransaction();
            
            // Refreshes the data from the database since the filter is changed.
            this.DataChanged = true;
            
            // To produce valid transaction, all the database modification common 
            // for the entire application must be done from within Page class.
            // Any database modification in this method for the other scenarios, needs to be added to all other overloaded versions.

            this.Page.CommitTransaction(sender);
        }
        catch (Exception ex)
        {
            Page.RollBackTransaction(sender);
            this.Page.ErrorOnPage = true;
            
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            
                        }
        finally
        {
            DbUtils.EndTransaction();
        }
    }

	/// <summary>
    /// Event handler for the button PriorityLevelSearchButton's Click event.
	/// This event is fired when the corresponding button's Click event is fired.
    /// </summary>
    public virtual void PriorityLevelSearchButton_Click(object sender, System.EventArgs args)
    {
		
		try
        {
            DbUtils.StartTransaction();
            
            // Refresh the data since the search parameter could be changed.
            this.DataChanged = true;
            
            // To produce valid transaction, all the database modification common 
            // for the entire application must be done from within Page class.
            // Any database modification in this method for the other scenarios, needs to be added to all other overloaded versions.

            this.Page.CommitTransaction(sender);
        }
        catch (Exception ex)
        {
            Page.RollBackTransaction(sender);
            this.Page.ErrorOnPage = true;
            
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            
            }
        finally
        {
            DbUtils.EndTransaction();
        }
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

    /// <summary>
    /// Kept in ViewState, so it survives postbacks. DataSource does not, and stays null on a
    /// postback until LoadData runs.
    /// </summary>
    public String RecordUniqueId
    {
        get
        {
            return((String)this.ViewState["BasePriorityLevelRecordControl_Rec"]);
        }
        set
        {
            this.ViewState["BasePriorityLevelRecordControl_Rec"] = value;
        }
    }

    public testing.Business.PriorityLevelRecord DataSource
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
    /// Each control property searches the control tree again on every access.
    /// </summary>
    public TextBox PriorityLevel
    {
        get
        {
            return (TextBox)MiscUtils.FindControlRecursively(this, "PriorityLevel");
        }
    }
    
    public ImageButton PriorityLevelCopyButton
    {
        get
        {
            return (ImageButton)MiscUtils.FindControlRecursively(this, "PriorityLevelCopyButton");
        }
    }
    
    public ImageButton PriorityLevelDeleteButton
    {
        get
        {
            return (ImageButton)MiscUtils.FindControlRecursively(this, "PriorityLevelDeleteButton");
        }
    }
    
    public ListBox PriorityLevelFilter
    {
        get
        {
            return (ListBox)MiscUtils.FindControlRecursively(this, "PriorityLevelFilter");
        }
    }
    
    public IThemeButton PriorityLevelFilterButton
    {
        get
        {
            return (IThemeButton)MiscUtils.FindControlRecursively(this, "PriorityLevelFilterButton");
        }
    }
    
    public Literal PriorityLevelLabel
    {
        get
        {
            return (Literal)MiscUtils.FindControlRecursively(this, "PriorityLevelLabel");
        }
    }
    
    public Literal PriorityLevelLabel1
    {
        get
        {
            return (Literal)MiscUtils.FindControlRecursively(this, "PriorityLevelLabel1");
        }
    }
    
    public ImageButton PriorityLevelNewButton
    {
        get
        {
            return (ImageButton)MiscUtils.FindControlRecursively(this, "PriorityLevelNewButton");
        }
    }
    
    public IPaginationShort PriorityLevelPagination
    {
        get
        {
            return (IPaginationShort)MiscUtils.FindControlRecursively(this, "PriorityLevelPagination");
        }
    }
    
    public ImageButton PriorityLevelRefreshButton
    {
        get
        {
            return (ImageButton)MiscUtils.FindControlRecursively(this, "PriorityLevelRefreshButton");
        }
    }
    
    public ImageButton PriorityLevelResetButton
    {
        get
        {
            return (ImageButton)MiscUtils.FindControlRecursively(this, "PriorityLevelResetButton");
        }
    }
    
    public ImageButton PriorityLevelSaveButton
    {
        get
        {
            return (ImageButton)MiscUtils.FindControlRecursively(this, "PriorityLevelSaveButton");
        }
    }
    
    public TextBox PriorityLevelSearchArea
    {
        get
        {
            return (TextBox)MiscUtils.FindControlRecursively(this, "PriorityLevelSearchArea");
        }
    }
    
    public IThemeButton PriorityLevelSearchButton
    {
        get
        {
            return (IThemeButton)MiscUtils.FindControlRecursively(this, "PriorityLevelSearchButton");
        }
    }
    
    public Literal PriorityLevelTitle
    {
        get
        {
            return (Literal)MiscUtils.FindControlRecursively(this, "PriorityLevelTitle");
        }
    }
    

    #endregion

    #region "Helper Properties"
    
    /// <summary>
    /// The control must sit on a BaseApplicationPage, otherwise this cast throws.
    /// </summary>
    public new BaseApplicationPage Page
    {
        get
        {           
            return ((BaseApplicationPage)base.Page);
        }
    }

	#endregion
	
	#region Utility Functions
	
    /// <summary>
    /// Gets the URL for the page that has this control using the proper URL format.
    /// The URL contains the primary key of the currently edited records.
    /// This is necessary to support Back button in Data Explorer works properly
    /// and also to pass a record PK from a link
    /// </summary>
    /// <param name="url">The base URL format to use.</param>
    /// <param name="arg">The original URL that should be used without ASPX rewrite.</param>
    /// <param name="bEncrypt">Whether the URL values are encrypted.</param>
    /// <returns></returns>
    public override System.String ModifyRedirectUrl(String url,String arg, bool bEncrypt)
    {
		PriorityLevelRecord rec = null;

		// Any exception from GetRecord is treated as no record.
		try {
            rec = GetRecord();
		} catch {}
        
        // When no record can be found and the URL has a "{" placeholder, such as "{PK}" in the
        // copy URL, this throws the localized no-record message. The button handler catches it and
        // shows it as an alert. A URL without a placeholder goes ahead with rec null.
        if(rec == null && url.IndexOf("{") >= 0) {
            // Localization.
            throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "testing"));
        }

        return ModifyRedirectUrl(url, arg, rec, bEncrypt);
    }

    /// <summary>
    /// Retrieve the current data record
    /// </summary>
    public PriorityLevelRecord GetRecord()
    {
        // The loaded record comes first. Otherwise the record is fetched by the id kept in
        // ViewState, and null is returned when there is neither.
        if(this.DataSource != null) return this.DataSource;

        if(this.RecordUniqueId != null) {
            return BasePriorityLevelTable.GetRecord(this.RecordUniqueId, true);
        }
        
        return null;
    }

	#endregion

} // End of class BasePriorityLevelRecordControl

}
