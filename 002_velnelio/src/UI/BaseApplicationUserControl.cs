using System;
using System.Web;
using System.Web.UI;

namespace velnelio.UI
{
	/// <summary>
	/// BaseApplicationUserControl is the base class of the user controls of this project (header,
	/// footer, menu, buttons, pagers).
	/// </summary>
	public class BaseApplicationUserControl : System.Web.UI.UserControl
	{
		/// <summary> 
		/// Returns the global resource value for the given key, or the key itself if it is not found.
		/// </summary>
		public string GetResourceValue(string keyVal, string appName)
		{
			object val = HttpContext.GetGlobalResourceObject(appName, keyVal);
			return val == null ? keyVal : val.ToString();
		}
	}
}
