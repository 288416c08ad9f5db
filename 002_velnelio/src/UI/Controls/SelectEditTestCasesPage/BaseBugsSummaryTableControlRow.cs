/*
 * Shows one editable bug-summary row inside a table of bugs that belongs to a test-case record,
 * and saves it back. LoadData fetches the record by the key kept in ViewState, or makes a blank
 * one. DataBind copies the record into text boxes, an editor and six drop-down lists filled from
 * lookup tables. SaveData reloads the record, compares checksums to catch edits by someone else,
 * takes the parent test case's id, overlays the posted values through GetUIData and saves.
 * Control_PreRender reloads and rebinds when a refresh or the DataChanged/ResetData flags ask for
 * it. Button handlers send the user to view, edit or add pages through RedirectFromButton, or
 * queue the row for deletion on the parent table control.
 */
#region "Imports"

using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Resources;
using System.Web.SessionState;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Utils;
using Utils = BaseClasses.Utils;

using velnelio.Business;

#endregion

namespace velnelio.UI.Controls.SelectEditTestCasesPage
{
/// <summary>
/// Row base class whose members are nearly all virtual. The delete handler casts this to
/// BugsSummaryTableControlRow, so instances are expected to be of that derived type. Only
/// RecordUniqueId, IsNewRecord and CheckSum survive a postback; DataSource is rebuilt on each
/// request.
/// </summary>
public class BaseBugsSummaryTableControlRow : BaseApplicationRecordControl
{
        /// <summary>
        /// Set by SaveData and read by Control_PreRender, together with _ResetData, to decide
        /// whether the row reloads and rebinds before rendering.
        /// </summary>
        private bool _DataChanged;
        private bool _ResetData;
        /// <summary>
        /// Null at the start of each request until LoadData runs. DataBind, SaveData and GetUIData
        /// all depend on it being loaded first.
        /// </summary>
        private BugsSummaryRecord _DataSource;
        /// <summary>
        /// Checksum captured when the record is first bound. It goes through ViewState and SaveData
        /// compares it to the stored record's current checksum.
        /// </summary>
        private string _checkSum;
        private int _TotalPages;
        private int _PageIndex;
        private bool _DisplayLastPage;
        /// <summary>
        /// Starts true. Only DataBind, on a record that already exists in storage, or LoadViewState
        /// sets it false.
        /// </summary>
        private bool _IsNewRecord = true;

        /// <summary>
        /// Each instance hooks its own Init, Load and PreRender handlers, so a derived class
        /// changes their behaviour by overriding the virtual handlers rather than re-subscribing.
        /// </summary>
        public BaseBugsSummaryTableControlRow()
        {
			// setting the event handlers.
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }

        /// <summary>
        /// Runs at Init, before view state is loaded. It only wires event handlers and client
        /// attributes; no data is touched here.
        /// </summary>
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
            // 
            //Setup the button events.
            //
            
          
            this.BugsSummaryRowViewButton.Click += new ImageClickEventHandler(BugsSummaryRowViewButton_Click);
 
            this.BugsSummaryRowEditButton.Click += new ImageClickEventHandler(BugsSummaryRowEditButton_Click);
 
            this.BugsSummaryRowDeleteButton.Click += new ImageClickEventHandler(BugsSummaryRowDeleteButton_Click);
 
