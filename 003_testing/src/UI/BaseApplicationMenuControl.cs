using System;
using System.Web;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;

using BaseClasses.Utils;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;

namespace testing.UI
{
	/// <summary>
	/// BaseApplicationMenuControl is the base class for any Menu control in this project.
	/// It provides common functionality. 
	/// </summary>
	
	  
	public class BaseApplicationMenuControl : BaseClasses.Web.UI.BaseMenuControl 
	{
		/// <summary>
		/// Guards against re-entry. A call that starts while another ModifyRedirectUrl is still
		/// running on this instance gets null instead of recursing.
		/// </summary>
		private bool _modifyRedirectUrlInProgress = false;
		
		public BaseApplicationMenuControl() {
			// PreRender clears this page's session data and Unload saves it. Within one request
			// the clear therefore always runs before the save.
			this.PreRender += new System.EventHandler(this.Control_ClearControls_PreRender);
			this.Unload += new EventHandler(this.Control_SaveControls_Unload);
		}

		/// <summary> 
		/// Replaces the argument values in a redirecting url and also encrypts them if desired.
		/// - Looks for every record and table control on the page and updates the url for each.
		/// </summary>		
		public virtual string ModifyRedirectUrl(string redirectUrl, string redirectArgument, bool bEncrypt) {

			// A nested call returns null, not the url, so callers reached this way must allow for
			// null.
			if(this._modifyRedirectUrlInProgress) {
				return null;
			}

			this._modifyRedirectUrlInProgress = true;
			
			string url = redirectUrl;
			string arg = redirectArgument;

			// Every exit resets the guard flag. A path that returned without resetting it would
			// make every later call on this instance return null.
			if(url == null || url.Length == 0) {
				this._modifyRedirectUrlInProgress = false;
				return "";
			}
			
			// With no '{' there is no placeholder to fill, so the url is returned unchanged.
			if(url.IndexOf('{') < 0) {
				this._modifyRedirectUrlInProgress = false;
				return url;
			}

			// Positional arguments become named placeholders. For example, argument "Grid:ID,Name"
			// turns "{0}" into "{Grid:ID}" and "{1}" into "{Name}". arg is then emptied so the
			// controls do not apply it a second time.
			if(redirectArgument != null && redirectArgument.Length > 0) {
				string[] arrArgs = redirectArgument.Split(",".ToCharArray());
				for(int i = 0; i < arrArgs.Length; i++) {
					url = url.Replace("{" + i.ToString() + "}", "{" + arrArgs[i] + "}");
				}			
				arg = "";
			}
			
			ArrayList recordControlsList = this.GetAllRecordAndTableControls();

			// With no record or table control below this menu, any placeholders stay in the
			// returned url.
			if(recordControlsList.Count == 0) {
				this._modifyRedirectUrlInProgress = false;
				return url;
			}
			
			// saves having to loop through the recordControlsList while looking for a matching ID.
			System.Collections.Hashtable recordControlHash = new System.Collections.Hashtable();
			foreach(Control recControl in recordControlsList) {
				// Hashtable.Add throws on a duplicate key. UniqueID is distinct per control on a
				// page, so each control is added once.
				recordControlHash.Add(recControl.UniqueID, recControl);
			}


			// Ensures that we have a unique list of control IDs in the url.
			ArrayList expIdList = new ArrayList();
			
			string tempUrl = url;
			// Scans the {...} pairs from left to right. Each pass cuts tempUrl just after the '}'
			// it handled, so "a={G:Id}&b={Id}" yields "G:Id" and then "Id".
			while ( tempUrl.IndexOf('{') > 0 & tempUrl.IndexOf('}') > 0 & tempUrl.IndexOf('{') < tempUrl.IndexOf('}' )) {
				int firstBracketPos = tempUrl.IndexOf('{');
				int endBracketPos = tempUrl.IndexOf('}');

				string s = tempUrl.Substring(firstBracketPos + 1, endBracketPos - firstBracketPos-1);
				tempUrl = tempUrl.Substring(endBracketPos + 1);

				string exp_lead = null;
				// Only the text before the first colon can name a control. "{Id}" has no colon,
				// and ":x" has the colon at position 0, so both leave exp_lead null.
				if(s.IndexOf(":") > 0) {
					exp_lead = s.Substring(0, s.IndexOf(":"));
				}
				   
				// Make sure it is neither a keyword nor known expression
				if(exp_lead != null && exp_lead.Length > 0 && StringUtils.InvariantLCase(exp_lead) != StringUtils.InvariantLCase("NoUrlEncode:") && !BaseClasses.Data.BaseRecord.IsKnownExpressionPrefix(exp_lead) &&  recordControlHash.Contains(exp_lead) && !expIdList.Contains(exp_lead)) {
					// A prefix is kept only if it is a record or table control's UniqueID, is not
					// a known expression prefix, and is not already listed.
					expIdList.Add(exp_lead);
				}
			}

			// First we update the exp and arg if the control id is given.
			foreach(string idVal in expIdList) {
				// Controls named in the url are applied first, in the order they appear in the
				// url.
				Control recordControl = (Control)recordControlHash[idVal];

				if(recordControl != null) {
					// Each control receives the url returned by the previous one, so it sees only
					// the placeholders that are still unfilled.
					if(recordControl is BaseApplicationRecordControl) {
						url = ((BaseApplicationRecordControl)recordControl).ModifyRedirectUrl(url, arg, bEncrypt);
					} else if(recordControl is BaseApplicationTableControl) {
						url = ((BaseApplicationTableControl)recordControl).ModifyRedirectUrl(url, arg, bEncrypt);
					}
				}
			}

			// Now we update the exp and arg for every control that was not updated in the previous loop.
			foreach(Control recControl in recordControlsList) {
				// This if will only be false if arg and exp have already been updated.
				if(expIdList.IndexOf(recControl.ID) < 0) {
					
					// Every other record or table control then gets its turn. The record-control
					// type is checked before the table-control type.
					if(recControl is BaseApplicationRecordControl) {
						url = ((BaseApplicationRecordControl)recControl).ModifyRedirectUrl(url, arg, bEncrypt);
					} else if(recControl is BaseApplicationTableControl) {
						url = ((BaseApplicationTableControl)recControl).ModifyRedirectUrl(url, arg, bEncrypt);
					}
				}
			}
			
			// Normal exit from the substitution. Clearing the flag here lets the next call run.
			this._modifyRedirectUrlInProgress = false;
			return url;
		}

