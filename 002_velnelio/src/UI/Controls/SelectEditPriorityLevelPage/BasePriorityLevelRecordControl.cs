using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Utils;
using System;

namespace velnelio.UI.Controls.SelectEditPriorityLevelPage
{
  
/// <summary>
/// Edit control for one PriorityLevel record. The record object lives only for the current request.
/// Its key, new-record flag and concurrency checksum survive postbacks through view state.
/// </summary>
public class BasePriorityLevelRecordControl : BaseApplicationRecordControl
{
        public BasePriorityLevelRecordControl()
        {
                // Init and Load go through virtual methods that a subclass can override. The
                // PreRender handler is private and always runs the reload logic below.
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

        /// <summary>
        /// Lookup order matters: a stored RecordUniqueId wins over the URL, so after the first
        /// bind, postbacks reload by key. With no usable where clause an empty record is used, and
        /// a clause that finds nothing throws.
        /// </summary>
        public virtual void LoadData()
        {
                if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0) {
                        this.DataSource = velnelio.Business.BasePriorityLevelTable.GetRecord(this.RecordUniqueId, true);
                        return;
                }

                WhereClause wc=this.CreateWhereClause();
                if (wc == null || !wc.RunQuery) {
                        // Initialize an empty record and return
                        this.DataSource = new velnelio.Business.PriorityLevelRecord();
                        return;
                }

                // Retrieve the record from the database
                velnelio.Business.PriorityLevelRecord[] recList = velnelio.Business.BasePriorityLevelTable.GetRecords(wc, null, 0, 2);
                if (recList.Length == 0) {
                        throw new Exception(Page.GetResourceValue("Err:NoRecRetrieved", "velnelio"));
                }

                this.DataSource = velnelio.Business.BasePriorityLevelTable.GetRecord(recList[0].GetID().ToXmlString(), true);
        }

        public override void DataBind()
        {
                base.DataBind();

                // Make sure that the DataSource is initialized.
                if (this.DataSource == null) {
                        return;
                }

                // The checksum is taken only when none is held. The value from the first display,
                // restored from view state, stays the baseline that SaveData compares against.
                if (this.DataSource.IsCreated && this.DataSource.GetID().ToXmlString() != this.RecordUniqueId) this.CheckSum = ""; // another record is shown now
                if (this.DataSource.GetCheckSumValue() != null) {
                        if (this.CheckSum == null || this.CheckSum.Trim().Length == 0) {
                                this.CheckSum = this.DataSource.GetCheckSumValue().Value;
                        }
                }
        
                // For the PriorityLevel field, format the value for display as necessary.
                if (this.DataSource.PriorityLevelSpecified) {
                    string formattedPriorityLevel = this.DataSource.Format(velnelio.Business.BasePriorityLevelTable.PriorityLevel);
                    this.PriorityLevel.Text = formattedPriorityLevel;
                } else {
                    this.PriorityLevel.Text = velnelio.Business.BasePriorityLevelTable.PriorityLevel.Format(velnelio.Business.BasePriorityLevelTable.PriorityLevel.DefaultValue);
                }

                // Storing the key here makes the next LoadData fetch by key instead of from the
                // URL.
                this.IsNewRecord = true;
                if (this.DataSource.IsCreated) {
                        this.IsNewRecord = false;
          
                        this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
                }
        }

        /// <summary>
        /// Optimistic concurrency: the record is re-read before any UI value is parsed. A checksum
        /// that differs from the one taken at display time aborts the save with the "changed by
        /// other user" error. If either checksum is null the check is skipped.
        /// </summary>
        public virtual void SaveData()
        {
                this.LoadData();
                if (this.DataSource.GetCheckSumValue() != null && this.CheckSum != null) {
                        if (this.CheckSum != this.DataSource.GetCheckSumValue().Value) {
                                throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "velnelio"));
                        }
                }
                this.Validate();
                this.GetUIData();
                // No write happens when the parsed values equal the stored ones.
                if (this.DataSource.IsAnyValueChanged) {
                        this.DataSource.Save();
                }

