// Stand-in for the runtime library's BaseClasses.Utils.MiscUtils: control-tree look-ups, list/text-box
// selection helpers (the lists' "--PLEASE_SELECT--" / "--ANY--" items count as no selection), client
// alert and add-item scripts, one field of one record for the "more" popups, and uploaded file content.
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BaseClasses.Data;

namespace BaseClasses.Utils
{
    public class MiscUtils
    {
        private const string PleaseSelect = "--PLEASE_SELECT--";
        private const string Any = "--ANY--";

        // Depth-first search below ctl (through naming containers) for the control with this ID; null if none.
        public static Control FindControlRecursively(Control ctl, string id)
        {
            if (ctl == null)
            {
                return null;
            }
            foreach (Control child in ctl.Controls)
            {
                if (child.ID == id)
                {
                    return child;
                }
                Control found = FindControlRecursively(child, id);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        // Nearest ancestor of ctl with this ID; null if none.
        public static Control GetParentControlObject(Control ctl, string id)
        {
            for (Control parent = ctl == null ? null : ctl.Parent; parent != null; parent = parent.Parent)
            {
                if (parent.ID == id)
                {
                    return parent;
                }
            }
            return null;
        }

        // The value the control holds (text box text, list selection); defaultValue when it holds none.
        public static string GetSelectedValue(Control ctl, string defaultValue)
        {
            string value = null;
            if (ctl is ITextControl && !(ctl is ListControl))
            {
                value = ((ITextControl)ctl).Text;
            }
            else if (ctl is ListControl && ((ListControl)ctl).SelectedItem != null)
            {
                value = ((ListControl)ctl).SelectedValue;
            }
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }

        // Values of the selected items; defaultValues (or an empty list) when the list has no items yet.
        public static ArrayList GetSelectedValueList(ListControl ctl, ArrayList defaultValues)
        {
            if (ctl.Items.Count == 0)
            {
                return defaultValues == null ? new ArrayList() : defaultValues;
            }
            ArrayList values = new ArrayList();
            foreach (ListItem item in ctl.Items)
            {
                if (item.Selected)
                {
                    values.Add(item.Value);
                }
            }
            return values;
        }

        // Selected value of a list to store in a record. The value the page request posted for the list, even one the list doesn't hold (put there on the
        // client by a popup or picker), else the list's own selection; "" for none or a placeholder.
        public static string GetValueSelectedPageRequest(ListControl ctl)
        {
            string value = ctl.Page != null && ctl.Page.IsPostBack ? ctl.Page.Request.Form[ctl.UniqueID] : null;
            if (value == null && ctl.SelectedItem != null)
            {
                value = ctl.SelectedValue;
            }
            if (value == null || value == PleaseSelect || value == Any)
            {
                return "";
            }
            return value;
        }

        public static bool IsValueSelected(Control ctl)
        {
            if (ctl is ListBox || ctl is CheckBoxList)
            {
                foreach (ListItem item in ((ListControl)ctl).Items)
                {
                    if (item.Selected && IsValueSelected(item.Value))
                    {
                        return true;
                    }
                }
                return false;
            }
            if (ctl is ListControl)
            {
                ListControl list = (ListControl)ctl;
                return list.SelectedItem != null && IsValueSelected(list.SelectedValue);
            }
            if (ctl is ITextControl)
            {
                return IsValueSelected(((ITextControl)ctl).Text);
            }
            return false;
        }

        public static bool IsValueSelected(string value)
        {
            return !string.IsNullOrEmpty(value) && value.Trim().Length > 0 && value != PleaseSelect && value != Any;
        }

        // Selects the item with this value; false (selection unchanged) when the list has none.
        public static bool SetSelectedValue(ListControl ctl, string value)
        {
            ListItem item = ctl.Items.FindByValue(value == null ? "" : value);
            if (item == null)
            {
                return false;
            }
            ctl.ClearSelection();
            item.Selected = true;
            return true;
        }

        // Selects exactly the items whose values are listed.
        public static void SetSelectedValue(ListControl ctl, ArrayList values)
        {
            foreach (ListItem item in ctl.Items)
            {
                item.Selected = values != null && values.Contains(item.Value);
            }
        }

        // Shows message in a browser alert once the page (or partial update) has loaded.
        public static void RegisterJScriptAlert(Control ctl, string key, string message)
        {
            RegisterStartupScript(ctl, key, "alert('" + HttpUtility.JavaScriptStringEncode(message) + "');");
        }

        // In a popup opened from a list's "add" button: adds (or selects) the new item in the opener's
        // list target, then closes the popup.
        public static void RegisterAddButtonScript(Page page, string target, string value, string text)
        {
            string script =
                "var o = window.opener; if (o && !o.closed) {" +
                " var l = o.document.getElementById('" + HttpUtility.JavaScriptStringEncode(target) + "')" +
                " || o.document.getElementsByName('" + HttpUtility.JavaScriptStringEncode(target) + "')[0];" +
                " if (l) { var v = '" + HttpUtility.JavaScriptStringEncode(value) + "', f = false;" +
                " for (var i = 0; i < l.options.length; i++) { if (l.options[i].value == v) { l.selectedIndex = i; f = true; } }" +
                " if (!f) { l.options[l.options.length] = new Option('" + HttpUtility.JavaScriptStringEncode(text) + "', v, true, true); } } }" +
                " window.close();";
            RegisterStartupScript(page, "AddButtonScript", script);
        }

        // Runs script once the page, or the partial update of an UpdatePanel post-back, has loaded.
        internal static void RegisterStartupScript(Control ctl, string key, string script)
        {
            ScriptManager manager = ScriptManager.GetCurrent(ctl.Page);
            if (manager != null && manager.IsInAsyncPostBack)
            {
                ScriptManager.RegisterStartupScript(ctl, typeof(MiscUtils), key, script, true);
            }
            else
            {
                ctl.Page.ClientScript.RegisterStartupScript(typeof(MiscUtils), key, script, true);
            }
        }

        // Display text of one field of one record: tableName is the table class name ("ns.XxxTable, App_Code")
        // or code name ("Xxx"), recordId a KeyValue in its string or XML form; each may come encrypted
        // (BasePage.Encrypt).
        public static string GetFieldData(string tableName, string recordId, string columnName)
        {
            PrimaryKeyTable table = FindTable(UrlCrypto.DecryptIfEncrypted(tableName));
            BaseRecord rec = (BaseRecord)table.GetRecordData(UrlCrypto.DecryptIfEncrypted(recordId), false);
            BaseColumn col = table.TableDefinition.ColumnList.GetByAnyName(UrlCrypto.DecryptIfEncrypted(columnName));
            return rec.Format(col);
        }

        private static PrimaryKeyTable FindTable(string name)
        {
            Type type = name.IndexOf('.') >= 0 ? TypeNames.Resolve(name) : null;
            if (type == null)
            {
                foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
                {
                    if (asm.IsDynamic)
                    {
                        continue;
                    }
                    Type[] types;
                    try
                    {
                        types = asm.GetTypes();
                    }
                    catch (ReflectionTypeLoadException ex)
                    {
                        types = ex.Types;
                    }
                    foreach (Type t in types)
                    {
                        if (t != null && t.Name == name + "Table" && typeof(PrimaryKeyTable).IsAssignableFrom(t))
                        {
                            type = t;
                        }
                    }
                }
            }
            if (type == null)
            {
                throw new ArgumentException("Unknown table: " + name);
            }
            FieldInfo instance = type.GetField("Instance", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
            return (PrimaryKeyTable)instance.GetValue(null);
        }

        // Content of an uploaded file as the text record.Parse takes for binary columns (Base64).
        public static string GetFileContent(HttpPostedFile file)
        {
            byte[] data = new byte[file.ContentLength];
            Stream stream = file.InputStream;
            int read = 0;
            while (read < data.Length)
            {
                int n = stream.Read(data, read, data.Length - read);
                if (n <= 0)
                {
                    break;
                }
                read += n;
            }
            return Convert.ToBase64String(data, 0, read);
        }
    }
}
