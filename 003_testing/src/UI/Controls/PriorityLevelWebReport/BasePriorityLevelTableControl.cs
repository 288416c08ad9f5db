using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;
using BaseClasses.Web.UI.WebControls;
using testing;
using testing.Data;
using testing.Business;
using testing.UI;

namespace testing.UI.Controls.PriorityLevelWebReport
{
#region "Section 2: Place your customizations here."

// You can customize the behavior by writing your code in the class PriorityLevelTableControl,
// which extends this BasePriorityLevelTableControl class.

#endregion

public class PriorityLevelTableControl : BasePriorityLevelTableControl
{
}

#region "Base Class Definition"
/// <summary>
/// The BasePriorityLevelTableControl class is the base class for the code-behind class
/// that is tied to the PriorityLevelTableControl user control.
/// 
/// This class can be subclassed, and so you can add any code that you that customizes the
/// behavior of the PriorityLevelTableControl user control.
/// 
/// </summary>
public class BasePriorityLevelTableControl : BaseApplicationTableControl
{
		
	/// <summary>
	/// Keys of rows marked for deferred deletion, kept as "[key1],[key2]"; see
	/// AddToDeletedRecordIds.
	/// </summary>
	private string _DeletedRecordIds;

	
	private int _PageSize;
	private int _PageIndex;
	private int _TotalRecords;
	private int _TotalPages;
	private bool _DisplayLastPage = false;

	private bool _DataChanged = false;
	private bool _ResetData = false;
	private int _AddNewRecord = 0;
	/// <summary>
	/// DataSource lives for one request; sort order, paging and deleted keys are carried across
	/// postbacks in ViewState.
	/// </summary>
	private PriorityLevelRecord[] _DataSource;
	private OrderBy _CurrentSortOrder;


  //*** URL Parameters
	public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
	{
		// URLs with no parameters for this control are returned unchanged.
		bool needToProcess = AreAnyUrlParametersForMe(url, arg);
		if (needToProcess)
		{
			
			// GetSelectedRecordControl returns null in this class, so rec stays null and any URL
			// with a "{" placeholder raises Err:NoRecSelected.
			PriorityLevelTableControlRow recCtl = this.GetSelectedRecordControl();
			if (recCtl == null && url.IndexOf("{") >=0)
			{
				// Localization.
				throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "testing"));
			}

			PriorityLevelRecord rec = null;
			if (recCtl != null) {
				rec = recCtl.GetRecord();
			}
            return ModifyRedirectUrl(url, arg, rec, bEncrypt);
		}
		return url;
	}

  // To customize, override this method in PriorityLevelTableControl.
  //
  protected virtual void BindPaginationControls()
	{
  }

  
  #region "Helper Properties"
  
  public Label PriorityLevelTotalItems {
    get {
				return (Label)MiscUtils.FindControlRecursively(this, "PriorityLevelTotalItems");
			}
	}
  
  public Literal PriorityLevelTitle {
    get {
				return (Literal)MiscUtils.FindControlRecursively(this, "PriorityLevelTitle");
			}
	}
  
  public Literal PriorityLevelLabel1 {
    get {
				return (Literal)MiscUtils.FindControlRecursively(this, "PriorityLevelLabel1");
			}
	}

	public string DeletedRecordIds {
		get {
			return _DeletedRecordIds;
		}
		set {
			_DeletedRecordIds = value;
		}
	}

  #endregion

  /// <summary>
  /// Casts the hosting page; any other page type raises an InvalidCastException.
  /// </summary>
  public BaseApplicationPage Page { get { return ((BaseApplicationPage)base.Page); } }

  
	#region Pagination Properties

  
			public int PageSize {
				get {
					return this._PageSize;
				}
				set {
					this._PageSize = value;
				}
			}
		  
			public int PageIndex {
				get {
					return this._PageIndex;
				}
				set {
					this._PageIndex = value;
				}
			}
		  
			public int TotalRecords {
				get {
					return _TotalRecords;
				}
				set {
					// TotalPages is recomputed here, so PageSize must be set before TotalRecords.
					// Example: 1001 records at 500 per page gives ceiling(2.002) = 3 pages. With
					// PageSize 0 or below, TotalPages keeps its previous value.
					this._TotalRecords = value;
          		if (this.PageSize > 0)
              	this.TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(this.PageSize)));
				}
			}
		  
			public int TotalPages {
				get {
					return _TotalPages;
				}
				set {
					this._TotalPages = value;
				}
			}
		  
			public bool DisplayLastPage {
				get {
					return this._DisplayLastPage;
				}
				set {
					this._DisplayLastPage = value;
				}
			}

			public bool DataChanged {
				get {
					return this._DataChanged;
				}
				set {
					this._DataChanged = value;
				}
			}

			public bool ResetData {
				get {
					return this._ResetData;
				}
				set {
					this._ResetData = value;
				}
			}

			public int AddNewRecord {
				get {
					return this._AddNewRecord;
				}
				set {
					this._AddNewRecord = value;
				}
			}

			public OrderBy CurrentSortOrder {
				get {
					return this._CurrentSortOrder;
				}
				set {
					this._CurrentSortOrder = value;
				}
			}

			public PriorityLevelRecord[] DataSource {
				get {
					return this._DataSource;
				}
				set {
					this._DataSource = value;
				}
			}

	#endregion
	#region "Events"