            // Uses += so the query string is appended to whatever RedirectUrl the markup gave the
            // button. A markup value of "P.aspx" becomes "P.aspx?Target=<list
            // UniqueID>&DFKA=UserName".
            UserId2AddRecordLink.Attributes["RedirectUrl"] += "?Target=" + this.UserId2.UniqueID + "&DFKA=UserName";
            // The script opens the add page in a new window and returns false, which cancels the
            // browser postback. The server Click handler wired next runs only when that script
            // does not.
            UserId2AddRecordLink.Attributes["onClick"] = "window.open('" + UserId2AddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
            UserId2AddRecordLink.Click += new ImageClickEventHandler(UserId2AddRecordLink_Click);
            PriorityIDAddRecordLink.Attributes["RedirectUrl"] += "?Target=" + this.PriorityID.UniqueID + "&DFKA=PriorityLevel";
            PriorityIDAddRecordLink.Attributes["onClick"] = "window.open('" + PriorityIDAddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
            PriorityIDAddRecordLink.Click += new ImageClickEventHandler(PriorityIDAddRecordLink_Click);
            StatusIDAddRecordLink.Attributes["RedirectUrl"] += "?Target=" + this.StatusID.UniqueID + "&DFKA=Status";
            StatusIDAddRecordLink.Attributes["onClick"] = "window.open('" + StatusIDAddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
            StatusIDAddRecordLink.Click += new ImageClickEventHandler(StatusIDAddRecordLink_Click);
            AssignedAddRecordLink.Attributes["RedirectUrl"] += "?Target=" + this.Assigned.UniqueID + "&DFKA=UserName";
            AssignedAddRecordLink.Attributes["onClick"] = "window.open('" + AssignedAddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
            AssignedAddRecordLink.Click += new ImageClickEventHandler(AssignedAddRecordLink_Click);
            FixedByAddRecordLink.Attributes["RedirectUrl"] += "?Target=" + this.FixedBy.UniqueID + "&DFKA=UserName";
            FixedByAddRecordLink.Attributes["onClick"] = "window.open('" + FixedByAddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
            FixedByAddRecordLink.Click += new ImageClickEventHandler(FixedByAddRecordLink_Click);
            TaskID1AddRecordLink.Attributes["RedirectUrl"] += "?Target=" + this.TaskID1.UniqueID + "&DFKA=TaskID";
            TaskID1AddRecordLink.Attributes["onClick"] = "window.open('" + TaskID1AddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
            TaskID1AddRecordLink.Click += new ImageClickEventHandler(TaskID1AddRecordLink_Click);
          
          
            // Each list's change handler re-applies the posted value through SelectOrInsertValue,
            // so a value missing from the items is added rather than lost.
            this.UserId2.SelectedIndexChanged += new EventHandler(UserId2_SelectedIndexChanged);
            this.PriorityID.SelectedIndexChanged += new EventHandler(PriorityID_SelectedIndexChanged);
            this.StatusID.SelectedIndexChanged += new EventHandler(StatusID_SelectedIndexChanged);
            this.Assigned.SelectedIndexChanged += new EventHandler(Assigned_SelectedIndexChanged);
            this.FixedBy.SelectedIndexChanged += new EventHandler(FixedBy_SelectedIndexChanged);
            this.TaskID1.SelectedIndexChanged += new EventHandler(TaskID1_SelectedIndexChanged);
        }

        protected virtual void Control_Load(object sender, EventArgs e)
        {
            // To customize, override this method in BugsSummaryTableControlRow.

            this.BugsSummaryRowDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteRecordConfirm", "velnelio") + "'));");
        }

        /// <summary>
        /// Replaces DataSource outright, so any values set on the previous instance are discarded.
        /// SaveData relies on this to start from the stored state.
        /// </summary>
        public virtual void LoadData()
        {
            // A non-empty key means an existing row. A null or empty key gives a new, unsaved
            // record that DataBind fills with column defaults.
            if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
            {
                this.DataSource = BaseBugsSummaryTable.GetRecord(this.RecordUniqueId, true);
            }
            else
            {
                this.DataSource = new BugsSummaryRecord();
            }
        }

