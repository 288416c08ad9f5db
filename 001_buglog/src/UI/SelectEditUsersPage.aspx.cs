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
using buglog.UI.Controls.SelectEditUsersPage;
using BaseClasses.Web.UI.Validators;
using BaseClasses.Resources;
using AjaxControlToolkit;

#endregion



namespace buglog.UI
{
    #region Section 1: Page Class

    /// <summary>
    /// Page File for SelectEditUsersPage.aspx
    /// </summary>
    public class SelectEditUsersPage : BaseApplicationPage, System.Web.SessionState.IRequiresSessionState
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
        protected System.Web.UI.WebControls.TextBox UsersSearchArea;
        protected AjaxControlToolkit.AutoCompleteExtender UsersSearchAreaAutoCompleteExtender;
        protected ThemeButton UsersSearchButton;
        protected ThemeButton UsersFilterButton;
        protected System.Web.UI.WebControls.Literal DataRegistrationLabel;
        protected System.Web.UI.WebControls.TextBox DataRegistrationFromFilter;
        protected System.Web.UI.WebControls.ImageButton DataRegistrationFromFilterPopupButton;
        protected CalendarExtendarClass DataRegistrationFromFilterCalenderExtender;
        protected System.Web.UI.WebControls.Label DataRegistrationRangeFilterText;
        protected System.Web.UI.WebControls.TextBox DataRegistrationToFilter;
        protected System.Web.UI.WebControls.ImageButton DataRegistrationToFilterPopupButton;
        protected CalendarExtendarClass DataRegistrationToFilterCalenderExtender;
        protected System.Web.UI.WebControls.Literal UserNameLabel;
        protected System.Web.UI.WebControls.ListBox UserNameFilter;
        protected System.Web.UI.WebControls.ImageButton UsersNewButton;
        protected System.Web.UI.WebControls.ImageButton UsersCopyButton;
        protected System.Web.UI.WebControls.ImageButton UsersDeleteButton;
        protected System.Web.UI.WebControls.ImageButton UsersSaveButton;
        protected System.Web.UI.WebControls.ImageButton UsersRefreshButton;
        protected System.Web.UI.WebControls.ImageButton UsersResetButton;
        protected PaginationShort UsersPagination;
        protected System.Web.UI.WebControls.Literal DataRegistrationLabel1;
        protected System.Web.UI.WebControls.TextBox DataRegistration;
        protected System.Web.UI.WebControls.ImageButton DataRegistrationPopupButton;
        protected CalendarExtendarClass DataRegistrationCalendarExtender;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator DataRegistrationRequiredFieldValidator;
        protected BaseClasses.Web.UI.WebControls.TextBoxMaxLengthValidator DataRegistrationTextBoxMaxLengthValidator;
        protected System.Web.UI.WebControls.Literal UserNameLabel1;
        protected System.Web.UI.WebControls.TextBox UserName1;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator UserName1RequiredFieldValidator;
        protected BaseClasses.Web.UI.WebControls.TextBoxMaxLengthValidator UserName1TextBoxMaxLengthValidator;
        protected System.Web.UI.WebControls.Literal PasswordLabel;
        protected System.Web.UI.WebControls.TextBox Password;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator PasswordRequiredFieldValidator;
        protected BaseClasses.Web.UI.WebControls.TextBoxMaxLengthValidator PasswordTextBoxMaxLengthValidator;
        protected System.Web.UI.WebControls.Literal FirstNameLabel;
        protected System.Web.UI.WebControls.TextBox FirstName;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator FirstNameRequiredFieldValidator;
        protected BaseClasses.Web.UI.WebControls.TextBoxMaxLengthValidator FirstNameTextBoxMaxLengthValidator;
        protected System.Web.UI.WebControls.Literal LastNameLabel;
        protected System.Web.UI.WebControls.TextBox LastName;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator LastNameRequiredFieldValidator;
        protected BaseClasses.Web.UI.WebControls.TextBoxMaxLengthValidator LastNameTextBoxMaxLengthValidator;
        protected System.Web.UI.WebControls.Literal RoleLabel;
        protected System.Web.UI.WebControls.DropDownList Role;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RoleRequiredFieldValidator;
        protected System.Web.UI.WebControls.Literal TesterEMailLabel;
        protected System.Web.UI.WebControls.TextBox TesterEMail;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator TesterEMailRequiredFieldValidator;
        protected BaseClasses.Web.UI.WebControls.TextBoxMaxLengthValidator TesterEMailTextBoxMaxLengthValidator;
        protected System.Web.UI.WebControls.Panel UsersRecordControlPanel;
        protected buglog.UI.Controls.SelectEditUsersPage.UsersRecordControl UsersRecordControl;
        protected System.Web.UI.UpdatePanel UsersRecordControlUpdatePanel;
        protected Footer PageFooter;
        protected Sample.Web.UI.Compatibility.ValidationSummary ValidationSummary1;
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Body1;

