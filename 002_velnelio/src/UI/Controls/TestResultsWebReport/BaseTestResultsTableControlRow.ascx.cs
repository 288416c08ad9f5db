using System;
using System.Web.UI;
using System.Data.SqlClient;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Utils;
using velnelio.Business;


namespace velnelio.UI.Controls.TestResultsWebReport
{
#region "BaseTestResultsTableControlRow Class"

/// <summary>
/// One row of the test results table. It holds one TestResultsRecord, keeps it across postbacks by
/// RecordUniqueId and CheckSum, and saves or deletes it for the parent TestResultsTableControl.
/// </summary>
public class BaseTestResultsTableControlRow : BaseApplicationRecordControl
{
        public BaseTestResultsTableControlRow()
        {
            // Handlers are wired here, so overrides in the derived row run without registering the
            // events again.
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }
  
        // To customize, override this method in TestResultsTableControlRow.

        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
        }
        
        // To customize, override this method in TestResultsTableControlRow.
        protected virtual void Control_Load(object sender, System.EventArgs e)
        {
        }
       
        // Read data from database. To customize, override this method in TestResultsTableControlRow.
        public virtual void LoadData()
        {
            // A stored key means an existing row, so the record is reloaded from the database.
            // With no key the row is a new, unsaved record.
            if(this.RecordUniqueId != null && this.RecordUniqueId.Length > 0) {
                this.DataSource = BaseTestResultsTable.GetRecord(this.RecordUniqueId, true);
                return;
            }
            this.DataSource = new TestResultsRecord();
        }
       
        // Populate the UI controls. To customize, override this method in TestResultsTableControlRow.

        public override void DataBind()
        {
            base.DataBind();

            if(this.DataSource == null)
                return;

            // CheckSum is taken only while empty. The value captured at the first load therefore
            // survives later rebinds, and SaveData can compare against it.
            if(this.DataSource.GetCheckSumValue() != null)
            {
                if(this.CheckSum == null || this.CheckSum.Trim().Length == 0)
                    this.CheckSum = this.DataSource.GetCheckSumValue().Value;
            }

            // For the TestResult as a LinkHTML or StaticHTML control, we will ignore the additional HTML and capture only the text within it
            if(this.DataSource.TestResultSpecified)
            {
                // Encoding runs before the length check, so the 100-character limit counts encoded
                // characters such as "&amp;".
                string dataValue1 = this.DataSource.Format(BaseTestResultsTable.TestResult);
                dataValue1 = System.Web.HttpUtility.HtmlEncode(dataValue1);
                // Truncate and add ellipses.  
                if(dataValue1 != null)
                {
                    int maxLength1 = dataValue1.Length;
                    if(maxLength1 > 100)
                        maxLength1 = 100;
                    // Encoded text of 100 or more characters is cut to its first 100 and followed
                    // by "...". For example, 250 characters show as 100 plus "...", and 60
                    // characters show whole.
                    if(maxLength1 == 100)
                    {
                        dataValue1 = NetUtils.EncodeStringForHtmlDisplay(dataValue1.Substring(0, maxLength1));                        
                        dataValue1 += "...";                        
                    }
                }
                this.TestResult.Text = dataValue1;
            }
            // Render the column's default value.
            else
                this.TestResult.Text = BaseTestResultsTable.TestResult.Format(BaseTestResultsTable.TestResult.DefaultValue);
            // A Literal with empty text renders nothing; a non-breaking space keeps the cell
            // non-empty.
            if(this.TestResult.Text == null || this.TestResult.Text.Trim().Length == 0)
                this.TestResult.Text = "&nbsp;";

            // Only records that exist in the database get a key. Storing it in XML form lets
            // LoadData fetch the same record on the next postback.
            this.IsNewRecord = true;
            if(this.DataSource.IsCreated)
            {
                this.IsNewRecord = false;
                this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
            }
        }