        /// <summary>
        /// Binds DataSource into the controls and afterwards updates IsNewRecord and RecordUniqueId
        /// from it. Callers must run LoadData first; a null DataSource leaves the controls as they
        /// are.
        /// </summary>
        public override void DataBind()
        {
            // BugsSummaryTableControlRow.DataBind event.

            base.DataBind();

            if (this.DataSource == null)
            {
                return;
            }

            // The checksum is taken only while CheckSum is empty. The value from the first bind is
            // therefore kept across postbacks, and SaveData clears it so the next bind records the
            // checksum of the saved row.
            if (this.DataSource.GetCheckSumValue() != null)
            {
                if (this.CheckSum == null || this.CheckSum.Trim().Length == 0)
                {
                    // This check sum is persisted in ViewState.
                    this.CheckSum = this.DataSource.GetCheckSumValue().Value;
                }
            }

            // The culture's short date pattern has single quotes removed so it fits inside the
            // quoted script argument, and is lower-cased. For example, "M/d/yyyy" becomes
            // "m/d/yyyy".
            Date1.Attributes.Add("onfocus", "toggleEnableDisableDateFormatter(this, '" + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("'", "").ToLower() + "');");
            Date1.Attributes.Add("onblur", "presubmitDateValidation(this, '" + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("'", "").ToLower() + "');");
            // Three text fields follow this pattern: when the record has a value, show it
            // formatted by the column; otherwise show the column's default, formatted the same
            // way.
            if (this.DataSource.Date0Specified)
            {
                string formattedValue = this.DataSource.Format(BaseBugsSummaryTable.Date0);
                this.Date1.Text = formattedValue;
            }
            else
            {
                this.Date1.Text = BaseBugsSummaryTable.Date0.Format(BaseBugsSummaryTable.Date0.DefaultValue);
            }
            // Each drop-down has three cases. A value on the record is selected. A stored record
            // with no value passes null, so nothing is selected and "Please Select" ends up first
            // and shown. A new record gets the column default. The lists are capped at 100 items.
            if (this.DataSource.UserId0Specified)
            {
                this.PopulateUserId2DropDownList(this.DataSource.UserId0.ToString(), 100);
            }
            else if(this.DataSource.IsCreated)
            {
                this.PopulateUserId2DropDownList(null, 100);
            }
            else
            {
                this.PopulateUserId2DropDownList(BaseBugsSummaryTable.UserId0.DefaultValue, 100);
            }

            if (this.DataSource.PriorityIDSpecified)
            {
                this.PopulatePriorityIDDropDownList(this.DataSource.PriorityID.ToString(), 100);
            }
            else if(this.DataSource.IsCreated)
            {
                this.PopulatePriorityIDDropDownList(null, 100);
            }
            else
            {
                this.PopulatePriorityIDDropDownList(BaseBugsSummaryTable.PriorityID.DefaultValue, 100);
            }

            if (this.DataSource.StatusIDSpecified)
            {
                this.PopulateStatusIDDropDownList(this.DataSource.StatusID.ToString(), 100);
            }
            else if(this.DataSource.IsCreated)
            {
                this.PopulateStatusIDDropDownList(null, 100);
            }
            else
            {
                this.PopulateStatusIDDropDownList(BaseBugsSummaryTable.StatusID.DefaultValue, 100);
            }

            if (this.DataSource.AssignedSpecified)
            {
                this.PopulateAssignedDropDownList(this.DataSource.Assigned.ToString(), 100);
            }
            else if(this.DataSource.IsCreated)
            {
                this.PopulateAssignedDropDownList(null, 100);
            }
            else
            {
                this.PopulateAssignedDropDownList(BaseBugsSummaryTable.Assigned.DefaultValue, 100);
            }

            if (this.DataSource.FixedBySpecified)
            {
                this.PopulateFixedByDropDownList(this.DataSource.FixedBy.ToString(), 100);
            }
            else if(this.DataSource.IsCreated)
            {
                this.PopulateFixedByDropDownList(null, 100);
            }
            else
            {
                this.PopulateFixedByDropDownList(BaseBugsSummaryTable.FixedBy.DefaultValue, 100);
            }
            
            if (this.DataSource.DescriptionSpecified)
            {
                string formattedValue = this.DataSource.Format(BaseBugsSummaryTable.Description);
                this.Description.Text = formattedValue;
            }
            else
            {
                this.Description.Text = BaseBugsSummaryTable.Description.Format(BaseBugsSummaryTable.Description.DefaultValue);
            }

            
            if (this.DataSource.EnvironmentSpecified)
            {
                string formattedValue = this.DataSource.Format(BaseBugsSummaryTable.Environment);
                this.Environment.Text = formattedValue;
            }
            else
            {
                this.Environment.Text = BaseBugsSummaryTable.Environment.Format(BaseBugsSummaryTable.Environment.DefaultValue);
            }

            
            if (this.DataSource.StepsToReproduceSpecified)
            {
                string formattedValue = this.DataSource.Format(BaseBugsSummaryTable.StepsToReproduce);
                this.StepsToReproduce.Text = formattedValue;
            }
            else
            {
                this.StepsToReproduce.Text = BaseBugsSummaryTable.StepsToReproduce.Format(BaseBugsSummaryTable.StepsToReproduce.DefaultValue);
            }

            
            // The editor control takes its content through Value rather than Text. Both branches
            // set DefaultLanguage to the current UI culture's name.
            if(this.DataSource.NoteSpecified)
            {
                string formattedValue = this.DataSource.Format(BaseBugsSummaryTable.Note);
                this.Note.Value = formattedValue;
                Note.DefaultLanguage = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;  
            }
            else
            {
                Note.DefaultLanguage = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;                      
                this.Note.Value = BaseBugsSummaryTable.Note.Format(BaseBugsSummaryTable.Note.DefaultValue);
            }

            if (this.DataSource.TaskIDSpecified)
            {
                this.PopulateTaskID1DropDownList(this.DataSource.TaskID.ToString(), 100);
            }
            else if(this.DataSource.IsCreated)
            {
                this.PopulateTaskID1DropDownList(null, 100);
            }
            else
            {
                this.PopulateTaskID1DropDownList(BaseBugsSummaryTable.TaskID.DefaultValue, 100);
            }
            // Reset first so that a record not yet stored stays marked new. For a stored record,
            // the key is written back as XML so later LoadData, Delete and GetRecord calls find
            // it.
            IsNewRecord = true;
            if (this.DataSource.IsCreated)
            {
                IsNewRecord = false;
                RecordUniqueId = DataSource.GetID().ToXmlString();
            }
        }

