using System;
using System.Collections;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Drawing.Imaging;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Web.UI.WebControls;
using BaseClasses.Utils;

using testing;
using testing.Business;
using testing.Data;
using testing.UI;

namespace testing.UI.Controls.EditStatusPage
{
	#region "BaseStatusRecordControl Class"

	/// <summary>
	/// Provides an interface for the logic to manipulate the Status SQL table.
	/// 
	///   - This class is inherited by the StatusRecordControl class to provide the application-specific logic.
	/// 
    ///   - It contains properties to reference the Status and StatusID <see cref="System.Web.UI.WebControls.TextBox"/> controls on the <see cref="EditStatusPage.StatusRecordControl"/>.
    ///   - It contains properties to reference the StatusIDLabel, StatusLabel and StatusTitle <see cref="System.Web.UI.WebControls.Literal"/> controls on the <see cref="EditStatusPage.StatusRecordControl"/>.
    ///   - If the record is loaded with data, then the DataSource property will contain the record object.  This object is defined in the <see cref="testing.Business.StatusRecord"/> class.
	/// </summary>
	public class BaseStatusRecordControl : BaseApplicationRecordControl
	{
        #region "Constructor"
        
        /// <summary>
        /// The handlers are attached in the constructor so they are in place before Init fires.
        /// </summary>
        public BaseStatusRecordControl()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }

        #endregion

        #region "Event Handlers"

        /// <summary>
        /// Empty hook for subclasses to override.
        /// </summary>
        protected virtual void Control_Init(object sender, EventArgs e)
        {
        }

