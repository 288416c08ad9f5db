/*
 * Edits one role record through a user drop-down and a role text box. LoadData takes the record
 * from the key in view state, else from the Roles query-string value, else makes a new one.
 * DataBind fills the controls and records the key and a checksum. SaveData reloads, checks the
 * checksum and writes the form values back. PreRender reloads and rebinds inside a transaction
 * when flagged, and IsNewRecord, CheckSum and PageIndex are carried in view state.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

using buglog.Business;

namespace buglog.UI.Controls.EditRolesPage
{
  #region "Class BaseRolesRecordControl"

/// <summary>
/// Record control that edits the role ?Roles= names, or a new role when the page has no such
/// parameter: the user it belongs to and the role's name.
/// </summary>
public class BaseRolesRecordControl : BaseApplicationRecordControl
{
    public BaseRolesRecordControl()
    {
        this.PreRender += new EventHandler(Control_PreRender);
    }

    // Read data from database. To customize, override this method in RolesRecordControl.
    public virtual void LoadData()
    {
        // On a postback the key from view state wins over the query string.
        if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
        {
            this.DataSource = (RolesRecord)RolesTable.Instance.GetRecordData(this.RecordUniqueId, true);
            return;
        }
        string recId = Page.Request.QueryString["Roles"];
        if (recId == null || recId.Length == 0)
        {
            this.DataSource = new RolesRecord();
            return;
        }
        // The raw parameter value goes into session under SelectedID before any conversion.
        HttpContext.Current.Session["SelectedID"] = recId;
        // A plain key value is parsed by the primary key and turned into its XML form, so
        // GetRecordData always gets the XML key; for example, ?Roles=5 is converted before the
        // lookup.
        if (!KeyValue.IsXmlKey(recId))
        {
            recId = RolesTable.Instance.TableDefinition.PrimaryKey.ParseValue(recId).ToXmlString();
        }
        this.DataSource = (RolesRecord)RolesTable.Instance.GetRecordData(recId, true);
    }

    public override void DataBind()
    {
        base.DataBind();
        if (this.DataSource == null)
        {
            return;
        }
        // The checksum is taken only when none is held, so later binds keep the one from the first
        // bind.
        if (this.DataSource.GetCheckSumValue() != null && (this.CheckSum == null || this.CheckSum.Trim().Length == 0))
        {
            this.CheckSum = this.DataSource.GetCheckSumValue().Value;
        }

        // The selection is the stored user, the column default for a role not yet in the table, or
        // null, which leaves the please-select item showing.
        if (this.DataSource.UserId0Specified)
            this.PopulateUserId1DropDownList(this.DataSource.UserId0.ToString(), 100);
        else if (!this.DataSource.IsCreated)
            this.PopulateUserId1DropDownList(RolesTable.Instance.UserId0Column.DefaultValue, 100);
        else
            this.PopulateUserId1DropDownList(null, 100);
        if (this.DataSource.RoleSpecified)
            this.Role.Text = this.DataSource.Format(RolesTable.Instance.RoleColumn);
        else
            this.Role.Text = RolesTable.Instance.RoleColumn.Format(RolesTable.Instance.RoleColumn.DefaultValue);

        // IsNewRecord is cleared only for a role that exists; the key stored here drives LoadData
        // on later postbacks.
        this.IsNewRecord = true;
        if (this.DataSource.IsCreated)
        {
            this.IsNewRecord = false;
            this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
        }
    }

    /// <summary>
    /// Reloads the role, rejects the save if another user changed it since it was bound, then
    /// copies the form values in and saves when some field differs (a new role is inserted).
    /// </summary>
    public virtual void SaveData()
    {
        this.LoadData();
        // The check is skipped when either side has no checksum, as for a new role or right after
        // a save.
        if (this.DataSource.GetCheckSumValue() != null && this.CheckSum != null && this.CheckSum.Length > 0 && this.CheckSum != this.DataSource.GetCheckSumValue().Value)
        {
            throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "buglog"));
        }
        this.GetUIData();
        // Only a changed role is written; the flags are set either way so the control rebinds at
        // PreRender.
        if (this.DataSource.IsAnyValueChanged)
        {
            this.DataSource.Save();
        }
        this.DataChanged = true;
        this.ResetData = true;
        this.CheckSum = "";
    }

    public virtual void GetUIData()
    {
        this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.UserId1), RolesTable.Instance.UserId0Column);
        this.DataSource.Parse(this.Role.Text, RolesTable.Instance.RoleColumn);
    }

    // The users, by last name, with the "please select" entry first; a stored value that is not in
    // the list is shown as the first entry.
    protected virtual void PopulateUserId1DropDownList(string selectedValue, int maxItems)
    {
        OrderBy orderBy = new OrderBy(false, true);
        orderBy.Add(BaseUsersTable.LastName, OrderByItem.OrderDir.Asc);
        this.UserId1.Items.Clear();
        foreach (UsersRecord itemValue in BaseUsersTable.GetRecords(new WhereClause(), orderBy, 0, maxItems))
        {
            if (itemValue.UserId0Specified)
            {
                this.UserId1.Items.Add(new ListItem(itemValue.Format(BaseUsersTable.LastName), itemValue.UserId0.ToString()));
            }
        }
        // Only the raw value is tried here; a stored user not in the list is added, formatted and
        // selected, at the top.
        if (selectedValue != null && selectedValue.Length > 0 && !MiscUtils.SetSelectedValue(this.UserId1, selectedValue))
        {
            ListItem extraItem = new ListItem(RolesTable.Instance.UserId0Column.Format(selectedValue), selectedValue);
            extraItem.Selected = true;
            this.UserId1.Items.Insert(0, extraItem);
        }
        // Inserted last at index 0, the please-select item ends up above any extra item.
        this.UserId1.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "buglog"), "--PLEASE_SELECT--"));
    }

    /// <summary>
    /// The single reload and rebind of the request, unless a handler flagged an error.
    /// </summary>
    private void Control_PreRender(object sender, EventArgs e)
    {
        try
        {
            // The transaction is always closed in finally, even when loading or binding throws.
            DbUtils.StartTransaction();
            // With ErrorOnPage set, the posted values stay on screen instead of being reloaded.
            if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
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

    protected override void LoadViewState(object savedState)
    {
        base.LoadViewState(savedState);
        string isNewRecord = (string)ViewState["IsNewRecord"];
        if (isNewRecord != null && isNewRecord.Length > 0)
            this.IsNewRecord = Boolean.Parse(isNewRecord);
        string myCheckSum = (string)ViewState["CheckSum"];
        if (myCheckSum != null && myCheckSum.Length > 0)
            this.CheckSum = myCheckSum;
        // PageIndex is restored only when present, unlike the string values, which also skip empty
        // ones.
        if (ViewState["Page_Index"] != null)
            this.PageIndex = (int)ViewState["Page_Index"];
    }

    protected override object SaveViewState()
    {
        ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
        ViewState["CheckSum"] = this.CheckSum;
        ViewState["Page_Index"] = this.PageIndex;
        return base.SaveViewState();
    }

    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
    {
        RolesRecord rec = null;
        // The exception from GetRecord is swallowed, so a url with no "{" placeholder is returned
        // without a record.
        try
        {
            rec = this.GetRecord();
        }
        catch (Exception)
        {
        }
        if (rec == null && url.IndexOf("{") >= 0)
        {
            throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "buglog"));
        }
        return this.ModifyRedirectUrl(url, arg, rec, bEncrypt);
    }

    /// <summary>
    /// Returns the bound record, else reloads by the stored key, else throws.
    /// </summary>
    public RolesRecord GetRecord()
    {
        if (this.DataSource != null)
            return this.DataSource;
        if (this.RecordUniqueId != null)
            return (RolesRecord)RolesTable.Instance.GetRecordData(this.RecordUniqueId, true);
        throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "buglog"));
    }

    #region "Properties"

    public RolesRecord DataSource { get; set; }

    public bool DataChanged { get; set; }

    public bool ResetData { get; set; }

    /// <summary>
    /// Has no initializer, so it is false until DataBind or the restored view state sets it.
    /// </summary>
    public bool IsNewRecord { get; set; }

    public string CheckSum { get; set; }

    public int PageIndex { get; set; }

    public int TotalPages { get; set; }

    public string RecordUniqueId
    {
        // The key is kept in view state under a name specific to this class.
        get { return (string)this.ViewState["BaseRolesRecordControl_Rec"]; }
        set { this.ViewState["BaseRolesRecordControl_Rec"] = value; }
    }

    public new BaseApplicationPage Page
    {
        get { return (BaseApplicationPage)base.Page; }
    }

    /// <summary>
    /// Searches the children by ID on every access; nothing is cached.
    /// </summary>
    public System.Web.UI.WebControls.DropDownList UserId1
    {
        get { return (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "UserId1"); }
    }

    public System.Web.UI.WebControls.TextBox Role
    {
        get { return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "Role"); }
    }

    public System.Web.UI.WebControls.Literal RolesTitle
    {
        get { return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "RolesTitle"); }
    }

    #endregion
}

  #endregion

  #region "Class RolesRecordControl"

/// <summary>
/// Control RolesRecordControl ID=RolesRecordControl. A place for custom code; the logic is in
/// BaseRolesRecordControl.
/// </summary>
public class RolesRecordControl : BaseRolesRecordControl
{
}

  #endregion
}
