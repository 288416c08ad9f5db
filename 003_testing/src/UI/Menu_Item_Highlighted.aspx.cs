/*
 * A user control with one link button that data-binds inside a database transaction on its first
 * request and again when a child window posts back. Two static web methods build popup payloads
 * for a client script: one HTML-encodes a field value looked up by table, record and column, the
 * other wraps an image tag pointing at an export page. Both return the same six-element array
 * layout. The constructor attaches the Init and Load handlers, and Init attaches the button's
 * click handler.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BaseClasses.Web.UI.WebControls;
using BaseClasses;
using BaseClasses.Utils;

namespace testing.UI {
public class Menu_Item_Highlighted : BaseApplicationUserControl, IMenu_Item_Highlighted {
	//---------------------------------------------------------------------
	// ClassFields
	//-------------------------------------------------------------------
	protected LinkButton _Button;

	#region Web Form Designer generated code override

	protected new DefaultProfile Profile {
		get { return (DefaultProfile) Context.Profile; }
	}

	protected new ASP.global_asax ApplicationInstance {
		get { return (ASP.global_asax) Context.ApplicationInstance; }
	}

	//Initialize the page
	public Menu_Item_Highlighted() {
		// Handlers must be attached here, before the control lifecycle raises Init and Load, or
		// neither handler would run.
		Initialize();
	}

	public void LoadData() {
		this.LoadData_Base();
	}

	[System.Web.Services.WebMethod]
	public static object[] GetRecordFieldValue(string tableName, string recordID, 
		string columnName, string title, bool persist, int popupWindowHeight, 
		int popupWindowWidth, bool popupWindowScrollBar) {
		return GetRecordFieldValue_Base(tableName, recordID, columnName, title, 
			persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
	}

	[System.Web.Services.WebMethod]
	public static object[] GetImage(string tableName, string recordID, 
		string columnName, string title, bool persist, int popupWindowHeight, 
		int popupWindowWidth, bool popupWindowScrollBar) {
		return GetImage_Base(tableName, recordID, columnName, title, 
			persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
	}

	public void Button_Click(object sender, System.EventArgs args) {
		Button_Click_Base(sender, args);
	}

	// Hooks up the page lifecycle event handlers
	private void Initialize() {
		this.Init += new System.EventHandler(this.Page_InitializeEventHandlers);
		this.Load += new System.EventHandler(this.Page_Load);
	}

	// Occurs before the page is initialized, used to setup event handlers
	protected virtual void Page_InitializeEventHandlers(object sender, System.EventArgs e) {
		// Button must resolve to a control with ID _Button by Init time, because a null lookup
		// makes this attachment throw.
		this.Button.Click += new System.EventHandler(this.Button_Click);
	}

	
	// Occurs on each loading of the page
	protected virtual void Page_Load(object sender, System.EventArgs e) {
		// On the first request the data is bound once and the method returns, so the postback
		// branch below runs only on later requests.
		if(! this.IsPostBack) {
			this.LoadData();
	
			return;
		};


		

		// Only a postback tagged ChildWindowPostBack rebinds, picking up data a child window
		// changed; other postbacks keep their view state values.
		if(Request["__EVENTTARGET"]=="ChildWindowPostBack") {

			try {
				// Open Transaction
				DbUtils.StartTransaction();
				DataBind();
			}
			catch (Exception ex) {
				// The error reaches the user as a script alert instead of propagating, and the
				// finally block still ends the transaction.
				MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
			}
			finally {
				// Close Transaction
				DbUtils.EndTransaction();
			}
		}
	}

	public static object[] GetRecordFieldValue_Base(string tableName, string recordID, 
		string columnName, string title, bool persist, int popupWindowHeight, 
		int popupWindowWidth, bool popupWindowScrollBar) {

		// Retrieve the Field value
		string fieldData = NetUtils.EncodeStringForHtmlDisplay(
			MiscUtils.GetFieldData(tableName, recordID, columnName));

		// Width comes before height here, the reverse of the parameter order, so a call with
		// height 300 and width 500 returns [title, data, persist, 500, 300, scrollbar].
		return new object[] {title, fieldData, persist, 
				popupWindowWidth, popupWindowHeight, popupWindowScrollBar};
	}

	/// <summary>
	/// Each query value is URL-encoded, so a record ID such as a&amp;b is sent as a%26b and cannot
	/// split into extra parameters.
	/// </summary>
	public static object[] GetImage_Base(string tableName, string recordID, 
		string columnName, string title, bool persist, int popupWindowHeight, 
		int popupWindowWidth, bool popupWindowScrollBar) {

		// Retrieve the Field value
		string fieldData = "<IMG" + " src =\"" + 
			"../Shared/ExportFieldValue.aspx?Table=" + HttpUtility.UrlEncode(tableName) +
			"&Field=" + HttpUtility.UrlEncode(columnName) + "&Record=" + HttpUtility.UrlEncode(recordID) + 
			"\"/>";

		return new object[] {title, fieldData, persist, 
				popupWindowWidth, popupWindowHeight, popupWindowScrollBar};
	}

	// Retrieves the values for all web controls from the underlying data source
	// and is called when the page is loaded for the first time
	public void LoadData_Base() {
		try {
			// Fetch this screen for the first time
			if(! this.IsPostBack) {

				// Open Transaction
				DbUtils.StartTransaction();

				DataBind();
			}
		}
		catch (Exception ex) {
			MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
		}
		finally {
			// The IsPostBack check is repeated so that EndTransaction runs only when the matching
			// StartTransaction above ran.
			if(! this.IsPostBack) {
				// Close Transaction
				DbUtils.EndTransaction();
			}
		}
	}

	//-----------------------------------------------------------
	// Control Properties
	//-----------------------------------------------------------
		[System.ComponentModel.DefaultValue(""), 
		System.ComponentModel.Category("Behavior"), 
		System.ComponentModel.NotifyParentProperty(true), 
		System.ComponentModel.Bindable(true), 
		System.ComponentModel.DesignerSerializationVisibility(
			System.ComponentModel.DesignerSerializationVisibility.Content)]
		public LinkButton Button {
			get {
				// The control is searched for on every access without caching; an ID match of
				// another control type throws InvalidCastException.
				return (LinkButton) MiscUtils.FindControlRecursively(this, 
					"_Button");
			}
		}	
		
		public override bool Visible {
			get {
				return base.Visible;
			}

			set {
				base.Visible = value;
			}
		}	
	#endregion Web Form Designer generated code
	#region Standard Event Handlers


	public void Button_Click_Base(object sender, System.EventArgs args) {
	
	}

	#endregion

}
}
