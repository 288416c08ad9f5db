/*
 * Shows one bug-trace record read-only on a page. The row is found from the "BugsTrace"
 * query-string value, each field is written into a Literal, and an image button sends the user to
 * the edit page for the same row. Init wires the edit button, and PreRender calls LoadData and
 * then DataBind when the page is refreshed or a flag asks for fresh data, both inside a database
 * transaction. LoadData fills DataSource, which DataBind, GetRecord, SaveData and the redirect
 * helpers all read. RecordUniqueId, IsNewRecord and CheckSum are kept in view state so a postback
 * finds the same row again and can detect a change made by someone else in between.
 * FormatSuggestions is a separate string helper that trims one search hit for a type-ahead list.
 */
using System;
using System.Collections;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;

using BaseClasses;
using BaseClasses.Web.UI.WebControls;
using BaseClasses.Utils;
using BaseClasses.Data;
using buglog;
using buglog.Business;
using buglog.Data;




namespace buglog.UI.Controls.ShowBugsTracePage
{
/// <summary>
/// Display-side record control for one BugsTrace row. The field controls are not held in fields;
/// each property looks its control up by ID in the rendered markup, so the markup must contain
/// controls with exactly those IDs and types.
/// </summary>
public class BaseBugsTraceRecordControl1 : BaseApplicationRecordControl
{
        

#region "Constructor logic"
#endregion

        

#region "Event handlers"

