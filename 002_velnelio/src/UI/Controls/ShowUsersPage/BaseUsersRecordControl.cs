/*
 * Shows one user record read-only and offers an edit button. LoadData takes the user from the key
 * saved in view state or, failing that, from the "Users" query-string value, which
 * CreateWhereClause turns into a where clause. DataBind writes seven fields into literals through
 * BindLiteral and masks the password. PreRender reruns LoadData and DataBind inside a transaction
 * when a refresh or flag asks for it, and the edit button redirects with the record's key filled
 * into the URL.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Data;
using velnelio.Business;

namespace velnelio.UI.Controls.ShowUsersPage
{
  // Base class for the UsersRecordControl control on the ShowUsersPage page: shows the user
  // named by the "Users" URL parameter. Do not modify this class. Instead override any method
  // in UsersRecordControl.
  public class BaseUsersRecordControl : BaseApplicationRecordControl
  {
    public BaseUsersRecordControl()
    {
      this.Init += new EventHandler(Control_Init);
      this.PreRender += new EventHandler(Control_PreRender);
    }

    protected virtual void Control_Init(object sender, System.EventArgs e)
    {
      this.UsersDialogEditButton.Click += new ImageClickEventHandler(this.UsersDialogEditButton_Click);
    }

    #region Properties

    public virtual bool IsNewRecord
    {
      get { return this._IsNewRecord; }
      set { this._IsNewRecord = value; }
    }
    private bool _IsNewRecord = true;

    /// <summary>
    /// DataChanged and ResetData are not kept in view state and nothing in this class sets them, so
    /// each request starts with both false.
    /// </summary>
    public virtual bool DataChanged
    {
      get { return this._DataChanged; }
      set { this._DataChanged = value; }
    }
    private bool _DataChanged = false;

    public virtual bool ResetData
    {
      get { return this._ResetData; }
      set { this._ResetData = value; }
    }
    private bool _ResetData = false;

    public UsersRecord DataSource
    {
      get { return this._DataSource; }
      set { this._DataSource = value; }
    }
    private UsersRecord _DataSource = null;

    /// <summary>
    /// Stored in ViewState under its own key. DataBind writes it once a record that exists has been
    /// bound.
    /// </summary>
    public string RecordUniqueId
    {
      get { return (string)this.ViewState["BaseUsersRecordControl_Rec"]; }
      set { this.ViewState["BaseUsersRecordControl_Rec"] = value; }
    }

    public BaseApplicationPage Page
    {
      get { return ((BaseApplicationPage)base.Page); }
    }

    #endregion

    // To customize, override this method in UsersRecordControl.
    public virtual void LoadData()
    {
      // A key kept in view state from an earlier bind takes priority over the URL.
      if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
      {
        this.DataSource = UsersTable.GetRecord(this.RecordUniqueId, true);
        return;
      }

      WhereClause wc = CreateWhereClause();
      // A null clause, or one with RunQuery false, yields a new, empty UsersRecord instead of a
      // lookup.
      if (wc == null || !wc.RunQuery)
      {
        this.DataSource = new UsersRecord();
        return;
      }

      // Only the first match is used, and it is fetched again by its own key. No match throws the
      // "Err:NoRecRetrieved" text.
      UsersRecord[] recList = UsersTable.GetRecords(wc, null, 0, 2);
      if (recList.Length == 0)
      {
        throw new Exception(Page.GetResourceValue("Err:NoRecRetrieved", "velnelio"));
      }
      this.DataSource = UsersTable.GetRecord(recList[0].GetID().ToXmlString(), true);
    }

    // To customize, override this method in UsersRecordControl.
    public override void DataBind()
    {
      base.DataBind();

      if (this.DataSource == null)
      {
        return;
      }

      // Each field goes through BindLiteral; the UserName1 literal shows the UserName0 column.
      this.BindLiteral(this.RegistrationDate, this.DataSource.RegistrationDateSpecified, UsersTable.RegistrationDate);
      this.BindLiteral(this.UserName1, this.DataSource.UserName0Specified, UsersTable.UserName0);
      this.BindLiteral(this.Password, this.DataSource.PasswordSpecified, UsersTable.Password);
      // A stored password is replaced by eight asterisks after binding, so its value is not
      // written to the page. An unset one shows the column default.
      if (this.DataSource.PasswordSpecified) this.Password.Text = "********";
      this.BindLiteral(this.FirstName, this.DataSource.FirstNameSpecified, UsersTable.FirstName);
      this.BindLiteral(this.LastName, this.DataSource.LastNameSpecified, UsersTable.LastName);
      this.BindLiteral(this.EmailAddress, this.DataSource.EmailAddressSpecified, UsersTable.EmailAddress);
      this.BindLiteral(this.Role, this.DataSource.RoleSpecified, UsersTable.Role);

      // IsNewRecord and the saved key change only for a record that exists in the table.
      this.IsNewRecord = true;
      if (this.DataSource.IsCreated)
      {
        this.IsNewRecord = false;
        this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
      }
    }

    /// <summary>
    /// For the Literal control, set Text: the formatted, HTML-encoded value (the column default
    /// when the record has none); text of 100 characters or more is cut and gets "...".
    /// </summary>
    protected void BindLiteral(Literal literal, bool specified, BaseColumn col)
    {
      string formattedValue;
      if (specified)
      {
        formattedValue = System.Web.HttpUtility.HtmlEncode(this.DataSource.Format(col));
        // For example, an encoded value of 250 characters becomes its first 100, passed through
        // EncodeStringForHtmlDisplay, plus "..."; 99 characters pass unchanged.
        if (formattedValue != null && formattedValue.Length >= 100)
        {
          formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, 100)) + "...";
        }
      }
      else
      {
        // The default path skips encoding and cutting.
        formattedValue = col.Format(col.DefaultValue);
      }
      if (formattedValue == null || formattedValue.Trim().Length == 0)
      {
        // Blank text becomes "&nbsp;" so the cell is not rendered empty.
        formattedValue = "&nbsp;";
      }
      literal.Text = formattedValue;
    }

    public virtual WhereClause CreateWhereClause()
    {
      // The shared table instance's InnerFilter is cleared first, so no filter set earlier narrows
      // this lookup.
      UsersTable.Instance.InnerFilter = null;
      WhereClause wc = new WhereClause();

      // Get the identifier of the selected item in Post Back URL.
      string recId = Page.Request.QueryString["Users"];
      if (recId == null || recId.Length == 0)
      {
        // A missing or empty "Users" parameter throws, with "{URL}" in the resource text replaced
        // by "Users".
        throw new Exception(Page.GetResourceValue("Err:UrlParamMissing", "velnelio").Replace("{URL}", "Users"));
      }

      // The raw parameter is also kept in the session under "SelectedID".
      HttpContext.Current.Session["SelectedID"] = recId;

      // An XML key has its UserId0 column value extracted. Any other value is compared with
      // UserId0 as given, so "?Users=5" gives UserId0 equals "5".
      if (KeyValue.IsXmlKey(recId))
      {
        KeyValue pkValue = KeyValue.XmlToKey(recId);
        wc.iAND(UsersTable.UserId0, BaseFilter.ComparisonOperator.EqualsTo, pkValue.GetColumnValue(UsersTable.UserId0).ToString());
      }
      else
      {
        wc.iAND(UsersTable.UserId0, BaseFilter.ComparisonOperator.EqualsTo, recId);
      }
      return (wc);
    }

    private void Control_PreRender(object sender, System.EventArgs e)
    {
      // Reloads and rebinds inside a transaction only when the page has no error and a refresh,
      // DataChanged or ResetData asks for it. Exceptions become a script alert, and EndTransaction
      // runs in every case.
      try
      {
        DbUtils.StartTransaction();
        if (!Page.ErrorOnPage && (Page.IsPageRefresh || this.DataChanged || this.ResetData))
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

    // Edit button: goes to the edit page of this user.
    public virtual void UsersDialogEditButton_Click(object sender, ImageClickEventArgs args)
    {
      // {PK} is filled from this record, then the page adjusts the URL. A failure rolls back, sets
      // ErrorOnPage and shows an alert instead of redirecting.
      string url = "../Users/EditUsersPage.aspx?Users={PK}";
      bool success = true;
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
        success = false;
        this.Page.ErrorOnPage = true;
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally
      {
        DbUtils.EndTransaction();
      }
      // The redirect happens only after the transaction has ended.
      if (success)
      {
        this.Page.ShouldSaveControlsToSession = true;
        this.Page.Response.Redirect(url);
      }
    }

    // To customize, override this method in UsersRecordControl.
    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
    {
      // A failed GetRecord is ignored unless the URL contains "{", which then throws the
      // "Err:RecDataSrcNotInitialized" text. Otherwise the overload taking the record builds the
      // URL.
      UsersRecord rec = null;
      try
      {
        rec = this.GetRecord();
      }
      catch (Exception)
      {
      }

      if (rec == null && url.IndexOf("{") >= 0)
      {
        throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "velnelio"));
      }
      return this.ModifyRedirectUrl(url, arg, rec, bEncrypt);
    }

    public UsersRecord GetRecord()
    {
      // Uses the loaded record first, then fetches by the saved key. With neither, it throws the
      // "Err:RetrieveRec" text.
      if (this.DataSource != null)
      {
        return this.DataSource;
      }
      if (this.RecordUniqueId != null)
      {
        return UsersTable.GetRecord(this.RecordUniqueId, true);
      }
      throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "velnelio"));
    }

    #region Controls

    public System.Web.UI.WebControls.ImageButton UsersDialogEditButton
    {
      // Each control is found by ID with a recursive search every time its property is read.
      get { return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "UsersDialogEditButton"); }
    }

    public System.Web.UI.WebControls.Literal RegistrationDate
    {
      get { return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "RegistrationDate"); }
    }

    public System.Web.UI.WebControls.Literal UserName1
    {
      get { return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "UserName1"); }
    }

    public System.Web.UI.WebControls.Literal Password
    {
      get { return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "Password"); }
    }

    public System.Web.UI.WebControls.Literal FirstName
    {
      get { return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "FirstName"); }
    }

    public System.Web.UI.WebControls.Literal LastName
    {
      get { return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "LastName"); }
    }

    public System.Web.UI.WebControls.Literal EmailAddress
    {
      get { return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "EmailAddress"); }
    }

    public System.Web.UI.WebControls.Literal Role
    {
      get { return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "Role"); }
    }

    #endregion
  }

  /// <summary>
  /// This class adds nothing; all behaviour comes from BaseUsersRecordControl.
  /// </summary>
  public class UsersRecordControl : BaseUsersRecordControl
  {
  }
}
