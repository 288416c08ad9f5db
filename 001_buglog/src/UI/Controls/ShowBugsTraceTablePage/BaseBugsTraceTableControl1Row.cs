/*
 * Shows one bugs-trace record as a row of literals, with copy, delete, edit and view image
 * buttons. In PreRender, LoadData fetches the record named by RecordUniqueId, or creates a new
 * one, and DataBind fills each literal. This happens only when the page has no error and is
 * refreshed or the row's DataChanged or ResetData flag is set. DataBind shortens long values and
 * turns four long text fields into rollover-popup links. It also keeps the record's checksum and
 * key, which ViewState carries across postbacks so SaveData can refuse a record changed elsewhere
 * and Delete can find the key.
 */
using System;
using System.Web.UI;
using BaseClasses.Data;

namespace buglog.UI.Controls.ShowBugsTraceTablePage {
  #region BaseBugsTraceTableControl1Row

  
//-- class declaration
public class BaseBugsTraceTableControl1Row : BaseApplicationRecordControl {

  /// <summary>
  /// Init hooks up the button clicks, Load adds the delete confirmation, and PreRender does the
  /// loading and binding. PreRender runs after click handlers, so it sees the flags they set.
  /// </summary>
  public BaseBugsTraceTableControl1Row() {
	this.Init += new EventHandler(Control_Init);
	this.Load += new EventHandler(Control_Load);

	
	this.PreRender += new EventHandler(this.Control_PreRender);
  }

  /// <summary>
  /// Handlers are attached in Init so they exist before ASP.NET raises postback click events. Each
  /// button is looked up by ID through its property on every access.
  /// </summary>
  protected virtual void Control_Init(object sender, System.EventArgs e) {
	//Setup the button events
	BugsTraceRowCopyButton1.Click += new ImageClickEventHandler(this.BugsTraceRowCopyButton1_Click);
	BugsTraceRowDeleteButton1.Click += new ImageClickEventHandler(this.BugsTraceRowDeleteButton1_Click);
	BugsTraceRowEditButton1.Click += new ImageClickEventHandler(this.BugsTraceRowEditButton1_Click);
	BugsTraceRowViewButton1.Click += new ImageClickEventHandler(this.BugsTraceRowViewButton1_Click);

  }

  /// <summary>
  /// The onClick script returns the result of confirm, so cancelling the dialog stops the image
  /// button from posting back and BugsTraceRowDeleteButton1_Click does not run. The message comes
  /// from the "DeleteRecordConfirm" resource.
  /// </summary>
  protected virtual void Control_Load(object sender, System.EventArgs e) {
	//Setup the delete confirmation
	BugsTraceRowDeleteButton1.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteRecordConfirm", "buglog") + "'));"); 

  }

  /// <summary>
  /// A non-empty RecordUniqueId, which holds the key XML written by DataBind, fetches that record
  /// through BaseBugsTraceTable.GetRecord. Otherwise a new BugsTraceRecord is used, which DataBind
  /// marks as new because its IsCreated is not set.
  /// </summary>
  public virtual void LoadData() {
	  
	  if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0) {
	    this.DataSource = buglog.Business.BaseBugsTraceTable.GetRecord(RecordUniqueId, true); 
	  } else {
	    this.DataSource = new buglog.Business.BugsTraceRecord(); 
	  }

  }