        /// <summary>
        /// Handlers are attached in the constructor so they are already in place when ASP.NET
        /// raises Init, Load and PreRender on this control. Without them nothing would ever load or
        /// bind the record.
        /// </summary>
        public BaseBugsTraceRecordControl1()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }
        

        
        // To customize, override this method in BugsTraceRecordControl.
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
            // Register the event handler for the Edit button sub-component control.
            this.BugsTraceDialogEditButton1.Click += new ImageClickEventHandler(BugsTraceDialogEditButton1_Click);
        }
        

        // To customize, override this method in BugsTraceRecordControl.
        protected virtual void Control_Load(object sender, EventArgs e)
        {
        }
        

        // Read data from database. To customize, override this method in BugsTraceRecordControl.
        public virtual void LoadData() 
        {
            // A known key takes priority. On a postback RecordUniqueId comes back from view state,
            // so the row is fetched directly by key and the URL is not parsed again.
            if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
            {
                // Load the Business Record from the database.
                this.DataSource = buglog.Business.BaseBugsTraceTable.GetRecord(this.RecordUniqueId, true);
    
                // Returning here skips CreateWhereClause, so a missing or changed query-string
                // value does not matter once a key is stored.
                return;
            }
    
            // With no stored key, the filter is built from the URL. CreateWhereClause throws if
            // the "BugsTrace" parameter is absent, so that error reaches PreRender's catch and is
            // shown as an alert.
            WhereClause wc = this.CreateWhereClause();
    
            // No search-data fields were found, so create an new empty record.
            if (wc == null || !wc.RunQuery)
            {
                // An unsaved, empty record is bound instead. Its IsCreated stays false, so
                // DataBind leaves IsNewRecord true and does not set RecordUniqueId.
                this.DataSource = new BugsTraceRecord();
    
                return;
            }
    
            // Retrieve the record from the database.
            BugsTraceRecord[] recList = buglog.Business.BaseBugsTraceTable.GetRecords(wc, null, 0, 2);
            // An unknown key is reported as an error rather than shown as a blank record.
            if (recList.Length == 0)
            {
                // The message text is looked up by resource key, so the wording comes from the
                // application's resources and not from this code.
                throw new Exception(Page.GetResourceValue("Err:NoRecRetrieved", "buglog"));
            }
    
            // Retrieve the record again, this time with all lookups.
            this.DataSource = buglog.Business.BaseBugsTraceTable.GetRecord(recList[0].GetID().ToXmlString(), true);
        }
        

        // Populate the UI controls using the DataSource. To customize, override this method in BugsTraceRecordControl.
        public override void DataBind()
        {
            // Base binding runs first, before any Literal text is set, so the per-field text below
            // is what remains when the page renders.
            base.DataBind();
    
            // Make sure that the DataSource is initialized.
            if (this.DataSource == null)
            {
                // With no record there is nothing to format, and the Literals keep whatever text
                // they already had.
                return;
            }
    
            // For each field, check to see if a value is specified.  If a value is specified,
            // then format the value for display.  If no value is specified, use the field's default
            // value for display.  Set the Text property of the UI label control.  If the formated
            // value is null or an empty string, set to a non-breaking space so the
            // HTML displays correctly.
            
            // Load the checksum.
            if (this.DataSource.GetCheckSumValue() != null)
            {
                // The checksum is taken only when none is held yet. The value from the first load
                // then survives postbacks through view state, and SaveData compares it with the
                // row as it is now. SaveData clears it after a save so the next bind picks up the
                // new value.
                if (this.CheckSum == null || this.CheckSum.Trim().Length == 0)
                {
                    this.CheckSum = this.DataSource.GetCheckSumValue().Value;
                }
            }
            
            // AssignedTo1
            if(this.DataSource.AssignedToSpecified) {
                
                
                // Format renders the stored value as display text. Unspecified fields take the
                // else branch, which formats the column's default value instead.
                string formattedValue = this.DataSource.Format(buglog.Business.BugsTraceTable.AssignedTo);
                // Encoding happens before the length check, so the 100-character limit counts
                // encoded text; an "&" counts as five characters once it is "&amp;".
                formattedValue = HttpUtility.HtmlEncode(formattedValue);
                
                // Truncation rule shared by the short fields: text of 100 characters or more is
                // cut to 100 and "..." is appended. Text of exactly 100 characters also gets the
                // ellipsis because the check compares the capped length. For example, 140 encoded
                // characters become 100 characters plus "...", while 99 are left as they are.
                if (formattedValue != null)
                {
                    
                    int length = formattedValue.Length;
    
                    if (length > 100)
                    {
                        length = 100;
                    }
                    
                    // Once length has been capped, this test means "the original was 100 or
                    // longer".
                    if (length == 100)
                    {
                        // The cut text goes through a second display-encoding step before the
                        // ellipsis is added.
                        formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, length));
                        formattedValue += "...";
                    }
                }

                // Literal writes its Text into the page without further encoding, which is why the
                // value is encoded above before it is assigned.
                this.AssignedTo1.Text = formattedValue;
            }
            else
            {
                // The column's own default value, formatted the same way a stored value would be,
                // is shown when the record leaves the field unspecified.
                this.AssignedTo1.Text = BugsTraceTable.AssignedTo.Format(BugsTraceTable.AssignedTo.DefaultValue);
            }
    
            // An empty or all-blank value becomes a non-breaking space so the table cell still has
            // content when rendered.
            if (this.AssignedTo1.Text == null || this.AssignedTo1.Text.Trim().Length == 0)
            {
                this.AssignedTo1.Text = "&nbsp;";
            }
            
            
            // BugDescription1
            if(this.DataSource.BugDescriptionSpecified) {
                
                
                // Long-text field. Besides the 100-character cut, long values are wrapped in a
                // hover link that asks the server for the full text.
                string formattedValue = this.DataSource.Format(buglog.Business.BugsTraceTable.BugDescription);
                formattedValue = HttpUtility.HtmlEncode(formattedValue);
                
                if (formattedValue != null)
                {
                    
                    // Threshold for switching to the popup link. It equals the display cap, so any
                    // value that gets truncated also gets the link.
                    int widowLength = 100;
                    
                    int length = formattedValue.Length;
    
                    if (length > 100)
                    {
                        length = 100;
                    }
                    // Builds an anchor whose mouse-over schedules, after 500 ms, a
                    // PageMethods.GetRecordFieldValue call naming the table type, the record ID,
                    // the column name and its caption. The visible text is the cut, encoded value.
                    if (formattedValue.Length >= widowLength)
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.Append( "<a OnClick='gPersist=true;' OnMouseOut='detailRolloverPopupClose();'" );
                        sb.Append( "OnMouseOver='SaveMousePosition(event); " );
                        sb.Append( "delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"buglog.Business.BugsTraceTable, App_Code\\\"," );
                        // Each backslash in the record ID is replaced by four. The ID sits in a
                        // JavaScript string inside another JavaScript string, so two rounds of
                        // unescaping turn four back into two and then into one.
                        sb.Append( "\\\"" + this.DataSource.GetID().ToString().Replace("\\", "\\\\\\\\") + "\\\", \\\"BugDescription\\\", \\\"Bug Description\\\", false, 200, 300, " );
                        sb.Append( "true, PopupDisplayWindowCallBackWith20);\", 500);'>" );
                        // Only the first 100 characters are shown inside the link; the popup
                        // supplies the rest.
                        sb.Append( NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, length)) );
                        // With a threshold equal to the cap, every value that reaches this branch
                        // has length 100, so the ellipsis goes inside the link text.
                        if (length == 100)
                        {
                            sb.Append( "..." + "</a>" );
                        }
                        else
                        {
                            sb.Append( "</a>" );
                        }
                        
                        // The HTML anchor replaces the plain text and is written out as markup by
                        // the Literal.
                        formattedValue = sb.ToString();
                    }
                    else if (length == 100)
                    {
                        // This path applies the same cut-and-ellipsis rule as the short fields.
                        formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, length));
                        formattedValue += "...";
                    }
                }

                this.BugDescription1.Text = formattedValue;
            }
            else
            {
                // When the record leaves the description unspecified, its default is shown as
                // plain text with no popup link.
                this.BugDescription1.Text = BugsTraceTable.BugDescription.Format(BugsTraceTable.BugDescription.DefaultValue);
            }
    
            if (this.BugDescription1.Text == null || this.BugDescription1.Text.Trim().Length == 0)
            {
                this.BugDescription1.Text = "&nbsp;";
            }
            
            
            // Data2
            if(this.DataSource.Data0Specified) {
                
                
                // Same treatment as AssignedTo1: encode, cap at 100 characters, ellipsis, and fall
                // back to the column default or a non-breaking space.
                string formattedValue = this.DataSource.Format(buglog.Business.BugsTraceTable.Data0);
                formattedValue = HttpUtility.HtmlEncode(formattedValue);
                
                if (formattedValue != null)
                {
                    
                    int length = formattedValue.Length;
    
                    if (length > 100)
                    {
                        length = 100;
                    }
                    
                    if (length == 100)
                    {
                        formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, length));
                        formattedValue += "...";
                    }
                }

                this.Data2.Text = formattedValue;
            }
            else
            {
                this.Data2.Text = BugsTraceTable.Data0.Format(BugsTraceTable.Data0.DefaultValue);
            }
    
            if (this.Data2.Text == null || this.Data2.Text.Trim().Length == 0)
            {
                this.Data2.Text = "&nbsp;";
            }
            
            
            // Enviroment1
            if(this.DataSource.EnviromentSpecified) {
                
                
                // Same popup-link treatment as BugDescription1, but passing the Enviroment column
                // name and caption to the page method.
                string formattedValue = this.DataSource.Format(buglog.Business.BugsTraceTable.Enviroment);
                formattedValue = HttpUtility.HtmlEncode(formattedValue);
                
                if (formattedValue != null)
                {
                    
                    int widowLength = 100;
                    
                    int length = formattedValue.Length;
    
                    if (length > 100)
                    {
                        length = 100;
                    }
                    if (formattedValue.Length >= widowLength)
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.Append( "<a OnClick='gPersist=true;' OnMouseOut='detailRolloverPopupClose();'" );
                        sb.Append( "OnMouseOver='SaveMousePosition(event); " );
                        sb.Append( "delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"buglog.Business.BugsTraceTable, App_Code\\\"," );
                        // The column name and the caption are both "Enviroment" here, and the
                        // record ID is escaped the same way as in the description link.
                        sb.Append( "\\\"" + this.DataSource.GetID().ToString().Replace("\\", "\\\\\\\\") + "\\\", \\\"Enviroment\\\", \\\"Enviroment\\\", false, 200, 300, " );
                        sb.Append( "true, PopupDisplayWindowCallBackWith20);\", 500);'>" );
                        sb.Append( NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, length)) );
                        if (length == 100)
                        {
                            sb.Append( "..." + "</a>" );
                        }
                        else
                        {
                            sb.Append( "</a>" );
                        }
                        
                        formattedValue = sb.ToString();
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
            {
                this.Enviroment1.Text = BugsTraceTable.Enviroment.Format(BugsTraceTable.Enviroment.DefaultValue);
            }
    
            if (this.Enviroment1.Text == null || this.Enviroment1.Text.Trim().Length == 0)
            {
                this.Enviroment1.Text = "&nbsp;";
            }
            
            
            // FixedBy1
            if(this.DataSource.FixedBySpecified) {
                
                
                // Short field: plain truncation only, no popup link.
                string formattedValue = this.DataSource.Format(buglog.Business.BugsTraceTable.FixedBy);
                formattedValue = HttpUtility.HtmlEncode(formattedValue);
                
                if (formattedValue != null)
                {
                    
                    int length = formattedValue.Length;
    
                    if (length > 100)
                    {
                        length = 100;
                    }
                    
                    if (length == 100)
                    {
                        formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, length));
                        formattedValue += "...";
                    }
                }

                this.FixedBy1.Text = formattedValue;
            }
            else
            {
                this.FixedBy1.Text = BugsTraceTable.FixedBy.Format(BugsTraceTable.FixedBy.DefaultValue);
            }
    
            if (this.FixedBy1.Text == null || this.FixedBy1.Text.Trim().Length == 0)
            {
                this.FixedBy1.Text = "&nbsp;";
            }
            
            
            // Note1
            if(this.DataSource.NoteSpecified) {
                
                
                // Long-text field, handled like BugDescription1 with the Note column name and
                // caption.
                string formattedValue = this.DataSource.Format(buglog.Business.BugsTraceTable.Note);
                formattedValue = HttpUtility.HtmlEncode(formattedValue);
                
                if (formattedValue != null)
                {
                    
                    int widowLength = 100;
                    
                    int length = formattedValue.Length;
    
                    if (length > 100)
                    {
                        length = 100;
                    }
                    if (formattedValue.Length >= widowLength)
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.Append( "<a OnClick='gPersist=true;' OnMouseOut='detailRolloverPopupClose();'" );
                        sb.Append( "OnMouseOver='SaveMousePosition(event); " );
                        sb.Append( "delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"buglog.Business.BugsTraceTable, App_Code\\\"," );
                        sb.Append( "\\\"" + this.DataSource.GetID().ToString().Replace("\\", "\\\\\\\\") + "\\\", \\\"Note\\\", \\\"Note\\\", false, 200, 300, " );
                        sb.Append( "true, PopupDisplayWindowCallBackWith20);\", 500);'>" );
                        sb.Append( NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, length)) );
                        if (length == 100)
                        {
                            sb.Append( "..." + "</a>" );
                        }
                        else
                        {
                            sb.Append( "</a>" );
                        }
                        
                        formattedValue = sb.ToString();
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
            {
                this.Note1.Text = BugsTraceTable.Note.Format(BugsTraceTable.Note.DefaultValue);
            }
    
            if (this.Note1.Text == null || this.Note1.Text.Trim().Length == 0)
            {
                this.Note1.Text = "&nbsp;";
            }
            
            
            // Priority1
            if(this.DataSource.PrioritySpecified) {
                
                
                // Short field: encode, cap at 100 characters, and fall back to the default or a
                // non-breaking space.
                string formattedValue = this.DataSource.Format(buglog.Business.BugsTraceTable.Priority);
                formattedValue = HttpUtility.HtmlEncode(formattedValue);
                
                if (formattedValue != null)
                {
                    
                    int length = formattedValue.Length;
    
                    if (length > 100)
                    {
                        length = 100;
                    }
                    
                    if (length == 100)
                    {
                        formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, length));
                        formattedValue += "...";
                    }
                }

                this.Priority1.Text = formattedValue;
            }
            else
            {
                this.Priority1.Text = BugsTraceTable.Priority.Format(BugsTraceTable.Priority.DefaultValue);
            }
    
            if (this.Priority1.Text == null || this.Priority1.Text.Trim().Length == 0)
            {
                this.Priority1.Text = "&nbsp;";
            }
            
            
            // Status1
            if(this.DataSource.StatusSpecified) {
                
                
                // Short field, handled like Priority1.
                string formattedValue = this.DataSource.Format(buglog.Business.BugsTraceTable.Status);
                formattedValue = HttpUtility.HtmlEncode(formattedValue);
                
                if (formattedValue != null)
                {
                    
                    int length = formattedValue.Length;
    
                    if (length > 100)
                    {
                        length = 100;
                    }
                    
                    if (length == 100)
                    {
                        formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, length));
                        formattedValue += "...";
                    }
                }

                this.Status1.Text = formattedValue;
            }
            else
            {
                this.Status1.Text = BugsTraceTable.Status.Format(BugsTraceTable.Status.DefaultValue);
            }
    
            if (this.Status1.Text == null || this.Status1.Text.Trim().Length == 0)
            {
                this.Status1.Text = "&nbsp;";
            }
            
            
            // StepsToReproduce1
            if(this.DataSource.StepsToReproduceSpecified) {
                
                
                // Long-text field, handled like BugDescription1. The popup call passes
                // "StepsToReproduce" as the column and "Steps To Reproduce" as the caption.
                string formattedValue = this.DataSource.Format(buglog.Business.BugsTraceTable.StepsToReproduce);
                formattedValue = HttpUtility.HtmlEncode(formattedValue);
                
                if (formattedValue != null)
                {
                    
                    int widowLength = 100;
                    
                    int length = formattedValue.Length;
    
                    if (length > 100)
                    {
                        length = 100;
                    }
                    if (formattedValue.Length >= widowLength)
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.Append( "<a OnClick='gPersist=true;' OnMouseOut='detailRolloverPopupClose();'" );
                        sb.Append( "OnMouseOver='SaveMousePosition(event); " );
                        sb.Append( "delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"buglog.Business.BugsTraceTable, App_Code\\\"," );
                        sb.Append( "\\\"" + this.DataSource.GetID().ToString().Replace("\\", "\\\\\\\\") + "\\\", \\\"StepsToReproduce\\\", \\\"Steps To Reproduce\\\", false, 200, 300, " );
                        sb.Append( "true, PopupDisplayWindowCallBackWith20);\", 500);'>" );
                        sb.Append( NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, length)) );
                        if (length == 100)
                        {
                            sb.Append( "..." + "</a>" );
                        }
                        else
                        {
                            sb.Append( "</a>" );
                        }
                        
                        formattedValue = sb.ToString();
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
            {
                this.StepsToReproduce1.Text = BugsTraceTable.StepsToReproduce.Format(BugsTraceTable.StepsToReproduce.DefaultValue);
            }
    
            if (this.StepsToReproduce1.Text == null || this.StepsToReproduce1.Text.Trim().Length == 0)
            {
                this.StepsToReproduce1.Text = "&nbsp;";
            }
            
            
            // UserId2
            if(this.DataSource.UserId0Specified) {
                
                
                // Short field backed by the UserId0 column and displayed in the UserId2 Literal.
                string formattedValue = this.DataSource.Format(buglog.Business.BugsTraceTable.UserId0);
                formattedValue = HttpUtility.HtmlEncode(formattedValue);
                
                if (formattedValue != null)
                {
                    
                    int length = formattedValue.Length;
    
                    if (length > 100)
                    {
                        length = 100;
                    }
                    
                    if (length == 100)
                    {
                        formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, length));
                        formattedValue += "...";
                    }
                }

                this.UserId2.Text = formattedValue;
            }
            else
            {
                this.UserId2.Text = BugsTraceTable.UserId0.Format(BugsTraceTable.UserId0.DefaultValue);
            }
    
            if (this.UserId2.Text == null || this.UserId2.Text.Trim().Length == 0)
            {
                this.UserId2.Text = "&nbsp;";
            }
                

            // Determine whether the record exists in the database or if this is a new record.
            this.IsNewRecord = true;
            // IsCreated separates a row read from the database from the empty record LoadData
            // builds. Only a stored row sets RecordUniqueId, which later postbacks, GetRecord and
            // Delete depend on.
            if (this.DataSource.IsCreated)
            { 
                this.IsNewRecord = false;
                // The key is stored in XML form, the same form LoadData passes to GetRecord and
                // Delete parses with KeyValue.XmlToKey.
                this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
            }
        }
        

        // Loads the data from the database and updates the UI. If SaveData is successful, then
        // DataChanged = true, so the data gets loaded again when PreRender event occurs.
        public virtual void SaveData()
        {
            // The record is reloaded first so the checksum comparison and the UI values below
            // apply to the row as it is in the database now.
            this.LoadData();

            // Check to see if the record changed since the page was loaded.
            // Do this by comparing the Check Sum value
            if (this.DataSource.GetCheckSumValue() != null && this.CheckSum != null && this.CheckSum != this.DataSource.GetCheckSumValue().Value)
            {
                // The save is refused when the checksum kept since the first load differs from the
                // current one, which means the row changed after this page read it. The check is
                // skipped if either side has no checksum.
                throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "buglog"));
            }

            // Validate runs before GetUIData, and both are empty hooks here, so with no overrides
            // nothing changes and the save below is skipped.
            this.Validate();
            // Copies values from the UI into DataSource. IsAnyValueChanged reflects whatever this
            // step sets.
            this.GetUIData();
    
            // Check if the record has changed.
            if (this.DataSource.IsAnyValueChanged)
            {
                // Only save if there is changed data.
                this.DataSource.Save();
            }

            // Setting these flags makes PreRender reload and rebind. Clearing CheckSum lets
            // DataBind take the saved row's new checksum instead of keeping the old one.
            this.DataChanged = true;
            this.ResetData = true;
            this.CheckSum = "";
        }
        

        // Loads data from UI controls. To customize, override this method in BugsTraceRecordControl.
        public virtual void GetUIData()
        {
        }
        

        // Creates a simple WhereClause from data-bound fields. To customize, override this method in BugsTraceRecordControl.
        public virtual WhereClause CreateWhereClause() 
        {
            // InnerFilter belongs to the shared table Instance. It is cleared so that a filter
            // left there by other code does not combine with this lookup.
            buglog.Business.BugsTraceTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();
            
            // The record's unique id.
            string bugsTraceId = this.Page.Request.QueryString["BugsTrace"];
            // The page cannot work without the key. A missing or empty value throws, and the
            // resource message gets "BugsTrace" in place of its {URL} token.
            if (bugsTraceId == null || bugsTraceId.Length == 0)
            {
                // The exception reaches PreRender's catch block and is shown to the user as a
                // JavaScript alert.
                throw new Exception(Page.GetResourceValue("Err:UrlParamMissing", "buglog").Replace("{URL}", "BugsTrace"));
            }
    
            // Save this value in session.
            System.Web.HttpContext.Current.Session["SelectedID"] = bugsTraceId;
            
            // If the value is an XML key, use XML type mapping.
            if (KeyValue.IsXmlKey(bugsTraceId))
            {
                // Extract the primary key from the XML key in the URL.
                KeyValue kv = KeyValue.XmlToKey(bugsTraceId);
                // An XML key may hold several columns; only BugID is taken from it and compared as
                // text.
                wc.iAND(BugsTraceTable.BugID, BaseFilter.ComparisonOperator.EqualsTo, kv.GetColumnValue(BugsTraceTable.BugID).ToString() );

            }
            else
            {
                // Use the value itself as the primary key.
                wc.iAND(BugsTraceTable.BugID, BaseFilter.ComparisonOperator.EqualsTo, bugsTraceId );
            }
    
            // The clause returned here always carries the BugID condition; LoadData still checks
            // RunQuery before querying.
            return wc;
        }
        

        // Creates the where clause for the text box search on this page. No search conditions are added.
        public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
        {
            // Same reset of the shared table filter as the other overload. This overload returns
            // an empty clause with no conditions.
            buglog.Business.BugsTraceTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();
    
            String databaseName = (String)(System.Web.HttpContext.Current.Session["AppRelatvieVirtualPath"]);

            return wc;
        }

        /// <summary>
        /// Builds one display string for a type-ahead list from a matching item and adds it to
        /// resultList if it is new. It returns true only when something was added. The match
        /// position i starts as the first case-insensitive occurrence of prefixText, or -1 if there
        /// is none.
        /// </summary>
        public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
        {
            int i = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
            String newStr = null;
            Boolean wordDelimiterUsed = false, bAdd = false;
            
            // In the word-start mode a hit inside a word is not enough. The code looks for the
            // prefix directly after a word separator; AutoTypeAheadWordSeparators is used as raw
            // regex text, so it must already be a valid pattern.
            if(StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && i != 0)
            {
                Regex r = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                if (r.IsMatch(resultItem))
                {
                    i = r.Match(resultItem).Index;
                    wordDelimiterUsed = true;
                }
                
                // If the position found is not a space, the search is widened with \S* so the
                // match starts at the beginning of the word that holds the separator and the
                // prefix.
                if (i >= 0 && resultItem[i].ToString() != " ")
                {
                    Regex r1 = new Regex(@"\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                    if (r1.IsMatch(resultItem))
                    {
                        i = r1.Match(resultItem).Index;
                        wordDelimiterUsed = true;
                    }
                }
            }
    
            // An item is kept when the match is at the very start, when a word boundary matched,
            // or in anywhere-in-string mode. Otherwise nothing is added and the method returns
            // false.
            if (i == 0 || wordDelimiterUsed == true || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") == true)
            {
                // Start-aligned display: the shown text begins at the matched word. For
                // columnLength 20 and a 50-character item matched at 10, 40 characters remain, so
                // the result is "..." plus 14 characters plus "...", which is 20 in all.
                if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
                {
                    if(StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") == true)
                    {
                        // In anywhere mode the start is moved back to the beginning of the word
                        // that contains the hit.
                        Regex r2 = new Regex(@"\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                        if (r2.IsMatch(resultItem))
                        {
                            i = r2.Match(resultItem).Index;
                            wordDelimiterUsed = true;
                        }
                    }
                        
                    // If the rest of the item fits the column it is shown whole. A leading "..."
                    // marks that the start of the item was skipped.
                    if((resultItem.Length - i) <= columnLength)
                    {
                        if(i == 0)
                        {
                            newStr = resultItem;
                        }
                        else
                        {
                            newStr = "..." + resultItem.Substring(i, resultItem.Length - i);
                        }
                    }
                    else if (i == 0)
                    {
                        // Match at the start: keep columnLength-3 characters so that the trailing
                        // "..." still fits the column width.
                        newStr = resultItem.Substring(i, columnLength-3) + "...";
                    }
                    else
                    {
                        newStr = "..." + resultItem.Substring(i, columnLength-6) + "...";
                    }
                }
                else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
                {
                    // Centered display: partLenght is half the column, so the match is placed
                    // about in the middle of the shown window.
                    int partLenght = columnLength/2;
    
                    // The cases are tried in order: the whole item fits; the prefix ends exactly
                    // at the column edge; the match is too near the end, so the last columnLength
                    // characters are shown; the match is near the start; otherwise the window is
                    // centered. With columnLength 20, a 50-character item and i=25, the last case
                    // shows characters 15 to 34 between two ellipses.
                    if (resultItem.Length <= columnLength)
                    {
                        newStr = resultItem;
                    }
                    else if ((i+prefixText.Length) == columnLength)
                    {
                        newStr = resultItem.Substring(0, columnLength) + "...";
                    }
                    else if ((resultItem.Length - i) < (columnLength - partLenght) )
                    {
                        newStr = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
                    }
                    else if (i <= partLenght)
                    {
                        newStr = resultItem.Substring(0, columnLength) + "...";
                    }
                    else
                    {
                        newStr = "..." + resultItem.Substring(i - partLenght, columnLength) + "...";
                    }
                }
                else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
                {
                    // End-aligned display: i moves to the first whitespace after the match start,
                    // or to the item's end, and the shown text ends there.
                    Regex r3 = new Regex(@"\s", RegexOptions.IgnoreCase);
                    if (r3.IsMatch(resultItem, i+1))
                    {
                        i = r3.Match(resultItem, i+1).Index;
                    }
                    else
                    {
                        i = resultItem.Length;
                    }
        
                    if (i > resultItem.Length)
                    {
                        i = resultItem.Length;
                    }
                    // If that end point fits the column, the text from the start of the item is
                    // shown, with "..." only when more follows.
                    if (i <= columnLength)
                    {
                        if(i == resultItem.Length)
                        {
                            newStr = resultItem.Substring(0, i);
                        }
                        else
                        {
                            newStr = resultItem.Substring(0, i) + "...";
                        }
                    }
                    else if (i == resultItem.Length)
                    {
                        // Otherwise the window ends at i and is columnLength-3 characters wide, or
                        // columnLength-6 when both ellipses are needed, so the result always spans
                        // columnLength characters.
                        newStr = "..." + resultItem.Substring(i - (columnLength-3), columnLength-3);
                    }
                    else
                    {
                        newStr = "..." + resultItem.Substring(i - (columnLength-6), columnLength-6) + "...";
                    }
                }
                
                // j is where the prefix lies in the trimmed text. It becomes 0 if truncation
                // removed the prefix, so the newline cuts below still have a valid anchor.
                int j = newStr.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
                if (j < 0) j = 0;
    
                // Keeps a single line. The first line break at or after the match ends the text,
                // and the ellipsis is kept if the text already had one at its end.
                Regex r = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase);
                int index = -1;
                if (r.IsMatch(newStr, j))
                {
                    index = r.Match(newStr, j).Index;
                }
                if(index > -1)
                {
                    if(newStr.EndsWith("..."))
                    {
                        newStr = newStr.Substring(0, index) + "...";
                    }
                    else
                    {
                        newStr = newStr.Substring(0, index);
                    }
                }
                
                // The right-to-left search starting at j finds the last line break before the
                // match, and everything up to and including that break is dropped, keeping a
                // leading ellipsis.
                Regex r1 = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
                int index1 = -1;
                if (r1.IsMatch(newStr, j))
                {
                    index1 = r1.Match(newStr, j).Index;
                }
                if(index1 > -1)
                {
                    if(newStr.StartsWith("..."))
                    {
                        newStr = "..." + newStr.Substring(index1 + r1.Match(newStr, j).Length);
                    }
                    else
                    {
                        newStr = newStr.Substring(index1 + r1.Match(newStr, j).Length);
                    }
                }
    
                // Duplicates are not added. ArrayList.Contains compares strings by value, so
                // identical trimmed text from different items appears once.
                if (newStr != null)
                {
                    if(!resultList.Contains(newStr))
                    {
                        resultList.Add(newStr);
                        bAdd = true;
                    }
                }
            }
            return bAdd;
        }
        
        // Validates the data. To customize, override this method in BugsTraceRecordControl.
        public virtual void Validate()
        {
        }
        

        // Deletes the current record from the database. To customize, override this method in BugsTraceRecordControl.
        public virtual void Delete()
        {
            // A record never stored has no key to delete, so the call does nothing.
            if (this.IsNewRecord)
            {
                return;
            }
    
            // RecordUniqueId holds the XML key written by DataBind, and it is parsed back into a
            // key here. DataSource is not consulted.
            KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
            buglog.Business.BaseBugsTraceTable.DeleteRecord(pk);
    
        }
        

        /// <summary>
        /// Reloading is done as late as PreRender so that it picks up any save or reset flagged by
        /// event handlers earlier in the same request.
        /// </summary>
        private void Control_PreRender(object sender, EventArgs e)
        {
            try
            {
                // The load and bind run inside a transaction, and the finally block always ends
                // it, even when an exception was turned into an alert.
                DbUtils.StartTransaction();
    
                // Nothing is reloaded if an earlier handler flagged an error, so the page keeps
                // the state that led to the error. Otherwise a reload happens on refresh or when
                // DataChanged or ResetData is set.
                if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
                {
                    this.LoadData();
                    this.DataBind();
                }
            }
            catch (Exception ex)
            {
                // Errors are not rethrown. The message is registered as a client-side alert under
                // a fixed key, and the page still renders.
                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }

        // Load control data from View State.

        protected override void LoadViewState(object savedState)
        {
            // The base state is restored first so that ViewState holds this control's saved
            // entries before they are read.
            base.LoadViewState(savedState);

            // Load IsNewRecord from ViewState.
            string isNewRecord = (string)this.ViewState["IsNewRecord"];
            // Empty or missing entries leave the defaults in place: IsNewRecord starts as true and
            // CheckSum keeps its current value.
            if (isNewRecord != null && isNewRecord.Length > 0)
            {
                this.IsNewRecord = Boolean.Parse(isNewRecord);
            }
                          
            // The checksum from the first load is restored here, and it is what SaveData compares
            // against the current row.
            string checkSum = (string)this.ViewState["CheckSum"];
            if (checkSum != null && checkSum.Length > 0)
            {
                this.CheckSum = checkSum;
            }
        }
        

        // Save control data into View State.

        protected override object SaveViewState()
        {
            // Save IsNewRecord into ViewState.
            ViewState["IsNewRecord"] = IsNewRecord.ToString();
            // CheckSum may be null or empty; LoadViewState skips such values on the way back in.
            ViewState["CheckSum"] = this.CheckSum;
                        
            // Entries are written before the base call so they are part of the state it returns.
            return base.SaveViewState();
        }




#endregion

#region "Helper properties"

        /// <summary>
        /// DataChanged and ResetData are not kept in view state. They last one request and tell
        /// PreRender to reload.
        /// </summary>
        private bool _DataChanged;
        private bool _ResetData;
        /// <summary>
        /// The loaded record lives only for the current request. On a postback it is rebuilt from
        /// RecordUniqueId by LoadData or GetRecord.
        /// </summary>
        private buglog.Business.BugsTraceRecord _DataSource;
        private string _checkSum;
        private int _TotalPages;
        private int _PageIndex;
        private bool _DisplayLastPage;
        /// <summary>
        /// Starts as true so that Delete does nothing until DataBind has seen a stored row or view
        /// state restores false.
        /// </summary>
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
        
        /// <summary>
        /// Kept in view state under a key specific to this control, so the record key survives
        /// postbacks and makes LoadData skip the URL lookup.
        /// </summary>
        public string RecordUniqueId
        {
            get
            {
                return (string)this.ViewState["BaseBugsTraceRecordControl1_Rec"];
            }
            set
            {
                this.ViewState["BaseBugsTraceRecordControl1_Rec"] = value;
            }
        }

        public buglog.Business.BugsTraceRecord DataSource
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
        
        /// <summary>
        /// Holds the checksum from the first load and is kept in view state by SaveViewState and
        /// LoadViewState.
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
    

       // Controls    

        public System.Web.UI.WebControls.Literal AssignedTo1
        {
            get
            {
                // Every access searches the control tree again by ID. If no control has that ID,
                // the cast yields null and setting Text on it throws. A control of a different
                // type throws InvalidCastException.
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "AssignedTo1");
            }
        }

        public System.Web.UI.WebControls.Literal AssignedToLabel1
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "AssignedToLabel1");
            }
        }

        public System.Web.UI.WebControls.Literal BugDescription1
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "BugDescription1");
            }
        }

        public System.Web.UI.WebControls.Literal BugDescriptionLabel1
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "BugDescriptionLabel1");
            }
        }

        public System.Web.UI.WebControls.ImageButton BugsTraceDialogEditButton1
        {
            get
            {
                // Control_Init attaches its Click handler, so this ImageButton must already exist
                // in the control tree by the Init phase.
                return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "BugsTraceDialogEditButton1");
            }
        }

        public System.Web.UI.WebControls.Literal BugsTraceTitle1
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "BugsTraceTitle1");
            }
        }

        public System.Web.UI.WebControls.Literal Data2
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "Data2");
            }
        }

        public System.Web.UI.WebControls.Literal DataLabel1
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "DataLabel1");
            }
        }

        public System.Web.UI.WebControls.Literal Enviroment1
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "Enviroment1");
            }
        }

        public System.Web.UI.WebControls.Literal EnviromentLabel1
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "EnviromentLabel1");
            }
        }

        public System.Web.UI.WebControls.Literal FixedBy1
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "FixedBy1");
            }
        }

        public System.Web.UI.WebControls.Literal FixedByLabel1
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "FixedByLabel1");
            }
        }

        public System.Web.UI.WebControls.Literal Note1
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "Note1");
            }
        }

        public System.Web.UI.WebControls.Literal NoteLabel1
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "NoteLabel1");
            }
        }

        public System.Web.UI.WebControls.Literal Priority1
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "Priority1");
            }
        }

        public System.Web.UI.WebControls.Literal PriorityLabel1
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "PriorityLabel1");
            }
        }

        public System.Web.UI.WebControls.Literal Status1
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "Status1");
            }
        }

        public System.Web.UI.WebControls.Literal StatusLabel1
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "StatusLabel1");
            }
        }

        public System.Web.UI.WebControls.Literal StepsToReproduce1
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "StepsToReproduce1");
            }
        }

        public System.Web.UI.WebControls.Literal StepsToReproduceLabel1
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "StepsToReproduceLabel1");
            }
        }

        public System.Web.UI.WebControls.Literal UserId2
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "UserId2");
            }
        }

        public System.Web.UI.WebControls.Literal UserIDLabel1
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "UserIDLabel1");
            }
        }