		/// <summary>
		/// Fills in an arraylist with all the record and table controls on the page.
		/// </summary>
		private ArrayList GetAllRecordAndTableControls() {
			
			ArrayList returnArray = new ArrayList();
			// The walk starts at this menu control, so only controls nested below it are found,
			// not the rest of the page.
			this.GetAllRecordAndTableControls(this, returnArray);
			return returnArray;
		}

		/// <summary>
		/// Recursively fills in the passed in arraylist with all the record and table controls below the passed in ctl.
		/// </summary>
		private void GetAllRecordAndTableControls(Control ctl, ArrayList controlList) {

			if(ctl == null) {
				return;
			}

			// Depth-first, with the parent listed before its children. A match's children are
			// still searched, so nested record or table controls are included too.
			if(ctl is BaseApplicationRecordControl || ctl is BaseApplicationTableControl) {
				controlList.Add(ctl);
			}
			
			foreach(Control subCtl in ctl.Controls) {
				this.GetAllRecordAndTableControls(subCtl, controlList);
			}
		}

		/// <summary>
		/// This method saves any table and record controls on the page to session.
		/// </summary> 
		protected void Control_SaveControls_Unload(object sender, EventArgs e) {

			// The cast throws InvalidCastException if the hosting page is not a
			// BaseApplicationPage.
			if(((BaseApplicationPage)this.Page).ShouldSaveControlsToSession) {	
				this.SaveControlsToSession();
			}			
		}

		/// <summary>
		/// This method implements the saving of changes made to the record and table
		/// controls on this page into session.
		/// </summary>
		protected virtual void SaveControlsToSession() {
			// One reason you may want to override this function and not call it at all, is if
			// you do not want to use session at all on this page, and only use ViewState.
			// Use at your own risk.
		}

		/// <summary>
		/// Implements clearing of any data saved in session by this page's controls.
		/// </summary>
		protected void Control_ClearControls_PreRender(object sender, EventArgs e)       {
			// Runs at PreRender, before the Unload save, so anything cleared here can still be
			// saved again later in the same request.
			this.ClearControlsFromSession();
		}
		
		/// <summary>
		/// Clears from session this page's controls.
		/// </summary>
		protected virtual void ClearControlsFromSession() {			
			// Not everytime someone reaches this page should they be loading data from session.
			// For instance, when someone clicks a link to a Add New Record Page.
			// In that case you woudn't want to load the controls (record or table) with the data in session.
			// You want to clear the session, so that they reach a blank page/control.
			// However in the case of a record or table control that is included multiple times on the page,
			// you only want to clear the values that apply to this instance of the control.
		}		