#region "Event Handlers"

    	public BasePriorityLevelTableControl()
		{
      this.Init += new EventHandler(Control_Init);
      this.Load += new EventHandler(Control_Load);
      this.PreRender += new EventHandler(Control_PreRender);
		}

		/// <summary>
		/// Session values are read once and then cleared. On postback LoadViewState runs after Init
		/// and overrides sort order, page index and page size when ViewState holds them.
		/// </summary>
		protected virtual void Control_Init(object sender, System.EventArgs e)
		{
			// Read the sort order
			
			if (this.InSession(this, "Order_By"))
				this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
			else
				this.CurrentSortOrder = new OrderBy(true, true);

			
			// Defaults are 500 rows per page and the first page.
			this.PageSize = Convert.ToInt32(GetFromSession(this, "Page_Size", "500"));
			this.PageIndex = Convert.ToInt32(GetFromSession(this, "Page_Index", "0"));
			
			
			ClearControlsFromSession();
		}

		protected virtual void Control_Load(object sender, System.EventArgs e)
		{
			// Stores the page path in session under the key read back by the search overload of
			// CreateWhereClause; the key's spelling must match there.
			SaveControlsToSession_Ajax();
		}

		public virtual void LoadData()
		{
			try {
				WhereClause wc = CreateWhereClause();
				// A where clause that says not to run yields no database rows, only any new rows,
				// and skips the count query.
				if (wc != null && ! wc.RunQuery)
				  {
				    // Initialize an empty array of records
				    ArrayList alist = new ArrayList(0);
				    // Type.GetType must resolve the full record type name; a wrong name gives null
				    // and ToArray throws.
				    this.DataSource = (PriorityLevelRecord[])(alist.ToArray(Type.GetType("testing.Business.PriorityLevelRecord")));
						
					// Add any new record to the array.
					this.AddNewRecords();
				    return;
				  }

				OrderBy orderBy = CreateOrderBy();
				
				// Get the pagesize from the querystring if provided.
				GetPageSize();
				// Clamps the page index: no pages or a negative index gives page 0;
				// DisplayLastPage or an index past the end gives the last page. Example: 1200 rows
				// at 500 per page is 3 pages, so index 5 becomes 2.
				this.TotalRecords = PriorityLevelTable.GetRecordCount(wc);
				if (this.TotalPages <= 0 || this.PageIndex < 0) {
				  this.PageIndex = 0;
				} else if (this.DisplayLastPage || this.PageIndex >= this.TotalPages) {
					this.PageIndex = this.TotalPages - 1;
				}
				if (this.TotalRecords <= 0) {
				  // Initialize an empty array of records
				  ArrayList alist = new ArrayList(0);
				  this.DataSource = (PriorityLevelRecord[])(alist.ToArray(Type.GetType("testing.Business.PriorityLevelRecord")));
				} else if (this.AddNewRecord > 0) {
					// Get the records from the posted data
					ArrayList postdata = new ArrayList(0);
					// While rows are being added, the table is rebuilt from the posted rows
					// instead of the database, so unsaved edits to existing rows are kept. New
					// rows are left out here because AddNewRecords puts them back.
					foreach (PriorityLevelTableControlRow recCtl in this.GetRecordControls())
					{
						if (!recCtl.IsNewRecord)
						{
							recCtl.DataSource = recCtl.GetRecord();
							recCtl.GetUIData();
							postdata.Add(recCtl.DataSource);
						}
					}
					this.DataSource = (PriorityLevelRecord[])(postdata.ToArray(Type.GetType("testing.Business.PriorityLevelRecord")));
				} else {
				  // Convert the ArrayList to an array.
				  this.DataSource = PriorityLevelTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
				}
					
				// Add any new record to the array.
				this.AddNewRecords();

			} catch (Exception ex) {
				throw ex;
			}
		}

		public override void DataBind()
		{
			base.DataBind();

			// Make sure that the DataSource is initialized.
			if (this.DataSource == null) {
				return;
			}

			this.BindPaginationControls();

	        // Setup the repeater.
	        Repeater rep = (Repeater)this.FindControl("PriorityLevelTableControlRepeater");
			// Repeater items line up with DataSource by index; each row gets its own record and
			// binds only after the repeater has bound.
			rep.DataSource = this.DataSource;
			rep.DataBind();

			int index = 0;
			foreach (RepeaterItem repItem in rep.Items)
			{
				// Loop through all rows in the table, set its DataSource and call DataBind().
				PriorityLevelTableControlRow recControl = (PriorityLevelTableControlRow)(repItem.FindControl("PriorityLevelTableControlRow"));
				recControl.DataSource = this.DataSource[index];
				recControl.DataBind();
				// Rows marked for deferred deletion stay in the table but are hidden until
				// SaveData deletes them.
				recControl.Visible = !this.InDeletedRecordIds(recControl);
				index++;
			}
		}



		public virtual void SaveData()
		{
			// Marked rows are deleted, hidden unmarked rows are skipped, and every other row saves
			// itself and throws if another user changed its record.
			foreach (PriorityLevelTableControlRow recControl in this.GetRecordControls())
			{
				if (this.InDeletedRecordIds(recControl))
				{
					recControl.Delete();
				}
				else
				{
					if (recControl.Visible)
					{
						recControl.SaveData();
					}
				}
			}

			// Reload the data
			DataChanged = true;
			ResetData = true;
		}
		
		public virtual OrderBy CreateOrderBy()
		{
			return this.CurrentSortOrder;
		}
				
	    public virtual WhereClause CreateWhereClause()
		{
			// Clears any InnerFilter left on the shared table instance so it does not narrow this
			// query.
			PriorityLevelTable.Instance.InnerFilter = null;
	        WhereClause wc = new WhereClause();
			
			return wc;
		}
	
		public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
		{
			PriorityLevelTable.Instance.InnerFilter = null;
	        WhereClause wc = new WhereClause();
			
			string appRelativeVirtualPath = (string)HttpContext.Current.Session["AppRelatvieVirtualPath"];
			
			return wc;
		}
		
		/// <summary>
		/// Builds one display string for resultItem and adds it to resultList. Returns true only
		/// when a new string was added; a string already in the list is not added again.
		/// columnLength is the display width including any "..." markers.
		/// </summary>
		public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList) 
		{
			// Case-insensitive position of the typed text; -1 when it does not occur.
			int matchPosition = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
			string newResult = null;
			bool isMatchWordSeparators = false;
			bool addSuggestions = false;
			
			// check in wordsStartingWithSearchString option if  matchPosition is not 0, then includes the autotypeawordseparators option matching while matchPosition is not 0 
			if(StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && matchPosition != 0) {
				
				// Set the pattern to search word separators + search pattern
				System.Text.RegularExpressions.Regex wordsPattern = new System.Text.RegularExpressions.Regex(AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
					
				// check search pattern match with wordseparators + search text
				if(wordsPattern.IsMatch(resultItem)) {
					// In words-starting mode a match away from position 0 counts only when it
					// follows one of the word separators.
					matchPosition = wordsPattern.Match(resultItem).Index;
					isMatchWordSeparators = true;
				}
				
				// check the AutoTypeAheadWordSeparators values and assign the substring to newResult variable if the matchPostion sub character is not space
				if(matchPosition >= 0 && !resultItem[(matchPosition)].ToString().Equals(" ")) {
						
					// set the pattern to search any characters (not space before search pattern
					System.Text.RegularExpressions.Regex notSpaceWordsPattern = new System.Text.RegularExpressions.Regex("\\S*" + AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
					
					// check search pattern match with word separator + search text
					if(notSpaceWordsPattern.IsMatch(resultItem)) {
						matchPosition = notSpaceWordsPattern.Match(resultItem).Index;
						isMatchWordSeparators = true;
					}
				}
			}
			
			// A suggestion is built only for a match at the start, after a separator, or in
			// anywhere mode. The window is chosen by the display option, then cut at the first
			// line break after the match and after the last line break before it, keeping any
			// "..." markers, so the suggestion is a single line.
			if(matchPosition == 0 || isMatchWordSeparators || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring")) {
						
				// Initiate pattern to match characters
				System.Text.RegularExpressions.Regex anyWordsPattern;
					
				// Initiate pattern to match spaces
				System.Text.RegularExpressions.Regex spacePattern;
					
				// Length of the "..." marker
				const int autoTypeAheadSeparatorsLength = 3;
				
				// Check if the AutoTypeAheadDisplayFoundText option matches with "atBeginningOfMatchedString"
				if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring")) {
					
					// Set the pattern for AutoTypeAheadDisplayFoundText = "atBeginningOfMatchedString"
					anyWordsPattern = new System.Text.RegularExpressions.Regex("\\S*" + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
						
					// Check search pattern match with the search text including characters (not space) in the beginning
					if(StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && anyWordsPattern.IsMatch(resultItem)) {	
						matchPosition = anyWordsPattern.Match(resultItem).Index;
						isMatchWordSeparators = true;
					}
					
					// Check compare the length of result item is lesser than maximum lenth 
					if(resultItem.Length - matchPosition <= columnLength) {
						// A tail that fits in columnLength is shown whole, behind "..." when the
						// match is not at the start. Example with width 20 and a 30-character
						// item: a match at 0 gives the first 17 characters plus "..."; a later
						// match gives "..." plus 14 characters plus "...", 20 in all.
						if(matchPosition == 0) {
							newResult = resultItem;
						} else {
							newResult = "..." + resultItem.Substring(matchPosition, resultItem.Length - matchPosition);
						}
					} else if (matchPosition == 0) { // Check if the matchPosition matches with string starting position
						newResult = resultItem.Substring(matchPosition, columnLength - 3) +  "...";
					} else { // return the result with complete length
						newResult = "..." + resultItem.Substring(matchPosition, columnLength - (3 * 2)) + "...";
					}
				} else if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring")) { // Check if the AutoTypeAheadDisplayFoundText option matches with "inMiddleofMatchedString"
					// Save the half length of the maximum column width in halfAutoTypeAheadWithSize
					int halfAutoTypeAheadWithSize = columnLength / 2;
						
					// Condition execute to process result if  the result item lenth is smaller than or equal to actual column width
					if(resultItem.Length <= columnLength) { // Check result item length is smaller than or equal to the maximum length
					// Middle mode: a result that fits is shown whole; otherwise the window is
					// placed around the match using half the column width, 10 for a width of 20.
					newResult = resultItem;
					} else if(matchPosition + prefixText.Length == columnLength) { // Check the totat match position is matching with the column width 
						newResult = resultItem.Substring(0, columnLength) + "...";
					} else if(resultItem.Length - matchPosition < (columnLength - halfAutoTypeAheadWithSize)) { // CHeck if the result item is shorter than half of maximum alloweed length																	
						newResult = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
					} else if(matchPosition <= halfAutoTypeAheadWithSize) { // Check the total match postion is matching with half of the max length
						newResult = resultItem.Substring(0, columnLength) + "...";
					} else { // Process to get whole string and start to substring with last
						newResult = "..." + resultItem.Substring(matchPosition - halfAutoTypeAheadWithSize, columnLength) + "...";
					}																			
				} else if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring")) { // Check if the AutoTypeAheadDisplayFoundText option matches with "atEndOfString"
						
					// Set the pattern to match character space with the string
					spacePattern = new System.Text.RegularExpressions.Regex("\\s", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
						
					// Check the pattern matches with "Space" in the search result
					if(spacePattern.IsMatch(resultItem,matchPosition + 1)) { 
						// Initiate the search result match position with whole space finding match index if the pattern matches
						matchPosition = spacePattern.Match(resultItem,matchPosition + 1).Index;
					} else {
						// Set the match postion with result length 
						matchPosition = resultItem.Length;
					}
						
					// Check the actual match position exceeds the search string length
					if(matchPosition > resultItem.Length) { // Validate the match position
						// Reassign the actual match position with string length
						matchPosition = resultItem.Length;
					}
						
					// Check the result match position is lesser than the maximum allowed length
					if(matchPosition <= columnLength) {
						// End mode: matchPosition now marks the end of the matched word (the next
						// whitespace, or the string end), and the window ends there.
						if(matchPosition == resultItem.Length) {
							newResult = resultItem.Substring(0, matchPosition);
						} else {	
							newResult = resultItem.Substring(0, matchPosition) + "...";
						}
					} else if(matchPosition == resultItem.Length) { // Check if the result matches precisely with the string length
						// A window ending at the string end keeps the last columnLength - 3
						// characters behind one "...".
						newResult = "..." + resultItem.Substring(matchPosition - (columnLength - autoTypeAheadSeparatorsLength), (columnLength - autoTypeAheadSeparatorsLength));
					} else { // Execute the the condition to return the result 
						// With a marker length of 3 this keeps columnLength - 6 characters between
						// two "..." markers; for a width of 20 that is 14.
						newResult = "..." + resultItem.Substring(matchPosition - (columnLength - ((3 * autoTypeAheadSeparatorsLength) - autoTypeAheadSeparatorsLength)), columnLength - ((3 * autoTypeAheadSeparatorsLength) - autoTypeAheadSeparatorsLength)) + "...";	
					}
				}
					
				// Initiate the index postion to -1
				int lineFindPosition = -1;
					
				// Get the position of search text in the newResult variable
				int lineMatchPostion =	newResult.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
				if(lineMatchPostion < 0) lineMatchPostion = 0;
						
				// Set the pattern to search "[\r\n|\n]"
				System.Text.RegularExpressions.Regex noLinesPattern = new System.Text.RegularExpressions.Regex("(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
					
				// Check the pattern is match or not in sustring value
				if(noLinesPattern.IsMatch(newResult, lineMatchPostion)) {
					// Get the position where the matches end						
					lineFindPosition = noLinesPattern.Match(newResult, lineMatchPostion).Index;
				}
					
				// Check the actual match index exceeds the search string length
				if( lineFindPosition > -1) {
					// Process to trim the string if the result is "..." else check the "..." occurence and append in the result ennding trimed string result
					if(newResult.EndsWith("...")) {
									
						// Trim the result with end of search pattern if the result has "..." occurence
						newResult = newResult.Substring(0, lineFindPosition) + "...";
					} else {
						// Trim the result with end of search string if the condition fail
						newResult = newResult.Substring(0, lineFindPosition);
					}
				}
						
				// Set the pattern in regular expression to match noline "[\r\n|\n]" after substring pattern
				System.Text.RegularExpressions.Regex noLinesAfterMatchPositionPattern = new System.Text.RegularExpressions.Regex("(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.RightToLeft);
					
				// Assign the index position to -1
				int lineFindPositionAfterMatchPostion = -1;
					
				// Check the pattern match value in newResult string
				if(noLinesAfterMatchPositionPattern.IsMatch(newResult, lineMatchPostion)) {
					// Assign match index position postion 
					lineFindPositionAfterMatchPostion = noLinesAfterMatchPositionPattern.Match(newResult, lineMatchPostion).Index;
				}
						
				// Check the actual match index exceeds the search string length
				if( lineFindPositionAfterMatchPostion > -1) {
					// Process to trim the string if the result is "..." else, check the ending string to whether has "..." occurence and append in the result ennding trimed string result
					if(newResult.StartsWith("...")) {
						// Trim the result with exact match postion if the result has "..." occurence
						newResult = "..." + newResult.Substring(lineFindPositionAfterMatchPostion + noLinesAfterMatchPositionPattern.Match(newResult, lineMatchPostion).Length);
					} else {
						// Trim the result with exact match postion if the condition fail
						newResult = newResult.Substring(lineFindPositionAfterMatchPostion + noLinesAfterMatchPositionPattern.Match(newResult, lineMatchPostion).Length);
					}
				}
						
				// Condition executes to add result in result list if the match position is not -1 
				if(newResult != null && (!resultList.Contains(newResult))) { 
					// Add match result in result list
					resultList.Add(newResult);
					addSuggestions = true;
				}
			}
			return addSuggestions;
		}
	
		protected virtual void GetPageSize()
		{
		}

    	/// <summary>
    	/// Unless ResetData is set, unsaved rows still visible from the last render are rebuilt
    	/// from their displayed PriorityLevel text and kept. AddNewRecord blank records then go in
    	/// front, and the counter returns to 0 so they are added once. Example: two kept rows and
    	/// AddNewRecord 1 give blank, kept, kept, then the loaded records.
    	/// </summary>
    	protected virtual void AddNewRecords()
		{
			ArrayList newRecordList = new ArrayList();	
			
			// Loop though all the record controls and if the record control
			// does not have a unique id, create a record for it. 
			if (!this.ResetData)
			{
				// Add any new record to the DataSource.
	            Repeater rep = (Repeater)this.FindControl("PriorityLevelTableControlRepeater");
				foreach (RepeaterItem repItem in rep.Items)
				{
					PriorityLevelTableControlRow recControl = (PriorityLevelTableControlRow)(repItem.FindControl("PriorityLevelTableControlRow"));
					if (recControl.Visible && recControl.IsNewRecord)
					{
						PriorityLevelRecord rec = new PriorityLevelRecord();
						{
							if (recControl.PriorityLevel.Text != "") {
								((PriorityLevelRecord)rec).Parse(recControl.PriorityLevel.Text, PriorityLevelTable.PriorityLevel);
							}
						}
						newRecordList.Add(rec);
					}
				}
			}

			// Add any new record to the DataSource.
	        for (int i = 1; i <= this.AddNewRecord; i++)
			{
				newRecordList.Insert(0, new PriorityLevelRecord());
			}
			this.AddNewRecord = 0;
				
			// Finally , add any new records to the DataSource.
			if (newRecordList.Count > 0)
			{
				// DataSource must already be set; LoadData sets it before every call.
				ArrayList finalList = new ArrayList(this.DataSource);
		        finalList.InsertRange(0, newRecordList);

		        this.DataSource = (PriorityLevelRecord[])(finalList.ToArray(Type.GetType("testing.Business.PriorityLevelRecord")));
			}
		}

		// The user can delete multiple records if all those records
		// are visisble. Thus, deleted records are kept track separately
		// so that deferred deletion can properly process those records.
		public void AddToDeletedRecordIds(PriorityLevelTableControlRow rec)
		{
			// A new row has no key; the caller only hides it.
			if (rec.IsNewRecord)
			{
				return;
			}
			
			if (this.DeletedRecordIds != null && this.DeletedRecordIds.Length > 0)
			{
			    this.DeletedRecordIds += ",";
			}

			// Brackets keep lookups whole-key, so key 1 is not found inside [11]. Adding the same
			// row twice only repeats its entry.
			this.DeletedRecordIds += "[" + rec.RecordUniqueId + "]";
		}

		private bool InDeletedRecordIds(PriorityLevelTableControlRow rec)
		{
			if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0)
			{
				return false;
			}
			
			return (this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
		}

		private void Control_PreRender(object sender, System.EventArgs e)
		{ 
			try { 
				DbUtils.StartTransaction();

				// Same reload rule as the rows: skipped on a page error, run on refresh or after a
				// change, inside a transaction that is always ended; errors become a script alert.
				if(!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
				{
					this.LoadData();
					this.DataBind();
				}
		        
			} catch (Exception ex) {
				MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			} finally {
				DbUtils.EndTransaction();
			}
		}
	#endregion
	#region "Helper Functions"

		/// <summary>
		/// Stored for the next Init, which reads these values and then clears them.
		/// </summary>
		protected override void SaveControlsToSession()
		{
			base.SaveControlsToSession();

			// Save table control properties to the session.
			if (this.CurrentSortOrder != null)
				this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
			this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
			this.SaveToSession(this, "Page_Size", this.PageSize.ToString());

			this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
		}
		
		protected void SaveControlsToSession_Ajax()
		{
			HttpContext.Current.Session["AppRelatvieVirtualPath"] = this.Page.AppRelativeVirtualPath;
			
		}

		protected override void ClearControlsFromSession()
		{
			base.ClearControlsFromSession();

			// Clear table properties from the session.
			this.RemoveFromSession(this, "Order_By");
			this.RemoveFromSession(this, "Page_Index");
			this.RemoveFromSession(this, "Page_Size");
			this.RemoveFromSession(this, "DeletedRecordIds");
		}

		protected override void LoadViewState(object savedState)
		{
			base.LoadViewState(savedState);

			// A missing or empty stored order falls back to OrderBy(true, true), the same default
			// as Init.
			string orderByStr = (string)ViewState["PriorityLevelTableControl_OrderBy"];
			if (orderByStr != null && orderByStr.Length > 0)
			{
				this.CurrentSortOrder = OrderBy.FromXmlString(orderByStr);
			}
			else
			{
				this.CurrentSortOrder = new OrderBy(true, true);
			}

			// Page index and size are stored here as ints, unlike the session copies, which are
			// strings.
			if (ViewState["Page_Index"] != null)
				this.PageIndex = (int)ViewState["Page_Index"];
			if (ViewState["Page_Size"] != null)
				this.PageSize = (int)ViewState["Page_Size"];

			this.DeletedRecordIds = (string)ViewState["DeletedRecordIds"];
		}

		protected override object SaveViewState()
		{
			if (this.CurrentSortOrder != null)
				ViewState["PriorityLevelTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
				
			ViewState["Page_Index"] = this.PageIndex;
			ViewState["Page_Size"] = this.PageSize;
			ViewState["DeletedRecordIds"] = this.DeletedRecordIds;

			return (base.SaveViewState());
		}

		
		public PriorityLevelTableControlRow GetSelectedRecordControl()
		{
		
			return null;
		}

		/// <summary>
		/// Always an empty array in this class.
		/// </summary>
		public PriorityLevelTableControlRow[] GetSelectedRecordControls()
		{
			
			ArrayList selectedList = new ArrayList(0);
			return (PriorityLevelTableControlRow[])(selectedList.ToArray(Type.GetType("testing.UI.Controls.PriorityLevelWebReport.PriorityLevelTableControlRow")));
		}

		public virtual void DeleteSelectedRecords(bool deferDeletion)
		{
			PriorityLevelTableControlRow[] recList = this.GetSelectedRecordControls();
			// Because GetSelectedRecordControls returns an empty array in this class, this always
			// throws Err:NoRecSelected.
			if (recList.Length == 0)
			{
				// Localization.
				throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "testing"));
			}

			foreach (PriorityLevelTableControlRow recCtl in recList)
			{
				// Deferred: the row is hidden and its key recorded, and SaveData deletes it later.
				// Otherwise it is deleted now and the table is flagged to reload.
				if (deferDeletion)
				{
					if (!recCtl.IsNewRecord)
					{
						this.AddToDeletedRecordIds(recCtl);
					}
					
					recCtl.Visible = false;
					
				}
				else
				{
					recCtl.Delete();
				
					// Reload the data
					DataChanged = true;
					ResetData = true;
				}
			}
		}

		/// <summary>
		/// Rows come back in repeater order, which matches DataSource order after DataBind.
		/// </summary>
		public PriorityLevelTableControlRow[] GetRecordControls()
		{
			ArrayList recList = new ArrayList();
	        Repeater rep = (Repeater)this.FindControl("PriorityLevelTableControlRepeater");

			foreach (RepeaterItem repItem in rep.Items)
			{
				PriorityLevelTableControlRow recControl = (PriorityLevelTableControlRow)(repItem.FindControl("PriorityLevelTableControlRow")); 
				recList.Add(recControl);
			}

			return (PriorityLevelTableControlRow[])recList.ToArray(Type.GetType("testing.UI.Controls.PriorityLevelWebReport.PriorityLevelTableControlRow"));
		}

		

	#endregion

	#endregion

}

#endregion

}
