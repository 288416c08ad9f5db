/*
 * Displays one read-only row of a bug-trace listing. The row holds a BugsTraceRecord, fetched
 * through BaseBugsTraceTable by the key kept in view state or created blank, and writes ten of its
 * fields into literals as HTML-encoded text cut at 100 characters. Four longer text fields become
 * links whose mouse-over asks a page method for the full value. PreRender runs LoadData then
 * DataBind inside a transaction whenever a refresh, change or reset is flagged. SaveData and
 * Delete write through BaseBugsTraceTable and flag the parent BugsTraceTableControl1 to reload,
 * while a checksum carried in view state refuses a save over another user's edit.
 */
namespace buglog.UI.Controls.BugsTraceWebReport
{
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using buglog;
using buglog.Business;
using buglog.Data;
using BaseClasses;
using BaseClasses.Web.UI.WebControls;
using BaseClasses.Data;
using BaseClasses.Utils;
using Register = BaseClasses.Web.UI.Register;
using OptionList = BaseClasses.Web.UI.WebControls.OptionList;
using CheckBoxList = BaseClasses.Web.UI.WebControls.CheckBoxList;

/// <summary>
/// Holds all row behavior; most members are virtual so a subclass such as BugsTraceTableControl1Row
/// can override one step without copying the rest.
/// </summary>
public class BaseBugsTraceTableControl1Row : BaseApplicationRecordControl
{
    
    

#region Class Constructor
    
    /// <summary>
    /// The Init and Load hooks are empty, so all loading happens in PreRender, which runs after
    /// postback events such as SaveData or Delete have set their flags.
    /// </summary>
    public BaseBugsTraceTableControl1Row()
    {
        // Initialize Event handlers
        this.Init += new EventHandler(this.Control_Init);
        this.Load += new EventHandler(this.Control_Load);
        this.PreRender += new EventHandler(this.Control_PreRender);
    }

#endregion
    
#region Event Handlers

    protected virtual void Control_Init(object sender, EventArgs e)
    {
    }
    
    protected virtual void Control_Load(object sender, EventArgs e)
    {
    }
    
    /// <summary>
    /// Sets DataSource from RecordUniqueId: a non-empty key fetches the stored record, while a null
    /// or empty key yields a new BugsTraceRecord rather than a null source.
    /// </summary>
    public virtual void LoadData()
    {
        if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
            this.DataSource = BaseBugsTraceTable.GetRecord(this.RecordUniqueId, true);
        else
            this.DataSource = new BugsTraceRecord();
    }
    
    public override void DataBind()
    {
        // Base binding runs first, and the row's own literals are then overwritten below.
        base.DataBind();

        // Without a record there is nothing to show, and the literals keep whatever text they
        // already had.
        if (this.DataSource == null)
            return;

        // The checksum is taken only when none is held yet, so the value captured at first load,
        // and restored from view state on postback, is the one SaveData later compares.
        if (this.DataSource.GetCheckSumValue() != null)
        {
            if (this.CheckSum == null || this.CheckSum.Trim().Length == 0)
                this.CheckSum = this.DataSource.GetCheckSumValue().Value;
        }        
        
        // For the AssignedTo record control
        if (this.DataSource.AssignedToSpecified)
        {
            // Every field follows the same path: format the stored value, HTML-encode it, then cut
            // it to 100 characters with a trailing "..."; an unset field shows its formatted
            // default instead.
            string formattedValue = this.DataSource.Format(BaseBugsTraceTable.AssignedTo);

                    // Encoding happens before the length test, so the 100 limit counts encoded
                    // characters. "&" counts as 5 ("&amp;").
                    formattedValue = HttpUtility.HtmlEncode(formattedValue);

            if (formattedValue != null)
            {
                int length = formattedValue.Length;

                if (length > 100)
                    length = 100;

                // Example: 250 encoded characters give a length of 100 and show the first 100 plus
                // "..."; 40 characters pass unchanged; exactly 100 characters also get "..."
                // because only the clamped length is tested.
                if (length == 100)
                {
                    formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, length));
                    formattedValue += "...";
                }
            }        
            this.AssignedTo1.Text = formattedValue;
        }
        else
            this.AssignedTo1.Text = BaseBugsTraceTable.AssignedTo.Format(BaseBugsTraceTable.AssignedTo.DefaultValue);

