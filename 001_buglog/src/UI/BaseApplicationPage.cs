using System;
using System.Collections;
using System.Web.UI;

using BaseClasses.Data;

namespace buglog.UI
{
	/// <summary>
	/// BaseApplicationPage is the base class of every page of this project. The runtime library's
	/// BasePage gives it authorisation, resources, transactions and navigation; this class adds the
	/// filling of redirect urls from the page's record and table controls.
	/// </summary>
	public class BaseApplicationPage : BaseClasses.Web.UI.BasePage
	{
		/// <summary>
		/// Guards against re-entry: a control that asks the page again while the page is asking it
		/// gets null.
		/// </summary>
		private bool _modifyRedirectUrlInProgress = false;

		/// <summary>
		/// Replaces the placeholders of a redirect url ({PK}, {FV:Column}, optionally prefixed with a
		/// control ID) by asking the record and table controls of the page: first the controls that
		/// the url names, in url order, then all others, each filling what it can from its record.
		/// Positional placeholders ({0}) are first renamed from redirectArgument.
		/// </summary>
		public override string ModifyRedirectUrl(string redirectUrl, string redirectArgument, bool bEncrypt)
		{
			if (this._modifyRedirectUrlInProgress)
			{
				return null;
			}
			string url = base.ModifyRedirectUrl(redirectUrl, redirectArgument, bEncrypt);
			if (url.IndexOf('{') < 0)
			{
				return url;
			}

			this._modifyRedirectUrlInProgress = true;
			try
			{
				ArrayList controls = new ArrayList();
				this.GetAllRecordAndTableControls(this, controls);

				Hashtable byId = new Hashtable();
				foreach (Control ctl in controls)
				{
					if (ctl.ID != null && !byId.Contains(ctl.ID))
					{
						byId.Add(ctl.ID, ctl);
					}
				}

				// The controls named in the url ({BugsTraceTableControl1:PK}), in url order.
				ArrayList named = new ArrayList();
				string rest = url;
				while (rest.IndexOf('{') >= 0 && rest.IndexOf('}') > rest.IndexOf('{'))
				{
					string s = rest.Substring(rest.IndexOf('{') + 1, rest.IndexOf('}') - rest.IndexOf('{') - 1);
					rest = rest.Substring(rest.IndexOf('}') + 1);
					int colon = s.IndexOf(':');
					if (colon > 0)
					{
						string id = s.Substring(0, colon);
						if (!BaseRecord.IsKnownExpressionPrefix(id) && byId.Contains(id) && !named.Contains(byId[id]))
						{
							named.Add(byId[id]);
						}
					}
				}

				foreach (Control ctl in named)
				{
					url = ModifyRedirectUrl(ctl, url, bEncrypt);
				}
				foreach (Control ctl in controls)
				{
					if (!named.Contains(ctl))
					{
						url = ModifyRedirectUrl(ctl, url, bEncrypt);
					}
				}
				return url;
			}
			finally
			{
				this._modifyRedirectUrlInProgress = false;
			}
		}

		private static string ModifyRedirectUrl(Control ctl, string url, bool bEncrypt)
		{
			if (url.IndexOf('{') < 0)
			{
				return url;
			}
			if (ctl is BaseApplicationRecordControl)
			{
				return ((BaseApplicationRecordControl)ctl).ModifyRedirectUrl(url, "", bEncrypt);
			}
			return ((BaseApplicationTableControl)ctl).ModifyRedirectUrl(url, "", bEncrypt);
		}

		/// <summary>
		/// Adds to controlList every record and table control under ctl, parents before children.
		/// </summary>
		private void GetAllRecordAndTableControls(Control ctl, ArrayList controlList)
		{
			if (ctl is BaseApplicationRecordControl || ctl is BaseApplicationTableControl)
			{
				controlList.Add(ctl);
			}
			foreach (Control subCtl in ctl.Controls)
			{
				this.GetAllRecordAndTableControls(subCtl, controlList);
			}
		}
	}
}
