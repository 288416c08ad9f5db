#region using

using System;
using BaseClasses.Web.UI.WebControls;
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
using buglog.UI.Controls.ShowUsersPage;
using BaseClasses.Web.UI.Validators;
using BaseClasses.Resources;

#endregion



namespace buglog.UI
{
    #region Section 1: Page Class

    public class ShowUsersPage : BaseApplicationPage, System.Web.SessionState.IRequiresSessionState
    {
        #region Controls

        protected System.Web.UI.WebControls.Literal PageTitle;
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected BaseClasses.Web.UI.WebControls.ScrollCoordinates ScrollCoordinates;
        protected BaseClasses.Web.UI.WebControls.BasePageSettings PageSettings;
        protected System.Web.UI.ScriptManager scriptManager1;
        protected Header PageHeader;
        protected Menu MenuV;
        protected System.Web.UI.UpdateProgress UsersRecordControlUpdateProgress;
        protected System.Web.UI.WebControls.Literal UsersTitle;
        protected System.Web.UI.WebControls.ImageButton UsersDialogEditButton;
        protected System.Web.UI.WebControls.Literal DataRegistrationLabel;
        protected System.Web.UI.WebControls.Literal DataRegistration;
        protected System.Web.UI.WebControls.Literal UserNameLabel;
        protected System.Web.UI.WebControls.Literal UserName1;
        protected System.Web.UI.WebControls.Literal PasswordLabel;
        protected System.Web.UI.WebControls.Literal Password;
        protected System.Web.UI.WebControls.Literal FirstNameLabel;
        protected System.Web.UI.WebControls.Literal FirstName;
        protected System.Web.UI.WebControls.Literal LastNameLabel;
        protected System.Web.UI.WebControls.Literal LastName;
        protected System.Web.UI.WebControls.Literal RoleLabel;
        protected System.Web.UI.WebControls.Literal Role;
        protected System.Web.UI.WebControls.Literal TesterEMailLabel;
        protected System.Web.UI.WebControls.Literal TesterEMail;
        protected buglog.UI.Controls.ShowUsersPage.UsersRecordControl UsersRecordControl;
        protected System.Web.UI.UpdatePanel UsersRecordControlUpdatePanel;
        protected ThemeButton OKButton;
        protected ThemeButton EditButton;
        protected Footer PageFooter;
        protected Sample.Web.UI.Compatibility.ValidationSummary ValidationSummary1;
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Body1;

        #endregion

        public ShowUsersPage()
        {
            Initialize();
        }

        public void LoadData()
        {
            // To customize, override this method in ShowUsersPage.aspx.cs
            LoadData_Base();
        }

        /// <summary>
        /// Static method that serves a specific web service
        ///  that returns the value of a field in 
        ///  a specific record in a specific table.
        /// To customize, override this method in 
        ///  ShowUsersPage.aspx.cs.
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
            return ShowUsersPage.GetRecordFieldValue_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
        }


        /// <summary>
        /// Static method that serves a specific web service
        ///  that returns the value of a field in 
        ///  a specific record in a specific table as an image.
        /// To customize, override this method in 
        ///  ShowUsersPage.aspx.cs.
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
            return ShowUsersPage.GetImage_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
        }


        /// <summary>
        /// Handles the click of the (OKButton) button.
        /// </summary>
        public void OKButton_Click(object sender, System.EventArgs args)
        {
            OKButton_Click_Base(sender, args);
        }

      
        /// <summary>
        /// Handles the click of the (EditButton) button.
        /// </summary>
        public void EditButton_Click(object sender, System.EventArgs args)
        {
            EditButton_Click_Base(sender, args);
        }
      

        #region Web Form Designer generated code

        private void Initialize()
        {
            this.Init += new System.EventHandler(this.Page_InitializeEventHandlers);
            this.Load += new System.EventHandler(this.Page_Load);
}
        #endregion

        #region Event Handlers

        // To customize, override this method in ShowUsersPage.aspx.cs
        protected virtual void Page_InitializeEventHandlers(object sender, System.EventArgs e)
        {
            EditButton.Button.Click += new System.EventHandler(this.EditButton_Click);
            OKButton.Button.Click += new System.EventHandler(this.OKButton_Click);
        }
        #endregion


        // To customize, override this method in ShowUsersPage.aspx.cs
        protected virtual void Page_Load(object sender, System.EventArgs e)
        {
            
            // Authorization.
            Authorize(GetAuthorizedRoles());

            if (!this.IsPostBack)
            {
                this.ValidationSummary1.HeaderText = this.GetResourceValue("ValidationSummaryHeaderText", "buglog");

                this.LoadData();
            }
            else
            {
                if (this.Request["__EVENTTARGET"] == "ChildWindowPostBack")
                {
                    try
                    {
                        DbUtils.StartTransaction();
                        
                        this.UsersRecordControl.LoadData();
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
        ///  ShowUsersPage.aspx.cs.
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
            // To customize, override this method in ShowUsersPage.aspx.cs
            AuthorizePageMethod();
            string value = NetUtils.EncodeStringForHtmlDisplay(MiscUtils.GetFieldData(tableName, recordID, columnName));
            
            return new object[] {title, value, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar};
        }

        /// <summary>
        /// Base static method that serves a specific web service
        ///  that returns the value of a field in 
        ///  a specific record in a specific table as an image.
        /// To customize, override this method in 
        ///  ShowUsersPage.aspx.cs.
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
            // To customize, override this method in ShowUsersPage.aspx.cs
            string value = "<IMG src =\"../Shared/ExportFieldValue.aspx?Table=" + HttpUtility.UrlEncode(tableName) +
                "&Field=" + HttpUtility.UrlEncode(columnName) + "&Record=" + HttpUtility.UrlEncode(recordID) + "\"/>";
            
            return new object[] { title, value, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar };
        }


        // To customize, override this method in ShowUsersPage.aspx.cs
        public void LoadData_Base()
        {
            
            try
            {
                // Open the database connection.
                if (!this.IsPostBack)
                {
                    DbUtils.StartTransaction();

                    this.UsersRecordControl.LoadData();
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
        

        public void EditButton_Click_Base(object sender, System.EventArgs args)
        {
            string redirectUrl = "../Users/EditUsersPage.aspx?Users={PK}" ;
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
                ShouldSaveControlsToSession = true;
                this.Response.Redirect(redirectUrl);
            }
            else if (currentErrors != null && success == false)
            {
                ShouldSaveControlsToSession = true;
                this.CloseWindow(true);
            }
        }

        public void OKButton_Click_Base(object sender, System.EventArgs args)
        {
            bool success = true;
            string currentErrors = null;
            string target = null; 
            try
            {
               
                target = this.Page.Request.QueryString["Target"];
                
                if(target != null)
                {
                    success = false;
                }
                
            }
            catch (System.Exception ex)
            {
                success = false;
                this.ErrorOnPage = true;
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            
            if (success)
            {
                ShouldSaveControlsToSession = true;
                this.RedirectBack();
            }
            else if (target != null && success == false)
            {
                ShouldSaveControlsToSession = true;
                this.CloseWindow(true);
            }
        }
        
		#region Utility Functions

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
    }
    #endregion
}
