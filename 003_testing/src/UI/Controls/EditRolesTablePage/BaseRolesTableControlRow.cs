/*
 * Drives one editable row of a roles grid: each row binds a single roles record, shows a role
 * drop-down and a user drop-down, and writes the chosen values back on save. The constructor hooks
 * Init, Load and PreRender; at PreRender, inside a transaction, LoadData fetches the record by its
 * key (or makes a blank one) and DataBind fills both lists, captures a checksum and stores the
 * key. SaveData reloads the record, compares checksums to detect edits by others, copies the UI
 * values in and saves only when something changed, flagging the parent RolesTableControl to
 * rebind. The key, new-record flag and checksum survive postbacks through ViewState.
 */
#region Using directives

using System;
using System.Xml.Serialization;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BaseClasses.Data;
using BaseClasses.Utils;
using BaseClasses.Web.UI.WebControls;

using testing.Data;
using testing.Business;

#endregion

namespace testing.UI.Controls.EditRolesTablePage
{
#region "Class testing.UI.Controls.EditRolesTablePage.BaseRolesTableControlRow"

/// <summary>
/// Base row type holding all behaviour; the empty RolesTableControlRow subclass below is the type
/// that the parent grid and the delete handler cast rows to.
/// </summary>
public class BaseRolesTableControlRow : BaseApplicationRecordControl
{
        #region "Event Handlers"

    /// <summary>
    /// Handlers are attached here rather than in markup, so the row's lifecycle is in place before
    /// Init fires.
    /// </summary>
    public BaseRolesTableControlRow()
    {
        this.Init += new EventHandler(Control_Init);
        this.Load += new EventHandler(Control_Load);
        this.PreRender += new EventHandler(Control_PreRender);
    }

    /// <summary>
    /// Child controls are reached through lookup properties, so they must already exist in the
    /// control tree when Init runs.
    /// </summary>
    protected virtual void Control_Init(object sender, System.EventArgs e)
    {
        // Register the event handlers.
        this.RolesRowDeleteButton.Click += new ImageClickEventHandler(RolesRowDeleteButton_Click);
        this.RolesRowEditButton.Click += new ImageClickEventHandler(RolesRowEditButton_Click);
        this.RolesRowViewButton.Click += new ImageClickEventHandler(RolesRowViewButton_Click);
        // Appends to whatever RedirectUrl the markup set, passing the drop-down's UniqueID as
        // Target and LastName as DFKA, so the popup page receives those query values.
        this.UserId1AddRecordLink.Attributes["RedirectUrl"] += "?Target=" + UserId1.UniqueID + "&DFKA=LastName";

        // The inline script opens the popup and returns false, which cancels the postback in
        // browsers that run it; the server Click handler below only fires when the script does
        // not.
        this.UserId1AddRecordLink.Attributes["onClick"] = "window.open('" + this.UserId1AddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
        this.UserId1AddRecordLink.Click += new ImageClickEventHandler(UserId1AddRecordLink_Click);

        this.Role.SelectedIndexChanged += new EventHandler(Role_SelectedIndexChanged);
        this.UserId1.SelectedIndexChanged += new EventHandler(UserId1_SelectedIndexChanged);
    }

    protected virtual void Control_Load(object sender, System.EventArgs e)
    {
        // Re-added on every Load because attributes set in code are not restored for this button
        // without being reapplied; the confirm text comes from the application's resources.
        this.RolesRowDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteRecordConfirm",  "testing") + "'));");
    }


        #endregion

  
    
    // To customize, override this method in RolesTableControlRow.
    public virtual void LoadData()
    {
        // A stored row carries its key as an XML string in RecordUniqueId; a row with no key is a
        // blank new row.
        if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
        {
            this.DataSource = BaseRolesTable.GetRecord(this.RecordUniqueId, true);
            return;
        }

          
        // A fresh, unsaved record; DataBind then sees IsCreated as false and offers column
        // defaults.
        this.DataSource = new testing.Business.RolesRecord();
    }
  