        protected virtual void Control_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The reload is wrapped in a transaction that is always ended in finally, even after an
        /// error. Errors are shown to the user as a script alert and not rethrown.
        /// </summary>
        private void Control_PreRender(object sender, EventArgs e)
        {
            // Reload and rebind the data when the page is refreshed or the data has changed.
            try
            {
                DbUtils.StartTransaction();
                // When the page has an error, the reload is skipped so the user's entered text is
                // not replaced by stored values. DataChanged and ResetData are set by SaveData to
                // force a rebind after a save.
                if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
                {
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

		/// <summary>
		///		Loads the data record as required.
		/// </summary>
		public virtual void LoadData()
		{
			// The key kept in view state, set by DataBind once the record exists, takes priority
			// over the query string on postbacks.
			if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
			{
				// This page was linked to from another page and is supposed to show information
				// about a single record in the Status table.
				// The RecordUniqueId was passed in the querystring and represents the
				// primary key of the record that needs to be shown on this page.
	            this.DataSource = StatusTable.GetRecord(this.RecordUniqueId, true);
				return;
			}

			// CreateWhereClause throws when the "Status" parameter is missing. A subclass override
			// that returns null, or a clause with RunQuery false, gets a blank new record instead.
			WhereClause wc = this.CreateWhereClause();
			if (wc == null || !wc.RunQuery)
			{
				// This Edit/Detail/Delete page has been displayed without
				// any parameter information passed to it. Usually, this means that
				// the user wants to add a new record to the Status.
				this.DataSource = new StatusRecord();
			}
			else 
			{
				StatusRecord[] recList = StatusTable.GetRecords(wc, null, 0, 2);
				// A query that matches nothing is an error, not a new blank record. Only the first
				// match is used.
				if (recList.Length == 0)
				{
					throw new Exception(Page.GetResourceValue("Err:NoRecRetrieved", "testing"));
				}
				StatusRecord rec = (StatusRecord)recList[0];

		        // The match is loaded again by its key, so DataSource is obtained the same way as
		        // on the RecordUniqueId path.
		        this.DataSource = StatusTable.GetRecord(rec.GetID().ToXmlString(), true);
			}
		}

		/// <summary>
		///		Bind the data source to the controls.
		/// </summary>
		public override void DataBind()
		{
            base.DataBind();

			// Make sure that the DataSource is initialized.
			if (this.DataSource == null)
			{
				return;
			}

			// The checksum is captured only while CheckSum is empty. The value from the first
			// display therefore survives postbacks through view state, and SaveData can compare it
			// against the current row.
			if (DataSource.GetCheckSumValue() != null)
			{
				if (this.CheckSum == null || this.CheckSum.Trim().Length == 0)
				{
					this.CheckSum = DataSource.GetCheckSumValue().Value;
				}
			}

			// For each field, check to see if a value is specified.  
			// If a value is specified, then format the value for display.  
			// If no value is specified, then format the null value for display.
            
  			if (this.DataSource.StatusSpecified)
 			{
				string formattedValue = this.DataSource.Format(StatusTable.Status);
				this.Status.Text = formattedValue;
			}
			else
			{
				// When a field has no value, the column's default is formatted and shown instead.
				this.Status.Text = StatusTable.Status.Format(StatusTable.Status.DefaultValue);
			}
			
  			if (this.DataSource.StatusIDSpecified)
 			{
				string formattedValue = this.DataSource.Format(StatusTable.StatusID);
				this.StatusID.Text = formattedValue;
			}
			else
			{
				this.StatusID.Text = StatusTable.StatusID.Format(StatusTable.StatusID.DefaultValue);
			}
			
            // A record counts as new until the store reports it created. The key is kept then so
            // later postbacks and Delete can find the row.
            this.IsNewRecord = true;
            if (((BaseRecord)this.DataSource).IsCreated)
            {
                this.IsNewRecord = false;
                this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
            }

		}

		/// <summary>
		///		Saves the data record as required.
		/// </summary>
		public virtual void SaveData()
		{
            // 1. Load the existing record from the database. Since we save the record using the UpdateRecord
            // method, we need to make sure that the record object is in sync with the record in the database.
            this.LoadData();

			// If the stored row's checksum no longer matches the one captured at display, the save
			// stops before any UI value is copied. The check is skipped when either checksum is
			// null.
			if (DataSource.GetCheckSumValue() != null && this.CheckSum != null && 
				this.CheckSum != DataSource.GetCheckSumValue().Value)
			{
				throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "testing"));
			}
				
			// 2. Validate the data.  Override in the final class to add additional validation.
            Validate();

            // 3. Set the values in the record with data from UI controls.  Override in the final class if you need a custom mapping.
            GetUIData();

			// 4. Save in the database.
            // We should not save the record if the data did not change. This
            // will save us a database hit and avoid triggering any database triggers.
            if (this.DataSource.IsAnyValueChanged)
            {
                // Save the record to the database
				this.DataSource.Save();
			}
			// These flags make PreRender reload and rebind the saved row. Clearing CheckSum lets
			// DataBind capture the new checksum; keeping the old one would make the next save
			// report a change by another user.
			this.DataChanged = true;
			this.ResetData = true;
			this.CheckSum = "";
	   }

		/// <summary>
		///		Sets the record control's data record values based on the UI controls.
		/// </summary>
		public virtual void GetUIData()
		{
			this.DataSource.Parse(this.Status.Text, StatusTable.Status);
			this.DataSource.Parse(this.StatusID.Text, StatusTable.StatusID);
		}

		/// <summary>
		///		Creates a where clause for the Status table retrieving data related to the data passed via the URL.
		/// </summary>
		public virtual WhereClause CreateWhereClause()
		{
			// InnerFilter belongs to the shared singleton table, so it is cleared before each
			// clause is built.
			StatusTable.Instance.InnerFilter = null;
			WhereClause wc = new WhereClause();
			// Create a where clause based on the keys passed in via the url, and store it in the session.
			String StatusIDString = Page.Request.QueryString["Status"];
			if (StatusIDString == null || StatusIDString.Length == 0)
            {
				// A missing or empty "Status" parameter throws, with the parameter name put in
				// place of {URL}.
				throw new Exception(Page.GetResourceValue("Err:UrlParamMissing", "testing").Replace("{URL}", "Status"));
			}
			
  			// Store this record ID in session storage in case we need it later.
  			HttpContext.Current.Session["SelectedID"] = StatusIDString;

			// The parameter may be an XML key, as produced by ToXmlString, or a plain ID. Either
			// way it becomes StatusID = value.
			if (KeyValue.IsXmlKey(StatusIDString))
			{
				KeyValue pkStatusID = KeyValue.XmlToKey(StatusIDString);
				wc .iAND(StatusTable.StatusID, BaseFilter.ComparisonOperator.EqualsTo, pkStatusID.GetColumnValue(StatusTable.StatusID).ToString());
			}
			else
			{
				wc .iAND(StatusTable.StatusID, BaseFilter.ComparisonOperator.EqualsTo, StatusIDString);
			}
			return wc;
		}


        /// <summary>
        ///   This method is called from the auto-type-ahead functionality
        /// of list-of-values page.
        /// </summary>
        /// <param name="searchText">
        ///   The text typed by the user into the Search field.
        /// </param>
        /// <param name="fromSearchControl">
        ///   To indicate that the function is called from the AutoTypeAhead extener.
        /// </param>
		public virtual WhereClause CreateWhereClause(String searchText, String fromSearchControl, String AutoTypeAheadSearch, String AutoTypeAheadWordSeparators)
		{
			StatusTable.Instance.InnerFilter = null;
			WhereClause wc = new WhereClause();

			return wc;
		}


        /// <summary>
        /// Formats the search results for special characters.
        /// </summary>
        /// <param name="prefixText">
        /// The text typed by the user into the Search field.
        /// </param>
        /// <param name="resultItem">
        /// A result item from which the found text is to be highlighted.
        /// </param>
        /// <param name="columnLength">
        /// Denotes the length of the display column for the found items.
        /// </param>
        /// <param name="AutoTypeAheadDisplayFoundText">
        /// The string holds AutoTypeAheadDisplayFoundText setting from app.srcml file.
        /// </param>
        /// <param name="autoTypeAheadSearch">
        /// The string holds AutoTypeAheadSearch setting from app.srcml file.
        /// </param>
        /// <param name="AutoTypeAheadWordSeparators">
        /// The string holds AutoTypeAheadWordSeparators settings from app.srcml file.
        /// </param>
        /// <param name="resultList">
        /// The ArrayList holding the found items.
        /// </param>
        /// <returns>
        ///  The boolean value denoting whether the result items are added to the ArrayList.
        /// </returns>
        public virtual bool FormatSuggestions(String prefixText, String resultItem, int columnLength, String AutoTypeAheadDisplayFoundText, String autoTypeAheadSearch, String AutoTypeAheadWordSeparators, ArrayList resultList)
        {

            // Case-insensitive position of the typed text in the item, or -1 when it does not
            // occur.
            int start = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
            String displayedText = null;
            bool searchStringMatchesMiddleWordInString = false;
            bool resultItemAdded = false;

            if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring"))
            {   //by defautl set to WordsStartingWithSearchString
                if (start != 0)
                {  // search string is not at beginning of string
                    // AutoTypeAheadWordSeparators is inserted as regex text without escaping, so
                    // it must be a valid pattern fragment. Only the typed text is escaped.
                    Regex regex = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);

                    if (regex.IsMatch(resultItem))
                    {
                        // match against custom word separator, hence found string in the middle of word
                        start = regex.Match(resultItem).Index;
                        searchStringMatchesMiddleWordInString = true;
                    }
                    if (start >= 0 && resultItem[start].ToString() != " ")
                    {
                        // match is not against custom word separator
                        // try searching for space before the prefix string
                        Regex regex1 = new Regex(@"\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                        if (regex1.IsMatch(resultItem))
                        {
                            // found string in the middle of word searching for space before search string
                            start = regex1.Match(resultItem).Index;
                            searchStringMatchesMiddleWordInString = true;
                        }
                    }
                }
            }

            // An item is kept only if the text is at the start, follows a separator, or the mode
            // is "anywhereinstring". Otherwise nothing is added and false is returned.
            if ((start == 0) || searchStringMatchesMiddleWordInString || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
            {   //if prefix search matches found, otherwise it is skipped
                //need to get the prefix word
                Regex regex;
                int displayTextLength;
                Regex spaceRegex;

                //display found text setting is set to highlight at the beginning of the matched string
                if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
                {   // to find the prefix word
                    // \S* moves the start back to the beginning of the word holding the match. For
                    // example, "red apple" with "ppl" gives start 4.
                    regex = new Regex(@"\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                    if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && regex.IsMatch(resultItem))
                    {
                        // to get the exact index of the match
                        start = regex.Match(resultItem).Index;
                        searchStringMatchesMiddleWordInString = true;
                    }

                    // The "..." markers count toward columnLength when the item is truncated. For
                    // example, with columnLength 20 and a 30-character item: start 0 shows 17
                    // characters plus "...", and start 5 shows "..." plus 14 characters plus
                    // "...". This branch needs columnLength of at least 6.
                    if ((resultItem.Length - start) <= columnLength)
                    {
                        if (start == 0)
                        {
                            displayedText = resultItem;
                        } //end if start is 0
                        else
                        {
                            displayedText = "..." + resultItem.Substring(start, (resultItem.Length - start));
                        } //end if start is not 0
                    } //end if part of the resultset to be displayed is less than the columnlength
                    else if (start == 0)
                    {   //truncate results to columnlength from the beginning of the string
                        displayedText = resultItem.Substring(start, (columnLength - 3)) + "...";
                    }
                    else //truncate results to columnlength
                    {
                        displayedText = "..." + resultItem.Substring(start, (columnLength - 6)) + "...";
                    }
                } //end if auto-complete text is to be displayed from the beginning of the found string
                else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
                {
                    // Middle display centres the match in a window of columnLength characters;
                    // half a column is 10 when columnLength is 20.
                    displayTextLength = (columnLength / 2);
                    //display found text setting is set to highlight at the middle of the found string
                    if (resultItem.Length <= columnLength)
                    {
                        displayedText = resultItem;
                    } //end if resultset is less than the length provided
                    else if ((start + prefixText.Length) == columnLength)
                    {   //if found string is the last word in the result string
                        displayedText = resultItem.Substring(0, columnLength) + "...";
                    } //end if found string is the last word in the result string
                    else if ((resultItem.Length - start) < (columnLength - displayTextLength))
                    {   //to prevent the found string break from the middle of the word
                        displayedText = "..." + resultItem.Substring((resultItem.Length - columnLength), columnLength);
                    } //end if distance between found string and end of the result string is less than columnlength/2
                    else if (start <= (displayTextLength))
                    {   //to prevent the found string break from the middle of the word
                        // When the match lies in the first half column, the item is shown from its
                        // beginning.
                        displayedText = resultItem.Substring(0, columnLength) + "...";
                    } //end if distance between found string and start of the result string is less than columnlength/2
                    else
                    {   //truncate results to columnlength by finding the columnlength/2 display text from found string
                        //and search text with columnlength appended
                        displayedText = "..." + resultItem.Substring((start - displayTextLength), columnLength) + "...";
                    }
                }//end if AutoTypeAhead text is set to beDisplayedInMiddle
                else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
                {
                    // End display moves start to the first whitespace after the match, or to the
                    // end of the string. For example, "red apple pie" with "app" gives start 9 and
                    // shows "red apple..." if columnLength is at least 9.
                    spaceRegex = new Regex("\\s", RegexOptions.IgnoreCase);

                    //retrieve the end index of the search string to find the end index
                    if (spaceRegex.IsMatch(resultItem, (start + 1)))
                    {   // found string in the middle of word
                        start = spaceRegex.Match(resultItem, (start + 1)).Index;

                    } //end if search string is in the middle of the word
                    else
                    {
                        start = resultItem.Length;
                    } //end if search string is the last word in the sentence

                    // limiting the start with resultItem length  
                    if (start > resultItem.Length)
                    {
                        start = resultItem.Length;
                    }

                    if (start <= columnLength)
                    {
                        //need not be truncated
                        if (start == resultItem.Length)
                        {
                            displayedText = resultItem.Substring(0, start);
                        } //end if the ending index is the end of the sentence
                        else
                        {
                            displayedText = resultItem.Substring(0, start) + "...";
                        }
                        //end if the ending index is not the end of the sentence
                    } //end if length of the string upto the end of the prefixstring is less than columnlength
                    else if (start == resultItem.Length)
                    {   //search string is the last word in the sentence
                        // Shows the last columnLength - 3 characters, ending at the end of the
                        // item.
                        displayedText = "..." + resultItem.Substring(start - (columnLength - 3)
                        , columnLength - 3);
                    }//end if resultitem is truncated with columnlength and starting index is at the end of the resultitem
                    else
                    {   //truncate results to columnlength based on the indices calculated
                        // Shows columnLength - 6 characters ending at the end of the matched word,
                        // with "..." on both sides.
                        displayedText = "..." + resultItem.Substring((start - (columnLength - 6)), columnLength - 6) + "...";
                    }//end if resultitem is truncated with columnlength and starting and ending indices are calculated based
                    // on the values from AutoTypeAheadSearchTextString in application settings file
                }//end if auto-type-ahead text is to be displayed from the end of found string 

                // to avoid the record terminating proceeding from the found setting
                int FoundIndex = displayedText.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
                if (FoundIndex < 0) FoundIndex = 0;
                // A multi-line value is cut at the first CRLF or LF after the match, so only the
                // line holding the match is shown. A trailing "..." is kept.
                Regex regex1 = new Regex(@"(" + "\x0D" + "\x0A" +"|" +"\x0A" + ")", RegexOptions.IgnoreCase);
                int recordTerminatorIndex = -1;
                if(regex1.IsMatch(displayedText, FoundIndex))
                {
                    recordTerminatorIndex= regex1.Match(displayedText, FoundIndex).Index;
                }

                if (recordTerminatorIndex > -1)
                {
                    if (displayedText.EndsWith("..."))
                    {
                        displayedText = displayedText.Substring(0, recordTerminatorIndex) + "...";
                    }
                    else
                    {
                        displayedText = displayedText.Substring(0, recordTerminatorIndex);
                    }
                }

                // to trackdown and exclude the record terminator values from the start of the result item
                Regex regex2 = new Regex(@"(" + "\x0D" + "\x0A" + "|" + "\x0A" + ")", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
                // Scanning right to left from the match, everything up to and including the
                // nearest earlier line break is dropped. A leading "..." is kept.
                int TerminatorFirstIndex = -1;
                if (regex2.IsMatch(displayedText, FoundIndex))
                {
                    TerminatorFirstIndex = regex2.Match(displayedText, FoundIndex).Index;
                }

                if (TerminatorFirstIndex > -1)
                {
                    if (displayedText.StartsWith("..."))
                    {
                        displayedText = "..." + displayedText.Substring(TerminatorFirstIndex + (regex2.Match(displayedText, FoundIndex).Length));
                    }
                    else
                    {
                        displayedText = displayedText.Substring(TerminatorFirstIndex + (regex2.Match(displayedText, FoundIndex).Length));
                    }
                }
                // adding the result to the result list
                if (displayedText != null && (!resultList.Contains(displayedText)))
                {
                    resultList.Add(displayedText);
                    resultItemAdded = true;
                }
            }//end if result contains the prefix text
            return resultItemAdded;
        }

		/// <summary>
		///		Validates the data.  Override in the final class to add validation.
		/// </summary>
		public virtual void Validate()
		{
		}

        #endregion

        #region "Public Properties"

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
				return this._DataChanged;
            }
            set
            {
				this._DataChanged = value;
            }
        }
        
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
				// Kept in view state so the record key survives postbacks. LoadData prefers it
				// over the query string.
				return (string)this.ViewState["BaseStatusRecordControl_Rec"];
			}
			set
			{
				this.ViewState["BaseStatusRecordControl_Rec"] = value;
			}
		}
		