  /// <summary>
  /// The base binding runs first. A null DataSource ends the method before any literal is touched,
  /// so LoadData must have run before this.
  /// </summary>
  public override void DataBind() {
	base.DataBind();

	// Make sure that the DataSource has been set.
	if (this.DataSource == null) {
	  return;
	}

	
		// The checksum is taken only while none is held, so across postbacks the row keeps the
		// checksum from when it was first shown. SaveData compares it with the stored record and
		// clears it after saving, so the next bind takes the new one.
		if (this.DataSource.GetCheckSumValue() != null) {
			if (this.CheckSum == null || this.CheckSum.Trim().Length == 0) {
				this.CheckSum = this.DataSource.GetCheckSumValue().Value;
			}
		}
    
			// The plain fields share one pattern. A set value is formatted, HTML-encoded and, from
			// 100 characters on, cut to its first 100 characters, passed through
			// EncodeStringForHtmlDisplay and given "...". An unset value shows the column's
			// formatted default. Example: a 130-character encoded value shows its first 100
			// characters plus "...", while a 40-character value is shown unchanged.
			if (this.DataSource.AssignedToSpecified) {
				string formattedValue = this.DataSource.Format(buglog.Business.BugsTraceTable.AssignedTo);
				formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
				if(formattedValue != null) {
					// The length is measured after HtmlEncode, so entities count toward the limit.
					// For example "a&b" becomes "a&amp;b", which is 7 characters, not 3.
					int maxLength = formattedValue.Length;
					if(maxLength > 100)
						maxLength = 100;
						// maxLength reaches 100 only when the encoded value has at least 100
						// characters. A value of exactly 100 characters therefore also gets "...",
						// although nothing was cut.
						if(maxLength == 100) {
						formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, maxLength));
						formattedValue = formattedValue + "...";
					}
				}
				this.AssignedTo1.Text = formattedValue;
			} else {
				this.AssignedTo1.Text = buglog.Business.BugsTraceTable.AssignedTo.Format(buglog.Business.BugsTraceTable.AssignedTo.DefaultValue);
			}
			// A Literal renders its text as is, so an empty value would leave an empty cell.
			// "&nbsp;" keeps the cell in the layout.
			if(this.AssignedTo1.Text == null || this.AssignedTo1.Text.Trim().Length == 0)
				this.AssignedTo1.Text = "&nbsp;";
	
			// BugDescription is one of four long text fields, with Enviroment, Note and
			// StepsToReproduce, that become a link once the encoded value reaches 100 characters.
			// Hovering saves the mouse position and, after the 500 passed to delayRolloverPopup,
			// calls the page method GetRecordFieldValue with the table type, this record's ID and
			// the field name. The full text is fetched only then instead of being written into the
			// row.
			if (this.DataSource.BugDescriptionSpecified) {
				string formattedValue = this.DataSource.Format(buglog.Business.BugsTraceTable.BugDescription);
				formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
				if(formattedValue != null) {
					int valueLength = 100;
					int maxLength = formattedValue.Length;
					if(maxLength > 100)
						maxLength = 100;
					// Example: a 250-character encoded description yields the anchor with its
					// first 100 characters and "...</a>". A 60-character one goes to the else
					// branch and is shown unchanged.
					if(formattedValue.Length >= valueLength) {
						// The record ID sits inside a JavaScript string that is itself inside
						// another JavaScript string in the attribute. Each single backslash in the
						// ID is therefore replaced by four, so one backslash survives both levels
						// of unescaping.
						formattedValue = "<a OnClick='gPersist=true;' OnMouseOut='detailRolloverPopupClose();'" + 
							"OnMouseOver='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(" + 
							"\\\"buglog.Business.BugsTraceTable, App_Code\\\",\\\"" + this.DataSource.GetID().ToString().Replace("\\", "\\\\\\\\") + "\\\", " + 
							"\\\"BugDescription\\\", \\\"Bug Description\\\", " + 
							"false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + 
							 BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, maxLength));
						// This branch is reached only with at least 100 characters, so maxLength
						// is exactly 100 here and the link text ends in "..." before the closing
						// tag.
						if(maxLength == 100)
							formattedValue = formattedValue + "...</a>"; 
						else 
							formattedValue = formattedValue + "</a>";
					} else {
							if(maxLength == 100) {
							formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, maxLength));
							formattedValue = formattedValue + "...";
						}
					}
				}
				this.BugDescription1.Text = formattedValue;
			} else {
				this.BugDescription1.Text = buglog.Business.BugsTraceTable.BugDescription.Format(buglog.Business.BugsTraceTable.BugDescription.DefaultValue);
			}
			if(this.BugDescription1.Text == null || this.BugDescription1.Text.Trim().Length == 0)
				this.BugDescription1.Text = "&nbsp;";
	
			// BugID is shown in the literal with the same ID, with the same 100-character cut as
			// AssignedTo.
			if (this.DataSource.BugIDSpecified) {
				string formattedValue = this.DataSource.Format(buglog.Business.BugsTraceTable.BugID);
				formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
				if(formattedValue != null) {
					int maxLength = formattedValue.Length;
					if(maxLength > 100)
						maxLength = 100;
						if(maxLength == 100) {
						formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, maxLength));
						formattedValue = formattedValue + "...";
					}
				}
				this.BugID.Text = formattedValue;
			} else {
				this.BugID.Text = buglog.Business.BugsTraceTable.BugID.Format(buglog.Business.BugsTraceTable.BugID.DefaultValue);
			}
			if(this.BugID.Text == null || this.BugID.Text.Trim().Length == 0)
				this.BugID.Text = "&nbsp;";
	
			// The Data0 column is shown in the literal Data2. Field and control names differ here,
			// and for UserId0 and UserId2 below, so a change must touch both names.
			if (this.DataSource.Data0Specified) {
				string formattedValue = this.DataSource.Format(buglog.Business.BugsTraceTable.Data0);
				formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
				if(formattedValue != null) {
					int maxLength = formattedValue.Length;
					if(maxLength > 100)
						maxLength = 100;
						if(maxLength == 100) {
						formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, maxLength));
						formattedValue = formattedValue + "...";
					}
				}
				this.Data2.Text = formattedValue;
			} else {
				this.Data2.Text = buglog.Business.BugsTraceTable.Data0.Format(buglog.Business.BugsTraceTable.Data0.DefaultValue);
			}
			if(this.Data2.Text == null || this.Data2.Text.Trim().Length == 0)
				this.Data2.Text = "&nbsp;";
	
			// Same link treatment as BugDescription. The field name passed to the popup is written
			// as "Enviroment", the same spelling as the column.
			if (this.DataSource.EnviromentSpecified) {
				string formattedValue = this.DataSource.Format(buglog.Business.BugsTraceTable.Enviroment);
				formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
				if(formattedValue != null) {
					int valueLength = 100;
					int maxLength = formattedValue.Length;
					if(maxLength > 100)
						maxLength = 100;
					if(formattedValue.Length >= valueLength) {
						formattedValue = "<a OnClick='gPersist=true;' OnMouseOut='detailRolloverPopupClose();'" + 
							"OnMouseOver='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(" + 
							"\\\"buglog.Business.BugsTraceTable, App_Code\\\",\\\"" + this.DataSource.GetID().ToString().Replace("\\", "\\\\\\\\") + "\\\", " + 
							"\\\"Enviroment\\\", \\\"Enviroment\\\", " + 
							"false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + 
							 BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, maxLength));
						if(maxLength == 100)
							formattedValue = formattedValue + "...</a>"; 
						else 
							formattedValue = formattedValue + "</a>";
					} else {
							if(maxLength == 100) {
							formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, maxLength));
							formattedValue = formattedValue + "...";
						}
					}
				}
				this.Enviroment1.Text = formattedValue;
			} else {
				this.Enviroment1.Text = buglog.Business.BugsTraceTable.Enviroment.Format(buglog.Business.BugsTraceTable.Enviroment.DefaultValue);
			}
			if(this.Enviroment1.Text == null || this.Enviroment1.Text.Trim().Length == 0)
				this.Enviroment1.Text = "&nbsp;";
	
			if (this.DataSource.FixedBySpecified) {
				string formattedValue = this.DataSource.Format(buglog.Business.BugsTraceTable.FixedBy);
				formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
				if(formattedValue != null) {
					int maxLength = formattedValue.Length;
					if(maxLength > 100)
						maxLength = 100;
						if(maxLength == 100) {
						formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, maxLength));
						formattedValue = formattedValue + "...";
					}
				}
				this.FixedBy1.Text = formattedValue;
			} else {
				this.FixedBy1.Text = buglog.Business.BugsTraceTable.FixedBy.Format(buglog.Business.BugsTraceTable.FixedBy.DefaultValue);
			}
			if(this.FixedBy1.Text == null || this.FixedBy1.Text.Trim().Length == 0)
				this.FixedBy1.Text = "&nbsp;";
	
			// Note gets the same link treatment, with "Note" passed both as field name and as the
			// second string.
			if (this.DataSource.NoteSpecified) {
				string formattedValue = this.DataSource.Format(buglog.Business.BugsTraceTable.Note);
				formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
				if(formattedValue != null) {
					int valueLength = 100;
					int maxLength = formattedValue.Length;
					if(maxLength > 100)
						maxLength = 100;
					if(formattedValue.Length >= valueLength) {
						formattedValue = "<a OnClick='gPersist=true;' OnMouseOut='detailRolloverPopupClose();'" + 
							"OnMouseOver='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(" + 
							"\\\"buglog.Business.BugsTraceTable, App_Code\\\",\\\"" + this.DataSource.GetID().ToString().Replace("\\", "\\\\\\\\") + "\\\", " + 
							"\\\"Note\\\", \\\"Note\\\", " + 
							"false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + 
							 BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, maxLength));
						if(maxLength == 100)
							formattedValue = formattedValue + "...</a>"; 
						else 
							formattedValue = formattedValue + "</a>";
					} else {
							if(maxLength == 100) {
							formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, maxLength));
							formattedValue = formattedValue + "...";
						}
					}
				}
				this.Note1.Text = formattedValue;
			} else {
				this.Note1.Text = buglog.Business.BugsTraceTable.Note.Format(buglog.Business.BugsTraceTable.Note.DefaultValue);
			}
			if(this.Note1.Text == null || this.Note1.Text.Trim().Length == 0)
				this.Note1.Text = "&nbsp;";
	
			// Priority and Status below are plain fields cut at 100 characters like AssignedTo.
			if (this.DataSource.PrioritySpecified) {
				string formattedValue = this.DataSource.Format(buglog.Business.BugsTraceTable.Priority);
				formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
				if(formattedValue != null) {
					int maxLength = formattedValue.Length;
					if(maxLength > 100)
						maxLength = 100;
						if(maxLength == 100) {
						formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, maxLength));
						formattedValue = formattedValue + "...";
					}
				}
				this.Priority1.Text = formattedValue;
			} else {
				this.Priority1.Text = buglog.Business.BugsTraceTable.Priority.Format(buglog.Business.BugsTraceTable.Priority.DefaultValue);
			}
			if(this.Priority1.Text == null || this.Priority1.Text.Trim().Length == 0)
				this.Priority1.Text = "&nbsp;";
	
			if (this.DataSource.StatusSpecified) {
				string formattedValue = this.DataSource.Format(buglog.Business.BugsTraceTable.Status);
				formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
				if(formattedValue != null) {
					int maxLength = formattedValue.Length;
					if(maxLength > 100)
						maxLength = 100;
						if(maxLength == 100) {
						formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, maxLength));
						formattedValue = formattedValue + "...";
					}
				}
				this.Status1.Text = formattedValue;
			} else {
				this.Status1.Text = buglog.Business.BugsTraceTable.Status.Format(buglog.Business.BugsTraceTable.Status.DefaultValue);
			}
			if(this.Status1.Text == null || this.Status1.Text.Trim().Length == 0)
				this.Status1.Text = "&nbsp;";
	
			// StepsToReproduce gets the link treatment. It passes the field name and, as the
			// second string, a spaced form "Steps To Reproduce".
			if (this.DataSource.StepsToReproduceSpecified) {
				string formattedValue = this.DataSource.Format(buglog.Business.BugsTraceTable.StepsToReproduce);
				formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
				if(formattedValue != null) {
					int valueLength = 100;
					int maxLength = formattedValue.Length;
					if(maxLength > 100)
						maxLength = 100;
					if(formattedValue.Length >= valueLength) {
						formattedValue = "<a OnClick='gPersist=true;' OnMouseOut='detailRolloverPopupClose();'" + 
							"OnMouseOver='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(" + 
							"\\\"buglog.Business.BugsTraceTable, App_Code\\\",\\\"" + this.DataSource.GetID().ToString().Replace("\\", "\\\\\\\\") + "\\\", " + 
							"\\\"StepsToReproduce\\\", \\\"Steps To Reproduce\\\", " + 
							"false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + 
							 BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, maxLength));
						if(maxLength == 100)
							formattedValue = formattedValue + "...</a>"; 
						else 
							formattedValue = formattedValue + "</a>";
					} else {
							if(maxLength == 100) {
							formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, maxLength));
							formattedValue = formattedValue + "...";
						}
					}
				}
				this.StepsToReproduce1.Text = formattedValue;
			} else {
				this.StepsToReproduce1.Text = buglog.Business.BugsTraceTable.StepsToReproduce.Format(buglog.Business.BugsTraceTable.StepsToReproduce.DefaultValue);
			}
			if(this.StepsToReproduce1.Text == null || this.StepsToReproduce1.Text.Trim().Length == 0)
				this.StepsToReproduce1.Text = "&nbsp;";
	
			// The UserId0 column goes into the literal UserId2.
			if (this.DataSource.UserId0Specified) {
				string formattedValue = this.DataSource.Format(buglog.Business.BugsTraceTable.UserId0);
				formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
				if(formattedValue != null) {
					int maxLength = formattedValue.Length;
					if(maxLength > 100)
						maxLength = 100;
						if(maxLength == 100) {
						formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, maxLength));
						formattedValue = formattedValue + "...";
					}
				}
				this.UserId2.Text = formattedValue;
			} else {
				this.UserId2.Text = buglog.Business.BugsTraceTable.UserId0.Format(buglog.Business.BugsTraceTable.UserId0.DefaultValue);
			}
			if(this.UserId2.Text == null || this.UserId2.Text.Trim().Length == 0)
				this.UserId2.Text = "&nbsp;";
	
    // IsNewRecord starts true and is cleared only when DataSource.IsCreated is set. The key is
    // then stored as XML in RecordUniqueId, the ViewState value that LoadData, GetRecord and
    // Delete read on later postbacks.
    this.IsNewRecord = true;
    if (this.DataSource.IsCreated) {
      this.IsNewRecord = false;
			this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
    }

  }

  /// <summary>
  /// LoadData reloads the record first, so the checksum check compares against the stored record's
  /// current checksum, not the one bound earlier. Example: CheckSum "A" kept from the first
  /// display, while the stored record now reports "B", throws the Err:RecChangedByOtherUser message
  /// before anything is written. A null checksum on either side skips the test.
  /// </summary>
  public virtual void SaveData() {

    this.LoadData();

    
		if (this.DataSource.GetCheckSumValue() != null 
			&& this.CheckSum != null
			&& this.CheckSum != this.DataSource.GetCheckSumValue().Value) {
			throw(new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "buglog")));
		}
    

    
        // Validate the data before saving
        this.Validate();
		// Validate and GetUIData are empty in this class. Only an override that copies control
		// values into DataSource can make IsAnyValueChanged true; without one, Save is not called.
		this.GetUIData();
        // After a save, the parent BugsTraceTableControl1, found by walking up the control tree,
        // is flagged so it reloads its data.
        if (this.DataSource.IsAnyValueChanged) {
          this.DataSource.Save();
          ((BugsTraceTableControl1)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "BugsTraceTableControl1")).DataChanged = true;
	((BugsTraceTableControl1)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "BugsTraceTableControl1")).ResetData = true;
        }
       
    
    // These flags are set even when nothing was saved, so PreRender reloads and rebinds this row.
    // Clearing CheckSum lets that DataBind take the checksum of the current stored record.
    this.DataChanged = true;
    this.ResetData = true;
    this.CheckSum = "";
  }

  /// <summary>
  /// Hook for copying user input into DataSource before SaveData checks for changes. It is empty
  /// here because every field in this row is a read-only literal.
  /// </summary>
  public virtual void GetUIData() {
  }

  /// <summary>
  /// Returns null, so this row adds no filter of its own.
  /// </summary>
  public virtual WhereClause CreateWhereClause() {
	
    return null;
  }
	
  /// <summary>
  /// Validation hook that SaveData calls before GetUIData. It is empty here and throws nothing.
  /// </summary>
  public virtual void Validate() {
  }

  /// <summary>
  /// A new record has nothing stored, so nothing is deleted for it. The key is rebuilt from the XML
  /// written by DataBind. Afterwards the parent table is flagged so it reloads without the deleted
  /// row.
  /// </summary>
  public virtual void Delete() {
  
    if (this.IsNewRecord) {
      return;
    }

    KeyValue pk = KeyValue.XmlToKey(RecordUniqueId);

    
    	buglog.Business.BugsTraceTable.DeleteRecord(pk);
  		((BugsTraceTableControl1)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "BugsTraceTableControl1")).DataChanged = true;
		((BugsTraceTableControl1)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "BugsTraceTableControl1")).ResetData = true;

  }
  
    
		/// <summary>
		/// Runs inside a transaction that the finally block always ends, even when loading or
		/// binding throws. Any exception is shown as a JavaScript alert instead of failing the
		/// page. When ErrorOnPage is set, or on a postback with no refresh and neither flag set,
		/// the literals are not rebound.
		/// </summary>
		private void Control_PreRender(object sender, System.EventArgs e) 
		{
			//Bind data only if there is no error on the page
			try
			{
				BaseClasses.Utils.DbUtils.StartTransaction();

				if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
					this.LoadData();
					this.DataBind();
				} 
			}
      catch(Exception ex)
			{
				BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
			finally
			{
				BaseClasses.Utils.DbUtils.EndTransaction();
			}
  }
	
  /// <summary>
  /// Restores the values that SaveViewState wrote. Empty strings are ignored: after SaveData sets
  /// CheckSum to "", the next postback leaves CheckSum null until DataBind sets it, and a null
  /// CheckSum makes SaveData skip its check.
  /// </summary>
  protected override void LoadViewState(object savedState) {
    base.LoadViewState(savedState);
    string isNewRecord = (string)ViewState["IsNewRecord"];
    if (isNewRecord != null && isNewRecord.Length > 0) {
      this.IsNewRecord = Boolean.Parse(isNewRecord);
    }
    string strCheckSum = (string)this.ViewState["CheckSum"];
    if (strCheckSum != null && strCheckSum.Length > 0) {
      this.CheckSum = strCheckSum;
    }

  }
  
  /// <summary>
  /// IsNewRecord is stored as "True" or "False" text, which Boolean.Parse reads back in
  /// LoadViewState. Both values are written before the base call, so they are part of the returned
  /// state.
  /// </summary>
  protected override object SaveViewState() {
    ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
    this.ViewState["CheckSum"] = this.CheckSum;
    return (base.SaveViewState());
  }