#endregion
        

#region "Helper functions"

        // To customize, override this method in BugsTraceRecordControl.
        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
            // Any failure to get the record is ignored here; whether that matters depends on the
            // URL.
            BugsTraceRecord rec = null;
            try
            { 
                rec = this.GetRecord();
            }
            catch(Exception) { }

            // A "{" in the URL marks a placeholder that needs record data. Without a record this
            // is reported, while URLs with no placeholder continue with a null record.
            if (rec == null && url.IndexOf("{") >= 0)
            {
                // Localization.
                throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "buglog"));
            }

            // Hands over to the overload that takes the record, with rec possibly null when the
            // URL has no placeholder.
            return this.ModifyRedirectUrl(url, arg, rec, bEncrypt);
        }


        /// <summary>
        /// Returns the record already loaded this request. Otherwise it fetches the row by its
        /// stored key with lookups. If neither exists it throws, so callers never receive null.
        /// </summary>
        public BugsTraceRecord GetRecord()
        {
            if (this.DataSource != null)
            {
                return this.DataSource;
            }
            
            if (this.RecordUniqueId != null)
            {
                return buglog.Business.BaseBugsTraceTable.GetRecord(this.RecordUniqueId, true);
            }
             
            // Localization.
            throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "buglog"));
        }
        

        /// <summary>
        /// Hides the base Page property with the application page type. A host page of any other
        /// type makes the cast throw.
        /// </summary>
        public new BaseApplicationPage Page
        {
            get
            {
                return ((BaseApplicationPage)base.Page);
            }
        }
