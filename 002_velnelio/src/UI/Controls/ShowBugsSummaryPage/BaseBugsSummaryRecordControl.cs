/*
 * Displays one bug summary record as read-only text, image and link controls, and lets the user
 * jump to related records or to an edit page. LoadData picks the record either by the key held in
 * view state or by the BugsSummary query string parameter, and DataBind copies its fields into
 * child controls found by ID. The PreRender handler repeats that load-and-bind pair inside a
 * database transaction whenever data was changed or reset. SaveData runs load, checksum check,
 * validate, read-UI and save, then sets the flags that make PreRender rebind. The link handlers
 * fill key placeholders in a target URL and redirect, and FormatSuggestions trims candidate
 * strings around a typed prefix for type-ahead lists.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;
using velnelio.Business;

namespace velnelio.UI.Controls.ShowBugsSummaryPage
{
  /// <summary>
  /// Holds one BugsSummaryRecord in DataSource for the current request. RecordUniqueId, IsNewRecord
  /// and CheckSum carry the record's identity and version across postbacks through view state,
  /// while DataSource itself is rebuilt on each request.
  /// </summary>
  public class BaseBugsSummaryRecordControl : BaseApplicationRecordControl
  {
        /// <summary>
        /// The lifecycle handlers are attached in the constructor, so they are in place before the
        /// page raises Init, Load and PreRender for this control.
        /// </summary>
        public BaseBugsSummaryRecordControl()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }

        /// <summary>
        /// Attaches the click events of the child buttons. Doing this during Init means the
        /// handlers already exist when ASP.NET raises postback events later in the lifecycle.
        /// </summary>
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
            this.BugsSummaryDialogEditButton.Click += new System.Web.UI.ImageClickEventHandler(BugsSummaryDialogEditButton_Click);

            // Each link button opens the page of a related record named by a foreign key; the
            // matching _Click handlers below build those URLs.
            this.Assigned.Click += new EventHandler(Assigned_Click);
            this.FixedBy.Click += new EventHandler(FixedBy_Click);
            this.PriorityID.Click += new EventHandler(PriorityID_Click);
            this.StatusID.Click += new EventHandler(StatusID_Click);
            this.TaskID.Click += new EventHandler(TaskID_Click);
            this.TestCaseID.Click += new EventHandler(TestCaseID_Click);
            this.UserId1.Click += new EventHandler(UserId1_Click);

        }

        /// <summary>
        /// Left empty: loading and binding happen in the PreRender handler, not here.
        /// </summary>
        protected virtual void Control_Load(object sender, EventArgs e)
        {
        }

        // To customize, override this method in BugsSummaryRecordControl.
        public virtual void LoadData()
        {
          // When a key is already held (DataBind stores it for records that exist in the
          // database), the record is read again by that key and the query string is not consulted
          // at all.
          if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0) {
            this.DataSource = BaseBugsSummaryTable.GetRecord(this.RecordUniqueId, true);
            return;
          }

          // Since we don't have a RecordUniqueId, we are in insert mode and
          // will initialize the Data Source with either the values from the
          // query string or the default value. 
          WhereClause wc = this.CreateWhereClause();

          // CreateWhereClause is virtual, so an override may return null. A null clause, or one
          // flagged as not to be run, yields a blank unsaved record, and DataBind then shows
          // column defaults.
          if (wc == null || !wc.RunQuery) {
            this.DataSource = new BugsSummaryRecord();
            return;
          }
          
          // Retrieve the record from the database.
          BugsSummaryRecord[] recList = BaseBugsSummaryTable.GetRecords(wc, null, 0, 2);
          // An empty result is treated as an error rather than as insert mode. The localized
          // Err:NoRecRetrieved message is thrown, and when LoadData runs from PreRender it
          // surfaces as a script alert.
          if (recList.Length == 0)
          {
            throw new Exception(Page.GetResourceValue("Err:NoRecRetrieved", "velnelio"));
          }
          
          // The first match's ID is converted to its XML key form and read through GetRecord, the
          // same path that is used when RecordUniqueId is set.
          this.DataSource = BaseBugsSummaryTable.GetRecord(recList[0].GetID().ToXmlString(), true);
        }
          
        // Populate the UI controls.
        public override void DataBind()
        {
          // Base binding runs first; the field assignments below then overwrite the text of the
          // child controls from DataSource.
          base.DataBind();

          // Make sure that the DataSource has been initialized.
          if (this.DataSource == null) {
            // With no record loaded, the child controls keep whatever they already contain.
            return;
          }

          // A checksum is captured only when none is held yet. A value restored from view state on
          // postback therefore survives, so SaveData can compare it with the database copy and
          // detect an edit made by another user.
          if (this.DataSource.GetCheckSumValue() != null)
          {
            if (this.CheckSum == null || this.CheckSum.Trim().Length == 0)
            {
              this.CheckSum = this.DataSource.GetCheckSumValue().Value;
            }
          }

          // A field with no value on the record falls back to its column's default value,
          // formatted. Link-button text is assigned as formatted, with no HTML encoding applied
          // here.
          if(this.DataSource.AssignedSpecified) {
                      
            string formattedValue = this.DataSource.Format(BugsSummaryTable.Assigned);
            this.Assigned.Text = formattedValue;
          }
          else {
            this.Assigned.Text = BugsSummaryTable.Assigned.Format(BugsSummaryTable.Assigned.DefaultValue);
          }
                    
          // The date text is HTML-encoded and then capped at 100 characters plus an ellipsis.
          // Example: a 130-character encoded string becomes its first 100 characters passed
          // through EncodeStringForHtmlDisplay, followed by three dots; a 40-character string is
          // shown unchanged.
          if(this.DataSource.Date0Specified) {
                      
            string formattedValue = this.DataSource.Format(BugsSummaryTable.Date0);
            formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);

            if(formattedValue != null){
              int length=formattedValue.Length;
              if(length>100)
                length=100;
              if(length == 100){
                formattedValue=NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, length));
                formattedValue += "...";
              }
            }

            this.Date1.Text = formattedValue;
          }
          else {
            this.Date1.Text = BugsSummaryTable.Date0.Format(BugsSummaryTable.Date0.DefaultValue);
          }
          // An empty or whitespace-only result is replaced by &nbsp;, so the literal still emits
          // visible content instead of nothing.
          if (this.Date1.Text == null || this.Date1.Text.Trim().Length == 0) {
            this.Date1.Text = "&nbsp;";
          }
                    
          // Long text becomes a truncated link that shows the full value in a popup. Example: a
          // 250-character encoded description is cut to 100 characters, wrapped in an anchor and
          // ends with '...</a>'. An 80-character one is shown encoded, with no anchor.
          if(this.DataSource.DescriptionSpecified) {
                      
            string formattedValue = this.DataSource.Format(BugsSummaryTable.Description);
            formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);

            if(formattedValue != null){
              int rolloverLength = 100;
              int length=formattedValue.Length;
              if(length>100)
                length=100;
              // The threshold is inclusive, so exactly 100 characters already gets the anchor. On
              // mouse-over it calls delayRolloverPopup with a PageMethods.GetRecordFieldValue call
              // naming the table type, this record's ID and the column. Clicking sets gPersist,
              // and mouse-out closes the popup. Each backslash in the ID is replaced by four
              // because the ID sits inside nested quoted strings within the attribute.
              if(formattedValue.Length>=rolloverLength){
              formattedValue="<a OnClick='gPersist=true;' OnMouseOut='detailRolloverPopupClose();'"
                 + "OnMouseOver='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"velnelio.Business.BugsSummaryTable, App_Code\\\",\\\""
                      + this.DataSource.GetID().ToString().Replace("\\", "\\\\\\\\") + "\\\", \\\"Description\\\", \\\"Description\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>"
                      + NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, length));
                
                if(length == 100){
                  formattedValue += "...</a>";
                }
                else{
                formattedValue += "</a>";
                }
              }
              else if(length == 100) {
                formattedValue=NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, length));
                formattedValue += "...";
              }

             }

            this.Description.Text = formattedValue;
          }
          else {
            this.Description.Text = BugsSummaryTable.Description.Format(BugsSummaryTable.Description.DefaultValue);
          }
          if (this.Description.Text == null || this.Description.Text.Trim().Length == 0) {
            this.Description.Text = "&nbsp;";
          }
                    
          // The same truncation and popup link as Description, with the popup fetching the
          // Environment column.
          if(this.DataSource.EnvironmentSpecified) {
                      
            string formattedValue = this.DataSource.Format(BugsSummaryTable.Environment);
            formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);

            if(formattedValue != null){
              int rolloverLength = 100;
              int length=formattedValue.Length;
              if(length>100)
                length=100;
              if(formattedValue.Length>=rolloverLength){
              formattedValue="<a OnClick='gPersist=true;' OnMouseOut='detailRolloverPopupClose();'"
                 + "OnMouseOver='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"velnelio.Business.BugsSummaryTable, App_Code\\\",\\\""
                      + this.DataSource.GetID().ToString().Replace("\\", "\\\\\\\\") + "\\\", \\\"Environment\\\", \\\"Environment\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>"
                      + NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, length));
                
                if(length == 100){
                  formattedValue += "...</a>";
                }
                else{
                formattedValue += "</a>";
                }
              }
              else if(length == 100) {
                formattedValue=NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, length));
                formattedValue += "...";
              }

             }

            this.Environment.Text = formattedValue;
          }
          else {
            this.Environment.Text = BugsSummaryTable.Environment.Format(BugsSummaryTable.Environment.DefaultValue);
          }
          if (this.Environment.Text == null || this.Environment.Text.Trim().Length == 0) {
            this.Environment.Text = "&nbsp;";
          }
                    
          // Fixed-by text follows the same rule as Assigned: the formatted value, or the column
          // default when the record has none.
          if(this.DataSource.FixedBySpecified) {
                      
            string formattedValue = this.DataSource.Format(BugsSummaryTable.FixedBy);
            this.FixedBy.Text = formattedValue;
          }
          else {
            this.FixedBy.Text = BugsSummaryTable.FixedBy.Format(BugsSummaryTable.FixedBy.DefaultValue);
          }
                    
          // The image is shown only when the record has an attachment, and is hidden otherwise.
          // Its mouse-over asks PageMethods.GetImage for a popup view. The table name, record ID
          // and column name are each passed through Page.Encrypt, so the attribute carries only
          // their encrypted forms.
          if(this.DataSource.ImageAttachmentSpecified) {
                      
            this.ImageAttachment.Attributes.Add("OnClick", "gPersist=true;");
            this.ImageAttachment.Attributes.Add("OnMouseOut", "detailRolloverPopupClose();");
            this.ImageAttachment.Attributes.Add("OnMouseOver", "SaveMousePosition(event);" + "delayRolloverPopup(\"PageMethods.GetImage(\\\"" + Page.Encrypt("BugsSummary")
              + "\\\", \\\"" + Page.Encrypt(this.DataSource.GetID().ToString()) + "\\\", \\\"" + Page.Encrypt("ImageAttachment")
              + "\\\", \\\"Image Attachment\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);");
            // The thumbnail URL passes the ID in its XML key form, while the mouse-over script
            // above passes it in its ToString form.
            this.ImageAttachment.ImageUrl = this.DataSource.FormatImageUrl(BugsSummaryTable.ImageAttachment, Page.Encrypt("BugsSummary"), Page.Encrypt("ImageAttachment"), Page.Encrypt(this.DataSource.GetID().ToXmlString()), 20);
            this.ImageAttachment.Visible = true;
          }
          else
            this.ImageAttachment.Visible = false;
          
          // Note is handled differently from the other long-text fields. Only a value longer than
          // 100 characters is HTML-encoded here, and results without an ellipsis are wrapped in a
          // one-cell table. Example: a 40-character note becomes
          // <table><tr><td>note</td></tr></table>. A 150-character note is encoded, cut to 100
          // characters and ends in '...</a>'.
          if(this.DataSource.NoteSpecified) {
                      
            string formattedValue = this.DataSource.Format(BugsSummaryTable.Note);

            if(formattedValue != null){
              int rolloverLength = 100;
              int length=formattedValue.Length;
              if(length>100){
                length=100;
                formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
              }

              // This length check is made on the possibly encoded text, while the 100-character
              // cut was decided from the formatted length before encoding.
              if(formattedValue.Length>=rolloverLength){
              formattedValue="<a OnClick='gPersist=true;' OnMouseOut='detailRolloverPopupClose();'"
                 + "OnMouseOver='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"velnelio.Business.BugsSummaryTable, App_Code\\\",\\\""
                      + this.DataSource.GetID().ToString().Replace("\\", "\\\\\\\\") + "\\\", \\\"Note\\\", \\\"Note\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>"
                      + NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, length));

                if(length == 100){
                  formattedValue += "...</a>";
                }
                else{
                  formattedValue += "</a>";
                  formattedValue = "<table><tr><td>" + formattedValue + "</td></tr></table>";
                }
              }
              else if(length == 100) {
                formattedValue=NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, length));
                formattedValue += "...";
              }
              else{
                formattedValue = "<table><tr><td>" + formattedValue + "</td></tr></table>";
              }
            }

            this.Note.Text = formattedValue;
          }
          else {
            this.Note.Text = BugsSummaryTable.Note.Format(BugsSummaryTable.Note.DefaultValue);
          }
          if (this.Note.Text == null || this.Note.Text.Trim().Length == 0) {
            this.Note.Text = "&nbsp;";
          }
                    
          // Priority, status, task and test case link texts follow the same specified-or-default
          // rule as Assigned.
          if(this.DataSource.PriorityIDSpecified) {
                      
            string formattedValue = this.DataSource.Format(BugsSummaryTable.PriorityID);
            this.PriorityID.Text = formattedValue;
          }
          else {
            this.PriorityID.Text = BugsSummaryTable.PriorityID.Format(BugsSummaryTable.PriorityID.DefaultValue);
          }
                    
          if(this.DataSource.StatusIDSpecified) {
                      
            string formattedValue = this.DataSource.Format(BugsSummaryTable.StatusID);
            this.StatusID.Text = formattedValue;
          }
          else {
            this.StatusID.Text = BugsSummaryTable.StatusID.Format(BugsSummaryTable.StatusID.DefaultValue);
          }
                    
          // Truncated and linked like Description. The popup title passed to the page method is
          // the spaced form 'Steps To Reproduce', while the column argument stays
          // StepsToReproduce.
          if(this.DataSource.StepsToReproduceSpecified) {
                      
            string formattedValue = this.DataSource.Format(BugsSummaryTable.StepsToReproduce);
            formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);

            if(formattedValue != null){
              int rolloverLength = 100;
              int length=formattedValue.Length;
              if(length>100)
                length=100;
              if(formattedValue.Length>=rolloverLength){
              formattedValue="<a OnClick='gPersist=true;' OnMouseOut='detailRolloverPopupClose();'"
                 + "OnMouseOver='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"velnelio.Business.BugsSummaryTable, App_Code\\\",\\\""
                      + this.DataSource.GetID().ToString().Replace("\\", "\\\\\\\\") + "\\\", \\\"StepsToReproduce\\\", \\\"Steps To Reproduce\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>"
                      + NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, length));
                
                if(length == 100){
                  formattedValue += "...</a>";
                }
                else{
                formattedValue += "</a>";
                }
              }
              else if(length == 100) {
                formattedValue=NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, length));
                formattedValue += "...";
              }

             }

            this.StepsToReproduce.Text = formattedValue;
          }
          else {
            this.StepsToReproduce.Text = BugsSummaryTable.StepsToReproduce.Format(BugsSummaryTable.StepsToReproduce.DefaultValue);
          }
          if (this.StepsToReproduce.Text == null || this.StepsToReproduce.Text.Trim().Length == 0) {
            this.StepsToReproduce.Text = "&nbsp;";
          }
                    
          if(this.DataSource.TaskIDSpecified) {
                      
            string formattedValue = this.DataSource.Format(BugsSummaryTable.TaskID);
            this.TaskID.Text = formattedValue;
          }
          else {
            this.TaskID.Text = BugsSummaryTable.TaskID.Format(BugsSummaryTable.TaskID.DefaultValue);
          }
                    
          if(this.DataSource.TestCaseIDSpecified) {
                      
            string formattedValue = this.DataSource.Format(BugsSummaryTable.TestCaseID);
            this.TestCaseID.Text = formattedValue;
          }
          else {
            this.TestCaseID.Text = BugsSummaryTable.TestCaseID.Format(BugsSummaryTable.TestCaseID.DefaultValue);
          }
                    
          // The record's UserId0 field is bound into the control named UserId1.
          if(this.DataSource.UserId0Specified) {
                      
            string formattedValue = this.DataSource.Format(BugsSummaryTable.UserId0);
            this.UserId1.Text = formattedValue;
          }
          else {
            this.UserId1.Text = BugsSummaryTable.UserId0.Format(BugsSummaryTable.UserId0.DefaultValue);
          }
          // IsNewRecord is reset to true on every bind. Only a record that exists in the database
          // clears it and stores its key, so later LoadData calls and Delete can work from
          // RecordUniqueId. A blank insert-mode record leaves any earlier RecordUniqueId
          // untouched.
          this.IsNewRecord = true;
          if (this.DataSource.IsCreated) {
            this.IsNewRecord = false;
            this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
          }
          
        }
        
        //  To customize, override this method in BugsSummaryRecordControl.
        public virtual void SaveData()
        {
          // 1. Load the existing record from the database. Since we save the entire record, this ensures 
          // that fields that are not displayed also properly initialized.
          this.LoadData();

          // 2. Validate the data.  Override in BugsSummaryRecordControl to add custom validation.
          // check if the object hasn't changed (record level optimistic locking).
          if (this.DataSource.GetCheckSumValue() != null && this.CheckSum != null 
              && this.CheckSum != this.DataSource.GetCheckSumValue().Value)
            throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "velnelio"));
          // Validate runs after the checksum test, so a stale record is rejected before any field
          // validation. An exception from either step stops the method before anything is written.
          this.Validate();

          // 3. Set the values in the record with data from UI controls.  Action: Override in BugsSummaryRecordControl to set additional fields.
          this.GetUIData();

          // 4. Save to the database.
          // If any of the fields are different, then the record will be updated in the database.

          if (this.DataSource.IsAnyValueChanged)
            this.DataSource.Save();

          // These flags make the PreRender handler reload and rebind after the save. Clearing
          // CheckSum lets that DataBind capture the saved record's new checksum instead of keeping
          // the old one.
          this.DataChanged = true;
          this.ResetData = true;
          this.CheckSum = "";
        }

        // Read data from the UI controls into the respective fields of the singleton data source object.
        // Override to customize.
        public virtual void GetUIData()
        {
        }

        /// <summary>
        /// Builds the filter LoadData uses when no record key is held: BugId equals the BugsSummary
        /// query string value. A missing or empty parameter throws the localized
        /// Err:UrlParamMissing message, with {URL} replaced by the parameter name.
        /// </summary>
        public virtual WhereClause CreateWhereClause()
        {
          // InnerFilter on the shared BugsSummaryTable.Instance is cleared first, so a filter left
          // there by earlier code does not narrow this lookup.
          BugsSummaryTable.Instance.InnerFilter = null;
          WhereClause wc = new WhereClause();

          // Retrieve the record id from the URL parameter.
          string recId = Page.Request.QueryString["BugsSummary"];

          if (recId == null || recId.Length == 0) {
            // No record id, so throw an error.
            throw new Exception(
              Page.GetResourceValue("Err:UrlParamMissing", "velnelio").Replace("{URL}", "BugsSummary"));
          }
          // The raw parameter is stored in session under SelectedID before it is parsed, whichever
          // form it has.
          HttpContext.Current.Session["SelectedID"] = recId;

          // The parameter may be a serialized key or a plain value. Example: a plain value 42
          // becomes BugId = '42'. An XML key is parsed and only its BugId column value is used in
          // the clause.
          if(KeyValue.IsXmlKey(recId)) {
            KeyValue pk = KeyValue.XmlToKey(recId);
            wc.iAND(BugsSummaryTable.BugId, BaseFilter.ComparisonOperator.EqualsTo, 
                    pk.GetColumnValue(BugsSummaryTable.BugId).ToString());
          } else {
            wc.iAND(BugsSummaryTable.BugId, BaseFilter.ComparisonOperator.EqualsTo, recId);
          }

          return wc;
        }

        // *** Start of Custom Code

        public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, 
                                                     string AutoTypeAheadWordSeparators)
        {
          // Clears the shared InnerFilter and returns a WhereClause with no conditions added.
          BugsSummaryTable.Instance.InnerFilter = null;
          WhereClause wc = new WhereClause();
          string appRelativeVirtualPath = (string)HttpContext.Current.Session["AppRelatvieVirtualPath"];

          return wc;
        }

        /// <summary>
        /// Turns one candidate string into a display item placed around the typed prefix, trimmed
        /// to columnLength with '...' markers, and appends it to resultList. Returns true only when
        /// a new item was added; a duplicate or rejected candidate returns false. Mode names are
        /// compared after lowercasing, so their case does not matter.
        /// </summary>
        public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength,
            string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
        {
          // This is the case-insensitive position of the prefix in the candidate, or -1 when it is
          // absent. A value of 0 means the candidate starts with the prefix.
          int itemIndex = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
          string returnItem = null;
          bool found = false;
          bool addToList = false;

          // In word-start mode, a match after position 0 counts only where the prefix follows a
          // separator. AutoTypeAheadWordSeparators is inserted into the pattern as raw regex text,
          // while the prefix is escaped.
          if(StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && itemIndex != 0)
          {
            Regex rx = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
            if (rx.IsMatch(resultItem))
            {
              itemIndex = rx.Match(resultItem).Index;
              found = true;
            }
            // If the position points at a character other than a space, the search is repeated
            // allowing a run of non-whitespace before the separator, and itemIndex moves to where
            // that longer match starts.
            if(itemIndex >= 0 && resultItem[itemIndex].ToString() != " ")
            {
              rx = new Regex(@"\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
              if (rx.IsMatch(resultItem))
              {
                itemIndex = rx.Match(resultItem).Index;
                found = true;
              }
            }
          }

          // The candidate is kept if it starts with the prefix, if a word-start match was found,
          // or if the mode is anywhereinstring.
          if (itemIndex == 0 || found || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))            
          {
            // Example with prefix 'bug', column length 10 and anywhereinstring mode: 'Fix the bug
            // now' (15 characters) matches at 8, and 15 - 8 = 7 fits, so the item is '...bug now'.
            // For 'bug report list' the match is at 0 and 15 > 10, so the item is the first 7
            // characters plus '...', giving 'bug rep...'.
            if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
            {
              Regex rx = new Regex(@"\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                    
              // In anywhereinstring mode, the start moves back to the beginning of the
              // non-whitespace run that ends in the prefix, i.e. the start of the word that
              // contains it.
              if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && rx.IsMatch(resultItem))
              {
                itemIndex = rx.Match(resultItem).Index;
                found = true;
              }
              // Three characters are reserved for each '...' marker. One marker leaves
              // columnLength - 3 characters of text, and two markers leave columnLength - 6.
              if(resultItem.Length - itemIndex <= columnLength)
              {
                if(itemIndex == 0)
                  returnItem = resultItem;
                else
                  returnItem = "..." + resultItem.Substring(itemIndex, resultItem.Length - itemIndex);
              }
              else
              {
                if(itemIndex == 0)
                  returnItem = resultItem.Substring(itemIndex, columnLength - 3) + "...";
                else
                  returnItem = "..." + resultItem.Substring(itemIndex, columnLength - 6) + "...";
              }
            }
            else if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
            {
              // Centres the match in the window. Example with column length 10 (half is 5), a
              // 30-character candidate and a 3-character prefix matched at 15: no earlier case
              // applies, so the item is '...', then the 10 characters from index 10, then '...'.
              // Candidates of at most 10 characters are returned whole.
              int middleOfDisplayLength = columnLength / 2;
              if(resultItem.Length <= columnLength)
                returnItem = resultItem;
              else if(itemIndex + prefixText.Length == columnLength)
                returnItem = resultItem.Substring(0, columnLength) + "...";
              else if (resultItem.Length - itemIndex < (columnLength - middleOfDisplayLength))
                returnItem = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
              else if(itemIndex <= middleOfDisplayLength)
                returnItem = resultItem.Substring(0, columnLength) + "...";
              else
                returnItem = "..." + resultItem.Substring(itemIndex - middleOfDisplayLength, columnLength) +"...";
            }
            else if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
            {
              // The display ends at the first whitespace after the match start, which is the end
              // of the matched word, or at the candidate's end if no whitespace follows. Example:
              // in 'Fix the bug now' with the match at 8 and column length 20, the space at 11
              // ends the word; 11 fits, so the item is 'Fix the bug...'.
              Regex rx = new Regex(@"\s", RegexOptions.IgnoreCase);
              if (rx.IsMatch(resultItem, itemIndex + 1))
              {
                itemIndex = rx.Match(resultItem, itemIndex + 1).Index;
              }
              else
              {
                itemIndex = resultItem.Length;
              }
              if(itemIndex > resultItem.Length)
                itemIndex = resultItem.Length;
              if(itemIndex <= columnLength)
              {
                if(itemIndex == resultItem.Length)
                  returnItem = resultItem.Substring(0, itemIndex);
                else
                  returnItem = resultItem.Substring(0, itemIndex) + "...";
              }
              else
              {
                // When the cut point lies beyond the column length, the window is set to end at
                // the cut point, keeping the text just before it.
                if(itemIndex == resultItem.Length)
                  returnItem = "..." + 
                    resultItem.Substring(itemIndex - (columnLength - 3), columnLength - 3);
                else
                  returnItem = "..." + resultItem.Substring(itemIndex - (columnLength - 6), columnLength - 6) 
                    + "...";
              }
            }
            // From here on, only the line holding the match is kept. The prefix is searched again
            // in the built item because markers and trimming have shifted positions; a miss is
            // treated as position 0.
            int firstMatchPosition = returnItem.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
          if (firstMatchPosition < 0) firstMatchPosition = 0;

            Regex returnItemRx = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase);
            int foundPosition = -1;
          
            // The first line break at or after the match cuts off the rest of the item, and a
            // trailing '...' that was there before the cut is put back.
            if (returnItemRx.IsMatch(returnItem, firstMatchPosition))
            {
              foundPosition = returnItemRx.Match(returnItem, firstMatchPosition).Index;
            }

            if (foundPosition > -1)
            {
              if(returnItem.EndsWith("..."))
                  returnItem = returnItem.Substring(0, foundPosition) + "...";
              else
                  returnItem = returnItem.Substring(0, foundPosition);
            }

            // With RightToLeft, a match from a start position scans leftward, so it finds the
            // nearest line break before the match. Example: '...line one\nbug here' has the match
            // at 12 and the break at 11, so it becomes '...bug here'.
            Regex startReturnWithNewLineRx = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);

			      int foundStartPosition = -1;
            if (startReturnWithNewLineRx.IsMatch(returnItem, firstMatchPosition))
            {
              foundStartPosition =  startReturnWithNewLineRx.Match(returnItem, firstMatchPosition).Index;
            }

            if (foundStartPosition > -1)
            {
              if(returnItem.StartsWith("..."))
                  returnItem = "..." + returnItem.Substring(foundStartPosition + startReturnWithNewLineRx.Match(returnItem, firstMatchPosition).Length);
              else
                  returnItem = returnItem.Substring(foundStartPosition + startReturnWithNewLineRx.Match(returnItem, firstMatchPosition).Length);
            }

            // Duplicates are detected by string equality, so two candidates that trim to the same
            // text add only one item.
            if(returnItem != null && !resultList.Contains(returnItem))
            {
                resultList.Add(returnItem);
                addToList = true;
            }
          }
          return addToList;
        }

        // *** End of Custom Code


        // Validate the data on the page.
        //  To customize, override this method in BugsSummaryRecordControl.
        public virtual void Validate() 
        {
        }

        // To customize, override this method in BugsSummaryRecordControl.
        public virtual void Delete()
        {
          // A record that was never saved has nothing to delete. Otherwise the key comes from
          // RecordUniqueId, which DataBind sets for records that exist.
          if (this.IsNewRecord) {
            return;
          }

          KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
          BaseBugsSummaryTable.DeleteRecord(pk);
        }

        /// <summary>
        /// Runs after postback events, so a save or reset made in a handler is reflected in the
        /// rendered output. An exception from loading or binding is shown as a script alert instead
        /// of failing the page, and EndTransaction runs in every case.
        /// </summary>
        private void Control_PreRender(object sender, System.EventArgs e)
        {
          try {
            DbUtils.StartTransaction();

            // The reload is skipped when a handler has set ErrorOnPage. Otherwise IsPageRefresh,
            // DataChanged or ResetData each trigger it.
            if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || 
              this.DataChanged || this.ResetData)) {
                LoadData();
                DataBind();
            }
          }
          catch(Exception ex) {
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
          finally {
            DbUtils.EndTransaction();
          }
        }

        /// <summary>
        /// Restores IsNewRecord and CheckSum written by SaveViewState. A missing or empty entry
        /// leaves the field at its current value.
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
          base.LoadViewState(savedState);
          string isNewRecord = (string)ViewState["IsNewRecord"];
          if(isNewRecord != null && isNewRecord.Length > 0)
            this.IsNewRecord = Boolean.Parse(isNewRecord);

          string orCheckSum = (string)ViewState["CheckSum"] ;
          if (orCheckSum != null && orCheckSum.Length > 0) {
              this.CheckSum = orCheckSum;    
          }

        }
        /// <summary>
        /// Both values are written into ViewState before the base call serializes it, so they
        /// travel with the page. A null CheckSum is stored as null and ignored on load.
        /// </summary>
        protected override object SaveViewState()
        {
          ViewState["IsNewRecord"] = this.IsNewRecord.ToString();

          ViewState["CheckSum"] = this.CheckSum;
          return base.SaveViewState();
        }

        /// <summary>
        /// Builds the edit page URL with this record's key substituted for {PK}, then redirects. If
        /// the substitution throws, the transaction is rolled back and ErrorOnPage is set so
        /// PreRender skips its reload. The message is then shown as a script alert instead of
        /// redirecting.
        /// </summary>
        public virtual void BugsSummaryDialogEditButton_Click(object sender, ImageClickEventArgs args)
        {
          String redirectUrl = "../BugsSummary/EditBugsSummaryPage.aspx?BugsSummary={PK}";
          bool bSuccess = true;
          string resetClientState = null;
          string resetClientStateControlID = resetClientState;
          try {
            DbUtils.StartTransaction();
            redirectUrl = this.ModifyRedirectUrl(redirectUrl, "", false);
            redirectUrl = Page.ModifyRedirectUrl(redirectUrl, "", false);
            Page.CommitTransaction(sender);
          }
          catch(Exception ex) {
            Page.RollBackTransaction(sender);
            bSuccess = false;
            this.Page.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
          finally {
            DbUtils.EndTransaction();
          }

          // The redirect happens after the finally block, so the transaction has already ended.
          // ShouldSaveControlsToSession is set just before leaving the page.
          if (bSuccess) {
            this.Page.ShouldSaveControlsToSession = true;
            this.Page.Response.Redirect(redirectUrl);
          } else {
            if (resetClientState != null && resetClientState.Length > 0 && bSuccess == false) {
              this.Page.ShouldSaveControlsToSession = true;
              this.Page.CloseWindow(true);
            }
          }
        }

        /// <summary>
        /// Opens the users page through the Assigned foreign key. The
        /// {BugsSummaryRecordControl:FK:...} placeholder is filled from this record by
        /// ModifyRedirectUrl; with no record available, that call throws and the alert path runs
        /// instead.
        /// </summary>
        public virtual void Assigned_Click(object sender, EventArgs args)
        {
          string redirectUrl = "../Users/ShowUsersPage.aspx?Users={BugsSummaryRecordControl:FK:FK_BugsSummary_Assigned_toT}";

          // Call the function that handles the redirect and passes
          // arguments based on attribute settings in the aspx file.

          bool bSuccess = true;
          string resetClientState = null;
          string resetClientStateControlID = resetClientState;
          try {
            DbUtils.StartTransaction();
            redirectUrl = this.ModifyRedirectUrl(redirectUrl, "", false);
            redirectUrl = Page.ModifyRedirectUrl(redirectUrl, "", false);
            Page.CommitTransaction(sender);
          }
          catch(Exception ex) {
            Page.RollBackTransaction(sender);
            bSuccess = false;
            this.Page.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
          finally {
            DbUtils.EndTransaction();
          }

          if (bSuccess) {
            this.Page.ShouldSaveControlsToSession = true;
            this.Page.Response.Redirect(redirectUrl);
          } else {
            if (resetClientState != null && resetClientState.Length > 0 && bSuccess == false) {
              this.Page.ShouldSaveControlsToSession = true;
              this.Page.CloseWindow(true);
            }
          }
        }

        /// <summary>
        /// The same flow as Assigned_Click, going to the users page through the Fixed_By foreign
        /// key.
        /// </summary>
        public virtual void FixedBy_Click(object sender, EventArgs args)
        {
          string redirectUrl = "../Users/ShowUsersPage.aspx?Users={BugsSummaryRecordControl:FK:FK_BugsSummary_Fixed_By}";

          // Call the function that handles the redirect and passes
          // arguments based on attribute settings in the aspx file.

          bool bSuccess = true;
          string resetClientState = null;
          string resetClientStateControlID = resetClientState;
          try {
            DbUtils.StartTransaction();
            redirectUrl = this.ModifyRedirectUrl(redirectUrl, "", false);
            redirectUrl = Page.ModifyRedirectUrl(redirectUrl, "", false);
            Page.CommitTransaction(sender);
          }
          catch(Exception ex) {
            Page.RollBackTransaction(sender);
            bSuccess = false;
            this.Page.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
          finally {
            DbUtils.EndTransaction();
          }

          if (bSuccess) {
            this.Page.ShouldSaveControlsToSession = true;
            this.Page.Response.Redirect(redirectUrl);
          } else {
            if (resetClientState != null && resetClientState.Length > 0 && bSuccess == false) {
              this.Page.ShouldSaveControlsToSession = true;
              this.Page.CloseWindow(true);
            }
          }
        }

        /// <summary>
        /// The same flow, going to the priority level page through the PriorityID foreign key.
        /// </summary>
        public virtual void PriorityID_Click(object sender, EventArgs args)
        {
          string redirectUrl = "../PriorityLevel/ShowPriorityLevelPage.aspx?PriorityLevel={BugsSummaryRecordControl:FK:FK_BugsSummary_PriorityID}";

          // Call the function that handles the redirect and passes
          // arguments based on attribute settings in the aspx file.

          bool bSuccess = true;
          string resetClientState = null;
          string resetClientStateControlID = resetClientState;
          try {
            DbUtils.StartTransaction();
            redirectUrl = this.ModifyRedirectUrl(redirectUrl, "", false);
            redirectUrl = Page.ModifyRedirectUrl(redirectUrl, "", false);
            Page.CommitTransaction(sender);
          }
          catch(Exception ex) {
            Page.RollBackTransaction(sender);
            bSuccess = false;
            this.Page.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
          finally {
            DbUtils.EndTransaction();
          }

          if (bSuccess) {
            this.Page.ShouldSaveControlsToSession = true;
            this.Page.Response.Redirect(redirectUrl);
          } else {
            if (resetClientState != null && resetClientState.Length > 0 && bSuccess == false) {
              this.Page.ShouldSaveControlsToSession = true;
              this.Page.CloseWindow(true);
            }
          }
        }

        /// <summary>
        /// The same flow, going to the status page through the Status foreign key.
        /// </summary>
        public virtual void StatusID_Click(object sender, EventArgs args)
        {
          string redirectUrl = "../Status/ShowStatusPage.aspx?Status={BugsSummaryRecordControl:FK:FK_BugsSummary_Status}";

          // Call the function that handles the redirect and passes
          // arguments based on attribute settings in the aspx file.

          bool bSuccess = true;
          string resetClientState = null;
          string resetClientStateControlID = resetClientState;
          try {
            DbUtils.StartTransaction();
            redirectUrl = this.ModifyRedirectUrl(redirectUrl, "", false);
            redirectUrl = Page.ModifyRedirectUrl(redirectUrl, "", false);
            Page.CommitTransaction(sender);
          }
          catch(Exception ex) {
            Page.RollBackTransaction(sender);
            bSuccess = false;
            this.Page.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
          finally {
            DbUtils.EndTransaction();
          }

          if (bSuccess) {
            this.Page.ShouldSaveControlsToSession = true;
            this.Page.Response.Redirect(redirectUrl);
          } else {
            if (resetClientState != null && resetClientState.Length > 0 && bSuccess == false) {
              this.Page.ShouldSaveControlsToSession = true;
              this.Page.CloseWindow(true);
            }
          }
        }

        /// <summary>
        /// The same flow, going to the task page through the TaskID foreign key.
        /// </summary>
        public virtual void TaskID_Click(object sender, EventArgs args)
        {
          string redirectUrl = "../Task/ShowTaskPage.aspx?Task={BugsSummaryRecordControl:FK:FK_BugsSummary_TaskID}";

          // Call the function that handles the redirect and passes
          // arguments based on attribute settings in the aspx file.

          bool bSuccess = true;
          string resetClientState = null;
          string resetClientStateControlID = resetClientState;
          try {
            DbUtils.StartTransaction();
            redirectUrl = this.ModifyRedirectUrl(redirectUrl, "", false);
            redirectUrl = Page.ModifyRedirectUrl(redirectUrl, "", false);
            Page.CommitTransaction(sender);
          }
          catch(Exception ex) {
            Page.RollBackTransaction(sender);
            bSuccess = false;
            this.Page.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
          finally {
            DbUtils.EndTransaction();
          }

          if (bSuccess) {
            this.Page.ShouldSaveControlsToSession = true;
            this.Page.Response.Redirect(redirectUrl);
          } else {
            if (resetClientState != null && resetClientState.Length > 0 && bSuccess == false) {
              this.Page.ShouldSaveControlsToSession = true;
              this.Page.CloseWindow(true);
            }
          }
        }

        /// <summary>
        /// The same flow, going to the test cases page through the TestCaseID foreign key.
        /// </summary>
        public virtual void TestCaseID_Click(object sender, EventArgs args)
        {
          string redirectUrl = "../TestCases/ShowTestCasesPage.aspx?TestCases={BugsSummaryRecordControl:FK:FK_BugsSummary_TestCaseID}";

          // Call the function that handles the redirect and passes
          // arguments based on attribute settings in the aspx file.

          bool bSuccess = true;
          string resetClientState = null;
          string resetClientStateControlID = resetClientState;
          try {
            DbUtils.StartTransaction();
            redirectUrl = this.ModifyRedirectUrl(redirectUrl, "", false);
            redirectUrl = Page.ModifyRedirectUrl(redirectUrl, "", false);
            Page.CommitTransaction(sender);
          }
          catch(Exception ex) {
            Page.RollBackTransaction(sender);
            bSuccess = false;
            this.Page.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
          finally {
            DbUtils.EndTransaction();
          }

          if (bSuccess) {
            this.Page.ShouldSaveControlsToSession = true;
            this.Page.Response.Redirect(redirectUrl);
          } else {
            if (resetClientState != null && resetClientState.Length > 0 && bSuccess == false) {
              this.Page.ShouldSaveControlsToSession = true;
              this.Page.CloseWindow(true);
            }
          }
        }

        /// <summary>
        /// The same flow, going to the users page through the UserID foreign key; this is the third
        /// link into that page, alongside Assigned and FixedBy.
        /// </summary>
        public virtual void UserId1_Click(object sender, EventArgs args)
        {
          string redirectUrl = "../Users/ShowUsersPage.aspx?Users={BugsSummaryRecordControl:FK:FK_BugsSummary_UserID}";

          // Call the function that handles the redirect and passes
          // arguments based on attribute settings in the aspx file.

          bool bSuccess = true;
          string resetClientState = null;
          string resetClientStateControlID = resetClientState;
          try {
            DbUtils.StartTransaction();
            redirectUrl = this.ModifyRedirectUrl(redirectUrl, "", false);
            redirectUrl = Page.ModifyRedirectUrl(redirectUrl, "", false);
            Page.CommitTransaction(sender);
          }
          catch(Exception ex) {
            Page.RollBackTransaction(sender);
            bSuccess = false;
            this.Page.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
          finally {
            DbUtils.EndTransaction();
          }

          if (bSuccess) {
            this.Page.ShouldSaveControlsToSession = true;
            this.Page.Response.Redirect(redirectUrl);
          } else {
            if (resetClientState != null && resetClientState.Length > 0 && bSuccess == false) {
              this.Page.ShouldSaveControlsToSession = true;
              this.Page.CloseWindow(true);
            }
          }
        }


        // Provide access to basic data used in all instances of this subclass of RecordControl.
        // These fields normally wrap a view state field and offer a convenient, strongly typed way
        // of working with the field.  Do not change them to use other mechanisms 
        // (e.g., Session State) unless you purposely want to change the behavior of all pages.

        // If the record was newly created by the user, but not yet saved, isNewRecord would be true.
        public virtual bool IsNewRecord
        {
          get { return _IsNewRecord; }
          set { _IsNewRecord = value; }
        }
        /// <summary>
        /// Starts true, so a control whose record was never bound as a stored record counts as new.
        /// DataBind clears it for stored records, and view state carries it across postbacks.
        /// </summary>
        private bool _IsNewRecord = true;

        // Use this flag to detect if data in the underlying data source was modified 
        // during the life cycle of this control.
        public virtual bool DataChanged
        {
          get { return _DataChanged; }
          set { _DataChanged = value; }
        }
        /// <summary>
        /// Set by SaveData and read by PreRender to force a reload. It is a plain field, so it
        /// starts false again when the control is recreated on the next request.
        /// </summary>
        private bool _DataChanged = false;

        // Use this flag to detect if the underlying data source has been reset and needs 
        // to be reloaded.
        public virtual bool ResetData
        {
          get { return _ResetData; }
          set { _ResetData = value; }
        }
        /// <summary>
        /// Also set by SaveData and read by PreRender. Like DataChanged, it is not saved in view
        /// state.
        /// </summary>
        private bool _ResetData = false;


        // This is the value of the primary key(s) of the record represented by this record control.
        // It is a good idea to query using this value rather than ID's retrieved from the user interface.
        public string RecordUniqueId
        {
          // Stored directly in ViewState, unlike the other state here. It holds the key in the XML
          // form that KeyValue.XmlToKey and GetRecord accept.
          get { return (string) this.ViewState["BaseBugsSummaryRecordControl_Rec"]; }
          set { this.ViewState["BaseBugsSummaryRecordControl_Rec"] = value; }
        }

        // This is the reference to the data row object represented by this record control. 
        // You can use this object to retrieve field values.
        public BugsSummaryRecord DataSource
        {
          get { return this._DataSource; }
          set { this._DataSource = value; }
        }

        /// <summary>
        /// Not persisted between requests, so it is null until LoadData runs; this is why GetRecord
        /// falls back to RecordUniqueId.
        /// </summary>
        private BugsSummaryRecord _DataSource = null;

        public virtual string CheckSum
        {
          get { return this._checkSum; }
          set { this._checkSum = value; }
        }

        /// <summary>
        /// Checksum of the record as first bound. It is round-tripped through view state for the
        /// optimistic check in SaveData.
        /// </summary>
        private string _checkSum = null;

        // Navigation fields in support of the auto-pagination feature.
        public virtual int TotalPages
        {
          get { return this._TotalPages; }
          set { this._TotalPages = value; }
        }
        private int _TotalPages = -1;

        public virtual int PageIndex
        {
          get { return this._PageIndex; }
          set { this._PageIndex = value; }
        }
        private int _PageIndex = -1;
     

        public virtual bool DisplayLastPage
        {
          get { return this._DisplayLastPage; }
          set { this._DisplayLastPage = value; }
        }
        private bool _DisplayLastPage = false;

        
      // Expose UI controls to subclasses via strongly typed properties.
      // Do not design UI to rely on databinding to transfer data from controls
      // to the record. However, databinding may be used safely to transfer 
      // data to controls. This is because of the 2 step load-update process
      // implemented in the PreRender handler on the base page class.

        // To customize, override this property in BugsSummaryRecordControl.
        public LinkButton Assigned


        {
          // Each child-control property looks its control up by ID with a recursive search on
          // every access, rather than caching it. The ID in the markup must match the string here,
          // and a control of another type makes the cast throw InvalidCastException.
          get { return ((LinkButton)(MiscUtils.FindControlRecursively(this, "Assigned"))); }
        }

        // To customize, override this property in BugsSummaryRecordControl.
        public Literal AssignedLabel


        {
          get { return ((Literal)(MiscUtils.FindControlRecursively(this, "AssignedLabel"))); }
        }

        // To customize, override this property in BugsSummaryRecordControl.
        public ImageButton BugsSummaryDialogEditButton


        {
          get { return ((ImageButton)(MiscUtils.FindControlRecursively(this, "BugsSummaryDialogEditButton"))); }
        }

        // To customize, override this property in BugsSummaryRecordControl.
        public Literal BugsSummaryTitle


        {
          get { return ((Literal)(MiscUtils.FindControlRecursively(this, "BugsSummaryTitle"))); }
        }

        // To customize, override this property in BugsSummaryRecordControl.
        public Literal Date1


        {
          get { return ((Literal)(MiscUtils.FindControlRecursively(this, "Date1"))); }
        }

        // To customize, override this property in BugsSummaryRecordControl.
        public Literal DateLabel


        {
          get { return ((Literal)(MiscUtils.FindControlRecursively(this, "DateLabel"))); }
        }

        // To customize, override this property in BugsSummaryRecordControl.
        public Literal Description


        {
          get { return ((Literal)(MiscUtils.FindControlRecursively(this, "Description"))); }
        }

        // To customize, override this property in BugsSummaryRecordControl.
        public Literal DescriptionLabel


        {
          get { return ((Literal)(MiscUtils.FindControlRecursively(this, "DescriptionLabel"))); }
        }

        // To customize, override this property in BugsSummaryRecordControl.
        public Literal Environment


        {
          get { return ((Literal)(MiscUtils.FindControlRecursively(this, "Environment"))); }
        }

        // To customize, override this property in BugsSummaryRecordControl.
        public Literal EnvironmentLabel


        {
          get { return ((Literal)(MiscUtils.FindControlRecursively(this, "EnvironmentLabel"))); }
        }

        // To customize, override this property in BugsSummaryRecordControl.
        public LinkButton FixedBy


        {
          get { return ((LinkButton)(MiscUtils.FindControlRecursively(this, "FixedBy"))); }
        }

        // To customize, override this property in BugsSummaryRecordControl.
        public Literal FixedByLabel


        {
          get { return ((Literal)(MiscUtils.FindControlRecursively(this, "FixedByLabel"))); }
        }

        // To customize, override this property in BugsSummaryRecordControl.
        public Image ImageAttachment


        {
          // ImageAttachment is an Image, not a Literal; DataBind sets its Visible flag and its
          // URL.
          get { return ((Image)(MiscUtils.FindControlRecursively(this, "ImageAttachment"))); }
        }

        // To customize, override this property in BugsSummaryRecordControl.
        public Literal ImageAttachmentLabel


        {
          get { return ((Literal)(MiscUtils.FindControlRecursively(this, "ImageAttachmentLabel"))); }
        }

        // To customize, override this property in BugsSummaryRecordControl.
        public Literal Note


        {
          get { return ((Literal)(MiscUtils.FindControlRecursively(this, "Note"))); }
        }

        // To customize, override this property in BugsSummaryRecordControl.
        public Literal NoteLabel


        {
          get { return ((Literal)(MiscUtils.FindControlRecursively(this, "NoteLabel"))); }
        }

        // To customize, override this property in BugsSummaryRecordControl.
        public LinkButton PriorityID


        {
          get { return ((LinkButton)(MiscUtils.FindControlRecursively(this, "PriorityID"))); }
        }

        // To customize, override this property in BugsSummaryRecordControl.
        public Literal PriorityIDLabel


        {
          get { return ((Literal)(MiscUtils.FindControlRecursively(this, "PriorityIDLabel"))); }
        }

        // To customize, override this property in BugsSummaryRecordControl.
        public LinkButton StatusID


        {
          get { return ((LinkButton)(MiscUtils.FindControlRecursively(this, "StatusID"))); }
        }

        // To customize, override this property in BugsSummaryRecordControl.
        public Literal StatusIDLabel


        {
          get { return ((Literal)(MiscUtils.FindControlRecursively(this, "StatusIDLabel"))); }
        }

        // To customize, override this property in BugsSummaryRecordControl.
        public Literal StepsToReproduce


        {
          get { return ((Literal)(MiscUtils.FindControlRecursively(this, "StepsToReproduce"))); }
        }

        // To customize, override this property in BugsSummaryRecordControl.
        public Literal StepsToReproduceLabel


        {
          get { return ((Literal)(MiscUtils.FindControlRecursively(this, "StepsToReproduceLabel"))); }
        }

        // To customize, override this property in BugsSummaryRecordControl.
        public LinkButton TaskID


        {
          get { return ((LinkButton)(MiscUtils.FindControlRecursively(this, "TaskID"))); }
        }

        // To customize, override this property in BugsSummaryRecordControl.
        public Literal TaskIDLabel


        {
          get { return ((Literal)(MiscUtils.FindControlRecursively(this, "TaskIDLabel"))); }
        }

        // To customize, override this property in BugsSummaryRecordControl.
        public LinkButton TestCaseID


        {
          get { return ((LinkButton)(MiscUtils.FindControlRecursively(this, "TestCaseID"))); }
        }

        // To customize, override this property in BugsSummaryRecordControl.
        public Literal TestCaseIDLabel


        {
          get { return ((Literal)(MiscUtils.FindControlRecursively(this, "TestCaseIDLabel"))); }
        }

        // To customize, override this property in BugsSummaryRecordControl.
        public LinkButton UserId1


        {
          get { return ((LinkButton)(MiscUtils.FindControlRecursively(this, "UserId1"))); }
        }

        // To customize, override this property in BugsSummaryRecordControl.
        public Literal userIDLabel


        {
          get { return ((Literal)(MiscUtils.FindControlRecursively(this, "userIDLabel"))); }
        }


        /// <summary>
        /// Supplies the record used to fill URL placeholders. A failure to get the record is
        /// swallowed and treated as having no record, which is an error only when the URL contains
        /// '{'. Example: '../X.aspx?id={PK}' with no record throws Err:RecDataSrcNotInitialized,
        /// while a URL without braces is passed on with a null record.
        /// </summary>
        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
          BugsSummaryRecord rec = null;

          try {
            rec = this.GetRecord();
          } catch (Exception) {
            // No record selected
          }

          if (rec == null && url.IndexOf("{") >= 0) {
            // Localization.
            throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "velnelio"));
          }

          return this.ModifyRedirectUrl(url, arg, rec, bEncrypt);
        }

           
        /// <summary>
        /// Prefers the in-memory DataSource. Otherwise it reads the record by RecordUniqueId on
        /// every call, without storing it in DataSource. With neither available, it throws the
        /// localized Err:RetrieveRec message.
        /// </summary>
        public BugsSummaryRecord GetRecord()
        {

          if (this.DataSource != null) {
            return this.DataSource;
          }
          
          if (this.RecordUniqueId != null) {
            return BaseBugsSummaryTable.GetRecord(this.RecordUniqueId, true);
          }

          // Localization.
          throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "velnelio"));
        }

        /// <summary>
        /// Hides the base Page property with the application page type, so members such as
        /// GetResourceValue, Encrypt and ErrorOnPage can be used without casts. The cast throws
        /// InvalidCastException if the control sits on a page of another type.
        /// </summary>
        public new BaseApplicationPage Page
        {
          get { return ((BaseApplicationPage)base.Page); }
        }
  }
}
