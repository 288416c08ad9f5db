/*
 * Shows one bug-summary record at a time and pages through the records matched by a search box and
 * two multi-select filter lists, letting the user edit, save, delete, copy or create records.
 * Control_Init wires the events and restores the search text, filter selections, sort order and
 * page index from session. Button and filter handlers then set flags (DataChanged, ResetData,
 * DisplayLastPage) or move PageIndex, and Control_PreRender acts on them by calling LoadData and
 * then DataBind inside a transaction. LoadData turns the filters into a WhereClause, counts and
 * fetches the matches and loads the record at PageIndex. DataBind fills the form, and GetUIData
 * and SaveData copy edits back, with a checksum test against concurrent changes. Session and view
 * state carry the filters, sort order, page index, checksum and record key across postbacks, and a
 * separate path builds autocomplete suggestions for the search box.
 */
namespace testing.UI.Controls.SelectEditBugsSummaryPage
{
#region Using directives

using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.VisualBasic;
using System.Collections;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Web.Security;

using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Web.UI;
using BaseClasses.Web.UI.WebControls;

using testing.Business;
using testing.Data;

#endregion

/// <summary>
/// Base class for BugsSummaryRecordControl
/// </summary>
public class BaseBugsSummaryRecordControl  : BaseApplicationRecordControl
{
        #region "Constructor logic"

		/// <summary>
		/// Set by the button, filter and save handlers during a postback. Control_PreRender reads
		/// it to decide whether to reload and rebind the record. It is not kept in view state, so
		/// it starts false on every request.
		/// </summary>
		private bool _DataChanged = false;
		/// <summary>
		/// A per-request flag like DataChanged that makes Control_PreRender call LoadData and
		/// DataBind. SaveData and the delete handler set it directly, and the refresh handler sets
		/// it on the page's record control.
		/// </summary>
		private bool _ResetData = false;
		/// <summary>
		/// Starts true. DataBind sets it false when the bound record exists in the database, and
		/// view state carries it to the next postback, where Delete uses it to skip a record that
		/// was never saved.
		/// </summary>
		private bool _IsNewRecord = true;


        /// <summary>
        /// Hooks the control's own Init, Load and PreRender events. The reload work sits in
        /// PreRender so that it runs after the postback event handlers have set DataChanged,
        /// ResetData, PageIndex or DisplayLastPage.
        /// </summary>
        public BaseBugsSummaryRecordControl()
        {
            Init += new EventHandler(Control_Init);
            Load += new EventHandler(Control_Load);

            PreRender += new EventHandler(Control_PreRender);
        }        

        #endregion
        
		/// <summary>
		/// Wires the pagination, filter, search and edit events. On a first (non-postback) request
		/// it restores the search text and filter selections kept in session. On every request it
		/// restores the sort order and page index from session and then clears the filter and
		/// page-index entries, so each is read once and stored again only when
		/// SaveControlsToSession runs.
		/// </summary>
		protected virtual void Control_Init(object sender, System.EventArgs e)
		{
			// Setup the pagination events
			this.BugsSummaryPagination.FirstPage.Click += new ImageClickEventHandler(
				BugsSummaryPagination_FirstPage_Click);
			
			
			this.BugsSummaryPagination.LastPage.Click += new ImageClickEventHandler(
				BugsSummaryPagination_LastPage_Click);
			
			
			this.BugsSummaryPagination.NextPage.Click += new ImageClickEventHandler(
				BugsSummaryPagination_NextPage_Click);
			
			
			this.BugsSummaryPagination.PageSizeButton.Click += new EventHandler(
				BugsSummaryPagination_PageSizeButton_Click);
		
			
			this.BugsSummaryPagination.PreviousPage.Click += new ImageClickEventHandler(
				BugsSummaryPagination_PreviousPage_Click);
	

			// Setup the filter and search events
			this.PriorityIDFilter.SelectedIndexChanged += new System.EventHandler(
				this.PriorityIDFilter_SelectedIndexChanged);
				
			this.userIDFilter.SelectedIndexChanged += new System.EventHandler(
				this.userIDFilter_SelectedIndexChanged);
				// Only on a first request: on a postback, the text posted in the box takes
				// priority over the session copy.
				if (!this.Page.IsPostBack && this.InSession(this.BugsSummarySearchArea))
				this.BugsSummarySearchArea.Text = this.GetFromSession(this.BugsSummarySearchArea);
			if (!this.Page.IsPostBack && this.InSession(this.PriorityIDFilter))
			{
				// Session holds the selection as a "$"-joined string with a leading "$", as
				// SaveControlsToSession writes it. "$2$5" splits into "", "2" and "5", and the
				// index test drops only the empty first piece.
				string selectedValues = this.GetFromSession(this.PriorityIDFilter);
				if (selectedValues != null)
				{
					int index = 0;
					foreach (string selectedValue in selectedValues.Split('$'))
					{
						if (index != 0 || !selectedValue.ToString().Equals(""))
						{
							// Each stored value becomes a bare item whose text and value are
							// equal. DataBind later clears the list, refills it with display names
							// and reapplies the selection.
							this.PriorityIDFilter.Items.Add(selectedValue);
							// FindByValue returns the first item with that value, so a stored
							// value that appears twice adds a second item but selects only the
							// first match.
							this.PriorityIDFilter.Items.FindByValue(selectedValue).Selected = true;
						}
						index++;
					}
					// After the split, every item in the list is marked selected, including any
					// items that were in the list before the restore.
					foreach (System.Web.UI.WebControls.ListItem item in this.PriorityIDFilter.Items)
					{
						item.Selected = true;
					}
				}
			}
			if (!this.Page.IsPostBack && this.InSession(this.userIDFilter))
			{
				string selectedValues = this.GetFromSession(this.userIDFilter);
				if (selectedValues != null)
				{
					int index = 0;
					foreach (string selectedValue in selectedValues.Split('$'))
					{
						if (index != 0 || !selectedValue.ToString().Equals(""))
						{
							this.userIDFilter.Items.Add(selectedValue);
							this.userIDFilter.Items.FindByValue(selectedValue).Selected = true;
						}
						index++;
					}
					foreach (System.Web.UI.WebControls.ListItem item in this.userIDFilter.Items)
					{
						item.Selected = true;
					}
				}
			}
			// These image-button handlers run during postback event processing, before
			// Control_PreRender, so the flags they set decide whether the record is reloaded in
			// the same request.
			this.BugsSummaryCopyButton.Click += new ImageClickEventHandler(this.BugsSummaryCopyButton_Click);
			this.BugsSummaryDeleteButton.Click += new ImageClickEventHandler(this.BugsSummaryDeleteButton_Click);
			this.BugsSummaryNewButton.Click += new ImageClickEventHandler(this.BugsSummaryNewButton_Click);
			this.BugsSummaryRefreshButton.Click += new ImageClickEventHandler(this.BugsSummaryRefreshButton_Click);
			this.BugsSummaryResetButton.Click += new ImageClickEventHandler(this.BugsSummaryResetButton_Click);
			this.BugsSummarySaveButton.Click += new ImageClickEventHandler(this.BugsSummarySaveButton_Click);
			// Verify that any triggers added to UpdatePanel are registered.
			Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "BugsSummarySaveButton"), MiscUtils.GetParentControlObject(this, "BugsSummaryRecordControlUpdatePanel"));
			// The filter and search buttons are theme buttons, so the click is wired on the inner
			// Button that each one exposes.
			this.BugsSummaryFilterButton.Button.Click += new EventHandler(this.BugsSummaryFilterButton_Click);
			this.BugsSummarySearchButton.Button.Click += new EventHandler(this.BugsSummarySearchButton_Click);
			// The four edit dropdowns get handlers that put a posted value missing from the list
			// back into it as the selected item.
			this.Assigned.SelectedIndexChanged += new System.EventHandler(this.Assigned_SelectedIndexChanged);
			this.FixedBy.SelectedIndexChanged += new System.EventHandler(this.FixedBy_SelectedIndexChanged);
			this.PriorityID.SelectedIndexChanged += new System.EventHandler(this.PriorityID_SelectedIndexChanged);
			this.StatusID.SelectedIndexChanged += new System.EventHandler(this.StatusID_SelectedIndexChanged);



			// Setup default sorting

            if (this.InSession(this, "Order_By"))
            {
                // The sort order survives in session as XML written by SaveControlsToSession.
                // Without it, a new OrderBy(true, true) is used, and on a postback LoadViewState
                // replaces either one.
                this.CurrentSortOrder = OrderBy.FromXmlString
                (this.GetFromSession(this, "Order_By", null));
            }
            else
            {
                this.CurrentSortOrder =  new OrderBy(true, true);
            }
            
