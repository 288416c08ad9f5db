/*
 * Lists priority level records a page at a time in a repeater of PriorityLevelTableControlRow
 * controls, and redirects to the add page from its New button. Control_Init restores the sort
 * order, page size and page index left in session, then clears them. The pagination handlers only
 * change PageIndex, PageSize or DisplayLastPage and set DataChanged. Control_PreRender then calls
 * LoadData, which counts the rows, clamps the page index and reads that page, and DataBind, which
 * fills the repeater and hides rows listed in DeletedRecordIds. Paging state and the deleted-key
 * list travel between postbacks in view state, and through session when the page saves its
 * controls.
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

namespace velnelio.UI.Controls.ShowPriorityLevelTablePage
{
#region "Section 2: Place your customizations here."

/// <summary>
/// Adds no members of its own, so all behaviour comes from BasePriorityLevelTableControl.
/// </summary>
public class PriorityLevelTableControl : BasePriorityLevelTableControl
{
}

#endregion

#region "Base Class Definition"

/// <summary>
/// The list of priority levels: one PriorityLevelTableControlRow per level, and the button that adds a level.
/// </summary>
public class BasePriorityLevelTableControl : BaseApplicationTableControl
{
	/// <summary>
	/// Keys marked through AddToDeletedRecordIds, each in brackets and joined by commas, e.g.
	/// '[3],[7]'.
	/// </summary>
	private string _DeletedRecordIds;
	private int _PageSize;
	private int _PageIndex;
	private int _TotalRecords;
	private int _TotalPages;
	private bool _DataChanged = false;
	private bool _ResetData = false;
	private PriorityLevelRecord[] _DataSource;
	private OrderBy _CurrentSortOrder;

	/// <summary>
	/// The two Init handlers run in the order added: Control_Init first, then
	/// PriorityLevelPagination_Init.
	/// </summary>
	public BasePriorityLevelTableControl()
	{
		this.Init += new EventHandler(Control_Init);
		this.Init += new EventHandler(this.PriorityLevelPagination_Init);
		this.Load += new EventHandler(Control_Load);
		this.PreRender += new EventHandler(Control_PreRender);
	}

	protected virtual void Control_Init(object sender, System.EventArgs e)
	{
		// The sort order, page size and page saved in session when the page was last left.
		if (this.InSession(this, "Order_By"))
			this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
		else
			this.CurrentSortOrder = new OrderBy(true, true);
		// Values from session are used once, because ClearControlsFromSession removes them right
		// after reading; without saved values the page size is 500 and the page index 0.
		this.PageSize = Convert.ToInt32(GetFromSession(this, "Page_Size", "500"));
		this.PageIndex = Convert.ToInt32(GetFromSession(this, "Page_Index", "0"));
		ClearControlsFromSession();

		this.PriorityLevelNewButton.Click += new ImageClickEventHandler(PriorityLevelNewButton_Click);
	}

	protected virtual void Control_Load(object sender, System.EventArgs e)
	{
	}

	// Reads the page of records to show.
	public virtual void LoadData()
	{
		WhereClause wc = CreateWhereClause();
		OrderBy orderBy = CreateOrderBy();
		// Setting TotalRecords also sets TotalPages, so the clamp below sees the current page
		// count. With 3 pages, a PageIndex of 5, or DisplayLastPage, gives index 2; with no rows
		// the index becomes 0.
		this.TotalRecords = PriorityLevelTable.GetRecordCount(wc);
		if (this.TotalPages <= 0 || this.PageIndex < 0) {
			this.PageIndex = 0;
		} else if (this.DisplayLastPage || this.PageIndex >= this.TotalPages) {
			this.PageIndex = this.TotalPages - 1;
		}
		this.DataSource = PriorityLevelTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
	}

	// Binds the rows of the repeater to the records read by LoadData.
	public override void DataBind()
	{
		base.DataBind();
		// Without records read by LoadData, only the base binding runs.
		if (this.DataSource == null) {
			return;
		}
		this.PriorityLevelTotalItems.Text = this.TotalRecords.ToString();
		this.BindPaginationControls();
		Repeater rep = (Repeater)this.FindControl("PriorityLevelTableControlRepeater");
		rep.DataSource = this.DataSource;
		rep.DataBind();
		// Rows are matched to records by position, so the repeater items must follow the
		// DataSource order; rows whose key is in DeletedRecordIds are still bound but hidden.
		int index = 0;
		foreach (RepeaterItem repItem in rep.Items)
		{
			PriorityLevelTableControlRow recControl = (PriorityLevelTableControlRow)(repItem.FindControl("PriorityLevelTableControlRow"));
			recControl.DataSource = this.DataSource[index];
			recControl.DataBind();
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
		// No conditions, so every record counts toward the total and the paging.
		PriorityLevelTable.Instance.InnerFilter = null;
		WhereClause wc = new WhereClause();
		return wc;
	}

	private void Control_PreRender(object sender, System.EventArgs e)
	{
		// Reads and binds again after a change, a reset or a browser refresh.
		try {
			DbUtils.StartTransaction();
			// Skipped while ErrorOnPage is set, so a rejected page-size entry causes no reload
			// even though DataChanged was set; EndTransaction runs in every case.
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

	// Opens the page that adds a record.
	public virtual void PriorityLevelNewButton_Click(object sender, ImageClickEventArgs args)
	{
		// The add URL has no '{' placeholder, so the redirect works with no row selected.
		string url = "../PriorityLevel/AddPriorityLevelPage.aspx";
		bool shouldRedirect = true;
		try {
			DbUtils.StartTransaction();
			url = this.ModifyRedirectUrl(url, "", false);
			url = this.Page.ModifyRedirectUrl(url, "", false);
			this.Page.CommitTransaction(sender);
		} catch (Exception ex) {
			this.Page.RollBackTransaction(sender);
			shouldRedirect = false;
			this.Page.ErrorOnPage = true;
			MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
		} finally {
			DbUtils.EndTransaction();
		}
		if (shouldRedirect) {
			this.Page.ShouldSaveControlsToSession = true;
			this.Page.Response.Redirect(url);
		}
	}

	public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
	{
		// When the base check finds parameters for this control, the first checked row supplies
		// the record, and a url with '{' but no checked row throws; otherwise the url is returned
		// unchanged.
		bool needToProcess = AreAnyUrlParametersForMe(url, arg);
		if (needToProcess)
		{
			PriorityLevelTableControlRow recCtl = this.GetSelectedRecordControl();
			if (recCtl == null && url.IndexOf("{") >= 0)
			{
				throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "velnelio"));
			}
			PriorityLevelRecord rec = null;
			if (recCtl != null) {
				rec = recCtl.GetRecord();
			}
			return ModifyRedirectUrl(url, arg, rec, bEncrypt);
		}
		return url;
	}

	public void AddToDeletedRecordIds(PriorityLevelTableControlRow rec)
	{
		// Rows never saved have no key and are not recorded.
		if (rec.IsNewRecord)
		{
			return;
		}
		if (this.DeletedRecordIds != null && this.DeletedRecordIds.Length > 0)
		{
			this.DeletedRecordIds += ",";
		}
		// Brackets keep keys apart in the substring search of InDeletedRecordIds: '[1]' is not
		// found in '[12]'.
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

	public PriorityLevelTableControlRow GetSelectedRecordControl()
	{
		foreach (PriorityLevelTableControlRow recCtl in this.GetRecordControls())
		{
			// Returns the first checked row in repeater order, or null when none is checked.
			if (recCtl.PriorityLevelRecordRowSelection.Checked) {
				return recCtl;
			}
		}
		return null;
	}

	public PriorityLevelTableControlRow[] GetRecordControls()
	{
		ArrayList recList = new ArrayList();
		Repeater rep = (Repeater)this.FindControl("PriorityLevelTableControlRepeater");
		foreach (RepeaterItem repItem in rep.Items)
		{
			recList.Add(repItem.FindControl("PriorityLevelTableControlRow"));
		}
		return (PriorityLevelTableControlRow[])recList.ToArray(typeof(PriorityLevelTableControlRow));
	}

	protected override void SaveControlsToSession()
	{
		base.SaveControlsToSession();
		// Control_Init reads these keys back on the next request and then clears them.
		if (this.CurrentSortOrder != null)
			this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
		this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
		this.SaveToSession(this, "Page_Size", this.PageSize.ToString());
		this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
	}

	protected override void ClearControlsFromSession()
	{
		base.ClearControlsFromSession();
		// Removes the same four keys that SaveControlsToSession writes.
		this.RemoveFromSession(this, "Order_By");
		this.RemoveFromSession(this, "Page_Index");
		this.RemoveFromSession(this, "Page_Size");
		this.RemoveFromSession(this, "DeletedRecordIds");
	}

	protected override void LoadViewState(object savedState)
	{
		base.LoadViewState(savedState);
		string orderByStr = (string)ViewState["PriorityLevelTableControl_OrderBy"];
		if (orderByStr != null && orderByStr.Length > 0)
		{
			this.CurrentSortOrder = OrderBy.FromXmlString(orderByStr);
		}
		// SaveViewState stores Page_Index and Page_Size as boxed ints, so they are unboxed
		// directly.
		if (ViewState["Page_Index"] != null)
			this.PageIndex = (int)ViewState["Page_Index"];
		if (ViewState["Page_Size"] != null)
			this.PageSize = (int)ViewState["Page_Size"];
		// Restored even when null, replacing any earlier value.
		this.DeletedRecordIds = (string)ViewState["DeletedRecordIds"];
	}

	protected override object SaveViewState()
	{
		// Written before base.SaveViewState so that these entries are part of the saved state.
		if (this.CurrentSortOrder != null)
			ViewState["PriorityLevelTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
		ViewState["Page_Index"] = this.PageIndex;
		ViewState["Page_Size"] = this.PageSize;
		ViewState["DeletedRecordIds"] = this.DeletedRecordIds;
		return (base.SaveViewState());
	}

	// Registers the handlers of the PriorityLevelPagination's buttons.
	protected virtual void PriorityLevelPagination_Init(object sender, System.EventArgs e)
	{
		this.PriorityLevelPagination.FirstPage.Click += new System.Web.UI.ImageClickEventHandler(this.PriorityLevelPagination_FirstPage_Click);
		this.PriorityLevelPagination.LastPage.Click += new System.Web.UI.ImageClickEventHandler(this.PriorityLevelPagination_LastPage_Click);
		this.PriorityLevelPagination.NextPage.Click += new System.Web.UI.ImageClickEventHandler(this.PriorityLevelPagination_NextPage_Click);
		this.PriorityLevelPagination.PageSizeButton.Click += new System.EventHandler(this.PriorityLevelPagination_PageSizeButton_Click);
		this.PriorityLevelPagination.PreviousPage.Click += new System.Web.UI.ImageClickEventHandler(this.PriorityLevelPagination_PreviousPage_Click);
	}

	protected virtual void BindPaginationControls()
	{
		// Set the pagination controls; with no pages, Last and Next are off and the page shows 0.
		this.PriorityLevelPagination.FirstPage.Enabled = ! (this.PageIndex == 0);
		this.PriorityLevelPagination.LastPage.Enabled = this.TotalPages > 0 && ! (this.PageIndex == this.TotalPages - 1);
		this.PriorityLevelPagination.NextPage.Enabled = this.TotalPages > 0 && ! (this.PageIndex == this.TotalPages - 1);
		this.PriorityLevelPagination.PreviousPage.Enabled = ! (this.PageIndex == 0);
		this.PriorityLevelPagination.CurrentPage.Text = this.TotalPages > 0 ? (this.PageIndex + 1).ToString() : "0";
		this.PriorityLevelPagination.PageSize.Text = this.PageSize.ToString();
		this.PriorityLevelPagination.TotalItems.Text = this.TotalRecords.ToString();
		this.PriorityLevelPagination.TotalPages.Text = this.TotalPages.ToString();
	}

	// Handler for the PriorityLevelPagination's First Page event.
	public virtual void PriorityLevelPagination_FirstPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
	{
		this.PageIndex = 0;
		this.DataChanged = true;
	}

	// Handler for the PriorityLevelPagination's Last Page event: LoadData goes to the last page once it knows TotalPages.
	public virtual void PriorityLevelPagination_LastPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
	{
		this.DisplayLastPage = true;
		this.DataChanged = true;
	}

	// Handler for the PriorityLevelPagination's Next Page event; LoadData clamps an index past the end.
	public virtual void PriorityLevelPagination_NextPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
	{
		this.PageIndex += 1;
		this.DataChanged = true;
	}

	// Handler for the PriorityLevelPagination's PageSizeButton event: takes the typed page size and page number.
	public virtual void PriorityLevelPagination_PageSizeButton_Click(object sender, System.EventArgs args)
	{
		try {
			this.DataChanged = true;
			// The page-number box is 1-based, so '3' becomes PageIndex 2; a non-numeric entry
			// throws, is shown as an alert and sets ErrorOnPage, which stops the PreRender reload.
			this.PageSize = System.Convert.ToInt32(this.PriorityLevelPagination.PageSize.Text);
			this.PageIndex = System.Convert.ToInt32(this.PriorityLevelPagination.CurrentPage.Text) - 1;
		}
		catch (System.Exception ex) {
			this.Page.ErrorOnPage = true;
			BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
		}
	}

	// Handler for the PriorityLevelPagination's Previous Page event.
	public virtual void PriorityLevelPagination_PreviousPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
	{
		// At the first page the click changes nothing and requests no reload.
		if (this.PageIndex > 0) {
			this.PageIndex -= 1;
			this.DataChanged = true;
		}
	}

	public velnelio.UI.IPagination PriorityLevelPagination
	{
		get {
			return (velnelio.UI.IPagination)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "PriorityLevelPagination"));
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
			// With PageSize 0 or less, TotalPages keeps its old value; otherwise, for example, 23
			// records at size 10 gives Math.Ceiling(2.3) = 3 pages.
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

	public PriorityLevelRecord[] DataSource {
		get { return this._DataSource; }
		set { this._DataSource = value; }
	}

	public new BaseApplicationPage Page {
		get { return ((BaseApplicationPage)base.Page); }
	}

	public Literal PriorityLevelTitle {
		get {
			return (Literal)MiscUtils.FindControlRecursively(this, "PriorityLevelTitle");
		}
	}

	public Label PriorityLevelTotalItems {
		get {
			return (Label)MiscUtils.FindControlRecursively(this, "PriorityLevelTotalItems");
		}
	}

	public ImageButton PriorityLevelNewButton {
		get {
			return (ImageButton)MiscUtils.FindControlRecursively(this, "PriorityLevelNewButton");
		}
	}

	public CheckBox PriorityLevelToggleAll {
		get {
			return (CheckBox)MiscUtils.FindControlRecursively(this, "PriorityLevelToggleAll");
		}
	}

	public Literal PriorityLevelLabel1 {
		get {
			return (Literal)MiscUtils.FindControlRecursively(this, "PriorityLevelLabel1");
		}
	}

	#endregion
}

#endregion

}
