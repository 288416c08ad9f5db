/*
 * Binds one BugsTraceRecord to the text boxes and drop-downs of a grid row, then reads the values
 * back to save or delete that record. LoadData picks the record by the key held in view state, or
 * makes a new one. DataBind fills the controls and records the key and a checksum. SaveData and
 * Delete write to the table and set flags on the row and on the parent BugsTraceTableControl1. The
 * PreRender handler reads those flags, then reloads and rebinds inside a transaction. IsNewRecord
 * and CheckSum survive postbacks through SaveViewState and LoadViewState, and RecordUniqueId is
 * kept in view state directly.
 */
#region "Imports"

using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

using buglog.Business;
using buglog.Data;

#endregion

namespace buglog.UI.Controls.EditBugsTraceTablePage
{
  #region "Class BaseBugsTraceTableControl1Row"

/// <summary>
/// One editable row of the bug grid: a BugsTraceRecord shown in text boxes and drop-downs. The
/// record key lives in the view state, and a checksum kept across postbacks stops a save over
/// another user's change. The table control saves or deletes the rows.
/// </summary>
public class BaseBugsTraceTableControl1Row : BaseApplicationRecordControl
{
    /// <summary>
    /// Control_Init is empty and virtual, so a subclass can override it to run code at Init;
    /// PreRender drives the reload after postback handlers have run.
    /// </summary>
    public BaseBugsTraceTableControl1Row()
    {
        this.Init += new EventHandler(Control_Init);
        this.PreRender += new EventHandler(Control_PreRender);
    }

    protected virtual void Control_Init(object sender, EventArgs e)
    {
    }

    // A row without a stored key binds to a new, empty record.
    public virtual void LoadData()
    {
        // RecordUniqueId is stored in view state by DataBind, so on a postback the row reloads the
        // same record it showed before.
        if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
        {
            this.DataSource = BaseBugsTraceTable.GetRecord(this.RecordUniqueId, true);
            return;
        }
        this.DataSource = new BugsTraceRecord();
    }