            // Defaults to "0" when nothing is stored. A stored value that is not a whole number
            // makes Convert.ToInt32 throw here. On postbacks, LoadViewState overrides this value.
            this.PageIndex = Convert.ToInt32(
                this.GetFromSession(this, "Page_Index", "0"));
            // Removes the search, filter and Page_Index entries just read. Order_By is not
            // removed, so the sort order stays in session across visits.
            this.ClearControlsFromSession();
		}

        /// <summary>
        /// Runs on every request before postback events fire, so the Ajax session keys read by the
        /// four-argument CreateWhereClause always hold this request's control values.
        /// </summary>
        protected virtual void Control_Load(object sender, EventArgs e)
        {
            SaveControlsToSession_Ajax();
            // The browser confirm returns false when the user cancels, which stops the delete
            // postback before it reaches BugsSummaryDeleteButton_Click.
            this.BugsSummaryDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "testing") + "'));");
        }
        
        // To customize, override this method in BugsSummaryRecordControl.
        public virtual void LoadData()
        {
            // Builds the filter, counts the matches into TotalPages, fetches them in the current
            // sort order and loads the one record at PageIndex. Each "page" of this control is a
            // single record, so with 7 matches TotalPages is 7 and PageIndex runs from 0 to 6.
            // When DisplayLastPage is set, PageIndex becomes TotalPages - 1 before the fetch.
            WhereClause wc = this.CreateWhereClause();
			
			// The surrounding panel is looked up by ID across the whole page and shown first, then
			// hidden again on either early return below. When the panel is missing, the visibility
			// steps are skipped.
			Panel panelCtrl = (Panel)Page.FindControlRecursively("BugsSummaryRecordControlPanel");
			if (panelCtrl != null)
			{
				panelCtrl.Visible = true;
			}

			// A null clause, or one with RunQuery false, means no query runs: the form binds to an
			// empty new record and the panel is hidden.
			if (wc == null || wc.RunQuery == false)
			{
				this.DataSource = new BugsSummaryRecord();
			
				if (panelCtrl != null)
				{
					panelCtrl.Visible = false;
				}

				return;
			}

            // Get the total number of records (to be used by the pagination control)
            this.TotalPages = BugsSummaryTable.GetRecordCount(wc);
            
			// If the page index is greater than the total pages, then set it 
			// to the last page
			if (this.DisplayLastPage) 	this.PageIndex = this.TotalPages - 1;
			
			// Setup the sorting
            OrderBy orderBy = this.CreateOrderBy();

            // Get the data for the current page
            BugsSummaryRecord[] recList = BugsSummaryTable.GetRecords(wc, orderBy, 
                BaseTable.MIN_PAGE_NUMBER, BaseTable.MAX_BATCH_SIZE);

            // When no rows match, the index resets to 0, an empty record is bound and
            // RecordUniqueId is cleared, so Delete, GetRecord and SaveData no longer point at the
            // record shown before.
            if (recList.Length == 0)
            {
                this.PageIndex = 0;
                this.DataSource = new BugsSummaryRecord();
                this.RecordUniqueId = null;
                
				if (panelCtrl != null)
				{
					panelCtrl.Visible = false;
				}

                return;
            }

            // Check if the page index has crossed the upper boundary
            if (this.PageIndex >= recList.Length) this.PageIndex = recList.Length - 1;
            // Check if the page index has crossed the lower boundary
            else if (this.PageIndex < 0) this.PageIndex = 0;

            // PageIndex has just been clamped to the length of the fetched array, not to
            // TotalPages: with 3 rows fetched, an index of 5 becomes 2 and -1 becomes 0. The
            // chosen row's key is then used to reload that record in full as DataSource.
            this.DataSource = BugsSummaryTable.GetRecord(
                recList[this.PageIndex].GetID().ToXmlString(), true);
        }

        /// <summary>
        /// Fills every form control, the filter lists and the pagination display from DataSource.
        /// It also captures the checksum SaveData uses for its concurrency test, and finally marks
        /// whether the record is new and stores its key in RecordUniqueId.
        /// </summary>
        public override void DataBind()
        {
            base.DataBind();
            
            // Make sure that the DataSource is initialized.
            if (this.DataSource == null) return;

            // When a created record other than the one RecordUniqueId names is now bound, the old
            // checksum is dropped so the next step captures the new record's checksum.
            if (this.DataSource.IsCreated && this.DataSource.GetID().ToXmlString() != this.RecordUniqueId) this.CheckSum = ""; // another record is shown now
            if (this.DataSource.GetCheckSumValue() != null)
            {
                // The checksum is captured only when none is held. Across postbacks of the same
                // record, the value from its first display is therefore kept (via view state), and
                // SaveData compares it with the database's current value.
                if ((this.CheckSum == null || this.CheckSum.Trim().Length == 0) && this.DataSource.GetCheckSumValue() != null)
                    this.CheckSum = this.DataSource.GetCheckSumValue().Value;
            }
      
              
            // Setup the pagination controls
            BindPaginationControls();
            
			
			
				{
					// Populate the filter dropdowns
					ArrayList PriorityIDFilterSelectedValues = null;
					string PriorityIDFilterSaveToSessionElement = this.GetFromSession(this.PriorityIDFilter);
					if (PriorityIDFilterSaveToSessionElement != null)
					{
						foreach (string selectedValue in PriorityIDFilterSaveToSessionElement.Split('$'))
						{
							PriorityIDFilterSelectedValues.Add(selectedValue);
						}
					}												
					// Refills the priority filter from the priority-level table, up to 500
					// entries, and carries over the selection that GetSelectedValueList computes
					// from the list and the session values.
					this.PopulatePriorityIDFilter(
						MiscUtils.GetSelectedValueList(this.PriorityIDFilter, PriorityIDFilterSelectedValues), 500);
						{
							ArrayList userIDFilterSelectedValues = null;
							string userIDFilterSaveToSessionElement = this.GetFromSession(this.userIDFilter);
							if (userIDFilterSaveToSessionElement != null)
							{
								foreach (string selectedValue in userIDFilterSaveToSessionElement.Split('$'))
								{
									userIDFilterSelectedValues.Add(selectedValue);
								}
							}												
							// The same refill for the user filter, listing up to 500 users by last
							// name.
							this.PopulateuserIDFilter(
								MiscUtils.GetSelectedValueList(this.userIDFilter, userIDFilterSelectedValues), 500);
		

			// Populate drop down lists
			if (this.DataSource.AssignedSpecified)
			{
				// An existing value is selected in the Assigned list. A record not yet created
				// gets the column default, and a created record with no value gets no selection
				// beyond the Please Select item. The list holds at most 100 users.
				this.PopulateAssignedDropDownList(this.DataSource.Assigned.ToString(), 100);
			}

			else
			{
				if (!this.DataSource.IsCreated)
					this.PopulateAssignedDropDownList(testing.Business.BaseBugsSummaryTable.Assigned.DefaultValue, 100);
				else
					this.PopulateAssignedDropDownList(null, 100);
			}
			if (this.DataSource.BugIdSpecified)
			{
				// The ID is formatted, HTML-encoded and cut to 100 characters with "..." appended.
				// Because the length is capped at 100 before the test, every value of 100
				// characters or more takes the cut branch, so a 130-character value shows its
				// first 100 characters plus "...".
				string formattedValue = this.DataSource.Format(BugsSummaryTable.BugId);
				formattedValue = HttpUtility.HtmlEncode(formattedValue);
                // Truncate the formatted value if the length exceeds the display length
                if (formattedValue != null)
                {
                    int length = formattedValue.Length;
                    if (length > 100) length = 100;
                    if (length == 100)
                    {
                        formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, length));
                        formattedValue += "...";
                    }
                }
				// BugId is a Literal, so this text is written into the page as it stands. The
				// encoding above is what keeps it from being read as markup.
				this.BugId.Text = formattedValue;
			}
			else
			{
				// With no stored ID, the column's default value is formatted instead.
				this.BugId.Text = testing.Business.BaseBugsSummaryTable.BugId.Format(testing.Business.BaseBugsSummaryTable.BugId.DefaultValue);
			}
			
			if (this.BugId.Text == null || this.BugId.Text.Trim().Length == 0)
			{
				// An empty Literal is given a non-breaking space so the cell still renders with
				// content.
				this.BugId.Text = "&nbsp;";
			}
            // Passes the current culture's short date pattern to the client-side date helpers on
            // focus and blur. Single quotes are removed, which keeps the generated script string
            // intact, and the pattern is lower-cased, so "M/d/yyyy" becomes "m/d/yyyy".
            Date1.Attributes.Add("onfocus", "toggleEnableDisableDateFormatter(this, '" + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("'","").ToLower() + "');");
            Date1.Attributes.Add("onblur", "presubmitDateValidation(this, '" + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("'","").ToLower() + "');");
			
			// Each text field below follows the same rule: a stored value is formatted by the
			// record, otherwise the column default is formatted.
			if (this.DataSource.Date0Specified)
			{
				string formattedValue = this.DataSource.Format(BugsSummaryTable.Date0);
				this.Date1.Text = formattedValue;
			}
			else
			{
				this.Date1.Text = testing.Business.BaseBugsSummaryTable.Date0.Format(testing.Business.BaseBugsSummaryTable.Date0.DefaultValue);
			}
			if (this.DataSource.DescriptionSpecified)
			{
				string formattedValue = this.DataSource.Format(BugsSummaryTable.Description);
				this.Description.Text = formattedValue;
			}
			else
			{
				this.Description.Text = testing.Business.BaseBugsSummaryTable.Description.Format(testing.Business.BaseBugsSummaryTable.Description.DefaultValue);
			}
			if (this.DataSource.EnvironmentSpecified)
			{
				string formattedValue = this.DataSource.Format(BugsSummaryTable.Environment);
				this.Environment.Text = formattedValue;
			}
			else
			{
				this.Environment.Text = testing.Business.BaseBugsSummaryTable.Environment.Format(testing.Business.BaseBugsSummaryTable.Environment.DefaultValue);
			}

			if (this.DataSource.FixedBySpecified)
			{
				this.PopulateFixedByDropDownList(this.DataSource.FixedBy.ToString(), 100);
			}

			else
			{
				if (!this.DataSource.IsCreated)
					this.PopulateFixedByDropDownList(testing.Business.BaseBugsSummaryTable.FixedBy.DefaultValue, 100);
				else
					this.PopulateFixedByDropDownList(null, 100);
			}


			if (this.DataSource.NoteSpecified)
			{
				string formattedValue = this.DataSource.Format(BugsSummaryTable.Note);
				this.Note.Value = formattedValue;
				// The editor's language follows the current UI culture in both branches.
				this.Note.DefaultLanguage = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
			}
			else
			{
				this.Note.DefaultLanguage = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
				this.Note.Value = testing.Business.BaseBugsSummaryTable.Note.Format(testing.Business.BaseBugsSummaryTable.Note.DefaultValue);
			}

			if (this.DataSource.PriorityIDSpecified)
			{
				this.PopulatePriorityIDDropDownList(this.DataSource.PriorityID.ToString(), 100);
			}

			else
			{
				if (!this.DataSource.IsCreated)
					this.PopulatePriorityIDDropDownList(testing.Business.BaseBugsSummaryTable.PriorityID.DefaultValue, 100);
				else
					this.PopulatePriorityIDDropDownList(null, 100);
			}

			if (this.DataSource.StatusIDSpecified)
			{
				this.PopulateStatusIDDropDownList(this.DataSource.StatusID.ToString(), 100);
			}

			else
			{
				if (!this.DataSource.IsCreated)
					this.PopulateStatusIDDropDownList(testing.Business.BaseBugsSummaryTable.StatusID.DefaultValue, 100);
				else
					this.PopulateStatusIDDropDownList(null, 100);
			}
			if (this.DataSource.StepsToReproduceSpecified)
			{
				string formattedValue = this.DataSource.Format(BugsSummaryTable.StepsToReproduce);
				this.StepsToReproduce.Text = formattedValue;
			}
			else
			{
				this.StepsToReproduce.Text = testing.Business.BaseBugsSummaryTable.StepsToReproduce.Format(testing.Business.BaseBugsSummaryTable.StepsToReproduce.DefaultValue);
			}
			
			// Shows the current user's ID from the page, not the stored value. GetUIData parses
			// this text back into UserId0, so saving writes the saving user's ID into the record.
			this.UserId1.Text = Page.SystemUtils.GetUserID();

                        }
                    }
                

                    
				// A record counts as existing only when DataSource reports IsCreated. Its key is
				// then stored as XML in view state for Delete, SaveData and GetRecord on the next
				// postback.
				this.IsNewRecord = true;
									
				if (this.DataSource != null && this.DataSource.IsCreated)
				{					
					this.IsNewRecord = false;
					this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
				}
					
           
        }

        /// <summary>
        /// Enables the pagination buttons by position: at index 0, First and Previous are off, and
        /// at the last index, Next and Last are off. With TotalPages 3 and PageIndex 2, the display
        /// reads 3 of 3 and only First and Previous are active.
        /// </summary>
        protected virtual void BindPaginationControls()
        {
            // Setup the pagination buttons
            this.BugsSummaryPagination.FirstPage.Enabled = 
                 !(this.PageIndex == 0);
            this.BugsSummaryPagination.LastPage.Enabled = 
                 !(this.PageIndex == this.TotalPages - 1);
			// With no records, TotalPages - 1 is -1, which a PageIndex of 0 never equals, so Last
			// and Next are switched off explicitly here.
			if (this.TotalPages == 0)
			{
				this.BugsSummaryPagination.LastPage.Enabled = false;
			}
            this.BugsSummaryPagination.NextPage.Enabled = 
                 !(this.PageIndex == this.TotalPages - 1);
			if (this.TotalPages == 0)
			{
				this.BugsSummaryPagination.NextPage.Enabled = false;
			}
            this.BugsSummaryPagination.PreviousPage.Enabled = 
                 !(this.PageIndex == 0);

            // Bind the buttons for BugsSummaryRecordControl pagination
            if (this.TotalPages > 0)
            {
                // The display is one-based: PageIndex 0 shows "1". With no records, it shows "0"
                // of "0".
                this.BugsSummaryPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
            }
            else
            {
                // No pages to display
                this.BugsSummaryPagination.CurrentPage.Text = "0";
            }
            this.BugsSummaryPagination.TotalPages.Text = this.TotalPages.ToString();
        }            

        // To customize, override this method in BugsSummaryRecordControl.
        public virtual void SaveData()
        {
            // Re-reads the shown record from the database by its stored key, so the checksum test
            // and the save work on current data. With no key, LoadData runs the filter and picks
            // the record at PageIndex.
            if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
                this.DataSource = BugsSummaryTable.GetRecord(this.RecordUniqueId, true);
            else
                LoadData();
			if (this.DataSource.GetCheckSumValue() != null)
			{
				// A null CheckSum skips the test. Any other held value must equal the record's
				// current checksum; otherwise the record changed after it was shown, and the
				// localized error is thrown, which the calling handler turns into a rollback and
				// an alert.
				if (this.CheckSum != null && this.CheckSum != this.DataSource.GetCheckSumValue().Value)
				{
					throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "testing"));
				}
			}

			// Validate runs before the UI values are copied, so an override that throws leaves
			// DataSource unmodified.
			this.Validate();
			this.GetUIData();
            
            // Save is skipped when parsing changed no column.
            if (this.DataSource.IsAnyValueChanged)
            {
                this.DataSource.Save();
            }       

            // Both flags make Control_PreRender reload and rebind, and the cleared checksum lets
            // DataBind capture the checksum of the saved row.
            this.DataChanged = true;
            this.ResetData = true;
			this.CheckSum = "";
        }
            
          
        // To customize, override this method in BugsSummaryRecordControl.
        public virtual void GetUIData()
        {
			// Copies each edit control into its column. Dropdown values are read from the posted
			// request through GetValueSelectedPageRequest rather than from the list's own
			// selection.
			this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(Assigned), BugsSummaryTable.Assigned);
			this.DataSource.Parse(Date1.Text, BugsSummaryTable.Date0);
			this.DataSource.Parse(Description.Text, BugsSummaryTable.Description);
			this.DataSource.Parse(Environment.Text, BugsSummaryTable.Environment);
			this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(FixedBy), BugsSummaryTable.FixedBy);
			// The attachment column is parsed only when a file with a name and a non-zero length
			// was posted, so saving without choosing a file keeps the stored attachment.
			if (ImageAttachment.PostedFile != null && ImageAttachment.PostedFile.FileName.Length > 0 && ImageAttachment.PostedFile.ContentLength > 0)
			{
				this.DataSource.Parse(MiscUtils.GetFileContent(this.ImageAttachment.PostedFile), BugsSummaryTable.ImageAttachment);
			}
			this.DataSource.Parse(Note.Value, BugsSummaryTable.Note);
			this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(PriorityID), BugsSummaryTable.PriorityID);
			this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(StatusID), BugsSummaryTable.StatusID);
			this.DataSource.Parse(StepsToReproduce.Text, BugsSummaryTable.StepsToReproduce);
			// UserId1 is a Literal set in DataBind, and its text is HTML-decoded before parsing.
			this.DataSource.Parse(HttpUtility.HtmlDecode(UserId1.Text), BugsSummaryTable.UserId0);
		}

		/// <summary>
		/// Creates a filter for retrieving recordset based on Pagination, Search and
		/// Filter parameters
		/// </summary>
		/// <returns></returns>
        public virtual OrderBy CreateOrderBy()
        {
            // Returns the sort order restored from session or view state, which LoadData passes to
            // the record fetch.
            return this.CurrentSortOrder;
        }

		public virtual WhereClause CreateWhereClause()
		{
			// The table's shared InnerFilter is cleared before each build, so a filter left on the
			// table instance does not narrow this query.
			testing.Business.BugsSummaryTable.Instance.InnerFilter = null;
			// Combines the search text (Like on Description OR Environment) with each filter list
			// (an OR of its selected values), ANDed together. If any of these has a value or a
			// session entry, the clause is returned as is; otherwise a BugsSummary query-string
			// value selects one bug by ID.
			WhereClause wc = new WhereClause();
			// CreateWhereClause() Compose the WHERE clause consiting of:
			// 1. Static clause defined at design time.
			// 2. User selected search criteria.
			if (MiscUtils.IsValueSelected(BugsSummarySearchArea))
			{
				
				// Suggestions shown by the autocomplete can carry "..." markers, so a leading or
				// trailing "..." is removed first: "...crash" becomes "crash" and "crash..."
				// becomes "crash".
				if (this.BugsSummarySearchArea.Text.StartsWith("..."))
				{
					this.BugsSummarySearchArea.Text = this.BugsSummarySearchArea.Text.Substring(3, this.BugsSummarySearchArea.Text.Length - 3);
				}
				if (this.BugsSummarySearchArea.Text.EndsWith("..."))
				{
					this.BugsSummarySearchArea.Text = this.BugsSummarySearchArea.Text.Substring(0, this.BugsSummarySearchArea.Text.Length - 3);
				}
				// Checked again because stripping can leave nothing: "..." alone becomes an empty
				// string.
				if (MiscUtils.IsValueSelected(BugsSummarySearchArea))
				{
					WhereClause BugsSummarySearchAreaWhereClause = new WhereClause();
					// The same value goes into both Like tests, so a bug matches when either
					// column contains it.
					BugsSummarySearchAreaWhereClause.iOR(BugsSummaryTable.Description, BaseFilter.ComparisonOperator.Like, MiscUtils.GetSelectedValue(BugsSummarySearchArea, GetFromSession(BugsSummarySearchArea)) , true, false);
					BugsSummarySearchAreaWhereClause.iOR(BugsSummaryTable.Environment, BaseFilter.ComparisonOperator.Like, MiscUtils.GetSelectedValue(BugsSummarySearchArea, GetFromSession(BugsSummarySearchArea)) , true, false);
				
					wc.iAND(BugsSummarySearchAreaWhereClause);
				}
			}


			if (MiscUtils.IsValueSelected(PriorityIDFilter))
			{
				WhereClause PriorityIDFilterWhereClause = new WhereClause();
							// The selected items are counted first so the catch-all entries can be
							// judged against the whole selection.
							int numSelectedItems = 0;
							foreach (ListItem item in PriorityIDFilter.Items)
							{
								if (item.Selected)
								{
									numSelectedItems ++;
								}
							}
					
							foreach (ListItem item in PriorityIDFilter.Items)
							{
								if (item.Selected)
								{
									// "--ANY--" or "--PLEASE_SELECT--" is dropped only when other
									// items are also selected. With {--ANY--, 2, 5}, the clause
									// becomes PriorityID = 2 OR PriorityID = 5, and the catch-all
									// is also left deselected in the list.
									if (item.Value == "--ANY--" || item.Value == "--PLEASE_SELECT--")
									{
										if (numSelectedItems > 1)
										{
											item.Selected = false;
										}
									}
								}
								if (item.Selected)
								{
						PriorityIDFilterWhereClause.iOR(BugsSummaryTable.PriorityID, BaseFilter.ComparisonOperator.EqualsTo, item.Value, false, false);
								}
							}
						
				// The OR group is ANDed with the search clause, so results must satisfy both.
				wc.iAND(PriorityIDFilterWhereClause);
			}
			if (MiscUtils.IsValueSelected(userIDFilter))
			{
				WhereClause userIDFilterWhereClause = new WhereClause();
							// The same catch-all rule as the priority filter, applied to UserId0.
							int numSelectedItems = 0;
							foreach (ListItem item in userIDFilter.Items)
							{
								if (item.Selected)
								{
									numSelectedItems ++;
								}
							}
					
							foreach (ListItem item in userIDFilter.Items)
							{
								if (item.Selected)
								{
									if (item.Value == "--ANY--" || item.Value == "--PLEASE_SELECT--")
									{
										if (numSelectedItems > 1)
										{
											item.Selected = false;
										}
									}
								}
								if (item.Selected)
								{
						userIDFilterWhereClause.iOR(BugsSummaryTable.UserId0, BaseFilter.ComparisonOperator.EqualsTo, item.Value, false, false);
								}
							}
						
				wc.iAND(userIDFilterWhereClause);
			}
		
			// Any search or filter value, whether in the control or still in session, makes the
			// clause final, and the query string is then ignored.
			bool found = false;
			if ((MiscUtils.IsValueSelected(BugsSummarySearchArea) || this.InSession(this.BugsSummarySearchArea)))
			{
				found = true;
			}
			if ((MiscUtils.IsValueSelected(PriorityIDFilter) || this.InSession(this.PriorityIDFilter)))
			{
				found = true;
			}
			if ((MiscUtils.IsValueSelected(userIDFilter) || this.InSession(this.userIDFilter)))
			{
				found = true;
			}
			if (found)
			{
				return wc;
			}
			// Only when no search or filter is active does the BugsSummary query-string value pick
			// a bug. The value is also saved in the session under "SelectedID".
			string selectedId = Page.Request.QueryString["BugsSummary"];
			if (selectedId != null && selectedId.Length > 0)
			{
				HttpContext.Current.Session["SelectedID"] = selectedId;
				// The value may be an XML key, from which the BugId column is extracted, or a
				// plain ID that is compared as it stands.
				if (KeyValue.IsXmlKey(selectedId))
				{
					KeyValue pkValue = KeyValue.XmlToKey(selectedId);
					wc.iAND(BugsSummaryTable.BugId, BaseFilter.ComparisonOperator.EqualsTo, pkValue.GetColumnValue(BugsSummaryTable.BugId).ToString());
				}
				else
				{
					wc.iAND(BugsSummaryTable.BugId, BaseFilter.ComparisonOperator.EqualsTo, selectedId.ToString());
				}
				return wc;	
			}
			
			// With nothing selected and no query-string value, the clause is empty. This method
			// always returns a clause, so LoadData's null test only matters for overrides.
			return wc;
		}

		/// <summary>
		/// Builds the filter for autocomplete lookups from explicit arguments instead of the page
		/// controls. The search text applies only when it comes from the search box, and the filter
		/// values come from the session entries that SaveControlsToSession_Ajax wrote for this
		/// page.
		/// </summary>
		public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
		{
			testing.Business.BugsSummaryTable.Instance.InnerFilter = null;
			WhereClause wc = new WhereClause();
			// The page path stored by SaveControlsToSession_Ajax forms part of the session keys
			// read below.
			string relatedPageURL = (string)HttpContext.Current.Session["AppRelatvieVirtualPath"];
			
			// CreateWhereClause() Compose the WHERE clause consiting of:
			// 1. Static clause defined at design time.
			// 2. User selected search criteria.

			if (MiscUtils.IsValueSelected(searchText) && fromSearchControl == "BugsSummarySearchArea")
			{
				string displayText = searchText;
				// Each strip starts from the raw searchText, so for "...abc..." the second
				// assignment wins and the result is "...abc" before trimming.
				if (searchText.StartsWith("..."))
				{
					displayText = searchText.Substring(3, searchText.Length - 3);
				}
				if (searchText.EndsWith("..."))
				{
					displayText = searchText.Substring(0, searchText.Length - 3);
				}
				displayText = displayText.Trim();
				
				if (MiscUtils.IsValueSelected(searchText))
				{				
					WhereClause BugsSummarySearchAreaWhereClause = new WhereClause();
				
					// In word-start mode, a match counts when a column begins with the text or
					// when the text follows a separator. With separators "[^a-zA-Z0-9]" and text
					// "cra", the Like pattern is "[^a-zA-Z0-9]cra", which matches inside "App
					// crash".
					if ((StringUtils.InvariantLCase(AutoTypeAheadSearch)).Equals("wordsstartingwithsearchstring"))
					{
						BugsSummarySearchAreaWhereClause.iOR(BugsSummaryTable.Description, BaseFilter.ComparisonOperator.BeingWith, displayText, true, false);
						BugsSummarySearchAreaWhereClause.iOR(BugsSummaryTable.Description, BaseFilter.ComparisonOperator.Like, (AutoTypeAheadWordSeparators + displayText), true, false);
						BugsSummarySearchAreaWhereClause.iOR(BugsSummaryTable.Environment, BaseFilter.ComparisonOperator.BeingWith, displayText, true, false);
						BugsSummarySearchAreaWhereClause.iOR(BugsSummaryTable.Environment, BaseFilter.ComparisonOperator.Like, (AutoTypeAheadWordSeparators + displayText), true, false);
					}
					else
					{
						// In any other mode, plain Like tests on both columns are used.
						BugsSummarySearchAreaWhereClause.iOR(BugsSummaryTable.Description, BaseFilter.ComparisonOperator.Like, displayText  , true, false);
						BugsSummarySearchAreaWhereClause.iOR(BugsSummaryTable.Environment, BaseFilter.ComparisonOperator.Like, displayText  , true, false);
					}
					wc.iAND(BugsSummarySearchAreaWhereClause);
				}
			}
            
			// The session keys combine the session ID, the stored page path and the filter name,
			// and each holds one value. At most one priority value and one user value therefore
			// apply here, each as an equality ANDed to the search clause.
			string PriorityIDFilter_selecteditem = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + relatedPageURL + "PriorityIDFilter_Ajax"];
			if (MiscUtils.IsValueSelected(PriorityIDFilter_selecteditem))
			{
				wc.iAND(BugsSummaryTable.PriorityID, BaseFilter.ComparisonOperator.EqualsTo, PriorityIDFilter_selecteditem, false, false);
			}
			string userIDFilter_selecteditem = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + relatedPageURL + "userIDFilter_Ajax"];
			if (MiscUtils.IsValueSelected(userIDFilter_selecteditem))
			{
				wc.iAND(BugsSummaryTable.UserId0, BaseFilter.ComparisonOperator.EqualsTo, userIDFilter_selecteditem, false, false);
			}
		
			return wc;
		}

		/// <summary>
		/// Gathers up to count suggestions for the search box. It scans matching records in batches
		/// of 100, for at most 5 batches (500 records), tries Description and then Environment for
		/// each record, and returns the unique display strings sorted.
		/// </summary>
		public virtual string[] GetAutoCompletionList_BugsSummarySearchArea(string prefixText, int count)
		{
			ArrayList resultList = new ArrayList();
			int pageIndex = 0;
            // Uses word-start matching with non-alphanumeric separators, the same mode that
            // FormatSuggestions receives below.
            WhereClause wc = this.CreateWhereClause(prefixText, "BugsSummarySearchArea", "WordsStartingWithSearchString", "[^a-zA-Z0-9]");
			
			// Retrieve the records and set the table adapter counter to 
			// reflect the correct batch number to retrieve next time around.
			for (; resultList.Count < count && pageIndex < 5 ; pageIndex ++)
			{
				// Fetches batch number pageIndex, 100 records at a time, with no sort order.
				BugsSummaryRecord[] itemValues = BugsSummaryTable.GetRecords(wc, null, pageIndex, 100);
				string resultItem = "";
				foreach (BugsSummaryRecord itemValue in itemValues)
				{
					// Stops filling mid-batch once count suggestions are held; the outer loop then
					// ends on its own count test.
					if (resultList.Count >= count)
					{
						break;
					}
					// Add results for column testing.BugsSummaryTable.Description to suggestion list
					resultItem = itemValue.Format(BugsSummaryTable.Description);
					// The database match is confirmed case-insensitively in memory before the
					// column is formatted.
					if (StringUtils.InvariantUCase(resultItem).Contains(StringUtils.InvariantUCase(prefixText)))
					{
						bool addedItem = FormatSuggestions(prefixText, resultItem, 50, "AtBeginningOfMatchedString", "WordsStartingWithSearchString", "[^a-zA-Z0-9]", resultList);
						if (addedItem)
						{
							// Environment is tried only when Description produced no new
							// suggestion, so each record adds at most one string.
							continue;
						}
					}
					// Add results for column testing.BugsSummaryTable.Environment to suggestion list
					resultItem = itemValue.Format(BugsSummaryTable.Environment);
					if (StringUtils.InvariantUCase(resultItem).Contains(StringUtils.InvariantUCase(prefixText)))
					{
						bool addedItem = FormatSuggestions(prefixText, resultItem, 50, "AtBeginningOfMatchedString", "WordsStartingWithSearchString", "[^a-zA-Z0-9]", resultList);
					}
				}
				// A short batch means the last matching records have been read, so no further
				// batch is fetched.
				if (itemValues.Length < 100)
				{
					break;
				}
			}
			
			// ArrayList.Sort uses the default comparer, so suggestions come out in string order,
			// not in the order the records were read.
			resultList.Sort();
            string[] result = new string[resultList.Count];
            Array.Copy(resultList.ToArray(), result, resultList.Count);
			return result;
		}

		/// <summary>
		/// Finds where prefixText matches in resultItem and cuts a display string of at most
		/// columnLength characters around it, with "..." marking removed text. It then trims the
		/// result to the line holding the match and adds it to resultList if not already present.
		/// Returns true only when a string was added.
		/// </summary>
		public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
		{
			// Case-insensitive position of the prefix: 0 means the value starts with it, and -1
			// means it is absent.
			int indexOfPrefixText = (StringUtils.InvariantLCase(resultItem)).IndexOf((StringUtils.InvariantLCase(prefixText)));
			string displayString = null;
			bool foundMatch = false; 
			bool retVal = false;  
			// In word-start mode, a value that does not start with the prefix is searched for a
			// separator followed by the prefix. The match index lands on the separator, e.g. "
			// cra" at index 3 in "App crash".
			if ((StringUtils.InvariantLCase(autoTypeAheadSearch)).Equals("wordsstartingwithsearchstring") && indexOfPrefixText != 0)
			{
				System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
				if ((r.IsMatch(resultItem)))
				{
					indexOfPrefixText = r.Match(resultItem).Index;
					foundMatch = true;
				}
				// When the separator found is not a space, the start moves back to the beginning
				// of the non-space run: in "foo-crash", the first match "-cra" is at 3 and the
				// second, "foo-cra", is at 0. The >= 0 test guards the character read when nothing
				// matched.
				if (indexOfPrefixText >= 0 && resultItem[indexOfPrefixText].ToString() != " ")
				{
					r = new System.Text.RegularExpressions.Regex("\\S*" + AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
					if ((r.IsMatch(resultItem)))
					{
						indexOfPrefixText = r.Match(resultItem).Index;
						foundMatch = true;
					}
				}
			}
			// Using regular expression instead of ToUpper().IndexOf() because regular expression method does match
			// a case-insensitive match which does not involve a copy of the string in upper case.
			if ((indexOfPrefixText == 0) || foundMatch || (StringUtils.InvariantLCase(autoTypeAheadSearch)).Equals("anywhereinstring"))
			{
				// The display starts at the match; in anywhere mode, the start first moves to the
				// beginning of the word that contains the prefix.
				if ((StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText)).Equals("atbeginningofmatchedstring")  )
				{
					System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex("\\S*" + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
					if ((StringUtils.InvariantLCase(autoTypeAheadSearch)).Equals("anywhereinstring") && r.IsMatch(resultItem))
					{
						indexOfPrefixText = r.Match(resultItem).Index;
						foundMatch = true;
					}
					// With columnLength 50, "App crash on save" matched at 3 leaves 14 characters,
					// which fit, giving "..." plus " crash on save". A 120-character value matched
					// at 30 leaves 90, so the result is "..." plus 44 characters plus "...",
					// exactly 50.
					if (resultItem.Length - indexOfPrefixText <= columnLength)
					{
						if (indexOfPrefixText == 0)
							displayString = resultItem;
						else
						    displayString = "..." + resultItem.Substring(indexOfPrefixText, resultItem.Length - indexOfPrefixText);
					}
					else if (indexOfPrefixText == 0)
					{
						// Matched at the start but too long: the first columnLength - 3 characters
						// plus "...", i.e. 47 + 3 = 50 for the call above.
						displayString = resultItem.Substring(indexOfPrefixText, columnLength - 3) + "...";
					}
					else
					{
						displayString = "..." + resultItem.Substring(indexOfPrefixText, columnLength - 6) + "...";
					}
				}   
				else if ((StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText)).Equals("inmiddleofmatchedstring"))
				{
					// Centres the match within columnLength; with 50, the half width is 25.
					int halfColumnLength = columnLength/2;
					
					
					if (resultItem.Length <= columnLength)
					{
						displayString = resultItem;
					}
					else if (indexOfPrefixText + prefixText.Length == columnLength)
					{
						// When the prefix ends exactly at columnLength, the first columnLength
						// characters are kept and followed by "...".
						displayString = resultItem.Substring(0, columnLength) + "...";
					}
					else if (resultItem.Length - indexOfPrefixText < (columnLength - halfColumnLength))
					{
						// A match that starts within the last half width shows "..." followed by
						// the final columnLength characters.
						displayString = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
					}
					else if (indexOfPrefixText <= halfColumnLength)
					{
						// A match within the first half width shows the opening columnLength
						// characters followed by "...".
						displayString = resultItem.Substring(0, columnLength) + "...";
					}
					else
					{
						// Otherwise the window starts half a column before the match: a match at
						// 100 with a half width of 25 gives characters 75 to 124 between two "..."
						// markers.
						displayString = "..." + resultItem.Substring(indexOfPrefixText - halfColumnLength, columnLength) + "...";
					}
				}   
				else if ((StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText)).Equals("atendofmatchedstring"))
				{
					// Moves the index to the first whitespace after the match start, i.e. the end
					// of the matched word, or to the end of the value when there is none. The
					// display then ends there.
					System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex("\\s", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
					if ((r.IsMatch(resultItem, indexOfPrefixText+1)))
					{
						indexOfPrefixText = r.Match(resultItem, indexOfPrefixText+1).Index;
					}
					else
					{
						indexOfPrefixText = resultItem.Length;
					}
					
					if (indexOfPrefixText > resultItem.Length)
						indexOfPrefixText = resultItem.Length;

					// When the word end lies within columnLength, the display runs from the start
					// to the word end, with "..." only if text follows.
					if (indexOfPrefixText <= columnLength)
					{
						if (indexOfPrefixText == resultItem.Length)
						{
							displayString = resultItem.Substring(0, indexOfPrefixText);
						}
						else
						{
							displayString = resultItem.Substring(0, indexOfPrefixText) + "...";
						}
					}
					else if (indexOfPrefixText == resultItem.Length)
					{
						// Otherwise the display keeps the columnLength - 3 characters before the
						// word end, or columnLength - 6 when a trailing "..." is also needed.
						displayString = "..." + resultItem.Substring(indexOfPrefixText - (columnLength - 3), columnLength - 3);
					}
					else
					{
						displayString = "..." + resultItem.Substring(indexOfPrefixText - (columnLength - 6), columnLength - 6) + "...";
					}
				}
				// The prefix is searched again in the display string; when the cut removed it, the
				// search point falls back to 0.
				int displayIndexOfPrefixText = displayString.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
				if (displayIndexOfPrefixText < 0) displayIndexOfPrefixText = 0;

				// Cuts the display at the first line break after the prefix, keeping a trailing
				// "..." marker if there was one.
				System.Text.RegularExpressions.Regex newlineregExp = new System.Text.RegularExpressions.Regex("(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
				int endOfLineIndex = -1;
				if ((newlineregExp.IsMatch(displayString, displayIndexOfPrefixText)))
				{
					endOfLineIndex = newlineregExp.Match(displayString, displayIndexOfPrefixText).Index;
				}
				if (endOfLineIndex > -1)
				{
					if (displayString.EndsWith("..."))
					{
						displayString = displayString.Substring(0, endOfLineIndex) + "...";
					}
					else
					{
						displayString = displayString.Substring(0, endOfLineIndex);
					}
				}
				// RightToLeft scans leftward from the prefix position, so this finds the last line
				// break before it. Text up to and including that break is dropped, keeping a
				// leading "...". Together the two steps leave only the line that holds the match.
				System.Text.RegularExpressions.Regex newlineregExp2 = new System.Text.RegularExpressions.Regex("(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.RightToLeft);
				int endOfLineIndex2 = -1;
				if ((newlineregExp2.IsMatch(displayString, displayIndexOfPrefixText)))
				{
					endOfLineIndex2 = newlineregExp2.Match(displayString, displayIndexOfPrefixText).Index;
				}
				if (endOfLineIndex2 > -1)
				{
					if (displayString.StartsWith("..."))
					{
						// Adding the match length (1 for "\n", 2 for "\r\n") skips the whole
						// break.
						displayString = "..." + displayString.Substring(endOfLineIndex2 + newlineregExp2.Match(displayString, displayIndexOfPrefixText).Length);
					}
					else
					{
						displayString = displayString.Substring(endOfLineIndex2 + newlineregExp2.Match(displayString, displayIndexOfPrefixText).Length);
					}
				}
				// Duplicates are skipped, so a value repeated across records appears once, and the
				// caller may then try the record's next column.
				if ( displayString != null && !(resultList.Contains(displayString)))
				{
					resultList.Add(displayString);
					retVal = true;
				}
			}
			return retVal;			
		}

		/// <summary>
		/// Rebuilds the priority filter list from up to maxItems priority-level rows ordered by
		/// level name and reapplies selectedValue. It then puts an "All" entry with value "--ANY--"
		/// at the top, selecting it when nothing else is selected.
		/// </summary>
		protected virtual void PopulatePriorityIDFilter(ArrayList selectedValue, int maxItems)
		{
			WhereClause wc = new WhereClause();
			
			BaseClasses.Data.OrderBy orderBy = new OrderBy(false, true);
			orderBy.Add(testing.Business.BasePriorityLevelTable.PriorityLevel, OrderByItem.OrderDir.Asc);

			// Create string for no value present in database
			string noValueString = Page.GetResourceValue("Txt:Other", "testing");
            
			PriorityIDFilter.Items.Clear();
			foreach (PriorityLevelRecord itemValue in testing.Business.BasePriorityLevelTable.GetRecords(wc, orderBy,  0, maxItems))
			{
				// Create the item
				string itemActualValue = null;
				// A row without a PriorityID is listed under the localized "Other" text with a
				// null value.
				string itemDisplayValue = noValueString;
				
				if (itemValue.PriorityIDSpecified)
				{
					itemDisplayValue = itemValue.Format(BasePriorityLevelTable.PriorityLevel);
					itemActualValue = itemValue.PriorityID.ToString();
				}

				ListItem newItem = new ListItem(itemDisplayValue, itemActualValue);				
				// Check if this value is already in the list
				if (this.PriorityIDFilter.Items.IndexOf(newItem) < 0)
				{
					// ListItem equality compares both text and value, so only an exact repeat of
					// an entry is skipped.
					this.PriorityIDFilter.Items.Add(newItem);
				}
			}

			// The selection is applied before "--ANY--" is inserted, so it can only pick loaded
			// rows. The blank test below then falls back to "--ANY--".
			MiscUtils.SetSelectedValue(PriorityIDFilter, selectedValue);

			// Add a new value
			PriorityIDFilter.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:All", "testing"), "--ANY--"));
			if (this.PriorityIDFilter.SelectedValue == null || this.PriorityIDFilter.SelectedValue.Trim() == "") 
			{
					this.PriorityIDFilter.SelectedValue = "--ANY--";
			}
		}
		
		/// <summary>
		/// Works like PopulatePriorityIDFilter for the user filter, listing users by last name with
		/// their UserId0 as the value.
		/// </summary>
		protected virtual void PopulateuserIDFilter(ArrayList selectedValue, int maxItems)
		{
			WhereClause wc = new WhereClause();
			
			BaseClasses.Data.OrderBy orderBy = new OrderBy(false, true);
			orderBy.Add(testing.Business.BaseUsersTable.LastName, OrderByItem.OrderDir.Asc);

			// Create string for no value present in database
			string noValueString = Page.GetResourceValue("Txt:Other", "testing");
            
			userIDFilter.Items.Clear();
			foreach (UsersRecord itemValue in testing.Business.BaseUsersTable.GetRecords(wc, orderBy,  0, maxItems))
			{
				// Create the item
				string itemActualValue = null;
				string itemDisplayValue = noValueString;
				
				if (itemValue.UserId0Specified)
				{
					itemDisplayValue = itemValue.Format(BaseUsersTable.LastName);
					itemActualValue = itemValue.UserId0.ToString();
				}

				ListItem newItem = new ListItem(itemDisplayValue, itemActualValue);				
				// Check if this value is already in the list
				if (this.userIDFilter.Items.IndexOf(newItem) < 0)
				{
					this.userIDFilter.Items.Add(newItem);
				}
			}

			MiscUtils.SetSelectedValue(userIDFilter, selectedValue);

			// Add a new value
			userIDFilter.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:All", "testing"), "--ANY--"));
			if (this.userIDFilter.SelectedValue == null || this.userIDFilter.SelectedValue.Trim() == "") 
			{
					this.userIDFilter.SelectedValue = "--ANY--";
			}
		}
		
		/// <summary>
		/// Builds the priority and user filter clauses without the search box. The two methods
		/// below likewise each leave out their own control and combine the other two, with the same
		/// catch-all rule and the same changes to the selection and the search text.
		/// </summary>
		public virtual WhereClause CreateWhereClause_BugsSummarySearchArea()
		{
			WhereClause wc = new WhereClause();
			
			if (MiscUtils.IsValueSelected(PriorityIDFilter))
			{
				WhereClause PriorityIDFilterWhereClause = new WhereClause();
								int numSelectedItems = 0;
						foreach (ListItem item in PriorityIDFilter.Items)
						{
							if (item.Selected)
							{
								numSelectedItems ++;
							}
						}
				
						foreach (ListItem item in PriorityIDFilter.Items)
						{
							if (item.Selected)
							{
								if (item.Value == "--ANY--" || item.Value == "--PLEASE_SELECT--")
								{
									if (numSelectedItems > 1)
									{
										item.Selected = false;
									}
								}
							}
							if (item.Selected)
							{
							PriorityIDFilterWhereClause.iOR(BugsSummaryTable.PriorityID, BaseFilter.ComparisonOperator.EqualsTo, item.Value, false, false);
							}
						}
						
				wc.iAND(PriorityIDFilterWhereClause);
			}
			if (MiscUtils.IsValueSelected(userIDFilter))
			{
				WhereClause userIDFilterWhereClause = new WhereClause();
								int numSelectedItems = 0;
						foreach (ListItem item in userIDFilter.Items)
						{
							if (item.Selected)
							{
								numSelectedItems ++;
							}
						}
				
						foreach (ListItem item in userIDFilter.Items)
						{
							if (item.Selected)
							{
								if (item.Value == "--ANY--" || item.Value == "--PLEASE_SELECT--")
								{
									if (numSelectedItems > 1)
									{
										item.Selected = false;
									}
								}
							}
							if (item.Selected)
							{
							userIDFilterWhereClause.iOR(BugsSummaryTable.UserId0, BaseFilter.ComparisonOperator.EqualsTo, item.Value, false, false);
							}
						}
						
				wc.iAND(userIDFilterWhereClause);
			}
		
			return wc;
		}
		/// <summary>
		/// Combines the search box with the user filter, leaving out the priority filter.
		/// </summary>
		public virtual WhereClause CreateWhereClause_PriorityIDFilter()
		{
			WhereClause wc = new WhereClause();
			
			if (MiscUtils.IsValueSelected(BugsSummarySearchArea))
			{
				
				// As in CreateWhereClause, stripping the "..." markers rewrites the search box's
				// own text, so the visible text changes too.
				if (this.BugsSummarySearchArea.Text.StartsWith("..."))
				{
					this.BugsSummarySearchArea.Text = this.BugsSummarySearchArea.Text.Substring(3, this.BugsSummarySearchArea.Text.Length - 3);
				}
				if (this.BugsSummarySearchArea.Text.EndsWith("..."))
				{
					this.BugsSummarySearchArea.Text = this.BugsSummarySearchArea.Text.Substring(0, this.BugsSummarySearchArea.Text.Length - 3);
				}
				if (MiscUtils.IsValueSelected(BugsSummarySearchArea))
				{
					WhereClause BugsSummarySearchAreaWhereClause = new WhereClause();
					BugsSummarySearchAreaWhereClause.iOR(BugsSummaryTable.Description, BaseFilter.ComparisonOperator.Like, MiscUtils.GetSelectedValue(BugsSummarySearchArea, GetFromSession(BugsSummarySearchArea)) , true, false);
					BugsSummarySearchAreaWhereClause.iOR(BugsSummaryTable.Environment, BaseFilter.ComparisonOperator.Like, MiscUtils.GetSelectedValue(BugsSummarySearchArea, GetFromSession(BugsSummarySearchArea)) , true, false);
				
					wc.iAND(BugsSummarySearchAreaWhereClause);
				}
			}
			if (MiscUtils.IsValueSelected(userIDFilter))
			{
				WhereClause userIDFilterWhereClause = new WhereClause();
								int numSelectedItems = 0;
						foreach (ListItem item in userIDFilter.Items)
						{
							if (item.Selected)
							{
								numSelectedItems ++;
							}
						}
				
						foreach (ListItem item in userIDFilter.Items)
						{
							if (item.Selected)
							{
								if (item.Value == "--ANY--" || item.Value == "--PLEASE_SELECT--")
								{
									if (numSelectedItems > 1)
									{
										item.Selected = false;
									}
								}
							}
							if (item.Selected)
							{
							userIDFilterWhereClause.iOR(BugsSummaryTable.UserId0, BaseFilter.ComparisonOperator.EqualsTo, item.Value, false, false);
							}
						}
						
				wc.iAND(userIDFilterWhereClause);
			}
		
			return wc;
		}
		/// <summary>
		/// Combines the search box with the priority filter, leaving out the user filter.
		/// </summary>
		public virtual WhereClause CreateWhereClause_userIDFilter()
		{
			WhereClause wc = new WhereClause();
			
			if (MiscUtils.IsValueSelected(BugsSummarySearchArea))
			{
				
				if (this.BugsSummarySearchArea.Text.StartsWith("..."))
				{
					this.BugsSummarySearchArea.Text = this.BugsSummarySearchArea.Text.Substring(3, this.BugsSummarySearchArea.Text.Length - 3);
				}
				if (this.BugsSummarySearchArea.Text.EndsWith("..."))
				{
					this.BugsSummarySearchArea.Text = this.BugsSummarySearchArea.Text.Substring(0, this.BugsSummarySearchArea.Text.Length - 3);
				}
				if (MiscUtils.IsValueSelected(BugsSummarySearchArea))
				{
					WhereClause BugsSummarySearchAreaWhereClause = new WhereClause();
					BugsSummarySearchAreaWhereClause.iOR(BugsSummaryTable.Description, BaseFilter.ComparisonOperator.Like, MiscUtils.GetSelectedValue(BugsSummarySearchArea, GetFromSession(BugsSummarySearchArea)) , true, false);
					BugsSummarySearchAreaWhereClause.iOR(BugsSummaryTable.Environment, BaseFilter.ComparisonOperator.Like, MiscUtils.GetSelectedValue(BugsSummarySearchArea, GetFromSession(BugsSummarySearchArea)) , true, false);
				
					wc.iAND(BugsSummarySearchAreaWhereClause);
				}
			}
			if (MiscUtils.IsValueSelected(PriorityIDFilter))
			{
				WhereClause PriorityIDFilterWhereClause = new WhereClause();
								int numSelectedItems = 0;
						foreach (ListItem item in PriorityIDFilter.Items)
						{
							if (item.Selected)
							{
								numSelectedItems ++;
							}
						}
				
						foreach (ListItem item in PriorityIDFilter.Items)
						{
							if (item.Selected)
							{
								if (item.Value == "--ANY--" || item.Value == "--PLEASE_SELECT--")
								{
									if (numSelectedItems > 1)
									{
										item.Selected = false;
									}
								}
							}
							if (item.Selected)
							{
							PriorityIDFilterWhereClause.iOR(BugsSummaryTable.PriorityID, BaseFilter.ComparisonOperator.EqualsTo, item.Value, false, false);
							}
						}
						
				wc.iAND(PriorityIDFilterWhereClause);
			}
		
			return wc;
		}
        /// <summary>
        /// An empty hook that SaveData calls before reading the UI. An override that throws stops
        /// the save, and the calling handler rolls back and shows the message as an alert.
        /// </summary>
        public virtual void Validate()
        {
        }                        

        // To customize, override this method in BugsSummaryRecordControl.
        public virtual void Delete()
        {
            // An unsaved record has no database row, so nothing is deleted; otherwise the XML key
            // from view state identifies the row to remove.
            if (this.IsNewRecord) return;
            
            KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
            testing.Business.BaseBugsSummaryTable.DeleteRecord(pk);
        }

        /// <summary>
        /// Runs after the postback handlers. When the page is a refresh, or a handler set
        /// DataChanged or ResetData, the record is reloaded and rebound inside a transaction. If a
        /// handler failed and set ErrorOnPage, the reload is skipped, so the values the user
        /// entered stay on screen alongside the error alert.
        /// </summary>
        private void Control_PreRender(object sender, EventArgs e)
        {
            try
			{
				DbUtils.StartTransaction();
                
				if (!this.Page.ErrorOnPage)
				{
					if (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)
					{
						this.LoadData();
						this.DataBind();
					}
				}
            }
			catch (Exception ex)
			{
				// A failure while loading or binding is shown to the user as a script alert
				// instead of ending the request with an error.
				MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);

			}
			finally
			{
                // EndTransaction runs whether or not loading succeeded.
                DbUtils.EndTransaction();
			}
            
            
        }

        /// <summary>
        /// Save UI controls values to the session.
        /// </summary>               
        protected override void SaveControlsToSession()
        {
            // Call the base class method 
            base.SaveControlsToSession();
            
            // Save filter controls to values to session.
			this.SaveToSession(this.BugsSummarySearchArea, this.BugsSummarySearchArea.Text);
			// Selections are stored as "$" plus each value, so {2, 5} becomes "$2$5" and no
			// selection becomes an empty string. Control_Init and DataBind split this format back
			// on "$".
			System.Collections.ArrayList PriorityIDFilterValues = MiscUtils.GetSelectedValueList(this.PriorityIDFilter,null);
			string PriorityIDFilterSaveToSessionElement = "";
			if (PriorityIDFilterValues != null)
			{
				foreach (string selectedValue in PriorityIDFilterValues)
				{
					PriorityIDFilterSaveToSessionElement += "$" + selectedValue;
				}
			}
			this.SaveToSession(this.PriorityIDFilter, PriorityIDFilterSaveToSessionElement);
			{
				System.Collections.ArrayList userIDFilterValues = MiscUtils.GetSelectedValueList(this.userIDFilter,null);
				string userIDFilterSaveToSessionElement = "";
				if (userIDFilterValues != null)
				{
					foreach (string selectedValue in userIDFilterValues)
					{
						userIDFilterSaveToSessionElement += "$" + selectedValue;
					}
				}
				this.SaveToSession(this.userIDFilter, userIDFilterSaveToSessionElement);
                // The sort order (as XML) and the page index (as text) go to session so that
                // Control_Init can restore them on the next first visit.
                if (this.CurrentSortOrder != null)
                    SaveToSession(this, "Order_By", 
                        this.CurrentSortOrder.ToXmlString());
                this.SaveToSession(this, "Page_Index", 
                    this.PageIndex.ToString());
            }

        }
        
        /// <summary>
        /// Stores single values for Ajax lookups; SelectedValue of a ListBox is only its first
        /// selected item. The app-relative page path goes into the session under
        /// "AppRelatvieVirtualPath", and the four-argument CreateWhereClause uses it to build its
        /// keys.
        /// </summary>
        protected void SaveControlsToSession_Ajax()
        {
            this.SaveToSession("BugsSummarySearchArea_Ajax", this.BugsSummarySearchArea.Text);
            this.SaveToSession("PriorityIDFilter_Ajax", this.PriorityIDFilter.SelectedValue);
            this.SaveToSession("userIDFilter_Ajax", this.userIDFilter.SelectedValue);
            HttpContext.Current.Session["AppRelatvieVirtualPath"] = this.Page.AppRelativeVirtualPath;
        }

        /// <summary>
        /// Removes the search, filter and page-index entries but leaves the sort order in session.
        /// </summary>
        protected override void ClearControlsFromSession()
        {
            // Call base class methods 
            base.ClearControlsFromSession();
            
            // Clear filter controls values from session.
			this.RemoveFromSession(this.BugsSummarySearchArea);
			this.RemoveFromSession(this.PriorityIDFilter);
			this.RemoveFromSession(this.userIDFilter);
            this.RemoveFromSession(this, "Page_Index");
        }

   
        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            // A stored empty checksum is ignored, so the field keeps whatever it already held.
            string checkSum = (string)this.ViewState["CheckSum"];
            if (checkSum != null && checkSum.Length > 0) this.CheckSum = checkSum;
            
            // IsNewRecord round-trips as the text of a Boolean written by SaveViewState.
            string isNewRecord = (string)ViewState["IsNewRecord"];
            if (isNewRecord != null && isNewRecord.Length > 0)
                this.IsNewRecord = Boolean.Parse(isNewRecord);
			
            // The sort order falls back to the default OrderBy(true, true) when view state has
            // none.
            string orderByStr = (string)ViewState["BugsSummaryRecordControl_OrderBy"];
            if (orderByStr != null && orderByStr.Length > 0)
                this.CurrentSortOrder = OrderBy.FromXmlString(orderByStr);
            else
                this.CurrentSortOrder = new OrderBy(true, true);

            string pageIndex = (string)ViewState["Page_Index"];
            // PageIndex is restored from view state, overriding the session value read in
            // Control_Init.
            if (pageIndex != null) this.PageIndex = int.Parse(pageIndex);
        }

        protected override object SaveViewState()
        {
            // These entries are written before base.SaveViewState is called, so they are part of
            // the state that the base call saves.
            ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
			
			ViewState["CheckSum"] = this.CheckSum;
            ViewState["Page_Index"] = this.PageIndex.ToString();
            if (this.CurrentSortOrder != null)
                ViewState["BugsSummaryRecordControl_OrderBy"] = 
                    this.CurrentSortOrder.ToXmlString();

            return (base.SaveViewState());
        }
        
        // Saves the record unless the page is being refreshed.
        public virtual void SaveDataOnPage()
        {
            // The save is skipped when the page reports a refresh, so a reposted form does not
            // apply the same edit twice. The paging and save handlers all go through this method.
            if (!this.Page.IsPageRefresh)
            {
                this.SaveData();
            }
        }
  
        
        // event handler for ImageButton
        public virtual void BugsSummaryPagination_FirstPage_Click(object sender, ImageClickEventArgs args)
        {
			// Each pagination handler first saves the shown record's edits and then moves the
			// index, all in one transaction. A failure rolls back, sets ErrorOnPage so
			// Control_PreRender leaves the screen as it is, and shows the message as an alert.
			try
			{
				DbUtils.StartTransaction();
                
				// Save UI controls to a session structure
				this.SaveDataOnPage();
                
				// DataChanged makes Control_PreRender reload, and LoadData then shows the first
				// matching record.
				this.PageIndex = 0;
			
				
	            
			    this.DataChanged = true;
				
				this.Page.CommitTransaction(sender);
			}
			catch (Exception ex)
			{
				this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;
				
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);

			}
			finally
			{
                DbUtils.EndTransaction();
			}
        }

        // event handler for ImageButton
        public virtual void BugsSummaryPagination_LastPage_Click(object sender, ImageClickEventArgs args)
        {
			try
			{
				DbUtils.StartTransaction();
                
				// Save UI controls to a session structure
				this.SaveDataOnPage();
                
				// PageIndex is not set here; LoadData sets it to TotalPages - 1 after counting the
				// matches.
				this.DisplayLastPage = true;
				
		        
                this.DataChanged = true;

				this.Page.CommitTransaction(sender);
			}
			catch (Exception ex)
			{
				this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;
                
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);

			}
			finally
			{
                DbUtils.EndTransaction();
			}
        }

        // event handler for ImageButton
        public virtual void BugsSummaryPagination_NextPage_Click(object sender, ImageClickEventArgs args)
        {
			try
			{
				DbUtils.StartTransaction();
                
				// Save UI controls to a session structure
				this.SaveDataOnPage();
                
				// No upper bound is checked here. LoadData clamps an index past the last fetched
				// record, so index 7 with 7 records becomes 6.
				this.PageIndex = this.PageIndex + 1;
			
		        
		        this.DataChanged = true;


				this.Page.CommitTransaction(sender);
			}
			catch (Exception ex)
			{
				this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);

			}
			finally
			{
                DbUtils.EndTransaction();
			}
        }

        // event handler for LinkButton
        public virtual void BugsSummaryPagination_PageSizeButton_Click(object sender, EventArgs args)
        {
			try
			{
				// The save runs only when a record key is held, i.e. when a record is being shown.
				DbUtils.StartTransaction();
				// Save UI controls to a session structure
				if (this.RecordUniqueId != null)
					this.SaveDataOnPage();
		        this.DataChanged = true;

				// The typed page number is one-based, so "4" selects index 3. Text that is not a
				// number throws and ends in the catch block's alert.
				this.PageIndex = Convert.ToInt32(this.BugsSummaryPagination.CurrentPage.Text) - 1;

				this.Page.CommitTransaction(sender);
			}
			catch (Exception ex)
			{
				this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);

			}
			finally
			{
                DbUtils.EndTransaction();
			}
        }

        // event handler for ImageButton
        public virtual void BugsSummaryPagination_PreviousPage_Click(object sender, ImageClickEventArgs args)
        {
			try
			{
				DbUtils.StartTransaction();
                
				// Save UI controls to a session structure
				this.SaveDataOnPage();
                
				// At index 0 nothing changes and DataChanged stays false, so no reload is forced.
				if (this.PageIndex > 0)
				{
					this.PageIndex = this.PageIndex - 1;
					
			        
			        this.DataChanged = true;
				}

				this.Page.CommitTransaction(sender);
			}
			catch (Exception ex)
			{
				this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);

			}
			finally
			{
                DbUtils.EndTransaction();
			}
        }

        // event handler for DropDownList
        protected virtual void PriorityIDFilter_SelectedIndexChanged(object sender, System.EventArgs args)
        {
            // A changed filter selection only marks the data for reload; LoadData reads the
            // selection through CreateWhereClause.
            this.DataChanged = true;
        }

        // event handler for DropDownList
        protected virtual void userIDFilter_SelectedIndexChanged(object sender, System.EventArgs args)
        {
            this.DataChanged = true;
        }

        /// <summary>
        /// A hook for narrowing the Assigned list's query. It returns an empty clause, so every
        /// user is a candidate, up to the item cap.
        /// </summary>
        public virtual WhereClause CreateWhereClause_AssignedDropDownList() { 
            // Create the where clause, it is used to add a filter to the
            //  query that populates the related drop down.
            WhereClause _assignedWhereClause = new WhereClause();
            return _assignedWhereClause;
        }
        public virtual WhereClause CreateWhereClause_FixedByDropDownList() { 
            // Create the where clause, it is used to add a filter to the
            //  query that populates the related drop down.
            WhereClause _fixedByWhereClause = new WhereClause();
            return _fixedByWhereClause;
        }
        public virtual WhereClause CreateWhereClause_PriorityIDDropDownList() { 
            // Create the where clause, it is used to add a filter to the
            //  query that populates the related drop down.
            WhereClause _priorityIDWhereClause = new WhereClause();
            return _priorityIDWhereClause;
        }
        public virtual WhereClause CreateWhereClause_StatusIDDropDownList() { 
            // Create the where clause, it is used to add a filter to the
            //  query that populates the related drop down.
            WhereClause _statusIDWhereClause = new WhereClause();
            return _statusIDWhereClause;
        }
        /// <summary>
        /// Refills the Assigned list with up to maxItems users ordered by last name, then selects
        /// selectedValue. Finally it puts a "Please Select" item with value "--PLEASE_SELECT--" at
        /// the top, ahead of everything else, including any inserted missing item.
        /// </summary>
        protected virtual void PopulateAssignedDropDownList(string selectedValue, int maxItems)
        {
            WhereClause wc = CreateWhereClause_AssignedDropDownList();
            // Create the order by object, it is used to add an ORDER BY
            // clause to the SQL query.
            BaseClasses.Data.OrderBy orderBy = new OrderBy(false, true);
            orderBy.Add(testing.Business.BaseUsersTable.LastName, OrderByItem.OrderDir.Asc);
            
            Assigned.Items.Clear();
            
            foreach (UsersRecord itemValue in testing.Business.BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems))
            {
                // Create the item and add to the list.
                string fkValue = null;
                string fkDisplayText = null;
                
				// A user row without an ID gets an item with null text and a null value.
				if (itemValue.UserId0Specified)
				{
					fkValue = itemValue.UserId0.ToString();
					fkDisplayText = itemValue.Format(BaseUsersTable.LastName);
				}
                
                ListItem item = new ListItem(fkDisplayText, fkValue);
                Assigned.Items.Add(item);
            }

			// Set the selected value. This must be done outside the previous
			// foreach loop because the selected item may not be in the first
			// N records returned by the previous SQL query.
            if (selectedValue != null && selectedValue.Length > 0)
            {
				// The value is matched first as stored and then in its column format. When neither
				// is in the list (e.g. a user beyond the first 100 loaded), it is inserted at the
				// top as a selected item showing the formatted value.
				if (!MiscUtils.SetSelectedValue(Assigned, selectedValue) && !MiscUtils.SetSelectedValue(Assigned, testing.Business.BaseBugsSummaryTable.Assigned.Format(selectedValue)))
				{
					string selectedDisplayText = testing.Business.BaseBugsSummaryTable.Assigned.Format(selectedValue);
					ListItem missingItem = new ListItem(selectedDisplayText , selectedValue);
					missingItem.Selected = true;
					Assigned.Items.Insert(0, missingItem);
				}
            }

            // Add the Please Select item.
            Assigned.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "testing"), "--PLEASE_SELECT--"));
        }            
        
        /// <summary>
        /// The same steps as PopulateAssignedDropDownList, for the FixedBy list.
        /// </summary>
        protected virtual void PopulateFixedByDropDownList(string selectedValue, int maxItems)
        {
            WhereClause wc = CreateWhereClause_FixedByDropDownList();
            // Create the order by object, it is used to add an ORDER BY
            // clause to the SQL query.
            BaseClasses.Data.OrderBy orderBy = new OrderBy(false, true);
            orderBy.Add(testing.Business.BaseUsersTable.LastName, OrderByItem.OrderDir.Asc);
            
            FixedBy.Items.Clear();
            
            foreach (UsersRecord itemValue in testing.Business.BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems))
            {
                // Create the item and add to the list.
                string fkValue = null;
                string fkDisplayText = null;
                
				if (itemValue.UserId0Specified)
				{
					fkValue = itemValue.UserId0.ToString();
					fkDisplayText = itemValue.Format(BaseUsersTable.LastName);
				}
                
                ListItem item = new ListItem(fkDisplayText, fkValue);
                FixedBy.Items.Add(item);
            }

			// Set the selected value. This must be done outside the previous
			// foreach loop because the selected item may not be in the first
			// N records returned by the previous SQL query.
            if (selectedValue != null && selectedValue.Length > 0)
            {
				if (!MiscUtils.SetSelectedValue(FixedBy, selectedValue) && !MiscUtils.SetSelectedValue(FixedBy, testing.Business.BaseBugsSummaryTable.FixedBy.Format(selectedValue)))
				{
					string selectedDisplayText = testing.Business.BaseBugsSummaryTable.FixedBy.Format(selectedValue);
					ListItem missingItem = new ListItem(selectedDisplayText , selectedValue);
					missingItem.Selected = true;
					FixedBy.Items.Insert(0, missingItem);
				}
            }

            // Add the Please Select item.
            FixedBy.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "testing"), "--PLEASE_SELECT--"));
        }            
        
        /// <summary>
        /// The same steps for the priority list, ordered by priority-level name.
        /// </summary>
        protected virtual void PopulatePriorityIDDropDownList(string selectedValue, int maxItems)
        {
            WhereClause wc = CreateWhereClause_PriorityIDDropDownList();
            // Create the order by object, it is used to add an ORDER BY
            // clause to the SQL query.
            BaseClasses.Data.OrderBy orderBy = new OrderBy(false, true);
            orderBy.Add(testing.Business.BasePriorityLevelTable.PriorityLevel, OrderByItem.OrderDir.Asc);
            
            PriorityID.Items.Clear();
            
            foreach (PriorityLevelRecord itemValue in testing.Business.BasePriorityLevelTable.GetRecords(wc, orderBy, 0, maxItems))
            {
                // Create the item and add to the list.
                string fkValue = null;
                string fkDisplayText = null;
                
				if (itemValue.PriorityIDSpecified)
				{
					fkValue = itemValue.PriorityID.ToString();
					fkDisplayText = itemValue.Format(BasePriorityLevelTable.PriorityLevel);
				}
                
                ListItem item = new ListItem(fkDisplayText, fkValue);
                PriorityID.Items.Add(item);
            }

			// Set the selected value. This must be done outside the previous
			// foreach loop because the selected item may not be in the first
			// N records returned by the previous SQL query.
            if (selectedValue != null && selectedValue.Length > 0)
            {
				if (!MiscUtils.SetSelectedValue(PriorityID, selectedValue) && !MiscUtils.SetSelectedValue(PriorityID, testing.Business.BaseBugsSummaryTable.PriorityID.Format(selectedValue)))
				{
					string selectedDisplayText = testing.Business.BaseBugsSummaryTable.PriorityID.Format(selectedValue);
					ListItem missingItem = new ListItem(selectedDisplayText , selectedValue);
					missingItem.Selected = true;
					PriorityID.Items.Insert(0, missingItem);
				}
            }

            // Add the Please Select item.
            PriorityID.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "testing"), "--PLEASE_SELECT--"));
        }            
        
        /// <summary>
        /// The same steps for the status list, ordered by status name.
        /// </summary>
        protected virtual void PopulateStatusIDDropDownList(string selectedValue, int maxItems)
        {
            WhereClause wc = CreateWhereClause_StatusIDDropDownList();
            // Create the order by object, it is used to add an ORDER BY
            // clause to the SQL query.
            BaseClasses.Data.OrderBy orderBy = new OrderBy(false, true);
            orderBy.Add(testing.Business.BaseStatusTable.Status, OrderByItem.OrderDir.Asc);
            
            StatusID.Items.Clear();
            
            foreach (StatusRecord itemValue in testing.Business.BaseStatusTable.GetRecords(wc, orderBy, 0, maxItems))
            {
                // Create the item and add to the list.
                string fkValue = null;
                string fkDisplayText = null;
                
				if (itemValue.StatusIDSpecified)
				{
					fkValue = itemValue.StatusID.ToString();
					fkDisplayText = itemValue.Format(BaseStatusTable.Status);
				}
                
                ListItem item = new ListItem(fkDisplayText, fkValue);
                StatusID.Items.Add(item);
            }

			// Set the selected value. This must be done outside the previous
			// foreach loop because the selected item may not be in the first
			// N records returned by the previous SQL query.
            if (selectedValue != null && selectedValue.Length > 0)
            {
				if (!MiscUtils.SetSelectedValue(StatusID, selectedValue) && !MiscUtils.SetSelectedValue(StatusID, testing.Business.BaseBugsSummaryTable.StatusID.Format(selectedValue)))
				{
					string selectedDisplayText = testing.Business.BaseBugsSummaryTable.StatusID.Format(selectedValue);
					ListItem missingItem = new ListItem(selectedDisplayText , selectedValue);
					missingItem.Selected = true;
					StatusID.Items.Insert(0, missingItem);
				}
            }

            // Add the Please Select item.
            StatusID.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "testing"), "--PLEASE_SELECT--"));
        }            
        

        #region event handlers
        
        // event handler for ImageButton
        public virtual void BugsSummaryCopyButton_Click(object sender, ImageClickEventArgs args)
        {
			// ModifyRedirectUrl fills the {PK} placeholder from the shown record. With no record,
			// the override throws NoRecSelected, which cancels navigation.
			string url = "../BugsSummary/AddBugsSummaryPage.aspx?BugsSummary={PK}";
			bool navigateToNext = true;
			string ignoreErrorOnPage = null;
			string onOKScript = ignoreErrorOnPage;
			try
			{
				DbUtils.StartTransaction();
				
                // URL format may be specified in the attribute.
                // e.g. url = "AddPage.aspx?aaa={KeyColumn}&bbb={NonKeyColumn}";
                url = this.ModifyRedirectUrl(url, "", false);
                // The control rewrites the URL first, and the page then applies its own rewrite to
                // the result.
                url = this.Page.ModifyRedirectUrl(url, "", false);
                this.Page.CommitTransaction(sender);
				
			}
			catch (Exception ex)
			{
				this.Page.RollBackTransaction(sender);
				// A failure leaves navigateToNext false, so the user stays on this page and sees
				// the alert.
				navigateToNext = false;                
                this.Page.ErrorOnPage = true;
                
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                
			}
            finally
            {
                DbUtils.EndTransaction();
            }
            // Navigation happens after the finally block, so the transaction has already ended
            // before the redirect.
            if (navigateToNext)
            {
                this.Page.ShouldSaveControlsToSession = true;
                this.Page.Response.Redirect(url);
            }
			else if (onOKScript != null && !navigateToNext)
			{
                this.Page.ShouldSaveControlsToSession = true;
				this.Page.CloseWindow(true);
			}
        }

        // event handler for ImageButton
        public virtual void BugsSummaryDeleteButton_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
				DbUtils.StartTransaction();
				
                // Save UI controls to a session structure
                if (!this.Page.IsPageRefresh)
                {
                    // When DataSource has not been loaded in this request, GetRecord falls back to
                    // RecordUniqueId; with no stored key it returns null, which raises the error.
                    if (this.GetRecord() == null)
                    {
                        throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "testing"));
                    }
                    
                    this.Delete();
                    
                    // Both flags make Control_PreRender reload, so the next matching record is
                    // shown in place of the deleted one.
                    this.DataChanged = true;
                    this.ResetData = true;
                }

				this.Page.CommitTransaction(sender);
			}
			catch (Exception ex)
			{
				this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;


                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);

			}
			finally
			{
                DbUtils.EndTransaction();
			}
        }

        // event handler for ImageButton
        public virtual void BugsSummaryNewButton_Click(object sender, ImageClickEventArgs args)
        {
			// This URL has no placeholder, so ModifyRedirectUrl does not require a record to be
			// shown.
			string url = "../BugsSummary/AddBugsSummaryPage.aspx";
			bool navigateToNext = true;
			string ignoreErrorOnPage = null;
			string onOKScript = ignoreErrorOnPage;
			try
			{
				DbUtils.StartTransaction();
				
                // URL format may be specified in the attribute.
                // e.g. url = "AddPage.aspx?aaa={KeyColumn}&bbb={NonKeyColumn}";
                url = this.ModifyRedirectUrl(url, "", false);
                url = this.Page.ModifyRedirectUrl(url, "", false);
                this.Page.CommitTransaction(sender);
				
			}
			catch (Exception ex)
			{
				this.Page.RollBackTransaction(sender);
				navigateToNext = false;                
                this.Page.ErrorOnPage = true;
                
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                
			}
            finally
            {
                DbUtils.EndTransaction();
            }
            if (navigateToNext)
            {
                this.Page.ShouldSaveControlsToSession = true;
                this.Page.Response.Redirect(url);
            }
			else if (onOKScript != null && !navigateToNext)
			{
                this.Page.ShouldSaveControlsToSession = true;
				this.Page.CloseWindow(true);
			}
        }

        // event handler for ImageButton
        public virtual void BugsSummaryRefreshButton_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
				// Sets ResetData on the page's BugsSummaryRecordControl, found by ID, so
				// Control_PreRender reloads from the database and rebinding replaces any unsaved
				// values in the form.
				DbUtils.StartTransaction();

                ((BugsSummaryRecordControl)Page.FindControlRecursively("BugsSummaryRecordControl")).ResetData = true;

				this.Page.CommitTransaction(sender);
			}
			catch (Exception ex)
			{
				this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;


                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);

			}
			finally
			{
                DbUtils.EndTransaction();
			}
        }
        
        // event handler for ImageButton
        public virtual void BugsSummaryResetButton_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
				// Clears both filter selections, the search text and the record key, then forces a
				// reload; LoadData builds its clause from the cleared controls.
				DbUtils.StartTransaction();

                // Reset search and filter controls.
				this.PriorityIDFilter.ClearSelection();
				this.userIDFilter.ClearSelection();
				this.BugsSummarySearchArea.Text = "";
				this.RecordUniqueId = null;
				DataChanged = true;

				this.Page.CommitTransaction(sender);
			}
			catch (Exception ex)
			{
				this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);

			}
			finally
			{
                DbUtils.EndTransaction();
			}
        }

        // event handler for ImageButton
        public virtual void BugsSummarySaveButton_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
				// Saves through SaveDataOnPage. A changed-by-another-user error or a failed
				// validation lands in the catch block and is rolled back.
				DbUtils.StartTransaction();
                
                // Save UI controls to a session structure
                this.SaveDataOnPage();
				this.Page.CommitTransaction(sender);
			}
			catch (Exception ex)
			{
				this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);

			}
			finally
			{
                DbUtils.EndTransaction();
			}
        }

        // event handler for ThemeButton
        public virtual void BugsSummaryFilterButton_Click(object sender, System.EventArgs args)
        {
			
            try
            {
				DbUtils.StartTransaction();
                
                // Only marks the data for reload; the filter selections are read when LoadData
                // builds the clause.
                this.DataChanged = true;
                
                
				this.Page.CommitTransaction(sender);
			}
			catch (Exception ex)
			{
				this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);

			}
			finally
			{
                DbUtils.EndTransaction();
			}
            
            
        }
        // event handler for ThemeButton
        public virtual void BugsSummarySearchButton_Click(object sender, System.EventArgs args)
        {
			
            try
            {
				DbUtils.StartTransaction();
                
                // Works like the filter button: the search text is read when LoadData builds the
                // clause.
                this.DataChanged = true;
                
                
				this.Page.CommitTransaction(sender);
			}
			catch (Exception ex)
			{
				this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);

			}
			finally
			{
                DbUtils.EndTransaction();
			}
            
            
        }
        #endregion

        #region event handlers
        
        // event handler for DropDownList
        protected virtual void Assigned_SelectedIndexChanged(object sender, System.EventArgs args)
        {
            // Code to do the insertion of a manually entered value into
			// the list (if the value doesn't already exist).
			string currentSelection = MiscUtils.GetValueSelectedPageRequest(this.Assigned);
            // Reads the posted value. If it is in the list neither as stored nor as formatted, it
            // is inserted at the top as the selected item, so it stays selected.
            if (currentSelection != null && currentSelection.Length > 0 && !MiscUtils.SetSelectedValue(Assigned, currentSelection) && !MiscUtils.SetSelectedValue(Assigned, testing.Business.BaseBugsSummaryTable.Assigned.Format(currentSelection)))
            {
				string currentDisplayText = testing.Business.BaseBugsSummaryTable.Assigned.Format(currentSelection);
				ListItem missingItem = new ListItem(currentDisplayText, currentSelection);
				missingItem.Selected = true;
				Assigned.Items.Insert(0, missingItem);
            }
        }

        // event handler for DropDownList
        protected virtual void FixedBy_SelectedIndexChanged(object sender, System.EventArgs args)
        {
            // Code to do the insertion of a manually entered value into
			// the list (if the value doesn't already exist).
			string currentSelection = MiscUtils.GetValueSelectedPageRequest(this.FixedBy);
            // The same rule for the FixedBy list.
            if (currentSelection != null && currentSelection.Length > 0 && !MiscUtils.SetSelectedValue(FixedBy, currentSelection) && !MiscUtils.SetSelectedValue(FixedBy, testing.Business.BaseBugsSummaryTable.FixedBy.Format(currentSelection)))
            {
				string currentDisplayText = testing.Business.BaseBugsSummaryTable.FixedBy.Format(currentSelection);
				ListItem missingItem = new ListItem(currentDisplayText, currentSelection);
				missingItem.Selected = true;
				FixedBy.Items.Insert(0, missingItem);
            }
        }

        // event handler for DropDownList
        protected virtual void PriorityID_SelectedIndexChanged(object sender, System.EventArgs args)
        {
            // Code to do the insertion of a manually entered value into
			// the list (if the value doesn't already exist).
			string currentSelection = MiscUtils.GetValueSelectedPageRequest(this.PriorityID);
            // The same rule for the priority list.
            if (currentSelection != null && currentSelection.Length > 0 && !MiscUtils.SetSelectedValue(PriorityID, currentSelection) && !MiscUtils.SetSelectedValue(PriorityID, testing.Business.BaseBugsSummaryTable.PriorityID.Format(currentSelection)))
            {
				string currentDisplayText = testing.Business.BaseBugsSummaryTable.PriorityID.Format(currentSelection);
				ListItem missingItem = new ListItem(currentDisplayText, currentSelection);
				missingItem.Selected = true;
				PriorityID.Items.Insert(0, missingItem);
            }
        }

        // event handler for DropDownList
        protected virtual void StatusID_SelectedIndexChanged(object sender, System.EventArgs args)
        {
            // Code to do the insertion of a manually entered value into
			// the list (if the value doesn't already exist).
			string currentSelection = MiscUtils.GetValueSelectedPageRequest(this.StatusID);
            // The same rule for the status list.
            if (currentSelection != null && currentSelection.Length > 0 && !MiscUtils.SetSelectedValue(StatusID, currentSelection) && !MiscUtils.SetSelectedValue(StatusID, testing.Business.BaseBugsSummaryTable.StatusID.Format(currentSelection)))
            {
				string currentDisplayText = testing.Business.BaseBugsSummaryTable.StatusID.Format(currentSelection);
				ListItem missingItem = new ListItem(currentDisplayText, currentSelection);
				missingItem.Selected = true;
				StatusID.Items.Insert(0, missingItem);
            }
        }                
        #endregion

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


		/// <summary>
		/// The current record's key as XML, kept in view state so it survives postbacks. It is null
		/// when no record is shown.
		/// </summary>
		public string RecordUniqueId
		{
			get
			{
				return (string)this.ViewState["BaseBugsSummaryRecordControl_Rec"];
			}
			set
			{
				this.ViewState["BaseBugsSummaryRecordControl_Rec"] = value;
			}
		}

		/// <summary>
		/// A typed view of the record bound to the form. It is null until LoadData or SaveData
		/// assigns it in the current request.
		/// </summary>
		public testing.Business.BugsSummaryRecord DataSource
		{
			get
			{
				return (testing.Business.BugsSummaryRecord)this._DataSource;
			}

			set
			{
				this._DataSource = (testing.Business.BugsSummaryRecord)value;
			}
		}
		private testing.Business.BugsSummaryRecord _DataSource = null;

		/// <summary>
		/// The record's checksum from when it was first shown. View state carries it between
		/// postbacks for SaveData's concurrency test.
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
		private string _checkSum = null;
		
        
		/// <summary>
		/// The number of matching records counted in LoadData. With one record per page, it is also
		/// the page count.
		/// </summary>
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
		
        
		/// <summary>
		/// The zero-based position of the shown record among the matches.
		/// </summary>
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
		
        
		/// <summary>
		/// Set by the Last button for LoadData. It is not kept in view state, so it applies only to
		/// the current request.
		/// </summary>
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
        
        
        
        
        
        
        
        

        /// <summary>
        /// The sort order applied in LoadData, kept in both view state and session.
        /// </summary>
        public BaseClasses.Data.OrderBy CurrentSortOrder 
        { 
            get
            {
                return this._CurrentSortOrder;
            }
            set
            {
                this._CurrentSortOrder = value;
            }
        }
        private BaseClasses.Data.OrderBy _CurrentSortOrder = null;

         
        ///<summary>
        /// Gets a reference to Assigned.
        /// Assigned status</summary>
        ///<remarks>
        /// The Assigned status</remarks>
        
        public System.Web.UI.WebControls.DropDownList Assigned
        {
            // Each control accessor searches this control's subtree by ID on every access, and the
            // cast yields null when no control has that ID.
            get { return ((System.Web.UI.WebControls.DropDownList)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Assigned"))); }
        }
         
         
        
        public System.Web.UI.WebControls.Literal AssignedLabel
        {
            get { return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "AssignedLabel"))); }
        }


        
        public System.Web.UI.WebControls.Literal BugId
        {
            get { return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "BugId"))); }
        }
         
        public System.Web.UI.WebControls.Literal BugIdLabel
        {
            get { return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "BugIdLabel"))); }
        }

        
        
        ///<summary>
        /// Gets a reference to BugsSummaryCopyButton.
        /// The ImageButton control displays an image and responds to mouse clicks on the image.
        /// </summary>
        public System.Web.UI.WebControls.ImageButton BugsSummaryCopyButton
        {
            get { return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "BugsSummaryCopyButton"))); }
        }

        
        
        ///<summary>
        /// Gets a reference to BugsSummaryDeleteButton.
        /// The ImageButton control displays an image and responds to mouse clicks on the image.
        /// </summary>
        public System.Web.UI.WebControls.ImageButton BugsSummaryDeleteButton
        {
            get { return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "BugsSummaryDeleteButton"))); }
        }

        
        
        ///<summary>
        /// Gets a reference to BugsSummaryFilterButton.
        /// </summary>
        public IThemeButton BugsSummaryFilterButton 
        { 
            get
            {
                // Lookup the control in the hierarchy
                return (IThemeButton)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "BugsSummaryFilterButton");
            }
        }

        
        
        ///<summary>
        /// Gets a reference to BugsSummaryNewButton.
        /// The ImageButton control displays an image and responds to mouse clicks on the image.
        /// </summary>
        public System.Web.UI.WebControls.ImageButton BugsSummaryNewButton
        {
            get { return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "BugsSummaryNewButton"))); }
        }

        
        
        ///<summary>
        /// Gets a reference to BugsSummaryPagination.
        /// </summary>
        public IPaginationShort BugsSummaryPagination
        {
            // The pagination control, found by ID and used through its interface.
            get { 
                // Find the control in the control hierarchy using the control id
                return (IPaginationShort) BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "BugsSummaryPagination"); 
            }
        }

        
        
        ///<summary>
        /// Gets a reference to BugsSummaryRefreshButton.
        /// The ImageButton control displays an image and responds to mouse clicks on the image.
        /// </summary>
        public System.Web.UI.WebControls.ImageButton BugsSummaryRefreshButton
        {
            get { return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "BugsSummaryRefreshButton"))); }
        }

        
        
        ///<summary>
        /// Gets a reference to BugsSummaryResetButton.
        /// The ImageButton control displays an image and responds to mouse clicks on the image.
        /// </summary>
        public System.Web.UI.WebControls.ImageButton BugsSummaryResetButton
        {
            get { return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "BugsSummaryResetButton"))); }
        }

        
        
        ///<summary>
        /// Gets a reference to BugsSummarySaveButton.
        /// The ImageButton control displays an image and responds to mouse clicks on the image.
        /// </summary>
        public System.Web.UI.WebControls.ImageButton BugsSummarySaveButton
        {
            get { return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "BugsSummarySaveButton"))); }
        }

         
        ///<summary>
        /// Gets a reference to BugsSummarySearchArea.
        /// </summary>
        public System.Web.UI.WebControls.TextBox BugsSummarySearchArea
        {
            get { return ((System.Web.UI.WebControls.TextBox)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "BugsSummarySearchArea"))); }
        }

        
        
        ///<summary>
        /// Gets a reference to BugsSummarySearchButton.
        /// </summary>
        public IThemeButton BugsSummarySearchButton 
        { 
            get
            {
                // Lookup the control in the hierarchy
                return (IThemeButton)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "BugsSummarySearchButton");
            }
        }

        
        public System.Web.UI.WebControls.Literal BugsSummaryTitle
        {
            get { return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "BugsSummaryTitle"))); }
        }


         
        ///<summary>
        /// Gets a reference to Date1.
        /// Date</summary>
        ///<remarks>
        /// The date on which the entry was made</remarks>
        
        public System.Web.UI.WebControls.TextBox Date1
        {
            get { return ((System.Web.UI.WebControls.TextBox)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Date1"))); }
        }
         
         
        
        public System.Web.UI.WebControls.Literal DateLabel
        {
            get { return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "DateLabel"))); }
        }


        
        ///<summary>
        /// Gets a reference to Description.
        /// Description</summary>
        ///<remarks>
        /// A short description of the bug</remarks>
        
        public System.Web.UI.WebControls.TextBox Description
        {
            get { return ((System.Web.UI.WebControls.TextBox)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Description"))); }
        }
         
         
        
        public System.Web.UI.WebControls.Literal DescriptionLabel
        {
            get { return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "DescriptionLabel"))); }
        }


        
        ///<summary>
        /// Gets a reference to Environment.
        /// Environment</summary>
        ///<remarks>
        /// The environment in which the bug was detected in</remarks>
        
        public System.Web.UI.WebControls.TextBox Environment
        {
            get { return ((System.Web.UI.WebControls.TextBox)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Environment"))); }
        }
         
         
        
        public System.Web.UI.WebControls.Literal EnvironmentLabel
        {
            get { return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "EnvironmentLabel"))); }
        }


        
        ///<summary>
        /// Gets a reference to FixedBy.
        /// Fixed By</summary>
        ///<remarks>
        /// The user id of the person who fixed the bug</remarks>
        
        public System.Web.UI.WebControls.DropDownList FixedBy
        {
            get { return ((System.Web.UI.WebControls.DropDownList)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "FixedBy"))); }
        }
         
         
        
        public System.Web.UI.WebControls.Literal FixedByLabel
        {
            get { return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "FixedByLabel"))); }
        }


        
        ///<summary>
        /// Gets a reference to ImageAttachment.
        /// Image Attachment</summary>
        ///<remarks>
        /// Any image attachements if they exist</remarks>
        
        public System.Web.UI.WebControls.FileUpload ImageAttachment
        {
            get { return ((System.Web.UI.WebControls.FileUpload)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "ImageAttachment"))); }
        }
         
         
        
        public System.Web.UI.WebControls.Literal ImageAttachmentLabel
        {
            get { return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "ImageAttachmentLabel"))); }
        }


        
        ///<summary>
        /// Gets a reference to Note.
        /// Note</summary>
        ///<remarks>
        /// Additional information such as the pages the bug appears on</remarks>
        
        public FredCK.FCKeditorV2.FCKeditor Note
        {
            get { return ((FredCK.FCKeditorV2.FCKeditor)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Note"))); }
        }
         
         
        
        public System.Web.UI.WebControls.Literal NoteLabel
        {
            get { return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "NoteLabel"))); }
        }


        
        ///<summary>
        /// Gets a reference to PriorityID.
        /// Priority</summary>
        ///<remarks>
        /// Urgency of attention required of the bug</remarks>
        
        public System.Web.UI.WebControls.DropDownList PriorityID
        {
            get { return ((System.Web.UI.WebControls.DropDownList)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "PriorityID"))); }
        }

        
        
        ///<summary>
        /// Gets a reference to PriorityIDFilter.
        /// OrigPriority</summary>
        ///<remarks>
        /// Urgency of attention required of the bug</remarks>
                
        public System.Web.UI.WebControls.ListBox PriorityIDFilter
        {
            get { return ((System.Web.UI.WebControls.ListBox)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "PriorityIDFilter"))); }
        }

        public System.Web.UI.WebControls.Literal PriorityIDLabel
        {
            get { return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "PriorityIDLabel"))); }
        }
         
        
        public System.Web.UI.WebControls.Literal PriorityIDLabel1
        {
            get { return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "PriorityIDLabel1"))); }
        }
         
        
        
        ///<summary>
        /// Gets a reference to StatusID.
        /// Status</summary>
        ///<remarks>
        /// The condition that the bug is currently in</remarks>
        
        public System.Web.UI.WebControls.DropDownList StatusID
        {
            get { return ((System.Web.UI.WebControls.DropDownList)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "StatusID"))); }
        }
         
         
        
        public System.Web.UI.WebControls.Literal StatusIDLabel
        {
            get { return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "StatusIDLabel"))); }
        }


        
        ///<summary>
        /// Gets a reference to StepsToReproduce.
        /// Steps to Reproduce</summary>
        ///<remarks>
        /// Details of how exactly to reproduce the bug</remarks>
        
        public System.Web.UI.WebControls.TextBox StepsToReproduce
        {
            get { return ((System.Web.UI.WebControls.TextBox)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "StepsToReproduce"))); }
        }
         
         
        
        public System.Web.UI.WebControls.Literal StepsToReproduceLabel
        {
            get { return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "StepsToReproduceLabel"))); }
        }


        
        ///<summary>
        /// Gets a reference to UserId1.
        /// User Id</summary>
        ///<remarks>
        /// The user id of the person entering the bug into the bug tracker</remarks>
                
        public System.Web.UI.WebControls.Literal UserId1
        {
            get { return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "UserId1"))); }
        }

        
        
        ///<summary>
        /// Gets a reference to userIDFilter.
        /// OrigUser</summary>
        ///<remarks>
        /// The user id of the person entering the bug into the bug tracker</remarks>
                
        public System.Web.UI.WebControls.ListBox userIDFilter
        {
            get { return ((System.Web.UI.WebControls.ListBox)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "userIDFilter"))); }
        }

        public System.Web.UI.WebControls.Literal userIDLabel
        {
            get { return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "userIDLabel"))); }
        }
         
        
        public System.Web.UI.WebControls.Literal userIDLabel1
        {
            get { return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "userIDLabel1"))); }
        }
         



            /// <summary>
            /// Any error from GetRecord is swallowed, so a failed lookup counts as no record. A URL
            /// with a "{" placeholder then cannot be filled, and the localized NoRecSelected error
            /// is thrown. Otherwise the four-argument overload fills the placeholders from rec,
            /// which may be null.
            /// </summary>
            public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
            {
                testing.Business.BugsSummaryRecord rec = null;
                
                try
                {
                    rec = this.GetRecord();
                }
                catch (Exception)
                {
                }
                
                
                if (rec == null && url.IndexOf("{") >= 0)
                {
                    // Localization.
					throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "testing"));
                }
                
                return this.ModifyRedirectUrl(url, arg, rec, bEncrypt);
            }

            /// <summary>
            /// Prefers the record already bound, otherwise loads one by the stored key, and returns
            /// null when neither exists. If LoadData found no match earlier in the same request,
            /// DataSource is a new empty record, so this returns that record rather than null.
            /// </summary>
            public testing.Business.BugsSummaryRecord GetRecord()
            {
                
                if (this.DataSource != null)
                {
                    return this.DataSource;
                }
                
                if (this.RecordUniqueId != null)
                {
                    return testing.Business.BaseBugsSummaryTable.GetRecord(this.RecordUniqueId, true);    
                }
                
                return null;
            }

		/// <summary>
		/// Hides Control.Page behind the application page type, so members such as ErrorOnPage,
		/// SystemUtils and the transaction helpers are reachable.
		/// </summary>
		public BaseApplicationPage Page
		{
			get
			{
				return ((BaseApplicationPage)base.Page);
			}
		}

}
}
