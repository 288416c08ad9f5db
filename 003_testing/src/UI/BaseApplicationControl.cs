using System;
using System.Collections;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Xml;

using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Data;

namespace testing.UI
{
	/// <summary>
	/// Common part of BaseApplicationRecordControl and BaseApplicationTableControl: the session
	/// helpers, the save/clear wiring and the filling of url placeholders from a record.
	/// </summary>
	public class BaseApplicationControl : System.Web.UI.Control
	{
		public BaseApplicationControl() {
			// PreRender clears this page's session data and Unload saves it.
			this.PreRender += new EventHandler(this.Control_ClearControls_PreRender);
			this.Unload += new EventHandler(this.Control_SaveControls_Unload);
		}

		protected HttpResponse Response {
			get { return base.Page.Response; }
		}

		protected HttpServerUtility Server {
			get { return base.Page.Server; }
		}

		public virtual string ModifyRedirectUrl(string url, string arg, bool bEncrypt) {
			return url;
		}

		/// <summary>
		/// Fills the url placeholders that belong to this control from the given record:
		/// {PK} and {ID:PK} (primary key), {ID:FV:Column} (a field value) and
		/// {ID:FK:ForeignKeyName} (the value of the column that foreign key is defined on),
		/// where ID is this control's ID. Values are encrypted when asked, then url-encoded.
		/// </summary>
		public string ModifyRedirectUrl(string url, string arg, IRecord record, bool bEncrypt) {
			PrimaryKeyRecord rec = record as PrimaryKeyRecord;
			if (url == null || rec == null) {
				return url;
			}
			string result = "";
			int pos = 0;
			while (true) {
				int open = url.IndexOf('{', pos);
				int close = open < 0 ? -1 : url.IndexOf('}', open);
				if (open < 0 || close < 0) {
					break;
				}
				string exp = url.Substring(open + 1, close - open - 1);
				string value = this.EvaluateExpression(exp, rec);
				result += url.Substring(pos, open - pos);
				if (value != null && bEncrypt) {
					value = ((BaseClasses.Web.UI.BasePage)base.Page).Encrypt(value);
				}
				result += value == null ? "{" + exp + "}" : HttpUtility.UrlEncode(value);
				pos = close + 1;
			}
			return result + url.Substring(pos);
		}

		/// <summary>
		/// Value of one placeholder for this control, or null when the placeholder is not this control's.
		/// </summary>
		private string EvaluateExpression(string exp, PrimaryKeyRecord rec) {
			string[] parts = exp.Split(':');
			int i = 0;
			if (parts.Length > 1 && parts[0] == this.ID) {
				i = 1;
			} else if (parts.Length > 1) {
				return null;
			}
			BaseTable table = (BaseTable)rec.TableAccess;
			string kind = parts[i].ToUpperInvariant();
			if (kind == "PK" && parts.Length == i + 1) {
				BaseKey key = (BaseKey)table.TableDefinition.PrimaryKey;
				if (key != null && !key.IsCompositeKey) {
					foreach (BaseColumn keyCol in key.Columns) {
						return rec.GetValue(keyCol).ToString();
					}
				}
				return rec.GetID().ToXmlString();
			}
			if (kind == "FV" && parts.Length == i + 2) {
				BaseColumn col = table.TableDefinition.ColumnList.GetByAnyName(parts[i + 1]);
				return col == null ? null : rec.GetValue(col).ToString();
			}
			if (kind == "FK" && parts.Length == i + 2) {
				string colName = GetForeignKeyColumnName(table, parts[i + 1]);
				BaseColumn col = colName == null ? null : table.TableDefinition.ColumnList.GetByAnyName(colName);
				return col == null ? null : rec.GetValue(col).ToString();
			}
			return null;
		}

		/// <summary>
		/// Name of the column that the named foreign key is defined on, read from the table's
		/// XML definition (class XxxDefinition beside table class XxxTable).
		/// </summary>
		private static string GetForeignKeyColumnName(BaseTable table, string fkName) {
			for (Type t = table.GetType(); t != null; t = t.BaseType) {
				if (!t.Name.EndsWith("Table")) {
					continue;
				}
				string defName = t.Namespace + "." + t.Name.Substring(0, t.Name.Length - 5).Replace("Base", "") + "Definition";
				Type defType = t.Assembly.GetType(defName);
				if (defType == null) {
					continue;
				}
				string xml = (string)defType.GetMethod("GetXMLString", BindingFlags.Public | BindingFlags.Static).Invoke(null, null);
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(xml);
				foreach (XmlNode column in doc.SelectNodes("//Column")) {
					XmlNode name = column.SelectSingleNode("foreignKey/columnFKName");
					if (name != null && name.InnerText == fkName) {
						return column.SelectSingleNode("columnName").InnerText;
					}
				}
				return null;
			}
			return null;
		}

