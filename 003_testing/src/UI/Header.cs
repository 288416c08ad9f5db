/*
 * Backs the header user control, which holds a user status label, a sign-in/sign-out link and
 * image button, language and print buttons with dividers, and a skip-navigation link. Every
 * Page_Load, postbacks included, recomputes visibility, text and images from the configured
 * authentication type and from whether CurrentSecurity reports a user. Only the first request
 * prefixes the skip link and binds data. A click on either the sign-in link or the image goes
 * through SignInOutProceed. It sends an anonymous user to the sign-in page, or else logs the
 * current user out and redirects to the signed-out page, inside a transaction. The web methods and
 * LoadData_Base follow the same pattern as the footer.
 */
#region Using directives

using BaseClasses.Data;
using BaseClasses.Utils;
using Shared = testing.UI;
using DataAccessLayer = testing.Data;

using System;
using System.ComponentModel;
using System.Data.OleDb; 
using System.Configuration;
using System.Web;
using System.Web.Profile;
using System.Web.Services;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;

using Microsoft.VisualBasic;
using BaseClasses;
using BaseClasses.Data.SqlProvider;
using testing;
using testing.UI;

#endregion
  
namespace testing.UI
{
#region Header_Class

// Code behind file for the Header.ascx User Control example:
// <example>
// <uc:Header runat="server" id="Header"/>
// </example>

public class Header : BaseApplicationUserControl, IHeader
{
    protected System.Web.UI.WebControls.HyperLink _SkipNavigationLinks;

    protected System.Web.UI.WebControls.Image _PageHeader__Logo;

    protected System.Web.UI.WebControls.Image _LeftImage;

    protected System.Web.UI.WebControls.ImageButton _SignInBarSetLanguageButton;

    protected System.Web.UI.WebControls.Image _Divider1;

    protected System.Web.UI.WebControls.LinkButton _SignIn;

    protected System.Web.UI.WebControls.ImageButton _SIOImage;

    protected System.Web.UI.WebControls.Image _Divider2;

    protected System.Web.UI.WebControls.Image _SignInBarPrintButton;

    protected System.Web.UI.WebControls.Image _Divider3;

    protected System.Web.UI.WebControls.Label _UserStatusLbl;

#region Class Properties
    
    /// <summary>
    /// Typed replacement for the inherited Profile; the cast throws if the context profile is not a
    /// DefaultProfile.
    /// </summary>
    new protected DefaultProfile Profile {get{return (DefaultProfile)this.Context.Profile;}}

    new protected ASP.global_asax ApplicationInstance {get{return (ASP.global_asax)(this.Context.ApplicationInstance);}}

#endregion

#region Web Form Designer Generated Code 
    
    /// <summary>
    /// Attaching Init and Load here guarantees Page_InitializeEventHandlers and Page_Load are
    /// hooked before the framework raises those events.
    /// </summary>
    public Header()
    {
        Initialize();
    }
    
    public void LoadData()
    {
        LoadData_Base();
    }
    