    // To customize, override this method in RolesTableControlRow.
    public override void DataBind()
    {
        // Base binding runs first so the row's own fields are filled after anything the base class
        // binds.
        base.DataBind();

        // Make sure that the DataSource has been set.
        if (this.DataSource == null)
        {
            return;
        }

        // The checksum is captured only when none is held yet, so a value restored from ViewState
        // on postback is kept; SaveData then compares the value from first display against the
        // current database state.
        CheckSumHash csh = this.DataSource.GetCheckSumValue();
        if (csh != null)
        {
            if (this.CheckSum == null || this.CheckSum.Trim().Length == 0)
            {
                this.CheckSum = csh.Value;
            }
        }
        
          
          
        // Three cases: the record has a role, so it is selected; the record is not stored yet, so
        // the column default is preselected; or it is stored with no role, so nothing is
        // preselected. Each list shows at most 100 items.
        if (this.DataSource.RoleSpecified)
        {
            this.PopulateRoleDropDownList(this.DataSource.Role, 100);
        }
        else if (!this.DataSource.IsCreated)
        {
            this.PopulateRoleDropDownList(testing.Business.RolesTable.Role.DefaultValue, 100);
        }
        else
        {
            this.PopulateRoleDropDownList(null, 100);
        }

        // Same three-way choice for the user, where the stored id is passed as text to match list
        // item values.
        if (this.DataSource.UserId0Specified)
        {
            this.PopulateUserId1DropDownList(this.DataSource.UserId0.ToString(), 100);
        }
        else if (!this.DataSource.IsCreated)
        {
            this.PopulateUserId1DropDownList(testing.Business.RolesTable.UserId0.DefaultValue, 100);
        }
        else
        {
            this.PopulateUserId1DropDownList(null, 100);
        }

        // Reset on every bind so a row that has just been saved stops counting as new.
        this.IsNewRecord = true;
        if (this.DataSource.IsCreated)
        {
            this.IsNewRecord = false;
            // Saving the key lets later LoadData and GetRecord calls reload this exact record.
            this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
        }

    }
  
    // To customize, override this method in RolesTableControlRow.
    public virtual void SaveData()
    {
        // 1. Load the existing record from the database. Since we save the entire record, this ensures 
        // that fields that are not displayed also properly initialized.
        this.LoadData();

        // Make sure the record has not been changed by another user since it was loaded.
        if (this.DataSource.GetCheckSumValue() != null && this.CheckSum != null && this.CheckSum != this.DataSource.GetCheckSumValue().Value)
        {
            // Stops the save when the checksum held by the page no longer matches the stored
            // record, so another user's change is not overwritten.
            throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "testing"));
        }
        
        // 2. Validate the data.  Override in control to add validation.
        // Perform page-level data validation.
        this.Validate();

        // 3. Set the values in the record with data from UI controls.  Override in control to individually
        //    set the values of specific fields. Lookup fields must be set to null in order to be cleared.
        // Controls that represent required fields are initialized to "" So, we need to set them to null if they are empty.
        this.GetUIData();
        
        
        // 4. Save the record to the database.
        if (this.DataSource.IsAnyValueChanged)
        {
            // Saved only when some field changed; the parent grid is told to rebind so it shows
            // the new data.
            this.DataSource.Save();
            ((RolesTableControl)MiscUtils.GetParentControlObject(this, "RolesTableControl")).DataChanged = true;
            ((RolesTableControl)MiscUtils.GetParentControlObject(this, "RolesTableControl")).ResetData = true;
        }
        
        // 5. Set DataChanged to true to signal to any datagrids which use this data that the underlying data for this datagrid
        // may have changed.

        this.DataChanged = true;
        // These flags make this row's own PreRender reload and rebind.
        this.ResetData = true;

