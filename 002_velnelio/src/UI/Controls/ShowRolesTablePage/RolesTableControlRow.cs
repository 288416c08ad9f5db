/*
 * Displays one role, its name and its user, as a row of the roles list, and keeps the state needed
 * to reload it across postbacks. The record sits in DataSource, its key is kept in view state as
 * RecordUniqueId, and CheckSum holds the checksum from when the row was first shown. On PreRender
 * the row reads the record again by that key and rebinds it, but only after a refresh or when a
 * flag asks for it. SaveData and Delete act on RolesTable through the key, then flag the enclosing
 * RolesTableControl so the list reloads.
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

namespace velnelio.UI.Controls.ShowRolesTablePage
{
#region "Section 2: Place your customizations here."

/// <summary>
/// Adds no members of its own, so all behaviour comes from BaseRolesTableControlRow.
/// </summary>
public class RolesTableControlRow : BaseRolesTableControlRow
{
}

#endregion

#region "Base Class Definition"

/// <summary>
/// One role of the list: its name and its user.
/// </summary>
public class BaseRolesTableControlRow : BaseApplicationRecordControl
{
	private bool _DataChanged = false;
	private bool _ResetData = false;
	/// <summary>
	/// Remains true until DataBind finds a record that already exists; Delete ignores the row while
	/// it holds.
	/// </summary>
	private bool _IsNewRecord = true;
	private RolesRecord _DataSource;
	/// <summary>
	/// Checksum captured at first display, used by SaveData to notice a change made meanwhile.
	/// </summary>
	private string _checkSum;

	public BaseRolesTableControlRow()
	{
		this.PreRender += new EventHandler(Control_PreRender);
	}

	public virtual void LoadData()
	{
		// A missing or empty key yields a fresh record, so the row shows defaults and stays marked
		// as new.
		if (RecordUniqueId != null && RecordUniqueId.Length > 0)
			this.DataSource = RolesTable.GetRecord(this.RecordUniqueId, true);
		else
			this.DataSource = new RolesRecord();
	}

	// Shows the record's values.
	public override void DataBind()
	{
		base.DataBind();
		if (this.DataSource == null) {
			return;
		}
		if (this.DataSource.GetCheckSumValue() != null) {
			// A checksum restored from view state is not overwritten, so SaveData can still
			// compare it with the database's value.
			if (this.CheckSum == null || this.CheckSum.Trim().Length == 0) {
				this.CheckSum = this.DataSource.GetCheckSumValue().Value;
			}
		}

		if (this.DataSource.RoleSpecified) {
			string formattedValue = this.DataSource.Format(velnelio.Business.BaseRolesTable.Role);
			this.Role.Text = System.Web.HttpUtility.HtmlEncode(formattedValue);
		} else {
			// Unset values fall back to the column's formatted default.
			this.Role.Text = velnelio.Business.BaseRolesTable.Role.Format(velnelio.Business.BaseRolesTable.Role.DefaultValue);
		}
		if (this.Role.Text == null || this.Role.Text.Trim().Length == 0) {
			// A blank value is replaced by a non-breaking space so the cell is not rendered empty.
			this.Role.Text = "&nbsp;";
		}

		// The UserId0 column is shown in the UserId1 control.
		if (this.DataSource.UserId0Specified) {
			string formattedValue = this.DataSource.Format(velnelio.Business.BaseRolesTable.UserId0);
			this.UserId1.Text = System.Web.HttpUtility.HtmlEncode(formattedValue);
		} else {
			this.UserId1.Text = velnelio.Business.BaseRolesTable.UserId0.Format(velnelio.Business.BaseRolesTable.UserId0.DefaultValue);
		}
		if (this.UserId1.Text == null || this.UserId1.Text.Trim().Length == 0) {
			this.UserId1.Text = "&nbsp;";
		}

		IsNewRecord = true;
		if (this.DataSource.IsCreated) {
			IsNewRecord = false;
			// The key is kept as an XML string, which Delete converts back with KeyValue.XmlToKey.
			RecordUniqueId = this.DataSource.GetID().ToXmlString();
		}
	}

	public virtual void SaveData()
	{
		// Reading the record again lets the checksum test catch a change made since the row was
		// shown; on a mismatch nothing is saved.
		LoadData();
		if (this.DataSource.GetCheckSumValue() != null && this.CheckSum != null && this.CheckSum != this.DataSource.GetCheckSumValue().Value) {
			throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "velnelio"));
		}
		Validate();
		GetUIData();
		// A write happens only when a value changed, and only then is the parent list asked to
		// reload.
		if (this.DataSource.IsAnyValueChanged) {
			this.DataSource.Save();
			((RolesTableControl)MiscUtils.GetParentControlObject(this, "RolesTableControl")).DataChanged = true;
			((RolesTableControl)MiscUtils.GetParentControlObject(this, "RolesTableControl")).ResetData = true;
		}
		DataChanged = true;
		ResetData = true;
		// With CheckSum emptied, the next DataBind takes the new checksum of the saved record.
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
		// An unsaved row has no key, so there is nothing to delete.
		if (IsNewRecord) return;
		KeyValue pk = KeyValue.XmlToKey(RecordUniqueId);
		RolesTable.DeleteRecord(pk);
		((RolesTableControl)MiscUtils.GetParentControlObject(this, "RolesTableControl")).DataChanged = true;
		((RolesTableControl)MiscUtils.GetParentControlObject(this, "RolesTableControl")).ResetData = true;
	}

	private void Control_PreRender(object sender, System.EventArgs e)
	{
		try {
			DbUtils.StartTransaction();
			// Skipped while the page shows an error; any exception is shown as an alert, and the
			// transaction is ended in all cases.
			if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
			{
				LoadData();
				DataBind();
			}
		} catch (Exception ex) {
			MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
		} finally {
			DbUtils.EndTransaction();
		}
	}

	protected override void LoadViewState(object savedState)
	{
		base.LoadViewState(savedState);
		string isNewRecord = (string)ViewState["IsNewRecord"];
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
		RolesRecord rec = null;
		// A record that can't be obtained leaves rec null, which is an error only for a URL
		// containing "{".
		try { rec = this.GetRecord(); } catch (Exception) { }
		if (rec == null && url.IndexOf("{") >= 0)
		{
			throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "velnelio"));
		}
		return ModifyRedirectUrl(url, arg, rec, bEncrypt);
	}

	public RolesRecord GetRecord()
	{
		// Uses the loaded record first, otherwise reads it by key, and throws when it has neither.
		if (this.DataSource != null) {
			return this.DataSource;
		}
		if (this.RecordUniqueId != null) {
			return RolesTable.GetRecord(this.RecordUniqueId, true);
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
		get { return (string)this.ViewState["BaseRolesTableControlRow_Rec"]; }
		set { this.ViewState["BaseRolesTableControlRow_Rec"] = value; }
	}

	public RolesRecord DataSource {
		get { return this._DataSource; }
		set { this._DataSource = value; }
	}

	public virtual string CheckSum {
		get { return this._checkSum; }
		set { this._checkSum = value; }
	}

	/// <summary>
	/// Throws InvalidCastException if the hosting page is not a BaseApplicationPage.
	/// </summary>
	public new BaseApplicationPage Page {
		get { return ((BaseApplicationPage)base.Page); }
	}

	public Literal Role {
		get {
			return (Literal)MiscUtils.FindControlRecursively(this, "Role");
		}
	}

	public Literal UserId1 {
		get {
			return (Literal)MiscUtils.FindControlRecursively(this, "UserId1");
		}
	}

	public CheckBox RolesRecordRowSelection {
		get {
			return (CheckBox)MiscUtils.FindControlRecursively(this, "RolesRecordRowSelection");
		}
	}

	#endregion
}

#endregion

}