#endregion
  

#region "Event handlers"


        // If the record is existing, then pass the number of the record as a URL param,  while opening the dialog box.
        // To pass additional parameters from the current page to the Edit_Page page, call the 
        // ModifyRedirectUrl method with the DataSource
        public virtual void BugsTraceDialogEditButton1_Click(object sender, ImageClickEventArgs args)
        {
        	
            // The {PK} placeholder needs record data, so ModifyRedirectUrl above throws if no
            // record can be found.
            string url = "../bugsTrace/EditBugsTracePage.aspx?BugsTrace={PK}";
            bool commit = true;
            string errorMsg = null;
    
            // The URL is built inside a transaction. On failure the transaction is rolled back,
            // ErrorOnPage is set so PreRender does not reload, and the message is shown as an
            // alert.
            try
            {
                DbUtils.StartTransaction();
                // The control's own substitution runs first, then the page's, so both get a chance
                // to fill placeholders in the URL.
                url = this.ModifyRedirectUrl(url, "", false);
                url = this.Page.ModifyRedirectUrl(url, "", false);
                this.Page.CommitTransaction(sender);
            }
            catch(Exception ex)
            {
                this.Page.RollBackTransaction(sender);
                commit = false;
                this.Page.ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }

            // The redirect happens after the finally block has ended the transaction.
            // Response.Redirect stops the rest of the request, so it must come last.
            if (commit)
            {
                // Setting this flag before leaving the page has the page save its controls to
                // session for use after the redirect.
                Page.ShouldSaveControlsToSession = true;
                this.Page.Response.Redirect(url); 
            }
            else if (errorMsg != null && !commit)
            {
                // This branch closes the page window instead of redirecting, and needs both a
                // failed commit and an error message.
                Page.ShouldSaveControlsToSession = true;
                this.Page.CloseWindow(true);
            }
        }

        #endregion
}
  

}