        // Clearing the checksum lets the rebind at PreRender capture the checksum of the record as
        // just saved, rather than keeping the value from before the save.
        this.CheckSum = "";
    }

    // To customize, override this method in RolesTableControlRow.
    public virtual void GetUIData()
    {
      
        // Retrieve the values of the Role and UserId1 DropDownList controls and store them into RolesTable.Role and RolesTable.UserId0






        this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.Role), testing.Business.RolesTable.Role);
        // The posted selection is read from the request, not from the control's Items, and the
        // record's Parse turns the text into the column's type.
        this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.UserId1), testing.Business.RolesTable.UserId0);

    } // End of GetUIData


    // To customize, override this method in RolesTableControlRow.
    public virtual WhereClause CreateWhereClause()
    {
        // Returns null, meaning no extra filter for this row.
        return null;
    }
    // To customize, override this method in RolesTableControlRow.
    public virtual void Validate()
    {
    }

    // To customize, override this method in RolesTableControlRow.
    public virtual void Delete()
    {
        // 0. If this is a new record, we're done.
        if (this.IsNewRecord)
            return;

        // 1. Delete the record by calling BaseTable.DeleteRecord(PrimaryKey).  You can override the
        //    behavior in RolesTableControlRow.

        // 2. Set DataChanged.  That will signal to the datagrid to rebind its data when the whole form
        //    is refreshed.
        

        KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
        // New rows were returned early because they have no stored key; stored rows are deleted by
        // the key held in RecordUniqueId, and the parent grid is flagged to rebind.
        RolesTable.DeleteRecord(pk);
        
        ((RolesTableControl)MiscUtils.GetParentControlObject(this, "RolesTableControl")).DataChanged = true;
        ((RolesTableControl)MiscUtils.GetParentControlObject(this, "RolesTableControl")).ResetData = true;
        

    } // End of Delete method.



    /// <summary>
    /// Rebinding runs late in the lifecycle so that changes from click handlers earlier in the
    /// request show up.
    /// </summary>
    private void Control_PreRender(object sender, System.EventArgs e)
    {
        //Bind data for the control.
        try
        {
            // The transaction starts before the early-return check, so the finally block always
            // has a matching EndTransaction.
            DbUtils.StartTransaction();
            
            // Skips rebinding when the page already has an error, which keeps the user's entries
            // on screen, and on an ordinary postback with no change flags. A page refresh,
            // DataChanged or ResetData forces a reload.
            if (this.Page.ErrorOnPage || (!this.Page.IsPageRefresh && this.DataChanged == false && this.ResetData == false))
            {
                return;
            }

            this.LoadData();
            this.DataBind();
        }
        catch (Exception ex)
        {
            // Report the error message to the end user.
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
            DbUtils.EndTransaction();
        }
    }

    
    /// <summary>
    /// Restores the new-record flag and checksum written in SaveViewState; empty entries leave the
    /// field defaults (true and "") in place.
    /// </summary>
    protected override void LoadViewState(object savedState)
    {
        base.LoadViewState(savedState);

        string isNewRecord = (string)ViewState["IsNewRecord"];
        if (isNewRecord != null && isNewRecord.Length > 0)
            this.IsNewRecord = Boolean.Parse(isNewRecord);
        string sCheckSum = (string)ViewState["CheckSum"];
        if (sCheckSum != null && sCheckSum.Length > 0)
            this.CheckSum = sCheckSum;


    }

    /// <summary>
    /// The entries are written before calling the base method so they are part of the state it
    /// returns.
    /// </summary>
    protected override object SaveViewState()
    {
        ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
        ViewState["CheckSum"] = this.CheckSum;
        return (base.SaveViewState());
    }


    /// <summary>
    /// An empty clause puts no filter on the role list; override to narrow it.
    /// </summary>
    public virtual WhereClause CreateWhereClause_RoleDropDownList()
    {
        WhereClause wc = new WhereClause();
        return wc;
    }
    
    public virtual WhereClause CreateWhereClause_UserId1DropDownList()
    {
        WhereClause wc = new WhereClause();
        return wc;
    }
    
    /// <summary>
    /// Fills the role list from stored role values sorted ascending, capped at maxItems, then
    /// ensures the current value is present and puts a placeholder first.
    /// </summary>
    protected virtual void PopulateRoleDropDownList(string selectedValue, int maxItems)
    {
      
        //Setup the WHERE clause.
        WhereClause wc = CreateWhereClause_RoleDropDownList();


        OrderBy orderBy = new OrderBy(false, true);
        orderBy.Add(testing.Business.RolesTable.Role, OrderByItem.OrderDir.Asc);

        this.Role.Items.Clear();
        // Each item keeps the raw stored value as its value and shows the formatted value as its
        // text.
        foreach (string itemValue in BaseRolesTable.GetValues(BaseRolesTable.Role, wc, orderBy, maxItems))
        {
            string fvalue = testing.Business.RolesTable.Role.Format(itemValue);
            ListItem newItem = new ListItem(fvalue, itemValue);
            this.Role.Items.Add(newItem);
        }

        if (selectedValue != null &&
            selectedValue.Length > 0)
        {
            // The value is looked for first as stored, then in its formatted form; when neither
            // matches, for example a role beyond the first maxItems, it is inserted at the top and
            // selected so it is not lost.
            if (MiscUtils.SetSelectedValue(this.Role, selectedValue) == false && MiscUtils.SetSelectedValue(this.Role, testing.Business.RolesTable.Role.Format(selectedValue)) == false)
            {
                string fvalue = testing.Business.RolesTable.Role.Format(selectedValue);
                System.Web.UI.WebControls.ListItem item = new System.Web.UI.WebControls.ListItem(fvalue, selectedValue);
                item.Selected = true;
                this.Role.Items.Insert(0, item);
            }
        }
    		
        // Inserted last, at index 0, so it sits above any inserted current value: items A, B with
        // a missing Z become "Please select", Z (selected), A, B.
        this.Role.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "testing"), "--PLEASE_SELECT--"));

    }
    
    /// <summary>
    /// Fills the user list from user records sorted by last name, at most maxItems, showing the
    /// last name and using the user id as the value.
    /// </summary>
    protected virtual void PopulateUserId1DropDownList(string selectedValue, int maxItems)
    {
        //Setup the WHERE clause.
        WhereClause wc = CreateWhereClause_UserId1DropDownList();


        OrderBy orderBy = new OrderBy(false, true);
        orderBy.Add(testing.Business.UsersTable.LastName, OrderByItem.OrderDir.Asc);

        this.UserId1.Items.Clear();
        // Whole user records are read because the item needs two columns, the id and the last
        // name.
        foreach (testing.Business.UsersRecord itemValue in BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems))
        {
            // Create the item and add to the list.
            string cvalue = null;
            string fvalue = null;
            // A user with no id gives an item whose text and value stay null.
            if (itemValue.UserId0Specified)
            {
                cvalue = itemValue.UserId0.ToString();
                fvalue = itemValue.Format(testing.Business.UsersTable.LastName);
            }
            	
            ListItem item = new ListItem(fvalue, cvalue);
            this.UserId1.Items.Add(item);
        }

        if (selectedValue != null &&
            selectedValue.Length > 0)
        {
            // The fallback lookup formats the value with the roles table's user-id column, the
            // column this list feeds.
            if (MiscUtils.SetSelectedValue(this.UserId1, selectedValue) == false && MiscUtils.SetSelectedValue(this.UserId1, testing.Business.RolesTable.UserId0.Format(selectedValue)) == false)
            {
                string fvalue = testing.Business.RolesTable.UserId0.Format(selectedValue);
                System.Web.UI.WebControls.ListItem item = new System.Web.UI.WebControls.ListItem(fvalue, selectedValue);
                item.Selected = true;
                this.UserId1.Items.Insert(0, item);
            }
        }
    		
        this.UserId1.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "testing"), "--PLEASE_SELECT--"));

    }
  
  
    /// <summary>
    /// Nothing is deleted here: a stored row is added to the parent's deleted-record list and the
    /// row is hidden; an unsaved row is only hidden.
    /// </summary>
    public virtual void RolesRowDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
        try
        {
            DbUtils.StartTransaction();

        
            // Skipped on a page refresh so reposting the same request does not queue the row
            // again.
            if ((this.Page.IsPageRefresh == false))
            {
              
                    RolesTableControl panel = (RolesTableControl)MiscUtils.GetParentControlObject(this, "RolesTableControl");
                    if (panel != null)
                    {
                        if (this.IsNewRecord == false)
                            panel.AddToDeletedRecordIds((RolesTableControlRow)this);
                        this.Visible = false;
                    }
                

            }

            this.Page.CommitTransaction(sender);
        }
        catch (Exception ex)
        {
            this.Page.RollBackTransaction(sender);
            this.Page.ErrorOnPage = true;

            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
            DbUtils.EndTransaction();
        }
    }

    /// <summary>
    /// The {PK} placeholder is filled with this row's record key, first by the row's own
    /// ModifyRedirectUrl and then by the page's.
    /// </summary>
    public virtual void RolesRowEditButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
        string url = "../Roles/EditRolesPage.aspx?Roles={PK}";
        bool correct = true; 
        string errorMessage = null;
        string errorMessageHeader = errorMessage;
        try
        {
            DbUtils.StartTransaction();

            
                url = this.ModifyRedirectUrl(url, "", false);
                url = this.Page.ModifyRedirectUrl(url, "", false);
                
            
            this.Page.CommitTransaction(sender);
        }
        catch (Exception ex)
        {
            this.Page.RollBackTransaction(sender);
            correct = false;

            this.Page.ErrorOnPage = true;

            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
            DbUtils.EndTransaction();
        }

        // The redirect happens after the transaction has ended and outside the try block;
        // Response.Redirect ends the request by aborting the thread, which the catch block above
        // would otherwise treat as a failure.
        if (correct)
        {
            // Set before redirecting so the page keeps the controls' values in the session.
            this.Page.ShouldSaveControlsToSession = true;
            this.Page.Response.Redirect(url);
        }
        else if (errorMessageHeader != null && ! correct)
        {
            this.Page.ShouldSaveControlsToSession = true;

            this.Page.CloseWindow(true);
        }
    }
    
    /// <summary>
    /// Same steps as the edit button, sending the user to the read-only page for this record.
    /// </summary>
    public virtual void RolesRowViewButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
        string url = "../Roles/ShowRolesPage.aspx?Roles={PK}";
        bool correct = true; 
        string errorMessage = null;
        string errorMessageHeader = errorMessage;
        try
        {
            DbUtils.StartTransaction();

            
                url = this.ModifyRedirectUrl(url, "", false);
                url = this.Page.ModifyRedirectUrl(url, "", false);
                
            
            this.Page.CommitTransaction(sender);
        }
        catch (Exception ex)
        {
            this.Page.RollBackTransaction(sender);
            correct = false;

            this.Page.ErrorOnPage = true;

            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
            DbUtils.EndTransaction();
        }

        if (correct)
        {
            this.Page.ShouldSaveControlsToSession = true;
            this.Page.Response.Redirect(url);
        }
        else if (errorMessageHeader != null && ! correct)
        {
            this.Page.ShouldSaveControlsToSession = true;

            this.Page.CloseWindow(true);
        }
    }
    
    /// <summary>
    /// Server-side path for adding a user; reached only when the inline popup script did not cancel
    /// the postback.
    /// </summary>
    public virtual void UserId1AddRecordLink_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
        string url = "../Users/AddUsersPage.aspx";
        bool correct = true; 
        string errorMessage = null;
        string errorMessageHeader = errorMessage;
        try
        {
            DbUtils.StartTransaction();

            
                url = this.ModifyRedirectUrl(url, "", false);
                url = this.Page.ModifyRedirectUrl(url, "", false);
                
            
            this.Page.CommitTransaction(sender);
        }
        catch (Exception ex)
        {
            this.Page.RollBackTransaction(sender);
            correct = false;

            this.Page.ErrorOnPage = true;

            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
            DbUtils.EndTransaction();
        }

        if (correct)
        {
            this.Page.ShouldSaveControlsToSession = true;
            this.Page.Response.Redirect(url);
        }
        else if (errorMessageHeader != null && ! correct)
        {
            this.Page.ShouldSaveControlsToSession = true;

            this.Page.CloseWindow(true);
        }
    }
  
    



    /// <summary>
    /// Reapplies the posted role; when it is not among the current items, it is added at the top
    /// and selected so the choice survives.
    /// </summary>
    protected virtual void Role_SelectedIndexChanged(object sender, System.EventArgs args)
    {
        string val = MiscUtils.GetValueSelectedPageRequest(this.Role);
        
        if (val != null && val.Length > 0)
        {
            if (MiscUtils.SetSelectedValue(this.Role, val) == false && MiscUtils.SetSelectedValue(this.Role, testing.Business.RolesTable.Role.Format(val)) == false)
            {
                string fvalue = testing.Business.RolesTable.Role.Format(val);
                System.Web.UI.WebControls.ListItem item = new System.Web.UI.WebControls.ListItem(fvalue, val);
                item.Selected = true;
                this.Role.Items.Insert(0, item);
            }
        }
    }

    /// <summary>
    /// Same handling for the user list, using the user-id column's format for the second lookup.
    /// </summary>
    protected virtual void UserId1_SelectedIndexChanged(object sender, System.EventArgs args)
    {
        string val = MiscUtils.GetValueSelectedPageRequest(this.UserId1);
        
        if (val != null && val.Length > 0)
        {
            if (MiscUtils.SetSelectedValue(this.UserId1, val) == false && MiscUtils.SetSelectedValue(this.UserId1, testing.Business.RolesTable.UserId0.Format(val)) == false)
            {
                string fvalue = testing.Business.RolesTable.UserId0.Format(val);
                System.Web.UI.WebControls.ListItem item = new System.Web.UI.WebControls.ListItem(fvalue, val);
                item.Selected = true;
                this.UserId1.Items.Insert(0, item);
            }
        }
    }


        #region "Helper properties"
    

    /// <summary>
    /// Defaults to true until DataBind sees a stored record; persisted through ViewState.
    /// </summary>
    public virtual bool IsNewRecord
    {
        get
        {
            return this._IsNewRecord;
        }
        set
        {
            this._IsNewRecord = value;
        }
    }
    private bool _IsNewRecord = true;

    /// <summary>
    /// Per-request flag read by PreRender to force a reload; not kept in ViewState, so it resets on
    /// each request.
    /// </summary>
    public virtual bool DataChanged
    {
        get
        {
            return this._DataChanged;
        }
        set
        {
            this._DataChanged = value;
        }
    }
    private bool _DataChanged = false;

    /// <summary>
    /// Second per-request flag with the same effect in PreRender; both are set together after saves
    /// and deletes.
    /// </summary>
    public virtual bool ResetData
    {
        get
        {
            return this._ResetData;
        }
        set
        {
            this._ResetData = value;
        }
    }
    private bool _ResetData = false;










    /// <summary>
    /// Kept directly in ViewState, so the record key survives postbacks even though DataSource does
    /// not.
    /// </summary>
    public string RecordUniqueId
    {
        get
        {
            return (string)this.ViewState["BaseRolesTableControlRow_Rec"];
		}
        set
        {
            this.ViewState["BaseRolesTableControlRow_Rec"] = value;
        }
    }

    
    /// <summary>
    /// Not persisted; LoadData rebuilds it on each request that needs it.
    /// </summary>
    public RolesRecord DataSource
    {
        get
        {
            return (RolesRecord)this._DataSource;
        }
        set
        {
            this._DataSource = value;
        }
    }

    private RolesRecord _DataSource = null;
    

    
        /// <summary>
        /// Holds the checksum from when the record was displayed; an empty value lets DataBind take
        /// a new one.
        /// </summary>
        public virtual string CheckSum
        {
            get
            {
                return this._checkSum;
            }
            set
            {
                this._checkSum = value;
            }
        }


        private string _checkSum = "";
    

    public virtual int TotalPages
    {
        get
        {
            return _TotalPages;
        }
        set
        {
            _TotalPages = value;
        }
    }
    private int _TotalPages = 0;

    public virtual int PageIndex
    {
        get
        {
            return _PageIndex;
        }
        set
        {
            _PageIndex = value;
        }
    }
    private int _PageIndex = 0;


    public virtual bool DisplayLastPage
    {
        get
        {	
            return this._DisplayLastPage;
        }
        set
        {	
            this._DisplayLastPage = value;
        }
    }
    private bool _DisplayLastPage = true;

    
