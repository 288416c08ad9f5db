using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;
using BaseClasses.Web.UI.WebControls;
using testing;
using testing.Data;
using testing.Business;
using testing.UI;

namespace testing.UI.Controls.PriorityLevelWebReport
{
#region "Section 2: Place your customizations here."

// You can customize the behavior by writing your code in the class PriorityLevelTableControlRow,
// which extends this BasePriorityLevelTableControlRow class.

#endregion

public class PriorityLevelTableControlRow : BasePriorityLevelTableControlRow
{
}

#region "Base Class Definition"
/// <summary>
/// The BasePriorityLevelTableControlRow class is the base class for the code-behind class
/// that is tied to the PriorityLevelTableControlRow user control.
/// 
/// This class can be subclassed, and so you can add any code that you that customizes the
/// behavior of the PriorityLevelTableControlRow user control.
/// 
/// </summary>
public class BasePriorityLevelTableControlRow : BaseApplicationRecordControl
{
		
	
	private bool _DataChanged = false;
	private bool _ResetData = false;
	private bool _IsNewRecord = true;

	/// <summary>
	/// DataSource lives for one request only; RecordUniqueId, IsNewRecord and CheckSum are what
	/// survive a postback, through ViewState.
	/// </summary>
	private PriorityLevelRecord _DataSource;
	private string _checkSum;

	private int _TotalPages;
	private int _PageIndex;
	private bool _DisplayLastPage;


	//*** URL Parameters
	public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
	{
		// GetRecord throws when there is neither a DataSource nor a RecordUniqueId; that is
		// swallowed here so a URL without "{" placeholders can still be returned without a record.
		PriorityLevelRecord rec = null;
		try { rec = this.GetRecord(); } catch (Exception) { }

		if (rec == null && url.IndexOf("{") >=0)
		{
			// Localization.
			throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "testing"));
		}
		
		return ModifyRedirectUrl(url, arg, rec, bEncrypt);
	}

	/// <summary>
	/// Prefers the record already held in memory; otherwise reloads it by the key kept in
	/// ViewState. Throws Err:RetrieveRec when neither exists.
	/// </summary>
	public PriorityLevelRecord GetRecord()
	{
		if (this.DataSource != null) {
			return this.DataSource;
		}

		if (this.RecordUniqueId != null) {
			return PriorityLevelTable.GetRecord(this.RecordUniqueId, true);
		}

		// Localization.
		throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "testing"));
	}


  			public virtual bool IsNewRecord {
				get {
					return this._IsNewRecord;
				}
				set {
					this._IsNewRecord = value;
				}
			}
		  
      public virtual bool DataChanged {
				get {
					return this._DataChanged;
				}
				set {
					this._DataChanged = value;
				}
			}
		  
      public virtual bool ResetData {
				get {
					return this._ResetData;
				}
				set {
					this._ResetData = value;
				}
			}
		  
			/// <summary>
			/// Kept in ViewState so the row can find its record again on postback; DataBind stores
			/// the key's XML form only for records already created.
			/// </summary>
			public string RecordUniqueId {
				get {
					return (string)this.ViewState["BasePriorityLevelTableControlRow_Rec"];
				}
				set {
					this.ViewState["BasePriorityLevelTableControlRow_Rec"] = value;
				}
			}
	  
      public PriorityLevelRecord DataSource {
				get {
					return this._DataSource;
				}
				set {
					this._DataSource = value;
				}
			}
		  
      public virtual string CheckSum {
				get {
					return this._checkSum;
				}
				set {
					this._checkSum = value;
				}
			}
		  
      public virtual int TotalPages {
				get {
					return this._TotalPages;
				}
				set {
					this._TotalPages = value;
				}
			}
		  
      public virtual int PageIndex {
				get {
					return this._PageIndex;
				}
				set {
					this._PageIndex = value;
				}
			}
		  
      public virtual bool DisplayLastPage {
				get {
					return this._DisplayLastPage;
				}
				set {
					this._DisplayLastPage = value;
				}
			}

  #region Helper Properties
  
  public Literal PriorityLevel {
    get {
        return (Literal)MiscUtils.FindControlRecursively(this, "PriorityLevel");
      }
  }

  #endregion

  /// <summary>
  /// Casts the hosting page; a page that is not a BaseApplicationPage raises an
  /// InvalidCastException here.
  /// </summary>
  public BaseApplicationPage Page { get { return ((BaseApplicationPage)base.Page); } }

