using System;
using System.Web;
using System.Web.UI;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

namespace velnelio.UI
{
	/// <summary>
	/// BaseApplicationRecordControl is the base class of every record control and table row of
	/// this project: it fills redirect URLs from its record and keeps values in session.
	/// </summary>
	public class BaseApplicationRecordControl : BaseApplicationControl
	{
		public BaseApplicationRecordControl()
		{
		}

		#region "Redirect URLs"

		/// <summary>
		/// Fills in the placeholders of url that this control knows; the generated controls override
		/// it and pass their record to the four-argument version.
		/// </summary>
		public virtual string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
		{
			return url;
		}

		/// <summary>
		/// Replaces the placeholders of url with values of rec ({PK}, {FK:name}, {FV:column}, each may
		/// name this control first); values are URL-encoded, or encrypted when bEncrypt is set.
		/// </summary>
		public string ModifyRedirectUrl(string url, string arg, IRecord rec, bool bEncrypt)
		{
			return ((BaseApplicationPage)this.Page).ModifyRedirectUrl(url, arg, rec, bEncrypt);
		}

		#endregion
	}
}