#region "Controls"


    
            
    /// <summary>
    /// Each access searches the row's control tree for the ID; nothing is cached.
    /// </summary>
    public System.Web.UI.WebControls.DropDownList Role
    {
        get
        {
            return (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "Role");
        }
    }
    

    public System.Web.UI.WebControls.CheckBox RolesRecordRowSelection
    {
        get
        {
            return (System.Web.UI.WebControls.CheckBox)MiscUtils.FindControlRecursively(this, "RolesRecordRowSelection");
        }
    }
    

    public System.Web.UI.WebControls.ImageButton RolesRowDeleteButton
    {
        get
        {
            return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "RolesRowDeleteButton");
        }
    }
    

    public System.Web.UI.WebControls.ImageButton RolesRowEditButton
    {
        get
        {
            return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "RolesRowEditButton");
        }
    }
    

    public System.Web.UI.WebControls.ImageButton RolesRowViewButton
    {
        get
        {
            return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "RolesRowViewButton");
        }
    }
    

    public System.Web.UI.WebControls.DropDownList UserId1
    {
        get
        {
            return (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "UserId1");
        }
    }
    

    public System.Web.UI.WebControls.ImageButton UserId1AddRecordLink
    {
        get
        {
            return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "UserId1AddRecordLink");
        }
    }



    