                // These flags make PreRender reload and rebind. The blank CheckSum lets DataBind
                // take the checksum of the saved row, so a second save from the same page is not
                // rejected.
                this.DataChanged = true;
                this.ResetData = true;
                this.CheckSum = "";
        }

        public virtual void GetUIData()
        {

                // Update the values in the DataSource object from the UI controls
                this.DataSource.Parse(PriorityLevel.Text, velnelio.Business.BasePriorityLevelTable.PriorityLevel);
        }

        public virtual WhereClause CreateWhereClause()
        {
                // Clears any inner filter left on the table Instance so it cannot narrow this
                // lookup.
                velnelio.Business.PriorityLevelTable.Instance.InnerFilter = null;
                WhereClause wc = new WhereClause();

        // Retrieve the record id from the URL parameter
        string recId = Page.Request.QueryString["PriorityLevel"];
        // Without a PriorityLevel parameter no level is picked yet: the clause stays empty and the
        // first priority level is shown.
        if (recId == null || recId.Length == 0) {
                  return wc;
                }

                System.Web.HttpContext.Current.Session["SelectedID"] = recId;
                // Prepare expression to pass to WhereClause
                if (KeyValue.IsXmlKey(recId)) {
                  KeyValue pkValue = KeyValue.XmlToKey(recId);
                  wc.iAND(velnelio.Business.BasePriorityLevelTable.PriorityID, BaseFilter.ComparisonOperator.EqualsTo, pkValue.GetColumnValue(velnelio.Business.BasePriorityLevelTable.PriorityID).ToString());
                } else {
                  wc.iAND(velnelio.Business.BasePriorityLevelTable.PriorityID, BaseFilter.ComparisonOperator.EqualsTo, recId);
                }
             return wc;
        }

        /// <summary>
        /// The clause built here has no conditions, whatever arguments are passed.
        /// </summary>
        public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
        {
                velnelio.Business.PriorityLevelTable.Instance.InnerFilter = null;
                WhereClause wc = new WhereClause();

                string appRelativeVirtualPath = (string)System.Web.HttpContext.Current.Session["AppRelatvieVirtualPath"];

             return wc;
        }

        // The following method formats the search suggestions appropriately depending on the Suggestions Properties
        // AutoTypeAheadDisplayFoundText, AutoTypeAheadSearch, AutoTypeAheadWordSeparators
        public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, System.Collections.ArrayList resultList)
        {
                // Case-insensitive position of the prefix, or -1 when it is absent.
                int indexFound = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
                string resultItemToDisplay = null;
                // Set when an item qualifies in word-start mode even though the prefix is not at
                // index 0.
                bool markerFound = false;
                bool isAdded=false;


                //Searching for Words that start with the search string

                if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && indexFound != 0)
                {
                   //check if the DB text contains the separator (default = " ") immediately followed by the search string
                   System.Text.RegularExpressions.Regex nonStartingMatch = new System.Text.RegularExpressions.Regex(AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                   //  if there is such a match, get the index of the beginning of that match
                   //  also set the markerFound as this entry is to be included in the Suggestion list
                  if (nonStartingMatch.IsMatch(resultItem))
                  {
                        // Separators are joined into the pattern unescaped, so regex
                        // metacharacters in them act as pattern syntax. The match index is that
                        // of the separator. For "High Priority", prefix "pri" and separator " ",
                        // indexFound becomes 4, the space.
                        indexFound = nonStartingMatch.Match(resultItem).Index;
                        markerFound = true;

                  }

                  // else we will check if there is separator other than a " " before the beginning
                     //     if so, get the index of the beginning of the match and set the marker true
                  if (indexFound >= 0 && resultItem[indexFound].ToString() != " ")
                  {
                     // This pattern allows a run of non-whitespace before the separator, and
                     // indexFound moves to the start of that run.
                     System.Text.RegularExpressions.Regex startingMatch = new System.Text.RegularExpressions.Regex(@"\S*" + AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                     if(startingMatch.IsMatch(resultItem))
                     {
                          indexFound = startingMatch.Match(resultItem).Index; 
                          markerFound = true;

                    }
                  }
                }
           
                // Items that pass none of these tests are not added, and the method returns false.
                if ((indexFound == 0 || markerFound==true || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring")) )
                {
                         //Beginning of the logic for deciding the List Item to display, depending upon the properties AutoTypeAheadDisplayFoundText and AutoTypeAheadSearch
                           System.Text.RegularExpressions.Regex reg, reg3;
                           int segmentLength;
                            
                            //the AutoSearch Result will be the trimmed resultItem, begining at some character before the indexFound and ending at some character after that
                          
                           if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
                           {
                                  // In anywhere mode, \S* pulls indexFound back to the start of
                                  // the word that contains the match.
                                  reg = new System.Text.RegularExpressions.Regex(@"\S*" + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                                   if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && reg.IsMatch(resultItem))
                                   {
                                         indexFound = reg.Match(resultItem).Index;
                                         markerFound = true;                       
                                    }
   
                                   // With columnLength 20 and a 30-character item, a match at 0
                                   // gives 17 characters + "..." and a match at 5 gives "..." + 14
                                   // characters + "...", both 20 long. When the rest fits, the
                                   // result can reach columnLength + 3. A columnLength below 6
                                   // makes Substring throw in the branch below.
                                   if (resultItem.Length - indexFound <= columnLength)
                                   { 
                                           if (indexFound == 0)
                                              resultItemToDisplay = resultItem;
                                           else
                                             resultItemToDisplay = "..." + resultItem.Substring(indexFound, resultItem.Length - indexFound);
                                   }
                                   else
                                   {
                                         if (indexFound == 0)
                                           resultItemToDisplay = resultItem.Substring(indexFound, columnLength - 3) + "...";
                                         else
                                           resultItemToDisplay = "..." + resultItem.Substring(indexFound, columnLength - 6) + "...";
                                   }
                           
                            }
                            //the search result will contain the text in the middle of which the search string will be present
                            //try to place the search in the middle.
                            // if there are not enough charactes to put it in the middle, try to have the string either at the beginning or the end
                           else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
                           {
                                   // segmentLength is half the width. The final branch starts the
                                   // window segmentLength characters before the match. With
                                   // columnLength 20 and a match at 25 in a 60-character item, the
                                   // window is characters 15 to 34, so the match sits 10
                                   // characters in. Items no longer than columnLength are shown
                                   // whole.
                                   segmentLength = columnLength / 2;
                                   if (resultItem.Length <= columnLength)
                                       resultItemToDisplay = resultItem;
                                   else if ((indexFound + prefixText.Length == columnLength)) //if the search string ends exactly at columnLength, do not show anything beginning it
                                         resultItemToDisplay = resultItem.Substring(0, columnLength) + "...";
                                   else if (resultItem.Length - indexFound < (columnLength - segmentLength))
                                        resultItemToDisplay = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
                                   else if (indexFound <= segmentLength)
                                        resultItemToDisplay = resultItem.Substring(0, columnLength) + "...";
                                   else resultItemToDisplay = "..." + resultItem.Substring(indexFound - segmentLength, columnLength) + "...";
                            }

                              // the Search result will have the searchstring at the end
                           else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
                           {                   
                                  // indexFound moves to the first whitespace after the match
                                  // start, or to the item's end, so the shown text ends with the
                                  // whole matched word. A word ending at 30 in a 50-character item
                                  // with columnLength 20 gives "..." + Substring(16, 14) + "...".
                                  reg3 = new System.Text.RegularExpressions.Regex(@"\s", System.Text.RegularExpressions.RegexOptions.IgnoreCase); 
                                  if (reg3.IsMatch(resultItem, indexFound + 1))
                                      indexFound = reg3.Match(resultItem, indexFound + 1).Index;
                                  else indexFound = resultItem.Length;
                                  if (indexFound > resultItem.Length)
                                      indexFound = resultItem.Length;

                                  // When the word ends within the first columnLength characters,
                                  // the text is taken from the start.
                                  if (indexFound <= columnLength)
                                        {
                                                if (indexFound == resultItem.Length)
                                                   resultItemToDisplay = resultItem.Substring(0, indexFound);
                                                else
                                                    resultItemToDisplay = resultItem.Substring(0, indexFound) + "...";
                                        }
                                  else if (indexFound == resultItem.Length)
                                            resultItemToDisplay = "..." + resultItem.Substring(indexFound - (columnLength - 3), columnLength - 3);
                                  else resultItemToDisplay = "..." + resultItem.Substring(indexFound - (columnLength - 6), columnLength - 6) + "...";
                    }

               
              // remove formatting characters, if any from near the beginning and end of the search results.

              
               int indexOfPrefixText = resultItemToDisplay.IndexOf(prefixText, System.StringComparison.InvariantCultureIgnoreCase);
               if (indexOfPrefixText < 0) indexOfPrefixText = 0;
               int indexOfSegregator;
               int indexOfSegregatorFromEnd;
               System.Text.RegularExpressions.Regex reg4, reg5;

               // to see if there is a \n that is before indexOfPrefixText, and after the beginning...Take the result only before it  "Sample\nText"
               reg4 = new System.Text.RegularExpressions.Regex("(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
               // Cuts at the first line break at or after the prefix so only the matched line
               // shows, keeping a trailing "...".
               indexOfSegregator = -1;
               if (reg4.IsMatch(resultItemToDisplay, indexOfPrefixText))
                      indexOfSegregator = reg4.Match(resultItemToDisplay, indexOfPrefixText).Index;
               if (indexOfSegregator > -1)
                {
                       if (resultItemToDisplay.EndsWith("..."))
                              resultItemToDisplay = resultItemToDisplay.Substring(0, indexOfSegregator) + "...";
                       else resultItemToDisplay = resultItemToDisplay.Substring(0, indexOfSegregator);
                }

               // to see if there is a \n that is after indexOfPrefixText, and before the end...Remove it     "SampleText\nMoreSample"
               reg5= new System.Text.RegularExpressions.Regex("(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.RightToLeft);
               // RightToLeft makes the search run leftward from the prefix, finding the last line
               // break before it. Everything up to and including that break is dropped, keeping a
               // leading "...". The match length is added because "\r\n" is two characters.
               indexOfSegregatorFromEnd = -1;
               if (reg5.IsMatch(resultItemToDisplay, indexOfPrefixText))
                   indexOfSegregatorFromEnd = reg5.Match(resultItemToDisplay, indexOfPrefixText).Index;
               if (indexOfSegregatorFromEnd > -1)
               {
                    if (resultItemToDisplay.StartsWith("..."))
                           resultItemToDisplay = "..." + resultItemToDisplay.Substring(indexOfSegregatorFromEnd + reg5.Match(resultItemToDisplay, indexOfPrefixText).Length);
                   else resultItemToDisplay = resultItemToDisplay.Substring(indexOfSegregatorFromEnd + reg5.Match(resultItemToDisplay, indexOfPrefixText).Length);

               }


 
               if(resultItemToDisplay != null)

               {
                // Duplicate texts are skipped, so true means a new entry was added.
                if (!resultList.Contains(resultItemToDisplay))
                {
                    resultList.Add(resultItemToDisplay);
                    isAdded=true;
                }
              }
               }

             return isAdded;
        }
        public virtual void Validate()
        {
        }
        public virtual void Delete()
        {

                // An unsaved record has nothing to delete. Otherwise the key comes from
                // RecordUniqueId, which DataBind sets.
                if (this.IsNewRecord) {
                        return;
                }

                KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
                velnelio.Business.BasePriorityLevelTable.DeleteRecord(pk);
        }

        /// <summary>
        /// Reload and rebind happen only with no page error and only after a refresh, save or
        /// reset. Errors appear as a client-side alert instead of propagating, and the transaction
        /// is ended in every case.
        /// </summary>
        private void Control_PreRender(object sender, System.EventArgs e)
        {
                try {
                        DbUtils.StartTransaction();
                        if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
                                this.LoadData();
                                this.DataBind();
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
                string isNewRecord = (string)this.ViewState["IsNewRecord"];
                // Stored values overwrite the defaults only when non-empty.
                if (isNewRecord != null && isNewRecord.Length > 0) {
                        this.IsNewRecord = Boolean.Parse(isNewRecord);
                }
                string myCheckSum = (string)this.ViewState["CheckSum"];
                if (myCheckSum != null && myCheckSum.Length > 0) {
                        this.CheckSum = myCheckSum;
                }
        }

        protected override object SaveViewState()
        {
                // Written before base.SaveViewState so they are part of the state it returns.
                this.ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
                this.ViewState["CheckSum"] = this.CheckSum;
                return base.SaveViewState();
        }

        /// <summary>
        /// A record counts as new until DataBind finds a created record or view state says
        /// otherwise.
        /// </summary>
        private bool _IsNewRecord = true;
        public virtual bool IsNewRecord
        {
                get {
                        return this._IsNewRecord;
                }
                set {
                        this._IsNewRecord = value;
                }
        }

        private bool _DataChanged = false;
        public virtual bool DataChanged
        {
                get {
                        return this._DataChanged;
                }
                set {
                        this._DataChanged = value;
                }
        }

        private bool _ResetData = false;
        public virtual bool ResetData
        {
                get {
                        return this._ResetData;
                }
                set {
                        this._ResetData = value;
                }
        }

        /// <summary>
        /// Kept in view state, so it survives postbacks and drives LoadData, GetRecord and Delete.
        /// </summary>
        public string RecordUniqueId
        {
                get {
                        return (string)this.ViewState["BasePriorityLevelRecordControl_Rec"];
                }
                set {
                        this.ViewState["BasePriorityLevelRecordControl_Rec"] = value;
                }
        }

        public velnelio.Business.PriorityLevelRecord DataSource
        {
                get {
                        return (velnelio.Business.PriorityLevelRecord)this._DataSource;
                }
                set {
                        this._DataSource = value;
                }
        }
        /// <summary>
        /// Not persisted, so it is null at the start of each request until LoadData runs.
        /// </summary>
        private velnelio.Business.PriorityLevelRecord _DataSource = null;

        private string _checkSum;
        public virtual string CheckSum
        {
                get {
                        return this._checkSum;
                }
                set {
                        this._checkSum = value;
                }
        }
        private int _TotalPages;
        public virtual int TotalPages
        {
                get {
                        return _TotalPages;
                }
                set {
                        _TotalPages = value;
                }
        }

        private int _PageIndex;
        public virtual int PageIndex
        {
                get {
                        return _PageIndex;
                }
                set {
                        _PageIndex = value;
                }
        }
        private bool _DisplayLastPage;
        public virtual bool DisplayLastPage
        {
                get {
                        return _DisplayLastPage;
                }
                set {
                        _DisplayLastPage = value;
                }
        }

        public System.Web.UI.WebControls.TextBox PriorityLevel
        {
                get {
                        // Found by ID on every access, not cached.
                        return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "PriorityLevel");
                }
        }

        public System.Web.UI.WebControls.Literal PriorityLevelLabel1
        {
                get {
                        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "PriorityLevelLabel1");
                }
        }

        public System.Web.UI.WebControls.Literal PriorityLevelTitle
        {
                get {
                        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "PriorityLevelTitle");
                }
        }

        // This method resolves and modifies the redirect URL passed to it.
        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
                velnelio.Business.PriorityLevelRecord rec = null;

                // Lookup failures are ignored here. They only matter when the URL still holds "{"
                // tokens that need record values.
                try {
                        rec = this.GetRecord();
                } catch (Exception ) {
                }
                if (rec == null && url.IndexOf("{") >= 0) {
                        // Throw an exception rather than pass a URL with "{" characters
                        // to the Server.Transfer, as this may cause a dificult to
                        // diagnose problem.
                        throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "velnelio"));
                }

                // First, call the base class to resolve the basic tokens in the Url.
                return ModifyRedirectUrl(url, arg, rec, bEncrypt);
        }

        // Retrieves the PriorityLevelRecord object that this user control is
        // using as its DataSource.  If that object is null, this method attempts
        // to retrieve one using the control's RecordUniqueId value.
        public velnelio.Business.PriorityLevelRecord GetRecord()
        {
                // Return the object if it is already available.
                if (this.DataSource != null) {
                        return this.DataSource;
                } else {
                        // If the RecordUniqueId is available, use it to retreive the object
                        // from the database.
                        if (this.RecordUniqueId != null) {
                                // Reads by key without assigning DataSource, so every call fetches
                                // again.
                                return velnelio.Business.BasePriorityLevelTable.GetRecord(this.RecordUniqueId, true);
                        }
                }
                // Reached when neither a loaded record nor a key is available.
                throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "velnelio"));
        }

        public new BaseApplicationPage Page
        {
                get {
                        // The cast throws InvalidCastException if the hosting page is not a
                        // BaseApplicationPage.
                        return ((BaseApplicationPage)base.Page);
                }
        }

}
}
