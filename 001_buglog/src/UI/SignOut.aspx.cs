#region using

using System;
using BaseClasses.Web.UI.WebControls;
using System.IO;
using System.Web;
using System.Web.Profile;
using System.Security.AccessControl;
using System.Data.Common;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web.SessionState;
using System.ComponentModel;
using System.Security.Cryptography;
using System.Web.Security;
using System.Web.Caching;
using System.Data.SqlClient;
using System.Web.UI.HtmlControls;
using System.Web.Compilation;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Web.UI;
using BaseClasses.Web.UI.WebControls;
using BaseClasses.Utils;
using buglog.Business;
using buglog.Data;
using buglog.UI;


using BaseClasses.Web.UI.Validators;
using BaseClasses.Resources;

#endregion



namespace buglog.UI
{
    #region Section 1: Page Class

    ///<summary>
    /// File of page 'SignOut'
    ///</summary>
    public class SignOut : BaseApplicationPage, System.Web.SessionState.IRequiresSessionState
    {
        #region Controls

        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected BaseClasses.Web.UI.WebControls.ScrollCoordinates ScrollCoordinates;
        protected BaseClasses.Web.UI.WebControls.BasePageSettings PageSettings;
        protected System.Web.UI.ScriptManager scriptManager1;
        protected Header PageHeader;
        protected Menu MenuV;
        protected System.Web.UI.WebControls.Literal DialogTitle;
        protected System.Web.UI.WebControls.Label SignOutMessage;
        protected ThemeButton ForgetSignInButton;
        protected ThemeButton OKButton;
        protected Footer PageFooter;
        protected Sample.Web.UI.Compatibility.ValidationSummary ValidationSummary1;
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Body1;

        #endregion

        ///<summary>
        ///  Property representing the DefaultProfile for the current user.
        ///</summary>
        protected new DefaultProfile Profile
        {
            get
            {
                return (DefaultProfile)this.Context.Profile;
            }
        }

        ///<summary>
        ///  Property representing the global_asax for the current request.
        ///</summary>
        protected new ASP.global_asax ApplicationInstance
        {
            get
            {
                return (ASP.global_asax)this.Context.ApplicationInstance;
            }
        }

        #region Constructor

        /// <summary>
        /// The default constructor.
        /// </summary>
        public SignOut()
        {
            Initialize();
        }

        #endregion

        #region Public Functions

        public void LoadData()
        {
            // To customize, override this method in SignOut.aspx.cs
            this.LoadData_Base();
        }

