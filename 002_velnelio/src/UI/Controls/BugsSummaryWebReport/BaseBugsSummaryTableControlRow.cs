/*
 * Renders one read-only row of the bugs summary report from a BugsSummaryRecord. The row's key
 * lives in view state as RecordUniqueId. At PreRender, inside a database transaction, LoadData
 * fetches the record by that key or creates an empty one. DataBind then writes each column into a
 * child control found by id: it HTML-encodes the text, truncates it at 100 characters, and adds
 * rollover popups for long text and for the image, then records the key and whether the record
 * exists. SaveData reloads the record, compares checksums to catch concurrent edits, runs the
 * Validate and GetUIData hooks and saves. Delete removes the record by key. Both flag the parent
 * table control to reload.
 */
using System;

using System.ComponentModel;
using System.Security.Principal;
using System.Security.Cryptography;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using BaseClasses;
using BaseClasses.Web.UI.WebControls;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Utils;

using velnelio.Business;
using velnelio.Data;

namespace velnelio.UI.Controls.BugsSummaryWebReport
{
  // Base class for the BugsSummaryTableControlRow control on the BugsSummaryWebReport page.
  // Do not modify this class. Instead override any method in BugsSummaryTableControlRow.

public class BaseBugsSummaryTableControlRow
        : BaseApplicationRecordControl
{
        /// <summary>
        /// Subscribes the three lifecycle handlers; Init and Load are empty virtual hooks, and the
        /// PreRender handler is the one that loads and binds data.
        /// </summary>
        public BaseBugsSummaryTableControlRow()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }

        /// <summary>
        /// Empty hook run at Init; since the constructor subscribes this virtual method, a subclass
        /// override runs in its place.
        /// </summary>
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Empty hook run at Load; nothing is loaded here because loading waits until PreRender.
        /// </summary>
        protected virtual void Control_Load(object sender, System.EventArgs e)
        {
        }

        // Read data from database. To be overridden in the base class to load the data.
        public virtual void LoadData()
        {
            // A non-empty key means an existing row, so the record is fetched by its XML key
            // string; a null or empty key falls through to a fresh record, which DataBind will
            // then mark as new.
            if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0) {
                 this.DataSource = BugsSummaryTable.GetRecord(this.RecordUniqueId, true);
                 return;
            }

