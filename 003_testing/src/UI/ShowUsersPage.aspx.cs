/*
 * Shows one user's registration date, user name, password, names, email address and role
 * read-only, with OK and Edit buttons. Each public entry point (LoadData, both click handlers and
 * both web methods) only forwards to a matching _Base method that holds the logic. Every load
 * authorizes first. It then fills the record control and data-binds, either on first display or
 * when a child window posts back with "ChildWindowPostBack". OK returns to the calling page, or
 * closes the window when a Target query parameter is present. Edit works out the edit-page URL
 * inside a transaction and redirects only if that succeeded.
 */
namespace testing.UI {
    using System;
	using System.Web.Profile;
	using System.Web.Security;
    using System.Web;
    using System.Web.Caching;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using Sample.Web.UI;
    using Sample.Web.UI.Controls;
    using BaseClasses.Web.UI.WebControls;
    using BaseClasses.Data;
    using BaseClasses;
    using BaseClasses.Configuration;
    using BaseClasses.Security;
    using BaseClasses.Utils;
    using BaseClasses.Resources;
    using BaseClasses.Configuration;
    using testing.Business;
    using testing.UI.Controls.ShowUsersPage;

    
        /// <summary>
        /// The page has no fields of its own beyond the control references, so all state between
        /// requests lives in those controls and in the base page.
        /// </summary>
        public class ShowUsersPage : BaseApplicationPage, IRequiresSessionState  {

		#region "Controls"

		/// <summary>
		/// Control references assigned by ASP.NET from the markup by matching ID; renaming a field
		/// without renaming the markup control leaves it null.
		/// </summary>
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
		/// <summary>
		/// Label and value literals shown in pairs for each user field; the value literals are
		/// filled through the record control's data load and bind.
		/// </summary>
		protected System.Web.UI.WebControls.Literal RegistrationDateLabel;
		protected System.Web.UI.WebControls.Literal RegistrationDate;
		protected System.Web.UI.WebControls.Literal UserNameLabel;
		protected System.Web.UI.WebControls.Literal UserName1;
		protected System.Web.UI.WebControls.Literal PasswordLabel;
		protected System.Web.UI.WebControls.Literal Password;
		protected System.Web.UI.WebControls.Literal FirstNameLabel;
		protected System.Web.UI.WebControls.Literal FirstName;
		protected System.Web.UI.WebControls.Literal LastNameLabel;
		protected System.Web.UI.WebControls.Literal LastName;
		protected System.Web.UI.WebControls.Literal EmailAddressLabel;
		protected System.Web.UI.WebControls.Literal EmailAddress;
		protected System.Web.UI.WebControls.Literal RoleLabel;
		protected System.Web.UI.WebControls.Literal Role;
		/// <summary>
		/// Holds and displays the user record; both load paths call its LoadData before the
		/// page-wide DataBind.
		/// </summary>
		protected testing.UI.Controls.ShowUsersPage.UsersRecordControl UsersRecordControl;
		/// <summary>
		/// The record control sits in an update panel, with UsersRecordControlUpdateProgress shown
		/// while a partial postback runs.
		/// </summary>
		protected System.Web.UI.UpdatePanel UsersRecordControlUpdatePanel;
		protected ThemeButton OKButton;
		protected ThemeButton EditButton;
		protected Footer PageFooter;
		protected Sample.Web.UI.Compatibility.ValidationSummary ValidationSummary1;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Body1;

		#endregion

		#region "Properties"

		
		// read-only properties to access the Context properties for this page
			
		// User Profile
		protected System.Web.Profile.DefaultProfile Profile {
			// A direct cast, so it throws InvalidCastException if the context's profile is not a
			// DefaultProfile.
			get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
		}
		
		
		// Application Object
		protected ASP.global_asax ApplicationInstance {
			// Also a direct cast, to the application class generated from global.asax.
			get { return (ASP.global_asax)this.Context.ApplicationInstance; }
		}
		
		#endregion



        /// <summary>
        /// The constructor runs before the markup controls are assigned, so Initialize only
        /// subscribes the Init and Load handlers.
        /// </summary>
        public ShowUsersPage() : base() {
            this.Initialize();
        }
        #region "Page Load"

        /// <summary>
        /// Forwards to LoadData_Base; because it is public, LoadData can be called from outside
        /// Page_Load, but on a postback the base method does nothing.
        /// </summary>
        public void LoadData() {
            this.LoadData_Base();
        }

        
        #endregion

        #region "Child Action Event Handlers"

        [System.Web.Services.WebMethod ()]
        public static object[] GetRecordFieldValue(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar) {
            // Page methods must be static, so the logic lives in static _Base methods that take
            // the same arguments in the same order.
            return GetRecordFieldValue_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
        }
        [System.Web.Services.WebMethod ()]
        public static object[] GetImage(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar) {
            return GetImage_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
        }
        public void OKButton_Click(object sender, System.EventArgs args)
        {
            this.OKButton_Click_Base(sender, args);
        }

        public void EditButton_Click(object sender, System.EventArgs args)
        {
            this.EditButton_Click_Base(sender, args);
        }


        #endregion  

        #region Event Handlers