        // A blank value becomes a non-breaking space so the rendered table cell is not empty.
        if (this.AssignedTo1.Text == null || this.AssignedTo1.Text.Trim().Length == 0)
            this.AssignedTo1.Text = "&nbsp;";

        // For the BugDescription record control
        if (this.DataSource.BugDescriptionSpecified)
        {
            // BugDescription uses the rollover form that Enviroment, Note and StepsToReproduce
            // share.
            string formattedValue = this.DataSource.Format(BaseBugsTraceTable.BugDescription);

                    formattedValue = HttpUtility.HtmlEncode(formattedValue);

            if (formattedValue != null)
            {
                // At 100 or more encoded characters the text becomes a link; shorter text is shown
                // as encoded.
                int threshold = 100;
                int length = formattedValue.Length;

                if (length > 100)
                    length = 100;

                if (formattedValue.Length >= threshold)
                {
                // The link's mouse-over schedules delayRolloverPopup with a
                // PageMethods.GetRecordFieldValue call that names the record type, the record ID
                // and the field, so the full value is fetched when needed. Each backslash in the
                // ID becomes four because the ID sits inside two levels of quoted script strings.
                formattedValue = "<a OnClick='gPersist=true;' OnMouseOut='detailRolloverPopupClose();'" +
                    "OnMouseOver='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"buglog.Business.BugsTraceTable, App_Code\\\"," +
                    "\\\"" + this.DataSource.GetID().ToString().Replace("\\", "\\\\\\\\") + "\\\", \\\"BugDescription\\\", \\\"Bug Description\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>"
                        + NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, length));
                // Inside the link branch the encoded length is at least 100, so length is 100
                // here. Example: 250 characters give a link around the first 100 followed by
                // "...</a>".
                if (length == 100)
                    formattedValue += "...</a>";
                else
                    formattedValue += "</a>";
                }

