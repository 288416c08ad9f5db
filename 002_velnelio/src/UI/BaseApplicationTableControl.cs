using System;
using System.Web;
using System.Web.UI;

using BaseClasses;
using BaseClasses.Data;

namespace velnelio.UI
{
	/// <summary>
	/// BaseApplicationTableControl is the base class of every table control of this project: it
	/// decides which redirect URLs its selected row fills, and keeps values in session.
	/// </summary>
	public class BaseApplicationTableControl : BaseApplicationControl
	{
		public BaseApplicationTableControl()
		{
		}

		/// <summary>
		/// Fills in the placeholders of url that this table knows; the generated table controls
		/// override it and pass the selected row's record to the four-argument version.
		/// </summary>
		public virtual string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
		{
			return url;
		}

		/// <summary>
		/// Replaces the placeholders of url with values of rec, the selected row's record (see
		/// BaseApplicationRecordControl.ModifyRedirectUrl).
		/// </summary>
		public string ModifyRedirectUrl(string url, string arg, IRecord rec, bool bEncrypt)
		{
			return ((BaseApplicationPage)this.Page).ModifyRedirectUrl(url, arg, rec, bEncrypt);
		}

		/// <summary>
		/// True when url has a placeholder for this table: one naming no control ({PK}, {FK:..},
		/// {FV:..}), or one naming this table or one of its rows.
		/// </summary>
		public bool AreAnyUrlParametersForMe(string url, string arg)
		{
			if (url == null) {
				return false;
			}
			url = BaseApplicationPage.NameArguments(url, arg);
			int start = 0;
			while (start < url.Length) {
				int open = url.IndexOf('{', start);
				if (open < 0) {
					break;
				}
				int close = url.IndexOf('}', open);
				if (close < 0) {
					break;
				}
				string[] parts = url.Substring(open + 1, close - open - 1).Split(':');
				if (parts.Length == 1 || BaseRecord.IsKnownExpressionPrefix(parts[0]) || parts[0] == this.ID || this.HasRowNamed(parts[0])) {
					return true;
				}
				start = close + 1;
			}
			return false;
		}

		/// <summary>
		/// True when one of this table's row controls has the given ID.
		/// </summary>
		private bool HasRowNamed(string id)
		{
			return HasRowNamed(this, id);
		}

		private static bool HasRowNamed(Control ctl, string id)
		{
			foreach (Control child in ctl.Controls) {
				if (child is BaseApplicationRecordControl) {
					if (child.ID == id) {
						return true;
					}
				} else if (!(child is BaseApplicationTableControl) && HasRowNamed(child, id)) {
					return true;
				}
			}
			return false;
		}
	}
}