    /// <summary>
    /// Fills every field from DataSource; a field without a value shows the column default.
    /// </summary>
    public override void DataBind()
    {
        // The base binding runs before the null check, so it still runs when there is no record to
        // show.
        base.DataBind();

        if (this.DataSource == null)
        {
            return;
        }

        // The checksum is taken only when none is held, so the value from the first bind (restored
        // from view state on later postbacks) is the one SaveData compares against.
        if (this.DataSource.GetCheckSumValue() != null)
        {
            if (this.CheckSum == null || this.CheckSum.Trim().Length == 0)
            {
                this.CheckSum = this.DataSource.GetCheckSumValue().Value;
            }
        }

        // Each drop-down chooses its selection three ways: the stored value, the column default
        // for a record not yet in the table, or null for an existing record with the field unset.
        // With null nothing is selected, so the list shows its first entry, the please-select
        // item. The 100 caps how many user rows are read.
        if (this.DataSource.AssignedToSpecified)
            this.PopulateAssignedTo1DropDownList(this.DataSource.AssignedTo.ToString(), 100);
        else if (!this.DataSource.IsCreated)
            this.PopulateAssignedTo1DropDownList(BaseBugsTraceTable.AssignedTo.DefaultValue, 100);
        else
            this.PopulateAssignedTo1DropDownList(null, 100);

        if (this.DataSource.FixedBySpecified)
            this.PopulateFixedBy1DropDownList(this.DataSource.FixedBy.ToString(), 100);
        else if (!this.DataSource.IsCreated)
            this.PopulateFixedBy1DropDownList(BaseBugsTraceTable.FixedBy.DefaultValue, 100);
        else
            this.PopulateFixedBy1DropDownList(null, 100);

        if (this.DataSource.UserId0Specified)
            this.PopulateUserId2DropDownList(this.DataSource.UserId0.ToString(), 100);
        else if (!this.DataSource.IsCreated)
            this.PopulateUserId2DropDownList(BaseBugsTraceTable.UserId0.DefaultValue, 100);
        else
            this.PopulateUserId2DropDownList(null, 100);

        // Priority and Status are passed as stored strings, while the id columns above go through
        // ToString.
        if (this.DataSource.PrioritySpecified)
            this.PopulatePriority1DropDownList(this.DataSource.Priority, 100);
        else if (!this.DataSource.IsCreated)
            this.PopulatePriority1DropDownList(BaseBugsTraceTable.Priority.DefaultValue, 100);
        else
            this.PopulatePriority1DropDownList(null, 100);

        if (this.DataSource.StatusSpecified)
            this.PopulateStatus1DropDownList(this.DataSource.Status, 100);
        else if (!this.DataSource.IsCreated)
            this.PopulateStatus1DropDownList(BaseBugsTraceTable.Status.DefaultValue, 100);
        else
            this.PopulateStatus1DropDownList(null, 100);

        // Text boxes have only two cases: an unset field shows the formatted column default, even
        // on a record that already exists.
        if (this.DataSource.BugDescriptionSpecified)
            this.BugDescription1.Text = this.DataSource.Format(BaseBugsTraceTable.BugDescription);
        else
            this.BugDescription1.Text = BaseBugsTraceTable.BugDescription.Format(BaseBugsTraceTable.BugDescription.DefaultValue);

        if (this.DataSource.Data0Specified)
            this.Data2.Text = this.DataSource.Format(BaseBugsTraceTable.Data0);
        else
            this.Data2.Text = BaseBugsTraceTable.Data0.Format(BaseBugsTraceTable.Data0.DefaultValue);

        if (this.DataSource.EnviromentSpecified)
            this.Enviroment1.Text = this.DataSource.Format(BaseBugsTraceTable.Enviroment);
        else
            this.Enviroment1.Text = BaseBugsTraceTable.Enviroment.Format(BaseBugsTraceTable.Enviroment.DefaultValue);

        if (this.DataSource.NoteSpecified)
            this.Note1.Text = this.DataSource.Format(BaseBugsTraceTable.Note);
        else
            this.Note1.Text = BaseBugsTraceTable.Note.Format(BaseBugsTraceTable.Note.DefaultValue);

        if (this.DataSource.StepsToReproduceSpecified)
            this.StepsToReproduce1.Text = this.DataSource.Format(BaseBugsTraceTable.StepsToReproduce);
        else
            this.StepsToReproduce1.Text = BaseBugsTraceTable.StepsToReproduce.Format(BaseBugsTraceTable.StepsToReproduce.DefaultValue);

        // IsNewRecord is reset on every bind and cleared only for a record that exists in the
        // table; the key stored here is what LoadData and Delete use on the next postback.
        this.IsNewRecord = true;
        if (this.DataSource.IsCreated)
        {
            this.IsNewRecord = false;
            this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
        }
    }

    /// <summary>
    /// Reloads the row's record, rejects the save if another user changed it since it was bound,
    /// copies the form values in and saves when some field differs (a new row is inserted).
    /// </summary>
    public virtual void SaveData()
    {
        // The record is reloaded from the table instead of reusing DataSource, so the checksum
        // comparison sees the row as it is stored now.
        this.LoadData();

        // The check is skipped when the record has no checksum or the row holds none, as for a new
        // row or right after a save cleared it.
        if (this.DataSource.GetCheckSumValue() != null && this.CheckSum != null && this.CheckSum.Length > 0 && this.CheckSum != this.DataSource.GetCheckSumValue().Value)
        {
            throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "buglog"));
        }

        // Validate is empty and virtual here; it runs before the form values are copied into the
        // record.
        this.Validate();
        this.GetUIData();