#region "Event Handlers"

    /// <summary>
    /// The target URL carries a {PK} placeholder. This control's ModifyRedirectUrl runs first, then
    /// the page's. If no record can be found, the control's version throws. The catch then rolls
    /// back, sets ErrorOnPage, shows the message as an alert and cancels the redirect.
    /// </summary>
    public virtual void BugsTraceRowCopyButton1_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
        string url = "../bugsTrace/AddBugsTracePage.aspx?BugsTrace={PK}";
        bool  shouldRedirect = true;
		string errorMessage = null;
	

    
		try
		{
		
		try
		{
			BaseClasses.Utils.DbUtils.StartTransaction();
		
		url = ModifyRedirectUrl(url, "", false);
		url = Page.ModifyRedirectUrl(url, "", false);

        Page.CommitTransaction(sender);
		}
		catch (Exception _ex)
		{
			Page.RollBackTransaction(sender);
			shouldRedirect = false;
			Page.ErrorOnPage = true;
		
        BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", _ex.Message);
		}

		}
		finally
		{
			BaseClasses.Utils.DbUtils.EndTransaction();
		}

	
		// Response.Redirect is called outside the try blocks, so the exception it uses to end the
		// response is not caught as a button error.
		if (shouldRedirect) {
  			Page.ShouldSaveControlsToSession = true; 
			Page.Response.Redirect(url);
		} else {
			if ( (errorMessage != null) && !shouldRedirect ) {
				Page.ShouldSaveControlsToSession = true; 
				Page.CloseWindow(true);			
			} // else stay on page 
		}		

	

    }
    
    /// <summary>
    /// The delete runs in its own transaction. It is skipped when the page reports a refresh, so
    /// resubmitting the same post does not run Delete again. On failure the transaction is rolled
    /// back and ErrorOnPage is set, which also stops PreRender from rebinding. There is no
    /// redirect.
    /// </summary>
    public virtual void BugsTraceRowDeleteButton1_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
    //Button action activities

    
		try
		{
		
		try
		{
			BaseClasses.Utils.DbUtils.StartTransaction();
	
		    
			if (!this.Page.IsPageRefresh) {
				
        this.Delete();
			}

		    
        Page.CommitTransaction(sender);
		}
		catch (Exception _ex)
		{
			Page.RollBackTransaction(sender);
			Page.ErrorOnPage = true;
		
        BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", _ex.Message);
		}

		}
		finally
		{
			BaseClasses.Utils.DbUtils.EndTransaction();
		}

	}
    
    /// <summary>
    /// Same flow as the copy button, redirecting to the edit page with this record's key.
    /// </summary>
    public virtual void BugsTraceRowEditButton1_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
        string url = "../bugsTrace/EditBugsTracePage.aspx?BugsTrace={PK}";
        bool  shouldRedirect = true;
		string errorMessage = null;
	

    
		try
		{
		
		try
		{
			BaseClasses.Utils.DbUtils.StartTransaction();
		
		url = ModifyRedirectUrl(url, "", false);
		url = Page.ModifyRedirectUrl(url, "", false);

        Page.CommitTransaction(sender);
		}
		catch (Exception _ex)
		{
			Page.RollBackTransaction(sender);
			shouldRedirect = false;
			Page.ErrorOnPage = true;
		
        BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", _ex.Message);
		}

		}
		finally
		{
			BaseClasses.Utils.DbUtils.EndTransaction();
		}

	
		if (shouldRedirect) {
  			Page.ShouldSaveControlsToSession = true; 
			Page.Response.Redirect(url);
		} else {
			if ( (errorMessage != null) && !shouldRedirect ) {
				Page.ShouldSaveControlsToSession = true; 
				Page.CloseWindow(true);			
			} // else stay on page 
		}		

	

    }
    
    /// <summary>
    /// Same flow as the copy button, redirecting to the show page with this record's key.
    /// </summary>
    public virtual void BugsTraceRowViewButton1_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
        string url = "../bugsTrace/ShowBugsTracePage.aspx?BugsTrace={PK}";
        bool  shouldRedirect = true;
		string errorMessage = null;
	

    
		try
		{
		
		try
		{
			BaseClasses.Utils.DbUtils.StartTransaction();
		
		url = ModifyRedirectUrl(url, "", false);
		url = Page.ModifyRedirectUrl(url, "", false);

        Page.CommitTransaction(sender);
		}
		catch (Exception _ex)
		{
			Page.RollBackTransaction(sender);
			shouldRedirect = false;
			Page.ErrorOnPage = true;
		
        BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", _ex.Message);
		}

		}
		finally
		{
			BaseClasses.Utils.DbUtils.EndTransaction();
		}

	
		if (shouldRedirect) {
  			Page.ShouldSaveControlsToSession = true; 
			Page.Response.Redirect(url);
		} else {
			if ( (errorMessage != null) && !shouldRedirect ) {
				Page.ShouldSaveControlsToSession = true; 
				Page.CloseWindow(true);			
			} // else stay on page 
		}		

	

    }
    

