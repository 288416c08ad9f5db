/*
 * Shows one priority-level record read-only, with an edit button that leads to the edit page. The
 * constructor hooks Init, Load and PreRender. In PreRender, inside a database transaction,
 * LoadData picks the record, either by RecordUniqueId kept in ViewState or through
 * CreateWhereClause from the "PriorityLevel" query-string parameter, and DataBind formats it into
 * the PriorityLevel literal. DataBind also keeps a checksum that SaveData compares against to
 * catch concurrent edits, and IsNewRecord and CheckSum round-trip through ViewState.
 * FormatSuggestions trims type-ahead results around the matched text.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;
using System.Text.RegularExpressions;
using Microsoft.VisualBasic;
using System.Xml.XPath;
using System.Xml.Xsl;

using BaseClasses;
using BaseClasses.Web;
using BaseClasses.Data;
using BaseClasses.Utils;
using Utils = BaseClasses.Utils;
using testing.UI;
using testing.Data;
using testing.Business;
using BaseClasses.Data.SqlProvider;

namespace testing.UI.Controls.ShowPriorityLevelPage
{
//  
// Base class for the PriorityLevelRecordControl Control.
// 
public class BasePriorityLevelRecordControl : BaseApplicationRecordControl
{
        #region Constructor

        /// <summary>
        /// These handlers run in page-lifecycle order: Init wires the button, and PreRender loads
        /// and binds the data.
        /// </summary>
        public BasePriorityLevelRecordControl()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }

        #endregion

		#region Event Handlers

        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
            // PriorityLevelDialogEditButton looks the control up by ID. If it is absent the lookup
            // yields null and the += throws.
            this.PriorityLevelDialogEditButton.Click += new System.Web.UI.ImageClickEventHandler(this.PriorityLevelDialogEditButton_Click);
        }

        protected virtual void Control_Load(object sender, EventArgs e)
        {

        }

        #endregion

        #region Public Members
		
        //  
        // Read data from database.
        // 
        public virtual void LoadData()
        {
            if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
            {
                // After a DataBind, RecordUniqueId sits in ViewState, so postbacks reload by that
                // key and ignore the query string.
                this.DataSource = PriorityLevelTable.GetRecord(this.RecordUniqueId, true);
                return;
			}

            WhereClause wc = CreateWhereClause();
            if (wc == null || !wc.RunQuery)
            {
                // With no usable filter the control binds an empty record object instead of
                // querying.
                this.DataSource = new PriorityLevelRecord();
				return;
			}

            // Retrieve the record from the database
            PriorityLevelRecord[] recList = PriorityLevelTable.GetRecords(wc, null, 0, 2);
            if (recList.Length == 0)
            {
                // Zero matches raises an error with the resource text for Err:NoRecRetrieved.
                throw new Exception(Page.GetResourceValue("Err:NoRecRetrieved", "testing"));
            }
            
            this.DataSource = PriorityLevelTable.GetRecord(recList[0].GetID().ToXmlString(), true);
        }
        
        //  
        // Populate the UI controls using the DataSource.
        // 
        public override void DataBind()
        {
            base.DataBind();

            // Make sure that the DataSource is initialized.
            if (this.DataSource == null) {
				return;
			}

            // Keep the checksum of the record as loaded to detect concurrent updates.
            if (this.DataSource.GetCheckSumValue() != null)
            {
                // The checksum is taken only when none is held. A value restored from ViewState
                // therefore survives rebinding and still reflects the record as first shown.
                if (this.CheckSum == null || this.CheckSum.Trim().Length == 0)
                {
                    this.CheckSum = this.DataSource.GetCheckSumValue().Value;
                }
            }

			// For each field, check to see if a value is specified.  If a value is specified,
            // then format the value for display.  If no value is specified, use the default value (formatted).

            // Check the value for PriorityLevel.
            if (this.DataSource.PriorityLevelSpecified)
            {
                    string formattedValue = this.DataSource.Format(PriorityLevelTable.PriorityLevel);
                    // The value is HTML-encoded first. At 100 or more characters it is cut to 100,
                    // encoded again for display and given "...": 150 characters show as 100 plus
                    // "...", while 80 show unchanged.
                    this.PriorityLevel.Text = HttpUtility.HtmlEncode(formattedValue);
                    if (this.PriorityLevel.Text != null)
                    {
                    int maxLength = this.PriorityLevel.Text.Length;
                    if (maxLength > 100)
                        maxLength = 100;
                    if (maxLength == 100)
                    {
                        this.PriorityLevel.Text = Utils.NetUtils.EncodeStringForHtmlDisplay(this.PriorityLevel.Text.Substring(0, maxLength));
                        this.PriorityLevel.Text += "...";
                    }
                }
            }
            else
            {
                // Since this field is not specified, we format the default value for display.
                this.PriorityLevel.Text = PriorityLevelTable.PriorityLevel.Format(PriorityLevelTable.PriorityLevel.DefaultValue);
            }
            // A blank result renders a non-breaking space so the literal is never empty.
            if (this.PriorityLevel.Text == null || this.PriorityLevel.Text.Trim().Length == 0)
                this.PriorityLevel.Text = "&nbsp;";
			
            // Only a record that already exists in the database gets its key stored, which later
            // lets LoadData, GetRecord and Delete find it.
            this.IsNewRecord = true;
            if (this.DataSource.IsCreated)
            {
                this.IsNewRecord = false;
				this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
            }
        }

        //  
        // Save data to database.  
        // 
        public virtual void SaveData()
        {
            // 1. Load the existing record from the database. Since we save the entire record, this ensures 
            // that fields that are not displayed also properly initialized.
            this.LoadData();

            // The checking for concurrent update should be done before the record is updated and unlocked.
            if (DataSource.GetCheckSumValue() != null && this.CheckSum != null && this.CheckSum != this.DataSource.GetCheckSumValue().Value)
            {
                // The comparison runs after reloading and before any change is saved. A checksum
                // different from the one captured at display means someone else saved in between.
                throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "testing"));
            }

			// 2. Validate the data.  Override in key class to implement additional validation.
            Validate();

            // 3. Copy the values from the UI controls into the record and save it.
            GetUIData();

            // The record is written only when at least one field changed.
            if (this.DataSource.IsAnyValueChanged)
            {
                this.DataSource.Save();
            }

            // These flags make the next PreRender reload and rebind. Clearing CheckSum lets
            // DataBind capture the saved record's new checksum.
            this.DataChanged = true;
            this.ResetData = true;

            // reset the CheckSum value which represents the timestamp
            this.CheckSum = "";
        }

        /// <summary>
        /// This class defines no body; SaveData calls it after Validate and before its save check
        /// to copy control values into DataSource.
        /// </summary>
        public virtual void GetUIData()
        {
        }

        //  
        // Create a where clause for loading the record from the database.
        // 
        public virtual WhereClause CreateWhereClause()
        {
            // Instance is a static object shared across requests, so any InnerFilter left by other
            // code is cleared before querying.
            PriorityLevelTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();  
            // Retrieve the record id from the URL parameter.
            string recId = Page.Request.QueryString["PriorityLevel"];
            
            // A missing or empty parameter throws, with {URL} in the message replaced by
            // PriorityLevel.
            if (recId == null || recId.Length == 0) {
				throw new Exception(Page.GetResourceValue("Err:UrlParamMissing", "testing").Replace("{URL}","PriorityLevel"));
			}
            HttpContext.Current.Session["SelectedID"] = recId;
            
            // An XML key is parsed and its PriorityID column value used. Any other string is
            // compared to PriorityID as it is.
            if (KeyValue.IsXmlKey(recId))
            {
				// The record id is xml value, convert it to name-value pair.
                KeyValue pkValue = KeyValue.XmlToKey(recId);
                
                    wc.iAND(PriorityLevelTable.PriorityID, BaseFilter.ComparisonOperator.EqualsTo, pkValue.GetColumnValue(PriorityLevelTable.PriorityID).ToString());
                
            }
            else
            {
			    wc.iAND(PriorityLevelTable.PriorityID, BaseFilter.ComparisonOperator.EqualsTo, recId);
            }
            return wc;
        }

        // Create a where clause for searching the database.
        // 
        public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
        {
            // The search variant only clears the shared filter and returns a where clause with no
            // terms added.
            PriorityLevelTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();
            
            string appRelativeVirtualPath = (string)HttpContext.Current.Session["AppRelatvieVirtualPath"];
            
            return wc;
        }

        // Format suggestions for Auto-Type Ahead
        // 
        public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
        {
            // The whole parameter will match if wordsstartingwithsearchstring option is selected
            int prefixIndex = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
            // prefixIndex starts as the case-insensitive position of prefixText. The branches
            // below may move it to a word start or the end of the match.
            string resultItemToAdd = null;

            bool wordStartsWith = false;
            bool itemAdded = false;

            // we will only have to do additional work if wordsstartingwithsearchstring option is selected
            if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && prefixIndex != 0)
            {
                // Accommodate the apostrophe's
                Regex r = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                if (r.IsMatch(resultItem))
                {
                    prefixIndex = r.Match(resultItem).Index;
                    wordStartsWith = true;
                }
                if (prefixIndex >= 0 && resultItem[prefixIndex].ToString() != " ")
                {
                    Regex r2 = new Regex("\\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                    if (r2.IsMatch(resultItem))
                    {
                        prefixIndex = r2.Match(resultItem).Index;
                        wordStartsWith = true;
                    }
                }
            }
            // Matches are kept only at position 0, at a word start, or anywhere when the mode
            // allows it.
            if (prefixIndex == 0 || wordStartsWith || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
            {
                if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
                {
                    Regex rx1 = new Regex("\\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);

                    if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && rx1.IsMatch(resultItem))
                    {
                        prefixIndex = rx1.Match(resultItem).Index;
                        wordStartsWith = true;
                    }
                    // Example: columnLength 20, "Low priority" and prefixIndex 3 leave 9
                    // characters, so the text shown is "..." plus " priority".
                    if (resultItem.Length - prefixIndex <= columnLength)
                    {
                        // display everything from beginning of matched string
                        if (prefixIndex == 0)
                            resultItemToAdd = resultItem;
                        else
                            resultItemToAdd = "..." + resultItem.Substring(prefixIndex, resultItem.Length - prefixIndex);
                    }
                    else
                    {
                        if (prefixIndex == 0)
                            resultItemToAdd = resultItem.Substring(prefixIndex, columnLength - 3) + "...";
                        else
                            resultItemToAdd = "..." + resultItem.Substring(prefixIndex, columnLength - 6) + "...";
                    }
                }
                else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
                {
                    int midSize;
                    // Example: columnLength 10 gives midSize 5. A 30-character item matched at 20
                    // falls to the last case and shows "..." plus characters 15 to 24 plus "...".
                    midSize = columnLength / 2;
                    if (resultItem.Length <= columnLength)
                    {
                        resultItemToAdd = resultItem;
                    }
                    else
                    {
                        if (prefixIndex + prefixText.Length == columnLength)
                            resultItemToAdd = resultItem.Substring(0, columnLength) + "...";
                        else if (resultItem.Length - prefixIndex < (columnLength - midSize))
                            resultItemToAdd = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
                        else if (prefixIndex <= midSize)
                            resultItemToAdd = resultItem.Substring(0, columnLength) + "...";
                        else
                            resultItemToAdd = "..." + resultItem.Substring(prefixIndex - midSize, columnLength) + "...";
                    }
                }
                else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
                {
                    Regex rWS = new Regex("\\s", RegexOptions.IgnoreCase);
                    // The window ends at the first whitespace after the match start, or at the end
                    // of the item. Up to columnLength characters before that point are shown.
                    if (rWS.IsMatch(resultItem, prefixIndex + 1))
                    {
                        prefixIndex = rWS.Match(resultItem, prefixIndex + 1).Index;
                    }
                    else
                    {
                        prefixIndex = resultItem.Length;
                    }
                    if (prefixIndex > resultItem.Length)
                        prefixIndex = resultItem.Length;
                    if (prefixIndex <= columnLength)
                    {
                        if (prefixIndex == resultItem.Length)
                            resultItemToAdd = resultItem.Substring(0, prefixIndex);
                        else
                            resultItemToAdd = resultItem.Substring(0, prefixIndex) + "...";
                    }
                    else
                    {
                        if (prefixIndex == resultItem.Length)
                            resultItemToAdd = "..." + resultItem.Substring(prefixIndex - (columnLength - 3), columnLength - 3);
                        else
                            resultItemToAdd = "..." + resultItem.Substring(prefixIndex - (columnLength - 6), columnLength - 6) + "...";
                    }
                }
                // The displayed text is cut at the first line break after the prefix, and
                // everything up to and including the last line break before it is dropped. "..."
                // markers are kept where they were.
                int prefixIn = resultItemToAdd.IndexOf((prefixText), StringComparison.InvariantCultureIgnoreCase);
                if (prefixIn < 0) prefixIn = 0;

                Regex r3 = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase);
                int trimIndex = -1;
                if (r3.IsMatch(resultItemToAdd, prefixIn))
                {
                    trimIndex = r3.Match(resultItemToAdd, prefixIn).Index;
                }
                if (trimIndex > -1)
                {
                    if (resultItemToAdd.EndsWith("..."))
                    {
                        resultItemToAdd = resultItemToAdd.Substring(0, trimIndex) + "...";
                    }
                    else
                    {
                        resultItemToAdd = resultItemToAdd.Substring(0, trimIndex);
                    }
                }
                Regex r4 = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
                int trimIndex2 = -1;
                if (r4.IsMatch(resultItemToAdd, prefixIn))
                {
                    trimIndex2 = r4.Match(resultItemToAdd, prefixIn).Index;
                }

                if (trimIndex2 > -1)
                {
                    if (resultItemToAdd.StartsWith("..."))
                    {
                        resultItemToAdd = "..." + resultItemToAdd.Substring(trimIndex2 + r4.Match(resultItemToAdd, prefixIn).Length);
                    }
                    else
                    {
                        resultItemToAdd = resultItemToAdd.Substring(trimIndex2 + r4.Match(resultItemToAdd, prefixIn).Length);
                    }
                }
                // Duplicates are skipped. The return value is true only when this call added an
                // entry.
                if (resultItemToAdd != null && !resultList.Contains(resultItemToAdd))
                {
                    resultList.Add(resultItemToAdd);
                    itemAdded = true;
                }
            }
            return itemAdded;
        }

		//  
        // Validate data
        // 
        public virtual void Validate()
        {
        }

        //
        // Delete the data for the current record.
        // 
        public virtual void Delete()
        {
            // A record never saved has no key, so there is nothing to delete.
            if (this.IsNewRecord)
                {
                    return;
            }

            // The key comes from the XML form written to RecordUniqueId by DataBind.
            KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
            PriorityLevelTable.DeleteRecord(pk);
        }
        


        private void Control_PreRender(object sender, EventArgs e)
        {
            try
            {
                // Errors during reload become a JavaScript alert instead of propagating, and
                // EndTransaction runs in every case.
                DbUtils.StartTransaction();

                // A page already flagged with an error keeps its current display rather than being
                // reloaded.
                if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
                {
                    this.LoadData();
                    this.DataBind();
                }
            }

            catch (Exception ex)
            {
                Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }

        #endregion
      
        #region Event Handlers
        //  
        // Read the record state from ViewState.
        // 
        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);

            // Both values come back as strings written by SaveViewState. Empty values leave the
            // defaults in place.
            string sOrderByPC = (string)ViewState["IsNewRecord"];
            if (sOrderByPC != null && sOrderByPC.Length > 0)
                this.IsNewRecord = Boolean.Parse((string)sOrderByPC);
                
            string cCheckSum = (string)ViewState["CheckSum"];
            if (cCheckSum != null && cCheckSum.Length > 0)
                this.CheckSum = cCheckSum;
                
        }

        //  
        // Write the record state to ViewState
        // 
        protected override Object SaveViewState()
        {
            // These are written before base.SaveViewState so that they are included in the state
            // it returns.
            ViewState["IsNewRecord"] = IsNewRecord.ToString();
            ViewState["CheckSum"] = this.CheckSum;

            return base.SaveViewState();
        }


        //  
        // event handler for ImageButton
        // 
        public virtual void PriorityLevelDialogEditButton_Click(object sender, ImageClickEventArgs args)
        {
            bool shouldRedirect = true;        
            // The {PK} token is replaced with the current record's key by ModifyRedirectUrl, first
            // by this control and then by the page.
            string url = "../PriorityLevel/EditPriorityLevelPage.aspx?PriorityLevel={PK}";
            
            try 
            {
                DbUtils.StartTransaction();

                // build return URL
                url = this.ModifyRedirectUrl(url, "",false);
                url = this.Page.ModifyRedirectUrl(url, "",false);

				// On failure the catch rolls back, sets ErrorOnPage so PreRender skips reloading,
				// and shows the message instead of redirecting.
				this.Page.CommitTransaction(sender);
            }
            catch (Exception ex) 
            {
                this.Page.RollBackTransaction(sender);
                shouldRedirect = false;
                this.Page.ErrorOnPage = true;
            
                Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }

            if (shouldRedirect)
            {

                // The redirect is reached only after the commit succeeded.
                this.Page.ShouldSaveControlsToSession = true;
                HttpContext.Current.Response.Redirect(url);
            }

        }

        #endregion

        #region "Properties"
        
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
        /// <summary>
        /// True until DataBind sees a record that already exists in the database.
        /// </summary>
        private bool _IsNewRecord = true;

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
        /// <summary>
        /// DataChanged and ResetData are set by SaveData and make PreRender reload and rebind.
        /// </summary>
        private bool _DataChanged = false;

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
        private bool _ResetData = false;
        
        public string RecordUniqueId
        {
            get
            {
                // Kept in ViewState so the record key survives postbacks under this fixed key
                // name.
                return (string)this.ViewState["BasePriorityLevelRecordControl_Rec"];
            }
            set
            {
                this.ViewState["BasePriorityLevelRecordControl_Rec"] = value;
            }
        }

        public PriorityLevelRecord DataSource
        {
            get
            {
                return (PriorityLevelRecord)this._DataSource;
            }
            set
            {
                this._DataSource = value;
            }
        }
        /// <summary>
        /// Not kept in ViewState, so LoadData rebuilds it on each request.
        /// </summary>
        private PriorityLevelRecord _DataSource;

        public virtual string CheckSum {
            get
            {
                return _checkSum;
            }
            set
            {
                _checkSum = value;
            }
        }
        private string _checkSum;
        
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
        private int _TotalPages = 0;
        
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
        private int _PageIndex = 0;
        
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
        private bool _DisplayLastPage = false;

        public Literal PriorityLevel {
            get {
                // Each access searches the control tree by ID. It returns null if the ID is absent
                // and throws InvalidCastException if the control is of another type.
                return ((Literal)(MiscUtils.FindControlRecursively(this, "PriorityLevel")));
            }
        }

        public ImageButton PriorityLevelDialogEditButton {
            get {
                return ((ImageButton)(MiscUtils.FindControlRecursively(this, "PriorityLevelDialogEditButton")));
            }
        }

        public Literal PriorityLevelLabel {
            get {
                return ((Literal)(MiscUtils.FindControlRecursively(this, "PriorityLevelLabel")));
            }
        }

        public Literal PriorityLevelTitle {
            get {
                return ((Literal)(MiscUtils.FindControlRecursively(this, "PriorityLevelTitle")));
            }
        }

        // Return a redirect url that replaces the tokens with their values from the datarow.
        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt) {

            PriorityLevelRecord rec = null;

            try
            {
                // Failures to get the record are ignored here. The check below decides whether a
                // record is needed.
                rec = this.GetRecord();
            }
            catch (Exception)
            {
            }

            // Only URLs with a {token} need record data. A plain URL passes through with a null
            // record.
            if (rec == null && url.IndexOf("{") >= 0)
                // Let the derived class handle it.
                throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "testing")); 

            return this.ModifyRedirectUrl(url, arg, rec, bEncrypt);
        }

        public PriorityLevelRecord GetRecord() {

            // Prefers the loaded record, then fetches by the stored key, and throws when neither
            // exists.
            if (this.DataSource != null)
                return this.DataSource;

            if (this.RecordUniqueId != null)
                return PriorityLevelTable.GetRecord(this.RecordUniqueId, true);

            throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "testing")); 
        }
        
        /// <summary>
        /// Hides the base Page with a cast. Hosting this control on a page that is not a
        /// BaseApplicationPage throws InvalidCastException.
        /// </summary>
        public new BaseApplicationPage Page
        {
            get
            {
                return ((BaseApplicationPage)base.Page);
            }
        }
        #endregion
}

}
