// This class is "Generated" and will be overwritten.
// Your customizations should be made in RolesRecordControl.ascx.cs

using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Configuration;
using BaseClasses.Utils;
using velnelio.Business;
using velnelio.Data;


namespace velnelio.UI.Controls.ShowRolesPage
{
/// <summary>
/// Shows a single role. It loads the record named by the Roles query string value and binds its
/// Role and user fields to a literal and a link. It keeps the record key, new-record flag and
/// checksum in view state across postbacks, and it redirects to the edit page or the user page when
/// its buttons are clicked.
/// </summary>
public class BaseRolesRecordControl : BaseApplicationRecordControl
{
        // To customize, override this method in RolesRecordControl.

        public BaseRolesRecordControl()
        {
            // The handlers are wired in the constructor so every instance gets them. The delegates
            // bind to the virtual methods, so subclass overrides of Control_Init and Control_Load
            // are the ones that run.
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            // The PreRender handler is private, so the reload-and-rebind step in Control_PreRender
            // runs whatever a subclass overrides.
            this.PreRender += new EventHandler(Control_PreRender);
        }

        /// <summary>
        /// The child controls are looked up by ID through FindControlRecursively, so these handlers
        /// attach to whichever RolesDialogEditButton and UserId1 controls the markup holds at Init
        /// time.
        /// </summary>
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
            // To customize, override this method in RolesRecordControl.
            // Register Event Handlers (non-composite events)
            this.RolesDialogEditButton.Click += new ImageClickEventHandler(RolesDialogEditButton_Click);
            this.UserId1.Click += new EventHandler(UserId1_Click);
        }

        /// <summary>
        /// Empty hook. Loading and binding happen later, in Control_PreRender through LoadData and
        /// DataBind.
        /// </summary>
        protected virtual void Control_Load(object sender, EventArgs e)
        {
            // To customize, override this method in RolesRecordControl.
        }

        // Read all data from database. To customize, override this method in RolesRecordControl.
        
        public virtual void LoadData()
        {
            // A non-empty RecordUniqueId, restored from view state, takes priority. After the
            // first bind, the record is reread by its stored key rather than through the query
            // string filter.
            if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
                this.DataSource = RolesTable.GetRecord(this.RecordUniqueId, true);
            else {
                // Otherwise the filter is built from the Roles URL parameter. A null filter, or
                // one flagged not to run, leaves a blank, unsaved RolesRecord as the data source
                // and stops here.
                WhereClause wc = this.CreateWhereClause();
                if (wc == null || !wc.RunQuery) {
                    this.DataSource = new RolesRecord();
                    return;
                }
            
                // Retrieve the record and set it to container.

                RolesRecord[] recList = RolesTable.GetRecords(wc, null, 0, 2);
                // When the filter matches nothing, a localized error is thrown. Control_PreRender
                // catches it and shows it as a script alert.
                if (recList.Length == 0)
                  throw new Exception(Page.GetResourceValue("Err:NoRecRetrieved", "velnelio"));
              
                // The first match is read again by its key serialized as XML, which is the same
                // form RecordUniqueId holds.
                this.DataSource = RolesTable.GetRecord(recList[0].GetID().ToXmlString(), true);
            }
        }

