using System;
using System.Web;
using System.Web.UI;

namespace testing.UI
{
	/// <summary>
	/// BaseApplicationUserControl is the base class for the user controls of this project
	/// (Header, Footer, ThemeButton, menu items, pagination).
	/// </summary>
	public class BaseApplicationUserControl : System.Web.UI.UserControl
	{
		/// <summary> 
		/// Returns the global resource value for the given key, or an empty string if it is not found.
		/// </summary>
		public string GetResourceValue(string keyVal, string appName) {
			object val = base.GetGlobalResourceObject(appName, keyVal);
			if(val != null) {
				return val.ToString();
			}
			return "";
		}
	}
}