                else if (length == 100)
                {
                    formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, length));
                    formattedValue += "...";
                }
            }        
            this.BugDescription1.Text = formattedValue;
        }
        else
            this.BugDescription1.Text = BaseBugsTraceTable.BugDescription.Format(BaseBugsTraceTable.BugDescription.DefaultValue);

        if (this.BugDescription1.Text == null || this.BugDescription1.Text.Trim().Length == 0)
            this.BugDescription1.Text = "&nbsp;";

        // For the Data0 record control
        if (this.DataSource.Data0Specified)
        {
            // The Data0 field is written to the Data2 literal, so a change to one name must follow
            // the other.
            string formattedValue = this.DataSource.Format(BaseBugsTraceTable.Data0);

                    formattedValue = HttpUtility.HtmlEncode(formattedValue);

            if (formattedValue != null)
            {
                int length = formattedValue.Length;

                if (length > 100)
                    length = 100;

                if (length == 100)
                {
                    formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, length));
                    formattedValue += "...";
                }
            }        
            this.Data2.Text = formattedValue;
        }
        else
            this.Data2.Text = BaseBugsTraceTable.Data0.Format(BaseBugsTraceTable.Data0.DefaultValue);

        if (this.Data2.Text == null || this.Data2.Text.Trim().Length == 0)
            this.Data2.Text = "&nbsp;";

        // For the Enviroment record control
        if (this.DataSource.EnviromentSpecified)
        {
            // Same rollover rule as BugDescription; the popup requests the Enviroment field.
            string formattedValue = this.DataSource.Format(BaseBugsTraceTable.Enviroment);

                    formattedValue = HttpUtility.HtmlEncode(formattedValue);

            if (formattedValue != null)
            {
                int threshold = 100;
                int length = formattedValue.Length;

                if (length > 100)
                    length = 100;

                if (formattedValue.Length >= threshold)
                {
                formattedValue = "<a OnClick='gPersist=true;' OnMouseOut='detailRolloverPopupClose();'" +
                    "OnMouseOver='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"buglog.Business.BugsTraceTable, App_Code\\\"," +
                    "\\\"" + this.DataSource.GetID().ToString().Replace("\\", "\\\\\\\\") + "\\\", \\\"Enviroment\\\", \\\"Enviroment\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>"
                        + NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, length));
                if (length == 100)
                    formattedValue += "...</a>";
                else
                    formattedValue += "</a>";
                }

                else if (length == 100)
                {
                    formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, length));
                    formattedValue += "...";
                }
            }        
            this.Enviroment1.Text = formattedValue;
        }
        else
            this.Enviroment1.Text = BaseBugsTraceTable.Enviroment.Format(BaseBugsTraceTable.Enviroment.DefaultValue);

        if (this.Enviroment1.Text == null || this.Enviroment1.Text.Trim().Length == 0)
            this.Enviroment1.Text = "&nbsp;";

        // For the FixedBy record control
        if (this.DataSource.FixedBySpecified)
        {
            // Plain truncation only, with no popup link.
            string formattedValue = this.DataSource.Format(BaseBugsTraceTable.FixedBy);

                    formattedValue = HttpUtility.HtmlEncode(formattedValue);

            if (formattedValue != null)
            {
                int length = formattedValue.Length;

                if (length > 100)
                    length = 100;

                if (length == 100)
                {
                    formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, length));
                    formattedValue += "...";
                }
            }        
            this.FixedBy1.Text = formattedValue;
        }
        else
            this.FixedBy1.Text = BaseBugsTraceTable.FixedBy.Format(BaseBugsTraceTable.FixedBy.DefaultValue);

        if (this.FixedBy1.Text == null || this.FixedBy1.Text.Trim().Length == 0)
            this.FixedBy1.Text = "&nbsp;";

        // For the Note record control
        if (this.DataSource.NoteSpecified)
        {
            // Same rollover rule as BugDescription; the popup requests the Note field.
            string formattedValue = this.DataSource.Format(BaseBugsTraceTable.Note);

                    formattedValue = HttpUtility.HtmlEncode(formattedValue);

            if (formattedValue != null)
            {
                int threshold = 100;
                int length = formattedValue.Length;

                if (length > 100)
                    length = 100;

                if (formattedValue.Length >= threshold)
                {
                formattedValue = "<a OnClick='gPersist=true;' OnMouseOut='detailRolloverPopupClose();'" +
                    "OnMouseOver='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"buglog.Business.BugsTraceTable, App_Code\\\"," +
                    "\\\"" + this.DataSource.GetID().ToString().Replace("\\", "\\\\\\\\") + "\\\", \\\"Note\\\", \\\"Note\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>"
                        + NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, length));
                if (length == 100)
                    formattedValue += "...</a>";
                else
                    formattedValue += "</a>";
                }

                else if (length == 100)
                {
                    formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, length));
                    formattedValue += "...";
                }
            }        
            this.Note1.Text = formattedValue;
        }
        else
            this.Note1.Text = BaseBugsTraceTable.Note.Format(BaseBugsTraceTable.Note.DefaultValue);

        if (this.Note1.Text == null || this.Note1.Text.Trim().Length == 0)
            this.Note1.Text = "&nbsp;";

        // For the Priority record control
        if (this.DataSource.PrioritySpecified)
        {
            // Plain truncation only, like FixedBy.
            string formattedValue = this.DataSource.Format(BaseBugsTraceTable.Priority);

                    formattedValue = HttpUtility.HtmlEncode(formattedValue);

            if (formattedValue != null)
            {
                int length = formattedValue.Length;

                if (length > 100)
                    length = 100;

                if (length == 100)
                {
                    formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, length));
                    formattedValue += "...";
                }
            }        
            this.Priority1.Text = formattedValue;
        }
        else
            this.Priority1.Text = BaseBugsTraceTable.Priority.Format(BaseBugsTraceTable.Priority.DefaultValue);

        if (this.Priority1.Text == null || this.Priority1.Text.Trim().Length == 0)
            this.Priority1.Text = "&nbsp;";

        // For the Status record control
        if (this.DataSource.StatusSpecified)
        {
            // Plain truncation only, like FixedBy.
            string formattedValue = this.DataSource.Format(BaseBugsTraceTable.Status);

                    formattedValue = HttpUtility.HtmlEncode(formattedValue);

            if (formattedValue != null)
            {
                int length = formattedValue.Length;

                if (length > 100)
                    length = 100;

                if (length == 100)
                {
                    formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, length));
                    formattedValue += "...";
                }
            }        
            this.Status1.Text = formattedValue;
        }
        else
            this.Status1.Text = BaseBugsTraceTable.Status.Format(BaseBugsTraceTable.Status.DefaultValue);

        if (this.Status1.Text == null || this.Status1.Text.Trim().Length == 0)
            this.Status1.Text = "&nbsp;";

        // For the StepsToReproduce record control
        if (this.DataSource.StepsToReproduceSpecified)
        {
            // Same rollover rule as BugDescription; the popup requests the StepsToReproduce field.
            string formattedValue = this.DataSource.Format(BaseBugsTraceTable.StepsToReproduce);

                    formattedValue = HttpUtility.HtmlEncode(formattedValue);

            if (formattedValue != null)
            {
                int threshold = 100;
                int length = formattedValue.Length;

                if (length > 100)
                    length = 100;

                if (formattedValue.Length >= threshold)
                {
                formattedValue = "<a OnClick='gPersist=true;' OnMouseOut='detailRolloverPopupClose();'" +
                    "OnMouseOver='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"buglog.Business.BugsTraceTable, App_Code\\\"," +
                    "\\\"" + this.DataSource.GetID().ToString().Replace("\\", "\\\\\\\\") + "\\\", \\\"StepsToReproduce\\\", \\\"Steps To Reproduce\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>"
                        + NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, length));
                if (length == 100)
                    formattedValue += "...</a>";
                else
                    formattedValue += "</a>";
                }

                else if (length == 100)
                {
                    formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, length));
                    formattedValue += "...";
                }
            }        
            this.StepsToReproduce1.Text = formattedValue;
        }
        else
            this.StepsToReproduce1.Text = BaseBugsTraceTable.StepsToReproduce.Format(BaseBugsTraceTable.StepsToReproduce.DefaultValue);

        if (this.StepsToReproduce1.Text == null || this.StepsToReproduce1.Text.Trim().Length == 0)
            this.StepsToReproduce1.Text = "&nbsp;";

        // For the UserId0 record control
        if (this.DataSource.UserId0Specified)
        {
            // The UserId0 field is written to the UserId2 literal.
            string formattedValue = this.DataSource.Format(BaseBugsTraceTable.UserId0);

                    formattedValue = HttpUtility.HtmlEncode(formattedValue);

            if (formattedValue != null)
            {
                int length = formattedValue.Length;

                if (length > 100)
                    length = 100;

                if (length == 100)
                {
                    formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, length));
                    formattedValue += "...";
                }
            }        
            this.UserId2.Text = formattedValue;
        }
        else
            this.UserId2.Text = BaseBugsTraceTable.UserId0.Format(BaseBugsTraceTable.UserId0.DefaultValue);

        if (this.UserId2.Text == null || this.UserId2.Text.Trim().Length == 0)
            this.UserId2.Text = "&nbsp;";

        // IsNewRecord ends true unless the record exists in storage. In that case its key is kept
        // as XML in view state, so LoadData, Delete and GetRecord on a later postback find the
        // same record.
        this.IsNewRecord = true;
        if (this.DataSource.IsCreated)
        {
            this.IsNewRecord = false;
            
            this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
        }
    }

    public virtual void SaveData()
    {
        // Load the original values in an Data Source since they may have changed after they
        // were first loaded and before the save operation was initiated
        this.LoadData();

        // If the data is lock via a checksum, make sure that the rec has not been changed 
        // by another user before this update.
        if (this.DataSource.GetCheckSumValue() != null && CheckSum != null && CheckSum != this.DataSource.GetCheckSumValue().Value)
            throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "buglog"));

        // Validate and GetUIData are empty here, so a subclass must override them to copy input
        // into DataSource before the change test.
        this.Validate();
        this.GetUIData();

        // Only a changed record is written, and only then is the parent table told to reload its
        // rows.
        if (this.DataSource.IsAnyValueChanged)
        {
            this.DataSource.Save();

            ((BugsTraceTableControl1)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "BugsTraceTableControl1")).DataChanged = true;
            ((BugsTraceTableControl1)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "BugsTraceTableControl1")).ResetData = true;
        }
        // The row itself reloads in PreRender whether or not anything was saved.
        this.DataChanged = true;
        this.ResetData = true;

        // Clearing the checksum lets the next DataBind take the fresh value from the saved record
        // in place of the old one.
        this.CheckSum = "";
    }
    
    public virtual void GetUIData()
    {
    }

    /// <summary>
    /// The row builds no filter; it locates its record by RecordUniqueId.
    /// </summary>
    public virtual WhereClause CreateWhereClause()
    {
        return null;
    }

    
    public virtual void Validate()
    {
    }

        
    public virtual void Delete()
    {
        // An unsaved row has nothing in storage to delete.
        if (this.IsNewRecord)
            return;

        // The key is parsed back from the XML form that DataBind stored. After removal, the parent
        // table is flagged to reload.
        KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
        BaseBugsTraceTable.DeleteRecord(pk);

        ((BugsTraceTableControl1)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "BugsTraceTableControl1")).DataChanged = true;
        ((BugsTraceTableControl1)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "BugsTraceTableControl1")).ResetData = true;
    }
    
    
    /// <summary>
    /// Reloads and rebinds inside a database transaction, but only when the page has no error and a
    /// refresh, change or reset is flagged. Any exception becomes a script alert in place of an
    /// error page, and EndTransaction runs in finally even when loading fails.
    /// </summary>
    private void Control_PreRender(object sender, System.EventArgs e)
    {
        try
        {
            DbUtils.StartTransaction();

            if (!Page.ErrorOnPage && (Page.IsPageRefresh || this.DataChanged || this.ResetData))
            {
                this.LoadData();
                this.DataBind();
            }
            
        }
        catch(Exception ex)
        {
            // Report the error message to the end user
            BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
            DbUtils.EndTransaction();
        }
    }
        
    /// <summary>
    /// Restores IsNewRecord and CheckSum from the strings that SaveViewState wrote. A missing or
    /// empty entry leaves the current value, so IsNewRecord then stays at its default of true.
    /// </summary>
    protected override void LoadViewState(object savedState)
    {
        base.LoadViewState(savedState);

        string isNewRecord = (string)ViewState["IsNewRecord"];
        if(isNewRecord != null && isNewRecord.Length > 0)
            this.IsNewRecord = Boolean.Parse(isNewRecord);

        string orCheckSum = (string)ViewState["CheckSum"];
        if (orCheckSum != null && orCheckSum.Length > 0)
            this.CheckSum = orCheckSum;

    }

    /// <summary>
    /// The flag is stored as "True" or "False" text for Boolean.Parse on the next postback. Both
    /// entries must be written before base.SaveViewState serializes the bag.
    /// </summary>
    protected override object SaveViewState()
    {
        ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
        ViewState["CheckSum"] = this.CheckSum;
        return base.SaveViewState();
    }

