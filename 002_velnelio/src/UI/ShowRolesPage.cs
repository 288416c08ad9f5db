/*
 * Shows one roles record through RolesRecordControl. An Edit button redirects to the roles edit
 * page, and an OK button returns back or closes the window. The constructor attaches the Init
 * handler, which wires both button clicks, and the Load handler, which authorizes the request and
 * loads the record in a database transaction on the first request or on a ChildWindowPostBack.
 * Static page methods give client popups field values and image markup. Each public method hands
 * off to a _Base counterpart that does the work.
 */
#region "Imports"
using System;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.WebControls;

using BaseClasses;
using BaseClasses.Web.UI.WebControls;
using BaseClasses.Data;
using BaseClasses.Utils;

using velnelio.Business;

#endregion

namespace velnelio.UI
{
#region "Class ShowRolesPage"

public class ShowRolesPage : BaseApplicationPage, System.Web.SessionState.IRequiresSessionState
{
        protected System.Web.UI.WebControls.Literal PageTitle;
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected BaseClasses.Web.UI.WebControls.ScrollCoordinates ScrollCoordinates;
        protected BaseClasses.Web.UI.WebControls.BasePageSettings PageSettings;
        protected System.Web.UI.ScriptManager scriptManager1;
        protected Header PageHeader;
        protected Menu MenuV;
        protected System.Web.UI.UpdateProgress RolesRecordControlUpdateProgress;
        protected velnelio.UI.Controls.ShowRolesPage.RolesRecordControl RolesRecordControl;
        protected System.Web.UI.UpdatePanel RolesRecordControlUpdatePanel;
        protected ThemeButton OKButton;
        protected ThemeButton EditButton;
        protected Footer PageFooter;
        protected Sample.Web.UI.Compatibility.ValidationSummary ValidationSummary1;
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Body1;

	/// <summary>
	/// Typed view of the context profile as DefaultProfile. This declaration hides the inherited
	/// Profile member.
	/// </summary>
	protected System.Web.Profile.DefaultProfile Profile
	{
	
		get
		{
			return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
		
		}
	
	}
	

	/// <summary>
	/// Returns the running application object cast to ASP.global_asax.
	/// </summary>
	protected ASP.global_asax ApplicationInstance
	{
	
		get
		{
			return ((ASP.global_asax)(this.Context.ApplicationInstance));
		
		}
	
	}

    public ShowRolesPage()
    {
		Initialize();
    }
    
    public void LoadData()
    {
        this.LoadData_Base();
    }

	[WebMethod]
    public static object[] GetRecordFieldValue(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
        return GetRecordFieldValue_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
    }

	[WebMethod]
    public static object[] GetImage(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
        return GetImage_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
    }
    
    public void OKButton_Click(object sender, EventArgs args)
    {
		this.OKButton_Click_Base(sender, args);
    }

    public void EditButton_Click(object sender, EventArgs args)
    {
		this.EditButton_Click_Base(sender, args);
    }
    
    #region "Event Handlers"
    
    private void Initialize()
    {
		this.Init += new System.EventHandler(this.Page_InitializeEventHandlers);
		this.Load += new System.EventHandler(this.Page_Load);
    }
    
    protected virtual void Page_InitializeEventHandlers(object sender, System.EventArgs e)
    {
        // Clicks are taken from the Button inside each ThemeButton and routed to the public
        // handlers, which forward to the _Base methods.
        this.EditButton.Button.Click += new System.EventHandler(this.EditButton_Click);
        this.OKButton.Button.Click += new System.EventHandler(this.OKButton_Click);
    }
    
    protected virtual void Page_Load(object sender, EventArgs e)
    {
        // Checked before either branch, so the first load and every postback are both authorized.
        this.Authorize(this.GetAuthorizedRoles());

        if (this.IsPostBack == false)
        {
            this.ValidationSummary1.HeaderText = this.GetResourceValue("ValidationSummaryHeaderText", "velnelio");
            this.LoadData();
        }
        else
        {
            // Only a postback whose event target is ChildWindowPostBack reloads the record. This
            // is how changes made in another window reach this page.
            if (Request["__EVENTTARGET"] == "ChildWindowPostBack")
            {
                try
                {
                    BaseClasses.Utils.DbUtils.StartTransaction();

                    this.RolesRecordControl.LoadData();
                    this.DataBind();
                }
                catch (Exception ex)
                {
                    BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this , "Page_Load_Error_Message", ex.Message);
                }
                finally
                {
                    // Ends the transaction whether the reload succeeded or raised the alert.
                    BaseClasses.Utils.DbUtils.EndTransaction();
                }
            }
        }
    }

