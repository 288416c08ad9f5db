namespace velnelio.UI.Controls.ShowTaskPage
{
#region Using directives

using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml.Serialization;
using System.Text.RegularExpressions;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Web.UI.WebControls;
using BaseClasses.Utils;

using velnelio;
using velnelio.Business;


#endregion

  
/// <summary>
/// BaseTaskRecordControl provides the base functionality for the "Record" panel on your ASPX page. 
/// It contains the web controls and logic used to display and update a "Task" record from the database.
/// </summary> 
    
public class BaseTaskRecordControl : BaseApplicationRecordControl
{
        public BaseTaskRecordControl()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }

        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
            // Register the event handlers.
            this.TaskDialogEditButton.Click += new ImageClickEventHandler(TaskDialogEditButton_Click);
            this.UserId1.Click += new EventHandler(this.UserId1_Click);
        }

        protected virtual void Control_Load(object sender, EventArgs e)
        {
        }

        #region Helper Properties
        
        /// <summary>
        /// Each access searches the control tree again. Keep the result in a local variable when it
        /// is used several times.
        /// </summary>
        public System.Web.UI.WebControls.Literal ExpectedEndDate {
            get {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "ExpectedEndDate");
            }
        }
        
        public System.Web.UI.WebControls.Literal ExpectedEndDateLabel {
            get {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "ExpectedEndDateLabel");
            }
        }
        
        public System.Web.UI.WebControls.Literal StartedDate {
            get {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "StartedDate");
            }
        }
        
        public System.Web.UI.WebControls.Literal StartedDateLabel {
            get {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "StartedDateLabel");
            }
        }
        
        public System.Web.UI.WebControls.ImageButton TaskDialogEditButton {
            get {
                return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "TaskDialogEditButton");
            }
        }
        
        public System.Web.UI.WebControls.Literal TaskDscription {
            get {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "TaskDscription");
            }
        }
        
        public System.Web.UI.WebControls.Literal TaskDscriptionLabel {
            get {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "TaskDscriptionLabel");
            }
        }
        
        public System.Web.UI.WebControls.Literal TaskTitle {
            get {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "TaskTitle");
            }
        }
        
        public System.Web.UI.WebControls.LinkButton UserId1 {
            get {
                return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "UserId1");
            }
        }
        
        public System.Web.UI.WebControls.Literal UserIDLabel {
            get {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "UserIDLabel");
            }
        }
        
