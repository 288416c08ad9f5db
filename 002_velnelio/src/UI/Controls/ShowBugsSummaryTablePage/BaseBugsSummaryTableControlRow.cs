/*
 * Shows and manages one row of the bugs summary grid. It loads a BugsSummaryRecord by the key kept
 * in view state, formats each field into literals, link buttons and an image, and handles the
 * row's buttons and links. Control_Init hooks the click handlers and Control_Load adds the delete
 * confirmation. Control_PreRender reloads and rebinds through LoadData and DataBind when the page
 * is refreshed or when the DataChanged or ResetData flags are set. RecordUniqueId, IsNewRecord and
 * CheckSum survive postbacks through view state, and the checksum taken at the first bind lets
 * SaveData refuse a save if the stored record has changed since. Each click handler runs inside a
 * DbUtils transaction and shows any exception as a script alert.
 */
#region "Using statements"

using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Security;
using System.Web.UI;
using BaseClasses.Web.UI.WebControls;
using BaseClasses.Web.UI;
using BaseClasses;
using Utils=BaseClasses.Utils;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Utils;
using BaseClasses.Resources;
using BaseClasses.Configuration;
using velnelio.Business;

#endregion

namespace velnelio.UI.Controls.ShowBugsSummaryTablePage
{
  #region Section 1: Place your customizations here

  
/// <summary>
/// The row's child controls are not held in fields; each accessor looks them up by ID on every
/// access, so they are usable only once the row's markup controls exist.
/// </summary>
public class BaseBugsSummaryTableControlRow : BaseApplicationRecordControl
{
        /// <summary>
        /// Hooks the three page life-cycle stages, which run in the order Init, Load, PreRender on
        /// each request.
        /// </summary>
        public BaseBugsSummaryTableControlRow()
        {
            this.Init += new System.EventHandler(this.Control_Init);
          this.Load += new System.EventHandler(this.Control_Load);
          this.PreRender += new System.EventHandler(this.Control_PreRender);
        }
        
  /// <summary>
  /// The click events are hooked during Init so that ASP.NET can raise them during postback event
  /// processing, which comes after Load and before PreRender. Four image buttons act on the row's
  /// own record and seven link buttons redirect to records that the row's foreign keys point to.
  /// </summary>
  protected virtual void Control_Init(object sender, System.EventArgs e)
  {
    this.BugsSummaryRowCopyButton.Click += new System.Web.UI.ImageClickEventHandler(this.BugsSummaryRowCopyButton_Click);
    this.BugsSummaryRowDeleteButton.Click += new System.Web.UI.ImageClickEventHandler(this.BugsSummaryRowDeleteButton_Click);
    this.BugsSummaryRowEditButton.Click += new System.Web.UI.ImageClickEventHandler(this.BugsSummaryRowEditButton_Click);
    this.BugsSummaryRowViewButton.Click += new System.Web.UI.ImageClickEventHandler(this.BugsSummaryRowViewButton_Click);
    this.Assigned.Click += new System.EventHandler(this.Assigned_Click);
    this.FixedBy.Click += new System.EventHandler(this.FixedBy_Click);
    this.PriorityID.Click += new System.EventHandler(this.PriorityID_Click);
    this.StatusID.Click += new System.EventHandler(this.StatusID_Click);
    this.TaskID.Click += new System.EventHandler(this.TaskID_Click);
    this.TestCaseID.Click += new System.EventHandler(this.TestCaseID_Click);
    this.UserId1.Click += new System.EventHandler(this.UserId1_Click);
  }

  protected virtual void Control_Load(object sender, System.EventArgs e)
  {
    // The client-side confirm returns false when the user cancels, which stops the image button
    // from posting back, so BugsSummaryRowDeleteButton_Click only runs after the user confirms.
    // The message comes from the DeleteRecordConfirm resource and is placed between single quotes
    // in the script.
    this.BugsSummaryRowDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteRecordConfirm", "velnelio") + "'));");
  }

        #region "Event Handlers"

    
  /// <summary>
  /// Set by SaveData and read in Control_PreRender to trigger a reload and rebind before rendering.
  /// It is not kept in view state, so it lasts only for the current request.
  /// </summary>
  private bool _DataChanged = false;
  public virtual bool DataChanged
  {
    get
    {
      return(_DataChanged);
    }

    set
    {
      _DataChanged = value;
    }
  }
  /// <summary>
  /// Same lifetime and use as _DataChanged; either flag alone is enough for Control_PreRender to
  /// rebind the row.
  /// </summary>
  private bool _ResetData = false;
  public virtual bool ResetData
  {
    get
    {
      return(_ResetData);
    }

    set
    {
      _ResetData = value;
    }
  }
  /// <summary>
  /// XML form of the record's primary key, kept in view state so it survives postbacks. DataBind
  /// fills it once the record exists in the database, LoadData uses it to fetch the record again,
  /// and Delete parses it back into a KeyValue. Null or empty means no stored record.
  /// </summary>
  public string RecordUniqueId
  {
    get
    {
      return((string)this.ViewState["BaseBugsSummaryTableControlRow_Rec"]);
    }
    
    set
    {
      this.ViewState["BaseBugsSummaryTableControlRow_Rec"] = value;
    }
  }
  /// <summary>
  /// Record shown by this row for the current request only. It is not kept in view state, so after
  /// a postback it is null until it is set again, for instance by LoadData.
  /// </summary>
  private BugsSummaryRecord _DataSource = null;
  public BugsSummaryRecord DataSource
  {
    get
    {
      return(this._DataSource);
    }

    set
    {
      this._DataSource = value;
    }
  }
    
  
  /// <summary>
  /// Fetches a fresh copy of the record by RecordUniqueId, or creates an empty unsaved
  /// BugsSummaryRecord when no key is stored. It replaces any DataSource already set, which is what
  /// lets SaveData compare the checksum against current database values.
  /// </summary>
  public virtual void LoadData()
  {
    if (RecordUniqueId != null && RecordUniqueId.Length > 0)
    {
      DataSource = BaseBugsSummaryTable.GetRecord(RecordUniqueId, true);
    }
    else
    {
      DataSource = new BugsSummaryRecord();
    }
  }