#endregion "Event Handlers"

  
  /// <summary>
  /// Starting true, a row counts as new until DataBind or LoadViewState says otherwise, and Delete
  /// does nothing for it.
  /// </summary>
  private bool _IsNewRecord = true;
  /// <summary>
  /// DataChanged and ResetData are plain fields, not ViewState, so they last only for the current
  /// request. Either one makes PreRender reload and rebind.
  /// </summary>
  private bool _DataChanged;
  private bool _ResetData;

  public virtual bool IsNewRecord {
    get {
      return (this._IsNewRecord);
    }

    set {
      this._IsNewRecord = value;
    }
  }

  public virtual bool DataChanged {
    get {
      return (this._DataChanged);
    }

    set {
      this._DataChanged = value;
    }
  }
  
  public virtual bool ResetData {
    get {
      return (this._ResetData);
    }

    set {
      this._ResetData = value;
    }
  }

  /// <summary>
  /// Kept in ViewState so the record key survives postbacks. It holds the key XML from
  /// GetID().ToXmlString().
  /// </summary>
  public string RecordUniqueId {
    get {
      return ((string)this.ViewState["BaseBugsTraceTableControl1Row_Rec"]);
    }

    set {
      this.ViewState["BaseBugsTraceTableControl1Row_Rec"] = value;
    }
  }

  /// <summary>
  /// A plain field, so it is null at the start of each request until LoadData sets it. GetRecord
  /// falls back to fetching by key when it is null.
  /// </summary>
  private buglog.Business.BugsTraceRecord _DataSource;
  public buglog.Business.BugsTraceRecord DataSource {
    get {
    	return (this._DataSource);
    }

    set {
    	this._DataSource = value;
    }
  }
  
  /// <summary>
  /// Persisted through SaveViewState and LoadViewState for the checksum comparison in SaveData.
  /// </summary>
  private string _checkSum;
  public virtual string CheckSum { 
    get {
      return (this._checkSum);
    }

    set {
      this._checkSum = value;
    }
  }
  
  //pagination properties
  private int _TotalPages;
  private int _PageIndex;
  private bool _DisplayLastPage;
  
  public virtual int TotalPages {
    get {
      return (this._TotalPages);
    }

    set {
      this._TotalPages = value;
    }
  }
  
  public virtual int PageIndex {
    get {
      return (this._PageIndex);
    }

    set {
      this._PageIndex = value;
    }
  }
  
  public virtual bool DisplayLastPage {
    get {
      return (this._DisplayLastPage);
    }

    set {
      this._DisplayLastPage = value;
    }
  }
  

  
  /// <summary>
  /// Each control property searches this row's control tree by ID on every access and casts the
  /// result. The IDs must match the markup.
  /// </summary>
  public System.Web.UI.WebControls.Literal AssignedTo1 {
    get {
      return ((System.Web.UI.WebControls.Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "AssignedTo1"));
	}
  }
  
  public System.Web.UI.WebControls.Literal BugDescription1 {
    get {
      return ((System.Web.UI.WebControls.Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "BugDescription1"));
	}
  }
  
  public System.Web.UI.WebControls.Literal BugID {
    get {
      return ((System.Web.UI.WebControls.Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "BugID"));
	}
  }
  
  public System.Web.UI.WebControls.CheckBox BugsTraceRecordRowSelection1 {
    get {
      return ((System.Web.UI.WebControls.CheckBox)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "BugsTraceRecordRowSelection1"));
	}
  }
  
  public System.Web.UI.WebControls.ImageButton BugsTraceRowCopyButton1 {
    get {
      return ((System.Web.UI.WebControls.ImageButton)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "BugsTraceRowCopyButton1"));
	}
  }
  
  public System.Web.UI.WebControls.ImageButton BugsTraceRowDeleteButton1 {
    get {
      return ((System.Web.UI.WebControls.ImageButton)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "BugsTraceRowDeleteButton1"));
	}
  }
  
  public System.Web.UI.WebControls.ImageButton BugsTraceRowEditButton1 {
    get {
      return ((System.Web.UI.WebControls.ImageButton)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "BugsTraceRowEditButton1"));
	}
  }
  
  public System.Web.UI.WebControls.ImageButton BugsTraceRowViewButton1 {
    get {
      return ((System.Web.UI.WebControls.ImageButton)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "BugsTraceRowViewButton1"));
	}
  }
  
  public System.Web.UI.WebControls.Literal Data2 {
    get {
      return ((System.Web.UI.WebControls.Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Data2"));
	}
  }
  
  public System.Web.UI.WebControls.Literal Enviroment1 {
    get {
      return ((System.Web.UI.WebControls.Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Enviroment1"));
	}
  }
  
  public System.Web.UI.WebControls.Literal FixedBy1 {
    get {
      return ((System.Web.UI.WebControls.Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "FixedBy1"));
	}
  }
  
  public System.Web.UI.WebControls.Literal Note1 {
    get {
      return ((System.Web.UI.WebControls.Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Note1"));
	}
  }
  
  public System.Web.UI.WebControls.Literal Priority1 {
    get {
      return ((System.Web.UI.WebControls.Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Priority1"));
	}
  }
  
  public System.Web.UI.WebControls.Literal Status1 {
    get {
      return ((System.Web.UI.WebControls.Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Status1"));
	}
  }
  
  public System.Web.UI.WebControls.Literal StepsToReproduce1 {
    get {
      return ((System.Web.UI.WebControls.Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "StepsToReproduce1"));
	}
  }
  
  public System.Web.UI.WebControls.Literal UserId2 {
    get {
      return ((System.Web.UI.WebControls.Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "UserId2"));
	}
  }
  


  /// <summary>
  /// Failures from GetRecord are swallowed here. A missing record is an error only when the URL
  /// contains "{", as in "?BugsTrace={PK}". Otherwise the overload receives a null record.
  /// </summary>
  public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
  {
    buglog.Business.BugsTraceRecord rec = null;

    try {
      rec = GetRecord();
    } catch (Exception) {
    }

    if (rec == null && url.IndexOf("{") >= 0) {
      throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "buglog"));
    }

    return ModifyRedirectUrl(url, arg, rec, bEncrypt);
    
  }

  /// <summary>
  /// Prefers the already loaded DataSource. Without it, a non-null RecordUniqueId fetches the
  /// stored record. Otherwise the Err:RetrieveRec message is thrown.
  /// </summary>
  public buglog.Business.BugsTraceRecord GetRecord()
  {
    
    if(this.DataSource != null) {
      return this.DataSource;
    }

    if(RecordUniqueId != null)
    {
      return buglog.Business.BaseBugsTraceTable.GetRecord(RecordUniqueId, true);
    }

    //Record could not be found or created
    throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "buglog"));
    
  }
  
	
  /// <summary>
  /// Hides the base Page with a cast to BaseApplicationPage. This gives the code above
  /// GetResourceValue, ErrorOnPage, IsPageRefresh and the transaction calls.
  /// </summary>
  public BaseApplicationPage Page {
    get {
      return ((BaseApplicationPage)base.Page);
    }
  }

  
};

  #endregion
}
  
namespace buglog.UI.Controls.ShowBugsTraceTablePage {
  #region BugsTraceTableControl1Row

  
//-- class declaration
public class BugsTraceTableControl1Row : BaseBugsTraceTableControl1Row {
  
};

  #endregion
}
