/*
 * Drives a repeater-based table of Roles records. It restores sort and paging state from session
 * or view state, queries RolesTable for one page, binds each RolesRecord to a RolesTableControlRow
 * by position, and saves or deletes rows on request. PreRender is the hub: when the page is
 * refreshed, or a save or delete has set DataChanged or ResetData, it calls LoadData and then
 * DataBind inside a database transaction. LoadData puts blank or still-unsaved new records at the
 * front of DataSource, so they fill the first rows. Deferred deletions are kept as a bracketed id
 * string in view state and applied by SaveData.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Web.UI.WebControls;
using BaseClasses.Utils;
using BaseClasses.Web.UI;
using System.Collections.Generic;
using testing.Business;

namespace testing.UI.Controls.RolesWebReport
{
#pragma warning disable 1591

	public class BaseRolesTableControl : BaseApplicationTableControl
	{
		public BaseRolesTableControl()
		{
			// Control_Init and Control_Load are virtual, so overrides run through these same
			// subscriptions; Control_PreRender is private and cannot be overridden.
			this.Init += new EventHandler(Control_Init);
			this.Load += new EventHandler(Control_Load);
			this.PreRender += new EventHandler(Control_PreRender);
		}

		protected virtual void Control_Init(object sender, System.EventArgs e)
		{
			// The session values for sort and paging are read once and then removed by
			// ClearControlsFromSession below. They therefore carry state only into the first Init
			// after they were saved. With no stored sort, OrderBy(true, true) is used.
			if (InSession(this, "Order_By"))
				this.CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
			else
				this.CurrentSortOrder =  new OrderBy(true, true);

			
			// When the keys are absent the defaults are 500 rows per page and the first page
			// (index 0). Convert.ToInt32 throws if a stored string is not numeric.
			this.PageSize = System.Convert.ToInt32(GetFromSession(this, "Page_Size", "500"));
			this.PageIndex = System.Convert.ToInt32(GetFromSession(this, "Page_Index", "0"));
			

			ClearControlsFromSession();
		}

		protected virtual void Control_Load(object sender, System.EventArgs e)
		{
			// Runs on every load, asynchronous postbacks included, so the session always holds the
			// page's app-relative path, which the search overload of CreateWhereClause reads back.
			SaveControlsToSession_Ajax();
		}

		public virtual void LoadData()
		{
			try {
			        // A where clause with RunQuery false gives an empty page without querying the
			        // database; a null clause falls through to the query branch.
			        WhereClause wc = this.CreateWhereClause();
			        if (wc != null && !wc.RunQuery) {
					// Initialize an empty array of records
					ArrayList alist = new ArrayList(0);
					this.DataSource = (RolesRecord[]) alist.ToArray(Type.GetType("testing.Business.RolesRecord"));

			        } else {
					OrderBy orderBy = this.CreateOrderBy();

					// Called before TotalRecords is set, so an override can change PageSize first;
					// the TotalRecords setter divides by PageSize to get TotalPages.
					this.GetPageSize();

					// With TotalPages 3, a stored PageIndex of 5 is clamped to 2 and a negative
					// one to 0; DisplayLastPage also forces index 2.
					this.TotalRecords = RolesTable.GetRecordCount(wc);
						// Go to the last page
					if (this.TotalPages <= 0 || this.PageIndex < 0)
					    this.PageIndex = 0;
					else if (this.DisplayLastPage || this.PageIndex >= this.TotalPages)
					    this.PageIndex = this.TotalPages - 1;
			
					// There are three outcomes. Nothing matched; rows are being added, and the
					// current page is rebuilt from the posted row controls so that unsaved edits
					// survive; or a normal fetch of one sorted page.
					if (this.TotalRecords <= 0) {
					    // No records matched the query. Return an empty array.
					    ArrayList alist = new ArrayList(0);
					    this.DataSource = (RolesRecord[]) alist.ToArray(Type.GetType("testing.Business.RolesRecord"));
					} else if (this.AddNewRecord > 0) {
					    // Some records were added via the "Add New Record" button on the control.  
					    // We need the get a record from the database which matches the current record control,
					    // and update it with the changes in the record control.

					    ArrayList alist = new ArrayList(0);

					    // New rows are skipped here because AddNewRecords below recreates them
					    // from their posted text. Persisted rows take their record from GetRecord
					    // and then overlay it with GetUIData.
					    foreach (RolesTableControlRow recCtl in this.GetRecordControls())
					    {
						if (recCtl.IsNewRecord)
						    continue;
						recCtl.DataSource = recCtl.GetRecord();
						recCtl.GetUIData();
						alist.Add(recCtl.DataSource);
					    }
					    this.DataSource = (RolesRecord[]) alist.ToArray(Type.GetType("testing.Business.RolesRecord"));
					} else {
					    		this.DataSource = RolesTable.GetRecords(wc, orderBy, this.PageIndex,
					    			this.PageSize);
					}
				}

								// Runs on every path, empty results included, so pending blank
								// rows are still prepended to DataSource.
								this.AddNewRecords();
			} 
			catch(Exception ex) 
			{
				
				throw ex;
			}
		}

		public override void DataBind()
		{
			base.DataBind();

			if (this.DataSource == null)
				return;

			this.PreFetchForeignKeyValues();

			this.BindPaginationControls();

			
									// Repeater items and DataSource entries are paired by index,
									// so item i shows DataSource[i]. The repeater is bound to the
									// same array so the counts match.
									Repeater rep = ((Repeater)(this.FindControl("RolesTableControlRepeater")));
									rep.DataSource = this.DataSource;
									rep.DataBind();
			int i = 0;
			foreach(RepeaterItem cItem in rep.Items) {
			    RolesTableControlRow recControl = ((RolesTableControlRow)(cItem.FindControl("RolesTableControlRow")));
			    recControl.DataSource = this.DataSource[i];
			    recControl.DataBind();
			    // Rows whose ids were queued by a deferred delete stay hidden until SaveData
			    // deletes them.
			    recControl.Visible = !this.InDeletedRecordIds(recControl);
			    i++;
			}
									
		}

		public void PreFetchForeignKeyValues() {
			if (this.DataSource == null) { return; }
			this.Page.PregetDfkaRecords(RolesTable.UserId0,
				    this.DataSource);
		}
				/// <summary>
				/// Empty hook; this table binds no pager controls.
				/// </summary>
				protected virtual void BindPaginationControls()
		{
		}


		public virtual void SaveData()
		{
			// Queued deletions are handled first. Among the remaining rows, hidden ones are
			// skipped; this covers new rows hidden by a deferred delete, since they never get an
			// id.
			foreach (RolesTableControlRow recCtl in this.GetRecordControls())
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

			// Both flags make Control_PreRender reload and rebind the page. ResetData also stops
			// AddNewRecords from recreating the posted new rows.
			this.DataChanged = true;
			this.ResetData = true;
		}

		public virtual OrderBy CreateOrderBy()
		{
			// Nothing here changes the sort; it returns whatever was restored in Init or
			// LoadViewState.
			return this.CurrentSortOrder;
		}

		public virtual WhereClause CreateWhereClause()
		{
				// Clears any inner filter on RolesTable.Instance, then returns a WhereClause with
				// no conditions added.
				testing.Business.RolesTable.Instance.InnerFilter = null;
				WhereClause wc = new WhereClause();

			return wc;
		}

		public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
		{
				testing.Business.RolesTable.Instance.InnerFilter = null;
				WhereClause wc = new WhereClause();

				string appRelatvieVirtualPath = (string) HttpContext.Current.Session["AppRelatvieVirtualPath"];

			return wc;
		}

		/// <summary>
		/// Formats one type-ahead suggestion. It finds prefixText in resultItem, cuts a window of
		/// about columnLength characters according to the AutoTypeAheadDisplayFoundText mode, and
		/// trims at line breaks around the match. The result is added to resultList unless it is
		/// already there. Mode names are compared in invariant lower case. Returns true only when a
		/// new string was added; items not matched at the start, at a word start or under
		/// anywhereinstring are ignored.
		/// </summary>
		public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, 
				string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators,
				ArrayList resultList)
		{
			// Case-insensitive first position of the prefix, or -1 if it is absent.
			int i = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
			string displayString = null;
			bool bSkipFirst = false;
			bool bFormatted = false;

			// let going into loop for special iteration lookup in case AutoTypeAheadSearch = WordsStartingWithSearchString 
			// in case of default lookup from db after find the result itmes (which mostly start wiith the prefixtext but not always due to lookup)
			// it WILL skip the the FIRST loop if i== 0: this is globally changed now, -> 0 was a valid hit, does not make sense to skiphere
			if ( ( StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") ) 
					&& (i != 0) )
			{
				// Separators and the literal prefix are joined as regex text, so AutoTypeAheadWordSeparators
				// is treated as a pattern fragment.
				System.Text.RegularExpressions.Regex r = 
						new System.Text.RegularExpressions.Regex(AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
				if ( r.IsMatch(resultItem) )
				{
					// i moves to the start of the separator-plus-prefix match, so it points at the
					// separator, not the prefix.
					i = r.Match(resultItem).Index;
					bSkipFirst = true;
				}
				// \S* extends the match leftwards over adjacent non-space characters, so i lands
				// at the start of the whole token.
				if (i >= 0 && !(resultItem[i].ToString()).Equals(" "))
				{
					//handle case where first word begins with bad char. for example *sql
					System.Text.RegularExpressions.Regex p
							= new System.Text.RegularExpressions.Regex(@"\S*"+AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
					if(p.IsMatch(resultItem)){
						i = p.Match(resultItem).Index;
						bSkipFirst = true;
					}
				}
			}	

			// A suggestion is produced only for a hit at position 0, a word-start hit found above,
			// or anywhereinstring mode.
			if ( (i == 0 ) || bSkipFirst || (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring" )) )
			{
				if ( (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring")) )
				{
					System.Text.RegularExpressions.Regex r
							= new System.Text.RegularExpressions.Regex(@"\S*" + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
					if ( (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring" )) && (r.IsMatch(resultItem)) )
					{
						i = r.Match(resultItem).Index;
						bSkipFirst = true;
					}
					// Example with columnLength 20 and a 50-character item: i = 0 gives the first
					// 17 characters plus "..."; i = 10 gives "..." + 14 characters + "...", both
					// 20 long. When 20 or fewer characters remain from i, they are shown whole
					// after "...".
					if ((resultItem.Length - i) <= columnLength)
					{
						if (i == 0)
							displayString = resultItem;
						else
							displayString = "..." 
								+ resultItem.Substring(i, resultItem.Length - i);
					}
					else if (i == 0)
						displayString = resultItem.Substring(i, columnLength - 3) + "...";
					else
						displayString = "..." + resultItem.Substring(i, columnLength - 6) + "...";
				}
				else if ( (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring")) )
				{
					// Example: columnLength 20 gives half = 10. For a 50-character item with i =
					// 30, the tail of 20 is not under 10 and i exceeds half, so characters 20 to
					// 39 are shown wrapped in "...".
					int half = columnLength / 2;
					if (resultItem.Length <= columnLength)
						displayString = resultItem;
					else if ((i + prefixText.Length) == columnLength)
						displayString = resultItem.Substring(0, columnLength) + "...";
					else if ((resultItem.Length - i) < (columnLength - half))
						displayString = "..." + resultItem.Substring(resultItem.Length - 
								columnLength, columnLength);
					else if (i <= half)
						displayString = resultItem.Substring(0, columnLength) + "...";
					else
						displayString = "..." + resultItem.Substring(i - half, columnLength) + "...";
				}
				else if ( (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring")) )
				{
					System.Text.RegularExpressions.Regex r
							= new System.Text.RegularExpressions.Regex(@"\s", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
					// i moves to the first whitespace after the match start, or to the end, so the
					// text ends at the end of the matched word. A short result is shown from its
					// start; a long one keeps the last columnLength-3 or columnLength-6 characters
					// before i.
					if (r.IsMatch(resultItem, i + 1))
					{
						i = r.Match(resultItem, i + 1).Index;
					}
					else
						i = resultItem.Length;
					if (i > resultItem.Length)
						i = resultItem.Length;
					if (i <= columnLength)
					{
						if (i == resultItem.Length)
							displayString = resultItem.Substring(0, i);
						else
							displayString = resultItem.Substring(0, i) + "...";
					}
					else if (i == resultItem.Length)
						displayString = "..." + resultItem.Substring(i - (columnLength - 3), columnLength - 3);
					else
						displayString = "..." + resultItem.Substring(i - (columnLength - 6), columnLength - 6) + "...";
				}

				// j anchors the line-break trimming at the prefix inside the display string,
				// falling back to 0 when the prefix was cut off.
				int j = displayString.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
				if (j < 0) j = 0;

				// find out the first occurance of a linebreak of any kind to break off at that point.
				System.Text.RegularExpressions.Regex rx1 = new System.Text.RegularExpressions.Regex("(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
				int nLoc1 = -1;
				// A trailing "..." is kept across the cut.
				if (rx1.IsMatch(displayString, j))
					nLoc1 = rx1.Match(displayString, j ).Index;
				if (nLoc1 > -1)
				{
					if (displayString.EndsWith("..."))
						displayString = displayString.Substring(0, nLoc1) + "...";
					else
						displayString = displayString.Substring(0, nLoc1);
				}

				System.Text.RegularExpressions.Regex rx2 = new System.Text.RegularExpressions.Regex("(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase |
					System.Text.RegularExpressions.RegexOptions.RightToLeft);
				int nLoc2 = -1;
				// RightToLeft from j finds the nearest line break before the prefix. Text up to
				// and including that break is dropped, and a leading "..." is restored.
				if (rx2.IsMatch(displayString, j))
					nLoc2 = rx2.Match(displayString, j).Index;
				if (nLoc2 > -1)
				{
					if (displayString.StartsWith("..."))
						displayString = "..." + displayString.Substring(nLoc2 + rx2.Match(displayString, j).Length);
					else
						displayString = displayString.Substring(nLoc2 + rx2.Match(displayString, j).Length);
				}

				// A duplicate is not added, and the method then returns false.
				if ((displayString != null) && !resultList.Contains(displayString))
				{
					resultList.Add(displayString);
					bFormatted = true;
				}
			}
			return bFormatted;
		}

		protected virtual void GetPageSize()
		{
				// This functionality can be implemented by overridding either the GetPageSize()
				// method or the Control_PreRender() methods.  If page size was made visible then
				// it would be easiest to do it in the Control_PreRender() event so that it can
				// be changed by the user and the control will be refreshed with the correct
				// page size.
			}

		/// <summary>
		/// Builds the rows to prepend. Unless ResetData is set, each visible new row is turned back
		/// into a RolesRecord by parsing its displayed Role and UserId1 text. AddNewRecord blank
		/// records then go in front. Example: two unsaved new rows and AddNewRecord = 1 put one
		/// blank record, then the two rebuilt ones, ahead of the fetched page.
		/// </summary>
		protected virtual void AddNewRecords()
		{

			ArrayList newRecordList = new ArrayList();
		
			// Loop though all the record control and find all the records that need to be added
			if (!this.ResetData)
			{
				Repeater rep = ((Repeater)(this.FindControl("RolesTableControlRepeater")));
				foreach(RepeaterItem cItem in rep.Items) {
				    RolesTableControlRow recCtl = ((RolesTableControlRow)(cItem.FindControl("RolesTableControlRow")));
					if (!recCtl.Visible || !recCtl.IsNewRecord)
						continue;
			
					RolesRecord rec = new RolesRecord();
					if (recCtl.Role.Text != "")
	                   	rec.Parse(recCtl.Role.Text, RolesTable.Role);
					if (recCtl.UserId1.Text != "")
	                   	rec.Parse(recCtl.UserId1.Text, RolesTable.UserId0);
					newRecordList.Add(rec);
				}
			}  // if

			// Add any new record to the list
			for(int i = 1; i <= this.AddNewRecord; i++)
			{
				newRecordList.Insert(0, new RolesRecord());
			}
			// Reset so the blank rows are added only once; on later postbacks they come back as
			// posted new rows.
			this.AddNewRecord = 0;

			// Finally , add any new records to the DataSource
			if (newRecordList.Count > 0)
			{
				ArrayList finalList = new ArrayList(this.DataSource);
				finalList.InsertRange(0, newRecordList);
				
				this.DataSource = (RolesRecord[]) finalList.ToArray(Type.GetType("testing.Business.RolesRecord"));
			}
		}

		/// <summary>
		/// Only persisted rows are queued, since new ones have no id to delete. Ids are bracketed
		/// and comma-joined, e.g. "[a],[b]", so InDeletedRecordIds can test membership by searching
		/// for "[id]" without one id matching inside another.
		/// </summary>
		public void AddToDeletedRecordIds(RolesTableControlRow rec)
		{
			if (rec.IsNewRecord)
				return;

			if (this.DeletedRecordIds != null && this.DeletedRecordIds.Length > 0) 
				this.DeletedRecordIds += ",";

			this.DeletedRecordIds += "[" + rec.RecordUniqueId + "]";
		}
		
		private bool InDeletedRecordIds(RolesTableControlRow rec)
		{
			if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0)
				return false;
				
			return (this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
		}

		public string DeletedRecordIds {
			get { return this._DeletedRecordIds; }
			set { this._DeletedRecordIds = value; }
		}

		private void Control_PreRender(object sender, System.EventArgs e)
		{
			try
			{
				// The transaction is opened before the ErrorOnPage check, and the finally block
				// ends it even on that early return.
				DbUtils.StartTransaction();

			if (Page.ErrorOnPage)
				return;

			// Reloads only when the page was refreshed or a save or delete set DataChanged or
			// ResetData; otherwise this handler neither reloads nor rebinds.
			if (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)
			{
					LoadData();
					DataBind();
			}

			}
			catch (Exception ex)
			{
				// Any load or bind error is shown as a script alert instead of propagating.
				BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
			finally
			{
				DbUtils.EndTransaction();
			}
		}

		/// <summary>
		/// Writes under the same keys Control_Init reads; the sort is stored as XML text and only
		/// when it is set.
		/// </summary>
		protected override void SaveControlsToSession()
		{
			base.SaveControlsToSession();

			// Save sorting controls to session.
			if (this.CurrentSortOrder != null)
				this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
			
			// Save pagination controls to session.
			this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
			this.SaveToSession(this, "Page_Size", this.PageSize.ToString());
			

			this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
		}

		// save Control to session always even in Ajax
		protected void SaveControlsToSession_Ajax() 
		{
			// this is is needed for auto-complete control
			HttpContext.Current.Session["AppRelatvieVirtualPath"] = Page.AppRelativeVirtualPath;

		}

		/// <summary>
		/// Removes the same four keys that SaveControlsToSession writes.
		/// </summary>
		protected override void ClearControlsFromSession()
		{
			base.ClearControlsFromSession();

			// Clear sorting controls from session.
			RemoveFromSession(this, "Order_By");
			
			// Clear pagination controls from session.
			RemoveFromSession(this, "Page_Index");
			RemoveFromSession(this, "Page_Size");
			

			RemoveFromSession(this, "DeletedRecordIds");
		}

		/// <summary>
		/// On postbacks, view state supplies paging and sort. A missing sort string falls back to
		/// OrderBy(true, true); absent page values leave PageIndex and PageSize unchanged.
		/// </summary>
		protected override void LoadViewState(object savedState)
		{
			base.LoadViewState(savedState);

				string orderByStr = (string)ViewState["RolesTableControl_OrderBy"];
				if (orderByStr != null && orderByStr.Length > 0)
					this.CurrentSortOrder = OrderBy.FromXmlString(orderByStr);
				else
					this.CurrentSortOrder = new OrderBy(true, true);
					
				if (ViewState["Page_Index"] != null)
					this.PageIndex = ((int)(ViewState["Page_Index"]));

				if (ViewState["Page_Size"] != null)
					this.PageSize = ((int)(ViewState["Page_Size"]));
				

			this.DeletedRecordIds = (string)ViewState["DeletedRecordIds"];
		}

		/// <summary>
		/// PageIndex and PageSize are stored as boxed ints, which matches the (int) casts in
		/// LoadViewState.
		/// </summary>
		protected override object SaveViewState()
		{
				if (this.CurrentSortOrder != null)
					ViewState["RolesTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();

					ViewState["Page_Index"] = this.PageIndex;
					ViewState["Page_Size"] = this.PageSize;
				

			ViewState["DeletedRecordIds"] = this.DeletedRecordIds;
			return (base.SaveViewState());
		}

		public int PageSize {
			get { return this._PageSize; }
			set { this._PageSize = value; }
		}

		public int PageIndex {
			get { return this._PageIndex; }
			set { this._PageIndex = value; }
		}

		/// <summary>
		/// Example: 1,001 records with PageSize 500 gives ceil(2.002) = 3 pages. With PageSize 0 or
		/// less, TotalPages keeps its previous value.
		/// </summary>
		public int TotalRecords 
		{
			get { return this._TotalRecords; }
			set 
			{ 
				if (this.PageSize > 0)
					this.TotalPages = System.Convert.ToInt32(Math.Ceiling(System.Convert.ToDouble(value) / 
							System.Convert.ToDouble(this.PageSize)));
				this._TotalRecords = value; 
			}
		}

		public int TotalPages
		{
			get { return this._TotalPages; }
			set { this._TotalPages = value; }
		}

		public bool DisplayLastPage
		{
			get { return this._DisplayLastPage; }
			set { this._DisplayLastPage = value; }
		}

		public bool DataChanged {
			get { return this._DataChanged; }
			set { this._DataChanged = value; }
		}

		public bool ResetData {
			get { return this._ResetData; }
			set { this._ResetData = value; }
		}

		public int AddNewRecord
		{
			get { return this._AddNewRecord; }
			set { this._AddNewRecord = value; }
		}

		public OrderBy CurrentSortOrder {
			get { return this._CurrentSortOrder; }
			set { this._CurrentSortOrder = value; }
		}

		public RolesRecord[] DataSource {
			get { return this._DataSource; }
			set { this._DataSource = value; }
		}

		private string _DeletedRecordIds = null;
		private int _PageSize;
		private int _PageIndex;
		private int _TotalRecords;
		private int _TotalPages;
		private bool _DisplayLastPage;
		private bool _DataChanged = false;
		private bool _ResetData = false;
		private int _AddNewRecord = 0;
		private OrderBy _CurrentSortOrder = null;
		private RolesRecord[] _DataSource = null;

		// Control Properties

			public System.Web.UI.WebControls.Literal RoleLabel1 {
				get {
					return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RoleLabel1")));
				}
			}
		

			public System.Web.UI.WebControls.Literal RolesTitle {
				get {
					return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RolesTitle")));
				}
			}

			public System.Web.UI.WebControls.Label RolesTotalItems {
				get {
					return ((System.Web.UI.WebControls.Label)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RolesTotalItems")));
				}
			}

			public System.Web.UI.WebControls.Literal UserIDLabel1 {
				get {
					return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "UserIDLabel1")));
				}
			}

		// To customize, override this method in RolesTableControl.
		public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
		{
			// A selected row is looked up only when the URL has parameters meant for this table. A
			// "{" marks placeholders that need a record, so having no selected row then raises the
			// localized no-selection error.
			bool shouldProcess = this.AreAnyUrlParametersForMe(url, arg);
			if (shouldProcess)
			{
				RolesTableControlRow recCtl = this.GetSelectedRecordControl();
				if (recCtl == null && url.IndexOf("{") >= 0)
					// Localization.
					throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "testing"));

				RolesRecord rec = null;
				if(recCtl != null)
				{
					rec = recCtl.GetRecord();
				}
				return ModifyRedirectUrl(url, arg, rec, bEncrypt);
			}
			return url;
		}

		/// <summary>
		/// Always returns null, so ModifyRedirectUrl gets no record from it.
		/// </summary>
		public RolesTableControlRow GetSelectedRecordControl()
		{
		
			return null;
		}

		public RolesTableControlRow[] GetSelectedRecordControls()
		{
		
					// Returns an empty RolesTableControlRow array, typed through Type.GetType on
					// the full class name.
					return (new ArrayList()).ToArray(Type.GetType("testing.UI.Controls.RolesWebReport.RolesTableControlRow")) as RolesTableControlRow[];
		}

		/// <summary>
		/// With deferDeletion, rows are hidden and queued for SaveData; otherwise each row is
		/// deleted at once and the flags trigger a reload at PreRender. An empty selection throws
		/// the localized no-selection error.
		/// </summary>
		public virtual void DeleteSelectedRecords(bool deferDeletion)
		{
			RolesTableControlRow[] recList = this.GetSelectedRecordControls();
			if (recList.Length == 0)
			{
				// Localization.
				throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "testing"));
			}

			foreach (RolesTableControlRow recCtl in recList)
			{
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
					this.DataChanged = true;
					this.ResetData = true;
				}
			}
		}

				/// <summary>
				/// Collects the row control from each repeater item in repeater order, which after
				/// DataBind matches the DataSource order.
				/// </summary>
				public RolesTableControlRow[] GetRecordControls()
		{
		    ArrayList recList = new ArrayList();
		    Repeater rep = ((Repeater)(this.FindControl("RolesTableControlRepeater")));

		    foreach(RepeaterItem cItem in rep.Items) {
			RolesTableControlRow recControl = ((RolesTableControlRow)(cItem.FindControl("RolesTableControlRow")));
			recList.Add(recControl);
		    }
		    return (RolesTableControlRow[]) recList.ToArray(Type.GetType("testing.UI.Controls.RolesWebReport.RolesTableControlRow"));
		}

		/// <summary>
		/// Hides Control.Page with a cast, so reading it on a page not derived from
		/// BaseApplicationPage throws InvalidCastException.
		/// </summary>
		public new BaseApplicationPage Page {
			get {
				return ((BaseApplicationPage)base.Page);
			}
		}
	#pragma warning restore 1591
	}
}
