/*
 * Code-behind for a page that edits one Roles record through RolesRecordControl and has Save and
 * Cancel buttons. The constructor hooks Init and Load. Init attaches the button clicks. Load
 * authorizes the user, then loads and binds data on the first request or when a
 * ChildWindowPostBack arrives. Save runs the control's SaveData inside a DbUtils transaction, then
 * either redirects back or, when the query string carries Target, hands the saved record's id and
 * display value to a registered script and closes the window. Two static page methods return popup
 * data for a field value or an image.
 */
using System;
using System.Data;
using System.Drawing.Imaging;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.Profile;
using System.Web.Configuration;
using System.Web.Security;
using System.Web.SessionState;
using System.Security;
using System.Security.Principal;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Xml.Xsl;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Web.UI.WebControls;
using BaseClasses.Configuration;
using BaseClasses.Security;
using BaseClasses.Resources;
using BaseClasses.Utils;
using velnelio;
using System.Web.Services;
using Sample.Web.UI.Compatibility;

namespace velnelio.UI
{
#region "Section 1: Place your customizations here."

public partial class EditRolesPage 
        : BaseApplicationPage
{
    /// <summary>
    /// Runs Initialize from Section 2 so the Init and Load handlers are attached before the page
    /// lifecycle starts; without it neither Page_Load nor the button wiring would ever run.
    /// </summary>
    public EditRolesPage()
    {
        this.Initialize();
    }

    /// <summary>
    /// Page_Load calls this only on the first request; it forwards to LoadData_Base, which loads
    /// and binds inside a transaction.
    /// </summary>
    public void LoadData()
    {
        this.LoadData_Base();
    }

    /// <summary>
    /// Page method callable from client script; it forwards its arguments unchanged to
    /// GetRecordFieldValue_Base, which authorizes the call before reading data.
    /// </summary>
    [WebMethod]
    public static object[] GetRecordFieldValue(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
        return GetRecordFieldValue_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
    }

    /// <summary>
    /// Page method that forwards unchanged to GetImage_Base, which builds an image tag rather than
    /// reading the field itself.
    /// </summary>
    [WebMethod]
    public static object[] GetImage(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
        return GetImage_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
    }

    /// <summary>
    /// Attached to SaveButton's inner Button during Init; the save, commit and navigation logic all
    /// live in SaveButton_Click_Base.
    /// </summary>
    public void SaveButton_Click(object sender, EventArgs args)
    {
        this.SaveButton_Click_Base(sender, args);
    }

    /// <summary>
    /// Attached to CancelButton's inner Button during Init; CancelButton_Click_Base only decides
    /// how to leave the page.
    /// </summary>
    public void CancelButton_Click(object sender, EventArgs args)
    {
        this.CancelButton_Click_Base(sender, args);
    }
}

#endregion

#region "Section 2: Do not modify this section."

public partial class EditRolesPage
{
    /// <summary>
    /// Each protected field is assigned by ASP.NET to the markup control with the same ID, so
    /// renaming a field without renaming its control leaves it null and any handler using it will
    /// throw.
    /// </summary>
    protected System.Web.UI.WebControls.Literal PageTitle;
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected BaseClasses.Web.UI.WebControls.ScrollCoordinates ScrollCoordinates;
    protected BaseClasses.Web.UI.WebControls.BasePageSettings PageSettings;
    protected System.Web.UI.ScriptManager scriptManager1;
    protected Header PageHeader;
    protected Menu MenuV;
    protected System.Web.UI.UpdateProgress RolesRecordControlUpdateProgress;
    protected System.Web.UI.WebControls.Literal RolesTitle;
    protected System.Web.UI.WebControls.Literal RoleLabel;
    protected System.Web.UI.WebControls.TextBox Role;
    protected BaseClasses.Web.UI.WebControls.TextBoxMaxLengthValidator RoleTextBoxMaxLengthValidator;
    protected System.Web.UI.WebControls.Literal UserIDLabel;
    protected System.Web.UI.WebControls.DropDownList UserId1;
    protected FvLlsHyperLink UserId1FvLlsHyperLink;
    protected Sample.Web.UI.Compatibility.RequiredFieldValidator UserId1RequiredFieldValidator;
    protected System.Web.UI.WebControls.ImageButton UserId1AddRecordLink;
    protected velnelio.UI.Controls.EditRolesPage.RolesRecordControl RolesRecordControl;
    protected System.Web.UI.UpdatePanel RolesRecordControlUpdatePanel;
    protected ThemeButton SaveButton;
    protected ThemeButton CancelButton;
    protected Footer PageFooter;
    protected Sample.Web.UI.Compatibility.ValidationSummary ValidationSummary1;
    protected System.Web.UI.HtmlControls.HtmlForm Form1;
    protected System.Web.UI.HtmlControls.HtmlGenericControl Body1;

    private void Initialize()
    {
        this.Init += new EventHandler(Page_InitializeEventHandlers);
        this.Load += new EventHandler(Page_Load);
    }

    /// <summary>
    /// Click handlers must be attached during Init, before a postback raises control events;
    /// attached any later, Save and Cancel clicks would do nothing.
    /// </summary>
    protected virtual void Page_InitializeEventHandlers(object sender, EventArgs e)
    {
        this.SaveButton.Button.Click += new EventHandler(SaveButton_Click);
        this.CancelButton.Button.Click += new EventHandler(CancelButton_Click);
    }