#endregion
    #region Event Handlers

    
        // Read data from database.
        public virtual void LoadData()
        {
            // A key kept in view state from an earlier bind takes priority over the URL, so
            // postbacks reload the same record even if the query string differs.
            if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
            {
                this.DataSource = BaseTaskTable.GetRecord(this.RecordUniqueId, true);
                return;
            }

            // Since we got no UniqueId passed in, we will create the Where clause
            WhereClause wc = CreateWhereClause();

            // With no clause to run, an empty TaskRecord is bound. Its IsCreated is false, so
            // DataBind leaves IsNewRecord true and Delete does nothing.
            if (wc == null || wc.RunQuery == false)
            {
                this.DataSource = new TaskRecord();
                return;
            }

            // At most two rows are requested and only the first is used, so a TaskID filter
            // matching several rows still shows one record; zero rows throws Err:NoRecRetrieved.
            TaskRecord[] recList = BaseTaskTable.GetRecords(wc, null, 0, 2);

            if (recList.Length == 0)
                throw new Exception(Page.GetResourceValue("Err:NoRecRetrieved", "velnelio"));
            
            // The record is fetched again by its key so this path ends in the same GetRecord call
            // as a request that already carries RecordUniqueId.
            this.DataSource = BaseTaskTable.GetRecord(recList[0].GetID().ToXmlString(), true);
        }

              
        // Populate the UI controls using the DataSource
        public override void DataBind()
        {
            base.DataBind();

            if (this.DataSource == null)
                return;

            // For the Checksum
            if (this.DataSource.GetCheckSumValue() != null)
            {
                // The checksum is captured only while CheckSum is empty, so across postbacks it
                // keeps the version first shown to the user; SaveData compares against it to
                // detect edits made by someone else in between.
                if (this.CheckSum == null || this.CheckSum.Trim().Length == 0)
                { 
                    this.CheckSum = this.DataSource.GetCheckSumValue().Value;
                }
            }

            // Setup the Literal control
            if (this.DataSource.ExpectedEndDateSpecified) {
                string formattedValue = this.DataSource.Format(BaseTaskTable.ExpectedEndDate);
                // Encoding happens before truncation, so the 100-character limit counts encoded
                // characters. For example, an encoded value of 150 characters becomes its first
                // 100 characters followed by "...", and a value of exactly 100 characters also
                // gets the "...".
                formattedValue = HttpUtility.HtmlEncode(formattedValue);
                if (formattedValue != null) {
                    int formattedValueLength = formattedValue.Length;
                
                    if (formattedValueLength > 100)
                        formattedValueLength = 100;

                    if (formattedValueLength == 100) {
                        formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, formattedValueLength));
                        formattedValue += "...";
                    }
                }
                this.ExpectedEndDate.Text = formattedValue;
            } 
            else
                this.ExpectedEndDate.Text = BaseTaskTable.ExpectedEndDate.Format(BaseTaskTable.ExpectedEndDate.DefaultValue);
            // A blank value is replaced by a non-breaking space so the literal still renders
            // something.
            if (this.ExpectedEndDate.Text == null || this.ExpectedEndDate.Text.Trim().Length == 0) 
                this.ExpectedEndDate.Text = "&nbsp;";

            // Setup the Literal control
            if (this.DataSource.StartedDateSpecified) {
                string formattedValue = this.DataSource.Format(BaseTaskTable.StartedDate);
                formattedValue = HttpUtility.HtmlEncode(formattedValue);
                if (formattedValue != null) {
                    int formattedValueLength = formattedValue.Length;
                
                    if (formattedValueLength > 100)
                        formattedValueLength = 100;

                    if (formattedValueLength == 100) {
                        formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, formattedValueLength));
                        formattedValue += "...";
                    }
                }
                this.StartedDate.Text = formattedValue;
            } 
            else
                this.StartedDate.Text = BaseTaskTable.StartedDate.Format(BaseTaskTable.StartedDate.DefaultValue);
            if (this.StartedDate.Text == null || this.StartedDate.Text.Trim().Length == 0) 
                this.StartedDate.Text = "&nbsp;";

            // Setup the Literal control
            if (this.DataSource.TaskDscriptionSpecified) {
                string formattedValue = this.DataSource.Format(BaseTaskTable.TaskDscription);
                formattedValue = HttpUtility.HtmlEncode(formattedValue);
                if (formattedValue != null) {
                    int displayLength = 100;
                    int formattedValueLength = formattedValue.Length;
                
                    if (formattedValueLength > 100)
                        formattedValueLength = 100;

                    if (formattedValue.Length >= displayLength) {
                        // Descriptions of 100 or more encoded characters show their first 100
                        // characters plus "..." inside a link whose rollover fetches the full
                        // field through PageMethods.GetRecordFieldValue. Each backslash in the
                        // record ID becomes four because the ID sits inside a quoted string that
                        // is itself inside another quoted script string.
                        formattedValue = "<a OnClick='gPersist=true;' OnMouseOut='detailRolloverPopupClose();'" +
                                        "OnMouseOver='SaveMousePosition(event); delayRolloverPopup(\"" +
                                        "PageMethods.GetRecordFieldValue(\\\"velnelio.Business.TaskTable, App_Code\\\"" + 
                                        ",\\\"" + this.DataSource.GetID().ToString().Replace(@"\", @"\\\\") + "\\\"" + 
                                        ", \\\"TaskDscription\\\", \\\"Task Dscription\\\", false, 200, 300, true, " +
                                        "PopupDisplayWindowCallBackWith20);\", 500);'>" + 
                                        NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, formattedValueLength));

                        if (formattedValueLength == 100)
                            formattedValue += "...</a>";
                        else
                            formattedValue += "</a>";
                    }
                    else if (formattedValueLength == 100) {
                        formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, formattedValueLength));
                        formattedValue += "...";
                    }
                }
                this.TaskDscription.Text = formattedValue;
            } 
            else
                this.TaskDscription.Text = BaseTaskTable.TaskDscription.Format(BaseTaskTable.TaskDscription.DefaultValue);
            if (this.TaskDscription.Text == null || this.TaskDscription.Text.Trim().Length == 0) 
                this.TaskDscription.Text = "&nbsp;";

            // UserId - Currently LinkButton does not support DataBinding. 
            // So we will do this manually here.
            if (this.DataSource.UserId0Specified)
            {
            string upValue;
            upValue = this.DataSource.Format(BaseTaskTable.UserId0);
            this.UserId1.Text = upValue;
            }
            else
            {
                this.UserId1.Text = BaseTaskTable.UserId0.Format(BaseTaskTable.UserId0.DefaultValue);
            }

            // A record counts as existing only once IsCreated is true. Storing its key then makes
            // later requests reload it by key instead of through the URL.
            this.IsNewRecord = true;

            if (this.DataSource.IsCreated)
            {
                this.IsNewRecord = false;

                this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
            }
        }

        // Save data to database
        public virtual void SaveData()
        {

            // check if the record is still there and has not changed
            LoadData();
            // LoadData has just reread the row, so a differing checksum means the stored record
            // changed after this page displayed it. A null or empty CheckSum skips the check.
            if (this.DataSource.GetCheckSumValue() != null) 
             if (this.CheckSum != null && this.CheckSum != this.DataSource.GetCheckSumValue().Value)
                throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "velnelio"));

			// Validate the data before saving
			Validate();
	
			GetUIData();

			// rec is a Task record
			if (this.DataSource.IsAnyValueChanged) {
				// Save runs only when a field differs, but the flags below are set either way so
				// PreRender reloads and rebinds.
				this.DataSource.Save();
			}
			DataChanged = true;
			ResetData = true;
			// Emptying CheckSum lets the next DataBind capture the checksum of the row just saved.
			// LoadViewState ignores an empty value, so the old one is not restored on the next
			// postback.
			CheckSum = "";
		}

        // Get Data from Controls
        public virtual void GetUIData()
        {
        }


        public virtual WhereClause CreateWhereClause()
        {
            velnelio.Business.TaskTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();
            // Retrieve the record id from the URL parameter

            string recId = Page.Request.QueryString["Task"];

            // A missing or empty "Task" parameter throws Err:UrlParamMissing with {URL} replaced
            // by "Task".
            if (recId == null || recId.Length == 0) 
                throw new Exception(Page.GetResourceValue("Err:UrlParamMissing", "velnelio").Replace("{URL}", "Task"));

            // The raw query string value goes into the session before it is parsed, whether or not
            // it is an XML key.
            HttpContext.Current.Session["SelectedID"] = recId;

            // The parameter may be either a serialized key or a bare TaskID. Both forms end in the
            // same equality filter on TaskID.
            if (KeyValue.IsXmlKey(recId)) {
                KeyValue pkValue = KeyValue.XmlToKey(recId);
                wc.iAND(BaseTaskTable.TaskID, BaseFilter.ComparisonOperator.EqualsTo, pkValue.GetColumnValue(BaseTaskTable.TaskID).ToString());
            }
            else {
                wc.iAND(BaseTaskTable.TaskID, BaseFilter.ComparisonOperator.EqualsTo, recId);
            }
            
            return wc;
        }
    
        /// <summary>
        /// This overload returns an empty clause whatever arguments it receives.
        /// </summary>
        public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
        {
            velnelio.Business.TaskTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();

            string appRelativeVirtualPath = (string) HttpContext.Current.Session["AppRelatvieVirtualPath"];

            return wc;
        }
        
        public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
        {
            // The match position is case-insensitive and is -1 when prefixText does not occur in
            // resultItem.
            int startIndex = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));

            string formattedResultItem = null;

            bool boolIsSuggestionFound = false;
            bool returnValue = false;

            // In WordsStartingWithSearchString mode, a match not at position 0 counts only if
            // prefixText follows a word separator. AutoTypeAheadWordSeparators and prefixText are
            // joined as regex source text. The item is processed further when the match is at 0, a
            // word match was found, or the mode is AnywhereInString.
            if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals(StringUtils.InvariantLCase("WordsStartingWithSearchString")) && startIndex != 0) 
            {
                //change startIndex to start at the startIndex of the first full word in the resulting string
                //NOTE: startIndex is added to include the prefixText in the AutoTypeAheadWordSeparators
                //boolIsSuggestionFound is set to true because later on when checking for a match a startIndex 
                //not equal to 0 is sufficient to mean that match was found
                Regex wordsStartingWithSearchStringAheadLookupReg = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                if (wordsStartingWithSearchStringAheadLookupReg.IsMatch(resultItem))
                {
                    startIndex = wordsStartingWithSearchStringAheadLookupReg.Match(resultItem).Index;
                    boolIsSuggestionFound = true;                    
                }
            
                //change startIndex to start at the startIndex of the first full word in the resulting string
                //NOTE: if startIndex is at a whitespace or is the first word in the string resultItem then leave as is  
                if (startIndex >= 0 && resultItem[startIndex].ToString() != " ")
                { 
                    Regex wordsStartingWithSearchStringBehindLookupReg = new Regex(@"\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                    if (wordsStartingWithSearchStringBehindLookupReg.IsMatch(resultItem))
                    {          
                        startIndex = wordsStartingWithSearchStringBehindLookupReg.Match(resultItem).Index;
                        boolIsSuggestionFound = true;                    
                    }
                }
            }
            
            //NOTE: if a suggestion was found or if the startIndex is not equal to 0 continue to build the submission string
            if (startIndex == 0 || boolIsSuggestionFound || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals(StringUtils.InvariantLCase("AnywhereInString"))) 
            {

                //If the display found text is set to AtBeginningOfMatchedString and:
                //1. the column length is less than or equal to the length of the resulting string and the startIndex is not zero then add to the beginning of the string ...
                //2. the column length is less than or equal to the length of the resulting string and the startIndex is at zero just trim the length of the string
                //3. the column length is greater than the length of resulting string just submit the resulting string      
                if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals(StringUtils.InvariantLCase("AtBeginningOfMatchedString")))
                {
                    //This is used to trim the characters from the front of resultItem to correspond with the startIndex
                    Regex startIndexLookupReg = new Regex(@"\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                  
                    //NOTE: This will be executed if the prefixText is found in a middle of a whitespace seperated group of characters
                    //ie. "stone" found in "forestone". Without this check the startIndex to build the resulting string seperated 
                    //at the startIndex will not include prefixText since startIndex = 0 and formattedResultItem = resultItem
                    if(StringUtils.InvariantLCase(autoTypeAheadSearch).Equals(StringUtils.InvariantLCase("AnywhereInString")))
                    {
                        if (startIndexLookupReg.IsMatch(resultItem))
                        {
                            startIndex = startIndexLookupReg.Match(resultItem).Index;
                            boolIsSuggestionFound = true;                    
                        }
                    }
                  
                    //if matched string can fit in column length or trimming is done with startIndex as a cutoff
                    if(resultItem.Length - startIndex <= columnLength)
                    {
                        if (startIndex == 0)
                            formattedResultItem = resultItem;
                        else
                            formattedResultItem = "..." + resultItem.Substring(startIndex, resultItem.Length - startIndex);
                    }
                    //if matched string cannot fit in column length or trimming is done with startIndex as a cutoff
                    else
                    {
                        if (startIndex == 0)
                            formattedResultItem = resultItem.Substring(startIndex, columnLength - 3) + "...";
                        else
                            formattedResultItem = "..." + resultItem.Substring(startIndex, columnLength - 6) + "...";
                    }
                    
                }
                  
                //If the display found text is set to InMiddleOfMatchedString and:
                //1. the column length is long enough to fit in resultItem then display resultItem
                //2. the foundTextStartIndex + prefixText.Length == the column length center submission string on startIndex and fill in the first 3 letters with "..."
                //3. the foundTextStartIndex + prefixText.Length - resultitem.Length is less than (column length / 2) submit the last part of resultItem
                //4. the foundTextStartIndex + prefixText.Length is less than or equal to ((column Length / 2) / 2) center submission string on startIndex beginning
                //5. when none of the above are met we submit the result string in a window centered at startIndex
                if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals(StringUtils.InvariantLCase("InMiddleOfMatchedString")))
                {
                    int upperHalfOfColumn;
                  
                    // For example, columnLength 10 gives a half of 5. A 30-character item matched
                    // at 12 by a 3-character prefix falls to the last branch and shows "..." +
                    // characters 7 to 16 + "...".
                    upperHalfOfColumn = (columnLength / 2);
                  
                    if (resultItem.Length <= columnLength)
                        formattedResultItem = resultItem;
                    else if (startIndex + prefixText.Length == columnLength)
                        formattedResultItem = resultItem.Substring(0, columnLength) + "...";
                    else if ((resultItem.Length - startIndex) < (columnLength - upperHalfOfColumn))                
                        formattedResultItem = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
                    else if (startIndex <= upperHalfOfColumn)
                        formattedResultItem = resultItem.Substring(0, columnLength) + "...";
                    else
                        formattedResultItem = "..." + resultItem.Substring(startIndex - upperHalfOfColumn, columnLength) + "...";
                }
                
                //If the display found text is set to AtEndOfMatchedString and:
                //1. the column length is long enough to display resultItem then display the part of resultItem ending with startIndex
                //2. the length of resultItem is exceeded by the startIndex then we are only trimming from front of string
                //3. the length of resultItem encompas startIndex we are trimming from both sides of the resultItem and adding "..." to each trim   
                if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals(StringUtils.InvariantLCase("AtEndOfMatchedString")))
                {
                    //Regular expression matching regaurdless of case on word separtors (space, tab, or newline)      
                    Regex wordSeparatorsMatchNoCaseReg = new Regex(@"\s", RegexOptions.IgnoreCase);
                    // startIndex moves to the first whitespace after the start of the match, or to
                    // the end of the item. For example, "red green blue" with prefix "gre" matches
                    // at 4, moves to 9, and with columnLength 20 gives "red green...".
                    if (wordSeparatorsMatchNoCaseReg.IsMatch(resultItem, startIndex + 1))
                        startIndex = wordSeparatorsMatchNoCaseReg.Match(resultItem, startIndex + 1).Index;
                    else
                        startIndex = resultItem.Length;
                    
                    if (startIndex > resultItem.Length)
                        startIndex = resultItem.Length;

                    if (startIndex <= columnLength)
                    {
                        if (startIndex == resultItem.Length)
                            formattedResultItem = resultItem.Substring(0, startIndex);
                        else
                           formattedResultItem = resultItem.Substring(0, startIndex) + "...";
                    }
                    else if (startIndex == resultItem.Length)
                        formattedResultItem = "..." + resultItem.Substring(startIndex - (columnLength - 3), (columnLength - 3));
                    else                     
                        formattedResultItem = "..." + resultItem.Substring(startIndex - (columnLength - 6), (columnLength - 6)) + "...";
                }
                
                // The rest of this method keeps only the line that contains the prefix. The cut
                // after the match runs first so newLineStartFound still points at the match when
                // the backward search runs. For example, "abc\r\nfoo bar\r\nxyz" with prefix "foo"
                // becomes "foo bar". A "..." on either side is kept on that side.
                int newLineStartFound = formattedResultItem.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
                if (newLineStartFound < 0) newLineStartFound = 0;
                
                Regex matchNewLineReg = new Regex(@"(" + (char) 13 + @"" + (char) 10 + @")|" + (char) 10 + @"", RegexOptions.IgnoreCase);
                
                int newLineIndexStart = -1;
            
                if (matchNewLineReg.IsMatch(formattedResultItem, newLineStartFound))
                    newLineIndexStart = matchNewLineReg.Match(formattedResultItem, newLineStartFound).Index;
                
                if (newLineIndexStart > -1) 
                {
                    if (formattedResultItem.EndsWith("..."))
                        formattedResultItem = formattedResultItem.Substring(0, newLineIndexStart) + "...";        
                    else
                        formattedResultItem = formattedResultItem.Substring(0, newLineIndexStart); 
                }
            
                // Searching right to left from the match finds the last line break before it.
                // Everything up to and including that break is dropped, using the match length so
                // that both "\r\n" and "\n" are removed.
                Regex matchBackNewLineReg = new Regex(@"(" + (char) 13 + @"" + (char) 10 + @")|" + (char) 10 + @"", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
                
                int newLineIndexEnd = -1;
            
                if (matchBackNewLineReg.IsMatch(formattedResultItem, newLineStartFound))
                    newLineIndexEnd = matchBackNewLineReg.Match(formattedResultItem, newLineStartFound).Index;
            
                if (newLineIndexEnd > -1) 
                {
                    if (formattedResultItem.StartsWith("..."))
                        formattedResultItem = "..." + formattedResultItem.Substring(newLineIndexEnd + matchBackNewLineReg.Match(formattedResultItem, newLineStartFound).Length);        
                    else
                        formattedResultItem = formattedResultItem.Substring(newLineIndexEnd + matchBackNewLineReg.Match(formattedResultItem, newLineStartFound).Length); 
                }

                // Determine if the item has already been added. Because the query is distinct but the format items are arrays item could repeat.
                if (formattedResultItem != null && !resultList.Contains(formattedResultItem))
                {
                    // The method returns true only when a new, non-duplicate item is added.
                    // Non-matches and repeats return false.
                    resultList.Add(formattedResultItem);
                    returnValue = true;
                }
            }
            
            return returnValue;
        }
        
        public virtual void Validate()
        {
        }

  
        // Delete data from database
        public virtual void Delete()
        {
            // A new record has no key in RecordUniqueId, so there is nothing to delete.
            if (this.IsNewRecord) {
                return;
            }

            KeyValue pk = KeyValue.XmlToKey(RecordUniqueId);
            BaseTaskTable.DeleteRecord(pk);
        }

        /// <summary>
        /// Data is reloaded and rebound only on a page refresh or after a save or reset, and never
        /// when an error is already on the page, so the error's alert is not overwritten. The
        /// transaction is ended in finally even when binding throws.
        /// </summary>
        private void Control_PreRender(object sender, EventArgs e)
        {
            try {
                DbUtils.StartTransaction();

                if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
                    this.LoadData();
                    this.DataBind();
                }
            }
            catch (Exception ex)
            {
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
            // IsNewRecord is stored as the string "True" or "False" by SaveViewState and parsed
            // back here.
            string isNewRecord = (string)ViewState["IsNewRecord"];
            if (isNewRecord != null && isNewRecord.Length > 0)
                IsNewRecord = Boolean.Parse(isNewRecord);
            // An empty checksum in view state is not restored, which leaves CheckSum unset so the
            // next DataBind takes a fresh value.
            string myCheckSum = (string)(this.ViewState["CheckSum"]);
            if (myCheckSum != null && myCheckSum.Length > 0)
                this.CheckSum = myCheckSum;
        }

        
        protected override object SaveViewState()
        {
            ViewState["IsNewRecord"] = IsNewRecord.ToString();
            ViewState["CheckSum"] = this.CheckSum;
            return base.SaveViewState();
        }
        
        // Button 'TaskDialogEditButton'
        public virtual void TaskDialogEditButton_Click(object sender, ImageClickEventArgs args)
        {            
                
            // Setup the button action
            string targetUrl = "../Task/EditTaskPage.aspx?Task={PK}";
            bool actionPerformed = true;
            string formId = null;
    
            try {
   
                DbUtils.StartTransaction();
      
                // The control resolves tokens from its own record first, and the page's
                // ModifyRedirectUrl then receives that result.
                targetUrl = ModifyRedirectUrl(targetUrl, "", false);
                
                targetUrl = Page.ModifyRedirectUrl(targetUrl, "", false);
                
                  
                Page.CommitTransaction(sender);
            }
            catch (Exception ex) {
                Page.RollBackTransaction(sender);
                actionPerformed = false;
                Page.ErrorOnPage = true;
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                
            } finally {
              DbUtils.EndTransaction();
            }
    
            // The redirect sits outside the try block. Response.Redirect ends the response by
            // aborting the thread, and inside the try that abort would be caught and shown as an
            // error alert.
            if (actionPerformed) {
                // When buttons are in popup panels then the autopostback of the dropdowns do not work
                // We need to set the flag to save the state of the controls in session variable.
                Page.ShouldSaveControlsToSession = true;
    
                // perform the action
                Page.Response.Redirect(targetUrl);
                return;
            }
            if (formId != null && actionPerformed == false)
            {
                // When buttons are in popup panels then the autopostback of the dropdowns do not work
                // We need to set the flag to save the state of the controls in session variable.
                Page.ShouldSaveControlsToSession = true;
                
                Page.CloseWindow(true);
            }
        }

        
        // event handler for FKColumnLinkButton
        public virtual void UserId1_Click(object sender, EventArgs args)
        {            
                
            // Setup the button action
            string targetUrl = "../Users/ShowUsersPage.aspx?Users={TaskRecordControl:FK:FK_Task_UserID}";
            // The brace token in targetUrl is resolved against this control's record in the same
            // way as {PK} in the edit button handler.
            bool actionPerformed = true;
            string formId = null;
    
            try {
   
                DbUtils.StartTransaction();
      
                targetUrl = ModifyRedirectUrl(targetUrl, "", false);
                
                targetUrl = Page.ModifyRedirectUrl(targetUrl, "", false);
                
                  
                Page.CommitTransaction(sender);
            }
            catch (Exception ex) {
                Page.RollBackTransaction(sender);
                actionPerformed = false;
                Page.ErrorOnPage = true;
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                
            } finally {
              DbUtils.EndTransaction();
            }
    
            if (actionPerformed) {
                // When buttons are in popup panels then the autopostback of the dropdowns do not work
                // We need to set the flag to save the state of the controls in session variable.
                Page.ShouldSaveControlsToSession = true;
    
                // perform the action
                Page.Response.Redirect(targetUrl);
                return;
            }
            if (formId != null && actionPerformed == false)
            {
                // When buttons are in popup panels then the autopostback of the dropdowns do not work
                // We need to set the flag to save the state of the controls in session variable.
                Page.ShouldSaveControlsToSession = true;
                
                Page.CloseWindow(true);
            }
        }

    #endregion
    #region "Helper Properties"

        
        public virtual bool IsNewRecord
        {
            get {
                return _IsNewRecord;
            }
            set {
                this._IsNewRecord = value;
            }
        }  private bool _IsNewRecord = true;
        
        public virtual bool DataChanged {
            get {
                return _DataChanged;
            }
            set {
                this._DataChanged = value;
            }
        }
        private bool _DataChanged = false;

        public virtual bool ResetData {
            get {
                return _ResetData;
            }
            set {
                this._ResetData = value;
            }
        }
        private bool _ResetData = false;
        
        /// <summary>
        /// The key lives in view state, so it survives postbacks. DataSource does not, and stays
        /// null each request until LoadData or a caller sets it.
        /// </summary>
        public string RecordUniqueId {
            get {
                return (string)ViewState["BaseTaskRecordControl_Rec"];
            }
            set {
                ViewState["BaseTaskRecordControl_Rec"] = value;
            }
        }

        public velnelio.Business.TaskRecord DataSource {
            get {
                return (velnelio.Business.TaskRecord)_DataSource;
            }
            set {
                _DataSource = value;
            }
        }
        
        // To hold the value for total number of pages for queries that require paging
        public virtual int TotalPages {
            get {
                return _TotalPages;
            }
            set {
                _TotalPages = value;
            }
        }
        
        // To hold the value for the current page index for queries that require paging
        public virtual int PageIndex {
            get {
                return _PageIndex;
            }
            set {
                _PageIndex = value;
            }
        }
        
        // To flag whether to display the last page index (LinkButton) for queries that require paging
        public virtual bool DisplayLastPage {
            get {
                return _DisplayLastPage;
            }
            set {
                _DisplayLastPage = value;
            }
        }
        
        public virtual string CheckSum
        {
            get {
                return _checkSum;
            }
            set {
                _checkSum = value;
            }
        }
        
        private TaskRecord _DataSource = null;
        private string _checkSum;
        private int _TotalPages = 0;
        private int _PageIndex = 0;
        private bool _DisplayLastPage = false;

        /// <summary>
        /// The in-memory DataSource is used first. Otherwise the record is reloaded from the key
        /// kept in view state, and with neither this throws Err:RetrieveRec.
        /// </summary>
        public TaskRecord GetRecord() {
        
            if (this.DataSource != null)
                return this.DataSource;
            
            if (RecordUniqueId != null)
                return BaseTaskTable.GetRecord(RecordUniqueId, true);

            throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "velnelio"));
        }
            

        /// <summary>
        /// Failure to get a record is ignored here. Only a URL containing "{" needs one, so a URL
        /// without tokens still passes through with rec null.
        /// </summary>
        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
            TaskRecord rec = null;
            try {
                rec = GetRecord();
            }
            catch (Exception) {
            }
            if (rec == null && url.IndexOf("{") >= 0)
                throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "velnelio"));

            return ModifyRedirectUrl(url, arg, rec, bEncrypt);
        }

          
        // Page Property
        public BaseApplicationPage Page
        {
            get
            {
                return ((BaseApplicationPage)base.Page);
            }
        }

    #endregion

}
  
  
/// <summary>
/// Class 'TaskRecordControl'
/// </summary>
public class TaskRecordControl : BaseTaskRecordControl
{
}
  
}