       // No record id is known, so start with a new record.
            this.DataSource = new BugsSummaryRecord();
        }


        // Populate the UI controls.
        public override void DataBind()
        {
            // The base binding runs first, so a null DataSource still lets child controls bind but
            // stops before any field is written.
            base.DataBind();

            if (this.DataSource == null)
                return;

            // The checksum is taken only when none is held yet, so the value captured at first
            // display survives postbacks through view state and SaveData can compare against it;
            // SaveData clears it so the next bind captures a fresh one.
            if (this.DataSource.GetCheckSumValue() != null)
                if (this.CheckSum == null || this.CheckSum.Trim().Length == 0)
                  this.CheckSum = this.DataSource.GetCheckSumValue().Value;

      // For each column, populate the associated label control with the value of that column in the parent record.
            if (this.DataSource.AssignedSpecified) {
                // Pattern shared by the short text columns: format, HTML-encode, and cap at 100
                // characters. Example: a 150-character value gives displayLen 100, and the cell
                // shows the first 100 characters followed by '...'.
                string formattedValue = this.DataSource.Format(BugsSummaryTable.Assigned);
                formattedValue = HttpUtility.HtmlEncode(formattedValue); // Encode string for html display 
                if(formattedValue != null) {
                    int maxDisplayLength = 100;
                    int displayLen =  formattedValue.Length;
                    if (displayLen > maxDisplayLength) {
                        displayLen = maxDisplayLength;
                    }

                    // Because displayLen was clamped, this test holds for every value of 100 or
                    // more characters; shorter values are shown whole.
                    if (displayLen == maxDisplayLength) {
                        formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, displayLen));
                        formattedValue = formattedValue + "...";
                    }
                }
                this.Assigned.Text = formattedValue;
            }
            else {
                // When the record has no value for the column, the column's default value is
                // formatted and shown instead.
                this.Assigned.Text = BugsSummaryTable.Assigned.Format(BugsSummaryTable.Assigned.DefaultValue);
            }
            // An empty result is replaced with a non-breaking space so the literal still emits
            // content for the cell.
            if (this.Assigned.Text == null || this.Assigned.Text.Trim().Length == 0)
                this.Assigned.Text = "&nbsp;";


            // The Date0 column is shown in the control whose id is Date1.
            if (this.DataSource.Date0Specified) {
                string formattedValue = this.DataSource.Format(BugsSummaryTable.Date0);
                formattedValue = HttpUtility.HtmlEncode(formattedValue); // Encode string for html display 
                if(formattedValue != null) {
                    int maxDisplayLength = 100;
                    int displayLen =  formattedValue.Length;
                    if (displayLen > maxDisplayLength) {
                        displayLen = maxDisplayLength;
                    }

                    if (displayLen == maxDisplayLength) {
                        formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, displayLen));
                        formattedValue = formattedValue + "...";
                    }
                }
                this.Date1.Text = formattedValue;
            }
            else {
                this.Date1.Text = BugsSummaryTable.Date0.Format(BugsSummaryTable.Date0.DefaultValue);
            }
            if (this.Date1.Text == null || this.Date1.Text.Trim().Length == 0)
                this.Date1.Text = "&nbsp;";


            // Long-text columns add a rollover: values of at least detailsTooltipMinLength
            // characters become a link whose mouse-over asks the server page method for the full
            // field value.
            if (this.DataSource.DescriptionSpecified) {
                string formattedValue = this.DataSource.Format(BugsSummaryTable.Description);
                formattedValue = HttpUtility.HtmlEncode(formattedValue); // Encode string for html display 
                if(formattedValue != null) {
                    int detailsTooltipMinLength = 100;
                    int maxDisplayLength = 100;
                    int displayLen =  formattedValue.Length;
                    if (displayLen > maxDisplayLength) {
                        displayLen = maxDisplayLength;
                    }

                    // With both limits at 100, any value reaching this branch has displayLen 100,
                    // so it ends with '...</a>'; values under 100 characters take the else branch,
                    // where the ellipsis test is false and the encoded text is shown whole.
                    if (formattedValue.Length >= detailsTooltipMinLength) {
                        // Backslashes in the record ID are quadrupled because the ID sits in a
                        // string literal nested inside another string literal in the mouse-over
                        // script; each quoting level halves them, so a single backslash reaches
                        // the PageMethods call.
                        formattedValue = "<a " + "OnClick='gPersist=true;' " + "OnMouseOut='detailRolloverPopupClose();'" + "OnMouseOver='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"velnelio.Business.BugsSummaryTable, App_Code\\\",\\\"" + this.DataSource.GetID().ToString().Replace("\\", "\\\\\\\\") + "\\\", \\\"Description\\\", \\\"Description\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, displayLen));
                        if (displayLen == maxDisplayLength)
                            formattedValue = formattedValue + "...</a>";
                        else
                            formattedValue = formattedValue + "</a>";
                    }
                    else {
                        if (displayLen == maxDisplayLength) {
                            formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, displayLen));
                            formattedValue = formattedValue + "...";
                        }
                    }
                }
                this.Description.Text = formattedValue;
            }
            else {
                this.Description.Text = BugsSummaryTable.Description.Format(BugsSummaryTable.Description.DefaultValue);
            }
            if (this.Description.Text == null || this.Description.Text.Trim().Length == 0)
                this.Description.Text = "&nbsp;";


            // Environment follows the same rollover-link rule as Description, naming Environment
            // as the field in the popup call.
            if (this.DataSource.EnvironmentSpecified) {
                string formattedValue = this.DataSource.Format(BugsSummaryTable.Environment);
                formattedValue = HttpUtility.HtmlEncode(formattedValue); // Encode string for html display 
                if(formattedValue != null) {
                    int detailsTooltipMinLength = 100;
                    int maxDisplayLength = 100;
                    int displayLen =  formattedValue.Length;
                    if (displayLen > maxDisplayLength) {
                        displayLen = maxDisplayLength;
                    }

                    if (formattedValue.Length >= detailsTooltipMinLength) {
                        formattedValue = "<a " + "OnClick='gPersist=true;' " + "OnMouseOut='detailRolloverPopupClose();'" + "OnMouseOver='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"velnelio.Business.BugsSummaryTable, App_Code\\\",\\\"" + this.DataSource.GetID().ToString().Replace("\\", "\\\\\\\\") + "\\\", \\\"Environment\\\", \\\"Environment\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, displayLen));
                        if (displayLen == maxDisplayLength)
                            formattedValue = formattedValue + "...</a>";
                        else
                            formattedValue = formattedValue + "</a>";
                    }
                    else {
                        if (displayLen == maxDisplayLength) {
                            formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, displayLen));
                            formattedValue = formattedValue + "...";
                        }
                    }
                }
                this.Environment.Text = formattedValue;
            }
            else {
                this.Environment.Text = BugsSummaryTable.Environment.Format(BugsSummaryTable.Environment.DefaultValue);
            }
            if (this.Environment.Text == null || this.Environment.Text.Trim().Length == 0)
                this.Environment.Text = "&nbsp;";


            // FixedBy uses the plain 100-character truncation with no popup link.
            if (this.DataSource.FixedBySpecified) {
                string formattedValue = this.DataSource.Format(BugsSummaryTable.FixedBy);
                formattedValue = HttpUtility.HtmlEncode(formattedValue); // Encode string for html display 
                if(formattedValue != null) {
                    int maxDisplayLength = 100;
                    int displayLen =  formattedValue.Length;
                    if (displayLen > maxDisplayLength) {
                        displayLen = maxDisplayLength;
                    }

                    if (displayLen == maxDisplayLength) {
                        formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, displayLen));
                        formattedValue = formattedValue + "...";
                    }
                }
                this.FixedBy.Text = formattedValue;
            }
            else {
                this.FixedBy.Text = BugsSummaryTable.FixedBy.Format(BugsSummaryTable.FixedBy.DefaultValue);
            }
            if (this.FixedBy.Text == null || this.FixedBy.Text.Trim().Length == 0)
                this.FixedBy.Text = "&nbsp;";

            // The image column has no text; when a value is present the image is shown and wired
            // to a delayed popup.
            if (this.DataSource.ImageAttachmentSpecified) {
                this.ImageAttachment.Attributes.Add("OnClick", "gPersist=true;");
                this.ImageAttachment.Attributes.Add("OnMouseOut", "detailRolloverPopupClose();");
                // The table name, record ID and field name pass through Page.Encrypt before
                // reaching PageMethods.GetImage, while the spaced label 'Image Attachment' is
                // passed unencrypted.
                this.ImageAttachment.Attributes.Add("OnMouseOver", "SaveMousePosition(event);" + "delayRolloverPopup(\"PageMethods.GetImage(\\\"" + this.Page.Encrypt("BugsSummary") + "\\\", \\\"" + this.Page.Encrypt(this.DataSource.GetID().ToString()) + "\\\", \\\"" + this.Page.Encrypt("ImageAttachment") + "\\\", \\\"Image Attachment\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);");
                // The image URL is built from the same encrypted names, but the key is taken in
                // XML form through ToXmlString, whereas the popup call above uses ToString.
                this.ImageAttachment.ImageUrl = this.DataSource.FormatImageUrl(BugsSummaryTable.ImageAttachment, this.Page.Encrypt("BugsSummary"), this.Page.Encrypt("ImageAttachment"), this.Page.Encrypt(this.DataSource.GetID().ToXmlString()), 20);
                this.ImageAttachment.Visible = true;
            }
            else {
                // With no stored image the control is hidden rather than rendered empty.
                this.ImageAttachment.Visible = false;
            }

            // Note differs from the other long-text columns: it is HTML-encoded only when longer
            // than 100 characters, and results that carry no ellipsis are wrapped in a one-cell
            // table.
            if (this.DataSource.NoteSpecified) {
                string formattedValue = this.DataSource.Format(BugsSummaryTable.Note);
                if(formattedValue != null) {
                    int detailsTooltipMinLength = 100;
                    int maxDisplayLength = 100;
                    int displayLen =  formattedValue.Length;
                    if (displayLen > maxDisplayLength) {
                        displayLen = maxDisplayLength;
                        formattedValue = HttpUtility.HtmlEncode(formattedValue); // Encode string for html display             
                    }

                    // Trace: a 250-character note is encoded and becomes a link showing its first
                    // 100 characters plus '...</a>'; a 40-character note skips both truncating
                    // branches and ends up inside <table><tr><td>…</td></tr></table>.
                    if (formattedValue.Length >= detailsTooltipMinLength) {
                        formattedValue = "<a " + "OnClick='gPersist=true;' " + "OnMouseOut='detailRolloverPopupClose();'" + "OnMouseOver='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"velnelio.Business.BugsSummaryTable, App_Code\\\",\\\"" + this.DataSource.GetID().ToString().Replace("\\", "\\\\\\\\") + "\\\", \\\"Note\\\", \\\"Note\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, displayLen));
                        if (displayLen == maxDisplayLength)
                            formattedValue = formattedValue + "...</a>";
                        else {
                            formattedValue = formattedValue + "</a>";
                            formattedValue = "<table><tr><td>" + formattedValue + "</td></tr></table>";
                        }
                    }
                    else {
                        if (displayLen == maxDisplayLength) {
                            formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, displayLen));
                            formattedValue = formattedValue + "...";
                        }
                        else {
                            formattedValue = "<table><tr><td>" + formattedValue + "</td></tr></table>";
                        }
                    }
                }
                this.Note.Text = formattedValue;
            }
            else {
                this.Note.Text = BugsSummaryTable.Note.Format(BugsSummaryTable.Note.DefaultValue);
            }
            if (this.Note.Text == null || this.Note.Text.Trim().Length == 0)
                this.Note.Text = "&nbsp;";


            // PriorityID, StatusID, TaskID and TestCaseID repeat the plain 100-character
            // truncation; the cell shows whatever text Format produces for the column.
            if (this.DataSource.PriorityIDSpecified) {
                string formattedValue = this.DataSource.Format(BugsSummaryTable.PriorityID);
                formattedValue = HttpUtility.HtmlEncode(formattedValue); // Encode string for html display 
                if(formattedValue != null) {
                    int maxDisplayLength = 100;
                    int displayLen =  formattedValue.Length;
                    if (displayLen > maxDisplayLength) {
                        displayLen = maxDisplayLength;
                    }

                    if (displayLen == maxDisplayLength) {
                        formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, displayLen));
                        formattedValue = formattedValue + "...";
                    }
                }
                this.PriorityID.Text = formattedValue;
            }
            else {
                this.PriorityID.Text = BugsSummaryTable.PriorityID.Format(BugsSummaryTable.PriorityID.DefaultValue);
            }
            if (this.PriorityID.Text == null || this.PriorityID.Text.Trim().Length == 0)
                this.PriorityID.Text = "&nbsp;";


            if (this.DataSource.StatusIDSpecified) {
                string formattedValue = this.DataSource.Format(BugsSummaryTable.StatusID);
                formattedValue = HttpUtility.HtmlEncode(formattedValue); // Encode string for html display 
                if(formattedValue != null) {
                    int maxDisplayLength = 100;
                    int displayLen =  formattedValue.Length;
                    if (displayLen > maxDisplayLength) {
                        displayLen = maxDisplayLength;
                    }

                    if (displayLen == maxDisplayLength) {
                        formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, displayLen));
                        formattedValue = formattedValue + "...";
                    }
                }
                this.StatusID.Text = formattedValue;
            }
            else {
                this.StatusID.Text = BugsSummaryTable.StatusID.Format(BugsSummaryTable.StatusID.DefaultValue);
            }
            if (this.StatusID.Text == null || this.StatusID.Text.Trim().Length == 0)
                this.StatusID.Text = "&nbsp;";


            // Steps to reproduce uses the rollover link, and its popup call passes the field name
            // and a spaced label as separate arguments.
            if (this.DataSource.StepsToReproduceSpecified) {
                string formattedValue = this.DataSource.Format(BugsSummaryTable.StepsToReproduce);
                formattedValue = HttpUtility.HtmlEncode(formattedValue); // Encode string for html display 
                if(formattedValue != null) {
                    int detailsTooltipMinLength = 100;
                    int maxDisplayLength = 100;
                    int displayLen =  formattedValue.Length;
                    if (displayLen > maxDisplayLength) {
                        displayLen = maxDisplayLength;
                    }

                    if (formattedValue.Length >= detailsTooltipMinLength) {
                        formattedValue = "<a " + "OnClick='gPersist=true;' " + "OnMouseOut='detailRolloverPopupClose();'" + "OnMouseOver='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"velnelio.Business.BugsSummaryTable, App_Code\\\",\\\"" + this.DataSource.GetID().ToString().Replace("\\", "\\\\\\\\") + "\\\", \\\"StepsToReproduce\\\", \\\"Steps To Reproduce\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, displayLen));
                        if (displayLen == maxDisplayLength)
                            formattedValue = formattedValue + "...</a>";
                        else
                            formattedValue = formattedValue + "</a>";
                    }
                    else {
                        if (displayLen == maxDisplayLength) {
                            formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, displayLen));
                            formattedValue = formattedValue + "...";
                        }
                    }
                }
                this.StepsToReproduce.Text = formattedValue;
            }
            else {
                this.StepsToReproduce.Text = BugsSummaryTable.StepsToReproduce.Format(BugsSummaryTable.StepsToReproduce.DefaultValue);
            }
            if (this.StepsToReproduce.Text == null || this.StepsToReproduce.Text.Trim().Length == 0)
                this.StepsToReproduce.Text = "&nbsp;";


            if (this.DataSource.TaskIDSpecified) {
                string formattedValue = this.DataSource.Format(BugsSummaryTable.TaskID);
                formattedValue = HttpUtility.HtmlEncode(formattedValue); // Encode string for html display 
                if(formattedValue != null) {
                    int maxDisplayLength = 100;
                    int displayLen =  formattedValue.Length;
                    if (displayLen > maxDisplayLength) {
                        displayLen = maxDisplayLength;
                    }

                    if (displayLen == maxDisplayLength) {
                        formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, displayLen));
                        formattedValue = formattedValue + "...";
                    }
                }
                this.TaskID.Text = formattedValue;
            }
            else {
                this.TaskID.Text = BugsSummaryTable.TaskID.Format(BugsSummaryTable.TaskID.DefaultValue);
            }
            if (this.TaskID.Text == null || this.TaskID.Text.Trim().Length == 0)
                this.TaskID.Text = "&nbsp;";


            if (this.DataSource.TestCaseIDSpecified) {
                string formattedValue = this.DataSource.Format(BugsSummaryTable.TestCaseID);
                formattedValue = HttpUtility.HtmlEncode(formattedValue); // Encode string for html display 
                if(formattedValue != null) {
                    int maxDisplayLength = 100;
                    int displayLen =  formattedValue.Length;
                    if (displayLen > maxDisplayLength) {
                        displayLen = maxDisplayLength;
                    }

                    if (displayLen == maxDisplayLength) {
                        formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, displayLen));
                        formattedValue = formattedValue + "...";
                    }
                }
                this.TestCaseID.Text = formattedValue;
            }
            else {
                this.TestCaseID.Text = BugsSummaryTable.TestCaseID.Format(BugsSummaryTable.TestCaseID.DefaultValue);
            }
            if (this.TestCaseID.Text == null || this.TestCaseID.Text.Trim().Length == 0)
                this.TestCaseID.Text = "&nbsp;";


            // The UserId0 column is shown in the control whose id is UserId1.
            if (this.DataSource.UserId0Specified) {
                string formattedValue = this.DataSource.Format(BugsSummaryTable.UserId0);
                formattedValue = HttpUtility.HtmlEncode(formattedValue); // Encode string for html display 
                if(formattedValue != null) {
                    int maxDisplayLength = 100;
                    int displayLen =  formattedValue.Length;
                    if (displayLen > maxDisplayLength) {
                        displayLen = maxDisplayLength;
                    }

                    if (displayLen == maxDisplayLength) {
                        formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, displayLen));
                        formattedValue = formattedValue + "...";
                    }
                }
                this.UserId1.Text = formattedValue;
            }
            else {
                this.UserId1.Text = BugsSummaryTable.UserId0.Format(BugsSummaryTable.UserId0.DefaultValue);
            }
            if (this.UserId1.Text == null || this.UserId1.Text.Trim().Length == 0)
                this.UserId1.Text = "&nbsp;";

            // The row counts as new until the record reports IsCreated; only then is its key
            // written back to RecordUniqueId, which LoadData, GetRecord and Delete rely on in
            // later requests.
            this.IsNewRecord = true;
            if (this.DataSource.IsCreated) {
                this.IsNewRecord = false;
                this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
            }
        }

        // Save data into database. To be overridden in the base class to save the data.

         public virtual void SaveData()
        {
            // 1. Load the existing record from the database. Since we save the entire record, this ensures 
            // that fields that are not displayed also properly initialized.
                this.LoadData();

            // Stop if another user has changed the record since it was displayed.
            if (this.DataSource.GetCheckSumValue() != null && this.CheckSum != null && this.CheckSum != this.DataSource.GetCheckSumValue().Value)
                throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "velnelio"));

            // 2. Validate the data. Override in the final class to add additional validation.
                this.Validate();

            // 3. Set the values in the record with data from UI controls. Override in the final class to set additional fields.
                this.GetUIData();

            // 4. Save in the database.
            // We should not save the record if the data did not change. This
            // will save a database hit and avoid triggering any database triggers.
            if (this.DataSource.IsAnyValueChanged) {
                // Save record to database but do not commit.
                // Auto generated ids are available after saving for use by child (dependent) records.
                this.DataSource.Save();

                ((BugsSummaryTableControl)(BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "BugsSummaryTableControl"))).DataChanged = true;
                ((BugsSummaryTableControl)(BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "BugsSummaryTableControl"))).ResetData = true;
            }

            // SaveData ends by flagging this row for reload even when nothing was saved, so
            // PreRender runs LoadData and DataBind again; the parent table control is flagged only
            // when changed values were saved.
            this.DataChanged = true;
            this.ResetData = true;
            // Clearing the checksum lets the next DataBind capture the record's current checksum
            // instead of keeping the value taken before the save.
            this.CheckSum = "";
        }


        /// <summary>
        /// Returns null, so a single row supplies no filter of its own.
        /// </summary>
        public virtual BaseClasses.Data.WhereClause CreateWhereClause()
        {
            return null;
        }

        // Set the record values from the UI controls.
        public virtual void GetUIData()
        {
        }

        // Validate data
         public virtual void Validate()
        {
        }

        // Remove this record from the database
         public virtual void Delete()
        {
            // A row that was never stored has nothing to delete, so this returns without touching
            // the database or the parent flags.
            if (this.IsNewRecord)
                return;

            // Create the primary key to uniquely identify the record to delete.
            BaseClasses.Data.KeyValue pk = BaseClasses.Data.KeyValue.XmlToKey(RecordUniqueId);
            // The key is rebuilt from the XML string kept in view state, so deletion does not need
            // DataSource to have been loaded in this request.
            BugsSummaryTable.DeleteRecord(pk);

            ((BugsSummaryTableControl)(BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "BugsSummaryTableControl"))).DataChanged = true;
            ((BugsSummaryTableControl)(BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "BugsSummaryTableControl"))).ResetData = true;
        }

         // If true, the data in control will not be loaded from the database
        private bool _DataChanged = false;
        // If true, the data in control will be initialized from external source 
        private bool _ResetData = false;

        // Hook here when the control is pre-rendered. At this stage we like to populate any UI control with the associated data record.
        private void Control_PreRender(object sender, System.EventArgs e)
        {
            try {
                // Loading and binding run inside one transaction, which the finally block always
                // ends, even when loading throws.
                DbUtils.StartTransaction();

                    // Rebinding is skipped when the page already reports an error; otherwise it
                    // happens on a page refresh or when either reload flag is set, and if none
                    // holds, DataSource stays unset for this request.
                    if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || 
                        this.DataChanged || 
                        this.ResetData)) {
                      // LoadData must run before DataBind, because DataBind returns early when
                      // DataSource is null.
                      this.LoadData();
                      this.DataBind();
                    }
                } catch (Exception ex) {
                    // Any failure is shown to the user as a script alert carrying the exception
                    // message instead of propagating out of PreRender.
                    BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                } finally {
                    DbUtils.EndTransaction();
                }
        }

        // Holds whether the current row is a new row being added. It is set when the row is loaded. You should populate
        // the database fields in the row addition event if this is set to true.
        private bool _IsNewRecord = true;

        #region Public Properties

        // Holds whether the current row is a new row being added. It is set when the row is loaded. You should populate
        // the database fields in the row addition event if this is set to true.

        public virtual bool IsNewRecord {
              get {
                    return this._IsNewRecord;
              }
              set {
                    this._IsNewRecord = value;
              }
        }

        // Holds whether the data has change and should be reloaded before rendering.
        public virtual bool DataChanged {
              // Set by SaveData; when true, PreRender reloads and rebinds the row. The value lives
              // only in a field and is not placed in view state, so it lasts for one request.
              get {
                    return this._DataChanged;
              }
              set {
                    this._DataChanged = value;
              }
        }

        /// <summary>
        /// ResetData has the same effect on PreRender as DataChanged; both start false on each new
        /// control instance.
        /// </summary>
        public virtual bool ResetData {
              get {
                    return this._ResetData;
              }
              set {
                    this._ResetData = value;
              }
        }


        // Get/Set for the Record Unique ID in ViewState.
        public string RecordUniqueId {
            get {
                // The key is kept in view state, so it survives postbacks, whereas DataSource
                // lives only in a field and must be reloaded on each request.
                return (string)this.ViewState["BaseBugsSummaryTableControlRow_Rec"];
            }
            set {
                this.ViewState["BaseBugsSummaryTableControlRow_Rec"] = value;
            }
        }

        /// <summary>
        /// Holds the record bound in this request; LoadData sets it, and DataBind, SaveData and
        /// GetRecord read it.
        /// </summary>
        private velnelio.Business.BugsSummaryRecord _DataSource;
        public velnelio.Business.BugsSummaryRecord DataSource {
            get {
                return (velnelio.Business.BugsSummaryRecord)this._DataSource;
            }
            set {
                this._DataSource = value;
            }
        }

        /// <summary>
        /// The checksum captured at display time; SaveViewState and LoadViewState carry it across
        /// postbacks.
        /// </summary>
        private string _checkSum;
        public virtual string CheckSum {
            get {
                return this._checkSum;
            }
            set {
                this._checkSum = value;
            }
        }


        // Total pages in the grid. To be used in NEXT link.
        private int _TotalPages = -1;
        /// <summary>
        /// Defaults to -1 and is held only in this field, not in view state.
        /// </summary>
        public virtual int TotalPages {
            get {
                return this._TotalPages;
            }
            set {
                this._TotalPages = value;
            }
        }
        // Index of the page the grid was on when the user clicked the details link.
        // This info is used to pass to the next and prev record navigation.
        private int _PageIndex = 0;
        /// <summary>
        /// Defaults to 0 and, like DisplayLastPage, is held only in a field.
        /// </summary>
        public virtual int PageIndex {
            get {
                return this._PageIndex;
            }
            set {
                this._PageIndex = value;
            }
        }
        // Some times we want the details control to go to the last page of the grid.
        // This property can be used to signal that navigation.
        private bool _DisplayLastPage = false;

        public virtual bool DisplayLastPage {
            get {
                return this._DisplayLastPage;
            }
            set {
                this._DisplayLastPage = value;
            }
        }

        #endregion

        #region Many to One

        /// <summary>
        /// Each child control is found by id through a recursive search on every access and cast
        /// directly, so the ids and control types in the markup must match these properties.
        /// </summary>
        public Literal Assigned {
            get {
                return (Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Assigned");
            }
        }
        public Literal Date1 {
            get {
                return (Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Date1");
            }
        }
        public Literal Description {
            get {
                return (Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Description");
            }
        }
        public Literal Environment {
            get {
                return (Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Environment");
            }
        }
        public Literal FixedBy {
            get {
                return (Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "FixedBy");
            }
        }
        /// <summary>
        /// ImageAttachment is an Image rather than a Literal, so DataBind sets its URL and
        /// visibility instead of its text.
        /// </summary>
        public Image ImageAttachment {
            get {
                return (Image)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "ImageAttachment");
            }
        }
        public Literal Note {
            get {
                return (Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Note");
            }
        }
        public Literal PriorityID {
            get {
                return (Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "PriorityID");
            }
        }
        public Literal StatusID {
            get {
                return (Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "StatusID");
            }
        }
        public Literal StepsToReproduce {
            get {
                return (Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "StepsToReproduce");
            }
        }
        public Literal TaskID {
            get {
                return (Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "TaskID");
            }
        }
        public Literal TestCaseID {
            get {
                return (Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "TestCaseID");
            }
        }
        public Literal UserId1 {
            get {
                return (Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "UserId1");
            }
        }

        #endregion


        // Load view state and populate members.
        protected override void LoadViewState(object savedState)
        {
            // Base state loads first, so the ViewState entries read below are available.
            base.LoadViewState(savedState);

            // Load view state for pagination data members

            string isNewRecord = (string)this.ViewState["IsNewRecord"];
            // IsNewRecord and CheckSum are restored only when a non-empty string was saved;
            // otherwise the field defaults stand. Boolean.Parse reads the 'True' or 'False' text
            // written by SaveViewState.
            if (isNewRecord != null && isNewRecord.Length > 0) {
                  this.IsNewRecord = Boolean.Parse(isNewRecord);
            }

            string checkSum = (string)this.ViewState["CheckSum"];
            if (checkSum != null && checkSum.Length > 0) {
                  this.CheckSum = checkSum;
            }

        }

        // Save the view state
        protected override object SaveViewState()
        {
            // Save the view state for primitives

            this.ViewState["IsNewRecord"] = this.IsNewRecord.ToString();

            // A null or empty checksum is stored as it is, and LoadViewState then ignores it.
            this.ViewState["CheckSum"] = this.CheckSum;

            // The entries are written before base.SaveViewState runs so that they are included in
            // the saved state.
            return (base.SaveViewState());
        }


        // Provides a strongly typed reference to Page.
        public new BaseApplicationPage Page {
            get {
                // Casts the hosting page so that members such as Encrypt, GetResourceValue and
                // ErrorOnPage can be used.
                return (BaseApplicationPage)base.Page;
            }
        }

        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
            BugsSummaryRecord rec = null;

            // A failure to get the record is swallowed here; it matters only when the URL contains
            // '{', which this method treats as needing the record, and then a localized error is
            // thrown.
            try {
              rec = this.GetRecord();
            } catch {
            }

            if (rec == null && url.IndexOf("{") >= 0)
                throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "velnelio"));

            // Delegates to the overload that takes the record, which may be null when the URL has
            // no '{'.
            return ModifyRedirectUrl(url, arg, rec, bEncrypt);
        }


        // Retrieves the row object
        public BugsSummaryRecord GetRecord()
        {
            // Prefers the record already loaded in this request, then fetches by the view-state
            // key; unlike LoadData, this check does not reject an empty key string.
            if (this.DataSource != null) {
                return this.DataSource;
            }

            if (this.RecordUniqueId != null) {
                return BugsSummaryTable.GetRecord(this.RecordUniqueId, true);
            }

            // With neither a loaded record nor a key, a localized error is thrown.
            throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "velnelio"));
        }


    }

}