		#region "Helper functions"

		/// <summary> 
		/// Saves a name and value pair into session, specific to this page (no collision with other pages) and this user's session/visit to this page so no collision with self.
		/// </summary>
		/// <remarks> 
		/// Use GetFromSession() to retrieve. Remove with RemoveFromSession()
		/// <para>The session state mode needs to be turned on in web.config.
		/// Alternatively you could use ViewState (ControlsBase class provides ViewState[] interface)</para>
		///	<para>This function is rarely used for Table or Record controls because they implement this automatically.
		/// This function is useful for saving non table/record or custom values into session.</para>		    
        ///	<para>Note that C# recommends that you convert your own values for the DateTime data type to their XmlString representation first.</para>		    
		/// </remarks> 		
		public void SaveToSession(Control control, string value) {
			
			// The key is the control's UniqueID, so two instances of the same control keep
			// separate values.
			this.SaveToSession(control.UniqueID, value);
		}

		/// <summary> 
		/// Read and Return a value for a name that was stored in a previous request into session, specific to this page and this user's session/visit to this page.
		/// </summary>
		/// <remarks> 
		/// Use SaveToSession() function to save.
		/// If not found the defaultValue is returned.
		/// <para>This function is rarely used for Table or Record controls because they implement this automatically.
		/// This function is useful for retrieving custom values that you wrote into session earlier.</para>		    
 		///	<para>Note that C# recommends that you convert your own values for the DateTime data type from their XmlString representation first.</para>		    
		/// </remarks> 		
		public string GetFromSession(Control control, string defaultValue) {
			return this.GetFromSession(control.UniqueID, defaultValue);
		}

	
		/// <summary> 
		/// Read and Return a value for a name that was stored in a previous request into session, specific to this page and this user's session/visit to this page.
		/// If not found a null will be returned.
		/// </summary>
		public string GetFromSession(Control control) {
			return this.GetFromSession(control.UniqueID, null);
		}

		/// <summary> 
		/// Remove from session state a value stored previously with the given name, specific to this page and this user's session/visit to this page.
		/// </summary>
		public void RemoveFromSession(Control control) {
			this.RemoveFromSession(control.UniqueID);
		}

		/// <summary> 
		/// Returns a bool determing if the control value is stored in Session, specific to this page and this user's session/visit to this page.
		/// </summary>
		public bool InSession(Control control) {
			return this.InSession(control.UniqueID);
		}

		/// <summary> 
		/// Saves a name and value pair into session, specific to this page (no collision with other pages) and this user's session/visit to this page so no collision with self.
		/// </summary>
		/// <remarks> 
		/// Use GetFromSession() to retrieve. Remove with RemoveFromSession()
		/// <para>The session state mode needs to be turned on in web.config.
		/// Alternatively you could use ViewState (ControlsBase class provides ViewState[] interface)</para>
		///	<para>This function is rarely used for Table or Record controls because they implement this automatically.
		/// This function is useful for saving non table/record or custom values into session.</para>		    
        ///	<para>Note that C# recommends that you convert your own values for the DateTime data type to their XmlString representation first.</para>		    
		/// </remarks> 		
		public void SaveToSession(Control control, string variable, string value) {
			
			// The key is UniqueID followed directly by variable with no separator. "A" with "1B"
			// and "A1" with "B" therefore share a key.
			this.SaveToSession(control.UniqueID + variable, value);
		}

		/// <summary> 
		/// Read and Return a value for a name that was stored in a previous request into session, specific to this page and this user's session/visit to this page.
		/// </summary>
		/// <remarks> 
		/// Use SaveToSession() function to save.
		/// If not found the defaultValue is returned.
		/// <para>This function is rarely used for Table or Record controls because they implement this automatically.
		/// This function is useful for retrieving custom values that you wrote into session earlier.</para>		    
 		///	<para>Note that C# recommends that you convert your own values for the DateTime data type from their XmlString representation first.</para>		    
		/// </remarks> 		
		public string GetFromSession(Control control, string variable, string defaultValue) {
			return this.GetFromSession(control.UniqueID + variable, defaultValue);
		}

		/// <summary> 
		/// Remove from session state a value stored previously with the given name, specific to this page and this user's session/visit to this page.
		/// </summary>
		public void RemoveFromSession(Control control, string variable) {
			this.RemoveFromSession(control.UniqueID + variable);
		}