        /// <summary>
        /// Copies record values into the display controls, seeds the checksum, and records whether
        /// the data source is already stored, so later postbacks can reload and delete by key.
        /// </summary>
        public override void DataBind()
        {
            base.DataBind();

            // Make sure that the DataSource has been set.
            if (this.DataSource == null)
                return;
                
            // The checksum is only filled when empty. The value from the first bind, restored by
            // LoadViewState, therefore survives rebinds, and SaveData can compare it with the
            // stored record. SaveData clears it afterwards so the next bind takes the new value.
            if (this.DataSource.GetCheckSumValue() != null) {
               if ((this.CheckSum == null) || (this.CheckSum.Trim().Length == 0))
                  this.CheckSum = this.DataSource.GetCheckSumValue().Value;
            }
          
            // For each field, check to see if a value is specified.  If a value is specified,
            // then format the value for display.  If no value is specified, use the default value (formatted).

            if (this.DataSource.RoleSpecified) {
                string formattedValue = this.DataSource.Format(RolesTable.Role);
                // Encoding happens before the length cap, so the 100 limit counts encoded
                // characters. For example, a 130-character value becomes its first 100 encoded
                // characters plus "...", while a 60-character value is shown as it is.
                formattedValue = HttpUtility.HtmlEncode(formattedValue);
                if (formattedValue != null) {
                  int vcLength = formattedValue.Length;
                  if (vcLength > 100) 
                     vcLength = 100;
                     
                  // vcLength is 100 both for values of exactly 100 characters and for longer ones,
                  // so a value of exactly 100 characters also gets the trailing "...".
                  if (vcLength == 100) {
                    formattedValue = 
                      NetUtils.EncodeStringForHtmlDisplay(
                      formattedValue.Substring(0, vcLength));
                    formattedValue = formattedValue + "...";
                  }
                }
                this.Role.Text = formattedValue;
            } else
                this.Role.Text = RolesTable.Role.Format(RolesTable.Role.DefaultValue);
            // A blank result is replaced with a non-breaking space entity, so the literal renders
            // that instead of nothing.
            if (this.Role.Text == null || this.Role.Text.Trim().Length == 0)
                  this.Role.Text = "&nbsp;";	

            // The user value is passed to the UserId1 link text as formatted, with no HTML
            // encoding and no length cap, unlike Role.
            if (this.DataSource.UserId0Specified) {
                string formattedValue;
                formattedValue = this.DataSource.Format(RolesTable.UserId0);
                this.UserId1.Text = formattedValue;
            } else
                this.UserId1.Text = RolesTable.UserId0.Format(RolesTable.UserId0.DefaultValue);

            // Set the record status to updated.
            this.IsNewRecord = true;
          
            // IsNewRecord starts as true on every bind and turns false only for a record that
            // exists in storage. That record's key is then kept in RecordUniqueId so LoadData,
            // GetRecord and Delete can find it on later requests.
            if (this.DataSource.IsCreated)
            {
                this.IsNewRecord = false;
               
                this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
            }

        }

