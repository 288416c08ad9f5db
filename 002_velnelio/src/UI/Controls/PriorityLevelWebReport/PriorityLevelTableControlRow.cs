/*
 * Shows one priority level record as a table row and can save or delete it. LoadData fetches the
 * record named by RecordUniqueId, which is kept in view state, or makes a blank one. DataBind then
 * writes the formatted value into the PriorityLevel literal and remembers the record's checksum
 * and key. On pre-render the row reloads and rebinds inside a database transaction whenever the
 * page is refreshed or DataChanged or ResetData is set. SaveData and Delete also flag the
 * enclosing PriorityLevelTableControl so it reloads, and CheckSum travels in view state between
 * posts so SaveData can detect a record changed since it was shown.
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

namespace velnelio.UI.Controls.PriorityLevelWebReport
{
#region "Section 2: Place your customizations here."

/// <summary>
/// Adds no members of its own, so all behaviour comes from BasePriorityLevelTableControlRow.
/// </summary>
public class PriorityLevelTableControlRow : BasePriorityLevelTableControlRow
{
}

#endregion

#region "Base Class Definition"

/// <summary>
/// One priority level of the report.
/// </summary>
public class BasePriorityLevelTableControlRow : BaseApplicationRecordControl
{
	private bool _DataChanged = false;
	private bool _ResetData = false;
	/// <summary>
	/// A row counts as new until DataBind sees a record that already exists in the database; Delete
	/// does nothing while this is true.
	/// </summary>
	private bool _IsNewRecord = true;
	private PriorityLevelRecord _DataSource;
	/// <summary>
	/// Checksum of the record as first shown; null skips the comparison in SaveData.
	/// </summary>
	private string _checkSum;

	public BasePriorityLevelTableControlRow()
	{
		// Wired in the constructor so the reload in Control_PreRender runs on every request
		// without further setup.
		this.PreRender += new EventHandler(Control_PreRender);
	}

	public virtual void LoadData()
	{
		// A key saved in view state by an earlier DataBind names an existing record; without one a
		// fresh record is made, which DataBind then treats as new.
		if (RecordUniqueId != null && RecordUniqueId.Length > 0)
			this.DataSource = PriorityLevelTable.GetRecord(this.RecordUniqueId, true);
		else
			this.DataSource = new PriorityLevelRecord();
	}

	// Shows the record's values.
	public override void DataBind()
	{
		base.DataBind();
		if (this.DataSource == null) {
			return;
		}
		// The checksum is taken only if none is held yet, so the value from the first display,
		// carried in view state, survives a rebind and SaveData still compares against it.
		if (this.DataSource.GetCheckSumValue() != null) {
			if (this.CheckSum == null || this.CheckSum.Trim().Length == 0) {
				this.CheckSum = this.DataSource.GetCheckSumValue().Value;
			}
		}

		if (this.DataSource.PriorityLevelSpecified) {
			string formattedValue = this.DataSource.Format(velnelio.Business.BasePriorityLevelTable.PriorityLevel);
			this.PriorityLevel.Text = System.Web.HttpUtility.HtmlEncode(formattedValue);
		} else {
			// With no value in the record, the column's default is shown, formatted.
			this.PriorityLevel.Text = velnelio.Business.BasePriorityLevelTable.PriorityLevel.Format(velnelio.Business.BasePriorityLevelTable.PriorityLevel.DefaultValue);
		}
		if (this.PriorityLevel.Text == null || this.PriorityLevel.Text.Trim().Length == 0) {
			// A non-breaking space gives the cell content, so it does not render empty.
			this.PriorityLevel.Text = "&nbsp;";
		}

		// Only a record already in the database is not new; its key, as XML, goes into
		// RecordUniqueId so LoadData and Delete can find it on the next post.
		IsNewRecord = true;
		if (this.DataSource.IsCreated) {
			IsNewRecord = false;
			RecordUniqueId = this.DataSource.GetID().ToXmlString();
		}
	}

	public virtual void SaveData()
	{
		LoadData();
		// The database copy was just reloaded; a checksum differing from the one held since
		// display stops the save with the Err:RecChangedByOtherUser message.
		if (this.DataSource.GetCheckSumValue() != null && this.CheckSum != null && this.CheckSum != this.DataSource.GetCheckSumValue().Value) {
			throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "velnelio"));
		}
		Validate();
		GetUIData();
		// Save runs only if some value changed; the parent table is flagged to reload as well.
		if (this.DataSource.IsAnyValueChanged) {
			this.DataSource.Save();
			((PriorityLevelTableControl)MiscUtils.GetParentControlObject(this, "PriorityLevelTableControl")).DataChanged = true;
			((PriorityLevelTableControl)MiscUtils.GetParentControlObject(this, "PriorityLevelTableControl")).ResetData = true;
		}
		// These flags make Control_PreRender reload the row, and the empty CheckSum lets the next
		// DataBind take the saved record's new checksum.
		DataChanged = true;
		ResetData = true;
		CheckSum = "";
	}

	// The row only shows values, so nothing is read back from it.
	public virtual void GetUIData()
	{
	}

	public virtual void Validate()
	{
	}

	public virtual void Delete()
	{
		// A row never saved has no key to delete.
		if (IsNewRecord) return;
		KeyValue pk = KeyValue.XmlToKey(RecordUniqueId);
		PriorityLevelTable.DeleteRecord(pk);
		((PriorityLevelTableControl)MiscUtils.GetParentControlObject(this, "PriorityLevelTableControl")).DataChanged = true;
		((PriorityLevelTableControl)MiscUtils.GetParentControlObject(this, "PriorityLevelTableControl")).ResetData = true;
	}

	private void Control_PreRender(object sender, System.EventArgs e)
	{
		try {
			DbUtils.StartTransaction();
			// When the page already has an error the row is not reloaded, leaving what is shown as
			// it is.
			if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
			{
				LoadData();
				DataBind();
			}
		} catch (Exception ex) {
			// Any failure is shown as a browser alert instead of failing the request;
			// EndTransaction runs either way.
			MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
		} finally {
			DbUtils.EndTransaction();
		}
	}

	protected override void LoadViewState(object savedState)
	{
		base.LoadViewState(savedState);
		string isNewRecord = (string)ViewState["IsNewRecord"];
		// Empty strings are ignored here, so a CheckSum cleared by SaveData comes back as null on
		// the next post.
		if (isNewRecord != null && isNewRecord.Length > 0) { this.IsNewRecord = Boolean.Parse(isNewRecord); }
		string stringCheckSum = (string)this.ViewState["CheckSum"];
		if (stringCheckSum != null && stringCheckSum.Length > 0) { this.CheckSum = stringCheckSum; }
	}

	protected override object SaveViewState()
	{
		ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
		ViewState["CheckSum"] = this.CheckSum;
		return (base.SaveViewState());
	}

	public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
	{
		PriorityLevelRecord rec = null;
		// A failure to get the record is swallowed; it only matters when the URL has a {
		// placeholder, which needs record values.
		try { rec = this.GetRecord(); } catch (Exception) { }
		if (rec == null && url.IndexOf("{") >= 0)
		{
			throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "velnelio"));
		}
		return ModifyRedirectUrl(url, arg, rec, bEncrypt);
	}

	public PriorityLevelRecord GetRecord()
	{
		// Prefers the loaded record, then reads by the stored key, else throws.
		if (this.DataSource != null) {
			return this.DataSource;
		}
		if (this.RecordUniqueId != null) {
			return PriorityLevelTable.GetRecord(this.RecordUniqueId, true);
		}
		throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "velnelio"));
	}

	#region "Properties"

	public virtual bool IsNewRecord {
		get { return this._IsNewRecord; }
		set { this._IsNewRecord = value; }
	}

	public virtual bool DataChanged {
		get { return this._DataChanged; }
		set { this._DataChanged = value; }
	}

	public virtual bool ResetData {
		get { return this._ResetData; }
		set { this._ResetData = value; }
	}

	public string RecordUniqueId {
		get { return (string)this.ViewState["BasePriorityLevelTableControlRow_Rec"]; }
		set { this.ViewState["BasePriorityLevelTableControlRow_Rec"] = value; }
	}

	public PriorityLevelRecord DataSource {
		get { return this._DataSource; }
		set { this._DataSource = value; }
	}

	public virtual string CheckSum {
		get { return this._checkSum; }
		set { this._checkSum = value; }
	}

	public new BaseApplicationPage Page {
		get { return ((BaseApplicationPage)base.Page); }
	}

	/// <summary>
	/// Looked up by id below this row on every access.
	/// </summary>
	public Literal PriorityLevel {
		get {
			return (Literal)MiscUtils.FindControlRecursively(this, "PriorityLevel");
		}
	}

	#endregion
}

#endregion

}