		/// <summary> 
		/// Returns a bool determing if the control value is stored in Session, specific to this page and this user's session/visit to this page.
		/// </summary>
		public bool InSession(Control control, string variable) {
			return this.InSession(control.UniqueID + variable);
		}

		/// <summary> 
		/// Saves a name and value pair into session, specific to this page (no collision with other pages) and this user's session/visit to this page so no collision with self.
		/// </summary>
		/// <remarks> 
		/// Use GetFromSession() to retrieve. Remove with RemoveFromSession()
		/// <para>The session state mode needs to be turned on in web.config.
		/// Alternatively you could use ViewState (ControlsBase class provides ViewState[] interface)</para>
		///	<para>This function is rarely used for Table or Record controls because they implement this automatically.
		/// This function is useful for saving non table/record or custom values into session.</para>		    
        ///	<para>Note that C# recommends that you convert your own values for the DateTime data type to their XmlString representation first.</para>		    
		/// </remarks> 		
		public void SaveToSession(string name, string value) {
			// Page.Session throws HttpException when session state is disabled for the page.
			this.Page.Session[this.GetValueKey(name)] = value;
		}

		/// <summary> 
		/// Read and Return a value for a name that was stored in a previous request into session, specific to this page and this user's session/visit to this page.
		/// </summary>
		/// <remarks> 
		/// Use SaveToSession() function to save.
		/// If not found the defaultValue is returned.
		/// <para>This function is rarely used for Table or Record controls because they implement this automatically.
		/// This function is useful for retrieving custom values that you wrote into session earlier.</para>		    
 		///	<para>Note that C# recommends that you convert your own values for the DateTime data type from their XmlString representation first.</para>		    
		/// </remarks> 		
		public string GetFromSession(string name, string defaultValue) {
			// The string cast throws InvalidCastException if something other than a string was
			// stored under this key.
			string obj = (string)this.Page.Session[this.GetValueKey(name)];
			// An empty stored string counts as missing. Saving "" and reading it back yields
			// defaultValue.
			if(obj == null || obj.Length == 0) {
				obj = defaultValue;
			}

			return obj;
		}

		/// <summary> 
		/// Read and Return a value for a name that was stored in a previous request into session, specific to this page and this user's session/visit to this page.
		/// </summary>
		/// <remarks> 
		/// Use SaveToSession() function to save.
		/// If not found null will be returned, but NOTE that null is also returned if you had previously saved a null !! To disambiguate make sure you use inSession() first or you can use the 2 argument version of this function and pass in a default value to be retured
		/// <para>This function is rarely used for Table or Record controls because they implement this automatically.
		/// This function is useful for retrieving custom values that you wrote into session earlier.</para>		    
 		///	<para>Note that C# recommends that you convert your own values for the DateTime data type from their XmlString representation first.</para>		    
		/// </remarks> 		
		public string GetFromSession(string name) {
			return this.GetFromSession(name, null);
		}

		/// <summary> 
		/// Remove from session state a value stored previously with the given name, specific to this page and this user's session/visit to this page.
		/// </summary>
		public void RemoveFromSession(string name) {
            this.Page.Session.Remove(this.GetValueKey(name));
		}

		/// <summary> 
		/// Test if a value is stored in session, with the given name, specific to this page and this user's session/visit to this page.
		/// </summary>
		public bool InSession(string name) {			
			// True for a stored "", even though GetFromSession returns the default for that value.
			return (this.Page.Session[this.GetValueKey(name)] != null);
		}

		/// <summary> 
		/// Construct a session key based on name, this pagename and this session/user visit to this pagename.
		/// </summary>
		public string GetValueKey(string name) {
			// Example: session "abc", path "~/Users/List.aspx" and name "Sort" give
			// "abc~/Users/List.aspxSort". Each page therefore gets its own keys for the same name.
			return(this.Page.Session.SessionID + this.Page.AppRelativeVirtualPath + name);
		}

		/// <summary> 
		/// Returns the global resource value for the given key, or an empty string if it is not found.
		/// </summary>
		public string GetResourceValue(string keyVal, string appName) {
			// Only the conversion to string is inside the try. Errors from the resource lookup
			// itself reach the caller.
			object val = base.GetGlobalResourceObject(appName, keyVal);
			try {
				if(val != null) {
					return val.ToString();
				}
				return "";
			}
			catch(Exception) {
				return "";
			}
		}


		 
		#endregion
		
	}
  
}
