using System;
using System.Web;

using BaseClasses;
using BaseClasses.Web;
using BaseClasses.Utils;
using BaseClasses.Data;
using BaseClasses.Resources;
using BaseClasses.Web.UI.WebControls;

using velnelio.Business; 
using velnelio.Data; 

namespace velnelio.UI.Controls.UsersWebReport
{
/// <summary>
/// Row control that shows one UsersRecord as read-only Literals. The virtual members are meant to
/// be overridden in UsersTableControlRow.
/// </summary>
public class BaseUsersTableControlRow : BaseApplicationRecordControl
{
        public BaseUsersTableControlRow()
        {
            // Handlers are wired here so that overrides of the virtual handlers in the subclass
            // run for every page event.
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }

        //  To customize, override this method in UsersTableControlRow.
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
        }

        //  To customize, override this method in UsersTableControlRow.
        protected virtual void Control_Load(object sender, System.EventArgs e)
        {
        }

        // Read data from database. To customize, override this method in UsersTableControlRow.
        public virtual void LoadData()
        {
          // A null or empty RecordUniqueId means there is no stored record, so a blank UsersRecord
          // is bound instead.
          if(this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
          {
              this.DataSource = UsersTable.GetRecord(this.RecordUniqueId, true);
              return;
          }
          else
          {
              this.DataSource = new UsersRecord();
          }
        }

        // Populate the UI controls.
        public override void DataBind()
        {
            base.DataBind();
            
            if(this.DataSource == null)
            {
                return;
            }
            
            // The checksum is captured only when none is held yet, so it keeps the value from the
            // first load for the concurrency check in SaveData.
            if(this.DataSource.GetCheckSumValue() != null)

            {
                if (this.CheckSum == null || this.CheckSum.Trim().Length == 0)

				    this.CheckSum = this.DataSource.GetCheckSumValue().Value;
			}

        // RegistrationDate

            if (this.DataSource.RegistrationDateSpecified)
            {
                string formattedValue = this.DataSource.Format(UsersTable.RegistrationDate);
                string strValue = formattedValue;
				// Encoding runs before truncation, so the limit counts encoded characters, where
				// "&" counts as 5.
				strValue = HttpUtility.HtmlEncode(strValue);
                    
                 if (strValue != null)
                 {
                    // Limit displayed characters to 100.
                    int maxChars = 100;
                    int length = strValue.Length;
                    if(length > maxChars)
                       length = maxChars;
                          
                    // This is also true for text of exactly 100 characters. For example, 150
                    // characters become the first 100 plus "...", which is 103, and exactly 100
                    // characters still get "..." appended.
                    if(length == maxChars)
                    {
                       strValue = NetUtils.EncodeStringForHtmlDisplay(strValue.Substring(0, length));
                       strValue += "...";
                    }
                }	
                this.RegistrationDate.Text = strValue;
			}
			else
			{				this.RegistrationDate.Text = UsersTable.RegistrationDate.Format(UsersTable.RegistrationDate.DefaultValue);
            }
            //  added for supporting empty literal columns
            if(this.RegistrationDate.Text == null || 
                this.RegistrationDate.Text.Trim().Length == 0)
            {
                // A non-breaking space keeps an empty cell rendered instead of collapsing.
                this.RegistrationDate.Text = "&nbsp;";
            }
        // UserName0

            if (this.DataSource.UserName0Specified)
            {
                string formattedValue = this.DataSource.Format(UsersTable.UserName0);
                string strValue = formattedValue;
				strValue = HttpUtility.HtmlEncode(strValue);
                    
                 if (strValue != null)
                 {
                    // Limit displayed characters to 100.
                    int maxChars = 100;
                    int length = strValue.Length;
                    if(length > maxChars)
                       length = maxChars;
                          
                    if(length == maxChars)
                    {
                       strValue = NetUtils.EncodeStringForHtmlDisplay(strValue.Substring(0, length));
                       strValue += "...";
                    }
                }	
                this.UserName1.Text = strValue;
			}
			else
			{				this.UserName1.Text = UsersTable.UserName0.Format(UsersTable.UserName0.DefaultValue);
            }
            //  added for supporting empty literal columns
            if(this.UserName1.Text == null || 
                this.UserName1.Text.Trim().Length == 0)
            {
                this.UserName1.Text = "&nbsp;";
            }
        // Password

            if (this.DataSource.PasswordSpecified)
            {
                // The stored value is never shown; any specified password displays as the same
                // fixed mask.
                this.Password.Text = "********";
			}
			else
			{				this.Password.Text = UsersTable.Password.Format(UsersTable.Password.DefaultValue);
            }
            //  added for supporting empty literal columns
            if(this.Password.Text == null || 
                this.Password.Text.Trim().Length == 0)
            {
                this.Password.Text = "&nbsp;";
            }
        // FirstName

            if (this.DataSource.FirstNameSpecified)
            {
                string formattedValue = this.DataSource.Format(UsersTable.FirstName);
                string strValue = formattedValue;
				strValue = HttpUtility.HtmlEncode(strValue);
                    
                 if (strValue != null)
                 {
                    // Limit displayed characters to 100.
                    int maxChars = 100;
                    int length = strValue.Length;
                    if(length > maxChars)
                       length = maxChars;
                          
                    if(length == maxChars)
                    {
                       strValue = NetUtils.EncodeStringForHtmlDisplay(strValue.Substring(0, length));
                       strValue += "...";
                    }
                }	
                this.FirstName.Text = strValue;
			}
			else
			{				this.FirstName.Text = UsersTable.FirstName.Format(UsersTable.FirstName.DefaultValue);
            }
            //  added for supporting empty literal columns
            if(this.FirstName.Text == null || 
                this.FirstName.Text.Trim().Length == 0)
            {
                this.FirstName.Text = "&nbsp;";
            }
        // LastName

            if (this.DataSource.LastNameSpecified)
            {
                string formattedValue = this.DataSource.Format(UsersTable.LastName);
                string strValue = formattedValue;
				strValue = HttpUtility.HtmlEncode(strValue);
                    
                 if (strValue != null)
                 {
                    // Limit displayed characters to 100.
                    int maxChars = 100;
                    int length = strValue.Length;
                    if(length > maxChars)
                       length = maxChars;
                          
                    if(length == maxChars)
                    {
                       strValue = NetUtils.EncodeStringForHtmlDisplay(strValue.Substring(0, length));
                       strValue += "...";
                    }
                }	
                this.LastName.Text = strValue;
			}
			else
			{				this.LastName.Text = UsersTable.LastName.Format(UsersTable.LastName.DefaultValue);
            }
            //  added for supporting empty literal columns
            if(this.LastName.Text == null || 
                this.LastName.Text.Trim().Length == 0)
            {
                this.LastName.Text = "&nbsp;";
            }
        // EmailAddress

            if (this.DataSource.EmailAddressSpecified)
            {
                string formattedValue = this.DataSource.Format(UsersTable.EmailAddress);
                string strValue = formattedValue;
				strValue = HttpUtility.HtmlEncode(strValue);
                    
                 if (strValue != null)
                 {
                    // Limit displayed characters to 100.
                    int maxChars = 100;
                    int length = strValue.Length;
                    if(length > maxChars)
                       length = maxChars;
                          
                    if(length == maxChars)
                    {
                       strValue = NetUtils.EncodeStringForHtmlDisplay(strValue.Substring(0, length));
                       strValue += "...";
                    }
                }	
                this.EmailAddress.Text = strValue;
			}
			else
			{				this.EmailAddress.Text = UsersTable.EmailAddress.Format(UsersTable.EmailAddress.DefaultValue);
            }
            //  added for supporting empty literal columns
            if(this.EmailAddress.Text == null || 
                this.EmailAddress.Text.Trim().Length == 0)
            {
                this.EmailAddress.Text = "&nbsp;";
            }
        // Role

            if (this.DataSource.RoleSpecified)
            {
                string formattedValue = this.DataSource.Format(UsersTable.Role);
                string strValue = formattedValue;
				strValue = HttpUtility.HtmlEncode(strValue);
                    
                 if (strValue != null)
                 {
                    // Limit displayed characters to 100.
                    int maxChars = 100;
                    int length = strValue.Length;
                    if(length > maxChars)
                       length = maxChars;
                          
                    if(length == maxChars)
                    {
                       strValue = NetUtils.EncodeStringForHtmlDisplay(strValue.Substring(0, length));
                       strValue += "...";
                    }
                }	
                this.Role.Text = strValue;
			}
			else
			{				this.Role.Text = UsersTable.Role.Format(UsersTable.Role.DefaultValue);
            }
            //  added for supporting empty literal columns
            if(this.Role.Text == null || 
                this.Role.Text.Trim().Length == 0)
            {
                this.Role.Text = "&nbsp;";
            }
        // TaskID

            if (this.DataSource.TaskIDSpecified)
            {
                string formattedValue = this.DataSource.Format(UsersTable.TaskID);
                string strValue = formattedValue;
				strValue = HttpUtility.HtmlEncode(strValue);
                    
                 if (strValue != null)
                 {
                    // Limit displayed characters to 100.
                    int maxChars = 100;
                    int length = strValue.Length;
                    if(length > maxChars)
                       length = maxChars;
                          
                    if(length == maxChars)
                    {
                       strValue = NetUtils.EncodeStringForHtmlDisplay(strValue.Substring(0, length));
                       strValue += "...";
                    }
                }	
                this.TaskID.Text = strValue;
			}
			else
			{				this.TaskID.Text = UsersTable.TaskID.Format(UsersTable.TaskID.DefaultValue);
            }
            //  added for supporting empty literal columns
            if(this.TaskID.Text == null || 
                this.TaskID.Text.Trim().Length == 0)
            {
                this.TaskID.Text = "&nbsp;";
            }			// update the UI to reflect if its a new record or an existing one.
			// A row counts as new unless the record reports IsCreated. Only then is its ID kept
			// for later postbacks and for Delete.
			this.IsNewRecord = true;
			if(this.DataSource.IsCreated)
			{				this.IsNewRecord = false;
                this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
			}        }

        private void Control_PreRender(object sender, System.EventArgs e)
        {
            try
            {
                // The reload runs inside a transaction that the finally block always ends, even
                // when LoadData or DataBind throws.
                DbUtils.StartTransaction();
                
                // When the page already has an error, the row is not reloaded, so the controls
                // keep what they were showing.
                if(!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || 
                   this.DataChanged || 
                   this.ResetData)) 
                {    
                    this.LoadData();
                    this.DataBind();
                }
            }
            catch(Exception ex)
            {
                // Exceptions are shown to the user as a script alert and are not rethrown.
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }

        // To customize, override this method in UsersTableControlRow.
        public virtual void SaveData()
        {
            // 1. Load the existing record from the database. Since we save the entire record, this ensures 
            // that fields that are not displayed also properly initialized.
            this.LoadData();

            // Reject the save if another user changed the record since it was loaded.
            if (this.DataSource.GetCheckSumValue() != null && this.CheckSum != null &&
                this.CheckSum != this.DataSource.GetCheckSumValue().Value)
            {
                // The save is aborted before Validate or GetUIData runs. Both checksums must be
                // present for the comparison to happen.
                throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "velnelio"));
            }
            
