/*
 * Shows one user record as a row of literal texts and carries that record's key and checksum
 * across postbacks in view state. The parent table sets DataSource and calls DataBind. On later
 * requests, PreRender reads the record again by RecordUniqueId when this row's flags or a page
 * refresh call for it. SaveData and Delete write to UsersTable and set DataChanged and ResetData
 * on the enclosing UsersTableControl, so that table reloads too. The checksum taken at the first
 * bind lets SaveData stop when the stored record no longer matches it.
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

namespace velnelio.UI.Controls.ShowUsersTablePage
{
#region "Section 2: Place your customizations here."

/// <summary>
/// Adds no members of its own, so all behaviour comes from BaseUsersTableControlRow.
/// </summary>
public class UsersTableControlRow : BaseUsersTableControlRow
{
}

#endregion

#region "Base Class Definition"

/// <summary>
/// One user of the list: name, registration date, names, e-mail address, role and task.
/// </summary>
public class BaseUsersTableControlRow : BaseApplicationRecordControl
{
	/// <summary>
	/// Either flag makes PreRender read and bind this row again.
	/// </summary>
	private bool _DataChanged = false;
	private bool _ResetData = false;
	/// <summary>
	/// Stays true until DataBind sees a record that already exists in the table.
	/// </summary>
	private bool _IsNewRecord = true;
	private UsersRecord _DataSource;
	/// <summary>
	/// Checksum of the record as it was first bound; kept in view state and cleared after a save.
	/// </summary>
	private string _checkSum;

	public BaseUsersTableControlRow()
	{
		this.PreRender += new EventHandler(Control_PreRender);
	}

	public virtual void LoadData()
	{
		// With a stored key, the record is read again from UsersTable; without one, an empty new
		// record is created.
		if (RecordUniqueId != null && RecordUniqueId.Length > 0)
			this.DataSource = UsersTable.GetRecord(this.RecordUniqueId, true);
		else
			this.DataSource = new UsersRecord();
	}

	// Shows the record's values.
	public override void DataBind()
	{
		base.DataBind();
		if (this.DataSource == null) {
			return;
		}
		// Only an empty CheckSum is filled in, so the value from the first bind, restored from
		// view state, stays the reference until SaveData clears it.
		if (this.DataSource.GetCheckSumValue() != null) {
			if (this.CheckSum == null || this.CheckSum.Trim().Length == 0) {
				this.CheckSum = this.DataSource.GetCheckSumValue().Value;
			}
		}

		// Every field follows the same pattern. A set value is formatted by the record and
		// HTML-encoded. An unset value shows the column's formatted default. A result that is
		// empty or only whitespace becomes "&nbsp;". The six fields below work the same way.
		if (this.DataSource.UserName0Specified) {
			string formattedValue = this.DataSource.Format(velnelio.Business.BaseUsersTable.UserName0);
			this.UserName1.Text = System.Web.HttpUtility.HtmlEncode(formattedValue);
		} else {
			this.UserName1.Text = velnelio.Business.BaseUsersTable.UserName0.Format(velnelio.Business.BaseUsersTable.UserName0.DefaultValue);
		}
		if (this.UserName1.Text == null || this.UserName1.Text.Trim().Length == 0) {
			this.UserName1.Text = "&nbsp;";
		}

		if (this.DataSource.RegistrationDateSpecified) {
			string formattedValue = this.DataSource.Format(velnelio.Business.BaseUsersTable.RegistrationDate);
			this.RegistrationDate.Text = System.Web.HttpUtility.HtmlEncode(formattedValue);
		} else {
			this.RegistrationDate.Text = velnelio.Business.BaseUsersTable.RegistrationDate.Format(velnelio.Business.BaseUsersTable.RegistrationDate.DefaultValue);
		}
		if (this.RegistrationDate.Text == null || this.RegistrationDate.Text.Trim().Length == 0) {
			this.RegistrationDate.Text = "&nbsp;";
		}

		if (this.DataSource.FirstNameSpecified) {
			string formattedValue = this.DataSource.Format(velnelio.Business.BaseUsersTable.FirstName);
			this.FirstName.Text = System.Web.HttpUtility.HtmlEncode(formattedValue);
		} else {
			this.FirstName.Text = velnelio.Business.BaseUsersTable.FirstName.Format(velnelio.Business.BaseUsersTable.FirstName.DefaultValue);
		}
		if (this.FirstName.Text == null || this.FirstName.Text.Trim().Length == 0) {
			this.FirstName.Text = "&nbsp;";
		}

		if (this.DataSource.LastNameSpecified) {
			string formattedValue = this.DataSource.Format(velnelio.Business.BaseUsersTable.LastName);
			this.LastName.Text = System.Web.HttpUtility.HtmlEncode(formattedValue);
		} else {
			this.LastName.Text = velnelio.Business.BaseUsersTable.LastName.Format(velnelio.Business.BaseUsersTable.LastName.DefaultValue);
		}
		if (this.LastName.Text == null || this.LastName.Text.Trim().Length == 0) {
			this.LastName.Text = "&nbsp;";
		}

		if (this.DataSource.EmailAddressSpecified) {
			string formattedValue = this.DataSource.Format(velnelio.Business.BaseUsersTable.EmailAddress);
			this.EmailAddress.Text = System.Web.HttpUtility.HtmlEncode(formattedValue);
		} else {
			this.EmailAddress.Text = velnelio.Business.BaseUsersTable.EmailAddress.Format(velnelio.Business.BaseUsersTable.EmailAddress.DefaultValue);
		}
		if (this.EmailAddress.Text == null || this.EmailAddress.Text.Trim().Length == 0) {
			this.EmailAddress.Text = "&nbsp;";
		}

		if (this.DataSource.RoleSpecified) {
			string formattedValue = this.DataSource.Format(velnelio.Business.BaseUsersTable.Role);
			this.Role.Text = System.Web.HttpUtility.HtmlEncode(formattedValue);
		} else {
			this.Role.Text = velnelio.Business.BaseUsersTable.Role.Format(velnelio.Business.BaseUsersTable.Role.DefaultValue);
		}
		if (this.Role.Text == null || this.Role.Text.Trim().Length == 0) {
			this.Role.Text = "&nbsp;";
		}

		if (this.DataSource.TaskIDSpecified) {
			string formattedValue = this.DataSource.Format(velnelio.Business.BaseUsersTable.TaskID);
			this.TaskID.Text = System.Web.HttpUtility.HtmlEncode(formattedValue);
		} else {
			this.TaskID.Text = velnelio.Business.BaseUsersTable.TaskID.Format(velnelio.Business.BaseUsersTable.TaskID.DefaultValue);
		}
		if (this.TaskID.Text == null || this.TaskID.Text.Trim().Length == 0) {
			this.TaskID.Text = "&nbsp;";
		}

		// A record that is not yet stored keeps IsNewRecord true and leaves RecordUniqueId
		// unchanged. A stored record gets its key as XML, which LoadData, Delete and GetRecord use
		// later.
		IsNewRecord = true;
		if (this.DataSource.IsCreated) {
			IsNewRecord = false;
			RecordUniqueId = this.DataSource.GetID().ToXmlString();
		}
	}

	public virtual void SaveData()
	{
		// Reads the record again so the checksum comparison uses the values now stored.
		LoadData();
		// If CheckSum was "x" at the first bind and the record now gives "y", the save stops with
		// the localized changed-by-another-user error. No check runs when either checksum is null.
		if (this.DataSource.GetCheckSumValue() != null && this.CheckSum != null && this.CheckSum != this.DataSource.GetCheckSumValue().Value) {
			throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "velnelio"));
		}
		// Both hooks are empty in this class; the record is saved only when it reports a changed
		// value.
		Validate();
		GetUIData();
		if (this.DataSource.IsAnyValueChanged) {
			this.DataSource.Save();
			((UsersTableControl)MiscUtils.GetParentControlObject(this, "UsersTableControl")).DataChanged = true;
			((UsersTableControl)MiscUtils.GetParentControlObject(this, "UsersTableControl")).ResetData = true;
		}
		DataChanged = true;
		ResetData = true;
		// Clearing the checksum lets the next DataBind take the checksum of the saved record.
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
		// A row that was never stored has no key to delete.
		if (IsNewRecord) return;
		// RecordUniqueId holds the key as XML, written there by DataBind.
		KeyValue pk = KeyValue.XmlToKey(RecordUniqueId);
		UsersTable.DeleteRecord(pk);
		((UsersTableControl)MiscUtils.GetParentControlObject(this, "UsersTableControl")).DataChanged = true;
		((UsersTableControl)MiscUtils.GetParentControlObject(this, "UsersTableControl")).ResetData = true;
	}

	private void Control_PreRender(object sender, System.EventArgs e)
	{
		try {
			DbUtils.StartTransaction();
			// Reloads only when there is no page error and a change, a reset or a refresh calls
			// for it. Errors become a script alert, and the transaction always ends.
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
		// SaveViewState stores this as "True" or "False"; an absent or empty value keeps the
		// default of true.
		if (isNewRecord != null && isNewRecord.Length > 0) { this.IsNewRecord = Boolean.Parse(isNewRecord); }
		string stringCheckSum = (string)this.ViewState["CheckSum"];
		// An empty checksum is not restored, so DataBind will take a fresh one.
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
		UsersRecord rec = null;
		// A failure to get the record is ignored here; only a URL with a "{" placeholder needs the
		// record, and that case throws.
		try { rec = this.GetRecord(); } catch (Exception) { }
		if (rec == null && url.IndexOf("{") >= 0)
		{
			throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "velnelio"));
		}
		return ModifyRedirectUrl(url, arg, rec, bEncrypt);
	}

	public UsersRecord GetRecord()
	{
		// Lookup order: the bound record first, then a fresh read by key, then the localized
		// retrieval error.
		if (this.DataSource != null) {
			return this.DataSource;
		}
		if (this.RecordUniqueId != null) {
			return UsersTable.GetRecord(this.RecordUniqueId, true);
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
		// Kept in view state under its own key, so the record key survives postbacks.
		get { return (string)this.ViewState["BaseUsersTableControlRow_Rec"]; }
		set { this.ViewState["BaseUsersTableControlRow_Rec"] = value; }
	}

	public UsersRecord DataSource {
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

	public Literal UserName1 {
		get {
			return (Literal)MiscUtils.FindControlRecursively(this, "UserName1");
		}
	}

	public Literal RegistrationDate {
		get {
			return (Literal)MiscUtils.FindControlRecursively(this, "RegistrationDate");
		}
	}

	public Literal FirstName {
		get {
			return (Literal)MiscUtils.FindControlRecursively(this, "FirstName");
		}
	}

	public Literal LastName {
		get {
			return (Literal)MiscUtils.FindControlRecursively(this, "LastName");
		}
	}

	public Literal EmailAddress {
		get {
			return (Literal)MiscUtils.FindControlRecursively(this, "EmailAddress");
		}
	}

	public Literal Role {
		get {
			return (Literal)MiscUtils.FindControlRecursively(this, "Role");
		}
	}

	public Literal TaskID {
		get {
			return (Literal)MiscUtils.FindControlRecursively(this, "TaskID");
		}
	}

	public CheckBox UsersRecordRowSelection {
		get {
			return (CheckBox)MiscUtils.FindControlRecursively(this, "UsersRecordRowSelection");
		}
	}

	#endregion
}

#endregion

}