        public StatusRecord DataSource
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
        

		
  		/// <summary>
		/// Returns Status control
		/// </summary>
		public System.Web.UI.WebControls.TextBox Status
		{
			get
			{
                // Each access searches the control tree again. The cast throws if the control
                // found under this ID is of another type.
                return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "Status");
			}
		}
  		/// <summary>
		/// Returns StatusID control
		/// </summary>
		public System.Web.UI.WebControls.TextBox StatusID
		{
			get
			{
                return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "StatusID");
			}
		}
  		/// <summary>
		/// Returns StatusIDLabel control
		/// </summary>
		public System.Web.UI.WebControls.Literal StatusIDLabel
		{
			get
			{
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "StatusIDLabel");
			}
		}
  		/// <summary>
		/// Returns StatusLabel control
		/// </summary>
		public System.Web.UI.WebControls.Literal StatusLabel
		{
			get
			{
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "StatusLabel");
			}
		}
				/// <summary>
		/// Returns StatusTitle control
		/// </summary>
		public System.Web.UI.WebControls.Literal StatusTitle
		{
			get
			{
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "StatusTitle");
			}
		}					
  		#endregion

		#region "Modify Redirect Url Methods"
	
		/// <summary>
		/// Call this function to modify the url before a redirect.  
		/// If the url contains tokens, then they will get replaced with the appropriate query string
		/// </summary>
		public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
		{
			StatusRecord rec = null;

			try 
			{
	            // Lookup errors are ignored here. A missing record matters only when the URL holds
	            // {tokens}, which need record values.
	            rec = this.GetRecord();
			}
			catch (Exception) {}
			
			if (rec == null && url.IndexOf("{") >= 0)
			{
				// Token was found in the URL, but the record could not be retrieved from the 
				// data source.
				throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "testing"));
			}				
				
			return ModifyRedirectUrl(url, arg, rec, bEncrypt);
		}
		#endregion
		
		#region "GetRecord"
		
		/// <summary>
		/// This method is called by ModifyRedirectUrl.  It's used to retrieve the record object used by the control
		/// </summary>
		/// <returns>The record of the control</returns>
		public StatusRecord GetRecord()
		{
			// The order is: the loaded DataSource, then a reload by the stored key, then an error.
			if (this.DataSource != null)
			{
				return this.DataSource;
			}
			
			if (this.RecordUniqueId != null) 
			{
				return StatusTable.GetRecord(this.RecordUniqueId, true);
			}
			
			throw new Exception(Page.GetResourceValue("Err:RetrieveRec" ,"testing"));
		}
		#endregion

		#region "Retrieves the Page instance"
		
		public BaseApplicationPage Page
		{
			get
			{
				// The hosting page must derive from BaseApplicationPage, or this cast throws
				// InvalidCastException.
				return (BaseApplicationPage)base.Page;
			}
		}
		#endregion
		
		#region "Protected Members"
		
		protected override object SaveViewState()
		{
			// Save UI values to ViewState
			this.ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
			// CheckSum must survive postbacks so SaveData can compare against the checksum
			// captured when the form was first shown.
			this.ViewState["CheckSum"] = this.CheckSum;
			return base.SaveViewState();
		}
		
		protected override void LoadViewState(object savedState)
		{
			// Load view state
			base.LoadViewState(savedState);
			string tmp;

			tmp = (string)this.ViewState["IsNewRecord"];
			// A missing or empty value leaves the defaults: IsNewRecord true and CheckSum null. A
			// null CheckSum turns off the change check in SaveData.
			if (tmp != null && tmp.Length > 0)
			{
				this.IsNewRecord = Boolean.Parse(tmp);
			}
			tmp = (string)this.ViewState["CheckSum"];
			if (tmp != null && tmp.Length > 0)
			{
				this.CheckSum = tmp;
			}
		}
		

		private bool _IsNewRecord = true;
		private bool _DataChanged = false;
		private bool _ResetData = false;
        private StatusRecord _DataSource = null;
        private String _checkSum = null;
        private int _TotalPages = 0;
        private int _PageIndex = 0;
        private bool _DisplayLastPage = false;
		#endregion

        #region "Utility Functions"
		
        ///<summary>
        /// Delete Method
        ///</summary> 
        public virtual void Delete()
        {
            // A new record has no stored row yet, so Delete does nothing.
            if (this.IsNewRecord) 
            {
                return;
            }

            // The key is the XML form that DataBind stored in view state.
            KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);

            StatusTable.DeleteRecord(pk);
        }
		#endregion
	}
	#endregion

	#region "StatusRecordControl Class"
	
	/// <summary>
	///   Encapsulates the UI of the Edit, Detail, Add and Delete pages for  the Status table.
	///   
	///   - This control is used by the pages that are accessed from the list pages.
	///   - The control contains object handlers to represent each UI component.
	///   - The class contains event handlers for the ASPX page events and also the events of the components on the ASPX page.
	///   - The object handlers and the events can be overridden in the user-defined partial class.
	/// </summary>
	public class StatusRecordControl : BaseStatusRecordControl
	{
		#region "Public Properties"
        #endregion
	}
	#endregion
}