        // Save data to database. To customize, override this method in RolesRecordControl.
        public virtual void SaveData()
        {
            // Reloads the record first, so the checksum comparison below uses the currently stored
            // data rather than the copy bound when the page was rendered.
            this.LoadData();

            // Optimistic concurrency check. If the checksum kept from the first bind differs from
            // the stored record's current checksum, the record changed since it was shown, and the
            // save is refused with a localized error before any UI data is read.
            if (this.DataSource.GetCheckSumValue() != null &&
                this.CheckSum != null && 
                this.CheckSum != this.DataSource.GetCheckSumValue().Value)
                throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "velnelio"));

            // Validate runs before GetUIData. Both are empty hooks here, so subclasses must supply
            // the checks and the copying of field values into DataSource.
            this.Validate();

            this.GetUIData();

            // Save is skipped when no field changed. The flags below are still set, so
            // Control_PreRender reloads and rebinds either way.
            if (this.DataSource.IsAnyValueChanged)
              this.DataSource.Save();
            
            this.DataChanged = true;
            this.ResetData = true;

            // Clearing the checksum lets the next DataBind take the freshly saved record's
            // checksum instead of keeping the stale one.
            this.CheckSum = "";
        }

        // Retrieve data from the UI
        public virtual void GetUIData()
        {
            // To customize, override this method in RolesRecordControl.
        }

          // Create a where clause to filter the "this.DataSource".
          // To customize, override this method in RolesRecordControl.

          public virtual WhereClause CreateWhereClause()
          {
            // Clears any inner filter left on RolesTable.Instance before building this control's
            // clause.
            RolesTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();
            // Compose the WHERE clause consiting of:
            // 1. Static clause defined at design time.
            // 2. User defined filter criteria.
            // 3. Dynamic clause passed in URL.
            string pkValue = null;
                
            // The Roles query string value is required. When it is absent or empty, a localized
            // error is thrown with its {URL} token replaced by "Roles".
            pkValue = Page.Request.QueryString["Roles"];
            if (pkValue == null || pkValue.Length == 0)
              throw new Exception(Page.GetResourceValue("Err:UrlParamMissing", "velnelio").Replace("{URL}", "Roles"));
            // The raw parameter is also stored in session under SelectedID.
            HttpContext.Current.Session["SelectedID"] = pkValue;
            
        
            // The key may arrive either as an XML-serialized key or as a plain ID. The XML form is
            // parsed and its RoleID column value is used, so both forms end up as a RoleID
            // equality test.
            if (KeyValue.IsXmlKey(pkValue)) {
              KeyValue pkValueKey = KeyValue.XmlToKey(pkValue);
              wc.iAND(RolesTable.RoleID, BaseFilter.ComparisonOperator.EqualsTo, pkValueKey.GetColumnValue(RolesTable.RoleID).ToString());
            } else {
              wc.iAND(RolesTable.RoleID, BaseFilter.ComparisonOperator.EqualsTo, pkValue);
            }
            
    
            return wc;
          }
          
          /// <summary>
          /// Search overload for type-ahead. It returns a new clause with no conditions added.
          /// </summary>
          public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
          {
            RolesTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();

            // Compose the WHERE clause consiting of:
            // 1. Static clause defined at design time.
            // 2. User defined filter criteria.
            // 3. Search critiera.
    
            string appRelVirtualPath = (string) HttpContext.Current.Session["AppRelatvieVirtualPath"];

            return wc;
        }
          
        /// <summary>
        /// Builds a display snippet of resultItem around the case-insensitive match of prefixText,
        /// about columnLength characters long, with "..." marking cut text, and adds it to
        /// resultList if it is not already there. Returns true only when an entry was added.
        /// </summary>
        public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
          {
          	
          	// d is the case-insensitive position of the prefix in the item, or -1 when it is not
          	// there. A value of 0 means the item starts with the prefix.
          	int d = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
          	string suggestionItem = null;
          	bool isWordPostionSearch = false;
          	bool returnVal = false;
          	
          	// In word-start mode, a match that is not at position 0 is searched for again right
          	// after a separator. The separator string is inserted into the pattern as regex
          	// syntax, so it must be a valid pattern.
          	if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && d != 0) {
          		// The separators and the prefix together form the pattern; the separators are read
          		// as regex syntax and the prefix as literal text.
          		Regex r = new Regex(AutoTypeAheadWordSeparators+Regex.Escape(prefixText), RegexOptions.IgnoreCase);
          		// On a hit, d moves to the start of the separator match, not to the prefix itself.
          		if ( r.IsMatch(resultItem) ) {
                  d = r.Match(resultItem).Index;
          		  isWordPostionSearch = true;
          		}
          		// When the character at d is not a space, d is widened back over the non-space run
          		// before the separator. For example, with item "foo-bar", separator "-" and prefix
          		// "bar", d first becomes 3 and then 0.
          		if (d >= 0 && !(resultItem[d] == ' ')) {
          			Regex r1 = new Regex(@"\S*"+AutoTypeAheadWordSeparators+Regex.Escape(prefixText), RegexOptions.IgnoreCase);
          			if ( r1.IsMatch(resultItem) ) {
                  		d = r1.Match(resultItem).Index;
          		  		isWordPostionSearch = true;
          			}
          		}
          	}
          	
          	// A suggestion is built when the item starts with the prefix, when a word-position
          	// match was found, or in anywhere mode. In all other cases the method returns false.
          	if (d == 0 || isWordPostionSearch || (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))) {	
          		// At-beginning display: the snippet starts at the match, or in anywhere mode at
          		// the start of the word holding it, and runs to the right.
          		if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring")) {
          			Regex r = new Regex(@"\S*"+Regex.Escape(prefixText), RegexOptions.IgnoreCase);
					// In anywhere mode, d is moved back to the start of the non-space run that
					// ends in the prefix.
					if ( (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring")) &&  r.IsMatch(resultItem) ) {
			                  d = r.Match(resultItem).Index;
          		          	  isWordPostionSearch = true;
					}
          		
          			// Worked example with columnLength 20 and a 50-character item. If d is 10, the
          			// 40 remaining characters don't fit, so the snippet is "..." plus 14
          			// characters plus "...", 20 in total. If d is 0, it is 17 characters plus
          			// "...". A tail that fits is shown whole after "...".
          			if (resultItem.Length - d <= columnLength) {
				        if (d == 0) 
          		  			suggestionItem = resultItem;
          		        else
          		  			suggestionItem = "..." + resultItem.Substring(d, resultItem.Length - d);
          			}
          			else {
				        if (d == 0)
          					suggestionItem = resultItem.Substring(d, columnLength - 3) + "...";
			            else 
          					suggestionItem = "..." + resultItem.Substring(d, (columnLength - 6)) + "...";
   			        }
       		  		
          		}          		
          		else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring")) {
          			// In-middle display: i is half the width, and a window of columnLength
          			// characters is centred on d where possible. With columnLength 20, d 30 and a
          			// 100-character item, the snippet is "..." plus characters 20 to 39 plus
          			// "...". Windows near the start begin at 0, and windows near the end show the
          			// last columnLength characters.
          			int i = columnLength/2;
          		    if (resultItem.Length <= columnLength)
          		  		suggestionItem = resultItem;
          		  	else if (d + prefixText.Length == columnLength)
          		  		suggestionItem = resultItem.Substring(0, columnLength) + "...";	
                    else if (resultItem.Length - d < (columnLength - i))
   	          		  	suggestionItem = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);   	          		  		
          		  	else if (d <= i)
          		  		suggestionItem = resultItem.Substring(0, columnLength) + "...";          		  	     
          		  	else
          		  		suggestionItem = "..." + resultItem.Substring(d - i, columnLength) + "...";
          		}
          		else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring")) {
					// At-end display: d moves to the first whitespace after the match start, which
					// is the end of the matched word, or to the item's end if there is none. The
					// snippet then ends at d.
					Regex r2 = new Regex(@"\s", RegexOptions.IgnoreCase);
					if (r2.IsMatch(resultItem, d + 1)) {
                        d = r2.Match(resultItem, d + 1).Index;
					}
					else {
						d = resultItem.Length;
					}
					if (d > resultItem.Length)
						d = resultItem.Length;
					
					// Example: with item "alpha beta gamma", d at 6 ("beta") and columnLength 20,
					// the whitespace found is at 10, so the snippet is "alpha beta...".
					if (d <= columnLength) {
						if (d == resultItem.Length)
							suggestionItem = resultItem.Substring(0, d);
						else
							suggestionItem = resultItem.Substring(0, d) + "...";
					}
					else {
						// When the end point lies past columnLength, the snippet keeps only the
						// characters just before it. For example, with a 40-character item ending
						// at d 40 and columnLength 20, the result is "..." plus characters 23 to
						// 39.
						if (d == resultItem.Length)
							suggestionItem = "..." + resultItem.Substring(d - (columnLength - 3), columnLength - 3);
						else
							suggestionItem = "..." + resultItem.Substring(d - (columnLength - 6), columnLength - 6) + "...";
					}
          		}
          		
          		// pstn is the prefix position inside the snippet, or 0 if the cut or ellipsis hid
          		// it. The line-break trimming below starts from there, so a multi-line item shows
          		// only the line holding the match.
          		int pstn = suggestionItem.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
          		if (pstn < 0) pstn = 0;
                Regex r3 = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase);
                int newlinesPosition = -1;
                // The snippet is cut at the first line break at or after pstn, and a trailing
                // "..." is kept if there was one.
                if ( r3.IsMatch(suggestionItem, pstn) ) {
                    newlinesPosition = r3.Match(suggestionItem, pstn).Index;
                }
                if (newlinesPosition > -1) {
                  if (suggestionItem.EndsWith("...")) {
					  suggestionItem = suggestionItem.Substring(0, newlinesPosition) + "...";
				  }
                  else {
		          	suggestionItem = suggestionItem.Substring(0, newlinesPosition);
		          }
          		}
                // The right-to-left search finds the last line break before pstn. Everything up to
                // and including it is dropped, and a leading "..." is put back if the snippet had
                // one.
                Regex r4 = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
                int newlinesPosition1 = -1;
                if ( r4.IsMatch(suggestionItem, pstn) ) {
                    newlinesPosition1 = r4.Match(suggestionItem, pstn).Index;
                }
                if (newlinesPosition1 > -1) {
                  if (suggestionItem.StartsWith("...")) {
				    suggestionItem = "..." + suggestionItem.Substring((newlinesPosition1 + r4.Match(suggestionItem, pstn).Length));
				  }
                  else {
		          	suggestionItem = suggestionItem.Substring((newlinesPosition1 + r4.Match(suggestionItem, pstn).Length));
		          }
          		}
          		
          		// Snippets that are already in resultList are not added again, so two items that
          		// shorten to the same text yield one entry, and the later call returns false.
          		if (suggestionItem != null && !resultList.Contains(suggestionItem)) {
          			resultList.Add(suggestionItem);
          			returnVal = true;
          		}
          	}
          	
          	return returnVal;
          }
          
          // Validation. To customize, override this method in RolesRecordControl.
          public virtual void Validate()
          {
            // To customize, override this method in RolesRecordControl.
            
          }

        // Delete data from database. To customize, override this method in RolesRecordControl.
        public virtual void Delete()
        {
            // A record not stored as of the last bind has nothing to delete, so the call does
            // nothing. Otherwise the key kept in RecordUniqueId is parsed and that row is deleted.
            if (this.IsNewRecord) {
              return;
            }
            // Load the record.
            KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
            RolesTable.DeleteRecord(pk);
        }

        private void Control_PreRender(object sender, System.EventArgs e)
        {
            // Reloads and rebinds inside a transaction only on a page refresh, or after SaveData
            // set DataChanged or ResetData, and never once the page has flagged an error. Any
            // failure becomes a script alert, and the transaction is ended in every case.
            try {
                DbUtils.StartTransaction();

                if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
                    this.LoadData();
                    this.DataBind();
                }
            } catch (Exception ex) {
                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
                DbUtils.EndTransaction();
            }
        }

        // To customize, override this method in RolesRecordControl.
        protected override void LoadViewState(object savedState)
        {
            // IsNewRecord and CheckSum round-trip through view state as strings written by
            // SaveViewState. Empty entries leave the fields at their defaults, so a checksum
            // cleared by SaveData comes back as null.
            base.LoadViewState(savedState);
            string isNewRecord = (string)ViewState["IsNewRecord"];
            if (isNewRecord != null && isNewRecord.Length > 0)
                this.IsNewRecord = Boolean.Parse(isNewRecord);
            string myCheckSum = (string)ViewState["CheckSum"];
            if (myCheckSum != null && myCheckSum.Length > 0)
                this.CheckSum = myCheckSum;
        }

        // To customize, override this method in RolesRecordControl.
        protected override object SaveViewState()
        {
            // These entries are written before base.SaveViewState runs, so they are part of the
            // state it returns.
            ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
            ViewState["CheckSum"] = this.CheckSum;
            return base.SaveViewState();
        }

        // To customize, override this method in RolesRecordControl.
        public virtual void RolesDialogEditButton_Click(Object sender, ImageClickEventArgs args)
          {
            // The {PK} token is filled from the current record by ModifyRedirectUrl, first by this
            // control and then by the page. If no record is available, the token causes an
            // exception, the transaction is rolled back and an alert is shown instead of a
            // redirect.
            String url = "../Roles/EditRolesPage.aspx?Roles={PK}";
            
            Boolean nextPageVisited = true;
            string currentPagePath = null;
            string nextPagePath = currentPagePath;

            try {
              DbUtils.StartTransaction();
      	
              // Redirect to Details page
      
              url = this.ModifyRedirectUrl(url, "", false);
              url = this.Page.ModifyRedirectUrl(url, "", false);
              this.Page.CommitTransaction(sender);
            } catch (Exception ex) {
              this.Page.RollBackTransaction(sender);
              nextPageVisited = false;
              this.Page.ErrorOnPage = true;
            
              BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
              DbUtils.EndTransaction();
            }
          
            // The redirect happens only after the transaction has ended, with the page first
            // flagged to save its controls to session.
            if (nextPageVisited) {
                Page.ShouldSaveControlsToSession = true;
                Response.Redirect(url);
            } else if (nextPagePath != null && !nextPageVisited) {
              this.Page.ShouldSaveControlsToSession = true;
              this.Page.CloseWindow(true);
            }
          }

        // To customize, override this method in RolesRecordControl.
        public virtual void UserId1_Click(Object sender, EventArgs args)
          {
            // The token names the FK_Roles_Users foreign key of this control's record, so the link
            // leads to the user row that the role refers to. Token filling, the transaction and
            // error handling follow the same steps as the edit button.
            String url = "../Users/ShowUsersPage.aspx?Users={RolesRecordControl:FK:FK_Roles_Users}";
            
            Boolean nextPageVisited = true;
            string currentPagePath = null;
            
            string nextPagePath = currentPagePath;

            try {
              DbUtils.StartTransaction();
            
              // Redirect to Details page
      
              url = this.ModifyRedirectUrl(url, "", false);
              url = this.Page.ModifyRedirectUrl(url, "", false);
              this.Page.CommitTransaction(sender);
            } catch (Exception ex) {
              this.Page.RollBackTransaction(sender);
              nextPageVisited = false;
              this.Page.ErrorOnPage = true;
             
              BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
              DbUtils.EndTransaction();
            }
          
            if (nextPageVisited) {
                Page.ShouldSaveControlsToSession = true;
                Response.Redirect(url);
            } else if (nextPagePath != null && !nextPageVisited) {
              this.Page.ShouldSaveControlsToSession = true;
              this.Page.CloseWindow(true);
            }
          }

        /// <summary>
        /// True until DataBind sees a stored record. Delete relies on it to skip unsaved records,
        /// and it persists across postbacks through view state.
        /// </summary>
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
        
        private bool _IsNewRecord = true;

        /// <summary>
        /// Set by SaveData. Either this flag or ResetData makes Control_PreRender reload and
        /// rebind. Neither is kept in view state, so both start as false on each request.
        /// </summary>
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
        
        private bool _DataChanged = false;
        private bool _ResetData = false;

        // Use this property to get/set the unique record identifier in the UI.
        public string RecordUniqueId
        {
            get
            {
                // Kept in view state under a class-specific key, so the record key survives
                // postbacks while DataSource does not.
                return (string)ViewState["BaseRolesRecordControl_Rec"];
            }
            set
            {
                this.ViewState["BaseRolesRecordControl_Rec"] = value;
            }
        }

        /// <summary>
        /// Holds the record only for the current request. LoadData repopulates it, and GetRecord
        /// falls back to RecordUniqueId when it is null.
        /// </summary>
        private RolesRecord _DataSource;
        public RolesRecord DataSource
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

        private string _checkSum;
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

        public virtual int TotalPages {
            set {
                _TotalPages = value;
            }
            get {
                return _TotalPages;
            }
          }
        private int _TotalPages = 0;
    
        public virtual int PageIndex {
            set {
                _PageIndex = value;
            }
            get {
                return _PageIndex;
            }
        }
        private int _PageIndex = 0;
        
        public virtual bool DisplayLastPage {
            set {
                _DisplayLastPage = value;
            }
            get {
                return _DisplayLastPage;
            }
        }
        private bool _DisplayLastPage = false;
        
        
            /// <summary>
            /// Each of these accessors searches the control tree by ID on every call and casts the
            /// result. If a control with that ID has another type, the cast throws
            /// InvalidCastException.
            /// </summary>
            public Literal RolesTitle {
              get {
                return ((Literal)(MiscUtils.FindControlRecursively(this, "RolesTitle")));
              }
            }
        
            public ImageButton RolesDialogEditButton {
              get {
                return ((ImageButton)(MiscUtils.FindControlRecursively(this, "RolesDialogEditButton")));
              }
            }
        
            public Literal RoleLabel {
              get {
                return ((Literal)(MiscUtils.FindControlRecursively(this, "RoleLabel")));
              }
            }
        
            public Literal UserIDLabel {
              get {
                return ((Literal)(MiscUtils.FindControlRecursively(this, "UserIDLabel")));
              }
            }
        
            public Literal Role {
              get {
                return ((Literal)(MiscUtils.FindControlRecursively(this, "Role")));
              }
            }
        
            public LinkButton UserId1 {
              get {
                return ((LinkButton)(MiscUtils.FindControlRecursively(this, "UserId1")));
              }
            }
        

        /// <summary>
        /// Errors from GetRecord are swallowed. A missing record only matters when the URL still
        /// holds a "{" token to fill, in which case a localized error is thrown. Otherwise the URL
        /// is passed on with a null record.
        /// </summary>
        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
            RolesRecord rec = null;

            try {
                rec = this.GetRecord();
            } catch (Exception) {
            }
            
            if (rec == null && url.IndexOf("{") >= 0) {
                // Localization.
                throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "velnelio"));
            }

            return this.ModifyRedirectUrl(url, arg, rec, bEncrypt);

        }

        /// <summary>
        /// Prefers the bound DataSource, falls back to rereading the record by RecordUniqueId, and
        /// throws a localized error when neither is available.
        /// </summary>
        public RolesRecord GetRecord()
        {

            if (this.DataSource != null) {
                return this.DataSource;
            }
            
            if (this.RecordUniqueId != null) {
                return RolesTable.GetRecord(this.RecordUniqueId, true);
            }
            
            // Localization.
            throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "velnelio"));

        }
        
        /// <summary>
        /// Hides Control.Page with a cast to BaseApplicationPage, so this control must be placed on
        /// such a page or the cast throws.
        /// </summary>
        public new BaseApplicationPage Page
        {
            get {
                return ((BaseApplicationPage)base.Page);
            }
        }
}
  

}