    /// <summary>
    /// Authorization comes first, so an unauthorized user never reaches data loading.
    /// </summary>
    protected virtual void Page_Load(object sender, EventArgs e)
    {
        this.Authorize(this.GetAuthorizedRoles());

        // On the first request the validation summary header is read from the velnelio resources
        // and data is loaded; the return keeps the postback branch from also running.
        if (!this.IsPostBack)
        {
            this.ValidationSummary1.HeaderText = GetResourceValue("ValidationSummaryHeaderText", "velnelio");
            this.LoadData();
            return;
        }

        // __EVENTTARGET is the form field naming what raised the postback; a ChildWindowPostBack
        // reloads RolesRecordControl and rebinds the page in its own transaction, and an error
        // becomes a client alert instead of an exception.
        if (this.Request["__EVENTTARGET"] == "ChildWindowPostBack")
        {
            try
            {
                DbUtils.StartTransaction();
                this.RolesRecordControl.LoadData();
                this.DataBind();
            }
            catch (Exception ex)
            {
                MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }
    }

    /// <summary>
    /// Authorizes the caller, reads one column of one record by table name and id, and HTML-encodes
    /// it. The array is title, content, persist, width, height, scrollbar: width comes before
    /// height, the reverse of the parameter order, and a client reading by index depends on that
    /// order.
    /// </summary>
    public static object[] GetRecordFieldValue_Base(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
        AuthorizePageMethod();
        string content = NetUtils.EncodeStringForHtmlDisplay(MiscUtils.GetFieldData(tableName, recordID, columnName));
        return new object[] { title, content, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar };
    }

    public static object[] GetImage_Base(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
        // Each part is URL-encoded; for table Roles, column Role and record 7 the src is
        // ../Shared/ExportFieldValue.aspx?Table=Roles&Field=Role&Record=7. The array keeps the
        // layout of GetRecordFieldValue_Base.
        string content = "<IMG src =\"../Shared/ExportFieldValue.aspx?Table=" + HttpUtility.UrlEncode(tableName) + "&Field=" + HttpUtility.UrlEncode(columnName) + "&Record=" + HttpUtility.UrlEncode(recordID) + "\"/>";
        return new object[] { title, content, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar };
    }

    /// <summary>
    /// Loads and binds only on the first request. Both IsPostBack checks must stay in step, or
    /// EndTransaction would run without a matching StartTransaction.
    /// </summary>
    public void LoadData_Base()
    {
        try
        {
            if (!this.IsPostBack)
            {
                DbUtils.StartTransaction();
                this.RolesRecordControl.LoadData();
                this.DataBind();
            }
        }
        catch (Exception ex)
        {
            // The error is shown as a client alert keyed Page_Load_Error_Message and is not
            // rethrown, so the page still renders.
            MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
        }
        finally
        {
            if (!this.IsPostBack)
            {
                DbUtils.EndTransaction();
            }
        }
    }

    /// <summary>
    /// Saves inside a transaction, then chooses where to go. With no Target it redirects back. With
    /// a Target it registers a script with the saved record's id and display value, then closes the
    /// window. Any exception rolls back, keeps the user on the page and shows an alert.
    /// </summary>
    public void SaveButton_Click_Base(object sender, EventArgs args)
    {
        bool shouldRedirect = true;
        string target = null;

        try
        {
            DbUtils.StartTransaction();

            // When IsPageRefresh is true the save is skipped, but the commit and the navigation
            // below still run.
            if (!this.IsPageRefresh)
            {
                this.RolesRecordControl.SaveData();
            }

            this.CommitTransaction(sender);

            target = this.Page.Request.QueryString["Target"];
            if (target != null)
            {
                string displayFieldName = this.Page.Request.QueryString["DFKA"];
                if (this.RolesRecordControl != null && this.RolesRecordControl.DataSource != null)
                {
                    string recordId = this.RolesRecordControl.DataSource.RoleID.ToString();
                    // DFKA from the query string is resolved as a column by GetByAnyName, and that
                    // column's value on the saved record becomes the display value.
                    object displayObject = this.RolesRecordControl.DataSource.GetValue(this.RolesRecordControl.DataSource.TableAccess.TableDefinition.ColumnList.GetByAnyName(displayFieldName));
                    string displayValue = displayObject == null ? null : displayObject.ToString();
                    // A null column value falls back to the id; for a saved role with RoleID 12
                    // and a null display column, recordId and displayValue are both "12".
                    if (displayValue == null)
                    {
                        displayValue = recordId;
                    }
                    MiscUtils.RegisterAddButtonScript(this, target, recordId, displayValue);
                }
                // Set even when there is no data source, so a request with Target never redirects
                // and reaches CloseWindow instead.
                shouldRedirect = false;
            }
        }
        catch (Exception ex)
        {
            // Rolls back, cancels the redirect and sets ErrorOnPage; the exception message goes to
            // a client alert.
            this.RollBackTransaction(sender);
            shouldRedirect = false;
            this.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
            // Runs on success and failure alike, pairing with the StartTransaction above.
            DbUtils.EndTransaction();
        }

        // Navigation happens only after the transaction has ended.
        if (shouldRedirect)
        {
            this.ShouldSaveControlsToSession = true;
            this.RedirectBack();
        }
        else if (target != null)
        {
            this.ShouldSaveControlsToSession = true;
            this.CloseWindow(true);
        }
    }

    /// <summary>
    /// Saves nothing; it only chooses between redirecting back and, when the query string carries
    /// Target, closing the window.
    /// </summary>
    public void CancelButton_Click_Base(object sender, EventArgs args)
    {
        bool shouldRedirect = true;
        string target = null;

        try
        {
            target = this.Page.Request.QueryString["Target"];
            if (target != null)
            {
                shouldRedirect = false;
            }
        }
        catch (Exception ex)
        {
            shouldRedirect = false;
            this.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }

        if (shouldRedirect)
        {
            this.ShouldSaveControlsToSession = true;
            this.RedirectBack();
        }
        else if (target != null)
        {
            this.ShouldSaveControlsToSession = true;
            this.CloseWindow(true);
        }
    }
}

#endregion

}