        /// <summary>
        /// Order matters: reload from storage, check the checksum, attach the parent id, validate,
        /// overlay the posted values, then save. Any failure throws, and nothing after that point
        /// runs.
        /// </summary>
        public virtual void SaveData()
        {
            // To customize, override this method in BugsSummaryTableControlRow.
            this.LoadData();
            // The check applies only when both checksums exist. For example, if the row was bound
            // with checksum A and another user has since saved it as B, LoadData now reads B and
            // the save stops with the "changed by other user" message.
            if (this.DataSource.GetCheckSumValue() != null && this.CheckSum != null && this.CheckSum != this.DataSource.GetCheckSumValue().Value)
            {
                throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "velnelio"));
            }
            // The parent test-case control is found by ID anywhere on the page. If it has no
            // record yet it is loaded here, so the bug row can take its TestCaseID.
            TestCasesRecordControl parentControl = (TestCasesRecordControl)Page.FindControlRecursively("TestCasesRecordControl");
            if(parentControl != null && parentControl.DataSource == null)
            {
                parentControl.LoadData();
            }
            if (parentControl == null || parentControl.DataSource == null)
            {
                throw new Exception(Page.GetResourceValue("Err:NoParentRecId", "velnelio"));
            }
            this.DataSource.TestCaseID = parentControl.DataSource.TestCaseID;

            // Validate the data before saving
            this.Validate();
            this.GetUIData();

            // Only a record with changes is written. The parent table is then flagged so it
            // reloads and rebinds too.
            if (this.DataSource.IsAnyValueChanged)
            {
                DataSource.Save();
			  ((BugsSummaryTableControl)(BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "BugsSummaryTableControl"))).DataChanged = true;
			  ((BugsSummaryTableControl)(BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "BugsSummaryTableControl"))).ResetData = true;
            }
            // These are set even when nothing was saved, and CheckSum is cleared, so the next
            // DataBind captures a fresh checksum.
            DataChanged = true;
            ResetData = true;
            this.CheckSum = "";
        }

        /// <summary>
        /// Copies each control's current value into DataSource through the column's Parse, so
        /// DataSource must already be loaded. Drop-down values come from
        /// MiscUtils.GetValueSelectedPageRequest rather than from SelectedValue.
        /// </summary>
        public virtual void GetUIData()
        {
            DataSource.Parse(Date1.Text, BaseBugsSummaryTable.Date0);
            DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(UserId2), BaseBugsSummaryTable.UserId0);
            DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(PriorityID), BaseBugsSummaryTable.PriorityID);
            DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(StatusID), BaseBugsSummaryTable.StatusID);
            DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(Assigned), BaseBugsSummaryTable.Assigned);
            DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(FixedBy), BaseBugsSummaryTable.FixedBy);
            DataSource.Parse(Description.Text, BaseBugsSummaryTable.Description);
            DataSource.Parse(Environment.Text, BaseBugsSummaryTable.Environment);
            DataSource.Parse(StepsToReproduce.Text, BaseBugsSummaryTable.StepsToReproduce);
            DataSource.Parse(Note.Value, BaseBugsSummaryTable.Note);
            DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(TaskID1), BaseBugsSummaryTable.TaskID);
        }

        /// <summary>
        /// The row applies no filter of its own; null is returned to any caller.
        /// </summary>
        public virtual WhereClause CreateWhereClause()
        {

            return null;
        }



        /// <summary>
        /// Override point called from SaveData before GetUIData. Throwing here stops the save
        /// before anything is written.
        /// </summary>
        public virtual void Validate()
        {
            // To customize, override this method in BugsSummaryTableControlRow.
        }

        /// <summary>
        /// Deletes immediately using the stored key. A new record has no stored row, so it returns
        /// without doing anything or flagging the parent table.
        /// </summary>
        public virtual void Delete()
        {
            if (this.IsNewRecord)
            {
                return;
            }

            // The key comes back from the XML form that DataBind put in RecordUniqueId.
            KeyValue pk = KeyValue.XmlToKey(RecordUniqueId);
            BaseBugsSummaryTable.DeleteRecord(pk);
			

		  ((BugsSummaryTableControl)(BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "BugsSummaryTableControl"))).DataChanged = true;
		  ((BugsSummaryTableControl)(BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "BugsSummaryTableControl"))).ResetData = true;
        }

        /// <summary>
        /// Reloads and rebinds only when the page has no error and a refresh, DataChanged or
        /// ResetData calls for it. After an error the controls keep the user's posted values.
        /// Exceptions become a script alert, and the transaction is ended either way.
        /// </summary>
        private void Control_PreRender(object sender, System.EventArgs e)
        {
            //Bind data for the control. Read only sections are also re-databound.

            try
            {
                DbUtils.StartTransaction();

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

        /// <summary>
        /// Restores the two values that SaveViewState wrote. Empty or missing entries leave the
        /// defaults: IsNewRecord true and CheckSum null.
        /// </summary>
        protected override void LoadViewState(Object savedState)
        {
            base.LoadViewState (savedState);
            string isNewRecord = (string)ViewState["IsNewRecord"];
            if (isNewRecord != null && isNewRecord.Length > 0)
            {
                // The string came from bool.ToString(), so it is "True" or "False", which
                // Boolean.Parse accepts.
                this.IsNewRecord = Boolean.Parse(isNewRecord);
            }

            string checkSum = (string)ViewState["CheckSum"];
            if (checkSum != null && checkSum.Length > 0)
            {
                this.CheckSum = checkSum;
            }
        }

        /// <summary>
        /// The entries must be written before base.SaveViewState so they are part of the state it
        /// returns.
        /// </summary>
        protected override object SaveViewState()
        {
            ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
            ViewState["CheckSum"] = this.CheckSum;
            return base.SaveViewState();
        }

        /// <summary>
        /// The filter hooks for the six lookup lists each return an empty clause, meaning no
        /// restriction. Overriding one narrows only that list.
        /// </summary>
        public virtual WhereClause CreateWhereClause_UserId2DropDownList()
        {
            return new WhereClause();
        }

        public virtual WhereClause CreateWhereClause_PriorityIDDropDownList()
        {
            return new WhereClause();
        }

        public virtual WhereClause CreateWhereClause_StatusIDDropDownList()
        {
            return new WhereClause();
        }

        public virtual WhereClause CreateWhereClause_AssignedDropDownList()
        {
            return new WhereClause();
        }

        public virtual WhereClause CreateWhereClause_FixedByDropDownList()
        {
            return new WhereClause();
        }

        public virtual WhereClause CreateWhereClause_TaskID1DropDownList()
        {
            return new WhereClause();
        }

        // Selects the given value in the list, adding it at the top when no item matches.
        private static void SelectOrInsertValue(DropDownList list, string selectedValue, BaseColumn column)
        {
            // Null or empty means "select nothing": the list is left as it was filled, and the
            // "Please Select" item added afterwards shows first.
            if (selectedValue == null || selectedValue.Length == 0)
            {
                return;
            }
            // Tries the raw value first, then the column's formatted form of it, against the list.
            if (MiscUtils.SetSelectedValue(list, selectedValue) || MiscUtils.SetSelectedValue(list, column.Format(selectedValue)))
            {
                return;
            }
            // When neither matches, for example a stored value outside the first 100 records the
            // list loaded, the value is added at index 0 with formatted text and selected, so it
            // is not lost on save.
            ListItem item = new ListItem(column.Format(selectedValue), selectedValue);
            item.Selected = true;
            list.Items.Insert(0, item);
        }

        private void AddPleaseSelectItem(DropDownList list)
        {
            // Called after SelectOrInsertValue, so "Please Select" always sits at index 0 and any
            // inserted value moves to index 1.
            list.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));
        }

        /// <summary>
        /// Fills a list from the users table, sorted ascending by user name and limited to the
        /// first maxItems records starting at 0. Used by the three user lists.
        /// </summary>
        private void FillUsersList(DropDownList list, WhereClause wc, int maxItems)
        {
            OrderBy orderBy = new OrderBy(false, true);
            orderBy.Add(BaseUsersTable.UserName0, OrderByItem.OrderDir.Asc);

            list.Items.Clear();
            foreach (UsersRecord user in BaseUsersTable.GetRecords(wc, orderBy, 0, maxItems))
            {
                string itemValue = null;
                string itemText = null;
                // A user without an id still produces an item, with null text and value.
                if (user.UserId0Specified)
                {
                    itemValue = user.UserId0.ToString();
                    itemText = user.Format(BaseUsersTable.UserName0);
                }
                list.Items.Add(new ListItem(itemText, itemValue));
            }
        }

        /// <summary>
        /// Fill, then select, then add the "Please Select" item. Assigned and FixedBy follow the
        /// same order with their own filter hooks.
        /// </summary>
        protected virtual void PopulateUserId2DropDownList(string selectedValue, int maxItems)
        {
            this.FillUsersList(this.UserId2, CreateWhereClause_UserId2DropDownList(), maxItems);
            SelectOrInsertValue(this.UserId2, selectedValue, BaseBugsSummaryTable.UserId0);
            this.AddPleaseSelectItem(this.UserId2);
        }

        /// <summary>
        /// Same order as the user lists, with items built inline from the priority table: sorted by
        /// PriorityLevel, value from PriorityID, text from PriorityLevel.
        /// </summary>
        protected virtual void PopulatePriorityIDDropDownList(string selectedValue, int maxItems)
        {
            WhereClause wc = CreateWhereClause_PriorityIDDropDownList();
            OrderBy orderBy = new OrderBy(false, true);
            orderBy.Add(BasePriorityLevelTable.PriorityLevel, OrderByItem.OrderDir.Asc);

            this.PriorityID.Items.Clear();
            foreach (PriorityLevelRecord priority in BasePriorityLevelTable.GetRecords(wc, orderBy, 0, maxItems))
            {
                string itemValue = null;
                string itemText = null;
                if (priority.PriorityIDSpecified)
                {
                    itemValue = priority.PriorityID.ToString();
                    itemText = priority.Format(BasePriorityLevelTable.PriorityLevel);
                }
                this.PriorityID.Items.Add(new ListItem(itemText, itemValue));
            }
            SelectOrInsertValue(this.PriorityID, selectedValue, BaseBugsSummaryTable.PriorityID);
            this.AddPleaseSelectItem(this.PriorityID);
        }

        /// <summary>
        /// Status lookup: sorted by Status, value from StatusID, text from the formatted Status
        /// column.
        /// </summary>
        protected virtual void PopulateStatusIDDropDownList(string selectedValue, int maxItems)
        {
            WhereClause wc = CreateWhereClause_StatusIDDropDownList();
            OrderBy orderBy = new OrderBy(false, true);
            orderBy.Add(BaseStatusTable.Status, OrderByItem.OrderDir.Asc);

            this.StatusID.Items.Clear();
            foreach (StatusRecord status in BaseStatusTable.GetRecords(wc, orderBy, 0, maxItems))
            {
                string itemValue = null;
                string itemText = null;
                if (status.StatusIDSpecified)
                {
                    itemValue = status.StatusID.ToString();
                    itemText = status.Format(BaseStatusTable.Status);
                }
                this.StatusID.Items.Add(new ListItem(itemText, itemValue));
            }
            SelectOrInsertValue(this.StatusID, selectedValue, BaseBugsSummaryTable.StatusID);
            this.AddPleaseSelectItem(this.StatusID);
        }

        protected virtual void PopulateAssignedDropDownList(string selectedValue, int maxItems)
        {
            this.FillUsersList(this.Assigned, CreateWhereClause_AssignedDropDownList(), maxItems);
            SelectOrInsertValue(this.Assigned, selectedValue, BaseBugsSummaryTable.Assigned);
            this.AddPleaseSelectItem(this.Assigned);
        }

        protected virtual void PopulateFixedByDropDownList(string selectedValue, int maxItems)
        {
            this.FillUsersList(this.FixedBy, CreateWhereClause_FixedByDropDownList(), maxItems);
            SelectOrInsertValue(this.FixedBy, selectedValue, BaseBugsSummaryTable.FixedBy);
            this.AddPleaseSelectItem(this.FixedBy);
        }

        /// <summary>
        /// For tasks, the text and the value both come from the TaskID column, so the list shows
        /// formatted task ids.
        /// </summary>
        protected virtual void PopulateTaskID1DropDownList(string selectedValue, int maxItems)
        {
            WhereClause wc = CreateWhereClause_TaskID1DropDownList();
            OrderBy orderBy = new OrderBy(false, true);
            orderBy.Add(BaseTaskTable.TaskID, OrderByItem.OrderDir.Asc);

            this.TaskID1.Items.Clear();
            foreach (TaskRecord task in BaseTaskTable.GetRecords(wc, orderBy, 0, maxItems))
            {
                string itemValue = null;
                string itemText = null;
                if (task.TaskIDSpecified)
                {
                    itemValue = task.TaskID.ToString();
                    itemText = task.Format(BaseTaskTable.TaskID);
                }
                this.TaskID1.Items.Add(new ListItem(itemText, itemValue));
            }
            SelectOrInsertValue(this.TaskID1, selectedValue, BaseBugsSummaryTable.TaskID);
            this.AddPleaseSelectItem(this.TaskID1);
        }

        // Resolves the url placeholders inside a transaction and redirects when that succeeds.
        private void RedirectFromButton(object sender, string url)
        {
            bool shouldRedirect = true;
            try
            {
                DbUtils.StartTransaction();
                url = this.ModifyRedirectUrl(url, "", false);
                url = this.Page.ModifyRedirectUrl(url, "", false);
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
            // The redirect is outside the try block, after the transaction has ended, so the catch
            // above cannot intercept whatever Response.Redirect raises while ending the response.
            if (shouldRedirect)
            {
                this.Page.ShouldSaveControlsToSession = true;
                this.Page.Response.Redirect(url);
            }
        }

        public virtual void BugsSummaryRowViewButton_Click(object sender, ImageClickEventArgs args)
        {
            // The "{PK}" url needs a record, so this fails with an alert when neither DataSource
            // nor RecordUniqueId is available.
            this.RedirectFromButton(sender, "../BugsSummary/ShowBugsSummaryPage.aspx?BugsSummary={PK}");
        }

        public virtual void BugsSummaryRowEditButton_Click(object sender, ImageClickEventArgs args)
        {
            this.RedirectFromButton(sender, "../BugsSummary/EditBugsSummaryPage.aspx?BugsSummary={PK}");
        }

        /// <summary>
        /// Does not delete anything itself. A stored row's id is queued on the parent table control
        /// and the row is hidden; a new row is only hidden. Nothing happens on a page refresh, so a
        /// repeated post does not queue the id twice.
        /// </summary>
        public virtual void BugsSummaryRowDeleteButton_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                DbUtils.StartTransaction();
                if (!this.Page.IsPageRefresh)
                {
                    BugsSummaryTableControl tableControl = (BugsSummaryTableControl)(BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "BugsSummaryTableControl"));
                    if (tableControl != null)
                    {
                        if (!this.IsNewRecord)
                        {
                            // The cast to BugsSummaryTableControlRow throws if this is a plain
                            // base instance. That exception ends up in the alert below.
                            tableControl.AddToDeletedRecordIds((BugsSummaryTableControlRow)this);
                        }
                        this.Visible = false;
                    }
                }
                this.Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;
                Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }

        /// <summary>
        /// These add urls contain no "{", so they redirect even when no record can be loaded. The
        /// three user lists share one add page.
        /// </summary>
        public virtual void UserId2AddRecordLink_Click(object sender, ImageClickEventArgs args)
        {
            this.RedirectFromButton(sender, "../Users/AddUsersPage.aspx");
        }

        public virtual void PriorityIDAddRecordLink_Click(object sender, ImageClickEventArgs args)
        {
            this.RedirectFromButton(sender, "../PriorityLevel/AddPriorityLevelPage.aspx");
        }

        public virtual void StatusIDAddRecordLink_Click(object sender, ImageClickEventArgs args)
        {
            this.RedirectFromButton(sender, "../Status/AddStatusPage.aspx");
        }

        public virtual void AssignedAddRecordLink_Click(object sender, ImageClickEventArgs args)
        {
            this.RedirectFromButton(sender, "../Users/AddUsersPage.aspx");
        }

        public virtual void FixedByAddRecordLink_Click(object sender, ImageClickEventArgs args)
        {
            this.RedirectFromButton(sender, "../Users/AddUsersPage.aspx");
        }

        public virtual void TaskID1AddRecordLink_Click(object sender, ImageClickEventArgs args)
        {
            this.RedirectFromButton(sender, "../Task/AddTaskPage.aspx");
        }

        /// <summary>
        /// Every list change handler does the same thing: the value read from the request is
        /// selected again, or inserted when the list no longer holds it.
        /// </summary>
        protected virtual void UserId2_SelectedIndexChanged(object sender, EventArgs args)
        {
            SelectOrInsertValue(this.UserId2, MiscUtils.GetValueSelectedPageRequest(this.UserId2), BaseBugsSummaryTable.UserId0);
        }

        protected virtual void PriorityID_SelectedIndexChanged(object sender, EventArgs args)
        {
            SelectOrInsertValue(this.PriorityID, MiscUtils.GetValueSelectedPageRequest(this.PriorityID), BaseBugsSummaryTable.PriorityID);
        }

        protected virtual void StatusID_SelectedIndexChanged(object sender, EventArgs args)
        {
            SelectOrInsertValue(this.StatusID, MiscUtils.GetValueSelectedPageRequest(this.StatusID), BaseBugsSummaryTable.StatusID);
        }

        protected virtual void Assigned_SelectedIndexChanged(object sender, EventArgs args)
        {
            SelectOrInsertValue(this.Assigned, MiscUtils.GetValueSelectedPageRequest(this.Assigned), BaseBugsSummaryTable.Assigned);
        }

        protected virtual void FixedBy_SelectedIndexChanged(object sender, EventArgs args)
        {
            SelectOrInsertValue(this.FixedBy, MiscUtils.GetValueSelectedPageRequest(this.FixedBy), BaseBugsSummaryTable.FixedBy);
        }

        protected virtual void TaskID1_SelectedIndexChanged(object sender, EventArgs args)
        {
            SelectOrInsertValue(this.TaskID1, MiscUtils.GetValueSelectedPageRequest(this.TaskID1), BaseBugsSummaryTable.TaskID);
        }

        public virtual bool IsNewRecord
        {
            get { return this._IsNewRecord; }
            set { this._IsNewRecord = value; }
        }

        public virtual bool DataChanged
        {
            get { return this._DataChanged; }
            set { this._DataChanged = value; }
        }

        public virtual bool ResetData
        {
            get { return this._ResetData; }
            set { this._ResetData = value; }
        }

        /// <summary>
        /// Kept in ViewState rather than a field, so the key of the row being edited survives
        /// postbacks. DataBind sets it for stored records.
        /// </summary>
        public string RecordUniqueId
        {
            get { return (string)this.ViewState["BaseBugsSummaryTableControlRow_Rec"]; }
            set { this.ViewState["BaseBugsSummaryTableControlRow_Rec"] = value; }
        }

        /// <summary>
        /// Plain field, not persisted: each request starts with null until LoadData or a caller
        /// assigns it.
        /// </summary>
        public BugsSummaryRecord DataSource
        {
            get { return this._DataSource; }
            set { this._DataSource = value; }
        }

        public virtual string CheckSum
        {
            get { return this._checkSum; }
            set { this._checkSum = value; }
        }

        public virtual int TotalPages
        {
            get { return this._TotalPages; }
            set { this._TotalPages = value; }
        }

        public virtual int PageIndex
        {
            get { return this._PageIndex; }
            set { this._PageIndex = value; }
        }

        public virtual bool DisplayLastPage
        {
            get { return this._DisplayLastPage; }
            set { this._DisplayLastPage = value; }
        }

        /// <summary>
        /// Each control accessor searches the row's control tree by ID on every access; nothing is
        /// cached.
        /// </summary>
        public ImageButton BugsSummaryRowViewButton
        {
            get { return (ImageButton)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "BugsSummaryRowViewButton"); }
        }

        public ImageButton BugsSummaryRowEditButton
        {
            get { return (ImageButton)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "BugsSummaryRowEditButton"); }
        }

        public ImageButton BugsSummaryRowDeleteButton
        {
            get { return (ImageButton)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "BugsSummaryRowDeleteButton"); }
        }

        public System.Web.UI.WebControls.CheckBox BugsSummaryRecordRowSelection
        {
            get { return (System.Web.UI.WebControls.CheckBox)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "BugsSummaryRecordRowSelection"); }
        }

        public System.Web.UI.WebControls.TextBox Date1
        {
            get { return (System.Web.UI.WebControls.TextBox)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Date1"); }
        }

        public DropDownList UserId2
        {
            get { return (DropDownList)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "UserId2"); }
        }

        public ImageButton UserId2AddRecordLink
        {
            get { return (ImageButton)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "UserId2AddRecordLink"); }
        }

        public DropDownList PriorityID
        {
            get { return (DropDownList)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "PriorityID"); }
        }

        public ImageButton PriorityIDAddRecordLink
        {
            get { return (ImageButton)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "PriorityIDAddRecordLink"); }
        }

        public DropDownList StatusID
        {
            get { return (DropDownList)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "StatusID"); }
        }

        public ImageButton StatusIDAddRecordLink
        {
            get { return (ImageButton)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "StatusIDAddRecordLink"); }
        }

        public DropDownList Assigned
        {
            get { return (DropDownList)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Assigned"); }
        }

        public ImageButton AssignedAddRecordLink
        {
            get { return (ImageButton)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "AssignedAddRecordLink"); }
        }

        public DropDownList FixedBy
        {
            get { return (DropDownList)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "FixedBy"); }
        }

        public ImageButton FixedByAddRecordLink
        {
            get { return (ImageButton)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "FixedByAddRecordLink"); }
        }

        public System.Web.UI.WebControls.TextBox Description
        {
            get { return (System.Web.UI.WebControls.TextBox)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Description"); }
        }

        public System.Web.UI.WebControls.TextBox Environment
        {
            get { return (System.Web.UI.WebControls.TextBox)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Environment"); }
        }

        public System.Web.UI.WebControls.TextBox StepsToReproduce
        {
            get { return (System.Web.UI.WebControls.TextBox)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "StepsToReproduce"); }
        }

        /// <summary>
        /// Editor control for the note; DataBind and GetUIData use its Value property.
        /// </summary>
        public FredCK.FCKeditorV2.FCKeditor Note
        {
            get { return (FredCK.FCKeditorV2.FCKeditor)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Note"); }
        }

        public DropDownList TaskID1
        {
            get { return (DropDownList)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "TaskID1"); }
        }

        public ImageButton TaskID1AddRecordLink
        {
            get { return (ImageButton)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "TaskID1AddRecordLink"); }
        }

        /// <summary>
        /// A failure in GetRecord is ignored at first. It only matters when the url has a "{"
        /// placeholder: "../Task/AddTaskPage.aspx" passes with no record, while a "{PK}" url then
        /// throws "data source not initialized". The four-argument overload does the substitution.
        /// </summary>
        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
            BugsSummaryRecord rec = null;
            try
            {
                rec = this.GetRecord();
            }
            catch (Exception)
            {
                // The record may not be available; placeholders are checked below.
            }

            if (rec == null && url.IndexOf("{") >= 0)
            {
                throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "velnelio"));
            }

            return ModifyRedirectUrl(url, arg, rec, bEncrypt);
        }

        /// <summary>
        /// Prefers the in-memory DataSource. Otherwise it fetches by key without storing the
        /// result, so repeated calls fetch again. With neither, it throws.
        /// </summary>
        public BugsSummaryRecord GetRecord()
        {
            if (this.DataSource != null)
            {
                return this.DataSource;
            }

            if (this.RecordUniqueId != null)
            {
                return BaseBugsSummaryTable.GetRecord(this.RecordUniqueId, true);
            }

            throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "velnelio"));
        }

        /// <summary>
        /// Hides the base Page property with a cast to BaseApplicationPage. The row therefore works
        /// only on such pages; any other page makes every use of Page throw.
        /// </summary>
        public new BaseApplicationPage Page
        {
            get { return (BaseApplicationPage)base.Page; }
        }
}

}