        // Update the database. To customize, override this method in TestResultsTableControlRow.
        public virtual void SaveData()
        {
            // 1. Load the existing record from the database. Since we save the entire record, this ensures 
            // that fields that are not displayed also properly initialized.
            this.LoadData();
            
            // The checksum logic checks whether the record has been modified since its last load. 
            if(this.DataSource.GetCheckSumValue() != null && this.CheckSum != null && this.CheckSum != this.DataSource.GetCheckSumValue().Value)
                throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "velnelio"));
            // 2. Validate the data.  Override in TestResultsTableControlRow to add custom validation.
            this.Validate();

            // 3. Set the values in the record with data from UI controls.  Override in TestResultsTableControlRow to set additional fields.
            this.GetUIData();
            
            // 4. Save in the database. Save only if the record is dirty. 
            if(this.DataSource.IsAnyValueChanged) {
                // We do not update unless there are changes, which prevents the unnecessory edit and update of the timestamp (datatype) field.
                this.DataSource.Save();
				((TestResultsTableControl)(MiscUtils.GetParentControlObject(this, "TestResultsTableControl"))).DataChanged = true;
				((TestResultsTableControl)(MiscUtils.GetParentControlObject(this, "TestResultsTableControl"))).ResetData = true;
            }
            // Update the stateful variables to record that data has been successfully saved.
            this.DataChanged = true;
            // Both flags make PreRender reload and rebind this row. They are set even when nothing
            // was saved.
            this.ResetData = true;
            // Clearing CheckSum lets the next DataBind capture the saved record's checksum.
            // Without this, the next save would compare against the old value and throw.
            this.CheckSum = ""; 
        }

        // Retrieves data from the UI controls and update the DataSource record. 
        // To customize, override this method in TestResultsTableControlRow.
        public virtual void GetUIData()
        {
        }

        // Creates a where clause to be used by LoadData function. 
        // Override in TestResultsTableControlRow.
        public virtual WhereClause CreateWhereClause()
        {
            // LoadData in this class does not call this; rows are found only by RecordUniqueId.
            return null;
        }

        // This method provides a hook to do additional validation on the record.
        // Override in TestResultsTableControlRow to add custom validation (if any).
        public virtual void Validate()
        {
        }

        // Delete the current record (does not commit until SaveData is invoked)
        public virtual void Delete()
        {
            // New rows have no database record, so there is nothing to delete.
            if(this.IsNewRecord) return;

            // Delete the datasource
            KeyValue pkValue = KeyValue.XmlToKey(this.RecordUniqueId);
            // The key is the XML string stored by DataBind. The two parent flags then make the
            // table reload and rebind in its PreRender.
            BaseTestResultsTable.DeleteRecord(pkValue);
			((TestResultsTableControl)(MiscUtils.GetParentControlObject(this, "TestResultsTableControl"))).DataChanged = true;
			((TestResultsTableControl)(MiscUtils.GetParentControlObject(this, "TestResultsTableControl"))).ResetData = true;
        }

        private void Control_PreRender(object sender, System.EventArgs e)
        {
            try
            {
                // The reload runs inside one transaction, and EndTransaction in finally closes it
                // even when loading fails.
                DbUtils.StartTransaction();

                // Nothing reloads while the page has an error, so the controls keep the values
                // that were posted with it.
                if(!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
                {
                    this.LoadData();
                    this.DataBind();                     
                } 
            }
            catch(Exception ex)
            {
                // Errors become a browser alert instead of an exception, so the page still
                // renders.
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }
        
        // To customize, override this method in TestResultsTableControlRow.
        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);

            // IsNewRecord is kept as a string. A missing or empty entry leaves the default of
            // true.
            string isNewRecord = (string)this.ViewState["IsNewRecord"];
            if(isNewRecord != null && isNewRecord.Length > 0)
                this.IsNewRecord = Boolean.Parse(isNewRecord);

            // An empty stored checksum leaves CheckSum unset, so DataBind captures a fresh one.
            string orb = (string)this.ViewState["CheckSum"];
            if(orb != null && orb.Length > 0)
                this.CheckSum = orb;
        }

        // To customize, override this method in TestResultsTableControlRow.
        protected override object SaveViewState()
        {
            // Both values are written before the base call so they are included in the saved view
            // state.
            this.ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
            this.ViewState["CheckSum"] = this.CheckSum;
            return base.SaveViewState();
        }

        private bool _IsNewRecord = true;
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

        private bool _DataChanged = false;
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

        private bool _ResetData = false;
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
                // Kept in view state so the row can find its record on postback; it is null for
                // new rows.
                return (string)this.ViewState["BaseTestResultsTableControlRow_Rec"];
            }
            set
            {
                this.ViewState["BaseTestResultsTableControlRow_Rec"] = value;
            }
        }

        private TestResultsRecord _DataSource;
        public TestResultsRecord DataSource
        {
            get
            {
                return this._DataSource;
            }
            set
            {
                this._DataSource = value;
            }
        }

        private string _checkSum;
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
        
        
        private int _TotalPages;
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

        private int _PageIndex;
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

        private bool _DisplayLastPage = false;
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


        /*
            
            Some useful properties, methods and events of BaseTestResultsTableControlRow:
                
                Properties
                ----------
                DataSource        - the datasource bound to this control.
                DataChanged       - indicates whether the data grid has been modified and needs to refresh.
                ResetData         - flag indicating whether the data needs to be refetched.
                IsNewRecord       - indicates whether this record is new and has not been previously saved.
                RecordUniqueId    - used to retrieve the same record in a round-trip.
                TotalPages        - the number of pages in the record navigator.
                PageIndex         - current page index
                DisplayLastPage   - flag indicating whether the last page should be displayed. Useful when adding new records. 
                
                Methods
                -------
                LoadData          - loads the data from the database in to the DataSource
                DataBind          - bind DataSource to controls.
                SaveData          - saves data in DataSource into database.
                GetUIData         - retrieve data from UI controls into DataSource.
                Validate          - validates data.
        */

        
				
				// Get the Literal control.
				public System.Web.UI.WebControls.Literal TestResult {
					get {
						// Looked up by ID on each access; the cast fails if the control found is
						// not a Literal.
						return (System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "TestResult"));
					}
				}			
				
				// To customize, override this method in TestResultsTableControlRow
				public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
				{
					// Lookup errors are ignored here. A missing record matters only when the URL
					// has "{" placeholders to fill from it.
					TestResultsRecord rec = null;
					try {
							rec = GetRecord();
					}
					catch(Exception) {
					}

					if (rec == null && url.IndexOf("{") >= 0)
						// Localization.
						throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "velnelio"));

					return this.ModifyRedirectUrl(url, arg, rec, bEncrypt);
				}
				
				// Returns the rec object for the current record
				public Business.TestResultsRecord GetRecord()
				{
					
				// The bound record is preferred, then a reload by key; with neither, there is no
				// record to return.
				if(this.DataSource != null)
					return this.DataSource;
				
				if(this.RecordUniqueId != null)
					return Business.BaseTestResultsTable.GetRecord(this.RecordUniqueId, true);

				// Localization.
				throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "velnelio"));

				}
				/// <summary>
				/// Hides the base Page with a typed one. The cast throws if the hosting page does
				/// not derive from BaseApplicationPage.
				/// </summary>
				public new BaseApplicationPage Page {
						get {
							return ((BaseApplicationPage)base.Page);
						}
					}
				
			}
		
#endregion  //Class TestResultsTableControlRow

}
