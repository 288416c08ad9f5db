/*
 * Displays one bug-summary record as a read-only row of literal text and an image inside a parent
 * BugsSummaryTableControl. The record key is kept in ViewState. During PreRender, on a page
 * refresh or when the DataChanged or ResetData flag is set, LoadData fetches the record by that
 * key or creates a fresh one. DataBind then formats each field, shortening long text and adding
 * hover popups that fetch the full value. SaveData and Delete act on the table and flag the parent
 * so it rebinds too, while a checksum carried in ViewState makes SaveData refuse to save a record
 * changed since it was shown.
 */
#region "Imports"

using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml.XPath;
using System.Xml.Xsl;

using Microsoft.VisualBasic;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Utils;

using testing.Business;
using testing.Data;

#endregion

  
namespace testing.UI.Controls.BugsSummaryWebReport
{
#region "BaseBugsSummaryTableControlRow Class"


///  <summary>
///  The BaseBugsSummaryTableControlRow class is a base class that provides
/// the base functionality for the BugsSummaryTableControlRow. You can customize
/// the behavior of the BugsSummaryTableControlRow class by editing the inherited
/// BugsSummaryTableControlRow class.
///  </summary>
///  
public class BaseBugsSummaryTableControlRow : testing.UI.BaseApplicationRecordControl
{
        #region "Private Variables"

        /// <summary>
        /// Flags that make Control_PreRender reload and rebind. SaveData sets them on this row and
        /// on the parent; Delete sets them on the parent. They are plain fields, so they start
        /// false on each request.
        /// </summary>
        private bool _DataChanged = false;
    private bool _ResetData = false;

    /// <summary>
    /// Record being shown. It is set by LoadData and read by DataBind, SaveData and GetRecord. It
    /// is not kept across postbacks, so it is null on each request until LoadData runs.
    /// </summary>
    private BugsSummaryRecord _DataSource;
	/// <summary>
	/// Checksum of the record as first shown. It round-trips through ViewState and is compared
	/// against a fresh load in SaveData.
	/// </summary>
	private string _checkSum;

        /// <summary>
        /// Paging values held only in plain fields. Unlike IsNewRecord and CheckSum, they are not
        /// written to ViewState.
        /// </summary>
        private int _TotalPages;
        private int _PageIndex;
        private bool _DisplayLastPage;
        /// <summary>
        /// Stays true until DataBind finds that the record exists in the table. It is saved in
        /// ViewState so Delete can tell the difference on postback.
        /// </summary>
        private bool _IsNewRecord = true;

        #endregion
        
		#region "Construction"
      /// <summary>
      /// Hooks the page life-cycle events. Init and Load go to empty virtual handlers that derived
      /// classes can override, while PreRender goes to the private handler that does the reload and
      /// rebind.
      /// </summary>
      public BaseBugsSummaryTableControlRow()
        {
			// Setup the pre and post events for working with dynamically added rows
            // Pay special attention to synchronizing the events in derived classes!
            Init += new EventHandler(Control_Init);
			Load += new EventHandler(Control_Load);
			PreRender += new EventHandler(Control_PreRender);
        }
		
		#endregion

    #region "Event Handlers"

        /// <summary>
        /// Empty hook for derived classes to override; Control_Load below is the same.
        /// </summary>
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
        }

       protected virtual void Control_Load(object sender, System.EventArgs e)
        {
        }

        #endregion
		
        #region "Loader Methods"

		/// <summary>
		/// Picks the record to show. A non-empty RecordUniqueId is an XML key that is looked up in
		/// the table; otherwise an unsaved record is created so DataBind still has fields and
		/// defaults to format. SaveData and Control_PreRender both call this first, so each save or
		/// rebind works from a fresh read.
		/// </summary>
		virtual public void LoadData()
        {
            if (RecordUniqueId != null && RecordUniqueId.Length > 0)
            {
                DataSource = BaseBugsSummaryTable.GetRecord(RecordUniqueId, true);
                return;
            }
        
            DataSource = new BugsSummaryRecord();
        }

