using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Web;
using System.Web.Hosting;
using System.Web.UI;
using System.Web.SessionState;

namespace testing.UI
{
	/// <summary>
	/// BaseApplicationPage is the base class for every page in this project. Access checks,
	/// transactions, popups and the rest come from BasePage; this class adds the session the
	/// pages rely on, the roles of each page (from the site map) and the filling of url
	/// placeholders from the page's record and table controls.
	/// </summary>
	public class BaseApplicationPage : BaseClasses.Web.UI.BasePage, IRequiresSessionState
	{
		/// <summary>
		/// Guards against re-entry: a record control may ask the page again while the page is
		/// asking it.
		/// </summary>
		private bool _modifyRedirectUrlInProgress = false;

		private const string SITE_MAP_FILE = "~/Web.sitemap";

		private static XmlSiteMapProvider _rolesSiteMap;

		/// <summary>
		/// Roles allowed on this page: the roles of its node in the site map (the same roles
		/// that decide whether the menu shows it); none = everybody. Pages the site map does not
		/// list keep the roles of their page settings.
		/// </summary>
		public override string[] GetAuthorizedRoles() {
			SiteMapProvider siteMap = RolesSiteMap;
			SiteMapNode node = siteMap == null ? null : siteMap.FindSiteMapNode(this.Context.Request.FilePath);
			if (node == null) {
				return base.GetAuthorizedRoles();
			}
			string[] roles = new string[node.Roles.Count];
			node.Roles.CopyTo(roles, 0);
			return roles;
		}

		/// <summary>
		/// A click of a button that causes validation is not raised while the page's validators
		/// fail: the validation summary reports them and nothing is saved.
		/// </summary>
		protected override void RaisePostBackEvent(IPostBackEventHandler sourceControl, string eventArgument) {
			System.Web.UI.WebControls.IButtonControl button = sourceControl as System.Web.UI.WebControls.IButtonControl;
			if (button != null && button.CausesValidation) {
				this.Validate(button.ValidationGroup);
				if (!this.IsValid) {
					return;
				}
			}
			base.RaisePostBackEvent(sourceControl, eventArgument);
		}

		/// <summary>
		/// The site map read without security trimming, so that a page the user may not open is
		/// still found with its roles.
		/// </summary>
		private static SiteMapProvider RolesSiteMap {
			get {
				if (_rolesSiteMap == null && File.Exists(HostingEnvironment.MapPath(SITE_MAP_FILE))) {
					XmlSiteMapProvider provider = new XmlSiteMapProvider();
					NameValueCollection config = new NameValueCollection();
					config["siteMapFile"] = SITE_MAP_FILE;
					provider.Initialize("AuthorizedRoles", config);
					_rolesSiteMap = provider;
				}
				return _rolesSiteMap;
			}
		}

		/// <summary> 
		/// Replaces the argument values in a redirecting url and also encrypts them if desired.
		/// - Looks for every record and table control on the page and updates the url for each,
		///   the controls named in the url first.
		/// </summary>
		public override string ModifyRedirectUrl(string redirectUrl, string redirectArgument, bool bEncrypt) {
			if (this._modifyRedirectUrlInProgress) {
				return null;
			}
			// Positional arguments become named placeholders ("{0}" → "{Grid:ID}").
			string url = base.ModifyRedirectUrl(redirectUrl, redirectArgument, bEncrypt);
			if (url.IndexOf('{') < 0) {
				return url;
			}

			this._modifyRedirectUrlInProgress = true;
			try {
				ArrayList controls = new ArrayList();
				this.GetAllRecordAndTableControls(this, controls);

				ArrayList ordered = new ArrayList();
				foreach (Control c in controls) {
					if (c.ID != null && url.IndexOf("{" + c.ID + ":") >= 0) {
						ordered.Add(c);
					}
				}
				foreach (Control c in controls) {
					if (!ordered.Contains(c)) {
						ordered.Add(c);
					}
				}

				foreach (Control c in ordered) {
					if (url.IndexOf('{') < 0) {
						break;
					}
					if (c is BaseApplicationRecordControl) {
						url = ((BaseApplicationRecordControl)c).ModifyRedirectUrl(url, "", bEncrypt);
					} else if (c is BaseApplicationTableControl) {
						url = ((BaseApplicationTableControl)c).ModifyRedirectUrl(url, "", bEncrypt);
					}
				}
				return url;
			} finally {
				this._modifyRedirectUrlInProgress = false;
			}
		}

		/// <summary>
		/// Recursively fills in the passed in arraylist with all the record and table controls below the passed in ctl.
		/// </summary>
		private void GetAllRecordAndTableControls(Control ctl, ArrayList controlList) {
			if (ctl is BaseApplicationRecordControl || ctl is BaseApplicationTableControl) {
				controlList.Add(ctl);
			}
			foreach (Control subCtl in ctl.Controls) {
				this.GetAllRecordAndTableControls(subCtl, controlList);
			}
		}
	}
}