  public override void DataBind()
  {
    base.DataBind();

    // Make sure that the DataSource is initialized.
    if (DataSource == null) {
      // With no record nothing is formatted, and IsNewRecord and RecordUniqueId keep their earlier
      // values.
      return;
    }

    // For performance sake we need to make sure that the CheckSum is only generated once, hence we store the value in a private
    
    if (DataSource.GetCheckSumValue() != null) {
      // The checksum is captured only when none is held yet, so later rebinds keep the value from
      // the first bind and SaveData can detect a change made in between. SaveData clears it to an
      // empty string, which lets the next bind pick up the new value.
      if (this.CheckSum == null || this.CheckSum.Trim().Length == 0) {
        this.CheckSum = DataSource.GetCheckSumValue().Value;
      }
    }

    
    
    // Link button fields get the record's formatted value, or the column's default value formatted
    // the same way when the record has no value for that field. They are neither HTML-encoded nor
    // shortened.
    if (DataSource.AssignedSpecified) {
      string formattedValue = DataSource.Format(BaseBugsSummaryTable.Assigned);
      this.Assigned.Text = formattedValue;
    } else {
      this.Assigned.Text = BaseBugsSummaryTable.Assigned.Format(BaseBugsSummaryTable.Assigned.DefaultValue);
    }

    // Date0 is shown in the Date1 literal. The text is HTML-encoded first. If the encoded text is
    // 100 characters or longer, only its first 100 characters are kept, passed through
    // EncodeStringForHtmlDisplay and followed by an ellipsis. For example, an encoded text of 120
    // characters becomes 100 characters plus "...", while one of 40 characters is shown as is.
    if (DataSource.Date0Specified) {
      string formattedValue = DataSource.Format(BaseBugsSummaryTable.Date0);
      formattedValue = HttpUtility.HtmlEncode(formattedValue);
      if (formattedValue != null) {
          int strLength = formattedValue.Length;
          if (strLength > 100) {
            strLength = 100;
          }
          if (strLength == 100) {
            formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, strLength));
            formattedValue += "...";
          }
        
      }
      this.Date1.Text = formattedValue;
    } else {
      this.Date1.Text = BaseBugsSummaryTable.Date0.Format(BaseBugsSummaryTable.Date0.DefaultValue);
    }
    // A literal that would render as nothing or only whitespace gets a non-breaking space, so the
    // cell still has visible content.
    if (this.Date1.Text == null || this.Date1.Text.Trim().Length == 0)
      this.Date1.Text = "&nbsp;";