        #endregion

        public SelectEditUsersPage()
        {
            this.Initialize();
        }

        public void LoadData()
        {
            // To customize, override this method in SelectEditUsersPage.aspx.cs
            LoadData_Base();
        }

        /// <summary>
        /// Static method that serves a specific web service
        ///  that returns the value of a field in 
        ///  a specific record in a specific table.
        /// To customize, override this method in 
        ///  SelectEditUsersPage.aspx.cs.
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
        [System.Web.Services.WebMethod]
        public static object [] GetRecordFieldValue(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
        {
            return SelectEditUsersPage.GetRecordFieldValue_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
        }


        /// <summary>
        /// Static method that serves a specific web service
        ///  that returns the value of a field in 
        ///  a specific record in a specific table as an image.
        /// To customize, override this method in 
        ///  SelectEditUsersPage.aspx.cs.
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
        [System.Web.Services.WebMethod]
        public static object [] GetImage(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
        {
            return SelectEditUsersPage.GetImage_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
        }


        /// <summary>
        /// Web service that serves the page, getting the list of auto completions
        ///  from the 'UsersSearchArea' database table.
        /// To customize, override this method in SelectEditUsersPage.aspx.cs.
        /// </summary>
        /// <param name="prefixText">A string being typed into the text box that
        ///  initiates this web service call.  The web service looks for strings
        ///  in the database that start with this string and returns them in the
        ///  <i>suggestions</i> array.</param>
        /// <param name="count">Indicates the maximum number of strings from 
        ///  a matching succesful result to return in response to this call.</param>
        /// <returns>An array of strings that have <i>prefixText</i> as a prefix,
        ///  limited to <i>count</i> items in the array.</returns>
        [System.Web.Services.WebMethod]
        public static string[] GetAutoCompletionList_UsersSearchArea(string prefixText, int count)
        {
            return SelectEditUsersPage.GetAutoCompletionList_UsersSearchArea_Base(prefixText, count);
        }
        protected override void BasePage_PreRender(object sender, System.EventArgs e)
        {
            base.RegisterClientScript();
        }

        #region Web Form Designer generated code

        private void Initialize()
        {
            this.Init += new System.EventHandler(this.Page_InitializeEventHandlers);
            this.Load += new System.EventHandler(this.Page_Load);
}
        #endregion

        #region Event Handlers

        // To customize, override this method in SelectEditUsersPage.aspx.cs
        protected virtual void Page_InitializeEventHandlers(object sender, System.EventArgs e)
        {
        }
        #endregion


        //
        // To customize, override this method in SelectEditUsersPage.aspx.cs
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
        ///  SelectEditUsersPage.aspx.cs.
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
            // To customize, override this method in SelectEditUsersPage.aspx.cs
            AuthorizePageMethod();
            string value = NetUtils.EncodeStringForHtmlDisplay(MiscUtils.GetFieldData(tableName, recordID, columnName));
            
            return new object[] {title, value, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar};
        }

        /// <summary>
        /// Base static method that serves a specific web service
        ///  that returns the value of a field in 
        ///  a specific record in a specific table as an image.
        /// To customize, override this method in 
        ///  SelectEditUsersPage.aspx.cs.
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
        public static object [] GetImage_Base(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
        {
            // To customize, override this method in SelectEditUsersPage.aspx.cs
            string value = "<IMG src =\"../Shared/ExportFieldValue.aspx?Table=" + HttpUtility.UrlEncode(tableName) + 
                "&Field=" + HttpUtility.UrlEncode(columnName) + "&Record=" + HttpUtility.UrlEncode(recordID) + "\"/>";
            
            return new object[] {title, value, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar};
        }

        /// <summary>
        /// Base web service that serves the page, getting the list of auto completions
        ///  from the 'UsersSearchArea' database table.
        /// To customize, override this method in SelectEditUsersPage.aspx.cs.
        /// </summary>
        /// <param name="prefixText">A string being typed into the text box that
        ///  initiates this web service call.  The web service looks for strings
        ///  in the database that start with this string and returns them in the
        ///  <i>suggestions</i> array.</param>
        /// <param name="count">Indicates the maximum number of strings from 
        ///  a matching succesful result to return in response to this call.</param>
        /// <returns>An array of strings that have <i>prefixText</i> as a prefix,
        ///  limited to <i>count</i> items in the array.</returns>
        public static string[] GetAutoCompletionList_UsersSearchArea_Base(string prefixText, int count)
        {
            AuthorizePageMethod();
            UsersRecordControl ctl = new UsersRecordControl();
            return ctl.GetAutoCompletionList_UsersSearchArea(prefixText, count);
        }


        // To customize, override this method in SelectEditUsersPage.aspx.cs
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

        #region functions

        #endregion functions

        #region event handlers

        #endregion event handlers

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
