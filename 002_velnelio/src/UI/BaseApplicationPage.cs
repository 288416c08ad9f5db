using System;
using System.Collections;
using System.Reflection;
using System.Web;
using System.Web.UI;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

namespace velnelio.UI
{
	/// <summary>
	/// BaseApplicationPage is the base class of every page of this project. The runtime's BasePage
	/// gives authorization, transactions, popups and refresh detection; this class adds the filling of
	/// redirect URLs by the page's record and table controls.
	/// </summary>
	public class BaseApplicationPage : BaseClasses.Web.UI.BasePage
	{
		/// <summary>
		/// Guards against re-entry: a control asked to fill a URL may ask the page again.
		/// </summary>
		private bool _modifyRedirectUrlInProgress = false;

		public BaseApplicationPage()
		{
		}

		#region "Redirect URLs"

		/// <summary> 
		/// Replaces the argument values in a redirecting url and also encrypts them if desired.
		/// Every record and table control on the page fills in the placeholders it knows.
		/// </summary>		
		public override string ModifyRedirectUrl(string redirectUrl, string redirectArgument, bool bEncrypt)
		{
			if (this._modifyRedirectUrlInProgress) {
				return null;
			}
			string url = redirectUrl;
			string arg = redirectArgument;
			if (url == null || url.Length == 0) {
				return "";
			}
			if (url.IndexOf('{') < 0) {
				return url;
			}

			this._modifyRedirectUrlInProgress = true;
			try {
				url = NameArguments(url, arg);
				arg = "";

				ArrayList controls = new ArrayList();
				GetAllRecordAndTableControls(this, controls);

				// Controls named in the url come first, then every other one.
				ArrayList named = new ArrayList();
				foreach (Control ctl in controls) {
					if (ctl.ID != null && url.IndexOf("{" + ctl.ID + ":") >= 0) {
						named.Add(ctl);
					}
				}
				foreach (Control ctl in controls) {
					if (!named.Contains(ctl)) {
						named.Add(ctl);
					}
				}
				foreach (Control ctl in named) {
					if (url.IndexOf('{') < 0) {
						break;
					}
					if (ctl is BaseApplicationRecordControl) {
						url = ((BaseApplicationRecordControl)ctl).ModifyRedirectUrl(url, arg, bEncrypt);
					} else if (ctl is BaseApplicationTableControl) {
						url = ((BaseApplicationTableControl)ctl).ModifyRedirectUrl(url, arg, bEncrypt);
					}
				}
				return url;
			}
			finally {
				this._modifyRedirectUrlInProgress = false;
			}
		}

		/// <summary>
		/// Positional arguments become named placeholders: argument "Grid:ID,Name" turns "{0}" into
		/// "{Grid:ID}" and "{1}" into "{Name}".
		/// </summary>
		internal static string NameArguments(string url, string arg)
		{
			if (arg != null && arg.Length > 0) {
				string[] arrArgs = arg.Split(',');
				for (int i = 0; i < arrArgs.Length; i++) {
					url = url.Replace("{" + i.ToString() + "}", "{" + arrArgs[i] + "}");
				}
			}
			return url;
		}

		/// <summary>
		/// The table of this site with the given code name (BugsSummary gives
		/// velnelio.Business.BugsSummaryTable.Instance), or null.
		/// </summary>
		public static PrimaryKeyTable FindTable(string codeName)
		{
			Type tableType = codeName == null ? null : typeof(BaseApplicationPage).Assembly.GetType("velnelio.Business." + codeName + "Table");
			FieldInfo instance = tableType == null ? null : tableType.GetField("Instance", BindingFlags.Public | BindingFlags.Static);
			return instance == null ? null : instance.GetValue(null) as PrimaryKeyTable;
		}

		private static void GetAllRecordAndTableControls(Control ctl, ArrayList controlList)
		{
			if (ctl is BaseApplicationRecordControl || ctl is BaseApplicationTableControl) {
				controlList.Add(ctl);
			}
			foreach (Control subCtl in ctl.Controls) {
				GetAllRecordAndTableControls(subCtl, controlList);
			}
		}

		#endregion
	}
}