    // Long descriptions are cut and wrapped in a link whose mouse-over starts a delayed popup that
    // fetches the full field value through PageMethods.GetRecordFieldValue. Each backslash in the
    // record ID is replaced by four so it survives the nested script quoting. For an encoded text
    // of 250 characters, the first 100 go inside the link followed by "...</a>". Exactly 100
    // characters gives the same result, and 99 or fewer leaves the encoded text unchanged.
    if (DataSource.DescriptionSpecified) {
      string formattedValue = DataSource.Format(BaseBugsSummaryTable.Description);
      formattedValue = HttpUtility.HtmlEncode(formattedValue);
      if (formattedValue != null) {
          int maxStringLength = 100;
          int strLength = formattedValue.Length;
          if (strLength > 100) {
            strLength = 100;
          }
          if (formattedValue.Length >= maxStringLength) {
            formattedValue = "<a OnClick='gPersist=true;' OnMouseOut='detailRolloverPopupClose();'" + 
                    "OnMouseOver='SaveMousePosition(event); delayRolloverPopup(" +
                        "\"PageMethods.GetRecordFieldValue(\\\"velnelio.Business.BugsSummaryTable, App_Code\\\",\\\"" + DataSource.GetID().ToString().Replace("\\","\\\\\\\\") + "\\\", " +
                         "\\\"Description\\\", \\\"Description\\\", false, " + "200" + ", " + "300" + ", " + "true" + ", PopupDisplayWindowCallBackWith20);\", 500);'>" + NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, strLength));
            if (strLength == 100) {
              formattedValue += "...</a>";
            } else {
              formattedValue += "</a>";
            }
          } else if (strLength == 100) {
            formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, strLength));
            formattedValue += "...";
          }
        
      }
      this.Description.Text = formattedValue;
    } else {
      this.Description.Text = BaseBugsSummaryTable.Description.Format(BaseBugsSummaryTable.Description.DefaultValue);
    }
    if (this.Description.Text == null || this.Description.Text.Trim().Length == 0)
      this.Description.Text = "&nbsp;";

    // Environment follows the same rule as Description. Encoded text of 100 characters or more
    // becomes a popup link over its first 100 characters ending in an ellipsis. Shorter text is
    // shown encoded and otherwise unchanged.
    if (DataSource.EnvironmentSpecified) {
      string formattedValue = DataSource.Format(BaseBugsSummaryTable.Environment);
      formattedValue = HttpUtility.HtmlEncode(formattedValue);
      if (formattedValue != null) {
          int maxStringLength = 100;
          int strLength = formattedValue.Length;
          if (strLength > 100) {
            strLength = 100;
          }
          if (formattedValue.Length >= maxStringLength) {
            formattedValue = "<a OnClick='gPersist=true;' OnMouseOut='detailRolloverPopupClose();'" + 
                    "OnMouseOver='SaveMousePosition(event); delayRolloverPopup(" +
                        "\"PageMethods.GetRecordFieldValue(\\\"velnelio.Business.BugsSummaryTable, App_Code\\\",\\\"" + DataSource.GetID().ToString().Replace("\\","\\\\\\\\") + "\\\", " +
                         "\\\"Environment\\\", \\\"Environment\\\", false, " + "200" + ", " + "300" + ", " + "true" + ", PopupDisplayWindowCallBackWith20);\", 500);'>" + NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, strLength));
            if (strLength == 100) {
              formattedValue += "...</a>";
            } else {
              formattedValue += "</a>";
            }
          } else if (strLength == 100) {
            formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, strLength));
            formattedValue += "...";
          }
        
      }
      this.Environment.Text = formattedValue;
    } else {
      this.Environment.Text = BaseBugsSummaryTable.Environment.Format(BaseBugsSummaryTable.Environment.DefaultValue);
    }
    if (this.Environment.Text == null || this.Environment.Text.Trim().Length == 0)
      this.Environment.Text = "&nbsp;";

    
    
    if (DataSource.FixedBySpecified) {
      string formattedValue = DataSource.Format(BaseBugsSummaryTable.FixedBy);
      this.FixedBy.Text = formattedValue;
    } else {
      this.FixedBy.Text = BaseBugsSummaryTable.FixedBy.Format(BaseBugsSummaryTable.FixedBy.DefaultValue);
    }

    // The image column renders only when the record has a value for it. The table name, record ID
    // and field name are passed through Page.Encrypt twice over: once in the mouse-over script,
    // which loads the image through PageMethods.GetImage in a popup, and once in the thumbnail URL
    // built by FormatImageUrl. The script uses the ID's ToString form, while the URL uses its XML
    // form.
    if (DataSource.ImageAttachmentSpecified) {
      this.ImageAttachment.Attributes.Add("OnClick", "gPersist=true;");
      this.ImageAttachment.Attributes.Add("OnMouseOut", "detailRolloverPopupClose();");
      this.ImageAttachment.Attributes.Add("OnMouseOver", "SaveMousePosition(event);" + "delayRolloverPopup(\"PageMethods.GetImage(\\\"" + this.Page.Encrypt("BugsSummary") + "\\\", " + 
                        "\\\"" + this.Page.Encrypt(DataSource.GetID().ToString()) + "\\\", " +
                         "\\\"" + this.Page.Encrypt("ImageAttachment") + "\\\", \\\"Image Attachment\\\", false, " + "200" + ", " + "300" + ", " + "true" + ", PopupDisplayWindowCallBackWith20);\", 500);");
          this.ImageAttachment.ImageUrl = DataSource.FormatImageUrl(BaseBugsSummaryTable.ImageAttachment, this.Page.Encrypt("BugsSummary"), this.Page.Encrypt("ImageAttachment"), this.Page.Encrypt(DataSource.GetID().ToXmlString()), 20);
    
      this.ImageAttachment.Visible = true;
    } else {
      // With no image value the control is hidden, so no empty image is rendered.
      this.ImageAttachment.Visible = false;
    }

    // Note is handled differently from the other long text fields: the formatted value is
    // HTML-encoded only when it is longer than 100 characters. Longer text becomes a popup link
    // over its first 100 encoded characters with an ellipsis. Text of exactly 100 characters
    // becomes the same kind of link over the unencoded value passed through
    // EncodeStringForHtmlDisplay. Shorter text is placed, unencoded, inside a one-cell table.
    if (DataSource.NoteSpecified) {
      string formattedValue = DataSource.Format(BaseBugsSummaryTable.Note);
      if (formattedValue != null) {
          int maxStringLength = 100;
          int strLength = formattedValue.Length;
          if (strLength > 100) {
            strLength = 100;
            formattedValue = HttpUtility.HtmlEncode(formattedValue);
          }
          if (formattedValue.Length >= maxStringLength) {
            formattedValue = "<a OnClick='gPersist=true;' OnMouseOut='detailRolloverPopupClose();'" + 
                    "OnMouseOver='SaveMousePosition(event); delayRolloverPopup(" +
                        "\"PageMethods.GetRecordFieldValue(\\\"velnelio.Business.BugsSummaryTable, App_Code\\\",\\\"" + DataSource.GetID().ToString().Replace("\\","\\\\\\\\") + "\\\", " +
                         "\\\"Note\\\", \\\"Note\\\", false, " + "200" + ", " + "300" + ", " + "true" + ", PopupDisplayWindowCallBackWith20);\", 500);'>" + NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, strLength));
            if (strLength == 100) {
              formattedValue += "...</a>";
            } else {
              formattedValue += "</a>";
              formattedValue = "<table><tr><td>" + formattedValue + "</td></tr></table>";
            }
          } else if (strLength == 100) {
            formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, strLength));
            formattedValue += "...";
          } else {
            formattedValue = "<table><tr><td>" + formattedValue + "</td></tr></table>";
          }
        
      }
      this.Note.Text = formattedValue;
    } else {
      this.Note.Text = BaseBugsSummaryTable.Note.Format(BaseBugsSummaryTable.Note.DefaultValue);
    }
    if (this.Note.Text == null || this.Note.Text.Trim().Length == 0)
      this.Note.Text = "&nbsp;";

    
    if (DataSource.PriorityIDSpecified) {
      string formattedValue = DataSource.Format(BaseBugsSummaryTable.PriorityID);
      this.PriorityID.Text = formattedValue;
    } else {
      this.PriorityID.Text = BaseBugsSummaryTable.PriorityID.Format(BaseBugsSummaryTable.PriorityID.DefaultValue);
    }
    
    
    if (DataSource.StatusIDSpecified) {
      string formattedValue = DataSource.Format(BaseBugsSummaryTable.StatusID);
      this.StatusID.Text = formattedValue;
    } else {
      this.StatusID.Text = BaseBugsSummaryTable.StatusID.Format(BaseBugsSummaryTable.StatusID.DefaultValue);
    }
    
    
    
    if (DataSource.StepsToReproduceSpecified) {
      string formattedValue = DataSource.Format(BaseBugsSummaryTable.StepsToReproduce);
      formattedValue = HttpUtility.HtmlEncode(formattedValue);
      if (formattedValue != null) {
          int maxStringLength = 100;
          int strLength = formattedValue.Length;
          if (strLength > 100) {
            strLength = 100;
          }
          if (formattedValue.Length >= maxStringLength) {
            formattedValue = "<a OnClick='gPersist=true;' OnMouseOut='detailRolloverPopupClose();'" + 
                    "OnMouseOver='SaveMousePosition(event); delayRolloverPopup(" +
                        "\"PageMethods.GetRecordFieldValue(\\\"velnelio.Business.BugsSummaryTable, App_Code\\\",\\\"" + DataSource.GetID().ToString().Replace("\\","\\\\\\\\") + "\\\", " +
                         "\\\"StepsToReproduce\\\", \\\"Steps To Reproduce\\\", false, " + "200" + ", " + "300" + ", " + "true" + ", PopupDisplayWindowCallBackWith20);\", 500);'>" + NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, strLength));
            if (strLength == 100) {
              formattedValue += "...</a>";
            } else {
              formattedValue += "</a>";
            }
          } else if (strLength == 100) {
            formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, strLength));
            formattedValue += "...";
          }
        
      }
      this.StepsToReproduce.Text = formattedValue;
    } else {
      this.StepsToReproduce.Text = BaseBugsSummaryTable.StepsToReproduce.Format(BaseBugsSummaryTable.StepsToReproduce.DefaultValue);
    }
    if (this.StepsToReproduce.Text == null || this.StepsToReproduce.Text.Trim().Length == 0)
      this.StepsToReproduce.Text = "&nbsp;";

    
    if (DataSource.TaskIDSpecified) {
      string formattedValue = DataSource.Format(BaseBugsSummaryTable.TaskID);
      this.TaskID.Text = formattedValue;
    } else {
      this.TaskID.Text = BaseBugsSummaryTable.TaskID.Format(BaseBugsSummaryTable.TaskID.DefaultValue);
    }
    
    
    
    
    
    
    if (DataSource.TestCaseIDSpecified) {
      string formattedValue = DataSource.Format(BaseBugsSummaryTable.TestCaseID);
      this.TestCaseID.Text = formattedValue;
    } else {
      this.TestCaseID.Text = BaseBugsSummaryTable.TestCaseID.Format(BaseBugsSummaryTable.TestCaseID.DefaultValue);
    }
    // UserId0 is shown in the UserId1 link button.
    if (DataSource.UserId0Specified) {
      string formattedValue = DataSource.Format(BaseBugsSummaryTable.UserId0);
      this.UserId1.Text = formattedValue;
    } else {
      this.UserId1.Text = BaseBugsSummaryTable.UserId0.Format(BaseBugsSummaryTable.UserId0.DefaultValue);
    }
    // setup IsNewRecord variable so we can use it on the UI.
    this.IsNewRecord = true;
    // A record already stored in the database takes the row out of new-record mode and stores its
    // key, so later postbacks can reload it through LoadData and Delete can find it.
    if (((BaseRecord)DataSource).IsCreated)
    {
      this.IsNewRecord = false;
      this.RecordUniqueId = DataSource.GetID().ToXmlString();
    }
  }

  /// <summary>
  /// Saves the row's record after a concurrency check. LoadData replaces DataSource with the
  /// current database copy; if that copy's checksum differs from the one captured at the first
  /// bind, the save is refused with the localized Err:RecChangedByOtherUser message. Validate and
  /// GetUIData are then called in that order. The record is saved only when some value changed, and
  /// a save also flags the parent table control to reload.
  /// </summary>
  public virtual void SaveData()
  {
    LoadData();

    // Check if the record is new or if any of the field values differ from the actual database values.
    
    if (DataSource.GetCheckSumValue() != null && CheckSum != null && CheckSum != DataSource.GetCheckSumValue().Value) {
      throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "velnelio")); 
    }

    Validate();
    GetUIData();
    
    if (((BaseRecord)DataSource).IsAnyValueChanged)
    {
      ((BaseRecord)DataSource).Save();
      // Update the parent tableControl's refresh flag so that the main grid will rebind.
      ((BugsSummaryTableControl)(BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "BugsSummaryTableControl"))).DataChanged = true;
      ((BugsSummaryTableControl)(BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "BugsSummaryTableControl"))).ResetData = true;
    }
    // These flags are set even when nothing was saved, so the row still reloads and rebinds in
    // Control_PreRender.
    DataChanged = true;
    ResetData = true;
    // Reset The CheckSum, because the record now has changed.
    CheckSum = "";
  }


  /// <summary>
  /// Empty here. SaveData calls it after Validate and before checking IsAnyValueChanged, so an
  /// override that copies input values into DataSource decides what gets saved.
  /// </summary>
  public virtual void GetUIData()
  {
    
  }

  /// <summary>
  /// Returns null, so this row adds no filter of its own.
  /// </summary>
  public virtual WhereClause CreateWhereClause()
  {
    return null;

  }
    
  /// <summary>
  /// Empty here. SaveData calls it before GetUIData, so an override that throws stops the save
  /// before any value is read from the UI.
  /// </summary>
  public virtual void Validate()
  {

  }

  /// <summary>
  /// Deletes the stored record by the key in RecordUniqueId and flags the parent
  /// BugsSummaryTableControl to reload its grid. A row still in new-record mode has nothing to
  /// delete and returns at once.
  /// </summary>
  public virtual void Delete()
  {
    if (IsNewRecord) {
      return;
    }

    // Perform the actual delete
    KeyValue pk = KeyValue.XmlToKey(RecordUniqueId);
    BaseBugsSummaryTable.DeleteRecord(pk);

    // Update the parent tableControl's refresh flag so that the main grid will rebind.
    ((BugsSummaryTableControl)(BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "BugsSummaryTableControl"))).DataChanged = true;
    ((BugsSummaryTableControl)(BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "BugsSummaryTableControl"))).ResetData = true;
  
  }

  /// <summary>
  /// Runs after the click handlers, so a save flagged during event processing shows in the rendered
  /// row. The reload happens inside a DbUtils transaction and is skipped when an earlier handler
  /// set ErrorOnPage. Any exception is shown as a script alert under the BUTTON_CLICK_MESSAGE key
  /// instead of failing the page.
  /// </summary>
  private void Control_PreRender(object sender, System.EventArgs e)
  { 
        try {
          DbUtils.StartTransaction();

      
          if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
            LoadData();
            DataBind();
          }

        } catch (Exception ex) {
          BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        } finally {
          DbUtils.EndTransaction();
        }

  }

  
  #endregion


  #region Store view state data for the controls that need data re-binding when paging

  
  /// <summary>
  /// Restores the values written by SaveViewState. Each is applied only when a non-empty string was
  /// stored, so a missing entry keeps the field's default: IsNewRecord stays true and CheckSum
  /// stays null.
  /// </summary>
  protected override void LoadViewState(object savedState)
  {
    base.LoadViewState(savedState);

    string isNewRecord = (string)this.ViewState["IsNewRecord"];
    if (isNewRecord != null && isNewRecord.Length > 0) {
      this.IsNewRecord = Boolean.Parse(isNewRecord);
    }
    
    string cs = (string)this.ViewState["CheckSum"];
    if (cs != null && cs.Length > 0) {
      this.CheckSum = cs;
    }
  }

  
  /// <summary>
  /// IsNewRecord is stored as text and CheckSum as is. Both entries must be written before
  /// base.SaveViewState serializes the view state, or they would not reach the next postback.
  /// </summary>
  protected override object SaveViewState()
  {
    this.ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
    this.ViewState["CheckSum"] = this.CheckSum;
    return base.SaveViewState();
  }

  #endregion


  
  /// <summary>
  /// Redirects to the add page. The {PK} token in the URL is filled in from this row's record,
  /// first by this control's ModifyRedirectUrl and then by the page's. A failure while building the
  /// URL, such as having no record, rolls back, sets ErrorOnPage, shows a script alert and cancels
  /// the redirect.
  /// </summary>
  public virtual void BugsSummaryRowCopyButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {

    string url = "../BugsSummary/AddBugsSummaryPage.aspx?BugsSummary={PK}";

    bool shouldRedirect = true;
    string keyValue = null;

    try {
      DbUtils.StartTransaction();

      
      url = ModifyRedirectUrl(url, "", false);
      url = Page.ModifyRedirectUrl(url, "", false);
      Page.CommitTransaction(sender);
    } catch (Exception ex) {
      Page.RollBackTransaction(sender);
      shouldRedirect = false;
      this.Page.ErrorOnPage = true;
      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    } finally {
      DbUtils.EndTransaction();
    }

    // Response.Redirect is called outside the try block, so the ThreadAbortException it raises is
    // not caught and reported as an error, and the transaction has already ended.
    // ShouldSaveControlsToSession is set before redirecting.
    if (shouldRedirect) 
    {
      Page.ShouldSaveControlsToSession = true;
      Page.Response.Redirect(url);
    }
    else 
    {
      if (keyValue != null && !shouldRedirect) 
      {
        Page.ShouldSaveControlsToSession = true;
        this.Page.CloseWindow(true);
      }
    }
  }

  /// <summary>
  /// Deletes the row's record inside a transaction. The delete is skipped when Page.IsPageRefresh
  /// is set, so a repeated request does not run it again. Errors roll back, set ErrorOnPage and
  /// show a script alert.
  /// </summary>
  public virtual void BugsSummaryRowDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {

    try {
      DbUtils.StartTransaction();

      
      if (!this.Page.IsPageRefresh) {
        this.Delete();
      }

      Page.CommitTransaction(sender);
    } catch (Exception ex) {
      Page.RollBackTransaction(sender);
      this.Page.ErrorOnPage = true;
      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    } finally {
      DbUtils.EndTransaction();
    }

  }

  /// <summary>
  /// Same flow as the copy button, with the edit page for this row's record as the target.
  /// </summary>
  public virtual void BugsSummaryRowEditButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {

    string url = "../BugsSummary/EditBugsSummaryPage.aspx?BugsSummary={PK}";

    bool shouldRedirect = true;
    string keyValue = null;

    try {
      DbUtils.StartTransaction();

      
      url = ModifyRedirectUrl(url, "", false);
      url = Page.ModifyRedirectUrl(url, "", false);
      Page.CommitTransaction(sender);
    } catch (Exception ex) {
      Page.RollBackTransaction(sender);
      shouldRedirect = false;
      this.Page.ErrorOnPage = true;
      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    } finally {
      DbUtils.EndTransaction();
    }

    if (shouldRedirect) 
    {
      Page.ShouldSaveControlsToSession = true;
      Page.Response.Redirect(url);
    }
    else 
    {
      if (keyValue != null && !shouldRedirect) 
      {
        Page.ShouldSaveControlsToSession = true;
        this.Page.CloseWindow(true);
      }
    }
  }

  /// <summary>
  /// Same flow as the copy button, with the show page for this row's record as the target.
  /// </summary>
  public virtual void BugsSummaryRowViewButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {

    string url = "../BugsSummary/ShowBugsSummaryPage.aspx?BugsSummary={PK}";

    bool shouldRedirect = true;
    string keyValue = null;

    try {
      DbUtils.StartTransaction();

      
      url = ModifyRedirectUrl(url, "", false);
      url = Page.ModifyRedirectUrl(url, "", false);
      Page.CommitTransaction(sender);
    } catch (Exception ex) {
      Page.RollBackTransaction(sender);
      shouldRedirect = false;
      this.Page.ErrorOnPage = true;
      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    } finally {
      DbUtils.EndTransaction();
    }

    if (shouldRedirect) 
    {
      Page.ShouldSaveControlsToSession = true;
      Page.Response.Redirect(url);
    }
    else 
    {
      if (keyValue != null && !shouldRedirect) 
      {
        Page.ShouldSaveControlsToSession = true;
        this.Page.CloseWindow(true);
      }
    }
  }

  /// <summary>
  /// Redirects to the users page for the key named by the FK_BugsSummary_Assigned_toT token. The
  /// token is resolved by ModifyRedirectUrl from this row's record, as {PK} is for the row buttons,
  /// and a failure cancels the redirect in the same way.
  /// </summary>
  public virtual void Assigned_Click(object sender, System.EventArgs args)
  {

    string url = "../Users/ShowUsersPage.aspx?Users={BugsSummaryTableControlRow:FK:FK_BugsSummary_Assigned_toT}";

    bool shouldRedirect = true;
    string keyValue = null;

    try {
      DbUtils.StartTransaction();

      
      url = ModifyRedirectUrl(url, "", false);
      url = Page.ModifyRedirectUrl(url, "", false);
      Page.CommitTransaction(sender);
    } catch (Exception ex) {
      Page.RollBackTransaction(sender);
      shouldRedirect = false;
      this.Page.ErrorOnPage = true;
      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    } finally {
      DbUtils.EndTransaction();
    }

    if (shouldRedirect) 
    {
      Page.ShouldSaveControlsToSession = true;
      Page.Response.Redirect(url);
    }
    else 
    {
      if (keyValue != null && !shouldRedirect) 
      {
        Page.ShouldSaveControlsToSession = true;
        this.Page.CloseWindow(true);
      }
    }
  }

  /// <summary>
  /// Same flow as Assigned_Click, using the FK_BugsSummary_Fixed_By token for the users page.
  /// </summary>
  public virtual void FixedBy_Click(object sender, System.EventArgs args)
  {

    string url = "../Users/ShowUsersPage.aspx?Users={BugsSummaryTableControlRow:FK:FK_BugsSummary_Fixed_By}";

    bool shouldRedirect = true;
    string keyValue = null;

    try {
      DbUtils.StartTransaction();

      
      url = ModifyRedirectUrl(url, "", false);
      url = Page.ModifyRedirectUrl(url, "", false);
      Page.CommitTransaction(sender);
    } catch (Exception ex) {
      Page.RollBackTransaction(sender);
      shouldRedirect = false;
      this.Page.ErrorOnPage = true;
      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    } finally {
      DbUtils.EndTransaction();
    }

    if (shouldRedirect) 
    {
      Page.ShouldSaveControlsToSession = true;
      Page.Response.Redirect(url);
    }
    else 
    {
      if (keyValue != null && !shouldRedirect) 
      {
        Page.ShouldSaveControlsToSession = true;
        this.Page.CloseWindow(true);
      }
    }
  }

  /// <summary>
  /// Same flow, redirecting to the priority level page through the FK_BugsSummary_PriorityID token.
  /// </summary>
  public virtual void PriorityID_Click(object sender, System.EventArgs args)
  {

    string url = "../PriorityLevel/ShowPriorityLevelPage.aspx?PriorityLevel={BugsSummaryTableControlRow:FK:FK_BugsSummary_PriorityID}";

    bool shouldRedirect = true;
    string keyValue = null;

    try {
      DbUtils.StartTransaction();

      
      url = ModifyRedirectUrl(url, "", false);
      url = Page.ModifyRedirectUrl(url, "", false);
      Page.CommitTransaction(sender);
    } catch (Exception ex) {
      Page.RollBackTransaction(sender);
      shouldRedirect = false;
      this.Page.ErrorOnPage = true;
      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    } finally {
      DbUtils.EndTransaction();
    }

    if (shouldRedirect) 
    {
      Page.ShouldSaveControlsToSession = true;
      Page.Response.Redirect(url);
    }
    else 
    {
      if (keyValue != null && !shouldRedirect) 
      {
        Page.ShouldSaveControlsToSession = true;
        this.Page.CloseWindow(true);
      }
    }
  }

  /// <summary>
  /// Same flow, redirecting to the status page through the FK_BugsSummary_Status token.
  /// </summary>
  public virtual void StatusID_Click(object sender, System.EventArgs args)
  {

    string url = "../Status/ShowStatusPage.aspx?Status={BugsSummaryTableControlRow:FK:FK_BugsSummary_Status}";

    bool shouldRedirect = true;
    string keyValue = null;

    try {
      DbUtils.StartTransaction();

      
      url = ModifyRedirectUrl(url, "", false);
      url = Page.ModifyRedirectUrl(url, "", false);
      Page.CommitTransaction(sender);
    } catch (Exception ex) {
      Page.RollBackTransaction(sender);
      shouldRedirect = false;
      this.Page.ErrorOnPage = true;
      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    } finally {
      DbUtils.EndTransaction();
    }

    if (shouldRedirect) 
    {
      Page.ShouldSaveControlsToSession = true;
      Page.Response.Redirect(url);
    }
    else 
    {
      if (keyValue != null && !shouldRedirect) 
      {
        Page.ShouldSaveControlsToSession = true;
        this.Page.CloseWindow(true);
      }
    }
  }

  /// <summary>
  /// Same flow, redirecting to the task page through the FK_BugsSummary_TaskID token.
  /// </summary>
  public virtual void TaskID_Click(object sender, System.EventArgs args)
  {

    string url = "../Task/ShowTaskPage.aspx?Task={BugsSummaryTableControlRow:FK:FK_BugsSummary_TaskID}";

    bool shouldRedirect = true;
    string keyValue = null;

    try {
      DbUtils.StartTransaction();

      
      url = ModifyRedirectUrl(url, "", false);
      url = Page.ModifyRedirectUrl(url, "", false);
      Page.CommitTransaction(sender);
    } catch (Exception ex) {
      Page.RollBackTransaction(sender);
      shouldRedirect = false;
      this.Page.ErrorOnPage = true;
      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    } finally {
      DbUtils.EndTransaction();
    }

    if (shouldRedirect) 
    {
      Page.ShouldSaveControlsToSession = true;
      Page.Response.Redirect(url);
    }
    else 
    {
      if (keyValue != null && !shouldRedirect) 
      {
        Page.ShouldSaveControlsToSession = true;
        this.Page.CloseWindow(true);
      }
    }
  }

  /// <summary>
  /// Same flow, redirecting to the test cases page through the FK_BugsSummary_TestCaseID token.
  /// </summary>
  public virtual void TestCaseID_Click(object sender, System.EventArgs args)
  {

    string url = "../TestCases/ShowTestCasesPage.aspx?TestCases={BugsSummaryTableControlRow:FK:FK_BugsSummary_TestCaseID}";

    bool shouldRedirect = true;
    string keyValue = null;

    try {
      DbUtils.StartTransaction();

      
      url = ModifyRedirectUrl(url, "", false);
      url = Page.ModifyRedirectUrl(url, "", false);
      Page.CommitTransaction(sender);
    } catch (Exception ex) {
      Page.RollBackTransaction(sender);
      shouldRedirect = false;
      this.Page.ErrorOnPage = true;
      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    } finally {
      DbUtils.EndTransaction();
    }

    if (shouldRedirect) 
    {
      Page.ShouldSaveControlsToSession = true;
      Page.Response.Redirect(url);
    }
    else 
    {
      if (keyValue != null && !shouldRedirect) 
      {
        Page.ShouldSaveControlsToSession = true;
        this.Page.CloseWindow(true);
      }
    }
  }

  /// <summary>
  /// Same flow, redirecting to the users page through the FK_BugsSummary_UserID token.
  /// </summary>
  public virtual void UserId1_Click(object sender, System.EventArgs args)
  {

    string url = "../Users/ShowUsersPage.aspx?Users={BugsSummaryTableControlRow:FK:FK_BugsSummary_UserID}";

    bool shouldRedirect = true;
    string keyValue = null;

    try {
      DbUtils.StartTransaction();

      
      url = ModifyRedirectUrl(url, "", false);
      url = Page.ModifyRedirectUrl(url, "", false);
      Page.CommitTransaction(sender);
    } catch (Exception ex) {
      Page.RollBackTransaction(sender);
      shouldRedirect = false;
      this.Page.ErrorOnPage = true;
      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    } finally {
      DbUtils.EndTransaction();
    }

    if (shouldRedirect) 
    {
      Page.ShouldSaveControlsToSession = true;
      Page.Response.Redirect(url);
    }
    else 
    {
      if (keyValue != null && !shouldRedirect) 
      {
        Page.ShouldSaveControlsToSession = true;
        this.Page.CloseWindow(true);
      }
    }
  }

  
  /// <summary>
  /// Starts true and is recomputed in DataBind. It is kept in view state so Delete can tell on a
  /// postback whether a stored record exists.
  /// </summary>
  private bool _IsNewRecord = true;
  public virtual bool IsNewRecord { 
    get {
      return(this._IsNewRecord);        
  }
    set {
      this._IsNewRecord = value;
    }
  }
        
  
  /// <summary>
  /// Checksum of the record as first bound. It is kept in view state and compared in SaveData.
  /// </summary>
  private string _checkSum;
  public virtual string CheckSum { 
    get {
      return(this._checkSum);
    }
    set {
      this._checkSum = value;
    }
  }

  
  private int _TotalPages = 0;

  public virtual int TotalPages { 
    get {
      return this._TotalPages;
    }
    set {
      this._TotalPages = value;
    }
  }
  private int _PageIndex = 0;

  public virtual int PageIndex { 
    get {
      return this._PageIndex;
    }
    set {
      this._PageIndex = value;
    }
  }
  private bool _DisplayLastPage = false;

  public virtual bool DisplayLastPage { 
    get {
      return this._DisplayLastPage;
    }
    set {
      this._DisplayLastPage = value;
    }
  }

  /// <summary>
  /// Each accessor searches this row's control tree by ID on every call and casts the result, so
  /// the ID and control type in the markup must match the ones declared here.
  /// </summary>
  public System.Web.UI.WebControls.LinkButton Assigned
  {
    get {
      return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "Assigned");
    }
  }

  public System.Web.UI.WebControls.CheckBox BugsSummaryRecordRowSelection
  {
    get {
      return (System.Web.UI.WebControls.CheckBox)MiscUtils.FindControlRecursively(this, "BugsSummaryRecordRowSelection");
    }
  }

  public System.Web.UI.WebControls.ImageButton BugsSummaryRowCopyButton
  {
    get {
      return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "BugsSummaryRowCopyButton");
    }
  }

  public System.Web.UI.WebControls.ImageButton BugsSummaryRowDeleteButton
  {
    get {
      return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "BugsSummaryRowDeleteButton");
    }
  }

  public System.Web.UI.WebControls.ImageButton BugsSummaryRowEditButton
  {
    get {
      return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "BugsSummaryRowEditButton");
    }
  }

  public System.Web.UI.WebControls.ImageButton BugsSummaryRowViewButton
  {
    get {
      return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "BugsSummaryRowViewButton");
    }
  }

  public System.Web.UI.WebControls.Literal Date1
  {
    get {
      return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "Date1");
    }
  }

  public System.Web.UI.WebControls.Literal Description
  {
    get {
      return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "Description");
    }
  }

  public System.Web.UI.WebControls.Literal Environment
  {
    get {
      return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "Environment");
    }
  }

  public System.Web.UI.WebControls.LinkButton FixedBy
  {
    get {
      return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "FixedBy");
    }
  }

  public System.Web.UI.WebControls.Image ImageAttachment
  {
    get {
      return (System.Web.UI.WebControls.Image)MiscUtils.FindControlRecursively(this, "ImageAttachment");
    }
  }

  public System.Web.UI.WebControls.Literal Note
  {
    get {
      return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "Note");
    }
  }

  public System.Web.UI.WebControls.LinkButton PriorityID
  {
    get {
      return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "PriorityID");
    }
  }

  public System.Web.UI.WebControls.LinkButton StatusID
  {
    get {
      return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "StatusID");
    }
  }

  public System.Web.UI.WebControls.Literal StepsToReproduce
  {
    get {
      return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "StepsToReproduce");
    }
  }

  public System.Web.UI.WebControls.LinkButton TaskID
  {
    get {
      return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "TaskID");
    }
  }

  public System.Web.UI.WebControls.LinkButton TestCaseID
  {
    get {
      return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "TestCaseID");
    }
  }

  public System.Web.UI.WebControls.LinkButton UserId1
  {
    get {
      return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "UserId1");
    }
  }

    #region Helper Properties
  
  /// <summary>
  /// Resolves the braced tokens in url from this row's record. Errors from GetRecord are ignored,
  /// so the only failure reported is the localized Err:RecDataSrcNotInitialized message. It is
  /// raised when the URL contains '{' and no record was found; a URL without braces passes through
  /// with a null record.
  /// </summary>
  public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
  {
    BugsSummaryRecord rec = null;

    try {
      rec = GetRecord();
    } catch (Exception) {}
   
    if (rec == null && url.IndexOf("{") >= 0) {
      // Localization.
      throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "velnelio"));
    }

    return ModifyRedirectUrl(url, arg, rec, bEncrypt);
  }
    
  
  /// <summary>
  /// Uses the record already bound if there is one, and otherwise loads it by RecordUniqueId. With
  /// neither, it throws the localized Err:RetrieveRec message, which ModifyRedirectUrl catches. An
  /// empty RecordUniqueId is not null, so it goes on to the table lookup rather than to the throw.
  /// </summary>
  public BugsSummaryRecord GetRecord()
  {
    
    if (DataSource != null) {
      return DataSource;
    }

    if (RecordUniqueId != null)
    {
      return BaseBugsSummaryTable.GetRecord(RecordUniqueId, true);
    }

    // Localization.
    throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "velnelio"));
  }
  
      /// <summary>
      /// Hides the base Page property with the application page type, so members such as
      /// ErrorOnPage, Encrypt and the transaction helpers can be used directly. The cast throws an
      /// InvalidCastException if the row sits on a page of another type.
      /// </summary>
      public new BaseApplicationPage Page
      {
        get { return ((BaseApplicationPage)base.Page); }
      }
    
    #endregion  
    }
  

  #endregion

}