        /// <summary>
        /// Static method that serves a specific web service
        ///  that returns the value of a field in 
        ///  a specific record in a specific table.
        /// To customize, override this method in 
        ///  SignOut.aspx.cs.
        /// </summary>
        /// <param name="tableName">The name of the table or view
        ///  that has the field you want.</param>
        /// <param name="recordID">The primary key value of the record
        ///  that has the field you want.</param>
        /// <param name="columnName">The name of the field in 
        ///  the table or view sent in the <i>tableName</i> parameter
        ///  that has the field you want.</param>
        /// <param name="title">A string that will be sent back with the
        ///  field value.  When processing the web service return on
        ///  the client, this title can be used to display additional 
        ///  information including, possibly, the full text when the 
        ///  value is abbreviated for the web service return.</param>
        /// <param name="persist">If true, the web service call
        ///  associated with this popup will be persisted on the client.
        ///  If false, it will not be persisted, which is appropriate
        ///  when different popups of the same type are to come up 
        ///  with different field values.</param>
        /// <param name="popupWindowHeight">The outer height of the popup,
        ///  used to position the popup on the client.</param>
        /// <param name="popupWindowWidth">The outer width of the popup,
        ///  used to position the popup on the client.</param>
        /// <param name="popupWindowScrollBar">Indicates whether the popup 
        ///  window has a scroll bar or not, needed to position the
        ///  popup on the client.</param>
        /// <returns>An object array holding <i>title</i>, the retrieved
        ///  field value, <i>persist</i>, and the popup window width,
        ///  height and scroll bar flag.</returns>
        [System.Web.Services.WebMethod()]
        public static object [] GetRecordFieldValue(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
        {
            return SignOut.GetRecordFieldValue_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
        }

        /// <summary>
        /// Static method that serves a specific web service
        ///  that returns the value of a field in 
        ///  a specific record in a specific table as an image.
        /// To customize, override this method in 
        ///  SignOut.aspx.cs.
        /// </summary>
        /// <param name="tableName">The name of the table or view
        ///  that has the field you want.</param>
        /// <param name="recordID">The primary key value of the record
        ///  that has the field you want.</param>
        /// <param name="columnName">The name of the field in 
        ///  the table or view sent in the <i>tableName</i> parameter
        ///  that has the field you want.</param>
        /// <param name="title">A string that will be sent back with the
        ///  field value.  When processing the web service return on
        ///  the client, this title can be used to display additional 
        ///  information including, possibly, the full text when the 
        ///  value is abbreviated for the web service return.</param>
        /// <param name="persist">If true, the web service call
        ///  associated with this popup will be persisted on the client.
        ///  If false, it will not be persisted, which is appropriate
        ///  when different popups of the same type are to come up 
        ///  with different field values.</param>
        /// <param name="popupWindowHeight">The outer height of the popup,
        ///  used to position the popup on the client.</param>
        /// <param name="popupWindowWidth">The outer width of the popup,
        ///  used to position the popup on the client.</param>
        /// <param name="popupWindowScrollBar">Indicates whether the popup 
        ///  window has a scroll bar or not, needed to position the
        ///  popup on the client.</param>
        /// <returns>An object array holding <i>title</i>, the field value
        ///  representing an HTML &lt;IMG&gt; tag, <i>persist</i>, and the
        ///  popup window width, height and scroll bar flag.</returns>
        [System.Web.Services.WebMethod()]
        public static object[] GetImage(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
        {
            return SignOut.GetImage_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
        }


        /// <summary>
        /// Handles the click of the (ForgetSignInButton) button.
        /// </summary>
        public void ForgetSignInButton_Click(object sender, System.EventArgs args)
        {
            ForgetSignInButton_Click_Base(sender, args);
        }

        /// <summary>
        /// Handles the click of the (OKButton) button.
        /// </summary>
        public void OKButton_Click(object sender, System.EventArgs args)
        {
            OKButton_Click_Base(sender, args);
        }

        #endregion Public Functions

        #region Private Functions

        #region Web Form Designer generated code

        private void Initialize()
        {
            this.Init += new System.EventHandler(this.Page_InitializeEventHandlers);
            this.Load += new System.EventHandler(Page_Load);
        }
        #endregion
        #endregion Private Functions

        #region Event Handlers

        // To customize, override this method in SignOut.aspx.cs
        protected virtual void Page_InitializeEventHandlers(object sender, System.EventArgs e)
        {
            this.ForgetSignInButton.Button.Click += new System.EventHandler(this.ForgetSignInButton_Click);
            this.OKButton.Button.Click += new System.EventHandler(this.OKButton_Click);
        }
        #endregion

        #region Custom Event Handlers

        /// <summary>
        /// This method is called to load the data into the page's input controls.
        /// Override it in order to customize the page.
        /// </summary>
        // To customize, override this method in SignOut.aspx.cs
        protected virtual void Page_Load(object sender, System.EventArgs e)
        {
            
            // Authorization.
            Authorize(GetAuthorizedRoles());

            
            this.PreRender += new System.EventHandler(this.SignOut_PreRender);
           
            if (!this.IsPostBack)
            {
                this.ValidationSummary1.HeaderText = this.GetResourceValue("ValidationSummaryHeaderText", "buglog");

                this.StateInit();

                // Sign out if require.
                ((BaseApplicationPage)this.Page).CurrentSecurity.Logout(((BaseApplicationPage)this.Page));

                this.LoadData();
            }
            else
            {
                if (this.Request["__EVENTTARGET"] == "ChildWindowPostBack")
                {
                    try
                    {
                        DbUtils.StartTransaction();
                        this.DataBind();
                    }
                    catch (System.Exception ex)
                    {
                        MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
                    }
                    finally
                    {
                        DbUtils.EndTransaction();
                    }
                }
               
            }
         
        }

        /// <summary>
        /// Base static method that serves a specific web service
        ///  that returns the value of a field in 
        ///  a specific record in a specific table.
        /// To customize, override this method in 
        ///  SignOut.aspx.cs.
        /// </summary>
        /// <param name="tableName">The name of the table or view
        ///  that has the field you want.</param>
        /// <param name="recordID">The primary key value of the record
        ///  that has the field you want.</param>
        /// <param name="columnName">The name of the field in 
        ///  the table or view sent in the <i>tableName</i> parameter
        ///  that has the field you want.</param>
        /// <param name="title">A string that will be sent back with the
        ///  field value.  When processing the web service return on
        ///  the client, this title can be used to display additional 
        ///  information including, possibly, the full text when the 
        ///  value is abbreviated for the web service return.</param>
        /// <param name="persist">If true, the web service call
        ///  associated with this popup will be persisted on the client.
        ///  If false, it will not be persisted, which is appropriate
        ///  when different popups of the same type are to come up 
        ///  with different field values.</param>
        /// <param name="popupWindowHeight">The outer height of the popup,
        ///  used to position the popup on the client.</param>
        /// <param name="popupWindowWidth">The outer width of the popup,
        ///  used to position the popup on the client.</param>
        /// <param name="popupWindowScrollBar">Indicates whether the popup 
        ///  window has a scroll bar or not, needed to position the
        ///  popup on the client.</param>
        /// <returns>An object array holding <i>title</i>, the retrieved
        ///  field value, <i>persist</i>, and the popup window width,
        ///  height and scroll bar flag.</returns>
        public static object [] GetRecordFieldValue_Base(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
        {
           // To customize, override this method in SignOut.aspx.cs
            AuthorizePageMethod();
            string value = NetUtils.EncodeStringForHtmlDisplay(MiscUtils.GetFieldData(tableName, recordID, columnName));
            
            return new object[] {title, value, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar};
        }

        /// <summary>
        /// Base static method that serves a specific web service
        ///  that returns the value of a field in 
        ///  a specific record in a specific table as an image.
        /// To customize, override this method in 
        ///  SignOut.aspx.cs.
        /// </summary>
        /// <param name="tableName">The name of the table or view
        ///  that has the field you want.</param>
        /// <param name="recordID">The primary key value of the record
        ///  that has the field you want.</param>
        /// <param name="columnName">The name of the field in 
        ///  the table or view sent in the <i>tableName</i> parameter
        ///  that has the field you want.</param>
        /// <param name="title">A string that will be sent back with the
        ///  field value.  When processing the web service return on
        ///  the client, this title can be used to display additional 
        ///  information including, possibly, the full text when the 
        ///  value is abbreviated for the web service return.</param>
        /// <param name="persist">If true, the web service call
        ///  associated with this popup will be persisted on the client.
        ///  If false, it will not be persisted, which is appropriate
        ///  when different popups of the same type are to come up 
        ///  with different field values.</param>
        /// <param name="popupWindowHeight">The outer height of the popup,
        ///  used to position the popup on the client.</param>
        /// <param name="popupWindowWidth">The outer width of the popup,
        ///  used to position the popup on the client.</param>
        /// <param name="popupWindowScrollBar">Indicates whether the popup 
        ///  window has a scroll bar or not, needed to position the
        ///  popup on the client.</param>
        /// <returns>An object array holding <i>title</i>, the field value
        ///  representing an HTML &lt;IMG&gt; tag, <i>persist</i>, and the
        ///  popup window width, height and scroll bar flag.</returns>
        public static object[] GetImage_Base(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
        {
            // To customize, override this method in SignOut.aspx.cs
            string value = "<IMG src =\"../Shared/ExportFieldValue.aspx?Table=" + HttpUtility.UrlEncode(tableName) +
                "&Field=" + HttpUtility.UrlEncode(columnName) + "&Record=" + HttpUtility.UrlEncode(recordID) + "\"/>";
            
            return new object[] { title, value, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar };
        }


        // To customize, override this method in SignOut.aspx.cs
        public void SignOut_PreRender(object sender, System.EventArgs e)
        {
            SignInState s = new SignInState();
            this.ForgetSignInButton.Button.Enabled = s.IsUNToRemember || s.IsPassToRemember;

            string autoLogin = NetUtils.GetCookie(NetUtils.CookieAutoLogin());
            if (autoLogin  == null) {}
            else if(autoLogin.ToLower() == "true")
            {
                NetUtils.SetCookie(NetUtils.CookieAutoLogin(), "False");
            }
        }

        // To customize, override this method in SignOut.aspx.cs
        private void StateInit()
        {
            SignInState s = new SignInState();
            // If the cookie is not set upon entering the sign in page,
            // initialize the check boxes to false.
            // If the cookie is set, leave the check boxes untouch in 
            // case someone wants to modify the cookie without coming
            // out from the sign in page.
            string rememberUserName = NetUtils.GetCookie(NetUtils.CookieRememberName());
            if (rememberUserName != null && rememberUserName.ToLower() == "true")
            {
                s.IsUNToRemember = true;
            }
            else
            {
                s.IsUNToRemember = false;
            }

             
            string rememberPassword = NetUtils.GetCookie(NetUtils.CookieRememberPassword());
            if (rememberPassword != null && rememberPassword.ToLower() == "true")
            {
                s.IsPassToRemember = true;
            }
            else
            {
                s.IsPassToRemember = false;
            }
        }




        // To customize, override this method in SignOut.aspx.cs
        public void LoadData_Base()
        {
            
            try
            {
                // Open the database connection.
                if (!this.IsPostBack)
                {
                    DbUtils.StartTransaction();
                    this.DataBind();
                }
            }
            catch (System.Exception ex)
            {
                MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
            }
            finally
            {
                if (!this.IsPostBack)
                {
                    // Close the database connection.
                    DbUtils.EndTransaction();
                }
            }
        }

        public void ForgetSignInButton_Click_Base(object sender, System.EventArgs args)
        {
           // Clear cookie, explicitly set the expiry property to remove the cookies.
            SignInState s = new SignInState();
            NetUtils.SetCookie(NetUtils.CookieUserName(), "");
            NetUtils.SetCookie(NetUtils.CookiePassword(), "");
            s.IsUNToRemember = false;
            s.IsPassToRemember = false;
            NetUtils.SetCookie(NetUtils.CookieRememberName(), bool.FalseString);
            NetUtils.SetCookie(NetUtils.CookieRememberPassword(), bool.FalseString);
        }
        

        public void OKButton_Click_Base(object sender, System.EventArgs args)
        {

            string redirectUrl = "../Default.aspx" ;
            bool success = true;
            string currentErrors = null; 
            try
            {
                    
                DbUtils.StartTransaction();
               
                redirectUrl = ModifyRedirectUrl(redirectUrl, "", false);
                
                this.CommitTransaction(sender);
            }
            catch (System.Exception ex)
            {
                this.RollBackTransaction(sender);
                success = false;
                this.ErrorOnPage = true;
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
            
            if (success)
            {
                this.Response.Redirect(redirectUrl);
        
            }
           
        }

        #endregion
    }
    #endregion
}
