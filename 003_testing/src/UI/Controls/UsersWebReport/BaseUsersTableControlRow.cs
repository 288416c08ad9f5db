using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BaseClasses.Data;
using BaseClasses.Utils;
using testing.Business;

namespace testing.UI.Controls.UsersWebReport
{
// Base class for the UsersTableControlRow control on the page Users web report page. 
// Do not modify this class. Instead override any method in UsersTableControlRow.
public class BaseUsersTableControlRow : BaseApplicationRecordControl
{
        /// <summary>
        /// Event handlers are wired here rather than in markup, so a subclass changes behaviour by
        /// overriding the virtual handlers, not by re-subscribing.
        /// </summary>
        public BaseUsersTableControlRow()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new System.EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }

        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
        }

        protected virtual void Control_Load(object sender, EventArgs e)
        {
        }
        
        // Read data from database.
        public virtual void  LoadData()
        {
            // A null or empty id means there is no stored record, so a blank UsersRecord is bound
            // instead.
            if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
            {
                DataSource = UsersTable.GetRecord(this.RecordUniqueId, true);
            }
            else
            {
                DataSource = new testing.Business.UsersRecord();
            }
        }
        
        // Populate the UI controls using the DataSource
        public override void DataBind()
        {
                    base.DataBind();

            // Make sure that the DataSource has been set.
                if (this.DataSource == null) { return; }
            
                // The checksum is captured only once, on the first bind that lacks one. Later
                // binds keep it, so SaveData can compare it against the value the record has at
                // save time.
                if (this.DataSource.GetCheckSumValue() != null)
                {
                    if (this.CheckSum == null || this.CheckSum.Trim().Length == 0)
                    {
                        // We don't have a previous checksum and the record does, so save it for future use.
                        this.CheckSum = DataSource.GetCheckSumValue().Value;
                    }
                }
                // For the EmailAddress column in the Users1Dataset DataSource, we need to fill EmailAddress
                if (this.DataSource.EmailAddressSpecified)
                {
                     //  Create an onscreen representation for the returned record and truncate it to 100 characters.
                    string formattedValue = this.DataSource.Format(UsersTable.EmailAddress);
                    // Encode the string for HTML display
                    formattedValue = HttpUtility.HtmlEncode(formattedValue);
                                        // Length is measured after HTML encoding, so entities
                                        // count toward the limit. For example, a 250-character
                                        // encoded value becomes its first 100 characters plus
                                        // "...", 103 in all.
                                        if (formattedValue != null)
                    {
                        int maxStringLength = formattedValue.Length;
                        if (maxStringLength > 100)
                        {
                            maxStringLength = 100;
                        }
                        if (maxStringLength == 100)
                        {
                            formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, maxStringLength));
                            formattedValue = formattedValue + "...";
                        }
                    }
                    this.EmailAddress.Text = formattedValue;
                }
                else
                {	
                    // The column has no assigned data.  Format using the default value
                    this.EmailAddress.Text = UsersTable.EmailAddress.Format(UsersTable.EmailAddress.DefaultValue);
                }
                
                // An empty cell is filled with a non-breaking space entity so the row never
                // renders a blank cell.
                if (this.EmailAddress.Text == null || this.EmailAddress.Text.Trim().Length == 0)
                {
                    this.EmailAddress.Text = "&nbsp;";
                }
                // For the FirstName column in the Users1Dataset DataSource, we need to fill FirstName
                if (this.DataSource.FirstNameSpecified)
                {
                     //  Create an onscreen representation for the returned record and truncate it to 100 characters.
                    string formattedValue1 = this.DataSource.Format(UsersTable.FirstName);
                    // Encode the string for HTML display
                    formattedValue1 = HttpUtility.HtmlEncode(formattedValue1);
                                        if (formattedValue1 != null)
                    {
                        int maxStringLength1 = formattedValue1.Length;
                        if (maxStringLength1 > 100)
                        {
                            maxStringLength1 = 100;
                        }
                        if (maxStringLength1 == 100)
                        {
                            formattedValue1 = NetUtils.EncodeStringForHtmlDisplay(formattedValue1.Substring(0, maxStringLength1));
                            formattedValue1 = formattedValue1 + "...";
                        }
                    }
                    this.FirstName.Text = formattedValue1;
                }
                else
                {	
                    // The column has no assigned data.  Format using the default value
                    this.FirstName.Text = UsersTable.FirstName.Format(UsersTable.FirstName.DefaultValue);
                }
                
                if (this.FirstName.Text == null || this.FirstName.Text.Trim().Length == 0)
                {
                    this.FirstName.Text = "&nbsp;";
                }
                // For the LastName column in the Users1Dataset DataSource, we need to fill LastName
                if (this.DataSource.LastNameSpecified)
                {
                     //  Create an onscreen representation for the returned record and truncate it to 100 characters.
                    string formattedValue2 = this.DataSource.Format(UsersTable.LastName);
                    // Encode the string for HTML display
                    formattedValue2 = HttpUtility.HtmlEncode(formattedValue2);
                                        if (formattedValue2 != null)
                    {
                        int maxStringLength2 = formattedValue2.Length;
                        if (maxStringLength2 > 100)
                        {
                            maxStringLength2 = 100;
                        }
                        if (maxStringLength2 == 100)
                        {
                            formattedValue2 = NetUtils.EncodeStringForHtmlDisplay(formattedValue2.Substring(0, maxStringLength2));
                            formattedValue2 = formattedValue2 + "...";
                        }
                    }
                    this.LastName.Text = formattedValue2;
                }
                else
                {	
                    // The column has no assigned data.  Format using the default value
                    this.LastName.Text = UsersTable.LastName.Format(UsersTable.LastName.DefaultValue);
                }
                
                if (this.LastName.Text == null || this.LastName.Text.Trim().Length == 0)
                {
                    this.LastName.Text = "&nbsp;";
                }
                // For the RegistrationDate column in the Users1Dataset DataSource, we need to fill RegistrationDate
                if (this.DataSource.RegistrationDateSpecified)
                {
                     //  Create an onscreen representation for the returned record and truncate it to 100 characters.
                    string formattedValue3 = this.DataSource.Format(UsersTable.RegistrationDate);
                    // Encode the string for HTML display
                    formattedValue3 = HttpUtility.HtmlEncode(formattedValue3);
                                        if (formattedValue3 != null)
                    {
                        int maxStringLength3 = formattedValue3.Length;
                        if (maxStringLength3 > 100)
                        {
                            maxStringLength3 = 100;
                        }
                        if (maxStringLength3 == 100)
                        {
                            formattedValue3 = NetUtils.EncodeStringForHtmlDisplay(formattedValue3.Substring(0, maxStringLength3));
                            formattedValue3 = formattedValue3 + "...";
                        }
                    }
                    this.RegistrationDate.Text = formattedValue3;
                }
                else
                {	
                    // The column has no assigned data.  Format using the default value
                    this.RegistrationDate.Text = UsersTable.RegistrationDate.Format(UsersTable.RegistrationDate.DefaultValue);
                }
                
                if (this.RegistrationDate.Text == null || this.RegistrationDate.Text.Trim().Length == 0)
                {
                    this.RegistrationDate.Text = "&nbsp;";
                }
                // For the Role column in the Users1Dataset DataSource, we need to fill Role
                if (this.DataSource.RoleSpecified)
                {
                     //  Create an onscreen representation for the returned record and truncate it to 100 characters.
                    string formattedValue4 = this.DataSource.Format(UsersTable.Role);
                    // Encode the string for HTML display
                    formattedValue4 = HttpUtility.HtmlEncode(formattedValue4);
                                        if (formattedValue4 != null)
                    {
                        int maxStringLength4 = formattedValue4.Length;
                        if (maxStringLength4 > 100)
                        {
                            maxStringLength4 = 100;
                        }
                        if (maxStringLength4 == 100)
                        {
                            formattedValue4 = NetUtils.EncodeStringForHtmlDisplay(formattedValue4.Substring(0, maxStringLength4));
                            formattedValue4 = formattedValue4 + "...";
                        }
                    }
                    this.Role.Text = formattedValue4;
                }
                else
                {	
                    // The column has no assigned data.  Format using the default value
                    this.Role.Text = UsersTable.Role.Format(UsersTable.Role.DefaultValue);
                }
                
                if (this.Role.Text == null || this.Role.Text.Trim().Length == 0)
                {
                    this.Role.Text = "&nbsp;";
                }
                // For the UserName0 column in the Users1Dataset DataSource, we need to fill UserName1
                if (this.DataSource.UserName0Specified)
                {
                     //  Create an onscreen representation for the returned record and truncate it to 100 characters.
                    string formattedValue5 = this.DataSource.Format(UsersTable.UserName0);
                    // Encode the string for HTML display
                    formattedValue5 = HttpUtility.HtmlEncode(formattedValue5);
                                        if (formattedValue5 != null)
                    {
                        int maxStringLength5 = formattedValue5.Length;
                        if (maxStringLength5 > 100)
                        {
                            maxStringLength5 = 100;
                        }
                        if (maxStringLength5 == 100)
                        {
                            formattedValue5 = NetUtils.EncodeStringForHtmlDisplay(formattedValue5.Substring(0, maxStringLength5));
                            formattedValue5 = formattedValue5 + "...";
                        }
                    }
                    this.UserName1.Text = formattedValue5;
                }
                else
                {	
                    // The column has no assigned data.  Format using the default value
                    this.UserName1.Text = UsersTable.UserName0.Format(UsersTable.UserName0.DefaultValue);
                }
                
                if (this.UserName1.Text == null || this.UserName1.Text.Trim().Length == 0)
                {
                    this.UserName1.Text = "&nbsp;";
                }

            // The flag is reset on every bind and cleared only when the record exists in storage.
            // Its id is then kept in view state so Delete and LoadData reach the same record on
            // postback.
            this.IsNewRecord = true;
            if (this.DataSource.IsCreated)
            {
                this.IsNewRecord = false;
                this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
            }
            
        }

       

        // Update data source if the DataSource is null, otherwise 
        // update data from UI controls to DataSource
        public virtual void SaveData()
        {
            // 1. Load the existing record from the database. Since we save the entire record, this ensures 
            // that fields that are not displayed also properly initialized.
            this.LoadData();
            
            // The checksum is a character string representation of the timestamp of the last modified date.
            if (this.DataSource.GetCheckSumValue() != null && this.CheckSum != null && this.CheckSum != this.DataSource.GetCheckSumValue().Value)
            {
                // The save is refused when both checksums are present and differ, meaning the
                // record changed after this row first bound it. A null stored checksum skips the
                // check.
                throw new Exception(this.Page.GetResourceValue("Err:RecChangedByOtherUser", "testing"));
            }
            // 2. Validate the data.  
            this.Validate();       

            // 3. Set the values in the record with data from UI controls
            this.GetUIData();
            
            // Only save if there were changed fields
            if (this.DataSource.IsAnyValueChanged)
            {
                // 4. Save in the database               
                this.DataSource.Save();
                ((UsersTableControl)MiscUtils.GetParentControlObject(this, "UsersTableControl")).DataChanged = true;
                ((UsersTableControl)MiscUtils.GetParentControlObject(this, "UsersTableControl")).ResetData = true;
            // 5. Refresh to get the updated timestamp
            }
            // The row flags are set even when nothing was saved, so PreRender rebinds the row.
            this.DataChanged = true;
            this.ResetData = true;
            // Clearing the checksum lets the next DataBind capture the record's new value. An
            // empty string is treated the same as a missing one.
            this.CheckSum = "";
        }

        
        /// <summary>
        /// Empty here; it is the override point for copying control values into DataSource before
        /// the IsAnyValueChanged test.
        /// </summary>
        public virtual void GetUIData()
        {
            
        }

        public virtual WhereClause CreateWhereClause()
        {
            return null  ;  
        }
        
        // Validate the data on the page
        public virtual void Validate()
        {
        }
        
        // Remove this record from the database.
        public virtual void Delete()
        {
            // A new record was never stored, so there is nothing to delete.
            if (this.IsNewRecord)
            {
                return;
            }

            // RecordUniqueId holds the key in the XML form produced by ToXmlString in DataBind.
            KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
            UsersTable.DeleteRecord(pk);
            ((UsersTableControl)MiscUtils.GetParentControlObject(this, "UsersTableControl")).DataChanged = true;
            ((UsersTableControl)MiscUtils.GetParentControlObject(this, "UsersTableControl")).ResetData = true;
        }
        
        private void Control_PreRender(object sender, System.EventArgs e)
        {
            //Bind data for the control.
            try
            {
                // Load and bind run inside one transaction. EndTransaction in finally runs whether
                // or not binding throws.
                DbUtils.StartTransaction();
                
                // Rebinding happens only when the page has no error and a refresh or one of the
                // flags asks for it.
                if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
                {
                    this.LoadData();
                    this.DataBind();
                }
}
            catch (Exception ex)
            {
                // Errors are shown to the user as a script alert instead of propagating out of
                // PreRender.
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
            // Empty or missing entries leave the defaults in place: IsNewRecord true and CheckSum
            // null.
            string isNewRecord = (string)ViewState["IsNewRecord"];
            if (isNewRecord != null && isNewRecord.Length > 0)
                this.IsNewRecord = System.Boolean.Parse(isNewRecord);

            string orgChkSum = (string)ViewState["CheckSum"];
            if (orgChkSum != null && orgChkSum.Length > 0)
                this.CheckSum = orgChkSum;
        }

        protected override object SaveViewState()
        {
            // These entries are written before base.SaveViewState so they are included in the
            // saved state.
            ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
            ViewState["CheckSum"] = this.CheckSum;

            return (base.SaveViewState());
        }

        private bool _IsNewRecord = true;
        public virtual bool IsNewRecord
        {
            get
            {
                return _IsNewRecord;
            }
            set { _IsNewRecord = value; }
        }
        private bool _DataChanged = false;
        public virtual bool DataChanged
        {
            get
            {
                return _DataChanged;
            }
            set { _DataChanged = value; }
        }
        private bool _ResetData = false;
        public virtual bool ResetData
        {
            get
            {
                return _ResetData;
            }
            set { _ResetData = value; }
        }       
        /// <summary>
        /// The id lives in view state, so it survives postbacks while DataSource does not.
        /// </summary>
        public string RecordUniqueId
        {
            get
            {
                return (string)this.ViewState["BaseUsersTableControlRow_Rec"];
            }
            set
            {
                this.ViewState["BaseUsersTableControlRow_Rec"] = value;
            }
        }
        
        // To customize, override this method in UsersTableControlRow.
        public UsersRecord DataSource
        {
            get
            {
                return (testing.Business.UsersRecord)this._DataSource;       
            }
            set
            {
                this._DataSource = value;
            }
        }        private testing.Business.UsersRecord _DataSource = null;
        
        private string _checkSum;
        /// <summary>
        /// The checksum is kept across postbacks through the view state entries, not through this
        /// field.
        /// </summary>
        public virtual string CheckSum
        {
            get
            {
                return (string)this._checkSum;
            }
            set
            {
                        this._checkSum = value;
            }
        }

        public virtual int TotalPages
        {
            get
            {
                return (int)this._TotalPages;
            }
            set
            {
                this._TotalPages = value;
            }
        }

        private int _TotalPages;

        public virtual int PageIndex
        {
            get
            {
                return (int)this._PageIndex;
            }
            set
            {
                this._PageIndex = value;
            }
        }

        private int _PageIndex;

        public virtual bool DisplayLastPage
        {
            get
            {
                return (bool)this._DisplayLastPage;
            }
            set
            {
                this._DisplayLastPage = value;
            }
        }
        private bool _DisplayLastPage;
        
        /// <summary>
        /// Each access searches the control tree again; the result is not cached.
        /// </summary>
        public System.Web.UI.WebControls.Literal EmailAddress
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "EmailAddress");
            }
        }

        public System.Web.UI.WebControls.Literal FirstName
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "FirstName");
            }
        }

        public System.Web.UI.WebControls.Literal LastName
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "LastName");
            }
        }

        public System.Web.UI.WebControls.Literal RegistrationDate
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "RegistrationDate");
            }
        }

        public System.Web.UI.WebControls.Literal Role
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "Role");
            }
        }

        public System.Web.UI.WebControls.Literal UserName1
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "UserName1");
            }
        }

        public override String ModifyRedirectUrl(String url, String arg, bool bEncrypt)
        {
              // For performance reasons, we don't want to get the record again if it is not needed.
              UsersRecord rec = null;
              // A failed lookup is ignored here, because the record is needed only when the URL
              // has placeholders.
              try
              {
                  rec = this.GetRecord();
              }
              catch (Exception){}
              
              // A "{" marks a placeholder that needs record data, so a missing record is an error
              // only then.
              if (rec == null && url.IndexOf("{") >= 0)
              {
                  // The replacement failed. 
                  throw new Exception(this.Page.GetResourceValue("Err:RecDataSrcNotInitialized", "testing"));
              }
              // rec may be null here when the URL has no placeholders.
              return this.ModifyRedirectUrl(url, arg, rec, bEncrypt);
        }
        
      public UsersRecord GetRecord()
        {
            // The already loaded DataSource is preferred; otherwise the record is fetched by id,
            // and with neither, an error is thrown.
            if (this.DataSource != null)
            {
                return this.DataSource;
            }
            if (this.RecordUniqueId != null)
            {
                return testing.Business.BaseUsersTable.GetRecord(this.RecordUniqueId, true);
            }
            throw new Exception(this.Page.GetResourceValue("Err:RetrieveRec", "testing"));
        }
        
                /// <summary>
                /// This hides the inherited Page and returns it cast to BaseApplicationPage for
                /// GetResourceValue and the error flags.
                /// </summary>
                public new BaseApplicationPage Page
                {
                    get
                    {
                return ((BaseApplicationPage)base.Page);
                    }
                }      
    }
  
}