        public override void DataBind()
        {
            // base.DataBind runs first so child controls are bound before their Text is
            // overwritten below.
            base.DataBind();

            // Make sure that the DataSource is initialized.
            if (DataSource == null)
            {
                // With no record, the controls keep their previous text and IsNewRecord is left
                // unchanged.
                return;
            }

            // Get the value for CheckSum from the data source
			if (DataSource.GetCheckSumValue() != null)
            {
				// Only an empty checksum is replaced, so the value taken when the row was first
				// shown survives postbacks and SaveData can detect later changes. SaveData clears
				// it after saving so the next bind takes the new value.
				if (CheckSum == null || CheckSum.Trim().Length == 0)
				{
					CheckSum = DataSource.GetCheckSumValue().Value;
				}
            }
        
            // For each field, check to see if a value is specified.  If a value is specified,
            // then format the value for display.  If no value is specified, use the default value (formatted).
                
            string formattedValue;
			
            // Each field follows the same pattern: a specified value is formatted, HTML-encoded
            // and shortened, and otherwise the column's DefaultValue is formatted instead.
            if (DataSource.AssignedSpecified) {
                formattedValue = System.Web.HttpUtility.HtmlEncode(DataSource.Format(BaseBugsSummaryTable.Assigned));
							if (formattedValue != null) {
								// Length is measured after HtmlEncode, so "&" counts as five
								// characters ("&amp;"). At 100 or more the text is cut to 100 and
								// "..." is added. A 140-character value shows 100 characters plus
								// "...", and a value of exactly 100 also gets "...".
								int MaxLength=formattedValue.Length;
								if (MaxLength > 100) {
																			MaxLength=100;
								}
								if (MaxLength == 100) {
												formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, MaxLength));
												formattedValue += "...";
												}
							}
                Assigned.Text = formattedValue;
            }
            else
            {
                Assigned.Text = BaseBugsSummaryTable.Assigned.Format(BaseBugsSummaryTable.Assigned.DefaultValue);
            }
            // "&nbsp;" gives the cell content when both the value and the formatted default come
            // out blank.
            if (Assigned.Text == null || Assigned.Text.Trim().Length == 0)
            {
                Assigned.Text = "&nbsp;";
            }
                
            // BugId uses the same cut-at-100 rule as Assigned. For example, an encoded value of 99
            // characters is shown unchanged.
            if (DataSource.BugIdSpecified) {
                formattedValue = System.Web.HttpUtility.HtmlEncode(DataSource.Format(BaseBugsSummaryTable.BugId));
							if (formattedValue != null) {
								int MaxLength=formattedValue.Length;
								if (MaxLength > 100) {
																			MaxLength=100;
								}
								if (MaxLength == 100) {
												formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, MaxLength));
												formattedValue += "...";
												}
							}
                BugId.Text = formattedValue;
            }
            else
            {
                BugId.Text = BaseBugsSummaryTable.BugId.Format(BaseBugsSummaryTable.BugId.DefaultValue);
            }
            if (BugId.Text == null || BugId.Text.Trim().Length == 0)
            {
                BugId.Text = "&nbsp;";
            }
                
            // The Date0 column is written to the Date1 literal; the record name and the control
            // name differ.
            if (DataSource.Date0Specified) {
                formattedValue = System.Web.HttpUtility.HtmlEncode(DataSource.Format(BaseBugsSummaryTable.Date0));
							if (formattedValue != null) {
								int MaxLength=formattedValue.Length;
								if (MaxLength > 100) {
																			MaxLength=100;
								}
								if (MaxLength == 100) {
												formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, MaxLength));
												formattedValue += "...";
												}
							}
                Date1.Text = formattedValue;
            }
            else
            {
                Date1.Text = BaseBugsSummaryTable.Date0.Format(BaseBugsSummaryTable.Date0.DefaultValue);
            }
            if (Date1.Text == null || Date1.Text.Trim().Length == 0)
            {
                Date1.Text = "&nbsp;";
            }
                
            if (DataSource.DescriptionSpecified) {
                formattedValue = System.Web.HttpUtility.HtmlEncode(DataSource.Format(BaseBugsSummaryTable.Description));
							if (formattedValue != null) {
	// Long text columns (Description, Environment, Note, StepsToReproduce) use a different rule.
	// An encoded value of 100 or more characters becomes a link showing its first 100 characters
	// plus "...". Hovering over it starts a popup that asks PageMethods.GetRecordFieldValue for
	// the full field by record ID and column name. Shorter values are shown as encoded.
	int MaxLength=100;
	// This is the shown length, capped at 100. For a 250-character value it becomes 100; for a
	// 60-character value it stays 60.
	int formattedValueLength = formattedValue.Length;
	if (formattedValueLength > MaxLength) {
									formattedValueLength=100;
					}
	// The test uses the full length, not the capped one, so a value of exactly 100 characters also
	// becomes a link.
	if (formattedValue.Length >= MaxLength) {
   // Each backslash in the ID becomes four. The ID sits inside a quoted string that is itself
   // inside another quoted script string, so one backslash must remain after both levels are
   // unescaped.
   formattedValue = "<a OnClick='gPersist=true;' OnMouseOut='detailRolloverPopupClose();'" + 
                                                        "OnMouseOver='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"testing.Business.BugsSummaryTable, App_Code\\\",\\\"" +
                                                        DataSource.GetID().ToString().Replace("\\", "\\\\\\\\") + 
                                        "\\\", \\\"Description\\\", \\\"Description\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + 
                                      BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, formattedValueLength));
		if (formattedValueLength == 100) {
			formattedValue +=  "...</a>";
            	} else {
			formattedValue +=  "</a>";
		}
	} else {
		if (formattedValueLength == 100) {
				formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, formattedValueLength));
				formattedValue += "...";
				}
	}
							}
                // The result can hold markup, which the Literal writes out as HTML.
                Description.Text = formattedValue;
            }
            else
            {
                Description.Text = BaseBugsSummaryTable.Description.Format(BaseBugsSummaryTable.Description.DefaultValue);
            }
            if (Description.Text == null || Description.Text.Trim().Length == 0)
            {
                Description.Text = "&nbsp;";
            }
                
            // Environment repeats the Description logic, passing "Environment" as the column name
            // to the popup.
            if (DataSource.EnvironmentSpecified) {
                formattedValue = System.Web.HttpUtility.HtmlEncode(DataSource.Format(BaseBugsSummaryTable.Environment));
							if (formattedValue != null) {
	int MaxLength=100;
	int formattedValueLength = formattedValue.Length;
	if (formattedValueLength > MaxLength) {
									formattedValueLength=100;
					}
	if (formattedValue.Length >= MaxLength) {
   formattedValue = "<a OnClick='gPersist=true;' OnMouseOut='detailRolloverPopupClose();'" + 
                                                        "OnMouseOver='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"testing.Business.BugsSummaryTable, App_Code\\\",\\\"" +
                                                        DataSource.GetID().ToString().Replace("\\", "\\\\\\\\") + 
                                        "\\\", \\\"Environment\\\", \\\"Environment\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + 
                                      BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, formattedValueLength));
		if (formattedValueLength == 100) {
			formattedValue +=  "...</a>";
            	} else {
			formattedValue +=  "</a>";
		}
	} else {
		if (formattedValueLength == 100) {
				formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, formattedValueLength));
				formattedValue += "...";
				}
	}
							}
                Environment.Text = formattedValue;
            }
            else
            {
                Environment.Text = BaseBugsSummaryTable.Environment.Format(BaseBugsSummaryTable.Environment.DefaultValue);
            }
            if (Environment.Text == null || Environment.Text.Trim().Length == 0)
            {
                Environment.Text = "&nbsp;";
            }
                
            if (DataSource.FixedBySpecified) {
                formattedValue = System.Web.HttpUtility.HtmlEncode(DataSource.Format(BaseBugsSummaryTable.FixedBy));
							if (formattedValue != null) {
								int MaxLength=formattedValue.Length;
								if (MaxLength > 100) {
																			MaxLength=100;
								}
								if (MaxLength == 100) {
												formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, MaxLength));
												formattedValue += "...";
												}
							}
                FixedBy.Text = formattedValue;
            }
            else
            {
                FixedBy.Text = BaseBugsSummaryTable.FixedBy.Format(BaseBugsSummaryTable.FixedBy.DefaultValue);
            }
            if (FixedBy.Text == null || FixedBy.Text.Trim().Length == 0)
            {
                FixedBy.Text = "&nbsp;";
            }
                
            if (DataSource.ImageAttachmentSpecified) {
                          // The image gets the same kind of hover popup as long text. Here the
                          // table name, record ID and column name pass through Page.Encrypt and
                          // are fetched with PageMethods.GetImage.
                          ImageAttachment.Attributes.Add("OnClick", "gPersist=true;");
                          ImageAttachment.Attributes.Add("OnMouseOut", "detailRolloverPopupClose();");
                          ImageAttachment.Attributes.Add("OnMouseOver", 
                                                         "SaveMousePosition(event);" +
                                                         "delayRolloverPopup(\"PageMethods.GetImage(\\\"" + 
                                                         Page.Encrypt("BugsSummary") + "\\\", \\\"" +
                                                         Page.Encrypt(DataSource.GetID().ToString()) + "\\\", \\\"" +
                                                         Page.Encrypt("ImageAttachment") + 
                                                         "\\\", \\\"Image Attachment\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);");

                
                // The record builds the URL from the same encrypted names. Here the ID goes in as
                // its XML form, while the popup above uses ToString of the ID.
                ImageAttachment.ImageUrl = DataSource.FormatImageUrl(
                    BaseBugsSummaryTable.ImageAttachment,
                    Page.Encrypt("BugsSummary"),
                    Page.Encrypt("ImageAttachment"),
                    Page.Encrypt(DataSource.GetID().ToXmlString()),
                    20);
                ImageAttachment.Visible = true;
            }
            else
            {
                // With no image, the control is hidden rather than showing a default.
                ImageAttachment.Visible = false;
            }
                
            // Note differs from the other long text columns: a value under 100 characters is also
            // wrapped in a one-cell table (see the comment below).
            if (DataSource.NoteSpecified) {
                formattedValue = System.Web.HttpUtility.HtmlEncode(DataSource.Format(BaseBugsSummaryTable.Note));
							if (formattedValue != null) {
	int MaxLength=100;
	int formattedValueLength = formattedValue.Length;
	if (formattedValueLength > MaxLength) {
							formattedValueLength=100;
					}
	if (formattedValue.Length >= MaxLength) {
   formattedValue = "<a OnClick='gPersist=true;' OnMouseOut='detailRolloverPopupClose();'" + 
                                                        "OnMouseOver='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"testing.Business.BugsSummaryTable, App_Code\\\",\\\"" +
                                                        DataSource.GetID().ToString().Replace("\\", "\\\\\\\\") + 
                                        "\\\", \\\"Note\\\", \\\"Note\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + 
                                      BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, formattedValueLength));
		if (formattedValueLength == 100) {
			formattedValue +=  "...</a>";
            	} else {
			formattedValue +=  "</a>";
			formattedValue = "<table><tr><td>" + formattedValue + "</td></tr></table>";
		}
	} else {
		if (formattedValueLength == 100) {
				formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, formattedValueLength));
				formattedValue += "...";
				}
		else {
			// Placing the spans in a table helps to push further
			// across the width in Firefox when using an extended note field.
			// It seems to have no effect in IE.
			formattedValue = "<table><tr><td>" + formattedValue + "</td></tr></table>";
		}
	}
							}
                Note.Text = formattedValue;
            }
            else
            {
                Note.Text = BaseBugsSummaryTable.Note.Format(BaseBugsSummaryTable.Note.DefaultValue);
            }
            if (Note.Text == null || Note.Text.Trim().Length == 0)
            {
                Note.Text = "&nbsp;";
            }
                
            // PriorityID and StatusID show the record's formatted value; how an ID becomes text is
            // left to Format.
            if (DataSource.PriorityIDSpecified) {
                formattedValue = System.Web.HttpUtility.HtmlEncode(DataSource.Format(BaseBugsSummaryTable.PriorityID));
							if (formattedValue != null) {
								int MaxLength=formattedValue.Length;
								if (MaxLength > 100) {
																			MaxLength=100;
								}
								if (MaxLength == 100) {
												formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, MaxLength));
												formattedValue += "...";
												}
							}
                PriorityID.Text = formattedValue;
            }
            else
            {
                PriorityID.Text = BaseBugsSummaryTable.PriorityID.Format(BaseBugsSummaryTable.PriorityID.DefaultValue);
            }
            if (PriorityID.Text == null || PriorityID.Text.Trim().Length == 0)
            {
                PriorityID.Text = "&nbsp;";
            }
                
            if (DataSource.StatusIDSpecified) {
                formattedValue = System.Web.HttpUtility.HtmlEncode(DataSource.Format(BaseBugsSummaryTable.StatusID));
							if (formattedValue != null) {
								int MaxLength=formattedValue.Length;
								if (MaxLength > 100) {
																			MaxLength=100;
								}
								if (MaxLength == 100) {
												formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, MaxLength));
												formattedValue += "...";
												}
							}
                StatusID.Text = formattedValue;
            }
            else
            {
                StatusID.Text = BaseBugsSummaryTable.StatusID.Format(BaseBugsSummaryTable.StatusID.DefaultValue);
            }
            if (StatusID.Text == null || StatusID.Text.Trim().Length == 0)
            {
                StatusID.Text = "&nbsp;";
            }
                
            // StepsToReproduce uses the link rule, passing a spaced display name alongside the
            // column name.
            if (DataSource.StepsToReproduceSpecified) {
                formattedValue = System.Web.HttpUtility.HtmlEncode(DataSource.Format(BaseBugsSummaryTable.StepsToReproduce));
							if (formattedValue != null) {
	int MaxLength=100;
	int formattedValueLength = formattedValue.Length;
	if (formattedValueLength > MaxLength) {
									formattedValueLength=100;
					}
	if (formattedValue.Length >= MaxLength) {
   formattedValue = "<a OnClick='gPersist=true;' OnMouseOut='detailRolloverPopupClose();'" + 
                                                        "OnMouseOver='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"testing.Business.BugsSummaryTable, App_Code\\\",\\\"" +
                                                        DataSource.GetID().ToString().Replace("\\", "\\\\\\\\") + 
                                        "\\\", \\\"StepsToReproduce\\\", \\\"Steps To Reproduce\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + 
                                      BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, formattedValueLength));
		if (formattedValueLength == 100) {
			formattedValue +=  "...</a>";
            	} else {
			formattedValue +=  "</a>";
		}
	} else {
		if (formattedValueLength == 100) {
				formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, formattedValueLength));
				formattedValue += "...";
				}
	}
							}
                StepsToReproduce.Text = formattedValue;
            }
            else
            {
                StepsToReproduce.Text = BaseBugsSummaryTable.StepsToReproduce.Format(BaseBugsSummaryTable.StepsToReproduce.DefaultValue);
            }
            if (StepsToReproduce.Text == null || StepsToReproduce.Text.Trim().Length == 0)
            {
                StepsToReproduce.Text = "&nbsp;";
            }
                
            // UserId0 is written to the UserId1 literal.
            if (DataSource.UserId0Specified) {
                formattedValue = System.Web.HttpUtility.HtmlEncode(DataSource.Format(BaseBugsSummaryTable.UserId0));
							if (formattedValue != null) {
								int MaxLength=formattedValue.Length;
								if (MaxLength > 100) {
																			MaxLength=100;
								}
								if (MaxLength == 100) {
												formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, MaxLength));
												formattedValue += "...";
												}
							}
                UserId1.Text = formattedValue;
            }
            else
            {
                UserId1.Text = BaseBugsSummaryTable.UserId0.Format(BaseBugsSummaryTable.UserId0.DefaultValue);
            }
            if (UserId1.Text == null || UserId1.Text.Trim().Length == 0)
            {
                UserId1.Text = "&nbsp;";
            }

            // A record that exists in the table marks the row as not new and stores its key as XML
            // in RecordUniqueId. ViewState carries that key to the next postback for LoadData,
            // GetRecord and Delete.
            IsNewRecord = true;
            if (((BaseRecord)DataSource).IsCreated) {
                IsNewRecord = false;                
                RecordUniqueId = DataSource.GetID().ToXmlString();
            }
        }

        #endregion
        
        #region "SaveData Methods"

		
        /// <summary>
        /// Saves with an optimistic check. The record is reloaded, and if both checksums are
        /// present and the one shown differs from the stored one, the resource message
        /// "Err:RecChangedByOtherUser" is thrown and nothing is saved. Validate and GetUIData then
        /// run, and the record is saved only if a value changed.
        /// </summary>
        virtual public void SaveData()
        {
			LoadData();
			if (DataSource.GetCheckSumValue() != null && CheckSum != null && CheckSum != DataSource.GetCheckSumValue().Value) {
				throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "testing"));
			}
			Validate();
            GetUIData();
            
            if (DataSource.IsAnyValueChanged)
            {
                // After a real save the parent table control is flagged as well, so it reloads its
                // rows.
                DataSource.Save();

                ((BugsSummaryTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "BugsSummaryTableControl")).DataChanged = true;
                ((BugsSummaryTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "BugsSummaryTableControl")).ResetData = true;
            }
                        
            // These steps run even when nothing was saved, so this row rebinds in PreRender.
            // Clearing CheckSum lets that rebind take the stored record's current checksum.
            DataChanged = true;
            ResetData = true;
	    CheckSum = "";
        }
        /// <summary>
        /// Hook for copying control values into DataSource. It is empty in this base class, since
        /// every control here only displays data.
        /// </summary>
        virtual public void GetUIData()
        {
        }

        /// <summary>
        /// Returns null, so this row builds no filter.
        /// </summary>
        virtual public WhereClause CreateWhereClause()
        {
            return null;
        }

        /// <summary>
        /// Hook called by SaveData before GetUIData. An exception thrown here stops the save.
        /// </summary>
        public virtual void Validate()
        {
        }

        /// <summary>
        /// Deletes the stored record using its key from ViewState. A new row has nothing stored, so
        /// the method returns at once.
        /// </summary>
        virtual public void Delete()
        {
            if (IsNewRecord)
            {
                return;
            }

            // RecordUniqueId holds the XML form written by DataBind, and XmlToKey turns it back
            // into a key.
            KeyValue pk = KeyValue.XmlToKey(RecordUniqueId);
            BaseBugsSummaryTable.DeleteRecord(pk);
               
            ((BugsSummaryTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "BugsSummaryTableControl")).DataChanged = true;
            ((BugsSummaryTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "BugsSummaryTableControl")).ResetData = true;
        }

        /// <summary>
        /// Runs the reload and rebind inside a database transaction, which the finally block ends
        /// even when a step fails.
        /// </summary>
        private void Control_PreRender(object sender, System.EventArgs e)
        {
            // Reload and rebind the record when the data was changed or a refresh was requested.
            try
            {
                DbUtils.StartTransaction();

                // Skipped when the page already reports an error. Otherwise it runs on a page
                // refresh or when a flag asked for it.
                if (!Page.ErrorOnPage && (Page.IsPageRefresh || DataChanged || ResetData))
                {
                    LoadData();
                    DataBind();
                }
            }
            catch (Exception ex)
            {
                // Errors are shown to the user as a script alert rather than failing the request.
                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }

        /// <summary>
        /// Restores the values that SaveViewState stored. The base call comes first because it
        /// fills ViewState. Empty strings leave the defaults in place (IsNewRecord true, CheckSum
        /// null).
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);

            string isNewRecord = (string)ViewState["IsNewRecord"];
            if (isNewRecord != null && isNewRecord.Length > 0)
            {
                IsNewRecord = Boolean.Parse(isNewRecord);
            }

            string checkSum = (string)ViewState["CheckSum"];
            if (checkSum != null && checkSum.Length > 0)
            {
                CheckSum = checkSum;
            }
        }

        protected override object SaveViewState()
        {
            // These are written before base.SaveViewState so they are part of the state it
            // returns.
            ViewState["IsNewRecord"] = IsNewRecord.ToString();
            ViewState["CheckSum"] = CheckSum;
            return base.SaveViewState();
        }

        #endregion
		
        #region "Property Access Methods"
		
        
        virtual public bool IsNewRecord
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
        

        virtual public bool DataChanged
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

        virtual public bool ResetData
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
        /// Stored directly in ViewState under its own key, so it survives postbacks without help
        /// from SaveViewState. Null or empty means there is no stored record.
        /// </summary>
        public string RecordUniqueId
        {
            get
            {
                return (string)ViewState["BaseBugsSummaryTableControlRow_Rec"];
            }
            set
            {
                ViewState["BaseBugsSummaryTableControlRow_Rec"] = value;
            }
        }
        

        public BugsSummaryRecord DataSource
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
		
        virtual public string CheckSum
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
		
        virtual public int TotalPages
        {
            get
            {
                return _TotalPages;
            }
            set
            {
                _TotalPages = value;
            }
        }

        virtual public int PageIndex
        {
            get
            {
                return _PageIndex;
            }
            set
            {
                _PageIndex = value;
            }
        }

        virtual public bool DisplayLastPage
        {
            get
            {
                return _DisplayLastPage;
            }
            set
            {
                _DisplayLastPage = value;
            }
        }

        #endregion

        #region "Helper Properties"
        
        // Update the UI using the following properties:
        // Assigned.Text;
        // BugId.Text;
        // Date1.Text;
        // Description.Text;
        // Environment.Text;
        // FixedBy.Text;
        // ImageAttachment.ImageUrl;
        // Note.Text;
        // PriorityID.Text;
        // StatusID.Text;
        // StepsToReproduce.Text;
        // UserId1.Text;

        public System.Web.UI.WebControls.Literal Assigned {
            // Each helper searches the control tree by ID on every access and casts the result.
            // Nothing is cached, so the IDs must match the controls in the markup.
            get {
                        return (System.Web.UI.WebControls.Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Assigned");
            }
        }
           
        public System.Web.UI.WebControls.Literal BugId {
            get {
                        return (System.Web.UI.WebControls.Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "BugId");
            }
        }
           
        public System.Web.UI.WebControls.Literal Date1 {
            get {
                        return (System.Web.UI.WebControls.Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Date1");
            }
        }
           
        public System.Web.UI.WebControls.Literal Description {
            get {
                        return (System.Web.UI.WebControls.Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Description");
            }
        }
           
        public System.Web.UI.WebControls.Literal Environment {
            get {
                        return (System.Web.UI.WebControls.Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Environment");
            }
        }
           
        public System.Web.UI.WebControls.Literal FixedBy {
            get {
                        return (System.Web.UI.WebControls.Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "FixedBy");
            }
        }
           
        public System.Web.UI.WebControls.Image ImageAttachment {
            get {
                        return (System.Web.UI.WebControls.Image)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "ImageAttachment");
            }
        }
           
        public System.Web.UI.WebControls.Literal Note {
            get {
                        return (System.Web.UI.WebControls.Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Note");
            }
        }
           
        public System.Web.UI.WebControls.Literal PriorityID {
            get {
                        return (System.Web.UI.WebControls.Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "PriorityID");
            }
        }
           
        public System.Web.UI.WebControls.Literal StatusID {
            get {
                        return (System.Web.UI.WebControls.Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "StatusID");
            }
        }
           
        public System.Web.UI.WebControls.Literal StepsToReproduce {
            get {
                        return (System.Web.UI.WebControls.Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "StepsToReproduce");
            }
        }
           
        public System.Web.UI.WebControls.Literal UserId1 {
            get {
                        return (System.Web.UI.WebControls.Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "UserId1");
            }
        }

            /// <summary>
            /// Lets the overload fill a redirect URL from the row's record. A failed lookup is
            /// ignored, but a URL containing "{" needs a record, so in that case
            /// "Err:RecDataSrcNotInitialized" is thrown. Otherwise the overload receives a record
            /// that may be null.
            /// </summary>
            public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
            {
                BugsSummaryRecord rec = null;

                try {
                    rec = GetRecord();
                } catch (Exception ) {
                }

                if (rec == null && url.IndexOf("{") >= 0) {
                    throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "testing"));
                }

                return ModifyRedirectUrl(url, arg, rec, bEncrypt);
            }

            /// <summary>
            /// Prefers the already loaded DataSource, then loads by RecordUniqueId. Unlike
            /// LoadData, it checks the key only for null, not for empty. With neither available, it
            /// throws "Err:RetrieveRec".
            /// </summary>
            public BugsSummaryRecord GetRecord()
            {
                if (DataSource != null) {
                    return DataSource;
                }

                if (RecordUniqueId != null) {
                    return BaseBugsSummaryTable.GetRecord(RecordUniqueId, true);
                }

                throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "testing"));
            }

            
            
            /// <summary>
            /// Hides the inherited Page with the application page type, which supplies the Encrypt,
            /// GetResourceValue and ErrorOnPage members used above.
            /// </summary>
            public testing.UI.BaseApplicationPage Page
            {
                get
                {
                    return ((testing.UI.BaseApplicationPage)base.Page);
                }
            }
            
    #endregion
}

#endregion
  
  
#region "BugsSummaryTableControlRow Class"


///  <summary>
///  Represents the UI for table BugsSummary.
///  </summary>
public class BugsSummaryTableControlRow : BaseBugsSummaryTableControlRow
{
}
        #endregion
  

}
