/*
 * Drives one editable row of a roles grid: it shows a RolesRecord's Role in a text box and its
 * user in a drop-down, writes edits back, marks the row for deletion, and redirects to the edit,
 * view and add-user pages. PreRender reloads and rebinds the row through LoadData then DataBind
 * whenever the page is refreshed or the DataChanged or ResetData flag is set. SaveData reloads the
 * stored record and compares its checksum with the one captured at first bind, which catches
 * changes made by someone else since. IsNewRecord, CheckSum and the record key (RecordUniqueId)
 * are kept in ViewState so they survive postbacks. After saving or deleting, the row sets
 * DataChanged and ResetData on the parent RolesTableControl.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using velnelio.Business;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Web.UI.WebControls;
using BaseClasses.Utils;

namespace velnelio.UI.Controls.EditRolesTablePage
{
public class BaseRolesTableControlRow : BaseApplicationRecordControl
{
        public BaseRolesTableControlRow()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }

        /// <summary>
        /// Attaches the row's click and selection handlers and builds the add-user link; the child
        /// controls are found through the lookup properties further down.
        /// </summary>
        protected virtual void Control_Init(object sender, EventArgs e)
        {
          this.RolesRowDeleteButton.Click += new ImageClickEventHandler(this.RolesRowDeleteButton_Click);
          this.RolesRowEditButton.Click += new ImageClickEventHandler(this.RolesRowEditButton_Click);
          this.RolesRowViewButton.Click += new ImageClickEventHandler(this.RolesRowViewButton_Click);
          // Appends the drop-down's UniqueID as Target and DFKA=UserName to whatever RedirectUrl
          // the markup gave the link, so the opened page knows which list it is feeding.
          this.UserId1AddRecordLink.Attributes["RedirectUrl"] += "?Target=" + this.UserId1.UniqueID + "&DFKA=UserName";
          // The script opens the add-user page in a new window and returns false, which cancels
          // the postback; the server-side click handler runs only when that script does not.
          this.UserId1AddRecordLink.Attributes["onClick"] = "window.open('" + this.UserId1AddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
          this.UserId1AddRecordLink.Click += new ImageClickEventHandler(this.UserId1AddRecordLink_Click);
          this.UserId1.SelectedIndexChanged += new EventHandler(this.UserId1_SelectedIndexChanged);

        }

        protected virtual void Control_Load(object sender, EventArgs e)
        {
           // A client-side confirm shows the localized DeleteRecordConfirm text; answering Cancel
           // returns false and no delete postback happens.
           this.RolesRowDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteRecordConfirm", "velnelio") + "'));");
        }

        public virtual void LoadData()
        {
          // RecordUniqueId holds the record key as XML; when it is null or empty the row binds a
          // new, unsaved RolesRecord instead.
          if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
            this.DataSource = BaseRolesTable.GetRecord(this.RecordUniqueId, true);
          else
            this.DataSource = new RolesRecord();
        }

        public override void DataBind()
        {
          base.DataBind();

          if (this.DataSource == null)
            return;

          // The checksum is taken only when none is held yet, so the value from the first bind,
          // kept in ViewState, stays in place across rebinds until SaveData clears it.
          if (DataSource.GetCheckSumValue() != null)
          {
            if (this.CheckSum == null || this.CheckSum.Trim().Length == 0)
              this.CheckSum = DataSource.GetCheckSumValue().Value;
          }


            // For the Role field
            
          if (this.DataSource.RoleSpecified) {
            string formattedValue = this.DataSource.Format(BaseRolesTable.Role);
            this.Role.Text = formattedValue;
          } else {  
            // A record with no Role value shows the column's formatted default instead.
            this.Role.Text = BaseRolesTable.Role.Format(BaseRolesTable.Role.DefaultValue);
          }
          

            // For the UserId0 field
          if (this.DataSource.UserId0Specified) {
             // The list is refilled on every bind, capped at 100 users, and the record's user is
             // preselected.
             this.PopulateUserId1DropDownList(this.DataSource.UserId0.ToString(), 100);
          } else if (!this.DataSource.IsCreated) {
              // An unsaved record starts on the column default; a saved record with no user gets
              // no preselection.
              this.PopulateUserId1DropDownList(BaseRolesTable.UserId0.DefaultValue, 100);
          } else {
             this.PopulateUserId1DropDownList(null, 100);
          }

          // Recomputed on every bind; for a saved record RecordUniqueId is refreshed from its key
          // so that Delete and a later LoadData can find it.
          IsNewRecord = true;
          if (this.DataSource.IsCreated)
          {
            IsNewRecord = false;
            RecordUniqueId = this.DataSource.GetID().ToXmlString();
          }
        }

        public virtual void SaveData()
        {
          // Reloads the record from storage first; if its current checksum differs from the one
          // captured at bind time, the save is refused with the localized
          // Err:RecChangedByOtherUser message.
          LoadData();
          if (this.DataSource.GetCheckSumValue() != null && this.CheckSum != null && this.CheckSum != this.DataSource.GetCheckSumValue().Value)
            throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "velnelio"));

          this.Validate();
          // The UI values are parsed onto the freshly loaded record, replacing what LoadData just
          // read.
          this.GetUIData();
          // Storage is written only when a parsed value really changed; the parent table control
          // is then flagged to reload.
          if (this.DataSource.IsAnyValueChanged)
          {
            this.DataSource.Save();
            ((RolesTableControl)MiscUtils.GetParentControlObject(this, "RolesTableControl")).DataChanged = true;
            ((RolesTableControl)MiscUtils.GetParentControlObject(this, "RolesTableControl")).ResetData = true;
          }
          // The row flags are set even with no change, so PreRender rebinds, and the cleared
          // CheckSum lets that bind capture the new checksum.
          this.DataChanged = true;
          this.ResetData = true;
          this.CheckSum = "";
        }

        public virtual void GetUIData()
        {
            

            this.DataSource.Parse(this.Role.Text, BaseRolesTable.Role);

            // Reads the posted drop-down value from the request rather than the control's own
            // selection.
            this.DataSource.Parse(BaseClasses.Utils.MiscUtils.GetValueSelectedPageRequest(this.UserId1), BaseRolesTable.UserId0);

        
        }

        public virtual WhereClause CreateWhereClause()
        {
         
          return null;
        }

        public virtual void Validate()
        {

        }

        public virtual void Delete() 
        {
          // A row that was never saved has nothing in storage to delete.
          if (IsNewRecord) {
            return;
          }

          KeyValue pkValue = KeyValue.XmlToKey(RecordUniqueId);
          
          BaseRolesTable.DeleteRecord(pkValue);

          ((RolesTableControl)MiscUtils.GetParentControlObject(this,"RolesTableControl")).DataChanged = true;
          ((RolesTableControl)MiscUtils.GetParentControlObject(this,"RolesTableControl")).ResetData = true;
        }

      private void Control_PreRender(object sender, EventArgs e)
      {
        try
        {
          DbUtils.StartTransaction();
  
          // No reload happens after an error, so the values the user entered stay on screen; any
          // exception becomes a script alert, and EndTransaction runs either way.
          if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
          {
            LoadData();
            DataBind();
          }
        }
        catch(Exception ex)
        {
          BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
          DbUtils.EndTransaction();
        }
      }

      protected override void LoadViewState(object savedState)
      {
        base.LoadViewState(savedState);
        // SaveViewState stores bool.ToString text ("True"/"False"), which Boolean.Parse reads
        // back; a missing entry leaves the default.
        string isNewRecord = (string)ViewState["IsNewRecord"];
        if (isNewRecord != null && isNewRecord.Length > 0) 
          this.IsNewRecord = Boolean.Parse(isNewRecord);
        string orCheckSum = (string)ViewState["CheckSum"];
        if (orCheckSum != null && orCheckSum.Length > 0)
          this.CheckSum = orCheckSum;
      }

      protected override object SaveViewState()
      {
        // Written before base.SaveViewState so these entries are included in the state it returns.
        ViewState["IsNewRecord"] = IsNewRecord.ToString();
        ViewState["CheckSum"] = this.CheckSum;
        return base.SaveViewState();
      }


      public virtual WhereClause CreateWhereClause_UserId1DropDownList()
      {
        WhereClause wc = new WhereClause();
        return wc;
      }

      protected virtual void PopulateUserId1DropDownList(string selectedValue, int maxItems)
      {
        WhereClause wc = CreateWhereClause_UserId1DropDownList();
        OrderBy orderBy = new OrderBy(false, true);
        // Users are sorted by user name, ascending.
        orderBy.Add(BaseUsersTable.UserName0, OrderByItem.OrderDir.Asc);

        this.UserId1.Items.Clear();

        // Loads at most maxItems users from the first page; for example, with 100, a user sorting
        // 150th is left out of the list.
        foreach (UsersRecord itemValue in BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems))
        {
          // Create the item and add to the list.
          string cvalue = null;
          string fvalue = null;
          // A user without a UserId0 value yields an item with null text and value.
          if (itemValue.UserId0Specified) {
            cvalue = itemValue.UserId0.ToString();
            fvalue = itemValue.Format(BaseUsersTable.UserName0);
          }
          ListItem item = new ListItem(fvalue, cvalue);
          this.UserId1.Items.Add(item);
        }
        // Setup the selected item.
        if(selectedValue != null && selectedValue.Length > 0) {
          // Tries the raw value, then its formatted form; when neither is in the list, the value
          // is added at the top and selected, so a user left out by maxItems can still be shown.
          if (MiscUtils.SetSelectedValue(UserId1, selectedValue) == false &&
              MiscUtils.SetSelectedValue(UserId1, BaseRolesTable.UserId0.Format(selectedValue)) == false) {
            string fvalue = BaseRolesTable.UserId0.Format(selectedValue);
            ListItem item = new ListItem(fvalue, selectedValue);
            item.Selected = true;
            this.UserId1.Items.Insert(0, item);
          }
        }

        // Inserted last at index 0, so the Please Select entry sits above any added item.
        this.UserId1.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));
      }


      public virtual void RolesRowDeleteButton_Click(object sender, ImageClickEventArgs args)
      {
        try
        {
          DbUtils.StartTransaction();
  
          // On a page refresh nothing is marked, so a repeated request does not mark the row
          // again.
          if (!this.Page.IsPageRefresh) 
          {
            RolesTableControl panel =  ((RolesTableControl)MiscUtils.GetParentControlObject(this,"RolesTableControl"));
            if (panel != null) {
                // Only saved rows are passed to the parent's deleted-id list; the record is not
                // deleted in this method, and the row is only hidden.
                if (!IsNewRecord) {
                  panel.AddToDeletedRecordIds((RolesTableControlRow)this);
                }
                this.Visible = false;
            }
          }

  
  
          Page.CommitTransaction(sender);
        }
        catch (Exception ex)
        {
          Page.RollBackTransaction(sender);
          this.Page.ErrorOnPage = true;
          
          BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
          DbUtils.EndTransaction();

        }
      }

      public virtual void RolesRowEditButton_Click(object sender, ImageClickEventArgs args)
      {
        // {PK} is filled from the row's record by ModifyRedirectUrl; if no record can be had, it
        // throws, the catch shows an alert and no redirect occurs.
        string url = "../Roles/EditRolesPage.aspx?Roles={PK}";
        bool shouldRedirect = true;
        bool isDialog = false;
  
        try
        {
          DbUtils.StartTransaction();
  
          url = ModifyRedirectUrl(url, "", false);
          url = Page.ModifyRedirectUrl(url, "", false);

  
          Page.CommitTransaction(sender);		
        }
        catch (Exception ex)
        {
          Page.RollBackTransaction(sender);
          shouldRedirect = false;
          this.Page.ErrorOnPage = true;
          
          BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
          DbUtils.EndTransaction();

        }
        // The redirect comes after the transaction has ended, so the exception Response.Redirect
        // raises to end the request is not caught by the handler's catch.
        if (shouldRedirect)
        {
          Page.ShouldSaveControlsToSession = true;
          Page.Response.Redirect(url);
        }
        else if (isDialog && !shouldRedirect)
        {
          Page.ShouldSaveControlsToSession = true;
          Page.CloseWindow(true);
        }
    }

      public virtual void RolesRowViewButton_Click(object sender, ImageClickEventArgs args)
      {
        // Same flow as the edit button, but it targets the show page.
        string url = "../Roles/ShowRolesPage.aspx?Roles={PK}";
        bool shouldRedirect = true;
        bool isDialog = false;
  
        try
        {
          DbUtils.StartTransaction();
  
          url = ModifyRedirectUrl(url, "", false);
          url = Page.ModifyRedirectUrl(url, "", false);

  
          Page.CommitTransaction(sender);		
        }
        catch (Exception ex)
        {
          Page.RollBackTransaction(sender);
          shouldRedirect = false;
          this.Page.ErrorOnPage = true;
          
          BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
          DbUtils.EndTransaction();

        }
        if (shouldRedirect)
        {
          Page.ShouldSaveControlsToSession = true;
          Page.Response.Redirect(url);
        }
        else if (isDialog && !shouldRedirect)
        {
          Page.ShouldSaveControlsToSession = true;
          Page.CloseWindow(true);
        }
    }


      public virtual void UserId1AddRecordLink_Click(object sender, ImageClickEventArgs args)
      {
        // This URL has no { placeholder, so ModifyRedirectUrl does not require a record to exist.
        string url = "../Users/AddUsersPage.aspx";
        bool shouldRedirect = true;
        bool isDialog = false;
  
        try
        {
          DbUtils.StartTransaction();
  
          url = ModifyRedirectUrl(url, "", false);
          url = Page.ModifyRedirectUrl(url, "", false);

  
          Page.CommitTransaction(sender);		
        }
        catch (Exception ex)
        {
          Page.RollBackTransaction(sender);
          shouldRedirect = false;
          this.Page.ErrorOnPage = true;
          
          BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
          DbUtils.EndTransaction();

        }
        if (shouldRedirect)
        {
          Page.ShouldSaveControlsToSession = true;
          Page.Response.Redirect(url);
        }
        else if (isDialog && !shouldRedirect)
        {
          Page.ShouldSaveControlsToSession = true;
          Page.CloseWindow(true);
        }
    }

      protected virtual void UserId1_SelectedIndexChanged(object sender, EventArgs args)
      {
          // Reselects the posted value; if the rebuilt list lacks it, both raw and formatted, it
          // is added at the top and selected.
          string selectedValue = BaseClasses.Utils.MiscUtils.GetValueSelectedPageRequest(this.UserId1);
          if (selectedValue != null && selectedValue.Length > 0)
          {
            if (MiscUtils.SetSelectedValue(UserId1, selectedValue) == false &&
                MiscUtils.SetSelectedValue(UserId1, BaseRolesTable.UserId0.Format(selectedValue)) == false) 
            {
              string fvalue = BaseRolesTable.UserId0.Format(selectedValue);
              ListItem item = new ListItem(fvalue, selectedValue);
              item.Selected = true;
              this.UserId1.Items.Insert(0, item);
            }
          } 
      }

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
  
      public string RecordUniqueId
      {
        get
        {
          // Kept directly in ViewState, so the record key survives postbacks even though
          // DataSource does not.
          return (string)this.ViewState["BaseRolesTableControlRow_Rec"];
        }
        set
        {
          this.ViewState["BaseRolesTableControlRow_Rec"] = value;
        }
      }
      // To customize, override this DataSource property by
      // adding a "new" property with the same name.
      private velnelio.Business.RolesRecord _DataSource;
      /// <summary>
      /// Held only in memory; after a postback it is null until LoadData runs.
      /// </summary>
      public velnelio.Business.RolesRecord DataSource
      {
        get
        {
          return (velnelio.Business.RolesRecord)this._DataSource;
        }
        set
        {
          this._DataSource = value;
        }
      }

      

        private bool _DataChanged = false;
        private bool _ResetData = false;
        /// <summary>
        /// Rows start as new until DataBind sees a saved record.
        /// </summary>
        private bool _IsNewRecord = true;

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

        
        
        public virtual int TotalPages
        {
          get
          {
            return this._TotalPages;
          }

          set
          {
            this._TotalPages = value;
          }
        }

        public virtual int PageIndex
        {
          get
          {
            return this._PageIndex;
          }

          set
          {
            this._PageIndex = value;
          }
        }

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

        private int _TotalPages = -1;
        private int _PageIndex = 0;
        private bool _DisplayLastPage = false;




        public System.Web.UI.WebControls.TextBox Role
        {
          get
          {
            // Each access searches the control tree again by ID; the cast throws if the control
            // found is of a different type.
            return ((System.Web.UI.WebControls.TextBox)(MiscUtils.FindControlRecursively(this, "Role")));
          }
          
        }

        public System.Web.UI.WebControls.CheckBox RolesRecordRowSelection
        {
          get
          {
            return ((System.Web.UI.WebControls.CheckBox)(MiscUtils.FindControlRecursively(this, "RolesRecordRowSelection")));
          }
          
        }

        public System.Web.UI.WebControls.ImageButton RolesRowDeleteButton
        {
          get
          {
            return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "RolesRowDeleteButton")));
          }
          
        }

        public System.Web.UI.WebControls.ImageButton RolesRowEditButton
        {
          get
          {
            return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "RolesRowEditButton")));
          }
          
        }

        public System.Web.UI.WebControls.ImageButton RolesRowViewButton
        {
          get
          {
            return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "RolesRowViewButton")));
          }
          
        }

        public System.Web.UI.WebControls.DropDownList UserId1
        {
          get
          {
            return ((System.Web.UI.WebControls.DropDownList)(MiscUtils.FindControlRecursively(this, "UserId1")));
          }
          
        }

        public System.Web.UI.WebControls.ImageButton UserId1AddRecordLink
        {
          get
          {
            return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "UserId1AddRecordLink")));
          }
          
        }
        
        
        /// <summary>
        /// An error from GetRecord is ignored here; a missing record counts only when the URL
        /// contains a { placeholder, which then raises the localized Err:RecDataSrcNotInitialized
        /// error.
        /// </summary>
        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
          RolesRecord rec = null;

          try 
          {
            rec = this.GetRecord();
          }
          catch (Exception)
          {
            // Ignore this exception in here.  
          }
          if (rec == null && url.IndexOf("{") >= 0)
            // Localization.
            throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "velnelio"));

          return ModifyRedirectUrl(url, arg, rec, bEncrypt);
        }
        

        //get record for a specific control
        public velnelio.Business.RolesRecord GetRecord()
        {

          // Returns the bound record if present; otherwise it loads one by RecordUniqueId, and
          // with neither it throws the localized Err:RetrieveRec error.
          if (this.DataSource != null) {
            return this.DataSource;
          }
          
          if (this.RecordUniqueId != null)
          {
            // Localization.
            return BaseRolesTable.GetRecord(this.RecordUniqueId, true);
          }
          // Localization.
          throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "velnelio"));
        }

        // To customize the Model/logic of each Control(Row) of this Panel,
        // override this strogly typed Page property by adding a "new" property with the same name.
        public new BaseApplicationPage Page
        {
          get
          {
            // Hides the base Page with a typed one; the cast throws if the row sits on a page that
            // is not a BaseApplicationPage.
            return ((BaseApplicationPage)(base.Page));
          }
        }


}

}