    /// <summary>
    /// Delegates to GetRecordFieldValue_Base; the returned array puts width before height, the
    /// reverse of the parameter order.
    /// </summary>
    [WebMethod] 
    public static object[] GetRecordFieldValue(string tableName, string recordID, string columnName, 
        string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
        return GetRecordFieldValue_Base(tableName, recordID, columnName, 
            title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
    }
  
    [WebMethod] 
    public static object[] GetImage(string tableName, string recordID, string columnName, 
        string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
        return GetImage_Base(tableName, recordID, columnName, 
                    title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
    }
    
    public void SignInBarSetLanguageButton_Click(object sender, ImageClickEventArgs args)
    {
        SignInBarSetLanguageButton_Click_Base(sender, args);
    }
    
    /// <summary>
    /// The image button and the link below both end up in SignInOutProceed, so they behave
    /// identically.
    /// </summary>
    public void SIOImage_Click(object sender, ImageClickEventArgs args)
    {
        SIOImage_Click_Base(sender, args);
    }
    
    public void SignIn_Click(object sender, EventArgs args)
    {
        SignIn_Click_Base(sender, args);
    }
    
    private void Initialize()
    {
        this.Init += new EventHandler(Page_InitializeEventHandlers);
        
        this.Load += new System.EventHandler(this.Page_Load);
    }

    /// <summary>
    /// Wired during Init so the click handlers exist before postback events are raised later in the
    /// lifecycle; the controls are reached through the lookup properties, not the fields.
    /// </summary>
    protected virtual void Page_InitializeEventHandlers(object sender, EventArgs e)
    {
        SignInBarSetLanguageButton.Click += new System.Web.UI.ImageClickEventHandler(this.SignInBarSetLanguageButton_Click);
        SIOImage.Click += new System.Web.UI.ImageClickEventHandler(this.SIOImage_Click);
        this.SignIn.Click += new System.EventHandler(this.SignIn_Click);
    }
#endregion 

    protected virtual void Page_Load(object sender, EventArgs e)
    {
        // These four calls run before the IsPostBack test, so a sign-in or sign-out on an earlier
        // request is reflected on every load. SignInButtonInit must come after UserStatusInit
        // because it decides whether the label text set there is visible.
        UserStatusInit();
        PrintButtonInit();
        SignInButtonInit();
        SignInBarLanguageButtonInit();
        // The skip-navigation link is hidden on every request.
        _SkipNavigationLinks.Visible = false;
        if (!IsPostBack)
        {
            // Done only on the first request because the prefixed URL is kept in view state across
            // postbacks; with a path of ~/Orders/Show.aspx and a NavigateUrl of #Top the result is
            // ~/Orders/Show.aspx#Top, and repeating it would prefix twice.
            _SkipNavigationLinks.NavigateUrl = this.Page.AppRelativeVirtualPath + _SkipNavigationLinks.NavigateUrl;
            LoadData();
        }
        else
        {
            // Postbacks rebind only when the event target is ChildWindowPostBack.
            if (Request["__EVENTTARGET"] == "ChildWindowPostBack")
            {
                try
                {
                    DbUtils.StartTransaction();
                    DataBind();
                }
                catch (Exception _ex)
                {
                    MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", _ex.Message);
                }
                finally
                {
                    // Runs even if DataBind throws, closing the transaction opened above.
                    DbUtils.EndTransaction();
                }
            }
        }
             
    }
    public static object[] GetRecordFieldValue_Base(string tableName, string recordID, string columnName, 
        string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
        string fieldValue = MiscUtils.GetFieldData(tableName, recordID, columnName); 
        fieldValue = NetUtils.EncodeStringForHtmlDisplay(fieldValue);
        // Order is title, HTML-encoded value, persist, width, height, scroll flag.
        object[] result = new object[]{title, fieldValue, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar}; 
        return result;
    }
  
    public static object[] GetImage_Base(string tableName, string recordID, string columnName, 
        string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
        // Each query part is URL-encoded, so an ampersand in a record ID becomes %26 and cannot
        // split the query string.
        string url = "<IMG src =\"../Shared/ExportFieldValue.aspx?Table=" + HttpUtility.UrlEncode(tableName) + "&Field=" + HttpUtility.UrlEncode(columnName) + "&Record=" + HttpUtility.UrlEncode(recordID) + "\"/>"; 
        object[] result = new object[]{title, url, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar}; 
        return result;
    }

    protected virtual void UserStatusInit()
    {
        string userName = ((BaseApplicationPage)Page).CurrentSecurity.GetUserStatus();
        string defaultValue = userName;
        
        // defaultValue is only another name for userName, so this tests for null or empty; both
        // count as not signed in.
        if (userName == null || defaultValue == "")
        {
            _UserStatusLbl.Text = GetResourceValue("Txt:UserNotSignedIn", "testing");
        }
        else
        {
            // The Txt:Hello resource supplies the format and userName fills {0}; a format of Hello
            // {0} with user user1 gives Hello user1.
            _UserStatusLbl.Text = string.Format(GetResourceValue("Txt:Hello", "testing"), userName);
        }
    }

    private void PrintButtonInit()
    {
        // The print button and its divider are shown unconditionally.
        _SignInBarPrintButton.Visible = true;
        _Divider3.Visible = true;
    }

    protected virtual void SignInBarLanguageButtonInit()
    {
        _SignInBarSetLanguageButton.Visible = true;
        _SignInBarSetLanguageButton.Enabled = true;
        _Divider1.Visible = true;
    }

    protected virtual void SignInButtonInit()
    {
        // The label is hidden first and shown again only when authentication is enabled, so the
        // greeting set by UserStatusInit appears only then.
        _UserStatusLbl.Visible = false;
        // Exact, case-sensitive comparison; any other value, including a differently cased none,
        // enables the sign-in controls.
        if (BaseClasses.Configuration.ApplicationSettings.Current.AuthenticationType == "None")
        {
            _SIOImage.Visible = false;
            _SignIn.Visible = false;
            _Divider2.Visible = false;
        }
        else 
        { 
            _SIOImage.Visible = true;
            _SignIn.Visible = true;
            _Divider2.Visible = true;
            _UserStatusLbl.Visible = true;
        }
        string userName = ((BaseApplicationPage)Page).CurrentSecurity.GetUserStatus();
        string defaultValue = userName;
    
        // Same null-or-empty test as UserStatusInit; it picks sign-in or sign-out text, tooltip
        // and image.
        if (userName == null || defaultValue == "")
        {
            _SignIn.Text = GetResourceValue("Txt:SignIn", "testing");
            _SignIn.ToolTip = GetResourceValue("Txt:SignIn", "testing");
            _SIOImage.ImageUrl = "../Images/SignInBarSignIn.gif";
            // The two handlers swap to the hover image and back in the browser, matching the
            // ImageUrl set just above.
            _SIOImage.Attributes.Add("onmouseover", "this.src='../Images/SignInBarSignInOver.gif'");
            _SIOImage.Attributes.Add("onmouseout", "this.src='../Images/SignInBarSignIn.gif'");
            _SIOImage.ToolTip = GetResourceValue("Txt:SignIn", "testing");
        }
        else
        {
            _SignIn.Text = GetResourceValue("Txt:SignOut", "testing");
            _SignIn.ToolTip = GetResourceValue("Txt:SignOut", "testing");
            _SIOImage.ImageUrl = "../Images/SignInBarSignOut.gif";
            _SIOImage.Attributes.Add("onmouseover", "this.src='../Images/SignInBarSignOutOver.gif'");
            _SIOImage.Attributes.Add("onmouseout", "this.src='../Images/SignInBarSignOut.gif'");
            _SIOImage.ToolTip = GetResourceValue("Txt:SignOut", "testing");
        }
    }

    protected virtual void SignInOutProceed(object sender)
    {
        string userName = ((BaseApplicationPage)Page).CurrentSecurity.GetUserStatus();
        string defaultValue = userName;
        
        const bool MAINTAIN_VALUES = false;
        
        string returnPage;
        bool success;
    
        if (userName == null || defaultValue == "")
        {
            returnPage = BaseClasses.Configuration.ApplicationSettings.Current.SignInPageUrl;
            // Makes the configured URL relative. If AppRootPath is /app/ (length 5), Substring(4)
            // of /app/Security/SignIn gives /Security/SignIn, and the result is
            // ../Security/SignIn; a URL shorter than length minus one throws
            // ArgumentOutOfRangeException.
            returnPage = ".." + returnPage.Substring(BaseClasses.Configuration.ApplicationSettings.Current.AppRootPath.Length - 1);
            
            success = true;
            try
            {
                DbUtils.StartTransaction();
                // The rewritten URL replaces returnPage, and the commit follows only if the
                // rewrite did not throw.
                returnPage = ((BaseApplicationPage)Page).ModifyRedirectUrl(returnPage, "", MAINTAIN_VALUES);
                ((BaseApplicationPage)Page).CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                ((BaseApplicationPage)Page).RollBackTransaction(sender);
                // After the rollback, success is false, so no redirect happens; ErrorOnPage is set
                // and the message is shown as a script alert, keeping the user on this page.
                success = false;
                ((BaseApplicationPage)Page).ErrorOnPage = true;
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                // Closes the transaction before any redirect is attempted.
                DbUtils.EndTransaction();
            }
    
            if (success)
            {
                // Redirecting outside the try means the thread abort raised when Response.Redirect
                // ends the response is not caught above and does not trigger a rollback.
                Page.Response.Redirect(returnPage);
            }
        }
        else
        {
            returnPage = BaseClasses.Configuration.ApplicationSettings.Current.SignedOutPageUrl;
            // Same relative-path conversion as the sign-in branch, applied to the signed-out page
            // URL.
            returnPage = ".." + returnPage.Substring(BaseClasses.Configuration.ApplicationSettings.Current.AppRootPath.Length - 1);
            
            success = true;
            try
            {
                // Logout and the URL rewrite share one transaction; if either throws, the rollback
                // path below runs and the user is not redirected.
                DbUtils.StartTransaction();
                ((BaseApplicationPage)Page).CurrentSecurity.Logout((BaseApplicationPage)Page);
                returnPage = ((BaseApplicationPage)Page).ModifyRedirectUrl(returnPage, "", MAINTAIN_VALUES);
                ((BaseApplicationPage)Page).CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                ((BaseApplicationPage)Page).RollBackTransaction(sender);
                success = false;
                ((BaseApplicationPage)Page).ErrorOnPage = true;
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
    
            if (success)
            {
                ((BaseApplicationPage)Page).ShouldSaveControlsToSession = true;
                Page.Response.Redirect(returnPage);
            }
        }
    }

    public void LoadData_Base()
    {
        try
        {
            // StartTransaction and EndTransaction are both gated on the first request so they
            // always pair; on a postback nothing is opened or closed here.
            if (!IsPostBack)
            {
                DbUtils.StartTransaction();

                DataBind();
            }
            
        }
        catch (Exception _ex)
        {
            // The exception is swallowed and shown as a script alert; rendering continues.
            MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", _ex.Message);
        }
        finally
        {
            if (!IsPostBack) 
            { 
                DbUtils.EndTransaction();
            }
        }
    }
    
#region Event Handler Delegates

    public void SignInBarSetLanguageButton_Click_Base(object sender, ImageClickEventArgs args)
    {
    }
    
    public void SIOImage_Click_Base(object sender, ImageClickEventArgs args)
    {
        // Image-button click: sign in or sign out depending on the current state.
        SignInOutProceed(sender);
    }
    
    public void SignIn_Click_Base(object sender, EventArgs args)
    {
        // Link click takes the same path as the image button.
        SignInOutProceed(sender);
    }
#endregion
    
#region Public Properties
    
    /// <summary>
    /// Each property in this region finds its control by the field name with a leading underscore,
    /// searching the control tree on every read instead of returning the field.
    /// </summary>
    [Bindable(true), 
        Category("Behavior"), 
        DefaultValue(""), 
        NotifyParentProperty(true), 
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public System.Web.UI.WebControls.Image Divider1
    {
        get
        {
            return (System.Web.UI.WebControls.Image)MiscUtils.FindControlRecursively(this, "_Divider1");
        }
    }
    
    [Bindable(true), 
        Category("Behavior"), 
        DefaultValue(""), 
        NotifyParentProperty(true), 
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public System.Web.UI.WebControls.Image Divider2
    {
        get
        {
            return (System.Web.UI.WebControls.Image)MiscUtils.FindControlRecursively(this, "_Divider2");
        }
    }
    
    [Bindable(true), 
        Category("Behavior"), 
        DefaultValue(""), 
        NotifyParentProperty(true), 
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public System.Web.UI.WebControls.Image Divider3
    {
        get
        {
            return (System.Web.UI.WebControls.Image)MiscUtils.FindControlRecursively(this, "_Divider3");
        }
    }
    
    [Bindable(true), 
        Category("Behavior"), 
        DefaultValue(""), 
        NotifyParentProperty(true), 
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public System.Web.UI.WebControls.Image LeftImage
    {
        get
        {
            return (System.Web.UI.WebControls.Image)MiscUtils.FindControlRecursively(this, "_LeftImage");
        }
    }
    
    [Bindable(true), 
        Category("Behavior"), 
        DefaultValue(""), 
        NotifyParentProperty(true), 
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public System.Web.UI.WebControls.Image PageHeader__Logo
    {
        get
        {
            return (System.Web.UI.WebControls.Image)MiscUtils.FindControlRecursively(this, "_PageHeader__Logo");
        }
    }
    
    [Bindable(true), 
        Category("Behavior"), 
        DefaultValue(""), 
        NotifyParentProperty(true), 
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public System.Web.UI.WebControls.LinkButton SignIn
    {
        get
        {
            return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "_SignIn");
        }
    }
    
    [Bindable(true), 
        Category("Behavior"), 
        DefaultValue(""), 
        NotifyParentProperty(true), 
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public System.Web.UI.WebControls.Image SignInBarPrintButton
    {
        get
        {
            return (System.Web.UI.WebControls.Image)MiscUtils.FindControlRecursively(this, "_SignInBarPrintButton");
        }
    }
    
    [Bindable(true), 
        Category("Behavior"), 
        DefaultValue(""), 
        NotifyParentProperty(true), 
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public System.Web.UI.WebControls.ImageButton SignInBarSetLanguageButton
    {
        get
        {
            return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "_SignInBarSetLanguageButton");
        }
    }
    
    [Bindable(true), 
        Category("Behavior"), 
        DefaultValue(""), 
        NotifyParentProperty(true), 
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public System.Web.UI.WebControls.ImageButton SIOImage
    {
        get
        {
            return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "_SIOImage");
        }
    }
    
    [Bindable(true), 
        Category("Behavior"), 
        DefaultValue(""), 
        NotifyParentProperty(true), 
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public System.Web.UI.WebControls.Label UserStatusLbl
    {
        get
        {
            return (System.Web.UI.WebControls.Label)MiscUtils.FindControlRecursively(this, "_UserStatusLbl");
        }
    }
#endregion

    
#region ControlProperties

    /// <summary>
    /// Passes straight through to the base Visible with no extra behavior.
    /// </summary>
    public override bool Visible
    {
        get
        {
            return base.Visible;
        }
        set
        {
            base.Visible = value;
        }
    }
    #endregion
}
#endregion

} // end of namespace testing.UI
