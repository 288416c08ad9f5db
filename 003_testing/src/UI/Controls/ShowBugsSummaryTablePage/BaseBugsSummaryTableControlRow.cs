/*
 * Shows one bugs-summary record as a row of literals, links and an image, and handles that row's
 * copy, edit, view, delete and related-record links. On PreRender, inside a database transaction,
 * the row may reload its record: LoadData fetches it by the key kept in view state, or builds a
 * blank record. DataBind then formats each field into its control and records the checksum and
 * new-record flag, which SaveViewState carries across postbacks. SaveData and Delete write through
 * the table class and set DataChanged and ResetData on the enclosing BugsSummaryTableControl so
 * that it reloads. Each navigation handler fills placeholders in a URL template from the current
 * record, and it redirects only if that step did not throw.
 */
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
using testing.Business;

namespace testing.UI.Controls.ShowBugsSummaryTablePage
{
/// <summary>
/// Row control for the bugs-summary table page; child controls are not held in fields but looked up
/// by ID through the properties near the end of the class.
/// </summary>
public class BaseBugsSummaryTableControlRow : BaseApplicationRecordControl
{
        /// <summary>
        /// Subscribes to the lifecycle events in the constructor, so the handlers run in the order
        /// ASP.NET raises them: Init, then Load, then PreRender.
        /// </summary>
        public BaseBugsSummaryTableControlRow()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }

        /// <summary>
        /// Click handlers are not kept in view state, so they must be attached on every request
        /// before postback events are raised, or the button clicks would be lost.
        /// </summary>
        protected virtual void Control_Init(System.Object sender, System.EventArgs e)
        {
            // Setup the button events.
            this.BugsSummaryRowCopyButton.Click += new System.Web.UI.ImageClickEventHandler(BugsSummaryRowCopyButton_Click);
            this.BugsSummaryRowDeleteButton.Click += new System.Web.UI.ImageClickEventHandler(BugsSummaryRowDeleteButton_Click);
            this.BugsSummaryRowEditButton.Click += new System.Web.UI.ImageClickEventHandler(BugsSummaryRowEditButton_Click);
            this.BugsSummaryRowViewButton.Click += new System.Web.UI.ImageClickEventHandler(BugsSummaryRowViewButton_Click);
            this.Assigned.Click += new EventHandler(Assigned_Click);
            this.FixedBy.Click += new EventHandler(FixedBy_Click);
            this.PriorityID.Click += new EventHandler(PriorityID_Click);
            this.StatusID.Click += new EventHandler(StatusID_Click);
            this.UserId1.Click += new EventHandler(UserId1_Click);

        }

        protected virtual void Control_Load(object sender, EventArgs e)
        {

            // Client-side guard: if the user dismisses the confirm dialog, the handler returns
            // false, no postback happens and BugsSummaryRowDeleteButton_Click never runs.
            this.BugsSummaryRowDeleteButton.Attributes.Add("onClick", "return (confirm('" + this.Page.GetResourceValue("DeleteRecordConfirm", "testing") + "'));");

        }

        
        /// <summary>
        /// Builds DataSource for DataBind and SaveData. A non-empty RecordUniqueId, set by DataBind
        /// and kept in view state, selects the stored record. Otherwise a blank record is used, so
        /// the row shows each field's default and IsNewRecord stays true.
        /// </summary>
        public virtual void LoadData()
        {
	        if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
	        {
	            this.DataSource = BaseBugsSummaryTable.GetRecord(this.RecordUniqueId, true);
	        }
	        else
	        {
	            this.DataSource = new BugsSummaryRecord();
	        }
	    }
	    
