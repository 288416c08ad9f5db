using System;
using System.Web;
using System.Web.UI;

using BaseClasses;
using BaseClasses.Data;

namespace buglog.UI
{
	/// <summary>
	/// BaseApplicationTableControl is the base class of the table controls of this project. Like
	/// <see cref="BaseApplicationRecordControl"/> it fills redirect-url placeholders (from the
	/// selected row's record, which the generated controls pass in), keeps values in session per
	/// page and control, saves itself to session on Unload when the page asks for it and clears its
	/// saved values on PreRender.
	/// </summary>
	public class BaseApplicationTableControl : Control
	{
		public BaseApplicationTableControl()
		{
			this.PreRender += new EventHandler(this.Control_ClearControls_PreRender);
			this.Unload += new EventHandler(this.Control_SaveControls_Unload);
		}

		/// <summary>
		/// True when url has a placeholder for this control: one without a control prefix ({PK},
		/// {FV:Column}) or one prefixed with this control's ID.
		/// </summary>
		public bool AreAnyUrlParametersForMe(string url, string arg)
		{
			if (url == null)
			{
				return false;
			}
			int start = url.IndexOf('{');
			while (start >= 0)
			{
				int end = url.IndexOf('}', start);
				if (end < 0)
				{
					return false;
				}
				string placeholder = url.Substring(start + 1, end - start - 1);
				int colon = placeholder.IndexOf(':');
				string prefix = colon > 0 ? placeholder.Substring(0, colon) : null;
				if (prefix == null || prefix == this.ID || BaseRecord.IsKnownExpressionPrefix(prefix) || prefix == "NoUrlEncode")
				{
					return true;
				}
				start = url.IndexOf('{', end);
			}
			return false;
		}

		/// <summary>
		/// Replaces the placeholders of the url that refer to this control's selected record. The
		/// generated controls override it to pass that record to the four-argument version.
		/// </summary>
		public virtual string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
		{
			return url;
		}

		/// <summary>
		/// Replaces in url the placeholders that rec, the selected row's record, can answer ({PK},
		/// {FV:Column}, also with a control ID in front); see BasePage.ModifyRedirectUrl.
		/// </summary>
		public string ModifyRedirectUrl(string url, string arg, IRecord rec, bool bEncrypt)
		{
			return ((BaseApplicationPage)this.Page).ModifyRedirectUrl(url, arg, rec, bEncrypt);
		}

		private void Control_SaveControls_Unload(object sender, EventArgs e)
		{
			BaseApplicationPage page = this.Page as BaseApplicationPage;
			if (page != null && page.ShouldSaveControlsToSession)
			{
				this.SaveControlsToSession();
			}
		}

		/// <summary>
		/// Saves the state of this control (filters, sort, page) into session. Overridden by the
		/// generated controls.
		/// </summary>
		protected virtual void SaveControlsToSession()
		{
		}

		private void Control_ClearControls_PreRender(object sender, EventArgs e)
		{
			this.ClearControlsFromSession();
		}

		/// <summary>
		/// Clears what this control saved into session. Overridden by the generated controls.
		/// </summary>
		protected virtual void ClearControlsFromSession()
		{
		}

		#region "Helper functions"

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

		public void SaveToSession(string name, string value)
		{
			this.Page.Session[this.GetValueKey(name)] = value;
		}

		/// <summary>
		/// The value saved under name, or defaultValue when none (or an empty one) is saved.
		/// </summary>
		public string GetFromSession(string name, string defaultValue)
		{
			string obj = (string)this.Page.Session[this.GetValueKey(name)];
			if (obj == null || obj.Length == 0)
			{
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
		/// The session key of name: session id, page path and name, so that pages do not collide.
		/// </summary>
		public string GetValueKey(string name)
		{
			return this.Page.Session.SessionID + this.Page.AppRelativeVirtualPath + name;
		}

		#endregion
	}
}