        // Only a changed record is written and flags the parent; the row's own flags below are set
        // either way, so it rebinds at PreRender even when nothing was written.
        if (this.DataSource.IsAnyValueChanged)
        {
            this.DataSource.Save();
            // The cast requires the row to sit inside a control of type BugsTraceTableControl1
            // found under that ID.
            BugsTraceTableControl1 parentControl = (BugsTraceTableControl1)MiscUtils.GetParentControlObject(this, "BugsTraceTableControl1");
            parentControl.DataChanged = true;
            parentControl.ResetData = true;
        }

        this.DataChanged = true;
        this.ResetData = true;
        // Clearing the checksum makes the next DataBind take a fresh one from the saved record.
        this.CheckSum = "";
    }

    /// <summary>
    /// Copies every field into DataSource. Drop-down values are read from the request, so the
    /// "please select" entry becomes an empty value.
    /// </summary>
    public virtual void GetUIData()
    {
        this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.AssignedTo1), BaseBugsTraceTable.AssignedTo);
        this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.FixedBy1), BaseBugsTraceTable.FixedBy);
        this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.UserId2), BaseBugsTraceTable.UserId0);
        this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.Priority1), BaseBugsTraceTable.Priority);
        this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.Status1), BaseBugsTraceTable.Status);
        // Text boxes are read from their Text, which ASP.NET has already filled from the posted
        // form.
        this.DataSource.Parse(this.BugDescription1.Text, BaseBugsTraceTable.BugDescription);
        this.DataSource.Parse(this.Data2.Text, BaseBugsTraceTable.Data0);
        this.DataSource.Parse(this.Enviroment1.Text, BaseBugsTraceTable.Enviroment);
        this.DataSource.Parse(this.Note1.Text, BaseBugsTraceTable.Note);
        this.DataSource.Parse(this.StepsToReproduce1.Text, BaseBugsTraceTable.StepsToReproduce);
    }

    public virtual void Validate()
    {
    }

    public virtual void Delete()
    {
        // A new row has no stored record, so nothing is deleted and the parent is not flagged.
        if (this.IsNewRecord)
        {
            return;
        }

        // The key is rebuilt from the XML string that DataBind stored in view state.
        KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
        BaseBugsTraceTable.DeleteRecord(pk);

        BugsTraceTableControl1 parentControl = (BugsTraceTableControl1)MiscUtils.GetParentControlObject(this, "BugsTraceTableControl1");
        parentControl.DataChanged = true;
        parentControl.ResetData = true;
    }

    /// <summary>
    /// A row that a handler flagged reloads and rebinds itself here, unless an error was reported.
    /// </summary>
    private void Control_PreRender(object sender, EventArgs e)
    {
        try
        {
            // The transaction is always closed in finally, even when loading or binding throws.
            DbUtils.StartTransaction();
            // The row reloads only on a refresh or after SaveData or Delete set the flags; with
            // ErrorOnPage set it keeps the posted values on screen.
            if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
            {
                this.LoadData();
                this.DataBind();
            }
        }
        catch (Exception ex)
        {
            // Errors become a script alert under the key BUTTON_CLICK_MESSAGE instead of failing
            // the request.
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
        // Both values are stored as strings; a missing or empty entry leaves the property as it
        // was, so IsNewRecord keeps its default of true.
        string isNewRecord = (string)ViewState["IsNewRecord"];
        if (isNewRecord != null && isNewRecord.Length > 0)
        {
            this.IsNewRecord = Boolean.Parse(isNewRecord);
        }
        string myCheckSum = (string)ViewState["CheckSum"];
        if (myCheckSum != null && myCheckSum.Length > 0)
        {
            this.CheckSum = myCheckSum;
        }
    }

    protected override object SaveViewState()
    {
        // These are written before base.SaveViewState so they are part of the returned state.
        ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
        ViewState["CheckSum"] = this.CheckSum;
        return base.SaveViewState();
    }

    // The users, by last name, with the "please select" entry first; a stored value that is not
    // in the list is shown as the first entry.
    protected virtual void PopulateAssignedTo1DropDownList(string selectedValue, int maxItems)
    {
        // An empty WhereClause reads all users, capped at maxItems and sorted by last name.
        WhereClause wc = new WhereClause();
        OrderBy orderBy = new OrderBy(false, true);
        orderBy.Add(BaseUsersTable.LastName, OrderByItem.OrderDir.Asc);
        this.AssignedTo1.Items.Clear();
        foreach (UsersRecord itemValue in BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems))
        {
            // Users without an id are left out, since the id is the item value.
            if (itemValue.UserId0Specified)
            {
                this.AssignedTo1.Items.Add(new ListItem(itemValue.Format(BaseUsersTable.LastName), itemValue.UserId0.ToString()));
            }
        }
        this.SelectOrInsert(this.AssignedTo1, selectedValue, BaseBugsTraceTable.AssignedTo);
    }

    // The users, by last name, with the "please select" entry first; a stored value that is not
    // in the list is shown as the first entry.
    protected virtual void PopulateFixedBy1DropDownList(string selectedValue, int maxItems)
    {
        WhereClause wc = new WhereClause();
        OrderBy orderBy = new OrderBy(false, true);
        orderBy.Add(BaseUsersTable.LastName, OrderByItem.OrderDir.Asc);
        this.FixedBy1.Items.Clear();
        foreach (UsersRecord itemValue in BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems))
        {
            if (itemValue.UserId0Specified)
            {
                this.FixedBy1.Items.Add(new ListItem(itemValue.Format(BaseUsersTable.LastName), itemValue.UserId0.ToString()));
            }
        }
        this.SelectOrInsert(this.FixedBy1, selectedValue, BaseBugsTraceTable.FixedBy);
    }

    // The users, by last name, with the "please select" entry first; a stored value that is not
    // in the list is shown as the first entry.
    protected virtual void PopulateUserId2DropDownList(string selectedValue, int maxItems)
    {
        WhereClause wc = new WhereClause();
        OrderBy orderBy = new OrderBy(false, true);
        orderBy.Add(BaseUsersTable.LastName, OrderByItem.OrderDir.Asc);
        this.UserId2.Items.Clear();
        foreach (UsersRecord itemValue in BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems))
        {
            if (itemValue.UserId0Specified)
            {
                this.UserId2.Items.Add(new ListItem(itemValue.Format(BaseUsersTable.LastName), itemValue.UserId0.ToString()));
            }
        }
        this.SelectOrInsert(this.UserId2, selectedValue, BaseBugsTraceTable.UserId0);
    }

    protected virtual void PopulatePriority1DropDownList(string selectedValue, int maxItems)
    {
        this.Priority1.Items.Clear();
        // A fixed list whose text and value are the same strings.
        this.Priority1.Items.Add(new ListItem("Critical", "Critical"));
        this.Priority1.Items.Add(new ListItem("High", "High"));
        this.Priority1.Items.Add(new ListItem("Medum", "Medum"));
        this.Priority1.Items.Add(new ListItem("Low", "Low"));
        this.SelectOrInsert(this.Priority1, selectedValue, BaseBugsTraceTable.Priority);
    }

    protected virtual void PopulateStatus1DropDownList(string selectedValue, int maxItems)
    {
        this.Status1.Items.Clear();
        this.Status1.Items.Add(new ListItem("Open", "Open"));
        this.Status1.Items.Add(new ListItem("Fixed", "Fixed"));
        this.Status1.Items.Add(new ListItem("Closed", "Closed"));
        this.SelectOrInsert(this.Status1, selectedValue, BaseBugsTraceTable.Status);
    }

    // Selects selectedValue (or its formatted text) in list, adding it first when it is missing,
    // and puts the "please select" entry at the top.
    private void SelectOrInsert(DropDownList list, string selectedValue, BaseColumn col)
    {
        // The raw value is tried first, then its formatted form; only when neither selects an item
        // is an extra one added. Example: a stored user id not among the first 100 users gets an
        // item showing the formatted id, selected, at the top.
        if (selectedValue != null && selectedValue.Length > 0 && !MiscUtils.SetSelectedValue(list, selectedValue) && !MiscUtils.SetSelectedValue(list, col.Format(selectedValue)))
        {
            ListItem extraItem = new ListItem(col.Format(selectedValue), selectedValue);
            extraItem.Selected = true;
            list.Items.Insert(0, extraItem);
        }
        // Inserted last at index 0, the please-select item ends up above any extra item.
        list.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "buglog"), "--PLEASE_SELECT--"));
    }

    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
    {
        BugsTraceRecord rec = null;
        // The exception from GetRecord is swallowed, so a url without placeholders is still
        // returned; only a url containing "{" needs the record.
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
    /// Returns the bound record first, otherwise reloads it by the stored key, and throws when
    /// there is neither.
    /// </summary>
    public BugsTraceRecord GetRecord()
    {
        if (this.DataSource != null)
        {
            return this.DataSource;
        }
        if (this.RecordUniqueId != null)
        {
            return BaseBugsTraceTable.GetRecord(this.RecordUniqueId, true);
        }
        throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "buglog"));
    }

    #region "Properties"

    /// <summary>
    /// Starts true and stays so until DataBind or the restored view state says the record exists.
    /// </summary>
    public virtual bool IsNewRecord { get; set; } = true;

    /// <summary>
    /// DataChanged and ResetData are set by SaveData and Delete and read at PreRender; they are not
    /// in view state, so they last one request.
    /// </summary>
    public virtual bool DataChanged { get; set; }

    public virtual bool ResetData { get; set; }

    public virtual string CheckSum { get; set; }

    public BugsTraceRecord DataSource { get; set; }

    public string RecordUniqueId
    {
        // The key is kept in view state under a name specific to this class.
        get { return (string)this.ViewState["BaseBugsTraceTableControl1Row_Rec"]; }
        set { this.ViewState["BaseBugsTraceTableControl1Row_Rec"] = value; }
    }

    public new BaseApplicationPage Page
    {
        get { return (BaseApplicationPage)base.Page; }
    }

    /// <summary>
    /// Each of these properties searches the children by ID again on every access; nothing is
    /// cached.
    /// </summary>
    public System.Web.UI.WebControls.CheckBox BugsTraceRecordRowSelection1
    {
        get { return (System.Web.UI.WebControls.CheckBox)MiscUtils.FindControlRecursively(this, "BugsTraceRecordRowSelection1"); }
    }

    public System.Web.UI.WebControls.DropDownList AssignedTo1
    {
        get { return (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "AssignedTo1"); }
    }

    public System.Web.UI.WebControls.DropDownList FixedBy1
    {
        get { return (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "FixedBy1"); }
    }

    public System.Web.UI.WebControls.DropDownList UserId2
    {
        get { return (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "UserId2"); }
    }

    public System.Web.UI.WebControls.DropDownList Priority1
    {
        get { return (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "Priority1"); }
    }

    public System.Web.UI.WebControls.DropDownList Status1
    {
        get { return (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "Status1"); }
    }

    public System.Web.UI.WebControls.TextBox BugDescription1
    {
        get { return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "BugDescription1"); }
    }

    public System.Web.UI.WebControls.TextBox Data2
    {
        get { return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "Data2"); }
    }

    public System.Web.UI.WebControls.TextBox Enviroment1
    {
        get { return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "Enviroment1"); }
    }

    public System.Web.UI.WebControls.TextBox Note1
    {
        get { return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "Note1"); }
    }

    public System.Web.UI.WebControls.TextBox StepsToReproduce1
    {
        get { return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "StepsToReproduce1"); }
    }

    #endregion
}

  #endregion
}