        /// <summary>
        /// Pushes every field of DataSource into its control. An unspecified field shows its column
        /// default formatted the same way. Text fields are capped at 100 characters, and longer
        /// ones become hover links that fetch the full value.
        /// </summary>
        public override void DataBind()
	    {
	        // The base binding runs first, and the method stops there when no record has been
	        // loaded, so no control is touched.
	        base.DataBind();
	        
	        // Make sure that the DataSource is initialized.
	        if (this.DataSource == null) {
	            return;
	        }

	        
			// The checksum is taken only when none is held yet, so the value from the first
			// display, restored from view state on later postbacks, is kept through rebinds.
			// SaveData compares it with a freshly loaded copy of the record.
			if (this.DataSource.GetCheckSumValue() != null) {
				if (this.CheckSum == null || this.CheckSum.Trim().Length == 0) {
					this.CheckSum = this.DataSource.GetCheckSumValue().Value;
				}
			}
	
            // Call the Set methods for the data fields
	        
	        if (this.DataSource.AssignedSpecified)
	        {
	
	        // Link-button fields show the formatted value as is, with no encoding or length cap;
	        // clicking them runs the matching *_Click handler.
	        string formattedValue = this.DataSource.Format(BaseBugsSummaryTable.Assigned);
	        this.Assigned.Text = formattedValue;
                    }
            else {
	            
		            // For a field the record does not specify, the column's default value is
		            // formatted with the column's own formatter.
		            this.Assigned.Text = BaseBugsSummaryTable.Assigned.Format(BaseBugsSummaryTable.Assigned.DefaultValue);
		        
	        }


	        
	        if (this.DataSource.BugIdSpecified)
	        {
	
	        string formattedValue = this.DataSource.Format(BaseBugsSummaryTable.BugId);
	        // The value is HTML-encoded before the length check, so the 100-character limit counts
	        // encoded characters. A 250-character value keeps its first 100 characters followed by
	        // "...", and a 40-character value is shown whole.
	        formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
	        if (formattedValue != null) {
	            int maxLength = formattedValue.Length;
	            if (maxLength > 100)
	                maxLength = 100;
	            if (maxLength == 100) {
	                formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, maxLength));
	                formattedValue = formattedValue + "...";
	            }
	        }
	        this.BugId.Text = formattedValue;
                    }
            else {
	            
		            this.BugId.Text = BaseBugsSummaryTable.BugId.Format(BaseBugsSummaryTable.BugId.DefaultValue);
		        
	        }

	        // An empty cell gets a non-breaking space so it still has content when rendered.
	        if ((this.BugId.Text == null) || (this.BugId.Text.Trim().Length == 0)) {
	        	this.BugId.Text = "&nbsp;";
	        }
	        
	        // The record's Date0 column is written to the control with ID Date1.
	        if (this.DataSource.Date0Specified)
	        {
	
	        string formattedValue = this.DataSource.Format(BaseBugsSummaryTable.Date0);
	        formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
	        if (formattedValue != null) {
	            int maxLength = formattedValue.Length;
	            if (maxLength > 100)
	                maxLength = 100;
	            if (maxLength == 100) {
	                formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, maxLength));
	                formattedValue = formattedValue + "...";
	            }
	        }
	        this.Date1.Text = formattedValue;
                    }
            else {
	            
		            this.Date1.Text = BaseBugsSummaryTable.Date0.Format(BaseBugsSummaryTable.Date0.DefaultValue);
		        
	        }

	        if ((this.Date1.Text == null) || (this.Date1.Text.Trim().Length == 0)) {
	        	this.Date1.Text = "&nbsp;";
	        }
	        
	        if (this.DataSource.DescriptionSpecified)
	        {
	
	        string formattedValue = this.DataSource.Format(BaseBugsSummaryTable.Description);
	        formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
	        if (formattedValue != null) {
	            // Values of 100 or more encoded characters become a link. Hovering saves the mouse
	            // position and, after a 500 ms delay, asks PageMethods.GetRecordFieldValue for the
	            // full Description of this record. Shorter values are shown as plain encoded text.
	            int popupThreshold = 100;
	            int maxLength = formattedValue.Length;
	            if (maxLength > 100)
	                maxLength = 100;
	            if (formattedValue.Length >= popupThreshold) {
	            	// Each backslash in the record ID is replaced by four because the ID sits
	            	// inside a string literal nested in another JavaScript string literal, and
	            	// each level of quoting halves the backslashes. The visible link text is the
	            	// first 100 characters, display-encoded.
	            	formattedValue = "<a " +
	            		"OnClick='gPersist=true;' " +
	            		"OnMouseOut='detailRolloverPopupClose();'" +
	            		"OnMouseOver='SaveMousePosition(event); " +
	            			"delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"testing.Business.BugsSummaryTable, App_Code\\\"," +
	            			"\\\"" + this.DataSource.GetID().ToString().Replace("\\","\\\\\\\\") + "\\\"" + 
	            			", \\\"Description\\\", \\\"Description\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" +
	            		NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, maxLength));
	            	if (maxLength == 100) {
	                	formattedValue = formattedValue + "...</a>";
	            	}
	            	else {
	                	formattedValue = formattedValue + "</a>";
	            	}
	         	} else {
	            	if (maxLength == 100) {
	                	formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, maxLength));
	                	formattedValue = formattedValue + "...";
	   
	            	}
	        	}	        

	        }
	        // The Text may hold anchor markup here, which the Literal renders as it stands.
	        this.Description.Text = formattedValue;
                    }
            else {
	            
		            this.Description.Text = BaseBugsSummaryTable.Description.Format(BaseBugsSummaryTable.Description.DefaultValue);
		        
	        }

	        if ((this.Description.Text == null) || (this.Description.Text.Trim().Length == 0)) {
	        	this.Description.Text = "&nbsp;";
	        }
	        
	        if (this.DataSource.EnvironmentSpecified)
	        {
	
	        string formattedValue = this.DataSource.Format(BaseBugsSummaryTable.Environment);
	        formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
	        if (formattedValue != null) {
	            int popupThreshold = 100;
	            int maxLength = formattedValue.Length;
	            if (maxLength > 100)
	                maxLength = 100;
	            // Same hover-link rule as Description: 100 or more encoded characters become a
	            // popup link that fetches the Environment field by record ID.
	            if (formattedValue.Length >= popupThreshold) {
	            	formattedValue = "<a " +
	            		"OnClick='gPersist=true;' " +
	            		"OnMouseOut='detailRolloverPopupClose();'" +
	            		"OnMouseOver='SaveMousePosition(event); " +
	            			"delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"testing.Business.BugsSummaryTable, App_Code\\\"," +
	            			"\\\"" + this.DataSource.GetID().ToString().Replace("\\","\\\\\\\\") + "\\\"" + 
	            			", \\\"Environment\\\", \\\"Environment\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" +
	            		NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, maxLength));
	            	if (maxLength == 100) {
	                	formattedValue = formattedValue + "...</a>";
	            	}
	            	else {
	                	formattedValue = formattedValue + "</a>";
	            	}
	         	} else {
	            	if (maxLength == 100) {
	                	formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, maxLength));
	                	formattedValue = formattedValue + "...";
	   
	            	}
	        	}	        

	        }
	        this.Environment.Text = formattedValue;
                    }
            else {
	            
		            this.Environment.Text = BaseBugsSummaryTable.Environment.Format(BaseBugsSummaryTable.Environment.DefaultValue);
		        
	        }

	        if ((this.Environment.Text == null) || (this.Environment.Text.Trim().Length == 0)) {
	        	this.Environment.Text = "&nbsp;";
	        }
	        
	        if (this.DataSource.FixedBySpecified)
	        {
	
	        string formattedValue = this.DataSource.Format(BaseBugsSummaryTable.FixedBy);
	        this.FixedBy.Text = formattedValue;
                    }
            else {
	            
		            this.FixedBy.Text = BaseBugsSummaryTable.FixedBy.Format(BaseBugsSummaryTable.FixedBy.DefaultValue);
		        
	        }

	        
	        // An image is shown only when the record has an attachment; otherwise the control is
	        // hidden.
	        if (this.DataSource.ImageAttachmentSpecified)
	        {
	
	        	this.ImageAttachment.Attributes.Add("OnClick", "gPersist=true;");
	        	this.ImageAttachment.Attributes.Add("OnMouseOut", "detailRolloverPopupClose();");
	        	// The popup call receives the table name, the record ID and the column name, each
	        	// passed through Page.Encrypt, so the image is requested by encrypted identifiers.
	        	this.ImageAttachment.Attributes.Add("OnMouseOver", 
	        		"SaveMousePosition(event);" +
	        			"delayRolloverPopup(\"PageMethods.GetImage(\\\"" + 
	        			this.Page.Encrypt("BugsSummary") + "\\\", \\\"" + 
	        			this.Page.Encrypt(this.DataSource.GetID().ToString()) + "\\\", \\\"" + 
	        			this.Page.Encrypt("ImageAttachment") + "\\\", \\\"Image Attachment\\\"," +
	        			" false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);");
		
		        // The thumbnail URL is built from the same encrypted names, but the record ID here
		        // is the XML form of the key, not the ToString form used for the popup.
		        this.ImageAttachment.ImageUrl = this.DataSource.FormatImageUrl(BaseBugsSummaryTable.ImageAttachment, 
		          this.Page.Encrypt("BugsSummary"), this.Page.Encrypt("ImageAttachment"),
		          this.Page.Encrypt(this.DataSource.GetID().ToXmlString()), 20);
		        this.ImageAttachment.Visible = true;
        	            
		        } else {
		            this.ImageAttachment.Visible = false;
		         }
	        
	        if (this.DataSource.NoteSpecified)
	        {
	
	        string formattedValue = this.DataSource.Format(BaseBugsSummaryTable.Note);
	        
	        // limit value to 100 chars and add ellipse if clipped
	        if (formattedValue != null) {
	            // Same 100-character threshold as the other long text fields. A value of exactly
	            // 100 characters also takes the link branch and ends with "...".
	            int popupThreshold = 100;
	            int maxLength = formattedValue.Length;
	            if (maxLength > 100) {
	                maxLength = 100;
	                formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
	            }
	            if (formattedValue.Length >= popupThreshold) {
	            	formattedValue = "<a " +
	            		"OnClick='gPersist=true;' " +
	            		"OnMouseOut='detailRolloverPopupClose();'" +
	            		"OnMouseOver='SaveMousePosition(event); " +
	            			"delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"testing.Business.BugsSummaryTable, App_Code\\\"," +
	            			"\\\"" + this.DataSource.GetID().ToString().Replace("\\","\\\\\\\\") + "\\\"" + 
	            			", \\\"Note\\\", \\\"Note\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" +
	            		NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, maxLength));
	            	if (maxLength == 100) {
	                	formattedValue = formattedValue + "...</a>";
	            	}
	            	else {
	            	    formattedValue = formattedValue + "</a>";
	            		// A short value inside a link is wrapped in a one-cell table; values cut
	            		// to 100 characters are not wrapped.
	            		formattedValue = "<table><tr><td>" + formattedValue + "</td></tr></table>";
	            	}
	         	} else {
	            	if (maxLength == 100) {
	                	formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, maxLength));
	                	formattedValue = formattedValue + "...";
	   
	            	} else {
	            		// Values under 100 characters that do not become links are also wrapped in
	            		// a one-cell table.
	            		formattedValue = "<table><tr><td>" + formattedValue + "</td></tr></table>";
	            	}
	        	}	        
	        }
	        this.Note.Text = formattedValue;
                    }
            else {
	            
		            this.Note.Text = BaseBugsSummaryTable.Note.Format(BaseBugsSummaryTable.Note.DefaultValue);
		        
	        }

	        if ((this.Note.Text == null) || (this.Note.Text.Trim().Length == 0)) {
	        	this.Note.Text = "&nbsp;";
	        }
	        
	        if (this.DataSource.PriorityIDSpecified)
	        {
	
	        string formattedValue = this.DataSource.Format(BaseBugsSummaryTable.PriorityID);
	        this.PriorityID.Text = formattedValue;
                    }
            else {
	            
		            this.PriorityID.Text = BaseBugsSummaryTable.PriorityID.Format(BaseBugsSummaryTable.PriorityID.DefaultValue);
		        
	        }

	        
	        if (this.DataSource.StatusIDSpecified)
	        {
	
	        string formattedValue = this.DataSource.Format(BaseBugsSummaryTable.StatusID);
	        this.StatusID.Text = formattedValue;
                    }
            else {
	            
		            this.StatusID.Text = BaseBugsSummaryTable.StatusID.Format(BaseBugsSummaryTable.StatusID.DefaultValue);
		        
	        }

	        
	        // Same hover-link rule as Description for the StepsToReproduce column; the popup title
	        // passed is "Steps To Reproduce".
	        if (this.DataSource.StepsToReproduceSpecified)
	        {
	
	        string formattedValue = this.DataSource.Format(BaseBugsSummaryTable.StepsToReproduce);
	        formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
	        if (formattedValue != null) {
	            int popupThreshold = 100;
	            int maxLength = formattedValue.Length;
	            if (maxLength > 100)
	                maxLength = 100;
	            if (formattedValue.Length >= popupThreshold) {
	            	formattedValue = "<a " +
	            		"OnClick='gPersist=true;' " +
	            		"OnMouseOut='detailRolloverPopupClose();'" +
	            		"OnMouseOver='SaveMousePosition(event); " +
	            			"delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"testing.Business.BugsSummaryTable, App_Code\\\"," +
	            			"\\\"" + this.DataSource.GetID().ToString().Replace("\\","\\\\\\\\") + "\\\"" + 
	            			", \\\"StepsToReproduce\\\", \\\"Steps To Reproduce\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" +
	            		NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, maxLength));
	            	if (maxLength == 100) {
	                	formattedValue = formattedValue + "...</a>";
	            	}
	            	else {
	                	formattedValue = formattedValue + "</a>";
	            	}
	         	} else {
	            	if (maxLength == 100) {
	                	formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, maxLength));
	                	formattedValue = formattedValue + "...";
	   
	            	}
	        	}	        

	        }
	        this.StepsToReproduce.Text = formattedValue;
                    }
            else {
	            
		            this.StepsToReproduce.Text = BaseBugsSummaryTable.StepsToReproduce.Format(BaseBugsSummaryTable.StepsToReproduce.DefaultValue);
		        
	        }

	        if ((this.StepsToReproduce.Text == null) || (this.StepsToReproduce.Text.Trim().Length == 0)) {
	        	this.StepsToReproduce.Text = "&nbsp;";
	        }
	        
	        // The record's UserId0 column is written to the link with ID UserId1.
	        if (this.DataSource.UserId0Specified)
	        {
	
	        string formattedValue = this.DataSource.Format(BaseBugsSummaryTable.UserId0);
	        this.UserId1.Text = formattedValue;
                    }
            else {
	            
		            this.UserId1.Text = BaseBugsSummaryTable.UserId0.Format(BaseBugsSummaryTable.UserId0.DefaultValue);
		        
	        }


			// The flag is recomputed on every bind. It is cleared only when the record already
			// exists in storage, and then RecordUniqueId is refreshed with the key in XML form so
			// later LoadData and Delete calls find the same record.
			IsNewRecord = true;
			if (this.DataSource.IsCreated == true)
	        {
				IsNewRecord = false;
				this.RecordUniqueId = DataSource.GetID().ToXmlString();
				
	        }
        
    }
    

    /// <summary>
    /// Reloads the stored record, refuses to save if its checksum no longer matches the one
    /// captured at display, then validates and saves only when a value changed. Any exception
    /// propagates to the caller.
    /// </summary>
    public virtual void SaveData()
    {
        this.LoadData();

        // Check Checksum
        if (this.DataSource.GetCheckSumValue() != null && this.CheckSum != null)
            if (this.CheckSum != this.DataSource.GetCheckSumValue().Value)
                throw new Exception(this.Page.GetResourceValue("Err:RecChangedByOtherUser", "testing"));

        // Validate and GetUIData are empty here, so as shown the freshly loaded record is saved
        // only if overrides or other code change DataSource.
        this.Validate();

        this.GetUIData();
        // When something was saved, the parent table control is flagged so it reloads its rows on
        // PreRender.
        if (this.DataSource.IsAnyValueChanged == true) {
            this.DataSource.Save();
            ((BugsSummaryTableControl) BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "BugsSummaryTableControl")).DataChanged = true;
            ((BugsSummaryTableControl) BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "BugsSummaryTableControl")).ResetData = true;
        }

        this.DataChanged = true;
        this.ResetData = true;
        // The checksum is cleared so the next DataBind captures the checksum of the record as now
        // saved, not the old one.
        this.CheckSum = "";

    }

    

    /// <summary>
    /// Hook for copying user input from the row's controls into DataSource; it does nothing here.
    /// </summary>
    public virtual void GetUIData()
    {
    
    }
    

    /// <summary>
    /// Returns no filter.
    /// </summary>
    public virtual WhereClause CreateWhereClause()
    {
        
        return null;
    }
    

    /// <summary>
    /// Hook for field checks before saving; it does nothing here.
    /// </summary>
    public virtual void Validate()
    {
    }
    

    /// <summary>
    /// A row bound to a blank record has nothing in storage to delete, so it returns without
    /// touching the parent.
    /// </summary>
    public virtual void Delete()
    {
        if (this.IsNewRecord == true) {
            return;
        }

        // The key comes from RecordUniqueId, which DataBind filled from the record's XML key. The
        // parent table is flagged afterwards so it reloads without the deleted row.
        KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
        BaseBugsSummaryTable.DeleteRecord(pk);
        ((BugsSummaryTableControl) BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "BugsSummaryTableControl")).DataChanged = true;
        ((BugsSummaryTableControl) BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "BugsSummaryTableControl")).ResetData = true;    
    }
    
    
    // event handler for PreRender
    private void Control_PreRender(System.Object sender, System.EventArgs e)
    {

        // Reloading and rebinding run inside a transaction that is always ended in finally. Any
        // failure is shown to the user as a script alert instead of breaking the page.
        try {
					
			BaseClasses.Utils.DbUtils.StartTransaction();
						
            // The row rebinds only when no handler reported an error and the page was refreshed or
            // data was changed or reset. Otherwise the controls keep their view-state contents, so
            // an error leaves the row as the user saw it.
            if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
                this.LoadData();
                this.DataBind();
            }

			

        } catch (Exception ex) {
            // Report the error message to the end user
            BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        } finally {
            BaseClasses.Utils.DbUtils.EndTransaction();
        }
    }

    /// <summary>
    /// The base state is restored first so that ViewState holds this control's values before they
    /// are read.
    /// </summary>
    protected override void LoadViewState(object savedState)
    {
        base.LoadViewState(savedState);
        
		// The flag is stored as the text from bool.ToString, "True" or "False", which
		// Boolean.Parse reads back. A missing or empty entry leaves the default, true.
		string orb = (string)this.ViewState["IsNewRecord"];
		if (orb != null && orb.Length > 0) {
			this.IsNewRecord = Boolean.Parse(orb);
		}

        // Restoring the first-display checksum lets SaveData detect a change made by another user
        // between display and save.
        string keysInViewstate = (string)this.ViewState["CheckSum"];
        if (keysInViewstate != null && keysInViewstate.Length > 0) {
	        this.CheckSum = keysInViewstate;
        }

    }
 
    /// <summary>
    /// The two values are written before base.SaveViewState so they are included in the state it
    /// returns.
    /// </summary>
    protected override object SaveViewState()
    {

        this.ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
        this.ViewState["CheckSum"] = this.CheckSum;
    
        return (base.SaveViewState());
    }
    

    #region event handling methods
    
    
    /// <summary>
    /// {PK} in the template is filled from this row's record by the row's ModifyRedirectUrl, then
    /// the page applies its own changes to the URL. If either throws, the transaction is rolled
    /// back, ErrorOnPage stops the PreRender rebind, an alert is shown and there is no redirect.
    /// </summary>
    public virtual void BugsSummaryRowCopyButton_Click(System.Object sender, System.Web.UI.ImageClickEventArgs args)
    {
        String url="../BugsSummary/AddBugsSummaryPage.aspx?BugsSummary={PK}";
        bool shouldRedirect = true;
        String errorMessage = null;
        try {
            DbUtils.StartTransaction();
	        url = ModifyRedirectUrl(url, "", false);
	        url = this.Page.ModifyRedirectUrl(url, "", false);
            this.Page.CommitTransaction(sender);
		} catch (Exception ex) {
			this.Page.RollBackTransaction(sender);
            shouldRedirect = false;
			this.Page.ErrorOnPage = true;
            BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        } finally {
            DbUtils.EndTransaction();
        }

        // The redirect runs after the finally block, so the transaction is already ended, and the
        // response-ending exception thrown by Response.Redirect is not caught by the catch above.
        if (shouldRedirect) {
            this.Page.ShouldSaveControlsToSession = true;
            this.Page.Response.Redirect(url);
		} else if (errorMessage != null && !shouldRedirect) {
			this.Page.ShouldSaveControlsToSession = true;
			this.Page.CloseWindow(true);
        }
        

    }
    	
    /// <summary>
    /// Deletes inside a transaction and commits. Any exception rolls back, sets ErrorOnPage and
    /// shows an alert instead of propagating.
    /// </summary>
    public virtual void BugsSummaryRowDeleteButton_Click(System.Object sender, System.Web.UI.ImageClickEventArgs args)
    {
        try {
            DbUtils.StartTransaction();
		    // When the page reports a refresh, the delete is skipped, so re-posting the same
		    // request does not delete a record again.
		    if (!this.Page.IsPageRefresh) {
                this.Delete();
			}
			this.Page.CommitTransaction(sender);
		} catch (Exception ex) {
			this.Page.RollBackTransaction(sender);
			this.Page.ErrorOnPage = true;
            BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        } finally {
            DbUtils.EndTransaction();
        }
                        
    }
    	
    /// <summary>
    /// Same flow as the copy button, sending the user to the edit page for this row's record.
    /// </summary>
    public virtual void BugsSummaryRowEditButton_Click(System.Object sender, System.Web.UI.ImageClickEventArgs args)
    {
        String url="../BugsSummary/EditBugsSummaryPage.aspx?BugsSummary={PK}";
        bool shouldRedirect = true;
        String errorMessage = null;
        try {
            DbUtils.StartTransaction();
	        url = ModifyRedirectUrl(url, "", false);
	        url = this.Page.ModifyRedirectUrl(url, "", false);
            this.Page.CommitTransaction(sender);
		} catch (Exception ex) {
			this.Page.RollBackTransaction(sender);
            shouldRedirect = false;
			this.Page.ErrorOnPage = true;
            BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        } finally {
            DbUtils.EndTransaction();
        }

        if (shouldRedirect) {
            this.Page.ShouldSaveControlsToSession = true;
            this.Page.Response.Redirect(url);
		} else if (errorMessage != null && !shouldRedirect) {
			this.Page.ShouldSaveControlsToSession = true;
			this.Page.CloseWindow(true);
        }
        

    }
    	
    /// <summary>
    /// Same flow as the copy button, sending the user to the read-only page for this row's record.
    /// </summary>
    public virtual void BugsSummaryRowViewButton_Click(System.Object sender, System.Web.UI.ImageClickEventArgs args)
    {
        String url="../BugsSummary/ShowBugsSummaryPage.aspx?BugsSummary={PK}";
        bool shouldRedirect = true;
        String errorMessage = null;
        try {
            DbUtils.StartTransaction();
	        url = ModifyRedirectUrl(url, "", false);
	        url = this.Page.ModifyRedirectUrl(url, "", false);
            this.Page.CommitTransaction(sender);
		} catch (Exception ex) {
			this.Page.RollBackTransaction(sender);
            shouldRedirect = false;
			this.Page.ErrorOnPage = true;
            BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        } finally {
            DbUtils.EndTransaction();
        }

        if (shouldRedirect) {
            this.Page.ShouldSaveControlsToSession = true;
            this.Page.Response.Redirect(url);
		} else if (errorMessage != null && !shouldRedirect) {
			this.Page.ShouldSaveControlsToSession = true;
			this.Page.CloseWindow(true);
        }
        

    }
    	
    /// <summary>
    /// The placeholder names this row and a foreign key; ModifyRedirectUrl fills it from the row's
    /// record before the user is redirected to the user page for the Assigned value.
    /// </summary>
    public virtual void Assigned_Click(System.Object sender, System.EventArgs args)
    {
        String url="../Users/ShowUsersPage.aspx?Users={BugsSummaryTableControlRow:FK:FK_BugsSummary_Users_Assigned}";
        bool shouldRedirect = true;
        String errorMessage = null;
        try {
            DbUtils.StartTransaction();
	        url = ModifyRedirectUrl(url, "", false);
	        url = this.Page.ModifyRedirectUrl(url, "", false);
            this.Page.CommitTransaction(sender);
		} catch (Exception ex) {
			this.Page.RollBackTransaction(sender);
            shouldRedirect = false;
			this.Page.ErrorOnPage = true;
            BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        } finally {
            DbUtils.EndTransaction();
        }

        if (shouldRedirect) {
            this.Page.ShouldSaveControlsToSession = true;
            this.Page.Response.Redirect(url);
		} else if (errorMessage != null && !shouldRedirect) {
			this.Page.ShouldSaveControlsToSession = true;
			this.Page.CloseWindow(true);
        }
        

    }
    	
    /// <summary>
    /// Same flow as Assigned_Click, using the foreign key named in the template for the FixedBy
    /// link.
    /// </summary>
    public virtual void FixedBy_Click(System.Object sender, System.EventArgs args)
    {
        String url="../Users/ShowUsersPage.aspx?Users={BugsSummaryTableControlRow:FK:FK_BugsSummary_BugsSummary_Fixed}";
        bool shouldRedirect = true;
        String errorMessage = null;
        try {
            DbUtils.StartTransaction();
	        url = ModifyRedirectUrl(url, "", false);
	        url = this.Page.ModifyRedirectUrl(url, "", false);
            this.Page.CommitTransaction(sender);
		} catch (Exception ex) {
			this.Page.RollBackTransaction(sender);
            shouldRedirect = false;
			this.Page.ErrorOnPage = true;
            BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        } finally {
            DbUtils.EndTransaction();
        }

        if (shouldRedirect) {
            this.Page.ShouldSaveControlsToSession = true;
            this.Page.Response.Redirect(url);
		} else if (errorMessage != null && !shouldRedirect) {
			this.Page.ShouldSaveControlsToSession = true;
			this.Page.CloseWindow(true);
        }
        

    }
    	
    /// <summary>
    /// Same flow, opening the priority-level page through the foreign key named in the template.
    /// </summary>
    public virtual void PriorityID_Click(System.Object sender, System.EventArgs args)
    {
        String url="../PriorityLevel/ShowPriorityLevelPage.aspx?PriorityLevel={BugsSummaryTableControlRow:FK:FK_BugsSummary_PriorityLevel}";
        bool shouldRedirect = true;
        String errorMessage = null;
        try {
            DbUtils.StartTransaction();
	        url = ModifyRedirectUrl(url, "", false);
	        url = this.Page.ModifyRedirectUrl(url, "", false);
            this.Page.CommitTransaction(sender);
		} catch (Exception ex) {
			this.Page.RollBackTransaction(sender);
            shouldRedirect = false;
			this.Page.ErrorOnPage = true;
            BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        } finally {
            DbUtils.EndTransaction();
        }

        if (shouldRedirect) {
            this.Page.ShouldSaveControlsToSession = true;
            this.Page.Response.Redirect(url);
		} else if (errorMessage != null && !shouldRedirect) {
			this.Page.ShouldSaveControlsToSession = true;
			this.Page.CloseWindow(true);
        }
        

    }
    	
    /// <summary>
    /// Same flow, opening the status page through the foreign key named in the template.
    /// </summary>
    public virtual void StatusID_Click(System.Object sender, System.EventArgs args)
    {
        String url="../Status/ShowStatusPage.aspx?Status={BugsSummaryTableControlRow:FK:FK_BugsSummary_BugsSummary_Status}";
        bool shouldRedirect = true;
        String errorMessage = null;
        try {
            DbUtils.StartTransaction();
	        url = ModifyRedirectUrl(url, "", false);
	        url = this.Page.ModifyRedirectUrl(url, "", false);
            this.Page.CommitTransaction(sender);
		} catch (Exception ex) {
			this.Page.RollBackTransaction(sender);
            shouldRedirect = false;
			this.Page.ErrorOnPage = true;
            BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        } finally {
            DbUtils.EndTransaction();
        }

        if (shouldRedirect) {
            this.Page.ShouldSaveControlsToSession = true;
            this.Page.Response.Redirect(url);
		} else if (errorMessage != null && !shouldRedirect) {
			this.Page.ShouldSaveControlsToSession = true;
			this.Page.CloseWindow(true);
        }
        

    }
    	
    /// <summary>
    /// Same flow for the UserId1 link, using the foreign key named in the template.
    /// </summary>
    public virtual void UserId1_Click(System.Object sender, System.EventArgs args)
    {
        String url="../Users/ShowUsersPage.aspx?Users={BugsSummaryTableControlRow:FK:FK_BugsSummary_Users}";
        bool shouldRedirect = true;
        String errorMessage = null;
        try {
            DbUtils.StartTransaction();
	        url = ModifyRedirectUrl(url, "", false);
	        url = this.Page.ModifyRedirectUrl(url, "", false);
            this.Page.CommitTransaction(sender);
		} catch (Exception ex) {
			this.Page.RollBackTransaction(sender);
            shouldRedirect = false;
			this.Page.ErrorOnPage = true;
            BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        } finally {
            DbUtils.EndTransaction();
        }

        if (shouldRedirect) {
            this.Page.ShouldSaveControlsToSession = true;
            this.Page.Response.Redirect(url);
		} else if (errorMessage != null && !shouldRedirect) {
			this.Page.ShouldSaveControlsToSession = true;
			this.Page.CloseWindow(true);
        }
        

    }
    	



    #endregion

    
    #region Helper Properties
    
    /// <summary>
    /// Defaults to true; DataBind recomputes it, and view state carries it across postbacks so
    /// Delete can check it without reloading.
    /// </summary>
    public virtual bool IsNewRecord
    {
        get { return this._IsNewRecord; }
        set { this._IsNewRecord = value; }
    }
    private bool _IsNewRecord = true;
    


    /// <summary>
    /// Not stored in view state, so it lasts only for the current request. It is set by SaveData
    /// and read by PreRender to force a reload.
    /// </summary>
    public virtual bool DataChanged
    {
        get { return (this._DataChanged); }
        set { this._DataChanged = value; }
    }
    private bool _DataChanged = false;
    


    /// <summary>
    /// Per-request flag, like DataChanged, that also makes PreRender reload and rebind.
    /// </summary>
    public virtual bool ResetData
    {
        get { return (this._ResetData); }
        set { this._ResetData = value; }
    }
    private bool _ResetData = false;

    /// <summary>
    /// The record key in XML form, kept in view state under a fixed name so that it survives
    /// postbacks; null or empty means LoadData uses a blank record.
    /// </summary>
    public string RecordUniqueId
    {
        get { return ((string)this.ViewState["BaseBugsSummaryTableControlRow_Rec"]); }
        set { this.ViewState["BaseBugsSummaryTableControlRow_Rec"] = value; }
    }

    /// <summary>
    /// Not persisted: after a postback it is null until LoadData runs, so GetRecord then falls back
    /// to fetching by RecordUniqueId.
    /// </summary>
    public testing.Business.BugsSummaryRecord DataSource
    {
        get { return (this._DataSource); }
        set { this._DataSource = value; }
    }
    private testing.Business.BugsSummaryRecord _DataSource = null;
        

    public virtual string CheckSum
    {
        get { return (_checkSum); }
        set { _checkSum = value; }
    }
    private string _checkSum;
    

    public virtual int TotalPages
    {
        get { return this._TotalPages; }
        set { this._TotalPages = value; }
    }
    private int _TotalPages = 1;

    public virtual int PageIndex
    {
        get { return this._PageIndex; }
        set { this._PageIndex = value; }
    }
    private int _PageIndex = 0;

    public virtual bool DisplayLastPage
    {
        get { return this._DisplayLastPage; }
        set { this._DisplayLastPage = value; }
    }
    private bool _DisplayLastPage = false;

    #endregion

    

    #region Helper Functions

    

    #region Control Properties
    
    /// <summary>
    /// Each control property searches the child controls by ID on every read. The cast throws
    /// InvalidCastException if the control found with that ID is of a different type.
    /// </summary>
    public System.Web.UI.WebControls.LinkButton Assigned {
        get {
            return (System.Web.UI.WebControls.LinkButton)this.FindControlRecursively("Assigned");
        }
    }

    public System.Web.UI.WebControls.Literal BugId {
        get {
            return (System.Web.UI.WebControls.Literal)this.FindControlRecursively("BugId");
        }
    }

    public System.Web.UI.WebControls.CheckBox BugsSummaryRecordRowSelection {
        get {
            return (System.Web.UI.WebControls.CheckBox)this.FindControlRecursively("BugsSummaryRecordRowSelection");
        }
    }

    public System.Web.UI.WebControls.ImageButton BugsSummaryRowCopyButton {
        get {
            return (System.Web.UI.WebControls.ImageButton)this.FindControlRecursively("BugsSummaryRowCopyButton");
        }
    }

    public System.Web.UI.WebControls.ImageButton BugsSummaryRowDeleteButton {
        get {
            return (System.Web.UI.WebControls.ImageButton)this.FindControlRecursively("BugsSummaryRowDeleteButton");
        }
    }

    public System.Web.UI.WebControls.ImageButton BugsSummaryRowEditButton {
        get {
            return (System.Web.UI.WebControls.ImageButton)this.FindControlRecursively("BugsSummaryRowEditButton");
        }
    }

    public System.Web.UI.WebControls.ImageButton BugsSummaryRowViewButton {
        get {
            return (System.Web.UI.WebControls.ImageButton)this.FindControlRecursively("BugsSummaryRowViewButton");
        }
    }

    public System.Web.UI.WebControls.Literal Date1 {
        get {
            return (System.Web.UI.WebControls.Literal)this.FindControlRecursively("Date1");
        }
    }

    public System.Web.UI.WebControls.Literal Description {
        get {
            return (System.Web.UI.WebControls.Literal)this.FindControlRecursively("Description");
        }
    }

    public System.Web.UI.WebControls.Literal Environment {
        get {
            return (System.Web.UI.WebControls.Literal)this.FindControlRecursively("Environment");
        }
    }

    public System.Web.UI.WebControls.LinkButton FixedBy {
        get {
            return (System.Web.UI.WebControls.LinkButton)this.FindControlRecursively("FixedBy");
        }
    }

    public System.Web.UI.WebControls.Image ImageAttachment {
        get {
            return (System.Web.UI.WebControls.Image)this.FindControlRecursively("ImageAttachment");
        }
    }

    public System.Web.UI.WebControls.Literal Note {
        get {
            return (System.Web.UI.WebControls.Literal)this.FindControlRecursively("Note");
        }
    }

    public System.Web.UI.WebControls.LinkButton PriorityID {
        get {
            return (System.Web.UI.WebControls.LinkButton)this.FindControlRecursively("PriorityID");
        }
    }

    public System.Web.UI.WebControls.LinkButton StatusID {
        get {
            return (System.Web.UI.WebControls.LinkButton)this.FindControlRecursively("StatusID");
        }
    }

    public System.Web.UI.WebControls.Literal StepsToReproduce {
        get {
            return (System.Web.UI.WebControls.Literal)this.FindControlRecursively("StepsToReproduce");
        }
    }

    public System.Web.UI.WebControls.LinkButton UserId1 {
        get {
            return (System.Web.UI.WebControls.LinkButton)this.FindControlRecursively("UserId1");
        }
    }

    #endregion

    


    
    /// <summary>
    /// A failure to get the record is ignored unless the template contains "{". A URL with
    /// placeholders then raises a resource error, while a URL without them is passed on with a null
    /// record.
    /// </summary>
    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
    {
        testing.Business.BugsSummaryRecord rec = null;
        
        try {
            rec = this.GetRecord();
        } catch (Exception) { }
        
        if (rec == null && url.IndexOf("{") >= 0)
            // Record could not be obtained 
            throw new Exception(this.Page.GetResourceValue("Err:RecDataSrcNotInitialized", "testing"));

        return this.ModifyRedirectUrl(url, arg, rec, bEncrypt);
    }

    /// <summary>
    /// Uses the loaded DataSource if present; otherwise it fetches by RecordUniqueId without
    /// storing the result. It throws when neither is available.
    /// </summary>
    public testing.Business.BugsSummaryRecord GetRecord()
    {

        if (this.DataSource != null)
            return this.DataSource;

        if (this.RecordUniqueId != null)
            return BaseBugsSummaryTable.GetRecord(this.RecordUniqueId, true);
        
        // Record could not be obtained 
        throw new Exception(this.Page.GetResourceValue("Err:RetrieveRec", "testing"));
    }

    /// <summary>
    /// Hides Control.Page behind a cast so that page members such as ErrorOnPage, Encrypt and
    /// GetResourceValue can be used. It throws InvalidCastException if the row is hosted on a page
    /// of another type.
    /// </summary>
    public new BaseApplicationPage Page {
        get {
            return ((BaseApplicationPage)base.Page);
        }
    }
    #endregion

}

}