#endregion

#region Public Members
    
    /// <summary>
    /// Defaults to true, so a row with no stored key is treated as new and Delete does nothing.
    /// </summary>
    private bool _IsNewRecord = true;

    public virtual bool IsNewRecord {
        get {
            return this._IsNewRecord;
        }
        set {
            this._IsNewRecord = value;
        }
    }

    /// <summary>
    /// Set by SaveData and Delete and read in PreRender to force a reload. It is not kept in view
    /// state, so it lasts one request.
    /// </summary>
    private bool _DataChanged = false;

    public virtual bool DataChanged
    {
        get {
            return this._DataChanged;
        }
        set {
            this._DataChanged = value;
        }
    }
    
    /// <summary>
    /// Like DataChanged, this forces PreRender to reload and rebind, and it is not persisted across
    /// requests.
    /// </summary>
    private bool _ResetData = false;
    public virtual bool ResetData
    {
        get {
            return this._ResetData; 
        }
        set {
            this._ResetData = value; 
        }
    }
    
    /// <summary>
    /// Kept in view state, so the key survives postbacks, while DataSource does not survive and
    /// must be reloaded from it.
    /// </summary>
    public String RecordUniqueId
    {
        get {
            return (String)this.ViewState["BaseBugsTraceTableControl1Row_Rec"];
        }
        set {
            this.ViewState["BaseBugsTraceTableControl1Row_Rec"] = value;
        }
    }

    /// <summary>
    /// Held only for the current request; LoadData or the caller must supply it.
    /// </summary>
    private BugsTraceRecord _DataSource;

    public BugsTraceRecord DataSource
    {
        get {
            return this._DataSource;
        }
        set {
            this._DataSource = value;
        }
    }
    
    /// <summary>
    /// The record's checksum as first loaded, persisted through view state. SaveData throws when
    /// the stored record's current checksum no longer matches it.
    /// </summary>
    private string _checkSum;

    public virtual string CheckSum
    {
        get {
            return this._checkSum;
        }
        set {
            this._checkSum = value;
        }
    }

    private int _TotalPages;

    public virtual int TotalPages
    {
        get {
            return this._TotalPages;
        }
        set {
            this._TotalPages = value;
        }
    }

    private int _PageIndex;

    public virtual int PageIndex
    {
        get {
            return this._PageIndex;
        }
        set {
            this._PageIndex = value;
        }
    }

    private bool _DisplayLastPage;

    public virtual bool DisplayLastPage
    {
        get {
            return this._DisplayLastPage;
        }
        set {
            this._DisplayLastPage = value;
        }
    }

    /// <summary>
    /// Each literal accessor searches the control tree by ID on every access; nothing is cached.
    /// </summary>
    public Literal AssignedTo1
    {
        get {
            return (Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "AssignedTo1");
        }
    }       

    public Literal BugDescription1
    {
        get {
            return (Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "BugDescription1");
        }
    }       

    public Literal Data2
    {
        get {
            return (Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Data2");
        }
    }       

    public Literal Enviroment1
    {
        get {
            return (Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Enviroment1");
        }
    }       

    public Literal FixedBy1
    {
        get {
            return (Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "FixedBy1");
        }
    }       

    public Literal Note1
    {
        get {
            return (Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Note1");
        }
    }       

    public Literal Priority1
    {
        get {
            return (Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Priority1");
        }
    }       

    public Literal Status1
    {
        get {
            return (Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Status1");
        }
    }       

    public Literal StepsToReproduce1
    {
        get {
            return (Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "StepsToReproduce1");
        }
    }       

    public Literal UserId2
    {
        get {
            return (Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "UserId2");
        }
    }       

    /// <summary>
    /// Resolves redirect URLs against this row's record. A failed lookup is ignored because a URL
    /// without "{" needs no record, while a URL containing "{" with no record throws the localized
    /// error.
    /// </summary>
    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
    {
        BugsTraceRecord rec = null;

        try {
            rec = this.GetRecord();
        } 
        catch (Exception) {
        }

        if (rec == null && url.IndexOf("{") >= 0)
            // Localization.
            throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "buglog"));

        return ModifyRedirectUrl(url, arg, rec, bEncrypt);
    }

    /// <summary>
    /// Prefers the bound DataSource, then fetches by RecordUniqueId, and throws a localized error
    /// when neither is available.
    /// </summary>
    public BugsTraceRecord GetRecord()
    {
        if (this.DataSource != null)
            return this.DataSource;

        if (this.RecordUniqueId != null)
            return BaseBugsTraceTable.GetRecord(this.RecordUniqueId, true);

        // Localization.
        throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "buglog"));

    }

    /// <summary>
    /// Returns the page typed as BaseApplicationPage, which supplies the GetResourceValue,
    /// ErrorOnPage and IsPageRefresh members used above.
    /// </summary>
    public BaseApplicationPage Page {
        get {
            return ((BaseApplicationPage)base.Page);
        }
    }
#endregion

}

/// <summary>
/// Concrete row type with no members of its own; all behavior comes from
/// BaseBugsTraceTableControl1Row.
/// </summary>
public class BugsTraceTableControl1Row : BaseBugsTraceTableControl1Row
{
}
}
