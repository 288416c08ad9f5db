/*
 * Shows the roles as a paged grid of editable rows and applies the user's edits and deletions
 * together when Save is clicked. Init restores the sort order, page size and page index from
 * session, and ViewState carries them, with the pending deletions, across postbacks. The button
 * handlers only change the page index or set flags such as DataChanged. PreRender then calls
 * LoadData and DataBind inside a transaction. Deleted rows are first queued as bracketed ids and
 * hidden. They are removed from the database only when SaveData runs.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;
using BaseClasses.Web.UI.WebControls;

using velnelio;
using velnelio.Business;
using velnelio.UI;

namespace velnelio.UI.Controls.EditRolesTablePage
{
#region "Section 2: Place your customizations here."

/// <summary>
/// Adds no members of its own, so all behaviour comes from BaseRolesTableControl.
/// </summary>
public class RolesTableControl : BaseRolesTableControl
{
}

#endregion

#region "Base Class Definition"

/// <summary>
/// The grid of roles: reads the roles, binds one RolesTableControlRow per role and keeps the rows the user deleted until the grid is saved.
/// </summary>
public class BaseRolesTableControl : BaseApplicationTableControl
{
	/// <summary>
	/// Pending deletions, held as "[id]" entries joined by commas, for example "[5],[7]"; null or
	/// empty means none.
	/// </summary>
	private string _DeletedRecordIds;
	private int _PageSize;
	private int _PageIndex;
	private int _TotalRecords;
	private int _TotalPages;
	/// <summary>
	/// DataChanged and ResetData tell Control_PreRender to read and bind again; both start false on
	/// each request.
	/// </summary>
	private bool _DataChanged = false;
	private bool _ResetData = false;
	private RolesRecord[] _DataSource;
	private OrderBy _CurrentSortOrder;

	public BaseRolesTableControl()
	{
		// Two Init handlers are added, so both the Save button and the pagination buttons get
		// their handlers before postback events are raised.
		this.Init += new EventHandler(Control_Init);
		this.Init += new EventHandler(this.RolesPagination_Init);
		this.Load += new EventHandler(Control_Load);
		this.PreRender += new EventHandler(Control_PreRender);
	}

	protected virtual void Control_Init(object sender, System.EventArgs e)
	{
		this.RolesSaveButton.Click += new ImageClickEventHandler(this.RolesSaveButton_Click);
		// The sort order, page size and page saved in session when the page was last left.
		if (this.InSession(this, "Order_By"))
			this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
		else
			this.CurrentSortOrder = new OrderBy(true, true);
		// The defaults are used when session has no value: 500 rows per page, first page.
		this.PageSize = Convert.ToInt32(GetFromSession(this, "Page_Size", "500"));
		this.PageIndex = Convert.ToInt32(GetFromSession(this, "Page_Index", "0"));
		// Session values are removed once read, so they only restore the state of the first
		// request after returning to the page.
		ClearControlsFromSession();
	}

	protected virtual void Control_Load(object sender, System.EventArgs e)
	{
	}

	// Reads the page of records to show.
	public virtual void LoadData()
	{
		WhereClause wc = CreateWhereClause();
		OrderBy orderBy = CreateOrderBy();
		// TotalRecords is set first because its setter recomputes TotalPages, which the clamping
		// below needs.
		this.TotalRecords = RolesTable.GetRecordCount(wc);
		// Clamps the page index: with 3 pages, an index of 5 or a Last Page click gives 2, and
		// with no records TotalPages is 0, so the index becomes 0.
		if (this.TotalPages <= 0 || this.PageIndex < 0) {
			this.PageIndex = 0;
		} else if (this.DisplayLastPage || this.PageIndex >= this.TotalPages) {
			this.PageIndex = this.TotalPages - 1;
		}
		this.DataSource = RolesTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
	}

	// Binds the rows of the repeater to the records read by LoadData.
	public override void DataBind()
	{
		base.DataBind();
		// Before LoadData has run, DataSource is null and only the base binding is done.
		if (this.DataSource == null) {
			return;
		}
		this.RolesTotalItems.Text = this.TotalRecords.ToString();
		this.BindPaginationControls();
		Repeater rep = (Repeater)this.FindControl("RolesTableControlRepeater");
		rep.DataSource = this.DataSource;
		rep.DataBind();
		int index = 0;
		foreach (RepeaterItem repItem in rep.Items)
		{
			RolesTableControlRow recControl = (RolesTableControlRow)(repItem.FindControl("RolesTableControlRow"));
			// Repeater items are created in the same order as DataSource, so the loop counter
			// pairs each row with its record.
			recControl.DataSource = this.DataSource[index];
			recControl.DataBind();
			// Rows queued for deletion stay bound but are hidden until the save actually deletes
			// them.
			recControl.Visible = !this.InDeletedRecordIds(recControl);
			index++;
		}
	}

	public virtual OrderBy CreateOrderBy()
	{
		return this.CurrentSortOrder;
	}

	public virtual WhereClause CreateWhereClause()
	{
		// Clearing the table's inner filter means no extra condition is applied, and the empty
		// WhereClause selects every role.
		RolesTable.Instance.InnerFilter = null;
		WhereClause wc = new WhereClause();
		return wc;
	}

	private void Control_PreRender(object sender, System.EventArgs e)
	{
		// Reads and binds again after a change, a reset or a browser refresh.
		try {
			DbUtils.StartTransaction();
			// After an error the reload is skipped, so the page keeps what the user posted instead
			// of rebinding from the database.
			if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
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

	public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
	{
		bool needToProcess = AreAnyUrlParametersForMe(url, arg);
		if (needToProcess)
		{
			RolesTableControlRow recCtl = this.GetSelectedRecordControl();
			// A "{" in the URL marks a value that must come from a record, so a missing selection
			// is an error; without a "{", the URL is built with a null record.
			if (recCtl == null && url.IndexOf("{") >= 0)
			{
				throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "velnelio"));
			}
			RolesRecord rec = null;
			if (recCtl != null) {
				rec = recCtl.GetRecord();
			}
			return ModifyRedirectUrl(url, arg, rec, bEncrypt);
		}
		return url;
	}

	// Deletes the rows listed in DeletedRecordIds and saves the visible rows.
	public virtual void SaveData()
	{
		foreach (RolesTableControlRow recCtl in this.GetRecordControls())
		{
			// Deletion is checked before visibility because deleted rows are hidden, and hidden
			// rows that are not queued are not saved.
			if (this.InDeletedRecordIds(recCtl))
			{
				recCtl.Delete();
			}
			else if (recCtl.Visible)
			{
				recCtl.SaveData();
			}
		}
		// Both flags make PreRender read the grid again, so the deleted rows disappear and saved
		// values are shown as stored.
		this.DataChanged = true;
		this.ResetData = true;
	}

	/// <summary>
	/// The grid's Save button: saves the edited rows (and applies pending deletions) in one
	/// transaction; a re-posted save is not run again.
	/// </summary>
	public virtual void RolesSaveButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
	{
		try
		{
			DbUtils.StartTransaction();
			// On a refreshed post the save is skipped, but the commit and the clean-up below still
			// run.
			if (!this.Page.IsPageRefresh)
			{
				this.SaveData();
			}
			this.Page.CommitTransaction(sender);

			// Saved rows stop counting as new, and the pending deletions are cleared.
			foreach (RolesTableControlRow recControl in this.GetRecordControls())
			{
				// After the commit, the rows exist in the database, so later deletions of them
				// must be queued instead of ignored.
				recControl.IsNewRecord = false;
			}
			this.DeletedRecordIds = null;
		}
		catch (System.Exception ex)
		{
			// On failure the transaction is rolled back, and ErrorOnPage stops PreRender from
			// reloading. The pending deletions stay queued.
			this.Page.RollBackTransaction(sender);
			this.Page.ErrorOnPage = true;
			MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
		}
		finally
		{
			DbUtils.EndTransaction();
		}
	}

	public System.Web.UI.WebControls.ImageButton RolesSaveButton
	{
		get
		{
			return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "RolesSaveButton");
		}
	}

	public void AddToDeletedRecordIds(RolesTableControlRow rec)
	{
		// A new row has no stored record, so there is nothing to delete in the database and it is
		// not queued.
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

	private bool InDeletedRecordIds(RolesTableControlRow rec)
	{
		if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0)
		{
			return false;
		}
		// The brackets keep ids from matching inside longer ones: "[1]" is not found in "[11]".
		return (this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
	}

	public RolesTableControlRow GetSelectedRecordControl()
	{
		// Returns the first checked row in grid order, or null when none is checked.
		foreach (RolesTableControlRow recCtl in this.GetRecordControls())
		{
			if (recCtl.RolesRecordRowSelection.Checked) {
				return recCtl;
			}
		}
		return null;
	}

	public RolesTableControlRow[] GetRecordControls()
	{
		ArrayList recList = new ArrayList();
		Repeater rep = (Repeater)this.FindControl("RolesTableControlRepeater");
		foreach (RepeaterItem repItem in rep.Items)
		{
			// FindControl returns null when an item has no such row, and that null would go into
			// the array.
			recList.Add(repItem.FindControl("RolesTableControlRow"));
		}
		return (RolesTableControlRow[])recList.ToArray(typeof(RolesTableControlRow));
	}

	protected override void SaveControlsToSession()
	{
		base.SaveControlsToSession();
		// Written when the page is left, so that Control_Init can restore the grid on return.
		if (this.CurrentSortOrder != null)
			this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
		this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
		this.SaveToSession(this, "Page_Size", this.PageSize.ToString());
		this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
	}

	protected override void ClearControlsFromSession()
	{
		base.ClearControlsFromSession();
		this.RemoveFromSession(this, "Order_By");
		this.RemoveFromSession(this, "Page_Index");
		this.RemoveFromSession(this, "Page_Size");
		this.RemoveFromSession(this, "DeletedRecordIds");
	}

	protected override void LoadViewState(object savedState)
	{
		base.LoadViewState(savedState);
		// ViewState uses the key "RolesTableControl_OrderBy", while session uses "Order_By".
		string orderByStr = (string)ViewState["RolesTableControl_OrderBy"];
		if (orderByStr != null && orderByStr.Length > 0)
		{
			this.CurrentSortOrder = OrderBy.FromXmlString(orderByStr);
		}
		if (ViewState["Page_Index"] != null)
			this.PageIndex = (int)ViewState["Page_Index"];
		if (ViewState["Page_Size"] != null)
			this.PageSize = (int)ViewState["Page_Size"];
		// Restoring the queue here keeps deletions pending over several postbacks until Save is
		// clicked.
		this.DeletedRecordIds = (string)ViewState["DeletedRecordIds"];
	}

	protected override object SaveViewState()
	{
		if (this.CurrentSortOrder != null)
			ViewState["RolesTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
		ViewState["Page_Index"] = this.PageIndex;
		ViewState["Page_Size"] = this.PageSize;
		ViewState["DeletedRecordIds"] = this.DeletedRecordIds;
		return (base.SaveViewState());
	}

	// Registers the handlers of the RolesPagination's buttons.
	protected virtual void RolesPagination_Init(object sender, System.EventArgs e)
	{
		this.RolesPagination.FirstPage.Click += new System.Web.UI.ImageClickEventHandler(this.RolesPagination_FirstPage_Click);
		this.RolesPagination.LastPage.Click += new System.Web.UI.ImageClickEventHandler(this.RolesPagination_LastPage_Click);
		this.RolesPagination.NextPage.Click += new System.Web.UI.ImageClickEventHandler(this.RolesPagination_NextPage_Click);
		this.RolesPagination.PageSizeButton.Click += new System.EventHandler(this.RolesPagination_PageSizeButton_Click);
		this.RolesPagination.PreviousPage.Click += new System.Web.UI.ImageClickEventHandler(this.RolesPagination_PreviousPage_Click);
	}

	protected virtual void BindPaginationControls()
	{
		// Set the pagination controls; with no pages, Last and Next are off and the page shows 0.
		this.RolesPagination.FirstPage.Enabled = ! (this.PageIndex == 0);
		// With 3 pages and index 2, Last and Next are disabled and the current page shows "3";
		// with 0 pages, both are disabled and it shows "0".
		this.RolesPagination.LastPage.Enabled = this.TotalPages > 0 && ! (this.PageIndex == this.TotalPages - 1);
		this.RolesPagination.NextPage.Enabled = this.TotalPages > 0 && ! (this.PageIndex == this.TotalPages - 1);
		this.RolesPagination.PreviousPage.Enabled = ! (this.PageIndex == 0);
		this.RolesPagination.CurrentPage.Text = this.TotalPages > 0 ? (this.PageIndex + 1).ToString() : "0";
		this.RolesPagination.PageSize.Text = this.PageSize.ToString();
		this.RolesPagination.TotalItems.Text = this.TotalRecords.ToString();
		this.RolesPagination.TotalPages.Text = this.TotalPages.ToString();
	}

	// Handler for the RolesPagination's First Page event.
	public virtual void RolesPagination_FirstPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
	{
		this.PageIndex = 0;
		// Only flags are set here; the new page is read and bound in PreRender.
		this.DataChanged = true;
	}

	// Handler for the RolesPagination's Last Page event: LoadData goes to the last page once it knows TotalPages.
	public virtual void RolesPagination_LastPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
	{
		this.DisplayLastPage = true;
		this.DataChanged = true;
	}

	// Handler for the RolesPagination's Next Page event; LoadData clamps an index past the end.
	public virtual void RolesPagination_NextPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
	{
		// Going past the last page is corrected in LoadData, which clamps the index to TotalPages
		// - 1.
		this.PageIndex += 1;
		this.DataChanged = true;
	}

	// Handler for the RolesPagination's PageSizeButton event: takes the typed page size and page number.
	public virtual void RolesPagination_PageSizeButton_Click(object sender, System.EventArgs args)
	{
		try {
			this.DataChanged = true;
			// DataChanged is already set, so a non-numeric entry throws, shows an alert and sets
			// ErrorOnPage, and then PreRender skips the reload. The page size may already have
			// changed if only the page number is invalid.
			this.PageSize = System.Convert.ToInt32(this.RolesPagination.PageSize.Text);
			// The typed page number counts from 1 and PageIndex counts from 0, so typing 3 gives
			// index 2.
			this.PageIndex = System.Convert.ToInt32(this.RolesPagination.CurrentPage.Text) - 1;
		}
		catch (System.Exception ex) {
			this.Page.ErrorOnPage = true;
			BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
		}
	}

	// Handler for the RolesPagination's Previous Page event.
	public virtual void RolesPagination_PreviousPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
	{
		// On the first page this does nothing and no reload is requested.
		if (this.PageIndex > 0) {
			this.PageIndex -= 1;
			this.DataChanged = true;
		}
	}

	public velnelio.UI.IPagination RolesPagination
	{
		get {
			return (velnelio.UI.IPagination)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RolesPagination"));
		}
	}

	// Set by the Last Page button: LoadData then shows the last page.
	public bool DisplayLastPage {
		get { return this._DisplayLastPage; }
		set { this._DisplayLastPage = value; }
	}
	private bool _DisplayLastPage;

	#region "Properties"

	public int PageSize {
		get { return this._PageSize; }
		set { this._PageSize = value; }
	}

	public int PageIndex {
		get { return this._PageIndex; }
		set { this._PageIndex = value; }
	}

	public int TotalRecords {
		get { return this._TotalRecords; }
		set {
			this._TotalRecords = value;
			// With a page size of 500, 1001 records give Ceiling(2.002) = 3 pages; a page size of
			// zero or less leaves TotalPages as it was.
			if (this.PageSize > 0)
				this.TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(this.PageSize)));
		}
	}

	public int TotalPages {
		get { return this._TotalPages; }
		set { this._TotalPages = value; }
	}

	public bool DataChanged {
		get { return this._DataChanged; }
		set { this._DataChanged = value; }
	}

	public bool ResetData {
		get { return this._ResetData; }
		set { this._ResetData = value; }
	}

	public OrderBy CurrentSortOrder {
		get { return this._CurrentSortOrder; }
		set { this._CurrentSortOrder = value; }
	}

	public string DeletedRecordIds {
		get { return this._DeletedRecordIds; }
		set { this._DeletedRecordIds = value; }
	}

	public RolesRecord[] DataSource {
		get { return this._DataSource; }
		set { this._DataSource = value; }
	}

	public new BaseApplicationPage Page {
		// The cast to BaseApplicationPage gives access to ErrorOnPage, IsPageRefresh and the
		// transaction methods used above.
		get { return ((BaseApplicationPage)base.Page); }
	}

	public Literal RolesTitle {
		get {
			// Child controls are found by their id on each access, so these ids must match the
			// markup.
			return (Literal)MiscUtils.FindControlRecursively(this, "RolesTitle");
		}
	}

	public Label RolesTotalItems {
		get {
			return (Label)MiscUtils.FindControlRecursively(this, "RolesTotalItems");
		}
	}

	public CheckBox RolesToggleAll {
		get {
			return (CheckBox)MiscUtils.FindControlRecursively(this, "RolesToggleAll");
		}
	}

	public Literal RoleLabel1 {
		get {
			return (Literal)MiscUtils.FindControlRecursively(this, "RoleLabel1");
		}
	}

	public Literal UserIDLabel1 {
		get {
			return (Literal)MiscUtils.FindControlRecursively(this, "UserIDLabel1");
		}
	}

	#endregion
}

#endregion

}
