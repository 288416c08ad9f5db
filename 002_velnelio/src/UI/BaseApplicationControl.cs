using System;
using System.Web;
using System.Web.UI;

using BaseClasses.Utils;

namespace velnelio.UI
{
	/// <summary>
	/// What the record and table controls of this project share: the page's Response and Server,
	/// control lookup, and values kept in session per page and visit.
	/// </summary>
	public class BaseApplicationControl : System.Web.UI.Control
	{
		public BaseApplicationControl()
		{
			// PreRender clears this control's session data and Unload saves it again when the page
			// is left (ShouldSaveControlsToSession).
			this.PreRender += new EventHandler(this.Control_ClearControls_PreRender);
			this.Unload += new EventHandler(this.Control_SaveControls_Unload);
		}

		protected HttpResponse Response {
			get { return this.Page.Response; }
		}

		protected HttpServerUtility Server {
			get { return this.Page.Server; }
		}

		public Control FindControlRecursively(string id)
		{
			return MiscUtils.FindControlRecursively(this, id);
		}

		#region "Session"

		protected void Control_SaveControls_Unload(object sender, EventArgs e)
		{
			if (((BaseApplicationPage)this.Page).ShouldSaveControlsToSession) {
				this.SaveControlsToSession();
			}
		}

		/// <summary>
		/// Saves this control's filters and state to session; overridden by the generated controls.
		/// </summary>
		protected virtual void SaveControlsToSession()
		{
		}

		protected void Control_ClearControls_PreRender(object sender, EventArgs e)
		{
			this.ClearControlsFromSession();
		}

		/// <summary>
		/// Clears what this control saved in session; overridden by the generated controls.
		/// </summary>
		protected virtual void ClearControlsFromSession()
		{
		}

		public void SaveToSession(Control control, string value)
		{
			this.SaveToSession(control.UniqueID, value);
		}

		public string GetFromSession(Control control, string defaultValue)
		{
			return this.GetFromSession(control.UniqueID, defaultValue);
		}

		public string GetFromSession(Control control)
		{
			return this.GetFromSession(control.UniqueID, null);
		}

		public void RemoveFromSession(Control control)
		{
			this.RemoveFromSession(control.UniqueID);
		}

		public bool InSession(Control control)
		{
			return this.InSession(control.UniqueID);
		}

		public void SaveToSession(Control control, string variable, string value)
		{
			this.SaveToSession(control.UniqueID + variable, value);
		}

		public string GetFromSession(Control control, string variable, string defaultValue)
		{
			return this.GetFromSession(control.UniqueID + variable, defaultValue);
		}

		public void RemoveFromSession(Control control, string variable)
		{
			this.RemoveFromSession(control.UniqueID + variable);
		}

		public bool InSession(Control control, string variable)
		{
			return this.InSession(control.UniqueID + variable);
		}

		/// <summary> 
		/// Saves a name and value pair into session, specific to this page and this user's visit.
		/// </summary>
		public void SaveToSession(string name, string value)
		{
			this.Page.Session[this.GetValueKey(name)] = value;
		}

		/// <summary> 
		/// The value saved under name, or defaultValue when none (or an empty one) was saved.
		/// </summary>
		public string GetFromSession(string name, string defaultValue)
		{
			string obj = (string)this.Page.Session[this.GetValueKey(name)];
			if (obj == null || obj.Length == 0) {
				obj = defaultValue;
			}
			return obj;
		}

		public string GetFromSession(string name)
		{
			return this.GetFromSession(name, null);
		}

		public void RemoveFromSession(string name)
		{
			this.Page.Session.Remove(this.GetValueKey(name));
		}

		public bool InSession(string name)
		{
			return this.Page.Session[this.GetValueKey(name)] != null;
		}

		/// <summary> 
		/// Session key of name for this session and this page, e.g. "abc~/Task/ShowTaskPage.aspxSort".
		/// </summary>
		public string GetValueKey(string name)
		{
			return this.Page.Session.SessionID + this.Page.AppRelativeVirtualPath + name;
		}

		#endregion
	}
}