		/// <summary>
		/// Finds a control by ID below this control.
		/// </summary>
		public Control FindControlRecursively(string id) {
			return MiscUtils.FindControlRecursively(this, id);
		}

		/// <summary>
		/// This method saves the control to session when the page asks for it.
		/// </summary> 
		protected void Control_SaveControls_Unload(object sender, EventArgs e) {
			if(((BaseApplicationPage)base.Page).ShouldSaveControlsToSession) {	
				this.SaveControlsToSession();
			}			
		}

		/// <summary>
		/// Saves the control's state (filters, sort order, page) into session.
		/// </summary>
		protected virtual void SaveControlsToSession() {
		}

		protected void Control_ClearControls_PreRender(object sender, EventArgs e) {
			this.ClearControlsFromSession();
		}
		
		/// <summary>
		/// Clears from session this control's saved state.
		/// </summary>
		protected virtual void ClearControlsFromSession() {			
		}		

		#region "Helper functions"

		public void SaveToSession(Control control, string value) {
			this.SaveToSession(control.UniqueID, value);
		}

		public string GetFromSession(Control control, string defaultValue) {
			return this.GetFromSession(control.UniqueID, defaultValue);
		}

		public string GetFromSession(Control control) {
			return this.GetFromSession(control.UniqueID, null);
		}

		public void RemoveFromSession(Control control) {
			this.RemoveFromSession(control.UniqueID);
		}

		public bool InSession(Control control) {
			return this.InSession(control.UniqueID);
		}

		public void SaveToSession(Control control, string variable, string value) {
			this.SaveToSession(control.UniqueID + variable, value);
		}

		public string GetFromSession(Control control, string variable, string defaultValue) {
			return this.GetFromSession(control.UniqueID + variable, defaultValue);
		}

		public void RemoveFromSession(Control control, string variable) {
			this.RemoveFromSession(control.UniqueID + variable);
		}

		public bool InSession(Control control, string variable) {
			return this.InSession(control.UniqueID + variable);
		}

		public void SaveToSession(string name, string value) {
			base.Page.Session[this.GetValueKey(name)] = value;
		}

		public string GetFromSession(string name, string defaultValue) {
			string obj = (string)base.Page.Session[this.GetValueKey(name)];
			if(obj == null || obj.Length == 0) {
				obj = defaultValue;
			}
			return obj;
		}

		public string GetFromSession(string name) {
			return this.GetFromSession(name, null);
		}

		public void RemoveFromSession(string name) {
			base.Page.Session.Remove(this.GetValueKey(name));
		}

		public bool InSession(string name) {			
			return (base.Page.Session[this.GetValueKey(name)] != null);
		}

		/// <summary> 
		/// Construct a session key based on name, this pagename and this session/user visit to this pagename.
		/// </summary>
		public string GetValueKey(string name) {
			return(base.Page.Session.SessionID + base.Page.AppRelativeVirtualPath + name);
		}

		#endregion
	}

	/// <summary>
	/// BaseApplicationRecordControl is the base class of every record control and table row of this project.
	/// </summary>
	public class BaseApplicationRecordControl : BaseApplicationControl
	{
	}

	/// <summary>
	/// BaseApplicationTableControl is the base class of every table control of this project.
	/// </summary>
	public class BaseApplicationTableControl : BaseApplicationControl
	{
		/// <summary>
		/// True when the url holds a placeholder for this control ({ID:...}) or one without a
		/// control name ({PK}), so that the selected row's record must fill it.
		/// </summary>
		public bool AreAnyUrlParametersForMe(string url, string arg) {
			if (url == null) {
				return false;
			}
			if (this.ID != null && url.IndexOf("{" + this.ID + ":") >= 0) {
				return true;
			}
			int open = url.IndexOf('{');
			while (open >= 0) {
				int close = url.IndexOf('}', open);
				if (close < 0) {
					break;
				}
				if (url.Substring(open, close - open).IndexOf(':') < 0) {
					return true;
				}
				open = url.IndexOf('{', close);
			}
			return false;
		}
	}
}