#region "Event Handlers"

    	public BasePriorityLevelTableControlRow()
		{
      this.Init += new EventHandler(Control_Init);
      this.Load += new EventHandler(Control_Load);
      this.PreRender += new EventHandler(Control_PreRender);
		}

		protected virtual void Control_Init(object sender, System.EventArgs e)
		{
		}

    	protected virtual void Control_Load(object sender, System.EventArgs e)
		{
		}

		public virtual void LoadData()
		{
      // A null or empty id means an unsaved row, so a blank record is used instead of a database
      // lookup.
      if (RecordUniqueId != null && RecordUniqueId.Length > 0)
				this.DataSource = PriorityLevelTable.GetRecord(this.RecordUniqueId, true);
			else
				this.DataSource = new PriorityLevelRecord();

		}

		public override void DataBind()
		{
			base.DataBind();
      
      // Make sure that the DataSource is initialized.
      if (this.DataSource == null) {
        return;
      }

			// Initialize the checksum
			if (this.DataSource.GetCheckSumValue() != null) {
				// The checksum is taken only when none is held, so the value from the first
				// display (restored from ViewState) survives later binds and SaveData can compare
				// against it.
				if (this.CheckSum == null || this.CheckSum.Trim().Length == 0) {
					this.CheckSum = this.DataSource.GetCheckSumValue().Value;
				}
			}
			
      if (this.DataSource.PriorityLevelSpecified)
        {
          string formattedValue = this.DataSource.Format(PriorityLevelTable.PriorityLevel);
          // Encoding happens before the length check, so the 100-character limit counts entities
          // such as &amp; as several characters. An encoded value of 150 characters keeps its
          // first 100 and gets "..." appended; one of exactly 100 also gets "...".
          formattedValue = 
						  System.Web.HttpUtility.HtmlEncode(formattedValue);
          if (formattedValue != null) {
              int maxLength = formattedValue.Length;
              if (maxLength > 100) 
                  maxLength = 100;

              if (maxLength == 100) {
                  formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0,maxLength));
                  formattedValue += "...";
              }
          }
			    this.PriorityLevel.Text = formattedValue;
        }
      else
        {
          // With no value on the record, the column's default value is shown in its formatted
          // form.
          this.PriorityLevel.Text = PriorityLevelTable.PriorityLevel.Format(PriorityLevelTable.PriorityLevel.DefaultValue);
        }
      // Display a non-breaking space when there is no value.
      if (this.PriorityLevel.Text == null || this.PriorityLevel.Text.Trim().Length == 0)
        this.PriorityLevel.Text = "&nbsp;";

			// Reset on every bind; only a record that exists in the database clears the flag and
			// stores its key.
			IsNewRecord = true;
			if (this.DataSource.IsCreated)
			{
				IsNewRecord = false;
				RecordUniqueId = this.DataSource.GetID().ToXmlString();
			} 
		}


		/// <summary>
		/// LoadData runs first so DataSource holds the current database version, whose checksum is
		/// compared with the one captured at display time. The check is skipped when either
		/// checksum is null.
		/// </summary>
		public virtual void SaveData()
		{
			// 1. Load the existing record from the database. Since we save the entire record, this ensures 
			// that fields that are not displayed also properly initialized.
			LoadData();

			// Make sure the record was not changed by another user since it was loaded.
			if (this.DataSource.GetCheckSumValue() != null && this.CheckSum != null && this.CheckSum != this.DataSource.GetCheckSumValue().Value) {
				throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "testing"));
			}

			// 2. Validate the data.  Override in Row Class to add additional validation.
		    Validate();
			// 3. Set the values in the record with data from UI controls.  Override in Row Class to add additional data manipulation
		    GetUIData();

				// 4. Save in the database.
				// We should not save the record if the data did not change. This
				// will save us a database call. The 'IsAnyValueChanged' property
				// is turned on if any of the record's data fields are modified.
				if (this.DataSource.IsAnyValueChanged) {
		    // The parent table is flagged so its PreRender reloads and rebinds every row.
		    this.DataSource.Save();
				((PriorityLevelTableControl)MiscUtils.GetParentControlObject(
				  this, "PriorityLevelTableControl")).DataChanged = true;
				((PriorityLevelTableControl)MiscUtils.GetParentControlObject(
				  this, "PriorityLevelTableControl")).ResetData = true;
				}

			// 5. Notify that the data has be changed.
			// Notify your container control that the data has changed.
			DataChanged = true;
			ResetData = true;
			// Cleared so the next DataBind takes the checksum of the freshly saved record instead
			// of the old one.
			CheckSum = "";
		}

    public virtual void GetUIData()
    {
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
			// A new row has no RecordUniqueId, so there is nothing in the database to delete.
			if (IsNewRecord) return;

			KeyValue pk = KeyValue.XmlToKey(RecordUniqueId);

			PriorityLevelTable.DeleteRecord(pk);
			((PriorityLevelTableControl)MiscUtils.GetParentControlObject(
			  this, "PriorityLevelTableControl")).DataChanged = true;
			((PriorityLevelTableControl)MiscUtils.GetParentControlObject(
			  this, "PriorityLevelTableControl")).ResetData = true;
		}

		private void Control_PreRender(object sender, System.EventArgs e)
		{ 
			// The reload runs inside a transaction that EndTransaction always closes; any failure
			// is shown to the user as a script alert rather than thrown.
			try { 
				DbUtils.StartTransaction();

				// No reload when the page has an error, so the user's input stays on screen for
				// correction.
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
			// IsNewRecord travels as a string and is parsed with Boolean.Parse; an absent value
			// leaves the field at its default of true.
			string isNewRecord = (string)ViewState["IsNewRecord"];
			if (isNewRecord != null && isNewRecord.Length > 0) { this.IsNewRecord = Boolean.Parse(isNewRecord); }
				
			string stringCheckSum = (string)this.ViewState["CheckSum"];
			// An empty stored checksum is not restored, so CheckSum stays null and the next
			// DataBind takes a fresh one.
			if (stringCheckSum != null && stringCheckSum.Length > 0) { this.CheckSum = stringCheckSum; } 
		}

		protected override object SaveViewState()
		{
			ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
			ViewState["CheckSum"] = this.CheckSum;
			return (base.SaveViewState());
		}

#endregion

}
#endregion

}