    #endregion
    
    
    #region "Helper Methods"
    
    public static object[] GetRecordFieldValue_Base(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
        // Page method authorization happens before the field is read and HTML-encoded.
        AuthorizePageMethod();
        string columnValue = NetUtils.EncodeStringForHtmlDisplay(MiscUtils.GetFieldData(tableName, recordID, columnName));
        // Array slots are title, value, persist, width, height, scroll bar. Width comes ahead of
        // height, unlike the parameter order.
        return new object[] { title, columnValue, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar };
    }

    public static object[] GetImage_Base (string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
		// Each piece is HTML-attribute encoded separately, and the ampersands between the pieces
		// are literal. A record id such as 1&2 is written as 1&amp;2 in the src value.
		string imageHtml = @"<IMG src =""../Shared/ExportFieldValue.aspx?Table=" + HttpUtility.HtmlAttributeEncode(tableName) + @"&Field=" + HttpUtility.HtmlAttributeEncode(columnName) + @"&Record=" + HttpUtility.HtmlAttributeEncode(recordID) + @"""/>";
        return new object[] { title, imageHtml, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar };
    }

    public void LoadData_Base()
    {
        try
        {
	        // The start and end of the transaction share this IsPostBack test, so they stay
	        // paired. A postback call does nothing.
	        if (this.IsPostBack == false)
	        {
				BaseClasses.Utils.DbUtils.StartTransaction();

				this.RolesRecordControl.LoadData();
				this.DataBind();
	        }
        }
        catch (Exception ex)
        {
			BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this , "Page_Load_Error_Message", ex.Message);
        }
        finally
        {
	        if (this.IsPostBack == false)
	        {
				BaseClasses.Utils.DbUtils.EndTransaction();
			}
        }
    }

    public void EditButton_Click_Base(object sender, EventArgs args)
    {
		// backUrl holds the edit page target: a template with a {PK} token, passed through
		// ModifyRedirectUrl inside the transaction.
		string backUrl = "../Roles/EditRolesPage.aspx?Roles={PK}";
        bool pass = true;

        string target = null;

		try
		{
			BaseClasses.Utils.DbUtils.StartTransaction();

			backUrl = this.ModifyRedirectUrl(backUrl, "", false);

			this.CommitTransaction(sender);
		}
		catch (Exception ex)
		{
			// A failure rolls back, cancels the redirect, flags ErrorOnPage on the page and shows
			// the message as an alert.
			this. RollBackTransaction(sender);
		pass = false;
			((BaseApplicationPage)this.Page).ErrorOnPage = true;

			BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this , "BUTTON_CLICK_MESSAGE", ex.Message);
		}
		finally
		{
			BaseClasses.Utils.DbUtils.EndTransaction();
		}

	    // The redirect happens after finally, so the transaction is already ended and the abort
	    // raised by Response.Redirect falls outside the catch.
	    if (pass == true)
		{
			this.ShouldSaveControlsToSession = true;
		Response.Redirect(backUrl);
	    }
	    else if (target != null && pass == false)
	    {
			this.ShouldSaveControlsToSession = true;
	    	this.CloseWindow(true);
	    }
    }

    public void OKButton_Click_Base(object sender, EventArgs args)
    {
        bool pass = true;

        string target = null;
        try
        {
        	// A Target in the query string makes OK close the window instead of going back.
        	// Without it, RedirectBack is used.
        	target = Page.Request.QueryString["Target"];

            if (target != null)
            {
                pass = false;
            }
        }
        catch (Exception ex)
        {
            // Reaching here means the query string read threw, so target is null and neither
            // branch below runs. The page re-renders with the alert.
            pass = false;

            ((BaseApplicationPage)Page).ErrorOnPage = true;

            BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this , "BUTTON_CLICK_MESSAGE", ex.Message);
        }

        if (pass == true)
		{
			this.ShouldSaveControlsToSession = true;
		this.RedirectBack();
	}
        else if (target != null && pass == false)
        {
			// Closing the window sets the same session flag as the redirect path.
			this.ShouldSaveControlsToSession = true;
            this.CloseWindow(true);
        }
    }

    #endregion
}

#endregion

}