        private void Initialize() {
            this.Init += new System.EventHandler(this.Page_InitializeEventHandlers);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        protected virtual void Page_InitializeEventHandlers(object sender, EventArgs e){
            // Edit is wired before OK, but the order does not matter: each button raises only its
            // own Click event.
            this.EditButton.Button.Click += new System.EventHandler(this.EditButton_Click);
            this.OKButton.Button.Click += new System.EventHandler(this.OKButton_Click);
        }

        
        protected virtual void Page_Load(object sender, System.EventArgs e) {
            // Authorization runs on every request, including postbacks, before any data is loaded.
            this.Authorize(this.GetAuthorizedRoles());

            if (!this.IsPostBack) {
                
                this.ValidationSummary1.HeaderText = this.GetResourceValue("ValidationSummaryHeaderText", "testing");
                this.LoadData();
                
            } else {
                    
				
				// __EVENTTARGET is the posted field that names what caused the postback; only
				// "ChildWindowPostBack" triggers a reload, and any other postback leaves data as
				// restored from the post.
				string eventArg = Request["__EVENTTARGET"];
				if (eventArg == "ChildWindowPostBack") {
				try {
					DbUtils.StartTransaction ();
            		this.UsersRecordControl.LoadData();
                	this.DataBind();
				} catch (Exception ex) {
					MiscUtils.RegisterJScriptAlert (this, "Page_Load_Error_Message", ex.Message);
				} finally {
					// In a finally block, so the transaction is ended even when the load or
					// DataBind throws; the error reaches the user only as a script alert.
					DbUtils.EndTransaction ();
				}
				}
				

            } //end of else of if(!this.IsPostBack)
        } //Page_Load

		#endregion
	
		#region Main Functions
		
		
		public static  object[] GetRecordFieldValue_Base(string tableName, string recordID,string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar) {
			// Checks access before any field data is read; GetImage_Base below does not make this
			// call.
			AuthorizePageMethod();
			string val = BaseClasses.Utils.MiscUtils.GetFieldData(tableName, recordID, columnName);
			val = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(val);
			// Positional result: title, encoded value, persist, width, height, scroll bar; width
			// comes before height even though the parameters list height first.
			object[] result = {title, val, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar};
			return result;
		}
				
		public static  object[] GetImage_Base(string tableName, string recordID,string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar) {
			string val;
			// Builds an image tag rather than reading data: table "Users", column "Photo" and
			// record "7" give src
			// ../Shared/ExportFieldValue.aspx?Table=Users&Field=Photo&Record=7, and a space inside
			// a value is encoded as "+".
			val = "<IMG src =\""
			 + "../Shared/ExportFieldValue.aspx?Table="
+ HttpUtility.UrlEncode(tableName)+"&Field="+HttpUtility.UrlEncode(columnName)+"&Record="+HttpUtility.UrlEncode(recordID)
+ "\"/>";
			object[] result = {title, val, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar};
			return result;
		}
		
		public void LoadData_Base() {
        
            try {
                // Data is loaded only on first display; the matching check in the finally keeps
                // EndTransaction paired with this StartTransaction.
                if (!this.IsPostBack) {
                    // Open the Database connection.
                    DbUtils.StartTransaction();
            		this.UsersRecordControl.LoadData();
                	this.DataBind();
	
                } //end of if(!this.IsPostBack)

            } catch (Exception ex) {
                MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
                
            } finally {
                if (!this.IsPostBack) {
                    // Close the Database connection.
                    DbUtils.EndTransaction();
                }
            } //end of try-catch-finally            
        } //LoadData_Base
		 
        
		// Edit functions.
			        
        public void EditButton_Click_Base(object sender, System.EventArgs args) {
			// The template carries a {PK} token; the URL actually used is whatever
			// ModifyRedirectUrl returns for it.
			String destUrl="../Users/EditUsersPage.aspx?Users={PK}";
			bool invokeCommitTransaction = true;
				
			string transactionID = null; 
	
			try {				
				DbUtils.StartTransaction(); 
				
				destUrl = this.ModifyRedirectUrl(destUrl, "", false);
				
				// The commit is reached only if ModifyRedirectUrl did not throw; a throw rolls
				// back, marks ErrorOnPage and shows the message instead of redirecting.
				this.CommitTransaction(sender);
			
			} catch (Exception ex) {
				this.RollBackTransaction(sender);
				invokeCommitTransaction = false;
				this.ErrorOnPage = true;
				MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);			
			} finally {
				DbUtils.EndTransaction();
			}

			// Redirect after the finally block, so the transaction is already ended and the
			// ThreadAbortException that Response.Redirect raises is not caught above.
			if(invokeCommitTransaction) {
                this.ShouldSaveControlsToSession = true;

                // Redirect to the destination page
				this.Response.Redirect(destUrl);
			} else if(transactionID != null && !invokeCommitTransaction) {
                this.ShouldSaveControlsToSession = true;

                // close the windows
				this.CloseWindow(true);
			}
        } // EditButton_Click

		
		
		// Done functions.
			        
        public void OKButton_Click_Base(object sender, System.EventArgs args) {
			bool invokeCommitTransaction = true;
			
			// Casts this.Page to the application base type so the Target parameter is read through
			// that page's Request.
			BaseApplicationPage currentPage = (BaseApplicationPage)this.Page;
			
			string transactionID = null; 

			try {
				transactionID = currentPage.Request.QueryString["Target"];
				
				// A present Target parameter, even an empty one, switches OK from going back to
				// closing the window.
				if(transactionID != null) invokeCommitTransaction = false;

			} catch (Exception ex) {
				invokeCommitTransaction = false;
				this.ErrorOnPage = true;
				MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);			
			} 
			
			if(invokeCommitTransaction) {
                // Session saving is turned on before either exit, so control values are kept for
                // the page the user lands on.
                this.ShouldSaveControlsToSession = true;

				// Redirect back to the calling page
				this.RedirectBack();
			} else if(transactionID != null && !invokeCommitTransaction) {
                // Reached when Target was present: the window is closed instead of going back.
                this.ShouldSaveControlsToSession = true;

                // close the windows
				this.CloseWindow(true);
			}
        } // OKButton_Click

		#endregion
    } // ShowUsersPage
} // testing.UI
