/*
 * Loads one Status row, shows its Status and StatusID values in text boxes, and writes edits back
 * to the table. On each PreRender, inside a database transaction, LoadData picks the record and
 * DataBind fills the text boxes. LoadData tries the XML key kept in view state first, then a
 * filter built from the "Status" query parameter, and otherwise uses a blank record. SaveData
 * reloads the row, compares the checksum kept in view state with the current one to catch edits by
 * another user, validates, parses the text boxes into the record and saves it. It then sets the
 * flags that make the next PreRender re-bind. FormatSuggestions separately builds shortened
 * display strings for type-ahead lists.
 */
#region Using directives

using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text.RegularExpressions;

using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Web.UI.WebControls;

using testing.Business;
using testing.Data;
using testing.UI;
using testing.UI.Controls.AddStatusPage;

#endregion

namespace testing.UI.Controls.AddStatusPage
{
public class BaseStatusRecordControl : BaseApplicationRecordControl
{
        /// <summary>
        /// Hooks up the lifecycle handlers; PreRender is the one that does the loading and binding.
        /// </summary>
        public BaseStatusRecordControl()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }

        /// <summary>
        /// Empty hook; a derived class can override it to run code at Init.
        /// </summary>
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
            
        }

        protected virtual void Control_Load(object sender, EventArgs e)
        {
        }

        // To customize, override this method in StatusRecordControl.
        public virtual void LoadData()
        {
            
            // A stored key wins over the query string, so postbacks keep showing the record that
            // was bound earlier.
            if(this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
            {
                this.DataSource = StatusTable.GetRecord(this.RecordUniqueId, true);
                return;
            }
          
            WhereClause wc =  this.CreateWhereClause();
            // With no "Status" query parameter CreateWhereClause returns null, and the control
            // binds to a new blank record for insert.
            if(wc == null || !wc.RunQuery)
            {
                this.DataSource = new StatusRecord();
                
                return;
            }
            
            // Retrieve the record from the database.
            StatusRecord[] recList = StatusTable.GetRecords(wc, null, 0, 2);
            if (recList.Length == 0) 
            {
                // An id that matches no row is an error rather than a fallback to a blank record.
                throw new Exception(Page.GetResourceValue("Err:NoRecRetrieved", "testing"));
            }

            // Only the first returned record is used.
            this.DataSource = (StatusRecord)BaseRecord.Copy(recList[0], false);
        }
        
        public override void DataBind() 
        {   
            // Base binding runs first; a null DataSource then leaves the text boxes as they are.
            base.DataBind();
      
            // Make sure that the DataSource is initialized.
            if (this.DataSource == null) 
            {
                return;
            }
          
            // Format the fields for display
      
            if (this.DataSource.GetCheckSumValue() != null)
            {
              // The checksum is taken only while CheckSum is empty, so the value from the first
              // display, restored from view state, survives later binds and SaveData can compare
              // against it; SaveData clears it so the saved row's checksum is taken next.
              if(this.CheckSum == null || this.CheckSum.Trim().Length == 0)
                this.CheckSum = this.DataSource.GetCheckSumValue().Value;
            }
            
            
            // A field not set on the record, as on a new blank record, shows the column's
            // formatted default value instead.
            if (this.DataSource.StatusSpecified)
            {
                    string formattedValue = this.DataSource.Format(StatusTable.Status);
                    this.Status.Text = formattedValue;
            }
            else
            {
                    // Format the default value
                    this.Status.Text = StatusTable.Status.Format(StatusTable.Status.DefaultValue);
            }
            if (this.DataSource.StatusIDSpecified)
            {
                    string formattedValue = this.DataSource.Format(StatusTable.StatusID);
                    this.StatusID.Text = formattedValue;
            }
            else
            {
                    // Format the default value
                    this.StatusID.Text = StatusTable.StatusID.Format(StatusTable.StatusID.DefaultValue);
            }
            
            
            // Only a record that already exists in the database clears IsNewRecord and stores its
            // key as XML, which later LoadData and Delete calls rely on.
            this.IsNewRecord = true;
            if(this.DataSource.IsCreated)
            {
                this.IsNewRecord = false;
                this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
            }
        }

        // To customize, override this method in StatusRecordControl.
        public virtual void SaveData() 
        {
            // 1. Load the existing record from the database. Since we save the record and not the table
            this.LoadData();
          
            // 3. Validate the data.  Override in StatusRecordControl to add custom validation.
            // The validation is done in SaveData since it is invoked from both Insert and Save.  This validation
            // is for system-defined requireness, such as maxlength.  Additional "business logic" validation
            // can be added to StatusRecordControl.Validate or to the override of ControlAction for either
            // the Insert or Save button.
				    
            //If CheckSum provided, check against the actual value in database
            if(this.DataSource.GetCheckSumValue() != null)
            {
              // A null CheckSum skips the check; a differing value means the row changed since it
              // was displayed, and the save stops before anything is written.
              if(this.CheckSum != null && this.CheckSum != this.DataSource.GetCheckSumValue().Value)
              {
              	throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser","testing"));
              }
            }
            
            // Previously this method used to call "Validate" method. Now we have introduced "IValidation" interface.
            // This would automatically call "Validate" method of the record class.
            // In the earlier release, the Validate method of Base would not get called as the methods are not virtual.
            
            // For custom validation, override the method Validate()in StatusRecordControl;
            this.Validate();

            // Must follow LoadData so the typed values overwrite the freshly loaded record.
            this.GetUIData();

            

            
            
            

            
            
            
            // The record is written only when parsing actually changed a value.
            if (this.DataSource.IsAnyValueChanged)
            {
            	this.DataSource.Save();
            }

            // These flags make Control_PreRender reload and re-bind after the save; clearing
            // CheckSum lets DataBind capture the saved row's checksum.
            this.DataChanged = true;
            this.ResetData = true;
            this.CheckSum = "";
            
        }

        public virtual void GetUIData()
        {
            // If the table has any fields of type Virtual or Aggregate, then, we need to retrieve 
            // values of those fields into the temporary IRecord since LoadData() did not retrieve the
            // values of Virtual and Aggregate fields.  The temp record is then used to load the dataSource
            // with updated data
            bool blankRecordRequired = false;
            // When no aggregate column exists, the record loaded by LoadData is kept and updated
            // in place.
            foreach(BaseColumn col in testing.Business.StatusRecord.TableUtils.TableDefinition.Columns)
            {
              if(col.ColumnType == BaseColumn.ColumnTypes.Aggregate)
                  blankRecordRequired = true;
            }

            if(blankRecordRequired)
              this.DataSource = new testing.Business.StatusRecord();
            
            // Each text box's text is converted to the column's value on DataSource.
            this.DataSource.Parse(this.Status.Text, StatusTable.Status);
            this.DataSource.Parse(this.StatusID.Text, StatusTable.StatusID);

            

            
            
            

            
            
            
        }

        public virtual WhereClause CreateWhereClause()
        {
            
            //Clear the Table InnerJoin Filter
            testing.Business.StatusTable.Instance.InnerFilter = null;
            
            // Create the WhereClause
            WhereClause wc = new WhereClause();

            
            // Retrieve the record id from the URL parameter
            string recId = this.Page.Request.QueryString["Status"];
            // Returning null here is what LoadData treats as new-record mode.
            if(recId == null || recId.Length == 0)
            {
                return null;
            }
            // The raw id is kept in the session under "SelectedID" before it is parsed.
            System.Web.HttpContext.Current.Session["SelectedID"] = recId;
            // The parameter may be an XML-serialized key or a plain StatusID value; both become an
            // equality filter on StatusID.
            if(KeyValue.IsXmlKey(recId))
            {
                // coverity[secure_coding]
                KeyValue pkVal = KeyValue.XmlToKey(recId);
                
                wc.iAND(StatusTable.StatusID, BaseFilter.ComparisonOperator.EqualsTo, pkVal.GetColumnValue(StatusTable.StatusID).ToString());
                
            }
            else
            { 
				wc.iAND(StatusTable.StatusID, BaseFilter.ComparisonOperator.EqualsTo, recId);
            }
            return wc;
        }

/// <summary>
/// Clears the inner join filter and returns a WhereClause with no conditions added.
/// </summary>
public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
        {
            //Clear the Table InnerJoin Filter
            testing.Business.StatusTable.Instance.InnerFilter = null;
            
            // Create the WhereClause
            WhereClause wc = new WhereClause();
            
            string appRVirtualPath = (string)System.Web.HttpContext.Current.Session["AppRelatvieVirtualPath"];
            
            return wc;
        }

     /// <summary>
     /// Decides whether resultItem matches prefixText under the search mode and, if so, builds a
     /// display string of about columnLength characters with "..." marking cut text; it is added to
     /// resultList unless already present, and true is returned only when added.
     /// </summary>
     public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
     {
       int found = 0;
       
       // Case-insensitive position of the prefix: -1 if absent, 0 if the item starts with it.
       found = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));

       string strPack = null;
       
       bool matched =  false;

       bool foundInWord = false;

       bool valueMatched = false;

       // In word-start mode, a match not at position 0 must follow a separator. The separators are
       // joined into a regex pattern unescaped, so any regex syntax in them is interpreted as
       // pattern syntax; prefixText is matched literally.
       if(StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && found != 0)
       {
         // The match index lands on the separator, not the prefix: with separator " ", item "red
         // apple" and prefix "ap", found becomes 3.
         Regex r1 = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
		 
         if(r1.IsMatch(resultItem))
         {
           found = r1.Match(resultItem).Index;
           foundInWord = true;
         }

         // The \S* prefix moves found back to the start of the whitespace-free run: with separator
         // "-", item "big red-apple" and prefix "ap", r1 gives 7 and r2 gives 4.
         if(found >= 0 && !resultItem[found].ToString().Equals(" "))
         {
           Regex r2 = new Regex("\\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
		     
           if(r2.IsMatch(resultItem))
           {
             found = r2.Match(resultItem).Index;
             foundInWord = true;
           }
         }
       }
       
       // An item qualifies when it starts with the prefix, matched at a word start, or the mode is
       // "anywhereinstring"; otherwise nothing is added and false is returned.
       if(found == 0 ||  foundInWord || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
        {
           if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
           {
             // In anywhere mode found moves back to the start of the word holding the prefix: item
             // "big redapple", prefix "app" gives 4.
             Regex r2 = new Regex("\\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);

             if(StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && r2.IsMatch(resultItem))
             {
               found = r2.Match(resultItem).Index;
               foundInWord = true;
             }

             // The -3 and -6 leave room for one or two ellipses; e.g. columnLength 10, a
             // 21-character item and found 6 give "..." + 4 characters + "...", 10 in all.
             if((resultItem.Length - found) <= columnLength)
             {
               if(found == 0)
               {
                 strPack =  resultItem;
               }
               else
               {
                 strPack = "..." + resultItem.Substring(found, resultItem.Length - found);        
               }
             }
             else
             {
               if(found == 0)
               {
                 strPack = resultItem.Substring(found, columnLength-3) + "...";
               }
               else
               {
                 strPack = "..." + resultItem.Substring(found, columnLength-6) + "...";
               }
             }
         }
         else if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
         {
           // Centers the match using half the width; e.g. columnLength 10, a 30-character item,
           // found 12 and a 3-letter prefix fall to the last branch, showing 10 characters from
           // index 7 between ellipses.
           int limit = (int)columnLength/2;
           if(resultItem.Length <= columnLength)
               {
                   strPack =  resultItem;
               }
            else if(found + prefixText.Length == columnLength)
               {
                   strPack = resultItem.Substring(0, columnLength) + "...";
               }
               else if((resultItem.Length - found) < (columnLength - limit))
               {
                   // A match near the end shows the last columnLength characters.
                   strPack =  "..." + resultItem.Substring(resultItem.Length-columnLength, columnLength);
               }
               else if(found <= limit)
               {
                   strPack = resultItem.Substring(0, columnLength) + "...";
               }
               else
               {
                 strPack = "..." + resultItem.Substring(found-limit, columnLength) + "...";
               }
           }
           else if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
           {          
             // found moves to the first whitespace after the match start, or to the item's end, so
             // the display ends with the matched word: "red apple pie" with found 4 and
             // columnLength 20 gives "red apple...".
             Regex r2 = new Regex("\\s", RegexOptions.IgnoreCase);

             if(r2.IsMatch(resultItem, found+1))
             {
               found = r2.Match(resultItem, found+1).Index;
             }
             else
             {
               found = resultItem.Length;
             }

             if(found > resultItem.Length)
             {
               found= resultItem.Length;
             }

             if(found <= columnLength)
             {
               if(found == resultItem.Length)
               {
                 strPack = resultItem.Substring(0, found);
               }
               else
               {
                 strPack =  resultItem.Substring(0, found) + "...";
               }
             }
             else
             {
               if(found == resultItem.Length)
               {
                 // Too long to show from the start, so the tail that ends at found is kept.
                 strPack = "..." + resultItem.Substring(found-(columnLength-3),columnLength-3);
               }
               else
               {
                 strPack =  "..." + resultItem.Substring(found-(columnLength-6), columnLength-6) + "...";
               }
             }
           }
           
           // Where the prefix sits in the shortened text, or 0 if it was cut away, anchors the
           // line-break trimming below.
           int searchStringIn = strPack.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
           if(searchStringIn < 0) searchStringIn = 0;

           Regex r3 = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase);
           int firstMatch = -1;
           
           // Text after the first line break following the prefix is dropped, keeping a trailing
           // "..." if there was one.
           if(r3.IsMatch(strPack, searchStringIn))
           {
             firstMatch = r3.Match(strPack, searchStringIn).Index;
           }

           if(firstMatch > -1)
           {
             if(strPack.EndsWith("..."))
             {
               strPack =  strPack.Substring(0, firstMatch) + "...";
             }
             else
             {
               strPack = strPack.Substring(0, firstMatch);
             }
           }

           // RightToLeft searches leftward from the prefix, finding the last line break before it;
           // that break and everything before it are dropped, keeping a leading "...".
           Regex r4 = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase|RegexOptions.RightToLeft);
           int lastMatch = -1;
           
           if(r4.IsMatch(strPack, searchStringIn))
           {
             lastMatch = r4.Match(strPack, searchStringIn).Index;
           }

           if(lastMatch > -1)
           {
             if(strPack.StartsWith("..."))
             {
               strPack =  "..." + strPack.Substring(lastMatch + r4.Match(strPack, searchStringIn).Length);
             }
             else
             {
               strPack = strPack.Substring(lastMatch + r4.Match(strPack, searchStringIn).Length);
             }
           }

         // Duplicate display strings are skipped, so valueMatched is true only for a new entry.
         if(strPack != null && !resultList.Contains(strPack))
         {
           resultList.Add(strPack);
           valueMatched = true;
         }
      }
      return valueMatched;
     }
   

        // To customize, override this method in StatusRecordControl.
        public virtual void Validate() 
        {	
          // Add custom validation in StatusRecordControl.Validate().
        }
        
        // To customize, override this method in StatusRecordControl.
        public virtual void Delete() 
        {
            // A record never saved has no key in RecordUniqueId, so there is nothing to delete.
            if(this.IsNewRecord)
            {
                return;
            }
              
            // coverity[secure_coding]
            KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
            StatusTable.DeleteRecord(pk);
        }
        
        private void Control_PreRender(object sender, System.EventArgs e)
        {   
            try
            {
                DbUtils.StartTransaction();

                // Skipping the reload when the page has an error keeps the user's typed values
                // from being overwritten by database values.
                if(!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
                {
                    this.LoadData();
                    this.DataBind();
                }
            }
            catch(Exception ex)
            {
                // Any failure is shown as a JavaScript alert rather than breaking the page, and
                // the finally block ends the transaction either way.
                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }

        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            
            // Values are round-tripped as strings; a missing or empty entry keeps the current
            // value, so IsNewRecord stays at its default of true.
            string isNewRecord = (String)this.ViewState["IsNewRecord"];
            
            if(isNewRecord != null && isNewRecord.Length > 0)
            {
              this.IsNewRecord = Boolean.Parse(isNewRecord);
            }
            
            string checkSum = (String)this.ViewState["CheckSum"];
            
            if(checkSum != null && checkSum.Length > 0)
            {
              this.CheckSum = checkSum;
            }
            
        }

        protected override object SaveViewState()
        {
            
            
            // Written before base.SaveViewState so they are part of the saved state.
            this.ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
            
            
            this.ViewState["CheckSum"] = this.CheckSum;
            
            return (base.SaveViewState());
        }
        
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

        /// <summary>
        /// Kept in view state, so the key survives postbacks without extra handling.
        /// </summary>
        public string RecordUniqueId
        {
          get
          {
            return (string)this.ViewState["BaseStatusRecordControl_Rec"];
          }
          set
          {
            this.ViewState["BaseStatusRecordControl_Rec"] = value;
          }
        }
        
        /// <summary>
        /// Not kept in view state; LoadData rebuilds it on the requests that bind or save.
        /// </summary>
        private StatusRecord _DataSource = null;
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
        private string _checkSum;
        private int _TotalPages;
        public virtual int TotalPages 
        {
          get
          {
            return this._TotalPages;
          }
          set
          {
            this._TotalPages =value;
          }
        }
        
        private int _PageIndex = 0;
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

        private bool _DisplayLastPage = false;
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


#region "Helper Properties"
  
        /// <summary>
        /// Each access searches the child control tree again; the direct cast throws if the found
        /// control has another type.
        /// </summary>
        public System.Web.UI.WebControls.TextBox Status
        {
          get
          {
            return ((System.Web.UI.WebControls.TextBox)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Status")));
          }
        }
  
        public System.Web.UI.WebControls.TextBox StatusID
        {
          get
          {
            return ((System.Web.UI.WebControls.TextBox)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "StatusID")));
          }
        }
  
        public System.Web.UI.WebControls.Literal StatusIDLabel
        {
          get
          {
            return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "StatusIDLabel")));
          }
        }
  
        public System.Web.UI.WebControls.Literal StatusLabel
        {
          get
          {
            return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "StatusLabel")));
          }
        }
  
        public System.Web.UI.WebControls.Literal StatusTitle
        {
          get
          {
            return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "StatusTitle")));
          }
        }
  
#endregion
  
#region "Helper Properties"
  
        // Redirect Urls can contain "{ControlId:PropertyName}". This is a good
        // way to pass values between pages
        
        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
          StatusRecord rec = null;

          try
          {
            rec = this.GetRecord();
          }
          catch(Exception)
          {
          }
          
          // rec stays null only when GetRecord throws; a URL holding "{" placeholders needs record
          // values, so that case raises an error, while a URL without them continues with a null
          // record.
          if(rec == null && url.IndexOf("{") >= 0)
            {
              // throw an exception, and let the user know why
              throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "testing"));
            }
          return ModifyRedirectUrl(url, arg, rec, bEncrypt);
        }

        /// <summary>
        /// Never returns null: with no DataSource a new blank record is returned.
        /// </summary>
        public StatusRecord GetRecord()
        {
          if(this.DataSource != null)
            return this.DataSource;  
          return new StatusRecord();
        }

#endregion

/// <summary>
/// Hides the base property to expose the page as BaseApplicationPage, needed for GetResourceValue
/// and ErrorOnPage; the direct cast throws on any other page type.
/// </summary>
public new BaseApplicationPage Page
{
  get
  {
    return ((BaseApplicationPage)base.Page);
  }
}


}
  
}