            // 2. Validate the data.  Override in UsersTableControlRow to add custom validation.
             this.Validate();

            // 3. Set the values in the record with data from UI controls.  Override in UsersTableControlRow to set additional fields.
            this.GetUIData();

            // 4. Save in the database.
            // We should not save the record if the data did not change. This
            // will save a database hit and avoid triggering any database triggers.
            if (((BaseRecord)this.DataSource).IsAnyValueChanged)
            {
                // Save record to database but do not commit.
                // Auto generated ids are available after saving for use by child (dependent) records.
                ((BaseRecord)this.DataSource).Save();
                ((UsersTableControl)MiscUtils.GetParentControlObject(this, "UsersTableControl")).DataChanged = true;
                ((UsersTableControl)MiscUtils.GetParentControlObject(this, "UsersTableControl")).ResetData = true;
            }

            // 5. Mark the row for reloading.
            this.DataChanged = true;
            // These flags make the next PreRender reload and rebind the row.
            this.ResetData = true;

            // 6. Set field for optimistic concurrency.
            // Subclass can override to add additional info.
            this.CheckSum = "";
        }

        // To customize, override this method in UsersTableControlRow.
        public virtual void GetUIData()
        {
        }

        // To customize, override this method in UsersTableControlRow.
        public virtual WhereClause CreateWhereClause()
        {
            return null;
        }

        // To customize, override this method in UsersTableControlRow.
        public virtual void Validate()
        {
        }

        // To customize, override this method in UsersTableControlRow.
        public virtual void Delete()
        {
            // A new record has no stored key, so there is nothing to delete.
            if (this.IsNewRecord)
                return;

            // The primary key is rebuilt from the XML form that DataBind stored in RecordUniqueId.
            KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
            UsersTable.DeleteRecord(pk);
            ((UsersTableControl)MiscUtils.GetParentControlObject(this, "UsersTableControl")).DataChanged = true;
            ((UsersTableControl)MiscUtils.GetParentControlObject(this, "UsersTableControl")).ResetData = true;
        }

        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            
            string isNewRecord = (string)this.ViewState["IsNewRecord"];
            // A missing or empty entry leaves the current value unchanged. This keeps the
            // new-record flag and the checksum across postbacks.
            if(isNewRecord != null && isNewRecord.Length > 0)
                this.IsNewRecord = Boolean.Parse(isNewRecord);
            string myCheckSum = (string)this.ViewState["CheckSum"];
            if(myCheckSum != null && myCheckSum.Length > 0)
                this.CheckSum = myCheckSum;
        }

        protected override object SaveViewState()
        {
            // These values are written into ViewState here because LoadViewState reads them back
            // on the next postback.
            this.ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
            this.ViewState["CheckSum"] = this.CheckSum;
            return (base.SaveViewState());
        }

        /// <summary>
        /// Starts as true until DataBind or view state says otherwise.
        /// </summary>
        private bool _IsNewRecord = true;

        ///<Summary>
        /// Indicates if the record is new or from the database.
        ///</Summary>
        public virtual bool IsNewRecord
        {
            get
            {
                return _IsNewRecord;
            }
            set
            {
                _IsNewRecord = value;
            }
        }

        ///<Summary>
        /// Specifies whether the control must refresh its data.
        ///</Summary>
        private bool _DataChanged = false;
        public virtual bool DataChanged
        {
            get
            {
                return _DataChanged;
            }
            set
            {
                _DataChanged = value;
            }
        }

        ///<Summary>
        /// Specifies whether record was changed by a control.
        ///</Summary>
        private bool _ResetData = false;
        public virtual bool ResetData
        {
            get
            {
                return _ResetData;
            }
            set
            {
                _ResetData = value;
            }
        }

        ///<Summary>
        /// RecordUniqueId for the currently loaded record.
        ///</Summary>
        public String RecordUniqueId
        {
            get
            {
                // This is kept in ViewState under a key specific to this control, so it survives
                // postbacks. It is null until set.
                return (string)this.ViewState["BaseUsersTableControlRow_Rec"];
            }

            set
            {
                this.ViewState["BaseUsersTableControlRow_Rec"] = value;
            }
        }

        private UsersRecord _DataSource;

        public UsersRecord DataSource
        {
            get
            {
                return _DataSource;
            }
            set
            {
                _DataSource = value;
            }
        }

        ///<summary>
        /// This property stores a string representation of the check sum on the record.
        ///</summary>
        private string _checkSum = null;
        public virtual string CheckSum
        {
            get
            {
                return _checkSum;
            }
            set
            {
                _checkSum = value;
            }
        }

        private int _TotalPages = 0;
        ///<summary>
        /// Gets or sets the number of pages of data.
        ///</summary>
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

        private int _PageIndex = 0;
        ///<summary>
        /// Gets or sets the current page index.
        ///</summary>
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

        private bool _DisplayLastPage = false;
        public virtual bool DisplayLastPage
        {
            get
            {
                return _DisplayLastPage;
            }
            set
            {
                _DisplayLastPage = value;
            }
        }

	public System.Web.UI.WebControls.Literal RegistrationDate
	{
		get
		{
			// The control is looked up again on every access. If the control found is not a
			// Literal, the cast throws.
			return (System.Web.UI.WebControls.Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "RegistrationDate") ;
		}
	}
	public System.Web.UI.WebControls.Literal UserName1
	{
		get
		{
			return (System.Web.UI.WebControls.Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "UserName1") ;
		}
	}
	public System.Web.UI.WebControls.Literal Password
	{
		get
		{
			return (System.Web.UI.WebControls.Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Password") ;
		}
	}
	public System.Web.UI.WebControls.Literal FirstName
	{
		get
		{
			return (System.Web.UI.WebControls.Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "FirstName") ;
		}
	}
	public System.Web.UI.WebControls.Literal LastName
	{
		get
		{
			return (System.Web.UI.WebControls.Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "LastName") ;
		}
	}
	public System.Web.UI.WebControls.Literal EmailAddress
	{
		get
		{
			return (System.Web.UI.WebControls.Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "EmailAddress") ;
		}
	}
	public System.Web.UI.WebControls.Literal Role
	{
		get
		{
			return (System.Web.UI.WebControls.Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Role") ;
		}
	}
	public System.Web.UI.WebControls.Literal TaskID
	{
		get
		{
			return (System.Web.UI.WebControls.Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "TaskID") ;
		}
	}

  #region Utility Functions
    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
    {
      UsersRecord rec = null;
      
      try
		  {
        // Failures to get the record are ignored here. Only URLs containing "{" need one, and
        // other URLs continue with a null record.
        rec = this.GetRecord();
      }
		  catch(Exception)
      {
		  }

		  if (rec == null && url.IndexOf("{") >= 0)
      {
        // Localized: Error in redirect URL: Record does not exist.
        throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "velnelio"));
      }

		  return this.ModifyRedirectUrl(url, arg, rec, bEncrypt);
    }

    ///<summary>
    /// Returns the data record associated with the control.
    ///</summary>
    public UsersRecord GetRecord()
    {
      // An already loaded DataSource is preferred over reading the database again by key.
      if (this.DataSource != null) return this.DataSource;

      // Load by Primary Key.
      if(this.RecordUniqueId != null)
      {
		    return UsersTable.GetRecord(this.RecordUniqueId, true);
		  }

		  // Localized: Error retrieving record: Data source is not initialized.
      throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "velnelio"));
    }

    /// <summary>
    /// This hides the base Page with a typed version. The cast throws if the hosting page is not a
    /// BaseApplicationPage.
    /// </summary>
    public new BaseApplicationPage Page
    {
      get
      {
        return (BaseApplicationPage)base.Page;
      }
    }

  #endregion


}
  
}