#endregion
  
    /// <summary>
    /// A failure to get the record is ignored here, since not every URL needs one; only a URL
    /// containing a "{" placeholder with no record available raises the error.
    /// </summary>
    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
    {
        RolesRecord rec = null;

    
        try
        {
            rec = GetRecord();
        }
        catch (Exception)
        {
        }
        
        if (rec == null && url.IndexOf("{") >= 0)
        {
            // Report the error message to the end user.
            throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "testing"));
        }

        // The overload receives the record, which can be null, and fills placeholders from it.
        return ModifyRedirectUrl(url, arg, rec, bEncrypt);
    }

  
    /// <summary>
    /// Prefers the bound record, then loads by the stored key, and throws when the row has neither.
    /// </summary>
    public testing.Business.RolesRecord GetRecord()
    {

        if (this.DataSource != null)
        {
            return this.DataSource;
        }
        
        if (this.RecordUniqueId != null)
        {
            return testing.Business.RolesTable.GetRecord(this.RecordUniqueId, true);
        }
            
        throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "testing"));
    }


  

    /// <summary>
    /// Hides the base Page property with a cast so members such as ErrorOnPage and the transaction
    /// methods can be called directly.
    /// </summary>
    public new BaseApplicationPage Page
    {
        get
        {
            return ((BaseApplicationPage)base.Page);
        }
    }

        #endregion

}

  #endregion

  
#region "Class testing.UI.Controls.EditRolesTablePage.RolesTableControlRow"

    
/// <summary>
/// Adds no members; it is the concrete type the parent grid and the delete handler cast rows to,
/// with all behaviour taken from BaseRolesTableControlRow.
/// </summary>
public class RolesTableControlRow : BaseRolesTableControlRow
{

    // The BaseRolesTableControlRow implements code for a ROW within the
    // the EditRolesTablePage page.  It is displayed
    // once for each row in the RolesTable table. 
    // Typically, you will only edit this file, and not BaseRolesTableControlRow.
        
} // End of RolesTableControlRow
  
#endregion

  

} // End of namespace
