/*
 * Code-behind for a page that edits one user record through a UsersRecordControl with Save and
 * Cancel buttons. The constructor hooks Init and Load. Init attaches the button click handlers.
 * Load authorizes the caller and, on a first request, loads the record inside a database
 * transaction. Save runs SaveData and commits in its own transaction, then either redirects back
 * or, when a Target query value is present, registers an add-button script and closes the popup
 * window. Static web methods let client script fetch a field value or an image tag without a page
 * instance.
 */
using System;
using System.Data;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;
using buglog.UI.Controls.EditUsersPage;
using buglog.Data;


namespace buglog.UI
{
  /// <summary>
  /// Implements IRequiresSessionState so that ASP.NET gives the page read-write session access for
  /// the request.
  /// </summary>
  public class EditUsersPage
		: BaseApplicationPage, System.Web.SessionState.IRequiresSessionState
  {
		/// <summary>
		/// These protected fields are filled by ASP.NET from the markup controls with matching IDs,
		/// so renaming a field needs the same change to the control ID in the .aspx markup.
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
		protected System.Web.UI.WebControls.Literal DataRegistrationLabel;
		protected System.Web.UI.WebControls.TextBox DataRegistration;
		protected System.Web.UI.WebControls.ImageButton DataRegistrationPopupButton;
		protected CalendarExtendarClass DataRegistrationCalendarExtender;
		protected Sample.Web.UI.Compatibility.RequiredFieldValidator DataRegistrationRequiredFieldValidator;
		protected BaseClasses.Web.UI.WebControls.TextBoxMaxLengthValidator DataRegistrationTextBoxMaxLengthValidator;
		protected System.Web.UI.WebControls.Literal UserNameLabel;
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
		/// <summary>
		/// Owns the user record: LoadData fills it, SaveData writes it back, and after a save its
		/// DataSource supplies the key values.
		/// </summary>
		protected buglog.UI.Controls.EditUsersPage.UsersRecordControl UsersRecordControl;
		protected System.Web.UI.UpdatePanel UsersRecordControlUpdatePanel;
		protected ThemeButton SaveButton;
		protected ThemeButton CancelButton;
		protected Footer PageFooter;
		protected Sample.Web.UI.Compatibility.ValidationSummary ValidationSummary1;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Body1;

		/// <summary>
		/// The constructor only wires lifecycle handlers, because the child controls do not exist
		/// yet at this point.
		/// </summary>
		public EditUsersPage()
		{
			Initialize();
		}

		private void Initialize()
		{
			this.Init += new EventHandler(Page_InitializeEventHandlers);
			this.Load += new EventHandler(Page_Load);
		}

	  #region Event Handlers
    
	/// <summary>
	/// Runs during Init, before postback events are raised, so the Click handlers on the inner
	/// buttons of the ThemeButtons are attached before a Save or Cancel postback is dispatched.
	/// </summary>
	protected virtual void Page_InitializeEventHandlers(object sender, EventArgs e)
	{
	
		// Register the event handlers.
	
			this.CancelButton.Button.Click += this.CancelButton_Click;
			this.SaveButton.Button.Click += this.SaveButton_Click;
	}

	protected virtual void Page_Load(object sender, EventArgs e)
	{
		
		// Authorization runs first on every request, before any data is loaded and before any
		// button handler runs later in the lifecycle.
		this.Authorize(this.GetAuthorizedRoles());

		// On the first request the validation summary header comes from a resource value and the
		// record is loaded. A postback reloads only in the child-window case below.
		if (!IsPostBack)
		{

			this.ValidationSummary1.HeaderText = this.GetResourceValue("ValidationSummaryHeaderText", "buglog");
			
			this.LoadData();
		}
		else
		{
        
			// A postback whose event target is the literal ChildWindowPostBack reloads and rebinds
			// the record inside a transaction. Any other postback skips reloading here.
			if (Request["__EVENTTARGET"] == "ChildWindowPostBack")
			{
				try {
					DbUtils.StartTransaction();
					
						this.UsersRecordControl.LoadData();
						this.DataBind();
				}
				catch (Exception ex)
				{
					// The error becomes a script alert instead of propagating, and the finally
					// block still ends the transaction.
					MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
				}
				finally
				{
					DbUtils.EndTransaction();
				}
			}
		}

	} 



  #endregion



		#region Web Methods

        /// <summary>
        /// This static page method can be called from client script and only forwards to its _Base
        /// counterpart.
        /// </summary>
        [System.Web.Services.WebMethod()]
		public static object[] GetRecordFieldValue(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
		{
			return GetRecordFieldValue_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
		}
		/// <summary>
		/// Authorizes the call, reads the column value of the given record and HTML-encodes it for
		/// display. The result is ordered title, value, persist, width, height, scroll bar, so
		/// width comes before height even though the parameters list height first.
		/// </summary>
		public static object[] GetRecordFieldValue_Base(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
		{
			AuthorizePageMethod();
			string plainValue = NetUtils.EncodeStringForHtmlDisplay(MiscUtils.GetFieldData(tableName, recordID, columnName));
			return new object[]{title, plainValue, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar};
		}
        [System.Web.Services.WebMethod()]
		public static object[] GetImage(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
		{
			return GetImage_Base(tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
		}
		/// <summary>
		/// Builds an IMG tag whose src points at the shared ExportFieldValue page with table, field
		/// and record in the query string. The whole URL is attribute-encoded once after
		/// concatenation, so the individual values are not URL-encoded. The array has the same
		/// layout as in GetRecordFieldValue_Base.
		/// </summary>
		public static object[] GetImage_Base(string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
		{
			string imageTag = "<IMG src =\"" + System.Web.HttpUtility.HtmlAttributeEncode("../Shared/ExportFieldValue.aspx?Table=" + tableName + "&Field=" + columnName + "&Record=" + recordID) + "\"/>";
			return new object[]{title, imageTag, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar};
		}
	
	#endregion
		#region Methods

		public void LoadData()
		{
			LoadData_Base();
		}
		/// <summary>
		/// Does nothing on a postback. The transaction start and end are guarded by the same
		/// IsPostBack test, so they pair up. A failure is shown as a script alert.
		/// </summary>
		public void LoadData_Base()
		{
			try {
				if (!IsPostBack) {
					DbUtils.StartTransaction();
					this.UsersRecordControl.LoadData();
					this.DataBind();
				}
			}
			catch (Exception ex)
			{
				MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
			}
			finally
			{
				if (!IsPostBack)
				{
					DbUtils.EndTransaction();
				}
			}
		}
		
		public void CancelButton_Click(object sender, System.EventArgs args)
		{
			CancelButton_Click_Base(sender, args);
		}
		/// <summary>
		/// Cancel never saves. With no Target query value, control state is saved to the session
		/// and the page redirects back. With a Target value, the window is closed instead. If
		/// reading the query string throws, destinationUrl stays null, an alert is shown and
		/// neither navigation runs.
		/// </summary>
		public void CancelButton_Click_Base(object sender, System.EventArgs args)
		{
		
			bool shouldRedirect = true;
			string navigateUrl = null;
			string destinationUrl = navigateUrl;
			try {
				destinationUrl = Page.Request.QueryString["Target"];
				if (destinationUrl != null) {
					shouldRedirect = false;
				}
				
			}
			catch (Exception ex)
			{
				shouldRedirect = false;
				this.ErrorOnPage = true;
				MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
			if (shouldRedirect){
			
				this.ShouldSaveControlsToSession = true;
			    this.RedirectBack();
				
			} else if (destinationUrl != null && !shouldRedirect) {
				this.ShouldSaveControlsToSession = true;
				CloseWindow(true);
			}
		}
		/// <summary>
		/// Event handler for SaveButton.Click
		/// </summary>
		///  <param name="sender">
		/// The object that initiated this event
		/// </param>
		///  <param name="args">
		/// Describes the event arguments received
		/// </param>
		public void SaveButton_Click(object sender, System.EventArgs args)
		{
			SaveButton_Click_Base(sender, args);
		}
		
		///  <summary>
		/// Saves the data from the Edit page
		/// </summary>
		/// <param name="sender">
		/// The object that initiated this event
		/// </param>
		/// <param name="args">
		/// Describes the event arguments received
		/// </param>
		public void SaveButton_Click_Base(object sender, System.EventArgs args)
		{
			bool shouldRedirect = true;
			string navigateUrl = null;
			string destinationUrl = navigateUrl;
			
			try {
				
				// One transaction covers the save. CommitTransaction commits it, the catch rolls
				// it back, and finally always ends it.
				DbUtils.StartTransaction();

				
				// When IsPageRefresh is set the save is skipped, but the commit below still runs.
				if (!this.IsPageRefresh) {
					this.UsersRecordControl.SaveData();
				}
				this.CommitTransaction(sender);
				// A Target query value means another page opened this one. The saved record's keys
				// are handed back to that page instead of redirecting.
				destinationUrl = Page.Request.QueryString["Target"];
				if (destinationUrl != null) {
					string add_keyProperty = null;
					string DFKA = null;
					string add_jsEscapedKeyProperty = DFKA = add_keyProperty;
					// DFKA names a column, looked up by any of its names, whose value is returned
					// as the key property.
					DFKA = Page.Request.QueryString["DFKA"];
					
					if (this.UsersRecordControl != null && this.UsersRecordControl.DataSource != null) {
						// Example: a saved user with UserId0 42 and DFKA naming a column that
						// holds tester1 gives the script "42" as the escaped key and "tester1" as
						// the key property. A null key property falls back to "42".
						add_jsEscapedKeyProperty = this.UsersRecordControl.DataSource.UserId0.ToString();
						add_keyProperty = this.UsersRecordControl.DataSource.GetValue(this.UsersRecordControl.DataSource.TableAccess.TableDefinition.ColumnList.GetByAnyName(DFKA)).ToString();
						if (add_keyProperty == null) {
							add_keyProperty = add_jsEscapedKeyProperty;
						}
						BaseClasses.Utils.MiscUtils.RegisterAddButtonScript(this, destinationUrl, add_jsEscapedKeyProperty, add_keyProperty);
					}
					shouldRedirect = false;
				}
				
			}
			catch (Exception ex)
			{
				// On any failure the transaction is rolled back, navigation is suppressed,
				// ErrorOnPage is set and the message is shown as an alert, so the user stays on
				// the form.
				this.RollBackTransaction(sender);
				shouldRedirect = false;
				this.ErrorOnPage = true;
				MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
			finally
			{
				DbUtils.EndTransaction();
			}
			
            // Redirects back when there was no Target and no error, and closes the window when
            // Target was read. This also happens after an error that occurred once Target had been
            // read. If there was an error before Target was read, neither branch runs.
            if (shouldRedirect) {
			
				this.ShouldSaveControlsToSession = true;
			    this.RedirectBack();
				
			} else if (destinationUrl != null && !shouldRedirect) {
				this.ShouldSaveControlsToSession = true;
				CloseWindow(true);
			}
			
		}

  #endregion

  
		/// <summary>
		/// Typed view of the request's profile. The cast throws if the profile object is not a
		/// DefaultProfile.
		/// </summary>
		protected System.Web.Profile.DefaultProfile Profile
		{
			get
			{
				return (System.Web.Profile.DefaultProfile)this.Context.Profile;
			}
		}

		/// <summary>
		/// Typed view of the running application instance as the global.asax class. The cast throws
		/// if the instance is of another type.
		/// </summary>
		protected ASP.global_asax ApplicationInstance
		{
			get
			{
				return (ASP.global_asax)this.Context.ApplicationInstance;
			}
		}
  }
  
}
